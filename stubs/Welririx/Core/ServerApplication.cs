// Stand-in for the application framework: Welririx.Core, the server application that hands out components,
// local strings and the system configuration.
using System;
using Welririx.Common.ServerConfig;
using Welririx.Core.Components;
using Welririx.Resources;
using Welririx.Security.Authentication;

namespace Welririx.Core
{
	/// <summary>
	/// Entry point to the server's services.
	/// </summary>
	public static class ServerApplication
	{
		#region Variables & Types.
		private static readonly Strings m_Strings = new Strings();
		private static readonly SysConfig m_SysConfig = new SysConfig();
		#endregion

		/// <summary>Local strings from the embedded resources of a source type.</summary>
		public static Strings Strings
		{
			get { return m_Strings; }
		}

		/// <summary>System configuration and formatting.</summary>
		public static SysConfig SysConfig
		{
			get { return m_SysConfig; }
		}

		/// <summary>
		/// Creates the component whose type has the moniker as its full name, for the given user;
		/// null when no loaded assembly holds that type.
		/// </summary>
		public static object NewComponent(string p_strMoniker, User p_User)
		{
			Type l_Type = ComponentFactory.FindType(p_strMoniker);
			return l_Type == null ? null : ComponentFactory.Create(l_Type, p_User);
		}

		/// <summary>
		/// Creates the one class that implements T; null when there is none.
		/// </summary>
		public static T NewComponent<T>() where T : class
		{
			Type l_Type = ComponentFactory.FindImplementation(typeof(T));
			return l_Type == null ? null : ComponentFactory.Create(l_Type, null) as T;
		}
	}
}
