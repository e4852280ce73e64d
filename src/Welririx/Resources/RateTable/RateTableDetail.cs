#region Using
using System;
using System.Data;
using Welririx.Billing;
using Welririx.Core;
#endregion

namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// One detail of a rate table: a fixed charge, or up to ten steps with their rates.
	/// </summary>
	public interface IRateTableDetail
	{
		/// <summary>Key of the detail; set it before LoadByKey.</summary>
		int RateTableDetailKey { get; set; }

		/// <summary>Reads the detail of RateTableDetailKey with its step rates and its setup.</summary>
		Result LoadByKey();

		/// <summary>Number of steps of the detail (1 to 10).</summary>
		int NumberOfSteps { get; }

		/// <summary>How the detail charges.</summary>
		RateTableRateType RateType { get; }

		/// <summary>The rate table setup that the detail belongs to.</summary>
		RateTableSetup RateTableSetup { get; }

		/// <summary>Rates of steps 1 to 10, a property each; for SingleStepRecurringFees step 1 is the fixed charge.</summary>
		double RateForStep1 { get; }
		double RateForStep2 { get; }
		double RateForStep3 { get; }
		double RateForStep4 { get; }
		double RateForStep5 { get; }
		double RateForStep6 { get; }
		double RateForStep7 { get; }
		double RateForStep8 { get; }
		double RateForStep9 { get; }
		double RateForStep10 { get; }
	}

	/// <summary>
	/// One detail of a rate table: a fixed charge, or up to ten steps with their rates. Each step ends
	/// at its upper limit, and the last step takes all usage past the limits before it.
	/// </summary>
	[Serializable]
	public class RateTableDetail : IRateTableDetail
	{
		#region Variables & Types.
		private const int m_MAXSteps = 10;
		private RateTableSetup m_RateTableSetup = new RateTableSetup();
		private double[] m_dblUpperLimits = new double[m_MAXSteps];
		private double[] m_dblRates = new double[m_MAXSteps];
		private decimal m_decMinimumCharge;
		private decimal m_decMaximumCharge;
		#endregion

		#region Properties
		public int RateTableDetailKey { get; set; }

		public int NumberOfSteps { get; private set; }

		public RateTableRateType RateType { get; private set; }

		public RateTableSetup RateTableSetup
		{
			get { return m_RateTableSetup; }
		}

		public double RateForStep1 { get { return m_dblRates[0]; } }
		public double RateForStep2 { get { return m_dblRates[1]; } }
		public double RateForStep3 { get { return m_dblRates[2]; } }
		public double RateForStep4 { get { return m_dblRates[3]; } }
		public double RateForStep5 { get { return m_dblRates[4]; } }
		public double RateForStep6 { get { return m_dblRates[5]; } }
		public double RateForStep7 { get { return m_dblRates[6]; } }
		public double RateForStep8 { get { return m_dblRates[7]; } }
		public double RateForStep9 { get { return m_dblRates[8]; } }
		public double RateForStep10 { get { return m_dblRates[9]; } }
		#endregion

		#region Public Methods
		/// <summary>
		/// Reads the detail of RateTableDetailKey with its step rates and its setup. A key with no row
		/// is a success with IsNoDataFound and leaves the detail empty.
		/// </summary>
		public Result LoadByKey()
		{
			Result l_result = Result.Success;
			m_RateTableSetup = new RateTableSetup();
			m_dblUpperLimits = new double[m_MAXSteps];
			m_dblRates = new double[m_MAXSteps];
			m_decMinimumCharge = NullDefault.DecimalDefault;
			m_decMaximumCharge = NullDefault.DecimalDefault;
			NumberOfSteps = NullDefault.IntDefault;
			RateType = default(RateTableRateType);
			try
			{
				DataTable l_Rows = BillingDatabase.Select(
					"SELECT RateTableSetupKey, RateType, MinimumCharge, MaximumCharge FROM RateTableDetail"
					+ " WHERE RateTableDetailKey = @p0", RateTableDetailKey);
				if (l_Rows.Rows.Count > 0)
				{
					DataRow l_Row = l_Rows.Rows[0];
					RateType = (RateTableRateType)Converter.CastToInt(l_Row["RateType"]);
					m_decMinimumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MinimumCharge"]));
					m_decMaximumCharge = BillingDatabase.ToMoney(BillingDatabase.ToDecimal(l_Row["MaximumCharge"]));
					foreach (DataRow l_Step in BillingDatabase.Select(
						"SELECT Step, UpperLimit, Rate FROM RateTableStep WHERE RateTableDetailKey = @p0 AND Step BETWEEN 1 AND 10",
						RateTableDetailKey).Rows)
					{
						int l_iStep = Converter.CastToInt(l_Step["Step"]);
						m_dblUpperLimits[l_iStep - 1] = BillingDatabase.ToDouble(l_Step["UpperLimit"]);
						m_dblRates[l_iStep - 1] = BillingDatabase.ToDouble(l_Step["Rate"]);
						NumberOfSteps = Math.Max(NumberOfSteps, l_iStep);
					}
					m_RateTableSetup.RateTableSetupKey = Converter.CastToInt(l_Row["RateTableSetupKey"]);
					l_result += m_RateTableSetup.LoadByKey();
				}
				else
				{
					l_result += Result.NoDataFound;
				}
			}
			catch (Exception l_exc)
			{
				l_result += new Result(this, ResultCodes.FAILEDLoad, ResultSeverity.Error,
					"Unable to load rate table detail " + RateTableDetailKey + " in LoadByKey(): " + l_exc.Message);
			}
			return l_result;
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// The charge of this detail for the value. SingleStepRecurringFees gives the fixed charge.
		/// Otherwise the value is spread over the steps by their upper limits (the last step takes the
		/// rest), each step is charged its usage times its rate, and the detail's minimum and maximum
		/// (0 for none) bound the sum. The rate per unit is the rate of the last step used.
		/// </summary>
		internal CalculationDetail Calculate(double p_dblValue)
		{
			CalculationDetail l_Detail = new CalculationDetail();
			l_Detail.RateTableDetail = this;
			l_Detail.MinimumCharge = m_decMinimumCharge;
			l_Detail.MaximumCharge = m_decMaximumCharge;
			if (RateType == RateTableRateType.SingleStepRecurringFees)
			{
				l_Detail.FullAmount = BillingDatabase.ToMoney((decimal)m_dblRates[0]);
			}
			else
			{
				double l_dblRemaining = Math.Max(p_dblValue, 0);
				double l_dblLowerLimit = 0;
				decimal l_decTotal = NullDefault.DecimalDefault;
				for (int l_iStep = 1; l_iStep <= NumberOfSteps; l_iStep++)
				{
					double l_dblUsage = l_dblRemaining;
					if (l_iStep < NumberOfSteps)
					{
						l_dblUsage = Math.Min(l_dblRemaining, Math.Max(m_dblUpperLimits[l_iStep - 1] - l_dblLowerLimit, 0));
						l_dblLowerLimit = m_dblUpperLimits[l_iStep - 1];
					}
					l_dblRemaining -= l_dblUsage;
					decimal l_decCharge = BillingDatabase.ToMoney((decimal)l_dblUsage * (decimal)m_dblRates[l_iStep - 1]);
					l_Detail.SetStep(l_iStep, l_dblUsage, l_decCharge);
					l_decTotal += l_decCharge;
					if (l_iStep == 1 || l_dblUsage > 0)
					{
						l_Detail.RatePerUnit = (decimal)m_dblRates[l_iStep - 1];
					}
				}
				if (m_decMinimumCharge > 0 && l_decTotal < m_decMinimumCharge)
				{
					l_decTotal = m_decMinimumCharge;
				}
				if (m_decMaximumCharge > 0 && l_decTotal > m_decMaximumCharge)
				{
					l_decTotal = m_decMaximumCharge;
				}
				l_Detail.FullAmount = BillingDatabase.ToMoney(l_decTotal);
			}
			return l_Detail;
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
