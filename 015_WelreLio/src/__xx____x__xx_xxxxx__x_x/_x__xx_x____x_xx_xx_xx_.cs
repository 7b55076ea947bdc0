/*
 * Holds static application state and builds the application's context menus on top of Xwt. Many
 * static item lists start null and are exposed through read-only views. Every menu built here
 * comes from one factory that records its id while it is open, and work handed to the deferral
 * method waits until no tracked menu is open. The popup methods each pick one item list, hand it
 * to a shared fill routine along with the same owner member and flags, then show the menu. A
 * spelling-style helper turns the word at a text position into replacement, add and ignore items
 * that callers pass in as custom items.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xx___x___xxxxxx_xxxxxx;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public partial class _x__xx_x____x_xx_xx_xx_
    {
        /// <summary>
        /// All these lists start null; the read-only properties below call AsReadOnly on them, so
        /// reading one of those properties before its list is assigned throws
        /// NullReferenceException.
        /// </summary>
        private static List<_xxxx_x_x__x__xx_x_x_xx> __x___xxx____xx_x_xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ____x_xx__x__xxx_x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __xxxxx_xx_xx__x_xx____ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ___xxx_xxxx___x_x____xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ____xx_x_xxx_xxx_xx_x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __xx__x____x_x_x___xxx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __xxxxx__xxx_xxxxxx_x__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xx___x_xx__x__x__x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxxx_x_xxxxx___xx__x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x_xx_x_xxxxxxxxx__x__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxxx__xx_xxxx___xx_x__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ___x____xxx_x___x__x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __x_x__xxx___x__x__xx_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xx__xx_x_xxxx_xxxx___x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ___xx_xxx__xx_xx_xxx_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x_x_xxxxxxx_xxxx___xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxx_xx_x___xxx_____x_x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __xx_x____xxx__x__xx_x_x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __x___xx_xxx_____x__xxxx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ____x_xx___xxx__xxx_x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __xxxxxx_xxx_xxxx_x_x_xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x___xxx_x_x_x__xxx__x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ____x__x__xxxxxxx_xx__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xx____x___x___x__x_x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __xxxxx__xx_x_x_x_x_xx_x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ______x____x__x___xx_xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __x___x_x__x___xx_x_x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x_xx_____xx_xx___xxxxx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x___xx___xx__xx_xx_xx__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __x_xx____x_x_x_x_xxx_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxx_____x_x__x__x____ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ____xxxx___x_x__xx_xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ___x__xxx_xxxx___xxx_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xx_xxx_____xxx__x__x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxx_xxxxx_x_xxxxxxx_xx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _____xxx_x______x_xx___ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ____xx__xx__x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxxx___x__xx__x___x____ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> ___x_x_xxxxx______x_x__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxxx_x_xxx_x_xx__xx____ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _____x_xx_x__x__xx_xx___ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x__x_____x__xxxx_xx_x_x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xxxxx_x__x_x_xx_x__x__ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> __x__xx_xxx_____x___x_x_ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _xx___x__xxxx_____xx____ = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _____xx_x__x___x_xxxxxx = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x____x_xx____x____xx__x = null;
        private static List<_xxxx_x_x__x__xx_x_x_xx> _x_x__xx_xxx___x_x__xx_x = null;

        /// <summary>
        /// Public handler field with no subscription logic here; it is null until assigned and must
        /// be null-checked before invoking.
        /// </summary>
        public static EventHandler<_xx___x_x______xxx__x_x_> ______x__x__xx___xxxxx_x;
        public const int _x_x___xxx____x____x__x = 200;
        /// <summary>
        /// Widget stored by the setter below; the two boolean properties that follow test its
        /// runtime type, so both are false until it is set.
        /// </summary>
        private static Widget _____x___xx__x_x;

        #region APP

        public static void _x_x___x____x_x__xxxxx_x(Widget widget) { _____x___xx__x_x = widget; }
        public static ____x_xx_xx_x__x___xx_._xx__x_x___xx___x____xx __x__x______xxxxx_x___x_ { get; set; }
        /// <summary>
        /// Reversible character transform. The key is the sum of the first four seed characters
        /// cast to char, so a seed shorter than four characters throws IndexOutOfRangeException.
        /// Each character is XORed with (key + i * 7) % 255; with a key of 300, index 0 uses 45 and
        /// index 1 uses 52. Because XOR undoes itself, applying the same seed twice gives back the
        /// input.
        /// </summary>
        private static string _x_x_x_x___x__x_xxx_____(string text, string seed) {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] result = text.ToCharArray();
            for (int i = 0; i < result.Length; i++) { result[i] = (char)(result[i] ^ ((key + i * 7) % 255)); }
            return new string(result);
        }
        public static bool __x__x____x_____x___x___ => _____x___xx__x_x != null && _____x___xx__x_x is _xx_xx_x_xxxx____x_x__;
        /// <summary>
        /// True only when the stored widget has this type and the nested flag reached through it is
        /// false.
        /// </summary>
        public static bool __x____x__xxxx___ => _____x___xx__x_x != null && _____x___xx__x_x is ____x__xxx__x__x__x_x__.__xxx_xxx__xx_x__xxxx_x && !((____x__xxx__x__x__x_x__.__xxx_xxx__xx_x__xxxx_x)_____x___xx__x_x).__x___x_x_____xx_xx__xx_._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_;

        /// <summary>
        /// Returns the live list, not a read-only copy, so callers can change the shared list.
        /// </summary>
        public static List<_xxxx_x_x__x__xx_x_x_xx> ___x____xx__xxxx__x_x_ { get => __xx_x____xxx__x__xx_x_x; }
        #endregion

        #region MENU

        /// <summary>
        /// Number of menu ids currently recorded as open by the menu factory.
        /// </summary>
        public static int __x__xxx_xxx_xxxx_x___x_ => _xxx___x_____xxxxx__.Count;
        public static System.Threading.CancellationTokenSource _x__xxxxxxx___x_x_xx___x { get; set; }
        public static System.Threading.CancellationTokenSource _x_xxxx___x___xxxx_x__ { get; set; }

        [_xx___x___xxxxxx_xxxxxx.UmbraPreserve]
        public static bool IsNoteGenerationInProgress => _x_xxxx___x___xxxx_x__ != null;
        [_xx___x___xxxxxx_xxxxxx.UmbraPreserve]
        public static bool IsThoughtGenerationInProgress => _x__xxxxxxx___x_x_xx___x != null;

        [_xx___x___xxxxxx_xxxxxx.UmbraPreserve]
        public static bool IsNoteGenerationPendingConfirmation { get; set; }

        /// <summary>
        /// Defer execution of some tasks until no context menu is visible anymore.
        /// </summary>
        /// <param name="action">The action to execute once there are no context menus visible.</param>
        public static void __xxxxx__xxx___x_xx_x___(Action action)
        {
            // The action runs at once when the flag is off or no tracked menu is open; otherwise
            // it is queued and runs when the last tracked menu closes or is disposed.
            if (!_xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx || __x__xxx_xxx_xxxx_x___x_ == 0)
                action();
            else
                _xxx__xx____x_x_____xx_x.Add(action);
        }

        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _x___xxxx___xxx_____xx__ => ____x_xx__x__xxx_x_x_.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> ___x_xx___x___x___ => _xx___x_xx__x__x__x_.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _xx___xxxxxx_xxxx__x__x_ => __xxxxx_xx_xx__x_xx____.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _x_x_xxxx_x_x_x_x_xxxxxx => ___xxx_xxxx___x_x____xx.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _x____x_x_x__xxx_xx__xx_ => __xx__x____x_x_x___xxx.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _____x__x__x_xx__x_xx_x => __xxxxx__xxx_xxxxxx_x__.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _x_x_x_xx_x_x_x___xxxx_x => _xxx_____x_x__x__x____.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> ___________x____x_x_xx_x => _____x_xx_x__x__xx_xx___.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> __x__xx_xx_xx___x___x__x => _xxxx_x_xxx_x_xx__xx____.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> __x_xxx_x_xx_x___x__xx_ => _x__x_____x__xxxx_xx_x_x.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _x__x___xx__xx_x__x_x__x => _xxxxx_x__x_x_xx_x__x__.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> ____xx_x__xxx_x___xx_ => __x__xx_xxx_____x___x_x_.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> _x_xx___xxxxxxx___xx__x_ => _x____x_xx____x____xx__x.AsReadOnly();
        public static IReadOnlyCollection<_xxxx_x_x__x__xx_x_x_xx> ___x___xxxxxxx___x_xx___ => ____xx_x_xxx_xxx_xx_x_x_.AsReadOnly();
        /// <summary>
        /// Builds a new list from the dictionary values on every read, so the result is a snapshot
        /// that later changes to the dictionary do not affect.
        /// </summary>
        public static IReadOnlyCollection<____x_xx_xx_x__x___xx_._xx__x_x___xx___x____xx> __xx_xx_x_x___x_x_xx___x => _x_xx____x_x__x_x_xx__x_.Values.ToList().AsReadOnly();

        /// <summary>
        /// Runs five setup steps in this fixed order.
        /// </summary>
        public static void __xxx__x_xx_x__xx_x__xxx()
        {
            ___x_x_______xx_x__x_xx();
            _xx___x___xx_x__________();
            _xxx_xxxx_xx_x_xxx_xxx();
            _____x__xxxx___xx____xx_();
            _x__xx___xx_____xxxx_x_();
        }

        /// <summary>
        /// Adds the id only if it is absent, so repeated Opening events for one menu still count as
        /// one open menu.
        /// </summary>
        private static void ___x_xx__x__x_x___xx__(Guid menuId) { if (!_xxx___x_____xxxxx__.Contains(menuId)) _xxx___x_____xxxxx__.Add(menuId); }
        /// <summary>
        /// Both Closed and Disposed can reach this for the same menu; the second call finds nothing
        /// to remove, and the flush it triggers does nothing unless the open count is zero and
        /// actions are queued.
        /// </summary>
        private static void ___x_______xx___x_x_x__(Guid menuId){ if (_xxx___x_____xxxxx__.Contains(menuId)) _xxx___x_____xxxxx__.Remove(menuId); __x___xxx_xxx_xx__x__x_x(); }
        /// <summary>
        /// Every menu in this class comes from here, so every one takes part in the open-menu
        /// count. A new Guid per menu keeps separate menus from removing each other's entries.
        /// </summary>
        public static Menu __x_xx_xxx_xxxx_xxxxxx_()
        {
            _x__x_xx___x_xx_x____x menu = new _x__x_xx___x_xx_x____x();
            Guid menuId = Guid.NewGuid();
            menu.Opening += (sender, e) => { ___x_xx__x__x_x___xx__(menuId); };
            menu.Closed += (sender, e) => { ___x_______xx___x_x_x__(menuId); };
            menu.Disposed += (sender, e) => { ___x_______xx___x_x_x__(menuId); };

            return menu;
        }
        private static void __x___xxx_xxx_xx__x__x_x()
        {
            // Queued actions wait while any tracked menu is open and there is nothing to do when
            // the queue is empty.
            if (__x__xxx_xxx_xxxx_x___x_ != 0 || _xxx__xx____x_x_____xx_x.Count == 0) return;

            // Actions run in the order they were queued, and the queue is cleared only after all
            // of them have run.
            foreach(Action action in _xxx__xx____x_x_____xx_x ) action.Invoke();
            _xxx__xx____x_x_____xx_x.Clear();
        }

        public static void ___xxxxx_____xx_x_____x_()
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();
            // Fills the menu from the list stored in the field with the shared owner and both
            // flags true, then pops it up over the same member.
            _________x_x____xxx___xx(null, ContextMenu, ___x____xxx_x___x__x_x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ContextMenu.Popup(_xx_x___xx_xx_x_xxx_xx);
        }

        /// <summary>
        /// Returns null unless the position holds a word that passes the organizer's check, with no
        /// note there, the add check false and the organizer flag off. In that case the list holds
        /// one item per suggestion, or a single disabled item when there are none, followed by add
        /// and ignore items.
        /// </summary>
        public static List<MenuItem> _____x__x_x__xx__xx_xx(Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ position, Ixlerio.IIxlerioOrganizer organizer)
        {
            Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ start; Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._____xx___xxxxxxx_x_xx__ end;
            List<MenuItem> result = null;
            // The out parameters receive the word's bounds, which the suggestion items later use
            // as the range to replace.
            string word = organizer._______x_____x_xx_xxx_x_._x_x_xxxxx_x____xx_x____(position, out start, out end);
            bool add = organizer._______x_____x_xx_xxx_x_._xxx__xx__x__x_x__x_xxxx(position, position, true, false);
            Ixlerio.______xxxx_xx__xx_x____._xx_x_x__xxx___x_____ note = organizer._xxx_xx__x___xx_x__xx_(position);

            if (!add && note == null && organizer._x____x___x____xx__x_x_(word) && !organizer._x___x_____x_____xxx_xx_._xx___xxxxx_x__xxxx_)
            {
                List<string> suggestions = organizer.__xxx_x_x_x_x_xx_x_x____.__xxx____xxx_xxx_x__x___(word);

                result = new List<MenuItem>();
                if (suggestions.Count > 0)
                {
                    foreach (string suggestion in suggestions)
                    {
                        MenuItem suggestionItem = new MenuItem(suggestion);
                        // The handler captures start and end as they were when the menu was built,
                        // so it replaces that range even if the text has changed since.
                        suggestionItem.Clicked += (sender, e) => { bool replaced; organizer.__x____x_x_xxx__x____xx(suggestion, start, end, out replaced, false); };
                        result.Add(suggestionItem);
                    }
                }
                else result.Add(new MenuItem(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText ( _x_x_x_x___x__x_xxx_____("\u008A¤¦¼\u0093¢\u008A\u009C\u0088ky<JPBBY_+/23q(\u0002'\u000EåîõäêÌÃÝÉ", "I^Mh[G<" ), 0, false ) ) { Sensitive = false });

                MenuItem addItem = new MenuItem(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText ( _x_x_x_x___x__x_xxx_____( "\u008E¨º°¯¦\u008E\u0098\u008Cou FlFF][W#.?u+\u000E\u001E\u0018\u000CàÍÿö", "8C{É\u0083\u000EÆ" ), 0, false ) );
                addItem.Clicked += (sender, e) =>
                {
                    organizer.__xxx_x_x_x_x_xx_x_x____.__xxx_x_x_xx___x___xx__x(word);
                    // After the word is passed to the organizer's member, the same refresh call
                    // runs at the position's member with a fixed enum value, so the changed
                    // handling of the word takes effect there.
                    organizer._______x_____x_xx_xxx_x_._xx_____xx____xx__x____(position.__xx____xx______x__x____, Ixlerio._x_x_x__x_xx______xxx__x._xx_x__xxx_xxxxxxx__xxx__x_x, organizer._x___x_____x_____xxx_xx_);
                };

                MenuItem ignoreItem = new MenuItem(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText ( _x_x_x_x___x__x_xxx_____( "QIYQH\u0007-9#1\u0017B \nääãõõÁÈÙ\u0097\u0081£ª\u0081³§\u0083\u0092\u008Cih`tnZ", "\u0007c3\u0081u:µ" ), 0, false ) );
                ignoreItem.Clicked += (sender, e) =>
                {
                    organizer.__xxx_x_x_x_x_xx_x_x____.___x___xx_xxxxx_xxxx__x_(word);
                    organizer._______x_____x_xx_xxx_x_._xx_____xx____xx__x____(position.__xx____xx______x__x____, Ixlerio._x_x_x__x_xx______xxx__x._xx_x__xxx_xxxxxxx__xxx__x_x, organizer._x___x_____x_____xxx_xx_);
                };

                result.Add(addItem);
                result.Add(ignoreItem);
            }

            return result;
        }

        /// <summary>
        /// When custom items are given, they are placed first and followed by the item built by the
        /// helper call. The last argument of the fill call is true only when there are no custom
        /// items, so the shared fill knows the menu already has entries. An empty or null list
        /// behaves like no custom items.
        /// </summary>
        public static Menu ___xxx_x__xxx_____x_(Widget widget, double x, double y, List<MenuItem> items)
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();

            bool noCustomItems = true;
            if (items != null && items.Count > 0)
            {
                ContextMenu.Items.Clear();

                foreach (MenuItem item in items) ContextMenu.Items.Add(item);
                ContextMenu.Items.Add(_x_xxxxx_x_x__x__x__x());
                noCustomItems = false;
            };

            _________x_x____xxx___xx(null, ContextMenu, __x_x__xxx___x__x__xx_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, noCustomItems);
            ContextMenu.Popup(widget, x, y);
            return ContextMenu;
        }

        /// <summary>
        /// Same flow as the method above, using a different item list for the fill.
        /// </summary>
        public static Menu ___x_x__x_______xx_(Widget widget, double x, double y, List<MenuItem> items)
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();

            bool noCustomItems = true;
            if (items != null && items.Count > 0)
            {
                ContextMenu.Items.Clear();

                foreach (MenuItem item in items) ContextMenu.Items.Add(item);
                ContextMenu.Items.Add(_x_xxxxx_x_x__x__x__x());
                noCustomItems = false;
            };

            _________x_x____xxx___xx(null, ContextMenu, _xx__xx_x_xxxx_xxxx___x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, noCustomItems);
            ContextMenu.Popup(widget, x, y);
            return ContextMenu;
        }

        /// <summary>
        /// Same flow again with a third item list.
        /// </summary>
        public static Menu ___x_x___xxxx____xxxx(Widget widget, double x, double y, List<MenuItem> items)
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();

            bool noCustomItems = true;
            if (items != null && items.Count > 0)
            {
                ContextMenu.Items.Clear();

                foreach (MenuItem item in items) ContextMenu.Items.Add(item);
                ContextMenu.Items.Add(_x_xxxxx_x_x__x__x__x());
                noCustomItems = false;
            };

            _________x_x____xxx___xx(null, ContextMenu, ___xx_xxx__xx_xx_xxx_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, noCustomItems);
            ContextMenu.Popup(widget, x, y);
            return ContextMenu;
        }

        /// <summary>
        /// No custom items, so the fill is told the menu starts empty and the menu pops up at the
        /// given coordinates.
        /// </summary>
        public static Menu _x__xx_x__xxxxx_x__xxxx(Widget widget, double x, double y)
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, ContextMenu, _x_x_xxxxxxx_xxxx___xx, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ContextMenu.Popup(widget, x, y);
            return ContextMenu;
        }

        public static Menu _x__x_x___x_xx_xxx_xx___(Widget widget, double x, double y)
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, ContextMenu, _xxx_xx_x___xxx_____x_x, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ContextMenu.Popup(widget, x, y);
            return ContextMenu;
        }

        /// <summary>
        /// Pops up over the shared owner member rather than at coordinates.
        /// </summary>
        public static Menu __x_xxxxx_xx_x_x_x_x___()
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, ContextMenu, _xxxx_x_xxxxx___xx__x_x_, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ContextMenu.Popup(_xx_x___xx_xx_x_xxx_xx);
            return ContextMenu;
        }
        public static Menu __xxx__xxx_xx_x_xxxx_x()
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, ContextMenu, _x_xx_x_xxxxxxxxx__x__, _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            ContextMenu.Popup(_xx_x___xx_xx_x_xxx_xx);
            return ContextMenu;
        }
        public static Menu _x_xxx_x_xx_xx_____x__x_()
        {
            Menu ContextMenu = __x_xx_xxx_xxxx_xxxxxx_();
            _________x_x____xxx___xx(null, ContextMenu, _xxxx__xx_xxxx___xx_x__,_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_, true, true);
            // The counter goes up before the popup and down on close. The zero check runs in a
            // callback scheduled with a value of 50 that returns false, so if another menu of this
            // kind opens in between, the counter is non-zero again and the property keeps its
            // value.
            ContextMenu.Closed += (sender, e) => {
                __x__xx___x____x_x_x__xx--;
                _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(50, () => {
                    if (__x__xx___x____x_x_x__xx == 0) {
                        _x_xx_x_xxx_x_xxxx___x__.___xxx_x_xxxx_x_x__x__x = null;
                    }
                    return false;
                });
            };

            __x__xx___x____x_x_x__xx++;
            // Unlike the other methods, this one pops up over the Content of the shared owner
            // member.
            ContextMenu.Popup(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Content);
            return ContextMenu;
        }

        public static void _xx_____xxx_x_xxx____xxx(System.Guid id)
        {
            // Builds a request from the id, a fixed enum member and -1 cast unchecked to the
            // request's enum type, then hands it to a member of the shared owner before calling
            // the parameterless overload.
            WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_ request = new WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.____x____xxxx___x_____x_ (id, WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.______x__x_xx__xxx_x_x__xx_x_, (unchecked((WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.___xx_x_x_xx_______x__x)(-1))));
            _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_.__xxx___x_______x_xx_(request);
            _xx_____xxx_x_xxx____xxx();
        }
        #endregion
    }

}
