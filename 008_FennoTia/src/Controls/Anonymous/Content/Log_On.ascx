<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Log_On" EnableViewState="false" %>
<form id="LogOnForm" method="post">
<label>User Name <input id="LogOnUsername" name="LogOn:Username" type="text" /></label>
<label>Password <input id="LogOnPassword" name="LogOn:Password" type="password" /></label>
<input id="LogOnSubmit" type="submit" value="Log On" />
<asp:Label ID="LogOnMessage" runat="server" />
</form>
