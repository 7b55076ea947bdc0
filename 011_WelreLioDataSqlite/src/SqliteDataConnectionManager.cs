/*
 * Manages one SQLite database file per brain. Each file path joins a directory from the resolver
 * factory with one of two fixed file names. Every context built for a brain points UseSqlite at
 * that path, and the status check, the creation routine and the cutoff loop all reach the file
 * through that context. String literals are unmasked at run time with a key-derived XOR.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.____x_xx__x____xx___x_x;
using WelreLio._xxxxx_xxxx__x_xx____x.___xxx_x__x_xx_x______x_;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio.Data.Sqlite
{
    public sealed class SqliteDataConnectionManager : IBrainDataConnectionManager
    {
        private static readonly ILogger Log = _xxxx__x____x____xxx_x_.GetLogger(DecodeString("ReqYPHYY\u0010\u0006#!?O,\u000E\u0002\u001CªØãõÉÓË÷Î¢£¿\u009C¾\u0092\u008C·\u0094mdt{kOBZv#'10;\u0017", "×Îtêf=\u009BW=\u0086"));

        private readonly ____xx__xxxx_xx__x____xx _options;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public SqliteDataConnectionManager(____xx__xxxx_xx__x____xx options, IBrainFilePathResolverFactory pathResolverFactory)
        {
            _options = options;
            _pathResolverFactory = pathResolverFactory;
        }

        public bool _x_xxxxx_xxxxxxxx___ => false;

        public void __x_x_x_xx_x__xxxx__x__x(DateTime cutoff, List<______x_x___xx______xx> brains)
        {
            foreach (var brain in brains)
            {
                // Each context is disposed at the end of its own iteration, so only one brain's
                // database is open at a time.
                using var dbContext = _x__xxx_xxxxx__xxxxx__x(brain);
                dbContext.__xx__x_xxx_x___xxx__xx_(cutoff);
            }
        }

        private string GetDatabasePath(______x_x___xx______xx brain)
        {
            // The brain's flag picks which of the two constant file names is used inside the
            // resolved directory.
            string path = brain.___x_x_x_x_xx___xxx_xxxx ? __xx_x__x_xx_x__xx__xx.____xxxxxxx_x___x_xxx___ : __xx_x__x_xx_x__xx__xx.__xx_x_x_x__x_x__xx__xx_;
            return Path.Combine(_pathResolverFactory._x_xxxx__x_xxx_x____xx(brain), path);
        }

        public BrainContext _x__xxx_xxxxx__xxxxx__x(______x_x___xx______xx brain)
        {
            string databasePath = GetDatabasePath(brain);
            // The delegate runs when the context configures itself, binding it to the file chosen
            // by GetDatabasePath.
            return new BrainContext(brain._x_xxx___x_xxx_x_xx_x_x, _options, true, delegate(DbContextOptionsBuilder optionsBuilder)
            {
                optionsBuilder.UseSqlite(DecodeString("VxTF\u000EfS682=b", "hª\u0088v\n\n®ò") + databasePath + DecodeString("", ""));
            });
        }

        public ____xxxxxxxxx_x__xx_xxxx _xx_x_xxx___xx_xxxxxxx_(______x_x___xx______xx brain)
        {
            string text = GetDatabasePath(brain);
            // The existence check comes first, so a missing file is reported as Missing without
            // opening a context on it.
            if (File.Exists(text))
            {
                try
                {
                    using BrainContext dbContext = _x__xxx_xxxxx__xxxxx__x(brain);
                    // A count above zero gives Populated, and zero gives Empty; for example, a
                    // count of 3 yields Populated.
                    return (dbContext._x_xx_xxx___xxx_x_xx_xx_() > 0) ? ____xxxxxxxxx_x__xx_xxxx.Populated : ____xxxxxxxxx_x__xx_xxxx.Empty;
                }
                catch (DbUpdateException ex) when (ex.InnerException is Microsoft.Data.Sqlite.SqliteException { SqliteErrorCode: 11 })
                {
                    Log._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(DecodeString("°\u0084gnbmIH@\u0015_\"?60+F\u001A\u001C\u0012îì°áû×ÅÕÃ¨¦¨ö¹\u0085\u009F\u0093Ùgg}6F", "") + text + DecodeString("©Á#", "ð·Sø") + $"{ex}"));
                    return ____xxxxxxxxx_x__xx_xxxx.Corrupt;
                }
            }
            return ____xxxxxxxxx_x__xx_xxxx.Missing;
        }

        public void ____x_xxxxx_xx_____xxx(______x_x___xx______xx brain)
        {
            string text = GetDatabasePath(brain);
            // Creation refuses to touch an existing file, so it never overwrites a database.
            if (File.Exists(text))
            {
                throw new Exception(DecodeString("}$\"=5\u0015H\u0006\u0018\u0014ðâóõÉÝË\u0095Ò¦½ñ\u009A\u00AD\u0087\u0084\u009AÕ#Lxtz\u0006LXI'(4.~\0\u0014\u001A\tõû¡", "Í\u009DòßQ~\u001An2"));
            }
            // The directory is created first because File.Create cannot make missing parent
            // folders.
            Directory.CreateDirectory(Path.GetDirectoryName(text));
            // The handle is closed right away so the empty file is not held open when the context
            // opens it.
            File.Create(text).Close();
            using BrainContext dbContext = _x__xxx_xxxxx__xxxxx__x(brain);
            dbContext._x__xxxx_x____x_________();
        }

        private static string DecodeString(string value, string key)
        {
            // The key must have at least four characters; their sum, cut to a char, seeds the
            // mask.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The mask is (c + 7i) % 255. With c = 300, index 0 XORs with 45 and index 1 with
                // 52. XOR is its own inverse, so the same call masks and unmasks.
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
