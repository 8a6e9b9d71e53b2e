<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Copy_Deep" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
