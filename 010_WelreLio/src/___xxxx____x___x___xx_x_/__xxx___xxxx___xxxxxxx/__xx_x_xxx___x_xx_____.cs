/*
 * Works out a SQLite database path under the configured data directory, creates the file and its
 * folder if they are missing, and returns a result object that carries a true flag, an options
 * callback, an insert callback and the monitor property. The options callback points Entity
 * Framework Core at SQLite through a decoded prefix followed by the path. The insert callback
 * saves one record and, on a SQLite constraint error, detaches it and returns the exception
 * instead of throwing.
 */
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;

namespace WelreLio.___xxxx____x___x___xx_x_.__xxx___xxxx___xxxxxxx {
    public sealed class __xx_x_xxx___x_xx_____ : IClientDataConnectionManager {
        /// <summary>
        /// Set once in the constructor and read by both file creation and the connection string.
        /// </summary>
        private readonly string _databasePath;

        /// <summary>
        /// Passed as is into every result object; stays null if never assigned.
        /// </summary>
        public DataConnectionMonitor _xx_______x____xxx_xx__x { get; set; }

        /// <summary>
        /// Seeds from the sum of the first four key characters, then XORs each character with (seed
        /// + i * 7) % 255; a seed of 100 gives masks 100, 107 and 114 for the first three
        /// characters.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = ((char)(key[0] + key[1] +
                               key[2] + key[3]));
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = ((char)(chars[i] ^ ((seed + i * 7) % 255)));
            return new string(chars);
        }

        /// <summary>
        /// Static initializers have run by now, so DirectoryName and FileName are available.
        /// </summary>
        public __xx_x_xxx___x_xx_____(CoreStartOptions paths) {
            _databasePath =
                System.IO.Path.Combine(paths.DataDirectory,
                    DirectoryName, FileName);
        }

        public _xx_x_x___x_x_x_xx_x__x ______xxx_xxxx_x_x_xx__() {
            if (!System.IO.File.Exists(_databasePath)) {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_databasePath));
                // Closing releases the handle so SQLite can open the file later.
                System.IO.File.Create(_databasePath).Close();
            }

            return new _xx_x_x___x_x_x_xx_x__x(true,
                new System.Action<Microsoft.EntityFrameworkCore.DbContextOptionsBuilder>(ConfigureOptions),
                new System.
                    Func<Microsoft.EntityFrameworkCore.DbContext,
                        WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xx_xxxxx_x__xxx____xxx,
                        System.Exception>(TryInsert), _xx_______x____xxx_xx__x);
        }

        private void
            ConfigureOptions(
                Microsoft.EntityFrameworkCore.DbContextOptionsBuilder optionsBuilder) {
            Microsoft.EntityFrameworkCore.SqliteDbContextOptionsBuilderExtensions.UseSqlite(
                optionsBuilder,
                Decode("", "÷ýÓ]Ræ¬") + _databasePath);
        }

        private static System.Exception
            TryInsert(Microsoft.EntityFrameworkCore.DbContext context,
                WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xx_xxxxx_x__xxx____xxx
                    record) {
            // The record is tracked before saving, so a failed save leaves it in the context
            // unless removed.
            context.Add<
                WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xx_xxxxx_x__xxx____xxx>(
                record);
            try {
                context.SaveChanges();
                // Null signals success to the caller.
                return null;
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException exception) when (
                exception.InnerException is Microsoft
                    .Data
                    .Sqlite.SqliteException sqliteException && sqliteException.SqliteErrorCode == 19) {
                // Code 19 is SQLITE_CONSTRAINT, and removing the record keeps later SaveChanges
                // calls from retrying it; any other error propagates.
                context.Remove<
                    WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._xx_xxxxx_x__xxx____xxx>(
                    record);
                return exception;
            }
        }

        private static readonly string DirectoryName =
            Decode("Èéçûåê", "" +
                              "" +
                              "");

        private static readonly string FileName =
            Decode("", "" +
                       "" +
                       "");
    }
}
