/*
 * Builds a vertical panel that lists commands grouped by category, lets the user filter them, and
 * records a keyboard shortcut for the selected command. Rebuilding the list
 * (_x_xx__x_x___xx_x__x___) creates a bold header CommandRow for each category, adds child rows
 * for matching commands, and fills _rowsByCommand so those rows can be refreshed later. Clicking a
 * command row calls SelectRow, which shows the instruction and description labels and subscribes
 * OnKeyPressed to the static key-press event on _xx_xxxx_x_xxxxxxx___x. ValidateBinding then
 * checks the next key press and AssignBinding stores it, or RemoveBindings clears bindings on
 * Backspace/Delete. _xx___xxxxx__xx__x____xx undoes the selection and unsubscribes, and the static
 * _instance lets ____xx__x_x_________xx_x rebuild the open panel until its window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.__x___x__x_xxxxxx___x_x__;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using Xwt;
using WelreLio.__xxxxxxxxx___x___x_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._unsorted_x_xxxxxx___x___x_xx_xx._Utilities;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._unsorted_x_xxxxxx___x___x_xx_xx._WelreLioCommon;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx {
    /// <summary>Command list</summary>
    public class ___x__xx__xx__xx__xxx_xx : VBox {

        #region Declarations

        private static readonly ILogger Log = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Unscramble("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082øß¸ª\u00A0·¯\u0080¸\u009A\u0096s|lciWh]W45!9", "ÚÔõ\u0096SZ\u0016|ð"));

        /// <summary>
        /// Maps each command currently shown to its row. It is cleared and refilled on every
        /// rebuild, so commands hidden by the filter have no entry and RemoveBindings skips
        /// refreshing them.
        /// </summary>
        private readonly Dictionary<________x__x_x_x_xx__x_, CommandRow> _rowsByCommand = new Dictionary<________x__x_x_x_xx__x_, CommandRow>();
        /// <summary>
        /// Sentinel compared against ValidateBinding's result: it means the binding may be
        /// assigned. Any string other than the two sentinels is an error message to show.
        /// </summary>
        private string _successResult = Unscramble("", "");
        /// <summary>
        /// Sentinel meaning a conflict dialog already dealt with the key press, so nothing is
        /// assigned and no error is shown.
        /// </summary>
        private string _handledResult = Unscramble("", "");

        /// <summary>
        /// Row whose command receives the next key press. It is null when nothing is selected, and
        /// OnKeyPressed then ignores keys.
        /// </summary>
        private CommandRow _selectedRow;
        /// <summary>
        /// Row most recently given a shortcut. CommandRow's draw method outlines it while it isn't
        /// selected.
        /// </summary>
        private CommandRow _lastEditedRow;
        /// <summary>
        /// List widget that receives header and command rows on every rebuild and sits inside
        /// _scrollView.
        /// </summary>
        private _x____x_xx__xx___xxx_x__ _commandList;

        /// <summary>
        /// Fixed height of the scroll view holding the list.
        /// </summary>
        private const int ListHeight = 390;
        /// <summary>
        /// Height reserved for the word-wrapped description label.
        /// </summary>
        private const int HintHeight = 40;
        /// <summary>
        /// Margin used around labels, toolbar and list frame.
        /// </summary>
        private const double Spacing = 15;

        private readonly ScrollView _scrollView;
        private readonly Label _instructionLabel;
        private readonly Label _errorLabel;
        private readonly Label _descriptionLabel;
        private readonly Button _collapseButton;
        private readonly Button _expandButton;
        private readonly ___x_xx__xxxxxxxxx__xx_ _filterEntry;

        /// <summary>
        /// Most recently constructed panel, reset to null when its window closes; the static
        /// refresh method reads it.
        /// </summary>
        private static ___x__xx__xx__xx__xxx_xx _instance;

        #endregion

        #region Construction

        /// <summary>
        /// Packs, top to bottom, the instruction label, error label, description label, bordered
        /// list and toolbar, then fills the list with no filter. It hooks the window's Closed event
        /// so the panel later deselects and clears _instance.
        /// </summary>
        public ___x__xx__xx__xx__xxx_xx(__x____xxx_xx____xxx_x__ window)
        {
            _instance = this;

            _instructionLabel = new _xxx__xxx__x_xx_xx_x {
                TextColor = _x__x_xx__xxx_x_xx___.___x______xxxxxx_xx_x__,
                TextAlignment = Alignment.Center,
                MarginTop = Spacing
            };
            PackStart(_instructionLabel);

            // Starts invisible; SelectRow sets its text and makes it visible.
            _instructionLabel.Opacity = 0;

            _errorLabel = new _xxx__xxx__x_xx_xx_x("") {
                TextColor = _x__x_xx__xxx_x_xx___._x_____xxx__x_x_xx___,
                TextAlignment = Alignment.Center
            };
            PackStart(_errorLabel);

            // Stays invisible until ShowError sets text and opacity.
            _errorLabel.Opacity = 0;

            var toolbar = new HBox {
                MarginLeft = Spacing,
                MarginRight = Spacing
            };

            _collapseButton = new __xxx_____x___x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "\u0003NùE]"), 0, false)) { VerticalPlacement = WidgetPlacement.Center };
            // Both toolbar buttons first drop the current selection, then call a method on the
            // list.
            _collapseButton.Clicked += (sender, e) => {_xx___xxxxx__xx__x____xx(); _commandList._x_x__xx_x__x____xx_xx();};

            _expandButton = new __xxx_____x___x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ª\u009C\u009Dhdu7pUKSY1/?;:\u0015C7\u0014îåñçíÀíßÖ", "^þõ\u009Bªè\u0097é\nE"), 0, false)) { VerticalPlacement = WidgetPlacement.Center };
            // Same pattern with a different list method; a rebuild with an empty filter calls this
            // method too.
            _expandButton.Clicked += (sender, e) => {_xx___xxxxx__xx__x____xx(); _commandList._xx_x___x_______xxx__x__();};

            _filterEntry = new ___x_xx__xxxxxxxxx__xx_(_xxxxx____x__x____x_xxxx.Search, true, false, true) {
                WidthRequest = 200,
                VerticalPlacement = WidgetPlacement.Center,
                _xx__xxxx_xx_x__x__x_x_x = _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("#\u0007\u0014\u0010ìí¿ÈíÃËÑÉ§§³²\u00ADË¿\u0096\u009BpjxTqHART%;", "µþmE"), 0, false),
                MarginRight = Spacing
            };
            // Drops the selection, then returns keyboard focus to the entry.
            _filterEntry.__x__x__xxx_xxx_xx_xx_xx += (sender, e) => {
                _xx___xxxxx__xx__x____xx();

                _filterEntry.SetFocus();
            };

            // Counts text changes whose delayed callback hasn't run yet. The closures below
            // capture it so that only the last change in a burst triggers a rebuild.
            var pendingFilters = 0;
            _filterEntry._x_xxx_x_xxxx_x__x_x_x += (sender, e) => {
                pendingFilters++;

                // Each change schedules a callback after 500, and earlier callbacks see a nonzero
                // count and do nothing. Example: three quick changes raise the count to 3; the
                // first two callbacks lower it to 2 and 1, and only the third, reaching 0,
                // rebuilds.
                _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(500, () => {
                    pendingFilters--;

                    if (pendingFilters == 0) {
                        try {
                            // Rebuilds using the entry's text at callback time.
                            // ObjectDisposedException is swallowed because the entry may be
                            // disposed before the delayed callback runs.
                            _x_xx__x_x___xx_x__x___(_filterEntry.__xx______x____xx_xx_x__);
                        } catch (ObjectDisposedException) {
                        }
                    }

                    return false;
                });
            };

            toolbar.PackStart(_filterEntry);
            toolbar.PackStart(_collapseButton);
            toolbar.PackStart(_expandButton);

            // Icon-style toolbar button that opens a menu built by _xx_xxxx_x_xxxxxxx___x; packed
            // at the toolbar's end.
            var menuButton = new _x___xxx____xxxx__x_x__x(Unscramble("", "EÈ4\u008A>µðÄI"), Unscramble("", ""))
            {
                ExpandHorizontal = false,
                ___x______xxxx_xx_xxx_ = false,
                _x_xx___x_x_____xx_x_x__ = true,
                MinWidth = 24,
                MinHeight = 24,
                VerticalPlacement = WidgetPlacement.Center
            };
            toolbar.PackEnd(menuButton);
            menuButton._xx__xxxx_xxx_x_xxxx__x += (sender, e) =>
            {
                // Opening the menu also ends any pending shortcut capture.
                _xx___xxxxx__xx__x____xx();

                var menu = _xx_xxxx_x_xxxxxxx___x._x___xxxxxxxxxx______xx(menuButton);

                // On Windows a button property is set while the menu is open and cleared again
                // from the menu's Closed event.
                if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows) {
                    menuButton.___x______xxxx_xx_xxx_ = true;
                    menu.Closed += (menuSender, menuArgs) => menuButton.___x______xxxx_xx_xxx_ = false;
                }
            };

            // Shows the selected command's description, wrapped by word. It starts invisible, like
            // the instruction label.
            _descriptionLabel = new _xxx__xxx__x_xx_xx_x(_x_xxxx____xxx_x__x_x__x.GetText(Unscramble("øª«½·¸È½\u0086\u009Eeoc}qEHG\u0015\t,)51\u0004\u001E\u0017*óçâæé", "Ó\u0008À \u0090Q9íQõë"), 1, false)) {
                TextColor = _x__x_xx__xxx_x_xx___.SecondaryText,
                TextAlignment = Alignment.Center,
                MarginLeft = Spacing,
                MarginRight = Spacing,
                Wrap = WrapMode.Word,
                HeightRequest = HintHeight
            };
            _descriptionLabel.Opacity = 0;
            PackStart(_descriptionLabel);

            _commandList = new _x____x_xx__xx___xxx_x__();

            var listFrame = new VBox {
                MarginLeft = Spacing,
                MarginRight = Spacing,
                MarginBottom = Spacing
            };
            // The frame's background shows through the scroll view's margin of 1 set below, giving
            // the list a separator-coloured border.
            listFrame.BackgroundColor = _x__x_xx__xxx_x_xx___.Separator;
            PackStart(listFrame);

            _scrollView = new _xx_xx_xxx_xxx___xxx__x_ { CanGetFocus = false };
            _scrollView.Margin = 1;
            _scrollView.Content = _commandList;
            _scrollView.HorizontalScrollPolicy = global::Xwt.ScrollPolicy.Never;
            // The vertical scrollbar is always shown and the horizontal one never, at the fixed
            // ListHeight.
            _scrollView.VerticalScrollPolicy = global::Xwt.ScrollPolicy.Always;
            _scrollView.HeightRequest = ListHeight;
            // When the list reports a bottom coordinate above the visible area's bottom, the view
            // scrolls up so that coordinate becomes the new bottom edge. Example: a visible rect
            // with height 390 and bottom 890, given bottom 700, scrolls to y 310.
            _commandList._x_x__x_x____xxxx__x_x += (sender, bottom) =>
			{
				if (_scrollView.VisibleRect.Bottom > bottom)
				{
					_scrollView.ScrollToPoint(new global::Xwt.Point(0, bottom - _scrollView.VisibleRect.Height));
				}
			};

            listFrame.PackStart(_scrollView);

            // Packed after the list, so the toolbar sits below it.
            PackStart(toolbar);

            window.Closed += OnWindowClosed;

            // Initial build with an empty filter, which matches every listable command.
            _x_xx__x_x___xx_x__x___("");

            WidthRequest = 1;

        }

        #endregion

        #region Event & Actions

        /// <summary>
        /// XORs each character of text with a mask derived from key. The seed is the sum of key's
        /// first four characters cast to char, and character i uses (seed + 7*i) % 255, so every
        /// mask lies in 0 to 254. Example with seed 250: i=0 uses 250, i=1 uses 2 (257 % 255).
        /// Applying the same key twice returns the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// True while a command row is selected and waiting for a key.
        /// </summary>
        public bool _xxxxx_xxx____x___x__x_x { get { return _selectedRow != null; } }

        /// <summary>
        /// Replaces the selection. A non-null row is highlighted, the key handler is attached, and
        /// the labels show instructions and the command's description; a null row behaves like a
        /// full deselect.
        /// </summary>
        private void SelectRow(CommandRow row)
        {
            HideError();

            if(_selectedRow != null)
                _selectedRow.IsSelected = false;

            _selectedRow = row;

            if (_selectedRow != null) {
                _selectedRow.IsSelected = true;

                // Subscribes only while the event has no handlers, so selecting another row
                // doesn't attach OnKeyPressed twice; the deselect method removes it.
                if(_xx_xxxx_x_xxxxxxx___x._xx_xxx___x___xx_____x__ == null)
                    _xx_xxxx_x_xxxxxxx___x._xx_xxx___x___xx_____x__ += OnKeyPressed;

                // Sets a flag on the filter entry while a row is selected; the deselect method
                // resets it.
                _filterEntry.___xx___xx__xxxxxxxxx__x = true;

                // The instruction text depends on the command's flag. OnKeyPressed uses the same
                // flag to decide whether a shortcut may be recorded at all.
                if (_selectedRow.Command.___xxxx__xxx__xx____x_xx) {
                    _instructionLabel.Text = _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", ":Ç'®W¿kàHûtu\u0088Ùý"), 0, false);
                }
                else {
                    _instructionLabel.Text = _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÔþÿÉÃÔ\u0094\u0091ºª°¸\u0096\u008E\u009C\u009Ad{!]x]I]X2#\u001D=3\u0011\u001E\u0012\r\u000BÅìúõÍÝòÒý\u00AD\u00AD½½\u0084\u008C", ""), 0, false);
                }

                _instructionLabel.Opacity = 1;
                _descriptionLabel.Opacity = 1;
                // Description text comes from __x____xxxxx_xx___x_xx__, the same text the filter
                // searches.
                _descriptionLabel.Text = __x____xxxxx_xx___x_xx__(row.Command);
            }
            else {
                _xx___xxxxx__xx__x____xx();
            }
        }

        /// <summary>
        /// Handles a key press while a row is selected. Escape cancels, Backspace/Delete clears
        /// bindings, and any other key is validated and possibly assigned; each of these paths
        /// flags the event args.
        /// </summary>
        private void OnKeyPressed(object sender, ___xxx_x____x_xx_xx__x_x e)
        {
            if (_selectedRow == null)
                return;

            // Escape with no modifiers cancels the selection without changing bindings.
            if (e.__xx_xx_x_x_______x_xx_x.ConsoleKey == ConsoleKey.Escape
                && e._x_xx___xx__xx__xx_x_x__ == 0) {
                _xx___xxxxx__xx__x____xx();
                e._x__xxx__xxxxx_xx_x_xx_x = true;
                return;
            }

            // Commands whose flag is false reject every other key with an error and keep their
            // bindings.
            if (!_selectedRow.Command.___xxxx__xxx__xx____x_xx) {
                ShowError(_x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\t=:\u000E\u0006\u0017Y.÷éõÿÓÍÁÕØ·å\u0099¼\u0099\u0085\u0081\u0094\u008E`XzvRSM@H\0+?60\u0012/\u00118êèþðûÁ", ""), 0, false));
                e._x__xxx__xxxxx_xx_x_xx_x = true;
                return;
            }

            // Backspace or Delete with no modifiers clears the selected command's keyboard
            // bindings instead of being recorded as a shortcut.
            if ((e.__xx_xx_x_x_______x_xx_x.ConsoleKey == ConsoleKey.Backspace
                || e.__xx_xx_x_x_______x_xx_x.ConsoleKey == ConsoleKey.Delete)
                && e._x_xx___xx__xx__xx_x_x__ == 0) {
                RemoveBindings(GetSelectedCommand(), false);
                _xx___xxxxx__xx__x____xx();
                HideError();
                e._x__xxx__xxxxx_xx_x_xx_x = true;
                return;
            }

            // Any other key, with its modifiers, becomes the candidate binding.
            var binding = new CommandedKeyBinding(e._x_xx___xx__xx__xx_x_x__, e.__xx_xx_x_x_______x_xx_x);

            HideError();

            var result = ValidateBinding(binding);

            // Only the success sentinel leads to assignment and deselection; a non-sentinel result
            // is an error and the row stays selected for another try.
            if (result != _successResult && result != _handledResult)
                ShowError(result);
            else if (result == _successResult) {
                AssignBinding(binding);
                _xx___xxxxx__xx__x____xx();
            }

            e._x__xxx__xxxxx_xx_x_xx_x = true;
        }

        /// <summary>
        /// Returns an error message, or one of the two sentinels. Rule checks come first, then a
        /// scan of every command for the same key and modifiers.
        /// </summary>
        private string ValidateBinding(CommandedKeyBinding binding) {
            // A key without modifiers is accepted only if it is F1 to F15: plain A is rejected,
            // plain F5 passes.
            if (binding._____xxxx_x______x_xx__x == 0 && !IsFunctionKey(binding._x_xxx_xx__x__x_xx__x___))
                return _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÒôÅÇÝÞî\u0097¼°º\u0086\u0098\u0094\u0096cb};WFSSW^4)\u00194\u0006\0\u0016\u001E\u001B÷ÛòèÏÁÁÑ", "ºI9Yr$\u001EA\u00ADÂ"), 0, false);

            // Shift alone with a single letter or digit is rejected, e.g. Shift+A. Shift+F2
            // (two-character string), Ctrl+A and Shift+Ctrl+A all get past this check.
            if (char.IsLetterOrDigit(binding._x_xxx_xx__x__x_xx__x___.ConfigurationString, 0) && binding._x_xxx_xx__x__x_xx__x___.ConfigurationString.Length == 1 && binding._____xxxx_x______x_xx__x == KeyboardKeyModifiers.Shift)
                return _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("F`q{qB\u0002cH$.*$8\n\u0008\u0017\n®ÌëìþÌËÃÜþ¢©½¯\u008B\u0086\u009E\u0096\u0092KbprD@UEi$>=3\u000F\u000F", "ø¹\u008F¿èï2"), 0, false);

            // Looks for a keyboard binding equal in key and modifiers, skipping commands whose
            // identifier equals the selected one's. The first conflict found ends the scan.
            foreach (var command in _xx_xxxx_x_xxxxxxx___x._x_____x_xx_xx_xx_xx__xx)
                foreach (IInputBinding input in command.___xxxxx_x__x___x__x_x_) {
                    var existing = input as CommandedKeyBinding;

                    if (existing == null || existing._x_xxx_xx__x__x_xx__x___ != binding._x_xxx_xx__x__x_xx__x___ || existing._____xxxx_x______x_xx__x != binding._____xxxx_x______x_xx__x || command._xxx_x_x_xxxxxx____x_x == GetSelectedCommand()._xxx_x_x_xxxxxx____x_x) continue;

                    // If the conflicting command's flag allows editing, a dialog with two button
                    // labels asks. When its returned string matches, that command's keyboard
                    // bindings are removed and the new binding counts as success.
                    if (command.___xxxx__xxx__xx____x_xx) {
                        if (__x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
                                _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "ïó\u009D¥"), 0, false),
                                _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("ÁåòöÎÏ\u0081æÏ¡\u00AD·«\u0085\u0089\u008D\u0090\u008F*@w`BHOGX\u0001#?<6\u0008\n=\u0015×úõÀÿ×ÂÚÔ¦", "\u000EÔÛÆöwP?!Ñ\u0016\u000C"), new[] { __x_x_x____x_x_xx__x__x(command) + Unscramble("òçÀ", "#þêÅÑ") + _____xx____x_xxx_x___xx_(command) }),
                                new[] {
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "Íõ\u0082\u0095\u0091xy¾>HÞ¥ý"), 0, false),
                                    _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("þ¶¾¥·±È®\u0095\u0095`o}", "Él\u001BkíÒ\u001CÁ\u009D²"), 0, false)
                                }) == Unscramble("", "§£]*Ñ\u0092cC")) {
                            RemoveBindings(command, true);
                            return _successResult;
                        }
                    }
                    else {
                        // Otherwise only a message naming the conflicting command's category and
                        // title is shown.
                        __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_._xx_xx_x_xxx_x__x_xx__x(
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("\u00151>\n\u0002\u0013UÉìéõñÄÞ×ø¨¦«¿³\u0083\u0098Ü\u00ADh|cs", "Öàæ²U"), 0, false),
                            _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "\u0080|ÏþqAcº"), new[] { __x_x_x____x_x_xx__x__x(command) + Unscramble("\u009Büé", "\u0091\u0011ê.X15&") + _____xx____x_xxx_x___xx_(command) }));
                    }

                    // Reached after any conflict not resolved by removal, including a declined
                    // dialog, so the caller neither assigns nor shows an error.
                    return _handledResult;
                }

            // No conflicting binding exists.
            return _successResult;
        }

        /// <summary>
        /// Makes binding the selected command's only input. All existing inputs are removed, not
        /// just keyboard ones, then a fresh binding with the same modifiers and key is added.
        /// </summary>
        private void AssignBinding(CommandedKeyBinding binding)
        {
            ________x__x_x_x_xx__x_ command = _selectedRow.Command;

            // Iterates over a ToArray copy so that Remove can change the collection during the
            // loop.
            foreach (IInputBinding input in command.___xxxxx_x__x___x__x_x_.ToArray())
                if (binding != null)
                    command.___xxxxx_x__x___x__x_x_.Remove(input);

            var newBinding = new CommandedKeyBinding(binding._____xxxx_x______x_xx__x, binding._x_xxx_xx__x__x_xx__x___);

            command.___xxxxx_x__x___x__x_x_.Add(newBinding);
            
            // Both calls on _xx_xxxx_x_xxxxxxx___x follow each change of bindings, here and in
            // RemoveBindings.
            _xx_xxxx_x_xxxxxxx___x.__x_xxxxxxx_xxxxx____x_();
            _xx_xxxx_x_xxxxxxx___x.__xx__x__xxx_x_x_x______();

            _selectedRow.UpdateShortcut(command);
            // Remembered so the row keeps an outline after it is deselected.
            _lastEditedRow = _selectedRow;
        }

        /// <summary>
        /// Removes only CommandedKeyBinding inputs and keeps other input kinds. isOtherCommand
        /// picks the given command (a conflict found in ValidateBinding); otherwise the selected
        /// command is used and the argument is ignored.
        /// </summary>
        private void RemoveBindings(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ command, bool isOtherCommand)
        {
            WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ target = isOtherCommand ? command : GetSelectedCommand();

            foreach (var input in target.___xxxxx_x__x___x__x_x_.ToArray())
                if (input is CommandedKeyBinding)
                    target.___xxxxx_x__x___x__x_x_.Remove(input);

            _xx_xxxx_x_xxxxxxx___x.__x_xxxxxxx_xxxxx____x_();
            _xx_xxxx_x_xxxxxxx___x.__xx__x__xxx_x_x_x______();

            // Another command's row is refreshed only if the current filter shows it, while the
            // selected row always exists.
            if (isOtherCommand) {
                if(_rowsByCommand.ContainsKey(target))
                    _rowsByCommand[target].UpdateShortcut(target);
            }
            else
                _selectedRow.UpdateShortcut(target);
        }

        /// <summary>
        /// Clears the selection and detaches OnKeyPressed, hides the instruction, description and
        /// error labels, and resets the filter entry flag. Each step also works when nothing is
        /// selected; removing a handler that isn't attached has no effect.
        /// </summary>
        public void _xx___xxxxx__xx__x____xx()
        {
            if(_selectedRow != null)
                _selectedRow.IsSelected = false;

            _selectedRow = null;

            _xx_xxxx_x_xxxxxxx___x._xx_xxx___x___xx_____x__ -= OnKeyPressed;

            _instructionLabel.Opacity = 0;
            _descriptionLabel.Opacity = 0;
            HideError();
            _filterEntry.___xx___xx__xxxxxxxxx__x = false;
        }

        /// <summary>
        /// Error text stays until HideError, which runs on every selection change, key press and
        /// deselect.
        /// </summary>
        private void ShowError(string message)
        {
            _errorLabel.Text = message;
            _errorLabel.Opacity = 1;
        }

        private void HideError()
        {
            _errorLabel.Opacity = 0;
        }

        /// <summary>
        /// Builds display text from the modifiers in the fixed order Alt, Shift, Command, Control,
        /// each followed by Separator, then the key. On macOS Separator is empty and the key uses
        /// its menu character where one applies, so Shift+Command+K gives ⇧⌘ followed by K's menu
        /// character. Elsewhere the key's ConfigurationString is used, and a null binding gives "".
        /// </summary>
        public static string _x_x_x_xxxx__xxx_x___xxx(CommandedKeyBinding binding)
        {
            if (binding == null)
                return "";

            var text = "";

            if (binding._____xxxx_x______x_xx__x.HasFlag(KeyboardKeyModifiers.Alt))
                text += AltText + Separator;

            if (binding._____xxxx_x______x_xx__x.HasFlag(KeyboardKeyModifiers.Shift))
                text += ShiftText + Separator;

            if (binding._____xxxx_x______x_xx__x.HasFlag(KeyboardKeyModifiers.Command))
                text += CommandText + Separator;

            if (binding._____xxxx_x______x_xx__x.HasFlag(KeyboardKeyModifiers.Control))
                text += ControlText + Separator;

            return text + (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs && HasMacMenuCharacter(binding._x_xxx_xx__x__x_xx__x___) ? binding._x_xxx_xx__x__x_xx__x___.MacMenuCharacter.ToString() : binding._x_xxx_xx__x__x_xx__x___.ConfigurationString);
        }

        /// <summary>
        /// Deselects so the key handler is detached, and clears the static reference so later
        /// refresh calls do nothing.
        /// </summary>
        private void OnWindowClosed(object sender, EventArgs e)
        {
            _xx___xxxxx__xx__x____xx();

            _instance = null;
        }

        /// <summary>
        /// Category used for grouping: the text before the identifier's first dot, passed through
        /// GetText. An identifier "Edit.Copy" splits into "Edit" and "Copy" and uses "Edit"; with
        /// no dot, the whole identifier is used.
        /// </summary>
        public static string __x_x_x____x_x_xx__x__x(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ command)
        {
            var parts = command._xxx_x_x_xxxxxx____x_x.Split(new[] { '.' }, 2);

            return _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("", "") + parts[0], 0, false);
        }

        /// <summary>
        /// Title shown in the row and used for sorting and filtering: the text GetText returns at
        /// index 0 with six substrings removed.
        /// </summary>
        public static string _____xx____x_xxx_x___xx_(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ command)
        {
            return _x_xxxx____xxx_x__x_x__x.GetText(command.___x_xx_xx_x_x_xx____, 0, false).Replace(Unscramble("ÐÕ\u00856p6;", "üim\u001D,ÛSºÄ"), "").Replace(Unscramble("Ò\u00821u/", "\u0085æö\u008F>"), "").Replace(Unscramble("", "¤¤>\u001C>K\u008E[E"), "").Replace(Unscramble("\u0016Ft6", ""), "").Replace(Unscramble("\u009E¸ú¬úÿ", "jü|Ø\u0091ë®äWY"), "").Replace(Unscramble(",n\u0018L", "ËYø9§ñõÞ@\u008B"), "");
        }

        /// <summary>
        /// Description shown under the instructions and searched by the filter: the same lookup at
        /// index 1 with its own six substrings removed.
        /// </summary>
        public static string __x____xxxxx_xx___x_xx__(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ command)
        {
            return _x_xxxx____xxx_x__x_x__x.GetText(command.___x_xx_xx_x_x_xx____, 1, false).Replace(Unscramble("\u0096\u009F¿û¯ûÀ", "t(oªk\u0019À'\u0083M"), "").Replace(Unscramble("J\nH\u0002¦", "Ô\u0008W6u\u008C:"), "").Replace(Unscramble("³¸Ú\u0098Ò\u0094", "0â¾ÁS\\T"), "").Replace(Unscramble("\u0006V\u0004F", "\nZ\u0005¼\u0018"), "").Replace(Unscramble("\u0013C\u000F;ot", "ÒK¿SìÛ?\u0019æo"), "").Replace(Unscramble("Ì\u008E¸ì", "µ\u008CS\"fÈ½\n¥\u009D1Àn°\u0086"), "");
        }

        /// <summary>
        /// Only F1 to F15 count; F16 and above do not.
        /// </summary>
        private static bool IsFunctionKey(KeyboardKey key)
        {
            return key.ConsoleKey == global::System.ConsoleKey.F1 || key.ConsoleKey == global::System.ConsoleKey.F2 || key.ConsoleKey == global::System.ConsoleKey.F3 || key.ConsoleKey == global::System.ConsoleKey.F4 || key.ConsoleKey == global::System.ConsoleKey.F5 || key.ConsoleKey == global::System.ConsoleKey.F6 || key.ConsoleKey == global::System.ConsoleKey.F7 || key.ConsoleKey == global::System.ConsoleKey.F8 || key.ConsoleKey == global::System.ConsoleKey.F9 || key.ConsoleKey == global::System.ConsoleKey.F10 || key.ConsoleKey == global::System.ConsoleKey.F11 || key.ConsoleKey == global::System.ConsoleKey.F12 || key.ConsoleKey == global::System.ConsoleKey.F13 || key.ConsoleKey == global::System.ConsoleKey.F14 || key.ConsoleKey == global::System.ConsoleKey.F15;
        }

        /// <summary>
        /// Keys drawn with their Mac menu character: everything except function keys, Home, End,
        /// PageUp, PageDown and Spacebar, which keep their ConfigurationString.
        /// </summary>
        private static bool HasMacMenuCharacter(KeyboardKey key)
        {
            return !IsFunctionKey(key) && key.ConsoleKey != global::System.ConsoleKey.Home && key.ConsoleKey != global::System.ConsoleKey.End && key.ConsoleKey != global::System.ConsoleKey.PageDown && key.ConsoleKey != global::System.ConsoleKey.PageUp && key.ConsoleKey != global::System.ConsoleKey.Spacebar;
        }

        /// <summary>
        /// Lets other code rebuild the open panel with an empty filter; it does nothing when no
        /// panel exists.
        /// </summary>
        public static void ____xx__x_x_________xx_x()
        {
            if(_instance != null)
                _instance._x_xx__x_x___xx_x__x___("");
        }

        /// <summary>
        /// Null when nothing is selected.
        /// </summary>
        private WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ GetSelectedCommand()
        {
            if (_selectedRow == null)
                return null;

            return _selectedRow.Command;
        }

        /// <summary>
        /// Focuses the filter entry after a delay of 200.
        /// </summary>
        public void _x_x_xx_x__xx___xx____xx()
        {
            _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(200, () => { _filterEntry.SetFocus (); return false; });
        }

        #endregion

        #region Fields / Properties / Types

        /// <summary>
        /// Modifier labels: a symbol on macOS, text elsewhere.
        /// </summary>
        private static readonly string CommandText = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? '⌘'.ToString() : Unscramble("\n=3", "");
        private static readonly string AltText = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? '⌥'.ToString() : Unscramble("Õ÷Ö", "¾ ¢\u0013lp");
        private static readonly string ShiftText = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? '⇧'.ToString() : Unscramble("ÄöÌÊÇ", "");
        private static readonly string ControlText = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? '⌃'.ToString() : Unscramble("n@I.", "×ëÒ\u0096ù\"");

        private static readonly string Separator = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? "" : Unscramble("Û", "UæQcÍ");

        /// <summary>
        /// Width of the right-hand shortcut column: 110 on macOS, 170 elsewhere.
        /// </summary>
        private static readonly int ShortcutColumnWidth = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? 110 : 170;

        /// <summary>
        /// One line of the list: either a header or message row (null command, drawn bold, never
        /// selected) or a command row with its shortcut text in a right column. It calls back into
        /// its owner on click and reads the owner's _lastEditedRow while drawing.
        /// </summary>
        private class CommandRow : __xx____x_____xxx____x_x {
            private string _title;
            private string _shortcutText;
            private WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ _command;
            private bool _isSelected;
            private ___x__xx__xx__xx__xxx_xx _owner;

            public WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ Command {
                get { return _command; }
            }

            public bool IsSelected {
                get { return _isSelected; }
                // Redraws only when the value actually changes.
                set {
                    if (_isSelected == value)
                        return;

                    _isSelected = value;
                    _xxxxx___xx_xx____x_x__.QueueDraw();
                }
            }

            public CommandRow(___x__xx__xx__xx__xxx_xx owner, _x____x_xx__xx___xxx_x__ list, string title, WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ command) : base(list, 20, 20)
            {
                _owner = owner;
                _title = title;
                _command = command;
                UpdateShortcut(_command);
            }

            /// <summary>
            /// Shows the first CommandedKeyBinding among the command's inputs, or no shortcut text
            /// when there is none. A null command leaves the row unchanged.
            /// </summary>
            public void UpdateShortcut(WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_ command)
            {
                if (command == null)
                    return;

                CommandedKeyBinding binding = null;

                foreach (IInputBinding input in command.___xxxxx_x__x___x__x_x_) {
                    if (input is CommandedKeyBinding) {
                        binding = (CommandedKeyBinding)input;
                        break;
                    }
                }

                _shortcutText = binding != null ? _x_x_x_xxxx__xxx_x___xxx(binding) : null;

                _xxxxx___xx_xx____x_x__.QueueDraw();
            }

            /// <summary>
            /// Draws the selection fill or last-edited outline, then the vertically centred title,
            /// a divider, and the shortcut text in the right column.
            /// </summary>
            public override void _x_x__xx__x___xx______xx(Xwt.Drawing.Context ctx, Rectangle bounds, bool highlighted)
            {
                // Header and message rows never draw as selected.
                bool selected = IsSelected && _command != null;
                bool lastEdited = !selected && _owner._lastEditedRow == this;

                if (selected) {
                    // The selection fill starts at x 0 and runs to the right edge, whatever the
                    // row's left offset.
                    ctx.Rectangle(new Rectangle(0, bounds.Y, bounds.Right, bounds.Height));
                    ctx.SetColor(_x__x_xx__xxx_x_xx___.___x______xxxxxx_xx_x__);
                    ctx.Fill();
                }

                if (lastEdited) {
                    // The last-edited outline is inset by 1 on each side and uses the selection
                    // colour adjusted with 0.3.
                    ctx.Rectangle(new Rectangle(1, bounds.Y + 1, bounds.Right - 2, bounds.Height - 2));
                    ctx.SetColor(____x_xxxx_x____xx_x._x__x__x___x_____x_x_x_(_x__x_xx__xxx_x_xx___.___x______xxxxxx_xx_x__, 0.3));
                    ctx.Stroke();
                }

                using (var layout = new Xwt.Drawing.TextLayout(_xxxxx___xx_xx____x_x__)) {
                    layout.Text = _title;

                    if (_command == null)
                        layout.Font = layout.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);

                    ctx.SetColor(selected ? _x__x_xx__xxx_x_xx___._x_x_xxx_xx__xxx__x_x_xx : _x__x_xx__xxx_x_xx___._x___xxxxxx_xxxx__xxxx_);

                    double height = layout.GetSize().Height;
                    layout.Height = height;
                    // Centres the text vertically: with bounds.Y 40, height 20 and text height 14,
                    // the text is drawn at y 43.
                    ctx.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - height) / 2);
                }

                // Reuses bounds for the shortcut column at the right edge; for example, Right 500
                // on macOS gives X 390 and width 110.
                bounds.X = bounds.Right - ShortcutColumnWidth;
                bounds.Width = ShortcutColumnWidth;

                // Vertical line separating the title from the shortcut column.
                ctx.MoveTo(bounds.Left, bounds.Top);
                ctx.LineTo(bounds.Left, bounds.Bottom);
                ctx.SetColor(_x__x_xx__xxx_x_xx___.SecondaryText);
                ctx.Stroke();

                if (_command != null && _shortcutText != null) {
                    // Editable commands use the normal or selected text colour; other commands are
                    // dimmed with SecondaryText.
                    ctx.SetColor(_command.___xxxx__xxx__xx____x_xx
                        ? (selected ? _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x : _x__x_xx__xxx_x_xx___._x___xxxxxx_xxxx__xxxx_)
                        : _x__x_xx__xxx_x_xx___.SecondaryText);
                    ____x_xxxx_x____xx_x.___xxx___x____xxxx_x__xx(ctx, _xxxxx___xx_xx____x_x__, bounds, _shortcutText, 14);
                }
            }

            /// <summary>
            /// Click handler: header and message rows clear the selection, and command rows select
            /// themselves.
            /// </summary>
            public override void _xxxx_x_x__xxxxx_x_xxx__()
            {
                base._xxxx_x_x__xxxxx_x_xxx__();

                if (_command != null)
                    _owner.SelectRow(this);
                else
                    _owner.SelectRow(null);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Rebuilds the list from every listable command, grouped by category and sorted, keeping
        /// only commands that match filter. It adds a message row when nothing matches.
        /// </summary>
        public void _x_xx__x_x___xx_x__x___(string filter)
        {
            // Lowercased and trimmed once so that the matching below ignores case. An empty filter
            // matches everything, because Contains("") is always true.
            filter = filter.ToLower().Trim();

            var groups = new Dictionary<string, List<WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_.________x__x_x_x_xx__x_>>();

            foreach (var command in _xx_xxxx_x_xxxxxxx___x._x_____x_xx_xx_xx_xx__xx) {
                // Commands with this flag false are never listed.
                if (!command._x__x_xxxxx_x__x_xx_xx_x)
                    continue;

                var category = __x_x_x____x_x_xx__x__x(command);

                if (!groups.ContainsKey(category))
                    groups.Add(category, new List<________x__x_x_x_xx__x_> { command });
                else
                    groups[category].Add(command);
            }

            // Groups are sorted by category name using default string ordering.
            var orderedGroups = from g in groups
                                orderby g.Key
                                select g;

            // Old rows are discarded, and only matching rows are added back.
            _rowsByCommand.Clear();

            _commandList._x__xx_x__x_x_x__x__x_();
            var groupCount = 0;

            foreach (var group in orderedGroups) {
                // A header is built for every group but added to the list only if at least one of
                // its commands matches.
                var header = new CommandRow(this, _commandList, group.Key, null) {
                    _____xx__xxxxx__xx____xx = true
                };

                var orderedCommands = from command in @group.Value
                                      orderby _____xx____x_xxx_x___xx_(command)
                                      select command;

                bool hasMatch = false;

                foreach (var command in orderedCommands) {
                    var title = _____xx____x_xxx_x___xx_(command);

                    // A command matches if the filter occurs in its category, title or
                    // description, so a category match keeps every command in that group.
                    if (!group.Key.ToLower().Contains(filter)
                        && !title.ToLower().Contains(filter)
                        && !__x____xxxxx_xx___x_xx__(command).ToLower().Contains(filter))
                        continue;

                    var row = new CommandRow(this, _commandList, title, command);
                    header.__xxx___xxxx__xx__x___x_(row);

                    hasMatch = true;

                    _rowsByCommand.Add(command, row);
                }

                if (hasMatch) {
                    _commandList._____x__xx_xx_x__x_xx__x(header);

                    groupCount++;
                }
            }

            // When no group matches, a single non-selectable row shows a message formatted with
            // the filter text.
            if(groupCount == 0) {
                var message = _x_xxxx____xxx_x__x_x__x.GetText(Unscramble("µ\u0091akar2sXT^Z4(:8\u0007\u001A^9\u0011Æãþ÷ÀÆËÅû«¾¼½£\u0088\u0080\u0081\u009Dme{wG", ""), 0, false);

                message = string.Format(message, filter);

                var emptyRow = new CommandRow(this, _commandList, message, null);
                _commandList._____x__xx_xx_x__x_xx__x(emptyRow);
            }

            // With no filter, the rebuild ends with the same list method the _expandButton handler
            // calls.
            if (filter.Length == 0)
                _commandList._xx_x___x_______xxx__x__();
        }

        #endregion
    }
}
