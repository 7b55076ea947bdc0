/*
 * A dialog that collects a prompt and generation settings for one thought: an optional target
 * thought, whether to include its children, a creativity value from 0 to 100 snapped to steps of
 * 5, a length from 50 to 1000 snapped to steps of 50, and an output language. The constructor
 * copies the incoming settings object into fields, builds the widgets, wires the handlers, pushes
 * the field values into the widgets and sets which controls are enabled, in that order. Widget
 * handlers write user changes back into the fields. Generating, by button or by Enter, packs the
 * fields into a new settings object, raises the first public event and disposes the dialog.
 * Disposing any other way raises the second event with the current fields, and a change to the
 * thought in the brain can refresh the widgets or close the dialog.
 */
using Ixlerio._x_x_x_x_x_xx_xx_______x;
using Ixlerio._x_x_xx__xx_x__xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx;
using WelreLio.__x_xxxx____xx_xxx_xx;
using WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using ValviDex;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public class _x_x_xx___x_xxx__xxx_x_x : _____x______x_xxxx_x_x_, CancellableDialog
    {
        /// <summary>
        /// Static logger shared by every instance; GetChildNames writes to it when the child lookup
        /// reports failure.
        /// </summary>
        private readonly static WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.ILogger Log = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.__xxxx__xxx__xx____xxx_.GetLogger(Decode("ÉÌÎðË¡®\u00A0û\u0098\u0086\u0099\u009A\u008Cow TuwB^MX.9\u0013>\u000C\u000C\u0002\u0016\nìãýÞÈÉÃÙÚ", "I¨k@#\u0098ÛÄÌ"));

        private Screen _screen;

        private WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ _view;

        private ___xx__xx_xx_xx______x__ _owner;

        private _x__x_xx_xx_x__xxx_x_xxx _thoughtPicker;

        private string _promptText;

        private WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ _brain;

        private string _fontName;

        private float _fontSize;

        /// <summary>
        /// Height in pixels added to the extra height reported by the prompt entry, so the dialog,
        /// canvas and content box all grow by the same amount as the prompt grows.
        /// </summary>
        private const int BaseHeight = 360;

        /// <summary>
        /// Thought chosen in the picker. While it is null the include-children check box stays
        /// enabled; once it is set, the check box is disabled.
        /// </summary>
        private WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ _targetThought;

        /// <summary>
        /// Asks the brain whether the permission given as the first argument holds for the current
        /// thought's Id. BuildLayout passes its negation to the prompt entry constructor, so
        /// _thought must be assigned before BuildLayout runs.
        /// </summary>
        private bool CanEdit => _brain.___x__xx__xx_x_xx_xx___x(WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xx_x__x___x__x_x__x__x.__xx_x_xx__x____xxxx_xxx_x_x_x__x, _thought.Id);

        private bool _includeChildren;

        private float _creativity;

        private float _length;

        private string _childNames;

        /// <summary>
        /// Thought the dialog works on. OnBrainChanged replaces it with a fresh copy from the brain
        /// and closes the dialog if it was removed or forgotten.
        /// </summary>
        private WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ _thought;

        private string _languageName;

        private VBox _contentBox;

        private Canvas _canvas;

        private HBox _targetBox;

        private WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx.___x_x___xx___xxx_xxxx _promptEntry;

        private _x_xx__xxxxxx_x_x_x_xx_x _targetButton;

        private ___xxx__xxx__xxxxxx_x_ _includeChildrenCheckBox;

        private _x___xx__x_xx_____ _creativityLabel;

        private __x___xxx_xx_______x _creativitySlider;

        private _x___xx__x_xx_____ _lengthLabel;

        private __x___xxx_xx_______x _lengthSlider;

        private _x_x_xxxx_xx__xx_xxxx_ _languageCombo;

        private _x_xx__xxxxxx_x_x_x_xx_x _generateButton;

        /// <summary>
        /// Raised with a new settings object when the user generates, either from the button or
        /// with Enter in the prompt.
        /// </summary>
        public event EventHandler<_xx_x__xxxxxx_xx_xxx_xx_> _x_xxxx__xx_x___xxxx__x;

        /// <summary>
        /// Raised from Dispose with the current field values, but only while _notifyCancel is true,
        /// which means the dialog closed without generating.
        /// </summary>
        public event EventHandler<_xx_x__xxxxxx_xx_xxx_xx_> _x_x__xx_xx__x__xxxx__xx;

        /// <summary>
        /// Starts true so that every close counts as a cancel. The generate paths set it to false
        /// just before Dispose so that the cancel event is not raised after the generate event.
        /// </summary>
        private bool _notifyCancel = true;

        /// <summary>
        /// Every field read by BuildLayout, RefreshFromState and UpdateSensitivity is set here
        /// before those calls. Reordering them would let the layout read an unset _thought or font.
        /// </summary>
        public _x_x_xx___x_xxx__xxx_x_x(Screen screen, WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ view, ___xx__xx_xx_xx______x__ owner, WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_ brain, _xx_x__xxxxxx_xx_xxx_xx_ settings)
            : base(owner)
        {
            _screen = screen;
            _view = view;
            _owner = owner;
            _brain = brain;
            _promptText = settings._xx__x_xx___xx___xx_xx_;
            _targetThought = settings.___xxxxxx_xxx_x____x_;
            _includeChildren = settings._x_xxx___xx__xxxx_xx____;
            _creativity = settings._x_x__x_xx_xxxxxxx_x;
            _length = settings._xx___xx_x_xx___x_x_x_xx;
            _thought = settings._x_xxxxxxx___xx_x__x_x_;
            _languageName = settings._x_x_____xxxxxxxx__xxx__;
            WelreLio._xxx_____xx_x_x_xx__x.___xxxxx__x___xxx_xxx_x_ style = brain._x_x_xxx__xx__xx__x_xxx_._x__x_____xx_xx__xxxxx;
            _fontName = style._xx_xx__x_x__xx__xxx_x__;
            // The base font size is multiplied by 1.2 only when this thought's Id equals the Id
            // held by _x_x_xxxxxx_x__xx____x__. BuildLayout later raises any result below 14 to
            // 14: a base of 10 gives 10 × 1 = 10 and becomes 14, while a base of 12 on the
            // matching thought gives 14.4 and is kept.
            _fontSize = _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._xx___xxx_xx___x_x_x___x * (_thought.Id == _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._xxxxxxxxxxxxx_xxxx_xxx ? 1.2f : 1f);

            // Widgets must exist before AttachHandlers subscribes to them. RefreshFromState writes
            // field values into them, and UpdateSensitivity reads the check box state that
            // RefreshFromState has just set.
            BuildLayout();
            AttachHandlers();
            RefreshFromState();
            UpdateSensitivity();
        }

        private void OnHelpClicked(object sender, EventArgs e)
        {
            ______x__x_xxx_x____x_.__x_x_xxx__x_x__x__xxx__(Decode("ãæíÐÔ\u0094\u009A\u0093¡¸°ö¶\u0088ÂÃ\u008DBx|y", "»\u0082Övø³"), true);
        }

        private void OnTargetButtonClicked(object sender, EventArgs e)
        {
            // Takes the target button's bounds in screen coordinates and widens the rectangle to
            // 300 so the picker opens anchored at the button with a fixed width.
            Rectangle rectangle = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xxxxxx__xx__xxxxx__x__x(_targetButton);
            rectangle.Width = 300.0;
            __xx_x__xxxxxx__xxxxxx picker = new __xx_x__xxxxxx__xxxxxx(_targetButton, rectangle, this, _brain, CreatePickerHeader());
            _thoughtPicker = picker;
            // When the picker goes away by any route, keyboard focus goes back to the prompt
            // entry.
            _thoughtPicker.Disposed += delegate
            {
                _promptEntry.SetFocus();
            };
            picker._x_x_xx_x_x_x______x_x_ += OnThoughtPicked;
            // This pair of lines sets the rule used across the dialog. The target button is
            // enabled only while include-children is unchecked, and the check box is enabled only
            // while no target is chosen, so the user can pick one of the two but not both.
            _targetButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _targetThought == null;
        }

        private void OnThoughtPicked(object sender, _xxx_xx__x__x_xx__xx_x__ e)
        {
            // Picked items of this type are ignored; the picker stays open and sensitivity is left
            // unchanged.
            if (e._x_xxxx_x___x_x_x_xxx is __x___x_xx___x___xx_x_x_)
            {
                return;
            }

            // With a count of zero nothing is applied and the picker stays open; only the
            // sensitivity rule is re-evaluated below.
            if (e._xx_xxxxx_xx_xxx__x_xxx > 0)
            {
                if (e._x_xxxx_x___x_x_x_xxx._xx_x_xx____xx_x___xx__ == WelreLio.__x___x___xx__x_x_xxxxx.__x_x_x_x____x_xxxx__x_x_.Thought)
                {
                    // When this flag is set, the picked thought's Id is passed on to the static
                    // method and the handler returns at once, so the target is not changed and the
                    // picker is not closed.
                    if (e._xx__x___x_x_x_xxxxxx_xx)
                    {
                        __xx__xx_xxxxxxx__xxxx__._xxxx_x__xxxxxx__x___xxx(e._x_xxxx_x___x_x_x_xxx.__x_xxxxx__x___x_xxx_xxx.Id);
                        return;
                    }

                    // Looks the picked Id up again in the brain and keeps that entry's thought
                    // rather than the picker's object. The button then shows its name.
                    _targetThought = _brain.__x___xx_x_xxx_xx_x_xx(e._x_xxxx_x___x_x_x_xxx.__x_xxxxx__x___x_xxx_xxx.Id).Thought;
                    _targetButton.Label = _targetThought.____x_xxxxxx_x__x_xx_xxx;
                }

                // Reached for any item kind once the count is positive, so the picker closes even
                // when the item was not a Thought.
                ClosePicker();
            }

            _targetButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _targetThought == null;
        }

        /// <summary>
        /// Assumes a picker was opened earlier. With no prior click on the target button,
        /// _thoughtPicker is null here.
        /// </summary>
        private void ClosePicker()
        {
            _thoughtPicker.Dispose();
        }

        private Widget CreatePickerHeader()
        {
            // Header strip shown at the top of the picker. Its background colour depends on a
            // platform flag, and it holds a single menu button packed at the right end.
            HBox hBox = new HBox
            {
                Spacing = 5.0,
                MinHeight = 24.0,
                BackgroundColor = (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx ? ___xxxxxxx_x_xxx____xx_.__x_________xxxxx__xxx : ___xxxxxxx_x_xxx____xx_._xxx__xx_x__xx_xx_xx_xx_)
            };
            __xxxx_______x_x__x_x___ menuButton = new __xxxx_______x_x__x_x___(Decode("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÊçðÿúÕ\u0083÷Ô¯¤±¹º§\u0099\u0087\u008Emg>v}QE\\T2f?8:", ""), null)
            {
                MinWidth = 24.0,
                MinHeight = 24.0,
                _xxx_x____xxx_x_xx__xx_ = true,
                TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u0099¶²\u0085\u009B\u008Edbe_zHHFZ6 ?9\u001A\u000C\r\u001F\u0015æ¦ÂùïÁêÑÍ©¨\u00A0¦\u0088\u008C\u0085\u009D\u008Ciw", "p\u0017AÞ}\\°ÑþíãÖ(\u000C2"), 0, false)
            };
            // Each click builds a fresh menu. When the flag checked below is set, the button's
            // state property stays true until the menu raises Closed.
            menuButton.__x__x__xxxx_x_x__x_ += delegate
            {
                Xwt.Menu menu = CreateMenu(menuButton);

                if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
                {
                    menuButton.____x_x_x_x_x_x_x_x_x_x = true;
                    menu.Closed += delegate
                    {
                        menuButton.____x_x_x_x_x_x_x_x_x_x = false;
                    };
                }
            };
            hBox.PackEnd(menuButton);
            return hBox;
        }

        private Xwt.Menu CreateMenu(__xxxx_______x_x__x_x___ anchor)
        {
            // The menu holds one item that clears the target. The item is enabled only while a
            // target is set, so it cannot be chosen when there is nothing to clear.
            Xwt.Menu menu = __xx__xx_xxxxxxx__xxxx__.__x__x__x_____x___xxx___();
            MenuItem menuItem = new MenuItem
            {
                Label = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("ó×¤\u00A0¼½Ï©\u0086¢\u0095jytrUoJXX6*&0\u000F\t*\u001C\u001Dïåö¶ÜÊÈÕÉ\u0081¦¾£»\u009D\u0098§\u0092m|w\u007Fj", "ÌÕ/å§7§\u0098é"), 0, false),
                Sensitive = (_targetThought != null)
            };
            // Clearing resets the target and the button label to the localised default, closes the
            // picker and re-evaluates sensitivity. With the target now null, the include-children
            // check box becomes enabled again.
            menuItem.Clicked += delegate
            {
                _targetThought = null;
                _targetButton.Label = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("ª\u009C\u009Dhdu7aNz]S6-9,\u0018\u0003\u0003\u0011\tãýùøðáÅÒÖ®¯á\u0085¸\u0090¨\u009D\u0097umwbILDG^(3", "O\u001Aä\u00A0\u008F3"), 0, false);
                ClosePicker();
                _targetButton.Sensitive = (_includeChildrenCheckBox.State == CheckBoxState.Off);
                _includeChildrenCheckBox.Sensitive = (_targetThought == null);
            };
            menu.Items.Add(menuItem);
            // Attaches the menu to the anchor button through the static helper before returning it
            // to the click handler.
            _x__x_x_xx__xxxxxx_xxx_._x_xxx__xx_x__x____x____(menu, anchor);
            return menu;
        }

        private void OnPromptTextChanged(object sender, Ixlerio._x_xxxx___x____x__xx_x__._xx__x___x_x___xxxxxx_xx e)
        {
            _promptText = _promptEntry.____xx_xx_x_x__xxxx;
        }

        private void OnIncludeChildrenClicked(object sender, EventArgs e)
        {
            // The field follows the check box on every click. The child names are rebuilt only
            // when it turns on; turning it off leaves the last list in _childNames.
            _includeChildren = _includeChildrenCheckBox.Active;
            if (_includeChildren)
            {
                _childNames = GetChildNames();
            }

            _targetButton.Sensitive = _includeChildrenCheckBox.State == CheckBoxState.Off;
            _includeChildrenCheckBox.Sensitive = _targetThought == null;
        }

        private void OnCreativityChanged(object sender, EventArgs e)
        {
            int step = 5;
            // Snaps the slider to the nearest multiple of 5. Math.Round uses banker's rounding by
            // default, so 37 gives 7.4, rounds to 7 and becomes 35, while 62.5 gives 12.5, rounds
            // to the even 12 and becomes 60.
            double rounded = Math.Round(_creativitySlider.Value / (double)step) * (double)step;
            if (_creativitySlider.Value != rounded)
            {
                _creativitySlider.Value = rounded;
                _creativity = (float)_creativitySlider.Value;
            }

            // The label is rebuilt on every change from a localised caption, a separator, the
            // current _creativity value and a suffix.
            _creativityLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", ""), 0, false) + Decode("\u0016\u0013", "Yþ\"±®\u008C:Ü\u009Có") + $"{_creativity}" + Decode("$", "±Bªb7Ý4\u0003");
        }

        private void OnLengthChanged(object sender, EventArgs e)
        {
            int step = 50;
            // Same snapping as creativity with a step of 50. For example, 175 gives 3.5, rounds to
            // the even 4 and becomes 200, while 125 gives 2.5, rounds to 2 and becomes 100.
            double rounded = Math.Round(_lengthSlider.Value / (double)step) * (double)step;
            if (_lengthSlider.Value != rounded)
            {
                _lengthSlider.Value = rounded;
                _length = (float)_lengthSlider.Value;
            }

            _lengthLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("o[X,(){\u001D\n$\u001E\u000C\u001AÁèúþÐÈÄÞÑ«\u0088º»\u008D\u0087\u0088Øªj~wYN]AB", "ÚÎr\u000F}z¦K"), 0, false) + Decode("\u0012\u000F", "") + $"{_length}";
        }

        private void OnLanguageChanged(object sender, EventArgs e)
        {
            // Keeps the shown display name for the settings object. The code that is sent out is
            // stored on the next line.
            _languageName = _languageCombo.SelectedText as string;
            // Combo positions are one lower than positions in Languages, matching the one code
            // filtered out when the combo was filled. Combo index 0 maps to Languages[1], and
            // BuildLayout applies the reverse offset of minus one.
            __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxx_xxxx_xxx__x_xxxx = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.Languages[_languageCombo.SelectedIndex + 1];
        }

        /// <summary>
        /// Turns an encoded literal into text. It reads the first four characters of the key, so
        /// the key must have at least four.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum of the first four key characters is cast to char, which wraps it into
            // 0–65535.
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255, a value from 0 to 254. For
                // example, with a seed of 300, index 2 is XORed with (300 + 14) % 255 = 59. XOR
                // undoes itself, so running the same key over the output gives back the input.
                chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
            }

            return new string(chars);
        }

        private void OnGenerateClicked(object sender, EventArgs e)
        {
            // Snapshot of every setting field, with the fixed mode value __xxx_xx_x__x___xx,
            // handed to listeners and kept in the static slot below.
            _xx_x__xxxxxx_xx_xxx_xx_ result = new _xx_x__xxxxxx_xx_xxx_xx_(_promptText, _targetThought, _includeChildren, _creativity, _length, __x___x__x___x_xx.__xxx_xx_x__x___xx, _thought, _languageName);
            __xx_x___xx_xxx_x____x._x__x_xxxx_x_xx___x__xxx = result;
            _x_xxxx__xx_x___xxxx__x?.Invoke(this, result);
            // Cleared before Dispose so that Dispose does not also raise the cancel event for this
            // close.
            _notifyCancel = false;
            Dispose();
        }

        private string GetChildNames()
        {
            List<string> list = new List<string>();
            // Asks the brain for the children of the current thought, passing false for both
            // flags.
            ____x_x_x_____xxxxxx_x__ result = _brain._xx_x_x__x_______x__x__(_thought.Id, false, false);
            // A failed result is only logged with its first error, if any. The loop below still
            // reads result.Data.
            if (!result._xxx___x_x__x_x__x_x__x_())
            {
                Log._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(Decode("", "\u0002¶£éùis\u0006¾Òj") + $"{_thought.Id}" + Decode("ãÀ", "") + result.Errors.FirstOrDefault(), Array.Empty<object>()), 241);
            }

            foreach (WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_ child in result.Data.__xxx___x_x____x___xx_)
            {
                list.Add(child.____x_xxxxxx_x__x_xx_xxx);
            }

            // Child names are joined in the brain's order with the decoded separator between them.
            // No children gives an empty string.
            return string.Join(Decode("\u0006\u0011", ""), list);
        }

        private void AttachHandlers()
        {
            _promptEntry.KeyReleased += delegate
            {
            };
            _promptEntry._xx_x_xxx_xx_xx_____xxx_(1024);
            // Enter on the main keyboard or the keypad generates like the button and closes the
            // dialog. This path does not store the result in the static slot that
            // OnGenerateClicked fills.
            _promptEntry.KeyPressed += delegate (object sender, Xwt.KeyEventArgs e)
            {
                if (e.Key == Key.NumPadEnter || e.Key == Key.Return)
                {
                    _x_xxxx__xx_x___xxxx__x?.Invoke(this, new _xx_x__xxxxxx_xx_xxx_xx_(_promptText, _targetThought, _includeChildren, _creativity, _length, __x___x__x___x_xx.__xxx_xx_x__x___xx, _thought, _languageName));
                    _notifyCancel = false;
                    Dispose();
                }
            };
            // When the prompt entry reports extra height, the dialog, the canvas and the content
            // box are each set to BaseHeight plus that amount. The content box is placed again
            // within the new bounds so that the three stay the same size.
            _promptEntry.____x_x_xxx_xx___x___x__ += delegate (object sender, Ixlerio._____xx__xx_xxxxxx__x_xx._xx__xxxxx_x_xxx_x_x_x__ args)
            {
                base.Height = BaseHeight + args.__xxxx___x_x___x__x_x_x_;
                _canvas.HeightRequest = BaseHeight + args.__xxxx___x_x___x__x_x_x_;
                _x__x_x_xx__xxxxxx_xxx_.__x_xxx__xxx___x_x_x___x(_canvas, _contentBox, new Rectangle(0.0, 0.0, base.Width, base.Height));
                _contentBox.HeightRequest = BaseHeight + args.__xxxx___x_x___x__x_x_x_;
            };
            // Listens to the brain for changes to this thought. Dispose removes this handler, so
            // the brain stops calling into a closed dialog.
            _brain._x_x_xxx__xx__xx__x_xxx_._____x_xx__x__x_x += OnBrainChanged;
            Disposed += OnDisposed;
        }

        /// <summary>
        /// Prompt, creativity slider and generate button are always enabled. Only the target button
        /// and the check box follow the exclusive-choice rule.
        /// </summary>
        private void UpdateSensitivity()
        {
            _promptEntry.Sensitive = true;
            _targetButton.Sensitive = (_includeChildrenCheckBox.State == CheckBoxState.Off);
            _includeChildrenCheckBox.Sensitive = (_targetThought == null);
            _creativitySlider.Sensitive = true;
            _generateButton.Sensitive = true;
        }

        /// <summary>
        /// Re-arms cancel notification, so a later close raises the second event again even after a
        /// generate path cleared the flag.
        /// </summary>
        public void __xxxxx_xx_xxxxx_x_x()
        {
            _notifyCancel = true;
        }

        /// <summary>
        /// Copies the fields into the widgets. It is called once from the constructor and later
        /// from OnBrainChanged on the UI loop. It does not touch the length slider or the language
        /// combo.
        /// </summary>
        private void RefreshFromState()
        {
            _promptEntry.____xx_xx_x_x__xxxx = _promptText;
            _promptEntry._x___xxxx_x_xxxxx__x();
            // Shows the target's name, or the localised default caption when no target is set.
            _targetButton.Label = ((_targetThought != null) ? _targetThought.____x_xxxxxx_x__x_xx_xxx : WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("üÖ§¡»¼Ì¨\u0099£\u0096ixssVnUY[7-'3\u000E\u0006+\u001F\u001Cèäõ·óÂÚöÓ\u00AD¾´\u00A0«²\u0085\u009B\u008Edbe", "y3¼O8ø"), 0, false));
            _includeChildrenCheckBox.State = (_includeChildren ? CheckBoxState.On : CheckBoxState.Off);
            // Creativity is shown truncated to an integer here, while OnCreativityChanged shows
            // the float value. Setting the slider on the next line runs the snapping handler.
            _creativityLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("", "\u008C Íæüo"), 0, false) + Decode("Æ$", "") + $"{(int)_creativity}" + Decode("Q", "");
            _creativitySlider.Value = _creativity;
        }

        /// <summary>
        /// On disposal, if the static holder is present, its setter-like method is called with
        /// null.
        /// </summary>
        private void OnDisposed(object sender, EventArgs e)
        {
            if (_x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__ != null)
            {
                _x___x__x_xxx_xxx__x__xx._x_x_xxxxxx_x__xx____x__._x__x_xx___xxxx_xx_xx_x(null);
            }
        }

        private void OnBrainChanged(object sender, WelreLio._xxx_____xx_x_x_xx__x.__xx___x__x_x__x_x_x_x_x e)
        {
            // Picks the first change in the event whose thought Id matches this dialog's thought.
            // Changes to other thoughts are ignored.
            WelreLio._xxx_____xx_x_x_xx__x.__xx_x_x_xx_x___x_xxx_x change = e._x___x_xxxxxx_x___xxx_xx._x_xxxxxx__xxxx_x___xxx.FirstOrDefault((WelreLio._xxx_____xx_x_x_xx__x.__xx_x_x_xx_x___x_xxx_x c) => c._xx___x__xxx__xx_x_xxxx == _thought.Id);
            // FirstOrDefault returns the type's default value when nothing matches, so comparing
            // against default detects that no change was found.
            if (!EqualityComparer<WelreLio._xxx_____xx_x_x_xx__x.__xx_x_x_xx_x___x_xxx_x>.Default.Equals(change, default))
            {
                // When this flag is set on the change, the dialog closes without reloading the
                // thought.
                if (change._x______xxx_x_x_x_xx_x)
                {
                    Dispose();
                    return;
                }

                // Reloads the thought from the brain so that later settings objects carry the
                // current copy.
                _xxx_x___xxx_xxx___x_ entry = _brain.__x___xx_x_xxx_xx_x_xx(_thought.Id);
                _thought = entry.Thought;
                // A forgotten thought closes the dialog unless the brain's flag is set.
                if (_thought.ForgottenDateTime.HasValue && !_brain.__x_x___xxx_xx__x__xx___)
                {
                    Dispose();
                    return;
                }

                // Application.Invoke queues the refresh on the Xwt UI loop, so widgets are updated
                // there whatever thread raised the change.
                Application.Invoke(() => RefreshFromState(), true);
            }
        }

        /// <summary>
        /// Reports false while the language drop-down is open and true otherwise, including before
        /// the combo exists.
        /// </summary>
        public override bool _xx___x____x__x_xx_xxxxx => _languageCombo == null || !_languageCombo.IsDropDownOpen;

        /// <summary>
        /// Unsubscribes first, then raises the cancel event and clears the static slot only when no
        /// generate path has cleared _notifyCancel. The base disposal comes last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _brain._x_x_xxx__xx__xx__x_xxx_._____x_xx__x__x_x -= OnBrainChanged;
            if (_notifyCancel)
            {
                _x_x__xx_xx__x__xxxx__xx?.Invoke(this, new _xx_x__xxxxxx_xx_xxx_xx_(_promptText, _targetThought, _includeChildren, _creativity, _length, __x___x__x___x_xx.__xxx_xx_x__x___xx, _thought, _languageName));
                __xx__xx_xxxxxxx__xxxx__._x_x__x__xxxxxx_x____xx = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts at 450 by 100. The height is changed later by the prompt entry's height event.
        /// </summary>
        private void BuildLayout()
        {
            base.Width = 450.0;
            base.Height = 100.0;
            _contentBox = new VBox
            {
                Margin = new WidgetSpacing(0.0, 0.0, 0.0, 0.0),
                Spacing = 0.0
            };
            // Inner column with 20-pixel margins on every side. Its spacing is 15 or 13 depending
            // on a platform flag.
            VBox vBox = new VBox
            {
                Margin = new WidgetSpacing(20.0, 20.0, 20.0, 20.0),
                Spacing = (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__ ? 15 : 13)
            };
            _x___xx__x_xx_____ titleLabel = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", ""), 0, false) + DecodeAlt("O", "@G\u0097V2Ú"))
            {
                TextAlignment = Alignment.Center
            };
            titleLabel.Font = titleLabel.Font.WithSize(18.0).WithWeight(FontWeight.Medium);
            HBox hBox = new HBox();
            hBox.PackStart(titleLabel, expand: true);
            vBox.PackStart(hBox);
            // The third argument is !CanEdit, so the prompt entry is built with that flag set
            // whenever the brain denies the checked permission.
            _promptEntry = new WelreLio.__x_xxxx____xx_xxx_xx.____x_x__xxx____xx.___x_x___xx___xxx_xxxx(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_.__x_x_xx_xxxx_xx_x__xxx_, true, !CanEdit, true);
            _promptEntry.__x________xxxx__xxxxxx._xx__x_xx_xx____xxxx_x_ = Ixlerio.__x__x_xx__xx_xx________.__xx_____xxx__xx_x_;
            _promptEntry._xx__x___x___x__xxx__x__ = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("ÎøùóÉÊ\u009Aú«\u0087¿£»¢\u0089\u009D\u009Fphd~qKhZ[-'(x\t\u000B\u001B\u001B\u001AÎæãðÌÏËÒÝ×©¡°¾\u0090½\u0095\u008F\u008A", "\\º S\u0093\u0080§zÂæY"), 0, false);
            _promptEntry.TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("ÐòÃÅßÐ\u0090\u0084¥\u009Dµ\u0095\u008D¨\u0093\u0093`~rnHGArT%'=>N3\u0001\u0005\u0015àÄðõúòÂÛ×¶\u00A0\u00A0", ""), 0, false);
            _promptEntry.__x_x_xxxx__x__x__x__xxx += OnPromptTextChanged;
            // Applies the lower bound of 14 to the size computed in the constructor before the
            // font is built.
            _fontSize = Math.Max(14f, _fontSize);
            Font font = Font.FromName(_fontName).WithSize(_fontSize);
            _promptEntry.Font = font;
            vBox.PackStart(_promptEntry);
            _targetButton = new _x_xx__xxxxxx_x_x_x_xx_x(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("CgtpLM\u001FyV\u0008\" >%\u000C\u001E\u0012\u000CäøúõÏìÆ×Ñ«¬ü\u008A\u0085\u0093\u00AD\u009A\u0092pnjmtOA@[+>", ""), 0, false))
            {
                HeightRequest = 30.0,
                WidthRequest = 200.0,
                TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", ""), 0, false)
            };
            _targetButton.Clicked += OnTargetButtonClicked;
            _targetBox = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            _targetBox.PackStart(_targetButton, expand: false);
            vBox.PackStart(_targetBox, expand: false);
            // Its state is set later by RefreshFromState, not here.
            _includeChildrenCheckBox = new ___xxx__xxx__xxxxxx_x_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", "`9øÌà&"), 0, false))
            {
                TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", "\u0011ãªÙÌ6H0þEz\u0095$ð\r"), 0, false)
            };
            _includeChildrenCheckBox.Clicked += OnIncludeChildrenClicked;
            // Expanding empty labels on both sides keep the non-expanding check box centred in its
            // row.
            HBox hBox2 = new HBox();
            Widget leftSpacer = new Xwt.Label("") { WidthRequest = 10.0 };
            Widget rightSpacer = new Xwt.Label("") { WidthRequest = 10.0 };
            hBox2.PackStart(leftSpacer, expand: true);
            hBox2.PackStart(_includeChildrenCheckBox, expand: false);
            hBox2.PackStart(rightSpacer, expand: true);
            vBox.PackStart(hBox2);
            VBox vBox2 = new VBox
            {
                Spacing = 5.0
            };
            _creativityLabel = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("\r962\n\u000B];èÆàâøãÎÜÜ²¦º¼³\u008D®\u0098\u0099lhi;_QOPLV0$ \"", "#·{ò'r'"), 0, false) + DecodeAlt("sp", "") + $"{_creativity}" + DecodeAlt("Ý", "¹õ\u0090¸ù "))
            {
                TextAlignment = Alignment.Center
            };
            _creativityLabel.Font = _creativityLabel.Font.WithSize(14.0);
            HBox hBox3 = new HBox();
            hBox3.HorizontalPlacement = WidgetPlacement.Center;
            hBox3.PackStart(_creativityLabel, expand: true);
            vBox2.PackStart(hBox3, expand: true);
            // Range 0–100. OnCreativityChanged snaps values to multiples of 5.
            _creativitySlider = new __x___xxx_xx_______x
            {
                MinimumValue = 0.0,
                MaximumValue = 100.0,
                Value = _creativity,
                WidthRequest = 200.0,
                TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", "@ÕÀ\u0007e"), 0, false)
            };
            _creativitySlider.ValueChanged += OnCreativityChanged;
            HBox hBox4 = new HBox();
            hBox4.HorizontalPlacement = WidgetPlacement.Center;
            hBox4.PackStart(_creativitySlider, expand: false);
            vBox2.PackStart(hBox4, expand: false);
            vBox.PackStart(vBox2, expand: false);
            VBox vBox3 = new VBox
            {
                Spacing = 5.0
            };
            _lengthLabel = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("ÜöÇÁÛÜì\u0088¹\u0099±\u0091\u0089´\u009FllbvjLC]~()#9:J<\u001D\u000BäÄáàò×", "\u007Füg´³6è"), 0, false) + DecodeAlt("÷ô", "") + $"{_length}")
            {
                TextAlignment = Alignment.Center
            };
            _lengthLabel.Font = _lengthLabel.Font.WithSize(14.0);
            HBox hBox5 = new HBox();
            hBox5.HorizontalPlacement = WidgetPlacement.Center;
            hBox5.PackStart(_lengthLabel, expand: true);
            vBox3.PackStart(hBox5, expand: true);
            // Range 50–1000. OnLengthChanged snaps values to multiples of 50.
            _lengthSlider = new __x___xxx_xx_______x
            {
                MinimumValue = 50.0,
                MaximumValue = 1000.0,
                Value = _length,
                WidthRequest = 200.0,
                TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("ª\u009C\u009Dhdu7aN`ZH&\r46:\u0014\u000C\0\u0012íçÔþÿÉÃÔ\u0094\u0096§½²\u009E\u008B\u009E\u009C\u008DUg`ziM[", ""), 0, false)
            };
            _lengthSlider.ValueChanged += OnLengthChanged;
            HBox hBox6 = new HBox();
            hBox6.HorizontalPlacement = WidgetPlacement.Center;
            hBox6.PackStart(_lengthSlider, expand: false);
            vBox3.PackStart(hBox6, expand: false);
            vBox.PackStart(vBox3, expand: false);
            HBox hBox7 = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            _languageCombo = new _x_x_xxxx_xx__xx_xxxx_();
            _languageCombo.WidthRequest = 200.0;
            _languageCombo.SelectionChanged += OnLanguageChanged;
            // Fills the combo with culture display names for every code in Languages except the
            // one excluded code, keeping their order.
            foreach (string cultureCode in from code in WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.Languages
                                           where code != WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.__x___x___x__xxx_xxxx
                                           select code)
            {
                _languageCombo.Items.Add(new CultureInfo(cultureCode).DisplayName);
            }

            // Resolves a language code from the stored preference, falling back to the other
            // stored value when the preference is null, with a decoded default as the last
            // argument.
            string languageCode = WelreLio.__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_.____x___x_x_xxx_xxx_xx_x((__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxx_xxxx_xxx__x_xxxx == null) ? __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_x_xx_xxxxxx_xxx__xxx : __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxx_xxxx_xxx__x_xxxx, WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.Languages, DecodeAlt("àâ¾Ïò", "\u0099°\u00AD\u008D÷áä"));
            // Subtracting one turns a position in Languages into a combo position. This matches
            // the plus-one offset in OnLanguageChanged.
            _languageCombo.SelectedIndex = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.Languages.IndexOf(languageCode) - 1;
            // The shown name comes from CultureInfo for the resolved code, so it matches the combo
            // text for the same code.
            _languageName = new CultureInfo(languageCode).DisplayName;
            _languageCombo.SelectionChanged += OnLanguageChanged;
            hBox7.PackStart(_languageCombo);
            vBox.PackStart(hBox7, expand: false);
            _generateButton = new _x_xx__xxxxxx_x_x_x_xx_x(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", "y\u000CL§T\u008FkC"), 0, false))
            {
                HeightRequest = 30.0,
                WidthRequest = 300.0,
                TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("NxysIJ\u001Az+\u0007?#;\"\t\u001D\u001FóéûÿòÊïÛØ¬¨©û\u009B\u0086\u0084\u0094\u008Aask", ",¸ZÊº\u00ADÈ9("), 1, false)
            };
            _generateButton.Clicked += OnGenerateClicked;
            HBox hBox8 = new HBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            hBox8.PackStart(_generateButton, expand: false);
            vBox.PackStart(hBox8, expand: false);
            _contentBox.PackStart(vBox, expand: false);
            // The canvas holds the content box at the dialog's current size and becomes the
            // dialog's content. The height handler resizes both later.
            _canvas = new Canvas();
            _canvas.AddChild(_contentBox, new Rectangle(0.0, 0.0, base.Width, base.Height));
            _x_xx__xxxxxx_x_x_x_xx_x helpButton = new _x_xx__xxxxxx_x_x_x_xx_x(DecodeAlt("", ""));
            helpButton.TooltipText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(DecodeAlt("", "bf3m\u0013§\u001C"), 0, false);
            helpButton.Clicked += OnHelpClicked;
            // The help button sits 8 pixels from the top and 50 or 30 pixels from the right edge,
            // depending on the platform flag. With the width of 450 that is x = 400 or x = 420.
            var num = ((!WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__) ? (base.Width - 50.0) : (base.Width - 30.0));
            _canvas.AddChild(helpButton, num, 8.0);
            Content = _canvas;
        }

        /// <summary>
        /// Focus goes to the prompt only when it is enabled.
        /// </summary>
        protected override void __xxx______x__xxxxx_____()
        {
            if (_promptEntry.Sensitive)
            {
                _promptEntry.SetFocus();
            }
        }

        /// <summary>
        /// Centres the dialog on a point: the owner's screen position plus the view's offset, minus
        /// half the dialog's size.
        /// </summary>
        public void _x_x_x__xxxxx__x___xx_x(___xx__xx_xx_xx______x__ owner, WelreLio.___x_xx_xx_xx_xx_x___x__._xxxx_xx_x_x_xx_xxxxxx.__x__x__xxxxxx__xx_ view)
        {
            Point point = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_.__x_xxx___x___xx__x(owner._xxx_xx_x_xxx_xxxxx___);
            // For example, with the owner at (400, 300), a view offset of (50, 20) and a 450 by
            // 360 dialog, x = 400 + 50 − 225 = 225 and y = 300 + 20 − 180 = 140.
            double x = point.X + view._x_x_x_x________x_xx_xx_.X - base.Width / 2.0;
            double y = point.Y + view._x_x_x_x________x_xx_xx_.Y - base.Height / 2.0;
            base.Location = new Point(x, y);
        }

        /// <summary>
        /// Same transform as Decode. Each character is XORed with (seed + 7·i) mod 255, where the
        /// seed is the char-wrapped sum of the first four key characters.
        /// </summary>
        private static string DecodeAlt(string text, string key)
        {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
