<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Save.aspx.cs" Inherits="AJAX_Finding_Save" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
