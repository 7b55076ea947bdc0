/*
 * Coordinates start-up and shutdown of a tool's core. The constructor stores the tool type,
 * settings, runtime and monitoring service and creates a session from the settings' Guid.
 * Initialize creates the database service on first use. Start launches the runtime with retries,
 * then may start connection monitoring and a session watchdog. Start may run only once per
 * instance, and Dispose disposes the runtime on every call.
 */
using System;
using System.Threading;
using WelreLio.Core.Base;
using WelreLio.Core.Connection;
using WelreLio.Core.Services;
using WelreLio.Sys;
using WelreLio.Sys.Log;
namespace WelreLio.Core;

public class Bootstrapper : IDisposable
{
    private readonly WelreLio.Core.Connection.ToolType _Tool;
    private readonly WelreLio.Core.Services.ConnectionMonitoringService _ConnectionMonitoringService;
    /// <summary>
    /// Set by Start before the runtime is launched, so even a failed Start blocks a second call.
    /// </summary>
    private bool _IsInitialized;
    private bool _Disposed;
    public Guid ToolHandle => Settings.Guid;
    public CoreRuntime Runtime { get; }
    public DataBaseService CoreDataBase { get; private set; }
    public ToolSession Session { get; private set; }
    public ToolSettings Settings { get; private set; }
    public Bootstrapper(ToolType tool, ToolSettings settings, ConnectionMonitoringService connectionMonitoringService, CoreConnectionStatus coreConnectionStatus, CoreRuntime runtime)
    {
        _Tool = tool;
        Settings = settings;
        _ConnectionMonitoringService = connectionMonitoringService;
        Session = ToolSession.Create(settings.Guid, coreConnectionStatus);
        Runtime = runtime;
    }
    
    /// <summary>
    /// Creates the database service only when none exists, so repeated calls keep the first path
    /// and arguments until ResetDataBase clears it.
    /// </summary>
    public void Initialize(string dataBaseActivePath, params string[] args)
    {
        if (CoreDataBase == null)
        {
            CoreDataBase = new WelreLio.Core.Services.DataBaseService(dataBaseActivePath, args);
        }
    }
    
    /// <summary>
    /// Needs Initialize to have created CoreDataBase first; otherwise the call hits a null
    /// reference.
    /// </summary>
    public void InitializeDataBase(string dataBaseActivePath, params string[] args)
    {
        CoreDataBase.InitializeDataBase(dataBaseActivePath, args);
    }
    
    private static string Decode(string value, string seed)
    {
        char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
        var encryptedChars = value.ToCharArray();
        for (var i = 0; i < encryptedChars.Length; i++)
        {
            encryptedChars[i] = (char)(encryptedChars[i] ^ ((key + (i * 7)) % 255));
        }
        return new string(encryptedChars);
    }

    /// <summary>
    /// Drops the reference without disposing it, so the next Initialize builds a new service.
    /// </summary>
    public void ResetDataBase()
    {
        CoreDataBase = null;
    }

    public void Start()
    {
        if (_IsInitialized)
        {
            throw new InvalidOperationException(Decode("¹cg~xj\u0005O\\W,!;v<D)\0\u0018éé®áîÂÄÂÙÜ²¤»µÂ\u009D\u0098\u0096\u008A&euh\u0002H\\E[$(*z\u0003\r\n\u0018]çäÿôÉÓÚÐØí", ""));
        }
        _IsInitialized = true;
        // Transient failures are retried with a doubling delay: failures 1 to 5 sleep 100, 200,
        // 400, 800 and 1600 ms (3.1 s in total), and the sixth failure rethrows. Runtime.Start
        // therefore runs at most six times. Non-transient exceptions are not caught and leave at
        // once.
        int attempt = 0;
        int maxRetries = 5;
        int delay = 100;
        while (true)
        {
            try
            {
                Runtime.Start();
            }
            catch (Exception ex) when (ExceptionHelper.IsTransient(ex))
            {
                // Logs the remaining count before incrementing, so the warnings read 5, 4, 3, 2, 1
                // and then 0 on the failure that is rethrown.
                _Log.Warn(LogText.Format(string.Concat(Decode("", ""), $"{maxRetries - attempt}", Decode("", "")), Array.Empty<object>()), 87);
                attempt++;
                if (attempt > maxRetries)
                {
                    throw;
                }
                Thread.Sleep(delay);
                delay *= 2;
                continue;
            }
            break;
        }
        // Monitoring needs a database service to watch and runs only for the default tool type or
        // VulcanClient.
        bool startMonitoring = CoreDataBase != null;
        if (startMonitoring)
        {
            ToolType tool = _Tool;
            startMonitoring = tool == default(ToolType) || tool == ToolType.VulcanClient;
        }
        if (startMonitoring)
        {
            _ConnectionMonitoringService.Start(Settings, CoreDataBase);
        }
        // A watchdog is registered only for a session that is active at the end of start-up.
        if (Session.IsActive())
        {
            SessionMonitor.Add(new SessionWatchdog(Session));
        }
    }

    /// <summary>
    /// Logs the session id and the current stack trace. The _Disposed flag makes a second call log
    /// a warning and return without doing anything else.
    /// </summary>
    private void Release()
    {
        _Log.Info(LogText.Format(string.Concat(Decode("sGCZT*,r;\u0001\u0004\u0005U>ñëøöËÔÌÚÈ£ª¤¾±\u008BÌÞÚ", "cù³\u0010©·g\u009D"), $"{Session.Id}", Decode("\u000B\u000C`N +$lW", ""), Environment.StackTrace), Array.Empty<object>()), 109);
        if (_Disposed)
        {
            _Log.Warn(LogText.Format(Decode("t_+\"<.A:\0\u001A\u0011æêñò\u008C\u0087ÏÙÎ¦«µ¡ÿ\u0094\u0082\u0098\u0097fn1z~EF\u0015", "Í\u001DSøbb\u0081\\êÐ"), Array.Empty<object>()), 112);
            return;
        }
        _Disposed = true;
    }

    /// <summary>
    /// Release runs only when Start was never called, while Runtime.Dispose runs on every call,
    /// including repeated ones.
    /// </summary>
    public void Dispose()
    {
        if (!_IsInitialized)
        {
            Release();
        }
        Runtime.Dispose();
    }

    private static readonly ILogger _Log = LogFactory.GetLogger(Decode("wBTzM'$:u!\u0006\u0002\u0012PÇþòóÏüÝ×Ó·ª±\u00AD\u0089\u0088\u0080", "À\t\u001B>#È"));
}
