/*
 * Applies received account details to shared static state, either on their own or together with a
 * client object, and resolves services through the injected dependency resolver. Both public
 * update methods funnel into ApplyAccountInfo, which does nothing unless a static check on four
 * account fields passes. When it passes, it copies six fields into a static store, records the
 * update with or without the client, and may schedule a delayed follow-up call. Decode turns the
 * encoded string arguments into text by XOR before they reach GetText.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class DesktopServices : WelreLio.__xxx_x_xxxx_____x_xxx_._x__xx_xx_xxx_xxxxxxxxxx
    {
        readonly WelreLio.Core.IDependencyResolver dependencyResolver;

        public DesktopServices(WelreLio.Core.IDependencyResolver dependencyResolver)
            : base(dependencyResolver)
        {
            this.dependencyResolver = dependencyResolver;
        }

        ///<summary>Apply the account information received without a client.</summary>
        public static void UpdateFromAccountInfo(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._x_xxxxxx_xxx_x__xx__xx accountInfo, System.Guid id, bool notify)
        {
            // A null client sends ApplyAccountInfo down the branch that records accountInfo and
            // id, and name is passed as null.
            ApplyAccountInfo(null, accountInfo, id, null, notify);
        }

        ///<summary>Apply the account information of a client.</summary>
        public static void UpdateFromClient(WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._xxx_xx_xxx_x_x__x_xx_x client, System.Guid id, string name, bool notify)
        {
            // client must be non-null because its AccountInfo is read here.
            ApplyAccountInfo(client, client.AccountInfo, id, name, notify);
        }

        ///<summary>Store the licence and account details, and show a notice once the licence becomes valid.</summary>
        static void ApplyAccountInfo(WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._xxx_xx_xxx_x_x__x_xx_x client, WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x._x_xxxxxx_xxx_x__xx__xx accountInfo, System.Guid id, string name, bool notify)
        {
            if (_x__x_x__x_xxxx________x.___xx__x___x_x__xx_xx___._xx__x_x__x_____xxx_x___(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                // This is read before the fields below change, so the condition further down can
                // tell whether this call turned the flag from false to true.
                var wasLicensed = _x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x__xxxxxx_x_xxxx_x = accountInfo.LVer;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_x_x____x_xxxxx_xxx = accountInfo.LVUntil;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x__xxxxx_xxx_x_xxxx = accountInfo.LHCheck;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_xx__x_x__x_xxxxxx__ = accountInfo.ServicesExpiration;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___x__x_x_xxx__xxx_x = accountInfo.AccountType;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxxx_xxxx___x_x_xx____ = accountInfo.Message;

                if (client != null)
                {
                    _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__._x___x_xxx_xxxxxx___x__(client, id, name);
                }
                else
                {
                    _x__x_x__x_xxxx________x.___xx__x___xxxxx__xx__.___x_x__x___xx__x_x__x__(accountInfo, id);
                }

                // The operands short-circuit from left to right. The call whose string result is
                // compared with GetText output runs only once the flag has just become true, the
                // second flag is set and notify is true.
                if (!wasLicensed &&
                    _x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx &&
                    _x__x_x__x_xxxx________x._x____x___xxxx____xxx &&
                    notify &&
                    _x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "Õ\u0013Ý\u000B9\u008A<"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("Âù÷üåÃÇÁÕ¬¤ÿ\u008D¯\u0081\u009F\u0095\u009FfNtlzEYQ_", "\u0019,ìRú'þÕÓ"), 1, false), new[]{WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u007F1?&6\u000EI!>", "Ùæc\u0019ï)§3\u0095\u00081_8"), 0, false), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("°\u008Cu|`x3gJ\\Z%+", "·\u009D/n5BUE"), 0, false)}) == WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("BrzasM\u0004~s", ""), 0, false))
                {
                    // Task.Run moves the one-second wait onto a thread-pool thread, so
                    // ApplyAccountInfo returns at once and the call with true happens about a
                    // second later. The task is handed to EnableExceptionLogging.
                    WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                    {
                        System.Threading.Thread.Sleep(1000);
                        _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__x_x_xx_xx_xx_____xx(true);
                    }));
                }
            }
        }

        public T Resolve<T>() where T : class
        {
            return dependencyResolver.______xxx_xxxx__xx_x_xx_<T>();
        }

        static string Decode(string text, string seed)
        {
            // Only the first four seed characters count, and their sum, cut to a 16-bit char, is
            // the key. Each character i is XORed with (key + 7i) % 255, because % binds tighter
            // than ^, so only the low byte changes; for example, key 100 gives masks 100, 107 and
            // 114. Running Decode again with the same seed restores the input.
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);

            var textCpy = text.ToCharArray();
            for (var i = 0; i < textCpy.Length; i++)
                textCpy[i] = (char)(textCpy[i] ^ (key + i * 7) % 255);

            return new string(textCpy);
        }

    }
}
