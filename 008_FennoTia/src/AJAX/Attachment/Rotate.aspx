<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Rotate" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
