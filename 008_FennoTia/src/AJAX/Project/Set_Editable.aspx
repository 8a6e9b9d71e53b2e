<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Project_Set_Editable" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
