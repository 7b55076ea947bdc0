/*
 * Brings a database table in line with the properties an EF Core entity type maps to, using raw
 * SQL over the context's own connection. UpdateTableSchema checks whether the table exists, then
 * either creates it from every mapped property or adds only the columns not yet present, and
 * finally runs the index statements. Column text comes from GetColumnDefinition, which picks a
 * type through GetSqlType. Index statements are built once per CLR type and kept in a static cache
 * guarded by a lock. All fixed SQL text passes through Unscramble before use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;

public static class TableSchemaUpdater //将数据库表更新到与实体类一致
{
    /// <summary>
    /// Maps an entity's CLR type to its finished index statements; entries are added and never
    /// removed, so a type's statements are built on its first call only.
    /// </summary>
    private static readonly Dictionary<Type, string[]> IndexStatementCache = new Dictionary<Type, string[]>();

    /// <summary>
    /// Serialises the check-then-add on IndexStatementCache so two threads cannot both build and
    /// add the same type.
    /// </summary>
    private static readonly object CacheLock = new object();

    /// <summary>
    /// T must be an entity type in the context's model, since table and column names are read from
    /// the model entity. Order matters: the existence check decides between create and alter, and
    /// indexes run last so every column they name already exists.
    /// </summary>
    public static void UpdateTableSchema<T>(this DbContext dbContext)
    {
        using (DbConnection dbConnection = dbContext.Database.GetDbConnection())
        {
            IEntityType entityType = dbContext.Model.FindEntityType(typeof(T));
            dbConnection.Open();
            bool flag;
            using (DbCommand dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.CommandText = Unscramble(">17ÇÊÄ·Ýêùýîéâæö\u009B¶¤¿ÙZ{~ztPNmT!4:0.>J&0:ÔÈ´ÀÖÐÀÒãåñóý\u0095\u0089\u008D\u009A\u0098\",RTe\u0008tX\\).\u000Fy]GI", "N4·3\u0088") + (entityType.GetTableName()) + Unscramble("Q", "(*©z\u0092íè\u001Fºv÷");
                // A scalar result above zero counts as the table being found; the result is
                // unboxed directly as long.
                flag = (long)dbCommand.ExecuteScalar() > 0L;
            }
            // For one specific table name, an existing table that lacks a specific column gets a
            // fixed command run against it and is then treated as absent, so the next branch
            // creates it anew rather than adding columns.
            if (flag && (entityType.GetTableName()) == Unscramble("", "?\u00924?øC5\u00ADg") && !GetColumnNames(entityType, dbConnection).Contains(Unscramble("Cu", "\u00A0\u0091ïçg\t\u0007")))
            {
                using (DbCommand dbCommand2 = dbConnection.CreateCommand())
                {
                    dbCommand2.CommandText = Unscramble("\\Mi}\u0014o\u0003\u000B\u001C\u0012~G?\u0016\u001BóëçÂòÏÎÜÊâ", "§f éµ¸\t");
                    dbCommand2.ExecuteNonQuery();
                }
                flag = false;
            }
            if (!flag)
            {
                CreateTable(entityType, dbConnection);
            }
            else
            {
                AddMissingColumns(entityType, dbConnection);
            }
            EnsureIndexes(entityType, dbConnection);
        }
    }

    /// <summary>
    /// Reads the second field (ordinal 1) of each row returned by the query built around the table
    /// name; no rows give an empty list.
    /// </summary>
    private static List<string> GetColumnNames(IEntityType entityType, DbConnection connection)
    {
        List<string> list = new List<string>();
        using (DbCommand dbCommand = connection.CreateCommand())
        {
            dbCommand.CommandText = Unscramble("=&:ÅÄÑ·êÄÎßß\u009E¡¡°²Ì", "bëx¦R¿±j\u009C¼") + (entityType.GetTableName()) + Unscramble("d", "µl·s");
            using (DbDataReader dbDataReader = dbCommand.ExecuteReader())
            {
                while (dbDataReader.Read())
                {
                    list.Add(dbDataReader.GetString(1));
                }
            }
        }
        return list;
    }

    private static void AddMissingColumns(IEntityType entityType, DbConnection connection)
    {
        // Names are compared with List.Contains, so matching is exact and case-sensitive.
        List<string> list = GetColumnNames(entityType, connection);
        IEnumerable<IProperty> properties = entityType.GetProperties();
        foreach (IProperty property in properties)
        {
            if (!list.Contains(property.GetColumnName()))
            {
                string text = GetColumnDefinition(property);
                using DbCommand dbCommand = connection.CreateCommand();
                dbCommand.CommandText = Unscramble("ª¾\u00ADDZ/B\\fgw\u0019b", "Ä#°S\u0086Öò") + entityType.GetTableName() + Unscramble("×ÜEOV9chb`q\rj", "ì@'¡«A²>\u0017") + text;
                dbCommand.ExecuteNonQuery();
            }
        }
    }

    private static void CreateTable(IEntityType entityType, DbConnection connection)
    {
        // Builds one statement: the table name between fixed fragments, then every property's
        // column definition joined by a separator, then a closing fragment, so a single
        // ExecuteNonQuery creates the whole table.
        string text = Unscramble("£µ«´¨A+FXbkk\u0015\u001E", "\u0095£h?QÃ\u0008") + (entityType.GetTableName()) + Unscramble("Òßô", "û \u00AD'cûR(L");
        List<string> list = new List<string>();
        IEnumerable<IProperty> properties = entityType.GetProperties();
        foreach (IProperty property in properties)
        {
            string item = GetColumnDefinition(property);
            list.Add(item);
        }
        text = text + string.Join(Unscramble("Éæ", "Gt\u0015\u0015Âí"), list) + Unscramble("ª", "");
        using DbCommand dbCommand = connection.CreateCommand();
        dbCommand.CommandText = text;
        dbCommand.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns the column name, its SQL type and, for primary-key properties, extra key text, with
    /// int keys getting one fragment more than other key types. Nullable types are unwrapped first,
    /// so int? maps exactly like int.
    /// </summary>
    private static string GetColumnDefinition(IProperty property)
    {
        string text = GetSqlType(System.Nullable.GetUnderlyingType(((IReadOnlyPropertyBase)property).ClrType) ?? ((IReadOnlyPropertyBase)property).ClrType);
        string text2 = Unscramble("\u009C", "\u007F\u009C¥ü×¿") + (property.GetColumnName()) + Unscramble("º¿", "") + text + Unscramble("R", "");
        if (((IReadOnlyProperty)property).IsPrimaryKey())
        {
            text2 += Unscramble("©SABWO}\u000By|\u0019g", "×ìLèc|\u009B\u0095");
            if (((IReadOnlyPropertyBase)property).ClrType == typeof(int))
            {
                text2 += Unscramble("\u001A7=?>0ÆÞÖ×äæû\u0096", "¦bô]\u0017r\u0091³q È");
            }
            text2 += Unscramble("\u0016\u00102M:.ÎÅ°", "");
        }
        return text2;
    }

    /// <summary>
    /// Groups CLR types onto SQL type names: bool and small integers share one, uint goes with
    /// long, and float, double and decimal share another. Enums reach their own branch because an
    /// enum type never equals typeof(int). Types outside every check, such as ulong or char, end in
    /// NotSupportedException, whose message ends with the type's name.
    /// </summary>
    private static string GetSqlType(Type type)
    {
        if (type == typeof(bool) || type == typeof(byte) || type == typeof(ushort) || type == typeof(sbyte) || type == typeof(short) || type == typeof(int))
        {
            return Unscramble("`~c{BIA", "");
        }
        if (type == typeof(uint) || type == typeof(long))
        {
            return Unscramble("", "÷FèI_");
        }
        if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
        {
            return Unscramble("!\":=\u0017", "\u000B\u000F¤\u0088£6");
        }
        if (type == typeof(string))
        {
            return Unscramble("1/'?\u000B\u000B\u0003PN²½½", "");
        }
        if (type == typeof(DateTime))
        {
            return Unscramble("öòÅÀÞÃ", "");
        }
        if (type.IsEnum)
        {
            return Unscramble("^P1)4?\u0013", "\u009E»Ï\r¨)i");
        }
        if (type == typeof(byte[]))
        {
            return Unscramble("/84\0", "ç¹^M");
        }
        if (type == typeof(Guid))
        {
            return Unscramble("øôîÀÂÐÊ\u0097õûý", "");
        }
        throw new NotSupportedException(Unscramble("ÅùûÝÜÖÙµ\u00AD«ö©\u009D\u009B\u0097Ã!", "+À;i\u009AÝ5!") + $"{type}");
    }

    /// <summary>
    /// Only properties carrying the attribute produce a statement, and each of the attribute's two
    /// boolean members inserts an optional fragment. The HashSet drops identical statements before
    /// they are cached as an array.
    /// </summary>
    private static void EnsureIndexes(IEntityType entityType, DbConnection connection)
    {
        lock (CacheLock)
        {
            if (!IndexStatementCache.ContainsKey(((IReadOnlyTypeBase)entityType).ClrType))
            {
                HashSet<string> hashSet = new HashSet<string>();
                IEnumerable<IProperty> properties = entityType.GetProperties();
                foreach (IProperty property in properties)
                {
                    _xx_x_xx_x_xxxx__x____x_Attribute customAttribute = ((IReadOnlyPropertyBase)property).PropertyInfo.GetCustomAttribute<_xx_x_xx_x_xxxx__x____x_Attribute>();
                    if (customAttribute == null)
                    {
                        continue;
                    }
                    string tableName = entityType.GetTableName();
                    string columnName = property.GetColumnName();
                    string text = (customAttribute.______xxxxxxx____xx____x ? Unscramble("g\u001B\u001B\u00152?4", "ÔÃ÷¶5nØH") : "");
                    string text2 = (customAttribute.__x__xx_x_x_xx_x__xx____ ? Unscramble("x<\t\u0001\u0018\u001Aöì°ùñÆÍÀß", "V\u0084\u0092ê") : "");
                    string item = Unscramble("ÒÊÚçùñ", "") + text + Unscramble("\u0011qq\u0002\u0008\u000C{+/P91Ñ¬ÖÂèûûå\u009Dæ", "") + tableName + Unscramble("\u0088", "éâ#ç}´\u0087") + columnName + Unscramble("ò÷\u0091«ÌÑ", "NÜ\u0097\u000Ef%ðÑÉÕ8") + tableName + Unscramble("æãð", "d×N:¤\u009F,åÞUR") + columnName + Unscramble("_", "\u0094?®úcÐ´\u0007ü~_") + text2 + Unscramble("l", "0\u0008.ÞK£T");
                    hashSet.Add(item);
                }
                IndexStatementCache.Add(((IReadOnlyTypeBase)entityType).ClrType, hashSet.ToArray());
            }
        }
        using DbCommand dbCommand = connection.CreateCommand();
        // Execution happens outside the lock on every call, reusing one command for each cached
        // statement in turn.
        string[] array = IndexStatementCache[((IReadOnlyTypeBase)entityType).ClrType];
        for (int i = 0; i < array.Length; i++)
        {
            dbCommand.CommandText = array[i];
            dbCommand.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Sums the first four key characters into c, then XORs character i with (c + 7i) mod 255; for
    /// example, if c is 300, position 0 uses 45 and position 1 uses 52. Because XOR undoes itself,
    /// passing the result through again with the same key gives the input back.
    /// </summary>
    private static string Unscramble(string data, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = data.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7) % 255);
        }
        return new string(array);
    }
}
