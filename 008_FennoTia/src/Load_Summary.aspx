<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Load_Summary.aspx.cs" Inherits="AJAX_Finding_Load_Summary" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
