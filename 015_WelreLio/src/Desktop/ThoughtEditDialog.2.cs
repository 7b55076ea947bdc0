/*
 * A modal dialog for editing one thought's name, type thought, "is type" flag, opacity, size and
 * interface language. The edited values live in fields that the widget handlers update. OK or
 * Enter packs them into a ThoughtEditResult and raises Accepted, while any other disposal raises
 * Cancelled with the same values. The constructor must run BuildLayout before WireEvents, Refresh
 * and InitSensitivity, because those three use the widgets it creates. While open, the dialog
 * listens to the brain store: it closes if its thought is deleted or is forgotten while forgotten
 * thoughts are hidden, and otherwise refreshes on the UI thread.
 */
using Ixlerio;
using Ixlerio.Events;
using Ixlerio.Widgets;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using WelreLio.Client;
using WelreLio.Client.Plex;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Search;
using WelreLio.Desktop.Widgets;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop {
	public class ThoughtEditDialog: BrainDialog, CancellableDialog {
		Screen screen;
		PlexView plexView;
		BrainWindow window;
		PopupDialog popup;
		string name;
		Brain brain;
		string fontName;
		float fontSize;
		const int BaseHeight = 360;
		Thought typeThought;
		bool isType;
		float opacity;
		float size;
		string instanceNames;
		Thought thought;
		string languageName;
		VBox mainBox;
		Canvas canvas;
		HBox typeButtonBox;
		AutoSizeEntry nameEntry;
		ThemedButton typeButton;
		ThemedCheckBox typeCheckBox;
		ThemedLabel opacityLabel;
		ThemedSlider opacitySlider;
		ThemedLabel sizeLabel;
		ThemedSlider sizeSlider;
		ThemedComboBox languageCombo;
		ThemedButton okButton;

		/// <summary>
		/// Asks the brain whether renaming this thought is restricted. BuildLayout reads it, so
		/// thought must already be assigned when BuildLayout runs.
		/// </summary>
		bool IsNameLocked {
			get { return brain.HasRestriction (RestrictionType.Rename, thought.Id); }
		}

		public event EventHandler<ThoughtEditResult> Accepted;
		public event EventHandler<ThoughtEditResult> Cancelled;

		/// <summary>
		/// Starts true, so disposal raises Cancelled unless an accept path clears this flag first.
		/// </summary>
		bool notifyCancel = true;

		public ThoughtEditDialog (Screen screen, PlexView plexView, BrainWindow window, Brain brain, ThoughtEditResult edit) : base (window)
		{
			this.screen = screen;
			this.plexView = plexView;
			this.window = window;
			this.brain = brain;
			name = edit.Name;
			typeThought = edit.TypeThought;
			isType = edit.IsType;
			opacity = edit.Opacity;
			size = edit.Size;
			thought = edit.Thought;
			languageName = edit.Language;
			BrainSettings settings = brain.Store.Settings;
			fontName = settings.FontName;
			// The central thought gets a font 1.2 times the controller's thought font size, e.g.
			// 12 becomes 14.4; BuildLayout later raises any value below 14 to 14.
			fontSize = PlexController.Current.ThoughtFontSize * (thought.Id == PlexController.Current.CentralThoughtId ? 1.2f : 1f);
			BuildLayout ();
			WireEvents ();
			Refresh ();
			InitSensitivity ();
		}

		static string Decrypt (string text, string key)
		{
			// The key character is the sum of the codes of the key's first four characters. Each
			// text character is then XORed with (keyChar + 7·i) % 255, and % binds tighter than ^.
			// Applying the same key twice gives back the input.
			var keyChar = (char)(key [0] + key [1] + key [2] + key [3]);
			var buffer = text.ToCharArray ();
			for (int i = 0; i < buffer.Length; i++) {
				buffer [i] = (char)(buffer [i] ^ (keyChar + i * 7) % 255);
			}
			return new string (buffer);
		}

		void OnHelpClicked (object sender, EventArgs e)
		{
			Help.ShowTopic (Decrypt ("j}dgm\u001F\u0003\u001CX3)a?3K\\\u00048òêï", ""), true);
		}

		void OnTypeButtonClicked (object sender, EventArgs e)
		{
			// The picker opens at the type button's screen bounds, with its width forced to 300.
			Rectangle bounds = App.Screens.GetScreenBounds (typeButton);
			bounds.Width = 300;
			var picker = new ThoughtPickerPopup (typeButton, bounds, this, brain, CreatePickerHeader ());
			// The popup is kept in a field so that ClosePopup and the clear-type menu item can
			// dispose it later.
			popup = picker;
			popup.Disposed += (s, args) => {
				// Focus goes back to the name entry however the popup closes.
				nameEntry.SetFocus ();
			};
			picker.ThoughtPicked += OnThoughtPicked;
			// The type button is usable only while the "is type" box is off, and the box only
			// while no type thought is chosen. This pair of lines recurs after every change to
			// either value.
			typeButton.Sensitive = typeCheckBox.State == CheckBoxState.Off;
			typeCheckBox.Sensitive = typeThought == null;
		}

		void OnThoughtPicked (object sender, ThoughtPickedEventArgs args)
		{
			// Separator rows cannot be picked.
			if (args.Item is PickerSeparator)
				return;
			// A notification with zero clicks changes no value and only refreshes sensitivity; any
			// click closes the popup unless the thought is being opened.
			if (args.ClickCount > 0) {
				if (args.Item.Kind == PickerItemKind.Thought) {
					// Opening the picked thought navigates to it and returns early, leaving the
					// popup open and the type unchanged.
					if (args.OpenThought) {
						DesktopApp.ShowThought (args.Item.Entity.Id);
						return;
					}
					// The thought is fetched fresh from the brain by id, rather than taken from
					// the picker entity, before it becomes the type and labels the button.
					typeThought = brain.GetThought (args.Item.Entity.Id).Thought;
					typeButton.Label = typeThought.Name;
				}
				ClosePopup ();
			}
			typeButton.Sensitive = typeCheckBox.State == CheckBoxState.Off;
			typeCheckBox.Sensitive = typeThought == null;
		}

		void ClosePopup () => popup.Dispose ();

		Widget CreatePickerHeader ()
		{
			var header = new HBox { Spacing = 5, MinHeight = 24 };
			header.BackgroundColor = DesktopEnvironment.IsDarkTheme ? ThemeColors.DarkPanelBackground : ThemeColors.LightPanelBackground;
			var menuButton = new IconButton (Decrypt ("\u0008\u000B\u000F3\n\u001EïãºßÇÚÛÃÑµâ\u009A·\u0080\u008F\u008A\u0085ÓFc~w@FKtH0?=7N\u0006\r\u0001\u0015ìäâ¶ïÈÊ", "27v|Ô\u0006\u008Dº"), null) {
				MinWidth = 24,
				MinHeight = 24,
				Flat = true,
				TooltipText = Localization.GetText (Decrypt ("", ""), 0, false),
			};
			menuButton.Pressed += (sender, e) => {
				Menu menu = CreatePickerMenu (menuButton);
				// On macOS the button keeps an open-menu state from the moment the menu is shown
				// until the menu's Closed event fires.
				if (DesktopEnvironment.IsMac) {
					menuButton.IsMenuOpen = true;
					menu.Closed += (s, args) => {
						menuButton.IsMenuOpen = false;
					};
				}
			};
			header.PackEnd (menuButton);
			return header;
		}

		Menu CreatePickerMenu (IconButton menuButton)
		{
			Menu menu = DesktopApp.CreateMenu ();
			var clearItem = new MenuItem ();
			clearItem.Label = Localization.GetText (Decrypt ("ðÒ£¥¿°ð¤\u0085§\u0092m|w\u007FjbI]_3);?2\n/\u001B\u0018ìèé»ßÏÏÐÊü©£\u00A0¾\u009A\u009D¤\u009F\u0091sj|o", ""), 0, false);
			// Clearing is offered only when a type thought is set.
			clearItem.Sensitive = typeThought != null;
			clearItem.Clicked += (sender, e) => {
				// Clearing resets the button to its localized default label, closes the picker,
				// and re-enables the "is type" box through the sensitivity rule.
				typeThought = null;
				typeButton.Label = Localization.GetText (Decrypt ("", "²÷_Öô¢ïV"), 0, false);
				ClosePopup ();
				typeButton.Sensitive = typeCheckBox.State == CheckBoxState.Off;
				typeCheckBox.Sensitive = typeThought == null;
			};
			menu.Items.Add (clearItem);
			// The menu is shown right away, below the button; the caller gets it back only to hook
			// its Closed event.
			WidgetHelper.ShowMenuBelow (menu, menuButton);
			return menu;
		}

		void OnNameChanged (object sender, EntryTextChangedEventArgs e)
		{
			name = nameEntry.Text;
		}

		void OnTypeCheckBoxClicked (object sender, EventArgs e)
		{
			// Instance names are fetched only when the box is switched on; switching it off leaves
			// the last list in place.
			isType = typeCheckBox.Active;
			if (isType) {
				instanceNames = GetInstanceNames ();
			}
			typeButton.Sensitive = typeCheckBox.State == CheckBoxState.Off;
			typeCheckBox.Sensitive = typeThought == null;
		}

		void OnOpacityChanged (object sender, EventArgs e)
		{
			int step = 5;
			// Snaps to multiples of 5. Math.Round rounds halves to even: 37 → 7.4 → 35, 37.5 → 7.5
			// → 40, 12.5 → 2.5 → 10.
			double rounded = Math.Round (opacitySlider.Value / step) * step;
			// Setting the value only when it differs stops the ValueChanged event this assignment
			// may raise from looping, because the second pass already finds a rounded value.
			if (opacitySlider.Value != rounded) {
				opacitySlider.Value = rounded;
			}
			opacity = (float)opacitySlider.Value;
			opacityLabel.Text = string.Concat (Localization.GetText (Decrypt ("", "(A\u001FG\u0006L"), 0, false), Decrypt ("\u008A\u0097", "Hù?/¥¹\u000F|qþ$øØ"), $"{opacity}", Decrypt ("ö", ""));
		}

		void OnSizeChanged (object sender, EventArgs e)
		{
			int step = 50;
			// Same snapping with step 50 across the slider's 50–1000 range, e.g. 120 → 2.4 → 100,
			// 175 → 3.5 → 200.
			double rounded = Math.Round (sizeSlider.Value / step) * step;
			if (sizeSlider.Value != rounded) {
				sizeSlider.Value = rounded;
			}
			size = (float)sizeSlider.Value;
			sizeLabel.Text = string.Concat (Localization.GetText (Decrypt ("", ""), 0, false), Decrypt ("gD", "¬;b\u0013 \u008B5.Ö"), $"{size}");
		}

		void OnLanguageChanged (object sender, EventArgs e)
		{
			languageName = languageCombo.SelectedText;
			// The combo lists Localization.Languages without the default language, so index + 1
			// maps back to the full list only when the default language is first in it.
			App.Settings.Language = Localization.Languages [languageCombo.SelectedIndex + 1];
		}

		void OnOkClicked (object sender, EventArgs e)
		{
			var result = new ThoughtEditResult (name, typeThought, isType, opacity, size, EditKind.Properties, thought, languageName);
			// Only this accept path records the result in App.LastEditResult.
			App.LastEditResult = result;
			Accepted?.Invoke (this, result);
			// Cleared before Dispose, so the Dispose override does not also raise Cancelled.
			notifyCancel = false;
			Dispose ();
		}

		string GetInstanceNames ()
		{
			var names = new List<string> ();
			InstancesResult result = brain.GetInstances (thought.Id, false, false);
			// A failed lookup is logged with the thought id and its first error, and the loop
			// below still runs over result.Data.
			if (!result.Succeeded ()) {
				log.Error (LogText.Format (string.Concat (Decrypt ("o\\O-,o82\u0010K\u0015\u001Cô§úýóÖÍÙÌ\u009F¡¿µ«\u008AÉ\u0096\u0098\u008C&Y|tWNXC\u001E", "<à<ÒT'"), $"{thought.Id}", Decrypt ("¡\u0082", "@®¢\nd7`% ÂT"), result.Errors.FirstOrDefault ())), 241);
			}
			foreach (Thought instance in result.Data.Thoughts) {
				names.Add (instance.Name);
			}
			// Names are joined in the order the brain returned the instances.
			return string.Join (Decrypt ("\u00A0³", ""), names);
		}

		void WireEvents ()
		{
			nameEntry.KeyReleased += (sender, e) => {
			};
			// Caps the name at 1024 characters.
			nameEntry.SetMaxLength (1024);
			nameEntry.KeyPressed += (sender, e) => {
				// Enter, on the main keyboard or the keypad, accepts exactly as OK does, then
				// disposes without a cancel notification.
				if (e.Key == Key.NumPadEnter || e.Key == Key.Return) {
					Accepted?.Invoke (this, new ThoughtEditResult (name, typeThought, isType, opacity, size, EditKind.Properties, thought, languageName));
					notifyCancel = false;
					Dispose ();
				}
			};
			nameEntry.HeightChanged += (sender, args) => {
				// The window, canvas and main box all grow by the entry's extra height: 40 extra
				// pixels makes each 400 instead of 360. The main box is also re-placed on the
				// canvas at the new size.
				Height = BaseHeight + args.ExtraHeight;
				canvas.HeightRequest = BaseHeight + args.ExtraHeight;
				WidgetHelper.SetChildBounds (canvas, mainBox, new Rectangle (0, 0, Width, Height));
				mainBox.HeightRequest = BaseHeight + args.ExtraHeight;
			};
			// Dispose removes this subscription, so the store stops holding the dialog once it
			// closes.
			brain.Store.Changed += OnBrainChanged;
			Disposed += OnDisposed;
		}

		void InitSensitivity ()
		{
			nameEntry.Sensitive = true;
			typeButton.Sensitive = typeCheckBox.State == CheckBoxState.Off;
			typeCheckBox.Sensitive = typeThought == null;
			opacitySlider.Sensitive = true;
			okButton.Sensitive = true;
		}

		/// <summary>
		/// Re-arms the Cancelled notification after an accept path has turned it off.
		/// </summary>
		public void EnableCancelNotification () => notifyCancel = true;

		void Refresh ()
		{
			nameEntry.Text = name;
			// Selecting the whole name lets the first keystroke replace it.
			nameEntry.SelectAll ();
			// With no type thought, the button shows a localized placeholder instead of a name.
			typeButton.Label = typeThought != null ? typeThought.Name : Localization.GetText (Decrypt ("¹lm\u007FuF\u0006n_i,$'>\u0008\u0013)\u0010\u0012æøðìöÉÃðÒ£¥¿°ð¶\u0089\u0087¹mgdrfQx[U4/'\"", "\u000CÅ+\u0001\u009F=\""), 0, false);
			typeCheckBox.State = isType ? CheckBoxState.On : CheckBoxState.Off;
			// The opacity is shown as a truncated integer, e.g. 42.9 as 42. The size slider and
			// its label are not updated here.
			opacityLabel.Text = string.Concat (Localization.GetText (Decrypt ("", "áèiklà¶"), 0, false), Decrypt (" \u0001", "qì®\r@\u008ALk"), $"{(int)opacity}", Decrypt ("Ä", "©?:¾¼E"));
			opacitySlider.Value = opacity;
		}

		void OnDisposed (object sender, EventArgs e)
		{
			if (PlexController.Current != null) {
				// Clears any popup the plex controller holds once this dialog is gone.
				PlexController.Current.SetPopup ((PlexPopup)null);
			}
		}

		void OnBrainChanged (object sender, BrainChangedEventArgs args)
		{
			// Only the change for this dialog's thought matters; FirstOrDefault gives the type's
			// default when there is none, and the comparison below detects that.
			ThoughtChange change = args.Changes.Thoughts.FirstOrDefault (c => c.ThoughtId == thought.Id);
			if (!EqualityComparer<ThoughtChange>.Default.Equals (change, default (ThoughtChange))) {
				if (change.IsDeleted) {
					Dispose ();
					return;
				}
				ThoughtResult current = brain.GetThought (thought.Id);
				thought = current.Thought;
				// The thought is re-read before this check, so a forget done elsewhere closes the
				// dialog when forgotten thoughts are hidden.
				if (thought.ForgottenDateTime.HasValue && !brain.ShowForgotten) {
					Dispose ();
					return;
				}
				// Refresh is run through Xwt.Application.Invoke, which runs it on the UI thread,
				// because it sets widget values.
				Xwt.Application.Invoke (() => { Refresh (); }, true);
			}
		}

		/// <summary>
		/// Cancelling is refused while the language drop-down is open. The null check lets the
		/// property answer before BuildLayout has created the combo.
		/// </summary>
		public override bool CanCancel => languageCombo == null || !languageCombo.IsDropDownOpen;

		protected override void Dispose (bool disposing)
		{
			// Unsubscribing comes first, so a store change cannot reach a dialog that is being
			// torn down.
			brain.Store.Changed -= OnBrainChanged;
			if (notifyCancel) {
				// The cancel result carries the current edited values, not the values the dialog
				// started with; ActiveDialog is cleared only on this path.
				Cancelled?.Invoke (this, new ThoughtEditResult (name, typeThought, isType, opacity, size, EditKind.Properties, thought, languageName));
				DesktopApp.ActiveDialog = null;
			}
			base.Dispose (disposing);
		}

		void BuildLayout ()
		{
			Width = 450;
			// The starting height is small; the window takes its real height from the entry's
			// HeightChanged handler in WireEvents.
			Height = 100;
			mainBox = new VBox {
				Margin = new WidgetSpacing (0, 0, 0, 0),
				Spacing = 0,
			};
			var content = new VBox {
				Margin = new WidgetSpacing (20, 20, 20, 20),
				Spacing = DesktopEnvironment.IsMac ? 15 : 13,
			};
			var title = new ThemedLabel (Localization.GetText (DecryptUi ("", "²;u\u008C«\u000Eû"), 0, false) + DecryptUi ("y", "²#\u000Bb¿¾Âèþhûg\u00159Ä»¦")) {
				TextAlignment = Alignment.Center,
			};
			title.Font = title.Font.WithSize (18).WithWeight (FontWeight.Medium);
			var titleRow = new HBox ();
			titleRow.PackStart (title, true);
			content.PackStart (titleRow);

			// The fourth argument is false when renaming is restricted.
			nameEntry = new AutoSizeEntry (EntryStyle.MultiLine, true, !IsNameLocked, true);
			nameEntry.TextView.WrapMode = WrapMode.WordAndCharacter;
			nameEntry.Placeholder = Localization.GetText (DecryptUi ("t^_)#4t \u0001!\u0019\táÌ÷÷ÅÕÏÁÕ¬¤\u0095±¾\u008A\u0082\u0093ÕWeaq|hLY^\u0012%14;\r\u0003\u001F\u001EäúÛóåÐ", "ç\u0005Pò«Æ'ª×"), 0, false);
			nameEntry.TooltipText = Localization.GetText (DecryptUi ("", ""), 0, false);
			nameEntry.TextChanged += OnNameChanged;
			// Lower limit of 14 for the entry font; the central thought's 1.2 factor applies
			// before this limit.
			fontSize = Math.Max (14f, fontSize);
			Font font = Font.FromName (fontName).WithSize (fontSize);
			nameEntry.Font = font;
			content.PackStart (nameEntry);

			typeButton = new ThemedButton (Localization.GetText (DecryptUi ("", "±ß\u0083H\u0098"), 0, false)) {
				HeightRequest = 30,
				WidthRequest = 200,
			};
			typeButton.TooltipText = Localization.GetText (DecryptUi ("})&\":;M+\u00186\u0010òèÓþÌÌÂÖÊ¬£½\u009E\u0088\u0089\u0083\u0099\u009A+_vnbGABX<?\u00061\u000F\u0012\t\u001D\u0008×åþôëÏÝ", "Ñ\"Íw\u0082"), 0, false);
			typeButton.Clicked += OnTypeButtonClicked;
			typeButtonBox = new HBox ();
			typeButtonBox.HorizontalPlacement = WidgetPlacement.Center;
			typeButtonBox.PackStart (typeButton, false);
			content.PackStart (typeButtonBox, false);

			typeCheckBox = new ThemedCheckBox (Localization.GetText (DecryptUi ("\u001D\t\u0006\u0002\u001A\u001B\u00ADËøÖðÒÈóÞ¬¬¢¶ª\u008C\u0083\u009D¾kh|xy\u000By@_\u0002 &:9\u0016\u000E\u001C?ïõÍúò×ÏÉÌ", "62\u0085kê\tòE\u0003"), 0, false));
			typeCheckBox.TooltipText = Localization.GetText (DecryptUi ("ÉýúÎÆ×\u0099ÿ¬\u0082¼®\u0084¯\u008A\u0098\u0098wmgsNFk_\\($5w5\u0014\u000B6\u0014êæõêúÈëÛÉ\u0081¦¾£»\u009D\u0098§\u0095med~n", ""), 0, false);
			typeCheckBox.Clicked += OnTypeCheckBoxClicked;
			var checkBoxRow = new HBox ();
			Widget leftSpacer = new Label ("") { WidthRequest = 10 };
			Widget rightSpacer = new Label ("") { WidthRequest = 10 };
			checkBoxRow.PackStart (leftSpacer, true);
			checkBoxRow.PackStart (typeCheckBox, false);
			checkBoxRow.PackStart (rightSpacer, true);
			content.PackStart (checkBoxRow);

			var opacityBox = new VBox { Spacing = 5 };
			opacityLabel = new ThemedLabel (string.Concat (Localization.GetText (DecryptUi ("", ""), 0, false), DecryptUi ("n{", "ôa\u0089tº´ïÒ¾"), $"{opacity}", DecryptUi ("=", ""))) {
				TextAlignment = Alignment.Center,
			};
			opacityLabel.Font = opacityLabel.Font.WithSize (14);
			var opacityLabelRow = new HBox ();
			opacityLabelRow.HorizontalPlacement = WidgetPlacement.Center;
			opacityLabelRow.PackStart (opacityLabel, true);
			opacityBox.PackStart (opacityLabelRow, true);
			opacitySlider = new ThemedSlider {
				MinimumValue = 0,
				MaximumValue = 100,
				Value = opacity,
				WidthRequest = 200,
			};
			opacitySlider.TooltipText = Localization.GetText (DecryptUi ("%\u0001\u000E\u001A\u0012ã¥ÓðîÈÚÐû¦¤´ª¾\u0092\u0084\u009B\u0095GcptpA\u0003wI'($>(\u000C\u0018\n.îçãâôÔ", "ÖÛÏÞn\u0016DL"), 0, false);
			opacitySlider.ValueChanged += OnOpacityChanged;
			var opacitySliderRow = new HBox ();
			opacitySliderRow.HorizontalPlacement = WidgetPlacement.Center;
			opacitySliderRow.PackStart (opacitySlider, false);
			opacityBox.PackStart (opacitySliderRow, false);
			content.PackStart (opacityBox, false);

			var sizeBox = new VBox { Spacing = 5 };
			sizeLabel = new ThemedLabel (string.Concat (Localization.GetText (DecryptUi ("", "\u00AD\u00021{_"), 0, false), DecryptUi ("\u000C\u001D", ""), $"{size}")) {
				TextAlignment = Alignment.Center,
			};
			sizeLabel.Font = sizeLabel.Font.WithSize (14);
			var sizeLabelRow = new HBox ();
			sizeLabelRow.HorizontalPlacement = WidgetPlacement.Center;
			sizeLabelRow.PackStart (sizeLabel, true);
			sizeBox.PackStart (sizeLabelRow, true);
			sizeSlider = new ThemedSlider {
				MinimumValue = 50,
				MaximumValue = 1000,
				Value = size,
				WidthRequest = 200,
			};
			sizeSlider.TooltipText = Localization.GetText (DecryptUi ("k_\\($5w!\u000E \u001A\u0008æÍôöúÔÌÀÒ\u00AD§\u0094¾¿\u0089\u0083\u0094ÔUfbs]JY]N\u0015' :)\r\u001B", "Ùömð[\u001AU"), 0, false);
			sizeSlider.ValueChanged += OnSizeChanged;
			var sizeSliderRow = new HBox ();
			sizeSliderRow.HorizontalPlacement = WidgetPlacement.Center;
			sizeSliderRow.PackStart (sizeSlider, false);
			sizeBox.PackStart (sizeSliderRow, false);
			content.PackStart (sizeBox, false);

			var languageRow = new HBox { HorizontalPlacement = WidgetPlacement.Center };
			languageCombo = new ThemedComboBox ();
			languageCombo.WidthRequest = 200;
			languageCombo.SelectionChanged += OnLanguageChanged;
			// The default language is left out of the combo, which is why indices shift by one
			// against Localization.Languages.
			foreach (string language in Localization.Languages.Where (l => l != Localization.DefaultLanguage)) {
				languageCombo.Items.Add (new CultureInfo (language).DisplayName);
			}
			// The user's language setting wins, and the system language is used when it is null;
			// the best match is taken among the known languages.
			string selectedLanguage = LanguageMatcher.BestMatch (App.Settings.Language == null ? App.Settings.SystemLanguage : App.Settings.Language, Localization.Languages, DecryptUi ("Ïß\u0095ê\u0095", "ô1!cÉ¤Èû\u0098"));
			// If the best match is the default language at index 0, the index becomes −1.
			languageCombo.SelectedIndex = Localization.Languages.IndexOf (selectedLanguage) - 1;
			languageName = new CultureInfo (selectedLanguage).DisplayName;
			languageCombo.SelectionChanged += OnLanguageChanged;
			languageRow.PackStart (languageCombo);
			content.PackStart (languageRow, false);

			okButton = new ThemedButton (Localization.GetText (DecryptUi ("", "\u001Fi$æ\u009BÕàå:ÐÞÑIþ"), 0, false)) {
				HeightRequest = 30,
				WidthRequest = 300,
			};
			okButton.TooltipText = Localization.GetText (DecryptUi ("[OLXT%g\u0011>\u0010\n\u0018\u0016=äæêäüÐÂÝ×\u0084®¯¹³\u0084Ä¶\u009Dnb|thF", ""), 1, false);
			okButton.Clicked += OnOkClicked;
			var okRow = new HBox ();
			okRow.HorizontalPlacement = WidgetPlacement.Center;
			okRow.PackStart (okButton, false);
			content.PackStart (okRow, false);

			mainBox.PackStart (content, false);
			canvas = new Canvas ();
			// The main box is laid out at absolute bounds on a canvas, so the help button can sit
			// on top of it.
			canvas.AddChild (mainBox, new Rectangle (0, 0, Width, Height));
			var helpButton = new ThemedButton (DecryptUi ("ôäÂ", ""));
			helpButton.TooltipText = Localization.GetText (DecryptUi ("çÃÐÔÐ¡ã\u0095²¬\u0086\u0084\u0092¹ccqiC]YXP\u0001%26\u000E\u000FA>\u0018èû", "\u0082EÞüv\u0086ûsk!P"), 0, false);
			helpButton.Clicked += OnHelpClicked;
			// With a width of 450, the help button goes at x = 420 on macOS and x = 400 elsewhere,
			// 8 pixels from the top.
			double helpX = DesktopEnvironment.IsMac ? Width - 30 : Width - 50;
			canvas.AddChild (helpButton, helpX, 8);
			Content = canvas;
		}

		protected override void FocusInitialWidget ()
		{
			// A non-sensitive entry gets no initial focus.
			if (nameEntry.Sensitive) {
				nameEntry.SetFocus ();
			}
		}

		/// <summary>
		/// Center dialog on mouse position.
		/// </summary>
		public void CenterOnMouse (BrainWindow ownerWindow, PlexView view)
		{
			Point mousePos = App.Screens.ToScreenPoint (ownerWindow.MousePosition);

			// Compute new position and Center.
			double x = mousePos.X + view.Origin.X - Width / 2;
			// The dialog's middle is placed at the mouse point shifted by the view origin; with
			// the mouse at (800, 500), origin (0, 0) and a 450 × 360 dialog, the location is (575,
			// 320).
			double y = mousePos.Y + view.Origin.Y - Height / 2;
			Location = new Point (x, y);
		}

		static string DecryptUi (string text, string key)
		{
			// Same algorithm as Decrypt, used for the layout's strings.
			var keyChar = (char)(key [0] + key [1] + key [2] + key [3]);
			var buffer = text.ToCharArray ();
			for (int i = 0; i < buffer.Length; i++) {
				buffer [i] = (char)(buffer [i] ^ (keyChar + i * 7) % 255);
			}
			return new string (buffer);
		}

		static readonly ILogger log = LogManager.GetLogger (Decrypt ("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FéÆâÕ«¾µ±\u0094\u00A0\u008B\u009B\u0099vjfpOIj\\]/%6", "2C\u0007´~M"));
	}
}
