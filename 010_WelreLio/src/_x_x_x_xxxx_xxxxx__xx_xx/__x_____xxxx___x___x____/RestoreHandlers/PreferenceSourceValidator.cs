#nullable disable
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__x_____xxxx___x___x____.RestoreHandlers
{
    internal sealed class PreferenceSourceValidator : ___xx___x_x_x_x__x_xx__<
        WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>
    {
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger
            Logger =
                WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(
                    Unscramble(
                        "n)-\r$<\r\u0005\\:ïõë»ØÂÞÐñÑ²¨³©\u008B\u009D\u0089Ùªg~\u007Fh\u000CdYDM,\"4\u0019\0\u0004\n\u0018\u0019åù×ïÅÉÚæÓ¶¸²½\u009B\u0087\u0099\u0095²m~t\u007FmOYMo#:;",
                        "n3h0ÂÓï\u001C¼ïK"));

        public override void _____xxxx_xxx_x__xx_xxxx(___x___x_x__xxxx__xx__x_ context,
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx
                preference)
        {
            if (preference.SourceId.HasValue)
            {
                bool sourceMissing;
                if (preference.SourceType ==
                    WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx
                        ._xxx___xx_x____x__x.Settings)
                {
                    sourceMissing = context._x__xx_xx_xxx_xx_x___x_
                        .___x_x_x_xx___xxx_x___xx<
                            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_
                        >(preference.SourceId.Value) is null;
                }
                else if (preference.SourceType ==
                         WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx
                             ._xxx___xx_x____x__x.Notes)
                {
                    sourceMissing = context._x__xx_xx_xxx_xx_x___x_
                        .___x_x_x_xx___xxx_x___xx<
                            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.___x________xxxxx__xx
                        >(preference.SourceId.Value) is null;
                }
                else
                {
                    Logger.__x__xx__xx___xxxx_xxxx(
                        WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            Unscramble(
                                "+ëçýõÖÆ\u008FõÜ¨®¼½\u0081\u0095Î°\u008Aaef9SH[G_&j%!/\u0003CT>ôìþã¾ìè\u0089\u009A",
                                "÷\në\u0090}\u0008{D\u0019'È|Â") +
                            string.Format("{0}", preference.Id) +
                            Unscramble("Ô", "-É\u008CwÂ¨1\u0091")),
                        19);
                    sourceMissing = true;
                }

                if (sourceMissing)
                {
                    string[] parts = new string[5];
                    parts[0] = Unscramble("½gaquFHB\u0017{3)=.A", "");
                    parts[1] = string.Format("{0}", preference.Id);
                    parts[2] = Unscramble("", "Iî^¨¸Q#¼");
                    parts[3] = string.Format("{0}", preference.SourceId.Value);
                    parts[4] = Unscramble(
                        "U\u00A0åûá¼ÐÅÄÊÜ£í\u00A0³\u008D\u009C\u0097\u009F\u008A)a}uI\tYD\u001E(% )\u0008\u0006\u0008X]×îæíÉÉÉ\u0095Ùµ¯¿¬ø\u0095Í\u0087\u0094vxr}?OI\u0014O-i>\"2\tB",
                        "¼c 9µ\u0081");
                    Logger.__x__xx__xx___xxxx_xxxx(
                        WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(
                            string.Concat(parts)),
                        24);
                    preference.SourceId = null;
                    context._x__xx_xx_xxx_xx_x___x_
                        .___xxx_x_xx_xxxxxxxxxxx<
                            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.____xxxx_x_x___xx_x__xx>(
                            preference, isCurrent: true, acceptPropagation: true,
                            clientHasChanges: false);
                    context._xxx_____xx__xxxxxxx__x_
                        .__xxxxx__x_xx___x___xxx_(preference.Id);
                    context._xxxx_xx__x_xx_xxxx__.Add(
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                            Unscramble(
                                "Ei{wTJ_W^2.:,r.\u0003\u0002\u000B\u0016èê×úÎÌÞÓß·\u0089¥¿\u008F\u009C¼\u0099\u0088wov",
                                "\u0081ì9Y,«u\u0083"),
                            0, false));
                }
            }
        }

        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
