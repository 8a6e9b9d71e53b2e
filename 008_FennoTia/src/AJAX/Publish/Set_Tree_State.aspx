<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Set_Tree_State" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
