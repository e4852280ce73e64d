using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Collections.Generic;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>
	/// Starts the program as the README does (start.sh: fastcgi-mono-server4 behind nginx) on free ports with a
	/// fresh database, and stops it after the tests.
	/// </summary>
	public class ServerFixture : IDisposable
	{
		private readonly Process m_Server;
		private readonly string m_strRunDir;

		public ServerFixture()
		{
			string l_strRoot = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(l_strRoot, "start.sh")))
			{
				l_strRoot = Path.GetDirectoryName(l_strRoot.TrimEnd('/'));
			}
			m_strRunDir = Path.Combine(Path.GetTempPath(), "wx-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_strRunDir);
			int l_iPort = FreePort();
			BaseUrl = "http://127.0.0.1:" + l_iPort;
			ProcessStartInfo l_Start = new ProcessStartInfo("bash", "start.sh");
			l_Start.WorkingDirectory = l_strRoot;
			l_Start.UseShellExecute = false;
			l_Start.EnvironmentVariables["PORT"] = l_iPort.ToString();
			l_Start.EnvironmentVariables["FCGI_PORT"] = FreePort().ToString();
			l_Start.EnvironmentVariables["SKIP_BUILD"] = "1";
			l_Start.EnvironmentVariables["RUN_DIR"] = m_strRunDir;
			l_Start.EnvironmentVariables["WELRIRIX_DATA_DIR"] = m_strRunDir;
			m_Server = Process.Start(l_Start);
			for (int i = 0; i < 240; i++)
			{
				try
				{
					new Browser(this).Get("/Applet.ashx?applet=none");
					return;
				}
				catch (Exception)
				{
					Thread.Sleep(500);
				}
			}
			throw new TimeoutException("The server did not start; see " + m_strRunDir);
		}

		public string BaseUrl { get; private set; }

		private static int FreePort()
		{
			TcpListener l_Listener = new TcpListener(IPAddress.Loopback, 0);
			l_Listener.Start();
			int l_iPort = ((IPEndPoint)l_Listener.LocalEndpoint).Port;
			l_Listener.Stop();
			return l_iPort;
		}

		public void Dispose()
		{
			Process.Start("kill", "-TERM " + m_Server.Id).WaitForExit();
			m_Server.WaitForExit(10000);
		}
	}

	[CollectionDefinition("Server")]
	public class ServerCollection : ICollectionFixture<ServerFixture>
	{
	}

	/// <summary>
	/// A browser session (cookie jar) that starts applets, posts events as the page's script does and keeps the
	/// id of the window it is looking at.
	/// </summary>
	public class Browser
	{
		private readonly HttpClient m_Client;
		private readonly ServerFixture m_Server;

		public Browser(ServerFixture p_Server)
		{
			m_Server = p_Server;
			m_Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
			m_Client.Timeout = TimeSpan.FromMinutes(3);
		}

		/// <summary>The window of the last page shown.</summary>
		public string Window { get; private set; }
		public string Html { get; private set; }

		public string Get(string p_strPath)
		{
			HttpResponseMessage l_Response = m_Client.GetAsync(m_Server.BaseUrl + p_strPath).Result;
			return Read(l_Response);
		}

		/// <summary>Starts the applet as employee p_iUser with the key query (e.g. "&amp;key=2").</summary>
		public string Start(int p_iUser, string p_strApplet, string p_strQuery)
		{
			return Get("/Applet.ashx?user=" + p_iUser + "&applet=Welririx." + p_strApplet + p_strQuery);
		}

		/// <summary>Posts an event of the current window: the handler, its source, args and input values.</summary>
		public string Post(string p_strHandler, string p_strSource = "", string p_strArgs = "", params string[] p_Fields)
		{
			List<KeyValuePair<string, string>> l_Form = new List<KeyValuePair<string, string>>();
			l_Form.Add(new KeyValuePair<string, string>("__handler", p_strHandler));
			l_Form.Add(new KeyValuePair<string, string>("__source", p_strSource));
			l_Form.Add(new KeyValuePair<string, string>("__args", p_strArgs));
			for (int i = 0; i + 1 < p_Fields.Length; i += 2)
			{
				l_Form.Add(new KeyValuePair<string, string>(p_Fields[i], p_Fields[i + 1]));
			}
			return Read(m_Client.PostAsync(m_Server.BaseUrl + "/Applet.ashx?w=" + Window, new FormUrlEncodedContent(l_Form)).Result);
		}

		/// <summary>The value of the input with the id.</summary>
		public string Value(string p_strID)
		{
			Match l_Match = Regex.Match(Html, "id=\"" + p_strID + "\"[^>]*?value=\"([^\"]*)\"|value=\"([^\"]*)\"[^>]*?id=\"" + p_strID + "\"");
			Assert.True(l_Match.Success, p_strID + " not in the page");
			return WebUtility.HtmlDecode(l_Match.Groups[1].Success ? l_Match.Groups[1].Value : l_Match.Groups[2].Value);
		}

		private string Read(HttpResponseMessage p_Response)
		{
			Html = p_Response.Content.ReadAsStringAsync().Result;
			Match l_Window = Regex.Match(Html, "action=\"/Applet.ashx\\?w=(\\d+)\"");
			if (l_Window.Success)
			{
				Window = l_Window.Groups[1].Value;
			}
			if ((int)p_Response.StatusCode >= 500)
			{
				throw new HttpRequestException(Html);
			}
			return Html;
		}
	}
}
