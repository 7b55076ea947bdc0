/*
 * Provides SQLite storage for client data at a path built from a settings folder, a subfolder name
 * and a file name. The connection method makes sure the database file exists, then returns an
 * object carrying true, an options callback that points Entity Framework Core at that file, and an
 * add-and-save callback that reports constraint failures by returning the exception.
 */
namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx._xxx_xx_x__x_xxxxx_x_xxx
{
    using Microsoft.Data.Sqlite;
    using Microsoft.EntityFrameworkCore;
    using System;
    using System.IO;
    using WelreLio;
    using WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____;

    public sealed class SqliteClientDataConnectionManager : IClientDataConnectionManager
    {
        private readonly string _databasePath;

        // Properties
        private static readonly string DatabaseFileName = DecryptString(".éíÍäüÍÅÿÜ´¦à±¾", "\u001EúÐ\u0090y");

        private static readonly string DatabaseFolderName = DecryptString(@"Êëáýçè", "");

        // Constructors
        public SqliteClientDataConnectionManager(global::WelreLio._x__x__xx_______xxxxx__x._xxxx_xx____x___xxxx_x settings)
        {
            // The static name fields are initialized before any constructor runs, so both are
            // ready when the path is combined here.
            _databasePath = Path.Combine(settings.__x__xx_xx_xx_xxxx_x___, DatabaseFolderName, DatabaseFileName);
        }

        // Methods
        public ____x___x__x___xx_x____ __xx__x___x_xxx_xx_x__x_()
        {
            if (!File.Exists(_databasePath))
            {
                // File.Create do NOT create directory so here we create directory in case it does not exists
                Directory.CreateDirectory(Path.GetDirectoryName(_databasePath));
                // Close releases the handle that File.Create opened, so SQLite can open the empty
                // file later.
                File.Create(_databasePath).Close();
            }

            return new ____x___x__x___xx_x____(true, ConfigureOptions, AddAndSave);
        }

        private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"{DecryptString("", "")}{_databasePath}");
        }

        private static Exception AddAndSave(DbContext context, _xxxxx__xxxx___x__x___x_._x_xxxxxxx_x_xx_____x model)
        {
            context.Add(model);
            try
            {
                // Success returns null; any failure other than the constraint case below
                // propagates and leaves the model tracked.
                context.SaveChanges();
                return null;
            }
            catch (DbUpdateException exception) when (exception.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 19) // Constraint violation
            {
                // SQLite error code 19 marks a constraint failure; removing the added entity
                // detaches it, so later SaveChanges calls on this context do not try the rejected
                // row again.
                context.Remove(model);
                return exception;
            }
        }

        private static string DecryptString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }

            return new string(chars);
        }
    }
}
