/*
 * Keeps static lists of menu item descriptors and turns them into popup menus, tracks which menus
 * are open so that work can wait until none are, and builds the spelling-suggestion items for a
 * document position. Every menu comes from _xx_x_x_xx_xx_xx_xxx___, which gives it a fresh Guid
 * that is added to the open set on Opening and removed on Closed or Disposed.
 * _xx__xx__xx__x_xx_xxxx_ runs an action at once, except on macOS while that set is non-empty,
 * where it queues the action. The queue is flushed in call order once the last menu closes. The
 * popup methods fill the new menu from one of the lists, optionally putting caller-supplied items
 * first, and then show it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class _xx__xx_x__x___xx__xxx
    {
        /// <summary>
        /// Shared static descriptor lists, one per menu or view. Each is created empty and only
        /// read in this class, either directly, through a read-only property, or as the source
        /// handed to ____xxx_xx_x__xx__xxx___ by a popup method.
        /// </summary>
        private static List<____x_x_x_x_xxxxx___x_x_> _x_xxxx___xx__x___x___x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __x__x__xx___xx_xx_x_x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____x_xxxx___xxx_x_xx___ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __x___x___x_x__x_x____x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xx__x_x_x__x__x____xxx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____x__x_xx_xx__xx_x___ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ___xxx__x_xx_x_x____xxx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __x___x____xxxxxx______x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x___x___xx_xxx_xx_x_xx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____xxx__xxxxxx_x_xxx__x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxxx_xx_xx___x_x___x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ___xx__x_x_xx_x__x___x__ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____xxxxxxxxxxx_xxx_x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x__x____xxx_____x___x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ___xx__xx___xx_x_x___xx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xx_x__xx___xxx_x_xx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x_xx__xxx_xx______xx__x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxx_x_x____xxxxx__x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x_xxxxxx_xx_xx__x_x_xx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xx_xx_xxx__x_xx____xx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ___xxxxx_x_x_____xxx___x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xx__xxx_xx__x__x__x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x__x_x__x______xxxx_x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x____xx_xxx__xx__xxx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____x_x_x__x_x_x_____xx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxx__x_xxxxx_xx_x_x_xx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xxx_xxx_xx_xx__xx__x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____x___xx___xx_xx_x__x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __x_x_x_x_x_x___xxxx____ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x___x_x_xxxx_x_xxxxxx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxxx__xxx__x__________ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxx_x__x____x___x_x__x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __x_x_xxx__x__xxxx_x_x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x__xx______xxxx__xxxxx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __x__xx__x_xx_xxx__xxx_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x__xxxx_x_xx___x___x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xx__xx_x________xx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x_x_xx_xxx_xx_xxx___x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ___x_x_x_x_x_xxx_x__xx__ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x_xxx_xx_xx__x___xx_x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xx_x_x_xx_xxx_xx_x_x_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxxxxxx_x_xx__x__xxx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> ____x_x_xx__xxxx_____xxx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x_xx_x__xx____xxxxx_xx = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxxxxx_xx_xx_x_x_x = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> __xxxxxx_____x____xxx___ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _xxx______xx__xx_x_x_xx_ = new List<____x_x_x_x_xxxxx___x_x_>();
        private static List<____x_x_x_x_xxxxx___x_x_> _x_xxxxxx______xx_xxx_x = new List<____x_x_x_x_xxxxx___x_x_>();
        /// <summary>
        /// A public static delegate field rather than an event. Any code can read it, invoke it, or
        /// replace every subscriber by assigning to it.
        /// </summary>
        public static EventHandler<_xx__xx_x_xxx_____xx_xx_> _x_xxxx_x__x__x__x_xxx;

        public const int ___xxx_x_xx_xx___x_xxxx_ = 200;

        /// <summary>
        /// Set only through _x____x_xxxx_x_xxx_x__. The two boolean properties below test its
        /// runtime type, so a null value makes both of them false.
        /// </summary>
        private static Widget ___xxx_xxxx___x_xxxxx_x_;
        public static void _x____x_xxxx_x_xxx_x__(Widget widget)
        {
            ___xxx_xxxx___x_xxxxx_x_ = widget;
        }
        /// <summary>
        /// Mixes each character with a position-dependent mask built from a seed. The seed is the
        /// sum of the key's first four characters, wrapped to 16 bits by the char cast. Because %
        /// binds tighter than ^, the mask is (seed + i*7) % 255. For key "ABCD" the seed is
        /// 65+66+67+68 = 266, which gives mask 11 at i=0 and 18 at i=1. XOR undoes itself, so the
        /// same call with the same key both encodes and decodes.
        /// </summary>
        static string __xxxx__x___x___x_______(string text, string key)
        {
            char seed = (char)(key[0] + key[1]
                        + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// True only when the stored widget exists and is an instance of __x__xxxxxxx__x_xxx_____,
        /// including subclasses.
        /// </summary>
        public static bool _xxxxx_x_x_xxxx__x___xxx
        {
            get { return (___xxx_xxxx___x_xxxxx_x_ != null) && (___xxx_xxxx___x_xxxxx_x_ is __x__xxxxxxx__x_xxx_____); }
        }
        /// <summary>
        /// True only when the stored widget is of the nested ______xxxx_xxxxxx__x_xxx type and the
        /// flag reached through its members is false. The cast is only reached after the type test
        /// succeeds, because &amp;&amp; short-circuits.
        /// </summary>
        public static bool __x_x_xx_x_x_x__xx__x_xx
        {
            get
            {
                return (___xxx_xxxx___x_xxxxx_x_ != null) && (___xxx_xxxx___x_xxxxx_x_ is _xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx)
                        && !(((_xx_xxx__x_x_x_x_x_x__x_.______xxxx_xxxxxx__x_xxx)___xxx_xxxx___x_xxxxx_x_).__xx____x___xxx__xx___x._xx_xxx_x__xx_x__x_x___x
                                ._xxxxx___x_x__xxxxxxxx_x);
            }
        }
        /// <summary>
        /// Returns the list instance itself, not a copy or wrapper. Callers that add or remove
        /// items change the shared static list.
        /// </summary>
        public static List<____x_x_x_x_xxxxx___x_x_> _xx_x___x__x___xx__x__x
        {
            get { return _xxx_x_x____xxxxx__x_x; }
        }
        /// <summary>
        /// Number of menus currently between Opening and Closed or Disposed, as tracked by the Guid
        /// set. Zero means no menu built by this class is showing.
        /// </summary>
        public static int _x_x_x_xx__x___x___x___
        {
            get { return _x_xxxx__xxx_x____x_x__x.Count; }
        }

        /// <summary>
        /// On a non-Mac platform, or when no menu is open, the action runs synchronously before
        /// this returns. Otherwise it is queued, and ______x__xx_____x_xxx___ runs it after the
        /// open count drops to zero. Queued actions run in the order they were added.
        /// </summary>
        public static void _xx__xx__xx__x_xx_xxxx_(Action action)
        {
            if (!WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac
                    || _x_x_x_xx__x___x___x___ == 0)
            {
                action();
            }
            else
            {
                _xx__x_____xx_x_xxxxxxx.Add(action);
            }
        }

        /// <summary>
        /// AsReadOnly wraps the live list without copying it, so later changes to the list show
        /// through this view. Callers cannot modify the list through it.
        /// </summary>
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> _x__x_____x
        {
            get { return __x__x__xx___xx_xx_x_x_.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> _____x_x__x_xxxxxxx_xx
        {
            get { return __x___x____xxxxxx______x.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __xx_x_xx___x__xx__
        {
            get { return ____x_xxxx___xxx_x_xx___.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> _xxxx_x_xxx___x_x_x_x__x
        {
            get { return __x___x___x_x__x_x____x.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __x__x_x___x_xx_xx__x_x_
        {
            get { return ____x__x_xx_xx__xx_x___.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> _x_x____xx__xx__x_xx_xx_
        {
            get { return ___xxx__x_xx_x_x____xxx_.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __x_x_xx_xx_xxxxxx_____
        {
            get { return _xxxx__xxx__x__________.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __xxxx_____xxx___xx_
        {
            get { return __xx_x_x_xx_xxx_xx_x_x_.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __xx_xx_x_x_x__x_x_x_x_x
        {
            get { return _x_xxx_xx_xx__x___xx_x_x.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> ___x_xx_xx_xx_x_x_xxxxx
        {
            get { return _xxxxxxx_x_xx__x__xxx.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> _xxxx_x__x__x__xx_x_xxx_
        {
            get { return ____x_x_xx__xxxx_____xxx.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __x__x___x____x_xxxx__xx
        {
            get { return _x_xx_x__xx____xxxxx_xx.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> __xx_xxx__xx_x_xxx____
        {
            get { return _xxx______xx__xx_x_x_xx_.AsReadOnly(); }
        }
        public static IReadOnlyCollection<____x_x_x_x_xxxxx___x_x_> _xx__x________x______x_x
        {
            get { return __xx__x_x_x__x__x____xxx.AsReadOnly(); }
        }
        /// <summary>
        /// Unlike the other properties, ToList copies the dictionary's values. The result is a
        /// snapshot that does not reflect later additions or removals.
        /// </summary>
        public static IReadOnlyCollection<___x_x__xx____xx___xx.__x___xxx_xx____x_xxx__x> _xxx___x____x_xx_xxx_x_x
        {
            get { return _x_x_____xxxxx_xx__xxxxx.Values.ToList().AsReadOnly(); }
        }

        /// <summary>
        /// Runs five setup steps in a fixed sequence. Any step that depends on state set by an
        /// earlier one relies on this order.
        /// </summary>
        public static void _xx____xx_xxx_x_xxx_x_()
        {
            __x_xx_x_xxx_xx__xx__x_();
            ___x_xx___x___x__xx_x_x_();
            _xx_______xx_xxxx_____xx();
            _x_xx_x__xx_xx_x_______x();
            __xx__x___xxxx_x_x_xxx();
        }

        /// <summary>
        /// The Contains guard keeps each menu's Guid at most once, so a repeated Opening on the
        /// same menu does not inflate the open count.
        /// </summary>
        static void ____xxxxx___x_xx____x_x(Guid menuId)
        {
            if (_x_xxxx__xxx_x____x_x__x.Contains(menuId) == false)
            {
                _x_xxxx__xxx_x____x_x__x.Add(menuId);
            }
        }
        /// <summary>
        /// Both Closed and Disposed call this for the same menu. The second call finds the Guid
        /// already gone and removes nothing. The flush is attempted every time, and it returns
        /// early when menus remain open or nothing is queued.
        /// </summary>
        static void _xx_xxxxx___xx_x_xxxxxx(Guid menuId)
        {
            if (_x_xxxx__xxx_x____x_x__x.Contains(menuId))
            {
                _x_xxxx__xxx_x____x_x__x.Remove(menuId);
            }
            ______x__xx_____x_xxx___();
        }

        /// <summary>
        /// Each call makes a new Guid captured by the three handlers. Nested or overlapping menus
        /// are therefore counted separately, and the deferred queue waits for all of them. Every
        /// popup method in this class obtains its menu here so that it takes part in this tracking.
        /// </summary>
        public static Menu _xx_x_x_xx_xx_xx_xxx___()
        {
            ___x__xx__x____x_x__xxx_ menu = new ___x__xx__x____x_x__xxx_();

            Guid menuId = Guid.NewGuid();

            menu.Opening += delegate
            {
                ____xxxxx___x_xx____x_x(menuId);
            };
            menu.Closed += delegate
            {
                _xx_xxxxx___xx_x_xxxxxx(menuId);
            };
            menu.Disposed += delegate (object sender, EventArgs e)
            {
                _xx_xxxxx___xx_x_xxxxxx(menuId);
            };

            return menu;
        }
        /// <summary>
        /// Returns early unless no menu is open and at least one action is pending. While the loop
        /// runs, the open count is zero. An action that calls _xx__xx__xx__x_xx_xxxx_ therefore
        /// runs its action at once instead of adding it to the list being iterated. Clear runs only
        /// after every pending action has returned.
        /// </summary>
        static void ______x__xx_____x_xxx___()
        {
            if (_x_x_x_xx__x___x___x___ != 0
                    || _xx__x_____xx_x_xxxxxxx.Count == 0)
            {
                return;
            }

            foreach (Action pendingAction in _xx__x_____xx_x_xxxxxxx)
            {
                pendingAction();
            }
            _xx__x_____xx_x_xxxxxxx.Clear();
        }

        /// <summary>
        /// Fills a tracked menu from one shared list for the current window and shows it at the
        /// position held by _________xxx_x__xx__x___. Both boolean arguments are true.
        /// </summary>
        public static void _______x_xx_____x__xx()
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            ____xxx_xx_x__xx__xxx___(null, menu, ___xx__x_x_xx_x__x___x__, __x___x_x__xxxx_xx_x___x.Current, true, true);

            menu.Popup(_________xxx_x__xx__x___);
        }

        /// <summary>
        /// Returns null unless all four checks pass: the position is not excluded, nothing already
        /// exists at it, the organizer accepts the word, and its flag is false. Otherwise it
        /// returns a list with one item per suggestion, or a single disabled item when there are
        /// none, followed by addWordItem and ignoreWordItem. The popup methods below treat null the
        /// same as an empty list.
        /// </summary>
        public static List<Xwt.MenuItem> _____x_x__x_x_x__x__(Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition position, Ixlerio.IIxlerioOrganizer organizer)
        {
            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition start, end;
            List<MenuItem> items = null;
            // Returns the word at the position and reports its bounds through start and end. Each
            // suggestion handler later replaces that range.
            string word = organizer.__xx__x_x_x_x_xx__x_x._x_xx_xxx___xx_xx_x_x_x(position, out start, out end);

            bool isExcluded = organizer.__xx__x_x_x_x_xx__x_x._xx_xxx_x_______xxx_____(position, position, true, false);
            Ixlerio.belretec._x__x_x___x_xx_x_xx_xx existing = organizer._xx_x___x_x____xx_x__xx(position);

            if (!isExcluded && existing == null && organizer._x__xxx_x_________x__xx_(word) &&
                    !organizer._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x)
            {
                List<string> suggestions = organizer.__xxxxx_xx_xxxx__x_x__x_._x_x__xx_xx___x_x___xx(word);

                items = new List<MenuItem>();

                if (suggestions.Count > 0)
                {
                    foreach (string suggestion in suggestions)
                    {
                        MenuItem item = new MenuItem(suggestion);
                        // The handler captures suggestion, start and end as they are when the menu
                        // is built. Clicking it replaces that range even if the document changed
                        // after the menu opened.
                        item.Clicked += delegate
                        {
                            organizer.____x_xxxx__xxx_____xxx(suggestion, start, end, out bool replaced, false);
                        };
                        items.Add(item);
                    }
                }
                else
                {
                    // This item only tells the user there are no suggestions. Its Sensitive flag
                    // is false, so it cannot be clicked.
                    MenuItem noSuggestionsItem = new MenuItem(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("\u001C6\u0014\u0002\u001D0\u0018êþþê±õÝÑ×®ª¸²½\u008EÂ½\u0095Q|wp{VXZU/;", "gC@g\u001D"), 0, false));
                    noSuggestionsItem.Sensitive = false;
                    items.Add(noSuggestionsItem);
                }
                MenuItem addWordItem = new MenuItem(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("ó«¿·ª¥\u0083\u0087\u0081\u0093v%AiEKBVT&):v\u0016\u0001\u0003\u001B\tçÈüû", "\u0094eóÏB+\u000F[cÉ9à"), 0, false));
                // Passes the word to one organizer member, then reprocesses the position's block
                // with the same argument pattern that ignoreWordItem uses. The two items differ
                // only in the first call.
                addWordItem.Clicked += delegate
                {
                    organizer.__xxxxx_xx_xxxx__x_x__x_._x__x___xx_x_x__xxxx_xxx(word);
                    organizer.__xx__x_x_x_x_xx__x_x._xxx____xxxx_xxxx_xx___(position.__xxx_x___x____x_xxxx, 
                            Ixlerio.__xx_xx_xx__xx_x_xxxx_x.___x__xx__xx_x__x___xxx_, organizer._xx_xxx_x__xx_x__x_x___x);
                };

                MenuItem ignoreWordItem = new MenuItem(WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.GetText(__xxxx__x___x___x_______("\u009B³\u0097\u008F\u0082½dnzzn\ryA]S*.<>\u0001\u0002^6\u001AáØüÞÈËÛßÒªª\u00A0\u00A0", ""), 0, false));
                ignoreWordItem.Clicked += delegate
                {
                    organizer.__xxxxx_xx_xxxx__x_x__x_.__x__xxxxx__x__x___xxxx_(word);
                    organizer.__xx__x_x_x_x_xx__x_x._xxx____xxxx_xxxx_xx___(position.__xxx_x___x____x_xxxx, Ixlerio.__xx_xx_xx__xx_x_xxxx_x.___x__xx__xx_x__x___xxx_,
                            organizer._xx_xxx_x__xx_x__x_x___x);
                };

                // addWordItem and ignoreWordItem are created after the suggestion items but added
                // here, so they always come last, after either the suggestions or the disabled
                // placeholder.
                items.Add(addWordItem);
                items.Add(ignoreWordItem);
            }


            return items;
        }

        /// <summary>
        /// When extraItems has entries, the menu's existing items are cleared and replaced by the
        /// extras plus one item from _xx_x__xxx_xx__xx_xx_x_x. The final argument is then false
        /// instead of true. The menu is shown at (x, y) relative to the widget and returned so the
        /// caller can keep a reference.
        /// </summary>
        public static Menu __x_x_x__xxxx__xx__x__(Widget widget, double x, 
                        double y, List<MenuItem> extraItems)
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            bool isPlain = true;

            if (extraItems != null
                    && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem extraItem in extraItems)
                {
                    menu.Items.Add(extraItem);
                }
                menu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
                isPlain = false;
            }

            ____xxx_xx_x__xx__xxx___(null, menu,
                ____xxxxxxxxxxx_xxx_x_, __x___x_x__xxxx_xx_x___x.Current, true, isPlain);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Same flow as the method above, with a different source list: the extras go first and
        /// isPlain becomes false only when the list is non-null and non-empty.
        /// </summary>
        public static Menu ____x___xxxx__xxx_xx__x_(Widget widget, double x,
                        double y, List<MenuItem> extraItems)
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            bool isPlain = true;

            if (extraItems != null
                    && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem extraItem in extraItems)
                {
                    menu.Items.Add(extraItem);
                }
                menu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
                isPlain = false;
            }

            ____xxx_xx_x__xx__xxx___(null, menu,
                _x__x____xxx_____x___x_x, __x___x_x__xxxx_xx_x___x.Current, true, isPlain);
            menu.Popup(widget, 
                    x, y);
            return menu;
        }

        /// <summary>
        /// Same flow again, with its own source list. Null or empty extraItems leaves the menu
        /// unchanged before filling and keeps isPlain true.
        /// </summary>
        public static Menu _xxxx_x_xx_x_xxxx_x__xx(Widget widget, double x,
                        double y, List<MenuItem> extraItems)
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            bool isPlain = true;

            if (extraItems != null
                    && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem extraItem in extraItems)
                {
                    menu.Items.Add(extraItem);
                }
                menu.Items.Add(_xx_x__xxx_xx__xx_xx_x_x());
                isPlain = false;
            }

            ____xxx_xx_x__xx__xxx___(null, menu,
                ___xx__xx___xx_x_x___xx_, __x___x_x__xxxx_xx_x___x.Current, true, isPlain);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Takes no extra items, so the final argument is always true. The menu is shown at (x, y)
        /// relative to the given widget.
        /// </summary>
        public static Menu _xxx_x___xx__x_____xx_x_(Widget widget, double x,
                        double y)
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            ____xxx_xx_x__xx__xxx___(null, menu,
                __xx_x__xx___xxx_x_xx, __x___x_x__xxxx_xx_x___x.Current, true, true);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Fills from a different list, with both boolean arguments true, and shows the menu at (x,
        /// y) relative to the widget.
        /// </summary>
        public static Menu ___x__xxx___xxxx__x_(Widget widget, double x,
                        double y)
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            ____xxx_xx_x__xx__xxx___(null, menu,
                _x_xx__xxx_xx______xx__x, __x___x_x__xxxx_xx_x___x.Current, true, true);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Shown at the shared _________xxx_x__xx__x___ position instead of caller coordinates,
        /// like the next method and _______x_xx_____x__xx. It also returns the menu.
        /// </summary>
        public static Menu _x_xxxxx_x__x___xx___()
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            ____xxx_xx_x__xx__xxx___(null, menu,
                _x___x___xx_xxx_xx_x_xx, __x___x_x__xxxx_xx_x___x.Current, true, true);
            menu.Popup(_________xxx_x__xx__x___);
            return menu;
        }

        public static Menu _x_x_____xx__xxxxx_x_x()
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            ____xxx_xx_x__xx__xxx___(null, menu,
                ____xxx__xxxxxx_x_xxx__x, __x___x_x__xxxx_xx_x___x.Current, true, true);
            menu.Popup(_________xxx_x__xx__x___);
            return menu;
        }

        /// <summary>
        /// The counter goes up before Popup and down on Closed. After the 50-argument delayed call,
        /// the shared reference is cleared only if the counter is back to zero. If another menu of
        /// this kind opened in the meantime, it keeps the reference.
        /// </summary>
        public static Menu _x_x_xx_xxx_xxxx__x_x_x()
        {
            Menu menu = _xx_x_x_xx_xx_xx_xxx___();

            ____xxx_xx_x__xx__xxx___(null, menu,
                _xxxx_xx_xx___x_x___x_x, __x___x_x__xxxx_xx_x___x.Current, true, true);
            menu.Closed += delegate
            {
                _x_x_xx_xx_x__x_____--;
                __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(50, delegate
                {
                    if (_x_x_xx_xx_x__x_____ == 0)
                    {
                        __x__x_xxx_x___xxxx_xx._x_xxx___x_x___xx_xxx = null;
                    }
                    return false;
                });
            };
            _x_x_xx_xx_x__x_____++;
            // Shown over the current window's content rather than at a stored position or caller
            // coordinates.
            menu.Popup(__x___x_x__xxxx_xx_x___x.Current.Content);

            return menu;
        }

        /// <summary>
        /// Builds a request from the id and two literal values cast into enum types, the second via
        /// an unchecked cast of -1. The request goes to the current window's member, and then the
        /// parameterless overload runs afterwards.
        /// </summary>
        public static void _xxx__xx__xx__xxx_xx__x(Guid id)
        {
            WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_ request = new WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.___xxxx__xx_______xxxx_(id,
                (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_)2, unchecked((WelreLio._xxxxx_____xx_xx__x_xxxx._xxx_xx___xx_x__x_x__.__x_x___x_xx_xx_x_xx_x)(-1)));

            __x___x_x__xxxx_xx_x___x.____xxxxxxx___x___xxx_xx._______xx____xx__x___xxx(request);
            _xxx__xx__xx__xxx_xx__x();
        }
    }
}
