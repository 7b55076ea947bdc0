/*
 * Maps each brain to a SQLite file inside a folder from the resolver factory, and opens, creates
 * or diagnoses that file. GetDataFilePath feeds all three public methods, so they agree on one
 * path per brain. Opening builds a connection object whose options use the SQLite provider, with a
 * connection string made from a decoded prefix plus that path. Creating requires the file to be
 * absent, while the diagnosis method requires it to be present and maps each outcome to a status
 * value. Strings are stored encoded and decoded at run time by DecodeString.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;

namespace WelreLio.Data.Sqlite
{
    /// <summary>
    /// Manages connections to Sqlite brain data files
    /// </summary>
    public sealed class _x______xxxx_xxx_x_x__x_ : IBrainDataConnectionManager
    {
        private readonly _xxx__xx_x_xxx_x__xxx_x_ _appDataLocation;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Static, so every instance shares one logger.
        /// </summary>
        private static readonly ILogger _logger = __x_xx__x_x____x____x_x_.GetLogger(DecodeString("", "âj\u0010G¼"));

        /// <summary>
        /// Initializes a new instance of the <see cref="_x______xxxx_xxx_x_x__x_"/> class.
        /// </summary>
        /// <param name="appDataLocation">A value indicating where local app data must be stored</param>
        /// <param name="filePathResolverFactory">The instance used to create <see cref="IBrainFilePathResolver"/> objects</param>
        public _x______xxxx_xxx_x_x__x_(_xxx__xx_x_xxx_x__xxx_x_ appDataLocation, IBrainFilePathResolverFactory filePathResolverFactory)
        {
            _appDataLocation = appDataLocation;
            _filePathResolverFactory = filePathResolverFactory;
        }

        /// <summary>
        /// Reverses an XOR encoding: the seed is the sum of the key's first four chars, and char i
        /// is XORed with (seed + 7 * i) % 255, because % binds tighter than ^. For example, a seed
        /// of 300 gives masks 45, 52 and 59 for the first three chars. Running it again with the
        /// same key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }

        /// <inheritdoc />
        public _x_xx_x_xx_xx_xx__xx_x __x_xx_xxx_xxx_xx__xx_xx(_x___x__xxxx___xx__x___x brain)
        {
            string filePath = GetDataFilePath(brain);
            // The options callback points the connection at the brain's file by joining the
            // decoded prefix to the full path.
            return new _x_xx_x_xx_xx_xx__xx_x(brain._xx_xx___xxx_____x_x_x_, _appDataLocation, true, optionsBuilder => optionsBuilder.UseSqlite(DecodeString("µ\u0099tf.FsVXR]\u0002", "gZ\u0089¦ëmëø") + filePath));
        }

        public _x__xxx_xx_xxxxx__xxx_xx ___xx_xx____x_xx______(_x___x__xxxx___xx__x___x brain)
        {
            string filePath = GetDataFilePath(brain);
            if (File.Exists(filePath))
            {
                try
                {
                    var connection = __x_xx_xxx_xxx_xx__xx_xx(brain);
                    // A positive count from this call becomes CouldNotRecoverRecords; zero or a
                    // negative value becomes GenericError.
                    if (connection._xx__xxx_xx___x_x__x___x() > 0)
                    {
                        return _x__xxx_xx_xxxxx__xxx_xx.CouldNotRecoverRecords;
                    }
                    else
                    {
                        return _x__xxx_xx_xxxxx__xxx_xx.GenericError;
                    }
                }
                catch (DbUpdateException updateException) when (updateException.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 11)   // SQLITE_CORRUPT
                {
                    // The log message includes the file path and the full exception text.
                    _logger._xxxxxx_xxx____________x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "") + filePath + DecodeString("2L]", "Þ6\u0012H~\u009B\u000B") + $"{updateException}"));
                    return _x__xxx_xx_xxxxx__xxx_xx.DatabaseCorruption;
                }
            }
            else
            {
                return _x__xxx_xx_xxxxx__xxx_xx.FileNotFound;
            }
        }

        /// <inheritdoc />
        public void _x_x___x_x_xx_xx___x__(_x___x__xxxx___xx__x___x brain)
        {
            string filePath = GetDataFilePath(brain);
            if (File.Exists(filePath))
            {
                // An existing file is never overwritten.
                throw new Exception(DecodeString("ÁèþùñÑ\u008CÚÔ¨¼¦·±\u008D\u0091\u0097Ùomx6_VJ[Wng\u0008<0\u0006J\u0010\u0014\rãìðâ\u0082ÌÈÞÍ±¿ý", "®Ê\"æÊ?é"));
            }

            // The folder must exist before the file can be created in it.
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            // Closing the handle right away frees the empty file for the connection to open.
            File.Create(filePath).Close();
            // The using block disposes the connection once the call on it finishes, even if that
            // call throws.
            using (var connection = __x_xx_xxx_xxx_xx__xx_xx(brain))
            {
                connection.__xx__xxxx_x___x__xxxxxx();
            }
        }

        private string GetDataFilePath(_x___x__xxxx___xx__x___x brain)
        {
            // The brain's flag chooses between two file names, so each brain folder can hold
            // either one.
            string fileName = brain._x_x_xx___________x__xx_ ? WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx._x_xxxxx___x_xx_xxxxx_x.___xxxxxx_xxxx____x_xxxx : WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx._x_xxxxx___x_xx_xxxxx_x._x__xx_xx_xx__x_x_xx_x__;
            return Path.Combine(_filePathResolverFactory._xx_xxx_x____xx_________(brain), fileName);
        }
    }
}
