/*
 * Builds a popup that lists every rebindable menu command in named groups, lets the user filter
 * that list, and records a new key combo for the picked command. Clicking a command row makes it
 * the active row and attaches OnKeyCaptured to the menu's key event. Each captured key goes
 * through CheckBinding, and a usable combo is then written by ApplyBinding or cleared by
 * RestoreDefaultBinding. StopCapture detaches the handler, and both the command rows and these
 * methods read the shared active row and last changed row fields. The static reference to the
 * popup built most recently lets other code clear its filter until its window closes.
 */
using System;
using CalsaVia;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;
using Xwt;
using System.Linq;
using Ixlerio;
using Xwt.Drawing;
using WelreLio._____x__x__x_xx___x_x_;
using Ixlerio.Client;
using WelreLio._____x__x__x__xxx_______;
using WelreLio._____x__x_____xx___x_xxx_xx;
using WelreLio._____x__x__x__xxx_______._______________xx___xxxxxxx______;
using WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx;

namespace WelreLio
{
    namespace _xxxx__x_xxx_x_x_x___x__
    {
        /// <summary>
        /// A popup listing the menu commands by group. The commands can be searched and
        /// each one can be given a new keyboard shortcut by typing the key combo.
        /// </summary>
        public class KeyboardShortcutsPopup : VBox
        {
            /// <summary>
            /// Set by the constructor and cleared by OnWindowClosed, so ClearOpenPopupFilter
            /// reaches the popup built most recently, and only while its window is still open.
            /// </summary>
            private static KeyboardShortcutsPopup
                _openPopup;

            /// <summary>
            /// These two strings act as sentinel results of CheckBinding; OnKeyCaptured compares
            /// them by value, and any other returned string is treated as an error message to show.
            /// </summary>
            private string _noConflictResult = Decode("şŮΛŝ", ""); //NOLOCK
            private string _conflictHandledResult = Decode("!\u0011ïõúöé×ãÂìÞ\u00AD¨º", "\u001DÊ\u008Eûïçâ÷"); //NOLOCK

            /// <summary>
            /// Fixed height in pixels of the scrolling command list.
            /// </summary>
            private const int ListHeight = 390;

            /// <summary>
            /// Base size reused elsewhere: rows get half of it (20) for both base heights, and the
            /// menu button gets 0.6 of it (24) as its minimum width and height.
            /// </summary>
            private const int LabelHeight = 40;
            /// <summary>
            /// Maps each command shown by the current filter to its row; Filter clears and rebuilds
            /// it, and RestoreDefaultBinding uses it to refresh the row of a command other than the
            /// active one.
            /// </summary>
            private readonly Dictionary<____xx___x__x__xxxxxxx__, CommandRow>
                _rowsByItem = new Dictionary<____xx___x__x__xxxxxxx__, CommandRow>();

            private _x_x_x__xx_xx_x_xx____
                _list;

            private ScrollView _scrollView;

            private Label _instructionLabel;
            private Label _errorLabel;
            private Label _commandLabel;
            private Button _firstListButton;
            private Button _secondListButton;
            private __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_
                _searchBox;

            /// <summary>
            /// The row waiting for a key combo; null means no capture is running, which is also
            /// what IsCapturing reports.
            /// </summary>
            private CommandRow
                _activeRow;

            /// <summary>
            /// Row given an outline after its shortcut last changed; rows are new objects after
            /// each Filter, so the outline lasts only until the list is rebuilt.
            /// </summary>
            private CommandRow
                _lastChangedRow;

            /// <summary>
            /// Shared margin in pixels used around the labels, the button bar and the list box.
            /// </summary>
            private const double Spacing = 15;

