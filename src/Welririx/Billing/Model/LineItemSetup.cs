#region Using
using System;
using Welririx.Core;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// Kinds of line item setup that a line item search can be limited to. The database stores the
	/// number (LineItemSetup.TypeIndicator).
	/// </summary>
	public enum LineItemSetupTypeIndicator
	{
		/// <summary>Deposit charge codes.</summary>
		Deposit = 1
	}

	/// <summary>
	/// A line item setup: a code that can be charged.
	/// </summary>
	public interface ILineItemSetup
	{
		/// <summary>The code the user types; "" when not set.</summary>
		string Code { get; set; }

		/// <summary>Key of the setup; 1 or lower when no code is chosen.</summary>
		int LineItemSetupKey { get; set; }

		/// <summary>True when a rate table turns a value into the amount; false when the amount is typed.</summary>
		bool IsValueBased { get; set; }

		/// <summary>Copies the code, key and value-based flag of another setup.</summary>
		Result CopyFrom(ILineItemSetup p_Source);
	}

	/// <summary>
	/// A line item setup: a code that can be charged.
	/// </summary>
	[Serializable]
	public class LineItemSetup : ILineItemSetup
	{
		#region Variables & Types.
		private string m_strCode = NullDefault.StringDefault;
		#endregion

		#region Properties
		public string Code
		{
			get { return m_strCode; }
			set { m_strCode = value ?? NullDefault.StringDefault; }
		}

		public int LineItemSetupKey { get; set; }

		public bool IsValueBased { get; set; }
		#endregion

		#region Public Methods
		public Result CopyFrom(ILineItemSetup p_Source)
		{
			Result l_result = Result.Success;
			if (p_Source != null)
			{
				Code = p_Source.Code;
				LineItemSetupKey = p_Source.LineItemSetupKey;
				IsValueBased = p_Source.IsValueBased;
			}
			else
			{
				l_result += new Result(this, ResultCodes.NULLSource, ResultSeverity.Error, "No line item setup to copy from in CopyFrom().");
			}
			return l_result;
		}
		#endregion

		/// <summary>Result codes of the component.</summary>
		public struct ResultCodes
		{
			/// <summary>CopyFrom was given no setup.</summary>
			public const long NULLSource = 1;
		}
	}
}
