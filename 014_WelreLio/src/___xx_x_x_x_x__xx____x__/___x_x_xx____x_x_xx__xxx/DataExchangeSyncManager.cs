/*
 * Runs a sync job's data exchange against a brain's database: change detection over ten entity
 * types, creating and updating sync point records, importing an exchange archive and building an
 * export. Import keeps a fixed order: extract the archive, process the single item read from the
 * extract folder, then either replace the target folder or merge through the exchange service,
 * delete the work folder, and last run preparation and the job's tasks. Each database method opens
 * its own connection from the connection manager and disposes it through using, including on early
 * return. Every log text passes through DecodeString before use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio.___xx_x_x_x_x__xx____x__.___x_x_xx____x_x_xx__xxx
{
	public sealed class DataExchangeSyncManager
    {
        private readonly _x__xx_x_xx__xx_xx_xxx_x _exchangeService;
        private readonly _xx_x_xx____xxx_x_x_xx__ _importPreparer;
        private readonly _____x__x_x___x__x__x_xx _taskRunner;
        private readonly ___xxxxxx_xx_________xx_ _exportBuilder;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly _x_xx__xx__x___x___x_x_._x_x__x__x_xxx__xx_x____ _pathProvider;
        private readonly IDataExchangeLogger _logger;
        private readonly INativeCoreUtilities _nativeUtilities;

        public DataExchangeSyncManager(_x__xx_x_xx__xx_xx_xxx_x exchangeService, _xx_x_xx____xxx_x_x_xx__ importPreparer, _____x__x_x___x__x__x_xx taskRunner, ___xxxxxx_xx_________xx_ exportBuilder, IBrainDataConnectionManager connectionManager, _x_xx__xx__x___x___x_x_._x_x__x__x_xxx__xx_x____ pathProvider, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeUtilities)
        {
			_exchangeService = exchangeService;
			_importPreparer = importPreparer;
			_taskRunner = taskRunner;
            _exportBuilder = exportBuilder;
			_connectionManager = connectionManager;
			_pathProvider = pathProvider;
            _nativeUtilities = nativeUtilities;
			// The logger is created once here and shared by all methods, so every message from
			// this manager goes to the same named logger.
			_logger = loggerProvider._x__xx_x_xxxx___x___xx_x(DecodeString("FqEe\\TU-d\u00127-\u0003C0\u001AöèÕïýÍÍÝÝ¤æ\u009C¯³\u0087§\u009D\u009Ehk", ""));
        }

		/// <summary>
		/// Checks ten entity types one after another for the change id and returns true at the
		/// first hit, so later queries are skipped; false only when all ten find nothing.
		/// </summary>
		public bool HasChangedEntities(_x___x__xxxx___xx__x___x brain, ___xx_xxxxxx changeId)
        {
            using (_x_xx_x_xx_xx_xx__xx_x a = _connectionManager.__x_xx_xxx_xxx_xx__xx_xx(brain))
            {
				if (a._x__xxxx_xxx_x__x_____x_<____xx__xx_x___x_xxxx_x_>(changeId))
				{
					return true;
				}

                if (a._x__xxxx_xxx_x__x_____x_<_x___________x_x__x__xxx>(changeId))
                {
                    return true;
                }

				if (a._x__xxxx_xxx_x__x_____x_<__xx__xxx_xx___xxxxx___x>(changeId))
                {
                    return true;
                }

				if (a._x__xxxx_xxx_x__x_____x_<_xxxxx___xxx_x_xx___x__x>(changeId))
				{
					return true;
				}

				if (a._x__xxxx_xxx_x__x_____x_<_xx_xx_xx_x_xxxx_xxx_xx>(changeId))
                {
                    return true;
                }

                if (a._x__xxxx_xxx_x__x_____x_<__x__x_xx_xx_x__x__x____>(changeId))
                {
                    return true;
                }

				if (a._x__xxxx_xxx_x__x_____x_<_xxx_xxxxx_xx___x_xxxx_>(changeId))
				{
					return true;
				}

                if (a._x__xxxx_xxx_x__x_____x_<___x_x_x__x_x__x__xx___x>(changeId))
                {
                    return true;
                }

                if (a._x__xxxx_xxx_x__x_____x_<_x__x_x__x_xxxx_xx___>(changeId))
                {
                    return true;
                }

				if (a._x__xxxx_xxx_x__x_____x_<_xxxxxx__xxx__xx_xxx__x>(changeId))
                {
                    return true;
                }

                return false;
            }
		}

        /// <summary>
        /// Same ten checks in the same order as HasChangedEntities, awaited one at a time rather
        /// than in parallel, so at most one query is in flight per connection.
        /// </summary>
        public async Task<bool> HasChangedEntitiesAsync(_x___x__xxxx___xx__x___x brain, ___xx_xxxxxx changeId)
        {
            using (_x_xx_x_xx_xx_xx__xx_x connection = _connectionManager.__x_xx_xxx_xxx_xx__xx_xx(brain))
            {
                if (await connection.__x___x____x_x_xxxx_x___<____xx__xx_x___x_xxxx_x_>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<_x___________x_x__x__xxx>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<__xx__xxx_xx___xxxxx___x>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<_xxxxx___xxx_x_xx___x__x>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<_xx_xx_xx_x_xxxx_xxx_xx>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<__x__x_xx_xx_x__x__x____>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<_xxx_xxxxx_xx___x_xxxx_>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<___x_x_x__x_x__x__xx___x>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<_x__x_x__x_xxxx_xx___>(changeId))
                {
                    return true;
                }

                if (await connection.__x___x____x_x_xxxx_x___<_xxxxxx__xxx__xx_xxx__x>(changeId))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Builds a sync point record from the job's values and the new sync point time, adds it
        /// and then calls the connection's parameterless method; the log line is written only after
        /// both calls return without throwing.
        /// </summary>
        public void CreateSyncPoint(ISyncJob job)
        {
            using (_x_xx_x_xx_xx_xx__xx_x a = _connectionManager.__x_xx_xxx_xxx_xx__xx_xx(job._x_xx_x_x_x__xx_x_x_xxx))
            {
				_x_x___x_xxx__xxx___x_x_ c = _x_x___x_xxx__xxx___x_x_._x_x_x__x_xxx_xx_xx_x__x(job.___x_x_xx___x__xxxx_x_x, job._x____x_________xxxxx___, job._x_x________xxxxxxx__xx.NewSyncPointDateTime);
				a._x_x_x___x_xx__xxx__xx_x<_x_x___x_xxx__xxx___x_x_>(c);
                a._xx___xxxx_xx_x_x___x__();
                _logger.__x_____x____x___xxx_x_(__xx_xx_x____xxxxx_xx_.Info, job, DecodeString("xKGy&NDS)#≠'m4-ºÿâÅ«ÐŦúœ«³§\u009Dlk", "#Ò{+\u009Emi\\") + c.CreationDateTime + DecodeString("É", "gÅþ´mcñ¶XH¿åº"));
            }
        }

		/// <summary>
		/// When mergeIntoExisting is false the target folder is replaced wholesale; when true the
		/// exchange service merges, and extractBaseArchive first unpacks a second archive. Both
		/// branches end by deleting the work folder and starting preparation and tasks, with the
		/// delta flag taken from the job's mode.
		/// </summary>
		public void ImportExchangeFile(ISyncJob job, bool mergeIntoExisting, bool extractBaseArchive, ____x_____xx_xxx___x_xx_ progress)
		{
			_logger.__x_____x____x___xxx_x_(__xx_xx_x____xxxxx_xx_.Info, job, DecodeString("Ybx}@_@S//o?3\u0007\u0004\u001F\u0010îà®ñý×Ë", ""));
			string a = _pathProvider._xx___xxxx__xxx_x___xx(job.___x_x_xx___x__xxxx_x_x);
			_logger.__x_____x____x___xxx_x_(__xx_xx_x____xxxxx_xx_.Debug, job, DecodeString("pL]XJ l7?\r\u001C\u000EV\råÿú£\u0080", "K\u0090TñØl") + a);
			string extractFolder = _pathProvider._x_x____x_xxxxx___xx_x__(job.___x_x_xx___x__xxxx_x_x);
			// Each entry returned for the archive and extract folder is only logged as a warning;
			// the loop does not stop the import.
			foreach (string entry in WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_x__x_x_xx__________._x__x__xxxx_xxxx_x___x__(a, extractFolder))
			{
				_logger.__x_____x____x___xxx_x_(__xx_xx_x____xxxxx_xx_.Warn, job, DecodeString("BxrpvPH\u0014]+%5w.\u0004\u0018\u001BZèû¯âòË\u008BÞÖ®\u00A0î¡³Ã\u008F\u0089\u008Crfma&\u0003", "ÇÁ\u0098àè0'1\u0088") + entry);
			}

			// Clears and recreates the extract folder before unpacking, so files from an earlier
			// run cannot mix with this archive.
			ExtractArchive(job, a, extractFolder);
			// Single throws when the file read from the extract folder yields zero items or more
			// than one, so the import stops before any target folder is touched.
			_x_xxxxxxxxx_xxx__xx_xxx._x_x______xx_x__xxx__x_<_x______x__x____xxxx_x__>(Path.Combine(extractFolder, _x_xxxxx___x_xx_xxxxx_x.___xxxxxx____xx_xxx_xx)).Single().__xx_x_xx___x_xxxxxxxx__(extractFolder);
			string targetFolder = _pathProvider._xxx_x_x__x__x_x_x_xxx_x(job.___x_x_xx___x__xxxx_x_x);
			if (!mergeIntoExisting)
			{
				// The target is deleted before the move because Directory.Move fails when the
				// destination already exists.
				if (Directory.Exists(targetFolder))
				{
					Directory.Delete(targetFolder, true);
				}

				if (WebLinks._x____x_xx_x_xx______x_x(extractFolder, out string _) == ___xx_x_x_____x_x_x_x_xx.Ready)
				{
					try
					{
						// Directory.Move throws across volumes and on locked files; any exception
						// falls back to the folder helper with the same source and target.
						Directory.Move(extractFolder, targetFolder);
					}
					catch (Exception)
					{
						_x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.__x__x_xxx__x__xxx_xxx(extractFolder, targetFolder, true, false, true);
					}
				}
				else
				{
					_x_xx__xx__x___x___x_x_.DatabaseFolderHelpers.__x__x_xxx__x__xxx_xxx(extractFolder, targetFolder, true, false, true);
				}
			}
			else
			{
				if (extractBaseArchive)
				{
					// The base archive has its own path and destination and is unpacked through
					// ExtractArchive, so the same space check and clearing apply.
					string @if = _pathProvider._____xx____x_x_xxxxxx(job.___x_x_xx___x__xxxx_x_x);
					string @in = _pathProvider.___x__xxx__xxx_xx____x__(job.___x_x_xx___x__xxxx_x_x);
					ExtractArchive(job, @if, @in);
				}

				_exchangeService._x__x_xx_x_xxx_x__xx_x__(new __xxxxxx_xxx_xx__x___x_(job, mergeIntoExisting));
			}

			string workFolder = _pathProvider._xx_x_xxx___xxx_x______x(job.___x_x_xx___x__xxxx_x_x);
			if (Directory.Exists(workFolder))
			{
				Directory.Delete(workFolder, true);
			}

            _importPreparer._xxxx____xx_x__xxx_x_(job, job._xx__xx_xxxx_xx_x_xxxx_ == __xx_x___xx__xxx_x_xxxxx.Delta, true);
            // A null cancellation token is passed; progress and errors come back through
            // OnTaskProgress and OnTaskError.
            _taskRunner.__x_x_x_______xxx_xx_x_(job, job._xx__xx_xxxx_xx_x_xxxx_ == __xx_x___xx__xxx_x_xxxxx.Delta, progress, default(CancellationToken?), new Action<Guid, _x____x_xxx______x_x_, int, int>(OnTaskProgress), new Action<_x__x__xxxxxx_x__x_x>(OnTaskError));
        }

		public _xx_x__xxxxxx__x_xxxx BuildExport(ISyncJob job)
        {
		    // The request starts with an empty Guid list, and the builder gets false plus a
		    // callback that ignores status and percent.
		    _xxx__xx___x_x_xxx____x a = _xxx__xx___x_x_xxx____x.__xxxxxx_x_xxx_xxx__xx__(job, new List<Guid>());
            return _exportBuilder._xx____xx_x_xx__xx_xx_xx(a, false, (string status, double percent) => { });
        }

        public void StartJobTasks(ISyncJob job)
        {
			_taskRunner._xx_________xx__xx__xxx(job, new Action<Guid, _x____x_xxx______x_x_, int, int>(OnTaskProgress), new Action<_x__x__xxxxxx_x__x_x>(OnTaskError));
        }

        private void OnTaskProgress(Guid taskId, _x____x_xxx______x_x_ state, int current, int total)
        {
        }

        /// <summary>
        /// Turns each reported task error into an exception on the thread that invokes the
        /// callback; the error object's contents are not included in it.
        /// </summary>
        private void OnTaskError(_x__x__xxxxxx_x__x_x error)
        {
            throw new Exception(DecodeString("FfgyyG\nEW\u001F/#'>\u0010\u001DP\u0018\u000C¥ùãþÀÜÊ\u0096Øª¿»\u00AD\u0099", "L,\u0018oR+\u000B74ªªñóí\u0092"));
		}

		/// <summary>
		/// Deletes and recreates targetFolder, compares its free space with the size computed from
		/// the archive, and throws with the path and size before writing anything when space is
		/// short. For example, a 5 GB size against 4 GB free throws, and equal values proceed.
		/// Messages from extraction are logged as warnings for this job.
		/// </summary>
		private void ExtractArchive(IDataExchangeJob job, string archivePath, string targetFolder)
        {
            if (Directory.Exists(targetFolder))
            {
				Directory.Delete(targetFolder, true);
			}

			Directory.CreateDirectory(targetFolder);
            long c = WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_x__x_x_xx__________.__xxxx____x__xx_xx_x__x_(archivePath);
			if (_nativeUtilities.GetFreeSpace(targetFolder) < c)
			{
				throw new ___xx_x_xxxxx_______xx_x(archivePath, c);
			}

			WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_x__x_x_xx__________._x_xxxx_x___xxx__x____(archivePath, targetFolder, (string message) => { _logger.__x_____x____x___xxx_x_(__xx_xx_x____xxxxx_xx_.Warn, job, message); }, false);
        }

        /// <summary>
        /// CommonSyncPointId.Value throws InvalidOperationException when the job has no common sync
        /// point id, before any record is read.
        /// </summary>
        public void UpdateCommonSyncPoint(IDataExchangeJob job)
        {
            using (_x_xx_x_xx_xx_xx__xx_x a = _connectionManager.__x_xx_xxx_xxx_xx__xx_xx(job._x_xx_x_x_x__xx_x_x_xxx))
            {
				_x_x___x_xxx__xxx___x_x_ c = a.__x_xxxx_x_xx_xx___x_xx_<_x_x___x_xxx__xxx___x_x_>(job._x_x________xxxxxxx__xx.CommonSyncPointId.Value);
				// The loaded record's date property is set to the job's new sync point time, then
				// saved through the update call and the parameterless call that follows it.
				c._xx_xxx__x__xxxx_xx__xxx = job._x_x________xxxxxxx__xx.NewSyncPointDateTime;
				a._xx_x____xxxxxxx__x__xx<_x_x___x_xxx__xxx___x_x_>(c, true, true, false);
				a._xx___xxxx_xx_x_x___x__();
            }
        }

        public void CleanUpWorkingFolder(IDataExchangeJob job)
        {
            // The static flag turns cleanup off entirely; when it is false, a failure is logged as
            // an error with the folder path and exception and not rethrown, so the caller
            // continues.
            if (!_x_xxxxx___x_xx_xxxxx_x.______x________x_xxx_x__)
            {
				string a = _pathProvider._xxx__x__xxx_xx_x_x__xx(job.___x_x_xx___x__xxxx_x_x);
				try
				{
					_x_xx__xx__x___x___x_x_.DatabaseFolderHelpers._xxxx_____x_x__x______x(a, true);
				}
				catch (Exception c)
				{
					_logger.__x_____x____x___xxx_x_(__xx_xx_x____xxxxx_xx_.Error, job, DecodeString("¹|hwiTNA[\u001C4\"84:F\t\u0011\u0017çýùùù\u0085÷", "ÍÏÑáÉÞÌÍ") + a + DecodeString("\u0006XI", "ø\u000CÝxð\u008F(þ@ñ") + c);
				}
			}
        }

		/// <summary>
		/// Reverses a character-wise XOR. The first four key characters are summed into a base a,
		/// and character o is XORed with (a + 7·o) % 255, since % binds tighter than ^. With a base
		/// of 100, positions 0, 1 and 36 use masks 100, 107 and 97. Masks stay within 0 to 254, so
		/// bits above the low byte pass through unchanged. XOR is its own inverse, so the same
		/// routine also produces the stored form. Keys must hold at least four characters, and
		/// characters after the fourth have no effect.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char a = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] c = text.ToCharArray();
			for (int o = 0; o < c.Length; o++)
			{
				c[o] = (char)(c[o] ^ (a + o * 7) % 255);
			}
			return new string(c);
		}
	}
}
