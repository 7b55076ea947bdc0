/*
 * Builds the preferences dialog and handles what happens when it closes. On close, it writes the
 * slider values into App.Settings and compares restart-sensitive and appearance settings against
 * snapshot fields held for the moment the window opened. The constructor builds the widgets, loads
 * values, and wires OnClosed plus a close action that walks back through page navigation before
 * really closing. A changed restart setting prompts the user and may schedule an app restart, and
 * a changed appearance setting re-applies the appearance. Every window from
 * BrainWindows.GetWindows is then refreshed, and DecodeString turns the literal pairs passed to it
 * into the keys handed to Strings.Get.
 */
using System;
using System.Collections.Generic;
using ValviDex;
using ValviDex.Properties;
using WelreLio.Core;
using WelreLio.Settings;
using WelreLio.Model;
using WelreLio.UI;
using WelreLio.UI.Controls;
using WelreLio.UI.Dialogs;
using WelreLio.UI.Windows;
using WelreLio.Services;
using WelreLio.Services.Sync;
using WelreLio.Utilities;
using WelreLio.UI.Views;
using WelreLio.UI.Themes;
using WelreLio.UI.Layout;
using WelreLio.UI.Input;
using Xwt;

namespace WelreLio.Preferences
{
	public partial class PreferencesWindow : DialogWindow, ITabbedWindow
	{
		private TabStrip		tabStrip;
		private const int SliderScale		= 10;
		/// <summary>
		/// Snapshot of a restart-sensitive setting as it stood when the window opened; OnClosed
		/// compares each of these against App.Settings to decide whether to offer a restart.
		/// </summary>
		private bool restartFlagOnOpen2;
		private bool restartFlagOnOpen1;
		/// <summary>
		/// Snapshot pair compared in OnClosed to decide whether App.ApplyAppearance must run.
		/// </summary>
		private bool appearanceFlagOnOpen;
		private string appearanceValueOnOpen;
		private bool restartFlagOnOpen3;
		private bool restartFlagOnOpen4;
		private bool restartFlagOnOpen5;
		private string restartValueOnOpen1;
		private string restartValueOnOpen2;
		private string restartValueOnOpen3;
		private PageNavigator		pageNavigator;
		private List<PageEntry> pageEntries;
		private PageHost		pageHost;
		private List<CommandItem> commandItems;
		private Dictionary<int, CommandItem> commandItemsById;
		private HSlider textScaleSlider;
		private Label textScaleLabel;
		private Label infoLabel1;
		private HSlider secondarySlider;
		private CheckBox optionCheckBox1;
		private Button actionButton1;
		private CheckBox optionCheckBox2;
		private CheckBox optionCheckBox3;
		private CheckBox optionCheckBox4;
		private CheckBox optionCheckBox5;
		private CheckBox optionCheckBox6;
		private CheckBox optionCheckBox7;
		private CheckBox optionCheckBox8;
		private CheckBox optionCheckBox9;
		private CheckBox optionCheckBox10;
		private ComboBox choiceComboBox1;
		private ComboBox choiceComboBox2;
		private ComboBox choiceComboBox3;
		private ComboBox choiceComboBox4;
		private ComboBox choiceComboBox5;
		private ComboBox choiceComboBox6;
		private CheckBox optionCheckBox11;
		private CheckBox optionCheckBox12;
		private CheckBox optionCheckBox13;
		private CheckBox optionCheckBox14;
		private CheckBox optionCheckBox15;
		private CheckBox optionCheckBox16;
		private CheckBox optionCheckBox17;
		private CheckBox optionCheckBox18;
		private CheckBox optionCheckBox19;
		private CheckBox optionCheckBox20;
		private CheckBox optionCheckBox21;
		private CheckBox optionCheckBox22;
		private CheckBox optionCheckBox23;
		private CheckBox optionCheckBox24;
		private CheckBox optionCheckBox25;
		private CheckBox optionCheckBox26;
		private CheckBox optionCheckBox27;
		private CheckBox optionCheckBox28;
		private CheckBox optionCheckBox29;
		private CheckBox optionCheckBox30;
		private CheckBox optionCheckBox31;
		private CheckBox optionCheckBox32;
		private CheckBox optionCheckBox33;
		private CheckBox optionCheckBox34;
		private CheckBox optionCheckBox35;
		private CheckBox optionCheckBox36;
		private CheckBox optionCheckBox37;
		private ComboBox choiceComboBox7;
		private ComboBox choiceComboBox8;
		private CheckBox optionCheckBox38;
		private CheckBox optionCheckBox39;
		private LinkLabel infoLink1;
		private LinkLabel infoLink2;
		private TextEntry textEntry1;
		private Label infoLabel2;
		private CheckBox optionCheckBox40;
		private CheckBox optionCheckBox41;
		private CheckBox optionCheckBox42;
		private CheckBox optionCheckBox43;
		private CheckBox optionCheckBox44;
		private CheckBox optionCheckBox45;
		private CheckBox optionCheckBox46;
		private CheckBox optionCheckBox47;
		private CheckBox optionCheckBox48;
		private CheckBox optionCheckBox49;
		private CheckBox optionCheckBox50;
		private CheckBox optionCheckBox51;
		private CheckBox optionCheckBox52;
		private CheckBox optionCheckBox53;
		private CheckBox optionCheckBox54;
		private CheckBox optionCheckBox55;
		private CheckBox optionCheckBox56;
		private CheckBox optionCheckBox57;
		private CheckBox optionCheckBox58;
		private CheckBox optionCheckBox59;
		private CheckBox optionCheckBox60;
		private CheckBox optionCheckBox61;
		private CheckBox optionCheckBox62;
		private CheckBox optionCheckBox63;
		private CheckBox optionCheckBox64;
		private CheckBox optionCheckBox65;
		private ComboBox choiceComboBox9;
		private ComboBox choiceComboBox10;
		private ComboBox choiceComboBox11;
		private ComboBox choiceComboBox12;
		private ComboBox choiceComboBox13;
		private ComboBox choiceComboBox14;
		private ComboBox choiceComboBox15;
		private CheckBox optionCheckBox66;
		private CheckBox optionCheckBox67;
		private CheckBox optionCheckBox68;
		private ComboBox choiceComboBox16;
		private ComboBox choiceComboBox17;
		private ComboBox choiceComboBox18;
		private ComboBox choiceComboBox19;
		private ComboBox choiceComboBox20;
		private ComboBox choiceComboBox21;
		private TextEntry textEntry2;
		private TextEntry textEntry3;
		private Button actionButton2;
		private Button actionButton3;
		private CheckBox optionCheckBox69;
		private CheckBox optionCheckBox70;
		private CheckBox optionCheckBox71;
		private TextEntry textEntry4;
		private TextEntry textEntry5;
		private TextEntry textEntry6;
		private CheckBox optionCheckBox72;
		private TextEntry userNameEntry;
		private PasswordEntry passwordEntry;
		private Label infoLabel3;
		private Label infoLabel4;
		private Label infoLabel5;
		private Label infoLabel6;
		private Label infoLabel7;
		private Label infoLabel8;
		private HSlider levelSlider;
		private HSlider tertiarySlider;
		private string storedText1;
		private string storedText2;
		private string storedText3;
		private string storedText4;
		private string storedText5;
		private string storedText6;
		private string storedText7;
		private const int NarrowWidth		= 80;
		private const int WideWidth		= 280;
		private const int ComboWidth		= 140;
		private const int EntryWidth		= 250;
		private const int MediumWidth		= 200;
		private const int ButtonWidth		= 150;
		private const int LabelWidth		= 130;
		private const int SmallWidth		= 90;
		private string storedText8;
		private Widget currentPage;
		private const double SliderMaximum		= 3.0;
		private const double SliderMinimum		= 1.0;
		private const int SectionSpacing		= 20;
		private DateTime openedAt		= DateTime.UtcNow;

