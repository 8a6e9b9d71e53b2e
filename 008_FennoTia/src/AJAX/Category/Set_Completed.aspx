<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Category_Set_Completed" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
