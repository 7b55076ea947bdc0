/*
 * Checks whether a brain's Id setting points to an entity that still exists, and reports a problem
 * with a repair when it does not. The check runs against the context's data: it looks up the
 * setting, parses its value as a Guid and looks up the entity. When the setting is absent or its
 * target is missing, it logs the brain id and adds a problem entry. The entry carries a
 * RepairAction that opens its own connection for that brain, inserts a new entity, points the Id
 * setting at it and notifies the host.
 */
using System;
using System.Linq;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;

namespace WelreLio._xx_xx_x__xx______x____x._x____xxxxxx____xxx___._x_xx___x_xxxx_xxx___xxx
{
    internal sealed class ______x_xxx__x_xxx_x__x : ___x__x_x_xx_xx____
    {
        /// <summary>
        /// The logger name comes from Decode, as do all the message and text keys in this file.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(Decode("", ""));

        private readonly _xxx_xxx_x____x___x_x_xx _host;
        private readonly IBrainDataConnectionManager _connectionManager;

        public ______x_xxx__x_xxx_x__x(_xxx_xxx_x____x___x_x_xx host, IBrainDataConnectionManager connectionManager)
        {
            this._host = host;
            this._connectionManager = connectionManager;
        }

        /// <summary>
        /// Each char is XORed with (temp + 7*i) % 255, because % binds tighter than ^; temp is the
        /// sum of the key's first four chars. For example, with temp 300 the char at i = 2 is XORed
        /// with (300 + 14) % 255 = 59. Applying Decode a second time with the same key restores the
        /// input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char temp = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] arr = value.ToCharArray();
            for (int i = 0; i < arr.Length; i++)
                arr[i] = (char)(arr[i] ^ (temp + (i * 7)) % 255);

            return new string(arr);
        }

        public override void _x_____xx_xxxx_xxx____x_(_xx__x__x_____xxx___x___ context)
        {
            // When this context flag is set, the check stops here and no problem is reported.
            if (context.___x_x__xxxx___xx___._xx_______xx_x____xx_xxx._____x____xx___x__x_xx_)
                return;

            // The setting key is built from the brain id and BrainSettingKey.Id. SingleOrDefault
            // returns null when no setting matches and throws when more than one does.
            var idSetting = context.___x_x_xxx_xxx______xx.___xxx_xxx_____x_x_x__xx<_x__xx___xxxxx_x_____x__>().SingleOrDefault(setting => setting.Id == _x__xx___xxxxx_x_____x__.__xxx_x_xx_xx___x__xx_xx(context.__xx_xx_x_x_xxx_xx_x_x_x.__xxx_xxxx_x_x_xxxxxxxx, BrainSettingKey.Id));

            if (idSetting != null)
            {
                // Guid.Parse throws if the stored value is not a Guid, so a malformed value ends
                // the check with an exception instead of a problem entry.
                var num = Guid.Parse(idSetting.Value);

                // If the referenced entity is found, the brain is consistent and nothing is logged
                // or reported.
                if (context.___x_x_xxx_xxx______xx.__x_x__x_xx__xxxxx__xx_x<__xx_xxxxxxxxx_xxxx_xxxx>(num) != null)
                    return;

                Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\\Ù¥¸¼Óggrc6\u001E\u000Ez~\u007F\n\u001A\r\u000E\rmX\bÖøÞÒ\u00AD\u00A0£­®\u00BB\u008F\uFFBD\uFFBD\uFFBD\uFFBD\uFFBD\uFFBD\uFFBD\uFFBD\uFFBD\uFFBEoA@&\u001B\u0005-ëæåç²ÏÊà» \u0004\u0019\u001F", "f¦\u0003;Òï") + string.Format("{0}", context.__xx_xx_x_x_xxx_xx_x_x_x.__xxx_xxxx_x_x_xxxxxxxx)), 60);
            }
            else
            {
                // This branch covers a brain that has no Id setting at all. It falls through to
                // the same problem entry as a dangling reference.
                Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(Decode("\u009B°\u0093\u0081\u0090Ûmee8yOCP\u001B*&=2~1\u0004\u001C\u000Fæàû¶îÁßÆÐ®\u00A0î³³\u0091Ê³\u008Aan`5", "A¼Ï\u000B\u00080\u000FÇ\\") + string.Format("{0}", context.__xx_xx_x_x_xxx_xx_x_x_x.__xxx_xxxx_x_x_xxxxxxxx)), 65);
            }

