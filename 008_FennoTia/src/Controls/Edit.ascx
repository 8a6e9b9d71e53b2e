<%@ Control Language="C#" AutoEventWireup="true" ClassName="Edit_Markup" Inherits="ASP.controls_edit_ascx" %>
