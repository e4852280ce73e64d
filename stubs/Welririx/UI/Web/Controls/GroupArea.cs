// Stand-in for the application framework: Welririx.UI.Web.Controls, the group area (a titled box whose
// positioned controls lie in a grid of columns and rows) and the tab pane.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Welririx.UI.Web.InfoViewers;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A titled box of controls.
	/// </summary>
	public class GroupArea : AppletControl
	{
		/// <summary>Layouts of a group area.</summary>
		public enum AutoLayoutStyle
		{
			Flow,
			Grid
		}

		private readonly PositionedControlCollection m_PositionedControls;

		public GroupArea()
		{
			m_PositionedControls = new PositionedControlCollection(this);
		}

		public string Title { get; set; }
		/// <summary>Path of the title's icon, from the application root.</summary>
		public string IconUrl { get; set; }
		public bool FollowsBottomEdge { get; set; }
		public bool FollowsRightEdge { get; set; }
		public AutoLayoutStyle LayoutStyle { get; set; }

		/// <summary>The controls of the area, with their column and row when they have one.</summary>
		public PositionedControlCollection PositionedControls
		{
			get { return m_PositionedControls; }
		}

		protected override void Render(HtmlTextWriter p_Writer)
		{
			RenderBeginTag(p_Writer, "fieldset", FollowsRightEdge ? ";box-sizing:border-box;width:100%" : "");
			if (!string.IsNullOrEmpty(Title) || !string.IsNullOrEmpty(IconUrl))
			{
				p_Writer.RenderBeginTag(HtmlTextWriterTag.Legend);
				if (!string.IsNullOrEmpty(IconUrl))
				{
					p_Writer.Write("<img alt=\"\" src=\"" + HttpUtility.HtmlAttributeEncode(VirtualPathUtility.ToAbsolute("~/") + HttpUtility.UrlPathEncode(IconUrl)) + "\" /> ");
				}
				p_Writer.WriteEncodedText(Title ?? string.Empty);
				p_Writer.RenderEndTag();
			}
			int l_iRows = -1;
			foreach (Control l_Child in Controls)
			{
				int[] l_Position = m_PositionedControls.PositionOf(l_Child);
				if (l_Position == null)
				{
					l_Child.RenderControl(p_Writer);
				}
				else if (l_Position[1] > l_iRows)
				{
					l_iRows = l_Position[1];
				}
			}
			if (l_iRows >= 0)
			{
				p_Writer.Write("<table>");
				for (int l_iRow = 0; l_iRow <= l_iRows; l_iRow++)
				{
					p_Writer.Write("<tr style=\"vertical-align:top\">");
					for (int l_iColumn = 0; l_iColumn <= m_PositionedControls.LastColumn; l_iColumn++)
					{
						p_Writer.Write("<td>");
						foreach (Control l_Child in m_PositionedControls.At(l_iColumn, l_iRow))
						{
							l_Child.RenderControl(p_Writer);
						}
						p_Writer.Write("</td>");
					}
					p_Writer.Write("</tr>");
				}
				p_Writer.Write("</table>");
			}
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// The controls of a group area and the column and row of those placed at one.
	/// </summary>
	public class PositionedControlCollection
	{
		private readonly GroupArea m_Owner;
		private readonly Dictionary<Control, int[]> m_Positions = new Dictionary<Control, int[]>();

		internal PositionedControlCollection(GroupArea p_Owner)
		{
			m_Owner = p_Owner;
		}

		internal int LastColumn { get; private set; }

		/// <summary>Adds the control after the others.</summary>
		public void Add(Control p_Control)
		{
			m_Owner.Controls.Add(p_Control);
		}

		/// <summary>Takes the control out of the area.</summary>
		public void Remove(Control p_Control)
		{
			m_Positions.Remove(p_Control);
			m_Owner.Controls.Remove(p_Control);
		}

		/// <summary>Adds the control at the column and row.</summary>
		public void AddAtPosition(Control p_Control, int p_iColumn, int p_iRow)
		{
			m_Positions[p_Control] = new int[] { p_iColumn, p_iRow };
			if (p_iColumn > LastColumn)
			{
				LastColumn = p_iColumn;
			}
			m_Owner.Controls.Add(p_Control);
		}

		internal int[] PositionOf(Control p_Control)
		{
			int[] l_Position;
			return m_Positions.TryGetValue(p_Control, out l_Position) ? l_Position : null;
		}

		internal IEnumerable<Control> At(int p_iColumn, int p_iRow)
		{
			foreach (Control l_Child in m_Owner.Controls)
			{
				int[] l_Position = PositionOf(l_Child);
				if (l_Position != null && l_Position[0] == p_iColumn && l_Position[1] == p_iRow)
				{
					yield return l_Child;
				}
			}
		}
	}

	/// <summary>
	/// Tabs that call applet methods with the viewer's key, over the view that FillTab loaded.
	/// </summary>
	public class TabPane : AppletControl
	{
		private Control m_View;

		internal void Fill(Control p_View)
		{
			if (m_View != null)
			{
				Controls.Remove(m_View);
			}
			m_View = p_View;
			Controls.Add(p_View);
		}

		protected override void Render(HtmlTextWriter p_Writer)
		{
			Page l_Page = Page as Page;
			InfoViewerApplet l_Viewer = l_Page == null || l_Page.Window == null ? null : l_Page.Window.Applet as InfoViewerApplet;
			string l_strKey = l_Viewer == null ? null : System.Convert.ToString(l_Viewer.InfoKey);
			RenderBeginTag(p_Writer, "div", "");
			p_Writer.Write("<div>");
			foreach (Control l_Child in Controls)
			{
				Tab l_Tab = l_Child as Tab;
				if (l_Tab != null)
				{
					p_Writer.Write("<a href=\"#\" id=\"" + l_Tab.ID + "\" style=\"margin-right:12px\" onclick=\""
						+ HttpUtility.HtmlAttributeEncode(PostScript(l_Tab.Handler, ID, l_strKey)) + "\">"
						+ HttpUtility.HtmlEncode(l_Tab.Text) + "</a>");
				}
			}
			p_Writer.Write("</div><div>");
			if (m_View != null)
			{
				m_View.RenderControl(p_Writer);
			}
			p_Writer.Write("</div>");
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// One tab of a tab pane: its text and the applet method it calls.
	/// </summary>
	public class Tab : AppletControl
	{
		public string Text { get; set; }
		public string Handler { get; set; }
	}
}
