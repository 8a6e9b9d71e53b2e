<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_New" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
