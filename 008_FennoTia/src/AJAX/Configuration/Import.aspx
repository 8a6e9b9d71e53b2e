<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Configuration_Import" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
