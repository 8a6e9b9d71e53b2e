<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Category_Save" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
