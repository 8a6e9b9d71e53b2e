<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Options" EnableViewState="false" %>
