<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Credit_Card.aspx.cs" Inherits="FennoTia.WebApps.App.AJAX_Publish_Final_View_Credit_Card" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>


<div class="p20">

<galtavo:PageForm ID="PublishCardForm" runat="server">

<table class="align-center">
<tr>
<td>

<table class="align-center cell-space-5">
<tbody ID="PurchaseCardCurrentContainer" runat="server">
<tr>
<td class="r5 right nowrap">Current Card Number:</td>
<td><div class="c9cf nowrap">Ending in <span ID="PurchaseCardCurrentNumber" runat="server" class="bold"></span></div></td>
</tr>

<tr>
<td class="r5 right nowrap">Expiration Date:</td>
<td><div ID="PurchaseCardCurrentExpiration" runat="server" class="c9cf nowrap bold"></div></td>
</tr>

<tr>
<td colspan="3"><div class="rule-light mt5 mb5"></div></td>
</tr>
</tbody>

<tr>
<td class="r5 right nowrap">Card Holder Name:</td>
<td><galtavo:PageInput DisplayID="PurchaseCardHolder" runat="server" type="text" TabIndex="1" maxlength="100" class="w200" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" /></td>
</tr>

<tr>
<td class="r5 right nowrap">Credit Card Number:</td>
<td><galtavo:PageInput DisplayID="PurchaseCardNumber" runat="server" type="text" TabIndex="2" maxlength="19" class="w200" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" /></td>
</tr>

<tr>
<td class="r5 right nowrap">Expiration Date:</td>
<td><galtavo:PageListBox ID="PurchaseCardMonth" runat="server" TabIndex="3" class="w140" onkeydown="_$EventBlockBackspace( event );" />&nbsp;<galtavo:PageListBox ID="PurchaseCardYear" runat="server" TabIndex="4" class="w60" onkeydown="_$EventBlockBackspace( event );" />
</tr>
</table>

</td>
</tr>

<tr>
<td colspan="3" class="t5">

<table class="align-center">
<tr>
<td class="r10"><div class="filter filter-cancel" onclick="_$PopupClose( 'Popup:Purchase' );" title="Cancel purchase and close window"><div class="filter-inner">Cancel</div></div></td>

<td class="l10"><div class="filter filter-completed" onclick="PublishCardStore();" title="Validate credit card and continue to purchase confirmation"><div class="filter-inner">Validate</div></div></td>
</tr>
</table>

</td>
</tr>
</table>

<galtavo:PageInput ID="PurchaseCouponCode" runat="server" type="hidden" />

</galtavo:PageForm>

</div>
