<%@ Control Language="C#" AutoEventWireup="true" ClassName="Project_Markup" Inherits="ASP.controls_project_ascx" %>
