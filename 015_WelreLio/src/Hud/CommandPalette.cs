using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Controls;
using WelreLio.Common;
using WelreLio.Core.Logging;
using WelreLio.Hud.Actions;
using WelreLio.Hud.Controls;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Hud {
	/// <summary>
	/// Represents the command palette, in which users can search for commands asynchronously and trigger them.
	/// </summary>
	public class CommandPalette : VBox {
		/// <summary>
		/// The instance you should use.
		/// 
		/// The Command Palette is a Singleton because you can't have two of those at the same time.
		/// </summary>
		private static CommandPalette _instance; // Singleton

		/// <summary>
		/// The height of the scroll view showing the items.
		/// </summary>
		private const int ScrollViewHeight = 390;

		/// <summary>
		/// The height of the subtitle label.
		/// </summary>
		private const int SubtitleHeight = 40;

		/// <summary>
		/// The margin around the content.
		/// </summary>
		private const double ContentMargin = 15d;

		/// <summary>
		/// The item waiting for a key combination to be assigned to its command.
		/// </summary>
		private CommandPalette.PaletteItem _recordingItem;

		/// <summary>
		/// The item to which a key combination was assigned last.
		/// </summary>
		private CommandPalette.PaletteItem _lastAssignedItem;
		
		/// <summary>
		/// The <see cref="ItemsArea"/> showing a list of actions that users can trigger.
		/// </summary>
		private ItemsArea _itemsArea;

		/// <summary>
		/// The scroll view containing the <see cref="ItemsArea"/>
		/// </summary>
		private ScrollView _scrollView;

		/// <summary>
		/// The label asking the user to press a key combination while we're waiting for one.
		/// </summary>
		private Label _promptLabel;

		/// <summary>
		/// The label showing why a key combination can't be assigned.
		/// </summary>
		private Label _messageLabel;
		
		/// <summary>
		/// The label showing the path of the action waiting for a key combination.
		/// </summary>
		private Label _subtitleLabel;

		/// <summary>
		/// The button used to expand all groups.
		/// </summary>
		private Button _expandAllButton;
		
		/// <summary>
		/// The button used to collapse all groups.
		/// </summary>
		private Button _collapseAllButton;

		/// <summary>
		/// The field in which users type their query.
		/// </summary>
		private WelreLio.Hud.Controls.SearchField _searchField;
		
		/// <summary>
		/// The result telling that the key combination can be assigned.
		/// </summary>
		private string _okResult = DecodeString("0\u0002\u001E\n\u000BåøàÒÑÿÑÛ×¡", "ýi\u0016åå¤æ¹°V");
		
		/// <summary>
		/// The result telling that the key combination is used by another command.
		/// </summary>
		private string _conflictResult = DecodeString("", "1,3\u0091Äâ'E\u0006]");
		
		/// <summary>
		/// HUD's ItemsArea per Action. Allows us to quickly find them.
		/// </summary>
		private readonly Dictionary<HudAction, PaletteItem> _itemsByAction = new Dictionary<HudAction, PaletteItem>();

		/// <summary>
		/// Initializes an instance of the command palette.
		/// </summary>
		public CommandPalette(HudWindow window) {
			_instance = this;
			
			// Prompt and message
			_promptLabel = new HudLabel {
				TextColor = HudColors.Accent,
				TextAlignment = Alignment.Center,
				MarginTop = ContentMargin
			};
			PackStart(_promptLabel);
			_promptLabel.Opacity = 0;
			
			_messageLabel = new HudLabel("") {
				TextColor = HudColors.Warning,
				TextAlignment = Alignment.Center
			};
			PackStart(_messageLabel);
			_messageLabel.Opacity = 0;

			// Toolbar buttons
			var toolbar = new HBox {
				MarginLeft = ContentMargin,
				MarginRight = ContentMargin
			};

			_expandAllButton = new HudButton(Localizer.GetText(DecodeString("", "hì·¾_ÜE;Éj"), 0, false)) {
				VerticalPlacement = WidgetPlacement.Center
			};
			_expandAllButton.Clicked += (sender, e) => {
				CancelRecording();
				_itemsArea.ExpandAll();
				return;
			};

			_collapseAllButton = new HudButton(Localizer.GetText(DecodeString("ßËÈÜØÙë\u009C¡¿\u0087\u008D\u009D\u0093\u0093fi`4bGCZ\\487\u0018\u000C\u000B", "ýÔ¬\u001CmÈ\u001Agöoò"), 0, false)) {
				VerticalPlacement = WidgetPlacement.Center
			};
			_collapseAllButton.Clicked += (sender, e) => {
				CancelRecording();
				_itemsArea.CollapseAll();
				return;
			};

			// Search field
			_searchField = new WelreLio.Hud.Controls.SearchField(FieldStyle.Normal, true, false, true) {
				WidthRequest = 200,
				VerticalPlacement = WidgetPlacement.Center,
				PlaceholderText = Localizer.GetText(DecodeString("\u000B?<\u0008\u0004\u0015WÐõëóùÑÏßÛÚµã\u0087¾\u0083\u009B\u0093\u009F½i`yzLMC", "\u008D]Ù\u008AdA"), 0, false), MarginRight = ContentMargin
			};
			_searchField.FieldClicked += (sender, e) => {
				CancelRecording();
				_searchField.SetFocus();
				return;
			};

			int pendingSearches = 0;
			_searchField.TextChanged += (sender, e) => {
				var scheduled = ++pendingSearches;
				UiTimer.Schedule(500, () => {
					var remaining = --pendingSearches;
					if(pendingSearches == 0) {
						try {
							Search(_searchField.Text);
						}
						catch(ObjectDisposedException) {
							/*Don't triggger if the window is closed*/
						}
					}
					return false;
				});
				return;
			};
			toolbar.PackStart(_searchField);
			toolbar.PackStart(_expandAllButton);
			toolbar.PackStart(_collapseAllButton);
			
			// Menu button
			var menuButton = new IconButton(DecodeString("ÉÌÎðË¡®\u00A0û\u0098\u0086\u0099\u009A\u008Cow \\qBMTK\u0011\u00048 /\r\u0007\u0003Y?æøúõÏ\u0086ßØÚ", "\u001B /3)\u0085;rÊ\u0006Ý"), DecodeString("\u0004./93\u0004D%\u0010\u0010óêüïòÛßÇÛ·¸º¿\u0092Æ®\u0095\u0089lc}i", "A\u0014B¨¿©Ì£")) {
				ExpandHorizontal = false,
				IsPressed = false,
				IsFlat = true,
				MinWidth = 24,
				MinHeight = 24,
				VerticalPlacement = WidgetPlacement.Center,
			};
			toolbar.PackEnd(menuButton);
			menuButton.Activated += (sender, e) => {
				CancelRecording();
				var menu = ActionManager.ShowMenu(menuButton);
				if(Platform.IsWindows) {
					menuButton.IsPressed = true;
					menu.Closed += (menuSender, menuArgs) => {
						menuButton.IsPressed = false;
					};
				}
				return;
			};
			
			// Subtitle
			_subtitleLabel = new HudLabel(Localizer.GetText(DecodeString("$\u000E\u000F\u0019\u0013ä¤ÁêúÀÈÆÞ¬ªµ¤ð®\u0089\u008A\u0098mhbsNWC^J5", "O3\u0099D\u009FÊ"), 1, false)) {
				TextColor = HudColors.Muted,
				TextAlignment = Alignment.Center,
				MarginLeft = ContentMargin,
				MarginRight = ContentMargin,
				Wrap = WrapMode.Word,
				HeightRequest = SubtitleHeight
			};
			_subtitleLabel.Opacity = 0;
			PackStart(_subtitleLabel);
			
			// Items
			_itemsArea = new ItemsArea();
			var itemsBox = new VBox {
				MarginLeft = ContentMargin,
				MarginRight = ContentMargin,
				MarginBottom = ContentMargin
			};
			itemsBox.BackgroundColor = HudColors.ListBackground;
			PackStart(itemsBox);
			_scrollView = new HudScrollView {
				CanGetFocus = false,
			};
			_scrollView.Margin = 1;
			_scrollView.Content = _itemsArea;
			_scrollView.HorizontalScrollPolicy = ScrollPolicy.Never;
			_scrollView.VerticalScrollPolicy = ScrollPolicy.Always;
			_scrollView.HeightRequest = ScrollViewHeight;

			_itemsArea.SelectionMoved += (sender, y) => {
				if(_scrollView.VisibleRect.Bottom > y)
					_scrollView.ScrollToPoint(new Point(0, y - _scrollView.VisibleRect.Height));
				return;
			};

			itemsBox.PackStart(_scrollView);

			PackStart(toolbar);
			window.Closed += OnWindowClosed;
			Search("");
			WidthRequest = 1;
		}

		/// <summary>
		/// Triggers a search.
		/// </summary>
		/// <param name="query">The query</param>
		public void Search(string query) {
			query = query.ToLower().Trim();
			var actionsByGroup = new Dictionary<string, List<HudAction>>();
			foreach(var item in ActionManager.Actions) {
				if(item.IsVisible) {
					var groupName = GetGroupName(item);
					if(!actionsByGroup.ContainsKey(groupName)) {
						actionsByGroup.Add(groupName, new List<HudAction> { item });
					}
					else {
						actionsByGroup[groupName].Add(item);
					}
				}
			}
			var groups = actionsByGroup.OrderBy(pair => pair.Key);
			_itemsByAction.Clear();
			_itemsArea.Clear();
			var groupCount = 0;
			foreach(var group in groups) {
				var groupItem = new PaletteItem(this, _itemsArea, group.Key, null) {
					IsGroup = true //Is group
				};
				var hasMatches = false;
				foreach(var action in group.Value.OrderBy(candidate => GetTitle(candidate))) {
					if(group.Key.ToLower().Contains(query) ||
							GetTitle(action).ToLower().Contains(query) || GetPath(action).ToLower().Contains(query)) {
						var actionItem = new PaletteItem(this, _itemsArea, GetTitle(action), action);
						groupItem.AddChild(actionItem);
						hasMatches = true;
						_itemsByAction.Add(action, actionItem);
					}
				}
				if(hasMatches) {
					_itemsArea.AddItem(groupItem);
					groupCount++;
				}
			}

			if(groupCount == 0) {
				var message = Localizer.GetText(DecodeString("bDUW-.~\u0007,\0\n\u0016\u0008äæìóî\u008AåÝú¯ª£´²\u0087\u0099·\u0097uijVsM^PQQ/#3", ""), 0, false);
				message = string.Format(message, query);
				var messageItem = new PaletteItem(this, _itemsArea, message, null);
				_itemsArea.AddItem(messageItem);
			}

			if(query.Length == 0)
				_itemsArea.CollapseAll();
		}
		
		/// <summary>
		/// Gets if the CP is waiting for a key combination to assign to a command.
		/// </summary>
		public bool IsRecording => _recordingItem != null;

		/// <summary>
		/// Starts waiting for a key combination to assign to the item's command.
		/// </summary>
		private void BeginRecording(CommandPalette.PaletteItem item) {
			HideMessage();
			if(_recordingItem != null)
				_recordingItem.IsRecording = false;
			_recordingItem = item;
			if(_recordingItem != null) {
				_recordingItem.IsRecording = true;
				if(ActionManager.KeyDown == null)
					ActionManager.KeyDown += OnRecordingKeyDown;

				_searchField.IsCapturingKeys = true;
				if(_recordingItem.Action.IsCustomizable)
					_promptLabel.Text = Localizer.GetText(DecodeString("ÕñþÊÂÓ\u0095\u0092»µ±»\u0097\u0089\u009D\u0099gz>\\{\\N\\[3,\u001F$2\t\u001B\u0006", "NF)Ó4"), 0, false);
				else
					_promptLabel.Text = Localizer.GetText(DecodeString("7\u0013àäàñ³ôÙ×ß¥µ«»¿\u0086\u0099ß³e~lz}QNbPP497.\u0016*\u0011\u0019\u0010êøÑÿâÀÎØÚ¡¯", "Éi8\u0008\u00991UÊ\u0092b÷<ê"), 0, false);
				_promptLabel.Opacity = 1;

				_subtitleLabel.Opacity = 1;
				_subtitleLabel.Text = GetPath(item.Action);
			}
			else {
				CancelRecording();
			}
		}

		/// <summary>
		/// Triggered when the key is down and we are waiting for some strokes to assign the command.
		/// </summary>
		private void OnRecordingKeyDown(object sender, HudKeyEventArgs e) {
			if(_recordingItem == null)
				return;
			if(e.Key.ConsoleKey == ConsoleKey.Escape &&
				e.Modifiers == KeyboardKeyModifiers.None) {
				CancelRecording();
				e.Handled = true;
				return;
			}
			if(!_recordingItem.Action.IsCustomizable) {
				ShowMessage(Localizer.GetText(DecodeString("Âäõ÷ÍÎ\u009EçÌ\u00A0ª¶¨\u0084\u0086\u008C\u0093\u008E+GvcCGNDY\u0017#=+\u0014\u0004\u001B\u0001?âäÿ÷ëäÈ÷Ó£§·²º", ""), 0, false));
				e.Handled = true;
				return;
			}
			if(e.Key.ConsoleKey == ConsoleKey.Backspace ||
				e.Key.ConsoleKey == ConsoleKey.Delete) {
				if(e.Modifiers == KeyboardKeyModifiers.None) {
					RemoveShortcuts(GetRecordingAction(), false);
					CancelRecording();
					HideMessage();
					e.Handled = true;
					return;
				}
			}
			var binding = new KeyBinding(e.Modifiers, e.Key);
			HideMessage();
			var result = CheckShortcut(binding);
			if(result != _okResult && result != _conflictResult)
				ShowMessage(result);
			else if(result == _okResult) {
				AssignShortcut(binding);

				CancelRecording();
			}
			e.Handled = true;
		}

		/// <summary>
		/// Checks whether the key combination can be assigned. Returns a message to show when it can't,
		/// otherwise the result telling whether it can be assigned or is used by another command.
		/// </summary>
		private string CheckShortcut(KeyBinding binding) {
			if(binding.Modifiers == KeyboardKeyModifiers.None) {
				if(!IsFunctionKey(binding.Key)) {
					return Localizer.GetText(DecodeString("", "üé£Ù\u009D"), 0, false);
				}
			}
			if(char.IsLetterOrDigit(binding.Key.ConfigurationString[0]) &&
				binding.Key.ConfigurationString.Length == 1 && binding.Modifiers == KeyboardKeyModifiers.Shift)
				return Localizer.GetText(DecodeString("", "\u0010Y¯\u0001#FaÍFe\ró)£"), 0, false);//If its a character and we're just adding Shift - we know it's not a shortcut.
			
			foreach(var action in ActionManager.Actions) {
				foreach(var inputBinding in action.Bindings) {
					var keyBinding = inputBinding as KeyBinding;
					if(keyBinding != null && keyBinding.Key == binding.Key &&
						keyBinding.Modifiers == binding.Modifiers && action.Id != GetRecordingAction().Id) {
						if(action.IsCustomizable) {
							if(MessageDialogs.Current.Ask(Localizer.GetText(DecodeString("µ\u0091akar2hOHZP'?0\u0019\u000B\u0007\u0014\u001E\u0010âÿ½ÎÈÜÃÓ", "óoW7âµ\u00121\u009CT\u0089\u000BF\u00ADIì\u009C"), 0, false), Localizer.GetText(DecodeString("¥\u0081\u008E\u009A\u0092b\"ChDNJDX*(7*N,\u000B\u000C\u001EìëãüÝÏÃÐÒ¬®\u0099¹\u008B\u0096\u0089¤\u009Bpgyyy", "N[Öa\u0090®É"), new string[] {
								GetGroupName(action) + DecodeString("ùÞÇ", "å\u0088±¹sx\u0010") + GetTitle(action)
							}), new string[] { Localizer.GetText(DecodeString("", "]\u001AðãÌãw"), 0, false), Localizer.GetText(DecodeString("PlTSA[\u0012\0+?;:\n", "5÷A£"), 0, false)}) == DecodeString("\u0017)#6\0\u000B\n", "")) {
								RemoveShortcuts(action, true);
								return _okResult;
							}
						}
						else {
							MessageDialogs.Current.ShowInfo(Localizer.GetText(DecodeString("", "\u00169;ÉÛõ&qx\u0086O\u00906À%"), 0, false), Localizer.GetText(DecodeString("", ""), new string[] {
								GetGroupName(action) + DecodeString("5\"\u0003", "±Ä\u008C\u0012q<ãë") + GetTitle(action)
							}));
						}
						return _conflictResult;
					}
				}
			}
			return _okResult;
		}

		/// <summary>
		/// Assign the command.
		/// </summary>
		private void AssignShortcut(KeyBinding binding) {
			var action = _recordingItem.Action;
			foreach(var existingBinding in action.Bindings.ToArray()) {
				if(binding != null)
					action.Bindings.Remove(existingBinding);
			}
			var newBinding = new KeyBinding(binding.Modifiers, binding.Key);
			action.Bindings.Add(newBinding);
			ActionManager.SaveBindings();
			ActionManager.RebuildBindings();
			_recordingItem.UpdateShortcut(action);
			_lastAssignedItem = _recordingItem;
		}

		private static string DecodeString(string text, string key) {
			var seed =(char)(key[0]+key[1]+key[2]+key[3]);
				var chars=text.ToCharArray();
				for(var index= 0; index<chars.Length; index++)
				chars[index]=(char)(chars[index] ^((seed + index * 7) % 255));
				return new string(chars);
		}/// <summary>
		/// Removes the key combinations of a command.
		/// </summary>
		/// <param name="action">The action to unassign.</param>
		/// <param name="useGivenAction">Unassign the given action (true), or the one waiting for a key combination (false)</param>
		private void RemoveShortcuts(HudAction action, bool useGivenAction) {
			HudAction target;
			if(useGivenAction)
				target = action;
			else
				target = GetRecordingAction();

			foreach(var inputBinding in target.Bindings.ToArray()) {
				if(inputBinding is KeyBinding)
					target.Bindings.Remove(inputBinding);
			}
			ActionManager.SaveBindings();
			ActionManager.RebuildBindings();

			if(useGivenAction) {
				if(_itemsByAction.ContainsKey(target))
					_itemsByAction[target].UpdateShortcut(target);
			}
			else
				_recordingItem.UpdateShortcut(target);
		}

		/// <summary>
		/// Stops waiting for a key combination and hides the prompt.
		/// </summary>
		public void CancelRecording() {
			if(_recordingItem != null)
				_recordingItem.IsRecording = false;
			_recordingItem = null;
			ActionManager.KeyDown -= OnRecordingKeyDown;
			_promptLabel.Opacity = 0;
			_subtitleLabel.Opacity = 0;
			HideMessage();
			_searchField.IsCapturingKeys = false;
		}

		private void ShowMessage(string message) {
			_messageLabel.Text = message;
			_messageLabel.Opacity = 1;
		}
		private void HideMessage() {
			_messageLabel.Opacity = 0;
		}
		/// <summary>
		/// Gets the text showing the key combination.
		/// </summary>
		/// <param name="binding">The key combination.</param>
		public static string GetShortcutText(KeyBinding binding) {
			if(binding == null)
				return "";
			var text = "";
			if(binding.Modifiers.HasFlag(KeyboardKeyModifiers.Alt))
				text += OptionSymbol + SymbolSeparator;
			if(binding.Modifiers.HasFlag(KeyboardKeyModifiers.Shift))
				text += ShiftSymbol + SymbolSeparator;
			if(binding.Modifiers.HasFlag(KeyboardKeyModifiers.Command))
				text += CommandSymbol + SymbolSeparator;
			if(binding.Modifiers.HasFlag(KeyboardKeyModifiers.Control))
				text += ControlSymbol + SymbolSeparator;
			return text + (Platform.IsMac && UsesMacMenuCharacter(binding.Key) ? new string(new[] { binding.Key.MacMenuCharacter }) : binding.Key.ConfigurationString);
		}
		
		#region Widget Event Handling
		private void OnWindowClosed(object sender, System.EventArgs e) {
			CancelRecording();
			_instance = null;
		}
		#endregion
		/// <summary>
		/// Gets the localized name of the group the action belongs to.
		/// </summary>
		public static string GetGroupName(HudAction action) {
			var parts = action.Id.Split('.', 2);
			return Localizer.GetText(DecodeString("", "dõ´¾Ä\u0092ªSb") + parts[0], 0, false);
		}
		/// <summary>
		/// Gets the localized title of the action, without its markup.
		/// </summary>
		/// <param name="action">The command</param>
		public static string GetTitle(HudAction action) {
			return Localizer.GetText(action.NameKey, 0, false).Replace(DecodeString("ÉÒ\u008CÎ{/4", ""), "").Replace(DecodeString("}\u001F[\u000FY", "ð÷å\u008EàÅ8"), "").Replace(DecodeString("Ü&p\"d\u0002", "åûù!æûñË\u000B\u009D[\u001F¥.ãÐ"), "").Replace(DecodeString("êªè¢", "öC·Øúö"), "").Replace(DecodeString("(j(b\u0004\r", "¯{V\u0088\u001Ba.É \u0006"), "").Replace(DecodeString("\u00A0Ò\u0094Ð", "ÉÇóV\u007F\u00A0C>>Ä"), "");
		}
		/// <summary>
		/// Gets the sentence containing the path.
		/// </summary>
		public static string GetPath(HudAction action) {
			return Localizer.GetText(action.NameKey, 1, false).Replace(DecodeString("", "ã\\Q\tð\u0014m"), "").Replace(DecodeString(";Y\u0019M\u0017", "éowJa"), "").Replace(DecodeString("ÓØy9m5", "ù½\u000C0p&h4à"), "").Replace(DecodeString("/m-Y", "Jà\u0015Îë ³º%\u0008Ì+"), "").Replace(DecodeString("ò¬î\u0098ÎÓ", "p\"º\u0083®>\u0087"), "").Replace(DecodeString("æ\u0094Ö\u0092", "½i[\u001B¿\u0080\u001A>J"), "");
		}
		/// <summary>
		/// Determines if the key you've pressed is a function key.
		/// </summary>
		private static bool IsFunctionKey(KeyboardKey key) {
			return key.ConsoleKey == ConsoleKey.F1 ||
					key.ConsoleKey == ConsoleKey.F2 ||
					key.ConsoleKey == ConsoleKey.F3 ||
					key.ConsoleKey == ConsoleKey.F4 ||
					key.ConsoleKey == ConsoleKey.F5 ||
					key.ConsoleKey == ConsoleKey.F6 ||
					key.ConsoleKey == ConsoleKey.F7 ||
					key.ConsoleKey == ConsoleKey.F8 ||
					key.ConsoleKey == ConsoleKey.F9 ||
					key.ConsoleKey == ConsoleKey.F10 ||
					key.ConsoleKey == ConsoleKey.F11 ||
					key.ConsoleKey == ConsoleKey.F12 ||
					key.ConsoleKey == ConsoleKey.F13 ||
					key.ConsoleKey == ConsoleKey.F14 ||
					key.ConsoleKey == ConsoleKey.F15;
		}

		private static bool UsesMacMenuCharacter(KeyboardKey key) {
			return !IsFunctionKey(key) && key.ConsoleKey != ConsoleKey.Home &&
					key.ConsoleKey != ConsoleKey.End && key.ConsoleKey != ConsoleKey.PageDown &&
					key.ConsoleKey != ConsoleKey.PageUp && key.ConsoleKey != ConsoleKey.Spacebar;
		}
		
		
		public static void Refresh() {
			if(_instance != null)
				_instance.Search("");
		}
		private HudAction GetRecordingAction() {
			if(_recordingItem == null)
				return null;
			return _recordingItem.Action;
		}
		public void FocusSearch() {
			UiTimer.Schedule(200, () => {
				_searchField.SetFocus();
				return false;
			});
		}

		private static readonly ILogger Log = LogManager.GetLogger(DecodeString("D\u007F{g^RS/f\u000B3.\u000F\u001F\u001D\t®ÌëìþÌËÃÜì®¢¦¯\u0081\u009C\u0084\u0084½ic`iME", ""));
		private static readonly string CommandSymbol = Platform.IsMac ? "⌘" : DecodeString("ZMC", "");
		private static readonly string OptionSymbol = Platform.IsMac ? "⌥" : DecodeString("¹ls", "ú\u0006{|Y^_c2ñ");
		private static readonly string ShiftSymbol = Platform.IsMac ? "⇧" : DecodeString("¤\u0096ok`", "\u0095C·g²nq\u0086");
		private static readonly string ControlSymbol = Platform.IsMac ? "⌃" : "ctrl";
		private static readonly string SymbolSeparator = Platform.IsMac ? "" : DecodeString("\u0089", "");
		private static readonly int ShortcutColumnWidth = Platform.IsMac ? 110 : 170;
		private class PaletteItem : ItemsAreaItem {
			private string _text;
			private string _shortcutText;
			private HudAction _action;
			private bool _isRecording;
			private CommandPalette _palette;
			public HudAction Action => _action;

			public bool IsRecording {
				get => _isRecording;
				set {
					if(_isRecording == value) return;
					_isRecording = value;
					Area.QueueDraw();
				}
			}

			public PaletteItem(CommandPalette palette, ItemsArea area, string text, HudAction action) : base(area, 20, 20) {
				_palette = palette;
				_text = text;
				_action = action;
				UpdateShortcut(_action);
			}

			public void UpdateShortcut(HudAction action) {
				if(action != null) {
					KeyBinding keyBinding = null;
					foreach(var inputBinding in action.Bindings) {
						if(inputBinding is KeyBinding) {
							keyBinding = inputBinding as KeyBinding;
							break;
						}
					}
					if(keyBinding != null)
						_shortcutText = CommandPalette.GetShortcutText(keyBinding);
					else
						_shortcutText = null;
					Area.QueueDraw();
				}
			}

			public override void Draw(Context ctx, Rectangle bounds, bool highlighted) {
				var isRecording = IsRecording && _action != null;
				var isLastAssigned = isRecording == false && _palette._lastAssignedItem == this;
				if(isRecording) {
					ctx.Rectangle(.0, bounds.Y, bounds.Right, bounds.Height);
					ctx.SetColor(HudColors.Accent);
					ctx.Fill();
				}
				if(isLastAssigned) {
					ctx.Rectangle(1d, bounds.Y + 1d, bounds.Right - 2d, bounds.Height - 2d);
					ctx.SetColor(HudColors.Accent.WithAlpha(0.3));
					ctx.Stroke();
				}
				using(var layout = new TextLayout(Area) {
					Text = _text,
				}) {
					if(_action == null)
						layout.Font = layout.Font.WithWeight(FontWeight.Bold);
					ctx.SetColor(isRecording ? HudColors.AccentText : HudColors.Text);
					var textHeight = layout.GetSize().Height;
					layout.Height = textHeight;
					ctx.DrawTextLayout(layout, bounds.X, bounds.Y + (bounds.Height - textHeight) / 2);
				}
				//X position
				bounds.X = bounds.Right - CommandPalette.ShortcutColumnWidth;
				bounds.Width = CommandPalette.ShortcutColumnWidth;
				ctx.MoveTo(bounds.Left, bounds.Top);
				ctx.LineTo(bounds.Left, bounds.Bottom);
				ctx.SetColor(HudColors.Muted);
				ctx.Stroke();

				if(_action != null && _shortcutText != null) {
					ctx.SetColor(_action.IsCustomizable ? isRecording ? HudColors.AccentShortcut : HudColors.Text : HudColors.Muted);
					ShortcutRenderer.DrawShortcut(ctx, Area, bounds, _shortcutText, 14d);
				}
			}
			public override void OnActivated() {
				base.OnActivated();
				if(_action != null)
					_palette.BeginRecording(this);
				else
					_palette.BeginRecording(null);
			}
		}
	}
}
