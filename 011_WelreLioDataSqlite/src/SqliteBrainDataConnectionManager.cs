/*
 * Manages per-brain SQLite database files on local disk: it resolves each brain's file from its
 * folder and legacy flag, opens a BrainDataContext over that file, and uses such contexts to
 * create the schema, report status and purge deleted records. Every path-based operation goes
 * through GetDatabasePath, so a brain always maps to the same file. Contexts are created per call
 * and are disposed either inside the method or by the caller. Fixed strings such as the logger
 * name, connection-string pieces and messages are produced at runtime by Decode.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.EntityFrameworkCore;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.IO;
using WelreLio.Core.Model;
using WelreLio.Core.Status;
using WelreLio.Sys.Logging;

namespace WelreLio.Data.Sqlite
{
    public sealed class SqliteBrainDataConnectionManager : IBrainDataConnectionManager
    {
        private readonly BrainDataSettings _settings;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public SqliteBrainDataConnectionManager(BrainDataSettings settings, IBrainFilePathResolverFactory pathResolverFactory)
        {
            _settings = settings;
            _pathResolverFactory = pathResolverFactory;
        }

        /// <summary>
        /// The logger name is built by Decode during type initialization.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("°\u0083\u0097»sifx3gD@\\n\u0003/!=M9\0\u0014\u0016òèÖéÃÀÞóß±\u00AD\u0090µ\u008F\u0086\u008A\u0095\u0089lc}W@FNQX6", "╟ ╥ә╔≤0компдсзор▓кт└№ ╤╩╔╥ └в х ┐╣╓Ы╧╩╞╬╤╬╗\"5=\u001D4&!'3*\u001ECö╜\u001EÄôó\u0097ü\u008E─╣øÔ"));

        public bool IsRemote { get { return false; } }

        public void PurgeDeleted(DateTime before, List<BrainDescriptor> brains)
        {
            // Each brain gets its own short-lived context, disposed right after its purge; an
            // exception stops the loop, leaving later brains unpurged.
            foreach (var brain in brains)
                using (var context = CreateContext(brain))
                    context.PurgeDeleted(before);
        }

        private string GetDatabasePath(BrainDescriptor brain)
        {
            // Legacy brains keep a different database file name inside the same resolved folder.
            var fileName = brain.IsLegacy
                ? BrainConstants.FileNames.LegacyDatabase
                : BrainConstants.FileNames.Database;
            return Path.Combine(_pathResolverFactory.GetBrainFolder(brain), fileName);
        }

        /// <summary>
        /// The caller owns the returned context and must dispose it.
        /// </summary>
        public BrainDataContext CreateContext(BrainDescriptor brain)
        {
            var databasePath = GetDatabasePath(brain);
			return new BrainDataContext(
				brain.Id,
				_settings,
				true,
				options => {
					options.UseSqlite(
						Decode("\u000E0,>F>\u001B\u000Eðêõª", "$4òþ·$\u001CkÖ\u009A\u0086Cò") + databasePath + Decode("", "°½÷çÑáéÌ¸|"));
				}
			);
		}

		public BrainDataStatus GetStatus(
			BrainDescriptor brain)
		{
			var databasePath = GetDatabasePath(brain);
            // A missing file is reported before any context is opened.
            if (File.Exists(databasePath) == false)
                return BrainDataStatus.Missing;

            try
            {
                using var context = CreateContext(brain);
                // Any positive count means HasData; zero means Empty.
                var thoughtCount =  context.CountThoughts();
                return thoughtCount > 0
                    ? BrainDataStatus.HasData
                    : BrainDataStatus.Empty;
            }
            catch (DbUpdateException e) when (e.InnerException is Microsoft.Data.Sqlite.SqliteException { SqliteErrorCode: 11 })
            {
                Log.Error(
                    LogMessage.Format($"{Decode("ÔàüÃÝÀÒ\u00AD§ð´¿\u0090\u008B\u009B\u008E\"~x~r@\u000CE_3!)/4\n\u000CR\u001DáóïµúÌØ\u0091ã", "=Eî\u0093\u009Fêñöó¿§ÊÊåù¾<<8KWGJGcekr1Z\u001EG\bB\u007F]O%%?\u001B\u0006\r\u0001qq_\\rQ®SMÂiv\u0006<")}{databasePath}{Decode("\u0093ïü", "\\rQ®SMÂiv\u0006<")}{e}"),
                    LogCategory.Database);

                return BrainDataStatus.Corrupted;
            }
		}

		public void CreateDatabase(
			BrainDescriptor brain)
		{
			var databasePath = GetDatabasePath(brain);
			// Refuses to overwrite an existing file.
			if (File.Exists(databasePath))
				throw new Exception(Decode("\t061\t\u0019T\u0012ìàäþÿÉÅÉßá¦ª¡ý¦\u0099\u0093\u0090o&/PtHN\u0012X,5+48\u001AJ\u0014\0\u0016õùçµ", "\u007FXè\u0089"));
			// The folder and an empty file are created first, so the context opens an existing
			// file before the schema is created in it.
			Directory.CreateDirectory(Path.GetDirectoryName(databasePath));
			File.Create(databasePath).Close();
            using var context = CreateContext(brain);
            context.CreateSchema();
        }

        private static string Decode(string text, string key)
        {
            // The key needs at least four characters; their sum, wrapped to a char, is the seed.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            return new string(chars);
        }
	}
}
