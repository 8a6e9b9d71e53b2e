<%@ Page Language="C#" Inherits="AJAX_Publish_Final_View_Purchase" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="fw" %>

<div class="p20">

<fw:PageForm runat="server" ID="PublishPurchaseForm">

<table class="align-center">
<tr>
<td>

<table class="align-center cell-space-5">
<tr id="PurchaseBaseRateContainer" runat="server"><td class="b5 r5 right nowrap w180">Base Publishing Rate:</td><td colspan="2"><div id="PurchaseBaseRate" runat="server" class="b5 bold right w60 nowrap"></div></td></tr>

<tr id="PurchaseUserDiscountContainer" runat="server"><td class="r5 right nowrap">User Discount:</td><td colspan="2"><div id="PurchaseUserDiscount" runat="server" class="c6f6 bold right w60 nowrap"></div></td></tr>

<tr id="PurchaseCouponDiscountContainer" runat="server"><td class="r5 right nowrap">Coupon Discount:</td><td colspan="2"><div id="PurchaseCouponDiscount" runat="server" class="c6f6 bold right w60 nowrap"></div></td></tr>

<tr id="PurchaseFreeContainer" runat="server"><td class="r5 right nowrap">Free Publish Credits:</td><td colspan="2"><div id="PurchaseFreeCount" runat="server" class="c6f6 bold right w60 nowrap"></div></td></tr>

<tr>
<td class="t5 r5 right nowrap">Grand Total:</td>
<td colspan="2"><div id="PurchaseGrandTotal" runat="server" class="t5 cff6 bold right w60 nowrap"></div></td>
</tr>

<tbody id="PurchaseCouponContainer" runat="server">
<tr>
<td colspan="3"><div class="rule-light mt10 mb5"></div></td>
</tr>

<tr id="PurchaseCouponContainerEditable" runat="server"><td class="r5 right nowrap">Coupon Code:</td><td><fw:PageInput runat="server" DisplayID="PurchaseCouponCodeEditable" type="text" maxlength="8" class="w100" style="text-transform: uppercase;" onfocus="_$ElementBoundsExpand( this, true );" onblur="_$ElementBoundsCollapse();" onpaste="_Event( event ).Cancel();" onkeydown="_$EventEnterKey( event, 'PublishCouponApply();', false );" onkeypress="PurchaseCouponKeyMask( event );" /></td><td class="l10"><div class="button popup-dialog-button-out-warning" style="width: 60px;" onclick="PublishCouponApply();" title="Apply coupon to purchase">Apply</div></td></tr>

<tr id="PurchaseCouponContainerReadonly" runat="server"><td class="r5 right nowrap">Coupon Code:</td><td><div id="PurchaseCouponCodeReadonly" runat="server" class="c9cf bold nowrap"></div></td><td class="l10"><div class="button popup-dialog-button-out-warning" style="width: 60px;" onclick="PublishCouponRemove();" title="Remove coupon discount from purchase">Remove</div></td></tr>

<tr>
<td colspan="3"><div class="rule-light mt5 mb5"></div></td>
</tr>
</tbody>

<tbody id="PurchaseCardContainer" runat="server">
<tr>
<td class="r5 right nowrap">Credit Card Number:</td>
<td><div class="c9cf nowrap">Ending in <span id="PurchaseCardNumber" runat="server" class="bold"></span></div></td>
<td rowspan="2" class="l10"><div class="button popup-dialog-button-out-warning" style="width: 60px;" onclick="PublishCardChange();" title="Change credit card">Change</div></td>
</tr>

<tr>
<td class="r5 right nowrap">Expiration Date:</td>
<td><div id="PurchaseCardExpiration" runat="server" class="c9cf nowrap bold"></div></td>
</tr>

<tr>
<td colspan="3"><div class="rule-light mt5"></div></td>
</tr>
</tbody>
</table>

</td>
</tr>

<tr>
<td colspan="3" class="t5">

<table class="align-center">
<tr>
<td class="r10"><div class="filter filter-cancel" onclick="_$PopupClose( 'Popup:Purchase' );" title="Cancel purchase and close window"><div class="filter-inner">Cancel</div></div></td>

<td class="l10"><div id="PurchaseButton" runat="server" class="filter filter-completed" onclick="PublishPurchase();"><div id="PurchaseButtonInner" runat="server" class="filter-inner"></div></div></td>
</tr>
</table>

</td>
</tr>
</table>

<fw:PageInput runat="server" type="hidden" ID="PurchaseIsFree" />
<fw:PageInput runat="server" type="hidden" ID="PurchaseRequiresCard" />
<fw:PageInput runat="server" type="hidden" ID="PurchaseAmount" />

</fw:PageForm>

</div>
