/*
 * Hands out ClientDataConnection instances backed by one SQLite file under the application data
 * directory. On each request the manager creates the folder and an empty file if they are missing,
 * then passes in a delegate that points the provider at that file and another that inserts while
 * treating constraint violations as a normal false result.
 */
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Client.Data
{
    public sealed class SqliteClientDataConnectionManager : IClientDataConnectionManager
    {
        private const string META_DB_FOLDER = "MetaDB";
        private const string META_DB_FILE = "WelreLioMeta.db";
        
        private readonly string metaDbFilePath;

        public SqliteClientDataConnectionManager(CoreConfiguration coreConfiguration)
        {
            // Get full path to the meta db
            metaDbFilePath = Path.Combine(coreConfiguration.ApplicationDataDirectory, META_DB_FOLDER, META_DB_FILE);
        }

        public ClientDataConnection GetConnection()
        {
            // Create the meta settings file if it doesn't exist
            if (!File.Exists(metaDbFilePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(metaDbFilePath));
                // Close releases the handle from File.Create at once, so SQLite can open the empty
                // file.
                File.Create(metaDbFilePath).Close();
            }

            return new ClientDataConnection(true, ConfigurationDelegate, TryInsertWithConstraintDelegate);
        }

        private void ConfigurationDelegate(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite($"Data Source={metaDbFilePath}");
        }

        private static bool TryInsertWithConstraintDelegate(DbContext ctx, EntityBase entity)
        {
            // The entity is staged and saved together with anything else pending in the context.
            ctx.Add(entity);
            try
            {
                ctx.SaveChanges();
                return true;
            }
            catch (DbUpdateException e) when ((e.InnerException as SqliteException)?.SqliteErrorCode == 19) // Constraint violation
            {
                // Removing an entity still in the Added state detaches it, so later SaveChanges
                // calls do not attempt the failed insert again.
                ctx.Remove(entity);
                return false;
            }
        }
    }
}
