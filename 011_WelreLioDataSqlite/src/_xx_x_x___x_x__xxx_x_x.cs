/*
 * Manages one SQLite database file per brain: it works out the file's path, opens Entity Framework
 * contexts on it, checks whether an existing file is usable, and creates a new one.
 * GetDatabaseFilePath supplies the path for every other operation. Each method disposes the
 * context it opens, except the one it hands back to callers. Text literals are stored encoded, and
 * Decode turns them back where they are used.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;

namespace WelreLio.Data.Sqlite;

public sealed class _xx_x_x___x_x__xxx_x_x : IBrainDataConnectionManager
{
    private readonly __x__xx____xx_xxxx__xx_x _contextServices;
    private readonly _x_x_x_x_x_xx_xx___x__x.IBrainFilePathResolverFactory _filePathResolverFactory;

    public _xx_x_x___x_x__xxx_x_x(
        __x__xx____xx_xxxx__xx_x contextServices,
        _x_x_x_x_x_xx_xx___x__x.IBrainFilePathResolverFactory filePathResolverFactory)
    {
        _contextServices = contextServices;
        _filePathResolverFactory = filePathResolverFactory;
    }

    /// <summary>
    /// Each char is XORed with (seed + 7i) mod 255, where seed is the sum of the key's first four
    /// chars cut to 16 bits, so a key shorter than four chars throws. If those four chars all have
    /// code 1, seed is 4, so char 0 is XORed with 4 and char 1 with 11. Applying it twice with the
    /// same key gives the text back.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (((uint)(seed + (i * 7))) % 255u));
        }
        return new string(chars);
    }

    public bool ___xx__x_x__xxx_xx_xx_xx => false;

    private readonly static ILogger Log = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("(ëïÓêþÏÃ\u009aø\u00ad»µù\u009a\u0084\u0098\u0092ÔQx|~j@nA[(&\u000B7)\u0005(\u001D\u0017îâíáõÌÄüÙÑ§ª±©", "6ðgí)0N"));

    /// <summary>
    /// The brain's flag chooses between two fixed file names, and the directory comes from the
    /// resolver factory for that brain.
    /// </summary>
    private string GetDatabaseFilePath(_xxx____xx_____xx___x_ brain)
    {
        string fileName = brain.___x___x_x_xxx_x_xxxxx_x
            ? _xxx_xxx___xxx_x__xx_x_.____x_x_x_x_____x_xxxxx_.__x_x_xxx__x_xxxxx_x_xx
            : _xxx_xxx___xxx_x__xx_x_.____x_x_x_x_____x_xxxxx_.__xxx__x_x__xxx_x__x___x;

        return Path.Combine(_filePathResolverFactory._x___xx_x_xxx_x_x___(brain), fileName);
    }

    /// <summary>
    /// The connection string is the database path placed between two decoded parts, and the caller
    /// must dispose the returned context.
    /// </summary>
    public __x_xx_xx_xxxxxx__xx___ __x_x____x_x_x_____x_(_xxx____xx_____xx___x_ brain)
    {
        string databasePath = GetDatabaseFilePath(brain);

        return new __x_xx_xx_xxxxxx__xx___(
            brain._x______x_____x_xxx__xx_,
            _contextServices,
            true,
            options =>
                options.UseSqlite(
                    Decode("/\u0013\rá§ÝúéÑÉÔ\u0085", ",\u0008\u0090¦\nÉ") + databasePath + Decode("1AwpJDZ\\\u007F/1;-\0W", "ì%`\u0097â\u0011h")));
    }

    /// <summary>
    /// Returns one of four statuses. A missing file is reported before any connection is tried. A
    /// count above zero gives OK and a count of zero gives the no-tables status. A
    /// DbUpdateException wrapping SQLite error code 11 (SQLITE_CORRUPT) is logged with the path and
    /// gives the malformed status, and any other exception propagates.
    /// </summary>
    public __x_xxxxx____xxxx_x_xx_._x_x___xx____x__x_x__xxx __xxxxxx_x____xx__xx__x(_xxx____xx_____xx___x_ brain)
    {
        string databasePath = GetDatabaseFilePath(brain);
        if (!File.Exists(databasePath))
        {
            return __x_xxxxx____xxxx_x_xx_._x_x___xx____x__x_x__xxx.Error_BrainDataDoesNotExist;
        }

        try
        {
            using var context = __x_x____x_x_x_____x_(brain);
            if (context._xx__x__xx___xx_x_x___xx() > 0)
            {
                return __x_xxxxx____xxxx_x_xx_._x_x___xx____x__x_x__xxx.OK;
            }

            return __x_xxxxx____xxxx_x_xx_._x_x___xx____x__x_x__xxx.Error_BrainDataHasNoTables;
        }
        catch (DbUpdateException ex) when (ex.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 11)
        {
            Log.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(Decode("ñÃ¡¬\u00a0£·\u008a\u0082Ó\u0099c|w\u007fj\u0005[[S--o 8\u0016\u0002\u0014\0éééµøÂÞÐ\u0098Ù©¿ô\u0080", "?µç×%ö5$\u008D÷VË") + databasePath + Decode("\u0095õö", "Ë'hmÈ\u001aµ\u009fo") + ex));
            return __x_xxxxx____xxxx_x_xx_._x_x___xx____x__x_x__xxx.Error_BrainDataMalformed;
        }
    }

    public void ____x__x_x_____x_xx____x(_xxx____xx_____xx___x_ brain)
    {
        string databasePath = GetDatabaseFilePath(brain);
        // Throwing on an existing file stops creation from running over a database already in
        // place.
        if (File.Exists(databasePath))
        {
            throw new Exception(Decode(",\u0017\u0013êäæ¹ÉÉÇÁÕ¢¦¸¢ºÆ\u0083\u0091\u008c#HcyvH\u0003\u0014}+%5w?\t\u001E\u0016\u001Båñ¯óåÍØÆÊî", "Ï(ç\u008Fê\u001D"));
        }

        // The ! asserts that the path has a parent directory, and CreateDirectory does nothing if
        // that directory already exists.
        Directory.CreateDirectory(Path.GetDirectoryName(databasePath)!);

        // Close releases the new empty file's handle before the context opens the same path.
        File.Create(databasePath).Close();
        using var context = __x_x____x_x_x_____x_(brain);

        context.___xx______xx_x__xxxx___();
    }
}
