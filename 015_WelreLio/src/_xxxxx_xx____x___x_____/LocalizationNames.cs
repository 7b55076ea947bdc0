// Join: the text lookup this folder's files call as _x___x_xx____xxx_x_xxx__.GetText(key, 0, false) and with arguments is Localization.GetText
// (as the readable twins of this folder's files name it); declared nowhere under
// this name, it hands on to the built class WelreLio.___xx_xxx_________xx_x__.Localization (also its default language).
namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public static class _x___x_xx____xxx_x_xxx__
    {
        public static string GetText(string key, int index = 0, bool useFallback = false) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);

        public static string GetText(string key, params string[] args) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, args);

        public static string GetText(string key, int index, params string[] args) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, args);

        // the default language the client preferences fall back to (010 _x_xxx___x_x_xxx_xx_xx__.cs)
        public static string DefaultLanguage => global::WelreLio.___xx_xxx_________xx_x__.Localization.DefaultLanguage;
    }
}
