/*
 * Brings a database table into line with an Entity Framework entity type at run time, using raw
 * commands on the context's connection. EnsureTable opens the connection and runs a count query
 * for the table name. It then either creates the table from the entity's properties or adds the
 * columns the table lacks. For one fixed table name, a missing fixed column makes it run a fixed
 * command and treat the table as absent. Column text comes from GetColumnDefinition, which maps
 * each CLR type through GetSqlType, and index commands from IndexedColumnAttribute are cached per
 * entity type and run after every call.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework
{
	public static class DbContextSchemaExtensions
	{
		/// <summary>
		/// Index command text per entity CLR type, built once and reused by every later EnsureTable
		/// call for that type; reads and writes of the cache happen under IndexCommandsLock.
		/// </summary>
		private static readonly Dictionary<Type, string[]> IndexCommands = new Dictionary<Type, string[]>();

		private static readonly object IndexCommandsLock = new object();

		public static void EnsureTable<T>(this DbContext context)
		{
			// The using block disposes the connection taken from the context when the method
			// returns.
			using (DbConnection dbc = context.Database.GetDbConnection())
			{
				IEntityType entityType = context.Model.FindEntityType(typeof(T));
				dbc.Open();
				bool flag;
				using (DbCommand cmd2 = dbc.CreateCommand())
				{
					cmd2.CommandText = Decode("", "TÙÙ9X*\u0013À") + entityType.GetTableName() + Decode("X", "·Ó\u001DÖµwìÌ");
					// The scalar is cast to long, so the provider must return a 64-bit integer;
					// any count above zero counts as the table existing.
					flag = (long)cmd2.ExecuteScalar() > 0;
				}
				// Only when the table exists, has this fixed name and lacks the fixed column does
				// the fixed command run; flag is then cleared so the table is built again from the
				// entity.
				if (flag && entityType.GetTableName() == Decode("", "\u0087z{`¼J±\u001E¼(cZ") && !GetColumnNames(entityType, dbc).Contains(Decode("¯\u0089", "")))
				{
					using (DbCommand cmd = dbc.CreateCommand())
					{
						cmd.CommandText = Decode("¸VDB9tflyych\u0002=>\u0014\u000E\u001C/íâõùí\u0087", "èÅ\nD\u00858V\u001C¢Ý:ØL");
						cmd.ExecuteNonQuery();
					}
					flag = false;
				}
				// An existing table is only extended: columns are added, never altered or removed.
				if (!flag)
				{
					CreateTable(entityType, dbc);
				}
				else
				{
					AddMissingColumns(entityType, dbc);
				}
				// Indexes are applied on both the create and the extend path.
				EnsureIndexes(entityType, dbc);
			}
		}

		/// <summary>
		/// XORs each character with a mask that starts at the sum of the key's first four
		/// characters (truncated to char) and grows by 7 per position, taken modulo 255. For a key
		/// sum of 300, position 1 uses (300 + 7) % 255 = 52. The same mask is produced for the same
		/// key, so applying it twice returns the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (b + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Collects the column name from the second field (index 1) of each row the query returns.
		/// </summary>
		private static List<string> GetColumnNames(IEntityType entityType, DbConnection connection)
		{
			List<string> list = new List<string>();
			using (DbCommand dbCommand = connection.CreateCommand())
			{
				dbCommand.CommandText = Decode("6?5<ÏÈ°ãÿÇÀÖå¨¦©¹õ", "") + entityType.GetTableName() + Decode("n", "");
				using (DbDataReader dbDataReader = dbCommand.ExecuteReader())
				{
					while (dbDataReader.Read())
					{
						list.Add(dbDataReader.GetString(1));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// Compares by exact string match against the names read back, so each property whose
		/// column name is absent gets its own add command.
		/// </summary>
		private static void AddMissingColumns(IEntityType entityType, DbConnection connection)
		{
			List<string> list = GetColumnNames(entityType, connection);
			foreach (IProperty item in entityType.GetProperties())
			{
				if (!list.Contains(item.GetColumnName()))
				{
					string text = GetColumnDefinition(item);
					using (DbCommand dbCommand = connection.CreateCommand())
					{
						dbCommand.CommandText = Decode("", "~;¼ápeû©FV") + entityType.GetTableName() + Decode("", "¶óç\u0016K¥a\u0015") + text;
						dbCommand.ExecuteNonQuery();
					}
				}
			}
		}

		private static void CreateTable(IEntityType entityType, DbConnection connection)
		{
			string text = Decode("\u001B\r#, >¢ÝÑÕÒà\u008C\u0091", "í\u0019dìz³éü") + entityType.GetTableName() + Decode("\u008C\u009D¶", "ØåøökîÌ\u000BÈ\u0004");
			List<string> list = new List<string>();
			foreach (IProperty property in entityType.GetProperties())
			{
				string item = GetColumnDefinition(property);
				list.Add(item);
			}
			// Column definitions are joined with a separator between them and closing text
			// appended, then run as one statement.
			text = text + string.Join(Decode("Åú", "o\u009Eìî&N!\u0098m"), list) + Decode("Ý", "+\u0002ÞèòlßúD[\njÐ");
			using (DbCommand dbCommand = connection.CreateCommand())
			{
				dbCommand.CommandText = text;
				dbCommand.ExecuteNonQuery();
			}
		}

		private static string GetColumnDefinition(IProperty property)
		{
			// Nullable value types map to their underlying type, so int? and int get the same SQL
			// type.
			string text = GetSqlType(Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType);
			string text2 = Decode("I", "ËNþRá·mW\u0084") + property.GetColumnName() + Decode("\u0091\u009A", "") + text + Decode("\u008D", "hâyè5VÒ");
			// Primary key columns get extra text appended after the base definition.
			if (property.IsPrimaryKey())
			{
				text2 += Decode("»\u00A0°LI]O=onk\u0019", "ón4Uk£&µ");
				if (property.ClrType == typeof(int))
				{
					text2 += Decode("", "");
				}
				text2 += Decode("ÜÖô\u0087ààð\u008Fê", "\u0012\u000C3A»");
			}
			return text2;
		}

		/// <summary>
		/// Groups CLR types into storage classes. bool and the integers up to int share one, and
		/// uint and long share another. float, double and decimal share a third, while string,
		/// DateTime, enums, byte[] and Guid each get their own. Any other type, such as ulong,
		/// throws NotSupportedException naming the type.
		/// </summary>
		private static string GetSqlType(Type type)
		{
			if (type == typeof(bool) || type == typeof(byte) || type == typeof(ushort) || type == typeof(sbyte) || type == typeof(short) || type == typeof(int))
			{
				return Decode("~pQIT_3", "aøJrð.");
			}
			if (type == typeof(uint) || type == typeof(long))
			{
				return Decode("èøÿöÈÙ", "\u0087\u00A0>$=#Y~\u0099");
			}
			if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
			{
				return Decode("¤¥¿¶ª", "ë\u009Eþ9¿¯\u008C°");
			}
			if (type == typeof(string))
			{
				return Decode("", "6\u008A]¼P");
			}
			if (type == typeof(DateTime))
			{
				return Decode("åçòõÍÞ", "ñ¥[\u0094\u009DW");
			}
			if (type.IsEnum)
			{
				return Decode("\u0016èùñüÇÛ", "");
			}
			if (type == typeof(byte[]))
			{
				return Decode("\u00ADº²\u0086", "*·p}.Ù.\u0089R-¶mú¢");
			}
			if (type == typeof(Guid))
			{
				return Decode("Í£»³¿¿\u0097ÄÀÌ+", "vÖ\te'tBq\u0004å(");
			}
			throw new NotSupportedException(Decode("Zxx\\[WZ4\"*u(\u001A\u001A\u0014B_", "") + string.Format("{0}", type));
		}

		/// <summary>
		/// The lock covers only building and storing the cache entry; the commands run outside it
		/// on the caller's connection.
		/// </summary>
		private static void EnsureIndexes(IEntityType entityType, DbConnection connection)
		{
			lock (IndexCommandsLock)
			{
				if (!IndexCommands.ContainsKey(entityType.ClrType))
				{
					HashSet<string> hashSet = new HashSet<string>();
					foreach (IProperty item in entityType.GetProperties())
					{
						IndexedColumnAttribute attribute = item.PropertyInfo.GetCustomAttribute<IndexedColumnAttribute>();
						// Properties without the attribute contribute no command.
						if (attribute != null)
						{
							string tableName = entityType.GetTableName();
							string columnName = item.GetColumnName();
							string prefix = (attribute.IsUnique ? Decode(":tffgh\u0001", "\tså·9ã/_<\u0087å") : "");
							string suffix = (attribute.IgnoreCase ? Decode("2zOKBTH&j?7<\u0007\u001E\u0011", "") : "");
							// Each command joins the optional unique prefix, the table and column
							// names (each used twice) and the optional case suffix; the HashSet
							// drops identical commands.
							string value = Decode("ÍÇÙâþô", "") + prefix + Decode("\u0016t\n\u000F\u0017\u0001@.(U2ÌÞ±ÝÇïþàèâë", "") + tableName + Decode("\u0019", "üÒ9=\u000F3Í") + columnName + Decode("§¬ÜÔ\u0081\u008A", "&(ú<¢\u0087&d\u001D\u0008Ð8Ø") + tableName + Decode("|MN", "h5Þá") + columnName + Decode("l", "h\u0089îm'") + suffix + Decode("Ï", "=è)\u0097qÛ");
							hashSet.Add(value);
						}
					}
					// Stored even when empty, so a type with no indexed columns is not scanned
					// again.
					IndexCommands.Add(entityType.ClrType, hashSet.ToArray());
				}
			}
			// One command object is reused for every cached statement, and an exception from any
			// statement stops the remaining ones.
			using (DbCommand cmd = connection.CreateCommand())
			{
				string[] array = IndexCommands[entityType.ClrType];
				foreach (string cmdStr in array)
				{
					cmd.CommandText = cmdStr;
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
