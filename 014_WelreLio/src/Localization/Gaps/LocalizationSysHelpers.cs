// Gap: helpers of WelreLio.Sys that Localization calls under these names and no file declares: the default language
// code with the choice of a language among those available, and a character search in a string.
using System.Collections.Generic;

namespace WelreLio._xxx__xxx__xx__x__x_xxxx
{
    public static partial class __xxxx_xx____xx_xx_xxx_
    {
        // DefaultLanguage: the code of the language that is always present.
        public static readonly string DefaultLanguage = "en";

        // Resolve: the requested language if it is available, else the fallback.
        public static string ResolveLanguage(string language, List<string> available, string fallback)
        {
            if (string.IsNullOrEmpty(language) == false && available.Contains(language)) return language;
            return fallback;
        }
    }

    public static partial class _xxxxx___x_xx__xx__x__
    {
        public static bool Contains(string text, char character) => text != null && text.IndexOf(character) >= 0;
    }
}
