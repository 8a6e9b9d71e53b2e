<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Control_Password_Reset" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
