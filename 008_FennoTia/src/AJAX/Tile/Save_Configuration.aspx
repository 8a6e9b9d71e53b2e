<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Save_Configuration" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
