#region Using
using System;
using System.Data;
using Welririx.Billing;
using Welririx.Core;
#endregion

namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// What was done to the total of a rate table: a formula, proration, or the table's maximum or
	/// minimum. Deposits use only the maximum and minimum.
	/// </summary>
	public interface ICalculationTable
	{
		/// <summary>Key of the saved table; 0 until saved, and 1 or lower means none.</summary>
		long CalculationTableKey { get; }

		/// <summary>The rate table setup whose total this is.</summary>
		RateTableSetup RateTable { get; }

		/// <summary>True when a formula changed the total.</summary>
		bool FormulaUsed { get; }

		/// <summary>True when the formula ran after the other adjustments.</summary>
		bool FormulaLast { get; }

		/// <summary>Name of the formula.</summary>
		string FormulaName { get; }

		/// <summary>The total given to the formula.</summary>
		decimal FormulaInput { get; }

		/// <summary>The total the formula gave back.</summary>
		decimal FormulaOutput { get; }

		/// <summary>True when the total was prorated by UsageDays over CycleDays.</summary>
		bool Prorated { get; }

		/// <summary>Days used, for proration.</summary>
		int UsageDays { get; }

		/// <summary>Days of the cycle, for proration.</summary>
		int CycleDays { get; }

		/// <summary>True when the total was cut to MaximumCharge.</summary>
		bool MaximumUsed { get; }

		/// <summary>The maximum the total was cut to.</summary>
		decimal MaximumCharge { get; }

		/// <summary>True when the total was raised to MinimumCharge.</summary>
		bool MinimumUsed { get; }

		/// <summary>The minimum the total was raised to.</summary>
		decimal MinimumCharge { get; }
	}

	/// <summary>
	/// What was done to the total of a rate table. Deposits use only the maximum and minimum; the
	/// formula and proration flags stay false.
	/// </summary>
	[Serializable]
	public class CalculationTable : ICalculationTable
	{
		#region Variables & Types.
		private RateTableSetup m_RateTable = new RateTableSetup();
		private string m_strFormulaName = NullDefault.StringDefault;
		#endregion

		#region Properties
		public long CalculationTableKey { get; internal set; }

		public RateTableSetup RateTable
		{
			get { return m_RateTable; }
			internal set { m_RateTable = value ?? new RateTableSetup(); }
		}

		public bool FormulaUsed { get; internal set; }

		public bool FormulaLast { get; internal set; }

		public string FormulaName
		{
			get { return m_strFormulaName; }
			internal set { m_strFormulaName = value ?? NullDefault.StringDefault; }
		}

		public decimal FormulaInput { get; internal set; }

		public decimal FormulaOutput { get; internal set; }

		public bool Prorated { get; internal set; }

		public int UsageDays { get; internal set; }

		public int CycleDays { get; internal set; }

		public bool MaximumUsed { get; internal set; }

		public decimal MaximumCharge { get; internal set; }

		public bool MinimumUsed { get; internal set; }

		public decimal MinimumCharge { get; internal set; }
		#endregion

		#region Internal Methods
		/// <summary>
		/// Reads the saved table of CalculationTableKey with its rate table setup; no row is a success
		/// with IsNoDataFound.
		/// </summary>
		internal Result LoadByKey()
		{
			Result l_result = Result.Success;
			DataTable l_Rows = BillingDatabase.Select(
				"SELECT RateTableSetupKey, FormulaUsed, FormulaLast, FormulaName, FormulaInput, FormulaOutput, Prorated,"
				+ " UsageDays, CycleDays, MaximumUsed, MaximumCharge, MinimumUsed, MinimumCharge"
				+ " FROM CalculationTable WHERE CalculationTableKey = @p0", CalculationTableKey);
			if (l_Rows.Rows.Count > 0)
			{
				DataRow l_Row = l_Rows.Rows[0];
				FormulaUsed = BillingDatabase.ToBool(l_Row["FormulaUsed"]);
				FormulaLast = BillingDatabase.ToBool(l_Row["FormulaLast"]);
				FormulaName = Converter.CastToString(l_Row["FormulaName"]);
				FormulaInput = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["FormulaInput"]));
				FormulaOutput = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["FormulaOutput"]));
				Prorated = BillingDatabase.ToBool(l_Row["Prorated"]);
				UsageDays = Converter.CastToInt(l_Row["UsageDays"]);
				CycleDays = Converter.CastToInt(l_Row["CycleDays"]);
				MaximumUsed = BillingDatabase.ToBool(l_Row["MaximumUsed"]);
				MaximumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MaximumCharge"]));
				MinimumUsed = BillingDatabase.ToBool(l_Row["MinimumUsed"]);
				MinimumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MinimumCharge"]));
				m_RateTable = new RateTableSetup();
				m_RateTable.RateTableSetupKey = Converter.CastToInt(l_Row["RateTableSetupKey"]);
				l_result += m_RateTable.LoadByKey();
			}
			else
			{
				l_result += Result.NoDataFound;
			}
			return l_result;
		}
		#endregion
	}
}
