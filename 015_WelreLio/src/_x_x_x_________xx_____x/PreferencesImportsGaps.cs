// Gap: the types the preferences window __xxxx_xx_xxx_xxxx__xx (.cs, .3.cs, .4.cs) names and no file declares.
// _x_x_x________xxx__xx_ and __xx_____x__xxx_xx___xx: the window's .cs imports them with `using static`, which takes types
// only (015's ImportedNamespaces.cs had the first as an empty namespace, which nothing else imports); none of the names the
// window leaves unresolved is known to come from them, so they stand empty until a caller shows a member.
// AiModelKind: the kind of the AI model setting ___x__x_x___xx_x__xx_x__, in the namespace its callers name.
// The window offers the values 1, 5 and 7 in its sixth page's list (.3.cs) and stores the chosen one; the Summarize and
// Rewrite commands of ___x_xxxxx_xx_xx____xxx_ compare the setting with Human and with (the kind)1 at the same place (the
// GPT-4o model for it, the model mapped from the setting otherwise), so Human is 1. The other values have no name a caller gives.
namespace WelreLio
{
    public static class _x_x_x________xxx__xx_
    {
    }

    public static class __xx_____x__xxx_xx___xx
    {
    }
}

namespace WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx
{
    public enum AiModelKind
    {
        Human = 1
    }
}
