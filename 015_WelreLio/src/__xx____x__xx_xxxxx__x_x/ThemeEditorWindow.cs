/*
 * Shows a list of themes and, in full mode, an editor with a colors tab and a background tab for
 * the image, its position, the font and the color settings. The constructor reads the brain's
 * settings and the font list, builds the layout and fills the list. Selecting a row runs
 * OnThemeSelected, which applies that theme and refreshes the controls. Every edit goes through
 * ApplySetting, which writes the value to the brain and the theme settings. It then either updates
 * the selected theme or, for an unflagged one, creates a new theme from the current settings and
 * keeps the old one in originalTheme for the Save dialog. The isUpdatingControls and suppressApply
 * flags keep programmatic changes from being treated as user edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using BrainSettingKey = WelreLio.Core.Model.BrainSettingKey;
using ImagePosition = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___._x_xx_x__x___x_xx___xx;

#pragma warning disable 1591

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	/// <summary>
	/// Window that lists the themes and lets the user edit the colors, the background image and the font of the current one.
	/// </summary>
	public class ThemeEditorWindow : ______x_xx___xx_x_xxxxx_
	{
		/// <summary>
		/// Chosen once in the constructor; in ListOnly mode BuildLayout stops after the list, so
		/// every control below the list stays null and any code that touches them must check this
		/// mode first.
		/// </summary>
		private ThemeEditorWindow.EditorMode mode;
		/// <summary>
		/// At most one picker exists at a time: each swatch click disposes the previous one before
		/// creating a new picker, and ApplySetting reads its selected value for every color key.
		/// </summary>
		private ___xxx_x_x_____xx______x colorPicker;
		private __x_x___x___x__xx_xx_x brain;
		/// <summary>
		/// Supplies the default color for each key to the picker; it is only created in Full mode,
		/// where it is needed.
		/// </summary>
		private _xxxx_xx__x___x_xxx._x_xxx__xx_xx__x_xx__x__ defaultColors;
		private _xxxx_xx__x___x_xxx themeSettings;
		private string backgroundImagePath;
		/// <summary>
		/// Set just before the constructor fills the list, so the first selection after
		/// construction skips calling the theme's apply method; OnThemeSelected clears it on that
		/// first selection.
		/// </summary>
		private bool suppressApply;
		/// <summary>
		/// Set when the first edit of an unflagged theme creates a new theme from the current
		/// settings; OnSaveClicked then offers to save the edit as a new theme or to go back to
		/// this one.
		/// </summary>
		private __xx__x_x_x_xx__xx_xxxx originalTheme;
		/// <summary>
		/// Compared by reference in OnThemeSelected so that reselecting the same theme does not run
		/// its apply method again.
		/// </summary>
		private __xx__x_x_x_xx__xx_xxxx lastSelectedTheme;
		/// <summary>
		/// True while UpdateBackgroundControls sets the combo boxes from code; the SelectionChanged
		/// handlers check it so that a refresh does not write the values back through ApplySetting.
		/// </summary>
		private bool isUpdatingControls;
		/// <summary>
		/// Defaults to 0 and holds the last real row, so a selection change to -1 is answered by
		/// selecting this row again and the list never stays without a selection.
		/// </summary>
		private int lastSelectedRow;
		/// <summary>
		/// Used when FillThemeList runs before the window is visible; OnShown selects this row once
		/// the window appears.
		/// </summary>
		private int rowToSelectOnShown;
		private VBox colorsBox;
		private Button chooseImageButton;
		private CheckBox backgroundImageCheckBox;
		private VBox imageOptionsBox;
		private ComboBox fontComboBox;
		private ComboBox horizontalPositionComboBox;
		private ComboBox verticalPositionComboBox;
		private Button saveButton;
		private Button renameButton;
		private Button deleteButton;
		private Button exportButton;
		private Button importButton;
		private Button openImageButton;
		private ListBox themeListBox;
		private ___xx_xx_xx__xxxxxx__ tabView;
		private _x_x_x__x_xx__xxxxxx__ colorsTab;
		private _x_x_x__x_xx__xxxxxx__ backgroundTab;
		private List<string> fontNames = new List<string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ThemeEditorWindow"/> class.
		/// </summary>
		/// <param name="brain">Welrelio whose theme is edited.</param>
		/// <param name="mode">Whether to show the full editor or only the list of themes.</param>
		/// <param name="selectedTheme">The theme to select. If set to <c>null</c>, a theme is created from the current settings.</param>
		public ThemeEditorWindow(__x_x___x___x__xx_xx_x brain, ThemeEditorWindow.EditorMode mode, __xx__x_x_x_xx__xx_xxxx selectedTheme = null) {
			logger.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("àÓ§¤µ÷\u009A\u008C\u008D\u009F\u0095e)yd>J\\VT$,a", "")), 42);

			this.brain = brain;
			this.mode = mode;

			// The editor data is only loaded in Full mode. LoadFontNames must run before
			// BuildLayout, because BuildLayout fills the font combo from fontNames and
			// FillColorList reads themeSettings.
			if (mode == ThemeEditorWindow.EditorMode.Full) {
				themeSettings = brain._______xx__x__xx_x_x_x_x._xx_xx__xxx__x____x____;
				backgroundImagePath = brain._x__xxx___x______x_x___(false);
				defaultColors = new _xxxx_xx__x___x_xxx._x_xxx__xx_xx__x_xx__x__();
				LoadFontNames();
			}
			BuildLayout();

			if (selectedTheme == null) {
				selectedTheme = __xx__x_x_x_xx__xx_xxxx._x__x_xxxx_x__x__xxxxx_x();
			}

			// The flag must be set before the list is filled, so that the selection made here or
			// in OnShown does not apply the theme a second time.
			suppressApply = true;
			FillThemeList(selectedTheme);

			// The handlers are attached after the list is filled and before the first refresh, and
			// the refresh itself runs with isUpdatingControls set, so the startup values do not
			// reach ApplySetting.
			if (mode == ThemeEditorWindow.EditorMode.Full) {
				BindBackgroundControls();
				UpdateBackgroundControls();
			}
		}

		/// <summary>
		/// Merges the two font sources, removes names that appear in both and sorts the rest with
		/// the default string comparer; for example ["Tahoma","Arial"] plus ["Arial"] becomes
		/// ["Arial","Tahoma"].
		/// </summary>
		private void LoadFontNames() {
			string[] fileNames = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx__xxxx_xxxxx___xxxx();
			fontNames.AddRange(fileNames);
			fontNames.AddRange(Ixlerio._xx_x_xx____x_xxxx___x_._xxxx__xx__xx__xx_xxx_.__x_xx__xxx___xxxx_x_x());
			fontNames = fontNames.Distinct().ToList();
			fontNames.Sort();
		}

		private void BindBackgroundControls() {
			// A click on the choose button opens the picker; a successful choice is applied inside
			// ChooseBackgroundImage, so its result is not needed here.
			chooseImageButton.Clicked += (sender, e) => {
				ChooseBackgroundImage();
			};

			backgroundImageCheckBox.Clicked += (sender, e) => {
				// Turning the box on opens the file picker straight away. If the user cancels, the
				// box is set back to Off and nothing is applied. Turning it off hides the image
				// options, clears the path and applies BackgroundImage, whose null path takes the
				// branch without an image.
				if (backgroundImageCheckBox.State == CheckBoxState.On) {
					if (ChooseBackgroundImage()) {
						chooseImageButton.Visible = true;
						imageOptionsBox.Visible = true;
						return;
					}
					backgroundImageCheckBox.State = CheckBoxState.Off;
					return;
				}
				chooseImageButton.Visible = false;
				imageOptionsBox.Visible = false;
				backgroundImagePath = null;
				ApplySetting(BrainSettingKey.BackgroundImage);
			};

			fontComboBox.SelectionChanged += (sender, e) => {
				if (!isUpdatingControls) {
					ApplySetting(BrainSettingKey.Font);
				}
			};

			// Both position combos feed the same key, because ApplySetting builds one position
			// from the pair of selected indexes.
			horizontalPositionComboBox.SelectionChanged += (sender, e) => {
				if (!isUpdatingControls) {
					ApplySetting(BrainSettingKey.BackgroundImagePosition);
				}
			};

			verticalPositionComboBox.SelectionChanged += (sender, e) => {
				if (!isUpdatingControls) {
					ApplySetting(BrainSettingKey.BackgroundImagePosition);
				}
			};

			openImageButton.Clicked += (sender, e) => {
				// The path is read from the brain again instead of from backgroundImagePath, and
				// the handler only acts when that file exists on disk.
				string imagePath = brain._x__xxx___x______x_x___(false);
				if (File.Exists(imagePath)) {
					__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xx__x_xx_xx___xx_xx__xx(imagePath);
					____xxxx____x_xx_x_x_xx entry = ____xxxx____x_xx_x_x_xx.____x_x__xx_x_x_xx_x____(___xxx_x_xxxx_x____x___x.GetText(DecodeString(">èéãùú\u008AéÀØ©©\u009A½¹\u008E\u008Fß¯akbe}SOC{P6$1?", ""), 0, false), brain.__xxxxx_x___xx_x____x___, brain._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, ____xxxx____x_xx_x_x_xx.__x__x_xx____x_______x_.File, _xxxxx_x_xx_x__x__xx____.None);
					brain._xx__x_xx__x_xx_xxx__xxx._x_x__xx_x___xx____x_x_._x__xx____x______x__xx__(entry);
				}
			};
		}

		/// <summary>
		/// Fills the list with the themes and selects the active one.
		/// </summary>
		/// <param name="selectedTheme">The theme to show as selected.</param>
		private void FillThemeList(__xx__x_x_x_xx__xx_xxxx selectedTheme) {
			// Stays null when the window is not visible yet or when no theme carries the flag, and
			// in those cases no row is selected here.
			int? rowToSelect = null;

			// The selected theme is passed to the static lookup; the same lookup is called with
			// null in the name checks of Save and Rename.
			__xx__x_x_x_xx__xx_xxxx[] themes = __xx__x_x_x_xx__xx_xxxx._x__xxx__x__x____x_(selectedTheme);

			// With no themes the window cannot work, so a callback is scheduled with a delay of
			// 100 that logs an error and closes the window; the list is left as it was.
			if (themes.Length == 0) {
				// If the list is empty, show an error and close.
				_xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(100, () => {
					logger.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("þ¥¥õ\u00ADÀ\u0080\u008B\u0081Üpcw9TOKXY0j=1,\u0012CT8îæãþðÂ\u008CÇÒ¤è«¿¼\u0088\u0084\u0095×", "")), 131);
					Close();
					return false;
				});
			} else {
				themeListBox.Items.Clear();
				for (int i = 0; i < themes.Length; i++) {
					__xx__x_x_x_xx__xx_xxxx theme = themes[i];
					themeListBox.Items.Add(theme, theme.____xx_____x___xx_x_xx_);
					// The row of a theme with this flag is remembered; if several themes carry it,
					// the last one wins. Before the window is shown the row is stored for OnShown,
					// because selecting it now would not take effect.
					if (theme._xx__xx_x_x_x_xxxxx__x_) {
						if (Visible) {
							rowToSelect = i;
						} else {
							rowToSelectOnShown = i;
						}
					}
				}
			}

			if (rowToSelect.HasValue) {
				themeListBox.SelectRow(rowToSelect.Value);
			}
		}

		public void ShowBackgroundTab() {
			tabView.____xxxx______xxx____x_(backgroundTab);
		}

		public void ShowColorsTab() {
			tabView.____xxxx______xxx____x_(colorsTab);
		}

		/// <summary>
		/// Updates the colors and the background controls from the current theme settings.
		/// </summary>
		private void UpdateBackgroundControls()
		{
			// Every combo change from here to the end is programmatic; the flag stops the
			// SelectionChanged handlers from calling ApplySetting while it is set.
			isUpdatingControls = true;
			_x__xxx_xx____xx__x__x._xxx____xx_x___x_______x(colorsBox);
			FillColorList();

			// The checkbox, the choose button and the options box are derived from whether the
			// brain currently holds an image path: an empty or null path hides them.
			backgroundImagePath = brain._x__xxx___x______x_x___(false);

			if (String.IsNullOrEmpty(backgroundImagePath))
			{
				backgroundImageCheckBox.State = CheckBoxState.Off;
				chooseImageButton.Visible = false;
				imageOptionsBox.Visible = false;
			} else
			{
				backgroundImageCheckBox.State = CheckBoxState.On;
				chooseImageButton.Visible = true;
				imageOptionsBox.Visible = true;
			}

			int itemToSelect = -1;
			fontComboBox.SelectedIndex = -1;
			// The font is searched first in fontNames and then in the combo's own items, which
			// also finds a font appended by an earlier refresh. If neither has it, the name is
			// appended and itemToSelect is selected; with a combo holding exactly the fontNames
			// entries, for example 12 of them, the new item lands at index 12.
			if (fontNames != null) {

				itemToSelect = fontNames.Count;
				for (int i = 0; i < fontNames.Count; i++) {
					if (fontNames[i].Equals(themeSettings.____xxxx_x___x_xx__x__xx)) {
						fontComboBox.SelectedIndex = i;
						break;
					}
				}

				if (fontComboBox.SelectedIndex == -1 && fontComboBox.Items != null)
				{
					for (int i = 0; i < fontComboBox.Items.Count; i++) {
						if (fontComboBox.Items[i].Equals(themeSettings.____xxxx_x___x_xx__x__xx)) {
							fontComboBox.SelectedIndex = i;
							break;
						}
					}
				}

				if (fontComboBox.SelectedIndex == -1) {
					fontComboBox.Items.Add(themeSettings.____xxxx_x___x_xx__x__xx);
					fontComboBox.SelectedIndex = itemToSelect;
				}
			}

			// The nine positions are split into a 3 by 3 grid: the horizontal combo takes the
			// column (0 left, 1 middle, 2 right) and the vertical combo below takes the row (0
			// top, 1 middle, 2 bottom). For example Bottom gives horizontal 1 and vertical 2, and
			// Center gives 1 and 1.
			switch (themeSettings.___x_x_x___xx_xx_x_xxxx_)
			{
				case ImagePosition.TopLeft:
				case ImagePosition.Left:
				case ImagePosition.BottomLeft:
					horizontalPositionComboBox.SelectedIndex = 0;
					break;
				case ImagePosition.Center:
				case ImagePosition.Top:
				case ImagePosition.Bottom:
					horizontalPositionComboBox.SelectedIndex = 1;
					break;
				case ImagePosition.TopRight:
				case ImagePosition.Right:
				case ImagePosition.BottomRight:
					horizontalPositionComboBox.SelectedIndex = 2;
					break;
			}

			switch (themeSettings.___x_x_x___xx_xx_x_xxxx_)
			{
				case ImagePosition.TopLeft:
				case ImagePosition.Top:
				case ImagePosition.TopRight:
					verticalPositionComboBox.SelectedIndex = 0;
					break;
				case ImagePosition.Center:
				case ImagePosition.Left:
				case ImagePosition.Right:
					verticalPositionComboBox.SelectedIndex = 1;
					break;
				case ImagePosition.BottomLeft:
				case ImagePosition.Bottom:
				case ImagePosition.BottomRight:
					verticalPositionComboBox.SelectedIndex = 2;
					break;
			}

			isUpdatingControls = false;
		}

		/// <summary>
		/// Applies the given setting to welrelio and stores it in the theme.
		/// </summary>
		/// <param name="key">The setting to apply.</param>
		private void ApplySetting(BrainSettingKey key)
		{
			// Errors in any case are logged with the key and the message, and execution then goes
			// on to the theme step below, so a failed write still updates or forks the theme.
			try {
				switch (key)
				{
					case BrainSettingKey.BackgroundImage:
						// A path that is null or names a missing file takes the same brain call
						// that the background color case uses.
						if (backgroundImagePath != null && File.Exists(backgroundImagePath)) {
							brain.__x_xx_x_xxx__xxxx_xxx_(backgroundImagePath);
						} else {
							brain._x___xxx_xxxxxx_xxxx___x();
						}
						// The two flags passed to this static call differ by key: the first is
						// true for the image, position and background color keys, and the second
						// is true for the color keys.
						__xx__x_x_x_xx__xx_xxxx.___x__xxxxxx_xx______xxx(true, false);
						UpdateBackgroundControls();
						break;
					case BrainSettingKey.Font:
						// The selected item is cast to string; the combo only holds font name
						// strings.
						themeSettings.____xxxx_x___x_xx__x__xx = (string)fontComboBox.SelectedItem;
						brain.___x___x____xxx______xxx(BrainSettingKey.Font, themeSettings.____xxxx_x___x_xx__x__xx);
						__xx__x_x_x_xx__xx_xxxx.___x__xxxxxx_xx______xxx(false, false);
						break;
					case BrainSettingKey.BackgroundImagePosition:
						ImagePosition position;
						// This reverses the grid used by UpdateBackgroundControls. Any index other
						// than 0 or 1, including -1 for no selection, falls into the last branch,
						// so it counts as the right column or the bottom row; for example (1, 2)
						// gives Bottom and (2, 0) gives TopRight.
						if (horizontalPositionComboBox.SelectedIndex == 0)
						{
							if (verticalPositionComboBox.SelectedIndex == 0) {
								position = ImagePosition.TopLeft;
							} else if (verticalPositionComboBox.SelectedIndex == 1) {
								position = ImagePosition.Left;
							} else {
								position = ImagePosition.BottomLeft;
							}
						}
						else if (horizontalPositionComboBox.SelectedIndex == 1)
						{
							if (verticalPositionComboBox.SelectedIndex == 0) {
								position = ImagePosition.Top;
							} else if (verticalPositionComboBox.SelectedIndex == 1) {
								position = ImagePosition.Center;
							} else {
								position = ImagePosition.Bottom;
							}
						}
						else if (verticalPositionComboBox.SelectedIndex == 0)
						{
							position = ImagePosition.TopRight;
						}
						else if (verticalPositionComboBox.SelectedIndex == 1)
						{
							position = ImagePosition.Right;
						}
						else
						{
							position = ImagePosition.BottomRight;
						}

						themeSettings.___x_x_x___xx_xx_x_xxxx_ = position;

						// The brain receives the enum member name as text, while the theme
						// settings keep the enum value.
						brain.___x___x____xxx______xxx(BrainSettingKey.BackgroundImagePosition, themeSettings.___x_x_x___xx_xx_x_xxxx_.ToString());
						__xx__x_x_x_xx__xx_xxxx.___x__xxxxxx_xx______xxx(true, false);
						break;
					// Setting a background color turns the image checkbox off and calls the same
					// brain method the image case uses when it has no image path, before the color
					// is stored. The controls are then refreshed, so the swatches and the image
					// options match the new state.
					case BrainSettingKey.BackgroundColor:
					case BrainSettingKey.BackgroundGradientColor:
						backgroundImageCheckBox.State = CheckBoxState.Off;
						brain._x___xxx_xxxxxx_xxxx___x();
						brain.___x___x____xxx______xxx(key, colorPicker._xx__xx_x__x____x_xx_x_.Value.__x_xx__xx_x__xxxx_xxxxx().ToString());
						themeSettings.__x__xx_______xxxxx_._x__x__x__xxx__x__x(key, colorPicker._xx__xx_x__x____x_xx_x_.Value);
						__xx__x_x_x_xx__xx_xxxx.___x__xxxxxx_xx______xxx(true, true);
						UpdateBackgroundControls();
						break;
					// The switch does nothing for this key, so a reset only runs the theme step
					// below.
					case BrainSettingKey.ResetColors:
						break;
					default:
						// Every other color key: the picker's value is converted and sent to the
						// brain as text, and the color itself is stored in the theme settings. No
						// refresh is needed because the swatch was already updated by the picker
						// handler.
						brain.___x___x____xxx______xxx(key, colorPicker._xx__xx_x__x____x_xx_x_.Value.__x_xx__xx_x__xxxx_xxxxx().ToString());
						themeSettings.__x__xx_______xxxxx_._x__x__x__xxx__x__x(key, colorPicker._xx__xx_x__x____x_xx_x_.Value);
						__xx__x_x_x_xx__xx_xxxx.___x__xxxxxx_xx______xxx(false, true);
						break;
				}
			} catch (Exception ex) {
				logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("\u0003-\0\n\u0006\u0010îà®áôÆ\u008AÂÝË²¤º¼Â\u0082\u0095\u008EÞ}=i;D[_Z\u001E1$6z5\0\n\u001B\u0018ÀâóõÏÀ\u008EÓÝª¦´¼ñÆ\u00A0\u0091\u0088pkv}%\u0006V\u0005Fl", ""), WelreLio._xx___x___xxxxxx_xxxxxx.__x_xxxxx_x_________xx._xxxx____x___x__xx___x__(key).ToString(), ex.Message), 319);
			}

			// A theme with this flag only has its method called, and the change stays in that
			// theme. Any other theme is kept unchanged: a new theme is created from the current
			// settings, the old one is stored in originalTheme, and the list is refilled around
			// the new theme.
			__xx__x_x_x_xx__xx_xxxx currentTheme = (__xx__x_x_x_xx__xx_xxxx)themeListBox.Items[themeListBox.SelectedRow];
			if (currentTheme.____x__x_____xx____xx___)
			{
				currentTheme._xxx__x_x_____x___xx___x();
				return;
			}

			__xx__x_x_x_xx__xx_xxxx customTheme = __xx__x_x_x_xx__xx_xxxx._x__x_xxxx_x__x__xxxxx_x();
			originalTheme = currentTheme;
			FillThemeList(customTheme);
		}

		/// <summary>
		/// Sets which of the list buttons are visible for the given theme.
		/// </summary>
		/// <param name="theme">The selected theme.</param>
		private void UpdateListButtons(__xx__x_x_x_xx__xx_xxxx theme)
		{
			// Flagged themes only offer Save, and other themes only offer Rename and Delete;
			// Export and Import are always visible.
			if (theme.____x__x_____xx____xx___)
			{
				saveButton.Visible = true;
				renameButton.Visible = false;
				deleteButton.Visible = false;
				return;
			}
			saveButton.Visible = false;
			renameButton.Visible = true;
			deleteButton.Visible = true;
		}

		private void OnThemeSelected(int row) {
			// Selection events that come while the list is empty are ignored.
			if (themeListBox.DataSource.RowCount == 0 || themeListBox.Items.Count == 0) {
				return;
			}

			if (row == -1 && lastSelectedRow != -1) {
				themeListBox.SelectRow(lastSelectedRow);
				return;
			}
			lastSelectedRow = row;

			var theme = (__xx__x_x_x_xx__xx_xxxx)themeListBox.Items[row];

			// Only the first selection after construction takes the first branch, which just
			// clears the flag; after that the theme's apply method runs each time a different
			// theme is chosen.
			if (suppressApply) {
				suppressApply = false;
			} else if (lastSelectedTheme != theme) {
				theme._x___xx_x__xxx_____x_x__();
			}

			// The settings object is read from the brain again after the theme method ran, so the
			// refreshed controls read the brain's current object rather than one cached earlier.
			themeSettings = brain._______xx__x__xx_x_x_x_x._xx_xx__xxx__x____x____;
			if (mode == ThemeEditorWindow.EditorMode.Full)
			{
				UpdateBackgroundControls();
				UpdateListButtons(theme);
			}
			themeListBox.ScrollToRow(row);
			// The other theme method is only called for themes without the flag, which is the
			// reverse of the rule in ApplySetting.
			if (!theme.____x__x_____xx____xx___) {
				theme._xxx__x_x_____x___xx___x();
			}
			lastSelectedTheme = theme;
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, cast to char. Each character is
		/// XORed with (seed + 7 * index) % 255, so with a seed of 400 the character at index 2 is
		/// XORed with 414 % 255 = 159. Running the same transform again with the same key gives
		/// back the input.
		/// </summary>
		private static string DecodeString(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private void OnSaveClicked(object sender, EventArgs e) {
			// The choice dialog is only shown after an edit has created a new theme. Closing it
			// returns null and does nothing; choosing the other button calls the original theme's
			// method and selects it again instead of saving.
			if (originalTheme != null) {
				string saveAsNew = ___xxx_x_xxxx_x____x___x.GetText(DecodeString("MyvrJK\u001Dx3)&8\t\u000C\u000E\u001F\u001C®ÔïãùâÙÿÝÈ\u0084¸\u00A0¯\u008D\u0087", "¢Þ=J\u001D"), 0, false);
				string answer = __x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(___xxx_x_xxxx_x____x___x.GetText(DecodeString("%\u0001\u000E\u001A\u0012ã¥ÐëÁÎÀáÔ¦§´ö\u008D\u0083\u009D\u0098\u009A`oT`vUY]U%\r962\n\u000B'\u0013õäê", "ÉÒ0\u0094\u0018"), 0, false), string.Format(___xxx_x_xxxx_x____x___x.GetText(DecodeString("ÚÌÍßÕ¦æ\u008D¤¼\u008D\u0085¦\u0091dej8OA[^X#\"\u000B-5\u0010\u001E\u0018\u0016\u0018Âäõ÷ÍÎàÅÑ¨¼§", "_Cé\u0012"), 0, false), originalTheme.____xx_____x___xx_x_xx_), new string[] { saveAsNew, ___xxx_x_xxxx_x____x___x.GetText(DecodeString(",\u0006\u0017\u0011ëì¼ÛÒÆÇÛè«¯¼½ñ©\u009B\u0091\u0089txxlzdX@O-'", ""), 0, false) });

				if (answer == null) {
					return;
				}

				if (answer != saveAsNew) {
					originalTheme._xxx__x_x_____x___xx___x();
					FillThemeList(originalTheme);
					return;
				}
			}

			___xx____x_x_xx___x_ nameDialog = new ___xx____x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(DecodeString("", "rf-\u000B§\u0089h\u0018"), 0, false), ___xxx_x_xxxx_x____x___x.GetText(DecodeString("k_\\($5w\"\u0015\u000F\u001C\u0012×âôõú\u0088ùÜÞ¯¬\u009E¶³\u0080¼\u009F\u009BalxxrAIA", "<:$\u0094L!\\\rÞ\u0092\u001CÂ6"), 0, false), "", 40, name => {
				// The name is checked against every theme; an existing name needs the overwrite
				// button, and any other answer leaves everything as it was.
				if (__xx__x_x_x_xx__xx_xxxx._x__xxx__x__x____x_(null).Any(t => t.____xx_____x___xx_x_xx_ == name)) {
					string overwrite = ___xxx_x_xxxx_x____x___x.GetText(DecodeString("±\u0095eg}~\u000Ee\\TU-\u001E9=2\u0003C;\rçûçå÷ÑÉñÏµ¼\u00A0¸", "Åà\u0085ÉÏ}\u0080îä<Ï\u0004Ë"), 0, false);
					if (__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(___xxx_x_xxxx_x____x___x.GetText(DecodeString("z,-?5\u0006F-\u0004\u001CíåÆñÅÊË\u009Bï¢¼´\u008C·\u0083\u0080\u0091ºp^xlsC", "¹\\OØKéì£ÎåyÅ"), 0, false), string.Format(___xxx_x_xxxx_x____x___x.GetText(DecodeString("", ""), 0, false), name), new string[] { overwrite, ___xxx_x_xxxx_x____x___x.GetText(DecodeString("ÃýûâòÊ\u0085ñØ®¤«¹", "\u000EF_Í<\"nè\u00A0b"), 0, false) }) != overwrite) {
						return;
					}
				}

				// The new theme is created with the entered name and then selected by refilling
				// the list.
				__xx__x_x_x_xx__xx_xxxx newTheme = __xx__x_x_x_xx__xx_xxxx.________x_xx_xx_xxx_x__x(name);
				FillThemeList(newTheme);
			}, true);
			nameDialog._x__x_xxxx__x_x__xx_xxx(this);
		}

		private void OnDeleteClicked(object sender, EventArgs e) {
			string confirm = ___xxx_x_xxxx_x____x___x.GetText(DecodeString("ìú^ó¹ê¸ô³èÙð»ÄÈÃ©¾¿×©¿à", "\u0080È\u0086ý¤5pzP¹"), 0, false);

			// The dialog returns the label of the pressed button, so the confirmation is detected
			// by comparing it with the confirm text.
			if (__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(___xxx_x_xxxx_x____x___x.GetText(DecodeString("", ""), 0, false), ___xxx_x_xxxx_x____x___x.GetText(DecodeString("", "!\\µv<"), 0, false), new string[] { confirm, ___xxx_x_xxxx_x____x___x.GetText(DecodeString("³\u008Dtsa{2`K_[Z*", "\u008E(\u00074é"), 0, false) }) == confirm) {
				((__xx__x_x_x_xx__xx_xxxx)themeListBox.Items[themeListBox.SelectedRow])._x_____x_x_x_xx_x_x_xx_();
				// If only one theme was in the list, a theme is created from the current settings,
				// so the refilled list is not empty.
				if (themeListBox.Items.Count == 1) {
					__xx__x_x_x_xx__xx_xxxx._x__x_xxxx_x__x__xxxxx_x();
				}

				FillThemeList(null);
			}
		}

		private void OnImportClicked(object sender, EventArgs e) {
			OpenFileDialog dialog = new OpenFileDialog(___xxx_x_xxxx_x____x___x.GetText(DecodeString("YznJ^G~()#9:J8\u0017\u0015åäúÓõÏÏõÑÞª¢³\u008F\u008B\u009D\u009C\u0092", "ê¬S%£\u0014ÙuZ"), 0, false));

			// The filter pattern is built from the theme extension constant: on the platform flag
			// its first character is dropped, and otherwise a decoded prefix is added in front of
			// it.
			string extension = ______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? _xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx.Substring(1) : DecodeString("{", "\rVÐ\u001DÃú·") + _xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx;
			dialog.Filters.Add(new FileDialogFilter(DecodeString("îÆûøÃÅâÅîÄ", "<ºpoÜ/!@4&"), new string[] { extension }));

			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			if (!dialog.Run(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_)) { return; }

			// The static loader returns null when the file cannot be used; that case only shows a
			// message, and the list stays unchanged.
			var theme = __xx__x_x_x_xx__xx_xxxx.__x_x_x_x_xx_xxx_xx__x(dialog.FileName);
			if (theme == null) {
				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(___xxx_x_xxxx_x____x___x.GetText(DecodeString("³\u0097ga{|\u000CkBVW+\u0018;?\u000C\rA\"\u0014ðç÷", "f\u00045X9Yu"), 0, false), ___xxx_x_xxxx_x____x___x.GetText(DecodeString("dNOYS$d\u0013*>\u000F\u0003 \u0013çäõ¹×ËÚÒÖ¨¬\u008D¤¼\u008D\u0085¦\u0091dejPtHN", "èF0Àü\u009CT³Nò"), 0, false));
				return;
			}

			FillThemeList(theme);
		}

		/// <summary>
		/// Copies the file of the selected theme to a place chosen by the user.
		/// </summary>
		private void OnExportClicked(object sender, EventArgs e) {
			SaveFileDialog dialog = new SaveFileDialog();
			__xx__x_x_x_xx__xx_xxxx selection = (__xx__x_x_x_xx__xx_xxxx)themeListBox.Items[themeListBox.SelectedRow];
			dialog.InitialFileName = selection.____xx_____x___xx_x_xx_ + _xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx;
			// The remembered export folder is used, and the Desktop when none is stored.
			dialog.CurrentFolder = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx_xxx_x__x_x__xx_x_ ?? System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);

			if (dialog.Run(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_)) {
				string filepath = selection._xx_x___xx_____xxx_;
				string newName = dialog.FileName;
				string newDir = Directory.GetParent(newName).FullName;

				// The parent folder of the chosen file is stored as the next starting folder, but
				// only when that folder exists.
				if (Directory.Exists(newDir))
				{
					__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx_xxx_x__x_x__xx_x_ = newDir;
				}

				// The extension constant is enforced with a case-sensitive comparison. For example
				// "Dark.txt" becomes "Dark" plus the constant, and a name without an extension
				// simply gets the constant added, because Path.GetExtension returns an empty
				// string.
				if (Path.GetExtension(newName) != _xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx) {
					newName = newName.Substring(0, newName.Length - Path.GetExtension(newName).Length) + _xxxx_xxxxxx__x_x___x__x._xxxx__x_x___xx_xx_x_x__.__x_x__x___xx____xxxx_xx;
				}
				// The theme's own file is copied and an existing target is overwritten.
				File.Copy(filepath, newName, true);
				__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x._x_xx_xxx_xxxx__x__xxxxx(___xxx_x_xxxx_x____x___x.GetText(DecodeString("úÊ²¹»µÌ¬\u0088\u0087\u0091ty", "ó\u0014âÍ`(þ\u0002Ýbî"), 0, false), ___xxx_x_xxxx_x____x___x.GetText(DecodeString("\\vGA[\\l\u000B\"67\u000B8\u001B\u001Fìí¡ÂõÁÆ×î¡´\u008B\u00AD¬\u008C\u0098\u0085\u009Dd", ""), 0, false), new string[] { ___xxx_x_xxxx_x____x___x.GetText(DecodeString("", "W\u008C'SAáË"), 0, false) });
			}
		}

		/// <summary>
		/// Asks for a new name for the selected theme and stores the theme under that name.
		/// </summary>
		private void OnRenameClicked(object sender, EventArgs e) {
			__xx__x_x_x_xx__xx_xxxx theme = (__xx__x_x_x_xx__xx_xxxx)themeListBox.Items[themeListBox.SelectedRow];
			___xx____x_x_xx___x_ dialog = new ___xx____x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(DecodeString("bDUW-.~\u0015,\u0004\u0005\u001D.éíâó³öÎÜØ\u00AD¢\u009A¼¨\u008F\u008F", "\t\u0081ã·\u0095e"), 0, false), theme.____xx_____x___xx_x_xx_, theme.____xx_____x___xx_x_xx_, 40, name => {
				// The check covers all themes, including the one being renamed, so keeping the
				// current name also asks for an overwrite.
				if (__xx__x_x_x_xx__xx_xxxx._x__xxx__x__x____x_(null).Any(t => t.____xx_____x___xx_x_xx_ == name)) {
					string overwrite = ___xxx_x_xxxx_x____x___x.GetText(DecodeString("", ""), 0, false);
					if (__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(___xxx_x_xxxx_x____x___x.GetText(DecodeString("\r962\n\u000B]8óéæøÉÌÎßÜî\u0094¯£¹·\u0082\u0094\u0095eF}AuWFT", "£ÔæéÇ½óõÄé1"), 0, false), string.Format(___xxx_x_xxxx_x____x___x.GetText(DecodeString("¸mj~vG\tlG]*$\u00050:\u000B\u0008Z/êìýòßÉÞÖÛ¥±\u008A®´\u0097\u009F\u0081½hicyztY]T03", "{Oºwh\u0091`"), 0, false), name), new string[] { overwrite, ___xxx_x_xxxx_x____x___x.GetText(DecodeString("¾q\u007FfvN\tmTR /=", "×\u008B7bw\u008F"), 0, false) }) != overwrite) {
						return;
					}
				}

				// The old theme is first passed to the same method Delete uses, and only then is a
				// theme created under the new name.
				theme._x_____x_x_x_xx_x_x_xx_();
				theme = __xx__x_x_x_xx__xx_xxxx.________x_xx_xx_xxx_x__x(name);
				FillThemeList(theme);
			}, true);
			dialog._x__x_xxxx__x_x__xx_xxx(this);
		}

		protected override void OnShown ()
		{
			base.OnShown ();
			// Completes the selection that FillThemeList put off while the window was hidden; this
			// selection raises OnThemeSelected and so consumes suppressApply.
			themeListBox.FocusedRow = rowToSelectOnShown;
			themeListBox.SelectRow(rowToSelectOnShown);
		}

		protected override void OnClosed ()
		{
			logger.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("", "j«ç.o^\u0008£")), 499);
			// The static slot is only cleared when it still points to this window, so a different
			// window stored there stays in place.
			if (__x__x____xx__x___x___xx.____xxx_xx_x_x_x_x___x__ == this) {
				__x__x____xx__x___x___xx.____xxx_xx_x_x_x_x___x__ = null;
			}
			base.OnClosed ();
		}

		/// <summary>
		/// Lets the user pick a background image and applies it.
		/// </summary>
		/// <returns><c>true</c> if an image was chosen.</returns>
		private bool ChooseBackgroundImage() {
			OpenFileDialog dialog = new OpenFileDialog(___xxx_x_xxxx_x____x___x.GetText(DecodeString("¯\u009B\u0098mgh8_VJ[W\u0014/+89M9\u0014\u0014\u001AåùÃúÎÅÀÖÎ\u00A0¾", "\u001CH:M>"), 0, false));
			dialog.Multiselect = false;
			// The folder setting is checked first, so the dialog does not open in an empty or
			// missing folder.
			EnsureImageFolder();
			dialog.CurrentFolder = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x___x_x_x_x___xx___;

			FileDialogFilter filter;
			if (______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx) {
				filter = new FileDialogFilter(DecodeString("c\\YX#>", "\u0087\u0099CÅþ¾"), new string[] { DecodeString("\t\u001A\u0016", ""), DecodeString("ïüöý", "\u00ADò\u0014Ð\u008Du"), DecodeString("¤µ\u0085", "\u008D\u0086kUåhT") });
			} else {
				filter = new FileDialogFilter(DecodeString("dYZ%,#", "(Ëµ\u0083üÎ]"), new string[] { DecodeString("", "Àq¦\u0081Çò"), DecodeString("\u000E\u0005XI% ", "Î¾7_:\u0002"), DecodeString("\u0018\u00170))", "") });
			}
			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;

			string fileName = null;
			if (dialog.Run()) {
				fileName = dialog.FileName;
			}
			// A cancelled dialog or an empty file name returns false and leaves the path and the
			// brain unchanged, which lets the checkbox handler switch itself back off.
			if (string.IsNullOrEmpty(fileName)) {
				return false;
			}

			// The path is stored before ApplySetting, which reads backgroundImagePath; the image
			// folder is then remembered for the next time.
			backgroundImagePath = fileName;
			ApplySetting(BrainSettingKey.BackgroundImage);
			__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x___x_x_x_x___xx___ = Directory.GetParent(dialog.FileName).FullName;
			return true;
		}

		public static void EnsureImageFolder() {
			// When the folder setting is empty or names a folder that no longer exists, a folder
			// setting is set to the Desktop path.
			if (string.IsNullOrEmpty(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x___x_x_x_x___xx___) || !Directory.Exists(__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x___x_x_x_x___xx___)) {
				__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__xxxx__x_x__x_x_x_xx_ = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			}
		}

		private void BuildLayout() {
			Title = ___xxx_x_xxxx_x____x___x.GetText(DecodeText("¸mj~vG\tlG]*$\u00050:\u000B\u0008Z/ëýüò", "=CÒ©äË0KvÔ÷}"), 0, false);
			// ListOnly gives a small 200 by 225 window with only the list, and Full gives 520 by
			// 340.
			Width = mode == ThemeEditorWindow.EditorMode.ListOnly ? 200 : 520;
			Height = mode == ThemeEditorWindow.EditorMode.ListOnly ? 225 : 340;
			Padding = 0;

			VBox mainBox = new VBox();
			Content = mainBox;
			HBox columnsBox = new HBox();
			columnsBox.MarginBottom = 0;
			mainBox.PackStart(columnsBox);

			VBox listColumn = new VBox();
			listColumn.WidthRequest = 170;
			listColumn.Margin = 15;
			listColumn.MarginBottom = 0;
			listColumn.MarginRight = 0;
			listColumn.HeightRequest = mode == ThemeEditorWindow.EditorMode.ListOnly ? (______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 220 : 190) : 270;
			columnsBox.PackStart(listColumn);

			Label listLabel = new __xx____x__x_x_xx___x_(mode == ThemeEditorWindow.EditorMode.ListOnly ? ___xxx_x_xxxx_x____x___x.GetText(DecodeText("ÞÈÉÃÙÚê\u0089\u00A0¸\u0089\u0089º\u009D\u0099in<JEKKVH\u0017\"45:", "\u0081ÛJò¡"), 0, false) : ___xxx_x_xxxx_x____x___x.GetText(DecodeText("", "\u0089\u000CÅé"), 0, false));
			listColumn.PackStart(listLabel);

			themeListBox = new _________xx_x_x_x__xx_x();
			themeListBox.HorizontalScrollPolicy = ScrollPolicy.Never;
			themeListBox.SelectionMode = SelectionMode.None;
			themeListBox.SelectionChanged += OnThemeListSelectionChanged;
			listColumn.PackStart(themeListBox, true);
			themeListBox.SetFocus();

			// In ListOnly mode the method stops here, so no buttons, tabs, combos or swatches are
			// created.
			if (mode == ThemeEditorWindow.EditorMode.ListOnly) {
				return;
			}

			HBox buttonBox = new HBox();
			buttonBox.MarginLeft = 8;
			buttonBox.MarginRight = 8;
			if (______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x) {
				buttonBox.Margin = 15;
			}

			saveButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("", "\u0096?qvÁÎ"), 0, false));
			renameButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("\u008C¦·±\u008B\u008CÜ»sifxILN_\\n\u0015+;=\u000E\u000F3\r\u000Bòâú", "TÈÎÜå\u008A\u0096ÆÚýxK"), 0, false));
			deleteButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("ÓíëÒÂÚ\u0095\u0086¬¼²ª\u0080", "n,Ý\u0019\u0085Â"), 0, false));
			exportButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("", ""), 0, false));
			importButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("ÆþæíÏÉ\u0080üÑ³¥£¬", ""), 0, false));
			buttonBox.PackStart(saveButton, false);
			buttonBox.PackStart(renameButton, false);
			buttonBox.PackStart(deleteButton, false);
			buttonBox.PackEnd(exportButton, false);
			buttonBox.PackEnd(importButton, false);
			// Rename and Delete start hidden; UpdateListButtons shows the right set once a theme
			// is selected.
			renameButton.Visible = false;
			deleteButton.Visible = false;
			exportButton.Visible = true;
			importButton.Visible = true;
			mainBox.PackEnd(buttonBox, true);

			saveButton.Clicked += OnSaveClicked;
			renameButton.Clicked += OnRenameClicked;
			deleteButton.Clicked += OnDeleteClicked;
			importButton.Clicked += OnImportClicked;
			exportButton.Clicked += OnExportClicked;

			VBox editorColumn = new VBox();
			columnsBox.PackStart(editorColumn);
			editorColumn.WidthRequest = 320;
			tabView = new ___xx_xx_xx__xxxxxx__();
			editorColumn.PackStart(tabView, true);
			tabView.___x_x______x___x___x__ = true;
			tabView.Margin = 15;
			tabView.MarginBottom = 0;

			ScrollView colorsScrollView = new ___xxx_x_xxx_xx_xxxxx___ { HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Never, MarginBottom = 1, MarginLeft = 1, MarginRight = 1, ExpandVertical = true, ExpandHorizontal = true, BackgroundColor = __xx___x____x_x__xx_x_._x_xx_x__xx____xx____xx, CanGetFocus = false };
			colorsBox = new VBox { Spacing = 0 };
			colorsScrollView.Content = colorsBox;
			VBox colorsTabContent = new VBox { BackgroundColor = __xx___x____x_x__xx_x_.__xx_x___xx_xxx_xx_x__xx };
			colorsTabContent.PackStart(colorsScrollView, true, true);
			colorsTab = tabView.___x__x_xxx___x__x_x_xx(___xxx_x_xxxx_x____x___x.GetText(DecodeText("ÇãðôðÁ\u0083öÉ£\u00A0¾\u0083¶\u0080\u0081\u0096ÔAf|xlV", "\u009EÁê8`ã¼\u0081"), 0, false), colorsTabContent);

			HBox row;
			VBox settingsBox = new VBox { BackgroundColor = __xx___x____x_x__xx_x_._x_xx________x_x_xxx_x_, MarginBottom = 1, MarginLeft = 1, MarginRight = 1, Spacing = ______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 3 : 6 };
			VBox backgroundTabContent = new VBox { BackgroundColor = __xx___x____x_x__xx_x_.__xx_x___xx_xxx_xx_x__xx, WidthRequest = 240 };
			backgroundTabContent.PackStart(settingsBox, true, true);
			backgroundTab = tabView.___x__x_xxx___x__x_x_xx(___xxx_x_xxxx_x____x___x.GetText(DecodeText("þ¨©£¹ºÊ©\u0080\u0098hf[~xIN\u001Cv03':2\u0010", "¦Ð)\u001A±ÇÄ\n"), 0, false), backgroundTabContent);

			Label imageHeader = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(DecodeText("k_\\($5w\"\u0015\u000F\u001C\u0012×âôõú\u0088ýØÞº", "P±ëAñ«/æg\u00A02"), 0, false)) { MarginTop = 10, MarginLeft = 10 };
			imageHeader.Font = imageHeader.Font.WithWeight(FontWeight.Bold);
			settingsBox.PackStart(imageHeader);

			HBox imageRow = new HBox();
			settingsBox.PackStart(imageRow);
			VBox checkBoxColumn = new VBox();
			imageRow.PackStart(checkBoxColumn);
			backgroundImageCheckBox = new __xx_x_x__x__x_x___xxx_ { MarginLeft = 30, MarginTop = 4, MarginBottom = 4, MarginRight = 10, WidthRequest = 100 };
			backgroundImageCheckBox.Label = ___xxx_x_xxxx_x____x___x.GetText(DecodeText("åÁÎÚÒ£å\u0090«\u0081\u008E\u0080¡\u0094afw7wFBYL\":4*", "N²åº¿\u001ER"), 0, false);
			checkBoxColumn.PackStart(backgroundImageCheckBox);
			chooseImageButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("ÛÏÌØÔ¥ç\u0092¥¿\u008C\u0082§\u0092gdu9ID@_J 8*$", "NÐõ\u008AÓ®\u0003;"), 1, false));
			imageRow.PackStart(chooseImageButton);

			imageOptionsBox = new VBox();
			settingsBox.PackStart(imageOptionsBox);
			openImageButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("¹lm\u007FuF\u0006mD\\-%\u00061\u0005\n\u000B[?ìúèÏþÊÁÄÚ²¬¢", ""), 0, false)) { MarginRight = 90, MarginLeft = 30 };
			imageOptionsBox.PackStart(openImageButton);

			CreateComboRow(DecodeText("", ""), 100, 100, out row, out horizontalPositionComboBox);
			horizontalPositionComboBox.Items.Add(___xxx_x_xxxx_x____x___x.GetText(DecodeText("o[X,(){\u001E\u0011\u000B\u0018\u0016+îèùþ\u008CåÕÑÊ", "¿ý67c¹¶Æpi\u0015z½"), 0, false));
			horizontalPositionComboBox.Items.Add(___xxx_x_xxxx_x____x___x.GetText(DecodeText("", ""), 0, false));
			horizontalPositionComboBox.Items.Add(___xxx_x_xxxx_x____x___x.GetText(DecodeText("2\u0014åçýþ\u008EåÜÔÕ\u00AD\u009E¹½²\u0083Ã¦\u0092dbe", ""), 0, false));
			imageOptionsBox.PackStart(row);

			CreateComboRow(DecodeText("NxysIJ\u001Ay0(99\n\r\t\u001E\u001F¯ÞêäéÍÈÓÕ", "5Ð!âvø0ò\u0003!ËÏ"), 100, 100, out row, out verticalPositionComboBox);
			verticalPositionComboBox.Items.Add(___xxx_x_xxxx_x____x___x.GetText(DecodeText("\u0088º»\u008D\u0087\u0088Ø¿wmztu@J[Xj\u001F=)", "/]Êu2D\u0087¢!ý\u0080Ì\u0083ÕH"), 0, false));
			verticalPositionComboBox.Items.Add(___xxx_x_xxxx_x____x___x.GetText(DecodeText("", "÷\u0012-\u008Büæ«ç"), 0, false));
			verticalPositionComboBox.Items.Add(___xxx_x_xxxx_x____x___x.GetText(DecodeText("", "\u000B Þ\n°¬®5qÏ{ "), 0, false));
			imageOptionsBox.PackStart(row);

			// FillColorList needs backgroundImageCheckBox and themeSettings, so it must run after
			// the checkbox above is created and after the constructor has loaded the settings.
			FillColorList();

			CreateComboRow(DecodeText("Ó÷ÄÀÜÝï\u008A½·´\u008A¿\u009A\u009Clm!PrJ_", "µ\u0093÷V;¦\u0017"), 50, 200, out row, out fontComboBox);
			row.MarginTop = 10;
			// fontNames is created together with the field, so this loop always runs; it is empty
			// in ListOnly mode, but that mode never gets here.
			if (fontNames != null) {
				foreach (string fontName in fontNames) {
					fontComboBox.Items.Add(fontName);
				}
			}
			settingsBox.PackStart(row);

			Label colorsHeader = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(DecodeText("^HICYZj\t 8\t\t:\u001D\u0019îï¿ÖðÒÈÇ", ""), 0, false)) { MarginTop = 10, MarginLeft = 10 };
			colorsHeader.Font = colorsHeader.Font.WithWeight(FontWeight.Bold);
			settingsBox.PackStart(colorsHeader);

			___xx__x_xxx_xx_x_x_xx_x resetColorsButton = new ___xx__x_xxx_xx_x_x_xx_x(___xxx_x_xxxx_x____x___x.GetText(DecodeText("¶\u0090`d`q3fYSP.\u0013&01\u0006D4\u001C\u0016òÃûïÇÚãÃÇ©©", "ã¸\u007FÖ}>6ôn"), 0, false)) { MarginLeft = 30, MarginRight = 100 };
			settingsBox.PackStart(resetColorsButton);
			resetColorsButton.Clicked += OnResetColorsClicked;

			// The colors tab is the one shown first; ShowBackgroundTab and ShowColorsTab switch
			// tabs later.
			tabView.____xxxx______xxx____x_(colorsTab);
		}

		/// <summary>
		/// Builds a label and a combo side by side in a row with a left margin of 30; the label
		/// text goes through GetText, and the caller must pack the returned row itself.
		/// </summary>
		private void CreateComboRow(string label, int labelWidth, int comboWidth, out HBox row, out ComboBox comboBox) {
			row = new HBox { MarginLeft = 30 };
			row.PackStart(new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(label, 0, false)) { WidthRequest = labelWidth });
			comboBox = new ______xx_xx_x____x_x_xxx { WidthRequest = comboWidth };
			row.PackStart(comboBox);
		}

		/// <summary>
		/// Moves the window to the lower left corner of the main window.
		/// </summary>
		public void PlaceAtBottomLeft() {
			// The window's left edge is placed 20 to the right of the main window's left edge, and
			// its bottom edge above the main window's bottom edge with a platform margin. For
			// example a bottom of 900, a height of 340 and the flag off give y = 900 - 340 - 20 -
			// 50 = 490.
			Rectangle bounds = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxx_xxx__x__x_xx_x_(_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____.__x__x_xx_xx__x___x_xx_x);
			double x = bounds.X + 20;
			double y = bounds.Bottom - Height - 20 - (______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx ? 80 : 50);
			Location = new Point(x, y);
		}

		private EventHandler<ButtonEventArgs> CreateColorClickHandler(_x_____xx__xx_xxx_xx__x swatch, BrainSettingKey key) {
			return (sender, e) => {
				// Only one picker is kept open: the previous one is disposed before a new one is
				// created with the key's current color and default color.
				if (colorPicker != null) {
					colorPicker.Dispose();
				}
				colorPicker = new ___xxx_x_x_____xx______x(swatch, themeSettings.__x__xx_______xxxxx_.__xx_xxx_xx_xx_xxxx_xx__(key), defaultColors.__xx_xxx_xx_xx_xxxx_xx__(key), false, 0, -8);
				colorPicker.__x_xxx_x_x_____xx__xxx_ += () => {
					// A value is only applied when the picker has one, so ApplySetting can read
					// the value without checking it.
					if (colorPicker._xx__xx_x__x____x_xx_x_.HasValue) {
						swatch._x_x_xxx___x_x____xx___x = _xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(colorPicker._xx__xx_x__x____x_xx_x_.Value);
						swatch.QueueDraw();
						ApplySetting(key);
					}
				};

				// The cast needs the swatch to sit directly in an HBox row, as FillColorList packs
				// it. The row is highlighted while the picker is open, and its color from before
				// the click is restored when the picker is disposed.
				HBox row = (HBox)swatch.Parent;
				Color rowColor = row.BackgroundColor;
				row.BackgroundColor = __xx___x____x_x__xx_x_._xxx____xxxxxx__xx_____x;
				colorPicker.Disposed += (disposedSender, args) => {
					row.BackgroundColor = rowColor;
				};
				colorPicker.Show();
			};
		}

		/// <summary>
		/// Fills the colors tab with one row per color setting.
		/// </summary>
		private void FillColorList() {
			// The box is rebuilt from scratch each time, with a spacer of 2 above and below the
			// rows.
			_x__xxx_xx____xx__x__x._xxx____xx_x___x_______x(colorsBox);
			colorsBox.PackStart(new _xxx__x__xxxxxx____x__xx(2));

			int index = 0;
			foreach (BrainSettingKey key in _xxxx_xx__x___x_xxx.__xxx___x______x__x_xx) {
				// Rows alternate between two background colors by their index, so the first row,
				// index 0, gets the first color.
				HBox row = new HBox { BackgroundColor = index % 2 == 0 ? __xx___x____x_x__xx_x_._x_xx_x__xx____xx____xx : __xx___x____x_x__xx_x_._xxxxxxx____xx_xxxx__x_x };
				Label label = new __xx____x__x_x_xx___x_(___xxx_x_xxxx_x____x___x.GetText(DecodeText("", "") + key.ToString(), 0, false)) { WidthRequest = 255, MarginLeft = 5 };
				row.PackStart(label);

				_x_____xx__xx_xxx_xx__x swatch = new _x_____xx__xx_xxx_xx__x(_xxx__xxxxxxx_x_______x_.___x_xx_xxxxxxx__x_x__(themeSettings.__x__xx_______xxxxx_.__xx_xxx_xx_xx_xxxx_xx__(key)), 6, 6, 8);
				swatch.HeightRequest = 14;
				swatch.WidthRequest = 12;
				// Swatches for the two background color keys get this property while the image
				// checkbox is on.
				swatch.____xx_x_x___xx_xxxx___x = (key == BrainSettingKey.BackgroundColor || key == BrainSettingKey.BackgroundGradientColor) && backgroundImageCheckBox.State == CheckBoxState.On;
				row.PackStart(swatch);

				row.ButtonReleased += CreateColorClickHandler(swatch, key);
				// On the platform flag, the swatch and the label also get their own click handlers
				// in addition to the one on the row.
				if (______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx) {
					swatch.ButtonReleased += CreateColorClickHandler(swatch, key);
					label.ButtonReleased += CreateColorClickHandler(swatch, key);
				}

				colorsBox.PackStart(row);
				index++;
			}

			colorsBox.PackStart(new _xxx__x__xxxxxx____x__xx(2));
		}

		/// <summary>
		/// Uses the same transform as DecodeString: each character is XORed with (seed + 7 * index)
		/// % 255, where the seed is the sum of the first four key characters.
		/// </summary>
		private static string DecodeText(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// A single static logger is shared by all windows of this class.
		/// </summary>
		private static readonly ILogger logger = ___x__xxxxxx_x_x_xx_xx.GetLogger(DecodeString("", ""));

		private void OnThemeListSelectionChanged(object sender, EventArgs e) {
			OnThemeSelected(themeListBox.SelectedRow);
		}

		private void OnResetColorsClicked(object sender, EventArgs e) {
			// The reset only goes ahead when the static check returns true.
			if (_xxxxx_xx_xx_x___x_x__xx._xx_xxx____xxxxx__x_xx()) {
				ApplySetting(BrainSettingKey.ResetColors);
			}
		}

		/// <summary>
		/// Chooses how much of the window is built: Full shows the list and the editor, and
		/// ListOnly shows only the list.
		/// </summary>
		public enum EditorMode : int {
			Full = 0,
			ListOnly = 1,
		}
	}
}
