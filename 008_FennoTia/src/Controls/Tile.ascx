<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Tile" EnableViewState="false" %>

<div id="TileContainer" runat="server" class="tile-container">

<div id="TileConfiguration" runat="server" class="p20 center cf99">
<div class="b10">The "All Entries" category is a composite of all category entries.</div>
<div class="b10">The button name, button order and header description may be configured.</div>
<div>However, individual entries may not be added or reordered.</div>
</div>

<table class="align-center">
<tr>
<td>

<div id="TileFrame" runat="server" class="p10"></div>

</td>
</tr>
</table>

</div>



<div id="PopupTileContextMenu" runat="server" class="popup-container menu b15" ontouchmove="CommonNoDrag( event );">

<div id="TileContextMenu" runat="server"></div>

</div>
