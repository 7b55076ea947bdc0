/*
 * Runs a sync job through a connection-scoped data context, a file-backed sync data store, an
 * exchange processor, a sync engine and a merge service. The main run method scans and imports the
 * job's data files into the store, publishes an event in primary mode, hands the job to the
 * exchange processor and then to the sync engine. Other public methods record or update sync
 * points, run a merge, pass a job straight to the engine, or check a target against ten entity
 * types. Each method that needs a context opens its own from the connection manager and disposes
 * it on return, so no context is shared between calls. Errors reported by the engine become
 * exceptions through OnError, while several store and scan failures are logged and swallowed.
 */
using WelreLio.Sys;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio._xx__xx__x_x_x___x__xxx_.____xxxxxxx_x_xx_____;
using WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_;
using WelreLio;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx
{
	public sealed class _x_x_x__xxxx_xxx__x_xx__
	{
		private readonly __x______xxx_x____xxxxx_ _eventPublisher;

		private readonly __xx__x_x_x___x_xx_x _exchangeProcessor;

		private readonly ___xxxx_____x_x_x_xxxx_x _syncEngine;

		private readonly _xxxxx_xxxxxx_xxx__xxxxx _mergeService;

		private readonly WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.IBrainDataConnectionManager _connectionManager;

		private readonly WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ISyncDataStore _syncDataStore;

		private readonly IDataExchangeLogger _logger;

		private readonly INativeCoreUtilities _nativeCoreUtilities;

		private readonly _x_x___x_x_xx_xx_x_xx__x _environment;

		private DateTime _lastCheckTime = DateTime.MinValue;

		private long _lastCheckValue = -1L;

		private long _upperLimit = 500000000000L;

		private long _lowerLimit = 5000L;

		public _x_x_x__xxxx_xxx__x_xx__(__x______xxx_x____xxxxx_ eventPublisher, __xx__x_x_x___x_xx_x exchangeProcessor, ___xxxx_____x_x_x_xxxx_x syncEngine, _xxxxx_xxxxxx_xxx__xxxxx mergeService, WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.IBrainDataConnectionManager connectionManager, WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.ISyncDataStore syncDataStore, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeCoreUtilities, _x_x___x_x_xx_xx_x_xx__x environment)
		{
			_eventPublisher = eventPublisher;
			_exchangeProcessor = exchangeProcessor;
			_syncEngine = syncEngine;
			_mergeService = mergeService;
			_connectionManager = connectionManager;
			_syncDataStore = syncDataStore;
			_nativeCoreUtilities = nativeCoreUtilities;
			_environment = environment;
			// The logger is created once here, under a name produced by Decode, and every log call
			// in the class goes through it.
			_logger = loggerProvider._____xxxxxxx_xx_xxxx_x_(Decode("\t\u000C\u000E0\u000Báîà»ßÌØÔ\u0096û§¹µ\u009E\u009A\u008A\u0098\u0096\u0090ah:H[GS{Q\"%0", "CZÜâ»\u0097\u0080"));
		}

		/// <summary>
		/// Opens a context for the connection and asks it about the target once for each of ten
		/// entity types, in a fixed order. It returns true at the first positive answer, skipping
		/// the remaining checks, and returns false only when all ten are negative.
		/// </summary>
		public bool _____xx____xxxx__xxx_xxx(_xxx__xxxx_xx_x_xxx____x connection, __xxx________xx___xx___x target)
		{
			using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.___x_x_x__x_____xx_xxxx context = _connectionManager.__xxx_x___xxx_xx___xx(connection);
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx______x_x_x_xx__xxxx>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_x_xx_xxxxxx_x_x_>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x>(target))
			{
				return true;
			}
			if (context._x_x____xxx_x_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_>(target))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same ten checks in the same order as the synchronous version, but each call is awaited
		/// before the next starts, so the checks run one after another and never in parallel. The
		/// first positive result ends the method early.
		/// </summary>
		public async Task<bool> _x_x___x__xx__xx__x__xxx(_xxx__xxxx_xx_x_xxx____x connection, __xxx________xx___xx___x target)
		{
			using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.___x_x_x__x_____xx_xxxx context = _connectionManager.__xxx_x___xxx_xx___xx(connection);
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x____x__xx_xxxx___x>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx____xx_xxx_x_x___>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxx__xx_xx_____xxx___xx>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_xxx____x_xx_x__xx_x_x>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xx______x_x_x_xx__xxxx>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_x_xx_xxxxxx_x_x_>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x____xx__xxx_xxxxxx_x>(target))
			{
				return true;
			}
			if (await context._x__x_x_x_x_x__xx___x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_xx___x__x_xxx_xx_>(target))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Records a new sync point for the job in a context opened on the job's connection.
		/// </summary>
		public void __x___x_xxx_xxxx_x__xx(ISyncJob job)
		{
			using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.___x_x_x__x_____xx_xxxx context = _connectionManager.__xxx_x___xxx_xx___xx(job._x__x_x_xxxxxxxxxxxxx__x);
			try
			{
				// The sync point is built from two job values and the NewSyncPointDateTime from
				// the job's settings object, and the log line then reports its CreationDateTime.
				WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.________xxx___xxx_x____x syncPoint = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.________xxx___xxx_x____x.__x_xx____x_x_x___xxx_x(job.__x_xxxxxx__x___xx__xx_x, job.__xx_______xx__xxx__x__, job._xxx___xx__xx_xxxx_xx__x.NewSyncPointDateTime);
				context._x__xx_xxxx_xxxxxx_x_x<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.________xxx___xxx_x____x>(syncPoint);
				context._xx_____xxx____xxx_x_x__();
				_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("\u000B=3<\u0010\u000E\u0016YîâùµïÚÄÒ\u0098Ï©¤º¯ÂÁ", "¬xÏSÒ!Iê\u0014ß") + $"{syncPoint.CreationDateTime}" + Decode("ê", "\u0002òtZÖ\u00968Ëº"), 147);
			}
			catch (Exception)
			{
				// Any failure while creating or storing the sync point is logged as a warning with
				// the job's id and swallowed, so callers get no signal that it failed.
				_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Warn, job, Decode("_ANBPXc>>x(\u0014\u0004\0\u001E¢çõà¾ÖÕÝÙá¸\u00A0¿³\u0090ÑÒ", "\u0013ÔÇi\u0084-d") + $"{job.__x_xxxxxx__x___xx__xx_x}" + Decode("/(FqsKY[W'i", "*èªCÙb"), 151);
			}
		}

		/// <summary>
		/// Main run path, in a fixed order: scan the data file and log problems, import one or more
		/// files into the store, make a store call for the job, run the exchange processor, then
		/// start the sync engine. Each stage uses what the stage before it left in the store, so
		/// the order should not be changed.
		/// </summary>
		public void _xx__x_xx_x__x__(ISyncJob job, bool primaryMode, bool includeSecondary, _____xxx_x_xxx___x___xx_ syncOptions)
		{
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("", ""), 158);
			try
			{
				// The file is opened for reading from the start, with both offset arguments zero,
				// and only the problem scan reads it; the imports below open their own streams.
				using (Stream stream = _syncDataStore.___x___x_xx_xxxxxx__xxx_(job.__x_xxxxxx__x___xx__xx_x, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x._xxxxx_______x_x__x__xxx, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_______x_xx_x_x__x_xx_, FileAccess.Read, 0L, 0L))
				{
					// Each string the scan yields is logged as a separate warning, with the
					// scanned text appended to the decoded prefix.
					foreach (string problem in WelreLio.__x__x_xx_xx_xx___x__x_._x___xxxx______xx_x_xx__.__xxxxxxx____xx_x_x_xx_(stream, _syncDataStore.______x____x___x()))
					{
						_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Warn, job, Decode("çß×Ó«¿µ÷¸\u008C\u0080\u0096Úrhd\u007F>L_\u0013N.'o:2\n\u000CR\rï§ëíèÑËÒÌ\u0085æ", "") + problem, 165);
					}
				}
			}
			catch (Exception ex)
			{
				// A failure while scanning is logged but does not stop the run; the imports still
				// go ahead.
				_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Warn, job, Decode("", "\u008D\u001B\u008B¨Íg") + $"{ex}", 171);
			}
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("¦\u0094rhs|wKK", "JyPßµ"), 174);
			// Without primary mode the file is imported once under one kind. In primary mode the
			// same file name is imported under a different kind, the secondary file is imported
			// only when includeSecondary is set, and the event is published after the imports.
			if (!primaryMode)
			{
				ImportDataFile(job, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_______x_xx_x_x__x_xx_, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x._____xx___x__xx_xxx_x_x);
			}
			else
			{
				ImportDataFile(job, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._x_______x_xx_x_x__x_xx_, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x.__xx_xxxxxx__xxxxxxxx___);
				if (includeSecondary)
				{
					ImportDataFile(job, WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_.__xxxxxxx__xxxxx_xxx___x._xx____xxxxx___x_x_xxxx_, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x.___xx_x_xxx_xxxxx___x__x);
				}
				_eventPublisher.___xxxx_x_xxxxx_xx_x___x(new __x__xxxx___xx__x__x_xx_(job, primaryMode));
			}
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("bK%7/'5\r\rQ\u001E\u0010ô\u00ADäéÍÊÕÄÍ¬¢´", ""), 191);
			_syncDataStore._x____xx_xxxx___x__xxx(job.__x_xxxxxx__x___xx__xx_x);
			// The delta flag is read before the exchange processor runs and is passed to it as its
			// second argument.
			bool isDeltaBeforeProcessing = job._x_xx_x_xx_xx__x___xxxx == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x.Delta;
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("ÓøþûúÕÞÝÕ¥", ""), 196);
			_exchangeProcessor.__x_xx_x__x___xxxx__x_x((IDataExchangeJob)job, isDeltaBeforeProcessing, true);
			// The flag is read again after processing, so the engine gets the job's mode as it
			// stands then, even if the processor changed it.
			bool isDelta = job._x_xx_x_xx_xx__x___xxxx == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__x__x_x_x__xxxx__xx__x.Delta;
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("KEFJL\u001C7%q12\u0016\u0002\u0006\u000F¬©ÚøüñÕÃßûè", "õL\u0091E\\\u008EjÒAXØ") + $"{job._x_xx_x_xx_xx__x___xxxx}" + Decode("\u0095Ï«¥¤´»¶\u009F\u009B\u0098fyb\\zJH@R-'#m~", "|ö*\u0018»¨£\u009F°ö") + $"{isDelta}", 201);
			// Progress and error callbacks are the private handlers below: progress is ignored,
			// and any error throws out of this call.
			_syncEngine.______x__x__x__xxxxx___(job, isDelta, syncOptions, null, OnProgress, OnError);
		}

		/// <summary>
		/// Builds a merge request for the job with an empty Guid list and returns the merge
		/// service's result directly. False is passed as the flag, and the progress callback
		/// discards every message and value.
		/// </summary>
		public _xx__x__xxx___xxx__xxx_ _xx_x_xxx___xxxxx__xx___(ISyncJob job)
		{
			__xxxxx__xxxxx_____x___ request = __xxxxx__xxxxx_____x___.__xx_x_xxx_x_xxxxx_xx_xx(job, new List<Guid>());
			return _mergeService.____xxxxx_x____xxxxx__xx(request, false, (string message, double progress) =>
			{
			});
		}

		/// <summary>
		/// Hands the job to the sync engine with the same callbacks as the main run, so an engine
		/// error surfaces here as an exception.
		/// </summary>
		public void _x____x__xx_x_______x___(ISyncJob job)
		{
			_syncEngine._x_______x______x_xx_xxx(job, OnProgress, OnError);
		}

		/// <summary>
		/// Deliberately empty: item, state and counts from the engine are discarded.
		/// </summary>
		private void OnProgress(Guid itemId, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x___xxx_xx_x__xxx___xx_ state, int current, int total)
		{
		}

		/// <summary>
		/// Any error the engine reports is turned into a plain Exception with a fixed decoded
		/// message; the error object's contents are not included.
		/// </summary>
		private void OnError(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x__xxx__xxxx__x__xxxxxx error)
		{
			throw new Exception(Decode("\u0086¦§¹¹\u0087Ê\u0085\u0097 n`fyQ^\u0011WMf8$?\u0003\u001D\u0015W\u001BëøúîØ", "\u0087<2Ê=M>"));
		}

		/// <summary>
		/// Imports one data file in two passes: first it counts lines and records the count in the
		/// store, then it streams the file through a line processor that writes into the store
		/// under the given kind.
		/// </summary>
		private void ImportDataFile(IDataExchangeJob job, string fileName, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x kind)
		{
			// The stopwatch covers both passes, so the first log shows counting time and the last
			// shows the total.
			Stopwatch stopwatch = Stopwatch.StartNew();
			long lineCount = 0L;
			try
			{
				using Stream countStream = _syncDataStore.___x___x_xx_xxxxxx__xxx_(job.__x_xxxxxx__x___xx__xx_x, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x._xxxxx_______x_x__x__xxx, fileName, FileAccess.Read, 0L, 0L);
				// Counting uses its own stream, separate from the import stream opened below.
				lineCount = WelreLio.__x__x_xx_xx_xx___x__x_._x___xxxx______xx_x_xx__._xx_xx___x____x_xx_x_(countStream);
			}
			catch (Exception ex)
			{
				// If counting fails, the warning is logged and lineCount stays 0, which is still
				// passed to the store on the next line.
				_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Warn, job, Decode("ìÈÔÛµ¸ºµ\u008FÈ\u008C\u009E\u0098fgztF\u0008IYOd?=-\u0001\u000BN\0\u0012ùãáèúÂ\u008DÇÒ¸¬ê÷", "¹dCH\u009D$¦ßé4\u0017ÒÈpÝ\u009F") + $"{ex}", 243);
			}
			_syncDataStore._xxx_______x__x_xx____(job.__x_xxxxxx__x___xx__xx_x, kind, lineCount);
			// The count is formatted with N0 and the elapsed time with the constant format c, for
			// example 12,345 lines and 00:00:01.2500000.
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("", "") + $"{lineCount:N0}" + Decode("", "") + $"{stopwatch.Elapsed:c}", 247);
			using (Stream sourceStream = _syncDataStore.___x___x_xx_xxxxxx__xxx_(job.__x_xxxxxx__x___xx__xx_x, WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xxxx__x____xx___xx_xx_x._xxxxx_______x_x__x__xxx, fileName, FileAccess.Read, 0L, 0L))
			{
				using Stream bufferedSource = new BufferedStream(sourceStream, 10000);
				// The processor is given four callbacks: one stores each line under the job's id
				// and kind; one opens a named write stream for that kind, wrapped in a 10000-byte
				// buffer; one answers false for every name and timestamp; and one logs its
				// messages as Info.
				WelreLio.__x__x_xx_xx_xx___x__x_._x___xxxx______xx_x_xx__.__x_xx__x___xx_____xx_x_(bufferedSource, delegate(string line)
				{
					_syncDataStore._xxxxxx_x_x___xxxxxxxxx(job.__x_xxxxxx__x___xx__xx_x, kind, line);
				}, (string name) =>
				{
					try
					{
						// The read side of this import uses one fixed kind constant, while written
						// streams go under the kind passed in.
						return new BufferedStream(_syncDataStore.___x___x_xx_xxxxxx__xxx_(job.__x_xxxxxx__x___xx__xx_x, kind, name, FileAccess.Write, 0L, 0L), 10000);
					}
					catch (Exception)
					{
						_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Error, job, Decode("\u001667\t\t\u0017Zõç¯ñøÐ\u008BÁÍ²¢¯¸ü\u0085\u0085\u0083ØwugauMM\u0011LPf+=7\u0007I", "") + name, 261);
						// The failure is logged as Error and rethrown, so a write stream that
						// cannot be opened aborts the whole import.
						throw;
					}
				}, (string name, DateTime timestamp) => false, delegate(string message)
				{
					_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, message, 267);
				});
			}
			_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Info, job, Decode("\u0004 >>-\r\t\u0017Zôæÿ÷þÏÂÜÞîç\u008B¹½\u0093\u0099\u0094\u009C r`e}@A\u0011LV+(n{", "\u0098oÞ[qó»") + $"{stopwatch.Elapsed:c}", 270);
		}

		/// <summary>
		/// Moves the job's common sync point to a new time. CommonSyncPointId must have a value,
		/// because reading Value on an empty nullable throws InvalidOperationException before
		/// anything changes.
		/// </summary>
		public void ___xxx______________xx__(IDataExchangeJob job)
		{
			using WelreLio._xx__xx__x_x_x___x__xxx_._xxxxxxxxx_xxx__xxx__x.___x_x_x__x_____xx_xxxx context = _connectionManager.__xxx_x___xxx_xx___xx(job._x__x_x_xxxxxxxxxxxxx__x);
			WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.________xxx___xxx_x____x syncPoint = context._xxxxxxxxx_xx_xxxx_x_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.________xxx___xxx_x____x>(job._xxx___xx__xx_xxxx_xx__x.CommonSyncPointId.Value);
			syncPoint._x_xx_xxx_x__xx_xxxxxxx = job._xxx___xx__xx_xxxx_xx__x.NewSyncPointDateTime;
			// The two boolean flags are passed unchanged to the context's update call, and the
			// following call on the same context runs before the using disposes it.
			context._xxx_xxx_xxx__x___xx_xxx<WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.________xxx___xxx_x____x>(syncPoint, true, false);
			context._xx_____xxx____xxx_x_x__();
		}

		/// <summary>
		/// Passes the job's id to a store method unless a static flag is set. A failure is logged
		/// as Error, together with the id and the exception, and is not rethrown.
		/// </summary>
		public void __xx_____xxx_xxxx_xx_xx(IDataExchangeJob job)
		{
			if (!__xx_x_____x_x_xx_x___x._x_xx_xx_x__x___xx_xxx__)
			{
				try
				{
					_syncDataStore.__x__x_x__xxxx_xxxxx_xxx(job.__x_xxxxxx__x___xx__xx_x);
				}
				catch (Exception ex)
				{
					_logger._x___x_xx___xx___x_xx__x(WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___xx_x_x_xxx_xxx__xx_x_.Error, job, Decode("\u001B\u001D\u000F\u0016\nõáàø½ÓÃÛÕ¥çª°°\u0086\u009E\u0098\u0096g'}lr@\n[W]f\u0016", "ø\u0095\u00996¯ºR") + $"{job.__x_xxxxxx__x___xx__xx_x}" + Decode(" ¾«", "") + $"{ex}", 292);
				}
			}
		}

		/// <summary>
		/// Turns a stored string back into text by XOR with a rolling key derived from the first
		/// four characters of key.
		/// </summary>
		private static string Decode(string value, string key)
		{
			// The four character codes are added and cast to char, so a sum above 65535 wraps
			// around.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				// The % binds tighter than ^, so each character is XORed with (seed + index * 7) %
				// 255; for example, with seed 100 and index 2 the mask is (100 + 14) % 255 = 114.
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}
	}
}
