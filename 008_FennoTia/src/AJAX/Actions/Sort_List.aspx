<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Sort_List" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
