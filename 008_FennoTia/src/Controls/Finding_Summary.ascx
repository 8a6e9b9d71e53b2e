<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Finding_Summary" EnableViewState="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>

<div id="SummaryContainer" runat="server" class="container-edit" ontouchmove="CommonNoDrag( event );" fixed="1">



<div id="SummaryControls" runat="server" class="container-edit-options-controls">

<table class="full-width full-height">
<tr>
<td class="l10 r10 full-width">

<table>
<tr>
<td id="SummaryControlText" class="r5 c9cf nowrap f12"></td>

<td class="l5 r5">

<div id="Summary:Finding:All" class="edit-pill-all-off" onclick="SummaryFilter( 'All' );" title="Display all findings"><div class="edit-pill-left">All</div><div id="Summary:Count:All" class="edit-pill-right">0</div></div>

</td>

<td class="l5 r5">

<div id="Summary:Finding:A" class="edit-pill-a-off" onclick="SummaryFilter( 'A' );" title="Display &quot;A&quot; findings"><div class="edit-pill-left">A</div><div id="Summary:Count:A" class="edit-pill-right">0</div></div>

</td>

<td class="l5 r5">

<div id="Summary:Finding:B" class="edit-pill-b-off" onclick="SummaryFilter( 'B' );" title="Display &quot;B&quot; findings"><div class="edit-pill-left">B</div><div id="Summary:Count:B" class="edit-pill-right">0</div></div>

</td>

<td class="l5 r5">

<div id="Summary:Finding:C" class="edit-pill-c-off" onclick="SummaryFilter( 'C' );" title="Display &quot;C&quot; findings"><div class="edit-pill-left">C</div><div id="Summary:Count:C" class="edit-pill-right">0</div></div>

</td>
</tr>
</table>

</td>

<td id="SummaryOptionsIcon" runat="server" class="l10 r10"><galtavo:PageImage runat="server" src="Images/Application/Edit_Add.png" class="edit-icon" onclick="SummaryNew();" title="Add new entry finding" /></td>

<td class="l10 r10"><galtavo:PageImage runat="server" src="Images/Application/Edit_Close.png" class="edit-icon" onclick="SummaryClose();" title="Close findings window" /></td>
</tr>
</table>

</div>



<div id="SummaryResultsContainer" runat="server" class="container-summary-list">

<div id="SummaryResultsBounds" class="list-bounds"></div>

<div id="SummaryResultsList" class="list-container"></div>

<div id="SummaryResultsIndicator" class="list-indicator"></div>

</div>



<div id="SummaryFooter" runat="server" class="container-footer"></div>



</div>



<div id="PopupSummaryContextMenu" runat="server" class="popup-container menu b15" ontouchmove="CommonNoDrag( event );">

<div id="SummaryContextMenu" runat="server"></div>

</div>
