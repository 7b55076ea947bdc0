/*
 * Core owns the runtime pieces of one core instance: settings built from the identity GUID and the
 * options, a queue host, and a file cache that is created only on request. Start may run once. It
 * starts the queue, retrying with growing delays on transient failures. It then attaches the cache
 * to the log provider for Visual and VulcanClient cores, and launches a status task when tracking
 * is enabled. Dispose disposes the queue, first logging a report when Start never ran.
 */
using System;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.AppCore.Components;
using WelreLio.AppCore.Configuration;
using WelreLio.AppCore.Services;

namespace WelreLio.AppCore
{
    public class Core : IDisposable
    {
        private readonly CoreType _coreType;
        private readonly Log4NetProvider _logProvider;
        /// <summary>
        /// Set before the queue is started, so a Start that throws still counts as started: a
        /// second Start call throws, and Dispose skips the not-started report.
        /// </summary>
        private bool _started;
        private bool _disposeWithoutStartReported;

        public Guid CoreInstanceGuid => Identity.CoreIdentityGuid;
        public CoreQueueHost Queue { get; }

        public FileCache Cache { get; private set; }

        public CoreSettings Settings { get; private set; }

        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
        /// four characters; for a seed of 10, the character at index 2 is XORed with 24. Applying
        /// it twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public AssemblyIdentity Identity { get; private set; }

        public Core(CoreType coreType, AssemblyIdentity identity, Log4NetProvider logProvider, CoreOptions options, CoreQueueHost queue)
        {
            _coreType = coreType;
            Identity = identity;
            _logProvider = logProvider;
            Settings = CoreSettings.Create(identity.CoreIdentityGuid, options);
            Queue = queue;
        }

        /// <summary>
        /// Only the first call creates a cache; later calls, even with other arguments, are ignored
        /// until ReleaseCache clears it.
        /// </summary>
        public void InitCache(string cacheName, params string[] args)
        {
            if (Cache == null)
            {
                Cache = new FileCache(cacheName, args);
            }
        }

        /// <summary>
        /// Needs InitCache to have run first, since Cache is null until then.
        /// </summary>
        public void GetFileShort(string fileName, params string[] args)
        {
            Cache.GetFileShort(fileName, args);
        }

        /// <summary>
        /// Only clears the reference; the next InitCache call then builds a new cache.
        /// </summary>
        public void ReleaseCache()
        {
            Cache = null;
        }

        public void Start()
        {
            if (_started)
            {
                throw new InvalidOperationException(Decode("«\u008E\u0098\u0093jx3yNEB_Id*r\u001B\u0012\u0006\u0007\u001B\\÷øðöìÇÎÀÒ\u00AD§ð£¶\u0084\u0098Ó\u0092cz0vrWIR^8h-38\nK\u0011\u0016íêçáèÆÎ\u009F", "\u0091lS\u0097ÖÉö"));
            }

            _started = true;
            int attempt = 0;
            int maxRetries = 5;
            int delayMs = 100;
            // Transient failures are retried after delays of 100, 200, 400, 800 and 1600 ms. The
            // sixth transient failure (attempt 6 > 5) is rethrown, so Queue.Start runs at most six
            // times. Non-transient exceptions propagate at once.
            while (true)
            {
                try
                {
                    Queue.Start();
                }
                catch (Exception ex) when (ExceptionHelper.IsTransient(ex))
                {
                    // The logged count is maxRetries - attempt taken before the increment, so it
                    // reads 5 on the first failure and falls to 0 on the last one that is retried.
                    Log.Warn(LogText.Format(string.Concat(Decode("kbe|wNK!\u0008ìîúð¼ÇËÅÙÝ§¾±û\u008E\u0086\u0093\u009C\u009Bb-qcAL@CW*\"s9\0\u001D\u0008\u001E\tª«ÅðÌË\u008EÇÙ·¸¨ø", "ñÈ_'a\\Ì¬\u000CÉ`"), $"{maxRetries - attempt}", Decode("", "")), Array.Empty<object>()), 87);
                    attempt++;
                    if (attempt > maxRetries)
                    {
                        throw;
                    }

                    System.Threading.Thread.Sleep(delayMs);
                    delayMs = delayMs * 2;
                    continue;
                }
                catch (Exception)
                {
                    throw;
                }

                break;
            }

            // A cache is attached only if InitCache was called before Start.
            if (Cache != null && (_coreType == CoreType.Visual || _coreType == CoreType.VulcanClient))
            {
                _logProvider.AttachCache(Identity, Cache);
            }

            if (Settings.IsStatusTrackingEnabled())
            {
                TaskRunner.Run(new ServerStatusTask(Settings));
            }
        }

        /// <summary>
        /// Logs the settings name with the current stack trace on every call; on every call after
        /// the first it also logs a warning.
        /// </summary>
        private void ReportDisposeWithoutStart()
        {
            Log.Info(LogText.Format(string.Concat(Decode("àÖ¬«§»»Ã\u0088\u0090\u009Bk'Lg}JDeJ^(>58\u0016\0\u001F\u0019^¨¬", ""), $"{Settings.Name}", Decode("", "q¸î\u00AD\u00ADâ²Ü"), Environment.StackTrace), Array.Empty<object>()), 109);
            if (_disposeWithoutStartReported)
            {
                Log.Warn(LogText.Format(Decode("", ""), Array.Empty<object>()), 112);
                return;
            }

            _disposeWithoutStartReported = true;
        }

        public void Dispose()
        {
            if (!_started)
            {
                ReportDisposeWithoutStart();
            }

            Queue.Dispose();
        }

        /// <summary>
        /// Static logger shared by all Core instances.
        /// </summary>
        private static readonly ILogger Log = Logger.GetLogger(Decode("}XR|7-:4O+\0\u0004\u0018ªÉàøÉÉúÇÝ\u00AD¹°»«\u008F\u0082\u009A", ""));
    }
}
