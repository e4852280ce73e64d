<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" AutoEventWireup="false" %>
<wx:GroupArea ID="gaDepositChargeInformation" runat="server" Title="Deposit Charge" />
