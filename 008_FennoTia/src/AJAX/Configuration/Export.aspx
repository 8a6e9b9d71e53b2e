<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Configuration_Export" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
