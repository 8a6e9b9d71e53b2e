<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Category_Delete" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
