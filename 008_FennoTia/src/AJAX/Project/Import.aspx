<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Import" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
