// Stand-in for the application framework: Welririx.UI.Web.InfoViewers, the base of info viewers: the key shown,
// Previous and Next through the keys of the start request, tabs and local strings.
using System;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web.InfoViewers
{
	/// <summary>
	/// An applet that shows one record at a time out of a list of keys.
	/// </summary>
	public abstract class InfoViewerApplet : VisualApplet
	{
		#region Variables & Types.
		private object m_InfoKey;
		private string[] m_Keys = new string[0];
		#endregion

		/// <summary>The key shown now.</summary>
		public object InfoKey
		{
			get { return m_InfoKey; }
		}

		internal void SetKeys(string p_strKeys)
		{
			m_Keys = Converter.CastToString(p_strKeys).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>Starts the viewer on the key of the component with the id.</summary>
		protected Result InitInfoViewer(object p_Key, string p_strComponentID)
		{
			m_InfoKey = p_Key;
			if (m_Keys.Length == 0)
			{
				m_Keys = new string[] { Converter.CastToString(p_Key) };
			}
			return Result.Success;
		}

		/// <summary>Shows the previous key.</summary>
		public virtual Result InfoPreviousButtonClicked(object p_Key, bool p_bWindowClosed)
		{
			m_InfoKey = p_Key;
			return Result.Success;
		}

		/// <summary>Shows the next key.</summary>
		public virtual Result InfoNextButtonClicked(object p_Key, bool p_bWindowClosed)
		{
			m_InfoKey = p_Key;
			return Result.Success;
		}

		internal Result Navigate(int p_iStep)
		{
			int l_iIndex = Array.IndexOf(m_Keys, Converter.CastToString(m_InfoKey)) + p_iStep;
			if (l_iIndex < 0 || l_iIndex >= m_Keys.Length)
			{
				return Result.Success;
			}
			object l_Key = Converter.CastToInt(m_Keys[l_iIndex]);
			return p_iStep < 0 ? InfoPreviousButtonClicked(l_Key, false) : InfoNextButtonClicked(l_Key, false);
		}

		/// <summary>Shows the user control of the path in the tab pane, in place of what it showed.</summary>
		protected Result FillTab(string p_strTabPaneID, string p_strKey, string p_strPath)
		{
			TabPane l_TabPane = FindControl(p_strTabPaneID) as TabPane;
			if (l_TabPane == null)
			{
				return new Result(this, FAILEDFramework, ResultSeverity.Error, "No tab pane " + p_strTabPaneID + " in the window.");
			}
			Control l_View = LoadView(p_strPath);
			l_TabPane.Fill(l_View);
			return Result.Success;
		}

		/// <summary>The local string with the id, its {n} filled with the arguments.</summary>
		protected string LoadLocalString(string p_strID, params string[] p_Args)
		{
			string l_strText = NullDefault.StringDefault;
			ServerApplication.Strings.LoadLocalString(ref l_strText, this, p_strID);
			return p_Args.Length > 0 ? string.Format(l_strText, p_Args) : l_strText;
		}
	}
}
