/*
 * Handles the preferences dialog's setup and what happens when it closes. The constructor builds
 * the layout for the requested page and section, loads the current values and hooks the Closed
 * event. When the window closes, the handler writes the scale and auto-save sliders into
 * App.Settings. It then compares the _initial snapshot fields with the live settings: some
 * differences lead to a restart question, while toolbar-label or theme differences only reapply
 * the appearance. Last, it redraws the canvas of each registered window so that a new view scale
 * shows at once.
 */
using CalsaVia;
using OpenAI;
using SkiaSharp;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelreLio.Shortcuts.Editing;
using WelreLio.Windows.Registry;
using WelreLio.Updates.Launch;
using WelreLio.Dialogs;
using WelreLio.Timing;
using WelreLio.Common;
using WelreLio.Common.Settings.Storage;
using WelreLio.Common.Settings.Values;
using WelreLio.Desktop;
using WelreLio.Desktop.Effects;
using WelreLio.Desktop.UI;
using WelreLio.Desktop.UI.Controls;
using WelreLio.Services;
using Xwt;
using Xwt.Drawing;


namespace WelreLio.Preferences
{
	public partial class PreferencesWindow : DialogWindowBase, ITabbedWindow
	{
		private TabHost _tabHost;

		/// <summary>
		/// The scale slider holds the view scale in tenths, matching the 10f divisor used on close;
		/// a slider value of 15 becomes a ViewScale of 1.5.
		/// </summary>
		private const int SliderScaleFactor = 10;

		/// <summary>
		/// The _initial fields below hold a setting's earlier value, and the close handler compares
		/// each one with its live value. For native menus, hardware acceleration, title bar, DPI
		/// scaling, DirectWrite, language, UI font and data directory, any difference leads to the
		/// restart question.
		/// </summary>
		private bool _initialUseNativeMenus;

		private bool _initialUseHardwareAcceleration;

		/// <summary>
		/// A difference here or in _initialThemeName does not ask for a restart; it only reapplies
		/// the appearance when the window closes.
		/// </summary>
		private bool _initialShowToolbarLabels;

		private string _initialThemeName;

		private bool _initialUseSystemTitleBar;

		private bool _initialHighDpiScaling;

		/// <summary>
		/// Compared only when Common.Platform.IsWindows is true, so a change on other platforms
		/// never prompts a restart.
		/// </summary>
		private bool _initialUseDirectWrite;

		private string _initialLanguage;

		private string _initialUiFontFamily;

		/// <summary>
		/// Compared against App.DataDirectory rather than a settings value, on every platform.
		/// </summary>
		private string _initialDataDirectory;

		private ShortcutEditor _shortcutEditor;

		private List<ShortcutRow> _shortcutRows;

		private ShortcutList _shortcutList;

		private List<CommandBinding> _commandBindings;

		/// <summary>
		/// Holds the command bindings by integer id, so a binding can be found without scanning
		/// _commandBindings.
		/// </summary>
		private Dictionary<int, CommandBinding> _commandBindingsById;

		private HSlider _scaleSlider;

		private Label _scaleLabel;

		private Label _label1;

		private HSlider _slider1;

		private CheckBox _checkBox1;

		private Button _button1;

		private CheckBox _checkBox2;

		private CheckBox _checkBox3;

		private CheckBox _checkBox4;

		private CheckBox _checkBox5;

		private CheckBox _checkBox6;

		private CheckBox _checkBox7;

		private CheckBox _checkBox8;

		private CheckBox _checkBox9;

		private CheckBox _checkBox10;

		private ComboBox _comboBox1;

		private ComboBox _comboBox2;

		private ComboBox _comboBox3;

		private ComboBox _comboBox4;

		private ComboBox _comboBox5;

		private ComboBox _comboBox6;

		private CheckBox _checkBox11;

		private CheckBox _checkBox12;

		private CheckBox _checkBox13;

		private CheckBox _checkBox14;

		private CheckBox _checkBox15;

