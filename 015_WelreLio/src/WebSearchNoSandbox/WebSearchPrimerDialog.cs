/*
 * A popup dialog that gathers web-search settings for one target thought: search text, an optional
 * picked thought or an include-parents flag, two slider values and a culture chosen from a combo
 * box. The constructor copies a WebSearchPrimerSettings into fields, then BuildLayout creates the
 * widgets, Initialize wires their events, RefreshFromState pushes the fields into them and
 * UpdateSensitivity enables them; that order matters because each later step uses widgets made by
 * BuildLayout. Pressing Enter or the search button raises Accepted with a fresh settings object,
 * clears _cancellable and disposes. Any other disposal raises Cancelled instead. While open, the
 * dialog listens to session thought changes and closes itself if the target thought is deleted or
 * becomes hidden as forgotten.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Queries;
using WelreLio.Client.WebSearch;
using WelreLio.Core;
using WelreLio.Core.Display;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.WebSearchNoSandbox.Controls;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.WebSearchNoSandbox
{
	public class WebSearchPrimerDialog : PopupDialog, CancellableDialog
	{
		/// <summary>
		/// Dialog height that the text entry's growth is added to when the entry wraps onto more
		/// lines; the initial height set in BuildLayout is 100, not this value.
		/// </summary>
		private const int BaseHeight = 360;

		/// <summary>
		/// Used only by GetParentNames to report a failed parent query.
		/// </summary>
		private static readonly ILogger Log = LogManager.GetLogger(Reveal("", "¯Á²,ùç\u0089\r\u0005¸"));

		private Screen _screen;
		private ThoughtNode _node;
		private IEditable _editableParent;
		private PopupWindow _picker;
		/// <summary>
		/// Kept in step with the entry by OnTextChanged, so every settings object is built from
		/// this field rather than from the widget.
		/// </summary>
		private string _searchText;
		private Brain _brain;
		private string _fontName;
		private float _entryFontSize;
		/// <summary>
		/// Null means no thought is picked; while it is null the include-parents check box stays
		/// enabled.
		/// </summary>
		private Thought _selectedThought;
		private bool _includeParents;
		private float _webSearchThreadFontSize;
		private float _midFontSize;
		private string _parentNames;
		/// <summary>
		/// Replaced with a fresh record whenever the session reports a change to this thought, so
		/// permission checks and parent queries use current data.
		/// </summary>
		private Thought _targetThought;
		/// <summary>
		/// Set from the settings in the constructor, but BuildLayout then overwrites it with the
		/// display name of the best-matching culture.
		/// </summary>
		private string _selectedComboBoxText;
		private VBox _vboxInner;
		private Canvas _canvas;
		private HBox _pickerRow;
		private SearchTextEntry _textEntry;
		private FlatButton _thoughtButton;
		private FlatCheckBox _includeParentsCheckBox;
		private FlatLabel _sliderValueLabel;
		private FlatSlider _slider1;
		private FlatLabel _sliderValueLabel2;
		private FlatSlider _slider2;
		private FlatComboBox _searchEngine;
		private FlatButton _buttonSearch;
		/// <summary>
		/// Starts true; the accept paths clear it just before Dispose so that Dispose raises
		/// Accepted's counterpart, Cancelled, only for a dismissal. MakeCancellable sets it back.
		/// </summary>
		private bool _cancellable = true;

		/// <summary>
		/// Read while BuildLayout creates the entry, so _brain and _targetThought must already be
		/// assigned; a denied Edit permission makes the entry non-editable.
		/// </summary>
		private bool IsReadOnly
		{
			get {
				return _brain.IsDenied(ThoughtPermission.Edit, _targetThought.Id);
			}
		}

		public event EventHandler<WebSearchPrimerSettings> Accepted;
		public event EventHandler<WebSearchPrimerSettings> Cancelled;

		public WebSearchPrimerDialog(Screen screen, ThoughtNode node, IEditable editable, Brain brain, WebSearchPrimerSettings settings) : base(editable)
		{
			_screen = screen;
			_node = node;
			_editableParent = editable;
			_brain = brain;
			_searchText = settings.Text;
			_selectedThought = settings.SelectedThought;
			_includeParents = settings.IncludeParents;
			_webSearchThreadFontSize = settings.FontSize;
			_midFontSize = settings.SecondaryFontSize;
			_targetThought = settings.TargetThought;
			_selectedComboBoxText = settings.CultureName;
			BrainPreferences preferences = brain.Session.Preferences;
			_fontName = preferences.FontName;
			// Scales the default size by 1.2 when the target is the active thought, e.g. 12
			// becomes 14.4; BuildLayout later raises anything below 14 to 14, so an inactive 12
			// ends as 14.
			_entryFontSize = App.Current.DefaultFontSize * (_targetThought.Id == App.Current.ActiveThoughtId ? 1.2f : 1f);
			BuildLayout();
			Initialize();
			RefreshFromState();
			UpdateSensitivity();
		}

		private void OnCloseClicked(object sender, EventArgs e)
		{
			// Closes the dialog by running a named shortcut command rather than disposing
			// directly.
			Shortcuts.Execute(Reveal("cfmPT\u0014\u001A\u0013!80v6\u0008BC\rÃûýö", "¯ñðx\u0090\u0097"), true);
		}

		private void OnThoughtButtonClicked(object sender, EventArgs e)
		{
			// The popup is anchored at the button's screen position and widened to 300 regardless
			// of the button's own width.
			Rectangle bounds = MainWindow.Current.GetWidgetScreenBounds(_thoughtButton);
			bounds.Width = 300;
			var picker = new ThoughtPickerPopup(_thoughtButton, bounds, this, _brain, CreatePickerHeader());
			_picker = picker;
			// Disposing the picker, whether by ClosePicker or otherwise, returns keyboard focus to
			// the search text.
			_picker.Disposed += delegate {
				_textEntry.SetFocus();
			};
			picker.Picked += OnThoughtPicked;
			// The same pair recurs in every handler: the thought button works only while
			// include-parents is off, and the check box works only while no thought is picked, so
			// the two choices exclude each other.
			_thoughtButton.Sensitive = _includeParentsCheckBox.State == CheckBoxState.Off;
			_includeParentsCheckBox.Sensitive = _selectedThought == null;
		}

		/// <summary>
		/// Separators are ignored. A zero count leaves the picker open and only refreshes
		/// sensitivity. ActivateInstead switches to the thought and returns with the picker still
		/// open. Other picked kinds close the picker without changing the selection.
		/// </summary>
		private void OnThoughtPicked(object sender, ThoughtPickedEventArgs e)
		{
			if (e.Item is SeparatorItem) {
				return;
			}

			if (e.Count > 0) {
				if (e.Item.Kind == PickedItemKind.Thought)
				{
					if (e.ActivateInstead) {
						Commands.ActivateThought(e.Item.Thought.Id);
						return;
					}

					// The thought is re-read from the brain by id instead of taking the instance
					// carried by the event.
					_selectedThought = _brain.GetThoughtRecord(e.Item.Thought.Id).Thought;
					_thoughtButton.Label = _selectedThought.Name;
				}
				ClosePicker();
			}

			_thoughtButton.Sensitive = _includeParentsCheckBox.State == CheckBoxState.Off;
			_includeParentsCheckBox.Sensitive = _selectedThought == null;
		}

		private void ClosePicker()
		{
			// _picker is set only when the thought button opens a picker.
			_picker.Dispose();
		}

		/// <summary>
		/// Builds the header row shown at the top of the picker, holding a drop-down button packed
		/// at the end.
		/// </summary>
		private Widget CreatePickerHeader()
		{
			var header = new HBox() { Spacing = 5, MinHeight = 24 };
			header.BackgroundColor = Platform.IsDarkMode ? Palette.DarkPanel : Palette.LightPanel;
			var menuButton = new DropDownButton(Reveal("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß±mfipo\ri^UR'#0\u0019\u0017\u001D\u0004\u0018\u0010«íðîÈÇÁÅ\u0093´¥µ", "ÞÂ\u001DÂ«"), null) { MinWidth = 24, MinHeight = 24, HasDropDownArrow = true, TooltipText = Localization.GetText(Reveal("hZ[-'(x\u001C\r?\u001A\u0016õàæáÛÆÄÔÊÞ²¤»µ¦\u0080\u0091\u009B\u0091a#YtPLqTJ,#=)5\u0007\0\u001A\tíû", "ÙKÓ3ÒÎ"), 0, false) };
			menuButton.Pressed += (object sender, EventArgs a) => {
				Menu menu = ShowPickerMenu(menuButton);
				// On macOS the button's open-menu look is held until the menu reports it has
				// closed.
				if (Platform.IsMac) {
					menuButton.IsMenuOpen = true;
					menu.Closed += (sender1, a1) => {
						menuButton.IsMenuOpen = false;
					};
				}
			};
			header.PackEnd(menuButton);
			return header;
		}

		/// <summary>
		/// Offers a single item that clears the picked thought; it is disabled when nothing is
		/// picked.
		/// </summary>
		private Menu ShowPickerMenu(DropDownButton button)
		{
			Menu menu = Commands.CreatePopupMenu();
			var clearItem = new MenuItem();
			clearItem.Label = Localization.GetText(Reveal("", ""), 0, false);
			clearItem.Sensitive = _selectedThought != null;
			clearItem.Clicked += delegate {
				// Clearing resets the button label, closes the picker and re-enables the
				// include-parents check box through the shared sensitivity rule.
				_selectedThought = null;
				_thoughtButton.Label = Localization.GetText(Reveal("²\u0094d`|}\u000FiFbU+>51\u0014 \u000B\u001B\u0019ñëåñðÈéÝÚ®¦·ù\u008D\u0080\u0098°\u0095l}uojqD\\O& ;", "Kæ2\u0092¿^y"), 0, false);
				ClosePicker();
				_thoughtButton.Sensitive = _includeParentsCheckBox.State == CheckBoxState.Off;
				_includeParentsCheckBox.Sensitive = _selectedThought == null;
			};
			menu.Items.Add(clearItem);
			WidgetUtil.ShowMenuBelow(menu, button);
			return menu;
		}

		private void OnTextChanged(object sender, Ixlerio.TextChangedEventArgs e)
		{
			_searchText = _textEntry.Text;
		}

		private void OnIncludeParentsClicked(object sender, EventArgs e)
		{
			// Parent names are gathered only when the box is turned on; turning it off leaves the
			// last list in _parentNames.
			_includeParents = _includeParentsCheckBox.Active;
			if (_includeParents)
			{
				_parentNames = GetParentNames();
			}
			_thoughtButton.Sensitive = _includeParentsCheckBox.State == CheckBoxState.Off;
			_includeParentsCheckBox.Sensitive = _selectedThought == null;
		}

		/// <summary>
		/// Snaps the slider to multiples of 5 on its 0–100 range: 37 gives 7.4, rounded to 7, so
		/// 35. Math.Round rounds halves to even, so 12.5 gives 2.5, rounded to 2, so 10. If setting
		/// Value raises this event again, the second pass already sits on a step and changes
		/// nothing further.
		/// </summary>
		private void _slider1_ValueChanged(object sender, EventArgs e)
		{
			int step = 5;
			double newValue = Math.Round(_slider1.Value / step) * step;

			if (_slider1.Value != newValue)
			{
				_slider1.Value = newValue;
			}
			_webSearchThreadFontSize = (float)_slider1.Value;
			_sliderValueLabel.Text = string.Concat(Localization.GetText(Reveal("íÙÖÒª«ý\u009B\u0088¼\u0087\u0099\u0088bdg]DFJD\\0\"=7$\u000E\u000F\u0019\u0013ä¤ÒêúÇÙÝÍ«½©", ""), 0, false), Reveal("\u0099\u008A", "±,ðÔÊ\t;\u008B]¯"), $"{_webSearchThreadFontSize}", Reveal("\u0012", ""));
		}

		/// <summary>
		/// Same snapping with a step of 50 on the 50–1000 range: 174 gives 3.48, rounded to 3, so
		/// 150.
		/// </summary>
		private void _slider2_ValueChanged(object sender, EventArgs e)
		{
			int step = 50;
			double newValue = Math.Round(_slider2.Value / step) * step;

			if (_slider2.Value != newValue)
			{
				_slider2.Value = newValue;
			}
			_midFontSize = (float)_slider2.Value;
			_sliderValueLabel2.Text = string.Concat(Localization.GetText(Reveal("", ""), 0, false), Reveal("úç", "¢\u007F;cZÕ\u000B±Ì¹ý"), $"{_midFontSize}");
		}

		private void _searchEngine_SelectionChanged(object sender, EventArgs e)
		{
			_selectedComboBoxText = _searchEngine.SelectedText;
			// Combo items leave out the default language, so item i stands for Languages[i + 1];
			// this mapping holds only when the default language is first in Languages.
			MainWindow.WebSearch.Culture = Localization.Languages[_searchEngine.SelectedIndex + 1];
		}

		private void OnSearchClicked(object sender, EventArgs e)
		{
			var settings = new WebSearchPrimerSettings(_searchText, _selectedThought, _includeParents, _webSearchThreadFontSize, _midFontSize, PrimerResultKind.Search, _targetThought, _selectedComboBoxText);
			// Stores the settings as the last used ones before notifying listeners, then clears
			// _cancellable so the following Dispose does not also raise Cancelled.
			MainWindow.WebSearch.LastSettings = settings;
			Accepted?.Invoke(this, settings);
			_cancellable = false;
			Dispose();
		}

		private string GetParentNames()
		{
			// Returns the target's parent names joined by a separator; on a failed query it logs
			// the first error with code 231 and then still reads the result's parent list.
			List<string> names = new List<string>();
			ThoughtRelativesResult query = _brain.GetParentsQuery(_targetThought.Id, false, false);

			if (!query.IsSuccess) {
				Log.Error(LogText.Format(string.Concat(Reveal("I~msB\rZT6i72*E\u0018\u001B\u0015ôïçâ½ÃÙÓÉ¨ç¨º®Ã¾\u0099\u0097u`fa<", ""), $"{_targetThought.Id}", Reveal("\u0008\u0019", "¦6H\r\u0089"), query.Errors.FirstOrDefault())), 231);
			}

			foreach (Thought parent in query.Data.Parents)
			{
				names.Add(parent.Name);
			}

			return string.Join(Reveal("7\u0002", ""), names);
		}

		private static string Reveal(string text, string key)
		{
			// The seed is the sum of the key's first four characters. Each character is XORed with
			// (seed + 7·index) modulo 255, so with a seed of 10 the first character uses 10 and
			// the second 17. XOR undoes itself, so applying the same key twice restores the input.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		void Initialize()
		{
			// Search text is capped at 1024 characters.
			_textEntry.SetMaxLength(1024);
			_textEntry.KeyPressed += (object sender, KeyEventArgs e) => {
				// Either Enter key accepts the dialog exactly as the search button does, building
				// the settings from the current fields.
				if (e.Key == Key.NumPadEnter || e.Key == Key.Return) {
					Accepted?.Invoke(this, new WebSearchPrimerSettings(_searchText, _selectedThought, _includeParents, _webSearchThreadFontSize, _midFontSize, PrimerResultKind.Search, _targetThought, _selectedComboBoxText));
					_cancellable = false;
					Dispose();
				}
			};
			// Grows the dialog, canvas and inner box together: a delta of 40 makes each 400 high,
			// and the inner box is re-fitted to the whole dialog so nothing is clipped.
			_textEntry.HeightChanged += (object sender, Ixlerio.HeightChangedEventArgs args) => {
				Height = BaseHeight + args.Delta;
				_canvas.HeightRequest = BaseHeight + args.Delta;
				WidgetUtil.SetChildBounds(_canvas, _vboxInner, new Rectangle(0, 0, Width, Height));
				_vboxInner.HeightRequest = BaseHeight + args.Delta;
			};
			// Removed again in Dispose so the session does not keep calling into a closed dialog.
			_brain.Session.ThoughtsChanged += _thoughtManager_ThoughtChanged;
			this.Disposed += WebSearchPrimerDialog_Disposed;
		}

		/// <summary>
		/// Enables the entry, first slider and search button unconditionally and applies the shared
		/// picker and check-box rule; the second slider and the combo box are left unchanged.
		/// </summary>
		private void UpdateSensitivity()
		{
			_textEntry.Sensitive = true;
			_thoughtButton.Sensitive = _includeParentsCheckBox.State == CheckBoxState.Off;
			_includeParentsCheckBox.Sensitive = _selectedThought == null;
			_slider1.Sensitive = true;
			_buttonSearch.Sensitive = true;
		}

		public void MakeCancellable()
		{
			_cancellable = true;
		}

		/// <summary>
		/// Pushes field values into the widgets; it runs at construction and again after each
		/// change to the target thought.
		/// </summary>
		private void RefreshFromState()
		{
			_textEntry.Text = _searchText;
			// Selecting all the text means the first keystroke replaces the previous search.
			_textEntry.SelectAll();
			_thoughtButton.Label = _selectedThought != null
				? _selectedThought.Name
				: Localization.GetText(Reveal("vP!+!2r\"\u0003%\u0010\u0010óêüïåÌÞÒÌ¤¸ºµ\u008F¬\u0086\u0097\u0091jk=ID\\lYS0.*-4\u000F\u0001\0\u001Bëþ", "l\\H!×z%È÷w"), 0, false);
			_includeParentsCheckBox.State = _includeParents ? CheckBoxState.On : CheckBoxState.Off;
			// The label shows the size truncated to an integer, so 37.9 displays as 37; setting
			// the slider afterwards may fire its snapping handler.
			_sliderValueLabel.Text = string.Concat(Localization.GetText(Reveal("lFWQ+,|\u0018\t3\u0006\u001A\täâåßúÈÈÆÚ¶\u00A0¿¹\u009A\u008C\u008D\u009F\u0095e'Se{DXZL(<6", "âUEª2à<\u0001,(¹÷uu"), 0, false), Reveal("îû", ""), $"{(int)_webSearchThreadFontSize}", Reveal("H", "i´,#}«¤\u0013"));
			_slider1.Value = _webSearchThreadFontSize;
		}

		void WebSearchPrimerDialog_Disposed(object sender, EventArgs e)
		{
			// Clears the active node so no node stays marked active once the dialog has gone.
			if (App.Current != null)
			{
				App.Current.SetActiveNode(null);
			}
		}

		void _thoughtManager_ThoughtChanged(object sender, ThoughtsChangedEventArgs e)
		{
			// FirstOrDefault yields the default value when no change names the target, and the
			// comparison below uses that to detect "not affected".
			ThoughtChange change = e.Changes.Thoughts.FirstOrDefault(c => c.ThoughtId == _targetThought.Id);

			if (!EqualityComparer<ThoughtChange>.Default.Equals(change, default(ThoughtChange)))
			{
				if (change.IsDeleted)
				{
					Dispose();
					return;
				}

				ThoughtRecord record = _brain.GetThoughtRecord(_targetThought.Id);
				_targetThought = record.Thought;

				// A forgotten thought closes the dialog only while the brain hides forgotten
				// thoughts.
				if (_targetThought.ForgottenDateTime.HasValue && !_brain.ShowForgottenThoughts)
				{
					Dispose();
					return;
				}

				// The refresh is marshalled onto the UI thread because the change event may arrive
				// from elsewhere.
				Application.Invoke(delegate {
					RefreshFromState();
				}, true);
			}
		}

		/// <summary>
		/// Reports no focus while the combo box's list is open; the null check covers calls made
		/// before BuildLayout has created the combo box.
		/// </summary>
		public override bool DialogHasFocus
		{
			get {
				return _searchEngine == null || !_searchEngine.IsDropDownOpen;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// The subscription is dropped first, so a thought change cannot re-enter a dialog that
			// is being disposed.
			_brain.Session.ThoughtsChanged -= _thoughtManager_ThoughtChanged;
			if (_cancellable)
			{
				Cancelled?.Invoke(this, new WebSearchPrimerSettings(_searchText, _selectedThought, _includeParents, _webSearchThreadFontSize, _midFontSize, PrimerResultKind.Search, _targetThought, _selectedComboBoxText));
				// The active dialog is cleared only on the cancel path; accepted dialogs leave
				// that to their listeners.
				Commands.ActiveDialog = null;
			}

			base.Dispose(disposing);
		}

		private void BuildLayout()
		{
			Width = 450.0;
			Height = 100.0;

			_vboxInner = new VBox() { Margin = new WidgetSpacing(0, 0, 0, 0), Spacing = 0 };
			// Outer margins are 20 on every side; spacing is 15 on macOS and 13 elsewhere.
			var vbox = new VBox() { Margin = new WidgetSpacing(20, 20, 20, 20), Spacing = Platform.IsMac ? 15 : 13 };
			var label = new FlatLabel(Localization.GetText(RevealText("XJK]WXh\u000C=\u0015\r\u001D\u00150\u001BëéáûÕÁÀØù\u00ADª¾¶\u0087Éº\u009A\u008Cmh\\xMB", ""), 0, false) + RevealText("¿", "")) { TextAlignment = Alignment.Center };
			label.Font = label.Font.WithSize(18).WithWeight(FontWeight.Medium);

			var hbox = new HBox();
			hbox.PackStart(label, true);
			vbox.PackStart(hbox);

			_textEntry = new SearchTextEntry(Ixlerio.TextEntryStates.Enhanceable, true, !IsReadOnly, true);
			_textEntry.Layout.WrapMode = Ixlerio.TextWrapMode.WordChar;
			_textEntry.PlaceholderText = Localization.GetText(RevealText("", "O1$ÔÊÀa*\u008A\u0084\r"), 0, false);
			_textEntry.TooltipText = Localization.GetText(RevealText("üÖ¤¡»¼Ì¨\u0099¹\u0091rhS~LLBVJ,#=\u001E\u0008\t\u0003\u0019\u001AªßýéÉÄàÔÑ¦\u009E¾·³\u0092\u0084\u0084", ""), 0, false);
			_textEntry.TextChanged += OnTextChanged;
			// Entry text is never smaller than 14, whatever the scaled default size.
			_entryFontSize = Math.Max(14f, _entryFontSize);
			Font textFont = Font.FromName(_fontName).WithSize(_entryFontSize);
			_textEntry.Font = textFont;
			vbox.PackStart(_textEntry);

			_thoughtButton = new FlatButton(Localization.GetText(RevealText("#\u0007\u0014\u0010ìí¿ÙöèÂÀÞ\u0085¬¾²¬\u0084\u0098\u009A\u0095lMyvrJK\u001Di$<\u000C93\u0010\u000E\n\rÔïáàûËÞ", ""), 0, false)) { HeightRequest = 30, WidthRequest = 200 };
			_thoughtButton.TooltipText = Localization.GetText(RevealText("", ""), 0, false);
			_thoughtButton.Clicked += OnThoughtButtonClicked;
			_pickerRow = new HBox();
			_pickerRow.HorizontalPlacement = WidgetPlacement.Center;
			_pickerRow.PackStart(_thoughtButton, false);
			vbox.PackStart(_pickerRow, false);

			_includeParentsCheckBox = new FlatCheckBox(Localization.GetText(RevealText("8êëý÷ø\u0088ìÝõ\u00AD½µ\u0090»\u008B\u0089\u0081\u009Bv`\u007FyZLM_U&f\u001A%8'\u0003\u001B\u0015äõëûÚÌØò×Ñ²¨¬¯", "\u001CTÛ0\u0002"), 0, false));
			_includeParentsCheckBox.TooltipText = Localization.GetText(RevealText("\u007F+(<89K-\u001A4îüêÑøÊÎÀØ´®¡»\u0098\u008A\u008B\u009D\u0097g)[fy`BXT[4(:\u001D\r\u001B3\u0018\u0010ñéëîõÇÀÚÉ\u00AD»", "¬ÏdZÐôÄÏ\u00ADÚ,\t¿"), 0, false);
			_includeParentsCheckBox.Clicked += OnIncludeParentsClicked;

			var inner = new HBox();
			// Two expanding spacers, each at least 10 wide, keep the check box centered in its
			// row.
			Widget leftSpacer = new Label("") { WidthRequest = 10 };
			Widget rightSpacer = new Label("") { WidthRequest = 10 };
			inner.PackStart(leftSpacer, true);
			inner.PackStart(_includeParentsCheckBox, false);
			inner.PackStart(rightSpacer, true);
			vbox.PackStart(inner);

			VBox _vboxSlider = new VBox() { Spacing = 5 };

			#region Font size update slider related
			_sliderValueLabel = new FlatLabel(string.Concat(Localization.GetText(RevealText("\u0007#040\u0001C5\u0012ÌæäòÙÀÂÖÈ\u00A0¼¦¹³\u00A0\u0082\u0093\u0095no!UoAJFP6.:,", "\u0017Ì¼¢mç5,©f"), 0, false), RevealText("ÝÎ", "\u0093%ÛS»\u0010ös¿aàQ}"), $"{_webSearchThreadFontSize}", RevealText(",", "\u008D\u001A.3zôUDH\u00A0J¢"))) { TextAlignment = Alignment.Center };
			_sliderValueLabel.Font = _sliderValueLabel.Font.WithSize(14);
			var webSearchFontSizeLabelInner = new HBox();
				webSearchFontSizeLabelInner.HorizontalPlacement = WidgetPlacement.Center;
				webSearchFontSizeLabelInner.PackStart(_sliderValueLabel, true);
			_vboxSlider.PackStart(webSearchFontSizeLabelInner, true);

			_slider1 = new FlatSlider
			{
				MinimumValue = 0,
				MaximumValue = 100,
				Value = _webSearchThreadFontSize,
				WidthRequest = 200
			};
			_slider1.TooltipText = Localization.GetText(RevealText("\t=:\u000E\u0006\u0017Y?ìÂüîÄïÊØØ¶ª¦°\u008F\u0089ª\u009C\u009Dhdu7cUKTH*<8,&2\u0002\u001B\u0017öàà", ""), 0, false);
			_slider1.ValueChanged += _slider1_ValueChanged;
			var webSearchFontSizeRowInner = new HBox();
				webSearchFontSizeRowInner.HorizontalPlacement = WidgetPlacement.Center;
				webSearchFontSizeRowInner.PackStart(_slider1, false);
			_vboxSlider.PackStart(webSearchFontSizeRowInner, false);
			vbox.PackStart(_vboxSlider, false);
			#endregion

			#region Font size to draw the last thought 'shadow' related
			VBox _vboxSlider2 = new VBox() { Spacing = 5 };
			_sliderValueLabel2 = new FlatLabel(string.Concat(Localization.GetText(RevealText("ú¬\u00AD¿µ\u0086Æ®\u009F³jxv]DFJD\\0\"=7$\u000E\u000F\u0019\u0013ä¤Æ÷íÂîÛÎ¬½", "HyÃ9|ª®Ü\u0010"), 0, false), RevealText("\u009C\u008D", "ëó3\u0093>Ë°\u009A"), $"{_midFontSize}")) { TextAlignment = Alignment.Center };
			_sliderValueLabel2.Font = _sliderValueLabel2.Font.WithSize(14);
			var secondFontSizeLabelInner = new HBox();
				secondFontSizeLabelInner.HorizontalPlacement = WidgetPlacement.Center;
				secondFontSizeLabelInner.PackStart(_sliderValueLabel2, true);
			_vboxSlider2.PackStart(secondFontSizeLabelInner, true);

			_slider2 = new FlatSlider
			{
				MinimumValue = 50,
				MaximumValue = 1000,
				Value = _midFontSize,
				WidthRequest = 200
			};
			_slider2.TooltipText = Localization.GetText(RevealText("t^_)#4t \u0001!\u0019\táÌ÷÷ÅÕÏÁÕ¬¤\u0095±¾\u008A\u0082\u0093ÕTec|\\IXZO\u0016&?;*\u000C\u001C", "qáýÞfÃ\u001Ak\u000B\u0018ù"), 0, false);
			_slider2.ValueChanged += _slider2_ValueChanged;
			var secondFontSizeRowInner = new HBox();
				secondFontSizeRowInner.HorizontalPlacement = WidgetPlacement.Center;
				secondFontSizeRowInner.PackStart(_slider2, false);
			_vboxSlider2.PackStart(secondFontSizeRowInner, false);
			vbox.PackStart(_vboxSlider2, false);
			#endregion

			#region Website Search Engine
			var litteralSearchEngineInnerRow = new HBox() { HorizontalPlacement = WidgetPlacement.Center };
				_searchEngine = new FlatComboBox();
				_searchEngine.WidthRequest = 200;
				_searchEngine.SelectionChanged += _searchEngine_SelectionChanged;
				foreach (string culture in Localization.Languages.Where(c => c != Localization.DefaultLanguage))
				{
					_searchEngine.Items.Add(new CultureInfo(culture).DisplayName);
				}
				// Starts from the web search's current culture, or its default when none is set,
				// and picks the best match among the available languages with a fixed fallback.
				string defaultSearchEngine = CultureHelper.FindBestMatch(MainWindow.WebSearch.Culture == null ? MainWindow.WebSearch.DefaultCulture : MainWindow.WebSearch.Culture, Localization.Languages, RevealText("\n\u0018PÑØ", "ôýü\u007FyòUí"));
				// The -1 undoes the offset of the missing default language; a match that is the
				// default language at index 0 gives -1, and a language not in the list gives -2.
				_searchEngine.SelectedIndex = Localization.Languages.IndexOf(defaultSearchEngine) - 1;
				_selectedComboBoxText = new CultureInfo(defaultSearchEngine).DisplayName;
				_searchEngine.SelectionChanged += _searchEngine_SelectionChanged;
			litteralSearchEngineInnerRow.PackStart(_searchEngine);
			vbox.PackStart(litteralSearchEngineInnerRow, false);
			#endregion

			#region Search button related
			_buttonSearch = new FlatButton(Localization.GetText(RevealText("ÏûøÌÈÉ\u009Býª\u0084¾¬º¡\u0088\u009A\u009EqkeqpHi]Z.&7y\u0019\0\u0002\u0016\u0008àüê", ";WÔ$\t¥\u0084"), 0, false)) { HeightRequest = 30, WidthRequest = 300 };
			_buttonSearch.TooltipText = Localization.GetText(RevealText("", "\u001CÇ;ï|1uÈµð"), 1, false);
			_buttonSearch.Clicked += OnSearchClicked;
			var searchButtonRow = new HBox();
				searchButtonRow.HorizontalPlacement = WidgetPlacement.Center;
				searchButtonRow.PackStart(_buttonSearch, false);
			vbox.PackStart(searchButtonRow, false);
			#endregion

			_vboxInner.PackStart(vbox, false);

			_canvas = new Canvas();
			// The inner box is laid out at the dialog's current size, 450 by 100 here, and
			// re-fitted later by the entry's height handler.
			_canvas.AddChild(_vboxInner, new Rectangle(0, 0, Width, Height));

			var closeWidget = new FlatButton(RevealText("", "d\tXÞÈ;P"));
			closeWidget.TooltipText = Localization.GetText(RevealText("\u00160\u0001\u000B\u0001\u0012RÂãß÷ëÃêÑÕ§»±£·\u008A\u0082·\u0093ce\u007Fp0mI_J", ""), 0, false);
			closeWidget.Clicked += OnCloseClicked;
			// With a width of 450 the close button sits at x 420 on macOS and 400 elsewhere, 8
			// from the top.
			double x = Platform.IsMac ? Width - 30.0 : Width - 50.0;
			_canvas.AddChild(closeWidget, x, 8.0);
			this.Content = _canvas;
		}

		protected override void OnShiftF1CommandKey()
		{
			// Focus moves only when the entry is enabled.
			if (_textEntry.Sensitive)
			{
				_textEntry.SetFocus();
			}
		}

		/// <summary>
		/// Centers the dialog on the node: with the parent at (100, 50), the node at (200, 80) and
		/// a 450 by 100 dialog, the location is (75, 80).
		/// </summary>
		public void PlaceWithinStrongParentInBounds(IEditable strongParent, ThoughtNode node)
		{
			Point strongParentLocation = MainWindow.Current.GetEditableLocation(strongParent.RelationId);
			double x = strongParentLocation.X + node.DisplayCoords.X + Width / -2;
			double y = strongParentLocation.Y + node.DisplayCoords.Y + Height / -2;
			this.Location = new Point(x, y);
		}

		/// <summary>
		/// Applies the same transform as Reveal.
		/// </summary>
		private static string RevealText(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
