<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Load_Finding_Counts" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
