/*
 * Coordinates one side of a sync job for a brain's data. It checks whether any of ten entity types
 * answers true for a reference, creates or updates sync points, and builds outgoing change sets
 * through a change collector. It also unpacks a received archive and hands the job to a change
 * importer. Each database operation opens its own connection from the connection manager and
 * disposes it before returning. During import the archive is unpacked into a staging folder and,
 * unless current data is kept, placed over the data folder; the temporary folder is then removed,
 * and the sync history and the importer are called in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_x_x_xxx_x__x___x
{
	/// <summary>
	/// Instances keep only the services passed to the constructor; no connection, path or job is
	/// cached between calls.
	/// </summary>
	public sealed class _x_______x__xxx_xxx__xxx
	{
		/// <summary>
		/// The logger is the only dependency not stored directly: it is created once here from the
		/// provider under a fixed name, and the provider itself is not kept.
		/// </summary>
		public _x_______x__xxx_xxx__xxx(_x_x_xx____x_xxxx___xx_ notificationSink, __xxx_xx__x___xxx___x_ syncHistory, __x_xx_xx__x_x_x_xxx changeImporter, ___xx_x__x___xxx________ changeCollector, IBrainDataConnectionManager connectionManager, _x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___ pathProvider, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeUtilities)
		{
			this._notificationSink = notificationSink;
			this._syncHistory = syncHistory;
			this._changeImporter = changeImporter;
			this._changeCollector = changeCollector;
			this._connectionManager = connectionManager;
			this._pathProvider = pathProvider;
			this._nativeUtilities = nativeUtilities;
			this._logger = loggerProvider.__xxx_xx__xx_x_x__x_x_(DecodeString("HKOsJ^/#z\u0018\r\u001B\u0015Y:äøòßÙËÇ×Ó£®ü\u008A\u0099\u0089\u008D¹\u0093cbq", "\u000CÒ\u0003:0Ï\té×\u0087"));
		}

		/// <summary>
		/// Asks the connection, type by type in a fixed order, whether the reference matches. The
		/// else-if chain stops at the first type that answers true, so later types are not queried,
		/// and false is returned only when all ten answer false. A new type needs a branch here and
		/// the same branch in the async method below.
		/// </summary>
		public bool ___x__x__x___x_xx__x(_x_x______x_x__xx_xxx__ brainInfo, ___x____x_xxx_x__xxx_x__ reference)
		{
			using (__x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ connection = this._connectionManager._x_x_x_x____xx_x______(brainInfo))
			{
				bool result;
				if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__xxxx_xxx_xxxxx__>(reference))
				{
					result = true;
				}
				else if (connection._x_xx_xxx___xxx__xxx_x_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(reference))
				{
					result = true;
				}
				else
				{
					result = false;
				}
				return result;
			}
		}

		/// <summary>
		/// Same ten types in the same order as the synchronous check. Each query is awaited before
		/// the next starts, so they run one at a time on a connection that stays open until the
		/// last await. The final branch returns false from inside the using block, which still
		/// disposes the connection.
		/// </summary>
		public async Task<bool> __xxxx_xxx_x_____xxx_xx(_x_x______x_x__xx_xxx__ brainInfo, ___x____x_xxx_x__xxx_x__ reference)
		{
			bool result;
			using (__x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ connection = this._connectionManager._x_x_x_x____xx_x______(brainInfo))
			{
				if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xxxxxxxxxx_xxx____xx_x>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.____xxx_xx__xx_x__x_xxxx>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__>(reference))
				{
					result = true;
				}
				else if (await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__xxxx_xxx_xxxxx__>(reference))
				{
					result = true;
				}
				else
				{
					if (!await connection._xxxxxxxx__x_____x___<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_x_xxxx______xxxxxx__>(reference))
					{
						return false;
					}
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a new sync point from the job's fields and its NewSyncPointDateTime and passes it
		/// to the connection, then makes the connection's second call before logging. The log reads
		/// CreationDateTime from the object the factory produced.
		/// </summary>
		public void _____xx__x_x__x_xx__xx_x(ISyncJob job)
		{
			using (__x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ connection = this._connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
			{
				_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx syncPoint = _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx._x_x__xx_x___xx_xx__x_xx(job._x_xx_x_x_xx____x__xx_x, job._x_x_x__xxx_xxx_x___x, job.___xxx_x_x__x__x___x_.NewSyncPointDateTime);
				connection._xxx_x___x__x___xxx_xx__<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(syncPoint);
				connection._xx____x_xxxxx__x_x__xxx();
				this._logger._x___xx_x___x_xx___x__x_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("", "") + string.Format("{0}", syncPoint.CreationDateTime) + DecodeString("ù", "õ[Ï¯§@"), 142);
			}
		}

		/// <summary>
		/// Derives one seed char from the sum of the key's first four chars, so the key needs at
		/// least four chars or indexing throws IndexOutOfRangeException; later key chars have no
		/// effect. The sum is cast to char, so it wraps above 65535.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The mask is (seed + 7i) % 255, always 0 to 254, so only the low eight bits
				// change and a second pass restores the input. For example, a seed of 300 gives
				// mask 45 at index 0 and 52 at index 1.
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		public void __x__x__xxx_x_x_xx_x_x_x(ISyncJob job, bool keepCurrentData, bool extractAdditionalArchive, __x_xxxxxxx_x_x_xx_x__x_ importOptions)
		{
			this._logger._x___xx_x___x_xx___x__x_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Info, job, DecodeString("x]Y^!8!0\u000E\0N\u001C\u0012àåüññÁ\u008DÐÚ¶¨", "Sm¹\u00ADAõ}ÈÆT"), 158);
			string archivePath = this._pathProvider.__x_x______xx_x_____x_xx(job._x_xx_x_x_xx____x__xx_x);
			this._logger._x___xx_x___x_xx___x__x_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Debug, job, DecodeString("6\u000E\u001F\u0016ôâ®ñùÏÞÐ\u0098Ï§¹¼áÂ", "ÚõMF.À\u0006ÌV") + archivePath, 162);
			string extractFolder = this._pathProvider.____x__xx__xx_____x_x___(job._x_xx_x_x_xx____x__xx_x);
			// Every string this archive check returns is only logged as a warning; none of them
			// stops the import.
			foreach (string str in ___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._x___xx_x_xxxx_xx_x_(archivePath, extractFolder))
			{
				this._logger._x___xx_x___x_xx___x__x_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, job, DecodeString("hBTV,:6z\u0007\u0001\u0003\u0013]ôêæñ\u0080ÎÝ\u0095È¬¥ñ´°\u0088\u008AÔ\u008Fl*t`kTLWOxi", "»\u0013ði{VC±\u00ADáÂ") + str, 168);
			}
			// Wipes and recreates the staging folder and fails before extracting if free space is
			// too small; see ExtractArchive.
			this.ExtractArchive(job, archivePath, extractFolder);
			// Enumerable.Single throws InvalidOperationException unless the file yields exactly
			// one item. A missing or duplicated item therefore aborts the import before the data
			// folder is touched.
			System.Linq.Enumerable.Single<_x_xxxx_xx_____x_xxx___x>(_x_x__xx_____xx_x_x_xx__._x_________x_xxxxx__x__x<_x_xxxx_xx_____x_xxx___x>(System.IO.Path.Combine(extractFolder, _x___x__xxxxx_x_x_______.__x_x___xx_x____xxxxxx_x)))._xx_xxxx_x__x__xxxx_xxxx(extractFolder);
			string dataFolder = this._pathProvider._xx__x__xx__x____xxx_xx_(job._x_xx_x_x_xx____x__xx_x);
			// The old data folder is deleted first because Directory.Move throws IOException when
			// the destination already exists, so this delete must stay ahead of the move.
			if (!keepCurrentData)
			{
				if (Directory.Exists(dataFolder))
				{
					Directory.Delete(dataFolder, true);
				}
				string id;
				// A plain move is tried only when the status check on the staging folder returns
				// Ready. Any failure of the move, such as across volumes, falls back to the
				// helper, which otherwise runs directly with the same arguments.
				if (_x_xxx___xxx___x_x_xx_x_.__xx____xxxxx____x_x__x(extractFolder, out id) == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___x____xxxxx_xx___xxxx_.Ready)
				{
					try
					{
						Directory.Move(extractFolder, dataFolder);
					}
					catch (Exception)
					{
						_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____x_xx___x_xx______xx_(extractFolder, dataFolder, true, false, true);
					}
				}
				else
				{
					_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx.____x_xx___x_xx______xx_(extractFolder, dataFolder, true, false, true);
				}
			}
			else
			{
				// When current data is kept, nothing reaches the data folder here. An optional
				// additional archive is unpacked into its own folder, and the sink receives an
				// object built from the job and keepCurrentData, which is true on this branch.
				if (extractAdditionalArchive)
				{
					string additionalArchivePath = this._pathProvider.__x___x__x____xx____xxx(job._x_xx_x_x_xx____x__xx_x);
					string additionalFolder = this._pathProvider.____x_x__xx_x__x__xx__(job._x_xx_x_x_xx____x__xx_x);
					this.ExtractArchive(job, additionalArchivePath, additionalFolder);
				}
				this._notificationSink.___x_x_x_xxxx__xxx_xxx(new _x______x__xxxxx__xxxx(job, keepCurrentData));
			}
			// The temporary folder is cleared on both branches before history and import run.
			string tempFolder = this._pathProvider.__xxx___xxx_xxx_x__xx(job._x_xx_x_x_xx____x__xx_x);
			if (Directory.Exists(tempFolder))
			{
				Directory.Delete(tempFolder, true);
			}
			// done and deltaMode are the same test, true only for Delta jobs. History is called
			// before the import starts, so it runs even if the import later throws.
			bool done = job._x_x___xx_xxxx__xxxxx_x_ == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Delta;
			this._syncHistory.______xx_x_x_xxx___xxx_x(job, done, true);
			bool deltaMode = job._x_x___xx_xxxx__xxxxx_x_ == _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_x_xx_x_x_x_______x.Delta;
			// No cancellation token is passed. Because OnError throws, any error the importer
			// reports through that callback surfaces as an exception inside this call.
			this._changeImporter._____x_x___xxx_x__x__xx(job, deltaMode, importOptions, default(CancellationToken?), new Action<Guid, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x, int, int>(this.OnProgress), new Action<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx>(this.OnError));
		}

		/// <summary>
		/// Builds a request from the job with an empty Guid list and passes it to the collector
		/// with false and a progress delegate that does nothing. The collector's result is returned
		/// unchanged.
		/// </summary>
		public ____x___xxx_x_x__xxx__ ___xxxx_x_xx___xxx_xxx__(ISyncJob job)
		{
			_xxxxx___x_xx_x___xx_xxx request = _xxxxx___x_xx_x___xx_xxx._x_x__xx__xx__x___x___xx(job, new List<Guid>());
			return this._changeCollector.___xxx_x__x__xxx_x_xxxx_(request, false, delegate(string message, double progress)
			{
			});
		}

		/// <summary>
		/// Uses the importer's other entry point with the same two callbacks as the full import, so
		/// reported errors throw the same way.
		/// </summary>
		public void _xx_xx__xx_x__x_xx__xxx_(ISyncJob job)
		{
			this._changeImporter._x__x_xx_xxxxx_x_____xx(job, new Action<Guid, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x, int, int>(this.OnProgress), new Action<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx>(this.OnError));
		}

		/// <summary>
		/// Progress reports are accepted and dropped; both importer calls still need a callback to
		/// pass.
		/// </summary>
		private void OnProgress(Guid id, _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xx__xxx_xxx_x___x_x_x kind, int current, int total)
		{
		}

		/// <summary>
		/// Throwing here turns each error the importer reports into an exception with one fixed
		/// message.
		/// </summary>
		private void OnError(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx error)
		{
			throw new Exception(DecodeString("=ãàüòú\u0085ØÜ\u009A¨¦¼³¯\u0090Ë\u009D\u008B!}\u007Fr|PN\u0012\\.3'!%", "½û\u00898SÎ\u0010"));
		}

		/// <summary>
		/// Prepares an empty target folder and compares the size figure read from the archive with
		/// the free space reported for that folder. If free space is smaller, it throws the space
		/// exception with the path and that figure; equal values pass. Deleting first means earlier
		/// contents are lost even when the space check then fails.
		/// </summary>
		private void ExtractArchive(IDataExchangeJob job, string archivePath, string targetFolder)
		{
			if (Directory.Exists(targetFolder))
			{
				Directory.Delete(targetFolder, true);
			}
			Directory.CreateDirectory(targetFolder);
			long num = ___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._xx_x_x___x__xxx_(archivePath);
			if (this._nativeUtilities.GetFreeSpace(targetFolder) < num)
			{
				throw new __xxx_x__x_xxxxx_x__x_x(archivePath, num);
			}
			// Messages raised during extraction are logged as warnings for the job rather than
			// thrown.
			___x_xxx_x__x_x_____xxx._xx_xxxxxx___x_xx__xx_._x__x_x_x___x_x_xxxxxxx_(archivePath, targetFolder, delegate(string message)
			{
				this._logger._x___xx_x___x_xx___x__x_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Warn, job, message, 262);
			}, false);
		}

		/// <summary>
		/// Unlike the creation path, this loads the existing sync point by the job's
		/// CommonSyncPointId and sets one date property to NewSyncPointDateTime before updating. It
		/// then makes the same second connection call that creation does.
		/// </summary>
		public void _____x__x_x_x_x_xx__xx_(IDataExchangeJob job)
		{
			using (__x__x__xx______xxxx____.__xx_xxxxxx__xx_x_x____ connection = this._connectionManager._x_x_x_x____xx_x______(job._xx___x_xx________x__x))
			{
				_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx syncPoint = connection.__x_x__x_xx__xxxxx__xx_x<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(job.___xxx_x_x__x__x___x_.CommonSyncPointId.Value);
				syncPoint.__xx_x_xxx_xx____xx____x = job.___xxx_x_x__x__x___x_.NewSyncPointDateTime;
				connection.__x_____x__x_xx_x__x_x__<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(syncPoint, true, true, false);
				connection._xx____x_xxxxx__x_x__xxx();
			}
		}

		/// <summary>
		/// Runs only while the static flag is false. Any exception from the helper is logged as an
		/// error with the path and the exception text and is not rethrown, so it never reaches the
		/// caller.
		/// </summary>
		public void _x__x__x_x_x___x___xx_xx(IDataExchangeJob job)
		{
			if (!_x___x__xxxxx_x_x_______._x_xx__x_x_x_x_xx_______)
			{
				string text = this._pathProvider.__xxxx___xxxxxxx_xxx_xxx(job._x_xx_x_x_xx____x__xx_x);
				try
				{
					_x_xx__x__xx___x_x_x_xx_._x___xx_x__xxx__xxxxxx._xx_x_xx_xxxxx_x__xx_x_(text, true);
				}
				catch (Exception es)
				{
					this._logger._x___xx_x___x_xx___x__x_(_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxx_x__x_x___x__x__.Error, job, DecodeString("", "ÏZf´\u0013") + text + DecodeString("\u000Cb\u007F", "/\u0083\u0093\u000B\u00AD0b") + string.Format("{0}", es), 291);
				}
			}
		}

		private readonly _x_x_xx____x_xxxx___xx_ _notificationSink;

		private readonly __xxx_xx__x___xxx___x_ _syncHistory;

		private readonly __x_xx_xx__x_x_x_xxx _changeImporter;

		private readonly ___xx_x__x___xxx________ _changeCollector;

		/// <summary>
		/// Used to open a fresh connection per operation; no connection is held between calls.
		/// </summary>
		private readonly IBrainDataConnectionManager _connectionManager;

		private readonly _x_xx__x__xx___x_x_x_xx_.__x_x_x___xxxxx_x___x___ _pathProvider;

		private readonly IDataExchangeLogger _logger;

		private readonly INativeCoreUtilities _nativeUtilities;
	}
}
