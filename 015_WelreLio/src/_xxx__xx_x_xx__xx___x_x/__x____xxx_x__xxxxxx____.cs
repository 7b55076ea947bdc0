/*
 * Option handling for a partial window class that also serves as a tabbed window. Option values
 * held on a static object are pushed to every window returned by a Guid.Empty lookup. The code
 * builds a type-filter popup menu, greys out controls whose checkbox prerequisites are off and
 * steps between tabs with wrap-around. Labels and check boxes created here are recorded in a
 * static list that a case-insensitive regex search filters by their localized text. A control
 * whose key matches a stored key becomes the highlight target, and a 50 ms timer redraws a rounded
 * rectangle behind it until it clears the target.
 */
using System;
using System.Collections.Generic;
using Xwt.Drawing;
using System.Text.RegularExpressions;
using WelreLio.Client._xxx_xx_x__xxx__x____;
using WelreLio.Data;
using WelreLio.Data._x_x_xx__x__xxx__x_x_;
using WelreLio.Data._xx___xx__x_x____xxxxxx_;
using WelreLio.Data._xxx___x___x__x____x__;
using WelreLio.Data._xxx_xx_xx_xx_x_xxxxx___;
using WelreLio.Data.Events;
using WelreLio.Events;
using WelreLio._x_____xxxx_xxxx_xxxx_;
using WelreLio._xxx__xxxxx__xxx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio.__xxx__x______xx_xx_xx_x_;
using WelreLio.Client.Events;
using WelreLio.Client;
using WelreLio.Skia;
using WelreLio.XwtUi;
using WelreLio.XwtUi.Controls;
using WelreLio.XwtUi._xx_x___xxx_x_xx_xx__x_;
using WelreLio.XwtUi._xxx__xx___xxxx_xx_x_x;
using WelreLio.XwtUi._xxxx__xxxxx___xxxxx_x__;
using Xwt;
using Button = Xwt.Button;
using CheckBox = Xwt.CheckBox;
using ComboBox = Xwt.ComboBox;
using Label = Xwt.Label;
using Menu = Xwt.Menu;
using MenuItem = Xwt.MenuItem;
using PasswordEntry = Xwt.PasswordEntry;
using SeparatorMenuItem = Xwt.SeparatorMenuItem;
using TextEntry = Xwt.TextEntry;
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class __x____xxx_x__xxxxxx____ : __xxxx_xx_x__x___x_x_xx, ITabbedWindow
    {
        private void UpdateVisibilityOptions()
        {
            // Each window receives the same values, so a change made here reaches all of them in
            // one pass.
            foreach (_x___xx__xxxx_xxxx_x___x window in __x_xx__xx__xxxx_x_x__xx.____xxx___xx_x_x___x__(Guid.Empty))
            {
                // The flag is set when either of the two options is on. The call on the next line
                // then applies it.
                window._xxxxx__x____x_x_xx_x___._x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_ = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx_x___xxx__x_xxxxxxxx || ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__x___xxxxx_xx_______x_x;
                window._xxxxx__x____x_x_xx_x___.__xxx_x__xxxx__x_xxx__x_._________x__xxx__x_xx_();
            }
            ____xxx__x_xxxx_xx_x__.State = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx_x___xxx__x_xxxxxxxx ? CheckBoxState.On : CheckBoxState.Off;
            // When the second option is on, the other checkbox shows Off, the inverse of that
            // option. The first checkbox also becomes fully transparent (Opacity 0), and the
            // method returns before the On branch can run.
            if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__x___xxxxx_xx_______x_x)
            {
                __x____xx_______xx_xxx_x.State = CheckBoxState.Off;
                ____xxx__x_xxxx_xx_x__.Opacity = 0.0;
                return;
            }
            __x____xx_______xx_xxx_x.State = CheckBoxState.On;
            ____xxx__x_xxxx_xx_x__.Opacity = 1.0;
        }
        private void InitializeTypeFilterButton()
        {
            // The menu lists are rebuilt on every click, so the popup always reflects the entries
            // as they are at that moment.
            ___x__xx____x__x__xxx_xx.Clicked += delegate(object sender, EventArgs e)
            {
                // While a popup exists and reports this flag, the click does nothing and the lists
                // are not rebuilt.
                if (__xxx___xx_x__xx__xx_xx != null && __xxx___xx_x__xx__xx_xx.__x___xx__x_xxxx)
                {
                    return;
                }
                __x__x_______xx___x_x___ = _xxx__x_xx__x_x_x__xx_x_._____xxx___x_xxxx___xxx;
                ____x_xx_xx_xxxx__x_x___ = new List<__xxx__x______xx_x_>();
                __x__x__x__xxxxx_x__x___ = new Dictionary<int, __x_x___xxxxx__x__xx_x>();
                int itemIndex = 0;
                // Starting as true means a separator entry at the head of the list is dropped.
                // After any separator, a following separator entry is dropped too, so two
                // separators never sit side by side; a separator may still end the menu.
                bool lastWasSeparator = true;
                foreach (__x_x___xxxxx__x__xx_x entry in __x__x_______xx___x_x___)
                {
                    // Only entries whose numeric field is 0 and whose flag is set become checkable
                    // items; all other entries are skipped unless they are separator entries.
                    if (entry._x_xx_x_x_x__xx_xxx__x_x == 0 && entry._xxx_xx_xx_xx_x_xxxxx___._x_x_xxxxxxxxxxx___x_x_x)
                    {
                        __xxx__x______xx_x_ menuItem = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___._xxx__xxxxx__xxx__xx_xxx, ______x___xxxxx__x____x.__x_xxxxx___x____x_xxx, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_));
                        // The item's initial checked state is the negation of the options lookup
                        // for the entry's id. OnFilterItemToggled writes back the negation of the
                        // checked state.
                        menuItem._xxxxxx__xxx______x_xx__ = !___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____x_____xx___xx_x_x__(entry._xxx_xx_xx_xx_x_xxxxx___.__x_xxx__xxx______xxx_xx);
                        menuItem._x_x_______x_x___xx___ = ____xxx_xx_x__x____x__xx._x_____xxxx________x____(entry._xxx_xx_xx_xx_x_xxxxx___);
                        ____x_xx_xx_xxxx__x_x___.Add(menuItem);
                        // itemIndex also counts separators, so the dictionary keys are menu
                        // positions. For example, item, separator, item gives keys 0 and 2, with
                        // no key 1.
                        __x__x__x__xxxxx_x__x___.Add(itemIndex, entry);
                        itemIndex++;
                        lastWasSeparator = false;
                    }
                    else if (entry._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_.____x_x_xx___x_xx_x__x_x && !lastWasSeparator)
                    {
                        __xxx__x______xx_x_ separatorItem = new __xxx__x______xx_x_(_x__x___x_xx_xx_x_x_x___.____x___x_____xxxx__x_xx, ______x___xxxxx__x____x.___x_x_xxx__xxx__xx___x, _x_xx__xx__x_x___x_x_x_.__xxxx_xx_x__x_x__xxxx, default(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx___xx_____x_xxx_x_));
                        ____x_xx_xx_xxxx__x_x___.Add(separatorItem);
                        itemIndex++;
                        lastWasSeparator = true;
                    }
                }
                // The popup takes its position from the button's rectangle, but its width is
                // always forced to 330.
                Rectangle rectangle = MenuPopup._xxxx_____x_x__xxxx(___x__xx____x__x__xxx_xx);
                rectangle.Width = 330.0;
                __xxx___xx_x__xx__xx_xx = new _x__x_xx__x__x__xxxx_x__(base.Content, rectangle, ___x__xx____x__x__xxx_xx.ParentWindow, null, null, false, null, true, true, true);
                __xxx___xx_x__xx__xx_xx._x__xx_xx__xx_xxx_x_xxx(____x_xx_xx_xxxx__x_x___);
                // The handler passes the stored popup field, not popupSender, so it relies on the
                // field still holding this popup.
                __xxx___xx_x__xx__xx_xx._xx_xxx__x_____xxxxxx_xx += delegate(object popupSender, __x_x______xx____x___x__ args)
                {
                    this.OnFilterItemToggled(__xxx___xx_x__xx__xx_xx, args._xx_x_xxx___x___xx);
                };
            };
        }
        /// <summary>
        /// Positions without a dictionary key, which are the separators, are ignored. A checked
        /// item stores hidden = false and an unchecked one hidden = true under the entry's id.
        /// </summary>
        private void OnFilterItemToggled(_x__x_xx__x__x__xxxx_x__ popup, ___xxx_x____x__x_x___xx item)
        {
            if (__x__x__x__xxxxx_x__x___.ContainsKey(item._x__xxx_x_xxx____xx__))
            {
                bool hidden = !item._xx_xx___xxx_xxxx____xxx;
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxxx__xx__x_x_x___x_x__(__x__x__x__xxxxx_x__x___[item._x__xxx_x_xxx____xx__]._xxx_xx_xx_xx_x_xxxxx___.__x_xxx__xxx______xxx_xx, hidden);
            }
        }
        private void UpdateDateFormatPreview()
        {
            // If the typed pattern passes the check, the preview shows the current local time
            // formatted with the pattern returned for it. Otherwise it shows a localized message
            // between two fixed pieces of text.
            if (WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__._xxxxx_xxxx_xxxxxxx_x_x(_x____xx_____x____x_x_x_.Text))
            {
                _x_xx__x___xx_x_xxxxxxx.Text = DateTime.Now.ToString(WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__._xx_xxxx_xx___x____xx_x(_x____xx_____x____x_x_x_.Text));
                return;
            }
            _x_xx__x___xx_x_xxxxxxx.Text = _____x__x_xx__x_xxxx_x__(",", "\u008E&\u0084ÊI¯q,ºx") + WelreLio.___xx_xxx_________xx_x__.Localization.GetText(_____x__x_xx__x_xxxx_x__("uQ^*\"3u2\u001B\u0015\u0011\u001B÷éýùÄÛ\u0081õÈ·¿½´¤\u0086\u009A\u0090ºky\u007FxTiAAY0", ""), 2, false) + _____x__x_xx__x_xxxx_x__("o", "");
        }
        private void RefreshViewLayouts()
        {
            foreach (_x___xx__xxxx_xxxx_x___x window in __x_xx__xx__xxxx_x_x__xx.____xxx___xx_x_x___x__(Guid.Empty))
            {
                // Every window gets the same call with false and 1f.
                window.___x_x____x___x_xxxxx_x_._xx_x_x_x_x__x_xxx___x__._xxxx_xx____xxx__xxx__x_(false, 1f);
            }
        }
        private void InvalidateAllViews()
        {
            foreach (_x___xx__xxxx_xxxx_x___x window in __x_xx__xx__xxxx_x_x__xx.____xxx___xx_x_x___x__(Guid.Empty))
            {
                window._xxxxx__x____x_x_xx_x___._x__x___x__x___xxxx_x();
            }
        }
        private void ApplyCalendarSettings()
        {
            foreach (_x___xx__xxxx_xxxx_x___x window in __x_xx__xx__xxxx_x_x__xx.____xxx___xx_x_x___x__(Guid.Empty))
            {
                ______xx_xx___x___xx__ calendar = window.___x_xx_xx_x_xxx___xx_x;
                calendar._xxxx__x______xx_x_____._xxxx_x____x__xx___x___ = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxxxx_xxxxx__xxxxxx__x;
                // The week starts on Monday when the option is set and on Sunday otherwise.
                calendar.___xxx_x___x_xx_xx_x___x._x_x_______x_x_xxxxx = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__xx_xxxx__x____xxx_x ? DayOfWeek.Monday : DayOfWeek.Sunday;
            }
        }
        /// <summary>
        /// Maps a font size in the range 8 to 30 onto 0 to 1, for example 19 gives (19 - 8) / 22 =
        /// 0.5. Sizes outside that range give values below 0 or above 1, since nothing clamps them.
        /// </summary>
        public static float _x__xxxxxx_x_xx_xxxx_x_(float fontSize)
        {
            return (fontSize - 8f) / 22f;
        }
        /// <summary>
        /// Inverse of the mapping above: position 0.5 gives 8 + 22 * 0.5 = 19 and position 1 gives
        /// 30.
        /// </summary>
        public static float __x___x__xx___x___xxxxxx(double position)
        {
            return (float)(8.0 + 22.0 * position);
        }
        private void UpdateProxyFieldsSensitivity()
        {
            bool proxyEnabled = __x__xx____xx_xxxx__x__x.State == CheckBoxState.On;
            // Authentication fields need both the proxy checkbox and the authentication checkbox
            // on. The authentication checkbox itself is usable only when the proxy is on, so
            // turning the proxy off greys out the whole chain.
            bool authenticationEnabled = __x__xx____xx_xxxx__x__x.State == CheckBoxState.On && _xx_x___xxx_x_xx_xx__x_.State == CheckBoxState.On;
            // Labels are recoloured rather than made insensitive, so they stay readable while
            // showing that they are disabled.
            _____xxxxx___xxx__xx__xx.TextColor = (proxyEnabled ? __x_____x_x_xxx__x_x_x_.____x____x________xxxxx : __x_____x_x_xxx__x_x_x_._x_x_xx___x_x__x_xxx);
            __x_xxx___xxxxx_xx____x.Sensitive = proxyEnabled;
            _xxxxx_x_xxxx_xx_x___.TextColor = (proxyEnabled ? __x_____x_x_xxx__x_x_x_.____x____x________xxxxx : __x_____x_x_xxx__x_x_x_._x_x_xx___x_x__x_xxx);
            __xxx__xx__x____xxxx___.Sensitive = proxyEnabled;
            _xx_x___xxx_x_xx_xx__x_.Sensitive = proxyEnabled;
            _xx____x_x__xxx_x_xx__.TextColor = (authenticationEnabled ? __x_____x_x_xxx__x_x_x_.____x____x________xxxxx : __x_____x_x_xxx__x_x_x_._x_x_xx___x_x__x_xxx);
            ______x_xx_x_xx__x_xx__x.Sensitive = authenticationEnabled;
            _x_xx___xxxxx_xxx_x_xx.TextColor = (authenticationEnabled ? __x_____x_x_xxx__x_x_x_.____x____x________xxxxx : __x_____x_x_xxx__x_x_x_._x_x_xx___x_x__x_xxx);
            _____x_xx_xxxx____x__xx_.Sensitive = authenticationEnabled;
        }
        private void UpdatePathControlsSensitivity()
        {
            // Both path controls are editable only while the checkbox is off.
            ____x_xxx__xxx__x_.Sensitive = (_x___x_x___x_x__xxx__x__.State == CheckBoxState.Off);
            _xx__xxxxxxx__x_x_x_____.Sensitive = (_x___x_x___x_x__xxx__x__.State == CheckBoxState.Off);
        }
        public void __x___xx_xx_xx__xx__xx_()
        {
            List<___x____xxxxx_xx__xxxxx> tabs = __x___xxx_xxx_xx_xx__xxx._xxxx__xxxxx___xxxxx_x__._______x_x_xxx_xx___xxx;
            ___x____xxxxx_xx__xxxxx currentTab = __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x;
            int num = 0;
            // Wraps from the last tab to the first. If the current tab is not in the list, IndexOf
            // returns -1 and the first tab is chosen. An empty list makes tabs[0] throw
            // ArgumentOutOfRangeException.
            if (tabs.IndexOf(currentTab) < tabs.Count - 1)
            {
                num = tabs.IndexOf(currentTab) + 1;
            }
            __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = tabs[num];
        }
        public void _x__xxxx_xxx_xxx___xxx()
        {
            List<___x____xxxxx_xx__xxxxx> tabs = __x___xxx_xxx_xx_xx__xxx._xxxx__xxxxx___xxxxx_x__._______x_x_xxx_xx___xxx;
            ___x____xxxxx_xx__xxxxx currentTab = __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x;
            int num = tabs.Count - 1;
            // Wraps from the first tab to the last. A current tab that is not in the list also
            // leads to the last tab. An empty list makes tabs[-1] throw.
            if (tabs.IndexOf(currentTab) > 0)
            {
                num = tabs.IndexOf(currentTab) - 1;
            }
            __x___xxx_xxx_xx_xx__xxx._x_x_x__xx___xx___x_xx_x = tabs[num];
        }
        private Label CreateSmallLabel(string text, bool unused)
        {
            Label label = new _x_xx__xx_x__xxx_xx_x_x(text)
            {
                WidthRequest = 80.0,
                TextAlignment = Alignment.Center,
                MarginTop = 4.0
            };
            // Shrinks the font to about 90 percent of its current size.
            label.Font = label.Font.WithSize(label.Font.Size * 0.8999999761581421);
            return label;
        }
        public static List<__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx> _x____xx_x_xxxxx___x_xxx()
        {
            // Returns the static list itself, so callers see later additions and can change it.
            return __x____xxx_x__xxxxxx____.____xx_xx__x__xx_x_x__x;
        }
        public static List<__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx> ____x_xxxxxxxxxx______xx(string pattern)
        {
            List<__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx> result = new List<__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx>();
            // The pattern is appended raw after the prefix, so regex metacharacters in it take
            // effect, and an invalid pattern throws ArgumentException. The regex is compiled again
            // on every call.
            Regex regex = new Regex(__x____xxx_x__xxxxxx____._xx___x____x_x__xxx_xxxx + pattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
            foreach (__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx entry in __x____xxx_x__xxxxxx____.____xx_xx__x__xx_x_x__x)
            {
                // Each entry is matched against its localized text, looked up by a decoded prefix
                // plus the entry's key, not against the key itself.
                string text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u00137\u0004\0\u001C\u001D¯ØýóûÁÙ××£¢½û", "³\u009D3ÒDÂðÛ.ú2[\u0005~\u0089Ü") + entry.__xxx__xx_xxxxxxx_xxxx_x, 0, false);
                if (regex.IsMatch(text))
                {
                    result.Add(entry);
                }
            }
            return result;
        }
        private void EnsureSearchEntries()
        {
            // Creates the search list only once. Later calls keep whatever it already holds.
            if (__x____xxx_x__xxxxxx____.____xx_xx__x__xx_x_x__x == null)
            {
                __x____xxx_x__xxxxxx____.____xx_xx__x__xx_x_x__x = new List<__x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx>();
            }
        }
        private CheckBox CreateOptionCheckBox(__x__xx____x__x_x___x_x_ section, string group, string key, int indent = 0)
        {
            // Entries are recorded only while the static flag is false. Once the flag is set,
            // building controls again does not add duplicates.
            if (!__x____xxx_x__xxxxxx____.__xxxx_xx____x_xx_xxx)
            {
                __x____xxx_x__xxxxxx____.____xx_xx__x__xx_x_x__x.Add(new __x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx(section, group, key));
            }
            __x__x_x______xxxxxxx__x checkBox = new __x__x_x______xxxxxxx__x
            {
                Label = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0084®¯¹³\u0084Ä¡\u008AeakgyMITK\u0011", "\u0085Ü\u008AÓ\u000C") + key, 0, false), 
                MarginTop = 4.0, 
                MarginLeft = (double)indent
            };
            // A control whose key equals the stored key becomes the highlight target that
            // DrawHighlight outlines.
            if (key == _x_xxx________x____)
            {
                _x___x_x_x__xx____xxx_ = checkBox;
            }
            return checkBox;
        }
        private ComboBox CreateComboBox()
        {
            ComboBox comboBox = new ___xxxx__x___xx__x__x___();
            if (WelreLio.Common.ClientInfo.IsWindows)
            {
                // The 2-unit top and bottom margins are applied only on Windows.
                comboBox.MarginTop = (comboBox.MarginBottom = 2.0);
            }
            return comboBox;
        }
        private Label CreateOptionLabel(__x__xx____x__x_x___x_x_ section, string group, string key, int width = 250)
        {
            string str = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Ç\u0099aß$\u0092") + key, 0, false);
            // A fixed suffix is appended unless the localized text already ends with it, so it
            // never appears twice.
            if (!str.EndsWith(DecodeString("¢", "Ü\u0085àUV")))
            {
                str += DecodeString("y", "Q#\u008CB\u0017qàé\u001A#Ò[¤");
            }
            if (!__x____xxx_x__xxxxxx____.__xxxx_xx____x_xx_xxx)
            {
                __x____xxx_x__xxxxxx____.____xx_xx__x__xx_x_x__x.Add(new __x____xxx_x__xxxxxx____._______xxxxx_xxxx_xxxx(section, group, key));
            }
            _x_xx__xx_x__xxx_xx_x_x label = new _x_xx__xx_x__xxx_xx_x_x(str)
            {
                WidthRequest = (double)width
            };
            if (key == _x_xxx________x____)
            {
                _x___x_x_x__xx____xxx_ = label;
            }
            return label;
        }
        private Label CreateHeadingLabel(string key, bool first = false)
        {
            Label label = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(key, 0, false));
            // Every heading except the first gets 15 units of space above it.
            if (!first)
            {
                label.MarginTop = 15.0;
            }
            label.Font = label.Font.WithWeight(FontWeight.Bold);
            return label;
        }
        private static string DecodeString(string encoded, string key)
        {
            // The key must have at least four characters, or indexing throws
            // IndexOutOfRangeException. The XOR seed is the sum of the first four characters.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (c + 7i) % 255. For
                // example, with c = 100 and i = 2 the mask is 114. Applying the same key twice
                // restores the input.
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
        private void UpdateDelayLabel()
        {
            // The cast truncates before the integer division, so a slider value of 2500 displays
            // as 2.
            _________xx_x_x__xxxxxx_.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "æÉ^LÈÜ®û\u0089a"), 0, false) + DecodeString("121", "\u0006&³+\t\u00903Ãª") + string.Format("{0}", (int)_x____x_xx_x_xxx__xxxx__.Value / 1000) + DecodeString("&u", "");
        }
        private void UpdateStepLabel()
        {
            // The value is rounded to the nearest multiple of 5, so 37 gives 7.4, which rounds to
            // 7 and displays as 35. Math.Round rounds halves to even, so 12.5 gives 2.5, then 2,
            // and displays as 10.
            _x__x_xx_xxxx___x_xx___.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("sW$ <=O8\u001D\u0013\u001Báù÷÷ÃÂÝ\u009Bè«¥¤¿·\u0092®\u009B\u0097vg\u007FOvBY\\", "grR\u000B#_Ø¡Ìf\u0008"), 0, false) + DecodeString("01", "") + string.Format("{0}", Math.Round(_x____xx_x____xxx_xx.Value / 5.0) * 5.0) + DecodeString("|", ",\u009A×ºªà");
        }
        /// <summary>
        /// Logarithmic scale: position 0 gives 5 and position steps gives 50. Equal slider steps
        /// multiply the value by the same factor, so the midpoint gives about 15.81, the square
        /// root of 250.
        /// </summary>
        private double SliderToValue(double sliderPosition)
        {
            double num = 5.0;
            double num2 = 50.0;
            int num3 = 0;
            int steps = __x____xxx_x__xxxxxx____._x_xxxx__x_xxxxxx__x;
            double num4 = Math.Log(num);
            double num5 = (Math.Log(num2) - num4) / (double)(steps - num3);
            return Math.Exp(num4 + num5 * ((double)sliderPosition - (double)num3));
        }
        /// <summary>
        /// Inverse of SliderToValue: 5 maps to 0 and 50 to steps. A value of 0 gives negative
        /// infinity and a negative value gives NaN, because of Math.Log.
        /// </summary>
        private double ValueToSlider(double value)
        {
            double num = Math.Log(5.0);
            double num2 = Math.Log(50.0);
            int num3 = 0;
            int steps = __x____xxx_x__xxxxxx____._x_xxxx__x_xxxxxx__x;
            double num4 = (num2 - num) / (double)(steps - num3);
            return (Math.Log(value) - num) / num4 + (double)num3;
        }
        private void DrawHighlight(Context context, Rectangle dirtyRect)
        {
            // Drawing needs a target that passes the check and has a non-empty rectangle. Any
            // missing condition draws nothing.
            if (_x___x_x_x__xx____xxx_ == null)
            {
                return;
            }
            if (!_xx_xxx__x___x_x_____x.___xx_x__xxx___x_xx__x__(_x___x_x_x__xx____xxx_))
            {
                return;
            }
            Rectangle rectangle = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(_x___x_x_x__xx____xxx_);
            if (rectangle.IsEmpty)
            {
                return;
            }
            Rectangle rectangle2 = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(__x___xxx_xxx_xx_xx__xxx);
            // Subtracting the tab control's origin converts the target's rectangle into the tab
            // control's own coordinates, where this drawing happens.
            rectangle.X -= rectangle2.X;
            rectangle.Y -= rectangle2.Y;
            // The comparison uses exact types, so subclasses of these three types get no inflation
            // adjustment.
            if (_x___x_x_x__xx____xxx_.GetType() == typeof(__x__x_x______xxxxxxx__x))
            {
                rectangle = rectangle.Inflate(4.0, 2.0);
            }
            else if (_x___x_x_x__xx____xxx_.GetType() == typeof(_x_xx__xx_x__xxx_xx_x_x))
            {
                rectangle = rectangle.Inflate(4.0, -3.0);
            }
            else if (_x___x_x_x__xx____xxx_.GetType() == typeof(HBox))
            {
                rectangle = rectangle.Inflate(4.0, 0.0);
                rectangle = rectangle.Offset(0.0, 2.0);
            }
            // The helper receives the elapsed time since the timestamp field minus 3 seconds,
            // along with three fixed arguments. Its result sets the fill colour's second argument.
            // The timer only redraws between 3 and 4 seconds, so the first argument then runs from
            // 0 to 1.
            double num = WelreLio.__xxx__x______xx_xx_xx_x.__x_xx_x__x__x__x_xx_x_._xx_x____xxxxx__x___xxx_((DateTime.UtcNow - _xx__x___x______xxx__x).TotalSeconds - 3.0, 1.0, -1.0, 1.0);
            context.RoundRectangle(rectangle, 4.0);
            context.SetColor(_xx_xxx__x___x_x_____x.__xxxx____x_xx___x_xx__x(__x_____x_x_xxx__x_x_x_.__xx_x_xx_x__xxxxx__x__, num));
            context.Fill();
        }
        private void StartHighlightTimer()
        {
            // Runs every 50 ms for as long as the delegate returns true.
            Xwt.Application.TimeoutInvoke(50, delegate
            {
                TimeSpan timeSpan = DateTime.UtcNow - _xx__x___x______xxx__x;
                // For the first 3 seconds the timer keeps ticking but queues no redraw.
                if (timeSpan.TotalSeconds < 3.0)
                {
                    return true;
                }
                // After 4 seconds the target is cleared and the timer stops. Between 3 and 4
                // seconds every tick queues a redraw.
                if (timeSpan.TotalSeconds > 4.0)
                {
                    this.ClearHighlight();
                    return false;
                }
                __x___xxx_xxx_xx_xx__xxx.QueueDraw();
                return true;
            });
        }
        private void ClearHighlight()
        {
            // Once the target is null, the queued redraw finds it missing in DrawHighlight and the
            // rectangle disappears.
            _x___x_x_x__xx____xxx_ = null;
            __x___xxx_xxx_xx_xx__xxx.QueueDraw();
        }
    }
}
