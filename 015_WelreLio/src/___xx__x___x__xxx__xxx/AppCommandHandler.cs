/*
 * Dispatches text commands by their first slash-separated segment: "Present" brings a window
 * forward through PresentMainWindow and returns true, while any other name is logged and returns
 * false. Log text and the logger name are stored scrambled and recovered at runtime by
 * DecodeString.
 */
using WelreLio.___x_xx_x___xx__x__x._x_x__x_x__xxx_x__xx._xxx____xx_xx__xx.__x_x___xx_x_xx_xx;
using ___x_xx__x_x_x_xxx__xxx;
using ___x_x_xxxxx_xxx_x_xx_x;
using ___x_xx__x__x_x_x_x_x_x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using System;

namespace WelreLio.___xx__x___x__xxx__xxx;
public class AppCommandHandler {
    public const string PresentCommand = "Present";
    internal static bool HandleCommand(string command) {
        // Only the segment before the first slash is used; a command without a slash is the whole
        // name.
        string[] parts = command.Split('/');
        if (parts.Length != 0) {
            string name = parts[0];
            // Ordinal, case-sensitive match, so "present" reaches the log branch.
            if (name == PresentCommand) {
                PresentMainWindow();
                return true;
            }
            Log.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx($"{DecodeString("û¸½¥¤·\x96\x94\x96\x93\x85\x98\x98l_úØÛ¬£¥\x97\x93\x97\x92y\x9c\x9c¢\xa0¬¯¨¯£§µµ£øÏÈ¿\xaf«¬|_úÀÛ", "\x3ef\x41f\x42e\x430\x42e\x3e6\x3e2\x40b\x3f6\x4c1\x4d3\x4c0")}{name}", Array.Empty<object>()), WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._xx__xxx_xxx_x_xx_x_x_._x_xxx_x_x_xx_x__xxxxxx);
            return false;
        }
        return false;
    }
    internal static void PresentMainWindow() {
        // Reuses the existing window when set; otherwise obtains one with a null argument and
        // shows it.
        if (_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx != null) {
            ((Xwt.WindowFrame)_x_xxx____x_x_x_xxxx_xxx.__x_x_xxxxx_x____x_x__xx).Present();
        } else {
            ((Xwt.WindowFrame)_x_xxx____x_x_x_xxxx_xxx._xxxxx__xx_xx_xx_xxx_x_(null)).Show();
        }
    }
    private static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("«îåÚ×÷ÿô¨½¼¿¸¼", "\x376\x353\x34b\x357\x338\x34e\x370\x34b\x325\x35d\x34f\x342\x356\x343\x358\x35d\x347\x340\x325\x327\x32b\x331\x310\x329\x320\x325\x30f\x30e\x30b\x316\x354\x316\x302\x33c\x311\x335"));
    private static string DecodeString(string value, string key) {
        // Only the first four key characters form the seed, and a shorter key throws.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++) {
            // % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255; decoding
            // twice restores the input.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
