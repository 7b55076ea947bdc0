using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._x_____x_xxxxxx__xx___x._xxxx_xxx_xxxx__x_x___xx.Repairs
{
    internal sealed class OnlineLinkRepairCheck : __xx_xx_xxx_x__xxxxxxxxx
    {
        private readonly __xxx_xxx__x_xxxx__x____ _host;
        private readonly ____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager _connectionManager;

        public OnlineLinkRepairCheck(__xxx_xxx__x_xxxx__x____ host, ____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager connectionManager)
        {
            _host = host;
            _connectionManager = connectionManager;
        }

        public override void _x___x__xx_xx__xx__x__xx(_____x__x_x_x__xxxxx__x_ context)
        {
            if (context._x_xxxx__xxx___x__x_x_x_._xx_x_xxx__x_x__x__x__._xx____xxxxxxx____x_x__x)
            {
                return;
            }

            ______xx_____xx______xxx.___x__x_xxx_____x__xxxx linkSetting = context._x_x_xx_____xx_xxxx_x_._x_x___xx__xxx__x__xx_xx<______xx_____xx______xxx.___x__x_xxx_____x__xxxx>()
                .SingleOrDefault(setting => setting.Id == ______xx_____xx______xxx.___x__x_xxx_____x__xxxx._x___x_____xx_x_xx_x_xx(context.__x__x_x___x_xx___x.__x___x_xx_xxxxxxx______, ______xx_____xx______xxx.BrainSettingKey.OnlineLinkId));

            if (linkSetting != null)
            {
                Guid linkId = Guid.Parse(linkSetting.Value);
                if (context._x_x_xx_____xx_xxxx_x_.___x__xxxx___xxx_x_xxx<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(linkId) != null)
                {
                    return;
                }
                Log.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("fCFV%h!9)D\r\u001B\u0017ä§æúñÆ\u008AåÐÐ³ª¼¯Â\u008F\u009F\u0085ÞD\u007FurL\t", "\u001Aö`³¿3§") + $"{context.__x__x_x___x_xx___x.__x___x_xx_xxxxxxx______}", Array.Empty<object>()), 50);
            }
            else
            {
                Log.__x_xxxx__xxx___x__x____(___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Decode("J\u007FbrA\u000C]U5h)?3\0K\u001A\u0016íâ®ÁôÌßÖÐËæ¾±¯\u0096\u0080\u009E\u0090Þ`bf;`[Q^Pe", ".\u0006îå\u0098\u000CµÐlÇ+") + $"{context.__x__x_x___x_xx___x.__x___x_xx_xxxxxxx______}", Array.Empty<object>()), 55);
            }

            context.___x_xxx__x_xxx_xxxx_xxx.Add(new __xx___x__xx__x___xx__xx
            {
                _x______xx_x____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                ___xx_xxx___x___x_____x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                ___x_x_x_xxxx__x__xx__x = new RestoreOnlineLinkTask(_host, _connectionManager, context.__x__x_x___x_xx___x)
            });
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255)); }; return new string(chars);
        }

        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Decode("", ""));

        private sealed class RestoreOnlineLinkTask : _________x_xx_x________x
        {
            private readonly __xxx_xxx__x_xxxx__x____ _host;
            private readonly ____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager _connectionManager;
            private readonly ___xx_xxxxx__xx_x__xx_x_ _brain;

            public override string __xxxxxx_xxx__x____xxxxx
            {
                get
                {
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Bl`zkGDRY7%'#O%\u0006\u0005\u000EíåõÑÏÊËáÔ¬¿¶°«§\u008E\u0080\u0092ldEqkJH", "¦¿\u001B\u0084\u0006³ËG"), 0, false);
                }
            }

            public RestoreOnlineLinkTask(__xxx_xxx__x_xxxx__x____ host, ____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager connectionManager, ___xx_xxxxx__xx_x__xx_x_ brain)
                : base(host)
            {
                _host = host;
                _connectionManager = connectionManager;
                _brain = brain;
            }

            protected override void _xxx__xx_xxxx_x_x___xxxx()
            {
                using (____x__x_xx_xx_xx_x_xx_x.______x_____xxxxx_xxx___ connection = _connectionManager.____x_____x_x__x__xxxx(_brain))
                {
                    List<______xx_____xx______xxx.___x__x_xxx_____x__xxxx> settings = connection._x_x___xx__xxx__x__xx_xx<______xx_____xx______xxx.___x__x_xxx_____x__xxxx>();

                    ______xx_____xx______xxx.___x__x_xxx_____x__xxxx templateSetting = settings
                        .SingleOrDefault(setting => setting.Id == ______xx_____xx______xxx.___x__x_xxx_____x__xxxx._x___x_____xx_x_xx_x_xx(_brain.__x___x_xx_xxxxxxx______, ______xx_____xx______xxx.BrainSettingKey.OnlineLinkTemplate));
                    ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____ link = ______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____._x_xxx_x__x__x_x__x___x_(templateSetting.Value);
                    ((______xx_____xx______xxx._xxx_x____xxxx_xxxxxxxx)link).BrainId = _brain.__x___x_xx_xxxxxxx______;
                    link.Kind = ______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Online;

                    link._xxx__x______xx_x__xxx_ = new ______xx_____xx______xxx._x_x___xxx______xx_xx._x__x_____xxx_xxx___xxx(______xx_____xx______xxx.__x_xx_xxxx_x__xxxxxxxx.Unverified, "", 0, false, false, 0, null);

                    connection._x___xx_xxxx_xxx_x_x____<______xx_____xx______xxx.__x_x__xx_x__xxx_x_x____>(link);

                    ______xx_____xx______xxx.___x__x_xxx_____x__xxxx linkIdSetting = settings
                        .SingleOrDefault(setting => setting.Id == ______xx_____xx______xxx.___x__x_xxx_____x__xxxx._x___x_____xx_x_xx_x_xx(_brain.__x___x_xx_xxxxxxx______, ______xx_____xx______xxx.BrainSettingKey.OnlineLinkId));

                    if (linkIdSetting != null)
                    {
                        linkIdSetting.Value = link.Id.ToString();

                        connection._xxx____x___x_xx__x__<______xx_____xx______xxx.___x__x_xxx_____x__xxxx>(linkIdSetting, true, true, false);
                    }
                    else
                    {
                        linkIdSetting = ______xx_____xx______xxx.___x__x_xxx_____x__xxxx._xx_xx____xx__xxx_x_xxxx(_brain.__x___x_xx_xxxxxxx______, ______xx_____xx______xxx.BrainSettingKey.OnlineLinkId);
                        linkIdSetting.Value = link.Id.ToString();
                        connection._x___xx_xxxx_xxx_x_x____<______xx_____xx______xxx.___x__x_xxx_____x__xxxx>(linkIdSetting);
                    }

                    __x_x_xx__xx____xx_x___x.__xxx__xx_x__xx_____x_xx();

                    _host._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¼¥ç§\u00ADfîÝt¬"), new string[] { templateSetting.Value }));

                    connection._xxxx_____xx_xxx_xx___x_();
                }
            }

            private static string Decode(string text, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255)); }; return new string(chars);
            }
        }
    }
}
