<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Framework_Keep_Alive" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
