/*
 * Part of a tabbed settings window. Its helpers push option values to every open window found by a
 * lookup with Guid.Empty, build a filter popup, map sliders and font sizes to stored values, and
 * keep the text of preview labels current. The control builders add a (section, key, labelKey)
 * entry to a static list, which the search method filters against localized text. They also store
 * the control whose labelKey matches a target key as the highlight target. DrawHighlight paints a
 * rounded box around that target, and StartHighlightAnimation redraws it in the fourth second
 * after the start time and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xwt;
using Xwt.Drawing;
using WelreLio.Design;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public partial class _xx_xx___x__xxx__xx__x_x : ___xx_x_x_xxxxx__xxx_x_, ITabbedWindow
    {
        private void ApplyMapDisplaySettings()
        {
            // Both flags below are read from the same settings object on every pass, so each
            // window gets identical values.
            foreach (___xx___xx_________xxxx window in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
            {
                // The window-level flag is on when either setting is on. The checkboxes below show
                // the two settings separately.
                window._x____xx____x_xxxx_xx_x.__xxx____x_x_xxxx_xx._x_xx___xx_x_x__xxxxx__x = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxxxx_x__x__xxx__ || __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx____x__x_xxx__xxxx;
                window._x____xx____x_xxxx_xx_x.____xx__xxx__x__xxx___x.___x_xxx_xx_x_x_x_xxx_();
            }
            __xx__xx__xxx_xx__x__xx.State = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxxxxxxx_x__x__xxx__ ? CheckBoxState.On : CheckBoxState.Off;
            // When the second setting is on, the other checkbox shows Off and the first checkbox
            // is made fully transparent (Opacity 0). It stays in the layout but cannot be seen.
            if (__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xx____x__x_xxx__xxxx)
            {
                ___x_xx__x_x_____xx_x_.State = CheckBoxState.Off;
                __xx__xx__xxx_xx__x__xx.Opacity = 0.0;
            }
            else
            {
                ___x_xx__x_x_____xx_x_.State = CheckBoxState.On;
                __xx__xx__xxx_xx__x__xx.Opacity = 1.0;
            }
        }
        /// <summary>
        /// XORs each char with (salt + i * 7) % 255, where salt is the sum of the first four key
        /// chars cast to char. For example, a salt of 300 gives masks 45, 52, 59… for positions 0,
        /// 1, 2. The mask is below 255, so only the low byte of each char changes. XOR undoes
        /// itself, so applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char salt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((salt + i * 7) % 255));
            }
            return new string(array);
        }
        private void InitializeFilterButton()
        {
            __x_x______x_x_x_x_xx_.Clicked += delegate
            {
                // A click while the popup exists and its flag is set returns at once, so the lists
                // below are not rebuilt.
                if (this._x__x____x_x_xxxx______ != null && this._x__x____x_x_xxxx______._xxx___x___x__xxx__xx___)
                {
                    return;
                }
                this.__xx______xx__x__xxx_xx = _x_xxx_xx_xx_x_x___x__x_.____xx__x__xx__x____x__x;
                this._xxx__xx_xx_xxx_xxx__x_x = new List<_xxxx_x_xxxxx____xx____>();
                this._xxxx_xx_xx_xxxxxxxxxxx_ = new Dictionary<int, _x_xxxxxx_x_x_x_x_xx_xx>();
                // i counts every entry added to the popup, separators included, so each dictionary
                // key equals the item's position in the list.
                int i = 0;
                // next is true while the last thing added was a separator (or nothing has been
                // added yet). This drops leading and repeated separators. For example, [sep, A,
                // sep, sep, B] becomes A, sep, B with dictionary {0: A, 2: B}.
                bool next = true;
                foreach (_x_xxxxxx_x_x_x_x_xx_xx id in this.__xx______xx__x__xxx_xx)
                {
                    if (id.__x__xx_xx_xxxxx_xxxxxxx == ______x___xx_xx___x__xx.Tag && id._x__x__x_x_x_xx_xx_xx.____x_xx_xxx___xx_xxx__x)
                    {
                        _xxxx_x_xxxxx____xx____ item = new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_._xxx_xxx__x__xx________x, _x_x_x___x__x_____xx_xxx.___xx__x___x__xxxxxx_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None);
                        // The item's state is stored as the inverse of the setting lookup.
                        // OnFilterItemToggled relies on this when it writes the value back.
                        item.__xxx__xx__x_xxxx_x_xxx_ = !__x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xx_x_x_xxx___x__xxxx__x(id._x__x__x_x_x_xx_xx_xx._x__x_____xx_x__x_xx_x_);
                        item.____x_xx_xx_x_x_xx_xx_xx = _xx_____xx___xxx___x___.__xxx_x___xxx_x_xxxxxx_x(id._x__x__x_x_x_xx_xx_xx);
                        _xxx__xx_xx_xxx_xxx__x_x.Add(item);
                        _xxxx_xx_xx_xxxxxxxxxxx_.Add(i, id);
                        i++;
                        next = false;
                    }
                    else if (id.__x__xx_xx_xxxxx_xxxxxxx == ______x___xx_xx___x__xx._______xxxxx__xx__xxxx__ && !next)
                    {
                        _xxxx_x_xxxxx____xx____ separator = new _xxxx_x_xxxxx____xx____(_xx_x__xxxxx_x_x_x_._____x_x__x___xxxxx____, _x_x_x___x__x_____xx_xxx._x__xx_x_xxxx_____xx_, ___x__x_____x_x_x_x_x_xx.____x_x____x_xxxxxx_, WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x___xxx__x__xxx_xx_.None);
                        this._xxx__xx_xx_xxx_xxx__x_x.Add(separator);
                        i++;
                        next = true;
                    }
                }
                Rectangle rect = ___x___xxxx___xxxxx_x_xx.___x_x_x_x___xx_xx_x_(__x_x______x_x_x_x_xx_);
                // The popup width is fixed at 330, whatever width the button bounds give.
                rect.Width = 330.0;
                this._x__x____x_x_xxxx______ = new __xxx_xxxx_xxx__xxx__x__(this.Content, rect, __x_x______x_x_x_x_xx_.ParentWindow, null, null, false, null, true, true, true);
                this._x__x____x_x_xxxx______.__x____xx__x______x_x_x(_xxx__xx_xx_xxx_xxx__x_x);
                this._x__x____x_x_xxxx______._xx__xxx_x_x_xx__xx_xxx += delegate(object sender, _x_x_____xx_____x_x___x_ e)
                {
                    this.OnFilterItemToggled(this._x__x____x_x_xxxx______, e._x_x_x___xx_x_____x_xx_x);
                };
            };
        }
        /// <summary>
        /// Only positions present in the dictionary are handled, so toggling a separator does
        /// nothing.
        /// </summary>
        private void OnFilterItemToggled(__xxx_xxxx_xxx__xxx__x__ popup, _xxxx_x_xxx_x_xx___xxx item)
        {
            if (this._xxxx_xx_xx_xxxxxxxxxxx_.ContainsKey(item.__xxxxxx__x_xxx_x__xx_))
            {
                // The stored value is the inverse of the item's flag, matching how item states
                // were set from the setting when the popup was built.
                bool flag = !item.__xx____x_x_xxxx___x____;
                __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__x_xxx__xx_xx_x___(this._xxxx_xx_xx_xxxxxxxxxxx_[item.__xxxxxx__x_xxx_x__xx_]._x__x__x_x_x_xx_xx_xx._x__x_____xx_x__x_xx_x_, flag);
            }
        }
        private void UpdateDateFormatPreview()
        {
            // When the format text passes the check, the preview shows the current local time in
            // the converted format. Otherwise it shows a localized message in place of a sample.
            if (WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____.___x___xxx_x_x__x__xxx__(this.__xxx_xxx___x____xxxx_.Text))
            {
                this.__xx__xxx_x____x_x___.Text = DateTime.Now.ToString(WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____.___xx__x_xxxx_______xxxx(this.__xxx_xxx___x____xxxx_.Text));
                return;
            }
            this.__xx__xxx_x____x_x___.Text = DecodeString("ô", "") + WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeString("", "t&\u00059×ê0e"), 2, false) + DecodeString("!", "áEÈ\u0018NÍ\u0096(áQC");
        }
        private void ResetMapRendererEffects()
        {
            // Each window's field is cast to a fixed type. A window holding another type would
            // throw InvalidCastException here.
            foreach (___xx___xx_________xxxx window in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
            {
                ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)window.______x_x__xx__xxx_xxxx_)._____xxx__xxx____xx_x_x._xxxxx_xx_x_xx____xx__xx(false, 1f);
            }
        }
        private void RefreshMapViews()
        {
            foreach (___xx___xx_________xxxx window in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
            {
                window._x____xx____x_xxxx_xx_x._xx__xx_x__x____x_x_xxx_();
            }
        }
        private void ApplyCalendarSettings()
        {
            foreach (___xx___xx_________xxxx window in __x_xx____xxx_x__xx___x._xxx_x_x_x___x_x_x_xxx(Guid.Empty))
            {
                __x____xx_x_xxx_xx__xxx view = window._xxxx_x__xx__xx__x__xx;
                view._______x__x_xx_x__x__.__x_x__xxx_x___x____xxx_ = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.____x____xx___xxx___x_;
                // The week starts on Monday when the setting is on, and on Sunday otherwise.
                view._xxxx__x_xx_xxx_xxx_xx__.___x_xxxx_xx_____x_x_xxx = __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._xxxx__x_x___xx ? DayOfWeek.Monday : DayOfWeek.Sunday;
            }
        }
        /// <summary>
        /// Maps a font size in the range 8–30 to a fraction in 0–1. For example, 19 gives (19 − 8)
        /// / 22 = 0.5. Sizes outside the range give values outside 0–1.
        /// </summary>
        public static float _xx____xx_x__xxx_x__xxx_(float fontSize)
        {
            return (fontSize - 8f) / 22f;
        }
        /// <summary>
        /// The inverse of the mapping above. For example, 0.5 gives 8 + 11 = 19.
        /// </summary>
        public static float _xxx_xx_x__x__x_xxxx__x(double fraction)
        {
            return (float)(8.0 + 22.0 * fraction);
        }
        private void UpdateDependentControls()
        {
            // The first checkbox alone enables the first three controls. The last four need both
            // checkboxes to be on.
            bool isActiveSunday = this._xx__x__xxx_xxx___xxx_x_.State == CheckBoxState.On;
            bool isActiveDefault = this._xx__x__xxx_xxx___xxx_x_.State == CheckBoxState.On && this.___xx_xxxx_xxxxxxx____x.State == CheckBoxState.On;
            this.___x______xxx_x____x____.TextColor = (isActiveSunday ? _xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__ : _xx_xxxx__x_____xx_x__x._x__xxxxx_x_x___x__x_x__);
            this._xxx_x_xxxx_x_x_xxx___.Sensitive = isActiveSunday;
            this.__x__xx_xx_x__xxxx__x__x.TextColor = (isActiveSunday ? _xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__ : _xx_xxxx__x_____xx_x__x._x__xxxxx_x_x___x__x_x__);
            this.__x__xx_xxx__xxxxxxxx_x_.Sensitive = isActiveSunday;
            this.___xx_xxxx_xxxxxxx____x.Sensitive = isActiveSunday;
            this.___xx_x_x___x_x_x_x_xx__.TextColor = (isActiveDefault ? _xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__ : _xx_xxxx__x_____xx_x__x._x__xxxxx_x_x___x__x_x__);
            this._x_x_xxx_xx__xx_x__x__xx.Sensitive = isActiveDefault;
            this._xx___x_x__xxxx__x___.TextColor = (isActiveDefault ? _xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__ : _xx_xxxx__x_____xx_x__x._x__xxxxx_x_x___x__x_x__);
            this._x_xxxx__xx__x_x___xx_.Sensitive = isActiveDefault;
        }
        private void UpdateSecondaryControls()
        {
            // Text colour and sensitivity follow the single checkbox, so the pair always switches
            // together.
            bool active = this._x_x__xxx_x_x__xxx____xx.State == CheckBoxState.On;
            this._x_x_xxxxxx____x_xx__.TextColor = (active ? _xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__ : _xx_xxxx__x_____xx_x__x._x__xxxxx_x_x___x__x_x__);
            this._x_xx_x_xxx__x_xx_x__xx.Sensitive = active;
        }
        private void UpdatePathControls()
        {
            // Both controls are usable only while the checkbox is Off.
            this._xx_____x_xxxxx_x_xx_.Sensitive = this.__xx____x_x_xxx_xx.State == CheckBoxState.Off;
            this.__x____xxx_x_xxxx__xxx__.Sensitive = this.__xx____x_x_xxx_xx.State == CheckBoxState.Off;
        }
        public void SelectNextTabIfAny()
        {
            List<_x_xxx__x_x_xxx_x_____xx> availablePlugins = this._xxx_xx_xxxx__x___x_xx._xxxx____xxxx_xx__xx_xxx._x__x_xx_xxx_xx____xx;
            _x_xxx__x_x_xxx_x_____xx current = this._xxx_xx_xxxx__x___x_xx.__x_x_xx_xxx_xxxx_x___x_;
            // Moves forward and wraps. When the current tab is last, the index goes back to 0. A
            // current tab not in the list (IndexOf −1) also selects index 0.
            int offset = 0;
            if (availablePlugins.IndexOf(current) < availablePlugins.Count - 1)
            {
                offset = availablePlugins.IndexOf(current) + 1;
            }
            this._xxx_xx_xxxx__x___x_xx.__x_x_xx_xxx_xxxx_x___x_ = availablePlugins[offset];
        }
        public void SelectPreviousTabIfAny()
        {
            List<_x_xxx__x_x_xxx_x_____xx> availablePlugins = this._xxx_xx_xxxx__x___x_xx._xxxx____xxxx_xx__xx_xxx._x__x_xx_xxx_xx____xx;
            _x_xxx__x_x_xxx_x_____xx current = this._xxx_xx_xxxx__x___x_xx.__x_x_xx_xxx_xxxx_x___x_;
            // Moves back and wraps. When the current tab is first, or is not in the list (IndexOf
            // −1), the last tab is selected.
            int offset = availablePlugins.Count - 1;
            if (availablePlugins.IndexOf(current) > 0)
            {
                offset = availablePlugins.IndexOf(current) - 1;
            }
            this._xxx_xx_xxxx__x___x_xx.__x_x_xx_xxx_xxxx_x___x_ = availablePlugins[offset];
        }
        private string MaskSecret(string secret)
        {
            // Null, whitespace-only and short secrets (7 chars or fewer) are returned unchanged.
            if (string.IsNullOrWhiteSpace(secret) || secret.Length <= 7)
            {
                return secret;
            }
            // Keeps the first 3 and last 4 chars, so a 10-char secret shows positions 0–2 and 6–9
            // around the fixed middle text.
            string prefix = secret.Substring(0, 3);
            string value = secret.Substring(secret.Length - 4, 4);
            return prefix + DecodeString("\u0010kb", "Nx\u0089í!©") + value;
        }
        private Label CreateSmallLabel(string text, bool unused)
        {
            Label label = new ____x_x_xx_x_x_xxx__x__x(text)
            {
                WidthRequest = 80.0,
                TextAlignment = Alignment.Center,
                MarginTop = 4.0
            };
            // Shrinks the font to about 0.9 of its size. The width is fixed at 80 with centred
            // text.
            label.Font = label.Font.WithSize(label.Font.Size * 0.8999999761581421);
            return label;
        }
        public static List<_xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx> _xx____xxx_xx_xxxx_x_x_x()
        {
            // Returns the static list instance itself, so callers see and share any later
            // additions.
            return _x_xx_xxxx____xxxx___x_x;
        }
        public static List<_xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx> _xx__x___x__x__xxx__x(string searchText)
        {
            List<_xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx> list = new List<_xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx>();
            // searchText is appended to the pattern unescaped, so characters such as '.' or '*'
            // act as regex syntax. A new compiled Regex is built on each call.
            Regex regex = new Regex(_xx_xx___x__xxx__xx__x_x.___x___xx_x____xx__xx__x + searchText, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (_xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx entry in _xx_xx___x__xxx__xx__x_x._x_xx_xxxx____xxxx___x_x)
            {
                // Each entry is matched against its localized label, found by a prefix plus the
                // entry's key, not against the raw key. Matches keep the list order.
                string input = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("¯\u009B\u0098mgh8MVNT\\2\" 69\u0010D", "aê»ãæë[ßU\u008C") + entry._xxx__x__xx____xx__x_xxx, 0, false);
                if (regex.IsMatch(input))
                {
                    list.Add(entry);
                }
            }
            return list;
        }
        private static string DecodeText(string text, string key)
        {
            char salt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((salt + i * 7) % 255));
            }
            return new string(array);
        }
        /// <summary>
        /// Creates the static list only when none exists. The builders below call Add on it, so
        /// this must run before them.
        /// </summary>
        private void EnsureSettingIndex()
        {
            if (_x_xx_xxxx____xxxx___x_x == null)
            {
                _x_xx_xxxx____xxxx___x_x = new List<_xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx>();
            }
        }
        private CheckBox CreateSettingCheckBox(__xx_x______x_____x_____ section, string key, string labelKey, int indent = 0)
        {
            // Registration is gated by this flag, so the builders can create controls without
            // adding new index entries.
            if (!_x_x___x_xxxx___xx__xxx)
            {
                _x_xx_xxxx____xxxx___x_x.Add(new _xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx(section, key, labelKey));
            }
            ___x__x_xxxx_____x__ checkBox = new ___x__x_xxxx_____x__
            {
                Label = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("\u0019\r\n\u001E\u0016ç©ÞçùÅÏÃÝÑ¥¨§õ", "") + labelKey, 0, false),
                MarginTop = 4.0,
                MarginLeft = indent
            };
            // The control whose labelKey equals the target key becomes the highlight target that
            // DrawHighlight reads.
            if (labelKey == _xx___x___x_xx___xxx_xxx)
            {
                this.__xxx__xxxxx__xx__xx___ = checkBox;
            }
            return checkBox;
        }
        private ComboBox CreateComboBox()
        {
            ComboBox comboBox = new __x_xxxx_xx_xx___x__xx_();
            if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
            {
                // Adds 2-point top and bottom margins only when the accessibility feature is
                // enabled.
                comboBox.MarginTop = (comboBox.MarginBottom = 2.0);
            }
            return comboBox;
        }
        private Label CreateSettingLabel(__xx_x______x_____x_____ section, string key, string labelKey, int width = 250)
        {
            string text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("", "\u0090¾\u0082Óº") + labelKey, 0, false);
            // Appends a fixed suffix unless the localized text already ends with it, so the suffix
            // never appears twice.
            if (!text.EndsWith(DecodeText("Ç", "ý\u0094S\u0018ÄîU\u000C")))
            {
                text += DecodeText("«", "\u0098X¦ù\"m7\u0001Éh");
            }
            if (!_x_x___x_xxxx___xx__xxx)
            {
                _x_xx_xxxx____xxxx___x_x.Add(new _xx_xx___x__xxx__xx__x_x.__xx____xx_xx__xxx__xxxx(section, key, labelKey));
            }
            ____x_x_xx_x_x_xxx__x__x label = new ____x_x_xx_x_x_xxx__x__x(text)
            {
                WidthRequest = width
            };
            if (labelKey == _xx___x___x_xx___xxx_xxx)
            {
                this.__xxx__xxxxx__xx__xx___ = label;
            }
            return label;
        }
        private Label CreateHeaderLabel(string textKey, bool isFirst = false)
        {
            Label label = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(textKey, 0, false));
            if (!isFirst)
            {
                // Every header except the first gets a 15-point top margin to separate sections.
                // All headers are bold.
                label.MarginTop = 15.0;
            }
            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return label;
        }
        private void UpdateTimeoutLabel()
        {
            // The slider value is in milliseconds. After the int cast, integer division gives
            // whole seconds, so 2500 shows as 2.
            this._xxxx_x_x__x____xxxx_.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("", ""), 0, false) + DecodeText("`A@", "") + (int)this._x_x__xxxxxx__xx_x_xxxxx.Value / 1000 + DecodeText("\u0087Ò", "ÇÒý\\\u0091\u0084b");
        }
        private void UpdateStepLabel()
        {
            // Rounds to the nearest multiple of 5. For example, 13 → 2.6 → 3 → 15. Math.Round
            // rounds halves to even, so 12.5 → 2.5 → 2 → 10.
            int num = (int)(Math.Round(this.___x_x_xxx______xxx___xx.Value / 5.0) * 5.0);
            this.___x_x_xxx_x_xxxx.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(DecodeText("\u0094¾¿\u0089\u0083\u0094ÔR{uq{WI]Y$;a\u00025\u000B\u001E\u0015\u0011ôÄáùéÎÄæÑÛ²¥", "«nx>Èñ"), 0, false) + DecodeText("A¢", "b<ìï\u0089\u008E?¶Û") + num + DecodeText("\u0082", "zaìÞ\u0013\u0001ö¤¦OÂ]ÕÎÅ");
        }
        /// <summary>
        /// Maps a slider value in 0–100 onto 5–50 on a log scale, so equal slider steps multiply
        /// the value by the same ratio. For example, 50 gives exp(ln 5 + 0.5 · ln 10) = 5·√10 ≈
        /// 15.81.
        /// </summary>
        private double SliderToLogValue(double sliderValue)
        {
            int num = 0;
            int num2 = 100;
            double num3 = Math.Log(5.0);
            double num4 = (Math.Log(50.0) - num3) / (double)(num2 - num);
            return Math.Exp(num3 + num4 * (sliderValue - (double)num));
        }
        /// <summary>
        /// The inverse of SliderToLogValue: 15.81 returns about 50. The value must be positive,
        /// because Math.Log of zero or less gives −∞ or NaN.
        /// </summary>
        private double LogValueToSlider(double value)
        {
            double num = Math.Log(5.0);
            double num2 = Math.Log(50.0);
            int num3 = 0;
            int num4 = 100;
            double num5 = (num2 - num) / (double)(num4 - num3);
            return (Math.Log(value) - num) / num5 + (double)num3;
        }
        private void DrawHighlight(Context context, Rectangle dirtyRect)
        {
            if (__xxx__xxxxx__xx__xx___ == null)
            {
                return;
            }
            // Drawing stops when there is no target, when the check fails, or when the target's
            // bounds are empty.
            if (!_x__x_x______xx__xxx__x._______xx_xxx__x_xx(__xxx__xxxxx__xx__xx___))
            {
                return;
            }
            Rectangle rectangle = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(__xxx__xxxxx__xx__xx___);
            if (rectangle.IsEmpty)
            {
                return;
            }
            Rectangle rectangle2 = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__x___xxxxxx__xxxxx_(this._xxx_xx_xxxx__x___x_xx);
            // Subtracting the container's origin turns the target's bounds into coordinates
            // relative to the container being drawn.
            rectangle.X -= rectangle2.X;
            rectangle.Y -= rectangle2.Y;
            // The padding depends on the control type. Checkboxes grow 4 × 2, labels grow 4
            // horizontally but shrink 3 vertically, and HBoxes grow 4 horizontally and move down
            // 2.
            if (__xxx__xxxxx__xx__xx___.GetType() == typeof(___x__x_xxxx_____x__))
            {
                rectangle = rectangle.Inflate(4.0, 2.0);
            }
            else if (__xxx__xxxxx__xx__xx___.GetType() == typeof(____x_x_xx_x_x_xxx__x__x))
            {
                rectangle = rectangle.Inflate(4.0, -3.0);
            }
            else if (__xxx__xxxxx__xx__xx___.GetType() == typeof(HBox))
            {
                rectangle = rectangle.Inflate(4.0, 0.0);
                rectangle = rectangle.Offset(0.0, 2.0);
            }
            // The first argument is seconds since the start time minus 3. It uses the same
            // 3-second offset at which StartHighlightAnimation begins redrawing.
            double amount = WelreLio.__xx_xxxxx__x_____x__x_x._x_xxx__x_x__x_x_x__x__x._xxx__xxx_xx_xxxx_x__x_x((DateTime.UtcNow - this._xx__x_xxx___x_____xx__x).TotalSeconds - 3.0, 1.0, -1.0, 1.0);
            context.RoundRectangle(rectangle, 4.0);
            context.SetColor(_x__x_x______xx__xxx__x.____x__xxx__x_x_x_x_x_xx(_xx_xxxx__x_____xx_x__x._x__xxxxx_x_x___x_x___x_, amount));
            context.Fill();
        }
        private void StartHighlightAnimation()
        {
            // Polls every 50 ms. For the first 3 seconds it only keeps the timer alive. Between 3
            // and 4 seconds it requests a redraw on each tick. After 4 seconds it clears the
            // highlight and returns false to stop the timer.
            Application.TimeoutInvoke(50, () => {
                TimeSpan timeSpan = DateTime.UtcNow - _xx__x_xxx___x_____xx__x;
                if (timeSpan.TotalSeconds < 3.0)
                {
                    return true;
                }
                if (timeSpan.TotalSeconds > 4.0)
                {
                    this.ClearHighlight();
                    return false;
                }
                this._xxx_xx_xxxx__x___x_xx.QueueDraw();
                return true;
            });
        }
        /// <summary>
        /// Clearing the target makes the next DrawHighlight return early. The queued redraw then
        /// removes the box.
        /// </summary>
        private void ClearHighlight()
        {
            this.__xxx__xxxxx__xx__xx___ = null;
            this._xxx_xx_xxxx__x___x_xx.QueueDraw();
        }
    }
}
