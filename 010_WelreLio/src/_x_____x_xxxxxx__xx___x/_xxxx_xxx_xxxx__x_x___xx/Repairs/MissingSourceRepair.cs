namespace WelreLio._x_____x_xxxxxx__xx___x._xxxx_xxx_xxxx__x_x___xx.Repairs {
    using System;
    using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

    internal sealed class MissingSourceRepair :
        _x_x__xx_xx_x_x______xx<_____xx___xxx_x__xxxxx>
    {
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("", "\u0090\rðÇ@púõi{"));

        public override void _xx__xx___xxxx_xx__xxx__(
            _____x__x_x_x__xxxxx__x_ context,
            _____xx___xxx_x__xxxxx entity) {
            if (entity.SourceId != null) {
                bool sourceMissing;
                if (entity.SourceType == _____xx___xxx_x__xxxxx.______xxxxx___x_xxx_x_x.Thought) {
                    sourceMissing = context._x_x_xx_____xx_xxxx_x_.___x__xxxx___xxx_x_xxx<__x_x__xx_x__xxx_x_x____>(entity.SourceId.Value) == null;
                } else if (entity.SourceType == _____xx___xxx_x__xxxxx.______xxxxx___x_xxx_x_x.Link) {
                    sourceMissing = context._x_x_xx_____xx_xxxx_x_.___x__xxxx___xxx_x_xxx<_______x____xxxx___x___>(entity.SourceId.Value) == null;
                } else {
                    Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("ÕéåûóÔÄ\u0091ûÞª¨º¿\u0083\u009BÐ²\u0088cc`;QFEE] l'#\u0011\rAV8òîüí\u0080îê\u008F\u009C", "") + string.Format("{0}", ((_x___x___xx_xxxxx__x__x_)entity).Id) + Decode("e", "úycsöû\u000C7¤")), 19);
                    sourceMissing = true;
                }

                if (sourceMissing) {
                    ILogger logger = Log;
                    string[] parts = new string[5];
                    parts[0] = Decode("¿egwwDF\\\u0015y5/?,\u007F", "=D\u001F\\D");
                    parts[1] = string.Format("{0}", ((_x___x___xx_xxxxx__x__x_)entity).Id);
                    parts[2] = Decode("", "\u0010£o½\u000E¸\u009DÍ)·Mß`");
                    parts[3] = string.Format("{0}", entity.SourceId.Value);
                    parts[4] = Decode("DO\u0014\u0008ð«áöÕÕÍÐ\u009C·¢¾\u00AD¸\u008E\u0099Û\u0097jdz8vU\rYR1:999KL \u001Fõüæøú\u0084ÎÄÜ®³é¦ü\u0090\u0085\u0084\u008Acb.|x\u0003^^\u0018Q3!8u", "2÷\u0087¶&X»\u0092");
                    logger.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(string.Concat(parts)), 24);
                    entity.SourceId = default;
                    context._x_x_xx_____xx_xxxx_x_._xxx____x___x_xx__x__(entity, true, true, false);
                    context.__xx_xx_xx__xx____xxx_.__x_xx___xx__xx_xxxxxx(new Guid[] {
                        ((_x___x___xx_xxxxx__x__x_)entity).Id
                    });
                    context._xx___xx__xxx___x___xxx.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ñÝ·«\u0098¶«\u0083\u008A\u0086\u0092ws?UvU^]U%\n1;;\u000B\u0008\u0012\u0008Äþêøé÷ÄÇË£¢", "hä¹®£'U\u008BÈä\u0094ø\u0001«"), 0, false));
                }
            }
        }

        private static string Decode(string text, string key) {
            char @__key = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] @chars = text.ToCharArray();
            for (var @i = 0; @i < @chars.Length; ++@i) {
                @chars[@i] = (char)(@chars[@i] ^ (@__key + @i * 7) % 0xFF);
            }

            return new string(@chars);
        }
    }
}
