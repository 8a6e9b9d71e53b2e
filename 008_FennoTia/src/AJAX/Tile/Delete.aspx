<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Delete" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
