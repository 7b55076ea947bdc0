using System.Linq;
using WelreLio._.____xx_xx_x_x_____x_xxx_;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_;
using WelreLio._____x__x__x__xxx_______._xx_xx_xx_x__xxx__x_x_xx_;

namespace WelreLio._xx_x_____x___x.__x__xxx___x__xxx_x___.RecordHandlers
{
    internal sealed class EmptyShelfCheck : _x_xxx_x_xx_xx_x_____xxx
    {
        private readonly WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x _host;
        private readonly WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager _connectionManager;



        public EmptyShelfCheck(WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x host, WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager connectionManager)
        {
            _host = host;
            _connectionManager = connectionManager;
        }

        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(DecodeString("\"\u0015áÉàøÉÉ\u0080öÓ±¯ÿ\u009C¾\u0092\u008C½\u0095wovjvRT\u001Ao#:;$p(\u0005\0\tèæèÞòÉÎæÑ¯²©½¨§\u008B\u0085\u0099Iizp{QCEAk'>?", "\u008Fä\u0095lü\\õØ×Þ"));

        private sealed class RestoreEmptyShelfStep : _xx_x_x_x__x_xxx___x__x

        {
            private readonly WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x _host;
            private readonly WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager _connectionManager;
            private readonly WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_ _brain;

            public override string ___xxx__xxxxxxx_x_____ => WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "üÜlçí\u0013è"), 0, false);
            public RestoreEmptyShelfStep(WelreLio._____x__x__x__xxx_______.___x____xx_____x_____x_x host , WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.IBrainDataConnectionManager connectionManager , WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_ brain) : base(host)
            {
                _host = host;
                _connectionManager = connectionManager;
                _brain = brain;
            }

            protected override void ___xx____x_x____x____x__()
            {
                using (WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _connectionManager._xxxxxx____xxx__x_xx_xxx(_brain))
                {
                    var settings = connection.__xx_x_xx_xx_xxxxx____x_<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>();
                    var sourceSetting = settings.SingleOrDefault(setting => setting.Id == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(_brain.__xx_xxx__xx_xxx__xxx_, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.BrainSettingKey.SelfBrainId));
                    var shelfName = sourceSetting != null ? sourceSetting.Value : string.Empty;
                    var shelf = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__.___xxx__x__x_x__x__xxx__(shelfName) ;
                    shelf.BrainId = _brain.__xx_xxx__xx_xxx__xxx_;
                    shelf.Kind = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxx_xx_x______x____x__.Library;
                    shelf.___x__x__x_x_xxxxxxx__x = new WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx.__x_x_x__x___x_xx__x_x(WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x____x_x___x___xxxxx_x_.LockdownInit2, "", 0, false, false, 0, null);
                    connection._xx_xx_xx_x_x_x_xx_x____<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(shelf);
                    var emptyShelfSetting = settings.SingleOrDefault(setting => setting.Id == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(_brain.__xx_xxx__xx_xxx__xxx_, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.BrainSettingKey.EmptyShelfId));
                    if (emptyShelfSetting != null)
                    {
                        emptyShelfSetting.Value = shelf.Id.ToString();
                        connection.___xx_xxxxx_xx_x_x_x<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>(emptyShelfSetting, true, true, false);

                    }
                    else
                    {
                        emptyShelfSetting = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_.____xx_xx__x_x_xx(_brain.__xx_xxx__xx_xxx__xxx_, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.BrainSettingKey.EmptyShelfId);
                        emptyShelfSetting.Value = shelf.Id.ToString();
                        connection._xx_xx_xx_x_x_x_xx_x____<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>(emptyShelfSetting);

                    }

                    WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_._x___x_x_xxxxxxx__xx_x__();
                    _host.ShowMessage(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "´\u008E-_|û\u0083y"), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u000E0,>/\u0003\0\u001Eåûùãç\u008BáÚÉ²¡¡±\u0095\u008B\u0086\u0097\u00ADigzquPjQM)( \u00163\u000E\u001A\u001D\u001D\u000BãéÐþÑÊÂÞÎ±¥¼´", "í\u0089xZ"), shelfName));
                    connection.____x_x_x__x_x_x_xx_xxx();

                }
            }
            private static string Decode(string value, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
                }
                return new string(chars);
            }
        }

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        public override void _x_x_x_x____x_xx_x___xx_(_x_xx_xxx_xxxxxxx_xx_xx_ context)
        {
            if (context.___xx___x____xxxxx__xx._xxxx__x__x_x_x_______x_._xxx_x____x__xxxxxx__xx_)
            {
                return;
            }
            var emptyShelfSetting = context._x_x_xxxx____x_x___x_x__.__xx_x_xx_xx_xxxxx____x_<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_>().SingleOrDefault(setting => setting.Id == WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_._x_xx_xx_xx_x_xx___x__x_(context._xxx___x_x_xx_xxx_____.__xx_xxx__xx_xxx__xxx_, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.BrainSettingKey.EmptyShelfId));
            if (emptyShelfSetting == null)
            {
                Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "³\u00ADd|\u000Fj-¸u¹") + string.Format("{0}", context._xxx___x_x_xx_xxx_____.__xx_xxx__xx_xxx__xxx_), System.Array.Empty<object>()), 55);
            }
            else
            {
                var shelfId = System.Guid.Parse(emptyShelfSetting.Value);
                if (context._x_x_xxxx____x_x___x_x__.__xx________x_x_x___x_<WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__>(shelfId) != null)
                {

                    return;
                }

                Log.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "\u008Dã´5åZHbËÀ_\u001AÑ\u0019") + string.Format("{0}", context._xxx___x_x_xx_xxx_____.__xx_xxx__xx_xxx__xxx_), System.Array.Empty<object>()), 50);
            }
            context._x_x__x_xxx_x_xxxx____xx.Add(new _x__x__xx_x__x__x__x__()
            {

                __xx__x_xx_x_xx_xxx_xxx_ = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÝÁÓÏüÒ·¯¶ª¶\u0092\u0094Ú¶jybqqAe[V'\u001D88+\u0002\u0004\u0007)éçýâÙÁØÑË©·º¼³\u008D", "Y©ÆÏRì\u0006.\u0012"), 0, false),
                __x__x_x____xxxx____x__ = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "ñ*áÑó\u0007h)\u0010\u0017XaC"), 0, false),
                _x_________xx_xx_x___xxx= new RestoreEmptyShelfStep(_host, _connectionManager , context._xxx___x_x_xx_xxx_____)
            });

        }
    }
}
