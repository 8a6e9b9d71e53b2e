<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Load_Items" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
