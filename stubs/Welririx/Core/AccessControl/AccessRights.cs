// Stand-in for the application framework: Welririx.Core.AccessControl, the rights of each employee, read from
// the Rights.<employee> settings of Web.config. No right is granted by default.
using System.Collections.Generic;
using System.Configuration;
using Welririx.Core;

namespace Welririx.Core.AccessControl
{
	/// <summary>
	/// Rights granted to employees.
	/// </summary>
	public static class AccessRights
	{
		/// <summary>The rights listed for the employee; none when it has no entry.</summary>
		public static List<long> ForEmployee(int p_iEmployeeID)
		{
			List<long> l_Rights = new List<long>();
			string l_strRights = ConfigurationManager.AppSettings["Rights." + p_iEmployeeID];
			foreach (string l_strRight in Converter.CastToString(l_strRights).Split(','))
			{
				long l_lRight;
				if (long.TryParse(l_strRight.Trim(), out l_lRight))
				{
					l_Rights.Add(l_lRight);
				}
			}
			return l_Rights;
		}
	}
}