            /// <summary>
            /// Builds the popup
            /// </summary>
            /// <param name="window">The window hosting the popup</param>
            public KeyboardShortcutsPopup(
                _x__x______x____xxxx___x window)
            {
                // Registers this instance as the open popup before any widget exists, replacing
                // any earlier one.
                _openPopup = this;

                _instructionLabel = new ______x_x_xxx______x__x()
                {
                    TextColor = GuiColors._______x_xx_x_xxx____xxx,
                    TextAlignment = Alignment.Center,
                    MarginTop = Spacing
                };
                // Packed now but hidden through opacity; SetActiveRow sets opacity back to 1 when
                // a capture starts.
                PackStart(_instructionLabel);
                _instructionLabel.Opacity = 0;

                // Starts with empty text; ShowError fills it in and shows it.
                _errorLabel = new ______x_x_xxx______x__x("")
                {
                    TextColor = GuiColors.___x__xx_x_x___x_xx__x__,
                    TextAlignment = Alignment.Center,
                };
                PackStart(_errorLabel);
                _errorLabel.Opacity = 0;

                // Holds the search box and two list buttons on the left and the menu button on the
                // right; it is packed last, so it sits below the list.
                HBox buttonBar = new HBox
                {
                    MarginLeft = Spacing,
                    MarginRight = Spacing
                };

                _firstListButton = new _xxx___x__xx_xx_xxxxx_xx(
                __xx__x___x__x__x_x____x.GetText(Decode(
                "¡\u0085\u0092\u0096mn>Gl@JVH$&,3.J.\n\táéêÔðÏ",
                "²÷²ƜɎÙƔёúÕнϵúƙǾНØƕϱǸïÓLjɵоÅѷϵϦçÔэÙϵščērѳLJ§©Únļ֧ýŋçĂñ§ĂțƇțÎǸΏŖҖūĠýţÍñšïįºÙčĜîñųĕÚΠĂtɈףϯòϼèÝðļōďŧĂȜ"), //NOLOCK
                    0, false))
                {
                    // Each of the two list buttons ends any running capture before calling its
                    // list method, so a half-finished capture never stays active after the list
                    // changes.
                    VerticalPlacement = WidgetPlacement.Center
                };
                // Ends any capture first, then runs the first list method.
                _firstListButton.Clicked +=
                    (object sender, EventArgs e) =>
                        {
                            StopCapture();
                            _list._x____xx_xxx____x_xx__x();
                        }
                    ;

                _secondListButton = new _xxx___x__xx_xx_xxxxx_xx(
                    __xx__x___x__x__x_x____x.GetText(Decode(
                    "\u008C¦·±\u008B\u008CÜ©smisoAEQ\\3i\r:0\u000F\u000B\u0001\u000B\u001AÇáø",
                    "ƔÅ¿ÜÏÊÚÉхɾʼåза½īğŨùԿţÙ¾гÈϋΕԏƗǸƛǓŏŸŦŭÓöӜĴԗƘѐ϶αÌœٱаڽѕ"), 0, false)) //NOLOCK
                {
                    VerticalPlacement = WidgetPlacement.Center
                };
                // Same as the first button but runs the second list method, which Filter also
                // calls when the filter is empty.
                _secondListButton.Clicked +=
                    (object sender, EventArgs e) =>
                        {
                            StopCapture();
                            _list._x_x__x__xx__x_x_xx__x__();
                        }
                    ;

                _searchBox = new __xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(
                    Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_.Search, true, false, true)
                {
                    WidthRequest = 200,
                    VerticalPlacement = WidgetPlacement.Center,
                    __x__xx_x_xxx_x____xxx_ =
                        __xx__x___x__x__x_x____x.GetText(Decode(
                            "7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß«ef|vt`E\\U^()'",
                            "Zc\u000E§¨N¥F1"), 0, false), //NOLOCK
                    MarginRight = Spacing
                };
                // This search box event ends any capture and puts focus back in the box, so typed
                // keys go to the search instead of being taken as a shortcut.
                _searchBox._x__x____xxxxxxx_x__xx_x +=
                    (object sender,
                     __xx_x______xx_xxxxx____ e) =>
                    {
                        StopCapture();
                        _searchBox.SetFocus();
                    };

                // Counter captured by the handler below and used to debounce filtering, so only
                // the last change in a burst runs Filter.
                int pendingSearches = 0;

                _searchBox._x_xx__xx_____xx_x___x__ +=
                    (object sender,
                     Ixlerio.______x__xx___xxx______._xx__________x__x__xxxx e) =>
                    {
                        // Each text change adds one and schedules a check 500 ms later; for three
                        // quick keystrokes the counter goes to 3, the callbacks bring it to 2, 1,
                        // then 0, and only the third filters.
                        pendingSearches++;
                        _xx_x_x______x____xx__.
                            TimeoutInvoke(
                                500,
                            () =>
                            {
                                // Only the callback that brings the counter to zero runs Filter,
                                // with the text as it is then.
                                if (--pendingSearches == 0)
                                {
                                    // The timeout can fire after the popup's widgets are disposed;
                                    // that exception is swallowed so the late callback does
                                    // nothing.
                                    try
                                    {
                                        Filter(
                                            _searchBox.
                                                ___xx_____xxxxxxx_xx_xx);
                                    }
                                    catch (ObjectDisposedException)
                                    {
                                    }
                                }

                                // Returning false here is passed back to TimeoutInvoke as the
                                // result of this callback.
                                return false;
                            });
                    };

                buttonBar.PackStart(_searchBox);
                buttonBar.PackStart(_firstListButton);
                buttonBar.PackStart(_secondListButton);

                var menuButton = new __xxxxxx_x__xxxx_xx___xx(
                    Decode("", "ƿƄƞưʥææ"), Decode("", "í8^Ó¹+`\u0087\u0088n"))
                {
                    ExpandHorizontal = false,
                    __x___xx_xxxxxx_xx_xxx = false,
                    ___xxxxxx____x______x___ = true,
                    MinWidth = LabelHeight * .6,
                    MinHeight = LabelHeight * .6,
                    VerticalPlacement = WidgetPlacement.Center
                };

                buttonBar.PackEnd(menuButton);

                // Clicking the menu button ends any capture and opens the main menu from it.
                menuButton.___xx___xx__xxx______x +=
                    (object sender,
                     EventArgs e) =>
                    {
                        StopCapture();
                        Menu menu = MainMenu.___xx_xxx___xxxxx_x_x_xx(
                            menuButton);
                        // On Windows the button's flag is set while the menu is open and cleared
                        // again in the menu's Closed handler.
                        if (____x__xxxxxxx__xxxx_.IsWindows)
                        {
                            menuButton.__x___xx_xxxxxx_xx_xxx = true;
                            menu.Closed += (closedSender, closedArgs) =>
                                {
                                    menuButton.__x___xx_xxxxxx_xx_xxx = false;
                                };
                        }
                    };

                // Shows the simple name of the command being captured; it stays invisible until
                // SetActiveRow sets its opacity to 1.
                _commandLabel = new ______x_x_xxx______x__x(
                    __xx__x___x__x__x_x____x.GetText(Decode(
                        "<\u0016çáûü\u008CùÂÒØ\u00A0¾¶´\u0082\u008D\u009CØ¶`uqu@ZKfO+&\"-",
                        "²²ƦÒҽчЯўЄНĢ׾ŮýýƧӍŭĪπÔϿňŉǼŽǃȴꙬOǸȚȹɓϗΝϞџΎĕßʍٺֆïŁǂ̷Ųϥţϭçǘ") //NOLOCK
                        , 1, false)) {
                        TextColor = GuiColors.____xxx_x___x__x_x__xx,
                        TextAlignment = Alignment.Center,
                        MarginLeft = Spacing,
                        MarginRight = Spacing,
                        Wrap = WrapMode.Word,
                        HeightRequest = LabelHeight
                    };

                _commandLabel.Opacity = 0;
                PackStart(_commandLabel);

                // The list widget is created after the labels but placed inside listBox and the
                // scroll view below.
                _list = new _x_x_x__xx_xx_x_xx____();

                var listBox = new VBox
                {
                    MarginLeft = Spacing,
                    MarginRight = Spacing,
                    MarginBottom = Spacing
                };
                listBox.BackgroundColor = GuiColors.__xxx_____x_xx___x____xx;
                PackStart(listBox);

                _scrollView = new _x__x__xxx__xx__x___xx_x
                {
                    CanGetFocus = false
                };
                _scrollView.Margin = 1;
                _scrollView.Content = _list;
                _scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
                _scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
                _scrollView.HeightRequest = ListHeight;
                // When the list reports its content bottom, the view is pulled up if it shows past
                // that point; for example, with a 390-high visible rect ending at 690 and a bottom
                // at 500, it scrolls to y = 110.
                _list._x__xx___x_xxx__x_____x +=
                    (object sender,
                     double bottom) =>
                    {
                        if (_scrollView.VisibleRect.Bottom > bottom)
                        {
                            _scrollView.ScrollToPoint(
                                new Point(
                                    0,
                                    bottom -
                                    _scrollView.VisibleRect.Height));
                        }
                    };

                listBox.PackStart(_scrollView);
                PackStart(buttonBar);

                // OnWindowClosed ends the capture and clears the static popup reference when the
                // hosting window closes.
                window.Closed += OnWindowClosed;

                // An empty filter fills the list with every group and command.
                Filter("");

                // A width request of 1 leaves the popup's width to its packed children.
                WidthRequest = 1;
            }

