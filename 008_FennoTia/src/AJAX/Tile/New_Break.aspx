<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_New_Break" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
