// Stand-in for the application framework: Welririx.Core.Business, the list of business components that an
// applet keeps by id.
using System;
using System.Collections;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Business components of one applet, by id.
	/// </summary>
	[Serializable]
	public class CompList
	{
		private readonly Hashtable m_Components = new Hashtable();

		/// <summary>Adds or replaces the component stored under the id.</summary>
		public void Add(object p_Component, string p_strID)
		{
			m_Components[p_strID] = p_Component;
		}

		/// <summary>The component stored under the id; null when there is none.</summary>
		public object GetByID(string p_strID)
		{
			return p_strID == null ? null : m_Components[p_strID];
		}
	}
}
