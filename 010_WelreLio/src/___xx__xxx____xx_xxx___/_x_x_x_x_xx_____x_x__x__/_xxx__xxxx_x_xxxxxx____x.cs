/*
 * Points an Entity Framework context at a SQLite file in a folder under a path taken from the
 * constructor argument, and creates the folder and an empty file on first use. The path is fixed
 * in the constructor. _xx__x_____xxxx_x__xx returns a _xx_xx__x_xx___xxx__x_x built from true, the
 * options callback, the insert callback and the settable _x_xxxxx___x_x____xxx_xx property.
 */
using System;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;


namespace WelreLio.___xx__xxx____xx_xxx___._x_x_x_x_xx_____x_x__x__
{
    public sealed class _xxx__xxxx_x_xxxxxx____x : IClientDataConnectionManager
    {
        private static readonly string FolderName = Decode("~_5)\u000B\u0014", "#õ¶c");
        private static readonly string FileName = Decode("", "nT'B");

        private readonly string _databasePath;
        public __xxx_xxx_x____xx_xxxxxx _x_xxxxx___x_x____xxx_xx { get; set; }

        public _xxx__xxxx_x_xxxxxx____x(WelreLio.garvabex.__x__x__xxx_x______x__x_ thePaths)
        {
            _databasePath = System.IO.Path.Combine(thePaths._x_xxx___x__xxxx_x_____, FolderName, FileName);
        }

        public _xx_xx__x_xx___xxx__x_x _xx__x_____xxxx_x__xx()
        {
            // Only a missing file is created, and an existing one is left as it is. The stream
            // from File.Create is closed at once so no handle stays open on the file.
            if (!System.IO.File.Exists(_databasePath))
            {
                _ = System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(_databasePath));
                System.IO.File.Create(_databasePath).Close();
            }

            return new _xx_xx__x_xx___xxx__x_x(true, ConfigureOptions, TryInsert, _x_xxxxx___x_x____xxx_xx);
        }

        private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder) => _ = optionsBuilder.UseSqlite(Decode("", "\u0098¸\u009D{Ë/ã") + _databasePath);

        private static Exception TryInsert(DbContext context, WelreLio.___xx__xxx____xx_xxx___._x__x__x_x__xxxx_x___x__.___xxx_x_xxx__x_xxxx__xx entity)
        {
            _ = context.Add(entity);

            SqliteException exc;

            try
            {
                _ = context.SaveChanges();

                return null;
            }
            catch (DbUpdateException ex) when ((exc = ex.InnerException as SqliteException) is not null && exc.SqliteErrorCode == 19) // 19: SQLITE_CONSTRAINT
            {
                // Removing an entity that is still in the Added state stops the context from
                // tracking it, so a later SaveChanges on the same context does not try the failed
                // insert again.
                _ = context.Remove(entity);

                return ex;
            }
        }

        private static string Decode(string text, string key)
        {
            // The seed is the sum of the first four key characters, cut to 16 bits. Character i is
            // XORed with (seed + 7i) mod 255, so a seed of 300 gives masks 45, 52 and 59 for i =
            // 0, 1 and 2.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
