// Stand-in for the application framework: Welririx.UI.Web.Controls, the page base of applet windows. ASP.NET
// builds the page from its markup on the window's first request; the page then runs the applet's InitialLoad and
// stays with the window, so every later request renders this same object.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.Logging;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// The page of an applet window.
	/// </summary>
	public class Page : System.Web.UI.Page
	{
		#region Variables & Types.
		private const string m_SCRIPT =
			"function wxPost(h,s,a){var f=document.getElementById('wxForm');f.__handler.value=h;f.__source.value=s;f.__args.value=a;f.submit();}"
			+ "function wxMessage(k,t){alert(k+': '+t);}"
			+ "function wxFocus(c){var e=document.getElementById(c);if(e){e.focus();}}"
			+ "function wxValidation(c,t){var e=document.getElementById(c+'_msg');if(e){e.textContent=t;}}";
		private readonly List<Command> m_Commands = new List<Command>();
		private AppletWindow m_Window;
		private Page m_Shown;
		#endregion

		/// <summary>The window the page belongs to.</summary>
		public AppletWindow Window
		{
			get { return m_Window; }
		}

		/// <summary>Adds a command that the next rendering runs once.</summary>
		public Result AddCommand(Command p_Command)
		{
			m_Commands.Add(p_Command);
			return Result.Success;
		}

		/// <summary>The control with the id anywhere in the page, user controls included.</summary>
		public override Control FindControl(string p_strID)
		{
			return FindIn(this, p_strID);
		}

		internal static Control FindIn(Control p_Root, string p_strID)
		{
			foreach (Control l_Child in p_Root.Controls)
			{
				Control l_Found = l_Child.ID == p_strID ? l_Child : FindIn(l_Child, p_strID);
				if (l_Found != null)
				{
					return l_Found;
				}
			}
			return null;
		}

		internal List<T> FindAll<T>() where T : Control
		{
			List<T> l_Found = new List<T>();
			CollectIn(this, l_Found);
			return l_Found;
		}

		private static void CollectIn<T>(Control p_Root, List<T> p_Found) where T : Control
		{
			foreach (Control l_Child in p_Root.Controls)
			{
				if (l_Child is T)
				{
					p_Found.Add((T)l_Child);
				}
				CollectIn(l_Child, p_Found);
			}
		}

		/// <summary>
		/// On the window's first request the page joins its window and runs the applet's
		/// InitialLoad; on a later one it shows the page the window already has.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			AppletWindow l_Window = AppletWindow.Find(Converter.CastToInt(Request.QueryString["w"]));
			if (l_Window != null && l_Window.Page != null)
			{
				m_Shown = l_Window.Page;
			}
			else if (l_Window != null)
			{
				m_Window = l_Window;
				m_Shown = this;
				Result l_result;
				try
				{
					l_result = l_Window.Applet.Load(this);
				}
				catch (Exception l_exc)
				{
					Log.Write(l_exc);
					l_result = new Result(this, VisualApplet.FAILEDFramework, ResultSeverity.Error, l_exc.Message);
				}
				if (!l_result.IsSuccess)
				{
					AddCommand(new CmdShowMessageBox(l_result.Description, CmdShowMessageBox.MessageBoxType.Error));
				}
			}
		}

		protected override void Render(HtmlTextWriter p_Writer)
		{
			if (m_Shown == null)
			{
				Response.StatusCode = 404;
				p_Writer.Write("<!DOCTYPE html><html><body><p>This window is closed or has expired.</p></body></html>");
			}
			else
			{
				m_Shown.RenderWindow(p_Writer);
			}
		}

		internal void RenderWindow(HtmlTextWriter p_Writer)
		{
			foreach (EditBox l_EditBox in FindAll<EditBox>())
			{
				if (!string.IsNullOrEmpty(l_EditBox.Bind))
				{
					l_EditBox.ReadFromComponent(m_Window.Applet.Components);
				}
			}
			p_Writer.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>" + HttpUtility.HtmlEncode(m_Window.Title)
				+ "</title><script>" + m_SCRIPT + "</script></head><body>\n<form id=\"wxForm\" method=\"post\" action=\""
				+ m_Window.EngineAddress + "\"><input type=\"hidden\" name=\"__handler\" /><input type=\"hidden\" name=\"__source\" />"
				+ "<input type=\"hidden\" name=\"__args\" />\n");
			RenderChildren(p_Writer);
			p_Writer.Write("\n</form>\n<script>\n");
			foreach (Command l_Command in m_Commands)
			{
				p_Writer.Write(l_Command.ToScript() + "\n");
			}
			m_Commands.Clear();
			p_Writer.Write("</script></body></html>");
		}
	}

	/// <summary>
	/// The page of an info viewer window.
	/// </summary>
	public class InfoViewerPage : Page
	{
	}
}
