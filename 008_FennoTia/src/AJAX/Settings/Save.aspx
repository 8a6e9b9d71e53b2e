<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Settings_Save" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
