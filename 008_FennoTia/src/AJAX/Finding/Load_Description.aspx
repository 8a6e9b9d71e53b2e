<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Load_Description" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
