<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Settings_Export" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
