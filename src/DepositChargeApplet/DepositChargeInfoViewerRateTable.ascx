<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" AutoEventWireup="false" %>
<wx:GroupArea ID="gaRateInformation" runat="server" Title="Rate Information">
	<wx:Grid ID="dgRateInformation" runat="server" KeyColumn="gcRateTableSetupKey" LinkColumn="gcRateCode" Handler="OnClickRateCode" Captions="Rate Code,Effective Date,Amount" />
</wx:GroupArea>
<wx:GroupArea ID="gaRateDetail" runat="server" Title="Rate Details" />
