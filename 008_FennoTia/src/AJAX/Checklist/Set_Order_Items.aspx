<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Set_Order_Items" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
