<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Finding_Load_Recommendation" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
