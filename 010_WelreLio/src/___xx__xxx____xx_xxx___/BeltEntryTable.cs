#if __client__
using System.Collections.Concurrent;
using WelreLio._x_xx_xxx_x_x_xx_xxx___x_xx_xx_;
#endif
using WelreLio._x__x__xxx__xxxx_____xxx._xxxxx__xx__xx_xx_xx____;

namespace WelreLio.___xx__xxx____xx_xxx___
{
    public static class BeltEntryTable
    {
        public static int Count => Entries.Length / 2;
        public static string GetName(int index) { return Entries[index * 2]; }
        private static string Decode(string text, string key) {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for(var i = 0; i < chars.Length; i++) {
                chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        public static WelreLio.Graphics.ArgbColor GetValue(int index) {
            var value = Entries[index * 2 + 1];
            return value == null ? WelreLio.Graphics.ArgbColor.Transparent : WelreLio.Graphics.ArgbColor.ParseHex(value, WelreLio.Graphics.ArgbColor.Black);
        }
        static string[] Entries = new[] { Decode("jZ\"", "é]0À¦önC"), Decode("Ì\u0090\u009B5<#*", "\u0012%<|\u0016ßV£¾CO\u00AD¡\u009A"), Decode("µph~p{", ""), Decode("\u0090Ü§þùæí", "\u009Dts.ì~"), Decode("_hxwM^", "©úÎ\u0092£¥\u0083§«µ"), Decode("I\u0015L\u001E¶¼£", "à\u000CR+à\u009A¼-"), Decode("¿\u009B\u0097ph", ""), Decode("ÔÆ65$+\u0012", "jí%z\u001DY·±öÞ"), Decode("", ""), Decode("", ""), Decode("÷ÏÐÔ", "ÍÜV¢\u008Bï\u0086;¯"), Decode("\n\0\u0007\u0006utc", "\rO\u0007Åì»üV"), Decode("ÐõÕÂ", "=N\u00A0f§Ìi0\u007F"), Decode("e}dkR\u000F\u0016", "hw\u008AÛX\u008B16Ìâ'\u00A0"), Decode("éÉÊÜÛ¬", "ä\u0098\u001B\u0008ú"), Decode("ig9oV\u000FG", "\u0084\u0095&\n"), Decode("ôÀßÛÛ±", "#7Ë|\tÀ\u000Fò\u000E\u0091\u008CìGû.½e"), Decode("HK@³´íö", "qKAm³c"), Decode("", "+'t\u0096Ä÷qµ\rg"), null };
    }
}
