#region Using
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.Resources.RateTable;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// A deposit charged to an account under a deposit charge code.
	/// </summary>
	public interface IDepositCharge
	{
		/// <summary>Key of the charge; set it before LoadByKey, and Add sets it.</summary>
		int DepositChargeKey { get; set; }

		/// <summary>The account charged.</summary>
		Account Account { get; }

		/// <summary>The deposit charge code.</summary>
		ILineItemSetup LineItemSetup { get; }

		/// <summary>The value that a value-based code turns into the amount.</summary>
		double Value { get; set; }

		/// <summary>The amount charged.</summary>
		decimal Amount { get; set; }

		/// <summary>When the deposit was charged.</summary>
		DateTime ChargedDateTime { get; set; }

		/// <summary>The employee who charged the deposit.</summary>
		EmployeeInfo ChargedBy { get; }

		/// <summary>The comments typed for the charge.</summary>
		Comments Comments { get; }

		/// <summary>True when the charge is fully paid.</summary>
		bool IsFullyPaid { get; }

		/// <summary>The transactions of the charge, first one first.</summary>
		IList<IDepositTransaction> DepositTransactions { get; }

		/// <summary>Reads the charge of DepositChargeKey; no row is a success with IsNoDataFound.</summary>
		Result LoadByKey();

		/// <summary>Saves the charge with its transaction, line item, line item rates and calculation table.</summary>
		Result Add(ICalculationDetailCollection p_Details);

		/// <summary>Turns the value into the amount through the rate table of a value-based code.</summary>
		Result CalculateDepositCharge(int p_iAccountKey, double p_dblValue, string p_strUOM, ref ICalculationDetailCollection p_Details);
	}

	/// <summary>
	/// A deposit charged to an account under a deposit charge code. The edit boxes of the Add Deposit
	/// Charge window bind to LineItemSetup.Code, ChargedBy.EmployeeID, ChargedDateTime, Comments.Text,
	/// Amount and Value.
	/// </summary>
	[Serializable]
	public class DepositCharge : IDepositCharge
	{
		#region Variables & Types.
		private Account m_Account = new Account();
		private ILineItemSetup m_LineItemSetup = new LineItemSetup();
		private EmployeeInfo m_ChargedBy = new EmployeeInfo();
		private Comments m_Comments = new Comments();
		private List<IDepositTransaction> m_DepositTransactions = new List<IDepositTransaction>();
		#endregion

		#region Properties
		public int DepositChargeKey { get; set; }

		public Account Account
		{
			get { return m_Account; }
		}

		public ILineItemSetup LineItemSetup
		{
			get { return m_LineItemSetup; }
		}

		public double Value { get; set; }

		public decimal Amount { get; set; }

		/// <summary>When the deposit was charged; the null default until set.</summary>
		public DateTime ChargedDateTime { get; set; }

		public EmployeeInfo ChargedBy
		{
			get { return m_ChargedBy; }
		}

		public Comments Comments
		{
			get { return m_Comments; }
		}

		public bool IsFullyPaid { get; private set; }

		public IList<IDepositTransaction> DepositTransactions
		{
			get { return m_DepositTransactions; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Reads the charge of DepositChargeKey with its code, the charged-by employee's full name, the
		/// comments, the paid state and the transactions. A key with no row is a success with
		/// IsNoDataFound and leaves everything but the key empty.
		/// </summary>
		public Result LoadByKey()
		{
			Result l_result = Result.Success;
			Reset();
			try
			{
				DataTable l_Rows = BillingDatabase.Select(
					"SELECT c.AccountKey, c.LineItemSetupKey, s.Code, s.IsValueBased, c.Value, c.Amount, c.ChargedDateTime,"
					+ " c.ChargedByEmployeeID, e.FullName, c.Comments, c.IsFullyPaid"
					+ " FROM DepositCharge c JOIN LineItemSetup s ON s.LineItemSetupKey = c.LineItemSetupKey"
					+ " LEFT JOIN Employee e ON e.EmployeeID = c.ChargedByEmployeeID"
					+ " WHERE c.DepositChargeKey = @p0", DepositChargeKey);
				if (l_Rows.Rows.Count > 0)
				{
					DataRow l_Row = l_Rows.Rows[0];
					m_Account.AccountKey = Converter.CastToInt(l_Row["AccountKey"]);
					m_LineItemSetup.LineItemSetupKey = Converter.CastToInt(l_Row["LineItemSetupKey"]);
					m_LineItemSetup.Code = Converter.CastToString(l_Row["Code"]);
					m_LineItemSetup.IsValueBased = BillingDatabase.ToBool(l_Row["IsValueBased"]);
					Value = BillingDatabase.ToDouble(l_Row["Value"]);
					Amount = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["Amount"]));
					ChargedDateTime = BillingDatabase.ToDate(l_Row["ChargedDateTime"]);
					m_ChargedBy.EmployeeID = Converter.CastToInt(l_Row["ChargedByEmployeeID"]);
					m_ChargedBy.Contact.Identity.FullName = Converter.CastToString(l_Row["FullName"]);
					m_Comments.Text = Converter.CastToString(l_Row["Comments"]);
					IsFullyPaid = BillingDatabase.ToBool(l_Row["IsFullyPaid"]);
					foreach (DataRow l_Transaction in BillingDatabase.Select(
						"SELECT l.PrintText, l.BillKey FROM DepositTransaction t JOIN LineItem l ON l.LineItemKey = t.LineItemKey"
						+ " WHERE t.DepositChargeKey = @p0 ORDER BY t.DepositTransactionKey", DepositChargeKey).Rows)
					{
						m_DepositTransactions.Add(NewTransaction(Converter.CastToString(l_Transaction["PrintText"]),
							Converter.CastToInt(l_Transaction["BillKey"])));
					}
				}
				else
				{
					l_result += Result.NoDataFound;
				}
			}
			catch (Exception l_exc)
			{
				Reset();
				l_result += new Result(this, ResultCodes.FAILEDLoad, ResultSeverity.Error,
					"Unable to load deposit charge " + DepositChargeKey + " in LoadByKey(): " + l_exc.Message);
			}
			return l_result;
		}

		/// <summary>
		/// Saves the charge (account, code, value, amount, charged date and employee, comments), one
		/// deposit transaction with its unbilled line item (the code's print text), one line item rate
		/// per calculation detail and their calculation table, all or nothing; then sets
		/// DepositChargeKey. A charge date that is not set is saved as now.
		/// </summary>
		public Result Add(ICalculationDetailCollection p_Details)
		{
			Result l_result = Result.Success;
			try
			{
				using (SqliteConnection l_Connection = BillingDatabase.Open())
				{
					DataTable l_Setups = BillingDatabase.Select(l_Connection,
						"SELECT PrintText FROM LineItemSetup WHERE LineItemSetupKey = @p0 AND TypeIndicator = @p1",
						m_LineItemSetup.LineItemSetupKey, LineItemSetupTypeIndicator.Deposit);
					if (l_Setups.Rows.Count > 0)
					{
						string l_strPrintText = Converter.CastToString(l_Setups.Rows[0]["PrintText"]);
						if (ChargedDateTime == NullDefault.DateTimeDefault)
						{
							ChargedDateTime = DateTime.Now;
						}
						int l_iDepositChargeKey;
						long l_lTableKey;
						ICalculationTable l_Table;
						using (SqliteTransaction l_Transaction = l_Connection.BeginTransaction())
						{
							l_iDepositChargeKey = BillingDatabase.Insert(l_Connection,
								"INSERT INTO DepositCharge (AccountKey, LineItemSetupKey, Value, Amount, ChargedDateTime,"
								+ " ChargedByEmployeeID, Comments, IsFullyPaid) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, 0)",
								m_Account.AccountKey, m_LineItemSetup.LineItemSetupKey, Value, Amount, ChargedDateTime,
								m_ChargedBy.EmployeeID, m_Comments.Text);
							int l_iLineItemKey = BillingDatabase.Insert(l_Connection,
								"INSERT INTO LineItem (LineItemSetupKey, PrintText, BillKey) VALUES (@p0, @p1, 0)",
								m_LineItemSetup.LineItemSetupKey, l_strPrintText);
							BillingDatabase.Insert(l_Connection,
								"INSERT INTO DepositTransaction (DepositChargeKey, LineItemKey) VALUES (@p0, @p1)",
								l_iDepositChargeKey, l_iLineItemKey);
							l_Table = AddRates(l_Connection, l_iLineItemKey, p_Details, out l_lTableKey);
							l_Transaction.Commit();
						}
						DepositChargeKey = l_iDepositChargeKey;
						if (l_Table is CalculationTable)
						{
							((CalculationTable)l_Table).CalculationTableKey = l_lTableKey;
						}
						IsFullyPaid = false;
						m_DepositTransactions.Clear();
						m_DepositTransactions.Add(NewTransaction(l_strPrintText, 0));
					}
					else
					{
						l_result += NoCodeResult("Add");
					}
				}
			}
			catch (Exception l_exc)
			{
				l_result += new Result(this, ResultCodes.FAILEDSave, ResultSeverity.Error,
					"Unable to save the deposit charge in Add(): " + l_exc.Message);
			}
			return l_result;
		}

		/// <summary>
		/// For a value-based code, takes the rate table setup of its rate code with the latest effective
		/// date not after the charge date (now when ChargedDateTime is not set) and adds one calculation
		/// detail per rate table detail to p_Details. The sum of their charges, raised to the setup's
		/// minimum or cut to its maximum (0 for none, recorded on the calculation table), becomes Amount,
		/// rounded to two places; Value becomes p_dblValue. No table in effect fails with
		/// NORateTableInEffect (2473999). An amount-based code leaves p_Details empty. The unit of
		/// measure is not used: deposit rate tables are in the unit of the value.
		/// </summary>
		public Result CalculateDepositCharge(int p_iAccountKey, double p_dblValue, string p_strUOM, ref ICalculationDetailCollection p_Details)
		{
			Result l_result = Result.Success;
			if (p_Details == null)
			{
				p_Details = new CalculationDetailCollection();
			}
			l_result += p_Details.Clear();
			m_Account.AccountKey = p_iAccountKey;
			try
			{
				DataTable l_Setups = BillingDatabase.Select(
					"SELECT s.Code, s.IsValueBased, s.RateCodeKey, c.RateCode"
					+ " FROM LineItemSetup s LEFT JOIN RateCode c ON c.RateCodeKey = s.RateCodeKey"
					+ " WHERE s.LineItemSetupKey = @p0 AND s.TypeIndicator = @p1",
					m_LineItemSetup.LineItemSetupKey, LineItemSetupTypeIndicator.Deposit);
				if (l_Setups.Rows.Count == 0)
				{
					l_result += NoCodeResult("CalculateDepositCharge");
				}
				else if (BillingDatabase.ToBool(l_Setups.Rows[0]["IsValueBased"]))
				{
					DataRow l_Setup = l_Setups.Rows[0];
					DateTime l_dtChargeDate = ChargedDateTime == NullDefault.DateTimeDefault ? DateTime.Now : ChargedDateTime;
					DataTable l_Tables = BillingDatabase.Select(
						"SELECT RateTableSetupKey FROM RateTableSetup WHERE RateCodeKey = @p0 AND substr(EffectiveDate, 1, 10) <= @p1"
						+ " ORDER BY EffectiveDate DESC, RateTableSetupKey DESC LIMIT 1",
						Converter.CastToInt(l_Setup["RateCodeKey"]), l_dtChargeDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
					if (l_Tables.Rows.Count > 0)
					{
						l_result += CalculateWithTable(Converter.CastToInt(l_Tables.Rows[0]["RateTableSetupKey"]), p_dblValue, p_Details);
					}
					else
					{
						l_result += new Result(this, ResultCodes.NORateTableInEffect, ResultSeverity.Error,
							string.Format("No rate table is in effect for rate code {0} of deposit charge code {1} on {2}.",
							Converter.CastToString(l_Setup["RateCode"]), Converter.CastToString(l_Setup["Code"]),
							l_dtChargeDate.ToShortDateString()));
					}
				}
			}
			catch (Exception l_exc)
			{
				p_Details.Clear();
				l_result += new Result(this, ResultCodes.FAILEDCalculation, ResultSeverity.Error,
					"Unable to calculate the deposit charge in CalculateDepositCharge(): " + l_exc.Message);
			}
			return l_result;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Adds one calculation detail per detail of the rate table setup, applies the setup's minimum
		/// or maximum to their sum and sets Value and Amount.
		/// </summary>
		private Result CalculateWithTable(int p_iRateTableSetupKey, double p_dblValue, ICalculationDetailCollection p_Details)
		{
			Result l_result = Result.Success;
			CalculationTable l_Table = new CalculationTable();
			l_Table.RateTable.RateTableSetupKey = p_iRateTableSetupKey;
			l_result += l_Table.RateTable.LoadByKey();
			decimal l_decTotal = NullDefault.DecimalDefault;
			foreach (DataRow l_Row in BillingDatabase.Select(
				"SELECT RateTableDetailKey FROM RateTableDetail WHERE RateTableSetupKey = @p0 ORDER BY RateTableDetailKey",
				p_iRateTableSetupKey).Rows)
			{
				RateTableDetail l_RateTableDetail = new RateTableDetail();
				l_RateTableDetail.RateTableDetailKey = Converter.CastToInt(l_Row["RateTableDetailKey"]);
				l_result += l_RateTableDetail.LoadByKey();
				if (l_result.IsSuccess)
				{
					CalculationDetail l_Detail = l_RateTableDetail.Calculate(p_dblValue);
					l_Detail.CalculationTable = l_Table;
					l_result += p_Details.Add(l_Detail);
					l_decTotal += l_Detail.FullAmount;
				}
			}
			decimal l_decMinimum = l_Table.RateTable.MinimumCharge;
			decimal l_decMaximum = l_Table.RateTable.MaximumCharge;
			if (l_decMinimum > 0 && l_decTotal < l_decMinimum)
			{
				l_decTotal = l_decMinimum;
				l_Table.MinimumUsed = true;
				l_Table.MinimumCharge = l_decMinimum;
			}
			if (l_decMaximum > 0 && l_decTotal > l_decMaximum)
			{
				l_decTotal = l_decMaximum;
				l_Table.MaximumUsed = true;
				l_Table.MaximumCharge = l_decMaximum;
			}
			if (l_result.IsSuccess)
			{
				p_Details.CalculationTableToAdd = l_Table;
				Value = p_dblValue;
				Amount = BillingDatabase.ToMoney(l_decTotal);
			}
			else
			{
				p_Details.Clear();
			}
			return l_result;
		}

		/// <summary>
		/// Saves the calculation table and one line item rate, with its steps, per calculation detail;
		/// answers the table saved and its new key, or null and 0 when there are no details.
		/// </summary>
		private ICalculationTable AddRates(SqliteConnection p_Connection, int p_iLineItemKey, ICalculationDetailCollection p_Details,
			out long p_lTableKey)
		{
			ICalculationTable l_Table = null;
			p_lTableKey = NullDefault.IntDefault;
			if (p_Details != null)
			{
				foreach (CalculationDetail l_Detail in p_Details)
				{
					if (l_Table == null)
					{
						l_Table = p_Details.CalculationTableToAdd ?? l_Detail.CalculationTable;
						p_lTableKey = BillingDatabase.Insert(p_Connection,
							"INSERT INTO CalculationTable (RateTableSetupKey, FormulaUsed, FormulaLast, FormulaName, FormulaInput,"
							+ " FormulaOutput, Prorated, UsageDays, CycleDays, MaximumUsed, MaximumCharge, MinimumUsed, MinimumCharge)"
							+ " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12)",
							l_Table.RateTable.RateTableSetupKey, l_Table.FormulaUsed, l_Table.FormulaLast, l_Table.FormulaName,
							l_Table.FormulaInput, l_Table.FormulaOutput, l_Table.Prorated, l_Table.UsageDays, l_Table.CycleDays,
							l_Table.MaximumUsed, l_Table.MaximumCharge, l_Table.MinimumUsed, l_Table.MinimumCharge);
					}
					int l_iRateKey = BillingDatabase.Insert(p_Connection,
						"INSERT INTO LineItemRate (LineItemKey, RateTableDetailKey, CalculationTableKey, FullAmount, RatePerUnit,"
						+ " MinimumCharge, MaximumCharge, NumberUsageDays, StandardCycleDays)"
						+ " VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
						p_iLineItemKey, l_Detail.RateTableDetail.RateTableDetailKey, p_lTableKey, l_Detail.FullAmount,
						l_Detail.RatePerUnit, l_Detail.MinimumCharge, l_Detail.MaximumCharge, l_Detail.NumberUsageDays,
						l_Detail.StandardCycleDays);
					for (int l_iStep = 1; l_iStep <= 10; l_iStep++)
					{
						if (l_Detail.GetStepUsage(l_iStep) != 0 || l_Detail.GetStepCharge(l_iStep) != 0)
						{
							BillingDatabase.Insert(p_Connection,
								"INSERT INTO LineItemRateStep (LineItemRateKey, Step, Usage, Charge) VALUES (@p0, @p1, @p2, @p3)",
								l_iRateKey, l_iStep, l_Detail.GetStepUsage(l_iStep), l_Detail.GetStepCharge(l_iStep));
						}
					}
				}
			}
			return l_Table;
		}

		/// <summary>Empties everything but DepositChargeKey.</summary>
		private void Reset()
		{
			m_Account = new Account();
			m_LineItemSetup = new LineItemSetup();
			m_ChargedBy = new EmployeeInfo();
			m_Comments = new Comments();
			m_DepositTransactions = new List<IDepositTransaction>();
			Value = NullDefault.DoubleDefault;
			Amount = NullDefault.DecimalDefault;
			ChargedDateTime = NullDefault.DateTimeDefault;
			IsFullyPaid = false;
		}

		/// <summary>A deposit transaction with its line item.</summary>
		private static IDepositTransaction NewTransaction(string p_strPrintText, int p_iBillKey)
		{
			DepositTransaction l_Transaction = new DepositTransaction();
			l_Transaction.LineItem.PrintText = p_strPrintText;
			l_Transaction.LineItem.Bill.BillKey = p_iBillKey;
			return l_Transaction;
		}

		/// <summary>The failure of a method called without a deposit charge code.</summary>
		private Result NoCodeResult(string p_strMethod)
		{
			return new Result(this, ResultCodes.NOLineItemSetup, ResultSeverity.Error,
				"Choose a deposit charge code first (" + p_strMethod + "(): deposit code key "
				+ m_LineItemSetup.LineItemSetupKey + " not found).");
		}
		#endregion

		/// <summary>Result codes of the component.</summary>
		public struct ResultCodes
		{
			/// <summary>The database could not be read.</summary>
			public const long FAILEDLoad = 1;
			/// <summary>The charge could not be saved.</summary>
			public const long FAILEDSave = 2;
			/// <summary>The calculation could not read the rate tables.</summary>
			public const long FAILEDCalculation = 3;
			/// <summary>No deposit charge code with the LineItemSetupKey.</summary>
			public const long NOLineItemSetup = 4;
			/// <summary>A value-based code whose rate code has no rate table in effect on the charge date.</summary>
			public const long NORateTableInEffect = 2473999L;
		}
	}
}
