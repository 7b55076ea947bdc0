/*
 * Provides the desktop platform object, which keeps the dependency resolver it was built with so
 * callers can look up services by type. It also offers two static entry points, ApplyAccountInfo
 * and ApplyLoginResponse, which both feed UpdateLicense. UpdateLicense checks four account fields
 * and, when they pass, copies the account data into shared static settings and forwards it. It
 * then may show a localized two-button prompt, and a matching answer starts a delayed background
 * call. DecodeString turns the encoded literals into text at run time.
 */
using System;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class DesktopPlatform : WelreLio._x______xxxx_x_x__x_xx_.___xx_xxxx_x_xx_x___x_x
    {
        private readonly WelreLio.Core.IDependencyResolver _dependencyResolver;
        /// <summary>
        /// The resolver goes to the base constructor and is also kept in this class, because
        /// Resolve&lt;T&gt; calls it directly.
        /// </summary>
        public DesktopPlatform(WelreLio.Core.IDependencyResolver dependencyResolver) : base(dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;
        }
        /// <summary>
        /// Reads the same static flag that UpdateLicense samples before copying account data and
        /// checks again afterwards.
        /// </summary>
        public override bool ____x___x__x_x_xx____xxx
        {
            get
            {
                return _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx;
            }
        }
        /// <summary>
        /// Passes null for the response and the text, so UpdateLicense always takes its else branch
        /// for this entry point.
        /// </summary>
        public static void ApplyAccountInfo(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xx_x__x_x_xx___xx____x accountInfo, System.Guid brainId, bool offerRestart)
        {
            UpdateLicense(null, accountInfo, brainId, null, offerRestart);
        }
        /// <summary>
        /// Reads loginResponse.AccountInfo before anything else, so a null response throws
        /// NullReferenceException here.
        /// </summary>
        public static void ApplyLoginResponse(WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.__xxxxx_x_xx___xxx_x_x loginResponse, System.Guid brainId, string text, bool offerRestart)
        {
            UpdateLicense(loginResponse, loginResponse.AccountInfo, brainId, text, offerRestart);
        }
        private static void UpdateLicense(WelreLio.___xx_x_x_x_x__xx____x__.__xxx__xxx_x__xx.__xxxxx_x_xx___xxx_x_x loginResponse, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx._xx_x__x_x_xx___xx____x accountInfo, System.Guid brainId, string text, bool offerRestart)
        {
            // When this check on four account fields fails, nothing is copied, nothing is
            // forwarded and no prompt appears.
            if (_x__x_x_xx____x____xx_xx._xxxx__xx__xx_xxx____xxx.___xx___x_xx__xxx__x_(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                // Sampled before the fields are copied, so the condition below can detect the flag
                // turning from false to true.
                bool wasLicensed = _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx;
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x___x_x_x____x_____x = accountInfo.LVer;
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxxxx_x_xxxx_x_xxxx_ = accountInfo.LVUntil;
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__xx__x_x__x____xx_x_x = accountInfo.LHCheck;
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xxx__xxxxx___x__xxxxx = accountInfo.ServicesExpiration;
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x__x___x_xx____xx__x = accountInfo.AccountType;
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx___x_xxxx____xxx_ = accountInfo.Message;
                if (loginResponse != null)
                {
                    _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__xx__xx___x_xxxx__x(loginResponse, brainId, text);
                }
                else
                {
                    _x__x_x_xx____x____xx_xx.__x__x_xxxxx_x__xxxxxx.__x__xx_xx___x_xx__x___x(accountInfo, brainId);
                }
                // The prompt is reached only when the flag was false, is now true, a third static
                // flag holds and offerRestart is set. Otherwise && stops before the prompt. The
                // returned label is compared with a separately localized string.
                if ((!wasLicensed && _x__x_x_xx____x____xx_xx._xxx_xx_xxxx____xxxx_xx && _x__x_x_xx____x____xx_xx._x_xxx___x__xxxxxx_xx_) & offerRestart && _x__x_x_xx____x____xx_xx._xx_x____x_xxxxxx___x_._x__x___x_xx_xxx__x__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Ø×ÉÖÿ¥¡»¿²\u008AÅ§\u0089fznrx`NF\\#3+1", "\u0011'K\u001BéswwY\u008E¸½"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ôz\n]L%c\u0018"), 1, false), new string[]
                {
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("{53::2M%:", "[\u008C\u0097¹·"), 0, false), 
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ðÌ´³¡»ò\u00A0\u008B\u009F\u009Bek", "+Ý^K"), 0, false)
                }) == WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÀüäãñË\u0082üñ", "i'O¢Ñ¢"), 0, false))
                {
                    // Task.Run keeps the one-second wait off the caller's thread, and the static
                    // call receives true only after that sleep.
                    WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(System.Threading.Tasks.Task.Run(new System.Action(() =>
                    {
                        System.Threading.Thread.Sleep(1000);
                        _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_xxxxxx____x__xx__x_x(true);
                        return;
                    })));
                }
            }
        }
        public T Resolve<T>() where T : class
        {
            return _dependencyResolver.___xxxxxx_x__x__x_x_x__x<T>();
        }
        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to 16 bits. A key
            // shorter than four characters throws IndexOutOfRangeException.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, so the mask stays in 0..254.
                // For example, seed 100 gives masks 100, 107 and 114 for indexes 0, 1 and 2.
                // Running the output through again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
