<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" AutoEventWireup="false" %>
<wx:TabPane ID="tabDepositCharge" runat="server">
	<wx:Tab ID="tabSummary" runat="server" Text="Summary" Handler="OnClickSummaryTab" />
	<wx:Tab ID="tabCalculation" runat="server" Text="Calculation" Handler="OnClickCalculationTab" />
	<wx:Tab ID="tabRateTable" runat="server" Text="Rate Table" Handler="OnClickRateTableTab" />
</wx:TabPane>
