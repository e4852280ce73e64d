#region using
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.Logging;
using Welririx.Resources;
using Welririx.Common.ServerConfig;
#endregion using

namespace Welririx.Billing
{
	/// <summary>
	/// Info viewer page with a tab container and a deposit charge information container. It has no
	/// logic of its own; everything comes from InfoViewerPage.
	/// </summary>
	public class DepositChargeInfoViewer : InfoViewerPage
	{
		protected Welririx.UI.Web.Controls.NavigationBar navBar;
		protected UserControlContainer uccTabControl;
		protected UserControlContainer uccDepositChargeInformation;

		private void Page_Load(object sender, System.EventArgs e)
		{

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
