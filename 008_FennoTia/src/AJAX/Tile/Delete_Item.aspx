<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Delete_Item" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
