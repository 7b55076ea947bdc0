/*
 * Maps a brain descriptor to a SQLite database file and manages that file: it builds the file
 * path, opens a data context over it, reports the file's state, and creates a new file. Every
 * public method derives the path the same way, from the resolver's directory for the descriptor
 * plus one of two file names picked by a flag on the descriptor. The context settings and resolver
 * are fixed at construction and shared by all calls, and no other state is kept.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using BrainDescriptor = WelreLio._x__x__xx_______xxxxx__x._x__xxx_x__x_x__xx_xxx_;
using DataContextSettings = WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__;
using BrainDataContext = WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.__x__x_____x_x_xx_xx_x__;
using IBrainDataConnectionManager = WelreLio._x__x__xx_______xxxxx__x.__x_x__x__x_x_x__xx_x_x_.IBrainDataConnectionManager;
using IBrainFilePathResolverFactory = WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.IBrainFilePathResolverFactory;
using DatabaseState = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___xxx__x__x__x_xx_x__x;
using DatabaseFileNames = WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.____xxx__xx_xx_x_xxx_x_x;
using ILogger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger;
using LogManager = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx;
using LogMessage = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_;

namespace WelreLio.Data.Sqlite
{
    public sealed class _xx__xxx______x_x_xx_xx_ : IBrainDataConnectionManager
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Secret("Ðã÷ÛÒÆÇÛ\u0092\u0080¥£½ñ¢\u008C\u0080\u009A-Y`tvRHvI# >\u0013?\u0011\r0\u0015ïæêõéÍÄÜô¡©¯²¹\u0091", "K\u0007ò?^,Qý\u001CnÍøÍ"));
        private readonly DataContextSettings _contextSettings;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        public _xx__xxx______x_x_xx_xx_(DataContextSettings contextSettings, IBrainFilePathResolverFactory filePathResolverFactory)
        {
            _contextSettings = contextSettings;
            _filePathResolverFactory = filePathResolverFactory;
        }
        private string GetDatabasePath(BrainDescriptor descriptor)
        {
            // The descriptor's flag alone chooses between the two file names, so two descriptors
            // that resolve to the same directory but differ in that flag get different files.
            string c = descriptor.___xx_xxx_x_x__xx_xx_x ? DatabaseFileNames.___xx____x__x_xxx__xxx_x : DatabaseFileNames.___xx_xx__xx__xxxxxxxxx_;
            return Path.Combine(_filePathResolverFactory.___xx__x_xxx__x_______(descriptor), c);
        }
        public BrainDataContext _x__xx_xx_x_xxxx_xx___x_(BrainDescriptor descriptor)
        {
            string databasePath = GetDatabasePath(descriptor);
            // A new context is built on each call, so the caller owns it and must dispose it; the
            // lambda configures it for SQLite with a connection string that ends in the resolved
            // path.
            return new BrainDataContext(descriptor.___xxx_xx__x__xx_x___x__, _contextSettings, true, builder => builder.UseSqlite(Secret("", "Ý£ëò7¯=K¥ÝzóR!") + databasePath));
        }
        public DatabaseState __x_x_xxxxxxxxxxx__xxxxx(BrainDescriptor descriptor)
        {
            // Checks run in order: a missing file gives -3 without opening anything; otherwise the
            // context's count decides between 1 (above zero) and -2 (zero or below).
            string c = GetDatabasePath(descriptor);
            if (File.Exists(c))
            {
                try
                {
                    using (BrainDataContext context = _x__xx_xx_x_xxxx_xx___x_(descriptor))
                    {
                        if (context._x___xxx___xx_x____x__x_() > 0)
                        {
                            return (DatabaseState)1;
                        }
                        return (DatabaseState)(-2);
                    }
                }
                catch (DbUpdateException ex) when (ex.InnerException is SqliteException sqliteException && sqliteException.SqliteErrorCode == 11)
                {
                    // Only a DbUpdateException wrapping SQLite error code 11, SQLite's code for a
                    // malformed database, is caught, logged with the path and reported as -1; any
                    // other exception reaches the caller.
                    Logger._xx_x___xx_xxxx_xx_x__x(LogMessage.__xxx__x____x_xxx_xx_x__(Secret("", "") + c + Secret("\u0011iz", "äS\u008D\u0086ÆD¨ùÈl") + string.Format("{0}", ex), Array.Empty<object>()), 68);
                    return (DatabaseState)(-1);
                }
            }
            return (DatabaseState)(-3);
        }

        /// <summary>
        /// Each character is XORed with (s + 7i) mod 255, where s is the sum of the key's first
        /// four characters and i is the index, so the key needs at least four characters and
        /// applying the same key again restores the input.
        /// </summary>
        private static string Secret(string encryptedString, string key)
        {
            char xorKey = (char)(key[0] + key[1] + key[2] + key[3]);
            var arr = encryptedString.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = (char)(arr[i] ^ ((xorKey + i * 7) % 255));
            }
            return new string(arr);
        }

        public void _x_x_xxx_x__x__x_xxxxx__(BrainDescriptor descriptor)
        {
            string d = GetDatabasePath(descriptor);
            // An existing file makes this throw before any directory or file is touched, so a
            // database is never overwritten.
            if (File.Exists(d))
            {
                throw new Exception(Secret("", "\u0095JÝ\u0011%ûÌ"));
            }
            // CreateDirectory does nothing when the folder already exists, so this also covers the
            // first database in a new folder.
            Directory.CreateDirectory(Path.GetDirectoryName(d));
            // File.Create returns an open stream, and closing it at once leaves an empty file and
            // releases the handle before the context opens it.
            File.Create(d).Close();
            using (BrainDataContext context = _x__xx_xx_x_xxxx_xx___x_(descriptor))
            {
                context._xx_xxx__x__x___x_x_x_xx();
            }
        }
    }
}
