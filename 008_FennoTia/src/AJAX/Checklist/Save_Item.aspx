<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Save_Item" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
