// Stand-in for the application framework: Welririx.Core.Components, the factory that turns monikers and
// interfaces into types of the loaded assemblies.
using System;
using System.Reflection;
using Welririx.Security.Authentication;

namespace Welririx.Core.Components
{
	/// <summary>
	/// Finds component and applet types in the loaded assemblies and creates them.
	/// </summary>
	public static class ComponentFactory
	{
		/// <summary>The type whose full name is the moniker; null when none is loaded.</summary>
		public static Type FindType(string p_strMoniker)
		{
			if (!string.IsNullOrEmpty(p_strMoniker))
			{
				foreach (Assembly l_Assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type l_Type = l_Assembly.GetType(p_strMoniker, false);
					if (l_Type != null && !l_Type.IsAbstract)
					{
						return l_Type;
					}
				}
			}
			return null;
		}

		/// <summary>The one concrete class that implements the interface; null when none is loaded.</summary>
		public static Type FindImplementation(Type p_Interface)
		{
			foreach (Assembly l_Assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] l_Types;
				try
				{
					l_Types = l_Assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException l_exc)
				{
					l_Types = l_exc.Types;
				}
				foreach (Type l_Type in l_Types)
				{
					if (l_Type != null && l_Type.IsClass && !l_Type.IsAbstract && p_Interface.IsAssignableFrom(l_Type))
					{
						return l_Type;
					}
				}
			}
			return null;
		}

		/// <summary>Creates the type with a constructor that takes the user when it has one.</summary>
		public static object Create(Type p_Type, User p_User)
		{
			if (p_Type.GetConstructor(new Type[] { typeof(User) }) != null)
			{
				return Activator.CreateInstance(p_Type, p_User);
			}
			return Activator.CreateInstance(p_Type);
		}
	}
}
