<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Settings_Get_Image_Data" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
