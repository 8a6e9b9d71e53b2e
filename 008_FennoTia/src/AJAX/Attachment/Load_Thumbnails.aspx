<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Attachment_Load_Thumbnails" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
