<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Export" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
