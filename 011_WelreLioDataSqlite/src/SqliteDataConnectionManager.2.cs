/*
 * Manages per-brain SQLite database files: it resolves each brain's file path, builds Entity
 * Framework contexts bound to that file, creates new database files and optimizes existing ones.
 * Every public operation starts from GetDatabasePath, which joins the brain directory from the
 * injected resolver factory with a legacy or current file name. CreateDatabase and
 * OptimizeDatabase both open contexts through CreateContext, so all of them use the same
 * connection string built around that path. Fixed text such as the logger name, connection string
 * parts and messages is stored encoded and turned back into plain text by DecodeString at run
 * time.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Maintenance;
using WelreLio.Sys.Logging;

namespace WelreLio.Data.Sqlite;

/// <summary>
/// SQLite database connection manager.
/// </summary>
public sealed class SqliteDataConnectionManager : IBrainDataConnectionManager
{
    private static readonly ILogger _logger =
        LogManager.GetLogger(DecodeString("Ì÷ÃïÆÚ«§þ\u0094±\u0097\u0089Ý¾c}q9MT@ZN$\n=74\n/\u0013\ráÄáûòÆÉÅÑÐ¨\u0080µµ\u0083\u008E\u0095\u0085", "L{>\u0092¢õC"));
    private readonly DataContextSettings _settings;
    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

    public bool RequiresRemoteApplication => false;

    /// <summary>
    /// Gets the database file path for a brain.
    /// </summary>
    private string GetDatabasePath(BrainInfo brain)
    {
        string fileName = brain.IsLegacy
            ? BrainConstants.DatabaseFileNames.Legacy
            : BrainConstants.DatabaseFileNames.Current;

        // The path is returned whether or not the file exists, so callers check File.Exists
        // themselves.
        return Path.Combine(_filePathResolverFactory.GetBrainDirectory(brain), fileName);
    }

    public SqliteDataConnectionManager(
        DataContextSettings settings,
        IBrainFilePathResolverFactory filePathResolverFactory)
    {
        _settings = settings;
        _filePathResolverFactory = filePathResolverFactory;
    }

    /// <summary>
    /// Creates a new connection to the database.
    /// </summary>
    public BrainDbContext CreateContext(BrainInfo brain)
    {
        string databasePath = GetDatabasePath(brain);
        // The connection string is the decoded prefix, then the resolved path, then the decoded
        // suffix, applied through the options callback handed to the context.
        return new BrainDbContext(
            brain.BrainId,
            _settings,
            true,
            (optionsBuilder) =>
            {
                optionsBuilder.UseSqlite(
                    DecodeString(
                        "_>_<rèÂÿ·³¢éêì\u008C¿º´³å®Ãçç×íãóÿøÿüÍ£ÊÁñé¾òÅûýÓ",
                        "\u0089=ó4Ø\u001F\"²9ò\\")
                    + databasePath
                    + DecodeString("·ÃõÎÄÆØÚù\u00AD³µ\u0093\u0082Õ", "\u008Eþ®æ"));
            });
    }

    /// <summary>
    /// Attempt to Optimize a file at a path.
    /// </summary>
    public OptimizationResult OptimizeDatabase(BrainInfo brain)
    {
        string databasePath = GetDatabasePath(brain);

        // When the file is missing, no context is opened and control falls through to
        // DatabaseMissing.
        if (File.Exists(databasePath))
        {
            // Only a DbUpdateException whose inner SqliteException has error code 11
            // (SQLITE_CORRUPT) is caught and mapped to DatabaseCorrupt; any other exception
            // propagates to the caller.
            try
            {
                using (BrainDbContext context = CreateContext(brain))
                {
                    // A positive count from Optimize maps to Optimized; zero or a negative value
                    // maps to NotRequired.
                    if (context.Optimize() > 0)
                    {
                        // Optimized Successfully!
                        return OptimizationResult.Optimized;
                    }
                    else
                    {
                        // Failed or case said to not >>yet>> need optimized.
                        return OptimizationResult.NotRequired;
                    }
                }
            }
            catch (DbUpdateException e)
            when (e.InnerException is SqliteException sqlExe && sqlExe.SqliteErrorCode == 11)
            {
                // SQLite DB is corrupt in some fashion
                _logger.LogError(
                    LogFormatter.Format(string.Concat(
                        DecodeString("\u0014 <\u0003\u001D\0\u0012íç°ôÿÐËÛÎá¿§¿±\u0081Ë\u0084\u009CsaiotJL\u0012]!3/u:\u000C\u0018Q#",
                            "¶¢\u0017àÍw\u0092ôéJ<ú\u0091áë"),
                        databasePath,
                        DecodeString("\u00ADÍÞ", "ÑècÒW{\u0098n¼\u001A.u"),
                        $"{e}")),
                    73);

                // Return the db corrupt code.
                return OptimizationResult.DatabaseCorrupt;
            }
        }

        return OptimizationResult.DatabaseMissing;
    }

    /// <summary>
    /// Establish a new Database File at a path.
    /// </summary>
    public void CreateDatabase(BrainInfo brain)
    {
        string databasePath = GetDatabasePath(brain);

        // An existing file is never overwritten: the method throws before touching the directory
        // or the file.
        if (File.Exists(databasePath))
        {
            throw new Exception(
                DecodeString(
                    "\u0001(>91\u0011L\u001A\u0014èüæ÷ñÍÑ×\u0099®¢¹õ\u009E\u0091\u008B\u0098\u0096.'H|pF\nPTM#,0\"B\u000C\u0008\u001E\rñÿ½",
                    ")uIZ"));
        }

        // CreateDirectory does nothing if the folder already exists; the file is then created
        // empty and closed at once, so its handle is released before SQLite opens it for
        // InitializeDatabase.
        Directory.CreateDirectory(Path.GetDirectoryName(databasePath)!);
        File.Create(databasePath).Close();
        using (BrainDbContext context = CreateContext(brain))
        {
            context.InitializeDatabase();
        }
    }

    private static string DecodeString(string encoded, string key)
    {
        // The seed is the sum of the first four key characters, so a key shorter than four
        // characters throws and any further characters are ignored.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] characters = encoded.ToCharArray();
        for (int index = 0; index < characters.Length; index++)
        {
            // Because % binds tighter than ^, each character is XORed with (seed + index * 7) %
            // 255; for a seed of 300, index 0 uses 45 and index 1 uses 52, and applying the same
            // mask twice restores the input.
            characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
        }
        return new string(characters);
    }
}
