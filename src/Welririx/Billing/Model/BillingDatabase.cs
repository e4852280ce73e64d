#region Using
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;
using Welririx.Common.ServerConfig;
using Welririx.Core;
#endregion

namespace Welririx.Billing
{
	/// <summary>
	/// The billing database: one SQLite file named by SysConfig.ConnectionString. A database without
	/// tables is first filled from the embedded BillingData.sql (schema and seed). Every statement
	/// takes its values as the parameters @p0, @p1, ... in the order given.
	/// </summary>
	internal static class BillingDatabase
	{
		#region Variables & Types.
		private const string m_SCRIPTResource = "BillingData.sql";
		private const string m_DATEFormat = "yyyy-MM-dd HH:mm:ss";
		private static readonly object m_CreateLock = new object();
		#endregion

		#region Connections and commands
		/// <summary>
		/// Opens a connection to the billing database, creating its schema and seed when it has no
		/// tables yet.
		/// </summary>
		internal static SqliteConnection Open()
		{
			SqliteConnection l_Connection = new SqliteConnection(SysConfig.ConnectionString);
			try
			{
				lock (m_CreateLock)
				{
					// The folder of a new database file is made first; SQLite makes only the file.
					DbConnectionStringBuilder l_Builder = new DbConnectionStringBuilder();
					l_Builder.ConnectionString = SysConfig.ConnectionString;
					object l_objFile;
					if (l_Builder.TryGetValue("Data Source", out l_objFile)
						&& !string.IsNullOrEmpty(Path.GetDirectoryName(Converter.CastToString(l_objFile))))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(Converter.CastToString(l_objFile)));
					}
					l_Connection.Open();
					using (SqliteCommand l_Count = NewCommand(l_Connection, "SELECT count(*) FROM sqlite_master WHERE type = 'table'"))
					{
						if (Converter.CastToInt(l_Count.ExecuteScalar()) == 0)
						{
							using (SqliteTransaction l_Transaction = l_Connection.BeginTransaction())
							using (SqliteCommand l_Script = NewCommand(l_Connection, ReadScript()))
							{
								l_Script.ExecuteNonQuery();
								l_Transaction.Commit();
							}
						}
					}
				}
			}
			catch
			{
				l_Connection.Dispose();
				throw;
			}
			return l_Connection;
		}

		/// <summary>
		/// A command on the connection with the values bound to @p0, @p1, ...; null binds NULL.
		/// </summary>
		internal static SqliteCommand NewCommand(SqliteConnection p_Connection, string p_strSql, params object[] p_Values)
		{
			SqliteCommand l_Command = p_Connection.CreateCommand();
			l_Command.CommandText = p_strSql;
			for (int l_iIndex = 0; l_iIndex < p_Values.Length; l_iIndex++)
			{
				object l_Value = p_Values[l_iIndex];
				if (l_Value is DateTime)
				{
					l_Value = FormatDate((DateTime)l_Value);
				}
				else if (l_Value is bool)
				{
					l_Value = (bool)l_Value ? 1 : 0;
				}
				else if (l_Value is Enum)
				{
					l_Value = Convert.ToInt32(l_Value, CultureInfo.InvariantCulture);
				}
				l_Command.Parameters.Add(new SqliteParameter("@p" + l_iIndex, l_Value ?? DBNull.Value));
			}
			return l_Command;
		}

		/// <summary>
		/// Runs a query in a connection of its own and answers its rows, with the column names of the
		/// query and the values as SQLite gives them.
		/// </summary>
		internal static DataTable Select(string p_strSql, params object[] p_Values)
		{
			using (SqliteConnection l_Connection = Open())
			{
				return Select(l_Connection, p_strSql, p_Values);
			}
		}

		/// <summary>
		/// Runs a query on an open connection and answers its rows.
		/// </summary>
		internal static DataTable Select(SqliteConnection p_Connection, string p_strSql, params object[] p_Values)
		{
			DataTable l_Table = new DataTable();
			using (SqliteCommand l_Command = NewCommand(p_Connection, p_strSql, p_Values))
			using (SqliteDataReader l_Reader = l_Command.ExecuteReader())
			{
				for (int l_iField = 0; l_iField < l_Reader.FieldCount; l_iField++)
				{
					l_Table.Columns.Add(l_Reader.GetName(l_iField), typeof(object));
				}
				object[] l_Values = new object[l_Reader.FieldCount];
				while (l_Reader.Read())
				{
					for (int l_iField = 0; l_iField < l_Reader.FieldCount; l_iField++)
					{
						l_Values[l_iField] = l_Reader.GetValue(l_iField);
					}
					l_Table.Rows.Add(l_Values);
				}
			}
			return l_Table;
		}

		/// <summary>
		/// Runs an INSERT on an open connection and answers the key of the new row.
		/// </summary>
		internal static int Insert(SqliteConnection p_Connection, string p_strSql, params object[] p_Values)
		{
			using (SqliteCommand l_Command = NewCommand(p_Connection, p_strSql, p_Values))
			{
				l_Command.ExecuteNonQuery();
			}
			using (SqliteCommand l_Command = NewCommand(p_Connection, "SELECT last_insert_rowid()"))
			{
				return Converter.CastToInt(l_Command.ExecuteScalar());
			}
		}
		#endregion

		#region Values
		/// <summary>A stored number as decimal; NULL gives 0.</summary>
		internal static decimal ToDecimal(object p_Value)
		{
			return p_Value == null || p_Value is DBNull ? NullDefault.DecimalDefault
				: Convert.ToDecimal(p_Value, CultureInfo.InvariantCulture);
		}

		/// <summary>A stored number as double; NULL gives 0.</summary>
		internal static double ToDouble(object p_Value)
		{
			return p_Value == null || p_Value is DBNull ? NullDefault.DoubleDefault
				: Convert.ToDouble(p_Value, CultureInfo.InvariantCulture);
		}

		/// <summary>A stored 0/1 flag as bool.</summary>
		internal static bool ToBool(object p_Value)
		{
			return Converter.CastToInt(p_Value) != 0;
		}

		/// <summary>A stored date text (yyyy-MM-dd, optionally with the time) as DateTime; NULL gives the null default.</summary>
		internal static DateTime ToDate(object p_Value)
		{
			string l_strValue = Converter.CastToString(p_Value);
			return l_strValue == NullDefault.StringDefault ? NullDefault.DateTimeDefault
				: DateTime.Parse(l_strValue, CultureInfo.InvariantCulture);
		}

		/// <summary>A date as the text the database stores.</summary>
		internal static string FormatDate(DateTime p_dtValue)
		{
			return p_dtValue.ToString(m_DATEFormat, CultureInfo.InvariantCulture);
		}

		/// <summary>An amount of money: rounded half away from zero to two places, and shown with two.</summary>
		internal static decimal ToMoney(decimal p_decValue)
		{
			// Adding 0.00m gives the sum two decimal places, so 130m shows as 130.00.
			return Math.Round(p_decValue, 2, MidpointRounding.AwayFromZero) + 0.00m;
		}
		#endregion

		#region Private Methods
		/// <summary>The schema-and-seed script embedded in this assembly.</summary>
		private static string ReadScript()
		{
			using (Stream l_Stream = typeof(BillingDatabase).Assembly.GetManifestResourceStream(m_SCRIPTResource))
			{
				if (l_Stream == null)
				{
					throw new InvalidOperationException("The embedded resource " + m_SCRIPTResource + " is missing.");
				}
				using (StreamReader l_Reader = new StreamReader(l_Stream))
				{
					return l_Reader.ReadToEnd();
				}
			}
		}
		#endregion
	}
}
