// Stand-in for the application framework: Welririx.UI.Web.Controls, the edit box: a labelled text input bound
// through its Bind path to a property of a CompList component, with its format rules.
using System;
using System.Globalization;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A labelled text box. Text change and popup button call the applet methods that
	/// TextChangeHandler and PopupHandler name.
	/// </summary>
	public class EditBox : AppletControl
	{
		/// <summary>Formats a box accepts.</summary>
		public enum TextFormats
		{
			Text,
			Numeric,
			Decimal,
			Double,
			Currency,
			Date
		}

		#region Properties
		public string Text { get; set; }
		public TextFormats FormatType { get; set; }
		public int MaxLength { get; set; }
		/// <summary>Smallest number the box accepts.</summary>
		public string RangeMinValid { get; set; }
		public short DecimalPlaces { get; set; }
		public bool HasPopupButton { get; set; }
		public bool Required { get; set; }
		public string LabelText { get; set; }
		public string LabelTip { get; set; }
		public Unit LabelOffset { get; set; }
		/// <summary>CompList id and property path, e.g. DepositCharge.Amount.</summary>
		public string Bind { get; set; }
		/// <summary>Applet method that a change of the text calls.</summary>
		public string TextChangeHandler { get; set; }
		/// <summary>Applet method that the popup button calls.</summary>
		public string PopupHandler { get; set; }
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter p_Writer)
		{
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Style, Convert.ToString(Style.Value) + ";display:block;margin:2px 0");
			p_Writer.RenderBeginTag(HtmlTextWriterTag.Span);
			if (!string.IsNullOrEmpty(LabelText))
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.For, ID);
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Title, Converter.CastToString(LabelTip));
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Style, "display:inline-block;min-width:" + (LabelOffset.IsEmpty ? "90px" : LabelOffset.ToString()));
				p_Writer.RenderBeginTag(HtmlTextWriterTag.Label);
				p_Writer.WriteEncodedText(LabelText);
				p_Writer.RenderEndTag();
			}
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Name, ID);
			p_Writer.AddAttribute(HtmlTextWriterAttribute.Value, Converter.CastToString(Text));
			if (MaxLength > 0)
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Maxlength, MaxLength.ToString());
			}
			if (!Enabled)
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
			}
			if (!string.IsNullOrEmpty(TextChangeHandler))
			{
				p_Writer.AddAttribute(HtmlTextWriterAttribute.Onchange, PostScript(TextChangeHandler, ID, null));
			}
			RenderBeginTag(p_Writer, "input", "");
			p_Writer.RenderEndTag();
			if (HasPopupButton && !string.IsNullOrEmpty(PopupHandler))
			{
				p_Writer.Write("<input type=\"button\" value=\"...\" onclick=\"" + System.Web.HttpUtility.HtmlAttributeEncode(PostScript(PopupHandler, ID, null)) + "\" />");
			}
			p_Writer.Write("<span class=\"wxmsg\" style=\"color:red\" id=\"" + ID + "_msg\"></span>");
			p_Writer.RenderEndTag();
		}
		#endregion

		#region Validation and binding
		internal string Validate()
		{
			string l_strText = Converter.CastToString(Text).Trim();
			string l_strName = string.IsNullOrEmpty(LabelText) ? ID : LabelText;
			decimal l_decValue;
			DateTime l_dtValue;
			if (!Enabled || l_strText.Length == 0)
			{
				return Enabled && Required ? l_strName + " is required." : null;
			}
			if (MaxLength > 0 && l_strText.Length > MaxLength)
			{
				return l_strName + " takes at most " + MaxLength + " characters.";
			}
			if (FormatType == TextFormats.Date)
			{
				return DateTime.TryParse(l_strText, out l_dtValue) ? null : l_strName + " is not a valid date.";
			}
			if (FormatType != TextFormats.Text)
			{
				if (!decimal.TryParse(l_strText, NumberStyles.Any, CultureInfo.CurrentCulture, out l_decValue))
				{
					return l_strName + " is not a valid number.";
				}
				if (!string.IsNullOrEmpty(RangeMinValid) && l_decValue < decimal.Parse(RangeMinValid, CultureInfo.InvariantCulture))
				{
					return l_strName + " must be at least " + RangeMinValid + ".";
				}
			}
			return null;
		}

		private bool ResolveBind(CompList p_CompList, out object p_Target, out PropertyInfo p_Property)
		{
			string[] l_Parts = Converter.CastToString(Bind).Split('.');
			p_Target = p_CompList.GetByID(l_Parts[0]);
			p_Property = null;
			for (int i = 1; i < l_Parts.Length && p_Target != null; i++)
			{
				p_Property = p_Target.GetType().GetProperty(l_Parts[i]);
				if (i < l_Parts.Length - 1)
				{
					p_Target = p_Property == null ? null : p_Property.GetValue(p_Target, null);
				}
			}
			return p_Target != null && p_Property != null && l_Parts.Length > 1;
		}

		internal void WriteToComponent(CompList p_CompList)
		{
			object l_Target;
			PropertyInfo l_Property;
			if (ResolveBind(p_CompList, out l_Target, out l_Property) && l_Property.CanWrite)
			{
				string l_strText = Converter.CastToString(Text).Trim();
				Type l_Type = l_Property.PropertyType;
				decimal l_decValue = NullDefault.DecimalDefault;
				DateTime l_dtValue = NullDefault.DateTimeDefault;
				if (l_Type == typeof(string))
				{
					l_Property.SetValue(l_Target, Converter.CastToString(Text), null);
				}
				else if (l_Type == typeof(bool))
				{
					l_Property.SetValue(l_Target, Converter.StringToBoolean(l_strText), null);
				}
				else if (l_Type == typeof(DateTime))
				{
					if (l_strText.Length == 0 || DateTime.TryParse(l_strText, out l_dtValue))
					{
						l_Property.SetValue(l_Target, l_strText.Length == 0 ? NullDefault.DateTimeDefault : l_dtValue, null);
					}
				}
				else if (l_strText.Length == 0 || decimal.TryParse(l_strText, NumberStyles.Any, CultureInfo.CurrentCulture, out l_decValue))
				{
					l_Property.SetValue(l_Target, System.Convert.ChangeType(l_strText.Length == 0 ? 0m : l_decValue, l_Type), null);
				}
			}
		}

		internal void ReadFromComponent(CompList p_CompList)
		{
			object l_Target;
			PropertyInfo l_Property;
			if (ResolveBind(p_CompList, out l_Target, out l_Property))
			{
				object l_Value = l_Property.GetValue(l_Target, null);
				if (l_Value is DateTime)
				{
					Text = (DateTime)l_Value == NullDefault.DateTimeDefault ? NullDefault.StringDefault : ((DateTime)l_Value).ToString("d");
				}
				else if (l_Value is int || l_Value is long || l_Value is double || l_Value is decimal)
				{
					Text = System.Convert.ToDecimal(l_Value) == NullDefault.DecimalDefault ? NullDefault.StringDefault : Converter.CastToString(l_Value);
				}
				else
				{
					Text = Converter.CastToString(l_Value);
				}
			}
		}
		#endregion
	}
}
