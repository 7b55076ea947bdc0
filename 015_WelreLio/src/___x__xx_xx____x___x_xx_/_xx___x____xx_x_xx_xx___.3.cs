/*
 * Code for one part of a tabbed window that edits settings: it keeps index widgets, checkboxes and
 * dependent controls in step with a shared options object, and builds a popup menu for toggling
 * index items. Factory helpers create checkboxes and labels and, while a flag is unset, record
 * each as a searchable setting item in a static list that FindSettingItems matches by regex. When
 * a created widget's name equals the search target name, it becomes the highlight target.
 * DrawHighlight then paints a rounded rectangle over it, and StartHighlightTimer redraws and
 * finally clears it. Small helpers convert between slider, scale and font values, mask secrets and
 * rebuild strings from encoded literals through a character XOR.
 */
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x______x_x___xxx___;
using WelreLio._xx__x_x__xx_x___x_xx_.__x___xx______x_xx_x__x;
using WelreLio.___x___________xx_x_xx;
using WelreLio.___x___________xx_x_xx._xx_x_____xx____x___x_x;
using WelreLio.___x___________xx_x_xx._xxx_xxx_xx___x__x_x__x;
using WelreLio.___x___________xx_x_xx._x_______x_x____xx___;
using WelreLio.___x___________xx_x_xx._x___x_xx_x_xxxx____x__;
using _xx__x_x__xx_x___x_xx_.__x_x_x__x__x___xxxxxx_;
using WelreLio._______x___xx_x__x;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xwt;

