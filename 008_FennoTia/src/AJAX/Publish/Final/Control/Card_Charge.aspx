<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Control_Card_Charge" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
