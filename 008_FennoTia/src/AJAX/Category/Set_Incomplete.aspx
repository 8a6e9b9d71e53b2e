<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Category_Set_Incomplete" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
