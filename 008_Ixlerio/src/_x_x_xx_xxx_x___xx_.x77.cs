global using System;
global using System.IO;
global using System.Net;
global using System.Linq;
global using SkiaSharp;
global using System.Text;
global using System.Net.Http;
global using System.Diagnostics;
global using WelreLio.SkiaCommon;
global using System.Text.RegularExpressions;
global using System.Collections;
global using System.Collections.Concurrent;
global using WelreLio;

namespace Ixlerio
{
    public static class _x_x_xx_xxx_x___xx_
    {
        public static string __xxxx_xx__x_xxx_xxxxxx = Decode("", "wA.£¿ÎeoÛ¾8\u008AE");
        public static int _____x_xxx__x_x_xxxxxx_ = 600;
        public static bool _x_x____xxxx______xxx_xx = true;
        public static bool _xx_x_xx__x____xx__xx_x = true;
        public static bool _x_x___x_xxx_xxx_x_x_x__ = true;
        public static bool _xxx__x____xx_x_x_x_xxxx;
        public static bool ___x_xxx_xxxxxx_xx_xx_x = true;
        public static bool _x__xx___xxxxxxx__xxxxx = true;
        public static bool _x____x__x___xxxx___xxxx;
        public static bool __xxx_xx_xx__x__xx_____;
        public static bool __x_x_x__x_____xx__xx_xx = true;
        public static bool _x__x_xx_x_x____x__x_xx;
        public static bool _x_x__xx___x_x___x__xx__;
        public static bool __x_xxxx_xxx_x___x___x_x;
        public static bool _x___xx_x_x_x_x_____x_ = true;
        public static bool __xxx_xxx_xxxx_xxx_x_xxx = true;
        public static bool ____x___xx__x_x_xx_xx;
        public static bool __xxx_x_x_xx__x_xx_xxx_x;
        public static bool _x_x_x_x____x__xx___xx_ = true;
        public static bool __x_x__xxxxx__x_x_x_x;
        public static __x__x_xxx_xxx_x_xxxxxxx ____x____xx_x_xx_xxx___ = __x__x_xxx_xxx_x_xxxxxxx.Left;
        public static __x__x_xxx_xxx_x_xxxxxxx __x___x__xx_xxx__x_xxx = __x__x_xxx_xxx_x_xxxxxxx.Center;
        public static string _xxxx___xxxx__x____x_xx_ = Decode("ÆûüÃÎÁ", "9ÈY4øb");
        public static string _xx_xxxxx__xxx_x__xx__ = Decode("íÝ×´´", "");
        public static string _xx_____xx_x______x = Decode("¡\u0099i{", "><\u0080úE\u00A0ýM£9¸");
        public static SKEncodedImageFormat ____x__x_xx_x_xxxx_xx___ = SKEncodedImageFormat.Webp;
        public static string _xxxxx__xxx_xx_xx_x____ = Decode("åüÂ×", "#7\u0094£Èäò\u008CñÚÚpEì");
        public static int ___xx__xxx_x_x_ = 100;
        public static bool _x___x_x_xx_x_x___xx___;
        public static string _x_xx_xx____xxx_xxx__x__ = Decode("", "a^z\u0089¼ºnû¤s\u00AD");
        public static _xxxx__xx_xx_x__xx_x _xxxxxxxxxx_____xx_x_xx_ = _xxxx__xx_xx_x__xx_x._x_xxxx_x__x__x__x__x__x;
        public static bool ____x___x_xxx__xxx___xx_;
        public static bool _x_xxxxx___x_xx_xx_x___;
        public static bool _x___x______xxxxxx___x_ = true;
        public static bool ___x_xxx_x__x_x____xxxxx;
        public static bool _xxx__x_x_x___xx_xx_x_;
        public static _xxx_x___x___xxxxx____x __x__x_x_x__x_xxx_xxxx__ = _xxx_x___x___xxxxx____x._x_xx___xxxxx__x_x_x__x_;
        public static int ____xxxxxx______x_xxx_xx = 300;
        public static bool ___xx_xx__x___xx__xxxx__ = true;
        public static bool ___xxx___x_xx___xxx_xxx = true;
        public static float _xx_____xx___x___x___xx = 1.6f;
        public static readonly float ___xx_x_xx_x____x_x__x_ = 1.2f;
        public static bool __xx__xxxx_xxx_____xx__x = true;
        public static bool _x_xx_xx_x_xx__x__x__x__ = true;
        public static bool __x__xx_xxx_xx__xxxxx_x_ = true;
        public static bool _xx__xx____xxx__xx_____ = true;
        public static bool ____x_x_xx_x__xx__xxx__x;
        public static bool _xxxxx_x____x__x__x____ = true;
        public static bool _xx____x_xxx_x_x_x_x__;
        public static bool _x_x_xxxx___xxx_x_x_xxxx;
        public static bool _xx_____xxxx__x__x_x___ = true;
        public static bool __x___x_x_x_x__x_x____x = true;
        public static int __x_x__xx_xx_xx____x = 4;
        public static int _x____xx_xx_x___xxx_ = 300;
        public static bool __x__x____x_x___xxxxxx_ = true;
        public static bool _x_xx_x_xxxx_xx_____x_x_;
        public static bool _____x_x_xx_x_x_xx___x__ = true;
        public static bool _xx______xx_____x__xxxx_ = true;

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (Int32 i = 0; i < chars.Length; ++i) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
