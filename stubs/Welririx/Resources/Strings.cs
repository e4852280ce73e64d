// Stand-in for the application framework: Welririx.Resources, the local strings kept as embedded resources
// beside each applet.
using System;
using System.Resources;
using Welririx.Core;

namespace Welririx.Resources
{
	/// <summary>
	/// Reads a string from the embedded .resources of the source object's type.
	/// </summary>
	public class Strings
	{
		/// <summary>Result code for a string that is not in the resources.</summary>
		public const long NOTFOUNDString = 1L;

		/// <summary>
		/// Sets p_strText to the string with the id from the resources named after the source's
		/// type; fails when there is no such string.
		/// </summary>
		public Result LoadLocalString(ref string p_strText, object p_Source, string p_strID)
		{
			Result l_result = Result.Success;
			Type l_Type = p_Source as Type ?? p_Source.GetType();
			string l_strText = null;
			try
			{
				ResourceManager l_Manager = new ResourceManager(l_Type.FullName, l_Type.Assembly);
				l_strText = l_Manager.GetString(p_strID);
			}
			catch (MissingManifestResourceException)
			{
				l_strText = null;
			}
			if (l_strText != null)
			{
				p_strText = l_strText;
			}
			else
			{
				l_result += new Result(this, NOTFOUNDString, ResultSeverity.Error,
					"String " + p_strID + " not found in the resources of " + l_Type.FullName + ".");
			}
			return l_result;
		}
	}
}
