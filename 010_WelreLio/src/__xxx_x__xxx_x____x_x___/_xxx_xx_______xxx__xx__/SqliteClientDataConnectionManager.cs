/*
 * Supplies SQLite-backed connections for client data. The constructor fixes a database file path
 * inside a folder taken from the given paths. CreateConnection makes sure that file and its folder
 * exist, then hands ConfigureOptions, InsertRecord and ConnectionOptions to the connection object
 * it returns. InsertRecord reports a constraint failure as a returned exception rather than a
 * thrown one.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.__xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx;

namespace WelreLio.__xxx_x__xxx_x____x_x___._xxx_xx_______xxx__xx__;

public sealed class SqliteClientDataConnectionManager : IClientDataConnectionManager
{
    private readonly string _databaseFilePath;

    public _xxx_xxx_xx____xx___xx_x ConnectionOptions { get; set; }

    public SqliteClientDataConnectionManager(WelreLio._x_xx__xx_____xxx___x__x._x____x___xx_x paths)
    {
        _databaseFilePath = Path.Combine(paths.__x_xx__xx_xx_xx______x, DataFolderName, DatabaseFileName);
    }

    public _x_x_____x____x__x_x_xx_ CreateConnection()
    {
        if (!File.Exists(_databaseFilePath))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_databaseFilePath)!);
            // Close releases the handle from File.Create at once, so the new empty file is not
            // left open.
            File.Create(_databaseFilePath).Close();
        }

        return new _x_x_____x____x__x_x_xx_(true, ConfigureOptions, InsertRecord, ConnectionOptions);
    }

    private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseSqlite(DecodeString("", "ä0ñgã\u0085\u000E") + _databaseFilePath);
    }

    private static Exception? InsertRecord(DbContext context, ____xxx___x__xx_xxxxx_x_ record)
    {
        context.Add(record);

        try
        {
            context.SaveChanges();
        }
        catch (DbUpdateException exception) when (exception.InnerException is SqliteException { SqliteErrorCode: 19 })
        {
            // Only SQLite error 19, a constraint violation, lands here, and any other failure
            // propagates. Removing the just-added record detaches it, so a later SaveChanges does
            // not try to insert it again.
            context.Remove(record);
            return exception;
        }

        // Null means the record was saved.
        return null;
    }

    private static readonly string DataFolderName = DecodeString("ÃðèÂîó", "");
    private static readonly string DatabaseFileName = DecodeString("", "`ûÄ:\u0083d³»\u008B]ÇÀ\u000F");

    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
        return new string(chars);
    }
}
