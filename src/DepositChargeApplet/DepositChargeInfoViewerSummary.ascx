<%@ Control Language="C#" Inherits="System.Web.UI.UserControl" AutoEventWireup="false" %>
<wx:GroupArea ID="gaSummaryStatus" runat="server" Title="Status" />
<wx:GroupArea ID="gaOtherInformation" runat="server" Title="Other Information" />
