/*
 * Pushes shared option values out to every open window and keeps this tabbed window's controls in
 * step with them. A popup menu of option toggles is built from a list of option entries, and its
 * clicks are routed back through a position-to-option map. Option labels and checkboxes are
 * registered in a static list as they are created, and that list is searched by matching localized
 * text against a regex. Tab cycling, slider value mappings, secret masking and a timed highlight
 * rectangle drawn over one chosen control complete the file.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public partial class __x___xxx__xxxx____x_x_x : __x_xxx_______xxxxxx__, ITabbedWindow
    {
        private void ApplyDisplayOptionsToWindows()
        {
            // Walks each window returned for Guid.Empty and copies the current option values into
            // that window's own state, then asks it to apply them.
            foreach (__x__xxx_xx___x_xx__x___ window in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
            {
                // The window-side flag is true when either of the two option values is true.
                window._x_x_xxxx___x_x_x_xxx.__xxx_____xx__x_x___x.______x__xx_xxx___x_xxx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x__x____xxx_x_x_ || _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x____x___xxx_x_xx;
                window._x_x_xxxx___x_x_x_xxx.__xx_xx_x____x___x____x_._xxxxx_x__xx_x___x_x__();
            }

            // The first checkbox mirrors the first option value. When the second option is on, the
            // other checkbox is set Off and the first checkbox is hidden by setting its opacity to
            // zero.
            __xxxx___x____x_x_xxxxx.State = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx_xx_x__x____xxx_x_x_ ? CheckBoxState.On : CheckBoxState.Off;
            if (_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_x____x___xxx_x_xx)
            {
                ______x_xx____x____x_.State = CheckBoxState.Off;
                __xxxx___x____x_x_xxxxx.Opacity = 0;
            }
            else
            {
                ______x_xx____x____x_.State = CheckBoxState.On;
                __xxxx___x____x_x_xxxxx.Opacity = 1;
            }
        }

        private static string Unscramble(string text, string key)
        {
            // The key's first four characters are summed into one 16-bit char. Each text character
            // is then XORed with (that sum + 7 * position) % 255, because % binds tighter than ^.
            // For example, a key sum of 100 gives masks of 100, 107 and 114 for the first three
            // characters. XOR is its own inverse, so the same key restores the text.
            char pw = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] str = text.ToCharArray();
            for (int i = 0; i < str.Length; i++)
                str[i] = (char)(str[i] ^ (pw + i * 7) % 255);
            return new string(str);
        }

        private void SetupOptionsMenuButton()
        {
            // Lets users choose which options are shown.

            _xxx__xx____xx_x__xx___x.Clicked += (sender, e) =>
            {
                // A click is ignored while the existing menu reports its flag set. Otherwise the
                // item list and index map are rebuilt from scratch on every click.
                if (_x_xxxxx__x__x_xx___x_x != null && _x_xxxxx__x__x_xx___x_x.__xxx_x__xx__x___x__xx)
                {
                    return;
                }

                _x_x_x__x_x___xxxx___xx = __x_xxxxxxxx___x_x_xx_xx._xxx__xxx______xx_xxxx_;
                _xxx_xx__x___x_xx_x__x__ = new List<_x_xx_xx_____xx_xx__x__x>();
                _x__x__x_xxxxx__x_x_ = new Dictionary<int, ___x_x__x_xxxx___xxxxxxx>();

                // index counts every menu item, separators included, so the map's keys are item
                // positions. Separators take a position but get no map entry. Starting
                // lastWasSeparator at true drops a leading separator and collapses runs of
                // separators. For example, the entries [sep, A, sep, sep, B] produce A at 0, one
                // separator at 1 and B at 2, with the map {0: A, 2: B}.
                int index = 0;

                bool lastWasSeparator = true;
                foreach (___x_x__x_xxxx___xxxxxxx option in _x_x_x__x_x___xxxx___xx)
                {
                    // Only Option entries whose nested flag is true become menu items. Every other
                    // kind of entry except a separator is skipped.
                    if (option._x_xx___xx_x__xxx__x_x_x == _____x_xx_x_x_xx___xx___.Option && option._____x_xx_xx__x___xx_._x___x__x_xx_xxxxx_xx_x)
                    {
                        _x_xx_xx_____xx_xx__x__x menuItem = new _x_xx_xx_____xx_xx__x__x(
                            __xxx__x__x__xxxxxx__x._xx_x_x__x__xx___x_x__xx, _x__x_____x__xxxxxx__._x__xx__x__xx_x__xx___x,
                            __x_x__x__xxx_xxx____x__._x__xxx___xx_x__xxxx___x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____.___xxxx_xx_xx_x_xx_x);
                        // The item's checked flag is the negation of the shared options lookup for
                        // this option's key.
                        menuItem._xx__x____xx_x________ = !_xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xx____xx_x_______x__x(option._____x_xx_xx__x___xx_.__x______x_x_xx__x_____);
                        menuItem._xx___xx_xx____xxxx_xx = __xxx____xx__xx__x__x._xx_xxx_xxx__x____x____(option._____x_xx_xx__x___xx_);
                        _xxx_xx__x___x_xx_x__x__.Add(menuItem);
                        _x__x__x_xxxxx__x_x_.Add(index, option);
                        index++;
                        lastWasSeparator = false;
                    }
                    else if (option._x_xx___xx_x__xxx__x_x_x == _____x_xx_x_x_xx___xx___.__x__x_x__x_xxxx__x__ && !lastWasSeparator)
                    {
                        _x_xx_xx_____xx_xx__x__x separator = new _x_xx_xx_____xx_xx__x__x(
                            __xxx__x__x__xxxxxx__x._x_xx_x__x__xx__xxx___xx, _x__x_____x__xxxxxx__.___xxx_x__xx__xx_x___,
                            __x_x__x__xxx_xxx____x__._x__xxx___xx_x__xxxx___x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____.___xxxx_xx_xx_x_xx_x);
                        _xxx_xx__x___x_xx_x__x__.Add(separator);
                        index++;
                        lastWasSeparator = true;
                    }
                }

                // The menu is anchored at the button's bounds, but its width is fixed at 330.
                Rectangle bounds = _xxx_xxxxx____xxxxx___.__xx_xxx__xx_xxx_xxx_xxx(_xxx__xx____xx_x__xx___x);
                bounds.Width = 330;
                _x_xxxxx__x__x_xx___x_x = new __x_x___xx_x______xxxxx(Content, bounds, _xxx__xx____xx_x__xx___x.ParentWindow,
                    null, null, false, null, true, true, true);

                _x_xxxxx__x__x_xx___x_x._xx__x_xx_xx_x_xxxxxx_x(_xxx_xx__x___x_xx_x__x__);

                // Forwards the clicked item together with the menu. The handler reaches the option
                // through the position map built above.
                _x_xxxxx__x__x_xx___x_x._xx__x_xx_x_x_xx______x_ += (menuSender, menuArgs) =>
                {
                    OnOptionsMenuItemClicked(_x_xxxxx__x__x_xx___x_x, menuArgs.____x_xx___x_x_x__x_xx__);
                };
            };
        }

        private void OnOptionsMenuItemClicked(__x_x___xx_x______xxxxx menu, _xxx_xxx____x_____xxxx__ item)
        {
            // Items whose position has no map entry, such as separators, are ignored.
            if (!_x__x__x_xxxxx__x_x_.ContainsKey(item._x_xxx_x__xx_xx________))
            {
                return;
            }

            // The new value is the negation of the clicked item's flag. It is stored in the shared
            // options under the key of the option mapped to that position.
            bool visible = !item.__xxxxx_____x_x__x___xxx;
            _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__x_x__x__x__xxx_xxxxxxx(_x__x__x_xxxxx__x_x_[item._x_xxx_x__xx_xx________]._____x_xx_xx__x___xx_.__x______x_x_xx__x_____, visible);
        }

        private void UpdateDateFormatPreview()
        {
            // If the helper accepts the entered pattern, the preview shows the current local time
            // formatted with the pattern that helper returns. Otherwise it shows a localized
            // message between two fixed characters.
            if (WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._xx_x_xx_xxxxxx_xxx_x__x(__x_xx__x_x_____x___xx_x.Text))
            {
                __x___xxx_x__x__x__xx_.Text = DateTime.Now.ToString(WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x__xxx_xx_xx__xxx_x___x(__x_xx__x_x_____x___xx_x.Text));
            }
            else
            {
                __x___xxx_x__x__x__xx_.Text = Unscramble("Ü", "") + WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Unscramble("\u0089½º\u008E\u0086\u0097Ù®thr~PL^T[6b\u0010/\u0012\u001C\0\u001B9åÿ÷ßÏÕÃÔÈ\u008D¥¥½¬", "Ç^STi|ü\u008Cq\u007Fp"), 2, false) + Unscramble("À", "");
            }
        }

        private void RefreshWindowLayouts()
        {
            // Each window's member is cast to one concrete type, so a window whose member has
            // another type makes the cast throw InvalidCastException.
            foreach (__x__xxx_xx___x_xx__x___ window in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
            {
                ((WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)window._x____x__x__xxxxx_x__x)._xxxxxx_xxx_xxxxxx_x__xx.__xx___xxx__x__xxxxxx_x(false, 1f);
            }
        }

        private void RefreshWindowContents()
        {
            foreach (__x__xxx_xx___x_xx__x___ window in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
            {
                window._x_x_xxxx___x_x_x_xxx.__x_x_x___x_xx__x___xx_();
            }
        }

        private void ApplyCalendarSettingsToWindows()
        {
            foreach (__x__xxx_xx___x_xx__x___ window in _x_xxx____x_x_x_xxxx_xxx._x___xxxx_x__xx_xx_x___x(Guid.Empty))
            {
                _xx___xxxxx__xx__x_x___ settings = window.__xxxx___x_x_xx_xx_x_xx;

                settings.__xx_xxx_xx__xxxxxxxxx_x._x_x_xxxxx__x_xxxxx___xx = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_._xxx_xx_xx___xxx___xx_;
                // The shared flag selects Monday as the first day of the week; otherwise Sunday is
                // used.
                settings._xx_x_xxxxxx_xx_x._______x___xx_xx___x = _xx_____xx_xxxx_xx__xxx_._xxx__x_______x_x__xx_x_.__xxx_x_____x_xx_x_x__x ? DayOfWeek.Monday : DayOfWeek.Sunday;
            }
        }

        /// <summary>
        /// Maps the range 8..30 linearly onto 0..1, and the next method is its exact inverse. For
        /// example, 19 gives (19 - 8) / 22 = 0.5, and 0.5 gives 8 + 22 * 0.5 = 19. Values outside
        /// the range are not clamped.
        /// </summary>
        public static float _xx___x__x__x_x_x__x_x_x(float value)
        {
            return (value - 8.0f) / 22;
        }
        public static float __x_xxx___xx_xxxx__(double value)
        {
            return (float) (8.0 + 22.0 * value);
        }

        private void UpdateNetworkControlsState()
        {
            // The first checkbox gates the whole group, and the credential fields also need the
            // second checkbox on. Labels are greyed by text colour, while inputs are made
            // insensitive.
            bool enabled = ___xx_xxx____x_xxx_xxx_x.State == CheckBoxState.On;
            bool authEnabled = ___xx_xxx____x_xxx_xxx_x.State == CheckBoxState.On && _xxx_x___x_xxx_x_xx__xxx.State == CheckBoxState.On;

            _x_x_xxx__x____xxxx__xxx.TextColor = enabled ? _x_x_____x____xx___xx_.Text : _x_x_____x____xx___xx_.____xxx_xx__x__x_x___;
            _xx___xx__xxxxxxx__x____.Sensitive = enabled;

            __x__x_xx_____xxx__x_x__.TextColor = enabled ? _x_x_____x____xx___xx_.Text : _x_x_____x____xx___xx_.____xxx_xx__x__x_x___;
            _xxx___xx_x_x_x___xx_xxx.Sensitive = enabled;

            // The second checkbox follows only the first, so it can be toggled ahead of time while
            // its dependent fields stay disabled.
            _xxx_x___x_xxx_x_xx__xxx.Sensitive = enabled;

            ___xx_xxx_xx_xxx_x____x_.TextColor = authEnabled ? _x_x_____x____xx___xx_.Text : _x_x_____x____xx___xx_.____xxx_xx__x__x_x___;
            ____xx_______xxx___xx__x.Sensitive = authEnabled;
            __x_xxxx_x_xxx_xx__x_x.TextColor = authEnabled ? _x_x_____x____xx___xx_.Text : _x_x_____x____xx___xx_.____xxx_xx__x__x_x___;
            _xxxx_xx_xx_x_xx_xx____x.Sensitive = authEnabled;
        }

        private void UpdateSecondaryOptionState()
        {
            bool enabled = _x_x_xxxx_xx___xx______.State == CheckBoxState.On;
            __x__xxxxx_xx_x_x_xx__.TextColor = enabled ? _x_x_____x____xx___xx_.Text : _x_x_____x____xx___xx_.____xxx_xx__x__x_x___;
            _x__x_xx__x_____xxxxx_xx.Sensitive = enabled;
        }

        private void UpdatePathEntryState()
        {
            // Both controls are editable only while the checkbox is Off, the inverse of the other
            // gating methods.
            _x__x___xxx_x_xxx_xx_.Sensitive = _x___x__x_xx__x_xx_xx_x_.State == CheckBoxState.Off;
            _x__xxx__xxxxx_xxxx__xxx.Sensitive = _x___x__x_xx__x_xx_xx_x_.State == CheckBoxState.Off;
        }

        public void SelectNextTabIfAny()
        {
            List<__x_xxx_xx__xx_x_x_____> items = _x__x____xx__xx___x_._xxx____x__xxx_xxxxxx__x._xxxxxxx__xx_xx_xxx_xx_x;
            __x_xxx_xx__xx_x_x_____ current = _x__x____xx__xx___x_._x_xx__xx_____xxxx___xx;

            // Selection wraps from the last tab to the first. A current tab that is not in the
            // list gives IndexOf of -1, which also selects index 0. For example, with three tabs
            // the one at index 2 moves to index 0.
            int nextIndex = 0;
            if (items.IndexOf(current) < items.Count - 1)
            {
                nextIndex = items.IndexOf(current) + 1;
            }

            _x__x____xx__xx___x_._x_xx__xx_____xxxx___xx = items[nextIndex];
        }

        public void SelectPreviousTabIfAny()
        {
            List<__x_xxx_xx__xx_x_x_____> items = _x__x____xx__xx___x_._xxx____x__xxx_xxxxxx__x._xxxxxxx__xx_xx_xxx_xx_x;
            __x_xxx_xx__xx_x_x_____ current = _x__x____xx__xx___x_._x_xx__xx_____xxxx___xx;
            // Selection wraps from the first tab to the last. A current tab not in the list gives
            // -1, which also selects the last tab.
            int previousIndex = items.Count - 1;

            if (items.IndexOf(current) > 0)
            {
                previousIndex = items.IndexOf(current) - 1;
            }

            _x__x____xx__xx___x_._x_xx__xx_____xxxx___xx = items[previousIndex];
        }

        private string MaskSecret(string secret)
        {
            // Null, blank or short secrets of up to 7 characters are returned unchanged. Longer
            // ones keep only their first 3 and last 4 characters.
            if (string.IsNullOrWhiteSpace(secret) || secret.Length <= 7)
            {
                return secret;
            }

            string head = secret.Substring(0, 3);
            string tail = secret.Substring(secret.Length - 4, 4);

            // For example, a 10-character secret keeps characters 0 to 2 and 6 to 9, with a fixed
            // middle part between them instead of the 3 characters in between.
            return head + Unscramble("qHC", "!\u0013áIyIò\u009FO\trÕ\u0097") + tail;
        }

        private Label CreateFieldLabel(string text, bool unused)
        {
            Label label = new ___xx_____x_x_x__xx_x_(text)
            {
                WidthRequest = 80,
                TextAlignment = Alignment.Center,
                MarginTop = 4
            };
            // Shrinks the font to 90% of its current size.
            label.Font = label.Font.WithSize(label.Font.Size * 0.9f);

            return label;
        }

        public static List<_xx__x_x____xx____x___x_> ___x__xxx___xxxxx_xx_()
        {
            return ____xxxxx_____xxxxx__x_x;
        }

        public static List<_xx__x_x____xx____x___x_> _x_xxx___x_x_____x_xxx_x(string query)
        {
            List<_xx__x_x____xx____x___x_> matches = new List<_xx__x_x____xx____x___x_>();
            // The query follows a fixed prefix in the pattern and is matched case-insensitively. A
            // new compiled regex is built on every call.
            Regex regex = new Regex(_____xx_x__x__x___x_x_xx + query, RegexOptions.IgnoreCase | RegexOptions.Compiled);

            foreach (_xx__x_x____xx____x___x_ option in ____xxxxx_____xxxxx__x_x)
            {
                // Each registered option's localized text is looked up under a prefixed key built
                // from the option's member. The option matches when that text matches the regex.
                string text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(UnscrambleText("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011", "7Ï1\u0088a»\u000C") + option.___xxx____xx_x___x__, 0, false);
                if (regex.IsMatch(text))
                {
                    matches.Add(option);
                }
            }

            return matches;
        }

        private void EnsureOptionList()
        {
            if (____xxxxx_____xxxxx__x_x == null)
            {
                ____xxxxx_____xxxxx__x_x = new List<_xx__x_x____xx____x___x_>();
            }
        }

        private CheckBox CreateOptionCheckBox(____xxxxx__x_xxx____xxxx target, string optionName, string labelKey, int marginLeft = 0)
        {
            // Registration in the shared searchable list is skipped while the flag is set, so
            // building controls again with the flag set adds no duplicates.
            if (!__x_xxxx________xx_xx__)
            {
                ____xxxxx_____xxxxx__x_x.Add(new _xx__x_x____xx____x___x_(target, optionName, labelKey));
            }

            __xxx_x___xxxx_____x_xxx checkBox = new __xxx_x___xxxx_____x_xxx
            {
                Label = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(UnscrambleText("¾kh|xy\u000B|A_'-=33\u0007\u000E\u0001W", "ÈµA;\u009Eg%'>") + labelKey, 0, false),
                MarginTop = 4,
                MarginLeft = marginLeft
            };

            // If this key equals the stored key, the new control becomes the highlight target that
            // OnHighlightDraw outlines.
            if (labelKey == _xxxx_xxxx___x_xx_x__x)
            {
                ___x___x_xxxxxxx_xx__x_x = checkBox;
            }

            return checkBox;
        }

        private ComboBox CreateComboBox()
        {
            ComboBox comboBox = new _xxxx_x_xx_x___x___xx_x();
            if (WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
            {
                // On macOS, top and bottom margins of 2 are added.
                comboBox.MarginTop = comboBox.MarginBottom = 2;
            }
            return comboBox;
        }

        // Creates a label to visualize a configuration option
        private Label CreateOptionLabel(____xxxxx__x_xxx____xxxx target, string optionName, string labelKey, int width = 250)
        {
            string text = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(UnscrambleText("", "Á\u0094âUxß\u0085=ª_²") + labelKey, 0, false);
            // Appends a character unless the localized text already ends with the given character.
            if (!text.EndsWith(UnscrambleText("´", "")))
            {
                text += UnscrambleText("y", "");
            }

            if (!__x_xxxx________xx_xx__)
            {
                ____xxxxx_____xxxxx__x_x.Add(new _xx__x_x____xx____x___x_(target, optionName, labelKey));
            }

            ___xx_____x_x_x__xx_x_ label = new ___xx_____x_x_x__xx_x_(text)
            {
                WidthRequest = width
            };

            if (labelKey == _xxxx_xxxx___x_xx_x__x)
            {
                ___x___x_xxxxxxx_xx__x_x = label;
            }

            return label;
        }

        // Creates a label that describes a category of settings
        private Label CreateSectionLabel(string key, bool isFirst = false)
        {
            Label label = new ___xx_____x_x_x__xx_x_(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(key, 0, false));
            if (!isFirst)
            {
                // Every section label except the first gets a 15-unit gap above it.
                label.MarginTop = 15;
            }

            label.Font = label.Font.WithWeight(FontWeight.Bold);

            return label;
        }

        private static string UnscrambleText(string text, string key)
        {
            // Uses the same character mask as Unscramble.
            char pw = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] str = text.ToCharArray();
            for (int i = 0; i < str.Length; i++)
                str[i] = (char)(str[i] ^ (pw + i * 7) % 255);
            return new string(str);
        }

        private void UpdateSizeLabel()
        {
            // The cast to int happens before the division, so the shown number is truncated. For
            // example, 2999 is shown as 2.
            __xxxx__xxx_xx____x_x_x_.Text = string.Concat(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(UnscrambleText("", "sà\u000CÉm`\n"), 0, false),
                UnscrambleText("ÐÑÐ", ""),
                $"{(int)_xx_x__x_x__xx__x____x.Value / 1000}",
                UnscrambleText("W\u0002", ""));
        }

        private void UpdateIntervalLabel()
        {
            // Rounds the slider value to the nearest multiple of 5. For example, 12 gives 10 and
            // 13 gives 15. Math.Round uses banker's rounding by default, so 12.5 gives 2.5, which
            // rounds to 2, and the result is 10.
            int value = (int) (Math.Round(_x_xxxxxxxx__xxxxx_xx_.Value / 5.0) * 5);
            _______x____x___x_xxxxx_.Text = string.Concat(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(UnscrambleText("", "ó4£Poº2oÚ³¾új¹Õ\u0083?\u001F"), 0, false),
                UnscrambleText("íþ", "\"´Â>0$|\\!"),
                $"{value}",
                UnscrambleText("{", "Óím/K"));
        }

        private double SliderToScale(double sliderValue)
        {
            int minSlider = 0;
            int maxSlider = 100;

            // Maps slider positions 0..100 exponentially onto scales 5..50, so equal slider steps
            // multiply the scale by equal factors. For example, 0 gives 5, 100 gives 50 and 50
            // gives about 15.81.
            double logMin = Math.Log(5);
            double slope = (Math.Log(50) - logMin) / (maxSlider - minSlider);

            return Math.Exp(logMin + slope * (sliderValue - minSlider));
        }

        private double ScaleToSlider(double scale)
        {
            double logMin = Math.Log(5);
            double logMax = Math.Log(50);
            int minSlider = 0;
            int maxSlider = 100;

            double slope = (logMax - logMin) / (maxSlider - minSlider);

            // Inverts SliderToScale. For example, a scale of 5 gives 0 and a scale of 50 gives
            // 100.
            return (Math.Log(scale) - logMin) / slope + minSlider;
        }

        private void OnHighlightDraw(Context context, Rectangle dirtyRect)
        {
            if (___x___x_xxxxxxx_xx__x_x == null)
            {
                return;
            }

            if (!XwtWidgetHelper.___x___x_xx___xx_xx__xx(___x___x_xxxxxxx_xx__x_x))
            {
                return;
            }

            Rectangle highlight = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(___x___x_xxxxxxx_xx__x_x);
            if (highlight.IsEmpty)
            {
                return;
            }

            // Convert coordinates to the drawing area
            Rectangle area = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenBounds(_x__x____xx__xx___x_);
            // Screen coordinates become coordinates relative to the drawing area by subtracting
            // the area's own screen origin.
            highlight.X -= area.X;
            highlight.Y -= area.Y;

            // Padding depends on the exact runtime type, since GetType equality does not match
            // subclasses. Any other type is drawn with its bounds unchanged.
            if (___x___x_xxxxxxx_xx__x_x.GetType() == typeof(__xxx_x___xxxx_____x_xxx))
            {
                highlight = highlight.Inflate(4, 2);
            }
            else if (___x___x_xxxxxxx_xx__x_x.GetType() == typeof(___xx_____x_x_x__xx_x_))
            {
                highlight = highlight.Inflate(4, -3);
            }
            else if (___x___x_xxxxxxx_xx__x_x.GetType() == typeof(HBox))
            {
                highlight = highlight.Inflate(4, 0);
                highlight = highlight.Offset(0, 2);
            }

            // The value passed is the seconds elapsed since the stored start time, minus 3. This
            // lines up with the 3 to 4 second window in which StartHighlightTimer requests
            // redraws.
            double alpha = WelreLio._x_xxx_xx_x___xx_xx_x_xx._x_xxxxx_x_xx_xx_x_x_x_.___xxx___xx__x_xx_x_x_x_((DateTime.UtcNow - _x__xx__x____x_______x_).TotalSeconds - 3, 1, -1, 1);

            context.RoundRectangle(highlight, 4);
            context.SetColor(XwtWidgetHelper.___xx___xx___x____x__(_x_x_____x____xx___xx_.__xx_xx_xx__x_x_xxx_x_xx, alpha));

            context.Fill();
        }

        private void StartHighlightTimer()
        {
            // Polls every 50 ms. For the first 3 seconds it only keeps the timer alive. Between 3
            // and 4 seconds it redraws each tick. After 4 seconds it clears the highlight, and
            // returning false stops the timer.
            Application.TimeoutInvoke(
                50 /* ms */,
                () =>
                {
                    TimeSpan elapsed = DateTime.UtcNow - _x__xx__x____x_______x_;
                    if (elapsed.TotalSeconds < 3)
                    {
                        return true;
                    }

                    if (elapsed.TotalSeconds > 4)
                    {
                        ClearHighlight();
                        return false;
                    }

                    _x__x____xx__xx___x_.QueueDraw();
                    return true;
                }
            );
        }

        private void ClearHighlight()
        {
            ___x___x_xxxxxxx_xx__x_x = null;
            // The redraw is needed so that the rectangle already painted is erased now that the
            // target is null.
            _x__x____xx__xx___x_.QueueDraw();
        }
    }
}
