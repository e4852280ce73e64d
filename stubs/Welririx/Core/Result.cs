// Stand-in for the application framework: Welririx.Core, the Result that every applet and component returns.
using System;

namespace Welririx.Core
{
	/// <summary>
	/// Severity of a Result. Error and Critical are failures.
	/// </summary>
	public enum ResultSeverity
	{
		Success,
		Warning,
		Error,
		Critical
	}

	/// <summary>
	/// Outcome of an operation. Adding two results keeps the first failure with its code and
	/// description; a success that found no data stays a success and says so.
	/// </summary>
	[Serializable]
	public class Result
	{
		#region Variables & Types.
		private readonly object m_Source;
		private readonly long m_Code;
		private readonly ResultSeverity m_Severity;
		private readonly string m_Description;
		private readonly bool m_bNoDataFound;
		#endregion

		#region Constructors
		/// <summary>Creates a result raised by a source object.</summary>
		public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Description)
			: this(p_Source, p_Code, p_Severity, p_Description, false)
		{
		}

		/// <summary>Creates a result without a source.</summary>
		public Result(long p_Code, ResultSeverity p_Severity, string p_Description)
			: this(null, p_Code, p_Severity, p_Description, false)
		{
		}

		private Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Description, bool p_bNoDataFound)
		{
			m_Source = p_Source;
			m_Code = p_Code;
			m_Severity = p_Severity;
			m_Description = p_Description == null ? NullDefault.StringDefault : p_Description;
			m_bNoDataFound = p_bNoDataFound;
		}
		#endregion

		#region Properties
		/// <summary>A new successful result.</summary>
		public static Result Success
		{
			get { return new Result(null, 0, ResultSeverity.Success, NullDefault.StringDefault, false); }
		}

		/// <summary>A successful result of a load that found no data.</summary>
		public static Result NoDataFound
		{
			get { return new Result(null, 0, ResultSeverity.Success, "No data found.", true); }
		}

		/// <summary>False for Error and Critical results.</summary>
		public bool IsSuccess
		{
			get { return m_Severity != ResultSeverity.Error && m_Severity != ResultSeverity.Critical; }
		}

		/// <summary>True for a success that found no data.</summary>
		public bool IsNoDataFound
		{
			get { return IsSuccess && m_bNoDataFound; }
		}

		/// <summary>The result code.</summary>
		public long Code
		{
			get { return m_Code; }
		}

		/// <summary>The text a user can read.</summary>
		public string Description
		{
			get { return m_Description; }
		}
		#endregion

		#region Operators
		/// <summary>
		/// The first failure stands; otherwise the later result's warning or description is kept and
		/// a no-data-found on either side travels with the success.
		/// </summary>
		public static Result operator +(Result p_First, Result p_Second)
		{
			if (p_First == null)
			{
				return p_Second;
			}
			if (p_Second == null || !p_First.IsSuccess)
			{
				return p_First;
			}
			if (!p_Second.IsSuccess)
			{
				return p_Second;
			}
			Result l_Kept = p_Second.m_Severity == ResultSeverity.Warning ? p_Second : p_First;
			return new Result(l_Kept.m_Source, l_Kept.m_Code, l_Kept.m_Severity, l_Kept.m_Description,
				p_First.m_bNoDataFound || p_Second.m_bNoDataFound);
		}
		#endregion
	}
}
