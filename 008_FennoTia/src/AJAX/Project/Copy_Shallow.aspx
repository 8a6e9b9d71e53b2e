<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Copy_Shallow" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