		public PreferencesWindow(PreferencesTab initialTab		= PreferencesTab.General, string initialSection = null)
		{
			// Controls are built before values are loaded; OnClosed later reads textScaleSlider,
			// levelSlider and pageNavigator, so all three must exist by the time the window
			// closes.
			BuildContent(initialTab, initialSection);
			LoadValues();
			Closed += OnClosed;
			// A close request first steps back through pageNavigator while it has history, so
			// closing from a sub-page returns to the previous page, and only at the first page
			// does the dialog really close.
			CloseAction		= delegate
			{
				if (pageNavigator.CanGoBack)
				{
					pageNavigator.GoBack();
				}
				else
				{
					Close();
				}
			};
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// The slider position is scaled down by 10, so a position of 15 stores a TextScale of
			// 1.5.
			App.Settings.TextScale		= (float)textScaleSlider.Value / 10.0f;
			// The cast truncates toward zero, so a slider at 2.7 stores Level 2.
			App.Settings.Level		= (int)levelSlider.Value;
			// Any difference between an open-time snapshot and the current setting triggers the
			// restart prompt; RestartFlag5 is compared only when SystemInfo.IsWindows is true, so
			// on other platforms its changes never prompt.
			if (restartFlagOnOpen1 != App.Settings.RestartFlag1 || restartFlagOnOpen2 != App.Settings.RestartFlag2 || restartFlagOnOpen3 != App.Settings.RestartFlag3 || restartValueOnOpen1 != App.Settings.RestartValue1 || restartValueOnOpen2 != App.Settings.RestartValue2 || restartFlagOnOpen4 != App.Settings.RestartFlag4 || (SystemInfo.IsWindows && restartFlagOnOpen5 != App.Settings.RestartFlag5) || restartValueOnOpen3 != App.Settings.RestartValue3)
			{
				// The question offers two localized answers, and the restart is scheduled only
				// when the returned answer equals the string on the right of the comparison.
				if (App.Dialogs.AskQuestion(Strings.Get(DecodeString("", "\u0001\u009eJ8\\[ª4"), 0, false), Strings.Get(DecodeString("", "^öÛkÞz"), 1, false), new string[]
				{
					Strings.Get(DecodeString("", "T¾¿|ùý\u00ad"), 0, false),
					Strings.Get(DecodeString("îÆÎµ§¡ø\u0093\u008b", "/¼¾\u0002ð"), 0, false)
				}) == Strings.Get(DecodeString("öÎ¶½¿¹ð¼\u0089\u0080", "¯ºçb}çxg\u0015¼?\u0017"), 0, false))
				{
					// The restart is deferred by 100 ms through UiTimer rather than called inline
					// from the Closed handler.
					UiTimer.Schedule(100, delegate
					{
						App.MainWindow.Restart(true);
						return false;
					});
				}
			}
			if (appearanceFlagOnOpen != App.Settings.AppearanceFlag || appearanceValueOnOpen != App.Settings.AppearanceValue)
			{
				App.ApplyAppearance();
			}
			// After settings are written, each window from BrainWindows.GetWindows(Guid.Empty) has
			// its view refreshed; this runs whether or not any setting changed.
			using (List<BrainWindow>.Enumerator enumerator = BrainWindows.GetWindows(Guid.Empty).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					BrainWindow window = enumerator.Current;
					window.View.Refresh();
				}
			}
		}

		/// <summary>
		/// XORs each character of text with a mask derived from key, and key must have at least
		/// four characters or the indexing throws. The seed c is the sum of the first four key
		/// characters, and position i is masked with (c + 7i) mod 255; for a seed of 300, position
		/// 2 uses (300 + 14) % 255 = 59. The result has the same length as text.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			// Summing four chars cannot overflow int, and the char cast keeps only the low 16 bits
			// of the sum.
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// Because the mod is 255, masks stay in 0 to 254, so only the low byte of each
				// character can change; applying the same key twice restores the input.
				array[i] ^= (char)(((int)c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
