<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Delete" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
