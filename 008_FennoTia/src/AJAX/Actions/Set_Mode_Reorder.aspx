<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Set_Mode_Reorder" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
