/*
 * Hosts one core instance from construction to disposal. The constructor builds a context from the
 * descriptor's id and the settings. Start opens the storage with a bounded retry, then hands any
 * session to the settings store and may publish an event carrying the context. A session can be
 * created, updated and cleared around those calls. Start may run only once, and Dispose always
 * disposes the storage, adding a log report first when Start never ran.
 */
using System;
using System.Threading;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public class CoreHost : IDisposable
    {
        /// <summary>
        /// One logger shared by all instances, obtained when the type is first used.
        /// </summary>
        private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Unscramble("¯koSj~OC\u001Ax-;5y\u001C\u0017\r\u001A\u0014ÕúîøîÅÈÆÐ¯©", ""));

        private readonly ____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_ _clientKind;

        private readonly ___xxxx____xx___x_______.ISettingsStore _sessionHandler;

        /// <summary>
        /// Set at the top of Start, before storage is opened, so a Start that fails still counts
        /// and a second call throws.
        /// </summary>
        private bool _started;

        private bool _unstartedDisposeReported;

        public Guid Id => Descriptor.___x__xxx_xxx_x_x_xxxxxx;

        public _x___x__x_x__xx_____x___._x__xxx____xxxx_____x_ Storage { get; }

        public ___xxxx____xx___x_______._x_xx_xx__xx______xx__x_ Session { get;
            private set;
        }

        public _xx_xxxxxx_xx_x_xxx___x_ Context { get;
            private set;
        }

        public _x_xxx_xxx_x_xx__xx____ Descriptor { get;
            private set;
        }

        public CoreHost(____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_ clientKind, _x_xxx_xxx_x_xx__xx____ descriptor, ___xxxx____xx___x_______.ISettingsStore sessionHandler, ____xx_xxxxx__x__xx_.__xxx_______x_______xxx_ settings, _x___x__x_x__xx_____x___._x__xxx____xxxx_____x_ storage)
        {
            _clientKind = clientKind;
            Descriptor = descriptor;
            _sessionHandler = sessionHandler;
            // The context is built from the same descriptor id that Id returns, so both always
            // agree.
            Context = _xx_xxxxxx_xx_x_xxx___x_.__x__xxx_xx_xxx_xxx__x__(descriptor.___x__xxx_xxx_x_x_xxxxxx, settings);
            Storage = storage;
        }

        public void EnsureSession(string name, params string[] args)
        {
            // Creates the session only once; later calls keep the first session, whatever their
            // arguments, until ClearSession resets it.
            if (Session == null)
            {
                Session = new ___xxxx____xx___x_______._x_xx_xx__xx______xx__x_(name, args);
            }
        }

        public void UpdateSession(string command, params string[] args)
        {
            // Works on the session made by EnsureSession; nothing here checks that one exists.
            Session._x_x_x___xx___x___xx_x_x(command, args);
        }

        public void ClearSession()
        {
            Session = null;
        }

        public void Start()
        {
            if (_started)
            {
                throw new InvalidOperationException(Unscramble("", "'B/Ç)"));
            }

            _started = true;
            // Storage opening is tried up to six times. Each failure that passes the filter logs
            // maxAttempts - attempt (5, 4, 3, 2, 1, then 0), and the sixth failure, with attempt
            // at 6, is rethrown. Waits double from 100 ms, so 100 + 200 + 400 + 800 + 1600 = 3100
            // ms are slept in all before the last try.
            int attempt = 0;
            const int maxAttempts = 5;
            int delay = 100;
            while (true)
            {
                try
                {
                    Storage.__x_xx_xx_x_x_xxx___x_xx();
                }
                catch (Exception ex) when (WelreLio._x_xxxx___xx_xx_xx_x_._xx_xx_x_x_______xx__x_.__x_x__xxx__x_x___xx_x_(ex))
                {
                    Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("", "") + $"{maxAttempts - attempt}" + Unscramble("", "nä\u008EuZÇL\u001F¥+ô\u0016ô")));
                    attempt++;
                    if (attempt > maxAttempts)
                    {
                        // A bare throw keeps the original stack trace.
                        throw;
                    }

                    Thread.Sleep(delay);
                    delay *= 2;
                    continue;
                }
                catch (Exception)
                {
                    // Exceptions the filter rejects end Start at once, with no retry.
                    throw;
                }

                break;
            }

            // The session is handed on only when one exists and the client kind is either its
            // default value or the other kind compared here.
            if (Session != null && (_clientKind == default || _clientKind == ____xx_xxxxx__x__xx_._xx_x__xxxxxx_xxxx_xx_x_.VulcanClient))
            {
                _sessionHandler._x_x__x__xx_x__xx___xx(Descriptor, Session);
            }

            // An event wrapping the context is published only when the context's check returns
            // true.
            if (Context.___xxxx____x___x____xx__())
            {
                EventHub.__x_xxx_xxxxxxx__xxxxx__(new _x_x___xxx_x_x____x__x(Context));
            }
        }

        private void ReportUnstartedDispose()
        {
            // Every call logs the context value and the current stack trace; a repeat call adds a
            // second message, and the flag is set on the first call.
            Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("ÄòÈÇÛ×§ç¬´¿\u0088Ê³\u008Aan`AnBDBY\\2$;5BDP", "¹J)i\u0017ý]\u0008¬") + $"{Context._xx_________xx__xx_xx_x_}" + Unscramble("", "a=ì²¶") + Environment.StackTrace));
            if (_unstartedDisposeReported)
            {
                Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("", "[TZ6\u008CÞ")));
                return;
            }

            _unstartedDisposeReported = true;
        }

        private static string Unscramble(string text, string key)
        {
            // The first four key characters are summed and cut to a 16-bit char c, and character j
            // is XORed with (c + 7j) % 255, because % binds tighter than ^. For c = 300, position
            // 0 uses 45 and position 1 uses 52.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int j = 0; j < array.Length; j++)
            {
                array[j] = (char)(array[j] ^ (c + j * 7) % 255);
            }

            return new string(array);
        }

        public void Dispose()
        {
            // The report only adds log output; storage is disposed whether or not Start ran.
            if (!_started)
            {
                ReportUnstartedDispose();
            }

            Storage.Dispose();
        }
    }
}
