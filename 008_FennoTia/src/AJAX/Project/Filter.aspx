<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Filter" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
