/*
 * Builds the program's context menus, shows them, and keeps track of which ones are open. All
 * state is static. Forty-eight entry lists hold the menu definitions. Each ShowMenu method gets a
 * menu from CreateTrackedMenu, fills it from one list through _xx__x__x_x_xxx__xx_, and pops it
 * up. CreateTrackedMenu gives every menu a fresh Guid, which joins a shared open-menu collection
 * on Opening and leaves it on Closed or Disposed. RunWhenMenusClosed uses that collection to hold
 * actions on Mac until no tracked menu is open. CreateSpellingMenuItems returns a List<MenuItem>,
 * the same type that ShowMenu13 to ShowMenu15 accept as extra items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio._xx__xxxxx__xx_xxx_x_xxx;
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Newtonsoft.Json;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x_x__x_xx___xx______xx_;
using WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_;
using static WelreLio._x__x__xx_______xxxxx__x.Translator;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_;
using WelreLio.__xx_x_x_x__xx__xxx__x;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__;
using WelreLio.__x_x__xxx_x_______xxx_._xxx_x__xx_x_xx_x;
using WelreLio.__x_x__xxx_x_______xxx_.__x_x_x_xx__x_xxxx;
using WelreLio.__x_xx____x__x___x_xx__;
using WelreLio.__x_xxxx__x___xx_xx__x;
using WelreLio.__xxxx__xx_xxxx__xx______;
using WelreLio.___x_xx_xxx_x__xxxxx__x;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class MenuManager
    {
        /// <summary>
        /// Forty-eight entry lists, each created empty when the type initializes. Most are exposed
        /// below through read-only wrappers, and each ShowMenu method reads one of them.
        /// </summary>
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries01 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries02 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries03 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries04 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries05 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries06 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries07 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries08 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries09 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries10 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries11 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries12 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries13 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries14 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries15 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries16 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries17 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries18 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries19 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries20 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries21 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries22 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries23 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries24 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries25 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries26 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries27 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries28 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries29 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries30 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries31 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries32 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries33 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries34 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries35 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries36 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries37 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries38 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries39 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries40 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries41 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries42 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries43 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries44 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries45 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries46 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries47 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        private static List<_xx_xxxx_x___xxx__xxx_x_> menuEntries48 = new List<_xx_xxxx_x___xxx__xxx_x_>();
        public static EventHandler<____xxx_xxxx____xxx_xxx> MenuEventHandler;
        public const int MenuItemLimit = 200;
        private static Widget mainWidget;

        /// <summary>
        /// Stores the widget that HasPrimaryMainWidget and IsMainWidgetEditable inspect. Passing
        /// null makes both of them return false.
        /// </summary>
        public static void SetMainWidget(Widget widget)
        {
            mainWidget = widget;
        }

        /// <summary>
        /// True only when the stored widget is a ___x____x_xxxx_x__x_____.
        /// </summary>
        public static bool HasPrimaryMainWidget
        {
            get
            {
                return mainWidget != null
                    && mainWidget is ___x____x_xxxx_x__x_____;
            }
        }

        /// <summary>
        /// True only when the stored widget is a __xx____xx_x__xx___xxx_ whose nested
        /// _x__xxxx____xxxx_xxx_ flag is false. CreateSpellingMenuItems applies the same flag test
        /// to its organizer before it builds any items.
        /// </summary>
        public static bool IsMainWidgetEditable
        {
            get
            {
                return
                    (mainWidget != null
                    && mainWidget is __x__x_x_xxx__x__xx_xx__.__xx____xx_x__xx___xxx_
                    && !((__xx____xx_x__xx___xxx_)mainWidget)._x__x____x_x__xx__xx__x_.
                    ___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_);
            }
        }

        /// <summary>
        /// The seed is the sum of key[0] through key[3], cut to a char. Each character is XORed
        /// with (seed + index * 7) % 255, so the mask depends on position. For example, with seed
        /// 300 the character at index 2 is XORed with (300 + 14) % 255 = 59. XOR undoes itself, so
        /// the same key and positions reverse the transform.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // Reads exactly the first four characters of key, and the rest of the key has no
            // effect. The int sum is cast to char, which keeps only its low 16 bits.
            char seed = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]);

            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The mask is always between 0 and 254, so the result is always a valid char.
                chars[index] =
                    (char)(chars[index] ^
                           ((seed + index * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Unlike the other exposed lists, this returns the live list itself. Callers can therefore
        /// add to or remove from menuEntries18 directly.
        /// </summary>
        public static List<_xx_xxxx_x___xxx__xxx_x_> MenuEntries18
        {
            get { return menuEntries18; }
        }

        /// <summary>
        /// Counts the Guids of tracked menus that have opened and not yet closed or been disposed.
        /// </summary>
        public static int OpenMenuCount
        {
            get { return _xxxx___x_xx___x__x_x_.Count; }
        }

        /// <summary>
        /// Off Mac, the action always runs at once. On Mac it runs at once only when no tracked
        /// menu is open. Otherwise it is queued, and RunPendingActions runs it after the last open
        /// menu closes.
        /// </summary>
        public static void RunWhenMenusClosed(Action action)
        {
            if (!global::WelreLio.Common.PlatformInfo.IsMac ||
                OpenMenuCount == 0)
            {
                action();
                return;
            }
            ____xxxx_____x___xx_x.Add(action);
        }

        /// <summary>
        /// AsReadOnly gives a view of the live list, not a copy, so later changes to menuEntries02
        /// show through it. The same holds for the other read-only entry properties below.
        /// </summary>
        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries02
        {
            get
            {
                return menuEntries02.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries08
        {
            get
            {
                return menuEntries08.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries03
        {
            get
            {
                return menuEntries03.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries04
        {
            get
            {
                return menuEntries04.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries06
        {
            get
            {
                return menuEntries06.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries07
        {
            get
            {
                return menuEntries07.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries31
        {
            get
            {
                return menuEntries31.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries41
        {
            get
            {
                return menuEntries41.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries40
        {
            get
            {
                return menuEntries40.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries42
        {
            get
            {
                return menuEntries42.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries43
        {
            get
            {
                return menuEntries43.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries44
        {
            get
            {
                return menuEntries44.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries47
        {
            get
            {
                return menuEntries47.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xx_xxxx_x___xxx__xxx_x_> MenuEntries05
        {
            get
            {
                return menuEntries05.AsReadOnly();
            }
        }

        /// <summary>
        /// ToList copies the current values, so the returned collection is a snapshot that later
        /// registrations do not change.
        /// </summary>
        public static IReadOnlyCollection<____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_> RegisteredItems
        {
            get
            {
                return _xxxx_x__xx__x_x_xxx____.Values.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Runs the five setup routines one after another, in this order.
        /// </summary>
        public static void Initialize()
        {
            _xxx_x__x_xx___xx__xx___();
            ___xxx__x_xxxx___xx__xx();
            ___xxxx_xxxxxx_xx____x_();
            __xxxxx_xxxx__x_xxx_xx_x();
            _____x_xxx_xx_xx_xx_xx_();
        }

        /// <summary>
        /// The Contains check keeps one Guid from being recorded twice, so a menu that fires
        /// Opening again still counts once.
        /// </summary>
        private static void RegisterOpenMenu(Guid menuId)
        {
            if (!_xxxx___x_xx___x__x_x_.Contains(menuId))
            {
                _xxxx___x_xx___x__x_x_.Add(menuId);
            }
        }

        /// <summary>
        /// Removes the Guid if it is present, then tries to flush the queued actions. A menu that
        /// raises both Closed and Disposed reaches this twice. The second call finds no Guid and
        /// only repeats the flush attempt.
        /// </summary>
        private static void UnregisterOpenMenu(Guid menuId)
        {
            if (_xxxx___x_xx___x__x_x_.Contains(menuId))
            {
                _xxxx___x_xx___x__x_x_.Remove(menuId);
            }
            RunPendingActions();
        }

        /// <summary>
        /// Every menu built here reports its own open and closed state to the open-menu collection
        /// through the three handlers below. Menus shown without this wrapper do not affect
        /// OpenMenuCount or the deferred actions.
        /// </summary>
        public static Menu CreateTrackedMenu()
        {
            var menu = new __x_xx_xx_xx_x___xxxxx();
            // Each menu gets its own Guid, captured by the handlers, so closing one menu never
            // removes another menu's entry.
            var menuId = Guid.NewGuid();

            menu.Opening += (sender, e) =>
            {
                RegisterOpenMenu(menuId);
            };

            menu.Closed += (sender, e) =>
            {
                UnregisterOpenMenu(menuId);
            };

            menu.Disposed += (sender, e) =>
            {
                UnregisterOpenMenu(menuId);
            };

            return menu;
        }

        /// <summary>
        /// Does nothing while any tracked menu is still open or when the queue is empty. Otherwise
        /// it runs the queued actions in the order they were added, then clears the queue.
        /// </summary>
        private static void RunPendingActions()
        {
            if (OpenMenuCount != 0 || ____xxxx_____x___xx_x.Count == 0)
            {
                return;
            }
            foreach (var action in ____xxxx_____x___xx_x)
            {
                action();
            }
            ____xxxx_____x___xx_x.Clear();
        }

        /// <summary>
        /// Shows the menuEntries12 menu at __x_____x_x__x_x____x___ and keeps no reference to the
        /// menu.
        /// </summary>
        public static void ShowMenu12()
        {
            Menu menu = CreateTrackedMenu();
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries12,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                true
            );
            menu.Popup(__x_____x_x__x_x____x___);
        }

        /// <summary>
        /// Returns null unless all four checks below pass: add is false, there is no link at the
        /// position, the organizer's ___xxxxxxxxxxxx__xxx_x_x check accepts the word, and the
        /// organizer's _x__xxxx____xxxx_xxx_ flag is false. When they pass, the list holds one item
        /// per guess, or a single disabled item when there are none, followed by two action items.
        /// </summary>
        public static List<MenuItem> CreateSpellingMenuItems(__xxx__xx______x_____ position,
            _x_xx_x____x_x_x_xx__xx.IIxlerioOrganizer organizer)
        {
            __xxx__xx______x_____ start, end;
            List<MenuItem> items = null;

            // Gets the word at the position and its bounds in start and end. The suggestion
            // handlers below reuse these bounds when they replace text.
            string word = organizer.__xxx_x_____xx__xx___x_._x_xxxx_x_x__x_xxx____(
                position, out start, out end);

            bool add = organizer.__xxx_x_____xx__xx___x_._xx___xxxxxxxx_xx__xxx_(
                position, position, true, false);

            var link =
                organizer.__xxxxx__xx_____xx__xxx(position);

            if (!add && link == null &&
                organizer.___xxxxxxxxxxxx__xxx_x_x(word) &&
                !organizer.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_)
            {
                var suggestions = organizer._____xxx_xx_x___xx_x_x_x
                    .GetGuesses(word);

                items = new List<MenuItem>();

                // Each iteration of foreach declares a new suggestion variable, so every click
                // handler replaces start to end with its own suggestion.
                if (suggestions.Count > 0)
                {
                    foreach (var suggestion in suggestions)
                    {
                        MenuItem suggestionItem = new MenuItem(suggestion);
                        suggestionItem.Clicked += (sender, e) =>
                        {
                            bool replaced;
                            organizer.___xxx__x_xxxx_xxxx__xx_(
                                suggestion, start, end, out replaced, false);
                        };
                        items.Add(suggestionItem);
                    }
                }
                else
                {
                    MenuItem noSuggestionsItem =
                        new MenuItem(_x__x__xx______xxxxx__x.Translator.GetText(
                            DecodeString("ó«¿·ª¥\u0083\u0087\u0081\u0093v%AiEKBVT&):v\u0011\t>\u0001\u001Cåìãã÷ÊÂÀ",
                                "2J !ÚFÙ\"\u0081\t<"),
                            0,
                            false));
                    // Turning off Sensitive shows the placeholder but makes it unclickable.
                    noSuggestionsItem.Sensitive = false;
                    items.Add(noSuggestionsItem);
                }


                var firstActionItem = new MenuItem(
                    _x__x__xx______xxxxx__x.Translator.GetText(
                        DecodeString(
                            "º\u0094wob]{OY[Il\u001A 22\t\u000F\u001B\u001Fâã¡ßúÊÄÀÜ\u0081«¢",
                            ""),
                        0,
                        false));
                // Passes the word to ___xxx_xx_x___xx_x_x_x.__x_x___x_xx___x_x____xx. It then
                // calls __x_x__x__xx__________x_ with Refresh at the position's
                // ___xxxxxxxx__xx__xx__x__, so the text there is processed again after the change.
                firstActionItem.Clicked += (sender, e) =>
                {
                    organizer
                        ._____xxx_xx_x___xx_x_x_x.__x_x___x_xx___x_x____xx(word);

                    organizer.__xxx_x_____xx__xx___x_.__x_x__x__xx__________x_(
                        position.___xxxxxxxx__xx__xx__x__,
                        __xx_x___xxxxxxxxxxx___.Refresh,
                        organizer.___xxxx_x_x___x___xx);
                };

                var secondActionItem = new MenuItem(
                    _x__x__xx______xxxxx__x.Translator.GetText(
                        DecodeString(
                            "}U5-<\u00139\r\u001F\u001D\u000B®ÔþððÏÉÙÝÜ\u00ADã\u0095¿\u0086½\u009F³\u0097ey}tLHBN",
                            "I\u0014\u0090Eä÷ìèz"),
                        0,
                        false));
                // Does the same as the first action item, except that it calls
                // __xxxxx__xxxxx_xx__xx_xx on the word.
                secondActionItem.Clicked += (sender, e) =>
                {
                    organizer._____xxx_xx_x___xx_x_x_x.__xxxxx__xxxxx_xx__xx_xx(word);

                    organizer.__xxx_x_____xx__xx___x_.__x_x__x__xx__________x_(
                        position.___xxxxxxxx__xx__xx__x__,
                        __xx_x___xxxxxxxxxxx___.Refresh,
                        organizer.___xxxx_x_x___x___xx);
                };

                items.Add(firstActionItem);
                items.Add(secondActionItem);
            }

            return items;
        }

        /// <summary>
        /// With extra items, the menu shows them first, followed by the item returned from
        /// _x_x__xx_xx__xx__x______(). Then menuEntries13 is applied with the last argument false.
        /// With none, that argument is true. ShowMenu14 and ShowMenu15 follow the same steps with
        /// their own lists.
        /// </summary>
        public static Menu ShowMenu13(Widget widget, double x,
            double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateTrackedMenu();
            bool add = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                // The menu is new, so Clear only makes sure the extra items come first.
                menu.Items.Clear();
                foreach (var item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(_x_x__xx_xx__xx__x______());
                add = false;
            }
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries13,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                add
            );
            menu.Popup(widget, x, y);
            return menu;
        }

        public static Menu ShowMenu14(Widget widget, double x,
            double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateTrackedMenu();
            bool add = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (var item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(_x_x__xx_xx__xx__x______());
                add = false;
            }
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries14,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                add
            );
            menu.Popup(widget, x, y);
            return menu;
        }

        public static Menu ShowMenu15(Widget widget, double x,
            double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateTrackedMenu();
            bool add = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (var item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(_x_x__xx_xx__xx__x______());
                add = false;
            }
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries15,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                add
            );
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Shows the menuEntries16 menu at the given point. ShowMenu17 does the same with
        /// menuEntries17.
        /// </summary>
        public static Menu ShowMenu16(Widget widget, double x,
            double y)
        {
            Menu menu = CreateTrackedMenu();
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries16,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                true
            );
            menu.Popup(widget, x, y);
            return menu;
        }

        public static Menu ShowMenu17(Widget widget, double x,
            double y)
        {
            Menu menu = CreateTrackedMenu();
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries17,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                true
            );
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Shows the menuEntries09 menu at __x_____x_x__x_x____x___. ShowMenu10 does the same with
        /// menuEntries10.
        /// </summary>
        public static Menu ShowMenu09()
        {
            Menu menu = CreateTrackedMenu();
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries09,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                true
            );
            menu.Popup(__x_____x_x__x_x____x___);
            return menu;
        }

        public static Menu ShowMenu10()
        {
            Menu menu = CreateTrackedMenu();
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries10,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                true
            );
            menu.Popup(__x_____x_x__x_x____x___);
            return menu;
        }

        public static Menu ShowMenu11()
        {
            Menu menu = CreateTrackedMenu();
            _xx__x__x_x_xxx__xx_(
                null,
                menu,
                menuEntries11,
                ___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx,
                true,
                true
            );
            // Each Closed lowers the shared counter. After the call with 50 runs its callback,
            // _x_xx_x_xx____xx_x_xx__ is set to null only if the counter is still zero. If another
            // ShowMenu11 menu has opened in the meantime, the field stays as it is.
            menu.Closed += (sender, e) =>
            {
                __xx_x_x_x__x_x_x__xx_x--;
                _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(50, () =>
                {
                    if (__xx_x_x_x__x_x_x__xx_x == 0)
                    {
                        _x_xxx____x_x____xxxxx_x._x_xx_x_xx____xx_x_xx__ = null;
                    }
                    return false;
                });
            };
            // The increment comes after the Closed handler is attached and before Popup, so each
            // popup is matched by exactly one decrement.
            __xx_x_x_x__x_x_x__xx_x++;
            menu.Popup(___x__xx_x____x___x_xxx_.__xxx___xx__xx__x_xx.Content);
            return menu;
        }

        /// <summary>
        /// Builds a request from the id, a fixed _x_xx_xx__xxxxxx_x_ value and None, and hands it
        /// to _x_x_xx__xxx__x_xx__x. It then calls _xxx____x__xxxx_x_x_x__() after the hand-off.
        /// </summary>
        public static void SubmitRequest(Guid id)
        {
            var request = new
                __xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_
                (id, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___.
                    _x_x______x_x_xxxxxxxx__._x_xx_xx__xxxxxx_x_, _x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.
                    ____x_____xx_xx__xx_x_xx.None);
            ___x__xx_x____x___x_xxx_._xxxx___xx_x_xxx_xxxxx.
                _x_x_xx__xxx__x_xx__x(request);
            _xxx____x__xxxx_x_x_x__();
        }
    }
}
