<%@ Page Language="C#" Inherits="Welririx.Billing.AddDepositCharge" AutoEventWireup="false" %>
<wx:GroupArea ID="gaDepositCharge" runat="server" Title="Deposit Charge">
	<wx:EditBox ID="ebDepositCharge" runat="server" LabelText="Deposit Charge" LabelTip="Code of the deposit charge" Bind="DepositCharge.LineItemSetup.Code" Required="true" MaxLength="20" HasPopupButton="true" TextChangeHandler="OnDepositChargeTextChange" PopupHandler="OnClickDepositChargePopup" />
	<wx:EditBox ID="ebChargeBy" runat="server" LabelText="Charged By" LabelTip="Employee who charges the deposit" Bind="DepositCharge.ChargedBy.EmployeeID" FormatType="Numeric" />
	<wx:EditBox ID="ebChargeDate" runat="server" LabelText="Charge Date" LabelTip="Date of the charge" Bind="DepositCharge.ChargedDateTime" FormatType="Date" />
</wx:GroupArea>
<wx:GroupArea ID="gaCalculation" runat="server" Title="Calculation">
	<wx:UserControlContainer ID="uccCalculate" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="gaComments" runat="server" Title="Comments">
	<wx:TextTemplate ID="ttCommentsLink" runat="server" Format="Comments on the charge" />
	<wx:UserControlContainer ID="uccComments" runat="server">
		<wx:EditBox ID="ebComments" runat="server" LabelText="Comments" Bind="DepositCharge.Comments.Text" MaxLength="500" Width="400px" />
	</wx:UserControlContainer>
</wx:GroupArea>
<wx:NavigationBar ID="nbAddDepositChargeCalculation" runat="server">
	<wx:Button ID="btnDone" runat="server" Text="Done" Handler="OnClickDone" />
	<wx:Button ID="btnClear" runat="server" Text="Clear" Handler="OnClickClear" />
</wx:NavigationBar>
