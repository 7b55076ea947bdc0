// Join: the text lookup this folder's files call as _x_xxxx____xxx_x__x_x__x.GetText(key, 0, false) and with arguments is Localization.GetText
// (as the readable twins of this folder's files name it); declared nowhere under
// this name, it hands on to the built class WelreLio.___xx_xxx_________xx_x__.Localization.
namespace WelreLio.____x___xxxxx_x_xx_xxxx
{
    public static class _x_xxxx____xxx_x__x_x__x
    {
        public static string GetText(string key, int index = 0, bool useFallback = false) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);

        public static string GetText(string key, params string[] args) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, args);

        public static string GetText(string key, int index, params string[] args) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, args);
    }
}
