<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Set_Read_Only" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
