#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Resources.RateTable;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// The saved line item rates of a deposit charge.
	/// </summary>
	public interface ILineItemRateCollection : IEnumerable<ILineItemRate>
	{
		/// <summary>
		/// Loads the rates saved for the deposit charge, with their rate table details and setups and
		/// their calculation tables. None found is a success with IsNoDataFound.
		/// </summary>
		Result LoadLineItemRatesForDepositCharge(int p_iDepositChargeKey);
	}

	/// <summary>
	/// The saved line item rates of a deposit charge, in the order they were saved.
	/// </summary>
	[Serializable]
	public class LineItemRateCollection : ILineItemRateCollection
	{
		#region Variables & Types.
		private readonly List<ILineItemRate> m_Rates = new List<ILineItemRate>();
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the rates saved for the deposit charge, with their rate table details and setups and
		/// their calculation tables; rates that share a calculation table share one object. None found
		/// is a success with IsNoDataFound.
		/// </summary>
		public Result LoadLineItemRatesForDepositCharge(int p_iDepositChargeKey)
		{
			Result l_result = Result.Success;
			m_Rates.Clear();
			try
			{
				DataTable l_Rows = BillingDatabase.Select(
					"SELECT r.LineItemRateKey, r.RateTableDetailKey, r.CalculationTableKey, r.FullAmount, r.RatePerUnit,"
					+ " r.MinimumCharge, r.MaximumCharge, r.NumberUsageDays, r.StandardCycleDays"
					+ " FROM LineItemRate r JOIN DepositTransaction t ON t.LineItemKey = r.LineItemKey"
					+ " WHERE t.DepositChargeKey = @p0 ORDER BY r.LineItemRateKey", p_iDepositChargeKey);
				DataTable l_Steps = BillingDatabase.Select(
					"SELECT s.LineItemRateKey, s.Step, s.Usage, s.Charge FROM LineItemRateStep s"
					+ " JOIN LineItemRate r ON r.LineItemRateKey = s.LineItemRateKey"
					+ " JOIN DepositTransaction t ON t.LineItemKey = r.LineItemKey"
					+ " WHERE t.DepositChargeKey = @p0 AND s.Step BETWEEN 1 AND 10", p_iDepositChargeKey);
				Dictionary<int, CalculationDetail> l_DetailsByRate = new Dictionary<int, CalculationDetail>();
				Dictionary<long, CalculationTable> l_Tables = new Dictionary<long, CalculationTable>();
				// Details and tables that are not found are left empty; only failures are passed on.
				Result l_NestedResult = Result.Success;
				foreach (DataRow l_Row in l_Rows.Rows)
				{
					CalculationDetail l_Detail = new CalculationDetail();
					l_Detail.FullAmount = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["FullAmount"]));
					l_Detail.RatePerUnit = BillingDatabase.ToDecimal(l_Row["RatePerUnit"]);
					l_Detail.MinimumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MinimumCharge"]));
					l_Detail.MaximumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MaximumCharge"]));
					l_Detail.NumberUsageDays = Converter.CastToInt(l_Row["NumberUsageDays"]);
					l_Detail.StandardCycleDays = Converter.CastToInt(l_Row["StandardCycleDays"]);

					RateTableDetail l_RateTableDetail = new RateTableDetail();
					l_RateTableDetail.RateTableDetailKey = Converter.CastToInt(l_Row["RateTableDetailKey"]);
					l_NestedResult += l_RateTableDetail.LoadByKey();
					l_Detail.RateTableDetail = l_RateTableDetail;

					long l_lTableKey = Converter.CastToInt(l_Row["CalculationTableKey"]);
					CalculationTable l_Table;
					if (!l_Tables.TryGetValue(l_lTableKey, out l_Table))
					{
						l_Table = new CalculationTable();
						l_Table.CalculationTableKey = l_lTableKey;
						l_NestedResult += l_Table.LoadByKey();
						l_Tables.Add(l_lTableKey, l_Table);
					}
					l_Detail.CalculationTable = l_Table;

					l_DetailsByRate.Add(Converter.CastToInt(l_Row["LineItemRateKey"]), l_Detail);
					LineItemRate l_Rate = new LineItemRate();
					l_Rate.CalculationDetail = l_Detail;
					m_Rates.Add(l_Rate);
				}
				foreach (DataRow l_Step in l_Steps.Rows)
				{
					l_DetailsByRate[Converter.CastToInt(l_Step["LineItemRateKey"])].SetStep(
						Converter.CastToInt(l_Step["Step"]),
						BillingDatabase.ToDouble(l_Step["Usage"]),
						BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Step["Charge"])));
				}
				if (!l_NestedResult.IsSuccess)
				{
					l_result += l_NestedResult;
				}
				else if (m_Rates.Count == 0)
				{
					l_result += Result.NoDataFound;
				}
			}
			catch (Exception l_exc)
			{
				m_Rates.Clear();
				l_result += new Result(this, ResultCodes.FAILEDLoad, ResultSeverity.Error,
					"Unable to load the line item rates of deposit charge " + p_iDepositChargeKey
					+ " in LoadLineItemRatesForDepositCharge(): " + l_exc.Message);
			}
			return l_result;
		}

		/// <summary>Enumerates the rates in the order they were saved.</summary>
		public IEnumerator<ILineItemRate> GetEnumerator()
		{
			return m_Rates.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		/// <summary>Result codes of the component.</summary>
		public struct ResultCodes
		{
			/// <summary>The database could not be read.</summary>
			public const long FAILEDLoad = 1;
		}
	}
}
