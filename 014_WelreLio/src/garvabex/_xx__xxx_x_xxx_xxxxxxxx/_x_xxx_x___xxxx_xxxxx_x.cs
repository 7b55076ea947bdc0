/*
 * Coordinates one sync job for a brain: checking whether an id already exists in its database,
 * validating and extracting the job's archive into store areas, planning the job, running it, and
 * keeping the sync point in step. Database work opens a BrainDatabaseContext from the connection
 * manager per call and disposes it at the end of the using block, so no connection is held between
 * calls. ___xx_xx_xxxxx____x__x drives the main path: validate the archive, extract it through
 * ExtractArchive, call the store with the job id, let the planner decide delta or full, then hand
 * the job to the runner with OnProgress and OnError as callbacks. Most failures are logged through
 * _logger and swallowed, except those raised by OnError or by the write-stream factory inside
 * ExtractArchive.
 */
namespace WelreLio.garvabex._xx__xxx_x_xxx_xxxxxxxx
{
 public sealed class _x_xxx_x___xxxx_xxxxx_x
 {
  private readonly _xxx____x__x__x___x__x_x _messenger;
  private readonly ____x__x_x_xx_xx_x____x_ _syncPlanner;
  private readonly _x_xxx__xxx_xxx__xxxx _syncRunner;
  private readonly _x__xx_x_xxx_xx_xxxx_ _analyzer;
  private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.IBrainDataConnectionManager _connectionManager;
  private readonly WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ISyncDataStore _syncDataStore;
  private readonly IDataExchangeLogger _logger;
  private readonly INativeCoreUtilities _nativeCoreUtilities;
  private readonly _x________xxxx_x_x_x__x _configuration;
  private System.DateTime _lastCheckTime = System.DateTime.MinValue;
  private long _lastSize = -1;
  private long _sizeLimit = 500000000000;
  private long _checkInterval = 5000;

  /// <summary>
  /// Stores every dependency as given, without null checks, and builds the job logger from the
  /// provider.
  /// </summary>
  public _x_xxx_x___xxxx_xxxxx_x(_xxx____x__x__x___x__x_x messenger, ____x__x_x_xx_xx_x____x_ syncPlanner, _x_xxx__xxx_xxx__xxxx syncRunner, _x__xx_x_xxx_xx_xxxx_ analyzer, WelreLio.garvabex.__x___xx____xx__x_xxx_xx.IBrainDataConnectionManager connectionManager, WelreLio.garvabex.__x___xx____xx__x_xxx_xx.ISyncDataStore syncDataStore, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeCoreUtilities, _x________xxxx_x_x_x__x configuration)
  {
   _messenger = messenger;
   _syncPlanner = syncPlanner;
   _syncRunner = syncRunner;
   _analyzer = analyzer;
   _connectionManager = connectionManager;
   _syncDataStore = syncDataStore;
   _nativeCoreUtilities = nativeCoreUtilities;
   _configuration = configuration;
   // The logger name is produced by Decode at construction, so the same logger instance serves
   // every later call on this object.
   _logger = loggerProvider.___xx__xx___xx_xxx__x_x_(Decode("NIMmD\\-%|\u001A\u000F\u0015\u000B[8âþðÝçÅÅÕÕ¥¬þ\u0084§\u008B\u008F¿\u0095e`s", ""));
  }

  /// <summary>
  /// Opens a connection for the brain and probes ten entity types in a fixed order, returning true
  /// at the first type that reports the id. It returns false only after all ten probes miss. The
  /// connection is disposed on every return path by the using block.
  /// </summary>
  public bool ____xxxx__xx_x__xxx____x(__xx_xx___xx__x_xxx____x brain, _xxxxxx_x_______x__xxx_ id)
  {
   using (WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext connection = _connectionManager.__x____xxx____xx__x___xx(brain))
   {
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx___xx_x_xxxx__x_x_>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx__x_x_xx___x__x_>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__.___x__x__xxxx_xxx___x_x_>(id)) { return true; }
    if (connection._xxx___x_x__x_xxx____xx<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxxxxx____xx__x_xxxxx_>(id)) { return true; }
    return false;
   }
  }

