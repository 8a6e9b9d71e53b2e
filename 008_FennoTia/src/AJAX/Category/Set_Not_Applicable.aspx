<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Category_Set_Not_Applicable" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
