// Stand-in for the application framework: Welririx.Core, the null defaults and the converter.
using System;
using System.Globalization;

namespace Welririx.Core
{
	/// <summary>
	/// The values that stand for "not set".
	/// </summary>
	public static class NullDefault
	{
		public const string StringDefault = "";
		public const int IntDefault = 0;
		public const double DoubleDefault = 0;
		public const decimal DecimalDefault = 0m;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}

	/// <summary>
	/// Conversions that answer the null default instead of throwing.
	/// </summary>
	public static class Converter
	{
		/// <summary>Converts a value to int; null or text that is not a number gives 0.</summary>
		public static int CastToInt(object p_Value)
		{
			int l_iValue = NullDefault.IntDefault;
			if (p_Value != null && !(p_Value is DBNull))
			{
				decimal l_decValue;
				if (p_Value is string)
				{
					if (decimal.TryParse((string)p_Value, NumberStyles.Any, CultureInfo.CurrentCulture, out l_decValue))
					{
						l_iValue = (int)l_decValue;
					}
				}
				else
				{
					try
					{
						l_iValue = System.Convert.ToInt32(p_Value, CultureInfo.CurrentCulture);
					}
					catch (Exception)
					{
						l_iValue = NullDefault.IntDefault;
					}
				}
			}
			return l_iValue;
		}

		/// <summary>Converts a value to text; null gives "".</summary>
		public static string CastToString(object p_Value)
		{
			return p_Value == null || p_Value is DBNull ? NullDefault.StringDefault : System.Convert.ToString(p_Value, CultureInfo.CurrentCulture);
		}

		/// <summary>"true", "yes", "y", "on" and "1" are true, whatever their case; anything else is false.</summary>
		public static bool StringToBoolean(string p_strValue)
		{
			string l_strValue = CastToString(p_strValue).Trim().ToLowerInvariant();
			return l_strValue == "true" || l_strValue == "yes" || l_strValue == "y" || l_strValue == "on" || l_strValue == "1";
		}
	}
}
