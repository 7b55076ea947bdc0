using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    using System;
    using System.Reflection;

    public static class SchemaExtensions
    {
        public static void _x__xxxx___xx_xx___xxx__<T>(this DbContext context)
        {
            using (var connection = context.Database.GetDbConnection())
            {
                var entityType = context.Model.FindEntityType(typeof(T));
                connection.Open();
                var flag = false;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = Unscramble("¿¶¶GJD7]jy}nibfv\u001B6$?YÛôÿùõ×ÏîÕÞµ¹±©¿É§¿»TH4@VP@Rceqs}\u0015\t\r\u001A\u0018£«Ó×ä\u0087õÛÝ®¯\u008CøâÆÊ",
                                                     "4,g%>Má\n·G\u001E") +
                                          entityType.GetTableName() + Unscramble("-", "");
                    flag = (long)command.ExecuteScalar() > 0;
                }

                if (flag && entityType.GetTableName() == Unscramble("", "ß\u009E0\u0081V") &&
                    !entityType.GetColumnNames(connection).Contains(Unscramble("'\u0011", "")))
                {
                    using (var dropCommand = connection.CreateCommand())
                    {
                        dropCommand.CommandText = Unscramble("\u009E³§¿Ö©DN__\u0001\n|S\\6(:\r\u000F\u000C\u000B\u001B\u000F¡",
                                                             "ºv×Ñé\u0089\u0089õNú");
                        dropCommand.ExecuteNonQuery();
                    }

                    flag = false;
                }

                if (!flag)
                {
                    entityType.CreateTable(connection);
                }
                else
                {
                    entityType.AddMissingColumns(connection);
                }

                entityType.CreateIndexes(connection);
            }
        }

        private static List<string> GetColumnNames(this IEntityType entityType, DbConnection connection)
        {
            var columnNames = new List<string>();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = Unscramble("²»±°³G-`z@EUhW+*<r", "") + entityType.GetTableName() +
                                      Unscramble("\u0099", "");
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        columnNames.Add(reader.GetString(1));
                    }
                }
            }

            return columnNames;
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        private static void AddMissingColumns(this IEntityType entityType, DbConnection connection)
        {
            var columnNames = entityType.GetColumnNames(connection);
            foreach (var property in entityType.GetProperties())
            {
                if (!columnNames.Contains(property.GetColumnName()))
                {
                    var columnDefinition = property.GetColumnDefinition();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = Unscramble("\u008C\u0098\u008F§»Ð£¿DAQ;\0", "S]s©ö½\u009D\u009BÏ9") +
                                              entityType.GetTableName() + Unscramble("KP6:Á¬ÐÕíýâø\u009D", "î C\u0017Í\u0019") +
                                              columnDefinition;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private static void CreateTable(this IEntityType entityType, DbConnection connection)
        {
            var sql = Unscramble("]wirn\u0004h\u001B\u0017\u001F(.R[", "é¾\u009CØ") + entityType.GetTableName() +
                      Unscramble("¢¯\u0084", "öÍ8\u0083q");
            var columnDefinitions = new List<string>();
            foreach (var property in entityType.GetProperties())
            {
                var columnDefinition = property.GetColumnDefinition();
                columnDefinitions.Add(columnDefinition);
            }

            sql = sql + string.Join(Unscramble("=\u0012", "FÅK¹(¡\r\u0080ÙJ\u008F\u008CU"), columnDefinitions) +
                  Unscramble("ñ", "\u009EËqünp");
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string GetColumnDefinition(this IProperty property)
        {
            var sqlType = GetSqlType((Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType));
            var definition = Unscramble(",", "¯\u0095^j\u0084Èõ¢§<Ú2\u000B") + property.GetColumnName() +
                             Unscramble("ÉÒ", "S\u0084\u000C\u0008Â%¾") + sqlType + Unscramble("L", "&Q\u0006îe«ô\u0099gñT");
            if (property.IsPrimaryKey())
            {
                definition += Unscramble("6?=6ÃÛÉ·Õàõ\u0093", "aiÖÄÑ§>\r4");
                if (property.ClrType == typeof(int))
                {
                    definition += Unscramble("", "Dl§Ü\u0005");
                }

                definition += Unscramble("º´W*_MSj\r", "");
            }

            return definition;
        }

        private static string GetSqlType(Type type)
        {
            if (type == typeof(bool) ||
                type == typeof(byte) ||
                type == typeof(ushort) ||
                type == typeof(sbyte) ||
                type == typeof(short) ||
                type == typeof(int))
            {
                return Unscramble("kgdry@^", "");
            }

            if (type == typeof(uint) || type == typeof(long))
            {
                return Unscramble("acvqqR", "");
            }

            if (type == typeof(float) ||
                type == typeof(double) ||
                type == typeof(decimal))
            {
                return Unscramble("PQ+*&", "Dt\u0083ùªÝ¡ I\t~©\u0081");
            }

            if (type == typeof(string))
            {
                return Unscramble("øôîÀÂÐÊ\u0097÷ùäò", "STÊ\u001CÛm");
            }

            if (type == typeof(DateTime))
            {
                return Unscramble("", "Â(F9K¦\u0092\nrw\u0017");
            }

            if (type.IsEnum)
            {
                return Unscramble("\u0007\u001B\u0008æíôê", "¥ß\u0091Wæï");
            }

            if (type == typeof(byte[]))
            {
                return Unscramble("\u007FHDP", "");
            }

            if (type == typeof(Guid))
            {
                return Unscramble("\\PJ\\.,&sQ_Y", "2}O+");
            }

            throw new NotSupportedException(Unscramble("¬omwfxG_W]`37%9YJ", "(\u0082}Ñ") + $"{type}");
        }

        private static void CreateIndexes(this IEntityType entityType, DbConnection connection)
        {
            lock (IndexStatementsLock)
            {
                if (!IndexStatements.ContainsKey(entityType.ClrType))
                {
                    var statements = new HashSet<string>();
                    foreach (var property in entityType.GetProperties())
                    {
                        var attribute = property.PropertyInfo.GetCustomAttribute<___x_x_xxxx__xx_x_x_____Attribute>();
                        if (attribute != null)
                        {
                            var tableName = entityType.GetTableName();
                            var columnName = property.GetColumnName();
                            var uniquePart = attribute._xx__x__xxx__xx__xxxxxxx
                                ? Unscramble("[×ÇÙÆËà", "")
                                : "";
                            var secondPart =
                                attribute._xxxx__xx__x__x____xx_xx
                                    ? Unscramble("", "")
                                    : "";
                            var statement =
                                Unscramble("¨\u00A0¼@\\J", "°\u0086«\tUbêo") + uniquePart +
                                Unscramble("", "") +
                                tableName + Unscramble("Ë", "\u009FÁ\u000C'\u0011«") + columnName +
                                Unscramble("ëð\u0098\u0090ÅÎ", "") + tableName +
                                Unscramble("¹\u008A\u008B", "ºc\u000Fn") +
                                columnName + Unscramble("þ", "\u009CSe\u0087ï\n") + secondPart +
                                Unscramble("=", "");
                            statements.Add(statement);
                        }
                    }

                    IndexStatements.Add(entityType.ClrType, statements.ToArray());
                }
            }

            using (var command = connection.CreateCommand())
            {
                foreach (var statement in IndexStatements[entityType.ClrType])
                {
                    command.CommandText = statement;
                    command.ExecuteNonQuery();
                }
            }
        }

        private static readonly Dictionary<Type, string[]> IndexStatements =
            new Dictionary<Type, string[]>();

        private static readonly object IndexStatementsLock = new object();
    }
}
