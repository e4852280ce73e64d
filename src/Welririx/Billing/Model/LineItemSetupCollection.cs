#region Using
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// Line item setups found by a code search.
	/// </summary>
	public interface ILineItemSetupCollection
	{
		/// <summary>
		/// Loads the deposit-type setups whose code starts with the text, whatever its case; an empty
		/// text finds them all. None found is a success with IsNoDataFound.
		/// </summary>
		Result LoadDepositTypeLineItemSetup(string p_strCode);

		/// <summary>Number of setups loaded.</summary>
		int Count { get; }

		/// <summary>The setup at the index, in code order.</summary>
		ILineItemSetup this[int p_iIndex] { get; }
	}

	/// <summary>
	/// Line item setups found by a code search.
	/// </summary>
	[Serializable]
	public class LineItemSetupCollection : ILineItemSetupCollection
	{
		#region Variables & Types.
		private readonly List<ILineItemSetup> m_Setups = new List<ILineItemSetup>();
		#endregion

		#region Properties
		public int Count
		{
			get { return m_Setups.Count; }
		}

		public ILineItemSetup this[int p_iIndex]
		{
			get { return m_Setups[p_iIndex]; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the deposit-type setups whose code starts with the text, whatever its case; an empty
		/// text finds them all. None found is a success with IsNoDataFound.
		/// </summary>
		public Result LoadDepositTypeLineItemSetup(string p_strCode)
		{
			Result l_result = Result.Success;
			m_Setups.Clear();
			string l_strCode = Converter.CastToString(p_strCode);
			try
			{
				DataTable l_Rows = BillingDatabase.Select(
					"SELECT LineItemSetupKey, Code, IsValueBased FROM LineItemSetup"
					+ " WHERE TypeIndicator = @p0 AND upper(substr(Code, 1, length(@p1))) = upper(@p1)"
					+ " ORDER BY Code",
					LineItemSetupTypeIndicator.Deposit, l_strCode);
				foreach (DataRow l_Row in l_Rows.Rows)
				{
					LineItemSetup l_Setup = new LineItemSetup();
					l_Setup.LineItemSetupKey = Converter.CastToInt(l_Row["LineItemSetupKey"]);
					l_Setup.Code = Converter.CastToString(l_Row["Code"]);
					l_Setup.IsValueBased = BillingDatabase.ToBool(l_Row["IsValueBased"]);
					m_Setups.Add(l_Setup);
				}
				if (m_Setups.Count == 0)
				{
					l_result += Result.NoDataFound;
				}
			}
			catch (Exception l_exc)
			{
				l_result += new Result(this, ResultCodes.FAILEDLoad, ResultSeverity.Error,
					"Unable to load the deposit charge codes in LoadDepositTypeLineItemSetup(): " + l_exc.Message);
			}
			return l_result;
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
