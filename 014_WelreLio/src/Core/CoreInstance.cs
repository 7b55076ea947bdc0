/*
 * Wraps one hosted instance from construction to disposal. The constructor builds the session from
 * the instance id and host settings. Start connects the message broker, retrying on transient
 * errors. It then launches a client, but only in the two Vulcan host modes and only when a startup
 * command has been set, and it registers the session for monitoring when the session asks for it.
 * Dispose always disposes the broker, and an instance disposed before Start is logged as
 * abandoned.
 */
using System;
using System.Threading;
using WelreLio.Core.Hosting;
using WelreLio.Core.Queuing;
using WelreLio.Core.Launching;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    public class CoreInstance : IDisposable
    {
        /// <summary>
        /// One logger shared by every instance; its name is produced by Decode when the type is
        /// first used.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode(")ìîÐëÁÎÀ\u009Bÿ¬¸´ö\u009D\u0094\u008C\u009D\u0095WxpvlGN@R-'", "ø°\u008DF>\u0098\\"));
        private readonly HostMode _mode;
        private readonly ClientLauncher _launcher;
        /// <summary>
        /// Set before the broker connects, so an instance whose Start threw still counts as started
        /// and Dispose will not report it as abandoned.
        /// </summary>
        private bool _started;
        private bool _abandoned;

        public MessageBroker Broker { get; }

        public LaunchCommand StartupCommand { get; private set; }
        public CoreSession Session { get; private set; }
        public InstanceInfo Info { get; private set; }

        /// <summary>
        /// Reads through Info, so Info must be non-null for this to work.
        /// </summary>
        public Guid InstanceId => Info.Id;

        public CoreInstance(HostMode mode,
            InstanceInfo info,
            ClientLauncher launcher,
            HostSettings settings,
            MessageBroker broker)
        {
            _mode = mode;
            Info = info;
            _launcher = launcher;
            Session = CoreSession.Create(
                info.Id, settings);
            Broker = broker;
        }

        public void SetStartupCommand(string fileName, params string[] args)
        {
            // The first command wins; later calls are ignored until ClearStartupCommand sets it
            // back to null.
            if (StartupCommand != null) return;
            StartupCommand =
                new LaunchCommand(fileName, args);
        }

        private static string Decode(string data,
            string key)
        {
            // Only the first four key characters are used. Their sum, wrapped to 16 bits, is the
            // seed, and a key shorter than four characters makes this indexing throw.
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        public void AddStartupArguments(string argument, params string[] args)
        {
            // Must follow SetStartupCommand, because StartupCommand is null until then.
            StartupCommand.AddArguments(argument, args);
        }

        public void ClearStartupCommand() => StartupCommand = null;

        public void Start()
        {
            if (_started)
                throw new InvalidOperationException(Decode(
                    "þ¥¥¼¶\u0094Ç\u008D\u009A\u0091ibf9A\u0007lG]*$q,-\u0007\u0003\u0007\u001Aáýùøð\u0085ØÛÛµè§·®Ä\u008A\u009E\u008Bdiko=FNWW`$!81\n\u001E\u0005\u001D\u001B¨",
                    "Ç\rpxö\u0006U"));
            _started = true;
            // Counts failed connection attempts. With 5 retries and a doubling delay, failures
            // sleep 100, 200, 400, 800 and 1600 ms; the sixth failure pushes the count to 6 and is
            // rethrown, so there are six attempts in all.
            int e = 0;
            int maxRetries = 5;
            int delay = 100;

            while (true)
            {
                try
                {
                    Broker.Connect();
                    break;
                }
                catch (Exception ex) when (ExceptionUtil.IsTransient(ex))
                {
                    Log.Warn(LogText.Format(
                        Decode("", "ßÜ\u001C¢") + $"{maxRetries - e}" +
                        Decode("", "\u0095\u008EJô¬\u000B")), 78);
                    e++;
                    if (e > maxRetries) throw;
                    Thread.Sleep(delay);
                    delay *= 2;
                }
                catch (Exception)
                {
                    // Errors that are not transient are rethrown on the first attempt, with no
                    // wait.
                    throw;
                }
            }

            // The command is set up before Start, so it must be in place by now to be launched.
            if (StartupCommand is not null &&
                _mode is HostMode.VulcanServer or HostMode.VulcanClient)
                _launcher.Launch(Info, StartupCommand);

            if (Session.RequiresMonitoring())
                SessionMonitor.Register(new SessionMonitorEntry(Session));
        }

        private void MarkAbandoned()
        {
            Log.Info(LogText.Format(
                Decode(
                    "Wc\u007FvHFH\u0016_%(9y\"\u0015\u000F\u001C\u0012×øðöìÇÎÀÒ\u00AD§ðúþ",
                    "Åç²¤\u000C\u001F¢\u0089Ó*o") + $"{Session.Name}" +
                Decode(
                    "=:r\\NUV~A",
                    "\u0096<½\u0082\u000C") + Environment.StackTrace), 100);

            // A second Dispose on a never-started instance lands here and only logs a warning.
            if (_abandoned)
            {
                Log.Warn(LogText.Format(
                    Decode(
                        "ßÂÄß×Ëæ\u009F»·\u008E\u008B\u0091\u0094\u0095*-uwPLQSGe><6\r\r\u000BV\u001Fåèù¸",
                        "\u0001#¸¿8/«")), 103);
                return;
            }

            _abandoned = true;
        }

        public void Dispose()
        {
            // Runs on every Dispose call, whether or not Start succeeded.
            if (!_started) MarkAbandoned();
            Broker.Dispose();
        }
    }
}
