#region Using directives

using System;
using System.ComponentModel;
using System.Resources;
using System.Web.SessionState;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.UPEProcessor;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.Logging;
using Welririx.Resources;
using Welririx.Common.ServerConfig;
using Welririx.Resources.RateTable;

#endregion Using directives
namespace DepositChargeApplet
{
	/// <summary>
	/// User control that SwapView places into uccCalculate. RenderDepositChargeCalculationSection
	/// finds these group areas by ID, so renaming any of them breaks that lookup and the section
	/// fails with a NULLComponent result.
	/// </summary>
	public class DepositChargeCalculation : System.Web.UI.UserControl
	{
		#region Variables & Types.
		protected Welririx.UI.Web.Controls.GroupArea gaDepositChargeCalculation;
		protected Welririx.UI.Web.Controls.Button btnCalculate;
		protected Welririx.UI.Web.Controls.GroupArea gaCalculate;
		protected GroupArea gaDepositChargeMain;

		#endregion End of Variables & Types.	

		#region Event Handlers
		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion 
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
