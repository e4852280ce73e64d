<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" AutoEventWireup="false" %>
<wx:GroupArea ID="gaLineItems" runat="server" Title="Deposit Charge Codes">
	<wx:Grid ID="dgLineItems" runat="server" KeyColumn="LineItemSetup.LineItemSetupKey" Handler="OnSelectLineItem" Captions="Code,Value Based" />
</wx:GroupArea>
