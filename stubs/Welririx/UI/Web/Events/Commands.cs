// Stand-in for the application framework: Welririx.UI.Web.Events, the event delegate and the commands that a
// window runs once, as a script at the end of its page.
using System;
using System.Web;
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
	/// <summary>
	/// Called with the values a child window hands back when it closes.
	/// </summary>
	public delegate Result EventDelegate(params object[] p_Returns);

	/// <summary>
	/// A command for the browser, rendered once as script.
	/// </summary>
	public abstract class Command
	{
		/// <summary>The script that carries the command out.</summary>
		public abstract string ToScript();

		/// <summary>Text as a quoted JavaScript string.</summary>
		protected static string Quote(string p_strText)
		{
			return HttpUtility.JavaScriptStringEncode(Converter.CastToString(p_strText), true);
		}
	}

	/// <summary>
	/// Shows a message box.
	/// </summary>
	public class CmdShowMessageBox : Command
	{
		/// <summary>Kinds of message box.</summary>
		public enum MessageBoxType
		{
			Information,
			Warning,
			Error
		}

		private readonly string m_strText;
		private readonly MessageBoxType m_Type;

		/// <summary>Creates the command for the text.</summary>
		public CmdShowMessageBox(string p_strText, MessageBoxType p_Type)
		{
			m_strText = p_strText;
			m_Type = p_Type;
		}

		/// <summary>An alert headed by the kind of message.</summary>
		public override string ToScript()
		{
			return "wxMessage(" + Quote(m_Type.ToString()) + "," + Quote(m_strText) + ");";
		}
	}

	/// <summary>
	/// Moves the focus to a control.
	/// </summary>
	public class CmdSetFocus : Command
	{
		private readonly string m_strControlID;

		/// <summary>Creates the command for the control.</summary>
		public CmdSetFocus(string p_strControlID)
		{
			m_strControlID = p_strControlID;
		}

		/// <summary>Focuses the control.</summary>
		public override string ToScript()
		{
			return "wxFocus(" + Quote(m_strControlID) + ");";
		}
	}

	/// <summary>
	/// Shows a validation message beside a control.
	/// </summary>
	public class CmdSetValidationMsg : Command
	{
		private readonly string m_strControlID;
		private readonly string m_strMessage;

		/// <summary>Creates the command for the control and the message.</summary>
		public CmdSetValidationMsg(string p_strControlID, string p_strMessage)
		{
			m_strControlID = p_strControlID;
			m_strMessage = p_strMessage;
		}

		/// <summary>Writes the message into the control's message area.</summary>
		public override string ToScript()
		{
			return "wxValidation(" + Quote(m_strControlID) + "," + Quote(m_strMessage) + ");";
		}
	}

	internal class CmdWindow : Command
	{
		private readonly string m_strScript;

		internal CmdWindow(string p_strScript)
		{
			m_strScript = p_strScript;
		}

		internal static CmdWindow Open(string p_strUrl, int p_iWidth, int p_iHeight)
		{
			return new CmdWindow("window.open(" + Quote(p_strUrl) + ",\"_blank\",\"width=" + p_iWidth + ",height=" + p_iHeight + "\");");
		}

		internal static CmdWindow Close(string p_strOpenerUrl)
		{
			return new CmdWindow((p_strOpenerUrl == null ? "" : "if(window.opener){window.opener.location.href=" + Quote(p_strOpenerUrl) + ";}") + "window.close();");
		}

		public override string ToScript()
		{
			return m_strScript;
		}
	}
}
