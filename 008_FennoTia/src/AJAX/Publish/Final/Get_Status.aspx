<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_Get_Status" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
