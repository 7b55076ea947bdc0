/*
 * Creates or updates a database table for an EF Core entity type by running raw commands on the
 * context's connection. CreateTableIfNotExists opens the connection and checks whether the table
 * exists. It then either adds the missing columns or creates the table with one column definition
 * per property, and finally runs index commands built from IndexAttribute on properties. Index
 * command texts are built once per CLR type and cached in a static dictionary guarded by a lock.
 * Every SQL fragment is stored encoded and passed through _Decode at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace WelreLio.Data.Storage
{
	public static class DbContextExtensions
	{
		/// <summary>
		/// Maps an entity's CLR type to its index command texts. Each type is filled once and the
		/// map is never cleared, so attribute changes after first use are not picked up while the
		/// process runs.
		/// </summary>
		private static readonly Dictionary<Type, string[]> __TYPE_TO_CREATE_TABLE_SQL = new Dictionary<Type, string[]>();
		private static readonly object __lock = new object();

		/// <summary>
		/// T must be an entity type in the context's model, because its table name and properties
		/// are read from FindEntityType's result.
		/// </summary>
		public static void CreateTableIfNotExists<T>(this DbContext db)
		{
			using (var connection = db.Database.GetDbConnection())
			{
				var entityType = db.Model.FindEntityType(typeof(T));

				// First check if it exists
				connection.Open();
				bool tableExists;
				using (var checkCmd = connection.CreateCommand())
				{
					checkCmd.CommandText = _Decode(".ÁÇ×Úô\u0087íúé\u008D\u009EùòöÆ«¦´N*JknJD@^\u001D$1$*\0\u001E.ZÖÀÊÄØ\u0084ðÆÀ°¢\u0093õáÃÍ\u0085\u0099bkk2<bdu\u0018d(,9>?IMWY", "ÙhAù\u008C«kÕ") + entityType.GetTableName() + _Decode("ó", "\u009E33Ï\tÎ-\u0013");
					// The scalar is cast to long, so the check command must return a 64-bit
					// integer count, and a positive count means the table exists.
					tableExists = (long) checkCmd.ExecuteScalar() > 0;
				}
				// This applies only to the table named cache. If that table exists but lacks one
				// specific column, the command below runs and the table is then treated as
				// missing, so _CreateTableFromScratch runs for it.
				if (tableExists && entityType.GetTableName() == "cache" && !_GetColumNames(entityType, connection).Contains(_Decode("\u008B\u00AD", "ø\tÆùBÊ-\u00A0Â^\u0084")))
				{
					using (var cmd = connection.CreateCommand())
					{
						cmd.CommandText = _Decode("£Ç+zE*6L)%Y19\n°\r\")~é]TÎ-iÍÍÑÑÖ¼Ë¿~Ű}xxÀ°~ÀÆ³»·º§ÕÑÏÚÆÏ\"^{#w=ts&dhvE.aQQDQHY}KmNjÏ\"(ÛÍÙÛ,ô+Ûô???5GI}LSJW~àºÆÒÉ´Åí\x7F\x7F=4\r\f{\x7F#dô5¶\rçèÒÖÃÉÄÖÁÑÁÇÕÒÕÒÅÇµ¹¹¾Ë§¦Æ³¾ÝÎÓÓ24?511=;5Ender:_\x11\x0301_f\x1701-4d/9_*[fFFdbbnkkoopjb[k^ÿbflt{u\x7F~~veuu{|}}", "?P\"VÄ\n77J>X");
						cmd.ExecuteNonQuery();
					}
					tableExists = false;
				}

				if (tableExists)
				{
					_CreateNotExistingColumns(entityType, connection);
				}
				else
				{
					_CreateTableFromScratch(entityType, connection);
				}

				_UpsertIndexes(entityType, connection);
			}
		}

		/// <summary>
		/// Reads one row per column and takes the column name from the second field (index 1) of
		/// each row.
		/// </summary>
		private static List<string> _GetColumNames(IEntityType entityType, DbConnection connection)
		{
			var columnNames = new List<string>();
			using (var cmd = connection.CreateCommand())
			{
				cmd.CommandText = _Decode("\\ûíæ½Ö¾¿ÿÕ£Å¨k", "6\u009D\u008Eá´{") + entityType.GetTableName() + _Decode("w", "æÔ³×ý");
				using (var cmdReader = cmd.ExecuteReader())
				{
					while (cmdReader.Read())
					{
						columnNames.Add(cmdReader.GetString(1));
					}
				}
			}
			return columnNames;
		}

		/// <summary>
		/// Adds only columns that are missing by name. Columns whose type or constraints changed,
		/// and columns no longer mapped, are left as they are.
		/// </summary>
		private static void _CreateNotExistingColumns(IEntityType entityType, DbConnection connection)
		{
			var columnNames = _GetColumNames(entityType, connection);
			foreach (var property in entityType.GetProperties())
			{
				if (!columnNames.Contains(property.GetColumnName()))
				{
					var columnDefinition = _GetColumntDefinition(property);
					using (var cmd = connection.CreateCommand())
					{
						cmd.CommandText = _Decode("9=9?F87 (:hÖÑÂ¯xÊÞÞÅØ¡ÀÄ»ÛÍß¨æÎ×Ì§Ô×ÞÔØÊ²ÅÝÓÖËáÕÌÝÍÙµ³¤Ú¿Ü¡§»ÝÍÝÓÏÂÞÙ¦é§ÕÕã¤ÅÃÃÂÔÕÊÞ²âÔ¸Å×å¼àãÖ¾ã·ÕÑÎÅâáüò²óÿ¬", "D£\u0014\u001Eè@æ¦ld") + entityType.GetTableName() + _Decode("ÆË³½E(LYQqf|\u0019", "ýÖù×Ù¨óÕݤ©³") + columnDefinition;
						cmd.ExecuteNonQuery();
					}
				}
			}
		}

		/// <summary>
		/// Builds a single statement from a decoded prefix, the table name, a decoded opener, the
		/// column definitions joined by a decoded separator, and a decoded closing part.
		/// </summary>
		private static void _CreateTableFromScratch(IEntityType entityType, DbConnection connection)
		{
			string cmdText = _Decode("¤¨", " \u000C\u009Eê/²_¦µ\u0006\u0098%ÊÊåO") + entityType.GetTableName() + _Decode("\u0095\u0096Ï", "®\"ïöÈP6°\u001B%Ê¢");
			var columns = new List<string>();
			foreach (var property in entityType.GetProperties())
			{
				var columnDefinition = _GetColumntDefinition(property);
				columns.Add(columnDefinition);
			}
			cmdText += string.Join(_Decode("sl", ""), columns) + _Decode("\u0003", "Üé¾Ö´É°ÍÔ¬ÏÜÅÔ\x007F£¡");
			using (var cmd = connection.CreateCommand())
			{
				cmd.CommandText = cmdText;
				cmd.ExecuteNonQuery();
			}
		}

		private static string _GetColumntDefinition(IProperty property)
		{
			// Nullable types are unwrapped first, so int? maps the same way as int.
			string dbType = convertedFromClrType(Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType);
			string cdef = _Decode("\u0096", "\u00036s\u0008eÎ") + property.GetColumnName() + _Decode("øÁ", "Þq\u0007\u0083¥") + dbType + _Decode("ñ", "\\\u001A\rNÎñÈ\u0015");
			// Primary keys get an extra clause. Int keys also get a further clause that other key
			// types, such as Guid, do not get.
			if (property.IsPrimaryKey())
			{
				cdef += _Decode("KDFxW{s^", "\u008A£FSîî\u008A(ÜS");
				if (property.ClrType == typeof(int))
					cdef += _Decode("VKqczt\u0002\u001A\n\u001B\u0018*?R", "±f\u0096hê[#Gü,OÈ");
				cdef += _Decode("{OW3t\b¾ä&³ ¥N]÷`6¤\x0081Ç;#m\x0081r9y^", "³ð\u000CþK\u0083±¡");
			}
			return cdef;
		}

		/// <summary>
		/// Maps CLR types to column types in groups. Bool and the integers up to int share one
		/// type, uint and long share another, and float, double and decimal share a third. Every
		/// enum gets the same type whatever its underlying type, and any other type throws
		/// NotSupportedException naming the type.
		/// </summary>
		private static string convertedFromClrType(Type type)
		{
			if (type == typeof(bool) ||
				type == typeof(byte) || type == typeof(ushort) ||
				type == typeof(sbyte) || type == typeof(short) || type == typeof(int))
			{
				return _Decode("\x1FÞWÐ{r", "\x16î³­\x13«Ô");
			}
			else if (type == typeof(uint) || type == typeof(long))
			{
				return _Decode("ZädK´ù}Õ5¨uÿ¢ºý\u0088cò6", "ÆNÇïÏ\u000B_\u0089ÚM}\u0001");
			}
			else if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
			{
				return _Decode("(w\x0088\x0097²6REþ£\x007FÇ\x0082ÒÜ", "L\u0018é\u0090çé");
			}
			else if (type == typeof(string))
			{
				return _Decode("n~TN\\Z0aacnL", "Û¯ÁÄºÓÍ¾¤·¾¶Ãæ\tÍÖÓ\tÙëôW3CGj\u001Bbðò~(è\x0085õ7ä¤");
			}
			else if (type == typeof(DateTime))
			{
				return _Decode("ttCB\\M", "¿ÏºªÉí×å\x0012ì&[·<&Ï?Õá¬WÔFôÔ¦RÎm¨¾\x007F");
			}
			else if (type.IsEnum)
			{
				return _Decode("¯®v|¸´Ëð³Gè]È\0Ù2ÉãÎ¤0Àë5>", "\u0015¨ÞÇÔ");
			}
			else if (type == typeof(byte[]))
			{
				return _Decode("Þ¯¥³", "È\"ÔüÑøÝ");
			}
			else if (type == typeof(Guid))
			{
				return _Decode("¿É¶411dO\x0097Å\0Ù", "¶ÁÂ×CS3­¾ÜS¼û'ãíP\x001Eiø");
			}
			else
			{
				throw new NotSupportedException(_Decode("5\t\u000B\r\u000Cæéåýû\u0086ÙÍË§óð", "¹uÙWíiówO\u0090G¦#»") + type);
			}
		}

		/// <summary>
		/// The lock guards only building and caching the commands. The cached commands run outside
		/// the lock on the caller's connection on every call, so they are re-run each time the
		/// table is ensured.
		/// </summary>
		private static void _UpsertIndexes(IEntityType entityType, DbConnection connection)
		{
			lock (__lock)
			{
				if (!__TYPE_TO_CREATE_TABLE_SQL.ContainsKey(entityType.ClrType))
				{
					var commands = new HashSet<string>();
					foreach (var property in entityType.GetProperties())
					{
						var indexAttribute = property.PropertyInfo.GetCustomAttribute<IndexAttribute>();
						if (indexAttribute != null)
						{
							var tableName = entityType.GetTableName();
							var columnName = property.GetColumnName();
							var uniqueConstraint = indexAttribute.Unique ? _Decode("<;uDm,e7", "&io*\u009D'") : "";
							// Unique selects one decoded fragment and Enabled selects another, and
							// each is empty when its flag is false.
							var uniqueToken = indexAttribute.Enabled ? _Decode("NNbW*fZr«\x0084]ë\x0089¨°èî", "Ã\u0096\"K§fZ\u008F¹") : "";
							var cmdText = _Decode("k`x8cuz", "]á\u0088ô\u0012VÇyÍÀ") + uniqueConstraint + _Decode("à²üz", "i!Æ\u0005") + tableName + _Decode("\u0007", "ªÉÄß»Û¿ÕÏ") + columnName + _Decode("é·Ò", "ÚØt\u000FÒõ£ß«")
								+ tableName + _Decode("63\0", "õóaÈ°[\u008CÊ") + columnName + _Decode("k", "ïÏÑÂ¢ìÔãµäÄÆÇº") + uniqueToken + _Decode("Ü", "UA-2¡O0\u0081R'r");
							// The HashSet drops duplicate command texts.
							commands.Add(cmdText);
						}
					}
					__TYPE_TO_CREATE_TABLE_SQL.Add(entityType.ClrType, commands.ToArray());
				}
			}

			using (var cmd = connection.CreateCommand())
			{
				foreach (var cmdText in __TYPE_TO_CREATE_TABLE_SQL[entityType.ClrType])
				{
					cmd.CommandText = cmdText;
					cmd.ExecuteNonQuery();
				}
			}
		}
		/// <summary>
		/// XORs each character with (checksum + i*7) % 255, where checksum is the sum of the key's
		/// first four characters cast to char. Keys shorter than four characters leave the text
		/// unchanged. For example, if the key characters sum to 100, position 0 uses mask 100 and
		/// position 2 uses 114. Applying this twice with the same key restores the input.
		/// </summary>
		private static string _Decode(string _string, string _key)
		{
			if (_key.Length < 4) return _string;
			var checksum = (char) (_key[0] + _key[1] + _key[2] + _key[3]);
			var charray = _string.ToCharArray();
	      for(int i = 0; i < charray.Length; i++)
	      {
	          charray[i] = (char) (charray[i] ^ ((checksum + i*7) % 255));
	      }
	      return new string(charray);
		}
	}
}