            /// <summary>
            /// Fills the list with the groups and commands matching the filter text
            /// </summary>
            /// <param name="filter"></param>
            public void Filter(string filter)
            {
                // Lowercasing and trimming the filter here matches the lowercased names below; an
                // empty filter matches everything, since every string contains "".
                filter = filter.ToLower().Trim();

                Dictionary<string, List<____xx___x__x__xxxxxxx__>>
                    groups =
                        new Dictionary<string, List<____xx___x__x__xxxxxxx__>>();

                // Only items whose flag is true are listed, and they are grouped by GetGroupName.
                foreach (____xx___x__x__xxxxxxx__
                    item in MainMenu.__x__x_xx_xxx___xxx_x_x)
                {
                    if (item._____x_x_____x_x____xx__)
                    {
                        string groupName = GetGroupName(item);

                        if (!groups.ContainsKey(groupName))
                        {
                            groups.Add(groupName, new List<____xx___x__x__xxxxxxx__>
                            {
                                item
                            });
                        }
                        else
                        {
                            groups[groupName].Add(item);
                        }
                    }
                }

                // Groups are sorted by name and their items by display name, so the order does not
                // depend on the main menu's order.
                var sortedGroups = groups.OrderBy(entry => entry.Key);

                // The map and the list are emptied together so that map entries point only at rows
                // in the new list.
                _rowsByItem.Clear();
                _list.__xx___xx_xx____xxx_x();

                int groupCount = 0;

                foreach (var group in sortedGroups)
                {
                    // Group header row with no item; it is drawn bold, shows no shortcut, and
                    // clicking it ends any capture.
                    CommandRow groupRow = new CommandRow(
                        this,
                        _list,
                        group.Key,
                        null)
                    {
                        _x____x_xxx_____x_xx___ = true
                    };
                    var sortedItems =
                        group.Value.OrderBy(
                            (entry) => GetDisplayName(entry));

                    bool anyMatch = false;
                    foreach (var item in sortedItems)
                    {
                        // A command stays if the filter occurs in its group name, display name or
                        // simple name, so typing a group name keeps that whole group.
                        if (group.Key.ToLower().Contains(filter) ||
                            GetDisplayName(item).ToLower().Contains(filter) ||
                            GetSimpleName(item).ToLower().Contains(filter))
                        {
                            CommandRow itemRow = new CommandRow(
                                this,
                                _list,
                                GetDisplayName(item), //NOLOCK
                                item);
                            groupRow.___xx____x_xx_x_x__x_xx_(itemRow);
                            anyMatch = true;
                            // Dictionary.Add throws if the same item is listed twice within one
                            // rebuild.
                            _rowsByItem.Add(item, itemRow);
                        }
                    }

                    // Groups with no matching command are dropped entirely, header included.
                    if (anyMatch)
                    {
                        _list.__x__xx__x_x_xx__xx__x__(groupRow);
                        groupCount++;
                    }
                }

                // When nothing matches, one text row takes the place of the list and the filter
                // text is put into it with string.Format.
                if (groupCount == 0)
                {
                    var message = __xx__x___x__x__x_x____x.GetText(Decode(
                        "NxysIJ\u001Ak0,62,\0\u0002\u0010\u001Fò¦ÁùÞËÆßØ®£½\u0093³\u0096\u0084\u0095»oiztuMC__",
                        "\u00190mSÃÝ\u0082á"), 0, false); //NOLOCK
                    message = string.Format(message, filter);
                    CommandRow messageRow = new CommandRow(
                        this,
                        _list,
                        message,
                        null);
                    _list.__x__xx__x_x_xx__xx__x__(messageRow);
                }

                // An empty filter also runs the list method used by the second button.
                if (filter.Length == 0)
                {
                    _list._x_x__x__xx__x_x_xx__x__();
                }
            }

            /// <summary>
            /// Determines whether a command is waiting for its new key combo
            /// </summary>
            public bool IsCapturing
            {
                get { return _activeRow != null; }
            }

            /// <summary>
            /// Decodes the encoded strings
            /// </summary>
            /// <param name="text"></param>
            /// <param name="key"></param>
            /// <returns></returns>
            private static string Decode(
                string text, string key)
            {
                // The seed is the sum of the key's first four chars, wrapped into a char, so the
                // key must have at least four chars.
                char seed = ((char)(key[0] + key[1] +
                    key[2] + key[3]));
                char[] chars = text.ToCharArray();
                for (int index = 0; index < chars.Length; index++)
                {
                    // Each char is XORed with (seed + 7 * index) % 255, a value from 0 to 254; for
                    // example, with seed 100, index 2 uses 114. Running it twice with the same key
                    // gives back the input.
                    chars[index] = (char) (chars[index] ^ ((seed + (index * 7)) % 255));
                }
                return new string(chars);
            }

