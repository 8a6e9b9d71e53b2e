<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Set_Display" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
