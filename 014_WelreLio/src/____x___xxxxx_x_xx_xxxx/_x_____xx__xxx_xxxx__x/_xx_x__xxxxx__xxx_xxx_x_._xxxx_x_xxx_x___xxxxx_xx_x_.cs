/*
 * Records Entity Framework change-tracker entries by CLR type and looks up tracked entities by Id
 * and state. It also routes EF Core log output into the application's own logger and marks
 * properties with a two-flag index attribute. An extension class makes a context's schema match
 * its model for one entity type: it checks the table, may run a special-case command and recreate
 * one fixed table, then either creates the table or adds missing columns, and finally runs cached
 * index statements. SQL text is built at runtime by joining descrambled literals with table and
 * column names from the EF model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x
{
    public sealed partial class ___xx_xx_xxx___xxx___ : IDisposable
    {
        internal sealed partial class _x_xxx_____x__x___xx_x
        {
            /// <summary>
            /// Handler for the tracked event. It skips entries of the excluded type and appends
            /// every other entry to the list for its CLR type. Entries are only added here, never
            /// removed, so the lookups below read each entry's current State when they are called.
            /// </summary>
            private void _xx__x__xx__x__x____xxx(object sender, Microsoft.EntityFrameworkCore.ChangeTracking.EntityTrackedEventArgs e)
            {
                if (e.Entry.Metadata.ClrType == typeof(_x_x___xxx___xx___xxx)) return;
                __x__x__xxxxxx_x_____x_x[e.Entry.Metadata.ClrType].Add(e.Entry);
            }

            /// <summary>
            /// Matches only entries still in the Added state with the given Id and returns default,
            /// which is null, when none match. SingleOrDefault throws InvalidOperationException if
            /// two entries match.
            /// </summary>
            public T __xx_x____xxx__x_xx_xxx<T>(Guid id) where T : _x_xxx___x_xxxxxx__xxxxx
            {
                T result = default(T);
                var entry =
                    __x__x__xxxxxx_x_____x_x[typeof(T)].SingleOrDefault(candidate =>
                        candidate.State == EntityState.Added && ((T) candidate.Entity).Id == id);
                if (entry != null)
                {
                    result = (T) entry.Entity;
                }
                
                return result;
            }
            
            /// <summary>
            /// Matches on Id in any state, so an entity whose state has changed since tracking is
            /// still found. More than one match throws.
            /// </summary>
            public T _xx__x__x___xxx__xxx__x<T>(Guid id) where T : _x_xxx___x_xxxxxx__xxxxx
            {
                T result = default(T);
                var entry =
                    __x__x__xxxxxx_x_____x_x[typeof(T)].SingleOrDefault(candidate =>
                        ((T) candidate.Entity).Id == id);
                if (entry != null)
                {
                    result = (T) entry.Entity;
                }
                
                return result;
            }
            
            /// <summary>
            /// Returns the entry itself rather than the entity, or null if none match. Each entry
            /// under entityType is cast to the base type, so a non-derived entity there would throw
            /// InvalidCastException.
            /// </summary>
            public Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry _xx__x__x___xxx__xxx__x(Type entityType, Guid id) => __x__x__xxxxxx_x_____x_x[entityType].SingleOrDefault(candidate => ((_x_xxx___x_xxxxxx__xxxxx) candidate.Entity).Id == id);

            /// <summary>
            /// Lazy iterator: the list and the states filter are read only when enumeration starts.
            /// Passing no states yields nothing.
            /// </summary>
            public IEnumerable<T> _xx_______x_____xx_x___x<T>(params EntityState[] states) where T : _x_xxx___x_xxxxxx__xxxxx
            {
                var entries = __x__x__xxxxxx_x_____x_x[typeof(T)];
                foreach (var entry in entries.Where(candidate => states.Contains(candidate.State)))
                {
                    yield return ((T) entry.Entity);
                }
            }
            
            /// <summary>
            /// True only when an entry with this Id is currently in the Deleted state.
            /// </summary>
            public bool _xxx_x___x_xxxx_xx_x_xxx<T>(Guid id) where T : _x_xxx___x_xxxxxx__xxxxx => __x__x__xxxxxx_x_____x_x[typeof(T)].Any(candidate => candidate.State == EntityState.Deleted && ((T) candidate.Entity).Id == id);
        }
    }

    internal sealed class ___xxxx_____x__xxx__x_ : ILoggerProvider
    {
        /// <summary>
        /// Gives the options builder a LoggerFactory whose only provider is a new instance of this
        /// class, so all EF logging for that context goes through it.
        /// </summary>
        public static void _x__xx____x__xx___x__x_x(DbContextOptionsBuilder optionsBuilder) {
            optionsBuilder.UseLoggerFactory(new LoggerFactory(new[] { new ___xxxx_____x__xxx__x_() }));
        }
        
        /// <summary>
        /// Each request wraps the application logger obtained for the same category name.
        /// </summary>
        public ILogger CreateLogger(string categoryName) => new ___xxxx_____x__xxx__x_.EntityFrameworkLogger(categoryName: categoryName);

        public void Dispose() {}

        private sealed class EntityFrameworkLogger : ILogger
        {
            private readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger _logger;

            public EntityFrameworkLogger(string categoryName) => _logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(categoryName);
            /// <summary>
            /// Scopes are ignored and return a disposable that does nothing.
            /// </summary>
            public IDisposable BeginScope<TState>(TState state) => new ___xxxx_____x__xxx__x_.EntityFrameworkLogger.NullScope();

            /// <summary>
            /// Returning true for every level means every message is formatted. Filtering is left
            /// to the level mapping in Log and to the wrapped logger.
            /// </summary>
            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter) {
                // The formatter's text is passed through a helper before it is logged, and the
                // exception is used only as input to the formatter.
                var message = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(formatter(state, exception));
                // Critical is logged the same way as Error, and Trace the same way as Debug.
                // LogLevel.None and any other value match no case, so the message is dropped.
                switch (logLevel)
                {
                    case LogLevel.Critical:
                    case LogLevel.Error:
                        _logger.____x____x__xx___xx_x_x_(message);
                        break;
                    case LogLevel.Warning:
                        _logger.___xxxxx_xxxxxxxx___x_x_(message);
                        break;
                    case LogLevel.Information:
                        _logger._xx__x__x__xx_xx_xxxx_(message);
                        break;
                    case LogLevel.Trace:
                    case LogLevel.Debug:
                        _logger.____xx_x_x_______xx_xxx(message);
                        break;
                }
            }

            private sealed class NullScope : IDisposable
            {
                public void Dispose() {}
            }
        }
    }
    
    /// <summary>
    /// Allowed on properties only and read by EnsureIndexes. Each true flag adds one extra fragment
    /// to that property's index statement.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class __xx_x__x_x____x_xx___Attribute : Attribute
    {
        public bool ___xxxxxxx____xx_x__x__ { set; get; }
        public bool __x__xx_xx__x_____xxx__x { set; get; }
    }


    public static class _xx_x__xxxxx__xxx_xxx_x_
    {
        /// <summary>
        /// Index statements cached per CLR type. They are built once per process, on first use, and
        /// reused on every later call.
        /// </summary>
        private static readonly Dictionary<Type, string[]>   IndexCommands = new Dictionary<Type, string[]>();
        private static readonly object                       IndexLock = new object();

        /// <summary>
        /// Order matters: the existence check comes first, then the special case, then create or
        /// alter, and the index statements run last so their columns already exist.
        /// </summary>
        public static void __xx_xxxxxxx_xxx__xx_xxx<T>(this DbContext context)
        {
            using (var connection = context.Database.GetDbConnection())
            {
                // T must be mapped in the context's model, because every later step reads its
                // table name and properties.
                var entityType = context.Model.FindEntityType(typeof(T));
                connection.Open();
                bool tableExists;
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = Unscramble("¿¶¶GJD7]jy}nibfv\u001B6$?YÛôÿùõ×ÏîÕÞµ¹±©¿É§¿»TH4@VP@Rceqs}\u0015\t\r\u001A\u0018£«Ó×ä\u0087õÛÝ®¯\u008CøâÆÊ", "\u0085_\u001Bì\n9Õ^F") + entityType.GetTableName() + Unscramble("¶", "?ò`þO\u0094ñÕ");
                    // The scalar must come back as a boxed long for this cast to succeed. Any
                    // positive count counts as existing.
                    tableExists = (long) command.ExecuteScalar() > 0;
                }
                // Fires only when the table exists, its name equals one fixed name, and its column
                // list lacks one fixed column. The command below then runs and the table is
                // treated as missing, so it is rebuilt from the current model.
                if (tableExists && entityType.GetTableName() == Unscramble("¿\u0096\u009BpjxCqNI]I", "o\u009C!¿Z¼O\u0019") && !GetExistingColumns(entityType, connection).Contains(Unscramble("Nj", "Ë(4ÞÒI\u0095E\u0017")))
                {
                    using (var dropCommand = connection.CreateCommand())
                    {
                        dropCommand.CommandText = Unscramble(",=9-¤ßÓÛìâ\u008E\u0097ï¦«£»·²\u0082\u009F\u009Emy3", "");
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
                // Runs on every call, after both the create and the alter path.
                EnsureIndexes(entityType, connection);
            }
        }

        private static List<string> GetExistingColumns(IEntityType entityType, DbConnection connection)
        {
            var columns = new List<string>();
            using (var command = connection.CreateCommand())
            {
                // The query's result rows carry the column name at ordinal 1. Later membership
                // tests against this list are exact, case-sensitive string comparisons.
                command.CommandText = Unscramble("®¢ª®¿À©£рÎËÌ", "") + entityType.GetTableName() + Unscramble("!", "M+3\\");
                using (var reader = command.ExecuteReader())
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
        /// Issues one statement per model property whose column name is absent. Extra table columns
        /// and the types of existing columns are left untouched.
        /// </summary>
        private static void AddMissingColumns(IEntityType entityType, DbConnection connection)
        {
            var existingColumns = GetExistingColumns(entityType, connection);
            foreach (var property in entityType.GetProperties())
            {
                if (!existingColumns.Contains(property.GetColumnName()))
                {
                    var columnDefinition = GetColumnDefinition(property);
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = Unscramble("\u000E\u001A\t!9R-ÁÅÂÐ¼\u0081", "5\u0099v\n}¥jm") + entityType.GetTableName() + Unscramble("nbÌd", "biÐ\u001Fg\u009FN´âëK\u0019ó") + columnDefinition;
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private static void CreateTable(IEntityType entityType, DbConnection connection)
        {
            // The statement is a prefix, the table name, an opening fragment, the column
            // definitions joined by a separator, and a closing fragment. With zero properties the
            // joined part is empty.
            var sql = Unscramble("²ªEFZP<wkstzfo", "ô\u00ADçgô\u001Có") + entityType.GetTableName() + Unscramble("63(", "eJ\u009FÄ¢");
            var columnDefinitions = new List<string>();
            foreach (var property in entityType.GetProperties())
            {
                var columnDefinition = GetColumnDefinition(property);
                columnDefinitions.Add(columnDefinition);
            }
            sql += string.Join(Unscramble("O`", ""), columnDefinitions) + Unscramble("\u0018", "");
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        private static string GetColumnDefinition(IProperty property)
        {
            // Nullable wrappers are removed first, so int? maps exactly like int.
            var sqlType =
                GetSqlType(Nullable.GetUnderlyingType(property.ClrType) ??
                                                  property.ClrType);
            var definition = Unscramble("_", "çD@\u0011=úÝ»wEFI¤") + property.GetColumnName() + Unscramble("\u008D\u0096", "") +
                                sqlType + Unscramble("\u0083", "");
            // Key columns get an extra fragment. Only int keys get the additional one: an int key
            // receives both, a Guid key only the first.
            if (property.IsPrimaryKey())
            {
                definition += Unscramble("Õ\x0012v!]NÿF", "û¶\u0018\u0007¹t\u000Bës");
                if (property.ClrType == typeof(int))
                {
                    definition += Unscramble("\u00A0½»¹´KOA_lmab\u001D", "");
                }
                definition += Unscramble("@", "");
            }
            return definition;
        }

        private static string GetSqlType(Type type)
        {
            // Checks run top to bottom and the first match wins. bool and the small integer types
            // share one type name, uint shares one with long, and float, double and decimal share
            // one.
            if (type == typeof(bool) || type == typeof(byte)   || type == typeof(ushort) ||
                type == typeof(sbyte) || type == typeof(short)  || type == typeof(int))
            {
                return Unscramble("ÎÀÁÙ¤¯£", "Äõµ7\u0011ç²");
            }
            if (type == typeof(uint) || type == typeof(long))
            {
                return Unscramble("qsFAAB", "");
            }
            if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
            {
                return Unscramble("ÁÂÚÝ·", "\u0089Q[q\u001B!ç3Dð\u0008");
            }
            if (type == typeof(string))
            {
                return Unscramble("¯Ø«ÓÕìÌÞæ", "ñB\u001A\u001DÜµgì");
            }
            if (type == typeof(DateTime))
            {
                return Unscramble("êæñôÊß", "í5G\u001E\u0085°V");
            }
            // Checked after the exact-type tests, so every enum maps to the same name whatever its
            // underlying type.
            if (type.IsEnum)
            {
                return Unscramble("\u009C\u0092pnu|R", "'â\u009AQo%¡±JØ^q");
            }
            if (type == typeof(byte[]))
            {
                return Unscramble("X-'-", "Èû\u00ADÇûÁ");
            }
            if (type == typeof(Guid))
            {
                return Unscramble("ÿðèùøþ", "9Ù5~Ï\u009F\u0098Õ");
            }
            // Any type not listed, such as ulong or char, throws NotSupportedException with the
            // type name appended.
            throw new NotSupportedException(Unscramble("IMOIHZ%91?B\u001D\t\u0007\u001B¿¬", "") + string.Format("{0}",  type));
        }

        private static void EnsureIndexes(IEntityType entityType, DbConnection connection)
        {
            // The lock covers only building the cache, so two threads cannot both add the same
            // key. The statements run outside it on every call.
            lock (IndexLock)
            {
                if (!IndexCommands.ContainsKey(entityType.ClrType))
                {
                    // A HashSet drops identical statements before they are cached.
                    var commands = new HashSet<string>();
                    foreach (var property in entityType.GetProperties())
                    {
                        // Properties without the attribute produce no statement.
                        if (!(property.PropertyInfo.GetCustomAttribute<__xx_x__x_x____x_xx___Attribute>() is __xx_x__x_x____x_xx___Attribute indexAttribute)) continue;
                        var tableName = entityType.GetTableName();
                        var columnName = property.GetColumnName();
                        var uniquePart = indexAttribute.___xxxxxxx____xx_x__x__ ? Unscramble("÷\u008B«¥¢¯G", "±Â_\u0004#)\u0084&ÝÇq") : "";
                        var columnOptionPart = indexAttribute.__x__xx_xx__x_____xxx__x ? Unscramble("\u000EVS/&0,:F\u0003\u001B\u0018ãúõ", ".:¨\u001Dú¶") : "";
                        // The table and column names each appear twice in the statement, joined by
                        // descrambled fragments.
                        var sql = Unscramble("&>6;ÕÍ", "") + uniquePart + Unscramble(")YYZ`t\u0013s\u0007h\u0001\u0019\tD.*0ÓÓÝµ¾", "Ê¥OI") + tableName + Unscramble("\"", "") + columnName + Unscramble("óø\u0090¨ÍÖ", "Ø\u0092Û\u008A") + tableName + Unscramble("56\u0007", "\u008Eâû©\u0094kó\\4p¾") + columnName + Unscramble("\u0005", "¨\u0013úpOL\u0087óÒ¹´") + columnOptionPart + Unscramble("Å", "äÀ\u0002E)ì>ÝNU?");
                        commands.Add(sql);
                    }
                    IndexCommands.Add(entityType.ClrType, commands.ToArray());
                }
            }

            using (var command = connection.CreateCommand())
            {
                // One command object is reused, and its text is reset before each execution.
                foreach (var sql in IndexCommands[entityType.ClrType])
                {
                    command.CommandText    = sql;
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// XORs each character with a mask derived from the key. The seed is the sum of the first
        /// four key characters, and characters after the fourth are ignored. The mask for position
        /// i is (seed + 7i) % 255, so with seed 10 the first three characters are XORed with 10, 17
        /// and 24. Applying the same key twice restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars     = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