            /// <summary>
            /// Makes the given row the one whose key combo is being captured
            /// </summary>
            /// <param name="row"></param>
            private void SetActiveRow(CommandRow row)
            {
                // Any error left from the previous row is hidden first.
                HideError();

                // Only one row is highlighted at a time: the old row loses its highlight before
                // the new one gains it.
                if (_activeRow != null)
                {
                    _activeRow.IsHovered = false;
                }

                _activeRow = row;

                if (_activeRow != null)
                {
                    _activeRow.IsHovered = true;

                    // The handler is attached only while the event has no handlers, so picking row
                    // after row does not attach OnKeyCaptured more than once.
                    if (MainMenu.___x_x_x__xx_x__x_x__x_x == null)
                    {
                        MainMenu.___x_x_x__xx_x__x_x__x_x +=
                            OnKeyCaptured;
                    }

                    // The search box flag is set while capturing; StopCapture clears it.
                    _searchBox._________xxx_x_x_x_x___x = true;

                    // The instruction text depends on the item's flag, which OnKeyCaptured and
                    // CheckBinding also use to decide whether a command can be rebound.
                    if (_activeRow.Item.__x_x_xx______x__xxx_)
                    {
                        _instructionLabel.Text =
                            __xx__x___x__x__x_x____x.GetText(Decode(
                            "(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Äº\u009DyeatnGzCWR69",
                            "²°²ƔÅ¿ÜÞ­Ì¯ʼƴΪʦΤȜϺƍǶ̜Ŭ㿏̣ъϛɂ̓˕容õ¾¶´Ȍϛɘޜ؂ԑPo˯„ŉ"), 0, false);
                    }
                    else
                    {
                        _instructionLabel.Text =
                            __xx__x___x__x__x_x____x.GetText(Decode(
                            "°\u0092bf~\u007F1v_Q]';59=\0\u001F]1äñíùüÖÏáÑ¯µº¶©\u0097©\u0090\u0096nhzWy`BPVX#)",
                            "'ü¾\u0012hZÐÙ"), //NOLOCK
                            0, false);
                    }

                    _instructionLabel.Opacity = 1;
                    _commandLabel.Opacity = 1;
                    _commandLabel.Text = GetSimpleName(
                        row.Item);
                    // Returns early so that the StopCapture below runs only when the row is null.
                    return;
                }

                // A null row means a group header or message row was clicked, which ends the
                // capture.
                StopCapture();
            }

            /// <summary>
            /// Records user configuration of the new shortcut
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnKeyCaptured(
                object sender, ____x_xxxxxx_xxxxxx__x e)
            {
                // Key events that come in after the capture ended are ignored.
                if (_activeRow == null) return;

                // Escape with no modifiers cancels the capture, and the event is marked handled so
                // the menu does not act on it.
                if (e._xx_x_x__xx_x___x__xxx_.ConsoleKey ==
                    ConsoleKey.Escape &&
                    e.____x_x_xxxxxx_x_xxx == 0)
                {
                    StopCapture();
                    e._x___xx_x_x__x____xx___x = true;
                    return;
                }

                // Items whose flag is false cannot be rebound, so any key only shows an error and
                // the capture stays open.
                if (!_activeRow.Item
                    .__x_x_xx______x__xxx_)
                {
                    ShowError(
                        __xx__x___x__x__x_x____x.GetText(Decode("²§Â­©Ž",
                        "«6@óc§\u0016\u0002¸"), 0, false));//NOLOCK
                    e._x___xx_x_x__x____xx___x = true;
                    return;
                }

                // Backspace or Delete with no modifiers removes the user's combo and brings back
                // the default; with modifiers they fall through and can become a shortcut
                // themselves.
                if (e._xx_x_x__xx_x___x__xxx_.ConsoleKey ==
                    ConsoleKey.Backspace ||
                    e._xx_x_x__xx_x___x__xxx_.ConsoleKey ==
                    ConsoleKey.Delete)
                {
                    if (e.____x_x_xxxxxx_x_xxx == 0)
                    {
                        RestoreDefaultBinding(GetActiveItem(), false);
                        StopCapture();
                        HideError();
                        e._x___xx_x_x__x____xx___x = true;
                        return;
                    }
                }

                // The captured modifiers and key become a candidate binding, which is tested
                // before anything changes.
                _xx__x__xx_x____x_xxxx_x binding =
                    new _xx__x__xx_x____x_xxxx_x(e.____x_x_xxxxxx_x_xxx,
                        e._xx_x_x__xx_x___x__xxx_);

                HideError();
                // There are three outcomes: an error keeps the capture open with the message
                // shown; no conflict applies the combo and ends the capture; a handled conflict
                // does neither and waits for another key.
                string result = CheckBinding(binding);
                if (result != _noConflictResult && result != _conflictHandledResult)
                {
                    ShowError(result);
                }
                else if (result == _noConflictResult)
                {
                    ApplyBinding(binding);
                    StopCapture();
                }

                // Every path that reaches here marks the key as handled, so it never also triggers
                // a menu command.
                e._x___xx_x_x__x____xx___x = true;
            }

