<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Set_Filter" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
