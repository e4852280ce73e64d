#region Using
using System;
#endregion

namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// The charge of one rate table detail for one value: the fixed charge, or the usage and charge of
	/// each step, with the detail's minimum and maximum. A saved one is a line item rate.
	/// </summary>
	[Serializable]
	public class CalculationDetail
	{
		#region Variables & Types.
		private IRateTableDetail m_RateTableDetail = new RateTableDetail();
		private ICalculationTable m_CalculationTable = new CalculationTable();
		private readonly double[] m_dblStepUsage = new double[10];
		private readonly decimal[] m_decStepCharge = new decimal[10];
		#endregion

		#region Properties
		/// <summary>The rate table detail that was charged.</summary>
		public IRateTableDetail RateTableDetail
		{
			get { return m_RateTableDetail; }
			internal set { m_RateTableDetail = value ?? new RateTableDetail(); }
		}

		/// <summary>The adjustments made to the total of the detail's rate table.</summary>
		public ICalculationTable CalculationTable
		{
			get { return m_CalculationTable; }
			internal set { m_CalculationTable = value ?? new CalculationTable(); }
		}

		/// <summary>The charge of the detail: the fixed charge, or the step charges within the detail's minimum and maximum.</summary>
		public decimal FullAmount { get; internal set; }

		/// <summary>The rate of the last step used; 0 for a fixed charge.</summary>
		public decimal RatePerUnit { get; internal set; }

		/// <summary>The detail's minimum charge; 0 for none.</summary>
		public decimal MinimumCharge { get; internal set; }

		/// <summary>The detail's maximum charge; 0 for none.</summary>
		public decimal MaximumCharge { get; internal set; }

		/// <summary>Days used, for proration (not used by deposits).</summary>
		public int NumberUsageDays { get; internal set; }

		/// <summary>Days of the standard cycle, for proration (not used by deposits).</summary>
		public int StandardCycleDays { get; internal set; }

		/// <summary>Usage billed in steps 1 to 10, a property each.</summary>
		public double FirstStepUsage { get { return m_dblStepUsage[0]; } }
		public double SecondStepUsage { get { return m_dblStepUsage[1]; } }
		public double ThirdStepUsage { get { return m_dblStepUsage[2]; } }
		public double FourthStepUsage { get { return m_dblStepUsage[3]; } }
		public double FifthStepUsage { get { return m_dblStepUsage[4]; } }
		public double SixthStepUsage { get { return m_dblStepUsage[5]; } }
		public double SeventhStepUsage { get { return m_dblStepUsage[6]; } }
		public double EighthStepUsage { get { return m_dblStepUsage[7]; } }
		public double NinthStepUsage { get { return m_dblStepUsage[8]; } }
		public double TenthStepUsage { get { return m_dblStepUsage[9]; } }
		/// <summary>Charges of steps 1 to 10, a property each.</summary>
		public decimal FirstStepCharge { get { return m_decStepCharge[0]; } }
		public decimal SecondStepCharge { get { return m_decStepCharge[1]; } }
		public decimal ThirdStepCharge { get { return m_decStepCharge[2]; } }
		public decimal FourthStepCharge { get { return m_decStepCharge[3]; } }
		public decimal FifthStepCharge { get { return m_decStepCharge[4]; } }
		public decimal SixthStepCharge { get { return m_decStepCharge[5]; } }
		public decimal SeventhStepCharge { get { return m_decStepCharge[6]; } }
		public decimal EighthStepCharge { get { return m_decStepCharge[7]; } }
		public decimal NinthStepCharge { get { return m_decStepCharge[8]; } }
		public decimal TenthStepCharge { get { return m_decStepCharge[9]; } }
		#endregion

		#region Internal Methods
		/// <summary>Sets the usage and charge of a step (1 to 10).</summary>
		internal void SetStep(int p_iStep, double p_dblUsage, decimal p_decCharge)
		{
			m_dblStepUsage[p_iStep - 1] = p_dblUsage;
			m_decStepCharge[p_iStep - 1] = p_decCharge;
		}

		/// <summary>The usage of a step (1 to 10).</summary>
		internal double GetStepUsage(int p_iStep)
		{
			return m_dblStepUsage[p_iStep - 1];
		}

		/// <summary>The charge of a step (1 to 10).</summary>
		internal decimal GetStepCharge(int p_iStep)
		{
			return m_decStepCharge[p_iStep - 1];
		}
		#endregion
	}
}
