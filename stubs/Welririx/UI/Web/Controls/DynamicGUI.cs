// Stand-in for the application framework: Welririx.UI.Web.Controls, DynamicGUI, which adds text templates and
// labels to a group area at run time under a current parent control.
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// Builds controls into a group area. New controls go under the current parent: the group area
	/// itself, or a control inside it chosen by id.
	/// </summary>
	public class DynamicGUI
	{
		/// <summary>Alignment of a label's text.</summary>
		public enum ControlAlignment
		{
			Default,
			Left
		}

		/// <summary>Indentation of a text template.</summary>
		public enum ControlIndentation
		{
			None,
			Left
		}

		#region Variables & Types.
		/// <summary>Result code when the parent to add to is not found.</summary>
		public const long NOTFOUNDParent = 1L;
		private readonly GroupArea m_DefaultParent;
		private Control m_Parent;
		#endregion

		/// <summary>Builds into the group area.</summary>
		public DynamicGUI(GroupArea p_DefaultParent)
		{
			m_DefaultParent = p_DefaultParent;
			m_Parent = p_DefaultParent;
		}

		/// <summary>Makes the group area the parent again.</summary>
		public void SetToDefaultParent()
		{
			m_Parent = m_DefaultParent;
		}

		/// <summary>Makes the control with the id (the group area or one inside it) the parent.</summary>
		public void SetParent(string p_strID)
		{
			m_Parent = m_DefaultParent.ID == p_strID ? m_DefaultParent : Page.FindIn(m_DefaultParent, p_strID);
		}

		/// <summary>Adds a text template of the width, on a line of its own when p_bNewLine.</summary>
		public Result AddTextTemplate(string p_strID, string p_strFormat, int p_iWidth, bool p_bNewLine)
		{
			TextTemplate l_Template = new TextTemplate();
			l_Template.ID = p_strID;
			l_Template.Format = p_strFormat;
			l_Template.Width = p_iWidth;
			l_Template.NewLine = p_bNewLine;
			return Add(l_Template);
		}

		/// <summary>Adds a label whose text is encoded.</summary>
		public Result AddLabel(string p_strID, string p_strText)
		{
			return AddLabel(p_strID, p_strText, NullDefault.StringDefault, false, ControlAlignment.Default, true, NullDefault.IntDefault, NullDefault.StringDefault);
		}

		/// <summary>
		/// Adds a label; p_strInfoViewer names the applet method a click calls, p_bSetInnerHtml
		/// renders the text as HTML, p_bWrap lets the text wrap.
		/// </summary>
		public Result AddLabel(string p_strID, string p_strText, string p_strInfoViewer, bool p_bSetInnerHtml,
			ControlAlignment p_Alignment, bool p_bWrap, int p_iWidth, string p_strToolTip)
		{
			Label l_Label = new Label();
			l_Label.ID = p_strID;
			l_Label.Text = p_strText;
			l_Label.InfoViewer = p_strInfoViewer;
			l_Label.SetInnerHtml = p_bSetInnerHtml;
			l_Label.ToolTip = p_strToolTip;
			if (p_iWidth != NullDefault.IntDefault)
			{
				l_Label.Width = p_iWidth;
			}
			return AddLabel(l_Label, p_Alignment, p_bWrap);
		}

		/// <summary>Adds the label with the alignment.</summary>
		public Result AddLabel(Label p_Label, ControlAlignment p_Alignment, bool p_bWrap)
		{
			if (p_Alignment == ControlAlignment.Left)
			{
				p_Label.Style.Add("text-align", "left");
			}
			if (!p_bWrap)
			{
				p_Label.Style.Add("white-space", "nowrap");
			}
			return Add(p_Label);
		}

		/// <summary>Adds a text template holding one label, and leaves the parent where it was.</summary>
		public Result AddTextTemplateAndLabel(string p_strTemplateID, string p_strLabelID, string p_strText, int p_iWidth, ControlIndentation p_Indentation)
		{
			Result l_result = Result.Success;
			Control l_Parent = m_Parent;
			l_result += AddTextTemplate(p_strTemplateID, "{0}", p_iWidth, true);
			if (l_result.IsSuccess)
			{
				TextTemplate l_Template = Page.FindIn(m_DefaultParent, p_strTemplateID) as TextTemplate;
				if (p_Indentation == ControlIndentation.Left)
				{
					l_Template.Style.Add("padding-left", "16px");
				}
				m_Parent = l_Template;
				l_result += AddLabel(p_strLabelID, p_strText);
			}
			m_Parent = l_Parent;
			return l_result;
		}

		private Result Add(Control p_Control)
		{
			if (m_Parent == null)
			{
				return new Result(this, NOTFOUNDParent, ResultSeverity.Error, "No parent control to add " + p_Control.ID + " to.");
			}
			m_Parent.Controls.Add(p_Control);
			return Result.Success;
		}
	}
}
