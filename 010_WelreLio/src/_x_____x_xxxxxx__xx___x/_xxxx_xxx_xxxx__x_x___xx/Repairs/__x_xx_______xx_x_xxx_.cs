/*
 * Renames an item when a check on it passes. First the item's name is made equal to the last '/'
 * segment of its location, through the item service and on the object itself. If the name then
 * differs from what a static helper returns for it, an entry is added to the context's list. The
 * entry holds the item, two localized messages and two FixNameTask instances, one with an empty
 * new name and one with the proposed name. Running a task later applies its change through a
 * resolved helper bound to the context's repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;

namespace WelreLio._x_____x_xxxxxx__xx___x._xxxx_xxx_xxxx__x_x___xx.Repairs
{
    internal sealed class __x_xx_______xx_x_xxx_ : _x_x__xx_xx_x_x______xx<__x__x_xxxxxxx__xxx_xxx>
    {
        private static readonly ILogger Log = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(Unscramble("ËÎÈöÉ£\u00A0¾ù\u009D\u008A\u009E\u0096ÔFhdvWKXV]3!;/s0\n\u0001\u0012ó©ÇùðÆÍÐÔþ²¹µ¸\u008A\u0084\u0095\u0099\u008AHly~fHDVw+86=\u0013\u0001\u001B\u000F)åøù", "·5dN¯\u0085Û\u0007"));

        private readonly IDependencyResolver _dependencyResolver;

        private readonly __xxx_xxx__x_xxxx__x____ _taskHost;

        private readonly _x___xxxxxx__x_x_x___x _itemService;

        private readonly IBrainFilePathResolverFactory _pathResolverFactory;

        public __x_xx_______xx_x_xxx_(IDependencyResolver dependencyResolver, __xxx_xxx__x_xxxx__x____ taskHost, _x___xxxxxx__x_x_x___x itemService, IBrainFilePathResolverFactory pathResolverFactory)
        {
            _dependencyResolver = dependencyResolver;
            _taskHost = taskHost;
            _itemService = itemService;
            _pathResolverFactory = pathResolverFactory;
        }

        /// <summary>
        /// Returns with no change and no entry when the item's check fails. The sync runs before
        /// the comparison, so the comparison and both messages use the name taken from the
        /// location.
        /// </summary>
        public override void _xx__xx___xxxx_xx__xxx__(_____x__x_x_x__xxxxx__x_ context, __x__x_xxxxxxx__xxx_xxx item)
        {
            if (!item._xxxxx___x_x_x____xx_())
            {
                return;
            }
            Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("", "tÇéð\u0087 ") + string.Format("{0}", ((_x___x___xx_xxxxx__x__x_)item).Id) + Unscramble("©øöí\u0085ÅßÖ¤¯®ºý\u0087\u0083\u0093\u008B`k{soW\u000B[W`.:&|\r\u000B\u001C\u001DE¦", "") + item.Location, Array.Empty<object>()), 33);
            this.SyncNameWithLocation(context, item);
            // The helper is called with false and true. An entry is added only when its result
            // differs from the current name, so a name the helper leaves as it is gets no entry.
            if (item.Name != _____x__x___x_xxxx__x__.__x_xx_____xxx__xxx(item.Name, false, true))
            {
                // The proposed target joins the directory of the item's resolved file path with
                // the helper's version of the name. It goes only into the second message and the
                // second task.
                string text = _x_x___xxx____xx____x_x_.____xx__x_xxx_x_xx_x_xx(Path.GetDirectoryName(_pathResolverFactory.____x__x___xx_____x_x_x(context.__x__x_x___x_xx___x).__xxx_xxx__xx__xxx____x(item)), _____x__x___x_xxxx__x__.__x_xx_____xxx__xxx(item.Name, false, true));
                List<__xx___x__xx__x___xx__xx> entries = context.___x_xxx__x_xxx_xxxx_xxx;
                // The task set in this initializer has an empty new name, so it takes
                // FixNameTask's other branch. The task set on the following statement carries the
                // proposed name.
                __xx___x__xx__x___xx__xx obj = new __xx___x__xx__x___xx__xx
                {
                    _x______xx_x____x_xxxx = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), item.Name),
                    ___xx_xxx___x___x_____x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÄæúôÕÍÞÔßÍ¯¹\u00ADõ«\u0085\u009C\u0092\u0099gaWsC[QTJ > \u0013\u000F)\u001B\u0002\u001CçãÿüÎÓâÚÒ¤", "\u0003¬áîÒ,\u0092>¡\u0084¤ÐÇ"), item.Name, text),
                    _x_x_xxxx_xxxx___xx = item,
                    ___x_x_x_xxxx__x__xx__x = new FixNameTask(_taskHost, _dependencyResolver, context._x_xxxx__xxx___x__x_x_x_, ((_x___x___xx_xxxxx__x__x_)item).Id, "")
                };
                obj.__x_x_xx_x_x__x__x___xx_ = new FixNameTask(_taskHost, _dependencyResolver, context._x_xxxx__xxx___x__x_x_x_, ((_x___x___xx_xxxxx__x__x_)item).Id, text);
                entries.Add(obj);
            }
        }

        /// <summary>
        /// XORs each character with (c + i*7) % 255, where c is the sum of the first four key
        /// characters cast to char. The key needs at least four characters, and only those four
        /// count. For a key summing to 400, position 0 uses 145 and position 1 uses 152. XOR undoes
        /// itself, so a second pass with the same key restores the input.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }

        private void SyncNameWithLocation(_____x__x_x_x__xxxxx__x_ context, __x__x_xxxxxxx__xxx_xxx item)
        {
            // With no '/', LastIndexOf gives -1 and Substring(0) keeps the whole location. For
            // "a/b/c" the result is "c", and a trailing '/' gives an empty string.
            int num = item.Location.LastIndexOf('/');
            string text = item.Location.Substring(num + 1);
            if (item.Name == text)
            {
                return;
            }
            Log.__x_xxxx__xxx___x__x____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(Unscramble("gY@Z!!=20\u0011L", "^¡VÏÉ") + string.Format("{0}", ((_x___x___xx_xxxxx__x__x_)item).Id) + Unscramble("×\u0096g~4z\u0002GQZ[j <9\0\u001C\u0006\u0019\u0013¤ïûêÃÕËÅÝ\u00AD©¨öÿ¥\u0085\u0095\u0095dc\u007F\u007F?HLY^b/\"83EN", "Ò?1´v£\u00044À\u0084") + item.Name + Unscramble("IR\rï§¬", "\u00A0\u001E\n¢]-Âüêh") + text + Unscramble("c", "Qö©O\u001BÒ"), Array.Empty<object>()), 77);
            // The service call runs before the in-memory name is set, so the caller's later
            // comparison sees the synced value.
            _itemService._x_xx_x_x___x___x__xx___(context._xx_x____x_x__xx_x__xx_x, ((_x___x___xx_xxxxx__x__x_)item).Id, text);
            item.Name = text;
        }

        /// <summary>
        /// Deferred repair for the item with the stored Id. Its behaviour depends only on whether
        /// the new name is empty.
        /// </summary>
        private sealed class FixNameTask : _________x_xx_x________x
        {
            private readonly __xxx_xxx__x_xxxx__x____ _taskHost;

            private readonly IDependencyResolver _dependencyResolver;

            private readonly __x_xx___x_x_xx_xx_____ _repository;

            private readonly Guid _itemId;

            /// <summary>
            /// Uses the same empty-name test as the run method, so each of the two tasks in an
            /// entry shows its own text.
            /// </summary>
            public override string __xxxxxx_xxx__x____xxxxx
            {
                get
                {
                    if (string.IsNullOrEmpty(_newName))
                    {
                        return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Npl~oC@^%;9#'K(\u0016\u0016äüê", "B\u000EVc»ÐN¸\u0089å/m"), 0, false);
                    }
                    return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ßÃÝÑþÐ±©´¨\u0088\u009C\u0096Ø¯`brwD", ""), 0, false);
                }
            }

            /// <summary>
            /// An empty value selects the branch that passes the Id with true. Any other value is
            /// used as the new name.
            /// </summary>
            private readonly string _newName = "";

            public FixNameTask(__xxx_xxx__x_xxxx__x____ taskHost, IDependencyResolver dependencyResolver, __x_xx___x_x_xx_xx_____ repository, Guid id, string newName)
                : base(taskHost)
            {
                _taskHost = taskHost;
                _dependencyResolver = dependencyResolver;
                _repository = repository;
                _itemId = id;
                _newName = newName;
            }

            private static string Unscramble(string value, string key)
            {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = value.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (char)(array[i] ^ (c + i * 7) % 255);
                }
                return new string(array);
            }

            /// <summary>
            /// The helper is bound to the repository before any other call on it. In both branches
            /// a call with true follows the change, and then the host gets two localized messages.
            /// </summary>
            protected override void _xxx__xx_xxxx_x_x___xxxx()
            {
                _xx__x_xx__xx_x_____xx element = _dependencyResolver.___xxxx_xxxx__x__x_xx<_xx__x_xx__xx_x_____xx>();
                element.__xx_x_xxxx__xxx__x____(_repository);
                if (string.IsNullOrEmpty(_newName))
                {
                    element.___xx__xxxxx_x_xx_xx_xx_(_itemId, true);
                    element.____x____xxxxxxxxx_xxx__(true);
                    _taskHost._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ":Î·á"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u00168\u0014\u0006'\u001B\u0008æíãñëß\u0083õÏ¶¨³¿³\u0080\u0082\u0087¾geuc{AhVI\":&&)\r\u0004\u001C", "_b\u009Dò\u0003©¯½X9"), 0, false));
                }
                else
                {
                    element.____xxxx__xx__x__xxxxx__(_newName, _itemId);
                    element.____x____xxxxxxxxx_xxx__(true);
                    _taskHost._x___xxxxxx_x_xx_x_x___x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¿b~pQqRHSI+=)y\u001F\u0011\u0018\u0012\u0019éåêøéöÎÜØ\u00AD¢ª", "\u0008¬\u009D©"), 1, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("x\">0\u00111\u0012\u0008\u0013\tëýé¹ßÑØÒÙ©¥ª¸©¶\u008E\u009C\u0098lmkRxWH@P03':2", "Ò\u00A0Ôóm\u000F¬\u000Bê\u0091ð"), 0, false));
                }
            }
        }
    }
}
