/*
 * Repairs a channel entity. When the channel's check passes, it logs the channel and renames the
 * channel to the last segment of its Location. If the sanitizer would then change the name, it
 * adds a notification to the context's list. That notification holds two ChannelNameAction
 * instances, one built with an empty name and one with the sanitized name, so which one runs is
 * decided later. Both actions share the message service and dependency resolver given to the
 * constructor, and each resolves its own channel manager when it runs.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._x______xxxx_x_x__x_xx_._xxxxx_x___xx_x______xx_._xxxxxxx___xx_xxx_x__xx
{
    internal sealed class AddChannelCommand : _xx__x__x__x_xx__xx_xx_x<__xx__xxx_xx___xxxxx___x>
    {
        private static readonly ILogger Logger = __x_xx__x_x____x____x_x_.GetLogger(
            Decrypt("ÏÊÌòÅß¬¢ý\u0099\u008E\u009A\u008AØ¹dxrSO\\JQO-?+w4\u0006\u001D\u001E\u000F\u00ADÃýôúÁÌØú¶½±´¶\u0088\u0089\u009D\u008ELh}rZDXRs/<*1/\r\u001F\u000B-áôå", ""));

        /// <summary>
        /// Only passed on to ChannelNameAction, which resolves its channel manager from it when
        /// executed.
        /// </summary>
        private readonly IDependencyResolver _dependencyResolver;
        private readonly UserMessageService _messageService;
        /// <summary>
        /// Used by AutoNameChannel to apply the location-based name through the service before the
        /// entity's Name is changed.
        /// </summary>
        private readonly _x_xxxxxx______xx_x____x _discordService;

        public AddChannelCommand(
            IDependencyResolver dependencyResolver,
            UserMessageService messageService,
            _x_xxxxxx______xx_x____x discordService)
        {
            _dependencyResolver = dependencyResolver;
            _messageService = messageService;
            _discordService = discordService;
        }

        /// <summary>
        /// AutoNameChannel runs first, so the sanitizer comparison below sees the location-based
        /// name rather than the stored one.
        /// </summary>
        public override void __xx____x_x_x_x___xx_xx_(
            _x_x_x__xx____xxxx_ context,
            __xx__xxx_xx___xxxxx___x channel)
        {
            if (channel.____x__x__xxx___xxx__xxx())
            {
                Logger._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                    Decrypt("«[¼®Îð£®µÌâÚä³¥û¤¿±¤Ä³°", "qÇ(1|") + ((_xx__xx_xxxxx___xxxx_x)channel).Id +
                    Decrypt("\u0008GWNd\">5\u0005\0\u000F\u0019\\àâðêþÅÙÑÉ±é¹¹þ\u008C\u0098\u0080Úlh}r$\u0005", "") + channel.Location));
                AutoNameChannel(context, channel);
                // A notification is queued only when sanitizing would change the name, so an
                // already-sanitized name adds nothing to the list.
                if (channel.Name != __x__xxx_xxxxxx_x__xx__x._x___xxx_x__x_xx_xx___(channel.Name, false, true))
                {
                    String sanitizedName = __x__xxx_xxxxxx_x__xx__x._x___xxx_x__x_xx_xx___(channel.Name, false, true);
                    // The notification is only appended to the context's list; nothing here runs
                    // either action.
                    List<_x_x_xx__xx__xxxx_xx> notifications = context._x_xx_xxx_x_____xxx_x_xx;
                    _x_x_xx__xx__xxxx_xx notification = new _x_x_xx__xx__xxxx_xx();
                    notification.__x__x_x______x_xxxxx_x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decrypt("Ñý×ËøÖË£ª¦²\u0096\u0090Þ¾\u0092jhszNjXVL$/'?\u0013\u001B&\u0018<ðÿóúÈÊËÛÈ\u0090¢¾ª«", "¦^#mpÃQ"),
                        new string[] { channel.Name });
                    notification.__x_xx___xxx_xx_xxx__ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Decrypt("\u0013?\u0011\r:\u0014õíèäôÐÒ\u009Cð¬««²½\u008F©\u0099\u0099rfmayQYxV~2958\n\u0004\u0015\u0019\nÉãýý", "\\Gz9@\u008Cç·\u000BË"),
                        new string[] { channel.Name, sanitizedName });
                    notification._xxxxxx__xxx___xx_xxx = channel;
                    // The first action gets an empty name, which sends ChannelNameAction down its
                    // non-renaming branch; the second carries the sanitized name and renames the
                    // channel to it.
                    notification._x_xx______xx_x_xxxx___x = new ChannelNameAction
                    (_messageService, _dependencyResolver, context._xx_x_x_____x____xx___, ((_xx__xx_xxxxx___xxxx_x)channel).Id,
                    "");
                    notification._x_x_xxxx_x_xx__________ = new ChannelNameAction(_messageService, _dependencyResolver, context._xx_x_x_____x____xx___, ((_xx__xx_xxxxx___xxxx_x)channel).Id,
                    sanitizedName);
                    notifications.Add(notification);
                }
            }
        }

        /// <summary>
        /// Takes the text after the last '/' in Location: for "a/b/c", LastIndexOf gives 3 and
        /// Substring(4) gives "c"; with no '/', LastIndexOf is -1 and the whole Location is used.
        /// </summary>
        private void AutoNameChannel(_x_x_x__xx____xxxx_ context, __xx__xxx_xx___xxxxx___x channel)
        {
            int separatorIndex = channel.Location.LastIndexOf('/');
            String locationName = channel.Location.Substring(separatorIndex + 1);

            // A name that already matches means there is nothing to rename and nothing is logged.
            if (channel.Name == locationName)
            {
                return;
            }

            Logger._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                Decrypt("ÞÒÙÕØª¤µ¹ªÅ", "Ñ=é¦PÂûª\u009C") + ((_xx__xx_xxxxx___xxxx_x)channel).Id +
                Decrypt("ÏÚÊ×ÈÖåÜ", "4D]\u0014çG £&") + channel.Name +
                Decrypt("en!3CH", "\u008BûÙå\u0094ÅZ") + locationName +
                Decrypt("\u0092", "=\u0002\u0014],8hQ÷ñ")));
            // The service call comes before the local assignment, so if it throws, channel.Name
            // keeps its old value.
            _discordService._____x__xxx__xx__xx____x(context.__x_xxx_x__xxxx_xx_x_x, ((_xx__xx_xxxxx___xxxx_x)channel).Id, locationName);
            channel.Name = locationName;
        }

        /// <summary>
        /// Turns an encoded literal into text: the seed is the sum of the first four key
        /// characters, and each character is XORed with (seed + i * 7) % 255; since XOR undoes
        /// itself, applying it again with the same key returns the input.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is reduced first: seed 100 at i = 2 gives
                // (100 + 14) % 255 = 114, and the mask always lies between 0 and 254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// A deferred action attached to a notification: an empty _name selects one path, and any
        /// other value renames the channel to _name.
        /// </summary>
        private sealed class ChannelNameAction : _x_xx___xxxxx__xx__x_xx
        {
            private readonly UserMessageService _messageService;
            private readonly IDependencyResolver _dependencyResolver;
            private readonly ___x_x____xxx___x__xxxxx _guild;
            private readonly Guid _channelId;
            private readonly string _name = "";

            public ChannelNameAction(
                UserMessageService messageService,
                IDependencyResolver dependencyResolver,
                ___x_x____xxx___x__xxxxx guild,
                Guid channelId,
                string name) : base(messageService)
            {
                _messageService = messageService;
                _dependencyResolver = dependencyResolver;
                _guild = guild;
                _channelId = channelId;
                _name = name;
            }

            /// <summary>
            /// The label's localized entry is chosen by whether a name was given, matching the
            /// branch taken in the execute method.
            /// </summary>
            public override string ____x_xxx___x__x_x_xxx
            {
                get
                {
                    if (string.IsNullOrEmpty(_name))
                    {
                        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", "\u00A0\u008A¸ùÈvþv\u0089"), 0, false);
                    }
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", ""), 1, false);
                }
            }

            /// <summary>
            /// The guild is set on the manager before any channel call; both branches then call the
            /// same method with true and show a message through the message service.
            /// </summary>
            protected override void ____xxxxx__x___x_x_x___x()
            {
                // The manager is resolved on each run rather than stored, so the action keeps only
                // the resolver.
                _x___xx_x__xx__x_xx_xx channelManager = _dependencyResolver.___xxxxxx_x__x__x_x_x__x<_x___xx_x__xx__x_xx_xx>();
                channelManager.____xx__xxx____xx_x__x(_guild);
                if (string.IsNullOrEmpty(_name))
                {
                    channelManager._xx_xx__x__x__xx_______(_channelId, true);
                    channelManager.___xx__x_xxx_xxx_x__x__(true);
                    _messageService._xx__xxxxxxxxx_x_xxx_x__(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("", "Ú\u0095tÒ-~_à£"), 0, false),
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("¿b~pQqRHSI+=)y\u0017\t\0\u0016\u001DàäÎâéÅÈÚÔ¥©º\u009B½\u008E\u008F°\u009Btna{_LGATZ2(0\u001F\u0007\u001A\u0013\u0005\u0017õøúõÏ", "xh\u008C\u008EÛ<y½c\u001470ë\"í4¼"), 0, false));
                    return;
                }
                channelManager.__x___x_xxxxxx_x__xx__xx(_name, _channelId);
                channelManager.___xx__x_xxx_xxx_x__x__(true);
                _messageService._xx__xxxxxxxxx_x_xxx_x__(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("FhdvWKXV]3!;/s-\u0007\u001E\u001CçæâÔè×ËÒÐÒ££\u00A0\u0095\u0083\u0084\u0095¶\u009Drd{uaF]GR 86>5\u0001\u001B\u001A\u0018", "NÃ9¶\u007Fvdl¬"), 1, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decrypt("ãÏÁÝ\u008A¤¥½¸\u0094\u0084\u0080\u0082-C}tzALXz6=146\u0008\t\u001D\u000EÏéâóÜÇßÛÖ®\u0084¡¸¬\u008F\u008F\u0085\u009DdCkf\u007FQCALV)#", ""), 1, false));
            }

            /// <summary>
            /// Uses the same scheme as the outer Decrypt; calls inside this nested class resolve to
            /// this copy.
            /// </summary>
            private static string Decrypt(string text, string key)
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
}
