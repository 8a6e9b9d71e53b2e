<%@ WebHandler Language="C#" Class="GALTAVO.Framework.WebApps.IO.GetPng" %>