		private CheckBox _checkBox16;

		private CheckBox _checkBox17;

		private CheckBox _checkBox18;

		private CheckBox _checkBox19;

		private CheckBox _checkBox20;

		private CheckBox _checkBox21;

		private CheckBox _checkBox22;

		private CheckBox _checkBox23;

		private CheckBox _checkBox24;

		private CheckBox _checkBox25;

		private CheckBox _checkBox26;

		private CheckBox _checkBox27;

		private CheckBox _checkBox28;

		private CheckBox _checkBox29;

		private CheckBox _checkBox30;

		private CheckBox _checkBox31;

		private CheckBox _checkBox32;

		private CheckBox _checkBox33;

		private CheckBox _checkBox34;

		private CheckBox _checkBox35;

		private CheckBox _checkBox36;

		private CheckBox _checkBox37;

		private ComboBox _comboBox7;

		private ComboBox _comboBox8;

		private CheckBox _checkBox38;

		private CheckBox _checkBox39;

		private LinkLabel _linkLabel1;

		private LinkLabel _linkLabel2;

		private TextEntry _textEntry1;

		private Label _label2;

		private CheckBox _checkBox40;

		private CheckBox _checkBox41;

		private CheckBox _checkBox42;

		private CheckBox _checkBox43;

		private CheckBox _checkBox44;

		private CheckBox _checkBox45;

		private CheckBox _checkBox46;

		private CheckBox _checkBox47;

		private CheckBox _checkBox48;

		private CheckBox _checkBox49;

		private CheckBox _checkBox50;

		private CheckBox _checkBox51;

		private CheckBox _checkBox52;

		private CheckBox _checkBox53;

		private CheckBox _checkBox54;

		private CheckBox _checkBox55;

		private CheckBox _checkBox56;

		private CheckBox _checkBox57;

		private CheckBox _checkBox58;

		private CheckBox _checkBox59;

		private CheckBox _checkBox60;

		private CheckBox _checkBox61;

		private CheckBox _checkBox62;

		private CheckBox _checkBox63;

		private CheckBox _checkBox64;

		private CheckBox _checkBox65;

		private ComboBox _comboBox9;

		private ComboBox _comboBox10;

		private ComboBox _comboBox11;

		private ComboBox _comboBox12;

		private ComboBox _comboBox13;

		private ComboBox _comboBox14;

		private ComboBox _comboBox15;

		private CheckBox _checkBox66;

		private CheckBox _checkBox67;

		private CheckBox _checkBox68;

		private ComboBox _comboBox16;

		private ComboBox _comboBox17;

		private ComboBox _comboBox18;

		private ComboBox _comboBox19;

		private ComboBox _comboBox20;

		private ComboBox _comboBox21;

		private TextEntry _textEntry2;

		private TextEntry _textEntry3;

		private Button _button2;

		private Button _button3;

		private CheckBox _checkBox69;

		private CheckBox _checkBox70;

		private CheckBox _checkBox71;

		private TextEntry _textEntry4;

		private TextEntry _textEntry5;

		private TextEntry _textEntry6;

		private CheckBox _checkBox72;

		private TextEntry _textEntry7;

		private PasswordEntry _passwordEntry;

		private Label _label3;

		private Label _label4;

		private Label _label5;

		private Label _label6;

		private Label _label7;

		private Label _label8;

		private HSlider _autoSaveSlider;

		private HSlider _slider2;

		private string _storedText1;

		private string _storedText2;

		private string _storedText3;

		private string _storedText4;

		private string _storedText5;

		private string _storedText6;

		private string _storedText7;

		/// <summary>
		/// Fixed widths used when laying out labels, entries, lists, buttons and columns.
		/// </summary>
		private const int ShortLabelWidth = 80;

		private const int WideControlWidth = 280;

		private const int MediumControlWidth = 140;

		private const int EntryWidth = 250;

		private const int ListWidth = 200;

		private const int ButtonWidth = 150;

