#region Using
using System;
using System.Data;
using Welririx.Billing;
using Welririx.Core;
#endregion

namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// The rate table of a rate code from its effective date on, with the minimum and maximum that
	/// apply to its total.
	/// </summary>
	[Serializable]
	public class RateTableSetup
	{
		#region Variables & Types.
		private readonly RateCodeSetup m_RateCode = new RateCodeSetup();
		#endregion

		#region Properties
		/// <summary>Key of the setup; 0 when not set.</summary>
		public int RateTableSetupKey { get; set; }

		/// <summary>The first day that the table is in effect.</summary>
		public DateTime EffectiveDate { get; internal set; }

		/// <summary>The rate code that the table belongs to.</summary>
		public RateCodeSetup RateCode
		{
			get { return m_RateCode; }
		}

		/// <summary>The least total of the table; 0 for none.</summary>
		internal decimal MinimumCharge { get; set; }

		/// <summary>The greatest total of the table; 0 for none.</summary>
		internal decimal MaximumCharge { get; set; }
		#endregion

		#region Internal Methods
		/// <summary>
		/// Reads the setup of RateTableSetupKey with its rate code; no row is a success with
		/// IsNoDataFound.
		/// </summary>
		internal Result LoadByKey()
		{
			Result l_result = Result.Success;
			DataTable l_Rows = BillingDatabase.Select(
				"SELECT s.EffectiveDate, s.MinimumCharge, s.MaximumCharge, c.RateCode"
				+ " FROM RateTableSetup s JOIN RateCode c ON c.RateCodeKey = s.RateCodeKey"
				+ " WHERE s.RateTableSetupKey = @p0",
				RateTableSetupKey);
			if (l_Rows.Rows.Count > 0)
			{
				DataRow l_Row = l_Rows.Rows[0];
				EffectiveDate = BillingDatabase.ToDate(l_Row["EffectiveDate"]);
				MinimumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MinimumCharge"]));
				MaximumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MaximumCharge"]));
				m_RateCode.RateCode = Converter.CastToString(l_Row["RateCode"]);
			}
			else
			{
				l_result += Result.NoDataFound;
			}
			return l_result;
		}
		#endregion
	}

	/// <summary>
	/// A rate code: the name under which a rate table is set up.
	/// </summary>
	[Serializable]
	public class RateCodeSetup
	{
		#region Variables & Types.
		private string m_strRateCode = NullDefault.StringDefault;
		#endregion

		/// <summary>The rate code; "" when not set.</summary>
		public string RateCode
		{
			get { return m_strRateCode; }
			internal set { m_strRateCode = value ?? NullDefault.StringDefault; }
		}
	}
}
