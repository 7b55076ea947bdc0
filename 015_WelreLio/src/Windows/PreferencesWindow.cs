/*
 * Keeps the preferences window and the open brain windows in step with App.Settings: toolbar,
 * calendar, proxy and folder controls are refreshed from settings or checkbox states, and changes
 * are pushed to each window returned by BrainWindows. Setting rows come from factory methods that
 * also record a search entry per key in a shared static list, which FindSearchEntries filters with
 * a case-insensitive regex over localized text. A created control whose key matches a target key
 * becomes the highlight target. DrawHighlight paints over that target, and a 50 ms timer fades the
 * highlight and then clears it.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio.Common;
using WelreLio.Formatting;
using WelreLio.Utilities;
using WelreLio.Views;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Windows
{
    public partial class PreferencesWindow : BaseWindow, ITabbedWindow
    {
        /// <summary>
        /// The toolbar is collapsed in every returned window when it is either compact or hidden.
        /// When it is hidden, the compact checkbox is made invisible with opacity 0 but keeps its
        /// state.
        /// </summary>
        private void UpdateToolbarSettings()
        {
            foreach (BrainWindow window in BrainWindows.GetWindows(Guid.Empty))
            {
                window.Shell.ToolbarState.IsCollapsed = App.Settings.ToolbarCompact || App.Settings.ToolbarHidden;
                window.Shell.ToolbarPanel.Refresh();
            }
            _x_xxxx_x__xx__xxxx___.State = App.Settings.ToolbarCompact ? CheckBoxState.On : CheckBoxState.Off;
            if (App.Settings.ToolbarHidden)
            {
                _____xxx__x__xxx__xx_xxx.State = CheckBoxState.Off;
                _x_xxxx_x__xx__xxxx___.Opacity = 0d;
                return;
            }
            _____xxx__x__xxx__xx_xxx.State = CheckBoxState.On;
            _x_xxxx_x__xx__xxxx___.Opacity = 1d;
        }

        private void InitToolbarCustomizeButton()
        {
            // While the popup menu is open, further clicks return early so a second menu is not
            // stacked on the first.
            _xx__x_xxx_x_x_xx___x_.Clicked += (sender, e) =>
            {
                if (_xx_xxxx_x_x__xx_x_x__x != null && _xx_xxxx_x_x__xx_x_x__x.IsOpen)
                {
                    return;
                }
                __xxx__x__xxx_xxxx____x_ = ToolbarLayout.Items;
                ___x__x_xxx__x____xxxx_x = new List<PopupMenuItem>();
                ___xxxxx___x_xxxxxx_xx__ = new Dictionary<int, ToolbarItem>();
                int index = 0;
                // Starting at true drops leading separators and folds runs of separators into one.
                // For example, [Sep, A, Sep, Sep, B] gives the menu [A, Sep, B] and the map {0:A,
                // 2:B}.
                bool lastWasSeparator = true;
                Rectangle bounds;
                foreach (ToolbarItem item in __xxx__x__xxx_xxxx____x_)
                {
                    // Only hideable commands get menu rows. Other commands are skipped without
                    // touching lastWasSeparator, so a separator after them is still merged with
                    // the previous one.
                    if (item.Kind == ToolbarItemKind.Command && item.Command.CanBeHidden)
                    {
                        PopupMenuItem menuItem = new PopupMenuItem(PopupMenuItemKind.Toggle, MenuCheckMode.CheckBox, MenuTextStyle.Normal, Glyphs.GlyphType.None);
                        menuItem.Checked = !App.Settings.IsToolbarCommandHidden(item.Command.Id);
                        menuItem.Text = CommandLabels.GetLabel(item.Command);
                        ___x__x_xxx__x____xxxx_x.Add(menuItem);
                        // The index counts every menu row, separators included, so the keys match
                        // menu positions. Separator rows get no key and are ignored on click.
                        ___xxxxx___x_xxxxxx_xx__.Add(index, item);
                        index++;
                        lastWasSeparator = false;
                    }
                    else if (item.Kind == ToolbarItemKind.Separator && !lastWasSeparator)
                    {
                        PopupMenuItem separator = new PopupMenuItem(PopupMenuItemKind.Separator, MenuCheckMode.None, MenuTextStyle.Normal, Glyphs.GlyphType.None);
                        ___x__x_xxx__x____xxxx_x.Add(separator);
                        index++;
                        lastWasSeparator = true;
                    }
                }
                bounds = WidgetBounds.GetScreenRectangle(_xx__x_xxx_x_x_xx___x_);
                // The menu is anchored at the button's screen rectangle, but its width is fixed at
                // 330 whatever the button's width.
                bounds.Width = 330d;
                _xx_xxxx_x_x__xx_x_x__x = new PopupMenu(Content, bounds, _xx__x_xxx_x_x_xx___x_.ParentWindow, null, null, false, null, true, true, true);
                _xx_xxxx_x_x__xx_x_x__x.SetItems(___x__x_xxx__x____xxxx_x);
                _xx_xxxx_x_x__xx_x_x__x.ItemClicked += (menuSender, args) =>
                {
                    OnToolbarMenuItemClicked(_xx_xxxx_x_x__xx_x_x__x, args.Item);
                };
            };
        }

        private void OnToolbarMenuItemClicked(PopupMenu menu, MenuSelection selection)
        {
            // A click lands on a command only if its menu index was mapped. A checked row means
            // the command is shown, so the hidden flag is the inverse.
            if (___xxxxx___x_xxxxxx_xx__.ContainsKey(selection.Index))
            {
                bool hidden = !selection.IsChecked;
                App.Settings.SetToolbarCommandHidden(___xxxxx___x_xxxxxx_xx__[selection.Index].Command.Id, hidden);
            }
        }

        private void UpdateDateFormatPreview()
        {
            // A valid pattern previews the current local time, after converting it to a .NET
            // format string. An invalid one shows a message built from decoded text around a
            // localized string.
            if (DateFormat.IsValid(_____xxxxx__x_x_x_____xx.Text))
            {
                __xx____xxxxx__xx__x__xx.Text = DateTime.Now.ToString(DateFormat.ToDotNetFormat(_____xxxxx__x_x_x_____xx.Text));
                return;
            }
            __xx____xxxxx__xx__x__xx.Text = DecodeString("D", "ù\u000B÷oòÌ") + Localizer.GetText(DecodeString("", "wlIug!Ë¿²"), 2, false) + DecodeString("ç", "c%& Ã\u0098ñÚPË[è\u00A0´");
        }

        private void RedrawAllViews()
        {
            foreach (BrainWindow window in BrainWindows.GetWindows(Guid.Empty))
            {
                ((BrainView)window.View).Renderer.Invalidate(false, 1f);
            }
        }

        private void ReloadAllShells()
        {
            foreach (BrainWindow window in BrainWindows.GetWindows(Guid.Empty))
            {
                window.Shell.ReloadSettings();
            }
        }

        private void UpdateCalendarSettings()
        {
            foreach (BrainWindow window in BrainWindows.GetWindows(Guid.Empty))
            {
                CalendarView calendar = window.Calendar;
                // Both calendar options are copied straight from settings into each returned
                // window. Monday is used when WeekStartsOnMonday is set, otherwise Sunday.
                calendar.Options.ShowWeekNumbers = App.Settings.ShowWeekNumbers;
                calendar.DatePicker.FirstDayOfWeek = App.Settings.WeekStartsOnMonday ? DayOfWeek.Monday : DayOfWeek.Sunday;
            }
        }

        /// <summary>
        /// Maps the font range 8 to 30 onto 0 to 1. For example, 19 gives (19 - 8) / 22 = 0.5.
        /// </summary>
        public static float FontSizeToSliderValue(float fontSize)
        {
            return (fontSize - 8f) / 22f;
        }

        /// <summary>
        /// The inverse of FontSizeToSliderValue, so 0.5 gives 8 + 11 = 19. Values outside 0 to 1
        /// are not clamped.
        /// </summary>
        public static float SliderValueToFontSize(double sliderValue)
        {
            return (float)(8d + 22d * sliderValue);
        }

        private static string DecodeString(string text, string key)
        {
            // The seed is the sum of the first four key characters. Each character is XORed with
            // (seed + 7 * position) modulo 255, since % binds tighter than ^.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void UpdateProxyControls()
        {
            bool proxyEnabled = _x_x_xx__xxx_xx_xxx____.State == CheckBoxState.On;
            // Authentication fields need both the proxy checkbox and the authentication checkbox
            // on. Turning the proxy off disables the authentication checkbox but leaves its state
            // unchanged.
            bool authEnabled = _x_x_xx__xxx_xx_xxx____.State == CheckBoxState.On && _x_xxxxxxx_x______x____.State == CheckBoxState.On;
            ____xxx_xx__x___xxxx_x.TextColor = proxyEnabled ? ThemeColors.Text : ThemeColors.DisabledText;
            __xxx_x__xxxx_xxx_xxx__.Sensitive = proxyEnabled;
            _xx__xx___xx__x_x_x_x_x_.TextColor = proxyEnabled ? ThemeColors.Text : ThemeColors.DisabledText;
            _xxxx_xx_x_x_xx_x_x_xxx_.Sensitive = proxyEnabled;
            _x_xxxxxxx_x______x____.Sensitive = proxyEnabled;
            ______xx_x___x_xx_xx___x.TextColor = authEnabled ? ThemeColors.Text : ThemeColors.DisabledText;
            __xx__x_xxxxx_xx_x__xxx_.Sensitive = authEnabled;
            _x__xxx__xxx___xxx__xx_x.TextColor = authEnabled ? ThemeColors.Text : ThemeColors.DisabledText;
            _x__x_x____xx_xxx_x__.Sensitive = authEnabled;
        }

        private void UpdateSecondaryOptionControls()
        {
            bool enabled = _xx______xx_xx_x_xxx_x_.State == CheckBoxState.On;
            _x_xxx__x____xxxxxxxx__x.TextColor = enabled ? ThemeColors.Text : ThemeColors.DisabledText;
            __xxx____xxx__x___xx_xx.Sensitive = enabled;
        }

        private void UpdateDefaultFolderControls()
        {
            // Both controls are enabled only while the checkbox is Off.
            _______xxx__x_xx__x_____.Sensitive = __xxxx__x_xx___x_xxx___x.State == CheckBoxState.Off;
            __xx____xx_xx____xxxx_xx.Sensitive = __xxxx__x_xx___x_xxx___x.State == CheckBoxState.Off;
        }

        public void NextTab()
        {
            List<TabItem> tabs = _xx_____x______x__x_.TabStrip.Tabs;
            TabItem current = _xx_____x______x__x_.CurrentTab;
            int index = 0;
            // Wraps from the last tab to the first. If the current tab is not in the list, IndexOf
            // returns -1 and the first tab is chosen.
            if (tabs.IndexOf(current) < tabs.Count - 1)
            {
                index = tabs.IndexOf(current) + 1;
            }
            _xx_____x______x__x_.CurrentTab = tabs[index];
        }

        public void PreviousTab()
        {
            List<TabItem> tabs = _xx_____x______x__x_.TabStrip.Tabs;
            TabItem current = _xx_____x______x__x_.CurrentTab;
            int index = tabs.Count - 1;
            // Wraps from the first tab to the last. A current tab missing from the list also
            // selects the last one.
            if (tabs.IndexOf(current) > 0)
            {
                index = tabs.IndexOf(current) - 1;
            }
            _xx_____x______x__x_.CurrentTab = tabs[index];
        }

        private string MaskSecret(string secret)
        {
            // Null, blank and short secrets are returned unchanged. Eight characters is the
            // shortest length at which the 3 kept leading and 4 kept trailing characters do not
            // overlap.
            if (string.IsNullOrWhiteSpace(secret) || secret.Length <= 7)
            {
                return secret;
            }
            string start = secret.Substring(0, 3);
            string end = secret.Substring(secret.Length - 4, 4);
            // For example, "abcdefghij" becomes "abc", a decoded middle, then "ghij".
            return start + DecodeString("¡¸³", "òêø¸Ô¥Ï") + end;
        }

        private Label CreateFieldLabel(string text, bool unused)
        {
            Label label = new SettingsLabel(text) { WidthRequest = 80d, TextAlignment = Alignment.Center, MarginTop = 4d };
            // The label is shrunk to 90% of its default font size.
            label.Font = label.Font.WithSize(label.Font.Size * 0.9f);
            return label;
        }

        public static List<SearchEntry> GetSearchEntries()
        {
            // Returns the shared list itself, so callers' changes affect later searches.
            return _xx_xx_x_x____x_xxxxx_xx;
        }

        public static List<SearchEntry> FindSearchEntries(string query)
        {
            List<SearchEntry> results = new List<SearchEntry>();
            // The query is escaped, so regex symbols in it match literally, and a null query
            // matches as empty text. It is prefixed with a pattern held in a field.
            Regex regex = new Regex(_x_______x_x_x_x___x_x__ + Regex.Escape(query ?? string.Empty), RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (SearchEntry entry in _xx_xx_x_x____x_xxxxx_xx)
            {
                // Each entry is matched on its localized text, looked up by a decoded prefix plus
                // the entry's key, not on the raw key.
                string text = Localizer.GetText(DecodeText("\u00AD\u0099\u0096\u0092ij:KPLVRL \"0?\u0012F", "ù·UâÂ\u0098v\u000Fm¼\u001Bé(\u0013ßÂJ") + entry.Key, 0, false);
                if (regex.IsMatch(text))
                {
                    results.Add(entry);
                }
            }
            return results;
        }

        private static string DecodeText(string text, string key)
        {
            // Uses the same per-character XOR scheme as DecodeString.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void EnsureSearchEntries()
        {
            // The factory methods add to this list, so it must be created before any of them runs.
            if (_xx_xx_x_x____x_xxxxx_xx == null)
            {
                _xx_xx_x_x____x_xxxxx_xx = new List<SearchEntry>();
            }
        }

        private CheckBox CreateCheckBox(PreferencesTab tab, string group, string key, int indent = 0)
        {
            // The flag suppresses registration, so rebuilding controls does not add duplicate
            // search entries.
            if (!__xx__x__x____x__x__x_xx)
            {
                _xx_xx_x_x____x_xxxxx_xx.Add(new SearchEntry(tab, group, key));
            }
            SettingsCheckBox checkBox = new SettingsCheckBox { Label = Localizer.GetText(DecodeText("wS $ 1s4\u0019\u0017\u001FåõëûÿÆÙ\u009F", "\u0082\u008DHÚá9»") + key, 0, false), MarginTop = 4d, MarginLeft = indent };
            // A control whose key equals the target key becomes the target that DrawHighlight
            // paints over.
            if (key == __xxx_xx__x_xx_x__x)
            {
                ___x_xxx__x_x_xxxx_x_x = checkBox;
            }
            return checkBox;
        }

        private ComboBox CreateComboBox()
        {
            ComboBox comboBox = new SettingsComboBox();
            if (Platform.IsMac)
            {
                comboBox.MarginTop = comboBox.MarginBottom = 2d;
            }
            return comboBox;
        }

        private Label CreateSettingLabel(PreferencesTab tab, string group, string key, int width = 250)
        {
            string text = Localizer.GetText(DecodeText("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä", "ûÀcLox/\u001FÝ(") + key, 0, false);
            // If the localized text lacks one decoded ending, another decoded string is appended
            // to it.
            if (!text.EndsWith(DecodeText(",", "")))
            {
                text += DecodeText("\u001C", "");
            }
            if (!__xx__x__x____x__x__x_xx)
            {
                _xx_xx_x_x____x_xxxxx_xx.Add(new SearchEntry(tab, group, key));
            }
            SettingsLabel label = new SettingsLabel(text) { WidthRequest = width };
            if (key == __xxx_xx__x_xx_x__x)
            {
                ___x_xxx__x_x_xxxx_x_x = label;
            }
            return label;
        }

        private Label CreateHeader(string key, bool noTopMargin = false)
        {
            Label label = new SettingsLabel(Localizer.GetText(key, 0, false));
            if (!noTopMargin)
            {
                label.MarginTop = 15d;
            }
            label.Font = label.Font.WithWeight(FontWeight.Bold);
            return label;
        }

        private void UpdateIntervalLabel()
        {
            // The slider value is cast to int and divided by 1000 in integer arithmetic, so 2500
            // shows as 2.
            _xx____x_____xx_x_xxx__.Text = string.Concat(Localizer.GetText(DecodeText("", "LGvÌ:)"), 0, false), DecodeText("Á#\"", ""), $"{(int)_x__x___x___x__x__x_x__.Value / 1000}", DecodeText("Oj", "?\u0011÷óàgýë¸"));
        }

        private void UpdatePercentLabel()
        {
            // Snaps to the nearest multiple of 5 using Math.Round's default round-half-to-even. So
            // 37 gives 35, 37.5 gives 40 and 42.5 also gives 40.
            int value = (int)(Math.Round(__xx_x_xxxxx__x_x___xxx_.Value / 5d) * 5d);
            _x_xx_xx_xx___xxx_x__xxx.Text = string.Concat(Localizer.GetText(DecodeText("¦\u0080\u0091\u009B\u0091a#DiGOUE[+/6)O<\u0007\u0019\u0008ããæÚÏËÛØÒ\u0094£µ¬·", "|'øF²Ä\u0016+Çå\u009C>¦"), 0, false), DecodeText("\u001F\u000C", ""), $"{value}", DecodeText("ô", ""));
        }

        /// <summary>
        /// Maps positions 0 to 100 onto values 5 to 50 on a log scale. Position 50 gives the
        /// geometric mean, sqrt(250), about 15.81.
        /// </summary>
        private double SliderToLogValue(double position)
        {
            int min = 0;
            int max = 100;
            double logMin = Math.Log(5d);
            double scale = (Math.Log(50d) - logMin) / (max - min);
            return Math.Exp(logMin + scale * (position - min));
        }

        /// <summary>
        /// The inverse of SliderToLogValue, so 15.81 maps back to about 50. Values of zero or below
        /// have no logarithm.
        /// </summary>
        private double LogValueToSlider(double value)
        {
            double logMin = Math.Log(5d);
            double logMax = Math.Log(50d);
            int min = 0;
            int max = 100;
            double scale = (logMax - logMin) / (max - min);
            return (Math.Log(value) - logMin) / scale + min;
        }

        private void DrawHighlight(Context ctx, Rectangle dirtyRect)
        {
            if (___x_xxx__x_x_xxxx_x_x == null)
            {
                return;
            }
            if (!UiHelper.IsShown(___x_xxx__x_x_xxxx_x_x))
            {
                return;
            }
            Rectangle rect = App.Screen.GetWidgetBounds(___x_xxx__x_x_xxxx_x_x);
            if (rect.IsEmpty)
            {
                return;
            }
            // The bounds are converted to coordinates relative to the tab control that is being
            // drawn on.
            Rectangle origin = App.Screen.GetWidgetBounds(_xx_____x______x__x_);
            rect.X -= origin.X;
            rect.Y -= origin.Y;
            // The type check uses exact types, so subclasses of these get no inflation.
            if (___x_xxx__x_x_xxxx_x_x.GetType() == typeof(SettingsCheckBox))
            {
                rect = rect.Inflate(4d, 2d);
            }
            else if (___x_xxx__x_x_xxxx_x_x.GetType() == typeof(SettingsLabel))
            {
                rect = rect.Inflate(4d, -3d);
            }
            else if (___x_xxx__x_x_xxxx_x_x.GetType() == typeof(HBox))
            {
                rect = rect.Inflate(4d, 0d);
                rect = rect.Offset(0d, 2d);
            }
            // The argument is the elapsed time minus 3 seconds, which runs from 0 to 1 during the
            // fade window that StartHighlightFade redraws.
            double alpha = MathUtil.Remap((DateTime.UtcNow - _x_xx_xx__x_x_x__x_x_x).TotalSeconds - 3d, 1d, -1d, 1d);
            ctx.RoundRectangle(rect, 4d);
            ctx.SetColor(UiHelper.WithAlpha(ThemeColors.Highlight, alpha));
            ctx.Fill();
        }

        private void StartHighlightFade()
        {
            // The timer keeps running while its callback returns true. For the first 3 seconds
            // nothing is redrawn. Between 3 and 4 seconds every tick redraws the fade, and after 4
            // seconds the highlight is cleared and the timer stops.
            Application.TimeoutInvoke(50, () =>
            {
                TimeSpan elapsed = DateTime.UtcNow - _x_xx_xx__x_x_x__x_x_x;
                if (elapsed.TotalSeconds < 3d)
                {
                    return true;
                }
                if (elapsed.TotalSeconds > 4d)
                {
                    ClearHighlight();
                    return false;
                }
                _xx_____x______x__x_.QueueDraw();
                return true;
            });
        }

        private void ClearHighlight()
        {
            // Clearing the target makes DrawHighlight return early. The redraw then removes the
            // last painted highlight.
            ___x_xxx__x_x_xxxx_x_x = null;
            _xx_____x______x__x_.QueueDraw();
        }
    }
}