            /// <summary>
            /// Checks the given key combo and gives either the result for a combo
            /// that can be used, the result for a clash that was already dealt with,
            /// or an error message.
            /// </summary>
            /// <param name="candidate"></param>
            private string CheckBinding(
                _xx__x__xx_x____x_xxxx_x candidate)
            {
                // Rule 1: a combo with no modifiers is refused unless its key is F1 to F15.
                if (candidate._____xx_x_xxxx_x______x == 0 &&
                    !IsFunctionKey(candidate._valleren_xx_x____))
                {
                    return __xx__x___x__x__x_x____x.GetText(Decode(
                        "A shortcut needs to have one to four modifier keys. " +
                        "Otherwise when you arrive at a" +
                        "«menu item¬you wouldn't know the shortcut.",
                        ":º\u0086Ó@hA\u0089"), 0, false); //NOLOCK
                }

                // Rule 2: a single letter or digit with only Shift is refused. This check reads
                // the first char of the key's configuration string, so that string must not be
                // empty.
                if (char.IsLetterOrDigit(candidate._valleren_xx_x____.ConfigurationString, 0) &&
                    candidate._valleren_xx_x____.ConfigurationString.Length == 1 &&
                    candidate._____xx_x_xxxx_x______x == KeyboardKeyModifiers.Shift)
                {
                    return __xx__x___x__x__x_x____x.GetText(Decode(
                        "To enable shortcuts " +
                        "for normal letters and numbers try the level editor.",
                        "²ʨ֝ԽڙڠʧÔڜ˂ʑŞ˫ȻŢΔˤƫԯृڹϢʺɴӖҀፅ͝͝ΙڸãߤistֈıѲ׬īҨŶçtӓ֊ŦăịÚıȱڛƻ·"), 0, false); //NOLOCK
                }

                // Rule 3: every binding of every menu item is scanned for the same key and
                // modifiers on an item whose identifier differs from the active one, and the first
                // such clash decides the result.
                foreach (
                    ____xx___x__x__xxxxxxx__
                        item in MainMenu.__x__x_xx_xxx___xxx_x_x)
                {
                    foreach (
                        IInputBinding inputBinding in item.__xxx_x_xx__x____xx__x_x)
                    {
                        // Only user-type bindings can clash; other IInputBinding kinds fail the
                        // cast and are skipped.
                        _xx__x__xx_x____x_xxxx_x existing = inputBinding as _xx__x__xx_x____x_xxxx_x;
                        if (existing != null && existing._valleren_xx_x____ ==
                            candidate._valleren_xx_x____ &&
                            existing._____xx_x_xxxx_x______x ==
                            candidate._____xx_x_xxxx_x______x &&
                            item._x__xx_____x_____xx_x_x !=
                            GetActiveItem()._x__xx_____x_____xx_x_x)
                        {
                            if (item.__x_x_xx______x__xxx_)
                            {
                                // For a rebindable clashing item the user is asked; if the answer
                                // matches the expected choice, that item's user combo is cleared
                                // and the candidate counts as free.
                                if (_x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(
                                    __xx__x___x__x__x_x____x.GetText(Decode(
                                    "½hicyz\n`W@\"(/'8!\u0003\u001F\u001C\u0016èêçµöÀÄÛÛ", ""), 0, false), //NOLOCK
                                    __xx__x___x__x__x_x____x.GetText(Decode(
                                    "", "\u001BpÓn\t\u000E"), //NOLOCK
                                    new[]{GetGroupName(item) + Decode("ìíú", "¯q\u0080+\u0001)¢òês") + GetDisplayName(item)}), //NOLOCK
                                    new[]{__xx__x___x__x__x_x____x.GetText(Decode(
                                        "2\u0002\nñãý´óÍßÚÜ§®",
                                        "\u0003°\u008D/¼/ÝnpÚÄ$P¨Ó\u001A"), 0, false), //NOLOCK
                                        __xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false)}) == //NOLOCK
                                    Decode("¾\u0096\u008Anhsr", ""))//NOLOCK
                                {
                                    RestoreDefaultBinding(item, true);
                                    // Returning the no-conflict result makes OnKeyCaptured apply
                                    // the candidate straight away.
                                    return _noConflictResult;
                                }
                            }
                            else
                            {
                                // A clash with an item that cannot be rebound only shows a
                                // message, so the candidate can't take that combo.
                                _x_xx__xx__x_xxx___x_xx_.Dialogs.ShowMessage(
                                    __xx__x___x__x__x_x____x.GetText(Decode(
                                    "\u0082¤µ·\u008D\u008EÞ¼\u009B\u007Fo{zPMr^P!%==\u0012F;\u001F\tèî",
                                    "²-++´ȵ÷Ɔܽظݏڙۙʞϡе͠˥ݤǃ˯ЅܨԹٽ֣ѺӬ۸Ҵ֠ȻෛΧے׵̺įŉ֩ܨѴƀŔۉsϭΩϩ͒Lנ·ȎԼˊ×"), 0, false),//NOLOCK
                                    __xx__x___x__x__x_x____x.GetText(Decode(
                                    "ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐMhmyMHBS|,\"73\u000F\u000F&\u0018(÷îÅøÒÉÇÛÛ\u0080«¿¶°\u0092¯\u0091¸kk\u007F\u007FzB",
                                    "¾ßïñ ÜÂ"), //NOLOCK
                                    new[]{GetGroupName(item) + Decode("\u001A\u007Fh", "ÑSf®Ëº\u008D«Zõô_") + GetDisplayName(item)})); //NOLOCK
                            }

                            // Reached after the message, or when the user turns down the question
                            // above; the capture stays open for another key.
                            return _conflictHandledResult;
                        }
                    }
                }

                return _noConflictResult;
            }

            /// <summary>
            /// Replaces the shortcut on the command being captured.
            /// </summary>
            /// <param name="binding"></param>
            private void ApplyBinding(
                _xx__x__xx_x____x_xxxx_x binding)
            {
                // Works on the active row's item, so it must be called while a capture is active.
                ____xx___x__x__xxxxxxx__ item = _activeRow.Item;

                // Loops over a copy made by ToArray, because removing from the live collection
                // while enumerating it would fail.
                foreach (IInputBinding inputBinding in item.__xxx_x_xx__x____xx__x_x.ToArray())
                {
                    if (binding != null)
                    {
                        item.__xxx_x_xx__x____xx__x_x.Remove(inputBinding);
                    }
                }

                // A fresh binding is built from the candidate's modifiers and key rather than
                // adding the candidate object itself.
                _xx__x__xx_x____x_xxxx_x newBinding =
                    new _xx__x__xx_x____x_xxxx_x(binding._____xx_x_xxxx_x______x,
                        binding._valleren_xx_x____);
                item.__xxx_x_xx__x____xx__x_x.Add(newBinding);

                // The same two MainMenu calls follow every change to a binding list, both here and
                // in RestoreDefaultBinding.
                MainMenu._x___x_xx_xxxx_x____x_();
                MainMenu._xx__xx__xx___xxx_x_x___();
                _activeRow.UpdateShortcut(item);
                // Remembered so the row draws an outline after the capture ends and its highlight
                // goes away.
                _lastChangedRow = _activeRow;
            }

            /// <summary>
            /// Restores the shortcut on the specified item, or on the command being captured
            /// </summary>
            /// <param name="item"></param>
            /// <param name="useGivenItem"></param>
            private void RestoreDefaultBinding(
                ____xx___x__x__xxxxxxx__ item,
                bool useGivenItem)
            {
                // false means the active item, as with Backspace or Delete; true means another
                // item whose combo is being taken over in CheckBinding.
                ____xx___x__x__xxxxxxx__ target;
                if (useGivenItem)
                {
                    target = item;
                }
                else
                {
                    target = GetActiveItem();
                }

                //Remove all user modifications from this action. Restore the original shortcut
                foreach (IInputBinding inputBinding in target.__xxx_x_xx__x____xx__x_x.ToArray())
                {
                    // Only user-type bindings are removed; any other IInputBinding on the item
                    // stays, and so the item falls back to its default shortcut.
                    if (inputBinding is _xx__x__xx_x____x_xxxx_x)
                    {
                        target.__xxx_x_xx__x____xx__x_x.Remove(inputBinding);
                    }
                }

                MainMenu._x___x_xx_xxxx_x____x_();
                MainMenu._xx__xx__xx___xxx_x_x___();

                if (useGivenItem)
                {
                    // A clashing item may be hidden by the current filter and have no row; in that
                    // case only the binding changes.
                    if (_rowsByItem.ContainsKey(target))
                    {
                        _rowsByItem[target].UpdateShortcut(target);
                    }
                }
                else
                {
                    // Here the row is the active one, so it is refreshed directly.
                    _activeRow.UpdateShortcut(target);
                }
            }

