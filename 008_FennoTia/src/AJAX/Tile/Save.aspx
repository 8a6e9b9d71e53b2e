<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Save" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
