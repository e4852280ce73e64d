// Stand-in for the application framework: Welririx.Core.UPEProcessor, the engine at /Applet.ashx. It starts
// applets, and runs the events that a window posts: the posted values go into the controls and, through each edit
// box's Bind path, into the applet's components; then the handler runs and the window is rendered again.
using System;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Welririx.Core.Components;
using Welririx.Logging;
using Welririx.Security.Authentication;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.InfoViewers;

namespace Welririx.Core.UPEProcessor
{
	/// <summary>
	/// Start: GET ?user=&amp;applet=&amp;key=[&amp;keys=]. Event: POST ?w= with the inputs,
	/// __handler, __source and __args. GET ?w= renders the window again.
	/// </summary>
	public class AppletHandler : IHttpHandler, IRequiresSessionState
	{
		public bool IsReusable
		{
			get { return false; }
		}

		public void ProcessRequest(HttpContext p_Context)
		{
			p_Context.Response.ContentType = "text/html";
			try
			{
				if (p_Context.Request.QueryString["w"] == null)
				{
					Start(p_Context);
				}
				else
				{
					RunEvent(p_Context);
				}
			}
			catch (Exception l_exc)
			{
				Log.Write(l_exc);
				WriteMessage(p_Context, 500, "The request failed: " + l_exc.Message);
			}
		}

		private void Start(HttpContext p_Context)
		{
			HttpRequest l_Request = p_Context.Request;
			Type l_Type = ComponentFactory.FindType(l_Request.QueryString["applet"]);
			VisualApplet l_Applet = l_Type == null ? null : ComponentFactory.Create(l_Type, null) as VisualApplet;
			if (l_Applet == null)
			{
				WriteMessage(p_Context, 404, "No applet named " + l_Request.QueryString["applet"] + ".");
				return;
			}
			if (l_Applet is InfoViewerApplet)
			{
				((InfoViewerApplet)l_Applet).SetKeys(l_Request.QueryString["keys"]);
			}
			object l_Key = l_Request.QueryString["key"];
			int l_iKey;
			if (l_Key != null && int.TryParse((string)l_Key, out l_iKey))
			{
				l_Key = l_iKey;
			}
			Result l_result = l_Applet.Start(new User(Converter.CastToInt(l_Request.QueryString["user"])), null, null, new object[] { l_Key });
			if (l_Applet.Window != null)
			{
				p_Context.Response.Redirect(l_Applet.Window.PageAddress, false);
			}
			else
			{
				WriteMessage(p_Context, l_result.IsSuccess ? 200 : 400,
					l_result.Description.Length > 0 ? l_result.Description : "No window was opened.");
			}
		}

		private void RunEvent(HttpContext p_Context)
		{
			HttpRequest l_Request = p_Context.Request;
			AppletWindow l_Window = AppletWindow.Find(Converter.CastToInt(l_Request.QueryString["w"]));
			if (l_Window == null)
			{
				WriteMessage(p_Context, 404, "This window is closed or has expired.");
				return;
			}
			if (l_Window.Page == null)
			{
				p_Context.Response.Redirect(l_Window.PageAddress, false);
				return;
			}
			string l_strHandler = l_Request.Form["__handler"];
			if (!string.IsNullOrEmpty(l_strHandler))
			{
				VisualApplet l_Applet = l_Window.Applet;
				l_Applet.VContext = new ViewContext(l_Request.Form["__source"]);
				foreach (string l_strName in l_Request.Form.AllKeys)
				{
					if (l_strName != null && !l_strName.StartsWith("__"))
					{
						string l_strValue = l_Request.Form[l_strName];
						l_Applet.VContext.ControlValues[l_strName] = l_strValue;
						Control l_Control = l_Window.Page.FindControl(l_strName);
						if (l_Control is EditBox)
						{
							((EditBox)l_Control).Text = l_strValue;
							((EditBox)l_Control).WriteToComponent(l_Applet.Components);
						}
						else if (l_Control is Grid)
						{
							((Grid)l_Control).SelectedIndex = string.IsNullOrEmpty(l_strValue) ? -1 : Converter.CastToInt(l_strValue);
						}
					}
				}
				Result l_result;
				try
				{
					l_result = Dispatch(l_Applet, l_strHandler, l_Request.Form["__args"]);
				}
				catch (Exception l_exc)
				{
					Log.Write(l_exc);
					l_result = new Result(this, VisualApplet.FAILEDFramework, ResultSeverity.Error, l_exc.Message);
				}
				if (!l_result.IsSuccess)
				{
					l_Window.Page.AddCommand(new CmdShowMessageBox(l_result.Description, CmdShowMessageBox.MessageBoxType.Error));
				}
			}
			l_Window.Page.RenderWindow(new HtmlTextWriter(p_Context.Response.Output));
		}

		private Result Dispatch(VisualApplet p_Applet, string p_strHandler, string p_strArgs)
		{
			InfoViewerApplet l_Viewer = p_Applet as InfoViewerApplet;
			if (l_Viewer != null && (p_strHandler == "InfoPreviousButtonClicked" || p_strHandler == "InfoNextButtonClicked"))
			{
				return l_Viewer.Navigate(p_strHandler == "InfoPreviousButtonClicked" ? -1 : 1);
			}
			foreach (MethodInfo l_Method in p_Applet.GetType().GetMethods())
			{
				ParameterInfo[] l_Parameters = l_Method.GetParameters();
				if (l_Method.Name == p_strHandler && l_Method.ReturnType == typeof(Result))
				{
					if (l_Parameters.Length == 0)
					{
						return (Result)p_Applet.Invoke(l_Method, null);
					}
					if (l_Parameters.Length == 1 && l_Parameters[0].ParameterType == typeof(object[]))
					{
						string[] l_Args = Converter.CastToString(p_strArgs).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						return (Result)p_Applet.Invoke(l_Method, new object[] { Array.ConvertAll(l_Args, l_strArg => (object)l_strArg) });
					}
				}
			}
			return new Result(this, VisualApplet.FAILEDFramework, ResultSeverity.Error, "The window has no handler " + p_strHandler + ".");
		}

		private static void WriteMessage(HttpContext p_Context, int p_iStatus, string p_strMessage)
		{
			p_Context.Response.StatusCode = p_iStatus;
			p_Context.Response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>Applet</title></head><body><p>"
				+ HttpUtility.HtmlEncode(p_strMessage) + "</p></body></html>");
		}
	}
}
