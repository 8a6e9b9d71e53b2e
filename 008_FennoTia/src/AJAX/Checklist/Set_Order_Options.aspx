<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Set_Order_Options" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
