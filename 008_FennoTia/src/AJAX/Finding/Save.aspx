<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Save" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
