/*
 * A dialog that collects a prompt and options for one thought: the prompt, an optional focus
 * thought or an include-related flag, creativity, a maximum length and a language. The constructor
 * copies an incoming settings record into fields, builds the widgets, wires events and pushes the
 * field values into the controls. Control handlers write back into the same fields, and OK or
 * Enter packs them into a new settings record passed to the first event. Any other close goes
 * through Dispose, which raises the second event while _notifyCancel is still true. The dialog
 * also watches the brain's change event and closes itself if its thought is removed or forgotten.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio;
using Ixlerio.SuperControlsX;
using WelreLio;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio.__x_x___xx_x_x_x___xx__x;
using Xwt;
using Xwt.Drawing;
using static Ixlerio.__x_xx___x__xxx____xx_;
using static WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx;
using Localization = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
    public class __xx___xxxx_xxx___x_xx : _xxxxxx__xxxxxxx__x_xxxx, CancellableDialog
    {
        /// <summary>
        /// The next three fields are set once from constructor arguments; _owner is also passed to
        /// the base constructor.
        /// </summary>
        private readonly Screen _screen;
        private readonly WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.______x_xx_x_x_xx_xx___x _brainView;
        private readonly __xx__xxxxx_x__xxx_x_x__ _owner;
        private _x______xxxx____x_x _thoughtPicker;
        private string _prompt;
        private WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx _brain;
        private string _fontName;
        private float _fontSize;
        /// <summary>
        /// Fixed part of the dialog height (6 * 60 = 360) that the prompt editor's size-change
        /// handler adds its extra height to.
        /// </summary>
        private const int BaseHeight = 6 * 60;

        /// <summary>
        /// Null means no focus thought is chosen. The focus button and the include-related checkbox
        /// are kept mutually exclusive, so this is null whenever _includeRelated can be switched
        /// on.
        /// </summary>
        private WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x? _focusThought;

        private bool _includeRelated;
        private float _creativity;
        private float _maxLength;
        /// <summary>
        /// Filled by CollectRelatedNames only when the include-related checkbox is turned on.
        /// </summary>
        private string _relatedNames;
        private WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x _thought;
        private string _languageName;

        private VBox _rootBox;
        private Canvas _canvas;

        private HBox _focusButtonBox;
        private WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx _promptEditor;
        private _xx__x___x__x_x__x__x_xx _focusButton;
        private _x_xxxxx_x____x_x_xx_x_x _includeRelatedCheckBox;
        private ___x_____xx_x_x_x_xx_x__ _creativityLabel;
        private _xxx_xxx_x__x__xxxx__x_ _creativitySlider;
        private ___x_____xx_x_x_x_xx_x__ _lengthLabel;
        private _xxx_xxx_x__x__xxxx__x_ _lengthSlider;
        private _____xxx__x___xxxx__x_x _languageCombo;
        private _xx__x___x__x_x__x__x_xx _okButton;

        public event EventHandler<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xxx___xx_____xxx_x__>? ___xxx_x____x___x_x_x;
        public event EventHandler<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xxx___xx_____xxx_x__>? _xxxx__xx_xx_x_xxxx__x_x;

        /// <summary>
        /// Asks the brain whether the DragToLink mode applies to this dialog's thought; BuildLayout
        /// uses the negation as a prompt-editor constructor argument.
        /// </summary>
        private bool IsDragLinking => _brain._x_xx__x___x___xx_xx_x(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxx___xxxxxxxx_x__x_xx.DragToLink, _thought.Id);

        /// <summary>
        /// Decides whether Dispose raises the cancel event. OK and Enter clear it just before
        /// disposing so a confirmed dialog does not also report a cancel.
        /// </summary>
        private bool _notifyCancel = true;
        public __xx___xxxx_xxx___x_xx(Screen screen, WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.______x_xx_x_x_xx_xx___x brainView, __xx__xxxxx_x__xxx_x_x__ owner, WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx brain, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xxx___xx_____xxx_x__ settings) : base(owner)
        {
            _screen = screen;
            _brainView = brainView;
            _owner = owner;
            _brain = brain;
            _prompt = settings._xx_x_x_______xxxxx_x_xx;
            _focusThought = settings._x__x_xx_xxxxx___x__x_;
            _includeRelated = settings.___x_xxxx_xx_xxxxx_xx_;
            _creativity = settings.__x_xxxx__xxxx__x__x_xx_;
            _maxLength = settings._x__xx_x_xxxx_______x_x_;
            _thought = settings.___x__x______x_xxx__x__x;
            _languageName = settings.__x_xxxxxxxxx_xx__xx__x;

            var fontSettings = brain.__xxxx_x_x_______x_xx_x_._x_xx____x_xx__x_xxxxxxx;
            _fontName = fontSettings._xx__xx____xx_xx__x__x_;
            // The base font size gets a 20% boost when this thought's id equals the id held by the
            // same static object, for example 12 becomes 14.4. BuildLayout later raises anything
            // below 14 to 14.
            _fontSize = __xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______._x______x_xx_xx__x__x
                * (_thought.Id == __xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______._x_____xxx_x____xxxx_x_ ? 1.2f : 1f);

            // Order matters: BuildLayout creates every control that AttachEvents, RefreshControls
            // and UpdateSensitivity dereference, so moving it later would throw on null fields.
            BuildLayout();
            AttachEvents();
            RefreshControls();
            UpdateSensitivity();
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            ______xxx_x__xxxxxxx_x_x._x_xxxxx_x__xx_x__x__x_x(Unscramble("óÖÝÀÄ\u0084êã±¨\u0080Æ\u0086\u0098Ò2zRhLI", "=»Àá]K"), true);
        }

        /// <summary>
        /// Opens a thought picker under the focus button with its bounds widened to 300, keeps it
        /// in _thoughtPicker so ClosePicker and the menu can dispose it, and routes its pick event
        /// to OnThoughtPicked.
        /// </summary>
        private void OnFocusButtonClicked(object sender, EventArgs e)
        {
            var bounds = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.__xxx_xxxxxx__x_x_x__xxx(_focusButton);
            bounds.Width = 300;
            var picker = new __xxx__x___xxx__x___xxxx(_focusButton, bounds, this, _brain, CreatePickerHeader());
            _thoughtPicker = picker;
            // When the picker goes away for any reason, keyboard focus returns to the prompt
            // editor.
            _thoughtPicker.Disposed += (s, args) => _promptEditor.SetFocus();
            picker.___xxxx_x____x____xxxx += OnThoughtPicked;

            // Same exclusivity pair as in UpdateSensitivity: the focus button works only while
            // include-related is off, and the checkbox only while no focus thought is set.
            _focusButton.Sensitive = _includeRelatedCheckBox.State == CheckBoxState.Off;
            _includeRelatedCheckBox.Sensitive = _focusThought == null;
        }

        /// <summary>
        /// Picks of one item type are ignored outright. When the count is above zero and the item's
        /// property is default, the flag either hands the id to a static call and leaves the picker
        /// open, or looks the thought up to become the focus and shows its label. Any positive
        /// count then closes the picker; sensitivity is refreshed either way.
        /// </summary>
        private void OnThoughtPicked(object sender, _xx_x_____x_x__xx_xxxxx e)
        {
            if (e.__xxx_xx_x__x_xxxxx_xx_ is ___x_x__xxx_______x_xx_)
            {
                return;
            }

            if (e.__xx_______xx___x__xx__x > 0)
            {
                if (e.__xxx_xx_x__x_xxxxx_xx_.__x_xxx____xx___xxx__x__ == default)
                {
                    if (e._x_x_x_xx_x_xxx_xxxxx_x_)
                    {
                        _xx_xxxx_xxxxx_xx__xxx_._x___xxxx___xxx_x_x_xxx(e.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx.Id);
                        // Returns before ClosePicker, so the picker stays open in this branch.
                        return;
                    }

                    // The focus thought is re-read from the brain by id rather than taken from the
                    // event item.
                    _focusThought = _brain.____x__xxxxxx___x_xxx(e.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx.Id).Thought;
                    _focusButton.Label = _focusThought.__x_xx_x___xxxx_xx_x;
                }

                ClosePicker();
            }

            _focusButton.Sensitive = _includeRelatedCheckBox.State == CheckBoxState.Off;
            _includeRelatedCheckBox.Sensitive = _focusThought == null;
        }

        /// <summary>
        /// Assumes a picker has been opened; _thoughtPicker stays null until OnFocusButtonClicked
        /// runs.
        /// </summary>
        private void ClosePicker()
        {
            _thoughtPicker.Dispose();
        }

        /// <summary>
        /// Builds the picker's header row: a platform-dependent background and a single menu button
        /// packed at the end.
        /// </summary>
        private Widget CreatePickerHeader()
        {
            var header = new HBox()
            {
                Spacing = 5,
                MinHeight = 24,
            };
            header.BackgroundColor = IsMac ? ___xxxxxxxxxxxx____x____._xxxxxxxxx___xx__x___ : ___xxxxxxxxxxxx____x____._x_xxxxx_xx_xx__x___;

            var menuButton = new ______________xxxx__x_x_(Unscramble("", "èÓÄÄ[\u008Fù5"), null)
            {
                MinWidth = 24,
                MinHeight = 24,
                ___xx______xx__x___x_x_ = true,
                TooltipText = Localization.GetText(Unscramble("", "»g3M\u00A0Ý"), 0, false),
            };

            menuButton.________xxx_______xx += (s, args) =>
            {
                var menu = CreatePickerMenu(menuButton);

                // Only on Windows, the button's flag is set while the menu is shown and reset from
                // the menu's Closed event.
                if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
                {
                    menuButton._xx__x_____x_x__x = true;

                    menu.Closed += (closedSender, closedArgs) =>
                    {
                        menuButton._xx__x_____x_x__x = false;
                    };
                }
            };
            header.PackEnd(menuButton);

            return header;
        }

        /// <summary>
        /// Builds the picker menu with one item that clears the focus thought; the item is disabled
        /// when there is nothing to clear.
        /// </summary>
        private Menu CreatePickerMenu(______________xxxx__x_x_ menuButton)
        {
            var menu = _xx_xxxx_xxxxx_xx__xxx_.______xxxxx__x___xx_xx_x();

            var clearItem = new MenuItem()
            {
                Label = Localization.GetText(Unscramble("\u0005!.:2\u0003E3\u0010ÔïáàûËÞöÝÑ£¿µ¯\u008B\u0086\u009E³\u0097ga{|\u000Cj\\R_7\u000F<4\u0015\r\u0017\u0002)ìäçþÈÓ", ""), 0, false),
                Sensitive = _focusThought != null,
            };
            // Clearing resets the label to localized text, closes the picker and re-enables the
            // include-related checkbox through the exclusivity pair.
            clearItem.Clicked += (s, args) =>
            {
                _focusThought = null;
                _focusButton.Label = Localization.GetText(Unscramble("", ""), 0, false);
                ClosePicker();
                _focusButton.Sensitive = _includeRelatedCheckBox.State == CheckBoxState.Off;
                _includeRelatedCheckBox.Sensitive = _focusThought == null;
            };
            menu.Items.Add(clearItem);

            _xxxxxxxxxxx_xx_x___xx_x.__xxxxx_xxx_xxx_x_____xx(menu, menuButton);

            return menu;
        }

        /// <summary>
        /// Keeps _prompt in step with the editor so OK, Enter and Dispose all read the latest text.
        /// </summary>
        private void OnPromptChanged(object sender, Ixlerio._xxx_x__xxx___x___x_xxx._xxxxxx___xxxx__x e)
        {
            _prompt = _promptEditor._xx_x___x_____x__x__xx_x;
        }

        /// <summary>
        /// Turning the option on computes the related names immediately; turning it off leaves the
        /// previous string in _relatedNames.
        /// </summary>
        private void OnIncludeRelatedClicked(object sender, EventArgs e)
        {
            _includeRelated = _includeRelatedCheckBox.Active;
            if (_includeRelated)
            {
                _relatedNames = CollectRelatedNames();
            }

            _focusButton.Sensitive = _includeRelatedCheckBox.State == CheckBoxState.Off;
            _includeRelatedCheckBox.Sensitive = _focusThought == null;
        }

        /// <summary>
        /// Snaps the slider to multiples of 5 and shows the value in the label. Math.Round uses
        /// banker's rounding here: 37 gives 7.4, then 7, then 35, and 62.5 gives 12.5, which rounds
        /// to 12, then 60.
        /// </summary>
        private void OnCreativityChanged(object sender, EventArgs e)
        {
            var step = 5;
            double rounded = Math.Round(_creativitySlider.Value / step) * step;

            // Writing the value back can raise ValueChanged again. The second pass sees an already
            // rounded value, skips this write and ends the recursion.
            if (_creativitySlider.Value != rounded)
            {
                _creativitySlider.Value = rounded;
            }

            _creativity = (float)_creativitySlider.Value;

            _creativityLabel.Text = string.Concat(Localization.GetText(Unscramble("°\u0092bf~\u007F1gD`S-<7?*\"\t\u001D\u001FóéûÿòÊïÛØ¬¨©û\u009F\u0091\u008F\u0090\u008Ciqgae", "ê0á÷\\yR´N"), 0, false), Unscramble("\u001A\u0007", "²\u001FÔyGµ"), $"{_creativity}", Unscramble("P", "h}\u001Bt\u00047"));
        }

        /// <summary>
        /// Same snapping with a step of 50 on the 50 to 1000 slider. For example 475 / 50 = 9.5
        /// rounds to even 10, giving 500, and 525 / 50 = 10.5 also gives 500.
        /// </summary>
        private void OnLengthChanged(object sender, EventArgs e)
        {
            var step = 50;
            var rounded = Math.Round(_lengthSlider.Value / step) * step;

            if (_lengthSlider.Value != rounded)
            {
                _lengthSlider.Value = rounded;
            }

            _maxLength = (float)_lengthSlider.Value;

            _lengthLabel.Text = string.Concat(Localization.GetText(Unscramble("\u0008:;\r\u0007\u0008X<íÅýíÅàËÛÙ±«¥±°\u0088©\u009D\u009Aoev6HI_Px-<>#", "]iO6M"), 0, false), Unscramble("=.", "¦\u0005jð®"), $"{_maxLength}");
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            _languageName = _languageCombo.SelectedText;
            // The combo lists the culture list minus one entry, so combo index i maps to list
            // index i + 1; BuildLayout applies the reverse offset. The mapping is exact only when
            // the left-out entry is the first in the list.
            __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xx_x____xx_x__x___xxx = Localization._xx_xxx___xxxxx_xxx_x__x[_languageCombo.SelectedIndex + 1];
        }

        /// <summary>
        /// Reads the first four characters of the key and sums them into a seed, then XORs each
        /// character with (seed + 7 * i) % 255. For example, a seed of 300 gives mask 45 at i = 0
        /// and 52 at i = 1. Because XOR is its own inverse, running the output through again with
        /// the same key gives the input back.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Builds the result from the current fields with the sixth argument left default, stores
        /// it in a shared static field, raises the first event, then clears _notifyCancel so
        /// Dispose skips the cancel event.
        /// </summary>
        private void OnOkClicked(object sender, EventArgs e)
        {
            var result = new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xxx___xx_____xxx_x__(_prompt, _focusThought, _includeRelated, _creativity, _maxLength, default, _thought, _languageName);
            __x_xx___x__xxx____xx_._xx___x__xxx__xx_xx___xx = result;
            ___xxx_x____x___x_x_x?.Invoke(this, result);
            _notifyCancel = false;
            Dispose();
        }

        /// <summary>
        /// Fetches items related to this thought (both flags false) and joins their labels with a
        /// fixed separator; no items give an empty string.
        /// </summary>
        private string? CollectRelatedNames()
        {
            var names = new List<string>();

            var related = _brain.__xx___xxx______x____x_(_thought.Id, false, false);
            // A failing check only logs the thought id and the first error with code 232; the loop
            // below still reads the result's data.
            if (!related._x___xxx_x_x__x_x_x__x_())
            {
                Log._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(string.Concat(Unscramble("ÑöÕËÊ\u0095Ò¬¾ñ¿º\u0092Í\u0080\u0093l\u007Fvpk\u0006JFZ2!p11\u0017L'\u0012îýèþé\u0084", ""), $"{_thought.Id}", Unscramble("\u001C\r", "ä\u0002éUI"), related.Errors.FirstOrDefault())), 232);
            }

            foreach (var item in related.Data._x_xxx_x_x_x___x__xx__)
            {
                names.Add(item.__x_xx_x___xxxx_xx_x);
            }
            return string.Join(Unscramble("\u0012e", "\rixOpcP\u0008´"), names);
        }

        /// <summary>
        /// Runs after BuildLayout and wires the prompt editor, the brain's change event and
        /// Disposed.
        /// </summary>
        private void AttachEvents()
        {
            _promptEditor.KeyReleased += (s, args) =>
            {
            };
            _promptEditor._xxx_xxxx_x_xx_x__x__x__(1024);
            // Return or keypad Enter confirms like OK, with the same record and the same
            // _notifyCancel handling. Unlike OnOkClicked, it does not store the result in the
            // shared static field.
            _promptEditor.KeyPressed += (s, args) =>
            {
                if (args.Key == Key.NumPadEnter || args.Key == Key.Return)
                {
                    ___xxx_x____x___x_x_x?.Invoke(this, new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xxx___xx_____xxx_x__(_prompt, _focusThought, _includeRelated, _creativity, _maxLength, default, _thought, _languageName));
                    _notifyCancel = false;
                    Dispose();
                }
            };
            // When the editor reports a size change, the window, canvas and root box all become
            // BaseHeight plus the reported amount. The root box is then repositioned inside the
            // canvas at the new full size.
            _promptEditor.______x_x_x__xxx_ += (object s, Ixlerio.__xxxxx__x______x____xx.___xx__xxx__xxx__xxx_x__ args) =>
            {
                Height = BaseHeight + args.___x_xxx____x___xxxxxx_x;
                _canvas.HeightRequest = BaseHeight + args.___x_xxx____x___xxxxxx_x;
                _xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(_canvas, _rootBox, new Rectangle(0, 0, base.Width, base.Height));
                _rootBox.HeightRequest = BaseHeight + args.___x_xxx____x___xxxxxx_x;
            };
            // Unsubscribed in Dispose, so the brain does not keep calling into a closed dialog.
            _brain.__xxxx_x_x_______x_xx_x_._x_xxx____xx_____x___ += OnBrainChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Everything is enabled except the two mutually exclusive options, which follow the
        /// current checkbox state and focus thought.
        /// </summary>
        private void UpdateSensitivity()
        {
            _promptEditor.Sensitive = true;
            _focusButton.Sensitive = _includeRelatedCheckBox.State == CheckBoxState.Off;
            _includeRelatedCheckBox.Sensitive = _focusThought == null;
            _creativitySlider.Sensitive = true;
            _okButton.Sensitive = true;
        }

        /// <summary>
        /// Re-arms the cancel notification after a path that cleared it.
        /// </summary>
        public void _xxx__x_xxx_x___xx_____()
        {
            _notifyCancel = true;
        }

        /// <summary>
        /// Pushes field values into the controls; it is also run again after brain changes. Without
        /// a focus thought, the button shows localized placeholder text. The label shows creativity
        /// as an int, while OnCreativityChanged shows the float. The length slider and the language
        /// combo are not touched here.
        /// </summary>
        private void RefreshControls()
        {
            _promptEditor._xx_x___x_____x__x__xx_x = _prompt;
            _promptEditor._xx_xx____xx____x__xxx();
            _xx__x___x__x_x__x__x_xx button = _focusButton;
            string label;
            if (_focusThought != null)
                label = _focusThought.__x_xx_x___xxxx_xx_x;
            else
                label = _focusButton.Label = Localization.GetText(Unscramble("ôÞß©£´ô\u00A0\u0081»\u009E\u0092pk{nfMASO%?;6\u000E#\u0007\u0014\u0010ìí¿ËúÒîÛÕ¶¬¨£\u008A\u008D\u0083\u0086\u009Dj}", ""), 0, false);
            button.Label = label;
            _includeRelatedCheckBox.State = _includeRelated ? CheckBoxState.On : CheckBoxState.Off;
            _creativityLabel.Text = string.Concat(Localization.GetText(Unscramble("", "\u0015Z¹uýF\u001Fí1ìzÐ?Ê"), 0, false), Unscramble(":'", "ÊW\u000FÎ^r"), $"{(int)_creativity}", Unscramble("¦", ""));
            _creativitySlider.Value = _creativity;
        }

        private void OnDisposed(object sender, EventArgs e)
        {
            if (__xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______ != null)
                __xx__x_xx_x_xx_xx_x__x_.__x___xxx___xx__xx______._x__xx_xx_xx_xx__xxxxx__(null);
        }

        /// <summary>
        /// Reacts only to the first change entry whose id matches this thought; the default struct
        /// means no entry matched. A change with its flag set closes the dialog at once.
        /// </summary>
        private void OnBrainChanged(object sender, WelreLio._xxxxx_xxxx__x_xx____x._xx___xx___x____x_xx__x e)
        {
            var change = e.__x__x_x_x___xxx__x____x._xxxxx___xx__x__xxxx_x_x.FirstOrDefault(c => c.__xxxxx_xxx__xx___x__xx_ == _thought.Id);
            if (!EqualityComparer<WelreLio._xxxxx_xxxx__x_xx____x.___xx___x____x__xx_x__xx>.Default.Equals(change, default))
            {
                if (change.__xx______x__x____x___)
                {
                    Dispose();
                    return;
                }

                // Replaces _thought with a fresh lookup so the forgotten check and the refresh see
                // current data.
                WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xx__xxxxxx__x_xxx_x__x lookup = _brain.____x__xxxxxx___x_xxx(_thought.Id);
                _thought = lookup.Thought;

                // A forgotten thought closes the dialog unless the brain's flag is set.
                if (_thought.ForgottenDateTime != null && !_brain._x___xxxxxxxx_xxxxx_x___)
                {
                    Dispose();
                    return;
                }

                // Marshals the control refresh onto the UI thread through Xwt's
                // Application.Invoke.
                Application.Invoke(() =>
                {
                    RefreshControls();
                }, true);
            }
        }

        /// <summary>
        /// Reports false while the language drop-down is open and true otherwise, including before
        /// the combo exists.
        /// </summary>
        public override bool _xxxx_x____xx__x_x___x => _languageCombo == null || !_languageCombo.IsDropDownOpen;

        /// <summary>
        /// Unsubscribes from the brain first. Unless OK or Enter cleared _notifyCancel, it raises
        /// the second event with the current state and nulls a static field before the base
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _brain.__xxxx_x_x_______x_xx_x_._x_xxx____xx_____x___ -= OnBrainChanged;

            if (_notifyCancel)
            {
                _xxxx__xx_xx_x_xxxx__x_x?.Invoke(this, new WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xxx___xx_____xxx_x__(_prompt, _focusThought, _includeRelated, _creativity, _maxLength, default, _thought, _languageName));
                _xx_xxxx_xxxxx_xx__xxx_._xx_x___xx_x____x____ = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the whole widget tree inside a 450-wide window whose starting height is 6 * 100 /
        /// 6 = 100. The content is stacked top to bottom and placed on a canvas so the help button
        /// can sit at absolute coordinates.
        /// </summary>
        private void BuildLayout()
        {
            base.Width = 450;
            base.Height = 6 * 100 / 6;

            _rootBox = new VBox()
            {
                Margin = new WidgetSpacing(0, 0, 0, 0),
                Spacing = 0,
            };
            var content = new VBox()
            {
                Margin = new WidgetSpacing(20, 20, 20, 20),
                Spacing = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows ? 15 : 13,
            };
            var title = new ___x_____xx_x_x_x_xx_x__(Localization.GetText(UnscrambleText("ëßÜ¬¤µ÷¡\u008E\u00A0\u009A\u0088aLwwEUOAU,$\u00151>\n\u0002\u0013UÖæàþýëÍÞß", "í¼\u0096n·Ülz§"), 0, false) + UnscrambleText("H", ""))
            {
                TextAlignment = Alignment.Center,
            };
            title.Font = title.Font.WithSize(18).WithWeight(FontWeight.Medium);
            var titleBox = new HBox();
            titleBox.PackStart(title, true);
            content.PackStart(titleBox);

            _promptEditor = new WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx(Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__x__x__x__x_xx___.Text, true, !IsDragLinking, true);
            _promptEditor.___x_x__x_x___xxx_xx___._____x_x_xx__xxx_x___xx_ = Ixlerio.____x_xxxxxx___x__xxxx.Wrap;
            _promptEditor.__x__x_xx_xxx_xx__xxxx = Localization.GetText(UnscrambleText("ÑõÂÆÞß\u0091\u0087¤\u009A´\u0096\u008C·\u0092\u0090c\u007FuoKF^sW$ <=O<\0\u0006\u0014çÅóôÅ÷ÂÔß¦¢¾´»\u0083\u009F\u00A0\u009E{~", "ô\u009A\u009Dh"), 0, false);
            _promptEditor.TooltipText = Localization.GetText(UnscrambleText("", "ÚJúGK´²#N»\u001C\u0087"), 0, false);

            _promptEditor.__xxxx___x__xxxx___xxx_x += OnPromptChanged;
            // Clamps the prompt font to at least 14 points, for example 12 becomes 14 and 14.4
            // stays.
            _fontSize = (float)Math.Max(14.0, _fontSize);
            var font = Xwt.Drawing.Font.FromName(_fontName).WithSize(_fontSize);

            _promptEditor.Font = font;
            content.PackStart(_promptEditor);

            _focusButton = new _xx__x___x__x_x__x__x_xx(Localization.GetText(UnscrambleText("èÚÛ\u00AD§¨ø\u009C\u008D¥\u009D\u008DdOjxxVJFP/)\n<=\u000F\u0005\u0016V,ãù×ôÌÝÕÏÊ\u0091¤¼¯\u0086\u0080\u009B", "Ù\u0018\r\u00AD¿\u0082Ê"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 200,
            };
            _focusButton.TooltipText = Localization.GetText(UnscrambleText("\u001B\u000F\u000C\u0018\u0014å§ÑþÐÊØÖý¤¦ª¤¼\u0090\u0082\u009D\u0097EanzrC\u0005a\\4\u0004!;(\u0006\u0012\u0005,\u0017éøóóÖýßØÒ±¥£", "=µ&F\u000C\u008B"), 0, false);

            _focusButton.Clicked += OnFocusButtonClicked;
            _focusButtonBox = new HBox()
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            _focusButtonBox.PackStart(_focusButton, false);

            content.PackStart(_focusButtonBox, false);
            _includeRelatedCheckBox = new _x_xxxxx_x____x_x_xx_x_x(Localization.GetText(UnscrambleText("T~\u007FICT\u0014\0!\u00019)\u0001,\u0017\u0017åõïáõÌÄõÑÞª¢³õ·\u009A\u0095´\u0096oapiGGvXL\u0006#=.\u0004\u0010\u001B", ""), 0, false));
            _includeRelatedCheckBox.TooltipText = Localization.GetText(UnscrambleText("Ws@D@Q\u0013\u0005\"\u001C6\u0014\u0002)\u0010\u0012æøðìöÉÃðÒ£¥¿°ð°\u009F\u0096¹j`|sl@BuU3\u000B 8)\u0001\u0013\u0006-ïèâáõÓ", ""), 0, false);
            _includeRelatedCheckBox.Clicked += OnIncludeRelatedClicked;

            // Empty labels that can expand on both sides keep the checkbox centered in its row.
            var checkBoxRow = new HBox();
            var leftSpacer = new Label("")
            {
                WidthRequest = 10,
            };
            var rightSpacer = new Label("")
            {
                WidthRequest = 10,
            };
            checkBoxRow.PackStart(leftSpacer, true);
            checkBoxRow.PackStart(_includeRelatedCheckBox, false);
            checkBoxRow.PackStart(rightSpacer, true);

            content.PackStart(checkBoxRow);

            var creativityBox = new VBox()
            {
                Spacing = 5,
            };
            _creativityLabel = new ___x_____xx_x_x_x_xx_x__(string.Concat(
                Localization.GetText(UnscrambleText("", "fY{¡@J"), 0, false),
                UnscrambleText("(9", "\u0083|ð!oGmÝr¸"),
                $"{_creativity}",
                UnscrambleText("é", "\u0012(\u0098ù")))
            {
                TextAlignment = Alignment.Center,
            };
            _creativityLabel.Font = _creativityLabel.Font.WithSize(14);
            var creativityLabelRow = new HBox();
            creativityLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            creativityLabelRow.PackStart(_creativityLabel, true);

            creativityBox.PackStart(creativityLabelRow, true);

            // Creativity runs from 0 to 100 and snaps to steps of 5 in OnCreativityChanged.
            _creativitySlider = new _xxx_xxx_x__x__xxxx__x_
            {
                MinimumValue = (0.0),
                MaximumValue = (100.0),
                Value = _creativity,
                WidthRequest = 200,
            };
            _creativitySlider.TooltipText = Localization.GetText(UnscrambleText("", ""), 0, false);
            _creativitySlider.ValueChanged += OnCreativityChanged;
            var creativitySliderRow = new HBox();
            creativitySliderRow.HorizontalPlacement = WidgetPlacement.Center;
            creativitySliderRow.PackStart(_creativitySlider, false);

            creativityBox.PackStart(creativitySliderRow, false);
            content.PackStart(creativityBox, false);

            var lengthBox = new VBox()
            {
                Spacing = 5,
            };
            _lengthLabel = new ___x_____xx_x_x_x_xx_x__(string.Concat(Localization.GetText(UnscrambleText("÷Ó\u00A0¤\u00A0±ó¥\u0082¼\u0096umHssAYSM)( \u00115\u0002\u0006\u001E\u001FQÑâæÿáÆÅÙÊ", "4çÙ½+"), 0, false), UnscrambleText("\u0086ã", "xµä©`Q1=³C"), $"{_maxLength}"))
            {
                TextAlignment = Alignment.Center,
            };
            _lengthLabel.Font = _lengthLabel.Font.WithSize(14);
            var lengthLabelRow = new HBox();
            lengthLabelRow.HorizontalPlacement = WidgetPlacement.Center;
            lengthLabelRow.PackStart(_lengthLabel, true);

            lengthBox.PackStart(lengthLabelRow, true);
            _lengthSlider = new _xxx_xxx_x__x__xxxx__x_
            {
                MinimumValue = (50.0),
                MaximumValue = (1000.0),
                Value = (_maxLength),
                WidthRequest = 200,
            };
            _lengthSlider.TooltipText = Localization.GetText(UnscrambleText("ìÆ×Ñ«¬ü\u0098\u0089©\u0081\u0081\u0099Cn||RFZ\\S-\u000E893\t\nZ,íûôÔñÐÂÇî®§£¢´\u0094", "}ùÎbiÉ@\u0088"), 0, false);
            _lengthSlider.ValueChanged += OnLengthChanged;
            var lengthSliderRow = new HBox();
            lengthSliderRow.HorizontalPlacement = WidgetPlacement.Center;
            lengthSliderRow.PackStart(_lengthSlider, false);

            lengthBox.PackStart(lengthSliderRow, false);
            content.PackStart(lengthBox, false);

            var languageRow = new HBox { HorizontalPlacement = WidgetPlacement.Center };

            _languageCombo = new _____xxx__x___xxxx__x_x();
            _languageCombo.WidthRequest = 200;

            _languageCombo.SelectionChanged += OnLanguageChanged;

            // Every culture code except one becomes a display name in the combo, which creates the
            // index offset used in OnLanguageChanged.
            foreach (var culture in Localization._xx_xxx___xxxxx_xxx_x__x.Where(code => code !=
                Localization._x_xxx_xx_x__xxxxx_x__xx
              ))
                _languageCombo.Items.Add(new System.Globalization.CultureInfo(culture).DisplayName);

            // The current culture comes from one static setting, or a fallback field when that
            // setting is null, resolved against the culture list with a fixed default.
            var currentCulture = WelreLio._x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x._x_xxxx___x___xxxx_x____(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xx_x____xx_x__x___xxx == null ? __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_x__xxx____xx_xxx___x_ : __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xx_x____xx_x__x___xxx, Localization._xx_xxx___xxxxx_xxx_x__x, UnscrambleText("cc9Nq", ""));

            // Subtracts 1 to turn a list index into a combo index, the reverse of
            // OnLanguageChanged.
            _languageCombo.SelectedIndex = Localization._xx_xxx___xxxxx_xxx_x__x.IndexOf(currentCulture) - 1;

            _languageName = new System.Globalization.CultureInfo(currentCulture).DisplayName;

            _languageCombo.SelectionChanged += OnLanguageChanged;

            languageRow.PackStart(_languageCombo);

            content.PackStart(languageRow, false);

            _okButton = new _xx__x___x__x_x__x__x_xx(Localization.GetText(UnscrambleText("", "8ôáîîIzÊ"), 0, false))
            {
                HeightRequest = 30,
                WidthRequest = 300,
            };
            _okButton.TooltipText = Localization.GetText(UnscrambleText("\u0019\r\n\u001E\u0016ç©ÏüÒÌÞÔÿÚ¨¨¦º\u0096\u0080\u009F\u0099ºolxtE\u0007wRP >2.\u0004", ""), 1, false);
            _okButton.Clicked += OnOkClicked;

            var okRow = new HBox();
            okRow.HorizontalPlacement = WidgetPlacement.Center;
            okRow.PackStart(_okButton, false);
            content.PackStart(okRow, false);

            _rootBox.PackStart(content, false);
            _canvas = new Canvas();
            // The root box fills the canvas at the current window size; the size-change handler
            // redoes this later.
            _canvas.AddChild(_rootBox, new Rectangle(0, 0, base.Width, base.Height));

            var helpButton = new _xx__x___x__x_x__x__x_xx(UnscrambleText("\u009Fùí", "Þ\u00903\u001Dñ®|®Óþ"))
            {
                TooltipText = Localization.GetText(UnscrambleText("\u0087£°´°\u0081Ãµ\u0092Mee}XCCQI#=980!\u0005\u0012\u0016îï¡ÞøÈÛ", "gU\tý8®¨"), 0, false),
            };
            helpButton.Clicked += OnHelpClicked;

            // Puts the help button near the top-right corner, 30 from the right edge on Windows
            // and 50 elsewhere, at y = 8.
            var helpX = WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows ? base.Width - 30 : base.Width - 50;

            _canvas.AddChild(helpButton, helpX, 8);
            Content = _canvas;
        }

        /// <summary>
        /// Gives keyboard focus to the prompt editor, but only while it is enabled.
        /// </summary>
        protected override void _x____xx__xxx_x____x____()
        {
            if (_promptEditor.Sensitive)
            {
                _promptEditor.SetFocus();
            }
        }

        /// <summary>
        /// Centers the dialog on the brain view's point, offset by the window's converted origin.
        /// With the width of 450 and height of 100, the top-left corner sits 225 left of and 50
        /// above that point.
        /// </summary>
        public void __xxx_x__xx_____x__xxxxx(__xx__xxxxx_x__xxx_x_x__ window, WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx.______x_xx_x_x_xx_xx___x brainView)
        {
            var origin = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x_xxxxxx_x_x__xx____xx_(window.__x__xx_x_x_xxxxxxx_xxx_);
            var x = origin.X + brainView.____xx___xxx_x_x__xxxxxx.X + base.Width / -2.0;
            var y = origin.Y + brainView.____xx___xxx_x_x__xxxxxx.Y + base.Height / -2.0;
            base.Location = new Point(x, y);
        }

        /// <summary>
        /// Same transform as Unscramble: a four-character key seed and an XOR with (seed + 7 * i) %
        /// 255.
        /// </summary>
        private static string UnscrambleText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Shared logger for all instances, used by CollectRelatedNames.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Log = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_.GetLogger(Unscramble("", ""));
    }
}
