/*
 * Creates or updates database tables so they match an Entity Framework Core entity model, using
 * SQL sent directly over the context's connection. EnsureTable is the entry point: it checks
 * whether the table exists, either builds it from column definitions or adds the columns it lacks,
 * and then runs index statements. Column text comes from BuildColumnDefinition and GetSqlType.
 * Index statements are built once per entity CLR type, cached in a shared dictionary under a lock,
 * and run again on every call. All SQL text is assembled from Unscramble results joined with table
 * and column names from the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;


namespace WelreLio.Data.Schema;
public static class SchemaExtensions
{
    /// <summary>
    /// Requires T to be in the context's model, since the entity type found here is used without a
    /// null check. Table creation or column addition always finishes before EnsureIndexes runs, so
    /// index statements only ever see a table that already has the model's columns.
    /// </summary>
    public static void EnsureTable<T>(this DbContext context)
    {
        using (DbConnection connection = context.Database.GetDbConnection())
        {
            IEntityType entityType = context.Model.FindEntityType(typeof(T));
            connection.Open();
            bool tableExists;
            using (DbCommand existsCommand = connection.CreateCommand())
            {
                existsCommand.CommandText = Unscramble("\u00ADCAQXv\tsxk\u000B\u0018{pHH)$2É«ÉêÑËÇÁÙ\u009C§°««\u0083\u009F©ÛTBTJZ\u0006v@B2,\rwcEK\u0007\u001Bãäê±½ååö\u0099\u009B©¯¸¹¾ÊÌØ'", "#ª\u0005,oÅÏßÊå") + entityType.GetTableName() + Unscramble("H", "");
                // The scalar result is cast to long, and any count above zero counts as an
                // existing table.
                tableExists = (long)existsCommand.ExecuteScalar() > 0;
            }
            // For one particular table name, an existing table that lacks one particular column is
            // dropped. Setting tableExists to false then sends control to CreateTable, so the
            // table is rebuilt from the current model instead of being patched.
            if (tableExists && entityType.GetTableName() == Unscramble("", "ªü¢áõ¸\u0005¬P") && !GetColumns(entityType, connection).Contains(Unscramble("\u0091»", "")))
            {
                using (DbCommand dropCommand = connection.CreateCommand())
                {
                    dropCommand.CommandText = Unscramble("\u0084\u0095\u0081\u0085ü·«³´E',FyBXRPk)&15\u0011K", "§±ß\u0087Çà");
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
            EnsureIndexes(entityType, connection);
        }
    }
    /// <summary>
    /// Runs one query per call and takes the second field of each row as a column name. The
    /// caller's Contains checks compare these names exactly, including case.
    /// </summary>
    static List<string> GetColumns(IEntityType entityType, DbConnection connection)
    {
        List<string> columns = new List<string>();
        using (DbCommand command = connection.CreateCommand())
        {
            command.CommandText = Unscramble("", "") + entityType.GetTableName() + Unscramble("¾", "");
            using (DbDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    columns.Add(reader.GetString(1));
                }
            }
        }
        return columns;
    }
    /// <summary>
    /// Only the first four key characters matter, and their sum wraps to 16 bits through the char
    /// cast. Because % binds tighter than ^, each character is XORed with (seed + i * 7) % 255. For
    /// example, with seed 10 the character at i = 2 is XORed with 24. The output has the same
    /// length as the input.
    /// </summary>
    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
    /// <summary>
    /// Only adds columns. Existing columns are never changed or removed, even when the model's type
    /// for them differs.
    /// </summary>
    static void AddMissingColumns(IEntityType entityType, DbConnection connection)
    {
        List<string> existingColumns = GetColumns(entityType, connection);
        foreach (IProperty property in entityType.GetProperties())
        {
            if (!existingColumns.Contains(property.GetColumnName()))
            {
                string columnDefinition = BuildColumnDefinition(property);
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = Unscramble("", "TóØªo)ÇÊ\u001C") + entityType.GetTableName() + Unscramble("", "gâ\u0016$6¡ö") + columnDefinition;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
    /// <summary>
    /// Builds one statement from every mapped property's definition, joined by a separator, and
    /// runs it in one command.
    /// </summary>
    static void CreateTable(IEntityType entityType, DbConnection connection)
    {
        string sql = Unscramble("<ÔÈÕÏç\u0089äöü\u0089\u0089óø", "xó\u009Ax\t+3kFþ=\u0001\\\u000Eµ") + entityType.GetTableName() + Unscramble("EF\u007F", "");
        List<string> columnDefinitions = new List<string>();
        foreach (IProperty property in entityType.GetProperties())
        {
            string columnDefinition = BuildColumnDefinition(property);
            columnDefinitions.Add(columnDefinition);
        }
        sql += string.Join(Unscramble("lM", ""), columnDefinitions) + Unscramble("î", "\u0093\u00AD&`Pz*");
        using (DbCommand command = connection.CreateCommand())
        {
            command.CommandText = sql;
            command.ExecuteNonQuery();
        }
    }
    static string BuildColumnDefinition(IProperty property)
    {
        // Nullable types are unwrapped first, so int? and int map to the same SQL type.
        string sqlType = GetSqlType(Nullable.GetUnderlyingType(property.ClrType) ?? property.ClrType);
        string definition = Unscramble("\u0007", "!Î¢\u0092+e") + property.GetColumnName() + Unscramble("qz", "o÷Aª7$äÁ\u001AâX") + sqlType + Unscramble("\u0093", "õb¢¸í,\u0090û\u009AÂg\u008AÍ.C¸");
        // Primary keys get extra fragments before and after. Only int keys get the middle
        // fragment, so a long or Guid key receives the outer two only.
        if (property.IsPrimaryKey())
        {
            definition += Unscramble("", "Õç¿0¢\u0019>í\u0006x");
            if (property.ClrType == typeof(int))
            {
                definition += Unscramble("ARZZUmic}r\u0003\u0003\0{", "");
            }
            definition += Unscramble("¤¾¬ I[YP\u0003", "");
        }
        return definition;
    }
    /// <summary>
    /// Maps CLR types by group: small integers and bool share one type, uint and long share
    /// another, and all three floating types share a third. Enums match whatever their underlying
    /// type is. Any other type, such as char or TimeSpan, throws NotSupportedException with the
    /// type name appended.
    /// </summary>
    static string GetSqlType(Type type)
    {
        if (type == typeof(bool) || type == typeof(byte) || type == typeof(ushort) || type == typeof(sbyte) || type == typeof(short) || type == typeof(int))
        {
            return Unscramble("", "³ê¬\u0092È\u0092X³Ò´{¿");
        }
        else if (type == typeof(uint) || type == typeof(long))
        {
            return Unscramble("þÊÍØÖË", "ó¥\u0002\u0001");
        }
        else if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
        {
            return Unscramble("PQ+*&", "ü»â\u009Aó\u001Cjg_");
        }
        else if (type == typeof(string))
        {
            return Unscramble("6&<64\u0002\u0018YIK¶¤", "1\u001Cw{K>ª");
        }
        else if (type == typeof(DateTime))
        {
            return Unscramble("", "ôð\u008CíùÛKîéÞOÐÉ");
        }
        else if (type.IsEnum)
        {
            return Unscramble("", "~÷\u0095äÒ");
        }
        else if (type == typeof(byte[]))
        {
            return Unscramble("\u009Alhl", "");
        }
        else if (type == typeof(Guid))
        {
            return Unscramble("dxRDFTNkygq", "Håyjtg¹Ô\u0082\u001E\u009Bü'");
        }
        throw new NotSupportedException(string.Concat(Unscramble("·\u0087\u0095\u008F\u008Ecn`~F\tDNN vs", ")Ã\u000CéUtWéø"), $"{type}"));
    }
    /// <summary>
    /// Holds the index statements for each entity CLR type, and is filled at most once per type
    /// under IndexLock.
    /// </summary>
    private static readonly Dictionary<Type, string[]> IndexStatements = new();
    static void EnsureIndexes(IEntityType entityType, DbConnection connection)
    {
        lock (IndexLock)
        {
            if (!IndexStatements.ContainsKey(entityType.ClrType))
            {
                // A HashSet drops duplicate statement text, so the array's order follows the set's
                // enumeration rather than property order.
                HashSet<string> statements = new();
                foreach (IProperty property in entityType.GetProperties())
                {
                    IndexedColumnAttribute indexAttribute = property.PropertyInfo.GetCustomAttribute<IndexedColumnAttribute>();
                    if (indexAttribute != null)
                    {
                        string tableName = entityType.GetTableName();
                        string columnName = property.GetColumnName();
                        string uniquePart = indexAttribute.IsUnique ? Unscramble(",FThyzs", "õGuY_G¸Ëy\r$") : "";
                        string filterPart = indexAttribute.IgnoreCase ? Unscramble("", "") : "";
                        string statement = Unscramble("UOajf|", "") + uniquePart + Unscramble("K;7ÄÂÖµÕå\u008Aÿ÷ëæ\u0088\u008C\u0092±½£×Ü", "T¢Ù\u009AÛ1¦×EU") + tableName + Unscramble("\u0091", "ùáÚ\u0018\u001B") + columnName + Unscramble("£¨ÀØ½\u0086", "C\u0019Ä`*Ù×/Cû¡àL\u008D") + tableName + Unscramble("{HE", "") + columnName + Unscramble("\"", "") + filterPart + Unscramble("Ò", "");
                        statements.Add(statement);
                    }
                }
                IndexStatements.Add(entityType.ClrType, statements.ToArray());
            }
        }
        // The cached statements run on every EnsureTable call, outside the lock. They must
        // therefore succeed when the index already exists. A single command object is reused by
        // resetting its text before each statement.
        using (DbCommand command = connection.CreateCommand())
        {
            foreach (string statement in IndexStatements[entityType.ClrType])
            {
                command.CommandText = statement;
                command.ExecuteNonQuery();
            }
        }
    }
    static readonly object IndexLock = new();
}
