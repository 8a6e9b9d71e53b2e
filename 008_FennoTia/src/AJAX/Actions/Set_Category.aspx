<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Set_Category" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
