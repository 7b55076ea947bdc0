// Join: the text lookup this folder's files call as ___xxx_x_xxxx_x____x___x.GetText(key, 0, false) and with arguments is Localization.GetText
// (as the readable twins of this folder's files name it); declared nowhere under
// this name, it hands on to the built class WelreLio.___xx_xxx_________xx_x__.Localization.
namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public static class ___xxx_x_xxxx_x____x___x
    {
        public static string GetText(string key, int index = 0, bool useFallback = false) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, useFallback);

        public static string GetText(string key, params string[] args) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, args);

        public static string GetText(string key, int index, params string[] args) => global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, index, args);
    }
}
