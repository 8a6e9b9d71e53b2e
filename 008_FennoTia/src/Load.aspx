<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Load.aspx.cs" Inherits="AJAX_Finding_Load" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
