/*
 * Handles a slash-separated path by looking only at its first segment. When that segment equals
 * the constant, it reuses the existing Current instance or creates and shows a new one, then
 * returns true; any other first segment is logged and returns false.
 */
using System;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using Xwt;
namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public class ___x_x_x____x___xxx_x_
    {
        public const string _x_x__xx_xxx___xx_xxx__ = "Present";
        internal static bool __xxx_xx_____xx__xx___(string path)
        {
            string[] parts = path.Split('/');
            if (parts.Length != 0)
            {
                string firstPart = parts[0];
                // The ordinal, case-sensitive match ignores later segments, so "Present/x" also
                // succeeds, while an empty path yields one empty segment and fails.
                if (firstPart == _x_x__xx_xxx___xx_xxx__)
                {
                    __xxxxx_xxx___xx____x__();
                    return(true);
                }
                logger.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx("FÕçªãýüÃÄÂÞ¦óðåxx" + firstPart, Array.Empty<object>()), 20);
                return(false);
            }
            return(false);
        }
        internal static void __xxxxx_xxx___xx____x__()
        {
            // CreateForUser(null) runs only when no Current instance exists.
            if (_x___x__x_xxx_xxx__x__xx.Current != null)
                _x___x__x_xxx_xxx__x__xx.Current.Present();
            else
                _x___x__x_xxx_xxx__x__xx.CreateForUser(null).Show();
        }
        static readonly ILogger logger = __xxxx__xxx__xx____xxx_.GetLogger("i/j14>@Â½¸¼½¿Ò©éìñòô");
    }
}
