<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Set_Item_Checked" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
