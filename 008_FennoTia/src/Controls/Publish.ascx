<%@ Control Language="C#" AutoEventWireup="true" ClassName="Publish_Markup" Inherits="ASP.controls_publish_ascx" %>
