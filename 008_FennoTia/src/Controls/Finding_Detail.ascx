<%@ Control Language="C#" AutoEventWireup="true" ClassName="Finding_Detail_Markup" Inherits="ASP.controls_finding_detail_ascx" %>
