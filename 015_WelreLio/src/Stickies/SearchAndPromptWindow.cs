/*
 * Builds a window that collects free text, an optional target thought, a custom toggle, a 0–100
 * level, a 50–1000 width and a UI language for the thought it was opened on. The constructor
 * copies the incoming StickyArgs into fields, builds the widgets, wires handlers, then pushes the
 * field values into the widgets; after that, widget events write back into the same fields.
 * Pressing Enter in the entry or clicking the apply button packs the fields into a new StickyArgs,
 * raises Applied and disposes with cancel notification turned off, while any other disposal raises
 * Canceled. A subscription to the session's ThoughtsChanged closes the window when its thought is
 * deleted or hidden as forgotten, and otherwise refreshes the widgets on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Views;
using WelreLio.Core;
using WelreLio.Stickies.Controls;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Stickies
{
    /// <summary>
    /// Only Dispose(bool) raises Canceled, so every close except the two apply paths counts as a
    /// cancel, including closes triggered by brain changes.
    /// </summary>
    public class SearchAndPromptWindow : BaseSearchAndPromptWindow, CancellableDialog
    {
        /// <summary>
        /// Used only by CollectChildNames to warn when the children query fails; its name is
        /// computed by UnscrambleText during type initialization.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(UnscrambleText("'\u0012äÊý÷ôÊ\u0085öÜ³¬ºº¬Í«\u0098¬hh{rtWmTVZ4, 2\r\u00074\u001E\u001Féãô", "ªj\u0007W\\¬ëÆÆ"));

        /// <summary>
        /// BuildUI starts the window at 100 high; the first HeightChanged from the entry switches
        /// the window, overlay and pane to this base plus the reported extra height.
        /// </summary>
        private const int BaseHeight = 360;

        private Screen _screen;
        private BrainLink _link;
        private WindowFrame _frame;
        private ChildWindow _popup;
        /// <summary>
        /// The fields from _text to _culture mirror the editable values; widget handlers keep them
        /// current, and every StickyArgs this window raises is built from them.
        /// </summary>
        private string _text;
        private Brain _brain;
        private string _fontName;
        private float _fontSize;
        /// <summary>
        /// Null means no target is chosen, and only while it is null is the custom toggle
        /// sensitive.
        /// </summary>
        private Model.Thought _targetThought;
        private bool _custom;
        /// <summary>
        /// Kept on multiples of 5 within 0–100 by Spin2_ValueChanged once the slider moves.
        /// </summary>
        private float _level;
        /// <summary>
        /// Kept on multiples of 50 within 50–1000 by Spin1_ValueChanged once the slider moves.
        /// </summary>
        private float _customWidth;
        /// <summary>
        /// Filled by CollectChildNames only when the custom toggle is switched on; switching it off
        /// keeps the previous list.
        /// </summary>
        private string _childNames;
        /// <summary>
        /// Replaced by a freshly fetched copy whenever ThoughtsChanged reports it; its Id drives
        /// the edit-permission check and the larger home font, so args.Thought must not be null.
        /// </summary>
        private Model.Thought _currentThought;
        /// <summary>
        /// Holds a language display name, not a culture code, both from BuildUI and from the
        /// drop-down's SelectedText.
        /// </summary>
        private string _culture;

        private VBox _pane;
        private Canvas _canvasPaneOverlay;
        private HBox _thoughtButtonBox;
        private StickyEntry _entry;
        private TextButton _thoughtButton;
        private ToggleBox _settings;
        private TextLabel _levelLabel;
        private StepSlider _levelSlider;
        private TextLabel _widthLabel;
        private StepSlider _widthSlider;
        private DropDown _cultureBox;
        private TextButton _applyButton;

        /// <summary>
        /// When true, Dispose raises Canceled and clears Launcher.ActiveDialog; both apply paths
        /// set it false just before disposing so that only Applied fires.
        /// </summary>
        private bool _notifyOnDispose = true;

        /// <summary>
        /// Raised with a new StickyArgs built from the current fields and LaunchKind.None, either
        /// from the apply button or from Enter in the entry.
        /// </summary>
        public event EventHandler<Model.StickyArgs> Applied;
        public event EventHandler<Model.StickyArgs> Canceled;

        /// <summary>
        /// Order matters: the fields must be set before BuildUI, which reads _level, _customWidth,
        /// _fontName, _fontSize and _canEdit, and the widgets must exist before AttachHandlers,
        /// UpdateModel and EnableControls touch them.
        /// </summary>
        public SearchAndPromptWindow(Screen screen, BrainLink link, WindowFrame frame, Brain brain, Model.StickyArgs args)
            : base(frame)
        {
            _screen = screen;
            _link = link;
            _frame = frame;
            _brain = brain;
            _text = args.Text;
            _targetThought = args.TargetThought;
            _custom = args.Custom;
            _level = args.Level;
            _customWidth = args.CustomWidth;
            _currentThought = args.Thought;
            _culture = args.Culture;

            BrainSettings settings = brain.Session.Settings;
            _fontName = settings.FontName;
            // The home thought gets 1.2 times the default size, so 12 becomes 14.4; BuildUI later
            // raises any size below 14 to 14.
            _fontSize = DesktopApp.Current.DefaultFontSize * (_currentThought.Id == DesktopApp.Current.HomeThoughtId ? 1.2f : 1f);

            BuildUI();
            AttachHandlers();
            UpdateModel();
            EnableControls();
        }

        /// <summary>
        /// Evaluated on every read; BuildUI reads it once and passes its negation into the
        /// StickyEntry constructor.
        /// </summary>
        private bool _canEdit
        {
            get
            {
                return _brain.HasPermission(Model.Permission.Edit, _currentThought.Id);
            }
        }

        /// <summary>
        /// False only while the culture drop-down exists and its list is open; true otherwise,
        /// including before BuildUI has created it.
        /// </summary>
        public override bool _StopEventBubbling => _cultureBox == null || !_cultureBox.IsDropDownOpen;

        private void _help_Clicked(object sender, EventArgs e)
        {
            Guide.Open(UnscrambleText("K^EHL|b{9\u0010\u0008^\u001E\u0010ª»åÛÓÅÎ", ""), true);
        }

        private void _thoughtButton_Clicked(object sender, EventArgs e)
        {
            // The picker is anchored to the button's screen position but forced to 300 wide,
            // whatever width the button has.
            Rectangle rect = Desktop.Layout.GetScreenBounds(_thoughtButton);
            rect.Width = 300;

            ThoughtPickerWindow picker = new ThoughtPickerWindow(_thoughtButton, rect, this, _brain, BuildPickerHeader());
            // Kept so that ClosePopup and the picker menu can dispose it later; each click
            // replaces the reference.
            _popup = picker;

            // Focus returns to the entry whenever the picker is disposed, whether by a pick, by
            // clearing the target, or by any other close.
            _popup.Disposed += delegate
            {
                _entry.SetFocus();
            };

            picker.Picked += new EventHandler<PickerEventArgs>(ThoughtPicked);
            // This pair of rules is reapplied after every change: the picker button works only
            // while the custom toggle is off, and the toggle works only while no target is set.
            _thoughtButton.Sensitive = _settings.State == CheckBoxState.Off;
            _settings.Sensitive = _targetThought == null;
        }

        /// <summary>
        /// A cancel result leaves everything as it is and the picker open. With at least one result
        /// of kind Thought, it either activates that thought and returns without closing, or makes
        /// it the target. Any other non-cancel result with Count above zero just closes the picker.
        /// </summary>
        private void ThoughtPicked(object sender, PickerEventArgs e)
        {
            if (e.Result is CanceledPickerResult)
            {
                return;
            }

            if (e.Count > 0)
            {
                if (e.Result.Kind == PickerResultKind.Thought)
                {
                    if (e.ActivateThought)
                    {
                        Launcher.ActivateThought(e.Result.Thought.Id);
                        return;
                    }

                    // The target is reloaded from the brain by Id instead of being taken from the
                    // picker result.
                    _targetThought = _brain.GetThought(e.Result.Thought.Id).Thought;
                    _thoughtButton.Label = _targetThought.Name;
                }

                ClosePopup();
            }

            // Also runs when Count is zero, in which case the picker stays open.
            _thoughtButton.Sensitive = _settings.State == CheckBoxState.Off;
            _settings.Sensitive = _targetThought == null;
        }

        private void ClosePopup()
        {
            // Requires _popup to have been set by _thoughtButton_Clicked; the Disposed handler
            // attached there then refocuses the entry.
            _popup.Dispose();
        }

        /// <summary>
        /// Header strip for the picker with one flat menu button packed at its end; the background
        /// follows the dark or light theme.
        /// </summary>
        private Widget BuildPickerHeader()
        {
            HBox header = new HBox { Spacing = 5, MinHeight = 24 };
            header.BackgroundColor = Appearance.IsDarkTheme ? Palette.DarkHeader : Palette.LightHeader;

            IconButton menuButton = new IconButton(UnscrambleText("\u00050:$\u001F\u0015\u0012ì§ÔòíÎØÜÊï\u0081¢·º\u0081\u0098Üºnebws@iGM4( {=\0\u001E\u0018\u0017\u0011õ£äõÅ", ""), null)
            {
                MinWidth = 24,
                MinHeight = 24,
                IsFlat = true,
                TooltipText = Localization.GetText(UnscrambleText("üÖ§¡»¼Ì¨\u0099£\u0096ixssVnUY[7-'3\u000E\u0006+\u001F\u001Cèäõ·íÈÜÐý\u00A0¾¸·±\u0095¹\u009B\u0094o~xh", ",g\u0096\u008ELÚ fº"), 0, false)
            };

            // A new menu is built and shown on each press; on macOS the button stays highlighted
            // until that menu closes.
            menuButton.Pressed += (sender, e) =>
            {
                Menu menu = BuildPickerMenu(menuButton);

                if (Appearance.IsMacOS)
                {
                    menuButton.IsActive = true;
                    menu.Closed += (s, args) =>
                    {
                        menuButton.IsActive = false;
                    };
                }
            };

            header.PackEnd(menuButton);
            return header;
        }

        /// <summary>
        /// Builds a one-item menu that clears the target, shows it at the button, and returns it so
        /// the caller can hook Closed. The item is disabled when no target is set.
        /// </summary>
        private Menu BuildPickerMenu(IconButton button)
        {
            Menu menu = Launcher.CreateMenu();

            MenuItem clearItem = new MenuItem();
            clearItem.Label = Localization.GetText(UnscrambleText("íÙÖÒª«ý\u009B\u0088¼\u0087\u0099\u0088bdg]DFJD\\0\"=7$\u000E\u000F\u0019\u0013ä¤ÒôúÇß÷Ô¬½µ¯ª±\u0084\u009C\u008Fead", "â\u0087ÑmÐ¼°M,<\n'"), 0, false);
            clearItem.Sensitive = _targetThought != null;
            clearItem.Clicked += (sender, e) =>
            {
                // Clearing resets the caption, closes the picker and, through the sensitivity
                // rule, makes the custom toggle usable again.
                _targetThought = null;
                _thoughtButton.Label = Localization.GetText(UnscrambleText("", ""), 0, false);
                ClosePopup();
                _thoughtButton.Sensitive = _settings.State == CheckBoxState.Off;
                _settings.Sensitive = _targetThought == null;
            };

            menu.Items.Add(clearItem);
            WidgetTools.ShowMenu(menu, button);
            return menu;
        }

        private void Entry_TextChanged(object sender, Ixlerio.Editing.TextChangedEventArgs e)
        {
            // Keeps _text in step with every edit, so Enter, Apply and Canceled all carry the
            // current entry value.
            _text = _entry.Value;
        }

        /// <summary>
        /// Reads Active rather than State. The child list is gathered at the moment the toggle
        /// turns on, so later changes to the children are not picked up until it is toggled on
        /// again.
        /// </summary>
        private void CheckBoxToggled(object sender, EventArgs e)
        {
            _custom = _settings.Active;

            if (_custom)
            {
                _childNames = CollectChildNames();
            }

            _thoughtButton.Sensitive = _settings.State == CheckBoxState.Off;
            _settings.Sensitive = _targetThought == null;
        }

        /// <summary>
        /// Snaps the level to the nearest multiple of 5 using Math.Round's default
        /// round-half-to-even: 37 gives 7.4, then 7, then 35, while 42.5 gives 8.5, which rounds to
        /// 8, giving 40.
        /// </summary>
        private void Spin2_ValueChanged(object sender, EventArgs e)
        {
            int r = 5;
            double cs = Math.Round(_levelSlider.Value / r) * r;

            // The write happens only when the value is off the grid, so a re-entered call with an
            // already snapped value changes nothing.
            if (_levelSlider.Value != cs)
            {
                _levelSlider.Value = cs;
            }

            _level = (float)_levelSlider.Value;

            // Joins a localized caption, a separator and a suffix from UnscrambleText around the
            // level, which is printed as a float here, while UpdateModel prints it cast to int.
            _levelLabel.Text = string.Concat(
                Localization.GetText(UnscrambleText("", ""), 0, false),
                UnscrambleText("\u001F\u000C", "sâ¤*R¥\u0099Ô\u007F"),
                $"{_level}",
                UnscrambleText("´", "ú\u001F²ÄO\u0095Ã"));
        }

        /// <summary>
        /// Snaps the width to a multiple of 50 with half-to-even rounding: 275 gives 5.5, which
        /// rounds to 6 (300), and 325 gives 6.5, which also rounds to 6 (300). The slider range of
        /// 50–1000 keeps the results between 50 and 1000.
        /// </summary>
        private void Spin1_ValueChanged(object sender, EventArgs e)
        {
            int r = 50;
            double cs = Math.Round(_widthSlider.Value / r) * r;

            if (_widthSlider.Value != cs)
            {
                _widthSlider.Value = cs;
            }

            _customWidth = (float)_widthSlider.Value;

            // This label has no suffix, and UpdateModel never rewrites it or the width slider, so
            // both show only what BuildUI set plus later slider moves.
            _widthLabel.Text = string.Concat(
                Localization.GetText(UnscrambleText("", "<\u0014M÷\u00861"), 0, false),
                UnscrambleText("C\u00A0", "Î\u0099r\u009EÐãq"),
                $"{_customWidth}");
        }

        /// <summary>
        /// The drop-down omits the default language, so drop-down index i maps to
        /// Localization.Languages[i + 1]. With languages [A, B, C] and A as the default, item 1
        /// selects C. The app-wide UiCulture changes immediately, not on apply.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, EventArgs e)
        {
            _culture = _cultureBox.SelectedText;
            Desktop.Preferences.UiCulture = Localization.Languages[_cultureBox.SelectedIndex + 1];
        }

        private void _apply_Clicked(object sender, EventArgs e)
        {
            Model.StickyArgs args = new Model.StickyArgs(_text, _targetThought, _custom, _level, _customWidth, Model.LaunchKind.None, _currentThought, _culture);

            // Only the button path records LastStickyArgs; the Enter path in AttachHandlers raises
            // Applied without it.
            Desktop.LastStickyArgs = args;

            Applied?.Invoke(this, args);

            // Cleared first so that the Dispose below does not also raise Canceled.
            _notifyOnDispose = false;
            Dispose();
        }

        /// <summary>
        /// Fetches the children of the current thought and joins their names with a separator from
        /// UnscrambleText. On failure, a warning with the thought Id and the first error is logged,
        /// and execution still continues into the loop over result.Data.
        /// </summary>
        private string CollectChildNames()
        {
            List<string> names = new List<string>();

            Results.ChildrenResult result = _brain.GetChildren(_currentThought.Id, false, false);

            if (!result.IsSuccess())
            {
                Log.Warn(LogText.Format(string.Concat(
                    UnscrambleText("", "'{¯!\u001Aßåè"),
                    $"{_currentThought.Id}",
                    UnscrambleText("wt", ""),
                    result.Errors.FirstOrDefault()), Array.Empty<object>()), 232);
            }

            foreach (Model.Thought child in result.Data.Thoughts)
            {
                names.Add(child.Name);
            }

            // No children gives an empty string, and a single child gives just its name with no
            // separator.
            return string.Join(UnscrambleText("ep", "Í}M°®h¦\u0008\u0097´"), names);
        }

        /// <summary>
        /// Must run after BuildUI, since it uses _entry, _canvasPaneOverlay and _pane.
        /// </summary>
        private void AttachHandlers()
        {
            _entry.KeyReleased += (sender, e) =>
            {
            };

            _entry.SetMaxLength(1024);

            // Return and numpad Enter both submit, building the same StickyArgs as the apply
            // button.
            _entry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.NumPadEnter || e.Key == Key.Return)
                {
                    Applied?.Invoke(this, new Model.StickyArgs(_text, _targetThought, _custom, _level, _customWidth, Model.LaunchKind.None, _currentThought, _culture));

                    _notifyOnDispose = false;
                    Dispose();
                }
            };

            // Entry growth resizes the window, overlay and pane together and relays the pane over
            // the full new window rectangle; an ExtraHeight of 40 makes all three 400 high.
            _entry.HeightChanged += (sender, args) =>
            {
                Height = BaseHeight + args.ExtraHeight;
                _canvasPaneOverlay.HeightRequest = BaseHeight + args.ExtraHeight;
                WidgetTools.SetChildBounds(_canvasPaneOverlay, _pane, new Rectangle(0, 0, Width, Height));
                _pane.HeightRequest = BaseHeight + args.ExtraHeight;
            };

            // Removed again in Dispose(bool), so a disposed window stops reacting to brain
            // changes.
            _brain.Session.ThoughtsChanged += new EventHandler<ThoughtsChangedEventArgs>(Brain_ThoughtsChanged);

            Disposed += new EventHandler(Window_Disposed);
        }

        /// <summary>
        /// The entry and both sliders are always enabled here, while the picker button and the
        /// toggle follow the mutual-exclusion rule.
        /// </summary>
        private void EnableControls()
        {
            _entry.Sensitive = true;
            _thoughtButton.Sensitive = _settings.State == CheckBoxState.Off;
            _settings.Sensitive = _targetThought == null;
            _levelSlider.Sensitive = true;
            _widthSlider.Sensitive = true;
        }

        /// <summary>
        /// Re-enables Canceled after an apply path has switched it off; Dispose reads the flag at
        /// the moment it runs.
        /// </summary>
        public void EnableCancelNotification()
        {
            _notifyOnDispose = true;
        }

        /// <summary>
        /// Pushes _text, the target, the custom flag and the level into the widgets; the width
        /// slider, width label and culture box are left alone. Runs from the constructor and after
        /// each relevant ThoughtsChanged.
        /// </summary>
        private void UpdateModel()
        {
            // A refresh keeps what the user typed, because Entry_TextChanged has already copied
            // every edit into _text.
            _entry.Value = _text;
            _entry.MoveCaretToEnd();

            // Without a target, the button shows a localized caption; otherwise it shows the
            // target's name.
            _thoughtButton.Label = _targetThought == null
                ? _thoughtButton.Label = Localization.GetText(UnscrambleText("<\u0016çáûü\u008CèÙãÖª¹´²\u0095¯\u008A\u0098\u0098wmgsNFk_\\($5w3\u0002\u001A6\u0013íþôàëòÅÛÎ¥¡¤", "Êu\u0015#¯"), 0, false)
                : _targetThought.Name;

            _settings.State = _custom
                ? CheckBoxState.On : CheckBoxState.Off;

            // Here the level is cast to int, so 35.0 is shown as 35.
            _levelLabel.Text = string.Concat(
                Localization.GetText(UnscrambleText("v", "\u008CªºÕ}\u001F"), 0, false),
                UnscrambleText("56", ""),
                $"{(int)_level}",
                UnscrambleText("ö", "Ûòy\u008BB"));

            _levelSlider.Value = _level;
        }

        /// <summary>
        /// Clears the app's hover link on close, and skips this when no DesktopApp instance is
        /// current.
        /// </summary>
        private void Window_Disposed(object sender, EventArgs e)
        {
            if (DesktopApp.Current != null)
            {
                DesktopApp.Current.SetHoverLink(null);
            }
        }

        private void Brain_ThoughtsChanged(object sender, ThoughtsChangedEventArgs e)
        {
            // Only the first change in the batch whose ThoughtId matches the current thought is
            // considered.
            ThoughtChange change = e.Batch.Changes.FirstOrDefault(c => c.ThoughtId == _currentThought.Id);

            // Comparing with the type's default value is how the code detects that FirstOrDefault
            // found no match.
            if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
            {
                // A deleted thought closes the window, which raises Canceled while
                // _notifyOnDispose is set.
                if (change.IsDeleted)
                {
                    Dispose();
                    return;
                }

                Results.ThoughtResult result = _brain.GetThought(_currentThought.Id);
                _currentThought = result.Thought;

                // A forgotten thought closes the window only when the brain is not showing
                // forgotten thoughts.
                if (_currentThought.ForgottenDateTime.HasValue && !_brain.ShowForgotten)
                {
                    Dispose();
                    return;
                }

                // Only the widget refresh is queued through Application.Invoke; the fetch and the
                // close checks above run on whatever thread raised the event.
                Application.Invoke(() => { UpdateModel(); }, true);
            }
        }

        protected override void Dispose(bool d)
        {
            // A new delegate for the same method and target compares equal to the one added in
            // AttachHandlers, so this removes that subscription.
            _brain.Session.ThoughtsChanged -= new EventHandler<ThoughtsChangedEventArgs>(Brain_ThoughtsChanged);

            if (_notifyOnDispose)
            {
                // Canceled carries the current field values, so a listener sees what was typed
                // even on cancel; Launcher.ActiveDialog is released only on this path.
                Canceled?.Invoke(this, new Model.StickyArgs(_text, _targetThought, _custom, _level, _customWidth, Model.LaunchKind.None, _currentThought, _culture));
                Launcher.ActiveDialog = null;
            }

            base.Dispose(d);
        }

        /// <summary>
        /// Builds one padded column: heading, entry, picker button, centred toggle, level label and
        /// slider, width label and slider, language drop-down and apply button. The column sits in
        /// a pane on a canvas, with a help button overlaid at the top right.
        /// </summary>
        private void BuildUI()
        {
            Width = 450;
            Height = 100;

            _pane = new VBox { Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0 };

            VBox vbox = new VBox
            {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = (Appearance.IsMacOS ? 15 : 13)
            };

            TextLabel lab1 = new TextLabel(Localization.GetText(Unscramble("Ìæ÷ñËÌ\u009Cø©\u0089¡¡¹¤\u008F\u009F\u009Drfz|sMnXYS)*z\u000F\r\u0019\u0019\u00140äáö", "ëÜ\u0082=d;³$íR"), 0, false) + Unscramble("-", "vp\u0095\u009A ^")) { TextAlignment = Alignment.Center };
            lab1.Font = lab1.Font.WithSize(18).WithWeight(FontWeight.Medium);

            HBox hhh = new HBox();
            hhh.PackStart(lab1, true);
            vbox.PackStart(hhh);

            _entry = new StickyEntry(Ixlerio.Editing.EntryMode.MultiLine, true, !_canEdit, true);
            _entry.TextLayout.Wrapping = Ixlerio.TextWrapping.Word;
            _entry.Placeholder = Localization.GetText(Unscramble("ú¬\u00AD¿µ\u0086Æ®\u009F³jxv]DFJD\\0\"=7$\u000E\u000F\u0019\u0013ä¤Å÷ïÏÎúÚ¯¬\u0080»¿\u0086\u0089\u009B\u0095nmueJ@TG", "ja\u000EähÎQ"), 0, false);
            _entry.TooltipText = Localization.GetText(Unscramble("uQ^*\"3u#\0>\u0018\nàËöôÄÚÎÂÔ«¥\u0096°\u0081\u008B\u0081\u0092ÒPdbpCiOXY\u0017%>4+\u000F\u001D", ""), 0, false);
            _entry.TextChanged += new EventHandler<Ixlerio.Editing.TextChangedEventArgs>(Entry_TextChanged);

            // Sizes below 14 are raised to 14, so 12 becomes 14 while a home thought's 14.4 stays
            // as it is.
            _fontSize = Math.Max(14f, _fontSize);
            Font font = Font.FromName(_fontName).WithSize(_fontSize);
            _entry.Font = font;

            vbox.PackStart(_entry);

            _thoughtButton = new TextButton(Localization.GetText(Unscramble("t^_)#4t \u0001!\u0019\táÌ÷÷ÅÕÏÁÕ¬¤\u0095±¾\u008A\u0082\u0093ÕPoe[pHYQC6\u001D88+\u0002\u0004\u0007", "MMPE«\tÍ¸¿\u0001"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 200
            };

            _thoughtButton.TooltipText = Localization.GetText(Unscramble("", "â´\u0085[ò"), 0, false);
            _thoughtButton.Clicked += new EventHandler(_thoughtButton_Clicked);

            _thoughtButtonBox = new HBox();
            _thoughtButtonBox.HorizontalPlacement = WidgetPlacement.Center;
            _thoughtButtonBox.PackStart(_thoughtButton, false);
            vbox.PackStart(_thoughtButtonBox, false);

            _settings = new ToggleBox(Localization.GetText(Unscramble("\u008D¹¶²\u008A\u008BÝ»kG\u007Fc{bI]_3);?2\n/\u001B\u0018ìèé»ÉÐÏòÐÖª©¦¾\u008C¯\u009F\u0085½ic`~Z]", "G¶[pïMç"), 0, false));
            _settings.TooltipText = Localization.GetText(Unscramble("\u001D\t\u0006\u0002\u001A\u001B\u00ADËøÖðÒÈóÞ¬¬¢¶ª\u008C\u0083\u009D¾kh|xy\u000By@_\u0002 &:9\u0016\u000E\u001C?ïõÍúò×ÏÉÌë©¢¸¯\u008B\u0099", "bk\u0011zA\u0014tÔ¶W¥"), 0, false);

            _settings.Clicked += new EventHandler(CheckBoxToggled);

            HBox shbox = new HBox();
            // Expanding empty labels on both sides keep the toggle centred in its row.
            Widget lbl1 = new Label("") { WidthRequest = 10 };
            Widget lbl2 = new Label("") { WidthRequest = 10 };

            shbox.PackStart(lbl1, true);
            shbox.PackStart(_settings, false);
            shbox.PackStart(lbl2, true);

            vbox.PackStart(shbox);

            VBox vb2 = new VBox() { Spacing = 5 };

            _levelLabel = new TextLabel(string.Concat(
                Localization.GetText(Unscramble("", "ßî\"\u0086\u008C¬.¯àýÓ"), 0, false),
                Unscramble("\u008C\u009D", "@\u0019%8"),
                $"{_level}",
                Unscramble("\u0001", "")))
            {
                TextAlignment = Alignment.Center
            };

            _levelLabel.Font = _levelLabel.Font.WithSize(14);

            HBox lltth = new HBox();
            lltth.HorizontalPlacement = WidgetPlacement.Center;
            lltth.PackStart(_levelLabel, true);

            vb2.PackStart(lltth, true);

            // The initial _level is assigned without snapping; only later value changes go through
            // Spin2_ValueChanged's steps of 5.
            _levelSlider = new StepSlider
            {
                MinimumValue = 0,
                MaximumValue = 100,
                Value = _level,
                WidthRequest = 200
            };
            _levelSlider.TooltipText = Localization.GetText(Unscramble("", "©\u0081\u009A+\u0001¢\tG]/$<ÒF_Ó"), 0, false);
            _levelSlider.ValueChanged += new EventHandler(Spin2_ValueChanged);

            HBox ttth = new HBox();
            ttth.HorizontalPlacement = WidgetPlacement.Center;
            ttth.PackStart(_levelSlider, false);

            vb2.PackStart(ttth, false);

            vbox.PackStart(vb2, false);

            var vb3 = new VBox() { Spacing = 5 };

            _widthLabel = new TextLabel(string.Concat(
                Localization.GetText(Unscramble("\\vGA[\\l\u00089\u00191\u0011\t4\u001Fïíý÷éÍÄÜý©¦¢º»Í½\u009E\u008AdDa`rW", "\u0099D\"\u0018kE\u001C/ê&´¢Çz×ñ"), 0, false),
                Unscramble("áÂ", "\u0005Ñ\tûúÎl\u0017"),
                $"{_customWidth}"))
            {
                TextAlignment = Alignment.Center
            };

            _widthLabel.Font = _widthLabel.Font.WithSize(14);

            HBox lltth2 = new HBox();
            lltth2.HorizontalPlacement = WidgetPlacement.Center;
            lltth2.PackStart(_widthLabel, true);

            vb3.PackStart(lltth2, true);

            // The initial _customWidth is assigned as given; later moves are snapped to steps of
            // 50 by Spin1_ValueChanged.
            _widthSlider = new StepSlider
            {
                MinimumValue = 50,
                MaximumValue = 1000,
                Value = _customWidth,
                WidthRequest = 200
            };
            _widthSlider.TooltipText = Localization.GetText(Unscramble("MyvrJK\u001D{(\u0006 \"8#\u000E\u001C\u001CòæúüóÍîØÙÓ©ªú\u008C\u008D\u009B\u0094´\u0091sc`OMF\\CW5", "\u0089Rð<ÏMÒ\u000C"), 0, false);
            _widthSlider.ValueChanged += new EventHandler(Spin1_ValueChanged);

            HBox ttth2 = new HBox();
            ttth2.HorizontalPlacement = WidgetPlacement.Center;
            ttth2.PackStart(_widthSlider, false);

            vb3.PackStart(ttth2, false);

            vbox.PackStart(vb3, false);

            HBox uiop = new HBox() { HorizontalPlacement = WidgetPlacement.Center };

            _cultureBox = new DropDown();
            _cultureBox.WidthRequest = 200;
            _cultureBox.SelectionChanged += new EventHandler(ComboBox_SelectionChanged);

            // Leaving out the default language creates the one-position offset used below and in
            // ComboBox_SelectionChanged.
            foreach (string cult in Localization.Languages.Where(name => name != Localization.DefaultLanguage))
            {
                _cultureBox.Items.Add(new CultureInfo(cult).DisplayName);
            }

            // Matches the user's chosen UI culture, or the system culture when none is chosen,
            // against the available languages, passing a fallback argument from Unscramble.
            string _id = CultureMatcher.FindBest(Desktop.Preferences.UiCulture == null
                ? Desktop.Preferences.SystemCulture : Desktop.Preferences.UiCulture,
                Localization.Languages, Unscramble("i}7t{", ""));

            // Subtracting one converts a position in Languages to a drop-down position, so
            // Languages[2] becomes item 1.
            _cultureBox.SelectedIndex = Localization.Languages.IndexOf(_id) - 1;

            // Stored as a display name, the same form that SelectedText supplies after the user
            // picks a language.
            _culture = new CultureInfo(_id).DisplayName;
            _cultureBox.SelectionChanged += new EventHandler(ComboBox_SelectionChanged);

            uiop.PackStart(_cultureBox);

            vbox.PackStart(uiop, false);

            _applyButton = new TextButton(Localization.GetText(Unscramble("èÚÛ\u00AD§¨ø\u009C\u008D¥\u009D\u008DdOjxxVJFP/)\n<=\u000F\u0005\u0016V8ããñéÃÝÕ", ",*®§\u0007\u0080×~½"), 0, false))
            { HeightRequest = 30, WidthRequest = 300 };

            _applyButton.TooltipText = Localization.GetText(Unscramble("ÀâóõÏÀ\u0080ôÕ\u008D¥¥½\u0098\u0083\u0083\u0091\u0089b~xwqbDUW-.~\u0010;\u000B\t\u0001\u001Bõí", ""), 1, false);

            _applyButton.Clicked += new EventHandler(_apply_Clicked);

            HBox hhhh = new HBox();
            hhhh.HorizontalPlacement = WidgetPlacement.Center;
            hhhh.PackStart(_applyButton, false);

            vbox.PackStart(hhhh, false);

            _pane.PackStart(vbox, false);

            _canvasPaneOverlay = new Canvas();
            // The pane initially covers the whole canvas at 450 by 100; HeightChanged resizes it
            // later.
            _canvasPaneOverlay.AddChild(_pane, new Rectangle(0, 0, Width, Height));

            TextButton helpButton = new TextButton(Unscramble("¥³³", ""));
            helpButton.TooltipText = Localization.GetText(Unscramble("\u0002$57\r\u000E^6\u0017ËãçÿæÍÁÓÏ¥¿»¶\u008E£\u0087\u0094\u0090kl<QEK^", "\u0010\n¶uF."), 0, false);
            helpButton.Clicked += new EventHandler(_help_Clicked);

            // Places the help button 30 from the right edge on macOS and 50 elsewhere, at 8 from
            // the top, giving x of 420 or 400 for the 450 width.
            double horizPos = Appearance.IsMacOS
                ? (Width - 30) : (Width - 50);

            _canvasPaneOverlay.AddChild(helpButton, horizPos, 8);

            Content = _canvasPaneOverlay;
        }

        /// <summary>
        /// Focus goes to the entry on each activation, but only while the entry is sensitive.
        /// </summary>
        protected override void OnActivated()
        {
            if (_entry.Sensitive)
            {
                _entry.SetFocus();
            }
        }

        /// <summary>
        /// Centres the window on the link's location inside the frame surface, using the current
        /// size: an origin of (100, 50), a link at (200, 120) and a 450 by 100 window give (75,
        /// 120).
        /// </summary>
        public void PositionNear(WindowFrame frame, BrainLink link)
        {
            Point origin = Desktop.Layout.GetScreenPoint(frame.Surface);
            double x = origin.X + link.Location.X - Width / 2;
            double y = origin.Y + link.Location.Y - Height / 2;
            Location = new Point(x, y);
        }

        /// <summary>
        /// XORs each character with (kk + 7i) mod 255, where kk is the sum of the key's first four
        /// characters, so the key needs at least four. Applying it twice with the same key returns
        /// the input; for example, kk of 400 gives masks of 145 and 152 for the first two
        /// characters.
        /// </summary>
        private static string Unscramble(
            string value,
            string key)
        {
            // The char cast keeps the sum within 16 bits.
            char kk = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] vk = value.ToCharArray();

            for (int i = 0; i < vk.Length; i++)
            {
                vk[i] = (char)(vk[i] ^ (kk + (i * 7)) % 255);
            }

            return new string(vk);
        }

        /// <summary>
        /// Performs exactly the same transformation as Unscramble, with the same four-character key
        /// requirement.
        /// </summary>
        private static string UnscrambleText(
            string value,
            string key)
        {
            char kk = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] vk = value.ToCharArray();

            for (int i = 0; i < vk.Length; i++)
            {
                vk[i] = (char)(vk[i] ^ (kk + (i * 7)) % 255);
            }
            return new string(vk);
        }
    }
}
