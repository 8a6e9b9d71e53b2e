<%@ Control Language="C#" AutoEventWireup="true" EnableViewState="false" Inherits="Controls_Global" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="dfw" %>




<dfw:PagePopup ID="PopupPurchase" runat="server" DisplayID="Popup:Purchase" />




<dfw:PagePopup ID="PopupGlobalAbout" runat="server" DisplayID="Popup:Global:About">

<div id="GlobalAbout" style="padding: 20px 30px;">

<div class="f16 bold">FennoTia</div>

<div id="GlobalAboutVersion" runat="server" class="t5">Version <span id="GlobalAboutVersionNumber" runat="server"></span></div>

<div class="t10 b2">&copy;2016 FennoTia, Inc.</div>
<div>All Rights Reserved.</div>

</div>

</dfw:PagePopup>




<dfw:PagePopup ID="PopupGlobalClient" runat="server" DisplayID="Popup:Global:Client">

<div id="GlobalClient" class="p10">

<table class="cell-space-4">
<tr id="GlobalClientNameContainer" runat="server">
<td class="nowrap top">Client Name:</td>
<td id="GlobalClientName" runat="server" class="l10 c9cf bold nowrap top select-element"></td>
</tr>

<tr id="GlobalClientPhoneContainer" runat="server">
<td class="nowrap top">Phone Number:</td>
<td id="GlobalClientPhone" runat="server" class="l10 c9cf bold nowrap top select-element"></td>
</tr>

<tr id="GlobalClientEmailContainer" runat="server">
<td class="nowrap top">Email Address:</td>
<td id="GlobalClientEmail" runat="server" class="l10 c9cf bold nowrap top select-element"></td>
</tr>
</table>

</div>

</dfw:PagePopup>




<dfw:PagePopup runat="server" DisplayID="Popup:Category:Edit">

<div class="p20">

<dfw:PageForm runat="server" name="Category:Edit:Form">

<table class="cell-space-4">
<tr id="Category:Edit:ContainerLong">
<td class="r10 right nowrap">Default Category Description:</td>
<td id="Display:Category:DefaultLong" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></td>
</tr>

<tr id="Category:Edit:RowLong">
<td id="Category:Edit:LabelLong" class="r10 right nowrap"></td>
<td><div id="Readonly:Category:ProjectLong" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></div><input id="Editable:Category:ProjectLong" type="text" class="w300" maxlength="100" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" spellcheck="true" /></td>
</tr>

<tbody id="Category:Edit:ContainerShort">
<tr>
<td colspan="2"><div style="height: 5px;"></div></td>
</tr>

<tr>
<td class="r10 right nowrap">Default Category Button Name:</td>
<td id="Display:Category:DefaultShort" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></td>
</tr>
</tbody>

<tr id="Category:Edit:RowShort">
<td id="Category:Edit:LabelShort" class="r10 right nowrap"></td>
<td><div id="Readonly:Category:ProjectShort" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></div><input id="Editable:Category:ProjectShort" type="text" class="w300" maxlength="100" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" /></td>
</tr>

<tr>
<td colspan="2"><div style="height: 5px;"></div></td>
</tr>

<tr id="Category:Edit:ContainerBreak">
<td class="r10 right nowrap">Default Category Page Break Setting:</td>
<td id="Display:Category:DefaultBreak" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></td>
</tr>

<tr id="Category:Edit:RowBreak">
<td id="Category:Edit:LabelBreak" class="r10 right nowrap"></td>
<td><div id="Readonly:Category:ProjectBreak" class="bold nowrap c9cf"></div><dfw:PageListBox ID="EditableCategoryProjectBreak" runat="server" DisplayID="Editable:Category:ProjectBreak" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>

<tr>
<td colspan="2"><div style="height: 5px;"></div></td>
</tr>

<tr>
<td class="r10 right nowrap">Category Publish Style:</td>
<td><div id="Readonly:Category:IsParagraph" class="bold nowrap c9cf"></div><dfw:PageListBox ID="EditableCategoryIsParagraph" runat="server" DisplayID="Editable:Category:IsParagraph" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>

