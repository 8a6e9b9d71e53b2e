<%@ Page Language="C#" AutoEventWireup="true" Inherits="FennoTia.WebApps.App.AJAX_Publish_Final_View_Sign_In" EnableViewState="false" EnableEventValidation="false" ValidateRequest="false" %>
<%@ Register Assembly="GALTAVO.Framework.WebApps" Namespace="GALTAVO.Framework.WebApps.WebControls" TagPrefix="galtavo" %>

<galtavo:PageForm ID="PublishSignInForm" runat="server">
<galtavo:PageInput ID="PurchaseSignInEmailAddress" runat="server" type="text" />
<galtavo:PageInput ID="PurchaseSignInPassword" runat="server" type="password" />
<galtavo:PageInput ID="PurchaseSignInPersist" runat="server" type="checkbox" value="1" />
</galtavo:PageForm>
