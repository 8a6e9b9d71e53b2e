<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Actions_Set_Mode_Publish" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