<tr id="Category:Edit:ContainerStatus">
<td class="r10 right nowrap">Category Visibility:</td>
<td><div id="Readonly:Category:IsEnabled" class="bold nowrap c9cf"></div><dfw:PageListBox ID="EditableCategoryIsEnabled" runat="server" DisplayID="Editable:Category:IsEnabled" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>
</table>

<input id="Hidden:Category:ProjectId" type="hidden" />
<input id="Hidden:Category:CategoryId" type="hidden" />

<input id="CatgegoryConfigDefaultVisible" runat="server" type="hidden" />
<input id="CatgegoryConfigDefaultParagraph" runat="server" type="hidden" />

</dfw:PageForm>

</div>

<div class="t20">

<table class="align-center">
<tr>
<td class="l10 r10"><div class="button popup-dialog-button-out-error" onclick="_$PopupClose( 'Popup:Category:Edit' );">Cancel</div></td>
<td id="Category:Edit:Save" class="l10 r10"><div class="button popup-dialog-button-out-success" onclick="CategorySave();">Save</div></td>
</tr>
</table>

</div>

</dfw:PagePopup>




<dfw:PagePopup runat="server" DisplayID="Popup:Tile:Config">

<div class="p20">

<dfw:PageForm runat="server" name="Tile:Config:Form">

<table class="cell-space-4">
<tr id="TileConfig:ContainerLong">
<td class="r10 right nowrap">Default <span id="Editable:TileConfig:DefaultLong:Label"></span> Description:</td>
<td id="Display:TileConfig:DefaultLong" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></td>
</tr>

<tr id="TileConfig:RowLong">
<td id="TileConfig:LabelLong" class="r10 right nowrap"></td>
<td><div id="Readonly:TileConfig:ProjectLong" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></div><input id="Editable:TileConfig:ProjectLong" type="text" class="w300" maxlength="100" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" spellcheck="true" /></td>
</tr>

<tbody id="TileConfig:ContainerShort">
<tr>
<td colspan="2"><div style="height: 5px;"></div></td>
</tr>

<tr>
<td class="r10 right nowrap">Default <span id="Editable:TileConfig:DefaultShort:Label"></span> Button Name:</td>
<td id="Display:TileConfig:DefaultShort" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></td>
</tr>
</tbody>

<tr id="TileConfig:RowShort">
<td id="TileConfig:LabelShort" class="r10 right nowrap"></td>
<td><div id="Readonly:TileConfig:ProjectShort" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></div><input id="Editable:TileConfig:ProjectShort" type="text" class="w300" maxlength="100" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" /></td>
</tr>

<tr>
<td colspan="2"><div style="height: 5px;"></div></td>
</tr>

<tr id="TileConfig:ContainerBreak">
<td class="r10 right nowrap">Default <span id="Editable:TileConfig:DefaultBreak:Label"></span> Page Break Setting:</td>
<td id="Display:TileConfig:DefaultBreak" class="bold nowrap c9cf overflow-hide ellipsis" style="min-width: 100px; max-width: 300px;"></td>
</tr>

<tr id="TileConfig:RowBreak">
<td id="TileConfig:LabelBreak" class="r10 right nowrap"></td>
<td><div id="Readonly:TileConfig:ProjectBreak" class="bold nowrap c9cf"></div><dfw:PageListBox ID="EditableTileConfigProjectBreak" runat="server" DisplayID="Editable:TileConfig:ProjectBreak" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>

<tbody id="TileConfig:ContainerExtended">
<tr>
<td colspan="2"><div style="height: 5px;"></div></td>
</tr>

<tr>
<td class="r10 right nowrap"><span id="Editable:TileConfig:CategoryId:Label"></span> Category:</td>
<td><dfw:PageListBox ID="EditableTileConfigCategoryId" runat="server" DisplayID="Editable:TileConfig:CategoryId" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>

<tr>
<td class="r10 right nowrap"><span id="Editable:TileConfig:IsEnabled:Label"></span> Visibility:</td>
<td><dfw:PageListBox ID="EditableTileConfigIsEnabled" runat="server" DisplayID="Editable:TileConfig:IsEnabled" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>
</tbody>

