/*
 * Shows the application's commands as a filterable list grouped by category and lets the user give
 * the selected command a new keyboard shortcut by pressing it. The constructor builds the header,
 * error and description labels, the scrolled command list and a bottom row with a filter entry,
 * expand and collapse buttons and a menu button, then fills the list through
 * _xxx_x___x_x__x_x_x_x__x. Clicking a row calls SelectItem, which attaches OnKeyPressed to
 * AppController's key delegate. Each captured key is checked by CheckShortcut, then applied with
 * AssignShortcut or RemoveShortcut, which change the command's bindings, call two AppController
 * methods and redraw the affected row. The state shared between these steps is selectedItem,
 * lastChangedItem, itemsByCommand and the static current instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class _x___xx_xxxx__xx_xxxxxx_ : VBox
    {
        /// <summary>
        /// Set by the constructor and cleared in OnWindowClosed, so the static
        /// _xx_x__x_xxx_xx_xxx__x_ can rebuild the open panel, or do nothing when there is none.
        /// </summary>
        private static _x___xx_xxxx__xx_xxxxxx_ current;
        private static readonly ILogger Logger = 
            ______xx_x__x___xxxx_xxx.GetLogger(D("", "K}³ä®$-x"));

        /// <summary>
        /// Each key-label string is chosen once, when the type initializes, from the same
        /// AppDescription flag: the glyph when it is true, otherwise the text D produces. Separator
        /// is empty in the glyph case, so glyphs run together.
        /// </summary>
        private static readonly string CommandSymbol = _xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_
            ? "⌘"
            : D("^IO", "ðà\tBc¶Ö\u0080");
        private static readonly string AltSymbol = _xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_
            ? "⌥"
            : D("x,3", "");
        private static readonly string ShiftSymbol = _xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_
            ? "⇧"
            : D("(êàöã", "\"0÷1\u008D¼");
        private static readonly string ControlSymbol = _xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_
            ? "⌃"
            : D("\u0084º§°", "\u009Då\u0090³\u0096È@ÆïÅ²J1");
        private static readonly string Separator = _xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_
            ? ""
            : D("o", "");
        /// <summary>
        /// Width of the right-hand shortcut column that CommandItem draws, and so also the space
        /// taken from the title area on each row.
        /// </summary>
        private static readonly int ShortcutWidth = _xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ ? 110 : 170;

        /// <summary>
        /// ListHeight sets the scroll view's height, DescriptionHeight fixes the description
        /// label's height, and OuterMargin is the left, right, top or bottom inset used by most
        /// child widgets.
        /// </summary>
        private const int ListHeight = 390;
        private const int DescriptionHeight = 40;
        private const double OuterMargin = 15;

        private __x__x_x_xx_xx_xx__xxxx commandList;
        private ScrollView scrollView;

        private Label headerLabel;
        private Label errorLabel;
        private Label descriptionLabel;

        private Button expandAllButton;
        private Button collapseAllButton;
        private _xxx_x____xxxxxx_x_x_x_x.SearchTextEntry filterEntry;

        /// <summary>
        /// selectedItem is the row whose shortcut is being captured. It is non-null only between
        /// SelectItem(row) and ____xxx_xxx_____xx_xx_. lastChangedItem is the last row
        /// AssignShortcut changed, and it is drawn with an outline.
        /// </summary>
        private _x___xx_xxxx__xx_xxxxxx_.CommandItem selectedItem;
        private _x___xx_xxxx__xx_xxxxxx_.CommandItem lastChangedItem;

        /// <summary>
        /// Marker strings returned by CheckShortcut. OnKeyPressed compares them by string value;
        /// any other returned text is treated as an error message and shown.
        /// </summary>
        private string noConflictResult = D(">\u001C\u0014ðýóâêìßåÛ\u00AD¡«", "-<\u009Dfí\u0016ó(w¡");
        private string conflictHandledResult = D("", "9\u0090\u0090otQPõ<");

        /// <summary>
        /// Maps each command in the current list to its row, so RemoveShortcut can redraw a
        /// different command's row. It is rebuilt on every filter pass, and Add throws on a
        /// duplicate, so each command may appear only once in the command list.
        /// </summary>
        private readonly Dictionary<_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x, _x___xx_xxxx__xx_xxxxxx_.CommandItem> 
            itemsByCommand = 
                new Dictionary<_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x, _x___xx_xxxx__xx_xxxxxx_.CommandItem>();

        public _x___xx_xxxx__xx_xxxxxx_(____x_xxxx_xx____xxx_xx_ window)
        {
            // Set before anything else so the static refresh reaches this instance from the start.
            current = this;

            headerLabel = new _xxxx__xxx_xx_____xxx_()
            {
                TextColor = ___xxx__x___x___x_xx_.__xxx_xx_x_x_xxx_x_x_x_,
                TextAlignment = Alignment.Center,
                MarginTop = OuterMargin,
            };
            PackStart(headerLabel);
            // Hidden by opacity rather than removed, so the label keeps its place in the VBox, and
            // SelectItem or ShowError only has to set Opacity back to 1.
            headerLabel.Opacity = 0;

            errorLabel = new _xxxx__xxx_xx_____xxx_("")
            {
                TextColor = ___xxx__x___x___x_xx_._x_x___xx_xxxx_xxxx,
                TextAlignment = Alignment.Center,
            };
            PackStart(errorLabel);
            errorLabel.Opacity = 0;

            var buttonBox = new HBox()
            {
                MarginLeft = OuterMargin,
                MarginRight = OuterMargin
            };

            expandAllButton = new ___x___xx_xxx_xx_x__x__x(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("¸mj~vG\t~GY%/#=1\u0005\u0008\u0007UÇñàöðÁíßÖ", "³\u0096ÉèN"), 0, false)) 
            {
                VerticalPlacement = WidgetPlacement.Center
            };
            // Both list buttons first end any shortcut capture, so no key press is taken as a
            // shortcut while the list changes.
            expandAllButton.Clicked += (sender, e) => 
            {
                ____xxx_xxx_____xx_xx_();
                commandList.____xx_xx_xx__xx_x_x_xx_();
            };

            collapseAllButton = new ___x___xx_xxx_xx_x__x__x(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("mYVR*+}\n\u0013\r\t\u0013\u000FáåñüÓ\u0089íÚÐ¯«¡«º§\u0081\u0098", ""), 0, false)) 
            {
                VerticalPlacement = WidgetPlacement.Center
            };
            collapseAllButton.Clicked += (sender, e) => 
            {
                ____xxx_xxx_____xx_xx_();
                commandList._x_xx__x_x___xxxxx_xx_x_();
            };

            filterEntry = new _xxx_x____xxxxxx_x_x_x_x.SearchTextEntry(Ixlerio._x_x__xxx_x_xx_xx_x_x_x.__xxxx__xxx__xx_xx_xxx.Search, true, false, true)
            {
                WidthRequest = 200,
                VerticalPlacement = WidgetPlacement.Center,
                _xx____x___xx_xxxxx_x_xx = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u0002=>\u0014\u000E\u001C8íäýöðÁß", "åçî\u000F\u001F°/Èß"), 0, false),
                MarginRight = OuterMargin,
            };

            // This filter-entry event also ends shortcut capture and then moves keyboard focus
            // back to the entry.
            filterEntry.______xx_x__x_xxx_x___x += (sender, e) => 
            {
                ____xxx_xxx_____xx_xx_();
                filterEntry.SetFocus();
            };

            // Debounce counter captured by the change handler. Each change adds 1 and schedules a
            // 500 ms callback, each callback subtracts 1, and only the callback that brings the
            // count to 0 rebuilds the list. Typing three characters within 500 ms therefore gives
            // one rebuild, about 500 ms after the last key.
            var pendingFilterChanges = 0;
            filterEntry.___xx__xxx_xx_x__x_xxx += (sender, e) => 
            {
                pendingFilterChanges++;
                _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(500, () =>
                {
                    pendingFilterChanges--;
                    if (pendingFilterChanges == 0)
                    {
                        try
                        {
                            // A callback that fires after the widgets have been disposed throws
                            // ObjectDisposedException. The exception is caught, so the late
                            // rebuild simply does nothing.
                            _xxx_x___x_x__x_x_x_x__x(filterEntry._x_____xxx__xxx_x__xxx__);
                        }
                        catch (ObjectDisposedException)
                        {
                        }
                    }

                    return false;
                });
            };

            buttonBox.PackStart(filterEntry);
            buttonBox.PackStart(expandAllButton);
            buttonBox.PackStart(collapseAllButton);

            ____x__x_xxxx____xx_xx__ menuButton = 
                new ____x__x_xxxx____xx_xx__(D("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0094¨\u0090\u009F\u009D\u0097r&NuiMD\\\u00170))", "µh\u0091~Àj¬è"), 
                    D("\u0089½º\u008E\u0086\u0097Ùªnba|J]`EQ5)!.\u0008\r\u001CX<çÿûöÎÔ", "sê¤Ê]ã9:x")
                )
                {
                    ExpandHorizontal = false,
                    __x__x__x___x_xx_x_xx_x = false,
                    _x__xx__xxx___x____xx__ = true,
                    MinWidth = 24,
                    MinHeight = 24,
                    VerticalPlacement = WidgetPlacement.Center
                };
            buttonBox.PackEnd(menuButton);

            // Clicking the menu button ends shortcut capture before AppController builds the menu.
            // On Windows the button's __x__x__x___x_xx_x_xx_x flag is held true until the menu's
            // Closed event resets it.
            menuButton.____xx______xxxx_xx_ += (sender, e) =>
            {
                ____xxx_xxx_____xx_xx_();

                var menu = AppController._x_xx___xx_xx_x__xx_xx__(menuButton);

                if (_xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows)
                {
                    menuButton.__x__x__x___x_xx_x_xx_x = true;

                    menu.Closed += (menuSender, menuArgs) => 
                    {
                        menuButton.__x__x__x___x_xx_x_xx_x = false;
                    };
                }
            };

            descriptionLabel = new _xxxx__xxx_xx_____xxx_(
                _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("'\u0003\u0010\u0014\u0010á£ÄéÇÏÕÅÛ«¯¶©Ï£\u008A\u008F\u009Fjma~qZ@[M0", "¸3|ú\u001F^¡\u0015ü"), 
                    1, false))
            {
                TextColor = ___xxx__x___x___x_xx_.___x_x_x_x_____x_xx___x,
                TextAlignment = Alignment.Center,
                MarginLeft = OuterMargin,
                MarginRight = OuterMargin,
                Wrap = WrapMode.Word,
                HeightRequest = DescriptionHeight,
            };
            PackStart(descriptionLabel);
            descriptionLabel.Opacity = 0;

            commandList = new __x__x_x_xx_xx_xx__xxxx();

            var listBox = new VBox()
            {
                MarginLeft = OuterMargin,
                MarginRight = OuterMargin,
                MarginBottom = OuterMargin
            };
            // Pack order sets the vertical order: header, error, description, list and, last of
            // all, the button row, even though the button row is built earlier.
            PackStart(listBox);

            listBox.BackgroundColor = ___xxx__x___x___x_xx_._x_xx_x___xx_x____xxx_x;

            // Only the vertical scrollbar is allowed, so rows always fit the list's width.
            scrollView = new _____x_xxxx_x___x_x___
            {
                CanGetFocus = false,
                Margin = 1,
                Content = commandList,
                HorizontalScrollPolicy = ScrollPolicy.Never,
                VerticalScrollPolicy = ScrollPolicy.Always,
                HeightRequest = ListHeight,
            };

            // If the visible area reaches below the reported content bottom, the view is scrolled
            // up so its bottom edge meets that bottom. For example, with a visible bottom of 500,
            // a height of 390 and a bottom of 450, it scrolls to y = 60.
            commandList._____xx___x__x___xx_x___ += (sender, bottom) => 
            {
                if (scrollView.VisibleRect.Bottom > bottom)
                {
                    scrollView.ScrollToPoint(new Point(0, bottom - scrollView.VisibleRect.Height));
                }
            };

            listBox.PackStart(scrollView);

            PackStart(buttonBox);

            // Closing the window clears the selection, which also detaches OnKeyPressed, and
            // releases current.
            window.Closed += OnWindowClosed;
            // An empty filter matches every eligible command, because any string contains "", and
            // it also triggers the collapse call at the end of the rebuild.
            _xxx_x___x_x__x_x_x_x__x("");

            WidthRequest = 1;
        }

        /// <summary>
        /// Rebuilds the whole list. It lowercases and trims the filter, groups the eligible
        /// commands by category name, and sorts groups by name and commands by title. A command is
        /// kept when its group name, title or description contains the filter. A filter that
        /// matches a category name therefore keeps that whole group.
        /// </summary>
        public void _xxx_x___x_x__x_x_x_x__x(string filter)
        {
            filter = filter.ToLower().Trim();
            var groups = 
                new Dictionary<string, List<_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x>>();
            foreach (var command in AppController.__x_xx_xxx__xx_xxxx_x_x_)
            {
                // Only commands with _x_xx_x_xx_xx_x____x_xxx set are listed, and the filter is
                // not applied until the commands are grouped.
                if (command._x_xx_x_xx_xx_x____x_xxx)
                {
                    var category = __x_xxx__x__x__x_____xx(command);

                    if (!groups.ContainsKey(category))
                    {
                        groups.Add(
                            category, 
                            new List<_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x>()
                            {
                                command
                            });
                    }
                    else
                    {
                        groups[category].Add(command);
                    }
                }
            }

            var sortedGroups = groups.OrderBy(group => group.Key);
            // The map and the list are both emptied first, so every row and map entry comes from
            // this pass.
            itemsByCommand.Clear();
            commandList.__x_xxx_xxx_x__xx______x();
            var groupCount = 0;
            foreach (var group in sortedGroups)
            {
                // A group header is a row with a null command. Rows like this are drawn bold and
                // clear the selection when clicked.
                var groupItem = 
                    new _x___xx_xxxx__xx_xxxxxx_.CommandItem(
                        this, commandList, group.Key, null)
                    {
                        _x__xx__xxx_x___x_x_x_x = true,
                    };

                var sortedCommands = group.Value.OrderBy(command => ___xxxx____________x____(command));
                var hasMatch = false;
                foreach (var command in sortedCommands)
                {
                    // Every compared text is lowercased, so matching ignores case. For example,
                    // the filter "CoPy " becomes "copy".
                    if (group.Key.ToLower().Contains(filter) ||
                        ___xxxx____________x____(command).ToLower().Contains(filter) ||
                        _xxx__xxxx___xx_xxx__xxx(command).ToLower().Contains(filter))
                    {
                        var item = new _x___xx_xxxx__xx_xxxxxx_.CommandItem(
                            this, commandList, ___xxxx____________x____(command), command);
                        groupItem.__x___xx_xxxxx_xx_xx_xx(item);
                        hasMatch = true;
                        itemsByCommand.Add(command, item);
                    }
                }

                // A group is added only if at least one of its commands matched, so groups with no
                // matches disappear entirely.
                if (hasMatch)
                {
                    commandList._x_x_x_x_xx____x_xx____x(groupItem);
                    groupCount++;
                }
            }

            // When nothing matches, a single placeholder row is added. The filter is put into the
            // {0} slot of the localized message.
            if (groupCount == 0)
            {
                var message = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", ""), 0, false);
                message = string.Format(message, filter);

                var emptyItem = new _x___xx_xxxx__xx_xxxxxx_.CommandItem(this, commandList, message, null);
                commandList._x_x_x_x_xx____x_xx____x(emptyItem);
            }

            // An empty filter calls the same commandList method as the collapse button.
            if (filter.Length == 0)
            {
                commandList._x_xx__x_x___xxxxx_xx_x_();
            }
        }

        /// <summary>
        /// Rebuilds text from an encoded string. The seed is the sum of the key's first four
        /// characters, wrapped to a char, so the key needs at least four characters. Each character
        /// is XORed with (seed + 7·index) % 255, because % binds tighter than ^. With a seed of
        /// 300, index 0 uses 45 and index 1 uses 52.
        /// </summary>
        private static string D(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// True exactly while a row is selected for shortcut capture.
        /// </summary>
        public bool _______xx_x_xxx__xx___xx => selectedItem != null;

        void SelectItem(_x___xx_xxxx__xx_xxxxxx_.CommandItem item)
        {
            HideError();
            // The previous row is deselected first, so at most one row is drawn as selected.
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
            selectedItem = item;

            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;

                // OnKeyPressed is attached only while AppController's key delegate is empty, so
                // selecting another row does not add it a second time. ____xxx_xxx_____xx_xx_
                // removes it.
                if (AppController.__xxx__xx_x__xxxx_xx__xx == null)
                {
                    AppController.__xxx__xx_x__xxxx_xx__xx += OnKeyPressed;
                }

                filterEntry._xxx_x__xxxxx_x__x_x____ = true;

                // The header text depends on whether the command has _x__xxxx_xxxx___x_xxxx__ set.
                // The same flag decides in OnKeyPressed whether a key may be assigned at all.
                if (selectedItem.Command._x__xxxx_xxxx___x_xxxx__)
                    headerLabel.Text = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", "uùgþ&ÏÕ\u0086qÞ\u0098ø@"), 0, false);
                else
                    headerLabel.Text = _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", "ÓPÇñ\u0087\u008C§\u0080Éi´,A"), 0, false);
                headerLabel.Opacity = 1;

                descriptionLabel.Opacity = 1;
                descriptionLabel.Text = _xxx__xxxx___xx_xxx__xxx(item.Command);
            }
            else
            {
                // Passing null goes through the full clear, which also detaches the key handler.
                ____xxx_xxx_____xx_xx_();
            }
        }

        /// <summary>
        /// Handles each key while a row is selected, checking in this order: Escape alone cancels;
        /// a command without _x__xxxx_xxxx___x_xxxx__ gets an error; Backspace or Delete alone
        /// removes its key bindings; any other key is checked as a new shortcut. Every path after
        /// the first guard sets args._xxx___x_xx___xx_xx_x_ to true.
        /// </summary>
        private void OnKeyPressed(object sender, _xx________x_______xxxx_ args)
        {
            if (selectedItem == null)
                return;

            if (args._xxxx_xx__x___x_x__x_x_x.ConsoleKey == ConsoleKey.Escape &&
                args._x___x___x_____xxx_x == KeyboardKeyModifiers.None)
            {
                ____xxx_xxx_____xx_xx_();
                args._xxx___x_xx___xx_xx_x_ = true;
                return;
            }

            if (!selectedItem.Command._x__xxxx_xxxx___x_xxxx__)
            {
                ShowError(_xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a\u001D8\u001D\t\u001D\u0018òãÝýóÑÞÒÍË\u0085¬ºµ\u008D\u009D²\u0092½nlz|GM", "úDDM·ÀqL'ÚyFå"), 0, false));
                args._xxx___x_xx___xx_xx_x_ = true;
                return;
            }

            // Only unmodified Backspace or Delete means removal. For example, Shift+Backspace
            // falls through and can itself become the shortcut.
            if (args._xxxx_xx__x___x_x__x_x_x.ConsoleKey ==
                    ConsoleKey.Backspace || 
                args._xxxx_xx__x___x_x__x_x_x.ConsoleKey ==
                    ConsoleKey.Delete)
            {
                if (args._x___x___x_____xxx_x == KeyboardKeyModifiers.None)
                {
                    // RemoveShortcut must run before the clear, because with false it reads
                    // selectedItem, which the clear sets to null.
                    RemoveShortcut(GetSelectedCommand(), false);
                    ____xxx_xxx_____xx_xx_();
                    HideError();
                    args._xxx___x_xx___xx_xx_x_ = true;
                    return;
                }
            }

            var shortcut = 
                new _x__xx_x_xx_xx__x_xx___x(args._x___x___x_____xxx_x, 
                    args._xxxx_xx__x___x_x__x_x_x);

            HideError();
            // After an error the selection stays, so the user can try another key. After a handled
            // conflict it also stays. Only a conflict-free shortcut is assigned and ends capture.
            var result = CheckShortcut(shortcut);
            if (result != noConflictResult && 
                result != conflictHandledResult)
            {
                ShowError(result);
            }
            else
            if (result == noConflictResult)
                {
                    AssignShortcut(shortcut);
                    ____xxx_xxx_____xx_xx_();
                }


            args._xxx___x_xx___xx_xx_x_ = true;
        }

        /// <summary>
        /// Returns noConflictResult, conflictHandledResult or a localized error text. It is only
        /// called after OnKeyPressed has checked selectedItem, so GetSelectedCommand() is non-null
        /// here.
        /// </summary>
        private string CheckShortcut(_x__xx_x_xx_xx__x_xx___x shortcut)
        {
            // A key with no modifier is refused unless it is F1 to F15. For example, F5 alone
            // passes, but a plain letter does not.
            if (shortcut._x__x__xxxx_xx_x_xxxxx_x == KeyboardKeyModifiers.None &&
                !IsFunctionKey(shortcut.___xxx__xx_xx_x___))
            {
                return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("t^_)#4t1\u001A\n\u0010\u0018öîüúÅÔ\u0080þÙº¨¾¹\u00AD\u0082\u00A0\u009B\u009Fjlx}mqLFU+'7", "û\u0011õ-OÙ¹"), 0, false);
            }

            // Shift with a single letter or digit is refused, for example Shift+A. Index 0 is read
            // before the length check, so ConfigurationString must not be empty.
            if (char.IsLetterOrDigit(shortcut.___xxx__xx_xx_x___.ConfigurationString[0]) &&
                shortcut.___xxx__xx_xx_x___.ConfigurationString.Length == 1 &&
                shortcut._x__x__xxxx_xx_x_xxxxx_x == KeyboardKeyModifiers.Shift)
            {
                return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", "ðU\u008DWö\u008F"), 0, false);
            }

            foreach (var command in AppController.__x_xx_xxx__xx_xxxx_x_x_)
            {
                foreach (var binding in command._xx_x_xx_xxxx____xxx___x)
                {
                    var keyBinding = 
                        binding as _x__xx_x_xx_xx__x_xx___x;
                    // A conflict needs the same key instance, because it is compared by reference,
                    // the same modifiers and a command id that differs from the selected command's
                    // id. The first conflict found ends the scan.
                    if (keyBinding != null && 
                        (object)keyBinding.___xxx__xx_xx_x___ == (object)shortcut.___xxx__xx_xx_x___ &&
                        keyBinding._x__x__xxxx_xx_x_xxxxx_x == shortcut._x__x__xxxx_xx_x_xxxxx_x &&
                        command.__xx_x_x___x____xxx__x != 
                            GetSelectedCommand().__xx_x_x___x____xxx__x)
                    {
                        if (command._x__xxxx_xxxx___x_xxxx__)
                        {
                            // If the other command can be reassigned, a two-button dialog asks
                            // about it. Only when the result equals the D text are that command's
                            // key bindings removed and noConflictResult returned, so the caller
                            // goes on to assign. Any other answer falls through to
                            // conflictHandledResult.
                            if (_x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(
                                _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", "^¨û®Î]ì\u0018%Î"), 0, false),
                                _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", ""),
                                    new[]
                                    {
                                        __x_xxx__x__x__x_____xx(command) + D("çðõ", "\u0099\u0006~©") +
                                            ___xxxx____________x____(command)
                                    }),
                                new[] 
                                { 
                                    _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", "pÚCÈ\ru\\\u0088Ñ&Â"), 0, false),
                                    _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("", "%!8¾>bß\u009A§ý"), 0, false),
                                }) == D("zJFQ%(7", "Y\u0085^ê"))
                            {
                                RemoveShortcut(command, true);
                                return noConflictResult;
                            }
                        }
                        else
                        {
                            // If the other command cannot be reassigned, only a message naming its
                            // category and title is shown, and the new shortcut is not assigned.
                            _x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(
                                _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("\u008A¼½\u008F\u0085\u0096ÖKbwwsBXUzV()=5\u0005\u001A^#\u0017ñàö", "½\u0015H³¿"), 0, false),
                                _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("aERV./a\u0006/\u0001\r\u0017\u000Båéíðï\u008DáÔÁÝ©¬¦¿\u00A0\u0080\u009E\u0093\u0097hj]uwZU`_7\":4\u0006+\u000E\u0018\u0013ëÿÐüãÏÏÛÛ¦®", ""),
                                    new[]
                                    {
                                        __x_xxx__x__x__x_____xx(command) + D("}ZK", "7ëRçPS") +
                                            ___xxxx____________x____(command)
                                    }));
                        }
                        return conflictHandledResult;
                    }
                }
            }

            return noConflictResult;
        }

        /// <summary>
        /// Replaces all bindings of the selected command with a copy of the shortcut. Because
        /// shortcut is dereferenced just below, the null check is always true, so bindings of every
        /// type are removed, not only key bindings.
        /// </summary>
        private void AssignShortcut(_x__xx_x_xx_xx__x_xx___x shortcut)
        {
            var command = selectedItem.Command;
            // ToArray takes a snapshot so Remove does not change the collection being enumerated.
            foreach (var binding in command._xx_x_xx_xxxx____xxx___x.ToArray())
            {
                if (shortcut != null)
                {
                    command._xx_x_xx_xxxx____xxx___x.Remove(binding);
                }
            }

            var newBinding = new _x__xx_x_xx_xx__x_xx___x(
                shortcut._x__x__xxxx_xx_x_xxxxx_x,
                shortcut.___xxx__xx_xx_x___);

            command._xx_x_xx_xxxx____xxx___x.Add(newBinding);

            // The two AppController calls come after the binding list changes, so they work on the
            // new bindings.
            AppController._x_xx____xx__xxx____();
            AppController._x_x_x_x__xxx_xx_x_x___x();

            selectedItem.UpdateShortcut(command);

            // Marks the row for the outline drawn in CommandItem's draw override.
            lastChangedItem = selectedItem;
        }

        /// <summary>
        /// Removes only key bindings and keeps bindings of other types. With fromOtherCommand
        /// false, otherCommand is ignored and the selected command is used. With true, the other
        /// command's row is redrawn only if the current filter shows it.
        /// </summary>
        void RemoveShortcut(_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x otherCommand, Boolean fromOtherCommand)
        {
            _x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x command;
            if (fromOtherCommand)
            {
                command = otherCommand;
            }
            else
            {
                command = GetSelectedCommand();
            }

            foreach (var binding in command._xx_x_xx_xxxx____xxx___x.ToArray())
            {
                if (binding is _x__xx_x_xx_xx__x_xx___x)
                {
                    command._xx_x_xx_xxxx____xxx___x.Remove(binding);
                }
            }
            AppController._x_xx____xx__xxx____();
            AppController._x_x_x_x__xxx_xx_x_x___x();

            if (fromOtherCommand)
            {
                if (itemsByCommand.ContainsKey(command))
                {
                    itemsByCommand[command].UpdateShortcut(command);
                }
            }
            else
            {
                selectedItem.UpdateShortcut(command);
            }
        }

        /// <summary>
        /// Ends shortcut capture and resets the labels. Removing a handler that is not attached
        /// changes nothing, so this can safely be called repeatedly, as the button handlers do.
        /// </summary>
        public void ____xxx_xxx_____xx_xx_()
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
            selectedItem = null;
            AppController.__xxx__xx_x__xxxx_xx__xx -= OnKeyPressed;
            headerLabel.Opacity = 0;
            descriptionLabel.Opacity = 0;
            HideError();
            filterEntry._xxx_x__xxxxx_x__x_x____ = false;
        }

        private void ShowError(string message)
        {
            errorLabel.Text = message;
            errorLabel.Opacity = 1;
        }

        private void HideError()
        {
            errorLabel.Opacity = 0;
        }

        /// <summary>
        /// One row of the command list: a category header or placeholder when command is null,
        /// otherwise a command with its shortcut text in a right-hand column.
        /// </summary>
        private class CommandItem : _xxx______xxxx_x_xx_x_x_
        {
            public CommandItem(
                _x___xx_xxxx__xx_xxxxxx_ owner, 
                __x__x_x_xx_xx_xx__xxxx list,
                string title,
                _x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x command) : base(list, 20, 20)
            {
                this.owner = owner;

                this.title = title;
                this.command = command;

                // Fills shortcutText once at construction; a null command leaves it null.
                UpdateShortcut(this.command);
            }

            private string title;
            private string shortcutText;
            private _x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x command;

            private _x___xx_xxxx__xx_xxxxxx_ owner;

            public _x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x Command => command;

            private Boolean isSelected;

            public Boolean IsSelected
            {
                get { return isSelected; }
                set
                {
                    // Redraws only when the value actually changes.
                    if (isSelected == value)
                        return;

                    isSelected = value;
                    _x_____xxxxxx_x__xxx__x.QueueDraw();
                }
            }

            /// <summary>
            /// Uses the first key binding in the command's list for the displayed text, or null
            /// when it has none. A null command leaves the current text and skips the redraw.
            /// </summary>
            public void UpdateShortcut(_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x updatedCommand)
            {
                if (updatedCommand != null)
                {
                    _x__xx_x_xx_xx__x_xx___x keyBinding = null;
                    foreach (var binding in updatedCommand._xx_x_xx_xxxx____xxx___x)
                    {
                        if (binding is _x__xx_x_xx_xx__x_xx___x)
                        {
                            keyBinding = binding as _x__xx_x_xx_xx__x_xx___x;
                            break;
                        }
                    }
                    if (keyBinding != null)
                    {
                        shortcutText = _x___xx_xxxx__xx_xxxxxx_.__x_x_x_xx_xx_xxxxx____(keyBinding);
                    }
                    else
                    {
                        shortcutText = null;
                    }
                    _x_____xxxxxx_x__xxx__x.QueueDraw();
                }
            }

            public override void _x___xxx____xxx____x_x__(
                Context context, Rectangle bounds, Boolean drawFlag)
            {
                // Only command rows can look selected. The outline for the last changed row is
                // skipped while that row is selected, so the fill and the outline never overlap.
                var selected = IsSelected && command != null;
                var isLastChanged = !selected && 
                                    (object)owner.lastChangedItem == (object)this;

                if (selected)
                {
                    // The fill starts at x = 0 rather than bounds.X, so it spans the row's full
                    // width up to bounds.Right.
                    context.Rectangle(new Rectangle(0, bounds.Y, bounds.Right, bounds.Height));
                    context.SetColor(___xxx__x___x___x_xx_.__xxx_xx_x_x_xxx_x_x_x_);
                    context.Fill();
                }
                if (isLastChanged)
                {
                    // The outline is inset by 1 on each side, in the selection color at 30% alpha.
                    context.Rectangle(new Rectangle(1, bounds.Y + 1, bounds.Right - 2, bounds.Height - 2));
                    context.SetColor(___xxx__x___x___x_xx_.__xxx_xx_x_x_xxx_x_x_x_.WithAlpha(0.3));
                    context.Stroke();
                }
                using (var layout = new TextLayout(_x_____xxxxxx_x__xxx__x))
                {
                    layout.Text = title;
                    if (command == null)
                        layout.Font = layout.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                    context.SetColor(
                        selected ? 
                            ___xxx__x___x___x_xx_._x___xx_xx______xx__xx : 
                            ___xxx__x___x___x_xx_._x__xxxxx_x__x__xx_x__x_);
                    var textHeight = layout.GetSize().Height;
                    layout.Height = textHeight;

                    // Centers the title vertically. For example, a row 20 high with text 14 high
                    // puts the text at bounds.Y + 3.
                    context.DrawTextLayout(
                        layout,
                        bounds.X,
                        bounds.Y + (bounds.Height - textHeight) / 2
                        );
                }

                // bounds is moved to the shortcut column. For example, with Right = 400 and a
                // width of 170, the column spans 230 to 400, and a divider line is drawn at its
                // left edge.
                bounds.X = bounds.Right - 
                    _x___xx_xxxx__xx_xxxxxx_.ShortcutWidth;
                bounds.Width = _x___xx_xxxx__xx_xxxxxx_.ShortcutWidth;

                context.MoveTo(bounds.Left, bounds.Top);
                context.LineTo(bounds.Left, bounds.Bottom);

                context.SetColor(___xxx__x___x___x_xx_.___x_x_x_x_____x_xx___x);
                context.Stroke();

                if (command != null && shortcutText != null)
                {
                    // A command that can be reassigned uses the highlight or normal text color
                    // depending on selection. Other commands use the dimmer description color.
                    context.SetColor(
                        command._x__xxxx_xxxx___x_xxxx__ 
                        ? (selected ? 
                            ___xxx__x___x___x_xx_._x__x___x_x__xx___x_xxx_ : 
                            ___xxx__x___x___x_xx_._x__xxxxx_x__x__xx_x__x_) 
                        : (___xxx__x___x___x_xx_.___x_x_x_x_____x_xx___x));
                    __xxxx__xx____x_x_x____x._x_x__x__x_xx_xxxxxxxxxx(
                        context, _x_____xxxxxx_x__xxx__x, 
                        bounds, 
                        shortcutText, 
                        14);
                }
            }

            /// <summary>
            /// Clicking a command row starts capture for it. Clicking a header or placeholder
            /// clears the selection instead.
            /// </summary>
            public override void _x___xx___x_xx_x___xxxx_()
            {
                base._x___xx___x_xx_x___xxxx_();

                if (command != null)
                    owner.SelectItem(this);
                else
                    owner.SelectItem(null);
            }
        }

        /// <summary>
        /// Builds the shortcut label with modifiers always in the order Alt, Shift, Command,
        /// Control, each followed by Separator, and then the key. When the glyph flag is true,
        /// Shift plus Control gives "⇧⌃" followed by the key. A null binding gives "".
        /// </summary>
        public static string __x_x_x_xx_xx_xxxxx____(_x__xx_x_xx_xx__x_xx___x keyBinding)
        {
            if (keyBinding == null)
            {
                return "";
            }
            var text = "";
            if (keyBinding._x__x__xxxx_xx_x_xxxxx_x.HasFlag(KeyboardKeyModifiers.Alt))
                text = text + AltSymbol + Separator;
            if (keyBinding._x__x__xxxx_xx_x_xxxxx_x.HasFlag(KeyboardKeyModifiers.Shift))
                text = text + ShiftSymbol + Separator;
            if (keyBinding._x__x__xxxx_xx_x_xxxxx_x.HasFlag(KeyboardKeyModifiers.Command))
                text = text + CommandSymbol + Separator;
            if (keyBinding._x__x__xxxx_xx_x_xxxxx_x.HasFlag(KeyboardKeyModifiers.Control))
                text = text + ControlSymbol + Separator;

            // The key is shown as its single MacMenuCharacter only when the glyph flag is set and
            // HasMacMenuCharacter allows it. Otherwise its ConfigurationString is used.
            return text + 
                (_xxxxxx__x_xxxxx__xxx__.AppDescription._x_x___xx__x_xxx_____x_ && HasMacMenuCharacter(keyBinding.___xxx__xx_xx_x___) ? 
                    new string(new[] { keyBinding.___xxx__xx_xx_x___.MacMenuCharacter }) : 
                    keyBinding.___xxx__xx_xx_x___.ConfigurationString);
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            ____xxx_xxx_____xx_xx_();
            current = null;
        }

        /// <summary>
        /// Uses the text before the first '.' of the command id as the category, or the whole id
        /// when it has no dot. For example, "Edit.Copy" gives "Edit", which is prefixed with D's
        /// text and looked up through GetText.
        /// </summary>
        public static string __x_xxx__x__x__x_____xx(_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x command)
        {
            var parts = command.__xx_x_x___x____xxx__x.Split(new [] { '.' }, 2);
            return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(D("UrIFSW$\u0014+6(\n\u0005\u001FV", "Y¼ç\u0018[±r|\u001A") + parts[0], 0, false); 
        }

        /// <summary>
        /// The title is the localized text for the command's key, looked up with 0, with six
        /// D-produced substrings removed.
        /// </summary>
        public static string ___xxxx____________x____(_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x command)
        {
            return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(command._xx___xx_x___xx__x_x_xxx, 0, false)
                .Replace(D("×Ü}=i9\u0002", "\u0010\u000Fëì"), "")
                .Replace(D("É\u008BÇ\u0083&", "6_ 4\u0082Ï\u0094"), "")
                .Replace(D("", ""), "")
                .Replace(D("\u0092Âðº", ""), "")
                .Replace(D("ú¤Ö\u0090ÖÛ", "FÇ£'\u001Dûóû\u00878º^¹"), "")
                .Replace(D("\0²ô°", "î\u0093O©Y«©Á\u0001"), "");
        }

        /// <summary>
        /// The same cleanup as the title, but the lookup passes 1 and removes a different set of
        /// D-produced substrings.
        /// </summary>
        public static string _xxx__xxxx___xx_xxx__xxx(_x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x command)
        {
            return _xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                    command._xx___xx_x___xx__x_x_xxx, 1, false)
                .Replace(D("mv R\u0014RW", "U\u0085Ý\u0094\u001B¥Ò"), "")
                .Replace(D("\u0096Æô¶ò", "Ê\r£;\u00AD"), "")
                .Replace(D("$)i)]\u0005", "tÎhX¦G³\u00A0\u0002`@\u0081%"), "")
                .Replace(D("`<~(", "\u0018lðÊâW"), "")
                .Replace(D("\u0014Ft6py", ""), "")
                .Replace(D("\u0018Z\u000CX", "üíP(ßì¾Ò\u0084"), "");
        }

        /// <summary>
        /// Only F1 to F15 count; F16 and higher are treated like any other key.
        /// </summary>
        private static bool IsFunctionKey(KeyboardKey key)
        {
            return key.ConsoleKey ==
                        ConsoleKey.F1 ||
                    key.ConsoleKey ==
                        ConsoleKey.F2 ||
                    key.ConsoleKey ==
                        ConsoleKey.F3 ||
                    key.ConsoleKey ==
                        ConsoleKey.F4 ||
                    key.ConsoleKey ==
                        ConsoleKey.F5 ||
                    key.ConsoleKey ==
                        ConsoleKey.F6 ||
                    key.ConsoleKey ==
                        ConsoleKey.F7 ||
                    key.ConsoleKey ==
                        ConsoleKey.F8 ||
                    key.ConsoleKey ==
                        ConsoleKey.F9 ||
                    key.ConsoleKey ==
                        ConsoleKey.F10 ||
                    key.ConsoleKey ==
                        ConsoleKey.F11 ||
                    key.ConsoleKey ==
                        ConsoleKey.F12 ||
                    key.ConsoleKey ==
                        ConsoleKey.F13 ||
                    key.ConsoleKey ==
                        ConsoleKey.F14 ||
                    key.ConsoleKey ==
                        ConsoleKey.F15
                ;
        }

        /// <summary>
        /// False for function keys, Home, End, PageUp, PageDown and Spacebar. These keep their
        /// ConfigurationString in labels.
        /// </summary>
        private static bool HasMacMenuCharacter(KeyboardKey key)
        {
            return !IsFunctionKey(key) &&
                   key.ConsoleKey !=
                   ConsoleKey.Home &&
                       key.ConsoleKey !=
                       ConsoleKey.End &&
                           key.ConsoleKey !=
                           ConsoleKey.PageDown &&
                               key.ConsoleKey !=
                               ConsoleKey.PageUp &&
                                   key.ConsoleKey !=
                                   ConsoleKey.Spacebar;
        }

        /// <summary>
        /// Rebuilds the open panel with an empty filter, whatever text the filter entry holds, and
        /// does nothing when no panel is open.
        /// </summary>
        public static void _xx_x__x_xxx_xx_xxx__x_()
        {
            if (current != null)
            {
                current._xxx_x___x_x__x_x_x_x__x("");
            }
        }

        private _x_xx_x_x__xx_xxx_xx__.__xx____xx_x_xxxx__xx__x GetSelectedCommand()
        {
            if (selectedItem == null)
            {
                return null;
            }
            return selectedItem.Command;
        }

        /// <summary>
        /// Moves focus to the filter entry after 200 ms, using the same delayed-call helper as the
        /// filter debounce.
        /// </summary>
        public void _xx___xxx_x_xxx_____xxx_()
        {
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(200, () =>
            {
                filterEntry.SetFocus();
                return false;
            });
        }
    }
}
