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

		/// <summary>Usage billed in step 1.</summary>
		public double FirstStepUsage { get { return m_dblStepUsage[0]; } }
		/// <summary>Usage billed in step 2.</summary>
		public double SecondStepUsage { get { return m_dblStepUsage[1]; } }
		/// <summary>Usage billed in step 3.</summary>
		public double ThirdStepUsage { get { return m_dblStepUsage[2]; } }
		/// <summary>Usage billed in step 4.</summary>
		public double FourthStepUsage { get { return m_dblStepUsage[3]; } }
		/// <summary>Usage billed in step 5.</summary>
		public double FifthStepUsage { get { return m_dblStepUsage[4]; } }
		/// <summary>Usage billed in step 6.</summary>
		public double SixthStepUsage { get { return m_dblStepUsage[5]; } }
		/// <summary>Usage billed in step 7.</summary>
		public double SeventhStepUsage { get { return m_dblStepUsage[6]; } }
		/// <summary>Usage billed in step 8.</summary>
		public double EighthStepUsage { get { return m_dblStepUsage[7]; } }
		/// <summary>Usage billed in step 9.</summary>
		public double NinthStepUsage { get { return m_dblStepUsage[8]; } }
		/// <summary>Usage billed in step 10.</summary>
		public double TenthStepUsage { get { return m_dblStepUsage[9]; } }
		/// <summary>Charge of step 1.</summary>
		public decimal FirstStepCharge { get { return m_decStepCharge[0]; } }
		/// <summary>Charge of step 2.</summary>
		public decimal SecondStepCharge { get { return m_decStepCharge[1]; } }
		/// <summary>Charge of step 3.</summary>
		public decimal ThirdStepCharge { get { return m_decStepCharge[2]; } }
		/// <summary>Charge of step 4.</summary>
		public decimal FourthStepCharge { get { return m_decStepCharge[3]; } }
		/// <summary>Charge of step 5.</summary>
		public decimal FifthStepCharge { get { return m_decStepCharge[4]; } }
		/// <summary>Charge of step 6.</summary>
		public decimal SixthStepCharge { get { return m_decStepCharge[5]; } }
		/// <summary>Charge of step 7.</summary>
		public decimal SeventhStepCharge { get { return m_decStepCharge[6]; } }
		/// <summary>Charge of step 8.</summary>
		public decimal EighthStepCharge { get { return m_decStepCharge[7]; } }
		/// <summary>Charge of step 9.</summary>
		public decimal NinthStepCharge { get { return m_decStepCharge[8]; } }
		/// <summary>Charge of step 10.</summary>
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
