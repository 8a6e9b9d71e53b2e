<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_View_New_Account" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
