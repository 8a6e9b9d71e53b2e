<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Set_Item_Order" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
