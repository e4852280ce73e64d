// Stand-in for the application framework: Welririx.UI.Web, the windows of a session. Each window keeps its applet
// and, once ASP.NET has built it, its page object; every later request renders that same object.
using System.Collections;
using System.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>
	/// One open window of the session.
	/// </summary>
	public class AppletWindow
	{
		private const string m_SVWindows = "Welririx.Windows";
		private const string m_SVNextID = "Welririx.NextWindowID";

		internal AppletWindow(VisualApplet p_Applet, string p_strUrl, AppletWindow p_Parent, EventDelegate p_ReturnDelegate)
		{
			System.Web.SessionState.HttpSessionState l_Session = HttpContext.Current.Session;
			ID = (l_Session[m_SVNextID] == null ? 1 : (int)l_Session[m_SVNextID]);
			l_Session[m_SVNextID] = ID + 1;
			Applet = p_Applet;
			Url = p_strUrl;
			Parent = p_Parent;
			ReturnDelegate = p_ReturnDelegate;
			Windows[ID] = this;
		}

		/// <summary>Id of the window in its session.</summary>
		public int ID { get; private set; }
		/// <summary>The applet that opened the window.</summary>
		public VisualApplet Applet { get; private set; }
		/// <summary>Virtual path of the window's page.</summary>
		public string Url { get; private set; }
		/// <summary>The window that opened this one, if any.</summary>
		public AppletWindow Parent { get; private set; }
		/// <summary>Called with the returns when the window closes.</summary>
		public EventDelegate ReturnDelegate { get; private set; }
		/// <summary>Title of a modal window.</summary>
		public string Title { get; internal set; }
		/// <summary>The page object built from the window's markup on its first request.</summary>
		public Page Page { get; internal set; }

		/// <summary>Address of the page that first shows the window.</summary>
		public string PageAddress
		{
			get { return VirtualPathUtility.ToAbsolute(Url) + "?w=" + ID; }
		}

		/// <summary>Address at which the engine renders the window again.</summary>
		public string EngineAddress
		{
			get { return VirtualPathUtility.ToAbsolute("~/Applet.ashx") + "?w=" + ID; }
		}

		/// <summary>The open window with the id; null when there is none.</summary>
		public static AppletWindow Find(int p_iID)
		{
			return Windows[p_iID] as AppletWindow;
		}

		internal void Close()
		{
			Windows.Remove(ID);
		}

		private static Hashtable Windows
		{
			get
			{
				Hashtable l_Windows = HttpContext.Current.Session[m_SVWindows] as Hashtable;
				if (l_Windows == null)
				{
					l_Windows = new Hashtable();
					HttpContext.Current.Session[m_SVWindows] = l_Windows;
				}
				return l_Windows;
			}
		}
	}
}
