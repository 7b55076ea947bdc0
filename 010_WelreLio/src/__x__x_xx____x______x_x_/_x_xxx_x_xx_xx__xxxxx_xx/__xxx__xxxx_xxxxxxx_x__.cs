/*
 * Sets up a SQLite database file under a folder taken from the injected paths object and hands out
 * connection settings built around it. The connection method creates the folder and an empty file
 * when they are absent. It then packages a flag, the options callback, the insert callback and the
 * settable property into one result. The folder name, the file name and the connection-string
 * prefix come from a character XOR routine.
 */
using System;
using System.IO;

using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;

using BaseDataManager = WelreLio.__x__x_xx____x______x_x_._x___xxx___x___xxx_x_x.__x_x__xxxxxx_x_______x;

using static System.IO.Path;

namespace WelreLio.__x__x_xx____x______x_x_._x_xxx_x_xx_xx__xxxxx_xx
{
    public sealed class __xxx__xxxx_xxxxxxx_x__ : IClientDataConnectionManager
    {
        private readonly string databasePath;
        public _xxx__x____x___x__xx_xxx _xx__xxx_____x__x__x___x { get; set; }
        public __xxx__xxxx_xxxxxxx_x__(WelreLio._xx__xx__x_x_x___x__xxx_._x_x__xx_xx_______x__x__ paths) : base()
        {
            databasePath = Combine(paths._x_xx_____xxxxx_x_xx__, DatabaseFolderName, DatabaseFileName);
        }
        public _x_x_xx_____x_xxx___x__x ____x__x_xx__xxxx_xx_()
        {
            if (!File.Exists(databasePath))
            {
                Directory.CreateDirectory(GetDirectoryName(databasePath));
                // Close releases the handle that File.Create opens, so SQLite can open the file
                // afterwards.
                File.Create(databasePath).Close();
            }

            return new(true, ConfigureOptions, AddEntity, _xx__xxx_____x__x__x___x);
        }
        private void ConfigureOptions(DbContextOptionsBuilder optionsBuilder) =>
            optionsBuilder.UseSqlite(Unscramble("", "¾\u007Fs#³") + databasePath);
        private static string Unscramble(string content, string key)
        {
            // Only the first four key characters count, and they are summed into one value; a key
            // shorter than four characters throws.
            var xoreyKey = (char)(key[0] + key[1] +
                         key[2] + key[3]);
            var workingContent = content.ToCharArray();

            for (var i = 0; i < workingContent.Length; i++)
            {
                // The % operator binds before ^, so each character is XORed with (sum + 7i) mod
                // 255; for example, a sum of 10 at i = 2 gives a mask of 24.
                workingContent[i] = (char)(workingContent[i] ^ (xoreyKey + (i * 7)) % 255);
            }

            return new(workingContent);
        }
        private static readonly string DatabaseFolderName = Unscramble("\u000E/%9\u001B$", "\u009EåMq>Æ\u0098@Ê");
        private static readonly string DatabaseFileName = Unscramble("", "Ãö\u001DþÍBCü\u0006§[n");
        /// <summary>
        /// Returns null on success, and failures other than the filtered one propagate.
        /// </summary>
        private static Exception AddEntity(DbContext context, BaseDataManager entity)
        {
            context.Add(entity);

            try
            {
                context.SaveChanges();
                return null;
            }
            catch (DbUpdateException e) when (
                e.InnerException is SqliteException
                {
                    // 19 is SQLite's constraint-violation code.
                    SqliteErrorCode: 19
                })
            {
                // Detaching the rejected entity keeps a later SaveChanges on the same context from
                // resubmitting it, and the error is returned rather than thrown.
                context.Remove(entity);
                return e;
            }
        }
    }
}
