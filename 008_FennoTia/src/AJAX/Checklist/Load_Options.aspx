<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Checklist_Load_Options" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
