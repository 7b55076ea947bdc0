/*
 * Brings a database table in line with an EF Core entity type at runtime, using the context's own
 * connection and SQL text produced by DecodeString. EnsureTable opens the connection and checks
 * whether the table exists. It then either creates the table from every mapped property or adds
 * only the columns the database lacks. For one specific table, a missing column makes it run a
 * decoded statement and take the creation path instead. Column text comes from
 * BuildColumnDefinition and GetSqlType, while attribute-driven statements are built once per
 * entity CLR type, held in a lock-guarded static cache and executed on every call.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_
{
    public static class DbContextSchemaExtensions
    {
        /// <summary>
        /// 检查表是否存在，不存在则创建
        /// </summary>
        /// <typeparam name="T">表对应的实体</typeparam>
        /// <param name="context">DbContext实例</param>
        public static void EnsureTable<T>(this Microsoft.EntityFrameworkCore.DbContext context)
        {
            // The connection comes from the context and is disposed when this block ends, so every
            // helper below must receive it while it is still open.
            using (var connection = context.Database.GetDbConnection())
            {
                // FindEntityType returns null when T is not mapped in this context's model, and
                // every later metadata access would then throw, so T must be a mapped entity.
                IEntityType metadata = context.Model.FindEntityType(typeof(T));

                connection.Open();

                bool tableExists;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = DecodeString("\u001d-\u0018\u0013Z\u000e&&\u000e(1\u001d5Q≠ÙﬂÏ", "²¨\u0014#E\u009FØÉú²]^")
                                          + metadata.GetTableName()
                                          + DecodeString("z", "l\u0003−Â.Í±ÈB«˘Ÿ⁄");
                    // The query returns a single number, cast directly to long; a null result or a
                    // different numeric type makes this cast throw. Any value above zero counts as
                    // an existing table.
                    tableExists = (long)command.ExecuteScalar()! > 0L;
                }

                // This extra check runs only for the one table whose name matches the decoded
                // constant, and only when that table already exists.
                if (tableExists && metadata.GetTableName() == DecodeString("XwxRDFaS(/?+", "&»?éýP¸\u0089ôe\u000FÚ"))
                {
                    var existingColumns = GetExistingColumns(metadata,
                        connection);

                    if (!existingColumns.Contains(DecodeString("\u00057", "B\'")))
                    {
                        using var command = connection.CreateCommand();
                        command.CommandText =
                            DecodeString("¯\u00A0¶Q([W_hn\u0012\u001B\u0013\"/'?\u000B>\u001E\u0013\u001Aèþ¶",
                                "ëY³òS\u0095");
                        command.ExecuteNonQuery();
                        // Clearing the flag sends this table through CreateTable below instead of
                        // AddMissingColumns.
                        tableExists = false;
                    }
                }

                if (!tableExists)
                {
                    CreateTable(metadata, connection);
                }
                else
                {
                    AddMissingColumns(metadata, connection);
                }

                // This runs whether the table was just created or only extended, so the cached
                // statements execute on every EnsureTable call.
                ApplyAttributeStatements(metadata, connection);
                
            }
        }

        /// <summary>
        /// Runs a query built around the table name and collects the string at column index 1 of
        /// every returned row, which is taken as the column name. A table with no rows returned
        /// gives an empty list.
        /// </summary>
        private static List<string> GetExistingColumns(IEntityType entityType, DbConnection
            connection)
        {
            var existingColumns = new List<string>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText =
                    DecodeString("6?5<ÏÈ°ãÿÇÀÖå¨¦©¹õ", "\u001B\u0098êÇ\u009A§ã") +
                    entityType.GetTableName() + DecodeString("À", "\u0011·=ã");

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        existingColumns.Add(reader.GetString(1));
                    }
                }
            }

            return existingColumns;
        }

        /// <summary>
        /// Compares each mapped property's column name with the existing names using exact,
        /// case-sensitive List.Contains. It issues one statement per missing column and never
        /// removes columns that the model no longer has.
        /// </summary>
        private static void AddMissingColumns(IEntityType entityType, DbConnection
            connection)
        {
            var existingColumns =
                GetExistingColumns(entityType, connection);


            foreach (var property in entityType.GetProperties())
            {
                if (!existingColumns.Contains(property.GetColumnName()))
                {
                    var columnDefinition =
                        BuildColumnDefinition(property);

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = DecodeString("V«Ì«—ÀîçÃÊù·", "S¥`x\u0018È\u0096Ç")
                                              + entityType.GetTableName()
                                              + DecodeString("¯—ı“‹Ã¸»€—‡Õ∑º«¬√¬≠ª…‡", "ÓØèÌÆÓ¥Ì±ÍÕè˝Ó›ÿ•Ì") +
                                              columnDefinition;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        /// <summary>
        /// Builds one statement that holds the table name followed by every property's definition,
        /// joined with a decoded separator and closed with a decoded suffix, then executes it once.
        /// </summary>
        private static void CreateTable(IEntityType entityType, DbConnection
            connection)
        {
            var sql =
                DecodeString("ÅÎƒ‡«„ å÷—È∑º«ê«‘Ò·2ÛÌÌ", "ÄM©J\u001B¯\u0015'+.|}")
                + entityType.GetTableName()
                + DecodeString("\0\u0001:", "Ígß\ré]4\u008D\u001E$\u0090ëe");
            var columnDefinitions = new List<string>();

            foreach (var property in entityType.GetProperties())
            {
                var columnDefinition = BuildColumnDefinition(property);
                columnDefinitions.Add(columnDefinition);
            }

            sql +=
                string.Join(DecodeString(")\u0006", "\u0088¯]o\u0016Ýp\u0001Z½a»µ"),
                    columnDefinitions);
            sql += DecodeString(".", "e¼Ù\u000B?\u0007");

            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Nullable value types are unwrapped before the type lookup, so int? and int map to the
        /// same SQL type. The definition is the column name and SQL type wrapped in decoded text.
        /// </summary>
        private static string BuildColumnDefinition(IProperty property)
        {
            var sqlType = GetSqlType(Nullable.GetUnderlyingType(
                                         property
                                             .ClrType)
                                     ??
                                     property
                                         .ClrType);
            var definition = DecodeString("\u0082",
                                 "`Ì<7\u0081>IW=Í\r¦©s") +
                             property.GetColumnName() +
                             DecodeString("\u001Ce",
                                 "Õ∆Á◊◊‚‚ﬂﬁ—„‚‚Û∫")
                             + sqlType + DecodeString("q", "&i\u0002¿8");


            // Key columns get extra decoded clauses. Composite keys receive them on each key
            // property, because IsPrimaryKey is true for every member.
            if (property.IsPrimaryKey())
            {
                definition += DecodeString("µ¾º·C[I7U`u\u0013", "TB¹\u0095+ý");

                // The middle clause is added only when ClrType is exactly int, so an int? key or a
                // long key does not get it.
                if (property.ClrType == typeof(int))
                {
                    definition += DecodeString("“œÎˇ˝Œ¯ÚÿıêöÍıóÌ≤‰", "D!<\u000EÜ.ûú");
                }

                definition += DecodeString("≈–ÕÌ˝ˇ˚˘Ó˚„ı‹Ìõ∞€βﬁ›ı›ﬂﬁ≠∂Ò", "FÞÍ¤");
            }

            return definition;
        }

        /// <summary>
        /// Checks run in order and the first match wins. Enums are not equal to typeof(int), so
        /// they fall through to the IsEnum branch whatever their underlying type. Any type not
        /// listed, such as char or TimeSpan, throws NotSupportedException with the type name
        /// appended.
        /// </summary>
        private static string GetSqlType(Type type)
        {
            if (type == typeof(bool) || type == typeof(byte) ||
                type == typeof(ushort) || type == typeof(sbyte) ||
                type == typeof(short) || type == typeof(int))
                return DecodeString("≈–Õœˆ˚˛", "aþ\u0007óâ\u0080\"åÂ");
            if (type == typeof(uint) || type == typeof(long))
                return DecodeString("jfqtJ_", "÷∞ıÚÕˇÒ˜˙˙˚");
            if (type == typeof(float) || type == typeof(double) ||
                type == typeof(decimal))
                return DecodeString("27\r\u0008\u0004", "ße\u008C\u0082\u0010QtEÎà\u00ADu0\u0092[+¢");
            if (type == typeof(string))
                return DecodeString("Ûı˝˛ˇ˚¸˙˝⁄ı˝˛ˇ˚", "ýï»$=_7'");
            if (type == typeof(DateTime))
                return DecodeString("Âﬂ∫Í€‰›", "(kïm¡");
            if (type.IsEnum)
                return DecodeString("û—ï«Ù»ú”ﬂÿ÷∆É", "R©=\u0094WXPú");
            if (type == typeof(byte[]))
                return DecodeString("|ICQ", "ˇ˝˙ °Ì∫áò");
            if (type == typeof(Guid))
                return DecodeString("l@ZL^\\6caoI", "**®\u0017NsgTf");

            throw new NotSupportedException(DecodeString("½\u0081\u0093\u0085uipnDL\u000FBD4.hy", "Ôï‹ﬁΩ—à≠≠™‚Ò·÷Ó") + $"{type}");
        }

        private static void ApplyAttributeStatements(IEntityType entityType,
            DbConnection connection)
        {
            // The lock covers only building and storing the cache entry, so two threads cannot
            // both add the same type and make Dictionary.Add throw. Execution below happens
            // outside the lock.
            lock (CacheLock)
            {
                if (!StatementCache.ContainsKey(entityType.ClrType))
                {
                    // A HashSet drops identical statements, for example when two properties
                    // produce the same text.
                    var statements = new HashSet<string>();

                    foreach (var property in entityType.GetProperties())
                    {
                        // Properties without a backing PropertyInfo, such as shadow properties,
                        // yield null here and are skipped.
                        var attribute =
                            property
                                .PropertyInfo?.GetCustomAttribute<_xx_x___x_x__xx__x___Attribute>();
                        if (attribute != null)
                        {
                            string tableName = entityType.GetTableName();
                            var columnName = property.GetColumnName();
                            var optionalPrefix =
                                attribute.IsUnique ? DecodeString("ﬂÀ‡ƒ", "å\u000E}Éç") : "";
                            var optionalClause =
                                attribute.IgnoreCase ? DecodeString("L\u0010\u0015íäîâø\u0084ÅÝÚ¡´«", "") : "";
                            string statement = DecodeString("Á‚Ùçÿ¸Íâ", "Æª\u001Dº\u0012ó¥h") + optionalPrefix +
                                               DecodeString(
                                                   "/_S`nj\u0019\t\u0001n\u001B\u00137J4 6ÕÙÇ»\u0080",
                                                   "ÚÓ˙˝ı¸ÎÏÛ–‰Ûè£Ê,†‰Ù‚Û˚ÓÒÂ") +
                                               tableName +
                                               DecodeString("M", "\u001Dþ?¶QÌÌn(9EùO") +
                                               columnName +
                                               DecodeString("êï\u0099\u0093ÄÉ", "Q¹\u0082;") + tableName +
                                               DecodeString("îûø", "deÈ:k\u0082ÔäR§ý\u0085") +
                                               columnName +
                                               DecodeString("ð", "Â'¬<\u001F°Lê ") + optionalClause +
                                               DecodeString("\u0095", "\t¤ë#x");

                            statements.Add(statement);
                        }
                    }

                    // The entry is stored even when no property carries the attribute, so later
                    // calls find an empty array and skip rebuilding.
                    StatementCache.Add(entityType.ClrType,
                        statements.ToArray());
                }
            }

            // One command object is reused, and its CommandText is replaced before each execution.
            using (var command = connection.CreateCommand())
            {
                foreach (var statement in StatementCache[entityType.ClrType])
                {
                    command.CommandText = statement;
                    command.ExecuteNonQuery();
                }
            }
        }
        
        /// <summary>
        /// Sums the first four key characters into one char value and XORs each character with
        /// (that sum + 7·index) % 255. Because % binds tighter than ^, the mask stays between 0 and
        /// 254 and only the low eight bits change. For a sum of 300, index 0 uses 45 and index 2
        /// uses 314 % 255 = 59. The same call reverses itself.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (keyChar + i * 7) % 255);
            }
            return new string(chars);
        }


        /// <summary>
        /// Maps each entity CLR type to its built attribute statements. It is shared by all
        /// contexts in the process, so a type's statements are built only once.
        /// </summary>
        private static readonly Dictionary<Type, string[]> StatementCache = new Dictionary<Type, string[]>();
        private static readonly object CacheLock = new object();
    }
}
