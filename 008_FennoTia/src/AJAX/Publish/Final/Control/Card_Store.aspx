<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Control_Card_Store" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
