/*
 * Copies licence fields from an account-info object into shared static settings, but only when a
 * validation call on LVUntil, LVer, AccountType and LHCheck passes. After the copy, a
 * session-based method runs when a session is given, and an info-based method runs when it is not.
 * If the static flag read into wasLicensed turns from false to true, a second static flag is set,
 * and promptRestart is true, a localized dialog is shown. A matching answer starts a delayed
 * background call. The instance side only forwards service lookups to the resolver.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.___x__xx_xxx__x__xx_xx_;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class GlobalServiceAccess : _xx_x_x__x_x_xxx_xx_x_x_
    {
        private readonly WelreLio.Core.IDependencyResolver resolver;

        public GlobalServiceAccess(WelreLio.Core.IDependencyResolver dependencyResolver) : base(dependencyResolver)
        {
            this.resolver = dependencyResolver;
        }

        /// <summary>
        /// No session is passed, so UpdateLicense takes the info-based branch.
        /// </summary>
        public static void ApplyAccountInfo(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___ accountInfo, Guid userId, bool promptRestart)
        {
            GlobalServiceAccess.UpdateLicense(null, accountInfo, userId, null, promptRestart);
        }

        public static void ApplySessionAccountInfo(WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x_x__xx__x___xxx__xxx_ session, Guid userId, string? details, bool promptRestart)
        {
            #pragma warning disable CS8604
            // session must not be null, because its AccountInfo is read here.
            GlobalServiceAccess.UpdateLicense(session, session.AccountInfo, userId, details, promptRestart);
            #pragma warning restore CS8604
        }

        private static void UpdateLicense(WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._x_x__xx__x___xxx__xxx_ session, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx_x___x_x___x__x__x___ accountInfo, Guid userId, string? details, bool promptRestart)
        {
            // If validation fails, no static field changes and no dialog is shown.
            if (_xx_____xx_xxxx_xx__xxx_.____xx____x_xxxxx__x_xxx._xx___x___x_xxxx___xx(accountInfo.LVUntil, accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                // Read before the assignments below, so the restart test can compare the flag
                // before and after this update.
                bool wasLicensed = _xx_____xx_xxxx_xx__xxx_._x__xxx_xx_x_x_xx__x___;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._x_xx_xx___x__xx__x__x = accountInfo.LVer;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xxxxx____xx_x__xx_xxx = accountInfo.LVUntil;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___xx__x_xxxx___xxxxx = accountInfo.LHCheck;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xxxxx__xxxx_xxx__xx = accountInfo.ServicesExpiration;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.___x_xx__xxx___x__xxx_x_ = accountInfo.AccountType;
                _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx__xxx__x_xxxxx___xxx = accountInfo.Message;
                if (session != null)
                {
                    #pragma warning disable CS8604
                    _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x____xxx_x_x_____xx__x_(session, userId, details);
                    #pragma warning restore CS8604
                }
                else
                {
                    _xx_____xx_xxxx_xx__xxx_.__xx__x__x_xx_x_xx__xx__._x_x____xxxx___x__xxxxx(accountInfo, userId);
                }
                // The single & evaluates both sides, but the following && keeps the dialog from
                // being shown unless all four conditions hold. The restart runs only when the
                // returned string equals the text looked up for the last key.
                if ((!wasLicensed && _xx_____xx_xxxx_xx__xxx_._x__xxx_xx_x_x_xx__x___ && _xx_____xx_xxxx_xx__xxx_._x__xx__xx__xx_x___xxxxx) & promptRestart && _xx_____xx_xxxx_xx__xxx_._xxxx_xx___x__x__x__x__.__x_xx_x___xxx_xx_xx_xxx(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", ""), 0, false), WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", ""), 1, false), new string[]{WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("KecjJB\u001Du\n", "¯\u0017\u0081ÀwRÝwZ"), 0, false), WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("ÕëÑØÜÔï\u008B®¸¾\u0081\u0087", "¸øëù\u0018\u0002ê"), 0, false)}) == WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("´\u0088qx|t\u000Fgd", ""), 0, false))
                {
                    // The task is not awaited, so UpdateLicense returns while the delayed call is
                    // still pending.
                    WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.EnableExceptionLogging(System.Threading.Tasks.Task.Run(new System.Action(() =>
                    {
                        // Waits one second on a thread-pool thread before the call with true.
                        System.Threading.Thread.Sleep(1000);
                        _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.__xx___x_xx___xxx__x_x__(true);
                        return;
                    })));
                }
            }
        }

        /// <summary>
        /// Forwards to the resolver; the class constraint limits T to reference types.
        /// </summary>
        public T GetService<T>() where T : class =>
            this.resolver.__x_xx_x___xxxxxx_x<T>();

        /// <summary>
        /// The seed is the sum of the first four key chars, cut to a 16-bit char, so a key needs at
        /// least four chars or the indexing throws. Because % binds tighter than ^, each char is
        /// XORed with (seed + index*7) % 255. For a key of "abcd", the seed is 97+98+99+100 = 394,
        /// so char 0 is XORed with 139 and char 1 with 146. The mask stays below 255, so only the
        /// low eight bits of a char ever change.
        /// </summary>
        private static string? DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
