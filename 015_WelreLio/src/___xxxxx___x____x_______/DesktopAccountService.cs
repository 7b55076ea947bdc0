/*
 * Applies account information to shared static settings and, when the account becomes valid, can
 * schedule a delayed follow-up action. Both public update methods funnel into ApplyAccountInfo. It
 * first checks four account fields through a static validator and changes nothing when that check
 * fails. On success it copies six fields into a shared settings object. It then stores either the
 * session with user id and token, or the bare account info with user id. DecodeString turns the
 * embedded strings used in the final check back into text.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio._x_xx__xx_____xxx___x__x;

namespace WelreLio.___xxxxx___x____x_______
{
    public class DesktopAccountService : ____xx_x_xxx_xx____x_xxx
    {
        /// <summary>
        /// Used only by Resolve.
        /// </summary>
        private readonly IDependencyResolver _resolver;

        public DesktopAccountService(IDependencyResolver resolver) : base(resolver)
        {
            _resolver = resolver;
        }

        public static void UpdateAccountInfo(
            _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x accountInfo,
            Guid userId, bool checkHardware)
        {
            // No session or token exists on this path, so ApplyAccountInfo takes its else branch
            // and stores the account info itself.
            ApplyAccountInfo(null, accountInfo, userId, null, checkHardware);
        }


        public static void UpdateFromSession(
            _x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_____xx_xxxx_____xx_ session, Guid userId,
            string token, bool checkHardware)
        {
            ApplyAccountInfo(session,
                session.AccountInfo,
                userId, token, checkHardware);
        }

        private static void ApplyAccountInfo(_x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_____xx_xxxx_____xx_ session,
            _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_.___x__x__x___xx__xxx_x_x accountInfo,
            Guid userId, string token, bool checkHardware)
        {
            if (_xx__xx__x_x_xxx_xx_x_x_._xxx__xxx_xxxx__xxxxx_x._x_xx_x_xxxxxx__xx_xxx__(accountInfo.LVUntil,
                    accountInfo.LVer, accountInfo.AccountType, accountInfo.LHCheck))
            {
                // Captured before the fields are overwritten, so the check below can compare the
                // state before and after this update.
                var wasValid = _xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx;

                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___x__xx___x__x_xx_xx = accountInfo.LVer;
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx__xx_x_xxx___x_ = accountInfo.LVUntil;
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx_x___xx___x____xxxxx = accountInfo.LHCheck;
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xxxx__xx_xx_x___x_____ = accountInfo.ServicesExpiration;
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx_xxxxxxx__xx___x___x = accountInfo.AccountType;
                _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___xxxxxxxxxx__xxx_xxxx_ = accountInfo.Message;

                if (session is not null)
                {
                    _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._____x_x___xx___xx_x_x_(session,
                        userId, token);
                }
                else
                {
                    _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xxx_x_______xx_____xx_x(accountInfo,
                        userId);
                }

                // The follow-up runs only when all of these hold: the flag was false before and is
                // true now, a second flag is true, and checkHardware is set. In addition, the call
                // given two texts and an array of two further texts must return a value equal to
                // another text. A repeat update while the flag is already true never triggers it.
                if (!wasValid &&
                    _xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx &&
                    _xx__xx__x_x_xxx_xx_x_x_._x__xx_xx__x___x______x_ &&
                    checkHardware &&
                    _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(
                        ______x_x__xxxx_x_xx__.GetText(
                            DecodeString("0\u000Fáî×ýÉÓÇÚÒí\u009F¡¿\u00AD\u0087\u0089\u0091¿f~t{kCI", "\tG=èã\u0092"),
                            0, false),
                        ______x_x__xxxx_x_xx__.GetText(
                            DecodeString("vE[ \t73\u0015\u0001\0\u0018SÑûõëÁÃËñÙ·¯²¬º\u0082", ""),
                            1, false),
                        new[]
                        {
                            ______x_x__xxxx_x_xx__.GetText(
                                DecodeString("C}{brJ\u0005}r", "¯\u0094uG'±\u001D¨ËÁ"),
                                0, false),
                            ______x_x__xxxx_x_xx__.GetText(
                                DecodeString("zJ29;5L*\u0011\u0019\u001Dàà", "¨Ï7\u0088F"),
                                0, false)
                        }) ==
                    ______x_x__xxxx_x_xx__.GetText(
                        DecodeString("²\u0082\u008Arbz5mb", ""),
                        0,
                        false))
                    Task.Run(() =>
                    {
                        // Runs on the thread pool after a one-second wait, so ApplyAccountInfo
                        // returns without waiting for it.
                        Thread.Sleep(1000);
                        _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xx___xx_xxx_____x_x_(true);
                    }).EnableExceptionLogging();
            }
        }

        public T Resolve<T>() where T : class
        {
            return _resolver._xx__xxx____x__x___x_x<T>();
        }

        /// <summary>
        /// XOR transform. The seed is the sum of the first four key characters, so the key needs at
        /// least four characters. Each character is XORed with (seed + index * 7) % 255, a value
        /// from 0 to 254. For example, with seed 10 and index 2 the mask is (10 + 14) % 255 = 24.
        /// Applying the transform twice with the same key restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                // % binds tighter than ^, so the mask is reduced modulo 255 before the XOR, and
                // the result is cast back to char.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
