<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Set_Order" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
