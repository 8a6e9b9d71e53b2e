<%@ Control Language="C#" AutoEventWireup="true" ClassName="Checklist_Markup" Inherits="ASP.controls_checklist_ascx" %>
