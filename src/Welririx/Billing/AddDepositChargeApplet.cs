/*
 * Runs the modal "Add Deposit Charge" window for one account: pick a deposit line item setup,
 * enter an amount or a value, calculate, and save. InitView saves the account key in session state
 * and opens the page. SetDefaultValues puts a DepositCharge and a CalculationDetailCollection into
 * CompList under fixed IDs. The click and change handlers look both up again by those IDs and read
 * the account key back from state, so they report NULLComponent if those entries were never added.
 * Picking a setup, by typing a code or from the search popup, rebuilds the calculation section:
 * one Amount box for amount-based setups, or Value and Amount boxes for value-based ones.
 * OnClickDone checks the setup key and amount, then adds the charge with the stored calculation
 * table.
 */
#region Using
using System;
using System.Collections;
using System.Resources;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.UPEProcessor;
using Welririx.Resources;
using Welririx.Common.ServerConfig;
using Welririx.Logging;
using Welririx.Resources.RateTable;
#endregion 

namespace Welririx.Billing
{
	public class AddDepositChargeApplet : ChildVisualApplet
	{
		/// <summary>
		/// The CompList ID and the component moniker for the deposit charge that every handler
		/// fetches.
		/// </summary>
		private const string 	m_DEPOSITCHARGE = "DepositCharge";
		private const string    m_DEPOSITCHARGEMoniker = "Welririx.Billing.DepositCharge";
		/// <summary>
		/// The moniker and CompList ID of the calculation detail table that OnClickDone hands to
		/// DepositCharge.Add.
		/// </summary>
		private const string    _CALCDETAILSMoniker = "Welririx.Resources.RateTable.CalculationDetailCollection";
		private const string    _CALCDETAILS = "CalculationDetailCollection";
		/// <summary>
		/// Session state key for the account key set in InitView and cleared in
		/// CleanUpStateSettings.
		/// </summary>
		private const string	m_SVAccountKey		= "AccountKey";
		private const string	m_LINEITEMSearchAppletMoniker = "Welririx.Billing.LineItemSearchApplet";		
		
		/// <summary>
		/// IDs of the edit boxes that validation messages attach to. CreateEditBox compares its ID
		/// against m_Value to pick the number format.
		/// </summary>
		private const string m_Amount		= "ebAmount";
		private const string m_Value		= "ebValue";
		private const string m_DepositChargeEditBox = "ebDepositCharge";

		/// <summary>
		/// Size of the modal window opened in InitView, passed as width 650 and height 500.
		/// </summary>
		private const int m_Height = 500;
		private const int m_Width = 650;

		/// <summary>
		///		Returns the ASPX page to load.
		/// </summary>
		protected override string PageUrl
		{
			get
			{				
				// The same URL is passed to OpenModalWindow in InitView.
				return base.PagePath + "/AddDepositCharge.aspx";				
			}
		}


		public AddDepositChargeApplet()
		{
		}
		
		/// <summary>
		/// Clear the session state ( refresh state)
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Drops the account key so a later open of the applet does not reuse the previous
			// account.
			ClearStateValue(m_SVAccountKey);
			base.CleanUpStateSettings();
		}

		protected override Result SetDefaultValues()
		{  
			Result result = Result.Success;
			result += base.SetDefaultValues();
			if(result.IsSuccess)
			{

				// If the component cannot be created, it is simply not added. Later handlers then
				// get null from CompList and return NULLComponent errors.
				IDepositCharge objDepositCharge = base.NewComponent(m_DEPOSITCHARGEMoniker, CurrentUser) as IDepositCharge;
				if ( objDepositCharge != null )
				{
					base.CompList.Add(objDepositCharge, m_DEPOSITCHARGE);
				}
				// Add the Calculation Details collection to the CompList and to Session CompList.
				// Else UPE Call will FAIL.
				ICalculationDetailCollection objCalcDetailsCollection = ServerApplication.NewComponent<ICalculationDetailCollection>();
				if(objCalcDetailsCollection != null)
				{
					// Added under _CALCDETAILS so that both calculation paths and OnClickDone
					// share one table instance across postbacks.
					CompList.Add(objCalcDetailsCollection, _CALCDETAILS);
				}
			}
			return result;
		}

