<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Delete" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
