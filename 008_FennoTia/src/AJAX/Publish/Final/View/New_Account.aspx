<%@ Page Language="C#" AutoEventWireup="true" Inherits="AJAX_Publish_Final_View_New_Account" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>

<galtavo:PageForm ID="PublishAccountForm" runat="server">
<galtavo:PageInput ID="PurchaseAccountCompanyName" runat="server" type="text" />
<galtavo:PageInput ID="PurchaseAccountEmailAddress" runat="server" type="text" />
<galtavo:PageInput ID="PurchaseAccountPassword" runat="server" type="password" />
<galtavo:PageInput ID="PurchaseAccountConfirm" runat="server" type="password" />
</galtavo:PageForm>
