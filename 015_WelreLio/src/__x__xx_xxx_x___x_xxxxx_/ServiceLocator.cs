/*
 * Resolves services through a dependency resolver and copies account details into shared static
 * settings. Both public update methods funnel into ApplyAccountInfo, and whether a login object is
 * passed decides which follow-up call is made. If the account's status flag changes from false to
 * true during the update, and the caller allows it, the user is asked a question. When the user
 * picks the expected answer, a background action runs after a one-second delay.
 */
using System;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using _xx_xxx__x_xx__x__x__x__ = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class ServiceLocator : ___xxxxx__xxxxx_xx______
    {
        private readonly IDependencyResolver _resolver;

        public ServiceLocator(IDependencyResolver resolver)
            : base(resolver)
        {
            _resolver = resolver;
        }

        public static void UpdateFromAccountInfo(_xx_xxx__x_xx__x__x__x__._xxx_xxxxx__xxx__xxxx___._xx__x_xx___xxxxx_x_xx__ accountInfo, Guid userId, bool askForRestart)
        {
            ApplyAccountInfo(null, accountInfo, userId, null, askForRestart);
        }

        public static void UpdateFromLogin(_x__xx_xxx_x__xx_x__x__x login, Guid userId, string token, bool askForRestart)
        {
            ApplyAccountInfo(login, login.AccountInfo, userId, token, askForRestart);
        }

        /// <summary>
        /// Nothing is changed unless the validity check on the four account fields passes.
        /// </summary>
        private static void ApplyAccountInfo(_x__xx_xxx_x__xx_x__x__x login, _xx_xxx__x_xx__x__x__x__._xxx_xxxxx__xxx__xxxx___._xx__x_xx___xxxxx_x_xx__ accountInfo, Guid userId, string token, bool askForRestart)
        {
            if (_xx_xxx__x_xx__x__x__x__._xx_x__xxxx___x___xxx___.__x_x___xx__xx______xxx_(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                // The flag is read before the fields below are written, so a change from false to
                // true can be detected afterwards.
                bool wasValid = _xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___;
                _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.____xxx_x_xxx_xx__xxxx_x = accountInfo.LVer;
                _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._____x______x_xx______xx = accountInfo.LVUntil;
                _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.___x___x_x___xx_xx_____ = accountInfo.LHCheck;
                _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._xxxx___x_xxx___x__x_x = accountInfo.ServicesExpiration;
                _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.___xxx___xxx_x_xxx_xxxx = accountInfo.AccountType;
                _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_.__x_x__x__xxxx_xxx_x__ = accountInfo.Message;
                // A null login means the call came from UpdateFromAccountInfo, and only the
                // account info and user id are forwarded.
                if (login != null)
                {
                    _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.__x_x__x__xx_____xx__xx_(login, userId, token);
                }
                else
                {
                    _xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x.__x______xxx__xxx___xxxx(accountInfo, userId);
                }
                // The dialog shows only when all of these hold: the flag was false before, is true
                // now, the second static flag is set and askForRestart is true. Its result is
                // compared with one localised text to decide whether to proceed.
                if (!wasValid && _xx_xxx__x_xx__x__x__x__.__x_xx_xxxxxxxxxxxxx___ && _xx_xxx__x_xx__x__x__x__._xxxxx__x___x__xxx__xxx && askForRestart && _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__x__xx_xxxx_x___x_x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("ÔëÅÂëÑÕ·£¾¶ñ³\u009D\u0093\u0089bnt\\zRHWO'-", "øÃ\u0097>ÀÎV¬\u000Fâà\u000EÃMò"), 0, false), WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("'\u001A\n\u00138àâæðÏÉ\u0080àÌ¤¸°¼º¢\u0088\u0080\u009E`~t|", "[\u0002BÁ\u0015"), 1, false), new string[]
                {
                    WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("\u00022:!3\rD>3", ""), 0, false),
                    WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("ÁÿåìðÈ\u0083÷Ú¬ªµ»", "ù`l¼\u0019Wy\u0084="), 0, false)
                }) == WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(Unscramble("mCI0$<w/,", "¨ê¯ë°\u00A0\u000Cv"), 0, false))
                {
                    // The action runs on a pool thread, so the caller returns at once. The task is
                    // passed to EnableExceptionLogging.
                    WelreLio._xx_xx__xx__xxxxx_x_xx__._xxxxxxxx__x_xxxx_x__xx_.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
                    {
                        System.Threading.Thread.Sleep(1000);
                        _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_.__x_____xxxx_x__x____x(true);
                    }));
                }
            }
        }

        public T Resolve<T>() where T : class
        {
            return _resolver.__x_x_x__xxx_x__xx__x_x_<T>();
        }

        /// <summary>
        /// This uses the same masking as in ImageLoader: each character is XORed with (seed + 7*i)
        /// % 255, where the seed is the sum of the first four key characters.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
