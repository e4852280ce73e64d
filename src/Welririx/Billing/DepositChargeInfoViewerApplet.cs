/*
 * Shows one deposit charge in a pop-up info viewer: a header with the bill number, line item code
 * and print text, then Summary, Calculation and Rate Table tabs. InitView checks access, prepares
 * the viewer, saves the charge key to state and opens the window. InitialLoad and the
 * Previous/Next handlers then read that key back through LoadData, which loads the deposit charge
 * component held in CompList and saves the first transaction's bill key to state. Each tab handler
 * first fills its user control and then renders into group areas found on it, using DynamicGUI or
 * controls built directly. The Rate Table tab loads the line item rates for the same key, then
 * draws one detail block per rate and one block per distinct calculation table; the Bill and Rate
 * Code links open child applets from the saved bill key or the selected grid row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Components;
using Welririx.Core.Business;
using Welririx.Resources.RateTable;
using Welririx.Security.Authentication;
using Welririx.Resources;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.InfoViewers;
using Label = Welririx.UI.Web.Controls.Label;

namespace Welririx.Billing
{
	/// <summary>
	/// Info viewer applet that displays a deposit charge.
	/// </summary>
	public class DepositChargeInfoViewerApplet : InfoViewerApplet
	{
		#region Private Class Constants

		/// <summary>
		/// CompList IDs: SetDefaultValues registers the deposit charge and the rate collection
		/// under these. LoadData, the render methods and the Rate Table tab fetch them back with
		/// GetByID and cast them with "as", so a mismatch yields null.
		/// </summary>
		private const string m_DEPOSITCHARGE = "DepositCharge";
		private const string m_LINEITEMRATES	= "LineItemRateCollection";

		/// <summary>
		/// Monikers passed to ServerApplication.NewComponent. The deposit charge and rate
		/// collection are created once in SetDefaultValues and kept in CompList. A new
		/// RateTableDetail is created for every range block in RenderRateTableRangeDetailStep and
		/// is not stored.
		/// </summary>
		private const string m_DEPOSITCHARGE_Moniker = "Welririx.Billing.DepositCharge";
		private const string m_LINEITEMRATES_Moniker = "Welririx.Billing.LineItemRateCollection";
		private const string m_LINEITEM_Moniker = "Welririx.Billing.LineItem";
		private const string m_RATETABLEDETAIL_Moniker = "Welririx.Resources.RateTable.RateTableDetail";


		/// <summary>
		/// Applet names given to CallChildApplet: the Bill link passes the saved bill key, and the
		/// Rate Code link passes the selected grid row's key.
		/// </summary>
		private const string m_BILLINFOVIEWER_Applet = "Welririx.Billing.BillInfoViewerApplet";
		private const string m_RATETABLEDETAIL_Applet = "Welririx.Resources.RateTable.ManageRateTableDetailApplet";

		/// <summary>
		/// Bare file names. Every use joins them to PagePath with "/", so they must not start with
		/// a slash.
		/// </summary>
		private const string m_DEPOSITCHARGE_InfoViewerPage		= "DepositChargeInfoViewer.aspx";
		private const string m_DEPOSITCHARGE_CommonInformationPage		= "DepositChargeInfoViewerInformation.ascx";
		private const string m_DEPOSITCHARGE_SummaryPage		= "DepositChargeInfoViewerSummary.ascx";
		private const string m_DEPOSITCHARGE_SummaryInformationPage		= "DepositChargeInfoViewerSummaryInformation.ascx";
		private const string m_DEPOSITCHARGE_CalculationPage	= "DepositChargeInfoViewerCalculation.ascx";
		private const string m_DEPOSITCHARGE_RateTablePage		= "DepositChargeInfoViewerRateTable.ascx";
		private const string m_DEPOSITCHARGE_TabControlPage		= "DepositChargeInfoViewerTabControl.ascx";

		/// <summary>
		/// Pixel width and height of the window that InitView opens.
		/// </summary>
		private const int m_WIDTH_DEPOSITCHARGE_INFOVIEWERPage	= 750;
		private const int m_HEIGHT_DEPOSITCHARGE_INFOVIEWERPage = 672;

		/// <summary>
		/// IDs of group areas that must exist on the loaded user controls. When FindControl does
		/// not find one, the render method adds a NOTFOUNDControl error instead of drawing that
		/// section.
		/// </summary>
		private const string m_DEPOSITCHARGE_INFORMATIONGroupArea = "gaDepositChargeInformation";
		private const string m_SUMMARY_STATUSGroupArea = "gaSummaryStatus";
		private const string m_SUMMARY_OTHERGroupArea = "gaOtherInformation";
		private const string m_RATETABLE_DETAILGroupArea = "gaRateDetail";

		/// <summary>
		/// IDs of placeholders that SwapView replaces with a user control before its group areas
		/// can be found.
		/// </summary>
		private const string m_SUMMARY_INFORMATIONUccControl = "uccSummaryInformation";
		private const string m_DEPOSITCHARGE_COMMONUccControl = "uccDepositChargeInformation";
		private const string m_TABCONTROLUccControl = "uccTabControl";

		/// <summary>
		/// Rate grid ID. RenderRateTableInformationSection finds it by exact ID to add rows, and
		/// OnClickRateCode reads its GridState through a contains-match lookup.
		/// </summary>
		private const string m_DEPOSITCHARGE_RateTabGrid = "dgRateInformation";

		/// <summary>
		/// Amount box ID on the Calculation tab. It is set through a contains-match lookup and then
		/// fetched by exact ID for its tooltip.
		/// </summary>
		private const string m_CALCULATION_AMOUNTEditbox = "ebAmount";
		private const string m_SUMMARY_PRINCIPALEditbox = "ebPrincipalCharges";
		private const string m_SUMMARY_PENALTYEditbox = "ebPenalty";
		private const string m_SUMMARY_ADJUSTMENTSLEditbox = "ebAdjustments";
		private const string m_SUMMARY_PAYMENTEditbox = "ebPayments";
		private const string m_SUMMARY_UNPAIDEditbox = "ebUnpaidBalances";

		/// <summary>
		/// TabPane whose TOP style RenderDepositChargeInformationSection shifts by the number of
		/// header rows drawn.
		/// </summary>
		private const string m_DEPOSITCHARGE_TabControl = "tabDepositCharge";

		/// <summary>
		/// State keys; CleanUpStateSettings clears both. DepositChargeKey is written by InitView
		/// and the Previous/Next handlers and read by LoadDepositCharge and LoadLineItemRates.
		/// BILLKEY is written by LoadData and read by OnClickBillNo.
		/// </summary>
		private const string m_SVDepositChargeKey = "DepositChargeKey";
		private const string m_SVBillkey = "BILLKEY";
		/// <summary>
		/// Icon shared by the per-rate DETAIL group areas and the calculation table group areas.
		/// </summary>
		private const string m_ICONURL_RATETABLEDETAIL_GroupArea = "Billing/Deposit Charge/32x32_RateTableDetail.gif";


		/// <summary>Result codes specific to the applet.</summary>
		public struct ResultCodesApplet
		{
			/// <summary>Applet does not find a particular control.</summary>
			public const long NOTFOUNDControl			= 0;
			/// <summary>NULL Bill Key</summary>
			public const long NULLBillKey				= 1;
			/// <summary>Null Deposit Charge key</summary>
			public const long NULLDepositChargeKey				= 2;
			/// <summary>Null component</summary>
			public const long NULLComponent				= 3;
			/// <summary>Null complist</summary>
			public const long NULLComplist				= 4;
			/// <summary>Null grid state</summary>
			public const long NULLGridState				= 5;
			/// <summary>Load operation failure</summary>
			public const long FAILEDLoad				= 6;
			/// <summary>Operation failure</summary>
			public const long FAILEDOperation				= 7;
		}
		#endregion

		/// <summary>
		/// Gets Deposit Charge Info Viewer url
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				// Builds the window URL as PagePath, "/" and the page name; for a PagePath of
				// "Billing" it gives "Billing/DepositChargeInfoViewer.aspx".
				return this.PagePath + @"/" + m_DEPOSITCHARGE_InfoViewerPage;
			}
		}

		#region Public Methods

		/// <summary>
		/// Creates a new instance of DepositChargeInfoViewerApplet
		/// </summary>
		public DepositChargeInfoViewerApplet()
		{
		}
	
		/// <summary>
		/// Place Applet specific code to set up or initialize controls during Applet Initialization.
		/// </summary> 
		protected override Result SetDefaultValues()
		{
			Result l_result = Result.Success;
            
			// Base defaults run first, and the components are created only when they succeed.
			l_result += base.SetDefaultValues();
			if (l_result.IsSuccess)
			{
				// If NewComponent returns null or an object without this interface, the "as" cast
				// gives null. The charge is then not registered, and later GetByID calls report
				// NULLComplist errors.
				IDepositCharge l_objDepositCharge = ServerApplication.NewComponent(
					m_DEPOSITCHARGE_Moniker, base.CurrentUser) as IDepositCharge;
				if (l_objDepositCharge != null)
				{
					base.CompList.Add(l_objDepositCharge , m_DEPOSITCHARGE);
				}


				// The rate collection is registered now but loaded only when the Rate Table tab is
				// clicked.
				ILineItemRateCollection l_objLineItemRates = ServerApplication.NewComponent(
					m_LINEITEMRATES_Moniker, base.CurrentUser) as ILineItemRateCollection;
				if (l_objLineItemRates != null) 
				{
					base.CompList.Add(l_objLineItemRates, m_LINEITEMRATES);
				}
			}

			return l_result;
		}

		/// <summary>
		/// Clean up state values created by this applet
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Both keys this applet wrote are removed before the base clean-up runs.
			ClearStateValue(m_SVDepositChargeKey);
			ClearStateValue(m_SVBillkey);
            base.CleanUpStateSettings();
		}


		/// <summary>
		/// Displays the deposit Charge InfoViewer Page
		/// </summary>
		/// <param name="p_objDepositChargeKey">Deposit ChargeKey to be loaded</param>
		/// <returns>Result indicating success or failure.</returns>
		public Result InitView(object p_objDepositChargeKey)
		{
			Result l_result = Result.Success;

			// A user without the security item gets Success back with nothing loaded and no window
			// opened.
			if (!CurrentUser.HasAccess(SecurityItems.ManageBillInfoViewerDepositChargeTab))
			{
				return l_result;
			}

			if(p_objDepositChargeKey != null)
			{
				// InitInfoViewer receives the key along with the CompList ID of the component it
				// concerns.
				l_result += InitInfoViewer(p_objDepositChargeKey, m_DEPOSITCHARGE);
				if (l_result.IsSuccess)
				{
					// This is a direct unboxing cast, so the key must be a boxed int; any other
					// type throws InvalidCastException. The Previous/Next handlers use Converter
					// instead.
					int l_iDepositChargeKey = (int)p_objDepositChargeKey;
					// The key goes into state because the opened page's InitialLoad does not
					// receive it as an argument; LoadDepositCharge reads it from state.
					this.SaveStateValue(m_SVDepositChargeKey, l_iDepositChargeKey);
					// The window opens only after InitInfoViewer has succeeded and the key has
					// been stored.
					l_result += this.OpenWindow(this.PageUrl,m_WIDTH_DEPOSITCHARGE_INFOVIEWERPage, m_HEIGHT_DEPOSITCHARGE_INFOVIEWERPage);
				}
			}
			else
			{
				// A null key adds an error, and no window opens.
				l_result += new Result(this, ResultCodesApplet.NULLDepositChargeKey, ResultSeverity.Error,"NULL Deposit Charge key in InitView()");
			}

			return l_result;
		}


		/// <summary>
		/// Start up method called after the Info Viewer Page is loaded.
		/// </summary>
		/// <returns>Result indicating success or failure.</returns>
		protected override Result InitialLoad()
		{
			Result l_result = Result.Success;
			// The base load runs first. The data load and header are skipped if it fails.
			l_result += base.InitialLoad();

			if (l_result.IsSuccess)
			{
				string l_strBillKey = NullDefault.StringDefault;
				string l_strLineItem = NullDefault.StringDefault;
				string l_strPrintText = NullDefault.StringDefault;

				//loading from the database
				l_result += LoadData(out l_strBillKey, out l_strPrintText, out l_strLineItem);
				
				if (l_result.IsSuccess)
				{
					// The header is drawn only after a successful load, because it shows the
					// loaded values.
					l_result += RenderDepositChargeInformationSection(l_strBillKey, l_strLineItem, l_strPrintText);
				}
			}
			return l_result;
		}

		/// <summary>
		/// Handler called when the Previous button is clicked
		/// </summary>
		/// <param name="p_objDepositChargeKey">Deposit ChargeKey to be loaded</param>
		/// <param name="p_bWindowClosed">True if window closed , Otherwise false</param>
		/// <returns>Result indicating success or failure.</returns>
		public override Result InfoPreviousButtonClicked(object p_objDepositChargeKey, bool p_bWindowClosed)
		{
			Result l_result = Result.Success;

			if (p_objDepositChargeKey != null)
			{
				// The base handler runs before the reload; its failure skips the reload.
				l_result += base.InfoPreviousButtonClicked(p_objDepositChargeKey, p_bWindowClosed);

				// A key that converts to the default string is treated as "no neighbour". The base
				// result comes back without a reload, so the current record stays on screen.
				if (l_result.IsSuccess && Converter.CastToString(p_objDepositChargeKey) != NullDefault.StringDefault)
				{
					// Converter accepts a boxed int or a numeric string here, unlike the direct
					// cast in InitView.
					int l_iDepositChargeKey = Converter.CastToInt(p_objDepositChargeKey);
					string l_strBillKey = NullDefault.StringDefault;
					string l_strLineItem = NullDefault.StringDefault;
					string l_strPrintText = NullDefault.StringDefault;

					// The new key has to be in state before LoadData, because LoadDepositCharge
					// reads the key from state and not from this argument.
					this.SaveStateValue(m_SVDepositChargeKey, l_iDepositChargeKey);

					l_result += LoadData(out l_strBillKey, out l_strPrintText, out l_strLineItem);

					if (l_result.IsSuccess)
					{
						l_result += RenderDepositChargeInformationSection(l_strBillKey, l_strLineItem, l_strPrintText);
					}
				}
			}
			else
			{
				// A null key is reported with the NULLComponent code.
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Deposit Charge in InfoPreviousButtonClicked().");
			}

			return l_result;
		}

		/// <summary>
		/// Handler for NEXT button pressed.
		/// </summary>
		/// <param name="p_objDepositChargeKey">Key of specified deposit charge.</param>
		/// <param name="p_bWindowClosed">Window status.</param>
		/// <returns></returns>
		public override Result InfoNextButtonClicked(object p_objDepositChargeKey, bool p_bWindowClosed)
		{
			Result l_result = Result.Success;

			if (p_objDepositChargeKey != null)
			{
				// Same sequence as the Previous handler: base handler, key check, save to state,
				// reload, redraw the header.
				l_result += base.InfoNextButtonClicked(p_objDepositChargeKey, p_bWindowClosed);

				if (l_result.IsSuccess && Converter.CastToString(p_objDepositChargeKey) != NullDefault.StringDefault)
				{
					int l_iDepositChargeKey = Converter.CastToInt(p_objDepositChargeKey);
					string l_strBillKey = NullDefault.StringDefault;
					string l_strLineItem = NullDefault.StringDefault;
					string l_strPrintText = NullDefault.StringDefault;

					// Saved before LoadData for the same reason as in the Previous handler.
					this.SaveStateValue(m_SVDepositChargeKey, l_iDepositChargeKey);

					l_result += LoadData(out l_strBillKey, out l_strPrintText, out l_strLineItem);

					if (l_result.IsSuccess)
					{
						l_result += RenderDepositChargeInformationSection(l_strBillKey, l_strLineItem, l_strPrintText);
					}
				}
			}
			else
			{
				// A null key is reported with the NULLComponent code.
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Deposit Charge in InfoNextButtonClicked().");
			}

			return l_result;
		}


		/// <summary>
		/// Handler for when Summary Tab is clicked.
		/// </summary>
		/// <param name="p_Keys">Keys for deposit charge.</param>
		/// <returns>Result indicating success or failure.</returns>
		public Result OnClickSummaryTab(params object[] p_Keys)
		{
			Result l_result = Result.Success;

			// Only the first key is used. An empty array returns Success with nothing drawn.
			if (p_Keys.Length > NullDefault.IntDefault)
			{
				// FillTab loads the summary user control into the tab. Rendering runs only if that
				// worked, because the group areas it fills come from that control.
				l_result += base.FillTab(VContext.SourceID
					, Converter.CastToString(p_Keys[0])
					, this.PagePath + @"/" + m_DEPOSITCHARGE_SummaryPage);
				if (l_result.IsSuccess)
				{
					l_result += RenderSummaryTab();
				}
			}

			return l_result;
		}

		/// <summary>
		/// Handler for when Calculation Tab is clicked.
		/// </summary>
		/// <param name="p_Keys">Keys for deposit charge.</param>
		/// <returns>Result indicating success or failure.</returns>
		public Result OnClickCalculationTab(params object[] p_Keys)
		{
			Result l_result = Result.Success;

			if (p_Keys.Length > NullDefault.IntDefault)
			{
				// Loads the calculation user control; RenderCalculationTab then looks up its
				// caption and amount boxes.
				l_result += base.FillTab(VContext.SourceID
					, Converter.CastToString(p_Keys[0])
					, this.PagePath + @"/" +  m_DEPOSITCHARGE_CalculationPage);
				if (l_result.IsSuccess)
				{
					l_result += RenderCalculationTab();
				}
			}

			return l_result;
		}

		/// <summary>
		/// Handler for when Rate Table Tab is clicked.
		/// </summary>
		/// <param name="p_Keys">Keys for deposit charge.</param>
		/// <returns>Result indicating success or failure.</returns>
		public Result OnClickRateTableTab(params object[] p_Keys)
		{
			Result l_result = Result.Success;

			if (p_Keys.Length > NullDefault.IntDefault)
			{
				// Loads the rate table user control, which supplies the rate grid and the detail
				// group area used below.
				l_result += base.FillTab(VContext.SourceID
					, Converter.CastToString(p_Keys[0])
					, this.PagePath + @"/" + m_DEPOSITCHARGE_RateTablePage);
				if (l_result.IsSuccess)
				{
					// The collection is loaded again on every click of this tab, for the key
					// currently in state.
					ILineItemRateCollection l_objLineItemRates = base.CompList.GetByID(m_LINEITEMRATES) as ILineItemRateCollection;

					if (l_objLineItemRates != null)
					{
						// The rates are loaded for the deposit charge key currently saved in
						// state.
						l_result += LoadLineItemRates(l_objLineItemRates);

						if (l_result.IsSuccess)
						{
							l_result += RenderRateTableTab(l_objLineItemRates);
						}
						else
						{
							// A load failure adds a FAILEDLoad error on top of the load's own
							// result, and nothing is rendered.
							l_result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load Failed for LineItem Rates in OnClickRateTableTab().");
						}
					}
					else
					{
						// Reached when SetDefaultValues could not register the rate collection.
						l_result += new Result(this, ResultCodesApplet.NULLComplist, ResultSeverity.Error, "NULL LineItemRateCollection component in Complist in OnClickRateTableTab().");
					}
				}
			}

			return l_result;
		}

		
		/// <summary>
		/// Handler for when Bill No Link is Clicked.
		/// </summary>
		/// <returns>Result indicating success or failure.</returns>
		public Result OnClickBillNo()
		{
			Result l_result = Result.Success;

			// LoadData saves this key from the first deposit transaction, including keys of 1 or
			// less. The link itself carries this handler only when the header shows a bill number.
			object l_objBillKey = GetStateValue(m_SVBillkey);
			if (l_objBillKey != null)
			{
				// The bill info viewer applet is opened as a child with the bill key as its
				// argument.
				l_result += base.CallChildApplet(m_BILLINFOVIEWER_Applet, null, l_objBillKey);
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NULLBillKey, ResultSeverity.Error 
					, "Null Bill Key  in OnClickBillNo().");
			}
			return l_result;
		}

		/// <summary>
		/// Handler for when Rate Code Link is Clicked.
		/// </summary>
		/// <returns>Result indicating success or failure.</returns>
		public Result OnClickRateCode()
		{
			Result l_result = Result.Success;

			// The grid's state is found by a contains-match on the grid ID, and the cast gives
			// null if that value is not a GridState.
			GridState l_gsState = base.GetControlValueContaining(m_DEPOSITCHARGE_RateTabGrid)
				as GridState;

			if (l_gsState != null)
			{
				// The selected row's key is converted to int and passed to the rate table detail
				// applet.
				int l_iRateTableSetupKey = Converter.CastToInt(l_gsState.SelectedKey);

				l_result += base.CallChildApplet(m_RATETABLEDETAIL_Applet, null, l_iRateTableSetupKey);
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NULLGridState, ResultSeverity.Error, "NULL GridState in onClickRateCode().");
			}
			return l_result;
		}

		#endregion Public Methods

		#region Data Loading/ Rendering

		/// <summary>
		/// Loads deposit charge related data from the database.
		/// </summary>
		/// <param name="p_strBillKey">Bill Key.</param>
		/// <param name="p_strPrintText">Print text.</param>
		/// <param name="p_strLineItem">Line Item.</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result LoadData(out string p_strBillKey, out string p_strPrintText, out string p_strLineItem)
		{
			Result l_result = Result.Success;

			// Out parameters must be assigned on every path. Here they start as the string null
			// default and stay that way if the load fails or finds nothing.
			p_strBillKey = NullDefault.StringDefault;
			p_strPrintText = NullDefault.StringDefault;
			p_strLineItem = NullDefault.StringDefault;

			IDepositCharge l_objDepositCharge = base.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
			if (l_objDepositCharge != null)
			{
				// The charge is loaded by the key held in state, not by a parameter.
				l_result += LoadDepositCharge(l_objDepositCharge);
				if (l_result.IsSuccess)
				{
					// When no record is found, the method returns success with all three strings
					// empty. The header then shows only "UnBilled".
					if (!l_result.IsNoDataFound)
					{
						// The line item code comes from the charge's setup.
						p_strLineItem = l_objDepositCharge.LineItemSetup.Code;
					 
						// This check repeats the one above, so the else branch below cannot be
						// reached as the code stands.
						if (l_result.IsSuccess)
						{
							// Only the first transaction is read, because of the break below. If
							// there are no transactions, the bill key and print text stay empty
							// and BILLKEY is not written.
							foreach (IDepositTransaction l_objDepositTransaction in l_objDepositCharge.DepositTransactions)
							{
								// Only bill keys above 1 are shown as a bill number. Smaller keys
								// leave the display key empty, but the raw key is still saved to
								// state below for the Bill link.
								if (l_objDepositTransaction.LineItem.Bill.BillKey > 1)
								{
									p_strBillKey = Converter.CastToString(l_objDepositTransaction.LineItem.Bill.BillKey);
								}

								// The print text is taken from the first transaction's line item
								// whatever its bill key.
								p_strPrintText = l_objDepositTransaction.LineItem.PrintText;
								// The raw bill key is saved so the Bill link can reopen the bill
								// later.
								this.SaveStateValue(m_SVBillkey, l_objDepositTransaction.LineItem.Bill.BillKey);

								//  to get only the first Deposit Transaction
								break;
							}
						}
						else
						{
							l_result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load Failed for Deposit Charge in LoadData().");
						}
					}
				}
				else
				{
					// A failed load adds FAILEDLoad on top of LoadByKey's own result.
					l_result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Load Failed for Deposit Charge in LoadData().");
				}
			}
			else
			{
				// Reached when SetDefaultValues could not register the deposit charge.
				l_result += new Result(this, ResultCodesApplet.NULLComplist, ResultSeverity.Error, "NULL Deposit Charge in Complist in LoadData().");
			}

			return l_result;
		}


		/// <summary>
		/// Load Deposit Charge
		/// </summary>
		/// <param name="p_objDepositCharge">Deposit Charge component.</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result LoadDepositCharge(IDepositCharge p_objDepositCharge)
		{
			Result l_objResult = Result.Success;

			// If nothing is in state, GetIntSessionValue gives the int null default, and LoadByKey
			// then runs with that value.
			int l_iDepositChargeKey = GetIntSessionValue(GetStateValue(m_SVDepositChargeKey));

			// The component is loaded by setting its key property before calling LoadByKey.
			p_objDepositCharge.DepositChargeKey = l_iDepositChargeKey;
			l_objResult += p_objDepositCharge.LoadByKey();

			return l_objResult;
		}

		/// <summary>
		/// Gets integer value for a given object.
		/// </summary>
		/// <param name="p_objValue">Input object.</param>
		/// <returns>Integer indicating output value.</returns>
		private int GetIntSessionValue(object p_objValue)
		{
			// A null input returns NullDefault.IntDefault; anything else goes through
			// Converter.CastToInt.
			int l_iValue = NullDefault.IntDefault;
			if (p_objValue != null)
			{
				l_iValue = Converter.CastToInt(p_objValue);
			}
			return l_iValue;
		}


		/// <summary>
		/// Displays Deposit Charge Information.
		/// </summary>
		/// <param name="p_strBillKey">Bill Key.</param>
		/// <param name="p_strLineItem">Line Item.</param>
		/// <param name="p_strPrintText">Print text.</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderDepositChargeInformationSection(string p_strBillKey, string p_strLineItem, string p_strPrintText)
		{
			Result l_result = Result.Success;

			//load the deposit charge information section
			l_result += this.SwapView(m_DEPOSITCHARGE_COMMONUccControl, this.PagePath + @"/" + m_DEPOSITCHARGE_CommonInformationPage);

			if (l_result.IsSuccess)
			{
				GroupArea l_gaDepositChargeInformation = this.FindControl(m_DEPOSITCHARGE_INFORMATIONGroupArea) as GroupArea;
				
				if (l_gaDepositChargeInformation != null)
				{
					//variable used to set tab position.
					int l_iCountLabelsDisplayed = 0;

					DynamicGUI l_DynamicGUI = new DynamicGUI(l_gaDepositChargeInformation);
					// Starts from the group area's root so each template below becomes a top-level
					// row.
					l_DynamicGUI.SetToDefaultParent();

					// A two-slot template holds the "Bill #" caption and its value side by side.
					l_result += l_DynamicGUI.AddTextTemplate("ttbillNo", "{0}{1}", 600, true);
					l_DynamicGUI.SetParent("ttbillNo");
					l_result += l_DynamicGUI.AddLabel("lblBillNo", "<B>&nbsp;&nbsp;Bill</B>&nbsp;#&nbsp;", "", true, DynamicGUI.ControlAlignment.Left, false, 36, NullDefault.StringDefault);

					// A non-empty bill key becomes a label whose click runs OnClickBillNo.
					// Otherwise the row reads "UnBilled" with no handler. Both branches count one
					// row, so the count is at least 1.
					if (p_strBillKey != NullDefault.StringDefault)
					{
						l_result += l_DynamicGUI.AddLabel("lblBillNoValue", p_strBillKey,  "OnClickBillNo", true, DynamicGUI.ControlAlignment.Default, false, 200, "");
						l_DynamicGUI.SetToDefaultParent();
						l_iCountLabelsDisplayed ++;
					}
					else
					{
						l_result += l_DynamicGUI.AddLabel("lblBillNoValue", "UnBilled",  "", true, DynamicGUI.ControlAlignment.Default, false, 200, "");
						l_DynamicGUI.SetToDefaultParent();
						l_iCountLabelsDisplayed ++;
					}
					// The line item and print text rows appear only when non-empty. Their text is
					// HTML-encoded because the labels embed it next to markup.
					if (p_strLineItem != NullDefault.StringDefault)
					{
						l_result += l_DynamicGUI.AddTextTemplate("ttDepositCharge", "{0}", 500, true);
						l_DynamicGUI.SetParent("ttDepositCharge");
						l_result += l_DynamicGUI.AddLabel("lblDepositCharge", "<B>&nbsp;&nbsp;Deposit Charge:</B>&nbsp;" + HttpUtility.HtmlEncode(p_strLineItem), "", true, DynamicGUI.ControlAlignment.Left, false, 450, NullDefault.StringDefault);
						l_DynamicGUI.SetToDefaultParent();
						l_iCountLabelsDisplayed ++;
					}

					if (p_strPrintText != NullDefault.StringDefault)
					{
						l_result += l_DynamicGUI.AddTextTemplate("ttPrintText", "{0}", 500, true);
						l_DynamicGUI.SetParent("ttPrintText");
						l_result += l_DynamicGUI.AddLabel("lblPrintText", "<B>&nbsp;&nbsp;Print Text:</B>&nbsp;" + HttpUtility.HtmlEncode(p_strPrintText), "", true, DynamicGUI.ControlAlignment.Left, false, 450, NullDefault.StringDefault);
						l_DynamicGUI.SetToDefaultParent();
						l_iCountLabelsDisplayed ++;
					}

					// rendering the tab control
					l_result += this.SwapView(m_TABCONTROLUccControl, this.PagePath + @"/" + m_DEPOSITCHARGE_TabControlPage);
					if (l_result.IsSuccess)
					{
						TabPane l_tabDepositCharge = this.FindControl(m_DEPOSITCHARGE_TabControl) as TabPane;
						if (l_tabDepositCharge != null)
						{
							// TOP is (rows - 2) * 20. All three rows give "20", two rows give "0",
							// and the bill row alone gives "-20".
							string l_strTop = Converter.CastToString((l_iCountLabelsDisplayed - 2) * 20);
							l_tabDepositCharge.Style.Add("TOP", l_strTop);
						}
					}
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Null GroupArea in RenderDepositChargeInformationSection().");
				}
			}

			return l_result;
		}

		/// <summary>
		/// Handler to Render Summary Tab.
		/// </summary>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderSummaryTab()
		{
			Result l_result = Result.Success;

			// Both summary sections read from the same loaded deposit charge component.
			IDepositCharge l_objDepositCharge = base.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
			if (l_objDepositCharge != null)
			{
				// Summary Status - The outerness group area for summary  status
				GroupArea l_gaSummaryStatus	= this.FindControl(m_SUMMARY_STATUSGroupArea) as GroupArea;
				if (l_gaSummaryStatus != null)
				{
					DynamicGUI l_DynamicGUI = new DynamicGUI(l_gaSummaryStatus);

					l_DynamicGUI.SetParent(m_SUMMARY_STATUSGroupArea);
					l_result += RenderSummaryStatusSection(l_objDepositCharge, l_DynamicGUI);
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
						"Null gaSummaryStatus GroupArea in RenderSummaryTab().");
				}

				// The other-information section is drawn only if the status section succeeded.
				if (l_result.IsSuccess)
				{
					// Summary Other Information - The outerness group area for other information
					GroupArea l_gaOtherInformation	= this.FindControl(m_SUMMARY_OTHERGroupArea) as GroupArea;
					if (l_gaOtherInformation != null)
					{
						DynamicGUI l_DynamicGUI = new DynamicGUI(l_gaOtherInformation);
						l_DynamicGUI.SetParent(m_SUMMARY_OTHERGroupArea);
						l_result += RenderSummaryOtherDetails(l_objDepositCharge, l_DynamicGUI);
					}
					else
					{
						l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
							"Null gaOtherInformation GroupArea in RenderSummaryTab().");
					}
				}
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NULLComplist, ResultSeverity.Error,
					"Null Deposit Charge Component in Complist in  RenderSummaryTab().");
			}

			return l_result;
		}

		/// <summary>
		/// Display the Summary Status section in Deposit Charge.
		/// </summary>
		/// <param name="p_objDepositCharge">Deposit Charge component.</param>
		/// <param name="p_objDynamicGUI">DynamicGUI control.</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderSummaryStatusSection(IDepositCharge p_objDepositCharge, DynamicGUI p_objDynamicGUI)
		{
			Result l_result = Result.Success;

			string l_strStatus = NullDefault.StringDefault;

			// The status text depends only on IsFullyPaid.
			if (p_objDepositCharge.IsFullyPaid) 
			{
				l_strStatus = "Fully paid";
			}
			else 
			{
				l_strStatus = "Unpaid";
			}

			if (l_strStatus != NullDefault.StringDefault)
			{
				//render status
				l_result += p_objDynamicGUI.AddTextTemplate("ttStatus", "{0}", 600, true);
				p_objDynamicGUI.SetParent("ttStatus");
				// The label text is prefixed with non-breaking spaces as indentation, like the
				// other rows in this section.
				l_result += p_objDynamicGUI.AddLabel("lblStatus", "&nbsp;&nbsp;" + l_strStatus, "", true, DynamicGUI.ControlAlignment.Left, false, 250, NullDefault.StringDefault);
				p_objDynamicGUI.SetParent(m_SUMMARY_STATUSGroupArea);
			}

			// Principal Charges section
			l_result += p_objDynamicGUI.AddTextTemplate("ttPrincipal", "{0}", 600, true);
			p_objDynamicGUI.SetParent("ttPrincipal");
			// The "C" format uses the current culture's currency pattern; 1234.5 shows as
			// "$1,234.50" under en-US.
			l_result += p_objDynamicGUI.AddLabel("lblPrincipal", 
				"&nbsp;&nbsp;Principal Charges " + p_objDepositCharge.Amount.ToString("C"), 
				NullDefault.StringDefault, true, DynamicGUI.ControlAlignment.Left, false, 250, NullDefault.StringDefault);
			// The parent goes back to the section's group area, so the next template becomes a
			// sibling row and not a child of the principal row.
			p_objDynamicGUI.SetParent(m_SUMMARY_STATUSGroupArea);

			return l_result;
		}

		/// <summary>
		/// Display the Summary Other Details section in Deposit Charge.
		/// </summary>
		/// <param name="p_objDepositCharge">Deposit Charge component.</param>
		/// <param name="p_objDynamicGUI">Dynamic GUI control.</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderSummaryOtherDetails(IDepositCharge p_objDepositCharge, DynamicGUI p_objDynamicGUI)
		{
			Result l_result = Result.Success;

			// Looked up again by ID to confirm the group area exists before drawing into it.
			GroupArea l_gaOtherInformation = this.FindControl(m_SUMMARY_OTHERGroupArea) as GroupArea;
			if (l_gaOtherInformation != null)
			{
				p_objDynamicGUI.SetParent(m_SUMMARY_OTHERGroupArea);
				// The value row appears only for value-based setups whose value differs from the
				// int default.
				if (p_objDepositCharge.LineItemSetup.IsValueBased && p_objDepositCharge.Value != NullDefault.IntDefault)
				{
					// render unit
					l_result += p_objDynamicGUI.AddTextTemplate("ttUnit", "{0}", 400, true);
					p_objDynamicGUI.SetParent("ttUnit");
					// Rounded to two places before display; 12.346 shows as 12.35.
					l_result += p_objDynamicGUI.AddLabel("lblUnit", "&nbsp;&nbsp;Value " + Converter.CastToString(Math.Round(p_objDepositCharge.Value, 2)), "", true, DynamicGUI.ControlAlignment.Left, false, 200, NullDefault.StringDefault);
					p_objDynamicGUI.SetParent(m_SUMMARY_OTHERGroupArea);
				}

				// The charged-by row appears only when the contact's full name is not empty.
				if (p_objDepositCharge.ChargedBy.Contact.Identity.FullName != NullDefault.StringDefault)
				{
					// render Charged By
					l_result += p_objDynamicGUI.AddTextTemplate("ttChargedBy", "{0}", 400, true);
					p_objDynamicGUI.SetParent("ttChargedBy");
					l_result += p_objDynamicGUI.AddLabel("lblChargedBy", "&nbsp;&nbsp;Charged By " + HttpUtility.HtmlEncode(p_objDepositCharge.ChargedBy.Contact.Identity.FullName), "", true, DynamicGUI.ControlAlignment.Left, false, 350, NullDefault.StringDefault);
					p_objDynamicGUI.SetParent(m_SUMMARY_OTHERGroupArea);
				}
				string l_strChargedDate, l_strComment;
				Label l_lblComment;
				// The charge date row is skipped when the charge date is unset.
				if (p_objDepositCharge.ChargedDateTime != NullDefault.DateTimeDefault)
				{
					// render Charged Date
					l_strChargedDate = p_objDepositCharge.ChargedDateTime.ToShortDateString();
					l_result += p_objDynamicGUI.AddTextTemplate("ttChargedDate", "{0}", 400, true);
					p_objDynamicGUI.SetParent("ttChargedDate");
					l_result += p_objDynamicGUI.AddLabel("lblChargedDate", "&nbsp;&nbsp;Charge Date " + l_strChargedDate, "", true, DynamicGUI.ControlAlignment.Left, false, 350, NullDefault.StringDefault);
					p_objDynamicGUI.SetParent(m_SUMMARY_OTHERGroupArea);
				}
				// The comments caption and the comment text are separate rows, drawn only when
				// there is text.
				if (p_objDepositCharge.Comments.Text != NullDefault.StringDefault)
				{
					// render comments
					l_result += p_objDynamicGUI.AddTextTemplate("ttComment", "{0}", 500, true);
					p_objDynamicGUI.SetParent("ttComment");
					l_result += p_objDynamicGUI.AddLabel("lblComment", "&nbsp;&nbsp;Comments", "", true, DynamicGUI.ControlAlignment.Left, false, 200, NullDefault.StringDefault);
					p_objDynamicGUI.SetParent(m_SUMMARY_OTHERGroupArea);

					// Encoded first so the comment shows as text even though the label below
					// renders inner HTML.
					l_strComment = HttpUtility.HtmlEncode(p_objDepositCharge.Comments.Text);
					l_result += p_objDynamicGUI.AddTextTemplateAndLabel("ttCommentText", "lblCommentText", "&nbsp;&nbsp;" + l_strComment, 500, DynamicGUI.ControlIndentation.Left);
					l_lblComment = this.FindControl("lblCommentText") as Label;
					// Inner HTML is turned on so the encoded text and the leading &nbsp; render as
					// markup and not as literal entities.
					l_lblComment.SetInnerHtml = true;
				}
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					"NULL GroupArea in RenderSummaryOtherDetails().");
			}

			return l_result;
		}


		/// <summary>
		/// Loads Calculation Tab
		///	</summary>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderCalculationTab()
		{
			Result l_result = Result.Success;

			IDepositCharge l_objDepositCharge = base.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;

			if (l_objDepositCharge != null)
			{
				// The caption box is found by exact ID. Its absence adds an error but does not
				// stop the amount from being set.
				EditBox l_ebAmount = this.FindControl("ebAmountCaption") as EditBox;

				if (l_ebAmount != null)
				{
					string l_strDisplay = "";
					// Value-based setups get " Rate Table Details" as the caption, and all others
					// get " ( Amount or Rate Table Details )".
					if (l_objDepositCharge.LineItemSetup.IsValueBased)
					{
						l_strDisplay += " Rate Table Details";
					}
					else
					{
						l_strDisplay = " ( Amount or Rate Table Details )";
					}
					l_ebAmount.Text = l_strDisplay;
				}
				else
				{
					l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Editbox Control not found in RenderCalculationTab().");
				}
				

				// render amount / rate table details
				string l_strAmount = Converter.CastToString(l_objDepositCharge.Amount); 
				l_result += this.SetControlValueContaining (m_CALCULATION_AMOUNTEditbox, l_strAmount);
                EditBox l_objAmount = this.FindControl(m_CALCULATION_AMOUNTEditbox) as EditBox;

                if (l_objAmount != null)
                {
                    string l_strToolTip = "";
                    // The tooltip repeats the caption choice without the leading space or
                    // parentheses.
                    if (l_objDepositCharge.LineItemSetup.IsValueBased)
                    {
                        l_strToolTip += "Rate Table Details";
                    }
                    else
                    {
                        l_strToolTip = "Amount or Rate Table Details";
                    }
                    l_objAmount.ToolTip = l_strToolTip;
                }
                else
                {
                    l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Editbox Control notfound  in RenderCalculationTab().");
                }
            }
			else
			{
				// Reached when SetDefaultValues could not register the deposit charge.
				l_result += new Result(this, ResultCodesApplet.NULLComplist, ResultSeverity.Error, "NULL Deposit Charge component in Complist in RenderCalculationTab().");
			}

			return l_result;
		}

		/// <summary>
		/// Loads RateTableDetail
		/// </summary>
		/// <param name="p_objLineItemRates">Line Item Rates</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result LoadLineItemRates(ILineItemRateCollection p_objLineItemRates)
		{
			Result l_result = Result.Success;
			//loading the data
			int l_iDepositChargeKey = GetIntSessionValue(GetStateValue(m_SVDepositChargeKey));
			l_result += p_objLineItemRates.LoadLineItemRatesForDepositCharge(l_iDepositChargeKey);

			return l_result;
		}

		/// <summary>
		/// Renders Rate Table Tab
		/// </summary>
		/// <param name="p_objLineItemRates">Line Item Rates</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderRateTableTab(ILineItemRateCollection p_objLineItemRates)
		{
			Result l_result = Result.Success;

			IDepositCharge l_objDepositCharge = base.CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;

			if (l_objDepositCharge != null)
			{
				// Row index for each rate. It suffixes control IDs and sets the row each detail
				// block is placed at in the outer group area.
				int l_iCount = NullDefault.IntDefault;
				foreach(ILineItemRate l_objLIR in p_objLineItemRates)
				{
					// After the first failure the loop keeps running but only advances the count.
					if (l_result.IsSuccess)
					{
						string l_strCount = Converter.CastToString(l_iCount);
						// render calculation information section
						if (l_iCount == NullDefault.IntDefault)
						{
							// The effective date is shown as zero-padded month/day without the
							// year; March 5 becomes "03/05".
							string l_strEffectiveDate = Converter.CastToString(l_objLIR.CalculationDetail.RateTableDetail.RateTableSetup.EffectiveDate.Month).PadLeft(2,'0') + "/" + Converter.CastToString(l_objLIR.CalculationDetail.RateTableDetail.RateTableSetup.EffectiveDate.Day).PadLeft(2,'0');
							string l_strRateCode = l_objLIR.CalculationDetail.RateTableDetail.RateTableSetup.RateCode.RateCode;
							int l_iRateTableSetupKey = l_objLIR.CalculationDetail.RateTableDetail.RateTableSetup.RateTableSetupKey;
							l_result += RenderRateTableInformationSection(l_strEffectiveDate, l_strRateCode, l_iRateTableSetupKey, l_objDepositCharge);
						} // if

						if (l_result.IsSuccess)
						{
							// render rate table details section
							GroupArea l_gaRateTableDetail = this.FindControl(m_RATETABLE_DETAILGroupArea) as GroupArea;
							if (l_gaRateTableDetail != null)
							{
								DynamicGUI l_DynamicGUI = new DynamicGUI(l_gaRateTableDetail);

								// Single-step rates get one fixed-charge block. All other rate
								// types get a units block in column 0 plus a step table in column
								// 1 of the same row.
								if (l_objLIR.CalculationDetail.RateTableDetail.RateType == RateTableRateType.SingleStepRecurringFees)
								{
									l_result += RenderRateTableSingleStepDetail(l_DynamicGUI, l_gaRateTableDetail, l_objLIR, l_strCount);
								}
								else
								{
									// The units shown come from the deposit charge's Value and not
									// from the rate itself.
									string l_strUnit = Converter.CastToString(l_objDepositCharge.Value);
									l_result += RenderRateTableRangeDetail(l_DynamicGUI, l_gaRateTableDetail, l_objLIR, l_strUnit, l_strCount);

									if (l_result.IsSuccess)
									{
										// The parent is reset to the outer group area before the
										// step table is added beside the units block.
										l_DynamicGUI.SetParent(m_RATETABLE_DETAILGroupArea);
										l_result += RenderRateTableRangeDetailStep(l_DynamicGUI, l_gaRateTableDetail, l_strCount, l_objLIR);
									}
								}
							}
							else
							{
								l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "NULL GroupArea in RenderRateTableTab().");
							}
						} // if
					} // if

					// Advances on every rate, even after a failure, so the next rate's IDs and row
					// stay distinct.
					l_iCount ++;
				} // foreach

				// Tracks calculation table keys already drawn, so a table shared by several rates
				// appears once.
				Dictionary<long,bool> l_dicTableCalcCounted = new Dictionary<long, bool>();
				foreach(ILineItemRate l_objLIR in p_objLineItemRates)
				{
					ICalculationTable l_objCalcTable =  l_objLIR.CalculationDetail.CalculationTable;
					
					// Skips rates with no calculation table, a key equal to 1, and tables already
					// drawn.
					if (l_objCalcTable != null
						&& l_objCalcTable.CalculationTableKey != 1
						&& l_dicTableCalcCounted.ContainsKey(l_objCalcTable.CalculationTableKey)==false)
					{
						GroupArea l_gaRateTableDetail = this.FindControl(m_RATETABLE_DETAILGroupArea) as GroupArea;
						DynamicGUI l_DynamicGUI = new DynamicGUI(l_gaRateTableDetail);
						l_DynamicGUI.SetToDefaultParent();
	
						// Calculation table blocks continue the row numbering after the rate rows.
						// The post-increment keeps their IDs and positions distinct.
						l_result += RenderTableCalculationDetail(l_gaRateTableDetail,l_DynamicGUI,l_objCalcTable,l_iCount++);

						// Recording the key after drawing stops a later rate from drawing the same
						// table again.
						l_dicTableCalcCounted.Add(l_objCalcTable.CalculationTableKey,true);
					}
				}
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NULLComplist, ResultSeverity.Error, "NULL LineItemRateCollection component in Complist in RenderRateTableTab().");
			}

			return l_result;
		}	

		/// <summary>
		/// Builds one titled group area for a calculation table at the given row and adds a line
		/// for each adjustment applied. The order is formula (when not last), proration, maximum,
		/// minimum, then formula (when last). If none apply, one NoTableProcessing line is added.
		/// </summary>
		private Result RenderTableCalculationDetail(GroupArea outerGroupArea, DynamicGUI dynamicGUI,
			ICalculationTable calcTable, int lineCount)
		{
			Result l_result = Result.Success;

			// The title comes from a localized string resource filled with the table's rate code
			// and its short-format effective date.
			string l_strTitleName = "RateTableFinalCalculationTitle";
			string[] l_strTitleParams = new string[]{calcTable.RateTable.RateCode.RateCode,
						ServerApplication.SysConfig.FormatToShortDateString(calcTable.RateTable.EffectiveDate)};

			string l_strTitle = LoadLocalString(l_strTitleName, l_strTitleParams);
	
			// The row number in the ID keeps each table's group area and child IDs distinct on the
			// same page.
			string l_strInnerGroupArea = "innerGroupArea" + lineCount;
			GroupArea l_gaInnerGroupArea = CreateGroupArea(l_strInnerGroupArea,
				l_strTitle, m_ICONURL_RATETABLEDETAIL_GroupArea, false, false, 250);
			// Placed in column 0 at the row passed in, below the per-rate blocks.
			outerGroupArea.PositionedControls.AddAtPosition(l_gaInnerGroupArea, 0, lineCount);

			// Set by every branch that adds a line, so the fallback line appears only when nothing
			// else was added.
			bool l_bAltered = false;

			// With FormulaLast false, the formula line comes before the proration and limit lines;
			// the final branch covers the opposite case.
			if (calcTable.FormulaUsed && calcTable.FormulaLast == false)
			{
				dynamicGUI.SetParent(l_strInnerGroupArea);
				l_result += dynamicGUI.AddTextTemplate("ttFormula"+lineCount, "{0}", 500, true);

				dynamicGUI.SetParent("ttFormula"+lineCount);
				l_result += dynamicGUI.AddLabel("lblFormula"+lineCount
					, LoadLocalString("FormulaFinalCharge",calcTable.FormulaName
					,calcTable.FormulaInput.ToString("0.00"),calcTable.FormulaOutput.ToString("0.00")));
				l_bAltered = true;
			}

			// The prorating line shows usage days against cycle days.
			if (calcTable.Prorated)
			{
				dynamicGUI.SetParent(l_strInnerGroupArea);
				l_result += dynamicGUI.AddTextTemplate("ttProrating"+lineCount, "{0}", 500, true);

				dynamicGUI.SetParent("ttProrating"+lineCount);
				l_result += dynamicGUI.AddLabel("lblProrating"+lineCount
					, LoadLocalString("ProratedFinalCharge",calcTable.UsageDays.ToString(),calcTable.CycleDays.ToString()));
				l_bAltered = true;
			}

			// The maximum and minimum lines show their limit charges to two decimals.
			if (calcTable.MaximumUsed)
			{
				dynamicGUI.SetParent(l_strInnerGroupArea);
				l_result += dynamicGUI.AddTextTemplate("ttMaximum"+lineCount, "{0}", 500, true);

				dynamicGUI.SetParent("ttMaximum"+lineCount);
				l_result += dynamicGUI.AddLabel("lblMaximum"+lineCount
					, LoadLocalString("MaximumFinalCharge",calcTable.MaximumCharge.ToString("0.00")));
				l_bAltered = true;
			}

			if (calcTable.MinimumUsed)
			{
				dynamicGUI.SetParent(l_strInnerGroupArea);
				l_result += dynamicGUI.AddTextTemplate("ttMinimum"+lineCount, "{0}", 500, true);

				dynamicGUI.SetParent("ttMinimum"+lineCount);
				l_result += dynamicGUI.AddLabel("lblMinimum"+lineCount
					, LoadLocalString("MinimumFinalCharge",calcTable.MinimumCharge.ToString("0.00")));
				l_bAltered = true;
			}

			// The ttFormula/lblFormula IDs match those of the first formula branch; the two
			// branches never both run, so the IDs stay unique.
			if (calcTable.FormulaUsed && calcTable.FormulaLast)
			{
				dynamicGUI.SetParent(l_strInnerGroupArea);
				l_result += dynamicGUI.AddTextTemplate("ttFormula"+lineCount, "{0}", 500, true);

				dynamicGUI.SetParent("ttFormula"+lineCount);
				l_result += dynamicGUI.AddLabel("lblFormula"+lineCount
					, LoadLocalString("FormulaFinalCharge",calcTable.FormulaName
					,calcTable.FormulaInput.ToString("0.00"),calcTable.FormulaOutput.ToString("0.00")));
				l_bAltered = true;
			}

			// The fallback reuses the ttFormula and lblFormula IDs. These stay distinct because
			// this branch runs only when neither formula branch ran.
			if (l_bAltered == false)
			{
				dynamicGUI.SetParent(l_strInnerGroupArea);
				l_result += dynamicGUI.AddTextTemplate("ttFormula"+lineCount, "{0}", 500, true);

				dynamicGUI.SetParent("ttFormula"+lineCount);
				l_result += dynamicGUI.AddLabel("lblFormula"+lineCount, LoadLocalString("NoTableProcessing"));
				l_bAltered = true;
			}
			return l_result;
		}
		/// <summary>
		/// Renders Rate Table Information section
		/// </summary>
		/// <param name="p_strEffectiveDate">Effective date</param>
		/// <param name="p_strRateCode">Rate Code</param>
		/// <param name="p_iRateTableSetupKey">Rate Table Setup key</param>
		/// <param name="p_objDepositCharge">Deposit Charge</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderRateTableInformationSection(string p_strEffectiveDate, string p_strRateCode, int p_iRateTableSetupKey,
			IDepositCharge p_objDepositCharge)
		{
			Result l_result = Result.Success;

			// The column order fixed there must match the order of the row values below.
			DataTable l_RateTableInformationTable = CreateRateTableInformationDataTable();
	
			try
			{
				// Values go in column order: rate code, MM/DD date, charge amount, setup key. A
				// value that fails the column type is caught and returned as a FAILEDOperation
				// error.
				l_RateTableInformationTable.Rows.Add(new object[] { p_strRateCode, p_strEffectiveDate, p_objDepositCharge.Amount, p_iRateTableSetupKey });
			}
			catch(Exception l_exc)
			{
				l_result += new Result(this, ResultCodesApplet.FAILEDOperation , ResultSeverity.Error, l_exc.Message);
			}

			// The grid is still looked up and given the table even if adding the row failed.
			Grid l_dgRateInformation = this.FindControl(m_DEPOSITCHARGE_RateTabGrid) as Grid;
			if (l_dgRateInformation != null)
			{
				l_result += l_dgRateInformation.AddData(l_RateTableInformationTable,false);
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Null Grid in RenderRateTableInformationSection().");
			}

			return l_result;
		}

		/// <summary>
		/// Renders Rate Table Single step detail section.
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI control.</param>
		/// <param name="p_gaOuterGroupArea">Outer GroupArea.</param>
		/// <param name="p_objLineItemRate">LineItemRate.</param>
		/// <param name="p_strCount">Loop count</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderRateTableSingleStepDetail(DynamicGUI p_objDynamicGUI, GroupArea p_gaOuterGroupArea
				, ILineItemRate p_objLineItemRate, string p_strCount)
		{
			Result l_result = Result.Success;

			// Column 0 at this rate's row; the count suffix keeps IDs distinct across rates.
			GroupArea l_gaRateTableDetailLeft = CreateGroupArea("gaRateTableDetailLeft" + p_strCount, "DETAIL", m_ICONURL_RATETABLEDETAIL_GroupArea, false, false, 250);
			p_gaOuterGroupArea.PositionedControls.AddAtPosition(l_gaRateTableDetailLeft, 0, Converter.CastToInt(p_strCount));
			p_objDynamicGUI.SetParent("gaRateTableDetailLeft" + p_strCount);
			l_result += p_objDynamicGUI.AddTextTemplate("ttFixedChargeL"+ p_strCount, "{0}", 300, true);

			p_objDynamicGUI.SetParent("ttFixedChargeL" + p_strCount);
			// The fixed charge is rounded to two places and shown in bold; 40.005 would show as
			// 40.00 or 40.01 depending on the rounding mode of its type.
			l_result += p_objDynamicGUI.AddLabel("lblFixedChargeL"+ p_strCount, "<B>&nbsp;&nbsp;Fixed Charge&nbsp;&nbsp;&nbsp;" + Converter.CastToString(Math.Round(p_objLineItemRate.CalculationDetail.FullAmount, 2)) + "</B>", "", true, DynamicGUI.ControlAlignment.Left, false, 198, NullDefault.StringDefault);

			return l_result;
		}

		/// <summary>
		/// Creates Rate Table Information DataTable.
		/// </summary>
		/// <returns>Rate Information DataTable.</returns>
		private DataTable CreateRateTableInformationDataTable()
		{
			Result l_result = Result.Success;
			
			DataTable l_RateTableInformationTable = new DataTable();

			try
			{
				// Column names and types: two strings, a decimal and an int. The row array in
				// RenderRateTableInformationSection must follow this order.
				l_RateTableInformationTable.Columns.Add(new DataColumn("gcRateCode", typeof(string)));
				l_RateTableInformationTable.Columns.Add(new DataColumn("gcEffectiveDate", typeof(string)));
				l_RateTableInformationTable.Columns.Add(new DataColumn("gcStandardAmount", typeof(decimal)));
				l_RateTableInformationTable.Columns.Add(new DataColumn("gcRateTableSetupKey", typeof(int)));
			}
			catch(Exception l_exc)
			{
				l_result += new Result(this, ResultCodesApplet.FAILEDOperation , ResultSeverity.Error, l_exc.Message);
			}

			return l_RateTableInformationTable;
		}

		/// <summary>
		/// Creates GroupArea control.
		/// </summary>
		/// <param name="p_strID">GroupArea Id.</param>
		/// <param name="p_strTitle">GroupArea Title.</param>
		/// <param name="p_strIconUrl">Url of icon for the GroupArea.</param>
		/// <param name="p_bFollowRightEdge">Setting within GroupArea.</param>
		/// <param name="p_bFollowBottomEdge">Setting within GroupArea.</param>
		/// <param name="p_iWidth">Width of GroupArea.</param>
		/// <returns>GroupArea control.</returns>
		private GroupArea CreateGroupArea(string p_strID, string p_strTitle, string p_strIconUrl, 
			bool p_bFollowRightEdge, bool p_bFollowBottomEdge, int p_iWidth)
		{
			GroupArea l_gaGroupArea = new GroupArea();
			l_gaGroupArea.ID = p_strID;
			l_gaGroupArea.Title = p_strTitle;
			l_gaGroupArea.IconUrl = p_strIconUrl;
			l_gaGroupArea.FollowsBottomEdge = p_bFollowBottomEdge;
			l_gaGroupArea.FollowsRightEdge = p_bFollowRightEdge;
			// Flow layout stacks the rows added through DynamicGUI inside the group area.
			l_gaGroupArea.LayoutStyle = GroupArea.AutoLayoutStyle.Flow;

			// The width is set only for a non-default value; the callers here pass 250 or 500.
			if (p_iWidth != NullDefault.IntDefault)
			{
				l_gaGroupArea.Width = Unit.Pixel(p_iWidth);
			}

			return l_gaGroupArea;
		}

		/// <summary>
		/// Renders Rate Table Range Detail
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI</param>
		/// <param name="p_gaOuterGroupArea">GroupArea</param>
		/// <param name="p_objLineItemRate">Line Item Rate</param>
		/// <param name="p_strUnit">Unit</param>
		/// <param name="p_strCount">Loop count</param>
		/// <returns>Result indicating success or failure.</returns>
		private Result RenderRateTableRangeDetail(DynamicGUI p_objDynamicGUI, GroupArea p_gaOuterGroupArea
			, ILineItemRate p_objLineItemRate , string p_strUnit ,string p_strCount)
		{
			Result l_result = Result.Success;

			// Left block of a range rate, at column 0 of this rate's row. The step table goes at
			// column 1 of the same row.
			GroupArea l_gaRateTableDetailLeft = CreateGroupArea("gaRateTableDetailLeft" + p_strCount, "DETAIL", m_ICONURL_RATETABLEDETAIL_GroupArea, false, false, 250);
			p_gaOuterGroupArea.PositionedControls.AddAtPosition(l_gaRateTableDetailLeft, 0, Converter.CastToInt(p_strCount));
			String l_strGroupArea="gaRateTableDetailLeft" + p_strCount;
			p_objDynamicGUI.SetParent(l_strGroupArea);
			l_result += p_objDynamicGUI.AddTextTemplate("ttUnit" + p_strCount, "{0}", 200, true);
			p_objDynamicGUI.SetParent("ttUnit" + p_strCount);
			String l_strToolTip="";
			// Built through CreateLabel, which turns on inner HTML so the &nbsp; padding renders.
			Label l_lblUnit = CreateLabel("lblUnit" + p_strCount, "&nbsp;&nbsp;Units&nbsp;"+ p_strUnit + "&nbsp;", "", NullDefault.IntDefault, l_strToolTip); 
			p_objDynamicGUI.AddLabel(l_lblUnit, DynamicGUI.ControlAlignment.Left, false);
			// Each optional row below appears only when its value differs from the type's null
			// default.
			if (p_objLineItemRate.CalculationDetail.RatePerUnit != NullDefault.IntDefault)
			{
				p_objDynamicGUI.SetParent(l_strGroupArea);
				l_result += p_objDynamicGUI.AddTextTemplate("ttRatePerUnit" + p_strCount, "{0}", 200, true);

				p_objDynamicGUI.SetParent("ttRatePerUnit" + p_strCount);
				Label l_lblRatePerUnit = CreateLabel("lblRatePerUnit" + p_strCount, "&nbsp;&nbsp;Rate Per Unit " + Converter.CastToString(p_objLineItemRate.CalculationDetail.RatePerUnit), 
					"", NullDefault.IntDefault, NullDefault.StringDefault); 
				p_objDynamicGUI.AddLabel(l_lblRatePerUnit, DynamicGUI.ControlAlignment.Left, false);
			}

			// The minimum and maximum charge rows compare against the decimal null default.
			if (p_objLineItemRate.CalculationDetail.MinimumCharge != NullDefault.DecimalDefault)
			{
				p_objDynamicGUI.SetParent(l_strGroupArea);
				l_result += p_objDynamicGUI.AddTextTemplate("ttMinimumCharge" + p_strCount, "{0}", 200, true);

				p_objDynamicGUI.SetParent("ttMinimumCharge" + p_strCount);
				Label l_lblMinimumCharge = CreateLabel("lblMinimumCharge" + p_strCount, 
					"&nbsp;&nbsp;Minimum Charge " + Converter.CastToString(p_objLineItemRate.CalculationDetail.MinimumCharge), 
					"", NullDefault.IntDefault, NullDefault.StringDefault); 
				l_result += p_objDynamicGUI.AddLabel(l_lblMinimumCharge, DynamicGUI.ControlAlignment.Left, false);
			}

			if (p_objLineItemRate.CalculationDetail.MaximumCharge != NullDefault.DecimalDefault)
			{
				p_objDynamicGUI.SetParent(l_strGroupArea);
				l_result += p_objDynamicGUI.AddTextTemplate("ttMaximumCharge" + p_strCount, "{0}", 200, true);

				p_objDynamicGUI.SetParent("ttMaximumCharge" + p_strCount);
				Label l_lblMaximumCharge = CreateLabel("lblMaximumCharge" + p_strCount, 
					"&nbsp;&nbsp;Maximum Charge " + Converter.CastToString(p_objLineItemRate.CalculationDetail.MaximumCharge), 
					"", NullDefault.IntDefault, NullDefault.StringDefault); 
				p_objDynamicGUI.AddLabel(l_lblMaximumCharge, DynamicGUI.ControlAlignment.Left, false);
			}

			// The usage days and standard cycle days rows show the proration inputs of this rate.
			if (p_objLineItemRate.CalculationDetail.NumberUsageDays != NullDefault.IntDefault)
			{
				p_objDynamicGUI.SetParent(l_strGroupArea);
				l_result += p_objDynamicGUI.AddTextTemplate("ttUsagesDay" + p_strCount, "{0}", 200, true);

				p_objDynamicGUI.SetParent("ttUsagesDay" + p_strCount);
				Label l_lblUsagesDay = CreateLabel("lblUsagesDay" + p_strCount, 
					"&nbsp;&nbsp;Usage Days " + Converter.CastToString(p_objLineItemRate.CalculationDetail.NumberUsageDays), 
					"", NullDefault.IntDefault, NullDefault.StringDefault); 
				p_objDynamicGUI.AddLabel(l_lblUsagesDay, DynamicGUI.ControlAlignment.Left, false);
			}

			if (p_objLineItemRate.CalculationDetail.StandardCycleDays != NullDefault.IntDefault)
			{
				p_objDynamicGUI.SetParent(l_strGroupArea);
				l_result += p_objDynamicGUI.AddTextTemplate("ttStandardCycle" + p_strCount, "{0}", 200, true);

				p_objDynamicGUI.SetParent("ttStandardCycle" + p_strCount);
				Label l_lblStandardCycle = CreateLabel("lblStandardCycle" + p_strCount, 
					"&nbsp;&nbsp;Standard Cycle Days " + Converter.CastToString(p_objLineItemRate.CalculationDetail.StandardCycleDays), 
					"", NullDefault.IntDefault, NullDefault.StringDefault); 
				p_objDynamicGUI.AddLabel(l_lblStandardCycle, DynamicGUI.ControlAlignment.Left, false);
			}

			return l_result;
		}

		/// <summary>
		/// Creates Label control.
		/// </summary>
		/// <param name="p_strID">Label Id.</param>
		/// <param name="p_strText">Label Text.</param>
		/// <param name="p_strInfoViewer">InfoViewer for OnSelect event.</param>
		/// <param name="p_iWidth">Label Width.</param>
		/// <param name="p_strTooltip">Label Tooltip.</param>
		/// <returns>Label control.</returns>
		private Label CreateLabel(string p_strID, string p_strText, string p_strInfoViewer, int p_iWidth, string p_strTooltip)
		{
			Label l_lblLabel = new Label();
			l_lblLabel.ID = p_strID;
			l_lblLabel.Text = p_strText;
			// Every label built here renders its text as HTML, so callers must encode any free
			// text they pass.
			l_lblLabel.SetInnerHtml = true;

			// The width is applied only when non-default; the callers here pass the int default,
			// 90 or 140.
			if (p_iWidth != NullDefault.IntDefault)
			{
				l_lblLabel.Width = p_iWidth;
			}
			// The third argument is stored as the label's InfoViewer; the callers here pass an
			// empty string.
			l_lblLabel.InfoViewer = p_strInfoViewer;
			l_lblLabel.ToolTip = p_strTooltip;

			return l_lblLabel;
		}

		/// <summary>
		/// Render Rate Table Range Detail Step.
		/// </summary>
		/// <param name="p_objDynamicGUI">DynamicGUI.</param>
		/// <param name="p_gaOuterGroupArea">Outer GroupArea.</param>
		/// <param name="p_strCount">Loop count.</param>
		/// <param name="p_objLineItemRate">LineItemRate</param>
		/// <returns></returns>
		private Result RenderRateTableRangeDetailStep(DynamicGUI p_objDynamicGUI, GroupArea p_gaOuterGroupArea, 
			string p_strCount, ILineItemRate p_objLineItemRate)
		{
			Result l_result = Result.Success;

			// Untitled, iconless group area at column 1 of the rate's row, holding a grid of
			// header, step and total rows.
			GroupArea l_gaRateTableDetailRight = CreateGroupArea("gaRateTableDetailRight" + p_strCount, "", "", false, false, 500);
			p_gaOuterGroupArea.PositionedControls.AddAtPosition(l_gaRateTableDetailRight, 1, Converter.CastToInt(p_strCount));
			p_objDynamicGUI.SetParent("gaRateTableDetailRight" + p_strCount);
			string l_strSpaces = "&nbsp;&nbsp;&nbsp;&nbsp;";
			Label l_lblBilled = CreateLabel("lblBilled" + p_strCount, l_strSpaces + l_strSpaces + l_strSpaces
				+ l_strSpaces + l_strSpaces + "<B>&nbsp;&nbsp;Billed Usage</B>", "", 140, NullDefault.StringDefault);

			// Header labels go in row 0. The column index comes from the RateTableDetailSteps
			// value for each column.
			l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_lblBilled, (int)RateTableDetailSteps.BilledUsage, 0);

			string l_strExtraSpaces = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;"; 
			Label l_lblRate = CreateLabel("lblRate" + p_strCount, l_strExtraSpaces + "<B>Rate</B>", 
				"", 90, NullDefault.StringDefault);
			l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_lblRate, (int)RateTableDetailSteps.Rate, 0);

			string l_strCalculateChargeText = "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;";
			Label l_lblCalculatedCharge = CreateLabel("lblCalculated" + p_strCount, l_strCalculateChargeText
				+ "<B>&nbsp;Calculated <br>" + l_strCalculateChargeText + "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Charge</B>" 
				, "", 90, NullDefault.StringDefault);
			l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_lblCalculatedCharge, (int)RateTableDetailSteps.CalculatedCharge, 0);

			// The step count comes from the line item's rate detail, while the per-step rates come
			// from a fresh RateTableDetail loaded by the same key.
			int l_iNumberOfSteps = p_objLineItemRate.CalculationDetail.RateTableDetail.NumberOfSteps;
			IRateTableDetail l_objRateTableDetail = ServerApplication.NewComponent(m_RATETABLEDETAIL_Moniker, base.CurrentUser) as IRateTableDetail;
					
			if (l_objRateTableDetail != null)
			{
				l_objRateTableDetail.RateTableDetailKey = p_objLineItemRate.CalculationDetail.RateTableDetail.RateTableDetailKey;
				l_result += l_objRateTableDetail.LoadByKey();

				if (l_result.IsSuccess)
				{	
					// Running total of the step charges shown in the total row.
					decimal l_decTotalCharge = NullDefault.IntDefault;

					int l_iCount = NullDefault.IntDefault;
					// l_iCount is reset to i + 1 each pass, so steps are 1-based, and after the
					// loop it is one past the last step. With 3 steps, the steps sit in rows 1 to
					// 3 and the total in row 4.
					for (int i = 0; i < l_iNumberOfSteps; i++, l_iCount++)
					{	
						l_iCount = i + 1;
						// The zero-based step index is appended to the rate's count in IDs; rate
						// 1, step index 0 gives "ebBilledUsag10".
						string l_strCount = Converter.CastToString(i);					
						string l_strStepUsage  = Converter.CastToString(GetStepUsage(l_iCount, p_objLineItemRate));
						
						// render billed usage
						EditBox l_ebBilledUsage = CreateEditBox("ebBilledUsag" + p_strCount + l_strCount, false, 50
							, "Step " + Converter.CastToString(l_iCount), 140, l_strStepUsage, ""
							, EditBox.TextFormats.Numeric, 2);
						l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_ebBilledUsage, (int)RateTableDetailSteps.BilledUsage, l_iCount);

						// render rate
						string l_strRate  = Converter.CastToString(GetStepRate(l_iCount, l_objRateTableDetail));

						// Rates are shown as currency to four decimals; charges use two.
						EditBox l_ebRate = CreateEditBox("ebRate" + p_strCount + l_strCount, false, 0, "", 90, l_strRate
							, "", EditBox.TextFormats.Currency, 4);
						l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_ebRate, (int)RateTableDetailSteps.Rate, l_iCount);


						// render calculated charge
						decimal l_decCalculatedCharge = GetStepCharge(l_iCount, p_objLineItemRate);

						EditBox l_ebCalculatedCharge = CreateEditBox("ebCalculatedCharge" + p_strCount + l_strCount, false, 0, "", 90, Converter.CastToString(l_decCalculatedCharge), ""
							, EditBox.TextFormats.Currency, 2);
						l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_ebCalculatedCharge, (int)RateTableDetailSteps.CalculatedCharge, l_iCount);

						// The total adds the same per-step charges shown in the rows above.
						l_decTotalCharge += GetStepCharge(l_iCount, p_objLineItemRate);
					}// for

					// The "Total Charges" label sits in the Rate column, with its value beside it
					// in the Calculated Charge column on the same row.
					Label l_lblTotCharge = CreateLabel("lblTotCharge" + p_strCount, "<b>Total Charges</b>", "", 90, NullDefault.StringDefault);
					l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_lblTotCharge, (int)RateTableDetailSteps.Rate, l_iCount);

					EditBox l_ebTotalCharge = CreateEditBox("ebTotalCharge" + p_strCount, false, 0, "", 90, Converter.CastToString(l_decTotalCharge), ""
						, EditBox.TextFormats.Currency, 2);
					l_ebTotalCharge.Height = Unit.Pixel(5);
					l_gaRateTableDetailRight.PositionedControls.AddAtPosition(l_ebTotalCharge, (int)RateTableDetailSteps.CalculatedCharge, l_iCount);
				}
				else
				{
					// If the detail fails to load, only the header labels are shown.
					l_result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed Load for RateTableDetail component in RenderRateTableRangeDetailStep().");
				}
			}
			else
			{
				l_result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL RateTableDetail component in Complist in RenderRateTableRangeDetailStep().");
			}

			return l_result;
		}


		/// <summary>
		/// Creates EditBox control.
		/// </summary>
		/// <param name="p_strID">EditBox Id.</param>
		/// <param name="p_bIsEnabled">EditBox Enabling status.</param>
		/// <param name="p_iLabelOffSet">EditBox Label Offset.</param>
		/// <param name="p_strLabelText">EditBox Label Text.</param>
		/// <param name="p_iWidth">EditBox Width.</param>
		/// <param name="p_oTextValue">EditBox Text Value.</param>
		/// <param name="p_strLabelTip">EditBox Label Tooltip.</param>
		/// <param name="p_ebFormat">EditBox Format.</param>
		/// <param name="p_iDecimalPlaces">EditBox Decimal Places.</param>
		/// <returns></returns>
		private EditBox CreateEditBox(string p_strID, bool p_bIsEnabled, int p_iLabelOffSet, string p_strLabelText, int p_iWidth
			, object p_oTextValue, string p_strLabelTip
			, EditBox.TextFormats p_ebFormat, short p_iDecimalPlaces)
		{
			EditBox l_ebEditBox = new EditBox();
			l_ebEditBox.ID = p_strID;
			l_ebEditBox.Enabled = p_bIsEnabled;
			l_ebEditBox.LabelOffset = Unit.Pixel(p_iLabelOffSet);
			l_ebEditBox.LabelText = p_strLabelText;
			l_ebEditBox.Width = p_iWidth;
			l_ebEditBox.LabelTip = p_strLabelTip;
			l_ebEditBox.FormatType = p_ebFormat;
			l_ebEditBox.DecimalPlaces = p_iDecimalPlaces;
			string l_strText = NullDefault.StringDefault;
			// Date format unboxes the value directly as DateTime. The callers here use Numeric or
			// Currency and pass strings, so they take the Converter branch.
			if (p_ebFormat == EditBox.TextFormats.Date)
			{
				DateTime l_dtTextValue = (DateTime)p_oTextValue;
				// A default date shows as empty text and not as a formatted date.
				if (l_dtTextValue != NullDefault.DateTimeDefault)
				{
					l_strText = l_dtTextValue.ToShortDateString();
				}
				else
				{
					l_strText = NullDefault.StringDefault;
				}
			}
			else
			{
				// Non-date values are converted to text with Converter, so strings and numbers are
				// accepted.
				l_strText = Converter.CastToString(p_oTextValue);
			}
			l_ebEditBox.Text = l_strText;

			return l_ebEditBox;
		}

		/// <summary>
		/// Gets Step usage.
		/// </summary>
		/// <param name="p_iStepNo">Step number.</param>
		/// <param name="p_objLineItemRate">LineItemRate component.</param>
		/// <returns>Step usage</returns>
		private double GetStepUsage(int p_iStepNo, ILineItemRate p_objLineItemRate)
		{
			double l_dblStepUsage =  NullDefault.DoubleDefault;

			// Step numbers outside Step1 to Step10 return the null default.
			switch (p_iStepNo)
			{
				case (int)RateTableSteps.Step1:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.FirstStepUsage;
					break;
				case (int)RateTableSteps.Step2:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.SecondStepUsage;
					break;
				case (int)RateTableSteps.Step3:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.ThirdStepUsage;
					break;
				case (int)RateTableSteps.Step4:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.FourthStepUsage;
					break;
				case (int)RateTableSteps.Step5:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.FifthStepUsage;
					break;
				case (int)RateTableSteps.Step6:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.SixthStepUsage;
					break;
				case (int)RateTableSteps.Step7:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.SeventhStepUsage;
					break;
				case (int)RateTableSteps.Step8:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.EighthStepUsage;
					break;
				case (int)RateTableSteps.Step9:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.NinthStepUsage;
					break;
				case (int)RateTableSteps.Step10:
					l_dblStepUsage = p_objLineItemRate.CalculationDetail.TenthStepUsage;
					break;
			}
			return l_dblStepUsage;
		}

		/// <summary>
		/// Gets Step rate.
		/// </summary>
		/// <param name="p_iStepNo">Step number.</param>
		/// <param name="p_objRateTableDetail">Rate Table Detail</param>
		/// <returns>Step rate</returns>
		private double GetStepRate(int p_iStepNo, IRateTableDetail p_objRateTableDetail)
		{
			double l_dblStepRate =  NullDefault.DoubleDefault;

			// Maps steps 1 to 10 to the detail's per-step rate. Any other number returns the
			// double null default.
			switch (p_iStepNo)
			{
				case (int)RateTableSteps.Step1:
					l_dblStepRate = p_objRateTableDetail.RateForStep1;
					break;
				case (int)RateTableSteps.Step2:
					l_dblStepRate = p_objRateTableDetail.RateForStep2;
					break;
				case (int)RateTableSteps.Step3:
					l_dblStepRate = p_objRateTableDetail.RateForStep3;
					break;
				case (int)RateTableSteps.Step4:
					l_dblStepRate = p_objRateTableDetail.RateForStep4;
					break;
				case (int)RateTableSteps.Step5:
					l_dblStepRate = p_objRateTableDetail.RateForStep5;
					break;
				case (int)RateTableSteps.Step6:
					l_dblStepRate = p_objRateTableDetail.RateForStep6;
					break;
				case (int)RateTableSteps.Step7:
					l_dblStepRate = p_objRateTableDetail.RateForStep7;
					break;
				case (int)RateTableSteps.Step8:
					l_dblStepRate = p_objRateTableDetail.RateForStep8;
					break;
				case (int)RateTableSteps.Step9:
					l_dblStepRate = p_objRateTableDetail.RateForStep9;
					break;
				case (int)RateTableSteps.Step10:
					l_dblStepRate = p_objRateTableDetail.RateForStep10;
					break;
			}
			return l_dblStepRate;
		}

		/// <summary>
		/// Gets Step charge.
		/// </summary>
		/// <param name="p_iStepNo">Step number.</param>
		/// <param name="p_objLineItemRate">LineItemRate component.</param>
		/// <returns>Step charge</returns>
		private decimal GetStepCharge(int p_iStepNo, ILineItemRate p_objLineItemRate)
		{
			decimal l_decStepCharge =  NullDefault.DecimalDefault;

			// Maps steps 1 to 10 to the per-step charge. Any other number returns the decimal null
			// default, which the caller adds into the total.
			switch (p_iStepNo)
			{
				case (int)RateTableSteps.Step1:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.FirstStepCharge;
					break;
				case (int)RateTableSteps.Step2:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.SecondStepCharge;
					break;
				case (int)RateTableSteps.Step3:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.ThirdStepCharge;
					break;
				case (int)RateTableSteps.Step4:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.FourthStepCharge;
					break;
				case (int)RateTableSteps.Step5:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.FifthStepCharge;
					break;
				case (int)RateTableSteps.Step6:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.SixthStepCharge;
					break;
				case (int)RateTableSteps.Step7:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.SeventhStepCharge;
					break;
				case (int)RateTableSteps.Step8:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.EighthStepCharge;
					break;
				case (int)RateTableSteps.Step9:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.NinthStepCharge;
					break;
				case (int)RateTableSteps.Step10:
					l_decStepCharge = p_objLineItemRate.CalculationDetail.TenthStepCharge;
					break;
			}
			return l_decStepCharge;
		}
		#endregion Data Loading/ Rendering
	}
}
