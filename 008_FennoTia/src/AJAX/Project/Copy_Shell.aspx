<%@ Page Language="C#" AutoEventWireup="true" Inherits="FennoTia.WebApps.App.AJAX_Project_Copy_Shell" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
