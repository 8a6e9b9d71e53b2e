<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Delete_Option" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
