<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Set_Node_States" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
