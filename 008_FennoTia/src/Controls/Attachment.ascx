<%@ Control Language="C#" AutoEventWireup="true" ClassName="Attachment_Markup" Inherits="ASP.controls_attachment_ascx" %>
