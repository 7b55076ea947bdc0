/*
 * Wires up and runs a node's core services. ContainerExtensions registers the in-memory queue and
 * cache and the other core services in a TinyIoC container. WelreLioAPI takes those services and a
 * host built from the app id and options. Callers Boot to create the security context, may
 * Configure or Reset it, then call Start once; Start initializes the services, binds security for
 * a remote locality and registers a background worker when the host has workers. Dispose disposes
 * the services in every case.
 */
using TinyIoC;
using System;
using WelreLio.Core.Configuration;
using WelreLio.Core.Library;
using WelreLio.Core.Main;
using WelreLio.Core.Security;
using WelreLio.Core.Services;
using WelreLio.Core.Services.InMemory;
using WelreLio.Storage;
using WelreLio.Sys.Logging;

namespace WelreLio.Core
{
    /// <summary>
    /// The **WelreLioAPI** class is the entry point for starting and stopping the core services.
    /// </summary>
    public class WelreLioAPI : IDisposable
    {
        static readonly ILogger _logger = Logger.CreateLogger(Namespace._sys);

        readonly Locality _locality;
        readonly SecurityBinder _securityBinder;
        /// <summary>
        /// _started stops a second Start call. _stopped is set only by _nack, and once it is set,
        /// later _nack calls only log a warning.
        /// </summary>
        bool _started = false;
        bool _stopped = false;
        public Guid Id => TheApp.Id;
        public CoreServices Services { get; }

        /// <summary>
        /// Sums the key's first four chars into one char, so the key must have at least four chars.
        /// Each char at index i is then XORed with (that sum + 7i) mod 255; for example, a sum of
        /// 100 at i = 2 gives a mask of 114. Running it twice with the same key returns the input.
        /// </summary>
        static string _decode(string encoded, string key)
        {
            var theKey = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((theKey + (i * 7)) % 255));
            }
            return new string(chars);
        }

        public SecurityContext TheSecurity { get; private set; }
        public NodeHost Host { get; private set; }
        public TheApp TheApp { get; private set; }

        public WelreLioAPI(Locality locality, TheApp theApp, SecurityBinder securityBinder, NodeOptions options, CoreServices services)
        {
            _locality = locality;
            TheApp = theApp;
            _securityBinder = securityBinder;
            Host = NodeHost.Create(theApp.Id, options);
            Services = services;
        }

        /// <summary>
        /// Boot.
        /// </summary>
        public void Boot(string api, params string[] args)
        {
            // Only the first Boot creates the context; later calls keep it until Reset sets it
            // back to null.
            if (TheSecurity == null)
            {
                TheSecurity = new SecurityContext(api, args);
            }
        }

        public void Configure(string api, params string[] args)
        {
            // Boot must run first; otherwise TheSecurity is null and this call throws.
            TheSecurity.Configure(api, args);
        }

        public void Reset()
        {
            TheSecurity = null;
        }

        public void Start()
        {
            if (_started) {
                throw new InvalidOperationException(_decode("ÆíýôÎÜ\u008FÕÒ©¦»\u00ADÀ\u0086Î·\u008Eeb|9TUO[O\")%10\u0008M\0\u0013ãý°ÿÿÖ\u008CÒÖ³\u00AD®²¤Ä\u0089\u0097\u009Co(lypIBFM%#`", "Ú(¶Ë\u008Eñ¨í"));
            }
            // The flag is set before initialization, so a Start that fails partway still counts as
            // started.
            _started = true;
            Services.Initialize();
            // Security is attached only when Boot has run and the locality is Remote.
            if (TheSecurity != null && _locality == Locality.Remote) {
                _securityBinder.Attach(TheApp, TheSecurity);
            }
            if (Host.HasWorkers())
            {
                BackgroundWorkers.Register(new NodeWorker(Host));
            }
        }

        void _nack()
        {
            // Logs the host name and the current stack trace, then records the stop only once.
            _logger.Info(LogEntry.Create(_decode("ÇóÏÆØÖØæ¯µ¸\u0089É²\u0085\u009Foc@iCGCV]1%<4AEO", "c@hBGCV]3A6'") + string.Format("{0}", Host.Name) + _decode("\u001B\u001C\u0010>0;4\\g", "´d\u008F\u008C°¨c>") + Environment.StackTrace, Array.Empty<object>()), 89);
            if (_stopped)
            {
                _logger.Warn(LogEntry.Create(_decode("\u0088³·\u008E\u0088\u009AÕ®kg~{ADE\u0019\u001C\"&#=>\u0002\u0014T\tíåüòú\u0085ÎÒÙªé", "·6Þþ"), Array.Empty<object>()), 92);
                return;
            }
            _stopped = true;
        }

        public void Dispose()
        {
            if (!_started)
            {
                // The logging path runs only when Start was never called; the services are
                // disposed either way.
                _nack();
            }
            Services.Dispose();
        }
    }

    public class CoreDependencies
    {
        public string KeysCache { get; set; }
        public String AESIv { get; set; }
        public string AESKey { get; set; }
        public string CrypticApplicationSeed { get; set; }
        public string StoragePath { get; set; }

    }

    public static class ContainerExtensions
    {
        public static void RegisterCoreServices(TinyIoCContainer container, CoreDependencies dependencies)
        {
            var resolver = new ContainerDependencyResolver(container);
            container.Register<IDependencyResolver>(resolver);
            container.Register<CoreDependencies>(dependencies);
            // The queue and cache resolve to in-memory implementations, and each concrete service
            // below is a singleton, so one container shares a single instance of each.
            container.Register<ICoreQueue, InMemoryQueue>().AsSingleton();
            container.Register<ICoreCache, InMemoryCache>().AsSingleton();
            container.Register<ModuleLoader>().AsSingleton();
            container.Register<LibraryManager>().AsSingleton();
            container.Register<ThoughtService>().AsSingleton();
            container.Register<LinkService>().AsSingleton();
            container.Register<AttachmentService>().AsSingleton();
            container.Register<SecurityBinder>().AsSingleton();
            container.Register<CoreScheduler>().AsSingleton();
            container.Register<StorageManager>().AsSingleton();
        }
    }
}
