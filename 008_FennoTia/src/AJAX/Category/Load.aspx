<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Category_Load" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
