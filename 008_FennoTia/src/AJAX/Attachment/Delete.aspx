<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Delete" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
