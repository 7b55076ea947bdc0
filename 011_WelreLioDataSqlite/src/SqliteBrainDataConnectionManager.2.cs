/*
 * Maps an access context to a SQLite database file and builds Entity Framework connections to it.
 * The file is User.db for the user meta brain and Brain.db otherwise, inside the directory
 * returned by the resolver factory. Connection creation, state checks and initialization all use
 * the same path helper, so they always refer to the same file.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Data.Sqlite
{
    public sealed class SqliteBrainDataConnectionManager : IBrainDataConnectionManager
    {
        private readonly PlatformInfo platformInfo;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;

        public SqliteBrainDataConnectionManager(PlatformInfo platformInfo, IBrainFilePathResolverFactory brainFilePathResolverFactory)
        {
            this.platformInfo = platformInfo;
			this.brainFilePathResolverFactory = brainFilePathResolverFactory;
        }

        private string GetBrainDbFilePath(AccessContext accessContext)
        {
            // The file name is the only thing the context changes here; a meta-brain context
            // resolves to "<dir>/User.db" and any other to "<dir>/Brain.db".
            string dbFilename = accessContext.IsUserMetaBrain ? "User.db" : "Brain.db";
            return Path.Combine(brainFilePathResolverFactory.ResolveBrainDirectory(accessContext), dbFilename);
        }

        public BrainDataConnection GetConnection(AccessContext accessContext)
        {
            string brainDbFilePath = GetBrainDbFilePath(accessContext);
            return new BrainDataConnection(accessContext.BrainId, platformInfo, true,
                optionsBuilder => optionsBuilder.UseSqlite($"Data Source={brainDbFilePath}"));
        }

        public BrainDatabaseState GetBrainDatabaseState(AccessContext accessContext)
        {
            string brainDbFilePath = GetBrainDbFilePath(accessContext);
            // A missing file is reported as MISSING without trying to open a connection.
            if (File.Exists(brainDbFilePath))
            {
                try
                {
                    var count = GetConnection(accessContext).CountThoughts();
                    // A zero thought count means the file exists but holds no data; for example, 0
                    // gives EMPTY and 3 gives EXISTS.
                    return count > 0 ? BrainDatabaseState.EXISTS : BrainDatabaseState.EMPTY;
                }
                catch (DbUpdateException e) when (e.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == SqliteCorruptionExceptionResolver.SQLITE_CORRUPT)
                {
                    logger.Error($"Exception caught while verifying data for [{brainDbFilePath}]: {e}");
                    return BrainDatabaseState.CORRUPTED;
                }
            }
            else
            {
                return BrainDatabaseState.MISSING;
            }
        }

        public void InitializeNewBrain(AccessContext accessContext)
        {
            string brainDbFilePath = GetBrainDbFilePath(accessContext);
            if (File.Exists(brainDbFilePath))
            {
                throw new System.Exception("Cannot initialize new Brain. File already exists.");
            }
            // The parent directory has to exist before File.Create, which fails otherwise.
            Directory.CreateDirectory(Path.GetDirectoryName(brainDbFilePath));
            // Close releases the file handle so the SQLite connection can open the new file.
            File.Create(brainDbFilePath).Close();
            using var connection = GetConnection(accessContext);
            connection.Initialize();
        }

        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Core.Data.SqliteBrainDataConnectionManager");
    }
}
