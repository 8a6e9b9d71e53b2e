<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Set_Project" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