#nullable disable
namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class _xx___x____xx_x_xx_xx___ : __x_xxx__x_x__x____x_, ITabbedWindow
    {
        private void updateGraphs()
        {
            // Each entry from the listing is updated: its flag becomes true when either of the two
            // options is on, and its method is then called. Afterwards the two checkboxes are
            // synced: the first mirrors the first option, and the second is Off while the second
            // option is on.
            foreach (_x_xxxxxxxxx______x_x__ index in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
            {
                index._xxx_____x__xx___xxxx__.____x__x_xxxx______x_xxx.___xx__x___xxx_____x_xx_ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx__x_x_x_x___x_x || _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_____xx___x__x;
                index._xxx_____x__xx___xxxx__._x_xx____x____xxx_x____x._x______x_x___x__x_x();
            }
            _____xx______xxxxxx_x_xx.State = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxx_xxx__x_x_x_x___x_x ? CheckBoxState.On : CheckBoxState.Off;
            if (_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xxx_____xx___x__x)
            {
                _x__xx_x_x___xx__xx__x__.State = CheckBoxState.Off;
                // Opacity 0 hides the first checkbox without removing it from layout while the
                // second option is on; the else branch makes it visible again.
                _____xx______xxxxxx_x_xx.Opacity = 0.0;
            }
            else
            {
                _x__xx_x_x___xx__xx__x__.State = CheckBoxState.On;
                _____xx______xxxxxx_x_xx.Opacity = 1.0;
            }
        }

        private void AttachIndexMenuButton()
        {
            // A click is ignored while a popup exists and its flag is true. Otherwise the menu
            // list and the position-to-item map are rebuilt from scratch on every click.
            _xx__x_xx_xxxx_xxx__.Clicked += (EventHandler) ((sender, e) =>
            {
                if (_x________x__x__xxx_x___ != null && _x________x__x__xxx_x___.___xxxxxxxx____x__xx_xx_)
                    return;
                __x__x_x_xxxx_xx_xxxx_ = __xxx_x______xx_x__x____.__________xx_____x_x_x__;
                _x__x_x_x_xxxxx__x__x_xx = new List<___xx___x___x_x_____xx_x>();
                _____x__x_x_x____xx___x = new Dictionary<int, __xx_x_x_xxx_xxx_xx_>();
                int num = 0;
                // The flag starts true so a separator is never the first entry. Each added item
                // sets it false, and each separator sets it true, so runs of separators collapse
                // into one.
                bool flag = true;
                foreach (__xx_x_x_xxx_xxx_xx_ filteredItem in __x__x_x_xxxx_xx_xxxx_)
                {
                    if (filteredItem._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx.___xx_x__x_xx__x_xx_xx_xx && filteredItem._xx__x___xxx_xxx_x___xx._x_xx_x__x__xxxx__xxx_x_)
                    {
                        ___xx___x___x_x_____xx_x menuItem = new ___xx___x___x_x_____xx_x(_x__x_xxxx_xxx_x___xxx__._x_x_xxx__x_____xx__xx_, __x_xxxx______x___xx._xxxxx_x_xx__x_xx__x____, _x______x_____xx___xx__x._xx_x_xxxxx__xx_xxxx____, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_________xxx____xxx.Undefined);
                        // The item is shown checked when the options lookup for this item's id
                        // returns false, so checked means the inverse of that lookup.
                        menuItem.________xxx_xxxxxx_x_x_ = !_xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_xxx_xx_xxx___xxx__xxx(filteredItem._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx);
                        menuItem.__x_x__x____xx_xxxx__x__ = __x_xx__xx__x___xx_x___.__x_xx_x_x_x__xxxx______(filteredItem._xx__x___xxx_xxx_x___xx);
                        _x__x_x_x_xxxxx__x__x_xx.Add(menuItem);
                        _____x__x_x_x____xx___x.Add(num, filteredItem);
                        // Both items and separators advance num, so map keys equal positions in
                        // the menu list. For example, item, separator, item gives keys 0 and 2.
                        ++num;
                        flag = false;
                    }
                    else if (filteredItem._x_xxx___xx_____xx__xx_x == _xxxxx_xx_x___x__xxx._____xx__xx_xxxxx___xx__ && !flag)
                    {
                        _x__x_x_x_xxxxx__x__x_xx.Add(new ___xx___x___x_x_____xx_x(_x__x_xxxx_xxx_x___xxx__._____x__x_xx_x__x____x_x, __x_xxxx______x___xx.__xx_xxx_xxxxx__x__xx___, _x______x_____xx___xx__x._xx_x_xxxxx__xx_xxxx____, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_________xxx____xxx.Undefined));
                        ++num;
                        flag = true;
                    }
                }
                Rectangle rectangle = __x__xxx_______x_xx_xxx_._x_x_xx__xx___x_x_xx_xx(_xx__x_xx_xxxx_xxx__);
                // The popup is anchored to the button's rectangle but always given a fixed width
                // of 330.
                rectangle.Width = 330.0;
                _x________x__x__xxx_x___ = new __xxx_xxxx_____xx_xx__xx(Content, rectangle, _xx__x_xx_xxxx_xxx__.ParentWindow, null, null, false, null, true, true, true);
                _x________x__x__xxx_x___._x_x_xx_xx__xxxx_x_xxxxx(_x__x_x_x_xxxxx__x__x_xx);
                _x________x__x__xxx_x___.____x__xxxx____x_x_x__ += (EventHandler<_x__x_xx_x_xxxxxxx_x_x_x>) ((menuSender, args) => OnIndexMenuItemSelected(_x________x__x__xxx_x___, args._x___xx_xx__xxxxx___x__));
            });
        }

        /// <summary>
        /// Positions missing from the map are separators and are ignored. For a real item, the new
        /// value is the inverse of its current checked state, and it is written back to the options
        /// under the item's id.
        /// </summary>
        private void OnIndexMenuItemSelected(
            __xxx_xxxx_____xx_xx__xx popup,
            __x_xx_x_xxxxx_x_xxxxxxx menuItem)
        {
            if (!_____x__x_x_x____xx___x.ContainsKey(menuItem.__x__x_x_x__x_xx_x_x____))
                return;
            bool selected = !menuItem.__xx_x_x_x__xxxxx____xx;
            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x__x_x_x__xx__x___x_xx(_____x__x_x_x____xx___x[menuItem.__x__x_x_x__x_xx_x_x____]._xx__x___xxx_xxx_x___xx.__x__xxx_x___xx_xxx_xx, selected);
        }

        /// <summary>
        /// When the validator accepts the text, the preview shows the current local time formatted
        /// with the converted pattern. Otherwise it shows a localized message built from encoded
        /// pieces.
        /// </summary>
        private void UpdateDateFormatPreview()
        {
            if (WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx._xxx__x__xx_xx_x__x_x_xx(_xxxx_x_x_xx_xx_xx___.Text))
                _xxx_xx___x_x_x_____xx_x.Text = DateTime.Now.ToString(WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx._x_x___xx_x_x_x_xx__x_(_xxxx_x_x_xx_xx_xx___.Text));
            else
                _xxx_xx___x_x_x_____xx_x.Text = DecodeString("\u0096", "§êÛPÑ\u0001\u0080") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã·\u008Ep~~u[GYQ}-;=6*+\u0003\u0007\u001Fò", "Ç\u001A\u0097õ¹"), 2, false) + DecodeString("·", "ûB+5õX");
        }

        /// <summary>
        /// Every index from the listing is cast to the shown view type before its refresh is called
        /// with false and 1. A different runtime type would throw an invalid cast.
        /// </summary>
        private void RefreshIndexViews()
        {
            foreach (_x_xxxxxxxxx______x_x__ index in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                ((WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_) index.__xxx_xxxx_________x_).______xxxxxx_x_xx_x_x_x_.___xxxx__x___x__x_xxx___(false, 1f);
        }

        private void RefreshIndexContents()
        {
            foreach (_x_xxxxxxxxx______x_x__ index in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
                index._xxx_____x__xx___xxxx__._xx_xxxx____xxx_xxxxxx_();
        }

        /// <summary>
        /// Copies calendar-related options into each index's settings: the first value is assigned
        /// directly, and the week starts on Monday when the option is on, otherwise Sunday.
        /// </summary>
        private void ApplyCalendarSettings()
        {
            foreach (_x_xxxxxxxxx______x_x__ index in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
            {
                _x_x__xx____xxxxx_x indexSettings = index.__x__x__xx__xx___x_x__x_;
                indexSettings._x_xx____xx_xxxx_xx_xxx_.__x__x___xxxx___xx__ = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x___xxxxxx_xxxxxxx__x;
                indexSettings._x___x_xx_x______x__xx_.___xxxxx__x____x_xxxx__x = _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____x___x_xx_x__x_____x_ ? DayOfWeek.Monday : DayOfWeek.Sunday;
            }
        }

        /// <summary>
        /// Linear map from scale to font size: 0 gives 8, 0.5 gives 19 and 1 gives 30.
        /// FontSizeToScale inverts it, so 19 returns 0.5.
        /// </summary>
        public static float ScaleToFontSize(double scale) => (float) (8.0 + 22.0 * scale);

        public static float FontSizeToScale(float fontSize) => (fontSize - 8f) / 22f;

        /// <summary>
        /// Only the first four key characters are summed into the seed; the rest are ignored, and
        /// keys shorter than four throw. Each character is XORed with (seed + 7 × index) mod 255.
        /// For example, a seed of 300 gives masks 45, 52 and 59 for the first three positions.
        /// Because XOR is its own inverse, applying it twice with the same key restores the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
            char[] charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char) ((uint) charArray[index] ^ ((uint) ch + (uint) (index * 7)) % 255U);
            return new string(charArray);
        }

        /// <summary>
        /// Same transform as DecodeString, written with int arithmetic. The values are non-negative
        /// char sums, so both produce identical output for the same text and key.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Two levels of dependency: the first checkbox enables its own controls and the second
        /// checkbox. The controls under the second checkbox need both checked, so unchecking the
        /// first disables them even while the second stays checked.
        /// </summary>
        private void UpdateAuthenticationControls()
        {
            bool flag1 = _xx_xx_xx_x_x_xx_x__xx_x.State == CheckBoxState.On;
            bool flag2 = _xx_xx_xx_x_x_xx_x__xx_x.State == CheckBoxState.On && ___x_x__xxx__x__xx_xx_.State == CheckBoxState.On;
            __xxx_x_x_____xxx___x___.TextColor = flag1 ? ___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx : ___xx__x_x____x___x_x__._xx__x_xx_x_x_x__x_xxx_x;
            _x____xxxxx_x_x__xxxx.Sensitive = flag1;
            ___xxxx_x_xxx_xxxx_xxx_x.TextColor = flag1 ? ___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx : ___xx__x_x____x___x_x__._xx__x_xx_x_x_x__x_xxx_x;
            _xx_xxx____xxxx_xxxx__xx.Sensitive = flag1;
            ___x_x__xxx__x__xx_xx_.Sensitive = flag1;
            ____x___xxxx___x_xxx_xxx.TextColor = flag2 ? ___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx : ___xx__x_x____x___x_x__._xx__x_xx_x_x_x__x_xxx_x;
            _xxx__x____x_x___xx__.Sensitive = flag2;
            ______x__x___xxxx_x__x_.TextColor = flag2 ? ___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx : ___xx__x_x____x___x_x__._xx__x_xx_x_x_x__x_xxx_x;
            ____xxxxx___x_xx______.Sensitive = flag2;
        }

        private void UpdateOptimizationControls()
        {
            // One checkbox gates a single control, and the matching label switches between the
            // enabled and disabled colors.
            bool optimizationEnabled = _x_____x__xx__xxxxx___xx.State == CheckBoxState.On;
            _xxxx_x___x___x__x__x__x.TextColor = optimizationEnabled ? ___xx__x_x____x___x_x__.___xx_x____x_xx__xxx_xx : ___xx__x_x____x___x_x__._xx__x_xx_x_x_x__x_xxx_x;
            _x_x__xxx___xxxx_xx_x_x.Sensitive = optimizationEnabled;
        }

        private void UpdateLocationControls()
        {
            // Both controls are enabled only while the checkbox is Off; checking it disables them.
            _xx______x___x____x_x.Sensitive = ____xxxx_x_xxx___x_x_x__.State == CheckBoxState.Off;
            ____xxx_xxx_xx_xx_xx__xx.Sensitive = ____xxxx_x_xxx___x_x_x__.State == CheckBoxState.Off;
        }

        /// <summary>
        /// Moves forward with wrap-around: the last entry goes back to index 0. If the current
        /// entry is not in the list, IndexOf returns -1, so the result is also index 0.
        /// </summary>
        public void SelectNextTabIfAny()
        {
            List<__x_x_xx___x__xx__x_xx_> logLevelOptions = _xx___xxx___xx_x_xx__x_._x______xxxxxx_x__x_____._xxx_x_x_xxxx__x__x_xx_;
            __x_x_xx___x__xx__x_xx_ selectedOption = _xx___xxx___xx_x_xx__x_._xxxx____xx_xx_xxx__x;
            int num = 0;
            if (logLevelOptions.IndexOf(selectedOption) < logLevelOptions.Count - 1)
                num = logLevelOptions.IndexOf(selectedOption) + 1;
            _xx___xxx___xx_x_xx__x_._xxxx____xx_xx_xxx__x = logLevelOptions[num];
        }

        /// <summary>
        /// Moves backward with wrap-around: index 0, or an entry not found in the list, selects the
        /// last entry.
        /// </summary>
        public void SelectPreviousTabIfAny()
        {
            List<__x_x_xx___x__xx__x_xx_> logLevelOptions = _xx___xxx___xx_x_xx__x_._x______xxxxxx_x__x_____._xxx_x_x_xxxx__x__x_xx_;
            __x_x_xx___x__xx__x_xx_ selectedOption = _xx___xxx___xx_x_xx__x_._xxxx____xx_xx_xxx__x;
            int num = logLevelOptions.Count - 1;
            if (logLevelOptions.IndexOf(selectedOption) > 0)
                num = logLevelOptions.IndexOf(selectedOption) - 1;
            _xx___xxx___xx_x_xx__x_._xxxx____xx_xx_xxx__x = logLevelOptions[num];
        }

        /// <summary>
        /// Null, whitespace, or strings of at most seven characters are returned as-is. Longer ones
        /// keep the first three and last four characters around an encoded separator, so a
        /// 10-character secret shows positions 0–2 and 6–9.
        /// </summary>
        private string MaskSecret(string secret)
        {
            if (string.IsNullOrWhiteSpace(secret) || secret.Length <= 7)
                return secret;
            return secret.Substring(0, 3) + DecodeString("\u0095ìç", "ÑÕAÒ\u0015\u009AtY") + secret.Substring(secret.Length - 4, 4);
        }

        private Label CreateSmallLabel(string text, bool unused)
        {
            Label label = new ___xx__x_xx__xxxx__x(text)
            {
                WidthRequest = 80.0,
                TextAlignment = Alignment.Center,
                MarginTop = 4.0
            };
            // Shrinks the label's current font to 90% of its size.
            label.Font = label.Font.WithSize(label.Font.Size * 0.8999999761581421);
            return label;
        }

        public static List<_xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_> GetSettingItems() => _xx_x__x_x_x___x_xx_xx;

        /// <summary>
        /// The pattern is appended to a prefix field as regex syntax, case-insensitive, and a new
        /// compiled Regex is built on every call. Each item is matched against its localized text,
        /// not its raw name, and the static list must already exist via EnsureSettingItems.
        /// </summary>
        public static List<_xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_> FindSettingItems(
          string pattern)
        {
            List<_xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_> matches = new List<_xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_>();
            Regex regex = new Regex(_x____________x_xx_xxx_ + pattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (_xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_ item in _xx_x__x_x_x___x_xx_xx)
            {
                string input = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u0086\u00A0±»±\u0082Â£\u0088goue{KOVIo", "\u0001\u001F¦û§!Z") + item.__xxx__xx_x_x____xxx__x, 0, false);
                if (regex.IsMatch(input))
                    matches.Add(item);
            }
            return matches;
        }

        /// <summary>
        /// Lazily creates the shared static list once; later calls keep existing entries.
        /// </summary>
        private void EnsureSettingItems()
        {
            if (_xx_x__x_x_x___x_xx_xx != null)
                return;
            _xx_x__x_x_x___x_xx_xx = new List<_xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_>();
        }

        private CheckBox CreateCheckBox(
          ___x__x____x__xxxxx_x___ category,
          string section,
          string name,
          int indent = 0)
        {
            // While the flag is false, each created checkbox adds a search entry with its
            // category, section and name, so building the controls twice would add duplicates.
            if (!_xxx__xx____xx_x__xx_x__)
                _xx_x__x_x_x___x_xx_xx.Add(new _xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_(category, section, name));
            CheckBox checkBox = new __x__xxx___x__xxxxxx__x_()
            {
                Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText("_" + name, 0, false),
                MarginTop = 4.0,
                MarginLeft = (double) indent
            };
            // A name equal to the search target makes this widget the one DrawHighlight paints
            // behind.
            if (name == _xxx_x_xx_xx_x__x_x___x)
                _xxx_x_xxxx_xx__x____xxx = (Widget) checkBox;
            return checkBox;
        }

        private ComboBox CreateComboBox()
        {
            ComboBox comboBox = new _x__x_xx_x__x_xxx_____x_();
            // Only on Windows, combo boxes get 2-unit top and bottom margins.
            if (WelreLio.Core.ClientInfo.IsWindows)
                comboBox.MarginTop = comboBox.MarginBottom = 2.0;
            return comboBox;
        }

        private Label CreateLabel(
          ___x__x____x__xxxxx_x___ category,
          string section,
          string name,
          int width = 250)
        {
            // The label text is the localization for an encoded prefix plus the name. A
            // one-character suffix is appended unless the text already ends with the given
            // literal. The entry is registered and matched for highlighting as in CreateCheckBox.
            string text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("[OLXT%g\0%;\u0003\t\u0001\u001Fïëêå³", "Åû¡»õà") + name, 0, false);
            if (!text.EndsWith("T{5xxx\u001E\0x ;"))
                text += "m";
            if (!_xxx__xx____xx_x__xx_x__)
                _xx_x__x_x_x___x_xx_xx.Add(new _xx___x____xx_x_xx_xx___._xxx______x____xxxx__x_(category, section, name));
            Label label = new ___xx__x_xx__xxxx__x(text)
            {
                WidthRequest = (double) width
            };
            if (name == _xxx_x_xx_xx_x__x_x___x)
                _xxx_x_xxxx_xx__x____xxx = (Widget) label;
            return label;
        }

        private Label CreateSectionLabel(string text, bool noTopMargin = false)
        {
            // The text is localized, set in bold, and given a 15-unit top margin unless
            // noTopMargin is true.
            Label label = new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
            if (!noTopMargin)
                label.MarginTop = 15.0;
            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return label;
        }

        private void UpdateRadiusLabel()
        {
            // The cast applies to Value before integer division, so 2500 shows as 2 and 999 as 0.
            __xx___x__x_xxx__xxxxxx_.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009Bë¢¤µ½\u00AD¢\u0088\u0098\u009Az", ":Ý\u009F\u007Fâ_"), 0, false) + "(" + $"{(int) _x_x__xxx_xxxxxxx__x_x_x.Value / 1000}" + DecodeText("S\u000E", "Ã°cH\u0081vô\u0003ro");
        }

        private void UpdateNeighborCountLabel()
        {
            // Snaps the slider to the nearest multiple of 5 using Math.Round's default
            // round-half-to-even. So 17.4 gives 15, 12.5 gives 10 and 17.5 gives 20.
            int num = (int) (Math.Round(_x___xx__x_xx___x__xxx.Value / 5.0) * 5.0);
            ___x__x_x_xxx___xxxxxxxx.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeText("\u008C¦·±\u008B\u008CÜ©smisoAEQ\\3i\u001A=3\u0016\r\u0019\u000C<éááöÌþÙÓÊ\u00AD", "\u000C^Ò\u008BE/É;lVí\u000FP"), 0, false) + "(" + $"{num}" + DecodeText("i", "á0°\u0089\u007FXx\"z");
        }

        /// <summary>
        /// Exponential map from slider positions 0–100 onto 5–50: 0 gives 5, 100 gives 50, and 50
        /// gives 5·√10 ≈ 15.81. Equal slider steps multiply the value by the same factor.
        /// </summary>
        private double SliderToLogValue(double sliderValue)
        {
            int num1 = 0;
            int num2 = 100;
            double num3 = Math.Log(5.0);
            double num4 = (Math.Log(50.0) - num3) / (double) (num2 - num1);
            return Math.Exp(num3 + num4 * (sliderValue - (double) num1));
        }

        /// <summary>
        /// Inverse of SliderToLogValue, so 15.81 returns about 50. Zero gives negative infinity and
        /// negative values give NaN, since Math.Log is undefined there.
        /// </summary>
        private double LogValueToSlider(double value)
        {
            double num1 = Math.Log(5.0);
            double num2 = Math.Log(50.0);
            int num3 = 0;
            int num4 = 100;
            double num5 = (num2 - num1) / (double) (num4 - num3);
            return (Math.Log(value) - num1) / num5 + (double) num3;
        }

        private void DrawHighlight(
          Xwt.Drawing.Context context,
          Rectangle dirtyRect)
        {
            // Nothing is drawn when there is no target, when the helper check fails, or when the
            // target's rectangle is empty.
            if (_xxx_x_xxxx_xx__x____xxx == null)
                return;
            if (!_x___x__xx_xx_xxx_x_xx__._x_x_xxx______xx____xx_x(_xxx_x_xxxx_xx__x____xxx))
                return;
            Rectangle rectangle = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(_xxx_x_xxxx_xx__x____xxx);
            if (rectangle.IsEmpty)
                return;
            Rectangle r = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(_xx___xxx___xx_x_xx__x_);
            // Subtracting the container's origin converts the target rectangle into the
            // container's coordinates, where this drawing happens.
            rectangle.X -= r.X;
            rectangle.Y -= r.Y;
            // The padding depends on the exact runtime type: checkboxes grow by 4 and 2, labels
            // grow horizontally but shrink 3 vertically, and HBoxes widen and shift down 2.
            // Subclasses match none of these cases and get no padding.
            if (_xxx_x_xxxx_xx__x____xxx.GetType() == typeof (__x__xxx___x__xxxxxx__x_))
                rectangle = rectangle.Inflate(4.0, 2.0);
            else if (_xxx_x_xxxx_xx__x____xxx.GetType() == typeof (___xx__x_xx__xxxx__x))
                rectangle = rectangle.Inflate(4.0, -3.0);
            else if (_xxx_x_xxxx_xx__x____xxx.GetType() == typeof (HBox))
            {
                rectangle = rectangle.Inflate(4.0, 0.0);
                rectangle = rectangle.Offset(0.0, 2.0);
            }
            // The color helper's second argument comes from seconds since the highlight timestamp
            // minus 3, using bounds 1 and -1 with a final 1.0.
            double num = WelreLio._xx__xx__xxxx_xxxxx_xxx_._xxxx_xxx_xx____xxx_____._xx____x_xx__x___xx___x_((DateTime.UtcNow - __xx_x_x__xxx__xx_x__x_x).TotalSeconds - 3.0, 1.0, -1.0, 1.0);
            context.RoundRectangle(rectangle, 4.0);
            context.SetColor(_x___x__xx_xx_xxx_x_xx__._xx___xxx__xxxx_xxx_x__(___xx__x_x____x___x_x__.___x__xxxxx_x_x__x______, num));
            context.Fill();
        }

        /// <summary>
        /// Polls every 50 ms. For the first 3 seconds it keeps running without redrawing. Between 3
        /// and 4 seconds it redraws the container on each tick so the highlight can change. After
        /// that it clears the target and returns false, which stops the timeout.
        /// </summary>
        private void StartHighlightTimer() => Application.TimeoutInvoke(50, (Func<bool>) (() =>
{
    TimeSpan timeSpan = DateTime.UtcNow - __xx_x_x__xxx__xx_x__x_x;
    if (timeSpan.TotalSeconds < 3.0)
        return true;
    if (timeSpan.TotalSeconds <= 4.0)
    {
        _xx___xxx___xx_x_xx__x_.QueueDraw();
        return true;
    }
    ClearHighlight();
    return false;
}));

        /// <summary>
        /// With the target null, the queued redraw makes DrawHighlight return early, so the
        /// highlight disappears.
        /// </summary>
        private void ClearHighlight()
        {
            _xxx_x_xxxx_xx__x____xxx = (Widget) null;
            _xx___xxx___xx_x_xx__x_.QueueDraw();
        }
    }
}
