/*
 * Holds one client core's identity, session and queue connection, and drives its start-up and
 * shutdown. Callers may build a startup request before calling Start. Start then connects with
 * retries, sends that request to the server base for the two desktop client types, and launches a
 * session monitor when the session is active. Start may run only once, and Dispose closes the
 * connection, logging an error if Start never ran.
 */
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.WelreLioCore.Queue;
using WelreLio.WelreLioCore.Systems.Connection;
using WelreLio.WelreLioCore.Systems.ServerBase;

namespace WelreLio.WelreLioCore;

public class WMCore : IDisposable
{
    private readonly ClientType _clientType;
    private readonly CoreServerBase _serverBase;
    /// <summary>
    /// This is set before the first connect attempt, so a Start that throws still counts as started
    /// and cannot be called again.
    /// </summary>
    private bool _started;
    private bool _notStartedLogged;
    public Guid Id => Identity.Id;
    public QueueConnection Connection { get; }
    public StartupRequest StartupRequest { get; private set; }
    public CoreSession Session { get; private set; }
    public CoreIdentity Identity { get; private set; }

    public WMCore(ClientType clientType,
        CoreIdentity identity, CoreServerBase serverBase,
        ConnectionInfo connectionInfo, QueueConnection connection)
    {
        _clientType = clientType;
        Identity = identity;
        _serverBase = serverBase;
        Session = CoreSession.Create(Identity.Id, connectionInfo);
        Connection = connection;
    }
    
    /// <summary>
    /// Only the first call takes effect; later calls are ignored until ClearStartupRequest resets
    /// the request to null.
    /// </summary>
    public void SetStartupRequest([ISafe] string name, params string[] args)
    {
        if (StartupRequest == null)
        {
            StartupRequest = new StartupRequest(name, args);
        }
    }

    /// <summary>
    /// Call SetStartupRequest first, because this calls straight into the current request.
    /// </summary>
    public void AddStartupArgument([ISafe] string value, params string[] args)
    {
        StartupRequest.Add(value, args);
    }

    public void ClearStartupRequest()
    {
        StartupRequest = null;
    }

    public void Start()
    {
        if (_started)
        {
            throw new InvalidOperationException(Decode("", ""));
        }

        _started = true;
        // Allows up to six connect attempts. After each connection error the wait doubles from 100
        // ms, giving sleeps of 100, 200, 400, 800 and 1600 ms. The sixth failure, where i reaches
        // 6, is rethrown. The warning reports n - i attempts left, counting down from 5 to 0.
        var i = 0;
        const int n = 5;
        var delay = 100;
        while (true)
        {
            try
            {
                Connection.Connect();
            }
            catch (Exception ex) when (ex.IsConnectionError())
            {
                Log.Warn(string.Concat(Decode("", ""), n - i, Decode("", "\u0011×#Ø±\u0008")));
                i++;
                if (i > n) throw;
                Thread.Sleep(delay);
                delay *= 2;
                continue;
            }
            catch (Exception ex)
            {
                throw;
            }

            break;
        }

        if (StartupRequest != null && (_clientType is ClientType.WindowsClient or ClientType.VulcanClient))
        {
            _serverBase.SendStartupRequest(Identity, StartupRequest);
        }

        if (Session.IsActive())
        {
            BackgroundTasks.Run(new SessionMonitor(Session));
        }
    }

    private void LogNotStarted()
    {
        Log.Error(string.Concat(Decode("¿\u009B\u0097oc\u007F\u007F?DLWPb\u000B\"67\u000B8\u0001\u001BïûîõéÍÄÜ\u0099íç","ü¨\u008B¼M\u000B\u001B"), $"{Session.Description}", Decode("\u000F\u0008|B\\' hS","-?¹ú\u0005\u0083Õ"), Environment.StackTrace));
        // The error is logged on every call; repeat calls also add a warning.
        if (_notStartedLogged)
        {
            Log.Warn(Decode("", ""));
            return;
        }

        _notStartedLogged = true;
    }

    public void Dispose()
    {
        if (!_started)
        {
            LogNotStarted();
        }

        Connection.Dispose();
    }

    private static string Decode(string value, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
    
    private static readonly ILogger Log = LogManager.GetLogger(Decode("í¨¢\u008C§½\u008A\u0084ß»ouk;^QKXVk4,:(\u0003\n\u0004\u001E\u0011ë", ""));
}
