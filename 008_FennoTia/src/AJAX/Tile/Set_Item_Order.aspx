<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Set_Item_Order" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