<tbody id="TileConfig:ContainerExtendedTile">
<tr>
<td class="r10 right nowrap">Entry Default Status:</td>
<td><dfw:PageListBox ID="EditableTileConfigIsApplicable" runat="server" DisplayID="Editable:TileConfig:IsApplicable" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>

<tr>
<td class="r10 right nowrap">Entry Value Size:</td>
<td><dfw:PageListBox ID="EditableTileConfigIsSingleLine" runat="server" DisplayID="Editable:TileConfig:IsSingleLine" OnKeyDown="_$EventBlockBackspace( event );" /></td>
</tr>
</tbody>
</table>

<input id="Hidden:TileConfig:ProjectId"	type="hidden" />
<input id="Hidden:TileConfig:TileId"	type="hidden" />
<input id="Hidden:TileConfig:TypeId"	type="hidden" />

<input id="TileConfigDefaultVisible" runat="server" type="hidden" />
<input id="TileConfigDefaultApplicable" runat="server" type="hidden" />
<input id="TileConfigDefaultSingleLine" runat="server" type="hidden" />

</dfw:PageForm>

</div>

<div class="t20">

<table class="align-center">
<tr>
<td class="l10 r10"><div class="button popup-dialog-button-out-error" onclick="_$PopupClose( 'Popup:Tile:Config' );">Cancel</div></td>
<td id="TileConfig:Save" class="l10 r10"><div class="button popup-dialog-button-out-success" onclick="TileConfigSave();">Save</div></td>
</tr>
</table>

</div>

</dfw:PagePopup>




<dfw:PagePopup ID="PopupEditItem" runat="server" DisplayID="Popup:Edit:Item">

<div class="p10">

<div id="Item:Edit:Header" class="center bold f14 c9cf"></div>

<div class="t10 b10">

<dfw:PageForm runat="server" name="Item:Edit:Form">

<textarea id="Item:Edit:Text" class="list-item-textarea" onfocus="_$ElementBoundsExpand( this, false );" onblur="_$ElementBoundsCollapse();"></textarea>

<input id="Item:Edit:ProjectId"	type="hidden" />
<input id="Item:Edit:TileId"	type="hidden" />
<input id="Item:Edit:ItemId"	type="hidden" />
<input id="Item:Edit:Type"	type="hidden" />
<input id="Item:Edit:Suffix"	type="hidden" />

</dfw:PageForm>

</div>

<div class="p5">

<table class="align-center">
<tr>
<td class="l10 r10"><div id="Item:Button:Cancel" class="button popup-dialog-button-out-error" onclick="_$PopupClose( 'Popup:Edit:Item' );">Cancel</div></td>

<td class="l10 r10"><div id="Item:Button:Clear" class="button popup-dialog-button-out-clear" onclick="ListItemClear();">Clear</div></td>

<td class="l10 r10"><div id="Item:Button:Save" class="button popup-dialog-button-out-success" onclick="ListItemSave();">Save</div></td>

<td id="Item:Button:SaveAs:Container" class="l10 r10"><div id="Item:Button:SaveAs" class="button popup-dialog-button-out-success" onclick="ListItemSave( true );">Save New</div></td>
</tr>
</table>

</div>

</div>

</dfw:PagePopup>




<div id="PopupSortContextMenu" runat="server" class="popup-container menu b15" ontouchmove="CommonNoDrag( event );">

<div id="SortContextMenu" runat="server"></div>

<dfw:PageForm runat="server" name="Global:Sort:Form">

<input id="Global:Sort:Table"		type="hidden" />
<input id="Global:Sort:KeyColumn"	type="hidden" />
<input id="Global:Sort:Ascending"	type="hidden" />
<input id="Global:Sort:FilterColumn"	type="hidden" />
<input id="Global:Sort:FilterValue"	type="hidden" />
<input id="Global:Sort:OrderBy"		type="hidden" />

</dfw:PageForm>

</div>




<iframe name="Global:Frame" style="position: fixed; height: 0px; width: 0px; top: -1000px; left: -1000px;"></iframe>
