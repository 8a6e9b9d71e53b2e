<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Set_Order" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
