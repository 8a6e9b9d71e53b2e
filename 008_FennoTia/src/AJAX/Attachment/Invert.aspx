<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Invert" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
