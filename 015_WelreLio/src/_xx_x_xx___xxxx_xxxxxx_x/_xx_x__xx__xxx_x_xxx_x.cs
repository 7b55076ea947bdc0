/*
 * Builds, tracks and shows the application's popup menus from a set of static item lists.
 * CreateMenu gives each menu its own Guid, adds it to a shared open-menu collection on Opening and
 * removes it on Closed or Disposed. RunWhenMenusClosed uses that count to defer actions until no
 * menu is open, and RunPendingActions runs the queue once the count falls to zero. Each Show
 * method creates a menu through CreateMenu, passes one item list to the shared routine
 * __x_x_xx_xxxxx____x__x, and pops the menu up. GetSpellingSuggestionItems separately builds loose
 * MenuItems for spelling replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x______xxxx_x_x__x_xx_;
using Ixlerio;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using Xwt;
using WelreLio;
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    /// <summary>   Popup menu. </summary>

    public partial class _xx_x__xx__xxx_x_xxx_x
    {
        #region Private
        /// <summary>
        /// None of these lists is assigned here, and the properties below call AsReadOnly on them,
        /// so each list must be filled before its property is read or a NullReferenceException
        /// results.
        /// </summary>
        private static List<____x_x__x_xx___x_______> _menuItemSet01;

        private static List<____x_x__x_xx___x_______> _shadowExpandedItems;

        private static List<____x_x__x_xx___x_______> _generalItems;

        private static List<____x_x__x_xx___x_______> _optionItems;

        private static List<____x_x__x_xx___x_______> _pointingHelperItems;

        private static List<____x_x__x_xx___x_______> _administrationItems;

        private static List<____x_x__x_xx___x_______> _administrationShadowItems;

        private static List<____x_x__x_xx___x_______> _deletedOptionItems;

        private static List<____x_x__x_xx___x_______> _toolsMenuItems;

        private static List<____x_x__x_xx___x_______> _helpMenuItems;

        private static List<____x_x__x_xx___x_______> _selectionMenuItems;

        private static List<____x_x__x_xx___x_______> _defaultMenuItems;

        private static List<____x_x__x_xx___x_______> _editorMenuItems;

        private static List<____x_x__x_xx___x_______> _noteMenuItems;

        private static List<____x_x__x_xx___x_______> _fieldMenuItems;

        private static List<____x_x__x_xx___x_______> _attachmentMenuItems;

        private static List<____x_x__x_xx___x_______> _linkMenuItems;

        private static List<____x_x__x_xx___x_______> _itemContextMenuItems;

        private static List<____x_x__x_xx___x_______> _menuItemSet02;

        private static List<____x_x__x_xx___x_______> _menuItemSet03;

        private static List<____x_x__x_xx___x_______> _menuItemSet04;

        private static List<____x_x__x_xx___x_______> _menuItemSet05;

        private static List<____x_x__x_xx___x_______> _menuItemSet06;

        private static List<____x_x__x_xx___x_______> _menuItemSet07;

        private static List<____x_x__x_xx___x_______> _menuItemSet08;

        private static List<____x_x__x_xx___x_______> _menuItemSet09;

        private static List<____x_x__x_xx___x_______> _menuItemSet10;

        private static List<____x_x__x_xx___x_______> _menuItemSet11;

        private static List<____x_x__x_xx___x_______> _menuItemSet12;

        private static List<____x_x__x_xx___x_______> _menuItemSet13;

        private static List<____x_x__x_xx___x_______> _preferencesSearchItems;

        private static List<____x_x__x_xx___x_______> _menuItemSet14;

        private static List<____x_x__x_xx___x_______> _menuItemSet15;

        private static List<____x_x__x_xx___x_______> _menuItemSet16;

        private static List<____x_x__x_xx___x_______> _menuItemSet17;

        private static List<____x_x__x_xx___x_______> _menuItemSet18;

        private static List<____x_x__x_xx___x_______> _menuItemSet19;

        private static List<____x_x__x_xx___x_______> _menuItemSet20;

        private static List<____x_x__x_xx___x_______> _menuItemSet21;

        private static List<____x_x__x_xx___x_______> _userProjectMenuItems;

        private static List<____x_x__x_xx___x_______> _preferencesShadowItems;

        private static List<____x_x__x_xx___x_______> _redoPopupItems;

        private static List<____x_x__x_xx___x_______> _moveDisplayPopupItems;

        private static List<____x_x__x_xx___x_______> _userIconMenuItems;

        private static List<____x_x__x_xx___x_______> _menuItemSet22;

        private static List<____x_x__x_xx___x_______> _menuItemSet23;

        private static List<____x_x__x_xx___x_______> _rightClickPopupItems;

        private static List<____x_x__x_xx___x_______> _menuItemSet24;

        /// <summary>
        /// A public mutable field, so any caller can replace it; assigning with = instead of +=
        /// drops every subscriber already attached.
        /// </summary>
        public static EventHandler<_xx__x___xxxx_xxx___x_x_> CancelHandler;

        public const int DefaultMenuSize = 200;

        /// <summary>
        /// Stays null until SetApplicationWidget runs, and both IsHostWidget and
        /// IsEditableMainWindow read it on every access.
        /// </summary>
        private static Widget _applicationWidget;
        #endregion


        #region Initialization

        /// <summary>   Sets the application widget. </summary>
        ///
        /// <param name="widget"> The application widget. </param>

        public static void SetApplicationWidget(Widget widget)
        {
            // Overwrites any earlier widget; passing null makes IsHostWidget and
            // IsEditableMainWindow both return false.
            _applicationWidget = widget;
        }

        public static bool IsHostWidget
        {
            // The is test already yields false for null, so the result is true only while a widget
            // of that exact type or a subtype is set.
            get { return _applicationWidget != null && _applicationWidget is __xxxx_x_x__x___xxxxxxxx; }
        }

        public static bool IsEditableMainWindow
        {
            // The cast runs only after the type test has passed, because && short-circuits; the
            // result is then the negation of the nested flag on that widget.
            get { return _applicationWidget != null && _applicationWidget is _xxx_x__x__xxxx_x__xx_x_.__xx_xxx__x______x_x_xx_ && !((_xxx_x__x__xxxx_x__xx_x_.__xx_xxx__x______x_x_xx_)_applicationWidget).__x___x___x____x__xx__._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_; }
        }

        /// <summary>
        /// Returns the list itself rather than a read-only wrapper, so a caller that changes it
        /// also changes what ShowItemContextMenu shows.
        /// </summary>
        public static List<____x_x__x_xx___x_______> ItemContextMenuItems
        {
            get { return _itemContextMenuItems; }
        }


        /// <summary>
        /// XORs each character with a mask built from the first four key characters and the
        /// position, so calling it again on its own output with the same key gives back the input;
        /// a key shorter than four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // The four characters are added as ints and the sum is cast back to char, so a sum
            // above 65535 wraps around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed) + index * 7) % 255);
            return new string(chars);
        }

        #endregion

        /// <summary>
        /// Counts the Guids held in the open-menu collection, which RegisterOpenMenu and
        /// UnregisterOpenMenu keep current.
        /// </summary>
        public static int OpenMenuCount
        {
            get { return _x__xxxxxxx__x__xxxx_xxx.Count; }
        }

        /// <summary>
        /// Runs the action at once when the flag is off or no menu is open; otherwise it waits in
        /// the queue, so with two menus open and one closed the count is 1 and nothing runs until
        /// the second closes.
        /// </summary>
        public static void RunWhenMenusClosed(Action action)
        {
            if (!WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x || OpenMenuCount == 0)
            {
                action();
                return;
            }
            // The queued action runs inside RunPendingActions, called from UnregisterOpenMenu
            // after the last open menu has been removed.
            __x_xxxxx_x__xxx____.Add(action);
        }

        #region Menu collections

        /// <summary>
        /// Each property wraps the current list in a new read-only view, which still shows later
        /// changes made to the list itself.
        /// </summary>
        public static IReadOnlyCollection<____x_x__x_xx___x_______> ShadowExpandedItems
        {
            get { return _shadowExpandedItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> DeletedOptionItems
        {
            get { return _deletedOptionItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> GeneralItems
        {
            get { return _generalItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> OptionItems
        {
            get { return _optionItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> AdministrationItems
        {
            get { return _administrationItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> AdministrationShadowItems
        {
            get { return _administrationShadowItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> PreferencesSearchItems
        {
            get { return _preferencesSearchItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> PreferencesShadowItems
        {
            get { return _preferencesShadowItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> UserProjectMenuItems
        {
            get { return _userProjectMenuItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> RedoPopupItems
        {
            get { return _redoPopupItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> MoveDisplayPopupItems
        {
            get { return _moveDisplayPopupItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> UserIconMenuItems
        {
            get { return _userIconMenuItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> RightClickPopupItems
        {
            get { return _rightClickPopupItems.AsReadOnly(); }
        }

        public static IReadOnlyCollection<____x_x__x_xx___x_______> PointingHelperItems
        {
            get { return _pointingHelperItems.AsReadOnly(); }
        }

        /// <summary>
        /// ToList copies the values, so the result is a snapshot that does not change when menus
        /// are registered afterwards.
        /// </summary>
        public static IReadOnlyCollection<_xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> RegisteredMenus
        {
            get { return _x_x____x___xxxx___xxx_.Values.ToList().AsReadOnly(); }
        }

        #endregion

        #region Menus

        /// <summary>   Initializes the menus. </summary>

        public static void InitializeMenus()
        {
            // The five setup routines always run in this fixed order, and nothing stops a second
            // call from running all five again.
            ___x_x_x_x_x___x_xx_x__();
            ____x____xx_xx__xx__xx_x();
            _x__x__x_x___xxxx___();
            _xxx__xx__x___x_xx_x___x();
            _xxxx_x___x_x__xx__x_x__();
        }

        /// <summary>
        /// The Contains check keeps a menu that raises Opening more than once from being counted
        /// twice.
        /// </summary>
        private static void RegisterOpenMenu(System.Guid menuId)
        {
            if (!_x__xxxxxxx__x__xxxx_xxx.Contains(menuId))
            {
                _x__xxxxxxx__x__xxxx_xxx.Add(menuId);
            }
        }

        /// <summary>
        /// Closed and Disposed can both fire for one menu; the second call finds no id to remove
        /// but still checks the pending queue again.
        /// </summary>
        private static void UnregisterOpenMenu(System.Guid menuId)
        {
            if (_x__xxxxxxx__x__xxxx_xxx.Contains(menuId))
            {
                _x__xxxxxxx__x__xxxx_xxx.Remove(menuId);
            }
            RunPendingActions();
        }

        /// <summary>
        /// The Guid is captured by all three handlers, so each menu adds and removes only its own
        /// entry; a menu counts as open from Opening onward, not from creation.
        /// </summary>
        public static Menu CreateMenu()
        {
            _xx_x_x__x_xxx___xx_xx__ menu = new _xx_x_x__x_xxx___xx_xx__();
            System.Guid menuId = System.Guid.NewGuid();
            menu.Opening += (sender, e) => {
                RegisterOpenMenu(menuId);
            };

            menu.Closed += (sender, e) => {
                UnregisterOpenMenu(menuId);
            };

            menu.Disposed += (sender, e) => {
                UnregisterOpenMenu(menuId);
            };

            return menu;
        }

        /// <summary>
        /// Returns early while any menu is still open or nothing is queued.
        /// </summary>
        private static void RunPendingActions()
        {
            if (OpenMenuCount != 0 || __x_xxxxx_x__xxx____.Count == 0)
                return;
            foreach (Action action in __x_xxxxx_x__xxx____)
            {
                action();
            }
            // Clear runs only after every action has finished, so if one throws, the remaining
            // actions stay queued for the next menu close.
            __x_xxxxx_x__xxx____.Clear();
        }

        /// <summary>
        /// Unlike the other Show methods it does not return the menu, so callers cannot attach
        /// their own handlers.
        /// </summary>
        public static void ShowDefaultMenu()
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _defaultMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);
            menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
        }

        /// <summary>
        /// Returns null when the conditions below fail; otherwise it returns one item per
        /// suggestion, or a single disabled item when there are none, always followed by Revert and
        /// Cancel items.
        /// </summary>
        public static List<MenuItem> GetSpellingSuggestionItems(_x__x_xxx_x_x_x_xxxxxx position, IIxlerioOrganizer organizer)
        {
            _x__x_xxx_x_x_x_xxxxxx start;
            _x__x_xxx_x_x_x_xxxxxx end;
            List<MenuItem> items = null;
            // The word's bounds come back through start and end, and the click handlers capture
            // them, so a replacement targets exactly that range.
            string word = organizer.____x_x___x_x__.______xxx__x_x___xx__xx_(position, out start, out end);
            var isUnderline = organizer.____x_x___x_x__.__x___x_x__x_xx_x__xxx_x(position, position, true, false);
            var marker = organizer.__x_x_x_x____xx__x__x_x_(position);
            // Items are built only when the position is not underlined, has no marker, the word
            // passes _x__x_xx___xx_______, and the organizer's flag is false.
            if (!isUnderline && marker == null && organizer._x__x_xx___xx_______(word)
                && !organizer._____x_xxx__x_x_x_xxx__x._xxx__xxx_xx_xxxx_x__x_)
            {
                List<string> suggestions = organizer.__x_x__xx_x_xxxxxx__x___.__xx__x______xxxx_xxx__(word);

                items = new List<MenuItem>();

                // A null suggestion list would throw here, because Count is read before anything
                // else.
                if (suggestions.Count > 0)
                {
                    foreach (string suggestion in suggestions)
                    {

                        MenuItem suggestionItem
                            = new MenuItem(suggestion);
                        // Since C# 5 the foreach variable is fresh on each pass, so each item's
                        // handler replaces the word with its own suggestion.
                        suggestionItem.Clicked += (sender, e) => {
                            organizer._xxx_xx__x___x__x__x_x_x(suggestion, start, end, out var replaced, false);
                        };

                        items.Add(suggestionItem);
                    }
                }
                else
                {
                    // Setting Sensitive to false makes this entry an inactive notice that nothing
                    // can be chosen.
                    MenuItem enabled = new MenuItem(_xx___xx_xxxx_xxx_x_xx_x.No_learning.ToLocalized());

                    enabled.Sensitive = false;


                    items.Add(enabled);
                }


                MenuItem revert = new MenuItem(_xx___xx_xxxx_xxx_x_xx_x.Revert.ToLocalized());


                // Passes the word to one method of the spelling component and then refreshes at
                // the clicked position.
                revert.Clicked += (sender, e) => {

                    organizer.__x_x__xx_x_xxxxxx__x___.__xxx__x__x__x__xx_xx_xx(word);

                    organizer.____x_x___x_x__._xx__xxxx_x_xxxx_x___x__(position._xxxx__x_x_____x____xx_, __xxxxx_xxx__xxxxx_x___._xxxxx__x_xx__x_x_____, organizer._____x_xxx__x_x_x_xxx__x);
                };


                MenuItem cancel = new MenuItem(_xx___xx_xxxx_xxx_x_xx_x.Cancel.ToLocalized());

                // Same refresh as Revert but a different spelling call on the word, so the two
                // items differ only in that call.
                cancel.Clicked += (sender, e) => {

                    organizer.__x_x__xx_x_xxxxxx__x___.___x__xx__xxx______x(word);

                    organizer.____x_x___x_x__._xx__xxxx_x_xxxx_x___x__(position._xxxx__x_x_____x____xx_, __xxxxx_xxx__xxxxx_x___._xxxxx__x_xx__x_x_____, organizer._____x_xxx__x_x_x_xxx__x);
                };


                items.Add(revert);
                items.Add(cancel);

            }
            return items;
        }

        #region Popups

        /// <summary>
        /// When extra items are given, they come first, then the item from
        /// ______xx_xxxxx____xx__xx(), and false is passed as the last argument; with null or empty
        /// extras it passes true.
        /// </summary>
        public static Menu ShowEditorMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateMenu();
            bool show_Redo = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                // Clear runs on a menu that CreateMenu has just made, before any list items are
                // added.
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {
                    menu.Items.Add(item);
                }
                menu.Items.Add(______xx_xxxxx____xx__xx());
                show_Redo = false;
            }
            __x_x_xx_xxxxx____x__x(null, menu, _editorMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, show_Redo);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Follows the same extra-items rule as ShowEditorMenu but uses the note item list.
        /// </summary>
        public static Menu ShowNoteMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateMenu();
            bool show_Redo = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {

                    menu.Items.Add(item);
                }
                menu.Items.Add(______xx_xxxxx____xx__xx());

                show_Redo = false;

            }
            __x_x_xx_xxxxx____x__x(null, menu, _noteMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, show_Redo);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Follows the same extra-items rule as ShowEditorMenu but uses the field item list.
        /// </summary>
        public static Menu ShowFieldMenu(Widget widget, double x, double y, List<MenuItem> extraItems)
        {
            Menu menu = CreateMenu();
            bool show_Redo = true;
            if (extraItems != null && extraItems.Count > 0)
            {
                menu.Items.Clear();
                foreach (MenuItem item in extraItems)
                {

                    menu.Items.Add(item);
                }
                menu.Items.Add(______xx_xxxxx____xx__xx());

                show_Redo = false;

            }
            __x_x_xx_xxxxx____x__x(null, menu, _fieldMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, show_Redo);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Takes no extra items, so both flags are always true.
        /// </summary>
        public static Menu ShowAttachmentMenu(Widget widget, double x, double y)
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _attachmentMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Same as ShowAttachmentMenu but with the link item list.
        /// </summary>
        public static Menu ShowLinkMenu(Widget widget, double x, double y)
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _linkMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);
            menu.Popup(widget, x, y);
            return menu;
        }

        /// <summary>
        /// Pops up at _x_x_xxxxxx_x_xx_xxxx rather than at a given widget and point.
        /// </summary>
        public static Menu ShowToolsMenu()
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _toolsMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);
            menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
            return menu;
        }

        /// <summary>
        /// Same as ShowToolsMenu but with the help item list.
        /// </summary>
        public static Menu ShowHelpMenu()
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _helpMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);
            menu.Popup(_x_x_xxxxxx_x_xx_xxxx);
            return menu;
        }

        /// <summary>
        /// The counter goes up before the popup and down on close, and the delayed check clears the
        /// field only when it is back to zero; if menu A closes (0) and menu B opens within 50 (1),
        /// the check sees 1 and leaves the field set.
        /// </summary>
        public static Menu ShowSelectionMenu()
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _selectionMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);
            menu.Closed += (sender, e) => {
                _xxx_____xxx__xxx_x_--;
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, ()=>
                {
                    if (_xxx_____xxx__xxx_x_ == 0)
                    {
                        __x_xxxx____x__xxxx__x__.__x___xx_xx_x_x_x_xx_ = null;
                    }
                    return false;
                });
            };
            _xxx_____xxx__xxx_x_++;
            menu.Popup(______xxxxx__x____xxxxxx.MainWindow.Content);
            return menu;
        }

        /// <summary>
        /// Stores a new context for the item first, so the parameterless overload's menu can act on
        /// that item.
        /// </summary>
        public static void ShowItemContextMenu(System.Guid itemId)
        {
            _xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x context = new _xxxx_x___x___xxxxxxx_x_.__x_____x_xx_x__x__xxx_x(itemId, ___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.__xx__xxx_xx___xxxxx___x.__x________x__xxxxx____.UpdatingFile, _xxxx_x___x___xxxxxxx_x_.__x_x_x___x_x__xxxx__xxx.Undefined);
            ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(context);
            ShowItemContextMenu();
        }

        public static void ShowItemContextMenu()
        {
            Menu menu = CreateMenu();
            __x_x_xx_xxxxx____x__x(null, menu, _itemContextMenuItems, ______xxxxx__x____xxxxxx.MainWindow, true, true);

            menu.Closed += (sender, e) => {
                ____x___x_xx___xxx_xx_xx.____xxx_x_x_xxxx_____x(50, () =>
                {
                    // Clears the stored context only when it is set and the other field is null,
                    // and it does so 50 after the menu closes rather than at once.
                    if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null && __x__xxxxxxxxxxx_x_xx_xx.___xx__x___x_xx___xx__ == null)
                    {
                        ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__xx_xx___x____xxxx_x__(null);
                    }
                    return false;
                });
            };
            menu.Popup(______xxxxx__x____xxxxxx.MainWindow.Content);
        }

        #endregion

        #endregion
    }
}
