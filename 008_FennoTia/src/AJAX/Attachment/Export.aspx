<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Export" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
