<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" AutoEventWireup="false" %>
<wx:GroupArea ID="gaCalculationAmount" runat="server" Title="Calculation">
	<wx:EditBox ID="ebAmountCaption" runat="server" LabelText="Calculated From" Enabled="false" Width="250px" />
	<wx:EditBox ID="ebAmount" runat="server" LabelText="Amount" Enabled="false" FormatType="Currency" />
</wx:GroupArea>
