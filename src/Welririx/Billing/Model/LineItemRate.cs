#region Using
using System;
using Welririx.Resources.RateTable;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// A saved rate of a line item: the calculation detail of one rate table detail.
	/// </summary>
	public interface ILineItemRate
	{
		/// <summary>The saved calculation detail, with its rate table detail and calculation table.</summary>
		CalculationDetail CalculationDetail { get; }
	}

	/// <summary>
	/// A saved rate of a line item: the calculation detail of one rate table detail.
	/// </summary>
	[Serializable]
	public class LineItemRate : ILineItemRate
	{
		#region Variables & Types.
		private CalculationDetail m_CalculationDetail = new CalculationDetail();
		#endregion

		public CalculationDetail CalculationDetail
		{
			get { return m_CalculationDetail; }
			internal set { m_CalculationDetail = value ?? new CalculationDetail(); }
		}
	}
}
