<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Category.ascx.cs" Inherits="Controls_Category" EnableViewState="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>

<div id="CategoryContainer" runat="server" class="category-container">

<table class="align-center full-height">
<tr>
<td>

<div id="CategoryFrame" runat="server" style="padding: 0px 10px;"></div>

</td>
</tr>
</table>

</div>



<div id="Popup:Category:ContextMenu" class="popup-container menu b15" ontouchmove="CommonNoDrag( event );">

<div id="CategoryContextMenu" runat="server"></div>

</div>



<galtavo:PagePopup ID="PopupConfigurationImport" runat="server" DisplayID="Popup:Configuration:Import">

<div class="p20">

<galtavo:PageForm ID="ConfigurationImportForm" runat="server" target="Global:Frame" enctype="multipart/form-data">

<table class="cell-space-4">
<tr>
<td>

<div class="button popup-dialog-button-out-warning position-relative overflow-hide" title="Click here to locate and select the configuration file to import">

<div class="hand">Select File</div>

<input type="file" name="Configuration:Import:File" onkeydown="return false;" tabindex="-1" onchange="ConfigImportDisplay( this );" />

</div>

</td>
<td class="l10 nowrap c9cf bold">[ <span id="Configuration:Import:Display"></span> ]</td>
</tr>
</table>

</galtavo:PageForm>

<div class="t20">

<table class="align-center">
<tr>
<td class="l10 r10"><div class="button popup-dialog-button-out-error" onclick="_$PopupClose( 'Popup:Configuration:Import' );">Cancel</div></td>
<td id="Configuration:Button:Enabled" class="l10 r10"><div class="button popup-dialog-button-out-success" onclick="ConfigImport();">Import</div></td>
<td id="Configuration:Button:Disabled" class="l10 r10"><div class="button-dim button-inactive">Import</div></td>
</tr>
</table>

</div>

</div>

</galtavo:PagePopup>



<galtavo:PageForm runat="server" name="Category:Export:Form" target="Global:Frame"></galtavo:PageForm>