            /// <summary>
            /// Hides the input capture.
            /// </summary>
            public void StopCapture()
            {
                // Can be called when nothing is being captured; every step then just resets state
                // that is already reset.
                if (_activeRow != null)
                {
                    _activeRow.IsHovered = false;
                }

                _activeRow = null;

                // In C#, removing a handler that is not attached does nothing, so this line does
                // not depend on SetActiveRow having attached it.
                MainMenu.___x_x_x__xx_x__x_x__x_x -=
                    OnKeyCaptured;

                _instructionLabel.Opacity = 0;
                _commandLabel.Opacity = 0;

                HideError();
                // Clears the search box flag that SetActiveRow set at the start of the capture.
                _searchBox._________xxx_x_x_x_x___x = false;
            }

            /// <summary>
            /// Shows the error message
            /// </summary>
            /// <param name="message"></param>
            private void ShowError(string message)
            {
                // The text is set before the label is made visible, so old text never shows.
                _errorLabel.Text = message;
                _errorLabel.Opacity = 1;
            }

            /// <summary>
            /// Hides the error message
            /// </summary>
            private void HideError()
            {
                _errorLabel.Opacity = 0;
            }

            /// <summary>
            /// Gets the written description of a key combo
            /// </summary>
            /// <param name="binding"></param>
            /// <returns></returns>
            public static string GetBindingText(
                _xx__x__xx_x____x_xxxx_x binding)
            {
                // A null binding gives an empty string, so callers can pass the result of a failed
                // search straight in.
                if (binding == null) return "";

                // Modifiers always come in the order Alt, Shift, Command, Control, each followed
                // by the separator; on a Mac, Shift+Control shows as the two symbols with no
                // separator, elsewhere as ShiftText+ControlText+.
                string text = "";

                if (binding._____xx_x_xxxx_x______x.HasFlag(
                    KeyboardKeyModifiers.Alt))
                {
                    text += AltText + SeparatorText;
                }

                if (binding._____xx_x_xxxx_x______x.HasFlag(
                    KeyboardKeyModifiers.Shift))
                {
                    text += ShiftText + SeparatorText;
                }

                if (binding._____xx_x_xxxx_x______x.HasFlag(
                    KeyboardKeyModifiers.Command))
                {
                    text += CommandText + SeparatorText;
                }

                if (binding._____xx_x_xxxx_x______x.HasFlag(
                    KeyboardKeyModifiers.Control))
                {
                    text += ControlText + SeparatorText;
                }

                // The key comes last: on a Mac, keys with a menu character show that single char,
                // and every other key shows its configuration string.
                return text + (____x__xxxxxxx__xxxx_.IsMac &&
                            HasMenuCharacter(
                                binding.
                                    _valleren_xx_x____)
                                ? new string(new[]
                                {
                                    binding.
                                        _valleren_xx_x____.MacMenuCharacter
                                })
                                : binding.
                                    _valleren_xx_x____.ConfigurationString);
            }

            /// <summary>
            /// Stops the capture and forgets the open popup when its window closes
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void OnWindowClosed(object sender, EventArgs e)
            {
                // Ends the capture, which detaches the key handler, and clears the static
                // reference so ClearOpenPopupFilter does nothing after the window closes.
                StopCapture();
                _openPopup = null;
            }

            /// <summary>
            /// Gets the name of the group the menu item belongs to
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public static string GetGroupName(
                ____xx___x__x__xxxxxxx__ item)
            {
                // Only the text before the first dot is used, and a count of 2 keeps the rest
                // intact: "A.B.C" gives "A", and an identifier without a dot is used whole.
                string[] parts = item._x__xx_____x_____xx_x_x.Split(new[]{'.'}, 2);
                // The group prefix is added to a fixed lookup prefix and then passed to GetText
                // with 0.
                return __xx__x___x__x__x_x____x.GetText(Decode("5\u0012éæó÷ÄôËÖÈª¥¿ö",
                    "̆ʪļѤΗֺѓέлԭѥмӬքͿƛʒГӽČƤ®") + parts[0], 0, false); //NOLOCK
            }

            /// <summary>
            /// Gets the text displayed for the menu item
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public static string GetDisplayName(
                ____xx___x__x__xxxxxxx__ item)
            {
                // Looks up the item's text with index 0 and strips a fixed set of substrings; the
                // result is used for sorting, matching the filter and the row label.
                return __xx__x___x__x__x_x____x.GetText(item._xx_xxx_xxxxxx_x__x___xx, 0, false).Replace(
                    Decode("ÌÑ\u00812t27", ""), "") //NOLOCK
                    .Replace(Decode("\u001B9y-w", " ªË¤j'"), "") //NOLOCK
                    .Replace(Decode("âë«ç£Ç", ",Ã\u001Dµy¬±3ã"), "") //NOLOCK
                    .Replace(Decode("]ÿ»ï", "tr,jýd\u0085ï"), "") //NOLOCK
                    .Replace(Decode("ܰڸئυഇҽۜӰҔ(𐓪𐓕𐓡𐓙", " ݄ۤ־‰߂ǹԷ𐓟𐓛𐓜𐓨"), "") //NOLOCK
                    .Replace(Decode("w#g\u0001", ":±1îûXÅ\u0081N"), ""); //NOLOCK
            }

            /// <summary>
            /// Gets the simple name of the command ignoring its group or program prefix
            /// </summary>
            /// <param name="item"></param>
            /// <returns></returns>
            public static string GetSimpleName(
                ____xx___x__x__xxxxxxx__ item)
            {
                // Same as GetDisplayName but with index 1 and a different set of removals; it
                // feeds the command label and the filter match.
                return __xx__x___x__x__x_x____x.GetText(item._xx_xxx_xxxxxx_x__x___xx, 1, false).Replace(
                    Decode("R[û·ó·¼", "~\u0088\u009FËúe¾´"), "") //NOLOCK
                    .Replace(Decode("È\u0094Æ\u0080%", "ÞðCÕ/©÷"), "") //NOLOCK
                    .Replace(Decode("\u00A0¥õ¥á\u0081", "Ñy«\u0089ªDr'¯"), "") //NOLOCK
                    .Replace(Decode("Ó\u00812t", "\u009FUS«öjÃ«àtÝ"), "") //NOLOCK
                    .Replace(Decode("", ""), "") //NOLOCK
                    .Replace(Decode("Í\u008D¹ë", " 𐒑𐒘𐒑ڌ۔Ԅֵ뤗ֵԹ뤇𐒑"), ""); //NOLOCK
            }

