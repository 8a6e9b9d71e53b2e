<%@ Page Language="C#" AutoEventWireup="true" Inherits="Main" EnableViewState="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>
<!DOCTYPE html>
<html id="Root" runat="server">
<galtavo:PageHead ID="PageHeader" runat="server" />
<body>
<asp:PlaceHolder ID="PlaceHolderHeader" runat="server" />
<asp:PlaceHolder ID="PlaceHolderLogOn" runat="server" />
<asp:PlaceHolder ID="PlaceHolderProject" runat="server" />
<asp:PlaceHolder ID="PlaceHolderCategory" runat="server" />
<asp:PlaceHolder ID="PlaceHolderOptions" runat="server" />
<asp:PlaceHolder ID="PlaceHolderTile" runat="server" />
<asp:PlaceHolder ID="PlaceHolderPublish" runat="server" />
<asp:PlaceHolder ID="PlaceHolderEdit" runat="server" />
<asp:PlaceHolder ID="PlaceHolderSummary" runat="server" />
<asp:PlaceHolder ID="PlaceHolderDetail" runat="server" />
<asp:PlaceHolder ID="PlaceHolderAttachment" runat="server" />
<asp:PlaceHolder ID="PlaceHolderChecklist" runat="server" />
<asp:PlaceHolder ID="PlaceHolderSettings" runat="server" />
<asp:PlaceHolder ID="PlaceHolderGlobal" runat="server" />
<asp:PlaceHolder ID="PlaceHolderPopups" runat="server" />
<asp:PlaceHolder ID="PlaceHolderSystem" runat="server" />
<asp:PlaceHolder ID="PageScripts" runat="server" />
<script>
function _$PageDynamic() {
<galtavo:InlineScript ID="PageDynamic" runat="server" />
}
<galtavo:InlineScript ID="PageLoad" runat="server" />
</script>
</body>
</html>
