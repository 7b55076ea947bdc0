/*
 * Manages one SQLite database file per brain object: it resolves the file path, opens contexts on
 * it, reports whether the file is usable, creates new files, and runs a timestamped call across a
 * list of brains. Every public operation first calls GetDatabasePath and then
 * ___x__x__xxxxx_xxx_x_x__, which builds a context whose options call UseSqlite with a connection
 * string made of decoded pieces around that path. Each method creates its own context and disposes
 * it in a using block, so the only state kept is the two injected fields and the static Logger.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__.__xx__x_xx__xx__x___x__x;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using static WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__;

namespace WelreLio.Data.Sqlite
{
    public sealed class _x__x_x_xx_x_xxx_x_x__x : IBrainDataConnectionManager
    {
        private readonly _xx__xx_____xx___xxxx_ _configuration;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public _x__x_x_xx_x_xxx_x_x__x(
            _xx__xx_____xx___xxxx_ configuration,
            IBrainFilePathResolverFactory pathResolverFactory)
        {
            _configuration = configuration;
            _pathResolverFactory = pathResolverFactory;
        }

        /// <summary>
        /// A constant for this class; it is false for every instance.
        /// </summary>
        public bool __xxx___x_x__xxx__xxxx => false;

        public void _x____x__x_xx__x_x__xx(DateTime timestamp, List<_xxxxxxxxxxxx__xx__xxx_> brains)
        {
            // Each brain gets its own context, which is disposed before the next brain is
            // processed, so an exception on one brain stops the rest of the list.
            foreach (var brain in brains)
            {
                using (var context = ___x__x__xxxxx_xxx_x_x__(brain))
                {
                    context.___xx_xxx_x__x__xx___x__(timestamp);
                }
            }
        }

        private string GetDatabasePath(_xxxxxxxxxxxx__xx__xxx_ brain)
        {
            // The brain's flag picks one of two file-name constants, which are joined onto the
            // folder returned by the resolver factory.
            var fileName = brain._x_______xxxxxx_x__x_xx_ ? __x_xxx_xxx______x__x___._x___xxxx_____x_x_xxxxx : __x_xxx_xxx______x__x___.__xx___x_xx_____x__x_x;

            return Path.Combine(_pathResolverFactory._xx_x_x_x_____x_xxxx_x_x(brain),
                fileName);
        }

        public _x_xx___x_xx__x_xxx___xx ___x__x__xxxxx_xxx_x_x__(_xxxxxxxxxxxx__xx__xxx_ brain)
        {
            var databasePath = GetDatabasePath(brain);

            // Each call returns a new context that the caller owns and must dispose; the
            // connection string is built only when the options callback runs.
            return new _x_xx___x_xx__x_xxx___xx(brain.___x___x___xxxxxxx__xxxx,
                _configuration,
                true,
                (opt) => SqliteDbContextOptionsBuilderExtensions.UseSqlite(opt, DecodeString("", "mx§Ôn¾") +
                                                       databasePath +
                                                       DecodeString("¼ÞúóÏÃßß\u0082\u00A0¬¸¨\u0087Ò", "PLn|\u0089>")));
        }

        /// <summary>
        /// Reads the first four characters of key, so a shorter key throws
        /// IndexOutOfRangeException. Their sum, wrapped to a char, is the seed, and each character
        /// is XORed with (seed + i * 7) % 255. For example, with seed 100 the character at i = 2 is
        /// XORed with 114. The mask is always 0 to 254, and applying the same key twice gives back
        /// the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public _x__x_x_xxx_xxx__x__x_x_ __xxx_x___x___________(_xxxxxxxxxxxx__xx__xxx_ brain)
        {
            var databasePath = GetDatabasePath(brain);
            // A missing file returns Missing without opening a context, so no empty database is
            // created as a side effect.
            if (File.Exists(databasePath))
            {
                try
                {
                    using (var context = ___x__x__xxxxx_xxx_x_x__(brain))
                    {
                        // A count above zero gives Valid and zero gives Empty.
                        return context._x_x_xxx_x_x__x__xx__xx() > 0
                            ? _x__x_x_xxx_xxx__x__x_x_.Valid
                            : _x__x_x_xxx_xxx__x__x_x_.Empty;
                    }
                }
                catch (DbUpdateException ex) when (ex.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 11)
                {
                    // Only a DbUpdateException wrapping SQLite result code 11 (SQLITE_CORRUPT) is
                    // caught here; the log message holds the path and the full exception text, and
                    // any other error propagates.
                    Logger.__x_xxx______x____xxxxx_(___xx_xxxx_xxx_xx___x_x(string.Concat(
                        DecodeString("oI[Z69=4\u000CI\u0013\u0016\u000BâäçºÖÀÆÚØä½·«\u0089\u0081\u0097\u009C\u0092c+vxTF\u000ESS1j\n", ""),
                        databasePath,
                        DecodeString("¶ÈÙ", "\u0010e\u00ADÈ°\u0004t"),
                        $"{ex}")), 83);
                    return _x__x_x_xxx_xxx__x__x_x_.Corrupt;
                }
            }
            return _x__x_x_xxx_xxx__x__x_x_.Missing;
        }

        public void __xxx___xx__x__x_x_xxx_(_xxxxxxxxxxxx__xx__xxx_ brain)
        {
            // Refuses to overwrite, so an existing file always causes an exception.
            var databasePath = GetDatabasePath(brain);
            if (File.Exists(databasePath))
            {
                throw new Exception(DecodeString("\u0005,:5\r\u001DP\u001E\u0010ìøúûÍÁÕÓ\u009Dª®¥ù¢\u0095\u008F\u009C\u0092*+TpLB\u000ETP1/0<&F\u0008\u000C\u0012ñýã¹", "xZÐ¢%62\u0095\u0080t"));
            }
            // The directory must exist before File.Create, and the returned stream is closed at
            // once so that the file is not held open when the context connects to it.
            Directory.CreateDirectory(Path.GetDirectoryName(databasePath));
            File.Create(databasePath).Close();
            using (var context = ___x__x__xxxxx_xxx_x_x__(brain))
            {
                context.____x___x_xx_xx___x__xx_();
            }
        }

        /// <summary>
        /// Initialized once per type from a decoded name and shared by all instances.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(DecodeString("FqEe\\TU-d\u00127-\u0003C0\u001Aöè¾ÄïÉÅÇß\u0083º®¿³\u00A0\u008A\u0086\u0098BgaxxG_[V.\n/;=\u0004\u000F\u0003", "Î8¹Q\u0007ïòl\u000F¯"));
    }
}
