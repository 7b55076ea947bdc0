/*
 * Sets up the client's local SQLite database for Entity Framework Core. The constructor fixes the
 * file path: a base directory from the injected object, joined with two constant segments. The
 * setup method makes sure the file and its folder exist. It then returns a settings object holding
 * the drop flag, a callback that points a DbContext at this file, an insert callback and the
 * settable property.
 */
using System;
using System.IO;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio._______x____xxxxx_x_xxxx.__xx___x___xxxx_x__x__;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xxx_xxx_x_xxx_xxx_;

public sealed class ____xxxx__xx__x_xx__xxx_ : IClientDataConnectionManager
{
    // If you change this, it's best to delete your local database
    static readonly string __xxxx_xx____xx___x_x___ = __xxx___xx___xx_xxxx_xx("´\u008F\u008B·\u008Eeb|TESO\u001BX!", "iNÑWð");

    static readonly string __xx___x____x_x_x_xx_x_ = __xxx___xx___xx_xxxx_xx("Gtl~bo", "");
    private readonly string _xx_xxxxx__xx_x__xx_x_x_;

    public _x_xxxx__xx_x___xx___xxx __xxx_x_xx__xx______x_ { get; set; }

    public ____xxxx__xx__x_xx__xxx_(__xxxx_x__x___xx_x____ ___x__x__x_x_xx_x_xx___)
    {
        _xx_xxxxx__xx_x__xx_x_x_ = Path.Combine(___x__x__x_x_xx_x_xx___._xx_x___x____xxxx__x___, __xx___x____x_x_x_xx_x_, __xxxx_xx____xx___x_x___);
    }

    // This method is called regardless of whether or not the database
    // already on the device. We want to call it no matter what so if
    // the database has changed in a new version of the app, we'll update it.
    public _x_xx__xxx__x__x___x_ _xxx_x__x___x_x____x_x_x()
    {
        if (!File.Exists(_xx_xxxxx__xx_x__xx_x_x_))
        {
            // CreateDirectory does nothing when the folder already exists; the ! asserts that the
            // path has a directory part.
            _ = Directory.CreateDirectory(Path.GetDirectoryName(_xx_xxxxx__xx_x__xx_x_x_)!);
            // File.Create returns an open stream; closing it at once leaves an empty file and
            // releases the handle before SQLite opens it.
            File.Create(_xx_xxxxx__xx_x__xx_x_x_).Close();
        }

        return new _x_xx__xxx__x__x___x_(dropOldDatabase: true, _xxx_xx_xx_xx_____xx, _x_xxxxxx____x_xx_x_x_x_, __xxx_x_xx__xx______x_);
    }

    /// <summary>
    /// Uses the same transform as the notification base class, so the key must have at least four
    /// characters.
    /// </summary>
    private static string __xxx___xx___xx_xxxx_xx(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    private void _xxx_xx_xx_xx_____xx(DbContextOptionsBuilder _x____xxx__x_xxx__xx)
    {
        // UseSqlite gets a connection string made of a transformed constant followed by the full
        // file path.
        _ = _x____xxx__x_xxx__xx.UseSqlite(__xxx___xx___xx_xxxx_xx("", ">3\u00AD â¥Lç.Q^ë") + _xx_xxxxx__xx_x__xx_x_x_);
    }

    /// <summary>
    /// Adds one entity and saves. It returns null on success, or the caught exception when SQLite
    /// reports a constraint violation (error code 19, such as a duplicate key); any other failure
    /// propagates to the caller.
    /// </summary>
    private static Exception? _x_xxxxxx____x_xx_x_x_x_(DbContext _x_x__x_xxxxxxxxxxxxx_x_, ______xxx__xx__xx____ __xxxxxxxx__x___xx_x__x)
    {
        _ = _x_x__x_xxxxxxxxxxxxx_x_.Add(__xxxxxxxx__x___xx_x__x);

        try
        {
            _ = _x_x__x_xxxxxxxxxxxxx_x_.SaveChanges();
            return null;
        }
        catch (DbUpdateException ex) when (ex.InnerException is SqliteException sqliteEx && sqliteEx.SqliteErrorCode == 19)
        {
            // Removing an entity that is still in the Added state detaches it, so the next
            // SaveChanges on this context does not try the failed insert again.
            _ = _x_x__x_xxxxxxxxxxxxx_x_.Remove(__xxxxxxxx__x___xx_x__x);
            return ex;
        }
    }
}
