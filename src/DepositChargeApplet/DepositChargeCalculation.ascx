<%@ Control Language="C#" Inherits="DepositChargeApplet.DepositChargeCalculation" AutoEventWireup="false" %>
<wx:GroupArea ID="gaDepositChargeMain" runat="server">
	<wx:GroupArea ID="gaDepositChargeCalculation" runat="server" />
	<wx:GroupArea ID="gaCalculate" runat="server">
		<wx:Button ID="btnCalculate" runat="server" Text="Calculate" Handler="OnClickCalculate" />
	</wx:GroupArea>
</wx:GroupArea>
