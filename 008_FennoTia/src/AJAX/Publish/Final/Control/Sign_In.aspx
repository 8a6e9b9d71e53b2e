<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Control_Sign_In" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
