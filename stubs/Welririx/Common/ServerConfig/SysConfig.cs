// Stand-in for the application framework: Welririx.Common.ServerConfig, the system configuration read from
// Web.config.
using System;
using System.Configuration;
using System.Globalization;

namespace Welririx.Common.ServerConfig
{
	/// <summary>
	/// Settings of the server and the formats it shows.
	/// </summary>
	public class SysConfig
	{
		private static string m_strConnectionString;

		/// <summary>Folder of the applet pages, from the PagePath setting.</summary>
		public static string PagePath
		{
			get { return ConfigurationManager.AppSettings["PagePath"] ?? "~"; }
		}

		/// <summary>
		/// The Billing connection string. |DataDirectory| stands for the folder that the
		/// WELRIRIX_DATA_DIR environment variable names, else the web application's App_Data.
		/// Tests may set their own.
		/// </summary>
		public static string ConnectionString
		{
			get
			{
				if (m_strConnectionString == null)
				{
					ConnectionStringSettings l_Settings = ConfigurationManager.ConnectionStrings["Billing"];
					string l_strDataDir = Environment.GetEnvironmentVariable("WELRIRIX_DATA_DIR");
					if (string.IsNullOrEmpty(l_strDataDir))
					{
						l_strDataDir = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
					}
					m_strConnectionString = l_Settings == null ? null
						: l_Settings.ConnectionString.Replace("|DataDirectory|", l_strDataDir + System.IO.Path.DirectorySeparatorChar);
				}
				return m_strConnectionString;
			}
			set { m_strConnectionString = value; }
		}

		/// <summary>The date in the server's short date format.</summary>
		public string FormatToShortDateString(DateTime p_dtValue)
		{
			return p_dtValue.ToString("d", CultureInfo.CurrentCulture);
		}
	}
}