            // The repair is bound to the brain from this context, so it acts on that brain's data
            // even though it runs later.
            context._____xxxxx____xx_xx_x_x.Add(new _x__xx__x_xxxxx_______xx { _xx_x_xxxx________x_xxxx = _x___xx__x_____x__xxxxxx.GetText(Decode("", ""), 0, false), __x_xx__xxx__x__x_xxx_x = _x___xx__x_____x__xxxxxx.GetText(Decode("KwiEb\\M% <<(\u001AD<\u0011\u000CõäúüêÆÝÒê\u00AD£¦½\u0089\u009C£\u0099\u0093bHviBZFFI-$<", "ªB®s="), 0, false), __xx_xxx_xx_x__xxx_xxx__ = new RepairAction(_host, _connectionManager, context.__xx_xx_x_x_xxx_xx_x_x_x) });
        }

        /// <summary>
        /// The repair action is run later through its base class. It does all of its work on a
        /// fresh connection taken from the connection manager.
        /// </summary>
        private sealed class RepairAction : ___x__xx_x___xxx_x__xxx
        {
            private readonly _xxx_xxx_x____x___x_x_xx _host;
            private readonly IBrainDataConnectionManager _connectionManager;
            /// <summary>
            /// _brain is the context's brain captured at check time. It is used both to open the
            /// connection and to build setting keys.
            /// </summary>
            private readonly _x_x______x_x__xx_xxx__ _brain;

            public override string ___xxxx_x_xxx_xx__xx_xx
            {
                get
                {
                    return _x___xx__x_____x__xxxxxx.GetText(Decode("ßÃÝÑþÐ±©´¨\u0088\u009C\u0096Ø°l\u007F`sOOgYP!\u001F:6\u0015\0\u0006\u0001=àþø÷ñòÄÀ×§", "ñ\u0007}%Hzª\u0019"), 0, false);
                }
            }

            public RepairAction(_xxx_xxx_x____x___x_x_xx host, IBrainDataConnectionManager connectionManager, _x_x______x_x__xx_xxx__ brain) : base(host)
            {
                this._host = host;
                this._connectionManager = connectionManager;
                this._brain = brain;
            }

            /// <summary>
            /// The steps run in order: read the parent name, create and insert the entity, write
            /// its Id into the setting, notify the host, and finally call the closing method on the
            /// connection.
            /// </summary>
            protected override void ____x_xx__xx_x_xxxx__x_x()
            {
                using (var connection = _connectionManager._x_x_x_x____xx_x______(_brain))
                {
                    var settings = connection.___xxx_xxx_____x_x_x__xx<_x__xx___xxxxx_x_____x__>();
                    var sourceSetting = settings.SingleOrDefault(setting => setting.Id == _x__xx___xxxxx_x_____x__.__xxx_x_xx_xx___x__xx_xx(_brain.__xxx_xxxx_x_x_xxxxxxxx, BrainSettingKey.IdParent));
                    // If there is no IdParent setting, the new entity gets an empty name.
                    var thoughtName = sourceSetting != null ? sourceSetting.Value : string.Empty;

                    var thought = __xx_xxxxxxxxx_xxxx_xxxx._____xxx__x__xx__xx_x_xx(thoughtName);

                    thought.BrainId = _brain.__xxx_xxxx_x_x_xxxxxxxx;
                    thought.Kind = _xxx_xxxxxx_x__xx_x_x_x.Normal;
                    thought.__x_xxx_x_____x_xx__xx = new ___xxxxx_xx___x__xx___xx._____xxxx___xx_xxxx_x(___x_x_xx___xxx__x___.Private, "", 0, false, false, 0, null);

                    // The entity is inserted before thought.Id is copied into the setting.
                    connection._xxx_x___x__x___xxx_xx__<__xx_xxxxxxxxx_xxxx_xxxx>(thought);

                    // The same settings list loaded above is searched again, so the repair does
                    // not query the connection a second time.
                    var idSetting = settings.SingleOrDefault(setting => setting.Id == _x__xx___xxxxx_x_____x__.__xxx_x_xx_xx___x__xx_xx(_brain.__xxx_xxxx_x_x_xxxxxxxx, BrainSettingKey.Id));

                    // An existing setting is updated in place, while a missing one is created with
                    // the same key and then inserted.
                    if (idSetting != null)
                    {
                        idSetting.Value = thought.Id.ToString();
                        connection.__x_____x__x_xx_x__x_x__<_x__xx___xxxxx_x_____x__>(idSetting, true, true, false);
                    }
                    else
                    {
                        idSetting = _x__xx___xxxxx_x_____x__._x_xx_x__xxx_x__xx__xxx_(_brain.__xxx_xxxx_x_x_xxxxxxxx, BrainSettingKey.Id);
                        idSetting.Value = thought.Id.ToString();
                        connection._xxx_x___x__x___xxx_xx__<_x__xx___xxxxx_x_____x__>(idSetting);
                    }

                    _xxx_x__xx_x___xxxx_xxx_._x___x_xxxx___x_xxxxx_();
                    // The second text is formatted with thoughtName, so the host message names the
                    // new entity.
                    _host.__xxx__x__x___xxxx_x_x_(_x___xx__x_____x__xxxxxx.GetText(Decode("§\u008B\u0085\u0099Iizp{QCEA\u0011\u000B$'(\u000B\u0007\u0017?\u0011èéÇòÎÝÈÞÉ\u0085¨¦°\u008F\u0089\u00AD\u009A\u0091tgwmECz\\H//", "T5\u007F"), 0, false), _x___xx__x_____x__xxxxxx.GetText(Decode("íÀ°§¹¼§­¯\u007F©\u0081\u0084\u0080\u0086\u00A5|\u00828\u008C~\r\u0001\u0017\u0016*\u001F°ÛÑÐÊÌËª \u009A¹ñôÃøÖßßÜ!!\u0099Ó§¹ÿ\u008F¡¨§Ý¹¦\u00A1\uFF7F9~||jdRDPJ@G\u0018OIV\u001BU\u0001B", "W\u0090ñýI¦"), new string[] { thoughtName }));

                    // This call comes after every write and the host notification, and before the
                    // using block disposes the connection.
                    connection._xx____x_xxxxx__x_x__xxx();
                }
            }

            /// <summary>
            /// This is the same algorithm as the outer Decode. The nested class keeps its own copy
            /// for its text keys.
            /// </summary>
            private static string Decode(string value, string key)
            {
                char temp = (char)(key[0] + key[1] + key[2] + key[3]);

                char[] arr = value.ToCharArray();
                for (int i = 0; i < arr.Length; i++)
                    arr[i] = (char)(arr[i] ^ (temp + (i * 7)) % 255);

                return new string(arr);
            }
        }
    }
}
