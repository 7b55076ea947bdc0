/*
 * A command registered under the name "Edit.PasteAlternate" that reports when it applies, when it
 * is enabled, and two display strings, then acts on an editor or on the window manager.
 * Availability depends on a static member of the base class existing and having focus, and being
 * enabled builds on that check with two more base-class flags. Both strings come from the private
 * Decode helper, which XORs each character with a mask that depends on its position. Executing
 * prefers the base class's current editor and falls back to WindowManager when that editor is
 * missing or its flag is false.
 */
using System.IO.Compression;
using System.IO.Pipes;
using System.Security.Cryptography;
using ____x_____xx_xx__x_x.___x________x_x_x_____________x;
using _______xxx_x_x_xxx__x.______x___xxx__xxxxxxx_____x;
using _______xxx_x_x_xxx__x.________x___x____x___________;
using _______xxx_x_x_xxx__x.__________________________xx___x;
using _______xxx_x_x_xxx__x.___xxx_x_________x____x_x___xx;
using WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;
using WelreLio._xxx___x__x_xx_xx_x___x_xx.________________x;
using WelreLio._xxx___x__x_xx_xx_x___x_xx._______x_xxxx_x___xx;
using WelreLio._xxx___x__x_xx_xx_x___x_xx._x________x_____xx_x___;
using WelreLio._xxx___x__x_xx_xx_x___x_xx._x_x_____x_x__x__x_;
using WelreLio._xxx___x__x_xx_xx_x___x_xx.__xx_x_x_xxxx_x__x_;
using WelreLio._x______xx__x_x_x___x_x._xxxx__x_xxx_x__x____x;
using WelreLio._x______xx__x_x_x___x_x._x_____________xx_____;
using WelreLio._x______xx__x_x_x___x_x._xx_x____________x_x_;
using WelreLio._x______xx__x_x_x___x_x._x_xxxxx_____xx___x__x;
using WelreLio._x______xx__x_x_x___x_x.____xxx_xx___xx___xx_;
using WelreLio._x______xx__x_x_x___x_x.______________x_x_x_;
using WelreLio._x______xx__x_x_x___x_x._x___x_xx__x_x_xxx___;
using WelreLio._x______xx__x_x_x___x_x.___x__xx_xx_x_xxx___x;
using WelreLio._x____x____x_x__x_xxx_x_.______x_x_xx_x___x__;
using WelreLio._x____x____x_x__x_xxx_x_._x__x__x__x_x_x_x_x_x_;
using WelreLio._x____x____x_x__x_xxx_x_._x_x_x___xxx______x___x;
using WelreLio._x____x____x_x__x_xxx_x_.___x_x__x__x___x_xx__;
using WelreLio._x____x____x_x__x_xxx_x_.____x__x_______xxxxx_x;
using WelreLio._x____xx__x_____x_xx_xx_._x_x_____x_x__x__x_;
using WelreLio._x_______xx____x_xx_x___xx_xx_xxx_x_xxx___x_x_;
using WelreLio._x_________x__xx______xx_x._________x__x_xxx___;
using WelreLio._x_________x__xx______xx_x.______________x_xx_x;
using WelreLio._x_xx_xx_x_x_x_x__x__x_xxxx.___xxx__x_xx_xxx__x_;
using WelreLio._x_xx______xxx___xx_x___x_x._x_xx_x_______x_____;
using WelreLio._x_xx______xxx___xx_x___x_x.___xx_xxxx________x_;
using WelreLio.Core._xxx.___xxxxx_x___xx;
using WelreLio.Core._xxx.___xxxxxxxx_xx__x;
using WelreLio.Core._xxx.__x______x___x_x;
using WelreLio.Core._xxx.____________xx__;
using WelreLio.Core._xxx.______x_x____x__;
using WelreLio.Core._xxx._xx__x____xx___x;
using WelreLio.Core._xxx._xxx__xx__x_x_xx;
using WelreLio.Core._x_xx.__x__x__________;


namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    [______xx_x_xxxxx_x_x_x_("Edit.PasteAlternate")]
    public class PasteAlternateCommand : __xx____xx_x_xxxx__xx__x
    {
        /// <summary>
        /// Returns false rather than throwing when the static member is null; otherwise the result
        /// is that member's HasFocus.
        /// </summary>
        public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context)
        {
            if (__xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx == null)
            {
                return false;
            }

            return __xx____xx_x_xxxx__xx__x.___x_x_x____x_xxx__xxxxx.HasFocus;
        }

        /// <summary>
        /// Calls the first check before reading the two flags, so the flags are read only when the
        /// focus check passes, and the command is enabled only when the first flag is true and the
        /// second is false.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context)
        {
            return __x___xxx_xx_xx__xx_xx_x(context) && __xx____xx_x_xxxx__xx__x._x_xx_xx____xxx___xxx
                   && !__xx____xx_x_xxxx__xx__x.__xx____xxxxxx_xx___x_.____________xxx_xx_xx___;
        }

        public override string _xx___xx_x___xx__x_x_xxx => Decode("", "ÕNhÔ\u0013U:");

        public override string __xxxxxx____x_xxx_x___x_
        {
            get
            {
                // A static flag picks which of the two encoded strings is decoded and returned;
                // the result is rebuilt on every read.
                if (_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._x___xx_xxxx__xxx_x_x___)
                {
                    return Decode("", "\t'~\u001A#}XÔ¸ý");
                }

                return Decode("ÑöÍÊÏÛØí\u008Fµ±«È½\u0095\u0088woFqkNBAO\u0004&\":?\u0011\u0018\u001A\u0014æ",
                    "");
            }
        }

        protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ context)
        {
            // Reading the editor once into a local means the null check, the flag test and the
            // call all use the same instance.
            ____xx__xx_____x_x___xxx editor = __xx____xx_x_xxxx__xx__x._xx_x__x__xxx_x_xx__xx_x;
            if (editor != null && editor.__x_x_x_xx_x_x___x_____x)
            {
                editor._x_x___xxxx__xxxxx_x___();
            }
            else
            {
                _x_xxx____x___x__x_____x.WindowManager._x_____xx_____xx__xx_xx();
            }
        }

        /// <summary>
        /// Decode needs keySource to hold at least four characters and returns a string as long as
        /// text, so an empty text yields an empty result.
        /// </summary>
        private static string Decode(string text, string keySource)
        {
            // The four character codes are summed and cast to char, which wraps the sum modulo
            // 65536.
            char key = (char)(keySource[0] + keySource[1] +
                              keySource[2] + keySource[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The mask is (key + index * 7) % 255, computed before the XOR; with a key of 300,
                // index 0 uses 45 and index 2 uses (300 + 14) % 255 = 59.
                chars[index] = (char)(chars[index] ^
                                      (key +
                                       index *
                                       7) % 255);
            }

            return new string(chars);
        }
    }
}
