<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Load_Summary" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
