#region Using
using System;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// Child applet that lists the deposit charge codes starting with a code in a modal window.
	/// Choosing a row closes the window and hands the grid's GridState back to the caller.
	/// </summary>
	public class LineItemSearchApplet : ChildVisualApplet
	{
		#region Private Class Constants
		private const string m_SVCode = "LineItemCode";
		private const string m_LINEITEMGrid = "dgLineItems";
		private const string m_LINEITEMSETUPS_Moniker = "Welririx.Billing.LineItemSetupCollection";
		private const int m_Width = 420;
		private const int m_Height = 360;
		#endregion

		/// <summary>Applet error codes</summary>
		public struct ResultCodesApplet
		{
			public const long NULLComponent = 0L;
			public const long FAILEDLoad = 1L;
		}

		/// <summary>
		/// Returns the ASPX page to load.
		/// </summary>
		protected override string PageUrl
		{
			get { return base.PagePath + "/LineItemSearch.aspx"; }
		}

		/// <summary>
		/// Clear the session state
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue(m_SVCode);
			base.CleanUpStateSettings();
		}

		/// <summary>
		/// Opens the search window for the line items of the type whose code starts with p_strCode.
		/// Deposit is the only type this module searches.
		/// </summary>
		/// <param name="p_TypeIndicator">Type of line item to list.</param>
		/// <param name="p_strCode">Start of the code.</param>
		/// <param name="p_bSingleSelect">One row is chosen.</param>
		public Result InitView(LineItemSetupTypeIndicator p_TypeIndicator, string p_strCode, bool p_bSingleSelect)
		{
			Result l_result = Result.Success;
			SaveStateValue(m_SVCode, p_strCode);
			l_result += OpenModalWindow(PageUrl, m_Width, m_Height, "Deposit Charge Codes");
			return l_result;
		}

		/// <summary>
		/// Fills the grid with the deposit codes that start with the code given to InitView.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result l_result = Result.Success;
			l_result += base.InitialLoad();
			ILineItemSetupCollection l_objLineItemSetups = NewComponent(m_LINEITEMSETUPS_Moniker) as ILineItemSetupCollection;
			Grid l_dgLineItems = FindControl(m_LINEITEMGrid) as Grid;
			if (l_result.IsSuccess && l_objLineItemSetups != null && l_dgLineItems != null)
			{
				l_result += l_objLineItemSetups.LoadDepositTypeLineItemSetup(Converter.CastToString(GetStateValue(m_SVCode)));
				if (l_result.IsSuccess)
				{
					DataTable l_LineItems = new DataTable();
					l_LineItems.Columns.Add("LineItemSetup.Code", typeof(string));
					l_LineItems.Columns.Add("LineItemSetup.LineItemSetupKey", typeof(int));
					l_LineItems.Columns.Add("LineItemSetup.IsValueBased", typeof(bool));
					for (int i = 0; i < l_objLineItemSetups.Count; i++)
					{
						l_LineItems.Rows.Add(l_objLineItemSetups[i].Code, l_objLineItemSetups[i].LineItemSetupKey, l_objLineItemSetups[i].IsValueBased);
					}
					l_result += l_dgLineItems.AddData(l_LineItems, false);
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load is failed on LineItemSetupCollection in InitialLoad().");
				}
			}
			else if (l_result.IsSuccess)
			{
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null LineItemSetupCollection component or grid in InitialLoad().");
			}
			return l_result;
		}

		/// <summary>
		/// Closes the window and hands the grid's state, with the chosen row, to the caller.
		/// </summary>
		public Result OnSelectLineItem()
		{
			Result l_result = Result.Success;
			GridState l_gsState = GetControlValueContaining(m_LINEITEMGrid) as GridState;
			if (l_gsState != null && l_gsState.SelectedRows.Count > 0)
			{
				l_result += CloseModalView(l_gsState);
			}
			return l_result;
		}
	}
}
