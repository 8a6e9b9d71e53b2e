<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Tile_Load_Reminders" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
