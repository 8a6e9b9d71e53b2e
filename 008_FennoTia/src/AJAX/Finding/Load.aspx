<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Load" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
