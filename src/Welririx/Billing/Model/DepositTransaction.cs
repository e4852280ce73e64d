#region Using
using System;
using Welririx.Core;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// One transaction of a deposit charge: the line item that carries it onto a bill.
	/// </summary>
	public interface IDepositTransaction
	{
		/// <summary>The line item of the transaction.</summary>
		LineItem LineItem { get; }
	}

	/// <summary>
	/// One transaction of a deposit charge, as LoadByKey reads it.
	/// </summary>
	[Serializable]
	public class DepositTransaction : IDepositTransaction
	{
		#region Variables & Types.
		private readonly LineItem m_LineItem = new LineItem();
		#endregion

		public LineItem LineItem
		{
			get { return m_LineItem; }
		}
	}

	/// <summary>
	/// A line item: the text printed on the bill and the bill it is on.
	/// </summary>
	[Serializable]
	public class LineItem
	{
		#region Variables & Types.
		private readonly Bill m_Bill = new Bill();
		private string m_strPrintText = NullDefault.StringDefault;
		#endregion

		/// <summary>The text printed on the bill; "" when there is none.</summary>
		public string PrintText
		{
			get { return m_strPrintText; }
			set { m_strPrintText = value ?? NullDefault.StringDefault; }
		}

		/// <summary>The bill that the line item is on.</summary>
		public Bill Bill
		{
			get { return m_Bill; }
		}
	}

	/// <summary>
	/// The bill that a line item is on.
	/// </summary>
	[Serializable]
	public class Bill
	{
		/// <summary>Key of the bill; 1 or lower while the line item is not billed.</summary>
		public int BillKey { get; set; }
	}
}
