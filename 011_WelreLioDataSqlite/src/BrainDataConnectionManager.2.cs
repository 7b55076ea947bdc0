/*
 * Maps each brain storage location to a SQLite database file and hands out BrainDataConnection
 * objects configured to use it. GetSqliteDatabasePath derives the file path, and CreateConnection,
 * GetAccessibilityLevel and Initialize all call it. GetAccessibilityLevel and Initialize also
 * check whether that file exists before probing or creating it. Each connection opened here is
 * disposed through a using block.
 */
namespace WelreLio.Data.Sqlite;

using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core.Models.Brains;
using WelreLio.Interface.Brains.Data.DataConnections;
using WelreLio.Interface.BrainStorageLocations;
using WelreLio.Resources;
using WelreLio.System.Log;

public sealed class BrainDataConnectionManager : IBrainDataConnectionManager
{
    /// <summary>
    /// SQLite result code 11 is SQLITE_CORRUPT; only this code is reported as Corrupted by
    /// GetAccessibilityLevel.
    /// </summary>
    private const int SqliteCorruptErrorCode = 11;

    private readonly AppSettings          _settings;
    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

    public BrainDataConnectionManager(AppSettings settings, IBrainFilePathResolverFactory filePathResolverFactory)
    {
        _settings                           = settings;
        _filePathResolverFactory            = filePathResolverFactory;
    }

    public bool CanAccessWithoutPassword
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Opens one connection per location in turn and disposes it before moving to the next, so an
    /// empty list does nothing. An exception at one location stops the loop, and later locations
    /// are left unchanged.
    /// </summary>
    public void ClearPasswords(DateTime modifiedDate, List<BrainStorageLocation> locations)
    {
        foreach (var location in locations)
        {
            using (var dataConnection = CreateConnection(location))
            {
                dataConnection.ClearPasswords(modifiedDate);
            }
        }
    }

    /// <summary>
    /// The suffix chosen by IsFallbackLocation is joined onto the directory returned by the path
    /// resolver factory.
    /// </summary>
    private string GetSqliteDatabasePath(BrainStorageLocation brainStorageLocation)
    {
        var suffix = brainStorageLocation.IsFallbackLocation ? _AppStrings.Sqlite.Masking.DatabaseFallbackSuffix :
                                                               _AppStrings.Sqlite.Masking.DatabaseSuffix;

        return Path.Combine(_filePathResolverFactory.ResolveStorageDirectoryPath(brainStorageLocation), suffix);
    }

    /// <summary>
    /// The connection string is the data-source prefix, then the path, then a trailing string. The
    /// options callback only configures the connection and does not open the file.
    /// </summary>
    public BrainDataConnection CreateConnection(BrainStorageLocation brainStorageLocation)
    {
        var databasePath = GetSqliteDatabasePath(brainStorageLocation);

        return new BrainDataConnection(
            brainStorageLocation.Name,
            _settings,
            true,
            o => o.UseSqlite($"{_AppStrings.Sqlite.DataSource.Default}{databasePath}{_AppStrings.Sqlite.DataSource.None}")
        );
    }

    /// <summary>
    /// Returns Missing when no file exists. Otherwise a brain count above zero gives Accessible and
    /// a count of zero gives Empty. Only a DbUpdateException wrapping SQLite code 11 becomes
    /// Corrupted; any other exception reaches the caller.
    /// </summary>
    public BrainDataConnectionAccessibilityLevel GetAccessibilityLevel(BrainStorageLocation brainStorageLocation)
    {
        var databasePath = GetSqliteDatabasePath(brainStorageLocation);

        if (File.Exists(databasePath))
        {
            try
            {
                using (var connection = CreateConnection(brainStorageLocation))
                {
                    if (connection.GetBrainsCount() > 0)
                    {
                        return BrainDataConnectionAccessibilityLevel.Accessible;
                    }

                    return BrainDataConnectionAccessibilityLevel.Empty;
                }
            }
            catch (DbUpdateException exception) when (exception.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == SqliteCorruptErrorCode)
            {
                Log.Error(_AppStrings.Log.Sqlite.Exception.Corruption.Format(databasePath, exception));
                return BrainDataConnectionAccessibilityLevel.Corrupted;
            }
        }
        else
        {
            return BrainDataConnectionAccessibilityLevel.Missing;
        }
    }

    public void Initialize(BrainStorageLocation brainStorageLocation)
    {
        var databasePath = GetSqliteDatabasePath(brainStorageLocation);

        // Refuses to overwrite an existing database file.
        if (File.Exists(databasePath))
        {
            throw new Exception(_AppStrings.Sqlite.Exception.DatabaseExists);
        }
        else
        {
            Directory.CreateDirectory(Path.GetDirectoryName(databasePath)!);
            // File.Create returns an open stream, and closing it at once releases the handle
            // before SQLite opens the empty file.
            File.Create(databasePath).Close();

            using (var connection = CreateConnection(brainStorageLocation))
            {
                // The schema is built only after the directory and the empty file exist.
                connection.CreateDatabase();
            }
        }
    }

    #region Logging
    private static readonly ILogger Log = Logger.Create<BrainDataConnectionManager>();
    #endregion
}
