/*
 * Covers how the preferences dialog opens and closes. The constructor builds the controls, then
 * calls LoadValues, and hooks the Closed event. On close, the two slider values are written back
 * to BrainApp.Settings, and the initial* fields are compared with the current settings to decide
 * whether to offer a restart and whether to refresh the theme; every view is then redrawn. Escape
 * goes to the shortcut editor first, so a shortcut edit in progress can be cancelled without
 * closing the window.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class PreferencesWindow : DialogWindowBase, ITabbedWindow
    {
        private PreviewHost previewHost;
        /// <summary>
        /// Ratio between the scale slider's value and DisplayScale; OnClosed divides by the literal
        /// 10f, so a slider at 15 stores a scale of 1.5.
        /// </summary>
        private const int SliderScale = 10;
        /// <summary>
        /// The initial* fields are compared one by one in OnClosed against BrainApp.Settings, so
        /// they must hold the values from when the window opened for the restart and theme checks
        /// to react only to changes made in this window.
        /// </summary>
        private bool initialHardwareAcceleration;
        private bool initialHighDpi;
        private bool initialDarkTheme;
        private string initialThemeName;
        private bool initialSpellCheck;
        private bool initialLocalServer;
        private bool initialAiFeatures;
        private string initialLanguage;
        private string initialDataFolder;
        private string initialUiFont;
        private ShortcutEditor shortcutEditor;
        private List<FontChoice> fontChoices;
        private ColorPicker colorPicker;
        private List<ShortcutEntry> shortcutEntries;
        /// <summary>
        /// Keyed by an int id, alongside the shortcutEntries list.
        /// </summary>
        private Dictionary<int, ShortcutEntry> shortcutEntriesById;
        private HSlider scaleSlider;
        private Label label1;
        private Label label2;
        private HSlider slider2;
        private CheckBox checkBox1;
        private Button button1;
        private CheckBox checkBox2;
        private CheckBox checkBox3;
        private CheckBox checkBox4;
        private CheckBox checkBox5;
        private CheckBox checkBox6;
        private CheckBox checkBox7;
        private CheckBox checkBox8;
        private CheckBox checkBox9;
        private CheckBox checkBox10;
        private ComboBox comboBox1;
        private ComboBox comboBox2;
        private ComboBox comboBox3;
        private ComboBox comboBox4;
        private ComboBox comboBox5;
        private ComboBox comboBox6;
        private CheckBox checkBox11;
        private CheckBox checkBox12;
        private CheckBox checkBox13;
        private CheckBox checkBox14;
        private CheckBox checkBox15;
        private CheckBox checkBox16;
        private CheckBox checkBox17;
        private CheckBox checkBox18;
        private CheckBox checkBox19;
        private CheckBox checkBox20;
        private CheckBox checkBox21;
        private CheckBox checkBox22;
        private CheckBox checkBox23;
        private CheckBox checkBox24;
        private CheckBox checkBox25;
        private CheckBox checkBox26;
        private CheckBox checkBox27;
        private CheckBox checkBox28;
        private CheckBox checkBox29;
        private CheckBox checkBox30;
        private CheckBox checkBox31;
        private CheckBox checkBox32;
        private CheckBox checkBox33;
        private CheckBox checkBox34;
        private CheckBox checkBox35;
        private CheckBox checkBox36;
        private CheckBox checkBox37;
        private ComboBox comboBox7;
        private ComboBox comboBox8;
        private CheckBox checkBox38;
        private CheckBox checkBox39;
        private LinkLabel linkLabel1;
        private LinkLabel linkLabel2;
        private TextEntry textEntry1;
        private Label label3;
        private CheckBox checkBox40;
        private CheckBox checkBox41;
        private CheckBox checkBox42;
        private CheckBox checkBox43;
        private CheckBox checkBox44;
        private CheckBox checkBox45;
        private CheckBox checkBox46;
        private CheckBox checkBox47;
        private CheckBox checkBox48;
        private CheckBox checkBox49;
        private CheckBox checkBox50;
        private CheckBox checkBox51;
        private CheckBox checkBox52;
        private CheckBox checkBox53;
        private CheckBox checkBox54;
        private CheckBox checkBox55;
        private CheckBox checkBox56;
        private CheckBox checkBox57;
        private CheckBox checkBox58;
        private CheckBox checkBox59;
        private CheckBox checkBox60;
        private CheckBox checkBox61;
        private CheckBox checkBox62;
        private CheckBox checkBox63;
        private CheckBox checkBox64;
        private CheckBox checkBox65;
        private ComboBox comboBox9;
        private ComboBox comboBox10;
        private ComboBox comboBox11;
        private ComboBox comboBox12;
        private ComboBox comboBox13;
        private ComboBox comboBox14;
        private ComboBox comboBox15;
        private CheckBox checkBox66;
        private CheckBox checkBox67;
        private CheckBox checkBox68;
        private ComboBox comboBox16;
        private ComboBox comboBox17;
        private ComboBox comboBox18;
        private ComboBox comboBox19;
        private ComboBox comboBox20;
        private ComboBox comboBox21;
        private TextEntry textEntry2;
        private TextEntry textEntry3;
        private Button button2;
        private Button button3;
        private CheckBox checkBox69;
        private CheckBox checkBox70;
        private CheckBox checkBox71;
        private TextEntry textEntry4;
        private TextEntry textEntry5;
        private TextEntry textEntry6;
        private CheckBox checkBox72;
        private TextEntry textEntry7;
        private PasswordEntry passwordEntry;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private Label label8;
        private Label label9;
        private HSlider countSlider;
        private HSlider slider3;
        private string text1;
        private string text2;
        private string text3;
        private string text4;
        private string text5;
        private string text6;
        private string text7;
        /// <summary>
        /// Fixed widths used to lay out labels, entries, combo boxes and buttons.
        /// </summary>
        private const int SmallLabelWidth = 80;
        private const int WideEntryWidth = 280;
        private const int ComboWidth = 140;
        private const int LongEntryWidth = 250;
        private const int EntryWidth = 200;
        private const int ShortEntryWidth = 150;
        private const int NarrowComboWidth = 130;
        private const int ButtonWidth = 90;
        private string text8;
        private Widget contentWidget;
        /// <summary>
        /// Spacing applied between rows and between items within a row.
        /// </summary>
        private const double RowSpacing = 3d;
        private const double ItemSpacing = 1d;
        private const int IndentWidth = 20;
        /// <summary>
        /// Set once, in UTC, when the window object is created.
        /// </summary>
        private DateTime openedAt = DateTime.UtcNow;

        /// <summary>
        /// initialTab and initialSection are both passed to BuildUi, so callers can open the dialog
        /// on a chosen tab and section; by default it opens on General with no section.
        /// </summary>
        public PreferencesWindow(PreferencesTab initialTab = PreferencesTab.General, string initialSection = null)
        {
            // BuildUi runs before LoadValues, and the Closed handler is attached only after both
            // have finished.
            BuildUi(initialTab, initialSection);
            LoadValues();
            Closed += OnClosed;
            // While the shortcut editor is editing, Escape cancels that edit and leaves the window
            // open; a second Escape then closes it.
            EscapeAction = () =>
            {
                if (shortcutEditor.IsEditing)
                {
                    shortcutEditor.CancelEditing();
                }
                else
                {
                    Close();
                }
            };
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // Slider values are copied into settings only here, on close; a slider value of 12
            // becomes a DisplayScale of 1.2, and the count slider's value is cast to int and
            // stored as RecentItemLimit.
            BrainApp.Settings.DisplayScale = (float)scaleSlider.Value / 10f;
            BrainApp.Settings.RecentItemLimit = (int)countSlider.Value;
            // These settings trigger the restart prompt. Because && binds tighter than ||, the
            // AI-features comparison counts only when Features.AiAvailable is true, while the UI
            // font comparison counts either way.
            if (initialHighDpi != BrainApp.Settings.EnableHighDpi || initialHardwareAcceleration != BrainApp.Settings.EnableHardwareAcceleration || initialSpellCheck != BrainApp.Settings.EnableSpellCheck || initialLanguage != BrainApp.Settings.Language || initialDataFolder != BrainApp.Settings.DataFolder || initialLocalServer != BrainApp.Settings.EnableLocalServer || (WelreLio.Sys.Features.AiAvailable && initialAiFeatures != BrainApp.Settings.EnableAiFeatures || initialUiFont != BrainApp.Settings.UiFont))
            {
                // Asks with a localized title, message and two localized choices, and restarts
                // only when the returned answer equals a further localized string; any other
                // answer skips the restart, but the closing steps below still run.
                if (BrainApp.Dialogs.Ask(
                        WelreLio.Sys.Language.Get(DecryptString("´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA$\u0018÷ÿóëÔáÁÇÿ««¿¿º\u0095¹\u009B¯bat]y@HWO", ""), 0, false),
                        WelreLio.Sys.Language.Get(DecryptString("dNOYS$d\u0001*:\0\u0008\u0006\u001Eìêõä°÷ÉÀÎ\u00A0º»\u0090²\u0096¨\u009A\u0098oojeIK\u007FSR%\u0002(39\0\u001E", ""), 1, false),
                        new string[]
                        {
                            WelreLio.Sys.Language.Get(DecryptString("<ðøçõÏ\u0086öÓÎ", "Sµ{ùµG"), 0, false),
                            WelreLio.Sys.Language.Get(DecryptString("-\u0003\tðäü·îÈ", "f½;\u0010\u009FvÚ·"), 0, false)
                        }) == WelreLio.Sys.Language.Get(DecryptString("MciPD\\\u0017\u0019\"=", "M²£k½1"), 0, false))
                {
                    // The restart is not started directly from the close handler; it is handed to
                    // UiTimer with an interval of 100, and BrainApp.Host.Restart(true) runs inside
                    // that callback.
                    UiTimer.Run(
                        100,
                        () =>
                        {
                            BrainApp.Host.Restart(true);
                            return false;
                        });
                }
            }
            // A change to the dark-theme flag or the theme name is applied with RefreshTheme
            // rather than a restart, and this runs whether or not a restart was chosen above.
            if (initialDarkTheme != BrainApp.Settings.UseDarkTheme || initialThemeName != BrainApp.Settings.ThemeName)
            {
                BrainApp.RefreshTheme();
            }
            // Each view returned by GetViews(Guid.Empty) has its Plex redrawn, so that settings
            // changed here show up in the open views.
            foreach (BrainView view in BrainWindows.GetViews(Guid.Empty))
            {
                view.Plex.Redraw();
            }
        }
    }
}
