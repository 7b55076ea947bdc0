/*
 * Dispatches slash-separated commands by their first segment: "Present" shows the current instance
 * or a new one, and any other segment is logged and rejected. Log strings are kept scrambled and
 * restored at runtime.
 */
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class CommandHandler
    {
        public const string PresentCommand = "Present";
        private static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger = _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Unscramble("_z|bUO\\Rm\u000E4+4\u0012\u0002\u0004UÀûñþðæÃÞ×\u00A0¦«", ",\u008F[ó4P"));

internal static bool HandleCommand(string command)
{
    // Only the first segment matters, so "Present/extra" still presents.
    var parts = command.Split('/');
    if (parts.Length != 0)
    {
        var uri = parts[0];
        if (uri == PresentCommand)
        {
            PresentApp();

            return true;
        }
        else
        {
            Logger._xx_x_xx____xxxxxx_x_xx_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Unscramble("òÀÞÒ¬½¿ø¼\u0089\u0080\u0099\u009Amn1jzEH]M'-jw", "&üa#Wp\u0018\u0082¿Y+") + uri, System.Array.Empty<object>()), 20);
            return false;
        }
    }
    else
    {
        return false;
    }
}

internal static void PresentApp()
{
    // Reuses the existing instance; otherwise shows the object returned for a null argument.
    if (_xx_x___xxx__x_x_x_xx_x_.Current != null)
    {
        _xx_x___xxx__x_x_x_xx_x_.Current.Present();
    }
    else
    {
        _xx_x___xxx__x_x_x_xx_x_.__xxx_xx_________x_x_xx_(null).Show();
    }
}

private static string Unscramble(string text, string key)
{
    const int m = 7;
    char[] chars = text.ToCharArray();
    // The key needs at least four characters; each character is XORed with (seed + index*7) mod
    // 255, so reapplying the same key restores the text.
    char seed = (char)(key[0] + key[1] + key[2] + key[3]);
    for (int by = 0; by < chars.Length; by++)
        chars[by] = (char)(chars[by] ^ (seed + by * m) % 255);

    return new string(chars);
}
    }
}
