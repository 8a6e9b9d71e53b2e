<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Save_Item" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
