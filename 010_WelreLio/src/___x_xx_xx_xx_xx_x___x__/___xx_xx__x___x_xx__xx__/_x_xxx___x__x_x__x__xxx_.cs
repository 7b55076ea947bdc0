/*
 * Builds the connection setup for a client's SQLite database kept in a local file. The constructor
 * fixes the file path once, and the setup method creates the folder and an empty file if they are
 * missing. It then returns a setup object holding a flag, a callback that points EF Core's SQLite
 * provider at that file, an insert callback, and the current value of the public property. The
 * insert callback saves one entity. It turns a SQLite constraint failure into a returned exception
 * rather than a thrown one.
 */
using JetBrains.Annotations;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.IO;
using WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xx_xx____xx___x_x__x;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__.___xx_xx__x___x_xx__xx__
{
    /// <summary>
    ///     A client's data connection manager.
    /// </summary>
    [UsedImplicitly]
    public sealed class _x_xxx___x__x_x__x__xxx_ : IClientDataConnectionManager
    {
        /// <summary>
        /// Fixed at construction; every later call uses this one path.
        /// </summary>
        private readonly string _databasePath;

        /// <summary>
        /// Read each time a setup is built, so it must be assigned before that call for the setup
        /// to see it.
        /// </summary>
        public ____xxx_xxx_______x_x_x_ _x_x_xxxxxx_xxx_x_xx__x { get; set; }

        /// <summary>
        ///     Ctor.
        /// </summary>
        /// <param name="configuration">The client configuration.</param>
        /// <remarks>By default, keep all data in a local storage, not to let clients load data from the network.</remarks>
        public _x_xxx___x__x_x__x__xxx_(_x____x_xxx_x__x____xx_x configuration)
        {
            // The static FolderName and FileName are initialised before this constructor runs, so
            // they are ready here.
            _databasePath = Path.Combine(configuration._x_xx_x_xxxx___x___xx_xx, FolderName, FileName);
        }

        /// <summary>
        ///     Make sure the database file exists and return the connection setup.
        /// </summary>
        public _xx_xxx_x_x__x__x_x__x_x _xx__xxxxx_____xx___x_x_()
        {
            // Prepare.
            if (!File.Exists(_databasePath))
            {
                // Creates any missing parent folders and does nothing for ones that already exist.
                Directory.CreateDirectory(Path.GetDirectoryName(_databasePath));
                // File.Create returns an open stream; closing it at once leaves a zero-length file
                // and frees the handle before SQLite opens it.
                File.Create(_databasePath).Close();
            }

            // Finish.
            return new _xx_xxx_x_x__x__x_x__x_x(
                true
                , ConfigureOptions
                , TryInsert
                , _x_x_xxxxxx_xxx_x_xx__x
            );
        }

        /// <summary>
        /// Given to the setup as a callback; the connection string is the unscrambled prefix
        /// followed by the database path.
        /// </summary>
        private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder)
        {
            optionsBuilder.UseSqlite(Unscramble("", "EZ`ç{\u008E)bý\u0083#M") + _databasePath);
        }

        /// <summary>
        /// Returns null on success and the caught exception on a constraint conflict; any other
        /// failure propagates to the caller.
        /// </summary>
        private static Exception TryInsert(DbContext context, __x_xxx_x______xxx___ entity)
        {
            context.Add(entity);
            try
            {
                // SaveChanges writes every pending change in the context, not just this entity;
                // SQLite error code 19 is a constraint violation such as a duplicate key.
                context.SaveChanges();
                return null;
            }
            catch (DbUpdateException exception) when (exception.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 19)
            {
                // Resolve conflicts: discard the failed entity.
                context.Remove(entity);
                // An entity still in the Added state is detached by Remove, so later saves on this
                // context will not retry it.
                return exception;
            }
        }

        /// <summary>
        /// Seed is the sum of the key's first four chars, so the key needs at least four. Each char
        /// is XORed with (seed + 7·i) % 255. For a seed of 100 the masks are 100, 107, 114 and so
        /// on. Applying the same key twice gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i += 1)
            {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private static readonly string FolderName = Unscramble("", "»/ I\u00ADØF\u009D");
        private static readonly string FileName = Unscramble("", "n\u0019ãéô¤î_7");
    }
}
