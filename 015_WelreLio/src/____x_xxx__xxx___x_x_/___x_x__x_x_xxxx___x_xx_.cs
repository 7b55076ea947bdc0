/*
 * Keeps shared static state for the application's menus and popups: a current widget, two
 * cancellation sources that mark background generation as running, many fixed lists of one item
 * type, and a registry of open menus keyed by Guid. Each menu created here comes from one factory
 * method, which adds a fresh key to the registry when the menu opens and removes it when the menu
 * closes or is disposed. When the registry becomes empty, actions deferred by the queuing method
 * run in the order they were queued. Each popup method builds a menu through that factory and
 * fills it from one of the lists through a shared helper. Some of them first add items supplied by
 * the caller, and then the menu is shown at a widget, a point or a window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public partial class ___x_x__x_x_xxxx___x_xx_
    {
        #region __x_x___x_x_____x____x_

        public const int ___x_x__xx_x__xx____x = 200;
        
        /// <summary>
        /// The current widget. It is written only through the setter method below, and the two flag
        /// properties read its runtime type.
        /// </summary>
        private static Xwt.Widget _xx_xx_x____xxx___x___x;
        
        /// <summary>
        /// A public static delegate field. Callers assign it directly, so assigning it replaces any
        /// handlers already set instead of adding to them.
        /// </summary>
        public static EventHandler<_xx_xx_x___x_xx__xxxx___> __xxx_x_xxxx_xxx_xx___xx;
        
        public static void _xx__x__xx__x____xxxx_x(Xwt.Widget widget)
        {
            // The value is stored as given. Passing null makes both widget-type flags below return
            // false.
            _xx_xx_x____xxx___x___x = widget;
        }
        
        public static _x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___ __x_______x_xx__x_______ { get; set; }
        
        public static bool __x_xxxxxxx____x_x_x_
        {
            get
            {
                // The null check is kept for readability, since an `is` test on null already
                // yields false.
                return _xx_xx_x____xxx___x___x != null && _xx_xx_x____xxx___x___x is _______x__xx_x_xx______x;
            }
        }
        
        private static string _____xx_x____xxx_xxxxxx_(string text, string key)
        {
            // The seed is the sum of the first four characters of key, read as integers and cast
            // to char. Any sum above the char range wraps around.
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            
            // The input string is left untouched. The transform works on a copy of its characters
            // and returns a new string.
            var chars = text.ToCharArray();
            
            for (int i = 0; i < chars.Length; ++i)
            {
                // Each character is XORed with a mask that depends only on the seed and its index,
                // so applying the method twice with the same key restores the input. For example,
                // with a seed of 10 the masks for indices 0, 1 and 2 are 10, 17 and 24. The `%
                // 255` keeps every mask between 0 and 254, so only the low eight bits of each
                // character can change.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            
            return new string(chars);
        }
        
        public static bool _xx___xxx_x______xx_x__x
        {
            get
            {
                // This is true only when the current widget has the checked type and the organizer
                // inside it has no selection. A null widget or a widget of any other type gives
                // false.
                return _xx_xx_x____xxx___x___x != null &&
                       _xx_xx_x____xxx___x___x is ___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx &&
                       !((___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx)_xx_xx_x____xxx___x___x)
                           .______xxx______x___xx_xx.____x_x______xxx____x_xx.HasSelection;
            }
        }
        
        
        /// <summary>
        /// This exposes the list itself rather than a read-only view, so callers can change the
        /// list that the class uses.
        /// </summary>
        public static List<__x_xxx__x_x_x__x_x_x__x> _xx_______x_xx_xxx___x_
        {
            get { return _x_____x_x_xx_x___xx__xx; }
        }
        
        /// <summary>
        /// This is the number of menus currently registered as open. It is the count used to decide
        /// between running an action now and deferring it.
        /// </summary>
        public static int __x_xx__xxx________x_xx => _x_xxx_xxx__xx_x___x___x.Count;

        /// <summary>
        /// When this is non-null, the thought-generation flag below reports that generation is in
        /// progress. Setting it back to null ends that state.
        /// </summary>
        public static CancellationTokenSource _xxx__xxxxx_x_x___xx_x_ { get; set; }

        /// <summary>
        /// When this is non-null, the note-generation flag below reports that generation is in
        /// progress.
        /// </summary>
        public static CancellationTokenSource _x_x___xxx_xxx_____xxxx { get; set; }
        #endregion

        #region _xxx__xxx__x___x_xxxx

        /// <summary>
        /// Wether we are generating an auto-note or not.
        /// </summary>
        [WelreLio._xx_x__x__x_x__x_x_xx.UmbraPreserve]
        public static bool IsNoteGenerationInProgress => _x_x___xxx_xxx_____xxxx != null;

        /// <summary>
        /// Wether we are generating thoughts or not.
        /// </summary>
        [WelreLio._xx_x__x__x_x__x_x_xx.UmbraPreserve]
        public static bool IsThoughtGenerationInProgress => _xxx__xxxxx_x_x___xx_x_ != null;

        /// <summary>
        /// Returns true when a note has been generated but the user hasnât decided to save it or discard it yet.
        /// </summary>
        [WelreLio._xx_x__x__x_x__x_x_xx.UmbraPreserve]
        public static bool IsNoteGenerationPendingConfirmation { get; set; }

        #endregion

        /// <summary>
        /// The action runs at once when the client flag is false or when no menu is open. Otherwise
        /// it is added to the pending queue. For example, with the flag set and two menus open, the
        /// action waits until both menus have closed and the flush after the last removal runs it.
        /// </summary>
        public static void __xxxx_x_x___x___x__x_x(System.Action action)
        {
            if (!WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ || __x_xx__xxx________x_xx == 0)
            {
                action();
            }
            else
            {
                // Queued actions are run only by the flush method, which is called each time a
                // menu key is removed.
                __x_____x__x__x_xx__.Add(action);
            }
        }
        

        #region _xx_____xxxxxx___x_x_x

        /// <summary>
        /// Each of these lists starts empty and is never reassigned. The popup methods below pass
        /// particular lists to the population helper as the source of their default items.
        /// </summary>
        private static List<__x_xxx__x_x_x__x_x_x__x> _xxx_xx__xx_x_xx_xx_xx_x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xxxxxx_x____x___x_xxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __x_xxx__x___x_xxxxx_xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xxx____x_x_xxx____x_x_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_x__xx__xxx___xx_xx_x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x__x___xxxxxxx_____x___ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ___x_____xx___x____xx_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __xx__xx_xxx___x__x_xx__ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ___x__x_____xxxx_x__x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx__x_xx_xx__xxxx_xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x__xxxxxxx_xxxxx__x__xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_xx_x_x_xxxx__x__x_xx_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __xxxx_xx_xxx_x____x__ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x____xxx____xxx___xxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x___x_x___x_x_x_xx_x_x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x__xx_xxx_x_x__xxxxxxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_x__x__x_____xx_xxx_x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_____x_x_xx_x___xx__xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_xx__x_x___xx_xx___xxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ___x__x_x_xx_x__xxx__xxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ___x____x_x_______x___x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx_x_xx_x__xxx_xxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __x__x__xxxx__x___x__xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __xxxxxxx_x_xxx_x___xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ______xxx__xx__xxxx_x_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx__x_xxx_xx__x_x___xxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx_x_x_x_____x___x__x__ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_xxxxxx__xx__x__xxxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx___x_xxxx_x_xx_x_xxxx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __x_x_x____xxx_xxx_x_x_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ___x__xx_xxx_x___x___x_x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __xx_x__xxxxx_x__x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x___xx_xxx____xxx_____ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ____xx_xx_____x____x_xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_______xxx____x__x_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x___x_xx__xx__xxxx__x_x =
            new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x__x_xxxxxxxx_x_xx_x_x_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xxxx_x__xxxxx_xxx_xx_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x__xxxxx__x_xxxxx__x___ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x_x_____xx___xx___xx___ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx_xxxxxx_x_x______x_x_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xxxx_x_x_____x_____xx = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xxx__x_x_____x_x____x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> ____xx___x__xxx_x__x_x__ =
            new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> __x_x__xxx____x__xxx__x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx_xxxxx__x_x__x_xxx_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _x______xxxxxxx_xx__xx_x = new List<__x_xxx__x_x_x__x_x_x__x>();

        private static List<__x_xxx__x_x_x__x_x_x__x> _xx_xx___x___x_x___x_xx_ = new List<__x_xxx__x_x_x__x_x_x__x>();

        /// <summary>
        /// These views wrap the live lists, so later changes to a list show through a view that was
        /// taken earlier.
        /// </summary>
        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _x_x____xx____xx__x_x =>
            _xxxxxx_x____x___x_xxx.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _xxxx_xx__xxx_xxx_x_xxx =>
            __xx__xx_xxx___x__x_xx__.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> __x_xxxx___x__xxxx_x_x_x =>
            __x_xxx__x___x_xxxxx_xx.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _x_x__x_x____x__x_xxxx__ =>
            _xxx____x_x_xxx____x_x_.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> ___x_xx_xx_xx___x__x_x__ =>
            _x__x___xxxxxxx_____x___.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> ___xx__x___xx____xx_ =>
            ___x_____xx___x____xx_.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _xxxxx_xx___xx___xx_____ =>
            ___x__xx_xxx_x___x___x_x.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> __x_xx_x__x___xxx_xxxxx =>
            _xx_xxxxxx_x_x______x_x_.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> ___xxxx_x__x__xxx_x_ => _x_x_____xx___xx___xx___.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _xx__xxxxxxxx_xx___x__x =>
            _xxxx_x_x_____x_____xx.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _xx_x_xx__x_______x_x_x =>
            _xxx__x_x_____x_x____x.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _xx___xxx_x_x_xxx_xx =>
            ____xx___x__xxx_x__x_x__.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _x_x_xx__xx_xx_x__xxxxx_ =>
            _x______xxxxxxx_xx__xx_x.AsReadOnly();

        public static IReadOnlyCollection<__x_xxx__x_x_x__x_x_x__x> _xx_xxx_xx__x____xxx__xx =>
            _x_x__xx__xxx___xx_xx_x.AsReadOnly();

        /// <summary>
        /// This returns a snapshot: the dictionary's values are copied into a new list on every
        /// read, so it does not follow later changes.
        /// </summary>
        public static IReadOnlyCollection<_x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___> _x_x_x__xxxx__x_x__xx_ =>
            _x__xx_x_xxx_xx_xx___xx_.Values.ToList().AsReadOnly();

        #endregion

        /// <summary>
        /// Runs five setup steps in a fixed order. No arguments pass between them, so any
        /// dependency between the steps relies on the shared static state.
        /// </summary>
        public static void _x_xx_x_x_xxxxxx___xx_()
        {
            _xx_xx_xx__xx_x__xx_x__x();
            
            __x__x____x__x_x_xxxx();
            
            ____x__xxxx_xxxx__x___x_();
            
            _x_x_x__xx__xx____xx_xxx();

            _xx_xx_xxxxxx_x___x____x();
        }
        
        private static void __xx___xxx_xxxxxxx(Guid key)
        {
            // Adding the same key twice has no effect, so the open-menu count stays correct if a
            // menu raises Opening more than once.
            if (!_x_xxx_xxx__xx_x___x___x.Contains(key))
            {
                _x_xxx_xxx__xx_x___x___x.Add(key);
            }
        }
        
        private static void _xxxxxx_xx_x___x(Guid key)
        {
            // The removal is guarded by the membership check, so removing a key that is already
            // gone does nothing. This matters because Closed and Disposed can both fire for the
            // same menu.
            if (_x_xxx_xxx__xx_x___x___x.Contains(key))
            {
                _x_xxx_xxx__xx_x___x___x.Remove(key);
            }
            
            // The flush is attempted after every removal, including when the key was already gone.
            // It only does work once no menus remain open.
            _x_x__x_____x___xxx_x();
        }
        
        public static Menu _x_xxxxxxx_xx_xxx___x__()
        {
            // Creates the menu as the derived menu type, so callers get that subclass's behaviour
            // while the method returns it as a plain Menu.
            var menu = new __xx__x_x___x__xxx_xx_ ();
            
            // Each menu gets its own key, so overlapping menus are counted separately in the
            // registry.
            var menuCloseDelegateTimerKey = Guid.NewGuid ();
            
            menu.Opening += delegate (object sender, EventArgs e)
            {
                // While the key is registered, actions passed to the queuing method are held back
                // whenever the client flag is set.
                __xx___xxx_xxxxxxx (menuCloseDelegateTimerKey);
            };
            
            menu.Closed += delegate (object sender, EventArgs e)
            {
                _xxxxxx_xx_x___x (menuCloseDelegateTimerKey);
            };
            
            // Not sure if `Closed` is called when we have sub-menus and the user clicks outside them.
            ((System.ComponentModel.Component) menu).Disposed += delegate (object sender, EventArgs e)
            {
                // Disposed is also handled, so a menu that is disposed without raising Closed
                // still removes its key. Without it, the count would stay above zero and queued
                // actions would never run.
                _xxxxxx_xx_x___x (menuCloseDelegateTimerKey);
            };
            
            return menu;
        }
        
        private static void _x_x__x_____x___xxx_x()
        {
            // The method exits while any menu is still open or when nothing is queued.
            if (__x_xx__xxx________x_xx != 0 || __x_____x__x__x_xx__.Count == 0)
            {
                return;
            }
            
            foreach (Action item in __x_____x__x__x_xx__)
            {
                // Actions run in the order they were queued, on the thread that removed the last
                // key.
                item ();
            }
            
            // The queue is cleared only after all actions have run, so each queued action runs
            // once per flush.
            __x_____x__x__x_xx__.Clear ();
        }
        
        public static void _____xx_xxxx_x__xxxxx_xx()
        {
            var menu = _x_xxxxxxx_xx_xxx___x__();
            
            // This passes a null first argument, the list shown by the dedicated read-only
            // property, a window from another class, and true for both trailing flags, so the
            // default items are included.
            _x________x_xx_x_xxx___ (
                null,
                menu,
                _x_xx_x_x_xxxx__x__x_xx_,
                ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_,
                true,
                true);
            
            // The menu pops up relative to a stored widget field instead of at coordinates.
            menu.Popup (_xx_x_xx_x___x_x___xxx__);
        }
        #region __x_x__x_x_x_x_xxxxxx___xxxx

        /// <summary>
        /// Builds suggestion items for the word at the given position. It returns null when the
        /// position is excluded, already has an entry, fails the organizer's word check, or when
        /// the organizer has a selection. Otherwise the list always ends with the items named
        /// learnItem and ignoreItem.
        /// </summary>
        public static List<MenuItem> ____x__xxx_x_x_xxxxxxx__(
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position,
            Ixlerio.IIxlerioOrganizer organizer)
        {
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ start;
            
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ end;
            
            List<MenuItem> items;
            
            // GetWordAt also reports the start and end of the word. The suggestion handlers
            // capture these positions, so a click replaces exactly that range even if the caret
            // has moved since the menu was built.
            string word = organizer._x__x_x____xxxx__x_xxxxx.GetWordAt(
                position,
                out start,
                out end);
            
            // The check covers an empty range that starts and ends at the same position, with true
            // and false as its two flags.
            var isExcluded = organizer._x__x_x____xxxx__x_xxxxx.___x_x__x____x___x____x_(
                position,
                position,
                true,
                false);
            
            var existing = organizer.___x_x__x__x_x__xxxx__xx(position);
            
            // The checks are joined with short-circuit &&, so the word check and the selection
            // check run only when the position is not excluded and has no existing entry.
            if (!isExcluded && existing == null &&
                organizer._xx__xxxx_xx__xxx___xx_x(word) &&
                !organizer.____x_x______xxx____x_xx.HasSelection)
            {
                List<string> suggestions = organizer.__x__xx__xx_xx_xxxxx___
                                                    .____x_x_x____x___x__x___(word);
                
                items = new List<MenuItem>();
                
                if (suggestions.Count > 0)
                {
                    foreach (string suggestion in suggestions)
                    {
                        MenuItem suggestionItem = new MenuItem (suggestion);
                        
                        suggestionItem.Clicked += delegate (
                            object sender,
                            EventArgs e)
                        {
                            // Replaces the range from start to end with the chosen suggestion. The
                            // result from the out parameter is discarded, and the final flag is
                            // false.
                            organizer._x_xxx____x_x_xx_xxxxx_x(
                                suggestion,
                                start,
                                end,
                                out _,
                                false);
                        };
                        
                        items.Add (suggestionItem);
                    }
                }
                else
                {
                    // When there are no suggestions, a single disabled item stands in for them, so
                    // the menu still shows the learn and ignore items below it.
                    MenuItem emptyItem = new MenuItem (
                        WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (
                            _____xx_x____xxx_xxxxxx_ ("", ""), 0, false));
                    
                    // Setting Sensitive to false makes the item visible but unclickable.
                    emptyItem.Sensitive = false;
                    
                    items.Add (emptyItem);
                }
                
                MenuItem learnItem = new MenuItem (
                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (
                        _____xx_x____xxx_xxxxxx_ ("", "Ü£%Æ>/iGG\u0083Û\u0099\u0093ê"), 0, false));
                
                learnItem.Clicked += delegate (
                    object sender,
                    EventArgs e)
                {
                    organizer.__x__xx__xx_xx_xxxxx___.__x___xx_____x_x_____x_(
                        word);
                    
                    // After the word is passed to the organizer's word service, the line at the
                    // position is refreshed so its display reflects the change at once.
                    organizer._x__x_x____xxxx__x_xxxxx.RefreshLine(
                        position.Line,
                        Ixlerio.EditSource._____x_____xx____xxx_x__x,
                        organizer.____x_x______xxx____x_xx);
                };
                
                MenuItem ignoreItem =
                    new MenuItem (
                        WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText (
                            _____xx_x____xxx_xxxxxx_ ("", "ják8\\×Ë5²Am¦H"), 0, false));
                
                ignoreItem.Clicked += delegate (
                    object sender,
                    EventArgs e)
                {
                    // The ignore action mirrors the learn action: it calls a different method on
                    // the same service and then refreshes the same line.
                    organizer.__x__xx__xx_xx_xxxxx___.___xxx_xxx_x__xxxxx_xx_x(
                        word);
                    
                    organizer._x__x_x____xxxx__x_xxxxx.RefreshLine(
                        position.Line,
                        Ixlerio.EditSource._____x_____xx____xxx_x__x,
                        organizer.____x_x______xxx____x_xx);
                };
                
                items.Add (learnItem);
                
                items.Add (ignoreItem);
            }
            else
            {
                items = null;
            }
            
            return items;
        }
        #endregion


        #region _x__x_x____x__x_x_xxxx

        #region ______xx___xxxx__

        /// <summary>
        /// When the caller supplies items, the menu's items are cleared and replaced by those items
        /// plus one item from a factory method. Default items are then left out. A null or empty
        /// list instead gives the standard menu filled from its source list.
        /// </summary>
        public static Menu _x__x_x__xxx_xxxx_x_xxx_(
            Widget widget,
            double x,
            double y,
            List<MenuItem> items)
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            bool addDefaultItems = true;
            
            if (items != null && items.Count > 0)
            {
                // The menu is cleared before the caller's items are added, so they are not mixed
                // with any items the factory already put in the menu.
                menu.Items.Clear ();
                
                foreach (MenuItem menuItem in items)
                {
                    menu.Items.Add (menuItem);
                }
                
                menu.Items.Add (_xxx_xxx__xx_x__xxx_xx__ ());
                
                // With caller items present, the helper is told not to add default items, so the
                // menu holds only the caller's items and the extra appended item.
                addDefaultItems = false;
            }
            
            _x________x_xx_x_xxx___ (null, menu, __xxxx_xx_xxx_x____x__, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, addDefaultItems);
            
            // The menu pops up at the given coordinates relative to the given widget.
            menu.Popup (widget, x, y);
            
            return menu;
        }
        
        /// <summary>
        /// This works the same way as the caller-items popup above but uses a different source
        /// list.
        /// </summary>
        public static Menu _x_xxxxx_x_xxxxxx___xxx_(
            Widget widget,
            double x,
            double y,
            List<MenuItem> items)
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            bool addDefaultItems = true;
            
            if (items != null && items.Count > 0)
            {
                menu.Items.Clear ();
                
                foreach (MenuItem menuItem in items)
                {
                    menu.Items.Add (menuItem);
                }
                
                menu.Items.Add (_xxx_xxx__xx_x__xxx_xx__ ());
                
                addDefaultItems = false;
            }
            
            _x________x_xx_x_xxx___ (null, menu, _x____xxx____xxx___xxx, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, addDefaultItems);
            
            menu.Popup (widget, x, y);
            
            return menu;
        }
        
        /// <summary>
        /// This is the third copy of the caller-items pattern, with its own source list. A change
        /// to one copy has to be repeated in all three.
        /// </summary>
        public static Menu _xxxxxxx_x_x_x______x_x_(
            Widget widget,
            double x,
            double y,
            List<MenuItem> items)
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            bool addDefaultItems = true;
            
            if (items != null && items.Count > 0)
            {
                menu.Items.Clear ();
                
                foreach (MenuItem menuItem in items)
                {
                    menu.Items.Add (menuItem);
                }
                
                menu.Items.Add (_xxx_xxx__xx_x__xxx_xx__ ());
                
                addDefaultItems = false;
            }
            
            _x________x_xx_x_xxx___ (null, menu, _x___x_x___x_x_x_xx_x_x, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, addDefaultItems);
            
            menu.Popup (widget, x, y);
            
            return menu;
        }
        #endregion

        #region __x_xx__x__xxxxxxx____

        /// <summary>
        /// This menu always includes default items from its source list and pops up at the given
        /// point in the widget.
        /// </summary>
        public static Menu _x__x___x_xxx__x_x___xx(
            Widget widget,
            double x,
            double y)
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            _x________x_xx_x_xxx___ (null, menu, _x__xx_xxx_x_x__xxxxxxx, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, true);
            
            menu.Popup (
                widget,
                x,
                y);
            
            return menu;
        }
        #endregion

        #region _xx_x_x_x_x_x_x_xx___x_

        /// <summary>
        /// This works the same way as the previous method but uses a different source list.
        /// </summary>
        public static Menu _xxxxxx_x_x_xxx__x__x_x(
            Widget widget,
            double x,
            double y)
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            _x________x_xx_x_xxx___ (null, menu, _x_x__x__x_____xx_xxx_x, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, true);
            
            menu.Popup (
                widget,
                x,
                y);
            
            return menu;
        }
        #endregion

        #region ___x____x___x__x_xx____x

        /// <summary>
        /// This menu pops up relative to the stored widget field, like the menu shown earlier in
        /// the file.
        /// </summary>
        public static Menu __xxxxxxxx_x____xx_xx__()
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            _x________x_xx_x_xxx___ (null, menu, ___x__x_____xxxx_x__x, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, true);
            
            menu.Popup (_xx_x_xx_x___x_x___xxx__);
            
            return menu;
        }
        #endregion

        #region ____x__x_xx_x__x_______x

        /// <summary>
        /// This also pops up relative to the stored widget, using another source list.
        /// </summary>
        public static Menu ____x__xx_x_xxx_x__x_x()
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            _x________x_xx_x_xxx___ (null, menu, _xx__x_xx_xx__xxxx_xx, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, true);
            
            menu.Popup (_xx_x_xx_x___x_x___xxx__);
            
            return menu;
        }
        #endregion

        #region ______x__x_x_x_x_x__x___

        /// <summary>
        /// This menu tracks how many of its kind are open through a static counter. When the last
        /// one closes, it clears a static property on another class after a short delay.
        /// </summary>
        public static Menu _x____x__x_x_x_x_x__x___()
        {
            Menu menu = _x_xxxxxxx_xx_xxx___x__ ();
            
            _x________x_xx_x_xxx___ (null, menu, _x__xxxxxxx_xxxxx__x__xx, ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_, true, true);
            
            menu.Closed += delegate (
                object sender,
                EventArgs e)
            {
                // The decrement happens as soon as the menu closes. The check against zero is
                // deferred until after the delay.
                __xxx_x____xxxxx__xx--;
                
                // Delay so the same click won't be used to open the new menu.
                _xx__x_x__xx_x_____x_x_._x__x___x_xxx___x_xxx___(50, delegate
                {
                    // The count is checked again inside the callback, so if another menu of this
                    // kind opened during the delay, the property is left as it is.
                    if (__xxx_x____xxxxx__xx == 0)
                    {
                        __xx__x_xx_x_x____xx_x.__x__xx_xx_xxx__xxx____ = null;
                    }
                    
                    // The callback returns false each time it runs.
                    return false;
                });
            };
            
            // The counter is incremented before Popup, so it already counts this menu when it
            // becomes visible. Each Closed event balances this increment.
            __xxx_x____xxxxx__xx++;
            
            // The menu is anchored to the content of a window from another class rather than to a
            // widget passed in.
            menu.Popup (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.Content);
            
            return menu;
        }

        #endregion
        #endregion
    }
}
