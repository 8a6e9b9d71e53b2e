<%@ Page Language="C#" AutoEventWireup="true" Inherits="FennoTia.WebApps.App.AJAX_Publish_Final_View_Sign_In" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
