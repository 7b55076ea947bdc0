using System;
using System.IO;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.FileFormats;
using WelreLio.Core.IO;
using WelreLio.Core.Validation;
using WelreLio.Sys.Logging;

namespace WelreLio.Data.Sqlite
{
    /// <summary>
    /// A brain data connection manager.
    /// </summary>
    public sealed class BrainDataConnectionManager : IBrainDataConnectionManager
    {
        /// <summary>
        /// Specifies welrelio data settings.
        /// </summary>
        private readonly BrainDataSettings _dataSettings;

        /// <summary>
        /// Specifies the file path resolver factory.
        /// </summary>
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;

        /// <summary>
        /// Creates a BrainDataConnectionManager.
        /// </summary>
        /// <param name="dataSettings">Specifies welrelio data settings.</param>
        /// <param name="filePathResolverFactory">Specifies the file path resolver factory.</param>
        public BrainDataConnectionManager(BrainDataSettings dataSettings, IBrainFilePathResolverFactory filePathResolverFactory)
        {
            _dataSettings            = dataSettings;
            _filePathResolverFactory = filePathResolverFactory;
        }

        /// <summary>
        /// Obtains a value indicating whether the memory database is being used or not.
        /// </summary>
        public bool IsMemoryDatabase => false;

        /// <summary>
        /// Obtains the database path.
        /// </summary>
        /// <param name="brain">Specifies welrelio.</param>
        /// <returns>Returns welrelio data database path.</returns>
        private string GetDataBasePath(Brain brain)
        {
            var fileSuffix = brain.IsReadOnly
                ? BrainFileFormat.DataReadOnlyFileSuffix
                : BrainFileFormat.DataFileSuffix;
                
            return Path.Combine(_filePathResolverFactory.GetRootPath(brain), fileSuffix);
        }

        /// <summary>
        /// Obfuscates a string.
        /// </summary>
        /// <param name="value">Specifies the string to obfuscate.</param>
        /// <param name="key">Specifies the key.</param>
        /// <returns>Returns the obfuscated string.</returns>
        private static string Obfuscate(string value, string key)
        {
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((b + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Creates a brain data DbContext.
        /// </summary>
        /// <param name="brain">Specifies welrelio.</param>
        /// <returns>Returns the BrainDataDbContext.</returns>
        public BrainDataDbContext CreateBrainDataDbContext(Brain brain)
        {
            var databasePath = GetDataBasePath(brain);          
            return new BrainDataDbContext(brain.DataSchemaVersion, _dataSettings, true, x =>
            {
                x.UseSqlite(Obfuscate("", "Rvß\u0085Üö\u009A") + databasePath + Obfuscate("", ">w³Chgjm"), null);
            });
        }

        /// <summary>
        /// Obtains welrelio data database status.
        /// </summary>
        /// <param name="brain">Specifies welrelio.</param>
        /// <returns>Returns welrelio data database status.</returns>
        public DataDatabaseStatus GetDataDatabaseStatus(Brain brain)
        {
            var path = GetDataBasePath(brain);

            if (File.Exists(path))
            {
                try
                {
                    using BrainDataDbContext context = CreateBrainDataDbContext(brain);                        
                    return context.GetBrainDataSchemaVersion() > 0 ? DataDatabaseStatus.Valid : DataDatabaseStatus.InvalidSchema;                        
                }
                catch (DbUpdateException err) when ((err.InnerException as SqliteException)?.SqliteErrorCode == 11)
                {
                    _logger.Error(LogText.Format(string.Concat(Obfuscate("ãÕ×Þ²½¹¸°Å\u008F\u0092\u008Fead7iME__a>*$4\u0002\u0012\u001B\u0017ç§êôèÂ\u008A××Íæ\u0096", "iô}Ê[S\u0080\u0017"), path, Obfuscate("A\u0019\n", ""), $"{err}")), 83);
                    return DataDatabaseStatus.Corrupt;
                }
            }
            else
            {
                return DataDatabaseStatus.NotFound;
            }
        }

        /// <summary>
        /// Creates welrelio data database at the specified path.
        /// </summary>
        /// <param name="brain">Specifies welrelio.</param>
        public void CreateDataDatabase(Brain brain)
        {
            var path = GetDataBasePath(brain);

            if (File.Exists(path))
            {
                throw new Exception(Obfuscate("\u0089°¶±\u0089\u0099Ô\u0092mceq~JDN^b'5 ~'\u001E\u0012\u0013ï¦¯ÐôÈÎ\u0092Ø¬µ«´¸\u009AÊ\u0094\u0080itzf2", "T»wCçz"));
            } 

            Directory.CreateDirectory(Path.GetDirectoryName(path)!);
            File.Create(path).Close();

            using var context = CreateBrainDataDbContext(brain);
            context.InitializeDataDatabase();
        }

        /// <summary>
        /// Specifies the logger.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger(Obfuscate("½\u0098\u0092¼tl}u\u000Cj_E[k\u00082.\0F<\u0007\u0011íÿ÷ÛÒÆÇÛø¢¾°\u009B°\u0088\u0083\u0091\u0098wc~vRGCU\\';", ""));
    }
}
