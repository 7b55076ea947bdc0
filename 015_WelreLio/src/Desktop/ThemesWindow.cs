/*
 * A dialog that lists themes and, in full mode, edits the brain's colors, wallpaper, wallpaper
 * alignment and font. The constructor loads settings and font names, builds the controls, fills
 * the theme list and only then wires the wallpaper and font handlers. Every edit goes through
 * OnSettingChanged, which saves the setting to the brain, updates the in-memory settings and
 * notifies Theme, then either saves the selected theme when it is modified or refills the list.
 * Selecting a row applies that theme and redraws the controls from the reread settings. The
 * _isFilling and _suppressApply flags stop updates made by the code itself from being treated as
 * user edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Core;
using WelreLio.Drawing;
using WelreLio.Model;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;
using BrainSettingKey = WelreLio.Core.SettingTypes.BrainSettingKey;
using ImageAlignment = WelreLio.Core.SettingTypes.ImageAlignment;

#nullable enable
namespace WelreLio.Desktop
{
	/// <summary>
	/// One class serves two layouts. ListOnly builds only the theme list, while Full adds the
	/// action buttons and the Colors and Background tabs. In ListOnly those control fields are
	/// never assigned, so code that touches them runs only in Full mode.
	/// </summary>
	public class ThemesWindow : XwtDialogBox
	{
		public enum ThemesWindowMode
		{
			Full = 0,
			ListOnly = 1
		}

		private static readonly ILogger _logger = LogManager.GetLogger(Unscramble("\u0088\u008B\u008F³\u008Aan`;XFYZLP6c\u0016)\u0003\0\u001E#\u0016àáöÞÈÉÃÙÚ", ""));

		/// <summary>
		/// Fixed at construction. It decides both the layout size and whether selection changes
		/// repaint the editing controls.
		/// </summary>
		private readonly ThemesWindowMode _mode;
		/// <summary>
		/// The single open color picker. A new swatch click disposes the previous one first, and
		/// OnSettingChanged reads its SelectedColor for every color key.
		/// </summary>
		private ColorPickerPopup? _colorPicker;
		private readonly IBrain _brain;
		/// <summary>
		/// Fallback colors handed to the picker beside the current value; only assigned in Full
		/// mode.
		/// </summary>
		private BrainSettings.DefaultColors _defaultColors = null!;
		/// <summary>
		/// The brain's live settings. OnThemeSelected reloads them after a theme is applied, so the
		/// controls show the applied values rather than stale ones.
		/// </summary>
		private BrainSettings _settings = null!;
		/// <summary>
		/// Path applied by the WallpaperImage case. When it is null or names a missing file, the
		/// wallpaper is cleared instead of set.
		/// </summary>
		private string? _wallpaperPath;
		/// <summary>
		/// Raised before the first fill so that the first OnThemeSelected call clears it instead of
		/// applying a theme. Any later selection of a different theme applies it.
		/// </summary>
		private bool _suppressApply;
		/// <summary>
		/// The theme that was selected when an edit left it unmodified. OnSaveClicked uses it to
		/// offer overwriting that theme instead of asking for a new name.
		/// </summary>
		private Theme? _editedTheme;
		/// <summary>
		/// The theme applied by the previous selection. Selecting the same theme again skips Apply.
		/// </summary>
		private Theme? _lastSelectedTheme;
		/// <summary>
		/// True while UpdateControls sets combo boxes itself. The SelectionChanged handlers check
		/// it so those changes are not saved back as edits.
		/// </summary>
		private bool _isFilling;
		/// <summary>
		/// Last valid row. When the list reports -1, OnThemeSelected reselects this row, so the
		/// list never stays without a selection.
		/// </summary>
		private int _selectedRow;
		/// <summary>
		/// Row of the current theme found while the window was still hidden. OnShown focuses and
		/// selects it once the list can show a selection.
		/// </summary>
		private int _rowToFocus;

		private VBox _colorsBox = null!;
		private Button _chooseWallpaperButton = null!;
		private CheckBox _wallpaperCheckBox = null!;
		private VBox _wallpaperOptionsBox = null!;
		private ComboBox _fontComboBox = null!;
		private ComboBox _horizontalAlignmentComboBox = null!;
		private ComboBox _verticalAlignmentComboBox = null!;

		private Button _saveButton = null!;
		private Button _renameButton = null!;
		private Button _deleteButton = null!;
		private Button _exportButton = null!;
		private Button _importButton = null!;
		private Button _showWallpaperButton = null!;

		private ListBox _themeList = null!;
		private TabBar _tabs = null!;
		private TabBarTab _colorsTab = null!;
		private TabBarTab _backgroundTab = null!;
		/// <summary>
		/// Font families offered in the font combo, filled once by LoadFontNames before BuildLayout
		/// copies them into the combo.
		/// </summary>
		private List<string> _fontNames = new();

		/// <summary>
		/// Order matters here. Settings and font names must exist before BuildLayout, which fills
		/// the color rows and font combo from them. _suppressApply is raised before the first fill
		/// so that the initial selection does not re-apply the theme.
		/// </summary>
		public ThemesWindow(IBrain brain, ThemesWindowMode mode, Theme? selectedTheme = null)
		{
			_logger.LogDebug(LogText.Format(Unscramble("~Y]R#m\u00102\u0003\u0005\u001F\u0010^ìÿ³õÑÍÁÓÙê", "j#ã¸þ\u000EÜåCñ"), Array.Empty<object>()), 42);
			_brain = brain;
			_mode = mode;
			if (mode == ThemesWindowMode.Full)
			{
				_settings = ((Brain)brain).Properties.Settings;
				_wallpaperPath = ((Brain)brain).GetWallpaperPath(false);
				_defaultColors = new BrainSettings.DefaultColors();
				LoadFontNames();
			}

			BuildLayout();

			// Without an explicit theme, the list starts on the current one.
			if (selectedTheme == null)
				selectedTheme = Theme.GetCurrent();
			_suppressApply = true;
			FillThemeList(selectedTheme);

			if (mode == ThemesWindowMode.Full)
			{
				// Handlers are attached only after the first fill and only in Full mode, because
				// the controls they use are built only in that mode.
				AttachHandlers();
				UpdateControls();
			}
		}

		/// <summary>
		/// Merges the system font families with the embedded ones, removes duplicates and sorts the
		/// result with the default string comparer. Distinct compares case-sensitively, so names
		/// differing only in case both remain.
		/// </summary>
		private void LoadFontNames()
		{
			string[] systemFonts = App.Shell.GetFontFamilies();
			_fontNames.AddRange(systemFonts);
			_fontNames.AddRange(Ixlerio.Text.EmbeddedFonts.GetFamilyNames());
			_fontNames = _fontNames.Distinct().ToList();
			_fontNames.Sort();
		}

		private void AttachHandlers()
		{
			_chooseWallpaperButton.Clicked += (_, _) =>
			{
				ChooseWallpaper();
			};

			// Turning the box on opens the file chooser. If the user cancels, the box goes back to
			// Off without touching the brain. Turning it off hides the wallpaper controls and
			// clears the path, and the WallpaperImage case then clears the brain's wallpaper
			// because the path is null.
			_wallpaperCheckBox.Clicked += (_, _) =>
			{
				if (_wallpaperCheckBox.State == CheckBoxState.On)
				{
					// ChooseWallpaper has already applied the chosen file through
					// OnSettingChanged, so here only visibility needs setting.
					if (ChooseWallpaper())
					{
						_chooseWallpaperButton.Visible = true;
						_wallpaperOptionsBox.Visible = true;
						return;
					}
					_wallpaperCheckBox.State = CheckBoxState.Off;
					return;
				}

				_chooseWallpaperButton.Visible = false;
				_wallpaperOptionsBox.Visible = false;
				_wallpaperPath = null;
				OnSettingChanged(BrainSettingKey.WallpaperImage);
			};

			// The _isFilling guard keeps the selection set by UpdateControls from being saved back
			// as a user change; the same holds for both alignment combos.
			_fontComboBox.SelectionChanged += (_, _) =>
			{
				if (!_isFilling)
					OnSettingChanged(BrainSettingKey.FontName);
			};

			_horizontalAlignmentComboBox.SelectionChanged += (_, _) =>
			{
				if (!_isFilling)
					OnSettingChanged(BrainSettingKey.WallpaperAlignment);
			};

			_verticalAlignmentComboBox.SelectionChanged += (_, _) =>
			{
				if (!_isFilling)
					OnSettingChanged(BrainSettingKey.WallpaperAlignment);
			};

			// Reads the path from the brain rather than _wallpaperPath. It reveals the file and
			// adds an activity entry only when the file exists on disk.
			_showWallpaperButton.Clicked += (_, _) =>
			{
				string path = ((Brain)_brain).GetWallpaperPath(false);
				if (File.Exists(path))
				{
					App.Shell.RevealInFileExplorer(path);
					ActivityEntry entry = ActivityEntry.Create(Strings.Get(Unscramble("", ""), 0, false), ((Brain)_brain).Id, ((Brain)_brain).Owner.UserId, ActivityEntry.EntryKind.FileRevealed, ActivitySource.User);
					((Brain)_brain).Activity.Log.Add(entry);
				}
			};
		}

		/// <summary>
		/// Rebuilds the list from Theme.GetThemes and picks the row whose theme reports IsCurrent.
		/// If the window is already visible, that row is selected at once. Otherwise its index is
		/// kept in _rowToFocus for OnShown.
		/// </summary>
		private void FillThemeList(Theme? selectedTheme)
		{
			int? rowToSelect = null;
			Theme[] themes = Theme.GetThemes(selectedTheme);
			if (themes.Length == 0)
			{
				// With no themes at all, the dialog logs a warning and closes from a 100 ms timer
				// callback instead of closing inline. The callback returns false.
				XwtHelper.RunAfter(100, () =>
				{
					_logger.LogWarning(LogText.Format(Unscramble("\u0006-=}\u0015H\u0008\u0013\t¤ÿúü\u0080ÓÆÐÑ¦¹ñ´¶\u0095\u0099ÚÛ@f~kvHJ\u0014O*,p37\u0004\0\u001C\u001D¯", "Þ½\t\u009F¬k¯\u0092©î®\u0090Ï"), Array.Empty<object>()), 131);
					Close();
					return false;
				});
			}
			else
			{
				// Clearing first lets this method be called after every create, rename, delete or
				// import without duplicating rows.
				_themeList.Items.Clear();
				for (var index = 0; index < themes.Length; index++)
				{
					Theme theme = themes[index];
					_themeList.Items.Add(theme, theme.Name);
					// If more than one theme reports IsCurrent, the last one wins. For example,
					// with currents at indexes 1 and 3, index 3 is used.
					if (theme.IsCurrent)
					{
						if (Visible)
							rowToSelect = index;
						else
							_rowToFocus = index;
					}
				}
			}

			if (rowToSelect.HasValue)
				_themeList.SelectRow(rowToSelect.Value);
		}

		public void ShowBackgroundTab()
		{
			_tabs.SelectTab(_backgroundTab);
		}

		public void ShowColorsTab()
		{
			_tabs.SelectTab(_colorsTab);
		}

		/// <summary>
		/// Repaints every editing control from _settings and the brain. _isFilling stays raised for
		/// the whole method so that no combo SelectionChanged handler saves anything.
		/// </summary>
		private void UpdateControls()
		{
			_isFilling = true;
			BoxHelper.ClearChildren(_colorsBox);
			FillColorRows();

			// The path is reread from the brain so the checkbox matches what was actually stored,
			// including after a failed set.
			_wallpaperPath = ((Brain)_brain).GetWallpaperPath(false);
			if (string.IsNullOrEmpty(_wallpaperPath))
			{
				_wallpaperCheckBox.State = CheckBoxState.Off;
				_chooseWallpaperButton.Visible = false;
				_wallpaperOptionsBox.Visible = false;
			}
			else
			{
				_wallpaperCheckBox.State = CheckBoxState.On;
				_chooseWallpaperButton.Visible = true;
				_wallpaperOptionsBox.Visible = true;
			}

			// The font is found first in _fontNames, then in the combo's items. If it is missing
			// from both, it is appended and selected. For example, with 3 names and a setting
			// absent from both, it is added and addedIndex 3 selects it. This assumes the combo
			// items start as a copy of _fontNames.
			var addedIndex = -1;
			_fontComboBox.SelectedIndex = -1;

			if (_fontNames != null)
			{
				addedIndex = _fontNames.Count;
				for (var index = 0; index < _fontNames.Count; index++)
				{
					if (_fontNames[index].Equals(_settings.FontName))
					{
						_fontComboBox.SelectedIndex = index;
						break;
					}
				}

				if (_fontComboBox.SelectedIndex == -1 && _fontComboBox.Items != null)
				{
					for (var index = 0; index < _fontComboBox.Items.Count; index++)
					{
						if (_fontComboBox.Items[index].Equals(_settings.FontName))
						{
							_fontComboBox.SelectedIndex = index;
							break;
						}
					}
				}

				if (_fontComboBox.SelectedIndex == -1)
				{
					_fontComboBox.Items!.Add(_settings.FontName);
					_fontComboBox.SelectedIndex = addedIndex;
				}
			}

			// Horizontal combo index: 0 is the left column, 1 the centre column and 2 the right
			// column of the nine ImageAlignment values. Center, Top and Bottom all share index 1.
			switch (_settings.WallpaperAlignment)
			{
				case ImageAlignment.TopLeft:
				case ImageAlignment.Left:
				case ImageAlignment.BottomLeft:
					_horizontalAlignmentComboBox.SelectedIndex = 0;
					break;
				case ImageAlignment.Center:
				case ImageAlignment.Top:
				case ImageAlignment.Bottom:
					_horizontalAlignmentComboBox.SelectedIndex = 1;
					break;
				case ImageAlignment.TopRight:
				case ImageAlignment.Right:
				case ImageAlignment.BottomRight:
					_horizontalAlignmentComboBox.SelectedIndex = 2;
					break;
			}

			// Vertical combo index: 0 is the top row, 1 the middle row and 2 the bottom row.
			// Together with the horizontal index, each of the nine alignments maps to one pair of
			// combo indexes.
			switch (_settings.WallpaperAlignment)
			{
				case ImageAlignment.TopLeft:
				case ImageAlignment.Top:
				case ImageAlignment.TopRight:
					_verticalAlignmentComboBox.SelectedIndex = 0;
					break;
				case ImageAlignment.Center:
				case ImageAlignment.Left:
				case ImageAlignment.Right:
					_verticalAlignmentComboBox.SelectedIndex = 1;
					break;
				case ImageAlignment.BottomLeft:
				case ImageAlignment.Bottom:
				case ImageAlignment.BottomRight:
					_verticalAlignmentComboBox.SelectedIndex = 2;
					break;
			}

			_isFilling = false;
		}

		/// <summary>
		/// Applies one changed setting to the brain and _settings and notifies Theme with
		/// case-specific flags. Any exception is logged with the key name and message. Afterwards
		/// the selected theme is saved if modified; otherwise it is remembered as _editedTheme and
		/// the list is refilled around the current theme.
		/// </summary>
		private void OnSettingChanged(BrainSettingKey key)
		{
			try
			{
				switch (key)
				{
					// A null path or a missing file clears the wallpaper. UpdateControls then
					// resyncs the checkbox and option visibility with what the brain now holds.
					case BrainSettingKey.WallpaperImage:
						if (_wallpaperPath != null && File.Exists(_wallpaperPath))
							((Brain)_brain).SetWallpaper(_wallpaperPath);
						else
							((Brain)_brain).ClearWallpaper();
						Theme.NotifyChanged(true, false);
						UpdateControls();
						break;

					case BrainSettingKey.FontName:
						// The combo items are strings, so SelectedItem is cast straight to string.
						_settings.FontName = (string)_fontComboBox.SelectedItem;
						((Brain)_brain).SaveSetting(BrainSettingKey.FontName, _settings.FontName);
						Theme.NotifyChanged(false, false);
						break;

					// Inverse of the mapping in UpdateControls. For example, horizontal 2 and
					// vertical 1 fall through to the final else-if and give Right. The result is
					// saved as the enum's name.
					case BrainSettingKey.WallpaperAlignment:
						ImageAlignment alignment;
						if (_horizontalAlignmentComboBox.SelectedIndex == 0)
						{
							if (_verticalAlignmentComboBox.SelectedIndex == 0)
								alignment = ImageAlignment.TopLeft;
							else if (_verticalAlignmentComboBox.SelectedIndex == 1)
								alignment = ImageAlignment.Left;
							else
								alignment = ImageAlignment.BottomLeft;
						}
						else if (_horizontalAlignmentComboBox.SelectedIndex == 1)
						{
							if (_verticalAlignmentComboBox.SelectedIndex == 0)
								alignment = ImageAlignment.Top;
							else if (_verticalAlignmentComboBox.SelectedIndex == 1)
								alignment = ImageAlignment.Center;
							else
								alignment = ImageAlignment.Bottom;
						}
						else if (_verticalAlignmentComboBox.SelectedIndex == 0)
						{
							alignment = ImageAlignment.TopRight;
						}
						else if (_verticalAlignmentComboBox.SelectedIndex == 1)
						{
							alignment = ImageAlignment.Right;
						}
						else
						{
							alignment = ImageAlignment.BottomRight;
						}

						_settings.WallpaperAlignment = alignment;
						((Brain)_brain).SaveSetting(BrainSettingKey.WallpaperAlignment, _settings.WallpaperAlignment.ToString());
						Theme.NotifyChanged(true, false);
						break;

					// Picking a background color turns the wallpaper off and clears it before
					// saving, because the two are exclusive here. FillColorRows disables these
					// swatches while the wallpaper checkbox is on.
					case BrainSettingKey.BackgroundColor:
					case BrainSettingKey.BackgroundGradientColor:
						_wallpaperCheckBox.State = CheckBoxState.Off;
						((Brain)_brain).ClearWallpaper();
						((Brain)_brain).SaveSetting(key, _colorPicker!.SelectedColor!.Value.ToRgba().ToString());
						_settings.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
						Theme.NotifyChanged(true, true);
						UpdateControls();
						break;

					// ResetToDefaults has already done the work when this key arrives, so nothing
					// is saved here. Only the theme handling after the switch runs.
					case BrainSettingKey.ThemeReset:
						break;

					// Every other color key is saved the same way as the background keys, but
					// without touching the wallpaper or rebuilding the controls.
					default:
						((Brain)_brain).SaveSetting(key, _colorPicker!.SelectedColor!.Value.ToRgba().ToString());
						_settings.Colors.SetColor(key, _colorPicker.SelectedColor.Value);
						Theme.NotifyChanged(false, true);
						break;
				}
			}
			catch (Exception exception)
			{
				_logger.LogError(LogText.Format(Unscramble("¡\u008BgkeqqA\r@S'i#2*\u0011\u0005\u001D\u001D¡ãêï½ß\u009BÏ\u0099¦µ¡¸ü\u0097\u0082\u0094ØTokxygCPTP!m2:\u000B\u0005\u0015\u0013P¥ÁöéÒÉÈÓ\u0087ä°ã¤Î", ""), new object[] { EnumHelper.GetName(key).ToString(), exception.Message }), 319);
			}

			// The list is indexed by SelectedRow, so a row must be selected whenever a setting
			// changes.
			var selectedTheme = (Theme)_themeList.Items[_themeList.SelectedRow];
			if (selectedTheme.IsModified)
			{
				selectedTheme.Save();
				return;
			}

			Theme currentTheme = Theme.GetCurrent();
			_editedTheme = selectedTheme;
			FillThemeList(currentTheme);
		}

		/// <summary>
		/// A modified theme offers only Save. An unmodified one offers Rename and Delete instead.
		/// </summary>
		private void UpdateThemeButtons(Theme theme)
		{
			if (theme.IsModified)
			{
				_saveButton.Visible = true;
				_renameButton.Visible = false;
				_deleteButton.Visible = false;
				return;
			}

			_saveButton.Visible = false;
			_renameButton.Visible = true;
			_deleteButton.Visible = true;
		}

		/// <summary>
		/// Returns the input unchanged when the key has fewer than four characters. Otherwise the
		/// first four key characters are summed into a 16-bit seed, and each character is XORed
		/// with (seed + index * 7) % 255. For example, key "ABCD" gives seed 266, so index 0 uses
		/// 11 and index 1 uses 18.
		/// </summary>
		private static string Unscramble(string scrambled, string key)
		{
			if (key.Length < 4)
				return scrambled;
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] characters = scrambled.ToCharArray();
			for (var index = 0; index < characters.Length; index++)
				characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
			return new string(characters);
		}

		/// <summary>
		/// Handles every list selection change. It skips empty lists, restores the last row on a -1
		/// selection, and applies the theme unless this is the first selection or the same theme as
		/// before. It then reloads settings, repaints in Full mode, scrolls to the row and saves an
		/// unmodified theme.
		/// </summary>
		private void OnThemeSelected(int row)
		{
			if (_themeList.DataSource.RowCount == 0 || _themeList.Items.Count == 0)
				return;

			// A -1 row after a valid one puts the previous row back and stops there. The resulting
			// selection change arrives as a new call.
			if (row == -1 && _selectedRow != -1)
			{
				_themeList.SelectRow(_selectedRow);
				return;
			}

			_selectedRow = row;
			var theme = (Theme)_themeList.Items[row];
			// The first selection only clears the flag, so the theme chosen at construction is not
			// applied a second time.
			if (_suppressApply)
				_suppressApply = false;
			else if (_lastSelectedTheme != theme)
				theme.Apply();

			// Reloaded after Apply so that UpdateControls and later edits work on the settings the
			// applied theme produced.
			_settings = ((Brain)_brain).Properties.Settings;
			if (_mode == ThemesWindowMode.Full)
			{
				UpdateControls();
				UpdateThemeButtons(theme);
			}

			_themeList.ScrollToRow(row);
			if (!theme.IsModified)
				theme.Save();

			_lastSelectedTheme = theme;
		}

		/// <summary>
		/// When an edit left _editedTheme set, the user can overwrite it or save as new; a null
		/// answer cancels. Without an edited theme, or when saving as new, a name prompt opens. Its
		/// callback checks the name against existing themes, asks before replacing a duplicate,
		/// then creates the theme and refills the list selecting it.
		/// </summary>
		private void OnSaveClicked(object? sender, EventArgs e)
		{
			if (_editedTheme != null)
			{
				string saveAsNew = Strings.Get(Unscramble("\u000B?<\u0008\u0004\u0015WÂõïüò÷ÂÔÕÚè\u009Eµ\u00AD\u0087¨\u0083¹\u009BqOaoVF^", "4Ó1\u0016h§K¹"), 0, false);
				string? answer = App.Dialogs.Ask(
					Strings.Get(Unscramble("", "¤õNoÑ#\u0017"), 0, false),
					string.Format(Strings.Get(Unscramble("J|}OEV\u0016}4,=56\u0001\u0015\u001A\u001B«ÞöêÍÉÌÓø¼¢¡\u00AD\u0089\u0089\u0089±\u0095eg}~pUAXL7", "¥\u008D º~\u0093^<"), 0, false), _editedTheme.Name),
					new[] { saveAsNew, Strings.Get(Unscramble("¤\u008E\u008F\u0099\u0093c%PkAN@aT&'4v\u0010\u0010\u0008\u0006\u000CðàäòÜÐØÇÕ¯", ""), 0, false) });
				if (answer == null)
					return;

				// Any answer other than the save-as-new label overwrites the edited theme in
				// place.
				if (answer != saveAsNew)
				{
					_editedTheme.Save();
					FillThemeList(_editedTheme);
					return;
				}
			}

			var namePrompt = new TextPromptDialog(
				Strings.Get(Unscramble("", "*\u0084)¯´Ìp@\u0081ò"), 0, false),
				Strings.Get(Unscramble("", ""), 0, false),
				"",
				40,
				name =>
				{
					// Names are compared exactly, so case variants count as distinct themes.
					if (Theme.GetThemes(null).Any(existing => existing.Name == name))
					{
						string replace = Strings.Get(Unscramble("çÃÐÔÐ¡ã\u0096©\u0083\u0080\u009E£\u0096c`q5m_UEI7%'?#\u001D\u001B\u0002\u0012ê", "\u0013?0!|K\u0005"), 0, false);
						if (App.Dialogs.Ask(
								Strings.Get(Unscramble("`BSU/ `\u0017.\u0002\u0003\u001F,\u0017ãàñµñÈÆÒê\u00AD©¾¿\u00A0\u009B»\u009F\u0089ii", ""), 0, false),
								string.Format(Strings.Get(Unscramble("", "\u0091¨\u001A_|¸"), 0, false), name),
								new[] { replace, Strings.Get(Unscramble("0\u000Côóáû²àËßÛÚª", "»u{ÅÊ¸|\u0087"), 0, false) }) != replace)
							return;
					}

					Theme created = Theme.Create(name);
					FillThemeList(created);
				},
				true);
			namePrompt.ShowFor(this);
		}

		/// <summary>
		/// Deletes the selected theme only when the user picks the delete label, then refills with
		/// no preferred theme, so the selection follows whichever theme reports IsCurrent.
		/// </summary>
		private void OnDeleteClicked(object? sender, EventArgs e)
		{
			string delete = Strings.Get(Unscramble("¸w}dxp\u000BhVV$<*", "VÖ|Q\u000C£\\`\u0004²"), 0, false);
			if (App.Dialogs.Ask(
					Strings.Get(Unscramble(" \u0002\u0013\u0015ïà\u00A0×îÂÃßì×£\u00A0±õ¦\u008C\u009C\u0092\u008AcI}zNFWcW1 6", "¾Ê¸\"Ì"), 0, false),
					Strings.Get(Unscramble("", "\u0084\u0087u\u008E\u008DÊ>:bçELõlûâÑ½"), 0, false),
					new[] { delete, Strings.Get(Unscramble("", ""), 0, false) }) == delete)
			{
				((Theme)_themeList.Items[_themeList.SelectedRow]).Delete();
				if (_themeList.Items.Count == 1)
					Theme.GetCurrent();
				FillThemeList(null);
			}
		}

		/// <summary>
		/// Imports one theme file through the platform file dialog and refills the list selecting
		/// it. A null result from Theme.Import shows an error message and leaves the list
		/// unchanged.
		/// </summary>
		private void OnImportClicked(object? sender, EventArgs e)
		{
			var dialog = new OpenFileDialog(Strings.Get(Unscramble("dYK-;$\u00137\u0004\0\u001C\u001D¯ÛêúøÇßôÐ¬¢\u008A¼½\u008F\u0085\u0096¬isbp", "\tìÞXj:ÒT"), 0, false));
			// Mac filters take the bare extension without its leading dot. Other platforms get a
			// prefix joined to the full extension.
			string pattern = Platform.IsMac
				? FileExtensions.ThemeFile.Extension.Substring(1)
				: Unscramble("ø", "Ý©=\u000E\u0013Ft@sir¤\u0085¶") + FileExtensions.ThemeFile.Extension;
			dialog.Filters.Add(new FileDialogFilter(Unscramble("ÿÚÜ\u00AD¢½", "¶}C4\u0098[ùß\\×"), new[] { pattern }));
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			if (!dialog.Run(MainWindow.Instance))
				return;

			Theme? imported = Theme.Import(dialog.FileName);
			if (imported == null)
			{
				App.Dialogs.ShowMessage(
					Strings.Get(Unscramble("", "\u0080«9I¿"), 0, false),
					Strings.Get(Unscramble("/\u001B\u0018ìèé»ÞÑËØÖë®¨¹¾Ì\u00A0\u009E\u0081\u009FjdpYPHYYj-)>?'\u0001\u0003\u0013", "à\u00AD3©k"), 0, false));
				return;
			}

			FillThemeList(imported);
		}

		/// <summary>
		/// Copies the selected theme's file to a user-chosen path and remembers that folder as the
		/// next export location. The default location is the saved theme folder, or else the
		/// desktop.
		/// </summary>
		private void OnExportClicked(object? sender, EventArgs e)
		{
			var dialog = new SaveFileDialog();
			var theme = (Theme)_themeList.Items[_themeList.SelectedRow];
			dialog.InitialFileName = theme.Name + FileExtensions.ThemeFile.Extension;
			dialog.CurrentFolder = App.Preferences.ThemeFolder ?? Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			if (dialog.Run(MainWindow.Instance))
			{
				string sourcePath = theme.FilePath;
				string targetPath = dialog.FileName;
				string folder = Directory.GetParent(targetPath)!.FullName;
				if (Directory.Exists(folder))
					App.Preferences.ThemeFolder = folder;

				// Forces the theme extension. For example, "dark.txt" becomes "dark" plus the
				// theme extension, and a name without an extension just gets it appended.
				if (Path.GetExtension(targetPath) != FileExtensions.ThemeFile.Extension)
					targetPath = targetPath.Substring(0, targetPath.Length - Path.GetExtension(targetPath).Length) + FileExtensions.ThemeFile.Extension;

				// Overwrite is true, so an existing file at the target is replaced without asking.
				File.Copy(sourcePath, targetPath, true);
				App.Dialogs.ShowMessage(
					Strings.Get(Unscramble("3\r\u000BòâúµçÑÀØÌ±", "$Cm\u009C\nc\u0098Âj"), 0, false),
					Strings.Get(Unscramble("=éæâúû\u008DèÃÙÖ¨\u0099¼¾\u008F\u008CÞ£\u0096c`qLCZuON*>'?\u0005", ""), 0, false),
					new[] { Strings.Get(Unscramble("", "H1\u00ADÎ¬`"), 0, false) });
			}
		}

		/// <summary>
		/// Renaming deletes the selected theme and creates a new one under the entered name.
		/// Because the duplicate check runs first, entering a name that already exists, even the
		/// theme's own, asks before replacing.
		/// </summary>
		private void OnRenameClicked(object? sender, EventArgs e)
		{
			var theme = (Theme)_themeList.Items[_themeList.SelectedRow];
			var namePrompt = new TextPromptDialog(
				Strings.Get(Unscramble("\u008F»¸\u008C\u0088\u0089Û¾vj{wtOKXYm\u001846>\u000B\u0008 \u0012öåõ", ""), 0, false),
				theme.Name,
				theme.Name,
				40,
				name =>
				{
					if (Theme.GetThemes(null).Any(existing => existing.Name == name))
					{
						string replace = Strings.Get(Unscramble("", ""), 0, false);
						if (App.Dialogs.Ask(
								Strings.Get(Unscramble("EanzrC\u0005pK!. \u00014\u0006\u0007\u0014V,çûñÏÊÌÝÒÿ¶\u0098º®\u008D\u008D", ""), 0, false),
								string.Format(Strings.Get(Unscramble("\u008A¼½\u008F\u0085\u0096ÖBuo|rwBTUZh\u0019<>\u000F\u000C1\u001B\u000Càí÷ãäÐÆÅÉ·\u008F»¸\u008C\u0088\u0089¥\u008Ekfbm", "Åg\u0015\u008CwÀkë"), 0, false), name),
								new[] { replace, Strings.Get(Unscramble("", "$úÐñâê"), 0, false) }) != replace)
							return;
					}

					theme.Delete();
					theme = Theme.Create(name);
					FillThemeList(theme);
				},
				true);
			namePrompt.ShowFor(this);
		}

		/// <summary>
		/// The row stored by FillThemeList while the window was hidden is focused and selected
		/// here, once the window can show a selection.
		/// </summary>
		protected override void OnShown()
		{
			base.OnShown();
			_themeList.FocusedRow = _rowToFocus;
			_themeList.SelectRow(_rowToFocus);
		}

		/// <summary>
		/// Clears the application's reference only if it still points at this window, so a newer
		/// instance registered there is kept.
		/// </summary>
		protected override void OnClosed()
		{
			_logger.LogDebug(LogText.Format(Unscramble("©mi~\u007F\u0001lFWQ+,r0\u0013G\u000C\u0010\u0015íí±ûóÉÞÑßì", "@Þ¶(\u0011\u0092"), Array.Empty<object>()), 508);
			if (App.ThemesWindow == this)
				App.ThemesWindow = null;
			base.OnClosed();
		}

		/// <summary>
		/// Opens an image chooser starting in the wallpaper folder. If a file is chosen, it applies
		/// the file through OnSettingChanged and remembers the file's folder, then returns true.
		/// Cancelling or an empty name returns false and changes nothing.
		/// </summary>
		private bool ChooseWallpaper()
		{
			var dialog = new OpenFileDialog(Strings.Get(Unscramble("", ""), 0, false));
			dialog.Multiselect = false;
			EnsureWallpaperFolder();
			dialog.CurrentFolder = App.Preferences.WallpaperFolder;

			FileDialogFilter filter;
			// Mac and other platforms receive separate filter names and pattern lists, each with
			// three entries.
			if (Platform.IsMac)
			{
				filter = new FileDialogFilter(Unscramble("3ìéèóî", "Ýó¡\u0007B"), new[]
				{
					Unscramble("ÚÇÙ", "\u0089À:,Po"),
					Unscramble("*7+2", "MÖ3èÜ\u0084î\u0008'"),
					Unscramble("\u000Cíí", "âº!½-;°Î")
				});
			}
			else
			{
				filter = new FileDialogFilter(Unscramble("êÇÐßÚµ", "o¯\u0013qd0nC\u00A0"), new[]
				{
					Unscramble("U¨çäü", ""),
					Unscramble("¿²ÉÚÔß", "%&\u00AD\u009C\u0008´²Ó+o¡ÂL"),
					Unscramble("sN\u0017\0\u0012", ";é¶}&\u0010Ê[²")
				});
			}

			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;

			string? fileName = null;
			if (dialog.Run())
				fileName = dialog.FileName;

			if (string.IsNullOrEmpty(fileName))
				return false;

			_wallpaperPath = fileName;
			OnSettingChanged(BrainSettingKey.WallpaperImage);
			// The next chooser opens in the folder of the file just picked.
			App.Preferences.WallpaperFolder = Directory.GetParent(dialog.FileName)!.FullName;
			return true;
		}

		/// <summary>
		/// When the wallpaper folder preference is empty or no longer exists, this sets
		/// DefaultFolder to the desktop.
		/// </summary>
		public static void EnsureWallpaperFolder()
		{
			if (string.IsNullOrEmpty(App.Preferences.WallpaperFolder) || !Directory.Exists(App.Preferences.WallpaperFolder))
				App.Preferences.DefaultFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
		}

		/// <summary>
		/// Creates all controls. ListOnly returns right after the theme list, so buttons, tabs and
		/// combos exist only in Full mode. The list's SelectionChanged is wired here, in both
		/// modes, to OnThemeSelected.
		/// </summary>
		private void BuildLayout()
		{
			Title = Strings.Get(UnscrambleText("j\\]/%6v\u001D\u0014\u000C\u001D\u0015Öáõúû\u008BøÚÎ\u00AD\u00AD", "¶:\u0087µ9P(F\u0008ý"), 0, false);
			// ListOnly gives a compact 200 x 225 window; Full gives 520 x 340 to fit the tabs.
			Width = _mode == ThemesWindowMode.ListOnly ? 200 : 520;
			Height = _mode == ThemesWindowMode.ListOnly ? 225 : 340;
			Padding = 0;

			var mainBox = new VBox();
			Content = mainBox;

			var topBox = new HBox();
			topBox.MarginBottom = 0;
			mainBox.PackStart(topBox);

			var listColumn = new VBox();
			listColumn.WidthRequest = 170;
			listColumn.Margin = 15;
			listColumn.MarginBottom = 0;
			listColumn.MarginRight = 0;
			listColumn.HeightRequest = _mode == ThemesWindowMode.ListOnly ? (Platform.IsMac ? 220 : 190) : 270;
			topBox.PackStart(listColumn);

			Label listLabel = new ThemedLabel(_mode == ThemesWindowMode.ListOnly
				? Strings.Get(UnscrambleText("¼ifbz{\rhCYV(\u0019<>\u000F\u000C^$\u001BééðîõÀÊÛØ", ""), 0, false)
				: Strings.Get(UnscrambleText("", ""), 0, false));
			listColumn.PackStart(listLabel);

			_themeList = new ThemedListBox();
			_themeList.HorizontalScrollPolicy = ScrollPolicy.Never;
			_themeList.SelectionMode = SelectionMode.None;
			_themeList.SelectionChanged += (_, _) =>
			{
				OnThemeSelected(_themeList.SelectedRow);
			};
			listColumn.PackStart(_themeList, true);
			_themeList.SetFocus();

			// Everything below exists only in Full mode.
			if (_mode == ThemesWindowMode.ListOnly)
				return;

			var buttonBox = new HBox();
			buttonBox.MarginLeft = 8;
			buttonBox.MarginRight = 8;
			if (Platform.IsWindows)
				buttonBox.Margin = 15;

			_saveButton = new ThemedButton(Strings.Get(UnscrambleText("", "èÏ{\u0093ùt\u001E³"), 0, false));
			_renameButton = new ThemedButton(Strings.Get(UnscrambleText("\u0003'40\u000C\r_:\rçäúÏÊÌÝÒ\u0090\u0097©½»\u008C\u008D\u00AD\u0083\u0089qc}", ""), 0, false));
			_deleteButton = new ThemedButton(Strings.Get(UnscrambleText("", "#!ôm!ð\"A"), 0, false));
			_exportButton = new ThemedButton(Strings.Get(UnscrambleText("ÆþæíÏÉ\u0080ðÄ³¥£¬", ""), 0, false));
			_importButton = new ThemedButton(Strings.Get(UnscrambleText("", ""), 0, false));
			buttonBox.PackStart(_saveButton, false);
			buttonBox.PackStart(_renameButton, false);
			buttonBox.PackStart(_deleteButton, false);
			buttonBox.PackEnd(_exportButton, false);
			buttonBox.PackEnd(_importButton, false);
			// Rename and Delete start hidden, and Save keeps its default visibility until the
			// first selection calls UpdateThemeButtons.
			_renameButton.Visible = false;
			_deleteButton.Visible = false;
			_exportButton.Visible = true;
			_importButton.Visible = true;
			mainBox.PackEnd(buttonBox, true);

			_saveButton.Clicked += OnSaveClicked;
			_renameButton.Clicked += OnRenameClicked;
			_deleteButton.Clicked += OnDeleteClicked;
			_importButton.Clicked += OnImportClicked;
			_exportButton.Clicked += OnExportClicked;

			var rightColumn = new VBox();
			topBox.PackStart(rightColumn);
			rightColumn.WidthRequest = 320;

			_tabs = new TabBar();
			rightColumn.PackStart(_tabs, true);
			_tabs.ExpandTabs = true;
			_tabs.Margin = 15;
			_tabs.MarginBottom = 0;

			var colorsScrollView = new ThemedScrollView
			{
				HorizontalScrollPolicy = ScrollPolicy.Never,
				VerticalScrollPolicy = ScrollPolicy.Never,
				MarginBottom = 1,
				MarginLeft = 1,
				MarginRight = 1,
				ExpandVertical = true,
				ExpandHorizontal = true,
				BackgroundColor = UiColors.ListBackground,
				CanGetFocus = false
			};
			_colorsBox = new VBox { Spacing = 0 };
			colorsScrollView.Content = _colorsBox;

			var tabContent = new VBox { BackgroundColor = UiColors.Border };
			tabContent.PackStart(colorsScrollView, true, true);
			_colorsTab = _tabs.AddTab(Strings.Get(UnscrambleText("", "\u0097SM'ZÕ6=(Ã"), 0, false), tabContent);

			HBox comboRow;
			var backgroundPanel = new VBox
			{
				BackgroundColor = UiColors.PanelBackground,
				MarginBottom = 1,
				MarginLeft = 1,
				MarginRight = 1,
				Spacing = Platform.IsMac ? 3 : 6
			};
			tabContent = new VBox { BackgroundColor = UiColors.Border, WidthRequest = 240 };
			tabContent.PackStart(backgroundPanel, true, true);
			_backgroundTab = _tabs.AddTab(Strings.Get(UnscrambleText("¢\u0084\u0095\u0097lm?ZmGDZo*,=2p*\u001C\u0007\u0013îæü", ""), 0, false), tabContent);

			Label wallpaperHeader = new ThemedLabel(Strings.Get(UnscrambleText("¥\u0081\u008E\u009A\u0092b\"Qh@AAbU!&7w0\u000B\u000B\r", ""), 0, false)) { MarginTop = 10, MarginLeft = 10 };
			wallpaperHeader.Font = wallpaperHeader.Font.WithWeight(FontWeight.Bold);
			backgroundPanel.PackStart(wallpaperHeader);

			var wallpaperRow = new HBox();
			backgroundPanel.PackStart(wallpaperRow);
			var checkBoxColumn = new VBox();
			wallpaperRow.PackStart(checkBoxColumn);

			_wallpaperCheckBox = new ThemedCheckBox { MarginLeft = 30, MarginTop = 4, MarginBottom = 4, MarginRight = 10, WidthRequest = 100 };
			_wallpaperCheckBox.Label = Strings.Get(UnscrambleText("¿jk}wx\u0008oFZ+'\u0004?;\u0008\t]-àäãæüÔÎÀ", ""), 0, false);
			checkBoxColumn.PackStart(_wallpaperCheckBox);

			_chooseWallpaperButton = new ThemedButton(Strings.Get(UnscrambleText("ØÊËÝ×Øè\u008F¦º\u008B\u0087¤\u009F\u009Bkh:LCE\\G_5)!", "®÷\u0015à"), 1, false));
			wallpaperRow.PackStart(_chooseWallpaperButton);

			_wallpaperOptionsBox = new VBox();
			backgroundPanel.PackStart(_wallpaperOptionsBox);

			_showWallpaperButton = new ThemedButton(Strings.Get(UnscrambleText("\u009A\u008C\u008D\u009F\u0095e'Re\u007FLBgR$%*x\u001E\u000B\u001B\u000B.áëâåýÓÏÃ", "ôZ\u0019v{äåÐ"), 0, false)) { MarginRight = 90, MarginLeft = 30 };
			_wallpaperOptionsBox.PackStart(_showWallpaperButton);

			// The three items of each alignment combo must stay in this order, because
			// UpdateControls and OnSettingChanged address them by index 0 to 2.
			CreateComboRow(UnscrambleText("", ""), 100, 100, out comboRow, out _horizontalAlignmentComboBox);
			_horizontalAlignmentComboBox.Items.Add(Strings.Get(UnscrambleText("1\u0015âæþÿ±äßÕÒ¬\u009D¸²³\u0080Â¿\u009Fd}", "~m%d¯\u001F\\"), 0, false));
			_horizontalAlignmentComboBox.Items.Add(Strings.Get(UnscrambleText("gCPTP!c\u0016)\u0003\0\u001E#\u0016àáö´âÍÁÂØ¶", "1\u0095d÷aÐPaûÕ\u0092ÄÄõÂ"), 0, false));
			_horizontalAlignmentComboBox.Items.Add(Strings.Get(UnscrambleText("û¯¬¸´\u0085Ç²\u0085\u009Foc@sGDU\u0019l,+;.", "¸ÒcÐÝð\u0084mà%"), 0, false));
			_wallpaperOptionsBox.PackStart(comboRow);

			CreateComboRow(UnscrambleText("XJK]WXh\u000F&:\u000B\u0007$\u001F\u001Bèé½ÌÄÚÛßÞ¥§", "x½\u00A0E+\u0093,q"), 100, 100, out comboRow, out _verticalAlignmentComboBox);
			_verticalAlignmentComboBox.Items.Add(Strings.Get(UnscrambleText("®\u0098\u0099lhi;^QKXVk.(9>L=\u001F\u0007", "\u0017ùÍ\u000C\u0083ä\u000BZ"), 0, false));
			_verticalAlignmentComboBox.Items.Add(Strings.Get(UnscrambleText("", "¯Eí¡l~Ü\u000C"), 0, false));
			_verticalAlignmentComboBox.Items.Add(Strings.Get(UnscrambleText("", "hW¶Ïú\u0001Ïb"), 0, false));
			_wallpaperOptionsBox.PackStart(comboRow);

			// Must run after _wallpaperCheckBox exists, because FillColorRows reads its state to
			// disable the background swatches.
			FillColorRows();

			CreateComboRow(UnscrambleText("7\u0013àäàñ³æÙÓÐ®\u0093¦°±\u0086Ä·\u0097ns", "Ûrì8\u0083I?ä\u008F"), 50, 200, out comboRow, out _fontComboBox);
			comboRow.MarginTop = 10;
			if (_fontNames != null)
			{
				foreach (string fontName in _fontNames)
					_fontComboBox.Items.Add(fontName);
			}
			backgroundPanel.PackStart(comboRow);

			Label resetHeader = new ThemedLabel(Strings.Get(UnscrambleText("", "å{ÄÀ\u008Cé7@\u008C)"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
			resetHeader.Font = resetHeader.Font.WithWeight(FontWeight.Bold);
			backgroundPanel.PackStart(resetHeader);

			Button resetButton = new ThemedButton(Strings.Get(UnscrambleText("\u00A0\u0082\u0093\u0095no!ToEB\\m(\"#0r&\u000E\u0018\u000C1éùñèñÝÉÛÛ", "m=Û^7VØ\u001CÈ"), 0, false)) { MarginLeft = 30, MarginRight = 100 };
			backgroundPanel.PackStart(resetButton);
			// When ResetToDefaults returns false, nothing is notified or saved.
			resetButton.Clicked += (_, _) =>
			{
				if (ColorSettings.ResetToDefaults())
					OnSettingChanged(BrainSettingKey.ThemeReset);
			};

			_tabs.SelectTab(_colorsTab);
		}

		/// <summary>
		/// labelKey is a string key resolved through Strings.Get here, so callers pass keys rather
		/// than display text.
		/// </summary>
		private void CreateComboRow(string labelKey, int labelWidth, int comboWidth, out HBox row, out ComboBox comboBox)
		{
			row = new HBox { MarginLeft = 30 };
			row.PackStart(new ThemedLabel(Strings.Get(labelKey, 0, false)) { WidthRequest = labelWidth });
			comboBox = new ThemedComboBox { WidthRequest = comboWidth };
			row.PackStart(comboBox);
		}

		/// <summary>
		/// Places the window near the bottom-left of the main window's screen. For example, with a
		/// bottom edge of 1080, a height of 340 and a non-Mac platform, y is 1080 - 340 - 20 - 50 =
		/// 670 and x is the screen's left edge plus 20.
		/// </summary>
		public void PositionNearMainWindow()
		{
			Rectangle screenBounds = App.Shell.GetScreenBounds(MainWindow.Current.Frame);
			double x = screenBounds.X + 20;
			double y = screenBounds.Bottom - Height - 20 - (Platform.IsMac ? 80 : 50);
			Location = new Point(x, y);
		}

		/// <summary>
		/// Builds the click handler for one color row. It replaces any open picker with a new one
		/// seeded with the key's current and default colors, highlights the row while the picker
		/// lives, and restores the row's previous background when the picker is disposed.
		/// </summary>
		private EventHandler<ButtonEventArgs> CreateSwatchClickHandler(ColorSwatch swatch, BrainSettingKey key)
		{
			return (_, _) =>
			{
				if (_colorPicker != null)
					_colorPicker.Dispose();

				_colorPicker = new ColorPickerPopup(swatch, _settings.Colors.GetColor(key), _defaultColors.GetColor(key), false, 0, -8);
				_colorPicker.ColorChanged += () =>
				{
					// Only a picked color updates the swatch and saves the setting. A change
					// without a value is ignored.
					if (_colorPicker.SelectedColor.HasValue)
					{
						swatch.SwatchColor = XwtHelper.ToXwtColor(_colorPicker.SelectedColor.Value);
						swatch.QueueDraw();
						OnSettingChanged(key);
					}
				};

				// The cast holds because FillColorRows packs every swatch directly into an HBox
				// row.
				var row = (HBox)swatch.Parent;
				Color previousBackground = row.BackgroundColor;
				row.BackgroundColor = UiColors.Highlight;
				_colorPicker.Disposed += (_, _) =>
				{
					row.BackgroundColor = previousBackground;
				};
				_colorPicker.Show();
			};
		}

		/// <summary>
		/// Rebuilds one row per color key between two spacers, with alternating backgrounds: even
		/// rows use the list background and odd rows the alternate color.
		/// </summary>
		private void FillColorRows()
		{
			BoxHelper.ClearChildren(_colorsBox);
			_colorsBox.PackStart(new RowSpacer(2));

			var rowIndex = 0;
			foreach (BrainSettingKey key in BrainSettings.ColorKeys)
			{
				var row = new HBox { BackgroundColor = rowIndex % 2 == 0 ? UiColors.ListBackground : UiColors.AlternateRow };

				// The label key is a fixed prefix followed by the enum member's name, so each
				// color key needs a matching string entry.
				Label label = new ThemedLabel(Strings.Get(UnscrambleText("wS $ 1s'\u0004\u001E\u0016ò©", "") + key.ToString(), 0, false)) { WidthRequest = 255, MarginLeft = 5 };
				row.PackStart(label);

				var swatch = new ColorSwatch(XwtHelper.ToXwtColor(_settings.Colors.GetColor(key)), 6, 6, 8);
				swatch.HeightRequest = 14;
				swatch.WidthRequest = 12;
				// Background swatches are disabled while the wallpaper is on, matching the rule
				// that picking a background color removes the wallpaper.
				swatch.IsDisabled = (key == BrainSettingKey.BackgroundColor || key == BrainSettingKey.BackgroundGradientColor)
					&& _wallpaperCheckBox.State == CheckBoxState.On;
				row.PackStart(swatch);

				row.ButtonReleased += CreateSwatchClickHandler(swatch, key);
				// On Mac, the swatch and label also get their own handler on top of the row's
				// handler.
				if (Platform.IsMac)
				{
					swatch.ButtonReleased += CreateSwatchClickHandler(swatch, key);
					label.ButtonReleased += CreateSwatchClickHandler(swatch, key);
				}

				_colorsBox.PackStart(row);
				rowIndex++;
			}

			_colorsBox.PackStart(new RowSpacer(2));
		}

		/// <summary>
		/// Same transform as Unscramble: keys shorter than four characters return the input
		/// unchanged, and longer keys XOR each character with a seed-and-index value modulo 255.
		/// </summary>
		private static string UnscrambleText(string scrambled, string key)
		{
			if (key.Length < 4)
				return scrambled;
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] characters = scrambled.ToCharArray();
			for (var index = 0; index < characters.Length; index++)
				characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
			return new string(characters);
		}
	}
}
