<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Save_Item" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
