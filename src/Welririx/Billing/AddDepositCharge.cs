#region Using directives
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Logging;
using Welririx.Core.UPEProcessor;
using Welririx.Resources.RateTable;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// Code-behind for AddDepositCharge.aspx, the page AddDepositChargeApplet opens as a modal
	/// window. It holds only the designer-declared controls, and the applet drives all behaviour.
	/// </summary>
	public class AddDepositCharge : Welririx.UI.Web.Controls.Page
	{
		protected EditBox ebChargeBy;
		protected EditBox ebChargeDate;
		protected TextTemplate ttCommentsLink;
		protected UserControlContainer uccComments;
		protected GroupArea gaDepositCharge;
		protected NavigationBar nbAddDepositChargeCalculation;
		protected Welririx.UI.Web.Controls.Button btnDone;
		protected UserControlContainer uccCalculate;
		protected GroupArea gaCalculation;
		protected GroupArea gaComments;
		protected EditBox ebDepositCharge;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler is attached before
		/// the base initialisation.
		/// </summary>
		protected override void OnInit(EventArgs e)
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
