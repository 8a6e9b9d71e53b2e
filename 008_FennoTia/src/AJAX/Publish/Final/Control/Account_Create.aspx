<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Control_Account_Create" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
