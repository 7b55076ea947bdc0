/*
 * Builds a panel that lists every command flagged by ___xx___x__xx_xx_x__xxx, grouped under
 * category headers, and lets the user capture a new key shortcut for one of them. Clicking a row
 * calls SelectItem, which attaches OnKeyPressed to MainMenu's key hook. Each key press is then
 * validated by CheckShortcut and stored by AssignShortcut or ClearShortcut. CancelEdit detaches
 * the hook and hides the labels again. ApplyFilter rebuilds the rows and the items map whenever
 * the search text changes or Refresh is called. The static instance field lets Refresh reach the
 * live panel until its window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Ixlerio;
using Ixlerio.Extensions;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio.__x_x__xxx_x_______xxx_.__x_x_x_xx_____;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class CommandList : VBox
    {
        /// <summary>
        /// One row of the list, either a category header or a no-results line (command null) or a
        /// command row that shows its formatted shortcut in a right-hand column.
        /// </summary>
        private class CommandItem : _____xxxxxxx_x___x___ {

            private string label;
            /// <summary>
            /// Formatted text of the command's first key binding, or null when it has none; rebuilt
            /// by UpdateShortcut.
            /// </summary>
            string shortcut = null;
            private WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ command;
            public WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ Command
            {
                get
                {
                    return command;
                }
            }

            bool isSelected = false;
            public bool IsSelected
            {
                get { return isSelected; }
                // Redraws only when the value actually changes, so repeated deselection is cheap.
                set
                {
                    if (isSelected == value) return;
                    isSelected = value;
                    _xxxx_x__x_xx_xxx_x_x_.QueueDraw();
                }
            }

            private CommandList owner;

            public CommandItem(CommandList owner, _x_x_x__xx_xxxxxx_x_x___ listView, string label, WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ command) : base(listView, 20, 20)
            {
                this.owner = owner;
                this.label = label;
                this.command = command;
                UpdateShortcut(command);
            }

            /// <summary>
            /// Scans the command's bindings in order and formats only the first one that is a key
            /// binding. Other binding types are ignored. A null command leaves the cached text
            /// untouched and queues no redraw.
            /// </summary>
            public void UpdateShortcut(WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ cmd)
            {
                if (cmd != null)
                {
                    _x___xxx___xx_x__x_x_x__ keyBinding = null;
                    foreach (var binding in cmd.________x__xxxxx_x_xx__x)
                    {
                        if (binding is _x___xxx___xx_x__x_x_x__)
                        {
                            keyBinding = binding as _x___xxx___xx_x__x_x_x__;
                            break;
                        }
                    }

                    if (keyBinding != null)
                    {
                        shortcut = CommandList.FormatShortcut(keyBinding);
                    }
                    else
                    {
                        shortcut = null;
                    }

                    _xxxx_x__x_xx_xxx_x_x_.QueueDraw();
                }
            }

            /// <summary>
            /// Draws a filled background for the selected row across the full width from x = 0. The
            /// row most recently given a shortcut (owner.lastAssignedItem) gets a 30% alpha outline
            /// inset by one pixel, unless it is the selected row. The label is centred vertically,
            /// and headers are drawn bold.
            /// </summary>
            public override void _____x_x_x___xx_xxxx_(Context context, Rectangle bounds, bool active)
            {
                bool selected = IsSelected && command != null;
                bool isHover = !selected && owner.lastAssignedItem == this;

                if (selected){
                    context.Rectangle(new Rectangle(0, bounds.Y, bounds.Right, bounds.Height));
                    context.SetColor(__xxxxxxxxxxx_x___xx._x_x_xx__xxx_x_xx__x);
                    context.Fill();
                }

                if (isHover){
                    context.Rectangle(new Rectangle(1, bounds.Y + 1, bounds.Right - 2, bounds.Height - 2));
                    context.SetColor(__xxxxxxxxxxx_x___xx._x_x_xx__xxx_x_xx__x.WithAlpha(0.3));
                    context.Stroke();
                }

                using (var layout = new TextLayout(_xxxx_x__x_xx_xxx_x_x_)){
                    layout.Text = label;
                    if (command == null) layout.Font = layout.Font.WithWeight(FontWeight.Bold);
                    context.SetColor(selected ? __xxxxxxxxxxx_x___xx.___x_x__x_x__xxx_xx_x__ : __xxxxxxxxxxx_x___xx._x_x___x__x____x__x__xx);
                    // Pinning the layout height to its measured height lets the offset
                    // (bounds.Height - textHeight) / 2 centre the text; a 20 high row with 14 high
                    // text starts 3 below bounds.Y.
                    double textHeight = layout.GetSize().Height;
                    layout.Height = textHeight;
                    context.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - textHeight) / 2);
                }

                // Narrows bounds to the shortcut column at the right edge; with Right = 400 and
                // width 170 the column spans 230 to 400, and a divider is stroked at x = 230.
                bounds.X = bounds.Right - CommandList.ShortcutColumnWidth;
                bounds.Width = CommandList.ShortcutColumnWidth;

                context.MoveTo(bounds.Left, bounds.Top);
                context.LineTo(bounds.Left, bounds.Bottom);
                context.SetColor(__xxxxxxxxxxx_x___xx.___x_x_x_xx__xx_xx_xxxx);
                context.Stroke();

                if (command != null && shortcut != null){
                    // Commands whose __x__xx________xx_xx_xx flag is false have their shortcut
                    // drawn in the dimmed divider colour; the others use a highlight colour when
                    // selected.
                    context.SetColor(command.__x__xx________xx_xx_xx ? selected ? __xxxxxxxxxxx_x___xx._x_xxxx_xxx__xxxx_x___xx : __xxxxxxxxxxx_x___xx._x_x___x__x____x__x__xx : __xxxxxxxxxxx_x___xx.___x_x_x_xx__xx_xx_xxxx);
                    ____xx__xx_x__xx_x_xxxx_._xx_xx____xxxxx___xx_(context, _xxxx_x__x_xx_xxx_x_x_, bounds, shortcut, 14);
                }
            }

            /// <summary>
            /// After the base handling, a command row starts shortcut capture for itself, while a
            /// header or message row ends any capture in progress.
            /// </summary>
            public override void _x__x___x_x_xx_xxxx_xx__()
            {
                base._x__x___x_x_xx_xxxx_xx__();
                if (command != null)
                {
                    owner.SelectItem(this);
                }
                else
                {
                    owner.SelectItem(null);
                }
            }
        }

        /// <summary>
        /// Set by the constructor and cleared in OnWindowClosed; Refresh uses it to reach the open
        /// panel.
        /// </summary>
        private static CommandList instance = null;

        const int ListHeight = 390;
        const int HintHeight = 40;

        const double Spacing = 15;

        static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(DecodeString("", "dP|\u001E\u000CÙ8Ðb\\ß"));

        CommandItem selectedItem;
        CommandItem lastAssignedItem;
        _x_x_x__xx_xxxxxx_x_x___ commandList;
        ScrollView scrollView;
        Label titleLabel;
        Label errorLabel;
        Label hintLabel;
        Button expandButton;
        Button collapseButton;
        WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx searchField;
        /// <summary>
        /// Sentinel results returned by CheckShortcut; OnKeyPressed compares against them by string
        /// equality to tell success and conflict apart from an error message.
        /// </summary>
        string okResult = DecodeString("", "\\\u0092òÄ\n\u0081");
        string conflictResult = DecodeString("", "Ç0Æ\u009B·*®õ\u0091+9\u0004[");
        /// <summary>
        /// On macOS these are the standard modifier glyphs joined with no separator; other
        /// platforms use text names joined by Separator.
        /// </summary>
        static readonly string CommandSymbol = global::WelreLio.Common.PlatformInfo.IsMac ? "\u2318" : DecodeString("9ìì", "»\"áº");
        static readonly string OptionSymbol = global::WelreLio.Common.PlatformInfo.IsMac ? "\u2325" : DecodeString(")\u0003\u0002", "¸¾¼4§\u001EH");
        static readonly string ShiftSymbol = global::WelreLio.Common.PlatformInfo.IsMac ? "\u21E7" : DecodeString("KwOK@", "ã¯\u0083\u0001F=w");
        static readonly string ControlSymbol = global::WelreLio.Common.PlatformInfo.IsMac ? "\u2303" : DecodeString("k[DQ", "");
        static readonly string Separator = global::WelreLio.Common.PlatformInfo.IsMac ? "" : DecodeString("\u000C", "");
        /// <summary>
        /// Width of the shortcut column drawn by CommandItem, wider off macOS because the modifier
        /// names there are text.
        /// </summary>
        static readonly int ShortcutColumnWidth = global::WelreLio.Common.PlatformInfo.IsMac ? 110 : 170;


        /// <summary>
        /// Maps each command to its visible row for the current filter, so a conflict cleared
        /// elsewhere can refresh that row; rebuilt from scratch by ApplyFilter.
        /// </summary>
        readonly Dictionary<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_, CommandItem> items = new Dictionary<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_, CommandItem>();
        public CommandList(_x__x_x_xx_x_x_x____x_xx window)
        {
            instance = this;


            titleLabel = new _x_xx___xxx___xx__xx_x
            {
                TextColor = __xxxxxxxxxxx_x___xx._x_x_xx__xxx_x_xx__x,
                TextAlignment = Alignment.Center,
                MarginTop = Spacing
            };
            // The title, error and hint labels start at opacity 0 rather than being removed, so
            // they keep their place in the layout and are later shown just by setting opacity.
            PackStart(titleLabel);
            titleLabel.Opacity = 0;

            errorLabel = new _x_xx___xxx___xx__xx_x("")
            {
                TextColor = __xxxxxxxxxxx_x___xx._xxxxxxx______x___xx___x,
                TextAlignment = Alignment.Center,
            };
            PackStart(errorLabel);
            errorLabel.Opacity = 0;

            var toolbar = new HBox
            {
                MarginLeft = Spacing,
                MarginRight = Spacing,
            };

            expandButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("eANZR#e\u0002+\u0005\u0001\u000B\u0007\u0019íéôë±ãÕÄÚ¬\u00AD\u0091»²", "\u0093\u0087¶OÚÃzH")))
            {
                VerticalPlacement = WidgetPlacement.Center
            };
            // Both buttons end any capture first, so the row being edited is not left selected
            // while the list expands or collapses.
            expandButton.Clicked += delegate
            {
                CancelEdit();
                commandList._xx__xx__x___xx__xx____();
            };

            collapseButton = new ____xx_xxxxxx_____xxxxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u00A00d\u0089\u0090")))
            {
                VerticalPlacement = WidgetPlacement.Center
            };
            collapseButton.Clicked += delegate
            {
                CancelEdit();
                commandList._x___xxxx_x__x_xx();
            };

            searchField = new WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__.__xxxxxxxx_xxxx____xxxx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.Left, true, false, true)
            {
                WidthRequest = 200,
                VerticalPlacement = WidgetPlacement.Center,
                ___x_x___x_x__xxx___xx__ = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "")),
                MarginRight = Spacing,
            };
            searchField._xxx___xx_x_xx____x__ += (sender, args) =>
            {
                CancelEdit();
                searchField.SetFocus();
            };

            // Debounces filtering: each text change bumps the counter and schedules a 500 ms
            // callback, and only the callback that brings it back to zero filters. Three quick
            // keystrokes give 3, and the first two callbacks drop it to 2 and 1 and skip, so only
            // the last one applies the filter.
            int pendingFilters = 0;
            searchField._x_x__xxxxx__xx___xx__x_ += (sender, args) =>
            {
                pendingFilters++;
                _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(500, delegate
                {
                    if (--pendingFilters == 0)
                    {
                        try
                        {
                            ApplyFilter(searchField.___x__xxxx_x_x__x___);
                        }
                        catch (ObjectDisposedException) { }
                    }

                    return false;
                });
            };


            toolbar.PackStart(searchField);
            toolbar.PackStart(expandButton);
            toolbar.PackStart(collapseButton);

            var menuButton = new __x_x_x_x_xx_xxx__xx__x(
                 DecodeString("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0012\"*\u0011\u0003\u001D\t¯ÉìâôËÅ\u009CÉ®\u00A0", "º¹hÊ\u0006Ð\u0085"),
                DecodeString("", "")
                )
            {
                ExpandHorizontal = false,
                ____xxxxx_xxx__xx___x_ = false,
                __xxx_xxxx_x_x_xx_____x_ = true,
                MinWidth = 24,
                MinHeight = 24,
                VerticalPlacement = WidgetPlacement.Center,
            };
            toolbar.PackEnd(menuButton);
            menuButton._x_x___xx_xx__x____x_xx += (sender, args) =>
            {
                CancelEdit();
                var menu = MainMenu._xxxxx____x_xx___xx_x_xx(menuButton);
                // On Windows the button's ____xxxxx_xxx__xx___x_ property is held true while the
                // menu is open and reset when the menu closes.
                if (global::WelreLio.Common.PlatformInfo.IsWindows)
                {
                    menuButton.____xxxxx_xxx__xx___x_ = true;
                    menu.Closed += (sender2, args2) =>
                    {
                        menuButton.____xxxxx_xxx__xx___x_ = false;
                    };
                }
            };





            hintLabel = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u009A½¦\u0084\u0082\u0095\u0089gZcwrVY", "\\;¹ú\u0094àý"), 1))
            {
                TextColor = __xxxxxxxxxxx_x___xx.___x_x_x_xx__xx_xx_xxxx,
                TextAlignment = Alignment.Center,
                MarginLeft = Spacing,
                MarginRight = Spacing,
                Wrap = WrapMode.Word,
                HeightRequest = HintHeight,
            };
            hintLabel.Opacity = 0;
            PackStart(hintLabel);

            commandList = new _x_x_x__xx_xxxxxx_x_x___();
            var listBox = new VBox
            {
                MarginLeft = Spacing,
                MarginRight = Spacing,
                MarginBottom = Spacing,
            };
            listBox.BackgroundColor = __xxxxxxxxxxx_x___xx._______x_x__x_xxxxxxx___;
            PackStart(listBox);

            scrollView = new ___x_x____xx_x___xxx_x
            {
                CanGetFocus = false
            };
            scrollView.Margin = 1;
            scrollView.Content = commandList;
            scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
            scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
            scrollView.HeightRequest = ListHeight;
            // When the list reports a bottom above the visible rect's bottom, the view scrolls
            // back so the content end sits at the view's bottom; with bottom 600 and a visible
            // rect from 250 to 640 it scrolls to y = 210.
            commandList.____x___xx___x____xx__x_ += delegate(object sender, double bottom)
            {
                if (scrollView.VisibleRect.Bottom > bottom)
                {
                    scrollView.ScrollToPoint(new Point(0, bottom - scrollView.VisibleRect.Height));
                }
            };
            listBox.PackStart(scrollView);

            // The toolbar is created first but packed last, so it sits below the list.
            PackStart(toolbar);

            window.Closed += OnWindowClosed;
            // Fills the list with every command before the panel is first shown.
            ApplyFilter("");


            WidthRequest = 1;
        }

        /// <summary>
        /// Rebuilds the list from MainMenu's commands. It groups flagged commands by GetCategory,
        /// orders the categories and the names within each, and keeps a command when the
        /// lowercased, trimmed filter occurs in its category, name or description. A header is
        /// added only if at least one of its commands matches. When no group matches, a single
        /// message row formatted with the filter is shown instead. An empty filter also collapses
        /// the list.
        /// </summary>
        public void ApplyFilter(string filter)
        {
            filter = filter.ToLower().Trim();
            var groups = new Dictionary<string, List<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_>>();

            foreach (var command in MainMenu._xx_xxxx__xx_xxx_xxxxxx)
            {
                if (command.___xx___x__xx_xx_x__xxx)
                {
                    var category = GetCategory(command);
                    if (!groups.ContainsKey(category))
                    {
                        groups.Add(category, new List<WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_>(){ command });
                    }
                    else
                    {
                        groups[category].Add(command);
                    }
                }
            }

            var sortedGroups = groups.OrderBy(group => group.Key);

            // The rows and map are rebuilt from scratch, so selection references from the previous
            // build point at rows no longer shown.
            items.Clear();

            commandList._xxxxx_xx____xxx_xx___x_();

            var groupCount = 0;
            foreach (var group in sortedGroups)
            {
                // Matching rows are attached to the header, and the header is only appended to the
                // list after the loop, once it is known to have matches.
                var header = new CommandItem(this, commandList, group.Key, null)
                {
                    _xx_xx__xxxxx_xxx_x__x_x = true
                };

                var hasMatches = false;

                foreach (var command in group.Value.OrderBy(c => GetName(c)))
                {
                    if (group.Key.ToLower().Contains(filter) ||
                        GetName(command).ToLower().Contains(filter) ||
                        GetDescription(command).ToLower().Contains(filter))
                    {
                        var item = new CommandItem(this, commandList, GetName(command), command);
                        header.__x_xxx_xxxx_x_x__xxx___(item);
                        hasMatches = true;


                        items.Add(command, item);
                    }
                }

                if (hasMatches)
                {
                    commandList._x__xxx____x____xx___x(header);
                    groupCount++;
                }
            }

            if (groupCount == 0)
            {
                var message = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¹lm\u007FuF\u0006\u007FDX\". <\u000E\u0004\u000B\u0006RÍåÒ÷òËÌÚß±\u008F¿¢°\u0081¯\u009C\u0094vhyywKK", "'\u0084K\u0007R\u001F3ê.ß{¢á"));
                message = string.Format(message, filter);
                var noResultsItem = new CommandItem(this, commandList, message, null);
                commandList._x__xxx____x____xx___x(noResultsItem);
            }
            if (filter.Length == 0)
            {
                commandList._x___xxxx_x__x_xx();
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7 * i) % 255, where seed is the sum of the key's
        /// first four characters; for a seed of 250, index 0 uses 250 and index 1 uses 257 % 255 =
        /// 2. Applying the same key twice gives back the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new String(chars);
        }

        /// <summary>
        /// True while a row is selected for shortcut capture.
        /// </summary>
        public bool IsEditing
        {
            get{
                return selectedItem != null;
            }
        }

        /// <summary>
        /// Switches capture to the given row, or ends capture when item is null. The key handler is
        /// attached only when MainMenu's hook has no handler yet, so selecting several rows in turn
        /// does not stack subscriptions. The title text depends on the command's
        /// __x__xx________xx_xx_xx flag, and the hint shows its description.
        /// </summary>
        void SelectItem(CommandItem item)
        {
            HideError();
            if (selectedItem != null)
                selectedItem.IsSelected = false;
            selectedItem = item;
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
                if (MainMenu._x_x__x_xx___xx______xx_ == null)
                    MainMenu._x_x__x_xx___xx______xx_ += OnKeyPressed;

                searchField.__x__x__xx_x_x_xxxx__xxx = true;
                if (selectedItem.Command.__x__xx________xx_xx_xx)
                {
                    titleLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u001B\u000F\u000C\u0018\u0014å§ÀåûÃÉÁß¯«ª¥ó¯\u008E\u008B\u009Bni}rMVD_I4", "*¼º½çæf:\u001E\"a"));
                }
                else
                {
                    titleLabel.Text = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ØÿØÊÀ×Ï\u00A0\u0098º¶\u0092\u0093\u008D\u0080\u0088Gj|wOSlP\u007F++??:\u0002", ""));
                }
                titleLabel.Opacity = 1;
                hintLabel.Opacity = 1;
                hintLabel.Text = GetDescription(item.Command);
            }
            else CancelEdit();
        }

        /// <summary>
        /// Handles each key press during capture and marks every branch it acts on as handled.
        /// Escape with no modifiers cancels. A command whose flag is false only gets an error.
        /// Backspace or Delete with no modifiers removes its key bindings. Any other combination is
        /// checked: an error text is shown, success assigns the shortcut and ends capture, and a
        /// conflict leaves capture open for another try.
        /// </summary>
        void OnKeyPressed(object sender, ____xxx_xxxx____xxx_xxx e)
        {
            if (selectedItem == null)
                return;

            if (e.__xx_x_x____xxxx_x__x__x.ConsoleKey == System.ConsoleKey.Escape && e.__x_x____xx__x_xx____xxx == 0)
            {
                CancelEdit();
                e._xxx_x_x_xxxx___xxx_x_xx = true;
                return;
            }

            if (!selectedItem.Command.__x__xx________xx_xx_xx)
            {
                ShowError(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "Ù÷Ó°\u0092UVðJ«1\u0082")));
                e._xxx_x_x_xxxx___xxx_x_xx = true;
                return;
            }

            if (e.__xx_x_x____xxxx_x__x__x.ConsoleKey == System.ConsoleKey.Backspace || e.__xx_x_x____xxxx_x__x__x.ConsoleKey == System.ConsoleKey.Delete)
            {
                if (e.__x_x____xx__x_xx____xxx == 0)
                {
                    ClearShortcut(GetSelectedCommand(), false);
                    CancelEdit();
                    HideError();
                    e._xxx_x_x_xxxx___xxx_x_xx = true;
                    return;
                }
            }

            var binding = new _x___xxx___xx_x__x_x_x__(e.__x_x____xx__x_xx____xxx, e.__xx_x_x____xxxx_x__x__x);
            HideError();
            var result = CheckShortcut(binding);
            if ((result != okResult) && (result != conflictResult))
                ShowError(result);
            else if (result == okResult)
            {
                AssignShortcut(binding);
                CancelEdit();
            }
            e._xxx_x_x_xxxx___xxx_x_xx = true;
        }

        /// <summary>
        /// Rejects a key with no modifiers unless it is F1 to F15, and rejects Shift with a single
        /// letter or digit. It then looks for another command, compared by its id, that already has
        /// the same key and modifiers; the key is compared by reference, so only the same key
        /// instance matches. The first clash decides the result. A flagged owner is offered a
        /// two-button dialog, and the matching answer strips that owner's shortcut and returns
        /// okResult. Otherwise a message is shown and conflictResult is returned.
        /// </summary>
        string CheckShortcut(_x___xxx___xx_x__x_x_x__ binding)
        {
            if (binding._x_xx_xx_xxx__x_________ == 0 && !IsFunctionKey(binding.__x__xx__x____xx_xx_x))
                return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", ""));

            if (char.IsLetterOrDigit(binding.__x__xx__x____xx_xx_x.ConfigurationString[0]) && binding.__x__xx__x____xx_xx_x.ConfigurationString.Length == 1 && binding._x_xx_xx_xxx__x_________ == Xwt.KeyboardKeyModifiers.Shift)
                return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", ""));

            foreach (var command in MainMenu._xx_xxxx__xx_xxx_xxxxxx)
            {
                foreach (var inputBinding in command.________x__xxxxx_x_xx__x)
                {
                    var existing = inputBinding as _x___xxx___xx_x__x_x_x__;
                    if (existing != null)
                        if (ReferenceEquals(existing.__x__xx__x____xx_xx_x, binding.__x__xx__x____xx_xx_x) && existing._x_xx_xx_xxx__x_________ == binding._x_xx_xx_xxx__x_________)
                            if (command.__xxx___xx_xxx__xx___x__ != GetSelectedCommand().__xxx___xx_xxx__xx___x__)
                            {
                                if (command.__x__xx________xx_xx_xx)
                                {
                                    if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("Ó÷ÄÀÜÝï\u0083ª¯¿\u008B\u008A\u0080\u009DCaartJLA\u0017\u0014.:99", "_`\u0018¿â-jT\nÆ")), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ºolxtE\u0007`E[#)!?\u000F\u000B\n\u0005SÏîëûÏÆÜÑþª¤µ±±\u0081¤\u009A®poFymHDZ\\", "ñ\u00A0\u0096ÕåK{Ê\u001B"), GetCategory(command) + DecodeString("§°µ", "zXx<`Öp|\u0018ÇØTá4") + GetName(command)), new string[] { WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("²\u0082\u008Arbz5pL@[_&)", "")), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\0<$#1\u000BB0\u001Bïëêú", "·\u0014µÀâ")) }) == DecodeString("", "Ðl\u008Cz¬Õ.²\u009EÙ´J"))
                                    {
                                        ClearShortcut(command, true);
                                        return okResult;
                                    }
                                }
                                else
                                {
                                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "d\u0083*L\u008AÝt>")), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÛÏÌØÔ¥ç\u0080¥»\u0083\u0089\u0081\u009Fljud0nIJX.)=2\u001F\r\u0005\u0016\u0010îàÇûÉÐÏæÙÍ¨¤º¼¡\u0088\u009E\u0099\u0091rOqXJH^P[!", ""), GetCategory(command) + DecodeString("QF_", "") + GetName(command)));
                                }
                                return conflictResult;
                            }
                }
            }
            return okResult;
        }



        /// <summary>
        /// Replaces all of the selected command's bindings, not only key bindings, with a fresh
        /// copy of the captured one. It then calls MainMenu's two update methods, refreshes the row
        /// and records it so the row draws its outline.
        /// </summary>
        void AssignShortcut(_x___xxx___xx_x__x_x_x__ binding)
        {
            var command = selectedItem.Command;

            foreach (var ii in command.________x__xxxxx_x_xx__x.ToArray())
                if (binding != null)
                    command.________x__xxxxx_x_xx__x.Remove(ii);

            var newBinding = new _x___xxx___xx_x__x_x_x__(binding._x_xx_xx_xxx__x_________, binding.__x__xx__x____xx_xx_x);

            command.________x__xxxxx_x_xx__x.Add(newBinding);

            MainMenu._xx_xxx________xx____xx_();
            MainMenu.__xxxxx_xxxx__x_xxx_xx_x();

            selectedItem.UpdateShortcut(command);

            lastAssignedItem = selectedItem;
        }

        /// <summary>
        /// Removes only key bindings, leaving other binding types. On a conflict it targets the
        /// other command and refreshes its row only if that command is visible under the current
        /// filter; otherwise it targets and refreshes the selected row.
        /// </summary>
        void ClearShortcut(WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ conflictingCommand, bool fromConflict)
        {
            WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ command;
            if (fromConflict)
                command = conflictingCommand;
            else
                command = GetSelectedCommand();


            foreach (var ii in command.________x__xxxxx_x_xx__x.ToArray())
                if (ii is _x___xxx___xx_x__x_x_x__)
                    command.________x__xxxxx_x_xx__x.Remove(ii);

            MainMenu._xx_xxx________xx____xx_();
            MainMenu.__xxxxx_xxxx__x_xxx_xx_x();

            if (fromConflict)
            {
                if (items.ContainsKey(command))
                {
                    items[command].UpdateShortcut(command);
                }
            }
            else
                selectedItem.UpdateShortcut(command);
        }

        /// <summary>
        /// Ends capture in the reverse order of SelectItem. It deselects the row, detaches the key
        /// handler, hides the title, hint and error, and resets the search field flag. Calling it
        /// with nothing selected is harmless.
        /// </summary>
        public void CancelEdit()
        {
            if (selectedItem != null)
                selectedItem.IsSelected = false;
            selectedItem = null;
            MainMenu._x_x__x_xx___xx______xx_ -= OnKeyPressed;
            titleLabel.Opacity = 0;
            hintLabel.Opacity = 0;
            HideError();

            searchField.__x__x__xx_x_x_xxxx__xxx = false;
        }

        void ShowError(string message)
        {
            errorLabel.Text = message;
            errorLabel.Opacity = 1;
        }

        void HideError()
        {
            errorLabel.Opacity = 0;
        }

        /// <summary>
        /// Builds modifiers in the fixed order Alt, Shift, Command, Control, each followed by
        /// Separator, then appends the key; a null binding yields an empty string. On macOS, Shift
        /// plus Command plus a letter gives the shift and command glyphs followed by that key's
        /// menu character.
        /// </summary>
        public static string FormatShortcut(_x___xxx___xx_x__x_x_x__ binding)
        {
            if (binding == null)
                return "";

            string text = "";

            if (binding._x_xx_xx_xxx__x_________.HasFlag(Xwt.KeyboardKeyModifiers.Alt))
                text += OptionSymbol + Separator;
            if (binding._x_xx_xx_xxx__x_________.HasFlag(Xwt.KeyboardKeyModifiers.Shift))
                text += ShiftSymbol + Separator;
            if (binding._x_xx_xx_xxx__x_________.HasFlag(Xwt.KeyboardKeyModifiers.Command))
                text += CommandSymbol + Separator;
            if (binding._x_xx_xx_xxx__x_________.HasFlag(Xwt.KeyboardKeyModifiers.Control))
                text += ControlSymbol + Separator;


            // Keys without a macOS glyph (function keys, Home, End, PageUp, PageDown, Space) fall
            // back to their configuration string.
            return text + (global::WelreLio.Common.PlatformInfo.IsMac && HasMacSymbol(binding.__x__xx__x____xx_xx_x) ? new string(binding.__x__xx__x____xx_xx_x.MacMenuCharacter, 1) : binding.__x__xx__x____xx_xx_x.ConfigurationString);
        }

        void OnWindowClosed(object sender, EventArgs e)
        {
            CancelEdit();
            instance = null;
        }

        /// <summary>
        /// Uses the text before the first '.' of the command id; an id with no dot uses the whole
        /// id. The prefixed segment is passed through the translator, so headers sort by translated
        /// name.
        /// </summary>
        public static string GetCategory(WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ command)
        {
            var parts = command.__xxx___xx_xxx__xx___x__.Split('.');
            return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "ÉYV5âHì\u0019¿ß") + parts[0]);
        }

        /// <summary>
        /// Translates the command's text and strips a fixed set of substrings from it; the result
        /// is the row label, the sort key and one of the filter targets.
        /// </summary>
        public static string GetName(WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ command)
        {
            var name = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(command._xx___xxx_x_xxx___xx___x);

            return name.Replace(DecodeString("@E\u0015E\u0001¡ª", "z\u0017q]Ý¶d\u0012"), "").Replace(DecodeString("i+g#E", ""), "").Replace(DecodeString("\"+k'c\u0007", "x\u0095P£\u001B¸\u000B"), "").Replace(DecodeString("i+g#", ",ÇÚzÇ¶\"\u001C"), "").Replace(DecodeString("ä¶ä¦ÀÉ", "\u007FS+ÈÎ"), "").Replace(DecodeString("\u000CNø¬", "\u0082\u00A0\u000FE7Ð£¼òí"), "");
        }

        /// <summary>
        /// Same stripping as GetName but applied to the translator's alternate form of the same
        /// text (argument 1); shown in the hint label and searched by the filter.
        /// </summary>
        public static string GetDescription(WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ command)
        {
            return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(command._xx___xxx_x_xxx___xx___x, 1).Replace(DecodeString("äé©é\u009DÅÎ", ""), "").Replace(DecodeString("y\u001BW\u0013U", "\u008Fe\u0093ÐnÌ¯"), "").Replace(DecodeString("¥®èªÜ\u008A", "Ku\t»Ç"), "").Replace(DecodeString(",h*\\", "ÒÃÊªv\u008D8ãCåÊ"), "").Replace(DecodeString("", ""), "").Replace(DecodeString("ò\u00A0ê¾", "Oþ¸\u0082\u0082"), "");
        }

        static bool IsFunctionKey(KeyboardKey key)
        {
            return key.ConsoleKey == System.ConsoleKey.F1 || key.ConsoleKey == System.ConsoleKey.F2 || key.ConsoleKey == System.ConsoleKey.F3 || key.ConsoleKey == System.ConsoleKey.F4 || key.ConsoleKey == System.ConsoleKey.F5 || key.ConsoleKey == System.ConsoleKey.F6 || key.ConsoleKey == System.ConsoleKey.F7 || key.ConsoleKey == System.ConsoleKey.F8 || key.ConsoleKey == System.ConsoleKey.F9 || key.ConsoleKey == System.ConsoleKey.F10 || key.ConsoleKey == System.ConsoleKey.F11 || key.ConsoleKey == System.ConsoleKey.F12 || key.ConsoleKey == System.ConsoleKey.F13 || key.ConsoleKey == System.ConsoleKey.F14 || key.ConsoleKey == System.ConsoleKey.F15;
        }

        static bool HasMacSymbol(KeyboardKey key)
        {
            return !IsFunctionKey(key) && key.ConsoleKey != System.ConsoleKey.Home && key.ConsoleKey != System.ConsoleKey.End && key.ConsoleKey != System.ConsoleKey.PageDown && key.ConsoleKey != System.ConsoleKey.PageUp && key.ConsoleKey != System.ConsoleKey.Spacebar;
        }

        /// <summary>
        /// Rebuilds the open panel with an empty filter, whatever text is in the search field; does
        /// nothing after the window has closed.
        /// </summary>
        public static void Refresh()
        {
            if (instance != null)
            {
                instance.ApplyFilter("");
            }
        }



        WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_._x_x_____xx_xxxx__x__xx_ GetSelectedCommand()
        {
            if (selectedItem == null)
                return null;

            return selectedItem.Command;
        }

        /// <summary>
        /// Focus is moved after a 200 ms delay rather than at once.
        /// </summary>
        public void FocusSearch()
        {
            _____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(200, delegate ()
            {
                searchField.SetFocus();
                return false;
            });
        }
    }
}
