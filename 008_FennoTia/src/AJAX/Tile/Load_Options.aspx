<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Load_Options" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
