using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;

using System.Data;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Reflection;
using System.Linq;

namespace WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_
{
	public static class  DbContextSchemaExtensions
	{
		// Scripts built from property attributes, cached per entity type
		private static readonly Dictionary<Type, string[]> scriptsByType = new();
		private static readonly object scriptsLock = new();

		public static void ___x___xxx__xx_____xx___<T>(
			this DbContext __x_xx__x_xxx_xx__xx)
		{
			using (DbConnection connection = __x_xx__x_xxx_xx__xx.Database.GetDbConnection())
			{
				IEntityType entityType = __x_xx__x_xxx_xx__xx.Model.FindEntityType(typeof(T)!);

				connection.Open();

				bool tableExists = false;

				using (DbCommand existsCommand = connection.CreateCommand())
				{
					existsCommand.CommandText = Decode("", "=|\u009B^|¥ÑEÝt\u008A\u0005í") + entityType.GetTableName() + Decode("\u0008", "º~9¼z>øÆ?");
					tableExists = (long)existsCommand.ExecuteScalar()! > 0;
				}

				if (tableExists && entityType.GetTableName() == Decode("", "A\u0088\u0088e»i¶") && !GetColumnNames(entityType, connection).Contains(Decode("eW", "þP9£0Gvø")))
				{
					using (DbCommand dropCommand = connection.CreateCommand())
					{
						dropCommand.CommandText = Decode("", "½Q®\u009AÂ\u000FÀO");
						dropCommand.ExecuteNonQuery();
					}
					tableExists = false;
				}

				if (!tableExists)
				{
					CreateTable(entityType, connection);
				}
				else
				{
					AddMissingColumns(entityType, connection);
				}
				ExecuteAttributeScripts(entityType, connection);
			}
		}
		private static List<string> GetColumnNames(
			IEntityType entityType,
			DbConnection connection)
		{
			var columnNames = new List<string>();

			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = Decode("", "") + entityType.GetTableName() + Decode("û", "ú>1hÐl");

				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						columnNames.Add(reader.GetString(1));
					}
				}
			}

			return columnNames;
		}
		private static void AddMissingColumns(
			IEntityType entityType,
			DbConnection connection)
		{
			var existingColumns = GetColumnNames(entityType, connection);

			foreach (var property in entityType.GetProperties())
			{
				if (!existingColumns.Contains(property.GetColumnName()))
				{
					var columnDefinition = GetColumnDefinition(property);

					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = Decode("", "\u007F\u00A0öyæÄã¹ý\\\u0091") + entityType.GetTableName() + Decode("õþ¤¨·ÚAF\\BSk\u000C", "eÎ\u0084\u001F'¯") + columnDefinition;
						command.ExecuteNonQuery();
					}
				}
			}
		}
		private static void CreateTable(
			IEntityType entityType,
			DbConnection connection)
		{
			string script = Decode("", "\u0001%v\u001C_") + entityType.GetTableName() + Decode("ÕÖ\u000C", "\u0011,ÝÜ\nô\u008DÛûN-@;\u0082");
			var columnDefinitions = new List<string>();

			foreach (var property in entityType.GetProperties())
			{
				var columnDefinition = GetColumnDefinition(property);

				columnDefinitions.Add(columnDefinition);
			}

			script += string.Join(Decode("-\u0002", ""), columnDefinitions) + Decode("u", "_ù¤^È\u0084ª\u0092");

			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = script;
				command.ExecuteNonQuery();
			}
		}
		private static string GetColumnDefinition(
			IProperty property)
		{
			string columnType = GetColumnType(Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType);

			string definition = Decode("Z", "W\u0085_<\u001DM³") + property.GetColumnName() + Decode("9\u0002", "\u000C£\tbÙ½\u0096Gm\u0001I") + columnType + Decode("\u0082", "ôúU]²Q»³w\u008A¹ò6I");

			if (property.IsPrimaryKey())
			{
				definition += Decode("", "¥Ú%!}?Úüª\u008D\u007F");
				if (property.ClrType == typeof(int))
				{
					definition += Decode("", "");
				}
				definition += Decode("\u009A\u0094¶É¾¢²J-", "");
			}

			return definition;
		}
		private static string GetColumnType(
			Type type)
		{
			if (type == typeof(bool) ||
					 type == typeof(byte) ||
					 type == typeof(ushort) ||
					 type == typeof(sbyte) ||
					 type == typeof(short) ||
					 type == typeof(int))
			{
				return Decode("ÂÜÍ¥\u00A0«§", "");
			}
			if (type == typeof(uint) ||
					type == typeof(long))
			{
				return Decode("'%43\u000F\u001C", "9ø¢pÆ¶J\u0083âX");
			}
			if (type == typeof(float) ||
					type == typeof(double) ||
					type == typeof(decimal))
			{
				return Decode("çäà÷é", "9*æ7+\u00A0Ù³\u00A0\u0006ÈOXIê\u0080");
			}
			if (type == typeof(string))
			{
				return Decode("", "ûûvî¦>Í9\u007F");
			}
			if (type == typeof(DateTime))
			{
				return Decode("", "#W²¢äþoõA");
			}
			if (type.IsEnum)
			{
				return Decode("", "");
			}
			if (type == typeof(byte[]))
			{
				return Decode("|ICQ", "×wØõ§ÒäPèV¡ø");
			}
			if (type == typeof(Guid))
			{
				return Decode("", "y`$á¹\u0010D×");
			}
			throw new NotSupportedException($"{Decode("ËËÉËÊ¤«»³¹Ä\u009F\u008B\u0089d2/", "÷B*:x\u0095Ï\u000BP×\u008B\u001Bù")}{type}");
		}
		private static void ExecuteAttributeScripts(
			IEntityType entityType,
			DbConnection connection)
		{
			lock (scriptsLock)
			{
				if (!scriptsByType.ContainsKey(entityType.ClrType))
				{
					var scripts = new HashSet<string>();

					foreach (var property in entityType.GetProperties())
					{
						var attribute = property.PropertyInfo!
							.GetCustomAttribute<_x__xxxxxx_xx___xxx_xx_Attribute>();

						if (attribute != null)
						{
							var tableName = entityType.GetTableName();
							var columnName = property.GetColumnName();

							var firstOption = attribute.__x_____xxxxx_xxx_xx__x
								? Decode("V(ÊÂÃÌå", "jdo8\u0019µí°")
								: "";

							var secondOption = attribute._xx__x____x_xxxx_xx___
								? Decode("¢êÿûòÄØÖ\u009A¯§¬·®\u0081", "DõàgÂ¸")
								: "";

							var script = Decode("", "F\u001Dxàj?\u0093½") + firstOption + Decode("", "nhÜ\u000B\u0014") + tableName + Decode("\u0019", "++\râ@Z9\u000E¦Ó\u0093½") + columnName + Decode("\u007FD$<Y¢", "©{eÒÀ\u0094\u0082\u00AD") + tableName + Decode("{HE", "öO\u001DõôÍ£ \u0001½") + columnName + Decode("\u0091", "") + secondOption + Decode("\u0013", "");

							scripts.Add(script);
						}
					}

					scriptsByType.Add(entityType.ClrType, scripts.ToArray());
				}
			}

			using (DbCommand command = connection.CreateCommand())
			{
				foreach (var script in scriptsByType[entityType.ClrType])
				{
					command.CommandText = script;
					command.ExecuteNonQuery();
				}
			}
		}
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);

			char[] chars = value.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (((seed) + (i * 7)) % 255));
			}

			return new string(chars);
		}
	}
}
