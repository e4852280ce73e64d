// Stand-in for the application framework: Welririx.UI.Web.Controls, the common base of its controls and the
// simple ones: Label, Button, TextTemplate, UserControlContainer, NavigationBar.
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A control that renders plain HTML with its ID, tool tip, size and style.
	/// </summary>
	[ParseChildren(false), PersistChildren(true)]
	public abstract class AppletControl : WebControl
	{
		/// <summary>Opens the tag with the control's own attributes.</summary>
		protected void RenderBeginTag(HtmlTextWriter p_Writer, string p_strTag, string p_strExtraStyle)
		{
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Id, ID);
			if (!string.IsNullOrEmpty(ToolTip))
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
			}
			string l_strStyle = Convert.ToString(Style.Value) + p_strExtraStyle;
			if (!Width.IsEmpty)
			{
				l_strStyle += ";width:" + Width;
			}
			if (!Height.IsEmpty)
			{
				l_strStyle += ";height:" + Height;
			}
			if (l_strStyle.Length > 0)
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Style, l_strStyle.TrimStart(';'));
			}
			p_Writer.RenderBeginTag(p_strTag);
		}

		internal static string PostScript(string p_strHandler, string p_strSource, string p_strArgs)
		{
			return "wxPost(" + HttpUtility.JavaScriptStringEncode(p_strHandler, true) + ","
				+ HttpUtility.JavaScriptStringEncode(p_strSource, true) + ","
				+ HttpUtility.JavaScriptStringEncode(Convert.ToString(p_strArgs), true) + ");return false;";
		}

		internal static string RenderToString(Control p_Control)
		{
			StringWriter l_Text = new StringWriter();
			p_Control.RenderControl(new HtmlTextWriter(l_Text));
			return l_Text.ToString();
		}
	}

	/// <summary>
	/// Text, encoded unless SetInnerHtml; with InfoViewer set it is a link that calls that applet
	/// method.
	/// </summary>
	public class Label : AppletControl
	{
		public string Text { get; set; }
		/// <summary>Renders Text as HTML rather than as text.</summary>
		public bool SetInnerHtml { get; set; }
		/// <summary>Applet method that a click calls.</summary>
		public string InfoViewer { get; set; }

		protected override void Render(HtmlTextWriter p_Writer)
		{
			RenderBeginTag(p_Writer, "span", "");
			if (!string.IsNullOrEmpty(InfoViewer))
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Onclick, PostScript(InfoViewer, ID, null));
				p_Writer.RenderBeginTag(HtmlTextWriterTag.A);
			}
			p_Writer.Write(SetInnerHtml ? Text : HttpUtility.HtmlEncode(Text));
			if (!string.IsNullOrEmpty(InfoViewer))
			{
				p_Writer.RenderEndTag();
			}
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// A button that calls the applet method Handler.
	/// </summary>
	public class Button : AppletControl
	{
		public string Text { get; set; }
		public string Handler { get; set; }

		protected override void Render(HtmlTextWriter p_Writer)
		{
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Type, "button");
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Onclick, PostScript(Handler, ID, null));
			RenderBeginTag(p_Writer, "input", "");
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// A line whose Format places the HTML of its child controls at {0}, {1}, …
	/// </summary>
	public class TextTemplate : AppletControl
	{
		public string Format { get; set; }
		/// <summary>A line of its own (a block) rather than inline.</summary>
		public bool NewLine { get; set; }

		protected override void Render(HtmlTextWriter p_Writer)
		{
			List<object> l_Parts = new List<object>();
			foreach (Control l_Child in Controls)
			{
				if (!(l_Child is LiteralControl))
				{
					l_Parts.Add(RenderToString(l_Child));
				}
			}
			while (l_Parts.Count < 10)
			{
				l_Parts.Add(string.Empty);
			}
			RenderBeginTag(p_Writer, NewLine ? "div" : "span", "");
			p_Writer.Write(string.Format(Format ?? "{0}", l_Parts.ToArray()));
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// The place that SwapView fills with a user control.
	/// </summary>
	public class UserControlContainer : AppletControl
	{
		protected override void Render(HtmlTextWriter p_Writer)
		{
			RenderBeginTag(p_Writer, "div", "");
			RenderChildren(p_Writer);
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// A bar of buttons.
	/// </summary>
	public class NavigationBar : AppletControl
	{
		protected override void Render(HtmlTextWriter p_Writer)
		{
			RenderBeginTag(p_Writer, "div", ";margin:4px 0");
			RenderChildren(p_Writer);
			p_Writer.RenderEndTag();
		}
	}
}