		private const int ColumnWidth = 130;

		private const int SmallControlWidth = 90;

		private string _sectionName;

		private Widget _focusWidget;

		private const double MaxScale = 3d;
		private const double MinScale = 1d;

		private const int MaxRecentItems = 20;

		/// <summary>
		/// Set once, in UTC, when the instance is created.
		/// </summary>
		private DateTime _openedAt = DateTime.UtcNow;

		/// <summary>
		/// BuildLayout runs before LoadValues and receives the page and optional section to open
		/// on. The Closed handler is attached afterwards, so it runs once when the window closes.
		/// </summary>
		public PreferencesWindow(PreferencesPage initialPage = PreferencesPage.General, string initialSection = null)
		{
			BuildLayout(initialPage, initialSection);
			LoadValues();
			Closed += HandleWindowClosed;
			// While a shortcut is being recorded, Escape cancels the recording and leaves the
			// dialog open. Only a second press closes the window.
			_escapeAction = delegate
			{
				if (_shortcutEditor.IsRecording)
				{
					_shortcutEditor.CancelRecording();
				}
				else
				{
					Close();
				}
			};
		}

		/// <summary>
		/// Settings are written and compared in a fixed order: slider values first, then the
		/// restart check, then the appearance check, then the redraw.
		/// </summary>
		private void HandleWindowClosed(object sender, EventArgs e)
		{
			// The slider value is cast to float before the division, so fractions are kept: a
			// value of 12 gives 1.2f.
			App.Settings.ViewScale = (float)_scaleSlider.Value / 10f;
			// The cast truncates toward zero, so a slider value of 4.7 is stored as 4.
			App.Settings.AutoSaveInterval = (int)_autoSaveSlider.Value;
			// Because && binds tighter than ||, the DirectWrite comparison applies only on
			// Windows, while the data directory comparison applies on every platform.
			if (_initialUseHardwareAcceleration != App.Settings.UseHardwareAcceleration || _initialUseNativeMenus != App.Settings.UseNativeMenus || _initialUseSystemTitleBar != App.Settings.UseSystemTitleBar || _initialLanguage != App.Settings.Language || _initialUiFontFamily != App.Settings.UiFontFamily || _initialHighDpiScaling != App.Settings.HighDpiScaling || (Common.Platform.IsWindows && _initialUseDirectWrite != App.Settings.UseDirectWrite || _initialDataDirectory != App.DataDirectory))
			{
				// The dialog returns the text of the chosen button, which is compared with a
				// localized string. Only an exact match schedules the restart; any other answer
				// closes without one.
				if (App.Dialogs.AskQuestion(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "îndè\u009F\u0081×Üè"), 0, deleteRemovesMatches: false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "½A!|ÐÔ\u009DA"), 1, deleteRemovesMatches: false), new string[2]
				{
					global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ßÑßÆÖ®é\u0097°¯", "%Ï0xÙ9"), 0, deleteRemovesMatches: false),
					global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ôÈ°¿½·Î©\u0081", "\u000B\n4m\t\u000F"), 0, deleteRemovesMatches: false)
				}) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(";õóúúò\u008DóÔË", "F²j\u0016E~hÚ+"), 0, deleteRemovesMatches: false))
				{
					// The restart runs 100 ms later through the UI timer instead of inside the
					// Closed handler itself.
					UiTimer.Schedule(100, () =>
					{
						App.Launcher.Restart(true);
						return false;
					});
				}
			}
			// This check runs whether or not a restart was scheduled above.
			if (_initialShowToolbarLabels != App.Settings.ShowToolbarLabels || _initialThemeName != App.Settings.ThemeName)
			{
				App.ApplyAppearance();
			}
			// Every window returned for Guid.Empty is treated as a BrainWindow and its canvas is
			// redrawn, so the new view scale shows without a restart.
			foreach (BrainWindow item in WindowRegistry.GetWindows(Guid.Empty))
			{
				item.Canvas.Redraw();
			}
		}
	}
}
