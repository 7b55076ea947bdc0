/*
 * Routes a key-down event through a fixed sequence of handlers and reports whether the key was
 * consumed. A handler attached to ______x__x__xx___xxxxx_x gets the first chance, then
 * HandleGlobalKey, then handling that depends on which part of the main window has focus, and last
 * the commands registered in _keyBindings. A false result lets the key reach the underlying
 * control, which is how forwarded keys and text-navigation keys pass through. The state shared
 * across calls is static: the binding tables, the two forwarded-key lists and the time of the last
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Commands.Definitions;
using WelreLio.Logging;
using Xwt;

namespace WelreLio.Commands
{
	public partial class CommandManager
	{
		private static readonly Log.ILogger _logger = Log.Provider.GetLogger(Unscramble("ÒåñÙÐÈÙÙ\u0090\u0081©\u00A0±\u0095\u0087\u009FØ¾ja~{OLbWS%,7+", "°õ\u0091N×Âê"));
		private static Dictionary<string, Command> _commandsByName = new Dictionary<string, Command>();
		private static Dictionary<Type, Command> _commandsByType = new Dictionary<Type, Command>();
		/// <summary>
		/// Two-level lookup from key to exact modifier set to a list of commands; every eligible
		/// command in the matched list runs, not only the first.
		/// </summary>
		private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<Command>>> _keyBindings = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<Command>>>();
		private static Dictionary<string, BrainInput> _inputs = new Dictionary<string, BrainInput>();
		/// <summary>
		/// Key and modifier pairs that are matched exactly; a match notifies WindowActions but
		/// still returns false so the key is not consumed.
		/// </summary>
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _primaryForwardedKeys = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _secondaryForwardedKeys = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
		private static Regex _pattern = new Regex(Unscramble("=BND+ÿýñ¥ù÷ììãïå\u008F\u0081É×Ó\u00A0\u009Ciyv$zvsk`nb\u000E\u0004D", "ì\"úY\u001CÔ:"));
		private static List<Guid> _pendingIds = new List<Guid>();
		private static List<Action> _pendingActions = new List<Action>();
		private static int _counter = 0;
		private static readonly string _defaultValue = Unscramble("", "");
		private static DateTime _lastKeyTime = DateTime.MinValue;

		public static bool HandleKeyDown(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isTextInput)
		{
			// Stamped in UTC on every call, before any early return.
			_lastKeyTime = DateTime.UtcNow;
			bool handled, skipBindings;

			if (______x__x__xx___xxxxx_x != null)
			{
				CommandKeyEventArgs args = new(key, modifiers, isTextInput);

				// The sender is passed as null; setting Handled on the args stops all further
				// routing.
				______x__x__xx___xxxxx_x(null, args);
				if (args.Handled)
					return true;
			}
			// Enter in text input is left to the control before any global or bound handling runs.
			if (key.ConsoleKey == ConsoleKey.Enter && isTextInput)
				return false;

			if (HandleGlobalKey(key, modifiers))
				return true;

			handled = false;
			if (MainWindow.Current != null && MainWindow.Current.BrainView != null)
			{
				// Escape during generation only cancels it; handled stays false, so the key still
				// falls through to the binding lookup below.
				if (IsNoteGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape) {
					_x_xxxx___x___xxxx_x__?.Cancel();
				}
				else if (IsThoughtGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape) {
					_x__xxxxxxx___x_x_xx___x?.Cancel();
				}
				else if (MainWindow.Current.BrainView.HasFocus) {
					if (key.ConsoleKey == ConsoleKey.Spacebar)
					{
						// Space is marked handled unless space shortcuts are allowed and a
						// modifier other than Alt or Control is held; for example, Shift+Space
						// with shortcuts allowed leaves Shift after the mask, so it is not marked
						// here.
						if (!Settings.UserPreferences.AllowSpaceShortcuts || (modifiers & ~(KeyboardKeyModifiers.Alt | KeyboardKeyModifiers.Control)) == KeyboardKeyModifiers.None)
						{
							handled = true;
						}
					}

					// Escape undoes one layer per press, in this order: focus mode, then full
					// screen, then the detail panel, so three presses may be needed.
					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None
						&& !MainWindow.PopupLayer.IsOpen)
					{
						if (MainWindow.Current.IsFocusMode)
						{
							MainWindow.Current.IsFocusMode = false;
							return true;
						}
						if (((WindowFrame)MainWindow.Current).WindowState == WindowState.FullScreen)
						{
							WindowActions.Instance.ExitFullScreen(MainWindow.Current);
							return true;
						}
						if (!MainWindow.Current.BrainView.DetailPanel.IsHidden)
						{
							MainWindow.Current.BrainView.DetailPanel.Hide();
							return true;
						}
					}
				}
				else if (MainWindow.Current.BrainView.Search.IsActive)
				{
					if (key.ConsoleKey == ConsoleKey.Escape)
					{
						MainWindow.Current.BrainView.Search.Text = "";
						return true;
					}
					if (_primaryForwardedKeys.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						WindowActions.Instance.OnPrimaryForwardedKey();
						return false;
					}
					if (_secondaryForwardedKeys.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						WindowActions.Instance.OnSecondaryForwardedKey();
						return false;
					}
				}
				else if (KeyboardRouter.Instance.ActiveReceiver == null)
				{
					// Here the detail panel closes first and on Escape with any modifiers, before
					// focus mode and full screen are checked.
					if (key.ConsoleKey == ConsoleKey.Escape && !MainWindow.Current.BrainView.DetailPanel.IsHidden)
					{
						MainWindow.Current.BrainView.DetailPanel.Hide();
						return true;
					}
					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None)
					{
						if (MainWindow.Current.IsFocusMode)
						{
							MainWindow.Current.IsFocusMode = false;
							return true;
						}
						if (((WindowFrame)MainWindow.Current).WindowState == WindowState.FullScreen)
						{
							WindowActions.Instance.ExitFullScreen(MainWindow.Current);
							return true;
						}
					}
					if (modifiers == KeyboardKeyModifiers.None)
					{
						if (key.ConsoleKey == ConsoleKey.UpArrow || key.ConsoleKey == ConsoleKey.DownArrow ||
							key.ConsoleKey == ConsoleKey.LeftArrow || key.ConsoleKey == ConsoleKey.RightArrow ||
							key.ConsoleKey == ConsoleKey.Enter || key.ConsoleKey == ConsoleKey.Escape)
                            // Pass oh the underlying code for typing in an input box.
							return false;
					}
					if (_primaryForwardedKeys.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						WindowActions.Instance.OnPrimaryForwardedKey();
						return false;
					}
					if (_secondaryForwardedKeys.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						WindowActions.Instance.OnSecondaryForwardedKey();
						return false;
					}
				}
			}

			skipBindings = false;
			// Enter goes to the inline editor instead of any command bound to it.
			if (key.ConsoleKey == ConsoleKey.Enter && InlineEditor.IsActive)
				skipBindings = true;
            if (!skipBindings && _keyBindings.ContainsKey(key) && _keyBindings[key].ContainsKey(modifiers))
			{
				CommandContext context = new(CommandSource.Keyboard);
                List<Command> commands = _keyBindings[key][modifiers];
                // When several commands share a binding, ContextualCommand entries take over only
                // if the first of them can execute in this context; otherwise the full list is
                // used.
                if (commands.Count > 1) {
                    var contextualCommands = commands.Where(command => command is ContextualCommand)?.ToList();
                    if (contextualCommands.Count > 0 && contextualCommands[0].CanExecute(context))
                        commands = contextualCommands;
                }
				foreach (var command in commands)
				{
					if (command.IsEnabled && !command.IsSuspended)
					{
						// Plain keys other than F1 to F24 run a command only when no entry is
						// focused or the active view has focus; for example, an unmodified letter
						// typed into a focused entry is skipped, so it reaches the entry as text.
						if ((modifiers != KeyboardKeyModifiers.None || key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24 || MainWindow.FocusedEntry == null || MainWindow.ActiveView.HasFocus) && command.CanExecute(context))
						{
							if (command.IsAlwaysAvailable || command.IsAvailable(context))
							{
								command.Execute(context);
								handled = true;
							}
						}
					}
				}
			}

			if (!handled)
			{
				if (MainWindow.Current != null && MainWindow.Current.BrainView != null)
				{
					// An unhandled Tab is swallowed while the brain view or search is active, so
					// focus does not move.
					if (key.ConsoleKey == ConsoleKey.Tab) {
						if (MainWindow.Current.BrainView.HasFocus || MainWindow.Current.BrainView.Search.IsActive) {
						    return true;
						}
					}
				}
			}

			return handled;
		}
	}
}
