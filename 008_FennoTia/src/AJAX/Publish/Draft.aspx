<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Draft" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