            /// <summary>
            /// Determines whether the keyboard key is a function key.
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            private static bool IsFunctionKey(KeyboardKey key)
            {
                // Covers F1 to F15 only; these are the only keys CheckBinding accepts without a
                // modifier.
                return key.ConsoleKey == ConsoleKey.F1 ||
                       key.ConsoleKey == ConsoleKey.F2 ||
                       key.ConsoleKey == ConsoleKey.F3 ||
                       key.ConsoleKey == ConsoleKey.F4 ||
                       key.ConsoleKey == ConsoleKey.F5 ||
                       key.ConsoleKey == ConsoleKey.F6 ||
                       key.ConsoleKey == ConsoleKey.F7 ||
                       key.ConsoleKey == ConsoleKey.F8 ||
                       key.ConsoleKey == ConsoleKey.F9 ||
                       key.ConsoleKey == ConsoleKey.F10 ||
                       key.ConsoleKey == ConsoleKey.F11 ||
                       key.ConsoleKey == ConsoleKey.F12 ||
                       key.ConsoleKey == ConsoleKey.F13 ||
                       key.ConsoleKey == ConsoleKey.F14 ||
                       key.ConsoleKey == ConsoleKey.F15;
            }

            /// <summary>
            /// Determines whether the keyboard key is shown by its menu character.
            /// </summary>
            /// <param name="key"></param>
            /// <returns></returns>
            private static bool HasMenuCharacter(KeyboardKey key)
            {
                // Function keys, Home, End, PageUp, PageDown and Spacebar use their configuration
                // string even on a Mac; every other key uses its menu character.
                return !IsFunctionKey(key) &&
                       key.ConsoleKey != ConsoleKey.Home &&
                       key.ConsoleKey != ConsoleKey.End &&
                       key.ConsoleKey != ConsoleKey.PageDown &&
                       key.ConsoleKey != ConsoleKey.PageUp &&
                       key.ConsoleKey != ConsoleKey.Spacebar;
            }

            /// <summary>
            /// Clears the filter of the open popup, if there is one
            /// </summary>
            public static void ClearOpenPopupFilter()
            {
                // Does nothing when no popup is open, that is, before the first one is built or
                // after its window closed.
                if (_openPopup != null)
                {
                    _openPopup.Filter("");
                }
            }

            /// <summary>
            /// Gets the item currently being captured
            /// </summary>
            /// <returns></returns>
            private ____xx___x__x__xxxxxxx__ GetActiveItem()
            {
                // Returns null when no capture is running; callers that read members of the result
                // have to check IsCapturing first.
                return _activeRow == null
                    ? null
                    : _activeRow.Item;
            }

            /// <summary>
            /// Moves the focus to the search box shortly after
            /// </summary>
            public void FocusSearch()
            {
                // The focus is set 200 ms later rather than right away, and returning false is
                // passed back to TimeoutInvoke as the callback's result.
                _xx_x_x______x____xx__.TimeoutInvoke(
                    200,
                () =>
                {
                    _searchBox.SetFocus();
                    return false;
                });
            }

            private static readonly ILogger Log =
                __x__xx_x_xxxx__x_x_x__x.GetLogger(Decode(
                    "OJLrE_,\"}\u001E\u0004\u001B\u0004\u0002\u0012ô¥ÙüÙÅÁÔÎ§\u0099¹·\u00AD\u0092\u008E\u0081\u008FpI~vkTBX",
                    "СԻЪıѝї𐒏𐒹𐒹𐒫𐒼𐓁𐓁𐓍"));

            /// <summary>
            /// The modifier labels use symbol characters on a Mac and decoded text elsewhere; each
            /// is fixed once when the class loads.
            /// </summary>
            private static readonly string CommandText = ____x__xxxxxxx__xxxx_.IsMac
                ? '⌘'.ToString()
                : Decode("óÚÚ", "1D§\u0093");

            private static readonly string AltText = ____x__xxxxxxx__xxxx_.IsMac
                ? '⌥'.ToString()
                : Decode("¯\u0099\u0088", "Ðçº{acÈ");

            private static readonly string ShiftText = ____x__xxxxxxx__xxxx_.IsMac
                ? '⇧'.ToString()
                : Decode("\u0092\u00A0¦°©", "83Ë\u008AT>");

            private static readonly string ControlText = ____x__xxxxxxx__xxxx_.IsMac
                ? '⌃'.ToString()
                : Decode("æØÁÖ", "𐒕𐒑𐒍𐒓𐒒");

            /// <summary>
            /// A Mac shows modifier symbols run together, while other platforms join the parts with
            /// "+".
            /// </summary>
            private static readonly string SeparatorText = ____x__xxxxxxx__xxxx_.IsMac
                ? ""
                : "+";

            /// <summary>
            /// Width in pixels of the right-hand shortcut column: 110 on a Mac and 170 elsewhere,
            /// which makes room for the longer text labels.
            /// </summary>
            private static readonly int ShortcutColumnWidth = ____x__xxxxxxx__xxxx_.IsMac
                ? 110
                : 170;

            /// <summary>
            /// Used to display each item which can have its key combo changed
            /// </summary>
            private class CommandRow : ___x_xxx_x__x_x_x_x__x_
            {
                /// <summary>
                /// The row label, set once in the constructor.
                /// </summary>
                private string _text;
                /// <summary>
                /// Null when the item has no user binding; the draw method then leaves the shortcut
                /// column empty.
                /// </summary>
                private string _shortcutText;
                /// <summary>
                /// Null for group headers and the no-match message row, which changes how the row
                /// is drawn and what a click does.
                /// </summary>
                private ____xx___x__x__xxxxxxx__ _item;
                private bool _isHovered;
                /// <summary>
                /// Back reference used to read the last changed row and to start or stop a capture.
                /// </summary>
                private KeyboardShortcutsPopup _popup;

                /// <summary>
                /// The item this row represents
                /// </summary>
                public ____xx___x__x__xxxxxxx__ Item
                {
                    get { return _item; }
                }

                /// <summary>
                /// Determines whether this row is highlighted
                /// </summary>
                public bool IsHovered
                {
                    get { return _isHovered; }
                    set
                    {
                        // Redraws only when the value really changes, so setting the same value
                        // again costs nothing.
                        if (_isHovered == value) return;

                        _isHovered = value;
                        _x____x__x___xxxxxx__xxx.QueueDraw();
                    }
                }


