/*
 * Handles a text file entity for which e._x__xxxx_xx____xxxxx_x() holds. First the stored name is
 * forced to match the last segment of its Location. Then, if that name differs from what
 * ____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_ returns for it, an action carrying two
 * RenameAction alternatives is added to the context's action list. Unlike the other handlers here,
 * it derives directly from EventHandlerBase, so no empty-Id deletion runs first. The nested
 * RenameAction carries out the chosen alternative later, through a service taken from the
 * dependency resolver, and reports the outcome through the broadcaster.
 */
using System;
using System.IO;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio.Client.Events.Handlers
{
    internal sealed class TextFileAddedHandler : EventHandlerBase<_x_x__xx____xxxx___x__x>
    {
        /// <summary>
        /// The resolver and broadcaster are handed on to each RenameAction built in Handle; the
        /// file service and path resolver factory are used directly by this handler.
        /// </summary>
        private readonly IDependencyResolver _dependencyResolver;
        private readonly _x_xx_xxxx____xx___xx__x _broadcaster;
        private readonly __x_x__x_xx_______xxx_ _fileService;
        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public TextFileAddedHandler(IDependencyResolver dependencyResolver,
            _x_xx_xxxx____xx___xx__x broadcaster, __x_x__x_xx_______xxx_ fileService,
            IBrainFilePathResolverFactory pathResolverFactory)
        {
            _dependencyResolver = dependencyResolver;
            _broadcaster = broadcaster;
            _fileService = fileService;
            _pathResolverFactory = pathResolverFactory;
        }

        #region Methods

        public override void Handle(_xx_xx_x_xx__x_xxxx__x_ context, _x_x__xx____xxxx___x__x e)
        {
            // Only entities for which this predicate returns true are processed; any other entity
            // passes through with no log entry, no rename and no action.
            if (e._x__xxxx_xx____xxxxx_x())
            {
                Log._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("", "") + $"{((___x___xxx__xx___x__xx_)e).Id}" + DecodeString("ñ°¾\u0095Í\u009D\u0097oovys\u0006N\\Z0(3#;\u0017\u001FS\u0013ï¨æâî\u0084ÅÓÔ¥ýî", "ø¿\u000B\u000ETx") + e.Location, System.Array.Empty<object>()), 33);
                // This must run before the comparison below, because it may overwrite e.Name with
                // the Location's last segment. The comparison and the sanitized path are then
                // built from that updated name.
                SyncNameWithLocation(context, e);
                // The name is passed through __x_x_xxx_____xxxxx_x_ with flags false and true. An
                // action is created only when that result differs from the current name.
                if (e.Name != WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________
                        .__x_x_xxx_____xxxxx_x_(e.Name, false, true))
                {
                    // Path.GetDirectoryName drops the last segment of the path that the context's
                    // resolver gives for e. The remaining folder is passed, together with the
                    // transformed name, to _____xx_xxxx_x___x_x_ to produce the proposed path.
                    string sanitizedPath = WelreLio.__xxx__x_x_xxx__xx_xx_xx._x_xxx__xx_xx____x____x_._____xx_xxxx_x___x_x_(
                        Path.GetDirectoryName(_pathResolverFactory._x_xx_x___x_xx_xx_____xx(context.___xxxxxxx__x___xxx_xxx)
                            .____x__x_xxxxx__x__xx(e)),
                        WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__x_x_xxx_____xxxxx_x_(e.Name,
                            false, true));
                    // The list is a reference held by the context, so the Add at the end makes the
                    // new action visible through the context.
                    System.Collections.Generic.List<__xxxx__x__x_xx_xx__x_> actions = context._xxx_x___xx___x_x__x__x_;
                    __xxxx__x__x_xx_xx__x_ action = new __xxxx__x__x_xx_xx__x_();
                    // Both texts are formatted with e.Name, and the second is also formatted with
                    // sanitizedPath, so together they carry the current name and the proposed
                    // path.
                    action._xxx_xxx_xx___xx_x__x_ =
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(
                            DecodeString("Amg{hF[SZ6\"& N.\u0002\u0019\u0019äëýÛ÷ÇßÕØ¶¬¢¤\u0097\u008B\u00AD\u0087\u008Ecjxz{KX`R.:;", "K)þ\u0091ß·/o"),
                            e.Name);

                    action.____xx_xxxx_xxx_xxxx___ =
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(
                            DecodeString("", ""), e.Name, sanitizedPath);
                    action._x____x___x__xxxxxxxx__ = e;
                    // The two RenameAction instances share the broadcaster, resolver, target and
                    // item Id, and differ only in newName. This one gets an empty string, which
                    // sends its execution down the branch that calls __x___x___xx___xxx_xxxx_
                    // instead of passing a name.
                    action._xx__xxxx__x_x_x__x____x =
                        new TextFileAddedHandler.RenameAction(_broadcaster,
                            _dependencyResolver, context.__xxxxxxxxx__xx_x__x_xxx,
                            ((___x___xxx__xx___x__xx_)e).Id, "");

                    // This one carries sanitizedPath, so its execution passes that value, together
                    // with the item Id, to _______x____xxxx_____x_x.
                    action.___x__x_xx_xxxxxx_xx_x__ =
                        new TextFileAddedHandler.RenameAction(_broadcaster,
                            _dependencyResolver, context.__xxxxxxxxx__xx_x__x_xxx,
                            ((___x___xxx__xx___x__xx_)e).Id, sanitizedPath);
                    actions.Add(action);
                }
            }
        }

        #endregion

        #region Private methods

        private void SyncNameWithLocation(_xx_xx_x_xx__x_xxxx__x_ context,
            _x_x__xx____xxxx___x__x e)
        {
            // Takes the text after the last '/'. For a Location of "docs/notes/a.txt", LastIndexOf
            // gives 10 and Substring(11) yields "a.txt". With no slash, LastIndexOf returns -1, so
            // Substring(0) yields the whole Location; a trailing slash yields an empty name.
            int slashIndex = e.Location.LastIndexOf('/');
            string locationName = e.Location.Substring(slashIndex + 1);
            // Names that already match return early, with no log entry and no file service call.
            if (e.Name == locationName)
            {
                return;
            }

            Log._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeString("9C\u0010<D\u008C⣢¡¨Ï®|~gdsgdìôïýý×ÍÙÖ£\u009E¸º¼¿U./<?]O5&: \u0014\u0014\u0018\u001F\u0019", "ëS\u0008\"\n\u0096") + $"{((___x___xxx__xx___x__xx_)e).Id}" + DecodeString("é¸¶\u00ADÅ\u008DÓ\u0094cdu8rJORN('!v9\r\u0018\u0011\u000Bå÷ïûÿÚ\u0084\u0091û×§£³²\u008C\u008EÐ\u0099\u009Fkh4}PF]\u0017\u001C", "Ó\u009AÏß\u0010<\u0010#{\t43/e-i.3\u0003Ó§½Ò±¹¿K()7<qud}sq") + e.Name + DecodeString("Ò×\u008Ai-6", "Á°\u0019em%å\u0088") + locationName + DecodeString("\u0091", "\u009E\u008E¦ßÀÝ\u009CÅVæèây"), System.Array.Empty<object>()), 67);
            // The file service receives the new name before the in-memory entity changes; e.Name
            // is updated next, so the check in Handle compares the location-derived name.
            _fileService.__x__________x_x__(context.______xxx___xxx_xx_, ((___x___xxx__xx___x__xx_)e).Id, locationName, false);
            e.Name = locationName;
        }

        #endregion

        #region Helpers

        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The sum of the first four key characters is truncated to a 16-bit char seed.
                // Each value character is then XORed with (seed + 7i) % 255, which leaves any bits
                // above the low eight unchanged.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        #endregion

        #region Fields

        /// <summary>
        /// A static logger, created once per type from a name produced by DecodeString.
        /// </summary>
        private static readonly ILogger Log = __x__x____x_x__x__x_xx_x.GetLogger(DecodeString("", ""));

        #endregion

        #region Nested types

        /// <summary>
        /// The alternative stored on a queued action. The broadcaster goes to the base constructor,
        /// and this class also keeps its own copy for reporting after execution.
        /// </summary>
        private sealed class RenameAction : _x__x_x_xxx____xxxx___x_
        {
            private readonly _x_xx_xxxx____xx___xx__x _broadcaster;
            private readonly IDependencyResolver _dependencyResolver;
            private readonly _xxxx____x_xx__xx____x _target;
            private readonly Guid _itemId;
            /// <summary>
            /// This initializer is overwritten by the constructor. A null newName is treated like
            /// an empty one by the IsNullOrEmpty checks below.
            /// </summary>
            private readonly string _newName = "";

            public RenameAction(_x_xx_xxxx____xx___xx__x broadcaster,
                IDependencyResolver dependencyResolver, _xxxx____x_xx__xx____x target,
                Guid itemId, string newName) : base(broadcaster)
            {
                _broadcaster = broadcaster;
                _dependencyResolver = dependencyResolver;
                _target = target;
                _itemId = itemId;
                _newName = newName;
            }

            public override string ____xx__xx__x__xxxx__xx_
            {
                get
                {
                    // The description depends only on whether a new name was given, matching the
                    // two branches of execution.
                    if (string.IsNullOrEmpty(_newName))
                    {
                        return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(
                            DecodeString("aMG[\u0008&;3:\u0016\u0002\u0006\0®Ãëùù×Ï", ""), 0, false);
                    }

                    return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(
                        DecodeString("Ei{wTJ_W^2.:,r1\u000F\u001F\u0019\u0012ã", "~â\u0017\u0088¤¦Ýå¸ø"), 0, false);
                }
            }

            protected override void _xx_x__x__x___x___x_xx_()
            {
                // The service is resolved inside the execution method, not in the constructor, so
                // it is obtained from the resolver each time the action runs.
                __x___xxxxxxxxxxx_xxxx__ service =
                    _dependencyResolver._x_xx___x_xxx___x_x_xx<__x___xxxxxxxxxxx_xxxx__>();
                // This call with the stored target and a null argument runs first in both
                // branches.
                service._____x_xx_xxx__x____x___(_target, null, false);
                // With no new name, this branch calls __x___x___xx___xxx_xxxx_ with the item Id,
                // then _x_xxx__xxx_x__xx___x_x, then broadcasts one pair of texts. It returns
                // before reaching the rename path.
                if (string.IsNullOrEmpty(_newName))
                {
                    service.__x___x___xx___xxx_xxxx_(_itemId, true);
                    service._x_xxx__xxx_x__xx___x_x(true);
                    _broadcaster._xxx__xxxxxx_x___xxxx_(
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("'\u000E!\u001D|µÁ°®½±~pjblQT^\\z5Y+V.04\u0018\u0002\u0016\u0014\u0010\u0017\u001Ffĝȣǜњ}i", ""), 0, false),
                        WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", ""), 0, false));
                    return;
                }

                // Otherwise the new name and item Id are passed on, followed by the same
                // _x_xxx__xxx_x__xx___x_x(true) call and a broadcast with different texts.
                service._______x____xxxx_____x_x(_newName,
                    _itemId);
                service._x_xxx__xxx_x__xx___x_x(true);
                _broadcaster._xxx__xxxxxx_x___xxxx_(
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("¡\u008D\u0087\u009BKgdryWEGCo\t;\"<\u0007\u0003\u001F\u001CîóÜðòÂÇÔÜ", "QO\u0085¿\u0003CæG×¾`Ù"), 1, false),
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("7\u001BõéÆøéÁÌÀÐ´¾à\u0094¨\u0097\u008B\u0092\u0090mb`aNFDPUZ\"\t1(\u0001\u001B\u0019\u0007\nìãý", ""), 0, false));
            }

            private static string DecodeString(string value, string key)
            {
                char seed = (char)(key[0] + key[1] +
                                   key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // This applies the same XOR with (seed + 7i) % 255 as the outer DecodeString,
                    // so equal inputs give equal output.
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }

                return new string(chars);
            }
        }

        #endregion
    }
}
