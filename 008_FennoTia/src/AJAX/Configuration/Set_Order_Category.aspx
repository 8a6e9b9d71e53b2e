<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Configuration_Set_Order_Category" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
