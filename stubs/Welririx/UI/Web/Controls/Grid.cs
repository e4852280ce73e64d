// Stand-in for the application framework: Welririx.UI.Web.Controls, the grid of data rows and the state of its
// selection.
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// Rows of a data table. A click on a row's link (LinkColumn, else the first column) selects the
	/// row and calls the applet method Handler; KeyColumn is the row's key and is not shown.
	/// </summary>
	public class Grid : AppletControl
	{
		private DataTable m_Data = new DataTable();

		public Grid()
		{
			SelectedIndex = -1;
		}

		public string KeyColumn { get; set; }
		public string LinkColumn { get; set; }
		public string Handler { get; set; }
		/// <summary>Column headings, separated by commas, in the order of the shown columns.</summary>
		public string Captions { get; set; }

		internal int SelectedIndex { get; set; }

		/// <summary>Shows the table's rows, after those shown already when p_bAppend is true.</summary>
		public Result AddData(DataTable p_Data, bool p_bAppend)
		{
			if (p_bAppend && m_Data.Columns.Count > 0)
			{
				m_Data.Merge(p_Data);
			}
			else
			{
				m_Data = p_Data.Copy();
			}
			SelectedIndex = -1;
			return Result.Success;
		}

		internal GridState State
		{
			get
			{
				GridState l_State = new GridState();
				if (SelectedIndex >= 0 && SelectedIndex < m_Data.Rows.Count)
				{
					DataRow l_Row = m_Data.Rows[SelectedIndex];
					GridState.GridRow l_GridRow = new GridState.GridRow();
					foreach (DataColumn l_Column in m_Data.Columns)
					{
						l_GridRow.Cells[l_Column.ColumnName] = new GridState.GridCell(l_Row[l_Column]);
					}
					l_State.SelectedRows.Add(l_GridRow);
					l_State.SelectedKey = m_Data.Columns.Contains(Converter.CastToString(KeyColumn)) ? l_Row[KeyColumn] : null;
				}
				return l_State;
			}
		}

		protected override void Render(HtmlTextWriter p_Writer)
		{
			List<DataColumn> l_Shown = new List<DataColumn>();
			foreach (DataColumn l_Column in m_Data.Columns)
			{
				if (l_Column.ColumnName != KeyColumn)
				{
					l_Shown.Add(l_Column);
				}
			}
			string[] l_Captions = Converter.CastToString(Captions).Split(',');
			p_Writer.Write("<input type=\"hidden\" id=\"" + ID + "_row\" name=\"" + ID + "\" value=\"" + SelectedIndex + "\" />");
			RenderBeginTag(p_Writer, "table", ";border-collapse:collapse");
			p_Writer.Write("<tr>");
			for (int i = 0; i < l_Shown.Count; i++)
			{
				p_Writer.Write("<th>" + HttpUtility.HtmlEncode(i < l_Captions.Length && l_Captions[i].Length > 0 ? l_Captions[i] : l_Shown[i].ColumnName) + "</th>");
			}
			p_Writer.Write("</tr>");
			string l_strLinkColumn = string.IsNullOrEmpty(LinkColumn) && l_Shown.Count > 0 ? l_Shown[0].ColumnName : LinkColumn;
			for (int l_iRow = 0; l_iRow < m_Data.Rows.Count; l_iRow++)
			{
				p_Writer.Write("<tr>");
				foreach (DataColumn l_Column in l_Shown)
				{
					string l_strText = HttpUtility.HtmlEncode(Converter.CastToString(m_Data.Rows[l_iRow][l_Column]));
					if (l_Column.ColumnName == l_strLinkColumn && !string.IsNullOrEmpty(Handler))
					{
						l_strText = "<a href=\"#\" onclick=\"document.getElementById('" + ID + "_row').value=" + l_iRow + ";"
							+ HttpUtility.HtmlAttributeEncode(PostScript(Handler, ID, null)) + "\">" + l_strText + "</a>";
					}
					p_Writer.Write("<td>" + l_strText + "</td>");
				}
				p_Writer.Write("</tr>");
			}
			p_Writer.RenderEndTag();
		}
	}

	/// <summary>
	/// The selected rows of a grid and the selected row's key.
	/// </summary>
	public class GridState
	{
		private readonly List<GridRow> m_SelectedRows = new List<GridRow>();

		/// <summary>A cell's value.</summary>
		public class GridCell
		{
			internal GridCell(object p_Value)
			{
				Value = p_Value;
			}

			public object Value { get; private set; }
		}

		/// <summary>A row's cells by column name.</summary>
		public class GridRow
		{
			private readonly Dictionary<string, GridCell> m_Cells = new Dictionary<string, GridCell>();

			public Dictionary<string, GridCell> Cells
			{
				get { return m_Cells; }
			}
		}

		public List<GridRow> SelectedRows
		{
			get { return m_SelectedRows; }
		}

		/// <summary>The key column's value in the selected row.</summary>
		public object SelectedKey { get; internal set; }
	}
}
