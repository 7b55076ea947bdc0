// Gap: the string resources class (imported as GB) that the command base (_xxxxxxx_x__xxxx___xx: the key suffix of a
// plural phrase) and the documentation command (the product title in its address) read; no resource file ships with
// the project, so its two members hold their plainest values.
namespace WelreLio.__xxx_xxx__xx_xxxxx_____._xx___xxxx__x__xx____.__x__xx___x_xxx_____._xxxx_xx_x_
{
    public static class CommandStrings
    {
        public const string CMD_PHRASE_PLURAL = "_PLURAL";
        public const string mainTitle = "WelreLio";
    }
}
