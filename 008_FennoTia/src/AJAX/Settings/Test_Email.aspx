<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Settings_Test_Email" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
