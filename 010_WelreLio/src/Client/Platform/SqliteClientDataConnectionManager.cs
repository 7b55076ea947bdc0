/*
 * Locates a SQLite database under the configured data folder and creates the folder and an empty
 * file on first use. It returns ClientDataConnection objects wired to two callbacks: one points EF
 * Core options at that file, and one inserts an entity and returns constraint failures instead of
 * throwing them.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core;
using WelreLio.Client.Data;

namespace WelreLio.Client.Platform
{
    public sealed class SqliteClientDataConnectionManager : IClientDataConnectionManager
    {
        private static readonly string DataFolderName = Unscramble("ö§½±\u0093\u009C", "N@¾nAú\u001C");
        private static readonly string DatabaseFileName = Unscramble("", "±\u0017ÍGn\u0085}¬ñ");
        private readonly string databasePath;

        public SqliteClientDataConnectionManager(AppSettings settings)
        {
            databasePath = Path.Combine(settings.DataFolder, DataFolderName, DatabaseFileName);
        }

        public ClientDataConnection GetConnection()
        {
            if (!File.Exists(databasePath))
            {
                // File.Create throws if the folder is missing, so the directory is created first,
                // and Close frees the file handle for SQLite.
                Directory.CreateDirectory(Path.GetDirectoryName(databasePath));
                File.Create(databasePath).Close();
            }
            return new ClientDataConnection(true, ConfigureOptions, TryAddEntity);
        }

        private static string Unscramble(string text, string key)
        {
            // The key needs four or more chars. Each char is XORed with (seed + 7i) % 255; for
            // example, seed 100 at i = 2 gives 114.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            return new string(chars);
        }

        private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(Unscramble("", "\u0007ëkáÇ\u0006,\"") + databasePath);
        }

        private static Exception TryAddEntity(DbContext context, ClientDataEntity entity)
        {
            context.Add(entity);
            try
            {
                context.SaveChanges();
                return null;
            }
            catch (DbUpdateException exception) when (exception.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 19)
            {
                // SQLite error 19 is a constraint violation. Detaching the entity means later
                // SaveChanges calls don't retry it, and any other error still throws.
                context.Remove(entity);
                return exception;
            }
        }
    }
}
