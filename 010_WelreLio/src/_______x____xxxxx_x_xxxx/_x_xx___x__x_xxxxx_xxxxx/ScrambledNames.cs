// Join: this folder's files (IssueFix's copy __xxxx_x__xx_xxx_xx_x___) look a text key up as key.__x_x_xx__x_x_xx___xx_xx(), the
// form of Localization.GetText that token alignment with the built IssueFix pairs it with; declared nowhere, it hands on
// to the built class.
namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx
{
    static class ScrambledTextNames
    {
        public static string __x_x_xx__x_x_xx___xx_xx(this string key) => Localization.GetText(key);
    }
}