                /// <summary>
                /// Constructor
                /// </summary>
                /// <param name="popup"></param>
                /// <param name="list"></param>
                /// <param name="text"></param>
                /// <param name="item"></param>
                public CommandRow(
                    KeyboardShortcutsPopup popup,
                    _x_x_x__xx_xx_x_xx____ list,
                    string text,
                    ____xx___x__x__xxxxxxx__ item) : base(
                      list,
                      LabelHeight * 0.5,
                      LabelHeight * 0.5)
                {
                    _popup = popup;
                    _text = text;
                    _item = item;

                    // Computes the shortcut text at creation; nothing happens for header and
                    // message rows, whose item is null.
                    UpdateShortcut(_item);
                }

                /// <summary>
                /// Updates the label to display the item's current shortcut
                /// </summary>
                /// <param name="item"></param>
                public void UpdateShortcut(
                    ____xx___x__x__xxxxxxx__ item)
                {
                    // A null item leaves the shortcut text and drawing as they are.
                    if (item != null)
                    {
                        //Find user keyboard customizations
                        _xx__x__xx_x____x_xxxx_x userBinding = null;

                        foreach (
                            IInputBinding inputBinding in
                            item.
                                __xxx_x_xx__x____xx__x_x)
                        {
                            // Only the first user-type binding is shown; the default bindings are
                            // not, so commands without a user combo show a blank column.
                            if (inputBinding is _xx__x__xx_x____x_xxxx_x)
                            {
                                userBinding = inputBinding as _xx__x__xx_x____x_xxxx_x;
                                break;
                            }
                        }

                        if (userBinding != null)
                        {
                            _shortcutText =
                                KeyboardShortcutsPopup.GetBindingText(userBinding);
                        }
                        else
                        {
                            _shortcutText = null;
                        }

                        _x____x__x___xxxxxx__xxx.QueueDraw();
                    }
                }

                /// <summary>
                /// Draws the widget
                /// </summary>
                /// <param name="context"></param>
                /// <param name="bounds"></param>
                /// <param name="highlighted"></param>
                public override void __x_x__x_xx_xxx_xxx_xxx(
                    Context context,
                    Rectangle bounds, bool highlighted)
                {
                    // Header and message rows never draw the hover fill, even when their highlight
                    // flag is set.
                    bool hovered = IsHovered && _item != null;
                    // The outline for the last changed row is drawn only when the row is not
                    // hovered, so the two never overlap.
                    bool isLastChanged = !hovered && _popup._lastChangedRow == this;

                    if (hovered)
                    {
                        // The fill starts at x = 0 and not at bounds.X, so it covers the row's
                        // full width up to its right edge.
                        context.Rectangle(
                            new Rectangle(0, bounds.Y, bounds.Right,
                                bounds.Height));
                        context.SetColor(GuiColors._______x_xx_x_xxx____xxx);
                        context.Fill();
                    }

                    if (isLastChanged)
                    {
                        // A rectangle inset by 1 pixel on each side, stroked at 30% alpha, marks
                        // the last changed row.
                        context.Rectangle(
                            new Rectangle(1, bounds.Y + 1, bounds.Right - 2,
                                bounds.Height - 2));
                        context.SetColor(GuiColors._______x_xx_x_xxx____xxx.WithAlpha(0.3));
                        context.Stroke();
                    }

                    using (
                        TextLayout layout =
                            new TextLayout(_x____x__x___xxxxxx__xxx))
                    {
                        layout.Text = _text;

                        if (_item == null)
                        {
                            // Rows with no item are headers or the message row, so they are drawn
                            // bold.
                            layout.Font = layout.Font.WithWeight(FontWeight.Bold);
                        }

                        context.SetColor(
                            hovered ? GuiColors._xx__xx__x___x_xx_xxxxx : GuiColors.TextColor);
                        // The text is centred vertically: a 14-high layout in a 20-high row is
                        // drawn 3 pixels below the row's top.
                        var textHeight = layout.GetSize().Height;
                        layout.Height = textHeight;
                        context.DrawTextLayout(
                            layout, bounds.X,
                            bounds.Y +
                            (bounds.Height - textHeight) / 2);
                    }

                    //Restrict to the shortcut column on the right
                    bounds.X = bounds.Right - ShortcutColumnWidth;
                    // From here on, bounds covers only the shortcut column at the right edge, and
                    // the text above is drawn across the whole row beneath it.
                    bounds.Width = ShortcutColumnWidth;

                    //Draw border
                    context.MoveTo(bounds.Left, bounds.Top);
                    context.LineTo(bounds.Left, bounds.Bottom);
                    context.SetColor(GuiColors.____xxx_x___x__x_x__xx);
                    context.Stroke();
                    
                    // The shortcut colour depends on the item's flag and on hovering; items that
                    // cannot be rebound use the same colour as the column border.
                    if (_item != null && _shortcutText != null)
                    {
                        //Draw the item's shortcut key combo aligned right
                        context.SetColor(
                            _item.__x_x_xx______x__xxx_
                                ? hovered
                                      ? GuiColors._x_xxxxx_xxxxx_x_x_xx___
                                      : GuiColors.TextColor
                                : GuiColors.____xxx_x___x__x_x__xx);
                        TitleBarLayoutHelper.__x__xx_xxx_x____xx_xx(
                            context, _x____x__x___xxxxxx__xxx,
                            bounds, _shortcutText,
                            RIGHT_HAND_SIDE_FONT_SIZE);
                    }
                }

                /// <summary>
                /// Starts trying to capture the key combos for this command
                /// </summary>
                public override void _xx_x_x_xx_____x_x__x___()
                {
                    // The base method runs first, then the popup is told which row is now active.
                    base._xx_x_x_xx_____x_x__x___();

                    if (_item != null)
                    {
                        //Change which action is bound to shortcut modification. Nulls other buttons
                        _popup.SetActiveRow(this);
                    }
                    else
                    {
                        // Clicking a header or message row passes null, which ends any capture in
                        // progress.
                        _popup.SetActiveRow(null);
                    }
                }
            }

            /// <summary>
            /// Font size passed to the helper that draws the shortcut text in the right-hand
            /// column.
            /// </summary>
            private const double RIGHT_HAND_SIDE_FONT_SIZE = 14;
        }
    }
}
