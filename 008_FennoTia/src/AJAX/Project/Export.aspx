<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Export" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
