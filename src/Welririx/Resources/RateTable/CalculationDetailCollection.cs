#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
#endregion

namespace Welririx.Resources.RateTable
{
	/// <summary>
	/// The calculation details of one deposit charge calculation, and the calculation table that Add
	/// saves with them.
	/// </summary>
	public interface ICalculationDetailCollection : IEnumerable<CalculationDetail>
	{
		/// <summary>The calculation table to save with the details; null when there is none.</summary>
		ICalculationTable CalculationTableToAdd { get; set; }

		/// <summary>Adds a calculation detail.</summary>
		Result Add(CalculationDetail p_Detail);

		/// <summary>Removes every detail and the calculation table.</summary>
		Result Clear();

		/// <summary>Replaces the details and the calculation table with those of another collection.</summary>
		Result CopyFrom(ICalculationDetailCollection p_Source);
	}

	/// <summary>
	/// The calculation details of one deposit charge calculation, and the calculation table that Add
	/// saves with them.
	/// </summary>
	[Serializable]
	public class CalculationDetailCollection : ICalculationDetailCollection
	{
		#region Variables & Types.
		private readonly List<CalculationDetail> m_Details = new List<CalculationDetail>();
		#endregion

		#region Properties
		public ICalculationTable CalculationTableToAdd { get; set; }
		#endregion

		#region Public Methods
		public Result Add(CalculationDetail p_Detail)
		{
			Result l_result = Result.Success;
			if (p_Detail != null)
			{
				m_Details.Add(p_Detail);
			}
			else
			{
				l_result += new Result(this, ResultCodes.NULLArgument, ResultSeverity.Error, "No calculation detail to add in Add().");
			}
			return l_result;
		}

		public Result Clear()
		{
			m_Details.Clear();
			CalculationTableToAdd = null;
			return Result.Success;
		}

		public Result CopyFrom(ICalculationDetailCollection p_Source)
		{
			Result l_result = Result.Success;
			if (p_Source != null)
			{
				if (!ReferenceEquals(p_Source, this))
				{
					m_Details.Clear();
					m_Details.AddRange(p_Source);
					CalculationTableToAdd = p_Source.CalculationTableToAdd;
				}
			}
			else
			{
				l_result += new Result(this, ResultCodes.NULLArgument, ResultSeverity.Error, "No calculation details to copy from in CopyFrom().");
			}
			return l_result;
		}

		/// <summary>Enumerates the details in the order they were added.</summary>
		public IEnumerator<CalculationDetail> GetEnumerator()
		{
			return m_Details.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion

		/// <summary>Result codes of the component.</summary>
		public struct ResultCodes
		{
			/// <summary>A method was given null.</summary>
			public const long NULLArgument = 1;
		}
	}
}
