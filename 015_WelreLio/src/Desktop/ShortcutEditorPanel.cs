/*
 * Lets the user browse the app's customizable commands, grouped by category, and assign or clear
 * one keyboard shortcut per command. Typing in the search field rebuilds the tree through Filter.
 * Clicking a command row calls SelectItem, which starts capture by subscribing OnKeyPressed to
 * CommandManager.KeyPressed. The next key press is checked by ValidateBinding and then stored by
 * ApplyBinding or ClearBindings, which rebuild and save the command bindings and repaint the row.
 * Deselect ends capture, and the panel also calls it whenever the toolbar is used or the owning
 * window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using Ixlerio;
using WelreLio.Common;
using WelreLio.Desktop.Commands;
using WelreLio.Desktop.Controls;

namespace WelreLio.Desktop
{
	public class ShortcutEditorPanel : VBox
	{
		/// <summary>
		/// Holds the most recently built panel so that RefreshInstance can refilter it; the
		/// constructor sets it and OnWindowClosed clears it.
		/// </summary>
		static ShortcutEditorPanel instance;
		const int ListHeight = 390;
		const int DescriptionHeight = 40;
		const double EdgeMargin = 15;
		/// <summary>
		/// The row whose command is capturing keys. IsCapturing, OnKeyPressed and the Apply/Clear
		/// methods all depend on it being non-null only between SelectItem and Deselect.
		/// </summary>
		ShortcutItem selectedItem;
		/// <summary>
		/// Set by ApplyBinding; ShortcutItem.DrawContent outlines this row so the user can see
		/// which shortcut was changed last.
		/// </summary>
		ShortcutItem lastChangedItem;
		Label promptLabel;
		Label descriptionLabel;
		Label errorLabel;
		Button expandButton;
		Button collapseButton;

		ShortcutList shortcutList;
		ScrollView scrollView;

		SearchField searchField;

		/// <summary>
		/// Sentinel returned by ValidateBinding. OnKeyPressed compares results by string value, so
		/// any other returned text is treated as an error message to show.
		/// </summary>
		string bindingAccepted = Decode (
			"", 
			"\u00f1\u00d3\u00b2\u009b\u00ef<\u00a2\\í\u00bfH6"
		);
		/// <summary>
		/// Second sentinel from ValidateBinding: the binding is refused but no error text is shown,
		/// and capture stays active.
		/// </summary>
		string bindingRejected = Decode (
			"", 
			"%§\u001a\u00e2¡x;\u0007n8\u0085Há¡vdëú"
		);

		/// <summary>
		/// Maps each command to its row in the current filtered tree, so ClearBindings can repaint
		/// another command's row after a conflict. It is rebuilt on every Filter call and holds
		/// only commands that are visible.
		/// </summary>
		readonly Dictionary<AppCommand, ShortcutItem> itemsByCommand = new Dictionary
			<AppCommand, ShortcutItem>();

		public ShortcutEditorPanel (
			SettingsWindow window
		)
		{
			instance = this;

			// The panel stacks its children in this order: prompt, error, description, list, and
			// then the search/button row last, so the toolbar sits below the list. The labels
			// start transparent and are revealed by changing Opacity, so the layout does not
			// shift.
			promptLabel = new ThemedLabel {
				TextColor = ThemeColors.Accent,
				TextAlignment = Alignment.Center,
				MarginTop = EdgeMargin
			};

			PackStart (promptLabel);
			promptLabel.Opacity = 0;

			errorLabel = new ThemedLabel ("") {
				TextColor = ThemeColors.Error,
				TextAlignment = Alignment.Center
			};
			PackStart (errorLabel);
			errorLabel.Opacity = 0;

			HBox box = new HBox {
				MarginLeft = EdgeMargin,
				MarginRight = EdgeMargin
			};

			expandButton = new FlatButton (
				Localizer.GetText (
					Decode ("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã±\u0083sk\u007F|^JA", "'ªºâ,"), 0, false
				)
			) {
				VerticalPlacement = WidgetPlacement.Center
			};

			expandButton.Clicked += ( object sender, EventArgs e ) => {
				Deselect ();
				shortcutList.ExpandAll ();
			};

			collapseButton = new FlatButton (
				Localizer.GetText (
					Decode ("¡\u0085\u0092\u0096mn>Gl@JVH$&,3.J(\u001D\u0015ìæþæùâÆÝ", "AC\u007FáTÄÊ"), 0, false
				)
			) {
				VerticalPlacement = WidgetPlacement.Center
			};

			collapseButton.Clicked += ( object sender, EventArgs e ) => {
				Deselect ();
				shortcutList.CollapseAll ();
			};

			searchField = new SearchField (Ixlerio.Controls.SearchFieldStyle.Rounded, true, false, true) {
				WidthRequest = 200,
				VerticalPlacement = WidgetPlacement.Center,
				PlaceholderText = Localizer.GetText (
					Decode ("2\u0014åçýþ\u008E÷ÜÐÚ¦¸´¶¼\u0083\u009EÚ¨fkc{weBYV#'4$", "ÄIf\u0002Üó"), 0, false
				),
				MarginRight = EdgeMargin
			};

			searchField.Pressed += ( object sender, SearchFieldEventArgs e ) => {
				Deselect ();
				searchField.SetFocus ();
			};

			// Debounces searching. Each keystroke increments the counter and schedules a 500 ms
			// callback that decrements it, and only the callback that brings it back to zero
			// filters. For example, three quick keystrokes push it to 3, and the callbacks bring
			// it to 2, 1 and 0, so only the last one filters.
			int pendingSearches = 0;
			searchField.TextChanged += ( object sender, Ixlerio.Controls.SearchTextChangedEventArgs e ) => {
				pendingSearches++;
				UiTimer.Schedule (500, () => {
					pendingSearches--;
					if (pendingSearches == 0) {
						// The timer can fire after the panel's widgets have been disposed, and the
						// exception from that case is swallowed.
						try {
							Filter (searchField.SearchText);
						} catch (ObjectDisposedException) {
						}
					}
					return false;
				});
			};

			box.PackStart (searchField);
			box.PackStart (expandButton);
			box.PackStart (collapseButton);

			IconButton menuButton = new IconButton (
				Decode ("\u0091¤¶\u0098\u0093\u0089\u0086\u0098ÓAi`qUG_\u0018t)*5<\u0013I,\0\u0008÷åÿë±çÎÀÒ\u00AD§þ§°\u0082", ""),
				Decode ("üÖ§¡»¼Ì½\u0098\u0098\u008Bae`KPF@RL1%6)O)\u000C\u0002\u0014ëåá", "\u0089É\u00A0Ä")
			) {
				ExpandHorizontal = false,
				Highlighted = false,
				Flat = true,
				MinWidth = 24,
				MinHeight = 24,
				VerticalPlacement = WidgetPlacement.Center
			};
			box.PackEnd (menuButton);

			menuButton.Activated += ( object sender, EventArgs e ) => {
				Deselect ();
				Menu menu = CommandManager.ShowOptionsMenu (menuButton);
				// On Windows the button is highlighted while its menu is open and unhighlighted
				// when the menu's Closed event fires.
				if (OSInfo.IsWindows) {
					menuButton.Highlighted = true;
					menu.Closed += ( object menuSender, EventArgs menuArgs ) => {
						menuButton.Highlighted = false;
					};
				}
			};

			descriptionLabel = new ThemedLabel (
				Localizer.GetText (
					Decode (";ïìøôÅ\u0087àÅÛ£©¡¿\u008F\u008B\u008A\u0085ÓNijxNI]Rm6$?)\u0014", "Ã/\u0013yNwh"), 1, false
				)
			) {
				TextColor = ThemeColors.SecondaryText,
				TextAlignment = Alignment.Center,
				MarginLeft = EdgeMargin,
				MarginRight = EdgeMargin,
				Wrap = WrapMode.Word,
				HeightRequest = DescriptionHeight
			};
			descriptionLabel.Opacity = 0;
			PackStart (descriptionLabel);

			shortcutList = new ShortcutList ();

			VBox listBox = new VBox {
				MarginLeft = EdgeMargin,
				MarginRight = EdgeMargin,
				MarginBottom = EdgeMargin
			};
			listBox.BackgroundColor = ThemeColors.ListBackground;
			PackStart (listBox);

			scrollView = new ThemedScrollView {
				CanGetFocus = false
			};
			scrollView.Margin = 1;
			scrollView.Content = shortcutList;
			scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
			scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
			scrollView.HeightRequest = ListHeight;

			// Keeps the view from showing space below the content when the list shrinks, for
			// example after a collapse. If the content is 500 high and the visible rectangle is
			// 390 high with its bottom at 600, the view scrolls to y = 110.
			shortcutList.ContentHeightChanged += ( object sender, double contentHeight ) => {
				if (scrollView.VisibleRect.Bottom > contentHeight) {
					scrollView.ScrollToPoint (new Point (0, contentHeight - scrollView.VisibleRect.Height));
				}
			};

			listBox.PackStart (scrollView);
			PackStart (box);

			window.Closed += OnWindowClosed;
			// Populates the tree with every customizable command; an empty filter also collapses
			// all categories.
			Filter ("");
			WidthRequest = 1;
		}

		/// <summary>
		/// Builds the tree from scratch. Customizable commands are grouped by their localized
		/// category, categories are sorted by name, and commands within a category are sorted by
		/// title. A command is kept when the lower-cased, trimmed filter occurs in its category,
		/// title or description, so an empty filter keeps everything. Categories with no kept
		/// command are left out, and if none remain, a single message row is shown instead.
		/// </summary>
		public void Filter (string filter)
		{
			filter = filter.ToLower ().Trim ();

			Dictionary<string, List<AppCommand>> commandsByCategory = new Dictionary<string, List<AppCommand>> ();
			foreach (AppCommand command in CommandManager.Commands) {
				if (!command.IsCustomizable)
					continue;

				string category = GetCategoryName (command);
				if (!commandsByCategory.ContainsKey (category)) {
					commandsByCategory.Add (category, new List<AppCommand> { command });
				} else {
					commandsByCategory[category].Add (command);
				}
			}

			IOrderedEnumerable<KeyValuePair<string, List<AppCommand>>> sortedCategories = commandsByCategory.OrderBy (pair => pair.Key);

			itemsByCommand.Clear ();
			shortcutList.Clear ();

			int categoryCount = 0;
			foreach (KeyValuePair<string, List<AppCommand>> category in sortedCategories) {
				// Category rows have no command, which makes them bold header rows that cannot be
				// selected. They start expanded so that search hits are visible.
				ShortcutItem categoryItem = new ShortcutItem (this, shortcutList, category.Key, null) {
					Expanded = true
				};

				bool hasMatches = false;
				foreach (AppCommand command in category.Value.OrderBy (c => GetCommandTitle (c))) {
					if (category.Key.ToLower ().Contains (filter)
						|| GetCommandTitle (command).ToLower ().Contains (filter)
						|| GetCommandDescription (command).ToLower ().Contains (filter)) {
						ShortcutItem item = new ShortcutItem (this, shortcutList, GetCommandTitle (command), command);
						categoryItem.AddChild (item);
						hasMatches = true;
						itemsByCommand.Add (command, item);
					}
				}

				if (hasMatches) {
					shortcutList.AddItem (categoryItem);
					categoryCount++;
				}
			}

			if (categoryCount == 0) {
				string message = Localizer.GetText (
					Decode ("Âäõ÷ÍÎ\u009EçÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+B|YNEBWS 8\u00146\u0015\t\n6\u0013íþðññÏÃÓ", "\u00A0ë\u009E[!I\\Ìij¹\u001A"), 0, false
				);
				// The localized message receives the normalized (lower-cased, trimmed) filter as
				// its format argument.
				message = string.Format (message, filter);
				shortcutList.AddItem (new ShortcutItem (this, shortcutList, message, null));
			}

			if (filter.Length == 0) {
				shortcutList.CollapseAll ();
			}
		}

		public bool IsCapturing {
			get { return selectedItem != null; }
		}

		/// <summary>
		/// Passing null, or calling this from a category row, ends capture through Deselect.
		/// Otherwise the row is highlighted, key capture starts, the search field is suspended so
		/// it does not consume the keys, and the prompt and description become visible.
		/// </summary>
		void SelectItem (ShortcutItem item)
		{
			HideError ();

			if (selectedItem != null)
				selectedItem.IsSelected = false;

			selectedItem = item;

			if (selectedItem == null) {
				Deselect ();
				return;
			}

			selectedItem.IsSelected = true;

			// Subscribes only when the event has no handlers, so repeated selections do not add
			// OnKeyPressed more than once; Deselect removes it.
			if (CommandManager.KeyPressed == null)
				CommandManager.KeyPressed += OnKeyPressed;

			searchField.Suspended = true;

			if (selectedItem.Command.IsRebindable) {
				promptLabel.Text = Localizer.GetText (Decode ("", "D9ä¿/»Ï$ue´¬\u0091O\u0085£+"), 0, false);
			} else {
				promptLabel.Text = Localizer.GetText (Decode ("", "\nqÀåNU"), 0, false);
			}

			promptLabel.Opacity = 1;
			descriptionLabel.Opacity = 1;
			descriptionLabel.Text = GetCommandDescription (item.Command);
		}

		/// <summary>
		/// Handles the key pressed while a row is selected. Plain Escape cancels. On a command that
		/// cannot be rebound, any key shows an error. Plain Backspace or Delete removes the
		/// command's shortcuts. Any other combination goes through ValidateBinding: an accepted
		/// binding is applied and capture ends, while an error message or rejection leaves the row
		/// selected so the user can try again. Every path marks the event handled.
		/// </summary>
		void OnKeyPressed (object sender, KeyPressedEventArgs e)
		{
			if (selectedItem == null)
				return;

			if (e.Key.ConsoleKey == ConsoleKey.Escape && e.Modifiers == KeyboardKeyModifiers.None) {
				Deselect ();
				e.Handled = true;
				return;
			}

			if (!selectedItem.Command.IsRebindable) {
				ShowError (Localizer.GetText (Decode ("", ""), 0, false));
				e.Handled = true;
				return;
			}

			if (e.Key.ConsoleKey == ConsoleKey.Backspace || e.Key.ConsoleKey == ConsoleKey.Delete) {
				if (e.Modifiers == KeyboardKeyModifiers.None) {
					ClearBindings (GetSelectedCommand (), false);
					Deselect ();
					HideError ();
					e.Handled = true;
					return;
				}
			}

			ShortcutBinding binding = new ShortcutBinding (e.Modifiers, e.Key);
			HideError ();

			string result = ValidateBinding (binding);
			if (result != bindingAccepted && result != bindingRejected) {
				ShowError (result);
			} else if (result == bindingAccepted) {
				ApplyBinding (binding);
				Deselect ();
			}

			e.Handled = true;
		}

		/// <summary>
		/// Returns bindingAccepted, bindingRejected, or a localized error message. A key without
		/// modifiers is allowed only for F1–F15, and Shift plus a single letter or digit is
		/// refused. It then looks for another command that already uses the same key and modifiers.
		/// If that command can be rebound, the user is asked and may take the shortcut from it. If
		/// it cannot, an info dialog is shown and the binding is rejected.
		/// </summary>
		string ValidateBinding (ShortcutBinding binding)
		{
			if (binding.Modifiers == KeyboardKeyModifiers.None && !IsFunctionKey (binding.Key)) {
				return Localizer.GetText (
					Decode ("\u0008:;\r\u0007\u0008X-öîôüÒÂÀÖÙ°ä\u009A½¦\u0084\u0082\u0095\u0089gG~|v@DQI\u0015(\"97\u000B\u000B", "P+S}¶"), 0, false
				);
			}

			if (char.IsLetterOrDigit (binding.Key.ConfigurationString, 0)
				&& binding.Key.ConfigurationString.Length == 1
				&& binding.Modifiers == KeyboardKeyModifiers.Shift) {
				return Localizer.GetText (
					Decode ("LfwqKL\u001Ci2\"(0.\u0006\u0004\u0012\u001D\u000C¨ÆñâÀÆÑÅÚ\u0084¨·³\u0095\u0081\u0080\u0098\u009CiA|~HNFSO\u0013* 7\t\t\t", "E= e\u009F"), 0, false
				);
			}

			foreach (AppCommand command in CommandManager.Commands) {
				foreach (IInputBinding inputBinding in command.Bindings) {
					ShortcutBinding existing = inputBinding as ShortcutBinding;
					// Only shortcut-type bindings are compared, and the selected command's own
					// bindings are skipped, so re-entering its current shortcut is accepted.
					if (existing == null
						|| !ReferenceEquals (existing.Key, binding.Key)
						|| existing.Modifiers != binding.Modifiers
						|| command.Id == GetSelectedCommand ().Id)
						continue;

					if (command.IsRebindable) {
						string answer = MessageDialogs.Instance.Ask (
							Localizer.GetText (Decode ("", ""), 0, false),
							Localizer.GetText (
								Decode ("", "Çqø|+æS\u0081 iû[Än"),
								new string[] { GetCategoryName (command) + Decode ("\u009Eûì", "Hób \u0012ÒQ") + GetCommandTitle (command) }
							),
							new string[] {
								Localizer.GetText (Decode (":\nòùûõ\u008CûÕÇÒ¤¯¶", ":ã\u0082×Ûi¬G"), 0, false),
								Localizer.GetText (Decode ("vN6=?9p&\r\u001D\u0019ää", "\u0083JT\u0012·o-µ04"), 0, false)
							}
						);

						// If the user agrees, the other command's shortcuts are cleared before
						// returning accepted; any other answer falls through to the rejection
						// below.
						if (answer == Decode ("C}oJLW^", "VÅ\u0001ó¾ ~\u0097Á§")) {
							ClearBindings (command, true);
							return bindingAccepted;
						}
					} else {
						MessageDialogs.Instance.ShowInfo (
							Localizer.GetText (Decode ("z,-?5\u0006F$\u0013\u0004æäóëÄåÇÛØª¤¶«ñ²\u0084\u0080\u0097f", "E\u0018ltBç>&\u001E"), 0, false),
							Localizer.GetText (
								Decode ("", "æ,%\u0018\u00ADfÜ\u008C«"),
								new string[] { GetCategoryName (command) + Decode ("ª¯¸", "¿Þ\ná\u001BòTM&") + GetCommandTitle (command) }
							)
						);
					}

					return bindingRejected;
				}
			}

			return bindingAccepted;
		}

		/// <summary>
		/// Replaces the selected command's bindings with a copy of the captured binding. It then
		/// rebuilds and saves the global bindings, repaints the row and marks it as the last
		/// changed row.
		/// </summary>
		void ApplyBinding (ShortcutBinding binding)
		{
			AppCommand command = selectedItem.Command;

			foreach (IInputBinding existing in command.Bindings.ToArray ()) {
				if (binding != null)
					command.Bindings.Remove (existing);
			}

			ShortcutBinding newBinding = new ShortcutBinding (binding.Modifiers, binding.Key);
			command.Bindings.Add (newBinding);

			CommandManager.RebuildBindings ();
			CommandManager.SaveBindings ();

			selectedItem.UpdateShortcut (command);
			lastChangedItem = selectedItem;
		}

		/// <summary>
		/// Removes only ShortcutBinding entries, so other kinds of input binding remain. When
		/// useGivenCommand is false, it acts on the selected command and repaints its row. When
		/// true, it acts on the given command and repaints that command's row only if the current
		/// filter shows it.
		/// </summary>
		void ClearBindings (AppCommand command, bool useGivenCommand)
		{
			AppCommand target;
			if (useGivenCommand) {
				target = command;
			} else {
				target = GetSelectedCommand ();
			}

			foreach (IInputBinding existing in target.Bindings.ToArray ()) {
				if (existing is ShortcutBinding)
					target.Bindings.Remove (existing);
			}

			CommandManager.RebuildBindings ();
			CommandManager.SaveBindings ();

			if (useGivenCommand) {
				if (itemsByCommand.ContainsKey (target))
					itemsByCommand[target].UpdateShortcut (target);
			} else {
				selectedItem.UpdateShortcut (target);
			}
		}

		/// <summary>
		/// Ends capture: it unhighlights the row, unsubscribes from key presses, hides the prompt,
		/// description and error, and reenables the search field. It is safe to call when nothing
		/// is selected.
		/// </summary>
		public void Deselect ()
		{
			if (selectedItem != null)
				selectedItem.IsSelected = false;

			selectedItem = null;
			CommandManager.KeyPressed -= OnKeyPressed;

			promptLabel.Opacity = 0;
			descriptionLabel.Opacity = 0;
			HideError ();
			searchField.Suspended = false;
		}

		void ShowError (string message)
		{
			errorLabel.Text = message;
			errorLabel.Opacity = 1;
		}

		void HideError ()
		{
			errorLabel.Opacity = 0;
		}

		/// <summary>
		/// Builds the display text with modifiers in the fixed order Alt, Shift, Command, Control,
		/// each followed by Separator. On a Mac, most keys are shown by their menu character.
		/// Function keys, Home, End, PageUp, PageDown and Space use ConfigurationString, as every
		/// key does on other systems. For example, Shift+Control with a key whose
		/// ConfigurationString is "K" gives ShiftSymbol, Separator, ControlSymbol, Separator, "K".
		/// </summary>
		public static string FormatBinding (ShortcutBinding binding)
		{
			if (binding == null)
				return "";

			string text = "";

			if (binding.Modifiers.HasFlag (KeyboardKeyModifiers.Alt))
				text = text + AltSymbol + Separator;

			if (binding.Modifiers.HasFlag (KeyboardKeyModifiers.Shift))
				text = text + ShiftSymbol + Separator;

			if (binding.Modifiers.HasFlag (KeyboardKeyModifiers.Command))
				text = text + CommandSymbol + Separator;

			if (binding.Modifiers.HasFlag (KeyboardKeyModifiers.Control))
				text = text + ControlSymbol + Separator;

			if (OSInfo.IsMac && HasMacSymbol (binding.Key))
				return text + binding.Key.MacMenuCharacter.ToString ();

			return text + binding.Key.ConfigurationString;
		}

		void OnWindowClosed (object sender, EventArgs e)
		{
			Deselect ();
			instance = null;
		}

		/// <summary>
		/// The category is the part of the command Id before the first dot, so an Id of "edit.copy"
		/// gives "edit". That part is appended to a fixed prefix and looked up as a localization
		/// key.
		/// </summary>
		public static string GetCategoryName (AppCommand command)
		{
			string[] parts = command.Id.Split (new char[] { '.' }, 2);
			return Localizer.GetText (Decode ("mZQ.+?<\u000C\u0003\u000E\0\u0012íç¾", "") + parts[0], 0, false);
		}

		/// <summary>
		/// Looks up the localized text at index 0 of the command's TitleKey and removes six fixed
		/// substrings from it.
		/// </summary>
		public static string GetCommandTitle (AppCommand command)
		{
			return Localizer.GetText (command.TitleKey, 0, false)
				.Replace (Decode ("OT\u0006´ö°¹", ""), "")
				.Replace (Decode ("G\u0015E\u0001£", ""), "")
				.Replace (Decode ("éò¬î\u0098Î", "Ûæ5Ñ\u001E\u0006"), "")
				.Replace (Decode ("\u0016Ft6", "\u008FÐ¬)8û\u009A\u00119>väA"), "")
				.Replace (Decode ("\u009AÄö°öû", "¶¦\u0004W¹ HÈ\u009B"), "")
				.Replace (Decode ("\u0019Y\rW", "\u009Eä\u001EÀ!@:Y' "), "");
		}

		/// <summary>
		/// Reads index 1 of the same TitleKey that GetCommandTitle uses, then removes its own six
		/// fixed substrings.
		/// </summary>
		public static string GetCommandDescription (AppCommand command)
		{
			return Localizer.GetText (command.TitleKey, 1, false)
				.Replace (Decode ("ÂË\u008BÇ\u0083$-", "k\u0085GªeR"), "")
				.Replace (Decode ("µç\u0093×\u0091", "÷TF\u0003ÆÙöê"), "")
				.Replace (Decode ("ÃÈ\u008AÈ}%", ""), "")
				.Replace (Decode ("9[\u0017S", ""), "")
				.Replace (Decode ("y\u0019Y\rU^", "e%åêÖÍ¨)Çx"), "")
				.Replace (Decode ("ï«ß\u0089", "aq¶\u000B"), "");
		}

		/// <summary>
		/// Reads the first four characters of key and sums them into a seed. Each character of text
		/// is XORed with (seed + i * 7) % 255; the modulo is applied before the XOR. For example,
		/// with a seed of 100, the character at i = 2 is XORed with 114.
		/// </summary>
		static string Decode (string text, string key)
		{
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}

		static bool IsFunctionKey (KeyboardKey key)
		{
			return key.ConsoleKey == ConsoleKey.F1
				|| key.ConsoleKey == ConsoleKey.F2
				|| key.ConsoleKey == ConsoleKey.F3
				|| key.ConsoleKey == ConsoleKey.F4
				|| key.ConsoleKey == ConsoleKey.F5
				|| key.ConsoleKey == ConsoleKey.F6
				|| key.ConsoleKey == ConsoleKey.F7
				|| key.ConsoleKey == ConsoleKey.F8
				|| key.ConsoleKey == ConsoleKey.F9
				|| key.ConsoleKey == ConsoleKey.F10
				|| key.ConsoleKey == ConsoleKey.F11
				|| key.ConsoleKey == ConsoleKey.F12
				|| key.ConsoleKey == ConsoleKey.F13
				|| key.ConsoleKey == ConsoleKey.F14
				|| key.ConsoleKey == ConsoleKey.F15;
		}

		/// <summary>
		/// Lists the keys that FormatBinding writes by name instead of by a Mac menu character.
		/// </summary>
		static bool HasMacSymbol (KeyboardKey key)
		{
			return !IsFunctionKey (key)
				&& key.ConsoleKey != ConsoleKey.Home
				&& key.ConsoleKey != ConsoleKey.End
				&& key.ConsoleKey != ConsoleKey.PageDown
				&& key.ConsoleKey != ConsoleKey.PageUp
				&& key.ConsoleKey != ConsoleKey.Spacebar;
		}

		/// <summary>
		/// Refilters the open panel with an empty filter so that changes made elsewhere appear; it
		/// does nothing when no panel is open.
		/// </summary>
		public static void RefreshInstance ()
		{
			if (instance != null)
				instance.Filter ("");
		}

		AppCommand GetSelectedCommand ()
		{
			if (selectedItem == null)
				return null;

			return selectedItem.Command;
		}

		/// <summary>
		/// Focuses the search field after a 200 ms delay instead of at once.
		/// </summary>
		public void FocusSearch ()
		{
			UiTimer.Schedule (200, () => {
				searchField.SetFocus ();
				return false;
			});
		}

		static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger (
			Decode ("¹\u009C\u009EAxpqq\u0008iQH)=?'p.\t\n\u0018îéýòÎÌÄÀÍ£²º¦\u009F\u008C\u0084\u0085\u008Aok", "\rµ|®²ÚTÕ")
		);

		static readonly string CommandSymbol = OSInfo.IsMac ? '⌘'.ToString () : Decode ("i\\\\", "ÙÌ'\\ÐG\u0090");
		static readonly string AltSymbol = OSInfo.IsMac ? '⌥'.ToString () : Decode ("\u001E\n\u0019", "«\u0093§x|,\u0097Z¥>cm");
		static readonly string ShiftSymbol = OSInfo.IsMac ? '⇧'.ToString () : Decode ("NLBTM", "\u000F´\rL");
		static readonly string ControlSymbol = OSInfo.IsMac ? '⌃'.ToString () : Decode ("ÓãìÉ", ">e\u0082j»l\u0097È");
		static readonly string Separator = OSInfo.IsMac ? "" : Decode ("Ï", "");
		/// <summary>
		/// The width of the right-hand shortcut column, measured back from each row's right edge in
		/// DrawContent.
		/// </summary>
		static readonly int ShortcutColumnWidth = OSInfo.IsMac ? 110 : 170;

		/// <summary>
		/// A tree row for a command or, when Command is null, for a category header or the no-match
		/// message. The row caches its formatted shortcut text and reads the panel's
		/// lastChangedItem while drawing.
		/// </summary>
		class ShortcutItem : TreeListItem
		{
			string text;
			string shortcutText;
			AppCommand command;
			bool isSelected;
			ShortcutEditorPanel panel;

			public AppCommand Command {
				get { return command; }
			}

			/// <summary>
			/// Repaints only when the value actually changes.
			/// </summary>
			public bool IsSelected {
				get { return isSelected; }
				set {
					if (isSelected == value)
						return;

					isSelected = value;
					ListCanvas.QueueDraw ();
				}
			}

			public ShortcutItem (ShortcutEditorPanel panel, ShortcutList list, string text, AppCommand command)
				: base (list, 20, 20)
			{
				this.panel = panel;
				this.text = text;
				this.command = command;
				UpdateShortcut (this.command);
			}

			/// <summary>
			/// Shows the first ShortcutBinding among the command's bindings, or nothing if it has
			/// none; it does nothing for rows without a command.
			/// </summary>
			public void UpdateShortcut (AppCommand command)
			{
				if (command == null)
					return;

				ShortcutBinding binding = null;
				foreach (IInputBinding inputBinding in command.Bindings) {
					if (inputBinding is ShortcutBinding) {
						binding = inputBinding as ShortcutBinding;
						break;
					}
				}

				if (binding != null) {
					shortcutText = ShortcutEditorPanel.FormatBinding (binding);
				} else {
					shortcutText = null;
				}

				ListCanvas.QueueDraw ();
			}

			/// <summary>
			/// Fills selected command rows with the accent colour, or outlines the last changed row
			/// at 30% alpha inset by one pixel. It draws the title vertically centred, in bold for
			/// rows without a command. It then draws a divider at the shortcut column and the
			/// shortcut text, which is dimmed for commands that cannot be rebound.
			/// </summary>
			public override void DrawContent (Context ctx, Rectangle bounds, bool isHovered)
			{
				bool highlighted = IsSelected && command != null;
				bool lastChanged = !highlighted && panel.lastChangedItem == this;

				if (highlighted) {
					ctx.Rectangle (new Rectangle (0, bounds.Y, bounds.Right, bounds.Height));
					ctx.SetColor (ThemeColors.Accent);
					ctx.Fill ();
				}

				if (lastChanged) {
					ctx.Rectangle (new Rectangle (1, bounds.Y + 1, bounds.Right - 2, bounds.Height - 2));
					ctx.SetColor (ThemeColors.Accent.WithAlpha (0.3));
					ctx.Stroke ();
				}

				using (TextLayout layout = new TextLayout (ListCanvas)) {
					layout.Text = text;
					if (command == null)
						layout.Font = layout.Font.WithWeight (FontWeight.Bold);

					ctx.SetColor (highlighted ? ThemeColors.SelectedText : ThemeColors.Text);
					double height = layout.GetSize ().Height;
					layout.Height = height;
					ctx.DrawTextLayout (layout, bounds.X, bounds.Y + (bounds.Height - height) / 2);
				}

				bounds.X = bounds.Right - ShortcutEditorPanel.ShortcutColumnWidth;
				bounds.Width = ShortcutEditorPanel.ShortcutColumnWidth;

				ctx.MoveTo (bounds.Left, bounds.Top);
				ctx.LineTo (bounds.Left, bounds.Bottom);
				ctx.SetColor (ThemeColors.SecondaryText);
				ctx.Stroke ();

				if (command != null && shortcutText != null) {
					if (command.IsRebindable) {
						ctx.SetColor (highlighted ? ThemeColors.SelectedShortcutText : ThemeColors.Text);
					} else {
						ctx.SetColor (ThemeColors.SecondaryText);
					}
					DrawingHelper.DrawShortcut (ctx, ListCanvas, bounds, shortcutText, 14);
				}
			}

			/// <summary>
			/// Clicking a command row starts capture for it, and clicking a header or message row
			/// ends any capture.
			/// </summary>
			public override void OnClicked ()
			{
				base.OnClicked ();

				if (command != null) {
					panel.SelectItem (this);
					return;
				}

				panel.SelectItem (null);
			}
		}
	}
}
