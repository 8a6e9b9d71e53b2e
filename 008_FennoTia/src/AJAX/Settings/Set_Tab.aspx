<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Settings_Set_Tab" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
