<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Header" EnableViewState="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>

<table>
<tr>
<td id="HeaderProjectContainerNone" runat="server">No Project Selected</td>
<td id="HeaderProjectContainerConfig" runat="server"><span id="HeaderConfigText" runat="server"></span></td>
<td id="HeaderProjectContainerName" runat="server"><span id="HeaderProjectName" runat="server"></span> <span id="HeaderProjectClientContainer" runat="server">(<span id="HeaderProjectClient" runat="server"></span>)</span></td>
<td id="HeaderProgressContainer" runat="server"><galtavo:BarChart ID="HeaderProjectBarChart" runat="server" FillMethod="Percentage" ContainerWidth="100" ContainerHeight="10" /> <span id="HeaderProjectComplete" runat="server"></span>%</td>
<td id="HeaderControlsContainer" runat="server"><galtavo:PageImage ID="ConfigurationReorderIcon" runat="server" /></td>
<td><div id="HeaderMenu" runat="server"></div></td>
</tr>
</table>

<table id="HeaderToolContainer" runat="server">
<tr>
<td id="HeaderToolContainerProject" runat="server"></td>
<td id="HeaderToolContainerSettings" runat="server"></td>
<td id="HeaderToolContainerConfig" runat="server"></td>
<td id="HeaderToolContainerPublish" runat="server"></td>
</tr>
</table>

<div id="PopupHeaderPublishMenu" runat="server"><div id="HeaderPublishMenu" runat="server"></div></div>

<galtavo:PagePopup ID="PopupHeaderStats" runat="server">
<table id="HeaderProjectStats" runat="server">
<tr><td></td><td>Categories</td><td>Entries</td></tr>
<tr><td>Progress:</td><td><galtavo:BarChart ID="HeaderCategoryProgress" runat="server" FillMethod="Percentage" ContainerWidth="100" ContainerHeight="10" /> <span id="HeaderCategoryPercent" runat="server"></span>%</td><td><galtavo:BarChart ID="HeaderTileProgress" runat="server" FillMethod="Percentage" ContainerWidth="100" ContainerHeight="10" /> <span id="HeaderTilePercent" runat="server"></span>%</td></tr>
</table>
</galtavo:PagePopup>

<galtavo:PageInput ID="ProjectId" runat="server" type="hidden" />
<galtavo:PageInput ID="CategoryId" runat="server" type="hidden" />
<galtavo:PageInput ID="IsReadOnly" runat="server" type="hidden" />
<galtavo:PageInput ID="IsConfigMode" runat="server" type="hidden" />
<galtavo:PageInput ID="IsReorderMode" runat="server" type="hidden" />
<galtavo:PageInput ID="IsSettingsMode" runat="server" type="hidden" />
