/*
 * Shows a searchable, categorized list of application commands with their keyboard shortcuts and
 * lets the user rebind them. The constructor builds the labels, a toolbar with a debounced filter
 * and a scrolling CommandListView, and Filter fills the list and the itemsByCommand map from
 * DesktopShell.ShortcutPaletteCommands. Activating a command row calls SelectItem, which attaches
 * OnKeyPressed to the global key event. The next key press is checked by TryAssignGesture and
 * applied by AssignGesture or RemoveGestures, which save the configuration through DesktopShell,
 * and CancelSelection ends the capture. ShortcutItem draws each row and reads its shortcut text
 * back from the command's bindings, while a static instance lets Refresh re-run Filter from
 * outside.
 */
using Ixlerio.Filtering;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Palettes.Commands;
using WelreLio.Palettes.Controls;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Palettes
{
    /// <summary>
    /// Vertical stack holding the whole palette; it also owns the selection state that its nested
    /// ShortcutItem rows read and change.
    /// </summary>
    public class ShortcutPalette : VBox
    {
        /// <summary>
        /// Most recently constructed palette, used by the static Refresh; OnWindowClosed sets it
        /// back to null.
        /// </summary>
        private static ShortcutPalette instance;

        private const int ListHeight = 390;

        private const int DescriptionHeight = 40;

        /// <summary>
        /// Margin in pixels applied around the labels, the toolbar and the list container.
        /// </summary>
        private const double Spacing = 15;

        /// <summary>
        /// Row whose command is waiting for a new key; it is non-null exactly while
        /// IsAssigningShortcut is true.
        /// </summary>
        private ShortcutPalette.ShortcutItem selectedItem;

        /// <summary>
        /// Row that last received a gesture through AssignGesture; ShortcutItem.Draw outlines it
        /// while it is not selected.
        /// </summary>
        private ShortcutPalette.ShortcutItem lastAssignedItem;

        private CommandListView commandList;

        private ScrollView scrollView;

        private Label instructionLabel;

        private Label messageLabel;

        private Label descriptionLabel;

        private Button expandAllButton;

        private Button collapseAllButton;

        private FilterEntry filterEntry;

        /// <summary>
        /// Sentinel strings returned by TryAssignGesture; OnKeyPressed compares results against
        /// them, so any other returned string is treated as an error message to display.
        /// </summary>
        private string resultAssigned = Decode("", "8*Øb·");

        private string resultConflict = Decode("|^R6?1,\u0014.\u001D!\u001Dèïÿ", "\u0083óY^");

        /// <summary>
        /// Maps each command shown by the current filter to its row, so RemoveGestures can redraw
        /// the row of a conflicting command; it is rebuilt on every Filter call.
        /// </summary>
        private readonly Dictionary<AppCommand, ShortcutPalette.ShortcutItem> itemsByCommand = new Dictionary<AppCommand, ShortcutPalette.ShortcutItem>();

        public ShortcutPalette(CommandsListWindowFrame windowFrame)
        {
            {
                // Registering here lets the static Refresh reach this palette.
                instance = this;
                instructionLabel = new ThemedLabel()
                {
                    TextColor = ThemeColors.Accent,
                    TextAlignment = Alignment.Center,
                    MarginTop = Spacing
                };
                // Packing order sets the vertical order: instruction, message, description, list,
                // then the toolbar at the bottom.
                base.PackStart(instructionLabel);
                // Stays invisible until SelectItem sets its opacity to 1.
                instructionLabel.Opacity = 0;
                messageLabel = new ThemedLabel("")
                {
                    TextColor = ThemeColors.Warning,
                    TextAlignment = Alignment.Center
                };
                base.PackStart(messageLabel);
                messageLabel.Opacity = 0;
                HBox toolbar = new HBox()
                {
                    MarginLeft = Spacing,
                    MarginRight = Spacing
                };
                expandAllButton = new ThemedButton(Localization.GetText(Decode("", ""), 0, false))
                {
                    VerticalPlacement = WidgetPlacement.Center
                };
                // Each toolbar action ends any pending shortcut capture first, so the next key
                // press is not taken as a gesture.
                expandAllButton.Clicked += (sender, e) =>
                {
                    CancelSelection();
                    commandList.ExpandAll();
                };
                collapseAllButton = new ThemedButton(Localization.GetText(Decode("\u008F»¸\u008C\u0088\u0089Û¬vnt|RB@VY0d\u001273\n\u000C\u0004\u0008çÈüû", ""), 0, false))
                {
                    VerticalPlacement = WidgetPlacement.Center
                };
                collapseAllButton.Clicked += (sender, e) =>
                {
                    CancelSelection();
                    commandList.CollapseAll();
                };
                filterEntry = new FilterEntry(FilteringOptions.Empty, true, false, true)
                {
                    WidthRequest = 200,
                    VerticalPlacement = WidgetPlacement.Center,
                    PlaceholderText = Localization.GetText(Decode("ÄîïùóÄ\u0084áÊÚ\u00A0¨¦¾\u008C\u008A\u0095\u0084ÐUhuiAAsXS(-=>\u0012", "#N1ÝM\tË\u009A"), 0, false),
                    MarginRight = Spacing
                };
                // Typing in the filter abandons any capture and keeps focus on the entry.
                filterEntry.KeyPressed += (sender, e) =>
                {
                    CancelSelection();
                    filterEntry.SetFocus();
                };
                // Debounce counter shared by the callbacks below: each text change adds one and
                // schedules a check 500 ms later, and only the callback that brings it back to
                // zero runs Filter. Typing three characters quickly gives 1, 2, 3 and then 2, 1,
                // 0, so Filter runs once with the final text.
                int pendingFilterChanges = 0;
                filterEntry.TextChanged += (sender, e) =>
                {
                    pendingFilterChanges++;
                    UiDispatcher.RunAfter(500, delegate ()
                    {
                        pendingFilterChanges--;
                        if (pendingFilterChanges == 0)
                        {
                            // The palette may already be disposed when the timer fires; the
                            // exception is swallowed so the late callback does nothing.
                            try
                            {
                                Filter(filterEntry.FilterText);
                            }
                            catch (ObjectDisposedException)
                            {
                            }
                        }
                        return false;
                    });
                };
                toolbar.PackStart(filterEntry);
                toolbar.PackStart(expandAllButton);
                toolbar.PackStart(collapseAllButton);
                MenuButton filterMenuButton = new MenuButton(Decode("", ""), Decode("´\u009E\u009Fjbs5vA_BY-8\u0003(\u000E\u0018\n\u0004\tíîá·áÄÚÜÓ\u00AD¹", ""))
                {
                    ExpandHorizontal = false,
                    IsActive = false,
                    IsFlat = true,
                    MinWidth = 24,
                    MinHeight = 24,
                    VerticalPlacement = WidgetPlacement.Center
                };
                toolbar.PackEnd(filterMenuButton);
                // On platforms with native menus, the button stays shown as active while the menu
                // is open and is reset when the menu closes.
                filterMenuButton.Activated += delegate (object sender, EventArgs e)
                {
                    CancelSelection();
                    Menu menu = DesktopShell.LoadShortcutPaletteFilterMenu(filterMenuButton);
                    if (PlatformInfo.UsesNativeMenus)
                    {
                        filterMenuButton.IsActive = true;
                        menu.Closed += delegate (object menuSender, EventArgs menuArgs)
                        {
                            filterMenuButton.IsActive = false;
                        };
                    }
                };
                // Shows the selected command's description during capture and is hidden otherwise.
                descriptionLabel = new ThemedLabel(Localization.GetText(Decode("", "xu\u009FFù1ð3"), 1, false))
                {
                    TextColor = ThemeColors.SecondaryText,
                    TextAlignment = Alignment.Center,
                    MarginLeft = Spacing,
                    MarginRight = Spacing,
                    Wrap = WrapMode.Word,
                    HeightRequest = 40
                };
                descriptionLabel.Opacity = 0;
                base.PackStart(descriptionLabel);
                commandList = new CommandListView();
                VBox listContainer = new VBox()
                {
                    MarginLeft = Spacing,
                    MarginRight = Spacing,
                    MarginBottom = Spacing
                };
                listContainer.BackgroundColor = ThemeColors.ListBackground;
                base.PackStart(listContainer);
                scrollView = new ThemedScrollView()
                {
                    CanGetFocus = false
                };
                scrollView.Margin = 1;
                scrollView.Content = commandList;
                scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
                scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
                scrollView.HeightRequest = 390;
                // When the bottom of the visible area lies below the reported item bottom, the
                // view scrolls so the item's bottom edge lines up with the bottom of the viewport:
                // with itemBottom 500 and a 390-high view, the target Y is 110.
                commandList.ScrollRequested += delegate (object sender, double itemBottom)
                {
                    if (scrollView.VisibleRect.Bottom > itemBottom)
                    {
                        scrollView.ScrollToPoint(new Point(0.0, itemBottom - scrollView.VisibleRect.Height));
                    }
                };
                listContainer.PackStart(scrollView);
                base.PackStart(toolbar);
            }
            // Closing the window ends capture and detaches the static instance.
            windowFrame.Closed += this.OnWindowClosed;
            // Fills the list with every visible command before the first keystroke; an empty
            // filter also leaves all groups collapsed.
            Filter("");
            WidthRequest = 1;
        }

        /// <summary>
        /// Rebuilds the list from DesktopShell.ShortcutPaletteCommands. Visible commands are
        /// grouped by GetCategoryName, groups and commands are sorted by name, and a command is
        /// kept when the lowercased, trimmed filter occurs in its category, name or description. An
        /// empty filter matches every command because every string contains the empty string.
        /// Groups with no kept command are left out, and if none remain, a single command-less row
        /// built from a localized format string and the filter is shown instead.
        /// </summary>
        public void Filter(string filter)
        {
            filter = filter.ToLower().Trim();
            Dictionary<string, List<AppCommand>> commandsByCategory = new Dictionary<string, List<AppCommand>>();
            foreach (AppCommand command in DesktopShell.ShortcutPaletteCommands)
            {
                if (command.IsVisibleInPalette)
                {
                    string category = ShortcutPalette.GetCategoryName(command);
                    if (!commandsByCategory.ContainsKey(category))
                    {
                        commandsByCategory.Add(category, new List<AppCommand>()
                        {
                            command
                        });
                    }
                    else
                    {
                        commandsByCategory[category].Add(command);
                    }
                }
            }
            IOrderedEnumerable<KeyValuePair<string, List<AppCommand>>> sortedCategories = from pair in commandsByCategory
                                                                                          orderby pair.Key
                                                                                          select pair;
            // The map and the list are cleared together, so every entry in itemsByCommand points
            // at a row that is actually in the list.
            this.itemsByCommand.Clear();
            commandList.ClearItems();
            int groupCount = 0;
            foreach (KeyValuePair<string, List<AppCommand>> category in sortedCategories)
            {
                // Group rows have no command, so they are drawn bold and activating them cancels
                // the selection.
                ShortcutPalette.ShortcutItem groupItem = new ShortcutPalette.ShortcutItem(this, commandList, category.Key, null)
                {
                    IsExpanded = true
                };
                IOrderedEnumerable<AppCommand> sortedCommands = from command in category.Value
                                                                orderby GetCommandName(command)
                                                                select command;
                bool hasMatches = false;
                foreach (AppCommand command in sortedCommands)
                {
                    // A match on the category name keeps every command of that group, so a filter
                    // that matches only a category shows that whole category.
                    if (category.Key.ToLower().Contains(filter) || GetCommandName(command).ToLower().Contains(filter) || GetCommandDescription(command).ToLower().Contains(filter))
                    {
                        ShortcutPalette.ShortcutItem commandItem = new ShortcutPalette.ShortcutItem(this, commandList, GetCommandName(command), command);
                        groupItem.AddChild(commandItem);
                        hasMatches = true;
                        this.itemsByCommand.Add(command, commandItem);
                    }
                }
                if (hasMatches)
                {
                    commandList.AddItem(groupItem);
                    groupCount++;
                }
            }
            if (groupCount == 0)
            {
                string noMatchesText = Localization.GetText(Decode("", "ÃÖ\r6©\u00A0²Ëù\u0004"), 0, false);
                noMatchesText = string.Format(noMatchesText, filter);
                ShortcutPalette.ShortcutItem noMatchesItem = new ShortcutPalette.ShortcutItem(this, commandList, noMatchesText, null);
                commandList.AddItem(noMatchesItem);
            }
            // Groups are created expanded so matches stay visible while filtering; with no filter,
            // the full list is collapsed instead.
            if (filter.Length == 0)
            {
                commandList.CollapseAll();
            }
        }

        /// <summary>
        /// True while a row is selected and the next global key press will be treated as a new
        /// shortcut.
        /// </summary>
        public bool IsAssigningShortcut
        {
            get
            {
                return selectedItem != null;
            }
        }

        /// <summary>
        /// Starts capture for a command row, or ends it when given null. The global key handler is
        /// attached only when the event has no handlers, so repeated selections do not stack
        /// duplicate subscriptions. The instruction text differs for non-customizable commands, and
        /// the description label shows the command's localized description.
        /// </summary>
        private void SelectItem(ShortcutPalette.ShortcutItem item)
        {
            this.HideMessage();
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
            selectedItem = item;
            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
                if (DesktopShell.GlobalKeyPressed == null)
                {
                    DesktopShell.GlobalKeyPressed += this.OnKeyPressed;
                }
                filterEntry.IsCapturingShortcut = true;
                if (selectedItem.Command.IsCustomizable)
                {
                    instructionLabel.Text = Localization.GetText(Decode("", "ï\u0080\u009EÎpL"), 0, false);
                }
                else
                {
                    instructionLabel.Text = Localization.GetText(Decode("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA=\u0018ýéýøÒÃýÝÓ±¾²\u00AD«¥\u008C\u009A\u0095l~S}\\NLZ\\'-", ""), 0, false);
                }
                instructionLabel.Opacity = 1;
                descriptionLabel.Opacity = 1;
                descriptionLabel.Text = ShortcutPalette.GetCommandDescription(item.Command);
                return;
            }
            this.CancelSelection();
        }

        /// <summary>
        /// Returns text with each character XORed against a key stream. The seed is the sum of the
        /// first four key characters, so the key must have at least four characters, and character
        /// i uses (seed + 7*i) % 255. With a seed of 300, character 0 uses 45 and character 1 uses
        /// 52. Applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ (int)((seed + i * 7) % '\u00ff'));
            }
            return new string(chars);
        }

        /// <summary>
        /// Handles a global key press during capture. Escape with no modifiers cancels, and a
        /// non-customizable command only gets a message. Plain Backspace or Delete removes the
        /// command's key gestures. Any other key, including Backspace or Delete with modifiers,
        /// becomes a candidate gesture. Every path after the initial null check marks the event
        /// handled.
        /// </summary>
        private void OnKeyPressed(object sender, AppKeyEventArgs e)
        {
            if (selectedItem == null)
            {
                return;
            }
            if (e.Key.ConsoleKey == ConsoleKey.Escape && e.Modifiers == KeyboardKeyModifiers.None)
            {
                this.CancelSelection();
                e.Handled = true;
                return;
            }
            if (!selectedItem.Command.IsCustomizable)
            {
                this.ShowMessage(Localization.GetText(Decode("$\u000E\u000F\u0019\u0013ä¤ÁêúÀÈÆÞ¬ªµ¤ð®\u0089\u008A\u0098mhbsMMCAN\"=;\u0015<\n\u0005\u001D\rÂâÍýýÍÍÔÜ", ""), 0, false));
                e.Handled = true;
                return;
            }
            if (e.Key.ConsoleKey == ConsoleKey.Backspace || e.Key.ConsoleKey == ConsoleKey.Delete)
            {
                if (e.Modifiers == KeyboardKeyModifiers.None)
                {
                    this.RemoveGestures(this.GetSelectedCommand(), false);
                    this.CancelSelection();
                    this.HideMessage();
                    e.Handled = true;
                    return;
                }
            }
            KeyGesture gesture = new KeyGesture(e.Modifiers, e.Key);
            this.HideMessage();
            string result = this.TryAssignGesture(gesture);
            // A conflict result shows nothing here because TryAssignGesture has already shown a
            // dialog, and the selection stays active so another key can be tried.
            if (result != this.resultAssigned && result != this.resultConflict)
            {
                this.ShowMessage(result);
            }
            else if (result == this.resultAssigned)
            {
                this.AssignGesture(gesture);
                this.CancelSelection();
            }
            e.Handled = true;
        }

        /// <summary>
        /// Checks a gesture for the selected command and returns resultAssigned, resultConflict or
        /// a localized error to display. The gesture is then compared, by key and modifiers,
        /// against the key gestures of every palette command except the selected one.
        /// </summary>
        private string TryAssignGesture(KeyGesture gesture)
        {
            // A gesture with no modifiers is allowed only for F1 to F15, and Shift plus a single
            // letter or digit is refused next. For example, plain F5 passes, plain A is refused,
            // Shift+A is refused by the second check, and Ctrl+A goes on to the conflict scan.
            if (gesture.Modifiers == KeyboardKeyModifiers.None && !ShortcutPalette.IsFunctionKey(gesture.Key))
            {
                return Localization.GetText(Decode("àÂÓÕ¯\u00A0à\u0085®\u0086\u008C\u0094\u008Aeimpo\raTA]),&?/\u0006\u0014\u001E\u0018ìéáÍÀÚÁßÓ£", "\u0089)|u«\u0015^¿)§P4Ø\u0090"), 0, false);
            }
            if (char.IsLetterOrDigit(gesture.Key.ConfigurationString, 0) && gesture.Key.ConfigurationString.Length == 1 && gesture.Modifiers == KeyboardKeyModifiers.Shift)
            {
                return Localization.GetText(Decode("%\u0001\u000E\u001A\u0012ã¥ÂëÅÁËÇÙ\u00AD©´«ñ\u00AD\u0088\u008D\u0099lkc|^BI]O+&>62(\u0003\u0017\u0013çáêäÊÅÙÜÐ®\u00A0", ""), 0, false);
            }
            foreach (AppCommand command in DesktopShell.ShortcutPaletteCommands)
            {
                foreach (IInputBinding binding in command.InputBindings)
                {
                    KeyGesture existing = binding as KeyGesture;
                    if (existing != null && existing.Key == gesture.Key && existing.Modifiers == gesture.Modifiers && command.Id != this.GetSelectedCommand().Id)
                    {
                        // A customizable owner can give up its shortcut: if the dialog answer
                        // equals the expected decoded choice, all key gestures are stripped from
                        // that command and the new gesture is accepted. Otherwise, and always for
                        // a non-customizable owner, the method returns at the first conflict
                        // found.
                        if (command.IsCustomizable)
                        {
                            if (MessageDialogs.Instance.AskQuestion(Localization.GetText(Decode("×óÀÄÀÑ\u0093\u008F®«»\u008F\u0086\u009C\u0091¾mevpN@]\u001Bh*>==", "a\u0014¼a@o"), 0, false), Localization.GetText(Decode("", "Ð\u009F\\~Yýmî\u00A0±x"), new string[]
                            {
                                GetCategoryName(command) + Decode("sdA", "") + ShortcutPalette.GetCommandName(command)
                            }), new string[]
                            {
                                Localization.GetText(Decode("|08'5\u000FF=\u0013\rèêñü", ""), 0, false),
                                Localization.GetText(Decode("¾q\u007FfvN\tmTR /=", ""), 0, false)
                            }) == Decode("£\u009Dpkovy", "\u001B%hI¬íé\u009AmSj8t!ã"))
                            {
                                this.RemoveGestures(command, true);
                                return this.resultAssigned;
                            }
                        }
                        else
                        {
                            MessageDialogs.Instance.ShowInformation(Localization.GetText(Decode("wS $ 1s/\u000E\u000B\u001BïæüñÞÊÄÕÑÑ¡¾ú\u008F\u008B\u009D\u009C\u0092", "¢ùÚ»Ðµ\u0089{\u00A0¬"), 0, false), Localization.GetText(Decode("îØÙÓ©ªú\u008B\u0090\u008C\u0096\u0092\u008Cccw~Q\u0007{RG'#2(\u0005*\u0006\u0018\u0019íåõÐÎòÝÐë¢¸¿±±\u0081®\u0095\u0095meeZzeEUU%,4", "6[ÔDÎk\"\u0081XéÊ3"), new string[]
                            {
                                GetCategoryName(command) + Decode("\u000B\u000C\u0019", "\u001BÐ_ßÞí&4Ã") + ShortcutPalette.GetCommandName(command)
                            }));
                        }
                        return this.resultConflict;
                    }
                }
            }
            return this.resultAssigned;
        }

        /// <summary>
        /// Replaces all key gestures of the selected command with a fresh copy of the given one,
        /// leaves other binding kinds in place, then saves the configuration and redraws the row.
        /// Bindings are iterated over a copy because the loop removes items from the live
        /// collection. It needs selectedItem to be set, which is why OnKeyPressed calls it before
        /// CancelSelection.
        /// </summary>
        private void AssignGesture(KeyGesture gesture)
        {
            AppCommand command = selectedItem.Command;
            foreach (IInputBinding binding in command.InputBindings.ToArray())
            {
                if (binding is KeyGesture)
                {
                    command.InputBindings.Remove(binding);
                }
            }
            KeyGesture newGesture = new KeyGesture(gesture.Modifiers, gesture.Key);
            command.InputBindings.Add(newGesture);
            DesktopShell.AutoSelectConfigurationKey();
            DesktopShell.SaveConfigurationFile();
            selectedItem.UpdateShortcut(command);
            // Remembered so Draw can still outline this row after the selection is cleared.
            this.lastAssignedItem = selectedItem;
        }

        /// <summary>
        /// Strips every key gesture from the given command, or from the selected one when
        /// useGivenCommand is false (the command argument is then ignored), and saves the
        /// configuration. Only the affected row is redrawn: for a given command, its row from
        /// itemsByCommand if the current filter shows it; otherwise, the selected row.
        /// </summary>
        private void RemoveGestures(AppCommand command, bool useGivenCommand)
        {
            AppCommand target;
            if (useGivenCommand)
            {
                target = command;
            }
            else
            {
                target = this.GetSelectedCommand();
            }
            foreach (IInputBinding binding in target.InputBindings.ToArray())
            {
                if (binding is KeyGesture)
                {
                    target.InputBindings.Remove(binding);
                }
            }
            DesktopShell.AutoSelectConfigurationKey();
            DesktopShell.SaveConfigurationFile();
            if (useGivenCommand)
            {
                if (this.itemsByCommand.ContainsKey(target))
                {
                    this.itemsByCommand[target].UpdateShortcut(target);
                    return;
                }
            }
            else
            {
                selectedItem.UpdateShortcut(target);
            }
        }

        /// <summary>
        /// Ends capture by clearing the highlight, detaching the global key handler, hiding the
        /// instruction, description and message labels, and turning off capture mode on the filter
        /// entry. With nothing selected, it only performs the resets.
        /// </summary>
        public void CancelSelection()
        {
            if (selectedItem != null)
            {
                selectedItem.IsSelected = false;
            }
            selectedItem = null;
            DesktopShell.GlobalKeyPressed -= this.OnKeyPressed;
            instructionLabel.Opacity = 0;
            descriptionLabel.Opacity = 0;
            this.HideMessage();
            filterEntry.IsCapturingShortcut = false;
        }

        private void ShowMessage(string message)
        {
            messageLabel.Text = message;
            messageLabel.Opacity = 1;
        }

        private void HideMessage()
        {
            messageLabel.Opacity = 0;
        }

        /// <summary>
        /// Builds display text from the modifiers in the fixed order Alt, Shift, Command, Control,
        /// each followed by the separator, then adds the key. On Mac, the key uses its menu
        /// character unless it is a function key, Home, End, Page Up, Page Down or Space, which
        /// fall back to the configuration string. A null gesture yields an empty string.
        /// </summary>
        public static string FormatGesture(KeyGesture gesture)
        {
            if (gesture == null)
            {
                return "";
            }
            string text = "";
            if (gesture.Modifiers.HasFlag(KeyboardKeyModifiers.Alt))
            {
                text += ShortcutPalette.optionSymbol + ShortcutPalette.separator;
            }
            if (gesture.Modifiers.HasFlag(KeyboardKeyModifiers.Shift))
            {
                text += ShortcutPalette.shiftSymbol + ShortcutPalette.separator;
            }
            if (gesture.Modifiers.HasFlag(KeyboardKeyModifiers.Command))
            {
                text += ShortcutPalette.commandSymbol + ShortcutPalette.separator;
            }
            if (gesture.Modifiers.HasFlag(KeyboardKeyModifiers.Control))
            {
                text += ShortcutPalette.controlSymbol + ShortcutPalette.separator;
            }
            return text + (PlatformInfo.IsMac && ShortcutPalette.HasMacMenuCharacter(gesture.Key) ? new string(new char[]
            {
                gesture.Key.MacMenuCharacter
            }) : gesture.Key.ConfigurationString);
        }

        /// <summary>
        /// Runs when the hosting frame closes, so the global key handler is detached and Refresh
        /// stops targeting this palette.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            this.CancelSelection();
            instance = null;
        }

        /// <summary>
        /// Takes the part of the command Id before the first dot (the whole Id if there is none)
        /// and looks up its localized name under a fixed key prefix; for an Id "edit.copy" the part
        /// used is "edit".
        /// </summary>
        public static string GetCategoryName(AppCommand command)
        {
            string[] idParts = command.Id.Split(new char[]
            {
                '.'
            }, 2);
            return Localization.GetText(Decode("ÍúñÎËßÜì£®\u00A0²\u008D\u0087Þ", "_ú¿tÏ\u0093") + idParts[0], 0, false);
        }

        /// <summary>
        /// Localized text variant 0 of the command's TextKey, with several fixed substrings
        /// removed; it is used for sorting, filtering and row labels.
        /// </summary>
        public static string GetCommandName(AppCommand command)
        {
            return Localization.GetText(command.TextKey, 0, false).Replace(Decode("", "!ã½ç\u0014¯úþ\u0080E÷ñä"), "").Replace(Decode("u'S\u0017Q", "\u001AójÜGÞ=\u009AJiÅ*ä"), "").Replace(Decode("\u008E\u0097Çó·ó", "e!\u0007!4ºî["), "").Replace(Decode("\u0096Æô¶", ""), "").Replace(Decode("Q\u0001±õ\u00AD¶", "£÷´#\u0096»\u000F"), "").Replace(Decode("\u008CÎ{-", "7\u0018®ù"), "");
        }

        /// <summary>
        /// Same as GetCommandName but reads text variant 1; it is shown in the description label
        /// and searched by Filter.
        /// </summary>
        public static string GetCommandDescription(AppCommand command)
        {
            return Localization.GetText(command.TextKey, 1, false).Replace(Decode("áê´æ\u00A0ÆË", "\u0003:b\"\u0096"), "").Replace(Decode("5g\u0013W\u0011", "EYr\u0004\u008EC3"), "").Replace(Decode("¯´æ\u0094Ö\u0090", ":/í8\u0094ù\u0006¹ð"), "").Replace(Decode("\u0017Eu1", "\u0018¾aþ\u0019¦÷á"), "").Replace(Decode("\u0005U\u0005Aaj", ""), "").Replace(Decode("\u00812t0", "\u0091Éè¶%m^q²"), "");
        }

        /// <summary>
        /// F16 and higher are not counted, so they need a modifier to be accepted by
        /// TryAssignGesture.
        /// </summary>
        private static bool IsFunctionKey(KeyboardKey key)
        {
            return key.ConsoleKey == ConsoleKey.F1 || key.ConsoleKey == ConsoleKey.F2 || key.ConsoleKey == ConsoleKey.F3 || key.ConsoleKey == ConsoleKey.F4 || key.ConsoleKey == ConsoleKey.F5 || key.ConsoleKey == ConsoleKey.F6 || key.ConsoleKey == ConsoleKey.F7 || key.ConsoleKey == ConsoleKey.F8 || key.ConsoleKey == ConsoleKey.F9 || key.ConsoleKey == ConsoleKey.F10 || key.ConsoleKey == ConsoleKey.F11 || key.ConsoleKey == ConsoleKey.F12 || key.ConsoleKey == ConsoleKey.F13 || key.ConsoleKey == ConsoleKey.F14 || key.ConsoleKey == ConsoleKey.F15;
        }

        /// <summary>
        /// Keys for which FormatGesture uses the Mac menu character.
        /// </summary>
        private static bool HasMacMenuCharacter(KeyboardKey key)
        {
            return !ShortcutPalette.IsFunctionKey(key) && key.ConsoleKey != ConsoleKey.Home && key.ConsoleKey != ConsoleKey.End && key.ConsoleKey != ConsoleKey.PageDown && key.ConsoleKey != ConsoleKey.PageUp && key.ConsoleKey != ConsoleKey.Spacebar;
        }

        /// <summary>
        /// Re-runs Filter with an empty string on the open palette, without changing the filter
        /// entry's text; it does nothing when no palette is open.
        /// </summary>
        public static void Refresh()
        {
            if (ShortcutPalette.instance != null)
            {
                ShortcutPalette.instance.Filter("");
            }
        }

        /// <summary>
        /// Returns null when no row is selected; the capture-path callers run only while one is.
        /// </summary>
        private AppCommand GetSelectedCommand()
        {
            if (selectedItem == null)
            {
                return null;
            }
            return selectedItem.Command;
        }

        /// <summary>
        /// Focus is set after a 200 ms delay rather than immediately.
        /// </summary>
        public void FocusFilter()
        {
            UiDispatcher.RunAfter(200, delegate ()
            {
                filterEntry.SetFocus();
                return false;
            });
        }

        private static readonly ILogger log = LogManager.GetLogger(Decode("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4jMVTR%96\n\u0008\u0008\u001C\u0001\u001FöþâÛðÈÙÆÔ®", "Kõ53!"));

        /// <summary>
        /// Modifier symbols used by FormatGesture: a single symbol character on Mac and decoded
        /// text elsewhere.
        /// </summary>
        private static readonly string commandSymbol = PlatformInfo.IsMac ? ((char)8984).ToString() : Decode("mXX", "d%ë¸¢@,\"o");

        private static readonly string optionSymbol = PlatformInfo.IsMac ? ((char)8997).ToString() : Decode("\u008A¾\u00AD", "");

        private static readonly string shiftSymbol = PlatformInfo.IsMac ? ((char)8679).ToString() : Decode("fT*,%", "Î\u008A`{\r©");

        private static readonly string controlSymbol = PlatformInfo.IsMac ? ((char)8963).ToString() : Decode("", "ï¬Gð");

        private static readonly string separator = PlatformInfo.IsMac ? "" : Decode("ÿ", "");

        /// <summary>
        /// Width of the right-hand shortcut column that ShortcutItem.Draw reserves in each row.
        /// </summary>
        private static readonly int shortcutColumnWidth = PlatformInfo.IsMac ? 110 : 170;

        /// <summary>
        /// One list row: a category header or no-match message when command is null, otherwise a
        /// command with its current shortcut text.
        /// </summary>
        private class ShortcutItem : PaletteListItem
        {
            private string text;

            private string shortcutText;

            private AppCommand command;

            private bool isSelected;

            private ShortcutPalette palette;

            public AppCommand Command
            {
                get
                {
                    return command;
                }
            }

            /// <summary>
            /// The setter redraws the list only when the value actually changes.
            /// </summary>
            public bool IsSelected
            {
                get
                {
                    return isSelected;
                }
                set
                {
                    if (isSelected == value)
                    {
                        return;
                    }
                    isSelected = value;
                    this.ParentCanvas.QueueDraw();
                }
            }

            /// <summary>
            /// Computes the initial shortcut text right away; for rows without a command,
            /// UpdateShortcut does nothing.
            /// </summary>
            public ShortcutItem(ShortcutPalette palette, CommandListView list, string text, AppCommand command) : base(list, 20, 20)
            {
                this.palette = palette;
                this.text = text;
                this.command = command;
                this.UpdateShortcut(this.command);
            }

            /// <summary>
            /// Shows the first key gesture in the command's bindings, or no shortcut text when
            /// there is none; a null command leaves the row unchanged.
            /// </summary>
            public void UpdateShortcut(AppCommand command)
            {
                if (command != null)
                {
                    KeyGesture gesture = null;
                    foreach (IInputBinding binding in command.InputBindings)
                    {
                        if (binding is KeyGesture)
                        {
                            gesture = (binding as KeyGesture);
                            break;
                        }
                    }
                    if (gesture != null)
                    {
                        this.shortcutText = ShortcutPalette.FormatGesture(gesture);
                    }
                    else
                    {
                        this.shortcutText = null;
                    }
                    this.ParentCanvas.QueueDraw();
                }
            }

            /// <summary>
            /// Fills a selected command row with the accent color, outlines the last assigned row
            /// with a faint accent border inset by one pixel, and draws the label vertically
            /// centered, bold for rows without a command. It then draws a vertical divider and the
            /// centered shortcut text in the right column; shortcuts of non-customizable commands
            /// use the secondary text color.
            /// </summary>
            public override void Draw(Context context, Rectangle bounds, bool highlighted)
            {
                bool selected = this.IsSelected && this.command != null;
                // The outline is suppressed while the same row is selected, so the fill and the
                // border never overlap.
                bool lastAssigned = !selected && this.palette.lastAssignedItem == this;
                if (selected)
                {
                    context.Rectangle(new Rectangle(0.0, bounds.Y, bounds.Right, bounds.Height));
                    context.SetColor(ThemeColors.Accent);
                    context.Fill();
                }
                if (lastAssigned)
                {
                    context.Rectangle(new Rectangle(1.0, bounds.Y + 1.0, bounds.Right - 2.0, bounds.Height - 2.0));
                    context.SetColor(DrawingHelpers.WithAlpha(ThemeColors.Accent, 0.3));
                    context.Stroke();
                }
                using (TextLayout layout = new TextLayout(this.ParentCanvas))
                {
                    layout.Text = this.text;
                    if (this.command == null)
                    {
                        layout.Font = layout.Font.WithWeight(FontWeight.Bold);
                    }
                    context.SetColor(selected ? ThemeColors.SelectedText : ThemeColors.Text);
                    double height = layout.GetSize().Height;
                    layout.Height = height;
                    context.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - height) / 2.0);
                }
                // bounds is reused for the shortcut column, whose left edge sits
                // shortcutColumnWidth from the right: a 600-wide row starting at 0 gives a column
                // from 430 to 600 when not on Mac.
                bounds.X = bounds.Right - ShortcutPalette.shortcutColumnWidth;
                bounds.Width = ShortcutPalette.shortcutColumnWidth;
                context.MoveTo(bounds.Left, bounds.Top);
                context.LineTo(bounds.Left, bounds.Bottom);
                context.SetColor(ThemeColors.SecondaryText);
                context.Stroke();
                if (this.command != null && this.shortcutText != null)
                {
                    context.SetColor(this.command.IsCustomizable ? (selected ? ThemeColors.SelectedShortcutText : ThemeColors.Text) : ThemeColors.SecondaryText);
                    DrawingHelpers.DrawCenteredText(context, this.ParentCanvas, bounds, this.shortcutText, 14.0);
                }
            }

            /// <summary>
            /// Activating a row without a command ends any capture, because SelectItem(null) calls
            /// CancelSelection.
            /// </summary>
            public override void OnActivated()
            {
                base.OnActivated();
                if (this.command != null)
                {
                    this.palette.SelectItem(this);
                    return;
                }
                this.palette.SelectItem(null);
            }
        }
    }
}
