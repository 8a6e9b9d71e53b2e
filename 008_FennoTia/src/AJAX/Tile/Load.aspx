<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Load" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
