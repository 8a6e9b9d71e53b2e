<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Load_Configuration" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
