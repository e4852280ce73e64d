<%@ Page Language="C#" Inherits="Welririx.Billing.DepositChargeInfoViewer" AutoEventWireup="false" %>
<wx:NavigationBar ID="navBar" runat="server">
	<wx:Button ID="btnPrevious" runat="server" Text="Previous" Handler="InfoPreviousButtonClicked" />
	<wx:Button ID="btnNext" runat="server" Text="Next" Handler="InfoNextButtonClicked" />
</wx:NavigationBar>
<wx:UserControlContainer ID="uccDepositChargeInformation" runat="server" />
<wx:UserControlContainer ID="uccTabControl" runat="server" />
