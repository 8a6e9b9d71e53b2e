<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Set_Mode_Settings" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
