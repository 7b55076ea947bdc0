using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio._x_x_x_xx____xx__x_xx___;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class ContextMenuHandler
    {
        /// <summary>
        /// Forty-eight static item lists, each one the item set of one menu. The PopupMenuItems
        /// methods pass a list straight to ___x_x_____xxxxx_xxxxx__, and several lists are exposed
        /// through the properties below. Because the fields are static, every menu built from the
        /// same list sees the same items.
        /// </summary>
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems01;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems02;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems03;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems04;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems05;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems06;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems07;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems08;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems09;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems10;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems11;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems12;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems13;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems14;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems15;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems16;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems17;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems18;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems19;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems20;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems21;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems22;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems23;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems24;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems25;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems26;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems27;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems28;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems29;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems30;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems31;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems32;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems33;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems34;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems35;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems36;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems37;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems38;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems39;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems40;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems41;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems42;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems43;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems44;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems45;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems46;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems47;
        private static List<_x_xx_x__xxx_x_xx_xx_> _menuItems48;

        /// <summary>
        /// This is a public field rather than an event, so assigning to it with = replaces every
        /// handler already attached, not only the caller's own.
        /// </summary>
        public static EventHandler<__xx__x__xxx_xxx__xxxx__> MenuOpening;

        public const int MenuItemLimit = 200;

        /// <summary>
        /// Stays null until SetTargetWidget is called. IsEditing and IsNoteEditing both read false
        /// while it is null.
        /// </summary>
        private static Widget? _targetWidget;

        /// <summary>
        /// Replaces the previous target without any check, so IsEditing and IsNoteEditing follow
        /// whichever widget was set last.
        /// </summary>
        public static void SetTargetWidget(Widget targetWidget)
        {
            _targetWidget = targetWidget;
        }

        public static _xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_? CurrentSpecialItem { get; set; }

        public static bool IsEditing
        {
            get
            {
                // True only when the last target set is a __xx_xxx_____xx___xxxxxx.
                return _targetWidget is not null && _targetWidget is __xx_xxx_____xx___xxxxxx;
            }
        }

        public static bool IsNoteEditing
        {
            get
            {
                // Needs three things at once: a target, a target of the editor type, and an editor
                // whose selection is empty. Selecting text in that editor makes this false even
                // though the same editor stays the target.
                return _targetWidget is not null && _targetWidget is ___xx_xx_xx_x_xxxx___x_x.___xx_______x_xx__ codeEditor && !codeEditor.___x_xx__x__x__x_xx__.Selection.HasSelection;
            }
        }

        /// <summary>
        /// Reverses a per-character XOR mask. Because XOR undoes itself, running the result back
        /// through with the same key gives the input again. The key must be at least four
        /// characters long, otherwise indexing key[3] throws.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Sums the first four key characters into one char, so the total wraps modulo 65536.
            // Example: four characters summing to 300 give keyBytes = 300.
            char keyBytes = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                // The mask changes by 7 per position and is reduced modulo 255, so it stays in
                // 0..254. With keyBytes = 300, position 0 is XORed with 45 and position 1 with 52.
                data[i] = (char)(data[i] ^ ((keyBytes + (i * 7)) % 255));
            }
            return new string(data);
        }

        /// <summary>
        /// Unlike the read-only properties below, this returns the live list itself, so callers can
        /// add or remove items in the shared menu.
        /// </summary>
        public static List<_x_xx_x__xxx_x_xx_xx_> MenuItems18
        {
            get
            {
                return _menuItems18;
            }
        }
        public static int OpenMenuCount
        {
            get
            {
                // Counts the ids that RegisterOpenMenu has recorded and UnregisterOpenMenu has not
                // yet removed.
                return __x_xx_xx_x__xxxx_xxxxx_.Count;
            }
        }

        /// <summary>
        /// Non-null means thought generation is running. IsThoughtGenerationInProgress reads
        /// exactly this.
        /// </summary>
        public static CancellationTokenSource? ThoughtGenerationCancellation { get; set; }

        public static CancellationTokenSource? NoteGenerationCancellation { get; set; }

        [UmbraPreserve]
        public static bool IsNoteGenerationInProgress
        {
            get
            {
                // The flag stays true until NoteGenerationCancellation is set back to null.
                // Cancelling the token source alone does not clear it.
                return NoteGenerationCancellation is not null;
            }
        }

        [UmbraPreserve]
        public static bool IsThoughtGenerationInProgress
        {
            get
            {
                return ThoughtGenerationCancellation is not null;
            }
        }

        [UmbraPreserve]
        public static bool IsNoteGenerationPendingConfirmation { get;  set; }

        /// <summary>
        /// Runs the action at once when the flag on __x_xx__x__xx__xxxx_x_ is off or no menu is
        /// open. Otherwise it queues the action, and RunPendingActions runs it after the last open
        /// menu closes or is disposed.
        /// </summary>
        public static void RunWhenMenusClosed(Action action)
        {
            if (!WelreLio._xx__xx___xxxx_x___x____.__x_x_xx__x__xx__xxxx_x_.____xxxx__xx_xx_xx____xx || OpenMenuCount == 0)
            {
                action();
                return;
            }

            // Queued actions run in the order they were added, all in the same pass.
            ___xxx_____xxxx__x____xx.Add(action);
        }

        /// <summary>
        /// AsReadOnly wraps the live list rather than copying it, so later changes to _menuItems02
        /// show through this view. The same holds for the other read-only menu properties.
        /// </summary>
        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems02
        {
            get
            {
                return _menuItems02.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems08
        {
            get
            {
                return _menuItems08.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems03
        {
            get
            {
                return _menuItems03.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems04
        {
            get
            {
                return _menuItems04.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems06
        {
            get
            {
                return _menuItems06.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems07
        {
            get
            {
                return _menuItems07.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems31
        {
            get
            {
                return _menuItems31.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems41
        {
            get
            {
                return _menuItems41.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems40
        {
            get
            {
                return _menuItems40.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems42
        {
            get
            {
                return _menuItems42.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems43
        {
            get
            {
                return _menuItems43.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems44
        {
            get
            {
                return _menuItems44.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems47
        {
            get
            {
                return _menuItems47.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_x_xx_x__xxx_x_xx_xx_> MenuItems05
        {
            get
            {
                return _menuItems05.AsReadOnly();
            }
        }

        public static IReadOnlyCollection<_xxx_xxxx_xxxxx_x__x___._xx____x__x___x___xx_x_> SpecialItems
        {
            get
            {
                // ToList copies the dictionary values, so each call returns a separate snapshot.
                // Items added to or removed from __xx_xx_xxx_xx___xx_x later do not show up in a
                // snapshot taken earlier.
                return __xx_xx_xxx_xx___xx_x.Values.ToList().AsReadOnly();
            }
        }

        /// <summary>
        /// Runs the five setup routines in this fixed order.
        /// </summary>
        public static void Initialize()
        {
            _x____xx_xx____x_xxxx___();
            ___x_______xxx__x_x_xx_();
            _xxxxx___x_xxxx____x_x_x();
            __x___xxxxx_x________xx();
            ___x___xx_xx__xxx__xxxx_();
        }

        /// <summary>
        /// The Contains check keeps each id in the collection at most once, so a menu that fires
        /// Opening repeatedly still counts as one open menu.
        /// </summary>
        private static void RegisterOpenMenu(Guid menuId)
        {
            if (!__x_xx_xx_x__xxxx_xxxxx_.Contains(menuId))
            {
                __x_xx_xx_x__xxxx_xxxxx_.Add(menuId);
            }
        }

        /// <summary>
        /// RunPendingActions runs even when the id was not present. For example, the second call
        /// after Closed and then Disposed still reaches it, and there it returns early if nothing
        /// is queued.
        /// </summary>
        private static void UnregisterOpenMenu(Guid menuId)
        {
            if (__x_xx_xx_x__xxxx_xxxxx_.Contains(menuId))
            {
                __x_xx_xx_x__xxxx_xxxxx_.Remove(menuId);
            }

            RunPendingActions();
        }

        /// <summary>
        /// Ties the menu to a fresh Guid for its whole lifetime. Opening registers it, while Closed
        /// and Disposed both unregister it, so a menu that is disposed without a Closed event still
        /// stops counting as open.
        /// </summary>
        public static Menu CreateMenu()
        {
            var result = new _xxxxx_xxx__x__x_xx_____();

            // One id per menu instance. Reopening the same menu registers the same id again
            // instead of adding a second one.
            var open_menu_id = Guid.NewGuid();

            result.Opening += (sender, e) =>
            {
                RegisterOpenMenu(open_menu_id);

                return;
            };

            result.Closed += (sender, e) =>
            {
                UnregisterOpenMenu(open_menu_id);

                return;
            };

            result.Disposed += (sender, e) =>
            {
                UnregisterOpenMenu(open_menu_id);

                return;
            };

            return result;
        }

        /// <summary>
        /// Does nothing while any menu is still open or the queue is empty. Otherwise it runs every
        /// queued action and then empties the queue.
        /// </summary>
        private static void RunPendingActions()
        {
            if (OpenMenuCount != 0 || ___xxx_____xxxx__x____xx.Count == 0)
            {
                return;
            }

            foreach (var next in ___xxx_____xxxx__x____xx)
            {
                next();
            }

            // The queue is cleared only after all actions have run, so actions queued before this
            // pass are not run twice.
            ___xxx_____xxxx__x____xx.Clear();
        }

        public static void PopupMenuItems12()
        {
            var menu = CreateMenu();

            // The final true is passed where the PopupMenuItems13–15 methods pass their addCancel
            // flag.
            ___x_x_____xxxxx_xxxxx__(null, menu, _menuItems12, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, true);

            menu.Popup(_xx_x_x__xx_x_x__x_xxxx);
        }

        /// <summary>
        /// Builds the replacement menu for the word at position. It returns null unless four
        /// conditions all hold: the position is not an editor position, no basic code editor is
        /// found there, the organizer accepts the word, and there is no selection. The returned
        /// list holds the completions (or one disabled placeholder), then the cancel item, then the
        /// skip item. Example: three completions give five items.
        /// </summary>
        public static List<MenuItem>? CreateSuggestionMenuItems(Ixlerio.___xxx________xx_xxx___._xx_x_____xxxx_x_____xx_ position, Ixlerio._x_xx___x_xxx_x_x___xxx_.IIxlerioOrganizer organizer)
        {
            // start and end bound the word; each completion item later replaces exactly that span.
            var selectedText = organizer.Document.GetWordAt(position, out var start, out var end);

            var isEditor = organizer.Document._xx_xx___xx___x___x__x_(position, position, true, false);

            var basicCodeEditor = organizer._xxxxx_xx__xx_xxx____x__(position);

            if (!isEditor && basicCodeEditor is null && organizer._x__x_x_x___xxx_x_xxx(selectedText) && !organizer.Selection.HasSelection)
            {
                var completions = organizer.__xxx___xx__xxx_x_x___xx._xx_xxxxxxxx_xx_____x__(selectedText);

                var menuItems = new List<MenuItem>();

                if (completions.Count > 0)
                {
                    foreach (var completion in completions)
                    {
                        // completion is a foreach variable, so each item's Clicked lambda captures
                        // its own value and inserts its own text.
                        var menuItem = new MenuItem(completion);

                        menuItem.Clicked += (sender, e) =>
                        {
                            bool applied;

                            // The applied result is received but not read.
                            organizer.ReplaceText(completion, start, end, out applied, false);

                            return;
                        };

                        menuItems.Add(menuItem);
                    }
                }
                else
                {
                    // With no completions, a single disabled placeholder takes their place, so the
                    // menu is never just cancel and skip.
                    var noResponsesItem = new MenuItem(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString(",\u0006\u0004\u0012\rÀèúîÎÚ\u0081åÍ¡§¾º\u0088\u0082\u008D\u009EÒJdAlG@KFH*%?+", "AÔÞm¾¹\u0096"), 0, false));
                    noResponsesItem.Sensitive = false;

                    menuItems.Add(noResponsesItem);
                }

                var cancelItem = new MenuItem(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u00191\u0011\t\0?åáûùï\u008AøÂÜ¬«\u00AD½¹\u0080\u0081ß±giagybF]", "\u0014kË\u000CÅ"), 0, false));

                // Passes the word to _x___x___xxx___xxxx__x_ and then refreshes the document at
                // the position's _x_x__xxx___xx____xxx_x so the change shows.
                cancelItem.Clicked += (sender, e) =>
                {
                    organizer.__xxx___xx__xxx_x_x___xx._x___x___xxx___xxxx__x_(selectedText);

                    organizer.Document._x____xxx__x__x_x_xx_x__(position._x_x__xxx___xx____xxx_x, Ixlerio.___xx_____x_x_xx___x_xx_.Refresh, organizer.Selection);

                    return;
                };

                var skipItem = new MenuItem(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("t.<*%\u0018\0\u0002\u0006\u0016ò©ÝåùÏÆÒÐÚ¥¦ú\u009A\u0086\u008D¤\u0098ºon`rMGQEG", "ß\u0018\u0013/@"), 0, false));

                // Works like the cancel item but calls __xxxxx_xx__xx__xxx__ instead, followed by
                // the same refresh.
                skipItem.Clicked += (sender, e) =>
                {
                    organizer.__xxx___xx__xxx_x_x___xx.__xxxxx_xx__xx__xxx__(selectedText);

                    organizer.Document._x____xxx__x__x_x_xx_x__(position._x_x__xxx___xx____xxx_x, Ixlerio.___xx_____x_x_xx___x_xx_.Refresh, organizer.Selection);

                    return;
                };

                menuItems.Add(cancelItem);
                menuItems.Add(skipItem);

                return menuItems;
            }

            return null;
        }

        /// <summary>
        /// When the caller supplies a non-empty list, those items come first, followed by the item
        /// returned by ____xxx___x__xx__xx___x_(). addCancel then becomes false before _menuItems13
        /// is added. Null or empty input leaves addCancel true. PopupMenuItems14 and 15 follow the
        /// same steps with their own lists.
        /// </summary>
        public static Menu PopupMenuItems13(Widget targetWidget, double x_, double y_, List<MenuItem>? menuItems)
        {
            var result = CreateMenu();

            var addCancel = true;

            if (menuItems is not null && menuItems.Count > 0)
            {
                result.Items.Clear();

                foreach (var next in menuItems)
                {
                    result.Items.Add(next);
                }

                result.Items.Add(____xxx___x__xx__xx___x_());

                addCancel = false;
            }

            ___x_x_____xxxxx_xxxxx__(null, result, _menuItems13, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, addCancel);

            // Shows the menu at x_, y_ relative to targetWidget, and returns it so the caller can
            // keep or dispose it.
            result.Popup(targetWidget, x_, y_);

            return result;
        }

        /// <summary>
        /// Same steps as PopupMenuItems13, using _menuItems14.
        /// </summary>
        public static Menu PopupMenuItems14(Widget targetWidget, double x_, double y_, List<MenuItem>? menuItems)
        {
            var result = CreateMenu();

            var addCancel = true;

            if (menuItems is not null && menuItems.Count > 0)
            {
                result.Items.Clear();

                foreach (var next in menuItems)
                {
                    result.Items.Add(next);
                }

                result.Items.Add(____xxx___x__xx__xx___x_());

                addCancel = false;
            }

            ___x_x_____xxxxx_xxxxx__(null, result, _menuItems14, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, addCancel);

            result.Popup(targetWidget, x_, y_);

            return result;
        }

        /// <summary>
        /// Same steps as PopupMenuItems13, using _menuItems15.
        /// </summary>
        public static Menu PopupMenuItems15(Widget targetWidget, double x_, double y_, List<MenuItem>? menuItems)
        {
            var result = CreateMenu();

            var addCancel = true;

            if (menuItems is not null && menuItems.Count > 0)
            {
                result.Items.Clear();

                foreach (var next in menuItems)
                {
                    result.Items.Add(next);
                }

                result.Items.Add(____xxx___x__xx__xx___x_());

                addCancel = false;
            }

            ___x_x_____xxxxx_xxxxx__(null, result, _menuItems15, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, addCancel);

            result.Popup(targetWidget, x_, y_);

            return result;
        }

        /// <summary>
        /// No caller items here, so addCancel is always true. PopupMenuItems17 follows the same
        /// steps with _menuItems17.
        /// </summary>
        public static Menu PopupMenuItems16(Widget targetWidget, double x_, double y_)
        {
            var menu = CreateMenu();

            ___x_x_____xxxxx_xxxxx__(null, menu, _menuItems16, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, true);

            menu.Popup(targetWidget, x_, y_);

            return menu;
        }

        public static Menu PopupMenuItems17(Widget targetWidget, double x_, double y_)
        {
            var menu = CreateMenu();

            ___x_x_____xxxxx_xxxxx__(null, menu, _menuItems17, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, true);

            menu.Popup(targetWidget, x_, y_);

            return menu;
        }

        /// <summary>
        /// These popups take no position. They show at _xx_x_x__xx_x_x__x_xxxx instead, and
        /// PopupMenuItems10 does the same with _menuItems10.
        /// </summary>
        public static Menu PopupMenuItems09()
        {
            var menu = CreateMenu();

            ___x_x_____xxxxx_xxxxx__(null, menu, _menuItems09, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, true);

            menu.Popup(_xx_x_x__xx_x_x__x_xxxx);

            return menu;
        }

        public static Menu PopupMenuItems10()
        {
            var menu = CreateMenu();

            ___x_x_____xxxxx_xxxxx__(null, menu, _menuItems10, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, true);

            menu.Popup(_xx_x_x__xx_x_x__x_xxxx);

            return menu;
        }

        /// <summary>
        /// __xx_xxxxxx___xx_xxx_x__ counts the menus of this kind that are open. Opening adds one
        /// and closing removes one. _x_xxx___x__x__xx_xxxxxx is cleared only after the count has
        /// stayed at zero through the delayed check.
        /// </summary>
        public static Menu PopupMenuItems11()
        {
            var result = CreateMenu();

            ___x_x_____xxxxx_xxxxx__(null, result, _menuItems11, _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_, true, true);

            result.Closed += (sender, e) =>
            {
                // Decrements immediately on close, but the reset below waits for the delayed
                // callback.
                __xx_xxxxxx___xx_xxx_x__--;

                _x_xx_xxx_xxx_____x__xxx.___xx__xxxx__x_x____x(50, () =>
                {
                    // The count is checked again inside the callback. If another of these menus
                    // opened after this one closed, the count is above zero and the field is kept.
                    if (__xx_xxxxxx___xx_xxx_x__ == 0)
                    {
                        __xxxxx_x__x_xx_xx_x._x_xxx___x__x__xx_xxxxxx = null;
                    }

                    return false;
                });

                return;
            };

            // Incremented before Popup so the count already includes this menu by the time it can
            // close.
            __xx_xxxxxx___xx_xxx_x__++;

            // Unlike the other no-argument popups, this one shows over the Content of the
            // window-like value passed to the builder.
            result.Popup(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.Content);

            return result;
        }
    }
}