  /// <summary>
  /// Reverses a character-level XOR: the seed is the sum of the key's first four characters, cast
  /// to char so it wraps at 65536. Each character at index i is XORed with (seed + i * 7) % 255,
  /// because % binds tighter than ^. For example, with a seed of 100, index 2 is XORed with 114 and
  /// index 30 with 310 % 255 = 55. Applying the same key twice gives back the input.
  /// </summary>
  private static string Decode(string text, string key)
  {
   char seed = (char)(key[0] + key[1] + key[2] + key[3]);
   char[] chars = text.ToCharArray();
   for (int i = 0; i < chars.Length; i++)
   {
    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
   }
   return new string(chars);
  }

  /// <summary>
  /// Asynchronous counterpart of the check above, awaiting each probe in turn, so the ten queries
  /// run one after another and stop at the first hit.
  /// </summary>
  public async System.Threading.Tasks.Task<bool> ____x_xxx__x_x_x_x__x(__xx_xx___xx__x_xxx____x brain, _xxxxxx_x_______x__xxx_ id)
  {
   using (WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext connection = _connectionManager.__x____xxx____xx__x___xx(brain))
   {
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__xxx__xxxxxxx_x>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx_____x_xxxx__xxxx__>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x___x_x_x__xxx_xx>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__._x_x_x_x_x__x___x_xxx__x>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__.___xx___xx_x_xxxx__x_x_>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__._x_____x__x_x______xxxxx>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__.__xxx__x_x_xx___x__x_>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__.___x__x__xxxx_xxx___x_x_>(id)) { return true; }
    if (await connection.__xxxx_______xx___xxx__x<WelreLio.garvabex._x____x___x__x__xx_xx__._xxxxxxx____xx__x_xxxxx_>(id)) { return true; }
    return false;
   }
  }

  /// <summary>
  /// Builds a new sync point from the job's fields and its NewSyncPointDateTime, then adds and
  /// commits it on the job's brain connection.
  /// </summary>
  public void ___xx___x_x____x____x__x(ISyncJob job)
  {
   using (WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext connection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
   {
    try
    {
     WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx syncPoint = WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx._x____x_xxxxxx_xxx_x__x(job._x____x_xx__xxxx___x___, job.__x__x_xx___x_____xxx_xx, job.__xx_xxxxxx_x______x__.NewSyncPointDateTime);
     connection.___x___xxxxx__x_x_xx___x<WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx>(syncPoint);
     // The commit must follow the add, or the new sync point would be lost when the connection is
     // disposed.
     connection.___x___xx______x__x____x();
     _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("", "") + $"{syncPoint.CreationDateTime}" + Decode("\u0018", ""), 157);
    }
    catch (System.Exception)
    {
     _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, Decode("", "\u009Cn®áÅ×@") + $"{job._x____x_xx__xxxx___x___}" + Decode("", "¦°òùy¥ñ n"), 161);
    }
   }
  }

  /// <summary>
  /// Main processing path for a job. Archive validation only logs what it finds and never stops the
  /// run. isFullPackage chooses which areas are extracted, and options goes unchanged to the
  /// runner.
  /// </summary>
  public void ___xx_xx_xxxxx____x__x(ISyncJob job, bool isFullPackage, bool includeAttachments, _xx____x____xxx__x_xx_ options)
  {
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("ÓÿûÆÇÚÔ¦è©¹¯Ä\u0087\u009D\u0097f(\u007FwiLX", "\u0084ü'ç\u009DÏ? "), 168);
   bool wasDelta, isDelta;
   try
   {
    // Opens the job's archive read-only and passes it, together with a value from the store, to a
    // checker that yields one string per issue. Each issue becomes a warning.
    using (System.IO.Stream stream = _syncDataStore.__x__x__x__x_xx_xx_x_x_(job._x____x_xx__xxxx___x___, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.__x___x_x_x___x______x, System.IO.FileAccess.Read, 0, 0))
    {
     foreach (string issue in WelreLio._x__x____xx___x__x_xx_x_._xx___x_xxxx_xx_x_xx____._____x__x__xx_x_xxxx_x_(stream, _syncDataStore._x__x__xx___x_____x_xxx_()))
     {
      _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, Decode("MayIAYS\u001D\"\"><@\u0017\u000F\u0001\u0014£ãâ¸ëÉÂ\u0094×\u00AD§·÷ª\u008AÌ\u0096\u0082v{qtj\u001F\u000C", "Ý%à(\u0082éï\u0081{") + issue, 175);
     }
    }
   }
   catch (System.Exception ex)
   {
    _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, Decode("y;)4(+\u000F\u0002\u001A[ãýäòóÕØÚÔ¦è»¹ý\u0087\u0083\u0097\u009Aj(iyo\u0004G]W'g>4(\u000B\u0019KX", "MÀÂk\u0015e") + $"{ex}", 181);
   }
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("", "\\bÇÌ\u009D{w¶MúE¥"), 184);
   // A non-full package extracts the folder into a single area. A full package extracts the same
   // folder into a different area, optionally extracts a second folder into an attachments area,
   // and only then sends a message through _messenger.
   if (!isFullPackage)
   {
    ExtractArchive(job, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.__x___x_x_x___x______x, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._xx_x__x_____x_xxx____x);
   }
   else
   {
    ExtractArchive(job, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x.__x___x_x_x___x______x, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x____xx______x__x__xxx_);
    if (includeAttachments)
    {
     ExtractArchive(job, WelreLio.garvabex.__xxxxxxx____x_xx_x_._xx__x_____x____xxx_x._x__xx_xxxx_____xx___xx, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_._x__x_xx___x_xxx_x_xx_x);
    }
    _messenger._x________x_xxx___xxx__x(new __xxx___x__xxx___xx_x(job, isFullPackage));
   }
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("øÝÓÍ¥¹»·\u0087Ç\u0088\u009A\u008E${`vCB]FU--", "¶»Éljk\u001A¥"), 201);
   // Runs after every extraction has finished, with the job id as its only argument.
   _syncDataStore._xx___xx_x__x_xx_xx_x_x(job._x____x_xx__xxxx___x___);
   // wasDelta is read before the planner runs because the planner can change the job's kind. The
   // value read afterwards, isDelta, is what the runner receives.
   wasDelta = job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Delta;
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("ÉÒÈÍÐÏ°£¿¿", "BVL´'3\u00862"), 206);
   _syncPlanner.__x_xxx___xxxx______x_x_((IDataExchangeJob)job, wasDelta, true);
   isDelta = job.__xxx___x____x___x_xx_x_ == WelreLio.garvabex._x____x___x__x__xx_xx__._x___xx_xxx__xxx_x__xx__.Delta;
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("", "") + $"{job.__xxx___x____x___x_xx_x_}" + Decode(";QA_BR!\u001C!5\u0002\r\u001C\u00059áç÷íÉÈÀÆ\u0086ã", "") + $"{isDelta}", 211);
   // No cancellation token is passed, so this run cannot be cancelled from here. OnError throws,
   // so any error the runner reports through it comes back as an exception.
   _syncRunner._xxx__xxx_x_x_x___x_____(job, isDelta, options, default(System.Nullable<System.Threading.CancellationToken>), new System.Action<System.Guid, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__, int, int>(OnProgress), new System.Action<WelreLio.garvabex._x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__>(OnError));
  }

  /// <summary>
  /// Builds an analysis request for the job with an empty Guid list and runs the analyzer with
  /// false and a progress callback that ignores every update. The analyzer's result is returned
  /// unchanged.
  /// </summary>
  public ___xx_xxxxxx_x___xx_xx ____xxxx___xxxxx_x_xxxx_(ISyncJob job)
  {
   _x___xxxx__xx_____x_x_x_ request = _x___xxxx__xx_____x_x_x_._xxx_x____xx_xxxx___x_(job, new System.Collections.Generic.List<System.Guid>());
   return _analyzer._xxxxx__x_xx_x_x_x_xxx_(request, false, new System.Action<string, double>((string message, double progress) => { return; }));
  }

  /// <summary>
  /// Hands the job to the runner's second entry point with the same progress and error callbacks
  /// used by the main path.
  /// </summary>
  public void _x__x_x_____x_x_x_x__x_(ISyncJob job)
  {
   _syncRunner.___x__x_x_x_xxx_xx_x_xxx(job, new System.Action<System.Guid, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__, int, int>(OnProgress), new System.Action<WelreLio.garvabex._x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__>(OnError));
  }

  /// <summary>
  /// Progress reports are accepted and ignored.
  /// </summary>
  private void OnProgress(System.Guid id, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx__x_xxxxxx_xxx__x__ kind, int current, int total)
  {
  }

  /// <summary>
  /// Converts any reported error into an exception whose message comes only from a fixed decoded
  /// string. The error argument is not read.
  /// </summary>
  private void OnError(WelreLio.garvabex._x____x___x__x__xx_xx__._x___x__xxx_xx_x____xx__ error)
  {
   throw new System.Exception(Decode("Ao|pFN\u0011LPf$:(\u0007\u001B\u0004W\u0011÷¬æêÅÉÛÓ\u009D¡¥¦°\u0094\u009E", "ýé¯oåÙ0B¥é"));
  }

  /// <summary>
  /// Extracts one archive folder into a store area in two passes over freshly opened streams: a
  /// first pass counts entries, a second writes them. A new stream is opened for the second pass
  /// because the first one is already consumed.
  /// </summary>
  private void ExtractArchive(IDataExchangeJob job, string folder, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_ area)
  {
   // The stopwatch runs across both passes, so the final log includes the counting time.
   System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
   long entryCount = 0;
   try
   {
    using (System.IO.Stream countStream = _syncDataStore.__x__x__x__x_xx_xx_x_x_(job._x____x_xx__xxxx___x___, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx, folder, System.IO.FileAccess.Read, 0, 0))
    {
     // If counting fails, the warning is logged and entryCount stays 0. That 0 is still recorded
     // for the area before extraction starts.
     entryCount = WelreLio._x__x____xx___x__x_xx_x_._xx___x_xxxx_xx_x_xx____._xx_x_x__xx_xx___xx_x_xx(countStream);
    }
   }
   catch (System.Exception ex)
   {
    _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Warn, job, Decode("Pd@OALV)#t8\n\u000C\u0013\u001C\u0017ëë³üÎÚ\u008FÂÒ°ª¾ù\u0095\u0089\u0094\u009C\u008Ctnv9SNTP\u0006c", "i\u007F/ü¤¢|") + $"{ex}", 253);
   }
   _syncDataStore.___xxxx_x__xx___x_x_xxxx(job._x____x_xx__xxxx___x___, area, entryCount);
   // Elapsed time uses the "c" TimeSpan format, for example 00:01:05.1234567.
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("", "¸×\u008B®\u009Ct") + $"{entryCount:N0}" + Decode("ng\u000B9=\u0013\u0019\u0014\u001C_óãäúÁÂ\u0090Ã×¨©éú", "lá\u0099X\u0007©à¸¼ÄÇ3") + $"{stopwatch.Elapsed:c}", 257);
   using (System.IO.Stream archiveStream = _syncDataStore.__x__x__x__x_xx_xx_x_x_(job._x____x_xx__xxxx___x___, WelreLio.garvabex._x____x___x__x__xx_xx__.___x_xxx_x___x__x_xxxx_.__x______x___xxx__x___xx, folder, System.IO.FileAccess.Read, 0, 0))
   {
    // A 10000-byte buffer wraps the archive stream. Each output stream opened for an entry gets a
    // buffer of the same size.
    using (System.IO.Stream bufferedStream = new System.IO.BufferedStream(archiveStream, 10000))
    {
     WelreLio._x__x____xx___x__x_xx_x_._xx___x_xxxx_xx_x_xx____.__x____x_xxxx_x__x__xxxx(bufferedStream, new System.Action<string>((string entryName) =>
     {
      // Records each entry name against the area as the extractor reports it.
      _syncDataStore._x_x__x__x_xx_xx___xxxxx(job._x____x_xx__xxxx___x___, area, entryName);
      return;
     }), new System.Func<string, System.IO.Stream>((string path) =>
     {
      try
      {
       // Opens a write stream in the target area for the entry path. Unlike the other failures in
       // this class, an error here is logged and rethrown, which ends the extraction.
       return new System.IO.BufferedStream(_syncDataStore.__x__x__x__x_xx_xx_x_x_(job._x____x_xx__xxxx___x___, area, path, System.IO.FileAccess.Write, 0, 0), 10000);
      }
      catch (System.Exception)
      {
       _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Error, job, Decode("", "ö&|ô'\u008B") + path, 271);
       throw;
      }
     }), new System.Func<string, System.DateTime, bool>((string path, System.DateTime modified) => { return false; }), new System.Action<string>((string message) =>
     {
      _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, message, 277);
      return;
     }));
    }
   }
   _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Info, job, Decode("þÖ¨¤§³\u0087\u008DÐ\u0082\u0090vlwpKGW\u0019\u001E\0 2*\u0012\r\u000BV\u0008êûóúË\u0087ÚÜÑ¦ðñ", "\u001E<$:") + $"{stopwatch.Elapsed:c}", 280);
  }

  /// <summary>
  /// Loads the job's common sync point and moves its timestamp to NewSyncPointDateTime, then
  /// updates and commits it. CommonSyncPointId.Value throws InvalidOperationException when the id
  /// is null, so the job must carry one.
  /// </summary>
  public void _x_____x______x__xx__x_(IDataExchangeJob job)
  {
   using (WelreLio.garvabex.__x___xx____xx__x_xxx_xx.BrainDatabaseContext connection = _connectionManager.__x____xxx____xx__x___xx(job.__xx______xxxx_x_____x_x))
   {
    WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx syncPoint = connection.__x_x_xx_____xx_x____x<WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx>(job.__xx_xxxxxx_x______x__.CommonSyncPointId.Value);
    syncPoint._x____xxxx_xx_xx__x = job.__xx_xxxxxx_x______x__.NewSyncPointDateTime;
    // The update is called with the flags true and false. Committing next makes the change durable
    // before the connection is disposed.
    connection._x____xxxxxx____xxxxx___<WelreLio.garvabex._x____x___x__x__xx_xx__._xx_xxx_x_x____x_x_x__xx>(syncPoint, true, false);
    connection.___x___xx______x__x____x();
   }
  }

  /// <summary>
  /// Calls the store with the job id only when the static flag is false. A failure there is logged
  /// as an error with the job id and the exception text, and is not rethrown.
  /// </summary>
  public void _xx___xxx__x_x_xxx____xx(IDataExchangeJob job)
  {
   if (!__xxxxxx__x_x___xx__x_xx._xx___x_x____x_x_x___x)
   {
    try
    {
     _syncDataStore.___xxxxxxx_x____x___x_xx(job._x____x_xx__xxxx___x___);
    }
    catch (System.Exception ex)
    {
     _logger.__x__x___x_x_x_xxx__x_xx(WelreLio.garvabex._x____x___x__x__xx_xx__._____x_x_x_xxxx_xxxxx__x.Error, job, Decode("e_MPL7#>6\u007F\u0011\u0005\u001D\u0017ç©ôòòÀØÚÔ¦è¼¯³\u0087Ë\u0098\u0096c(T", "Úªñ¨\"ð") + $"{job._x____x_xx__xxxx___x___}" + Decode("(F£", "¿\u0011OU.Jà«") + $"{ex}", 302);
    }
   }
  }
 }
}
