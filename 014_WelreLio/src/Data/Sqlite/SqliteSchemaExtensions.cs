/*
 * Creates or updates the SQLite table behind an entity type from its Entity Framework model, then
 * runs per-property statements built from a custom attribute. EnsureTable is the entry point. It
 * checks whether the table exists, may drop and recreate one particular table, and then either
 * creates the table or adds columns the model has but the table lacks. CreateTable and
 * AddMissingColumns both build column text through GetColumnDefinition and GetSqlType. The
 * attribute statements are built once per CLR type, cached in a static dictionary shared by all
 * callers, and run again on every call. SQL fragments come from Decode at run time.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace WelreLio.Data.Sqlite
{
    public static class SqliteSchemaExtensions
    {
        /// <summary>
        /// Cache of attribute statements keyed by the entity's CLR type. It is filled once per type
        /// and never cleared, so the first model seen for a type decides its statements.
        /// </summary>
        private static readonly Dictionary<Type, string[]> MappingStatements = new Dictionary<Type, string[]>();
        /// <summary>
        /// Guards only the check-and-add on MappingStatements. Running the cached statements
        /// happens outside it.
        /// </summary>
        private static readonly object MappingLock = new object();

        public static void EnsureTable<T>(this DbContext context)
        {
            var connection = context.Database.GetDbConnection();
            // The using block disposes the context's own connection when EnsureTable finishes.
            using (connection)
            {
                var entityType = context.Model.FindEntityType(typeof(T));
                connection.Open();
                bool tableExists;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = Decode("", "Yª\u001B¡Ü¡") + entityType.GetTableName() + Decode("\u009E", "½\u001B·)\u0008IÖ\u000BKK");
                    // The scalar is cast to long, so the query must return an integer count. Any
                    // count above zero counts as an existing table.
                    tableExists = (long)command.ExecuteScalar() > 0;
                }
                // For one specific table name only, a missing column means the table is dropped
                // and built again. Its rows are not carried over.
                if (tableExists && entityType.GetTableName() == Decode("+\u001Açÿ÷óöÆÛÒÐ¶", "Þ\u0003=Y©\u000EÞú") && !GetColumnNames(entityType, connection).Contains(Decode("\u0015\u0007", "3Ê²«Gº¯_")))
                {
                    using (var dropCommand = connection.CreateCommand())
                    {
                        dropCommand.CommandText = Decode("", "þÒW-9\u0099ÚÙÑ\u0089");
                        dropCommand.ExecuteNonQuery();
                    }
                    // Clearing the flag sends the dropped table into CreateTable below instead of
                    // AddMissingColumns.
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
                // Runs whether the table was just created or already existed.
                ApplyMappings(entityType, connection);
            }
        }

        private static List<string> GetColumnNames(IEntityType entityType, DbConnection connection)
        {
            List<string> columnNames = new List<string>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "PRAGMA table_info(" + entityType.GetTableName() + Decode("$", "VbØ{");
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 1 of a table_info row is the column name. Column 0 is its index.
                        columnNames.Add(reader.GetString(1));
                    }
                }
            }
            return columnNames;
        }

        private static void AddMissingColumns(IEntityType entityType, DbConnection connection)
        {
            // Read once before the loop, so columns added in this loop are not re-checked. The
            // match is exact and case-sensitive. Existing columns are never removed or changed.
            List<string> existingColumns = GetColumnNames(entityType, connection);
            foreach (IProperty property in entityType.GetProperties())
            {
                if (!existingColumns.Contains(property.GetColumnName()))
                {
                    var columnDefinition = GetColumnDefinition(property);
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "ALTER TABLE " + entityType.GetTableName() + Decode("CH.29¤ÈÝÕõêà\u0095", "\u0083@ë±=l\u007Fh") + columnDefinition;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private static void CreateTable(IEntityType entityType, DbConnection connection)
        {
            string sql = "CREATE TABLE " + entityType.GetTableName() + Decode("ËØý", "\u0096±â¾Ñòu%øt\u0015\u001Bù");
            List<string> columnDefinitions = new List<string>();
            // Emits one definition per model property, in model order, including key properties.
            foreach (IProperty property in entityType.GetProperties())
            {
                string columnDefinition = GetColumnDefinition(property);
                columnDefinitions.Add(columnDefinition);
            }
            sql += string.Join(Decode("½\u0092", "ÀØûû\u0093\u0019PX"), columnDefinitions) + Decode("=", "");
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string GetColumnDefinition(IProperty property)
        {
            // Unwraps nullable types, so int? maps to the same SQL type as int.
            string sqlType = GetSqlType(Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType);
            string definition = Decode("Á", "][Ë_´X9£") + property.GetColumnName() + Decode("ÑÚ", "") + sqlType + Decode("h", "");
            if (property.IsPrimaryKey())
            {
                definition += Decode("", "]ÂÍ¯°S\u009DøP");
                // This compares the unwrapped ClrType. An int key gets the extra text, but an int?
                // key does not, even though both get the same SQL type.
                if (property.ClrType == typeof(int))
                {
                    definition += Decode("^sy{r\u000C\n\u0002\u0012\u0013 \"'Z", "");
                }
                definition += Decode("", "");
            }
            return definition;
        }

        private static string GetSqlType(Type type)
        {
            // Checks run top to bottom. bool and every integer type up to int share one SQL type.
            // uint and long share another.
            if (type == typeof(bool) || type == typeof(byte) || type == typeof(ushort) || type == typeof(sbyte) || type == typeof(short) || type == typeof(int))
            {
                return Decode("\u0006\u0018\táì÷ë", "÷CaÒM=á@Æ²");
            }
            if (type == typeof(uint) || type == typeof(long))
            {
                return Decode("ß\u00AD¬»·\u0094", "}\u0016³v");
            }
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
            {
                return Decode("\u0014\u0015ïæú", "ÜZïKF\u0015");
            }
            if (type == typeof(string))
            {
                return Decode("ÕËÃÛ×§¿üêÖÙÙ", "\rSòP7'~\u0082æÁ»&\u000Bî\u009Bbp");
            }
            if (type == typeof(DateTime))
            {
                return Decode("", "Ã{d¯·»c");
            }
            // Enums reach this check because an enum type never equals typeof(int) above.
            if (type.IsEnum)
            {
                return Decode("õÍÞÔßÚ´", "`Í\u000E`Ô\u0085¬§ä");
            }
            if (type == typeof(byte[]))
            {
                return Decode("", "\u0092\u00A0äÎÑ");
            }
            if (type == typeof(Guid))
            {
                return Decode("e{SKGWOlxdp", "");
            }
            // Any other type throws, for example ulong, char or DateTimeOffset. That aborts
            // EnsureTable partway through.
            throw new NotSupportedException($"Der Typ wird nicht unterstützt: {type}");
        }

        private static void ApplyMappings(IEntityType entityType, DbConnection connection)
        {
            lock (MappingLock)
            {
                if (!MappingStatements.ContainsKey(entityType.ClrType))
                {
                    HashSet<string> statements = new HashSet<string>();
                    foreach (IProperty property in entityType.GetProperties())
                    {
                        // Properties without a PropertyInfo, such as shadow properties, are
                        // skipped by the null-conditional call.
                        var mapping = property.PropertyInfo?.GetCustomAttribute<RegionMappingAttribute>();
                        if (mapping != null)
                        {
                            string tableName = entityType.GetTableName();
                            string columnName = property.GetColumnName();
                            // The two attribute flags each add an optional fragment to the
                            // statement. When a flag is false, its fragment is empty.
                            string insertMode = mapping.ReplaceExisting ? Decode("Ä¾¼°P]J", ";]µ\u0096¸·x{¤~") : "";
                            string condition = mapping.RestrictToExisting ? Decode("×\u009DiaxzVL\u0010YQ&- ?", "") : "";
                            string statement = Decode("", "ê\u000E-\u000E»Ôã~Z¢") + insertMode + " INTO " + tableName + "(" + columnName + Decode("åî\u009A\u0092ÃÈ", "æ:.xg") + tableName + Decode("ùÊË", "\u009CúvÍ°¶>¿Ã\u000C") + columnName + Decode("³", "ónü2\u0006\u0095EA") + condition + Decode("Q", "ÔërET!\u0014\u001B«");
                            // The HashSet drops identical statements, so two properties cannot
                            // yield the same text twice.
                            statements.Add(statement);
                        }
                    }
                    MappingStatements.Add(entityType.ClrType, statements.ToArray());
                }
            }
            // A single command is reused, and only its CommandText changes between executions. A
            // type with no attributed properties caches an empty array, so nothing runs.
            using (var command = connection.CreateCommand())
            {
                foreach (var statement in MappingStatements[entityType.ClrType])
                {
                    command.CommandText = statement;
                    command.ExecuteNonQuery();
                }
            }
        }

        private static string Decode(string data, string key)
        {
            // The key needs at least four characters, or indexing throws. The seed is their sum,
            // truncated to 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds before ^, so each character is XORed with (seed + 7i) mod 255. For a
                // seed of 300, index 0 uses 45 and index 1 uses 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
