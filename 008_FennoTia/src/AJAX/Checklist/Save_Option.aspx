<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Save_Option" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
