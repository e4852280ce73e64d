// Stand-in for the application framework: Welririx.Security.Authentication. Sign-in is a plain stand-in: the
// start request names the employee, and Web.config lists that employee's rights.
using System;
using System.Collections.Generic;
using Welririx.Core.AccessControl;

namespace Welririx.Security.Authentication
{
	/// <summary>
	/// Rights the applets check.
	/// </summary>
	public static class SecurityItems
	{
		/// <summary>Open the deposit charge tab of the bill info viewer.</summary>
		public const long ManageBillInfoViewerDepositChargeTab = 12301;
	}

	/// <summary>
	/// The employee behind a user.
	/// </summary>
	[Serializable]
	public class Employee
	{
		/// <summary>Key of the employee.</summary>
		public int EmployeeID { get; set; }
	}

	/// <summary>
	/// The signed-in user and the rights Web.config gives the employee.
	/// </summary>
	[Serializable]
	public class User
	{
		private readonly Employee m_Employee = new Employee();
		private readonly List<long> m_Rights;

		/// <summary>Signs the employee in with the rights that Web.config lists for it.</summary>
		public User(int p_iEmployeeID)
		{
			m_Employee.EmployeeID = p_iEmployeeID;
			m_Rights = AccessRights.ForEmployee(p_iEmployeeID);
		}

		/// <summary>The signed-in employee.</summary>
		public Employee Employee
		{
			get { return m_Employee; }
		}

		/// <summary>True when the employee holds the right.</summary>
		public bool HasAccess(long p_lRight)
		{
			return m_Rights.Contains(p_lRight);
		}
	}
}
