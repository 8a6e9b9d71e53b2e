<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Settings_Import" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
