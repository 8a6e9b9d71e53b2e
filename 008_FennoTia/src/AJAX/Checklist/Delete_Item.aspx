<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Delete_Item" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