		public override Result InitView( object p_AccountKey)
		{
			Result result = Result.Success;
			// Without this access right nothing happens and the result stays Success, so the
			// caller cannot tell that the window was not opened.
			if(CurrentUser.HasAccess(12254))
			{
                if (p_AccountKey != null)
                {
                    // The key is kept in state because each later postback handler reads it back
                    // to set Account.AccountKey.
                    int intAccountKey = Converter.CastToInt(p_AccountKey);
                    SaveStateValue(m_SVAccountKey, intAccountKey);
                    result += OpenModalWindow(PageUrl, m_Width, m_Height, "Add Deposit Charge");
                }
                else
                {
                    // Replaces the result instead of adding to it. No window is opened.
                    result = new Result(ResultCodesApplet.FAILEDOperation,
                        ResultSeverity.Error,
                        "Unable to get Account Key in InitView.");
                }
			}
			return result;
		}

		/// <summary>
		/// Result code NORateTableInEffect from rendering is turned into an error message box and a
		/// success result, so the page still opens. Any other failure is passed back unchanged.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();
			if (result.IsSuccess)
			{
				result += RenderDepositChargePage();
				if(!result.IsSuccess && result.Code == DepositCharge.ResultCodes.NORateTableInEffect)
				{
					// The description is read before the result is reset, because the reset would
					// discard it.
					string strMessage = result.Description;
					result = Result.Success;
					result += OpenMessageBox(strMessage, CmdShowMessageBox.MessageBoxType.Error);
				}
			}
			return result;
		}
		

		public Result OnClickClear()
		{ 
			Result result = Result.Success;
			// The control keys are first copied into a list. The set calls below then do not run
			// while the enumeration of ControlValues is still open.
			IDictionaryEnumerator enumControls = VContext.ControlValues.GetEnumerator();
			ArrayList arrReleaseControls = new ArrayList();
			while(enumControls.MoveNext())
			{
				arrReleaseControls.Add(Converter.CastToString(enumControls.Key));
			}
			foreach(string controlToClear in arrReleaseControls)
			{
				// Each control is set to the string default. Failures add up in the result, but
				// the loop keeps going.
				result += base.SetControlValueContaining(controlToClear, NullDefault.StringDefault);
			}
			return result;
		}

		public Result OnClickCalculate()
		{
			Result result = Result.Success;
			IDepositCharge objDepositCharge = CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
			// A fresh collection is used as the ref target of the calculation. The CompList table
			// is only overwritten from it by CopyFrom.
			ICalculationDetailCollection objListCalculationTable =
				ServerApplication.NewComponent<ICalculationDetailCollection>();
			ICalculationDetailCollection objCalculationTable =
				CompList.GetByID(_CALCDETAILS) as ICalculationDetailCollection;
			
			if(objDepositCharge != null && objListCalculationTable != null)
			{
				double dbValue = objDepositCharge.Value;
				// Get rate UOM for current experience
				string UOM = "Cubic Feet";
				objDepositCharge.Account.AccountKey = Converter.CastToInt(GetStateValue(m_SVAccountKey));
				// The table is cleared before any calculation. For an amount-based setup it
				// therefore stays empty after this handler.
				result += objCalculationTable.Clear();
				// Only value-based setups calculate from the entered Value. For amount-based
				// setups the user's Amount is used as typed.
				if (result.IsSuccess && objDepositCharge.LineItemSetup.IsValueBased)
				{
					// Call calculate deposit charge with the logic that is stored in
					// Calculate classes. 
					result +=
						objDepositCharge.CalculateDepositCharge
						(
                            objDepositCharge.Account.AccountKey,
						    dbValue,
						    UOM,
						    ref objListCalculationTable
						);
					// Save the calculation table in comp list
					result += objCalculationTable.CopyFrom(objListCalculationTable);
				}
			}
			else
			{
				// Reached when the DepositCharge is missing from CompList or the new collection
				// could not be created.
				result += new Result
					(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"NULL DepositCharge or LineItemRates object in COMPLIST in OnClickCalculate()."
					);
			}
			return result;
		}

		public Result OnClickDone()
		{
			Result result = Result.Success;
			// Call the new refactored method to carry out the validation
			if(ValidatePageControls())
			{
				IDepositCharge objDepositCharge = CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
				ICalculationDetailCollection calculationTable = CompList.GetByID(_CALCDETAILS) as ICalculationDetailCollection;
				if(objDepositCharge != null && calculationTable != null) 
				{
					// Setup keys of 1 or below are treated as no valid code chosen, and the
					// InvalidCode message is put on the deposit charge box.
					if(objDepositCharge.LineItemSetup.LineItemSetupKey > 1)
					{
						// The check to see if Amount exists is deleted so that we do not
						// rely solely on what the user enters in the UI. We check the 
						// amounts directly against sysparm limits in the new ValidateComponent
						// method of base.
						if(objDepositCharge.Amount != NullDefault.DecimalDefault && 
							objDepositCharge.Amount <=  99999999999999m )
						{
                            // The account key is set again from state just before Add.
                            objDepositCharge.Account.AccountKey = Converter.CastToInt(GetStateValue(m_SVAccountKey));
							// Call the Add method of Deposit Charge
							result += objDepositCharge.Add(calculationTable);
							if(result.IsSuccess)
							{
								// The window closes only when Add succeeded. On failure it stays
								// open with the error in the result.
								result += CloseModalView();
							}
						}
						else
						{
							result += DisplayMessage("InvalidAmount", m_Amount);
						}
					}
					else
					{
						result += DisplayMessage("InvalidCode", m_DepositChargeEditBox);
					}
				}
				else
				{
					result += new Result(
						this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"Null DepositCharge component in CompList in OnClickDone().");
				}
			}
			return result;
		}

		public Result OnDepositChargeTextChange()
		{
			Result result = Result.Success;
			IDepositCharge objDepositCharge = CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
			ILineItemSetupCollection objLineItemSetups = NewComponent("Welririx.Billing.LineItemSetupCollection") as ILineItemSetupCollection;
			if(objDepositCharge != null && objLineItemSetups != null)
			{
				// Amount, value and setup key are reset first, so figures from a previously chosen
				// code do not carry over if the new lookup fails.
				objDepositCharge.Amount = NullDefault.IntDefault;
				objDepositCharge.Value = NullDefault.DoubleDefault;
				objDepositCharge.LineItemSetup.LineItemSetupKey = NullDefault.IntDefault;
				// Looks up deposit-type setups by the code currently held in LineItemSetup.Code.
				result += objLineItemSetups.LoadDepositTypeLineItemSetup( objDepositCharge.LineItemSetup.Code);
				if(result.IsSuccess)
				{
					if(!result.IsNoDataFound)
					{
						// Exactly one match is needed. Several matches show MultipleCode, and no
						// data shows InvalidCode, both on the deposit charge box.
						if(objLineItemSetups.Count == 1)
						{
							result += objDepositCharge.LineItemSetup.CopyFrom(objLineItemSetups[0]);
							if(result.IsSuccess)
							{
								// Rebuilds the calculation section for the newly copied setup.
								result += RenderDepositChargeCalculationSection(objDepositCharge);
							}
						}
						else
						{
							result += DisplayMessage("MultipleCode", m_DepositChargeEditBox);
						}
					}
					else
					{
						result += DisplayMessage("InvalidCode", m_DepositChargeEditBox);
					}
				}
				else
				{
					result += new Result(this,
						ResultCodesApplet.FAILEDLoad,
						ResultSeverity.Error,
						"Load is failed\ton LineItemSetupCollection in\tOnDepositChargeTextChange().");
				}
			}
			else
			{
				result +=	new Result
					(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Null DepositCharge or LineItemSetupCollection component in OnDepositChargeTextChange()"
					);
			}
			return result;
		}

		public Result OnClickDepositChargePopup()
		{
			Result result = Result.Success;
			IDepositCharge objDepositCharge = CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
			if(objDepositCharge != null)
			{								
				// Opens the line item search with the deposit type indicator, the current code and
				// true. OnDepositChargePopupClosed receives the selection.
				result = result + CallChildApplet(m_LINEITEMSearchAppletMoniker,
					new EventDelegate(OnDepositChargePopupClosed),
					new object[]
						{
							LineItemSetupTypeIndicator.Deposit,
							objDepositCharge.LineItemSetup.Code,
							true
						});

			}
			else
			{
				result += new Result
					(
					this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"NULL LineItemSetup object (objLineItemSetup)\tin\tCOMPLIST\tin\tOnClickDepositChargePopup()."
					);
			}
			return result;
		}

		public Result OnDepositChargePopupClosed(params object[] p_Return)
		{
			Result result = Result.Success;
            // A null return is a Critical failure. An empty array or a grid with no selected row
            // leaves the result Success and changes nothing.
            if (p_Return != null)
            {
                if (p_Return.Length > 0)
                {
                    GridState objSelectedDepositChargeLI = p_Return[0] as GridState;
                    if (objSelectedDepositChargeLI != null && objSelectedDepositChargeLI.SelectedRows.Count > 0)
                    {
                        // Only the first selected row is used.
                        GridState.GridRow objSelectedRow = objSelectedDepositChargeLI.SelectedRows[0];
                        // The selected row's code, setup key and value-based flag are read by
                        // their bound cell names and copied onto the charge's LineItemSetup.
                        object objLineItemCode = objSelectedRow.Cells["LineItemSetup.Code"].Value;
                        object objLineItemSetupKey = objSelectedRow.Cells["LineItemSetup.LineItemSetupKey"].Value;
                        object objIsValueBased = objSelectedRow.Cells["LineItemSetup.IsValueBased"].Value;
                        IDepositCharge objDepositCharge = CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
                        if (objDepositCharge != null)
                        {
                            objDepositCharge.LineItemSetup.Code = Converter.CastToString(objLineItemCode);
                            objDepositCharge.LineItemSetup.LineItemSetupKey = Converter.CastToInt(objLineItemSetupKey);
                            objDepositCharge.LineItemSetup.IsValueBased = Converter.StringToBoolean(objIsValueBased.ToString());
                            // The edit box is updated to show the chosen code before the section
                            // is rebuilt.
                            result += SetControlValueContaining(m_DepositChargeEditBox, Converter.CastToString(objLineItemCode));
                            result += RenderDepositChargeCalculationSection(objDepositCharge);
                            // Enable ebChargedBy
                            if (result.IsSuccess)
                            {
                                // Focus moves to the Charged By box only if the rebuild succeeded.
                                result += Page.AddCommand(new CmdSetFocus("ebChargeBy"));
                            }
                        }
                        else
                        {
                            result += new Result(this,
                                ResultCodesApplet.NULLComponent,
                                ResultSeverity.Error,
                                "Null DepositCharge component in CompList in OnDepositChargePopupClosed().");
                        }

                    }
                }
            }
            else
            {
                result += new Result(this,  ResultCodesApplet.FAILEDOperation,  ResultSeverity.Critical, "NULL Return\tValue\tin\tOnDepositChargePopupClosed().");
            }
            return result;
		}

		/// <summary>
		/// 
		/// Method Name: CreateEditBox
		/// 
		/// Description: Used to create an EditBox dynamically.
		/// 
		/// Parameters:	p_ID:	(Input)	ID of the EditBox.
		///				p_LabelText: (Input) LabelText for the EditBox.
		///				p_Top: (Input) Top position.
		///				p_BindProperty: (Input) BindProperty of the EditBox.
		/// Return:		EditBox
		/// </summary>
		/// <param name="p_ID"></param>
		/// <param name="p_LabelText"></param>
		/// <param name="p_Top"></param>
		/// <param name="p_BindProperty"></param>
		/// <param name="p_Index"></param>
		/// <returns></returns>
		private EditBox CreateEditBox(string p_ID, string p_LabelText, int p_Top, string p_BindProperty, short p_Index)
		{
			EditBox oEditBox = new EditBox();
			oEditBox.ID = p_ID;
			// The Value box uses Decimal format with at most 7 characters. Every other box, such
			// as Amount, uses Double with at most 12.
			if(p_ID.Equals(m_Value))
			{
				oEditBox.FormatType = EditBox.TextFormats.Decimal;
				oEditBox.MaxLength = 7;
				oEditBox.RangeMinValid = "0";
			}
			else
			{
				oEditBox.FormatType = EditBox.TextFormats.Double;
				oEditBox.MaxLength = 12;
			}
			oEditBox.Width = System.Web.UI.WebControls.Unit.Pixel(200);
			// Every box shows 2 decimal places, is required, and has a minimum of "0"
			// (RangeMinValid is set again below for all boxes).
			oEditBox.DecimalPlaces = 2;
			oEditBox.HasPopupButton = true;
			oEditBox.LabelTip = p_LabelText + " of the Deposit Charge";
			oEditBox.Bind = p_BindProperty;
			oEditBox.LabelOffset = System.Web.UI.WebControls.Unit.Pixel(90);
			oEditBox.LabelText = p_LabelText;
			oEditBox.Required =true;
			oEditBox.Style.Add("LEFT", "40px");
			// p_Top sets the vertical position. The Amount box alone sits at 40px, while Value at
			// 40px and Amount at 64px stack when both are shown.
			oEditBox.Style.Add("TOP" ,p_Top + "px");
			oEditBox.RangeMinValid = "0";
			return oEditBox;
		}

		private Result RenderDepositChargePage()
		{   
			Result result = Result.Success;
			IDepositCharge objDepositCharge = CompList.GetByID(m_DEPOSITCHARGE) as IDepositCharge;
			ILineItemSetupCollection objLineItemSetups = NewComponent("Welririx.Billing.LineItemSetupCollection") as ILineItemSetupCollection;
			if(objDepositCharge != null && objLineItemSetups != null)
			{
				// Defaults for a new charge: the account from state, the current time, and the
				// logged-in employee as the person charging.
				objDepositCharge.Account.AccountKey = Converter.CastToInt(GetStateValue(m_SVAccountKey));
				objDepositCharge.ChargedDateTime = System.DateTime.Now;
				objDepositCharge.ChargedBy.EmployeeID = CurrentUser.Employee.EmployeeID;
				result += objLineItemSetups.LoadDepositTypeLineItemSetup(objDepositCharge.LineItemSetup.Code);
				if(result.IsSuccess)
				{
					// With zero or several matches nothing is rendered and no error is added, so
					// the page opens without a calculation section.
					if(objLineItemSetups.Count == 1)
					{
						result += objDepositCharge.LineItemSetup.CopyFrom(objLineItemSetups[0]);
						if(result.IsSuccess)
						{
							result += RenderDepositChargeCalculationSection(objDepositCharge);
						}
						// Focus is requested whether or not the copy and rebuild succeeded.
						result += Page.AddCommand(new CmdSetFocus("ebChargeBy"));
					}
				}
				else
				{
					result += new Result(this,
						ResultCodesApplet.FAILEDLoad,
						ResultSeverity.Error,
						"Load is failed\ton LineItemSetupCollection in\tRenderDepositChargePage().");
				}
			}
			else
			{
				result += new Result(this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Null DepositCharge or LineItemSetupCollection component in CompList in RenderDepositChargePage().");
			}
			return result;
		}

        /// <summary>
        /// Method Name: RenderDepositChargeCalculationSection
        /// 
        /// Description: This method swaps the DepositChargeCalculation ASCX page 
        /// into the uccCalculate container.
        /// Additionally swaps in EditBox controls depending on whether the LineItemSetup is value 
        /// based or Amount based and bind them to necessary instance property.
        /// 
        /// Parameters:	p_objDepositCharge:	(Input) A valid DepositCharge business object.
        /// 
        /// Return:		Result
        /// </summary>
        /// <param name="p_objDepositCharge"></param>
        /// <returns></returns>
		private Result RenderDepositChargeCalculationSection(IDepositCharge p_objDepositCharge)
		{   
			Result result = Result.Success;
			// The calculation user control is loaded into uccCalculate first, because its group
			// areas are looked up by ID just below.
			result += SwapView("uccCalculate", PagePath + "/DepositChargeCalculation.ascx");
			if(result.IsSuccess)
			{
				GroupArea objCalculationGA = FindControl("gaDepositChargeCalculation") as GroupArea;
				GroupArea objCalculateGA = FindControl("gaCalculate") as GroupArea;
				GroupArea objmainGA = FindControl("gaDepositChargeMain") as GroupArea;
                // A fresh collection is the calculation target here too. The CompList table is
                // filled from it afterwards.
                ICalculationDetailCollection objListCalculationTable = ServerApplication.NewComponent<ICalculationDetailCollection>();
                ICalculationDetailCollection objCalculationTable = CompList.GetByID(_CALCDETAILS) as ICalculationDetailCollection;
				if(objCalculationGA != null && objCalculateGA != null && objListCalculationTable != null && objmainGA != null)
				{
					// The stored table is cleared so only rows from this calculation remain.
					result += objCalculationTable.Clear();
					//For Netherlands Rate UOM is Cubic Feet
					if(result.IsSuccess)
					{
						// Calculated with a value of 0, so the table is built before the user has
						// entered any value.
						result += 
							p_objDepositCharge.CalculateDepositCharge
							(
                                p_objDepositCharge.Account.AccountKey,
								0,
								"Cubic Feet",
								ref objListCalculationTable
							);
						// Save the calculation table in comp list
						result += objCalculationTable.CopyFrom(objListCalculationTable);
						// CalculationTableToAdd is also copied explicitly. OnClickCalculate relies
						// on CopyFrom alone.
						objCalculationTable.CalculationTableToAdd = objListCalculationTable.CalculationTableToAdd;
					}
					// Based the amount controls that will be swapped depending on whether the line
					// item rate is amount based or value based.
					if(result.IsSuccess)
					{
						// Amount-based setups show only the Amount box. The calculate area is
						// emptied and removed from the main area, and both areas shrink to 68px.
						if(!p_objDepositCharge.LineItemSetup.IsValueBased)
						{
							EditBox objAmount = CreateEditBox(m_Amount ,"Amount", 40, "DepositCharge.Amount", 0);
							objAmount.Text = Converter.CastToString(p_objDepositCharge.Amount);
							objCalculateGA.Controls.Clear();
							objCalculationGA.Controls.Clear();
							objCalculationGA.PositionedControls.Add(objAmount);
							objmainGA.PositionedControls.Remove(objCalculateGA);
							objCalculationGA.Height = System.Web.UI.WebControls.Unit.Pixel(68);
							objmainGA.Height = System.Web.UI.WebControls.Unit.Pixel(68);
						}
						else if(p_objDepositCharge.LineItemSetup.IsValueBased)
						{
							// Value-based setups show a Value box and an Amount box, and they keep
							// the calculate area with its button.
							EditBox objValue = CreateEditBox(m_Value ,"Value", 40, "DepositCharge.Value",4);
							EditBox objAmount = CreateEditBox(m_Amount ,"Amount", 64 , "DepositCharge.Amount", 5);
							objAmount.Text = Converter.CastToString(p_objDepositCharge.Amount);
							objCalculationGA.Controls.Clear();
							objCalculationGA.PositionedControls.Add(objValue);
							objCalculationGA.PositionedControls.Add(objAmount);
						}
					}
					else
					{
						// If clearing or calculating failed, the calculate area is removed and no
						// edit boxes are added.
						objmainGA.PositionedControls.Remove(objCalculateGA);
					}
				}
				else
				{
					result += new Result(this,
						ResultCodesApplet.NULLComponent,
						ResultSeverity.Error,
						"Null Group Area or LineItemRateCollection component in RenderDepositChargeCalculationSection().");
				}
			}
			else
			{
				result += new Result(this,
					ResultCodesApplet.FAILEDOperation,
					ResultSeverity.Error,
					"Unable to swap DepositChargeCalculation ASCX page in RenderDepositChargeCalculationSection().");
			}
			return result;
		}

        /// <summary>
        /// Method Name: DisplayMessage
        /// 
        /// Description: This method is used to display the relevant messages 
        /// on call of specific methods by invoking APIs.
        /// 
        /// Parameters:	p_strMsgID:	(Input)	ID of the message to be displayed.
        ///				p_strControlID: (Input) Control ID in which the message to be displayed.
        /// 
        /// Return:		Result
        /// </summary>
        /// <param name="p_strMsgID"></param>
        /// <param name="p_strControlID"></param>
        /// <returns></returns>
		private Result DisplayMessage(string p_strMsgID, string p_strControlID)
		{   
			Result result = Result.Success;
			string strMessage = NullDefault.StringDefault;
			// Loads the localized text for the message ID from this applet's resource strings into
			// strMessage.
			result += ServerApplication.Strings.LoadLocalString(ref strMessage, this, p_strMsgID);
			if(result.IsSuccess)
			{
				// An empty control ID shows a message box. Any other ID attaches the text as a
				// validation message to that control, which is what every caller here does.
				if(p_strControlID.Equals(NullDefault.StringDefault))
				{
					result += OpenMessageBox(strMessage, CmdShowMessageBox.MessageBoxType.Error);
				}
				else
				{
					result += Page.AddCommand(new CmdSetValidationMsg(p_strControlID, strMessage));
				}
				if(!result.IsSuccess)
				{
					result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "Display Message\tfailed.\tin\tDisplayMessage().");
				}
			}
			else
			{
				result += new Result(this, 
					ResultCodesApplet.UNABLEToReadResourceFile,
					ResultSeverity.Error,
					"Unable to read resource file\tin\tDisplayMessage().");
			}
			return result;
		}
		/// <summary>
		/// Applet error codes
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes used in this applet's Result objects. Only UNABLEToReadResourceFile is a
			/// constant. The other three are static fields.
			/// </summary>
			public const long UNABLEToReadResourceFile = 4L;
			public static long NULLComponent = 0L;
			public static long FAILEDLoad = 1L;
			public static long FAILEDOperation = 2L;
		}
	}
	
}
