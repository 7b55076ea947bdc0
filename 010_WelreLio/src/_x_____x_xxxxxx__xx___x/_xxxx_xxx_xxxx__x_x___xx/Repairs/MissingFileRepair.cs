namespace WelreLio._x_____x_xxxxxx__xx___x._xxxx_xxx_xxxx__x_x___xx.Repairs {
    using System.IO;
    using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;

    internal sealed class MissingFileRepair :
        _x_x__xx_xx_x_x______xx<__x__x_xxxxxxx__xxx_xxx>
    {
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("BuAi@X))`\u00163\u0011\u000F_<\u001EòìÝõÖÌ×Å×±µý\u008E\u0080\u009B\u0084\u0085ÓHe`iHFHpT(.\u0013-\u0014\u0006\r\u001D\u0011æäåÜþÒÌýÕ¶¬·¥·\u0091\u0095§\u009Bqb", ""));

        private readonly IBrainFilePathResolverFactory _pathResolverFactory;
        private readonly ___x_x_x_x__xxxx_x_x_x__ _missingFileHandler;
        private readonly WelreLio.Common.ClientInfo _settings;

        public MissingFileRepair(
            IBrainFilePathResolverFactory pathResolverFactory,
            ___x_x_x_x__xxxx_x_x_x__ missingFileHandler,
            WelreLio.Common.ClientInfo settings) {
            _pathResolverFactory = pathResolverFactory;
            _missingFileHandler = missingFileHandler;
            _settings = settings;
        }

        public override void _xx__xx___xxxx_xx__xxx__(
            _____x__x_x_x__xxxxx__x_ context,
            __x__x_xxxxxxx__xxx_xxx entity) {
            if ((_settings._____xx_x_xx___xxx___xx_ ? entity._xx__x_x_xx_x___x__ : entity._x____xxx_x____xxx___xxx) ==
                true) {
                string @__path = _pathResolverFactory
                                 .____x__x___xx_____x_x_x(context.__x__x_x___x_xx___x)
                                 .__xxx_xxx__xx__xxx____x(entity);

                if (System.IO.File.Exists(@__path) == false) {
                    Log.__x_xxxx__xxx___x__x____(
                        __x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(
                            Decode("", "l¬²«~íçÕv\ti\u0016G\tß") +
                            string.Format("{0}", ((_x___x___xx_xxxxx__x__x_)entity).Id) + Decode(
                                "j?7+F\u000B\u001B\u000Eìí°öê\u0085ÀÜÙ\u00A0¼¦¹³Ä", "\t]º)¯|Ä§ë\u000E") + @__path),
                        45);
                    _missingFileHandler.______x_xxxxxx__xx_xx_xx(
                        context.__x__x_x___x_xx___x._x____xx__xxx_xx__xxxx_,
                        ((_xxx_x____xxxx_xxxxxxxx)entity).BrainId,
                        ((_x___x___xx_xxxxx__x__x_)entity).Id);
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
