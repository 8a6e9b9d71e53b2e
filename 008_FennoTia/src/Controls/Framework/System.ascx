<%@ Control Language="C#" Inherits="Controls_Framework_System" %>
