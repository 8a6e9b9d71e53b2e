<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Delete_Item" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
