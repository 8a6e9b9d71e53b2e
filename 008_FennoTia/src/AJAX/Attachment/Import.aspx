<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Import" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
