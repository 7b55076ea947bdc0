/*
 * Decides whether a single key press is consumed and returns that answer. The press goes through a
 * fixed order of steps: first a subscribed event, then a helper check, then handling that depends
 * on which mode the main window's member is in (spacebar, Escape and two static key lists), then
 * the commands in the static key-and-modifier table, and last a Tab rule. The method only reads
 * the static lists and tables. The timestamp field is the only field it writes.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	using _x_x__x_xx_xxx__xx_x__xx;
	using _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using WelreLio._xx_x__xx___xxx__xxx__x_;
	using WelreLio._xx_x__xx_x___x_x__x_xxxx;
	using WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_;
	using WelreLio._xx___xx___xx___xxx__x_x;
	using WelreLio._xx_xx_x__xxxxx_x____xx;
	using WelreLio._xxx_x_x___xx__xx__x__x__;
	using Xwt;

	public partial class _xx_x__xx__xxx_x_xxx_x
	{
		#region Fields

		private static readonly ILogger _xxxxx__x_x__x_x__xx_x_ = __x_xx__x_x____x____x_x_.GetLogger(_xxx___xx_xxxx_xxx_x("", ""));

		private static Dictionary<string, _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> _x_x____x___xxxx___xxx_ = new Dictionary<string, _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>();

		private static Dictionary<Type, _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> _xxx__xx_x____x___x__ = new Dictionary<Type, _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>();

		/// <summary>
		/// Maps a key to modifier combinations, and each combination to the list of commands bound
		/// to it; the key-handling method looks up the exact key and modifier pair here.
		/// </summary>
		private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<_xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>>> ___xx_xxx_xx_xx___xxxxxx = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<_xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_>>>();

		private static Dictionary<string, _xxx_xxx_xx__xx___xxx__x> _xxxxxx_x__x_x___xx__x_x = new Dictionary<string, _xxx_xxx_xx__xx___xxx__x>();

		/// <summary>
		/// A key and modifier pair that matches an entry here triggers one static call in two of
		/// the modes, and the method then returns false so the key is not consumed.
		/// </summary>
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _xxx_xx_xx___x_x____x_xx = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();

		/// <summary>
		/// Works like the list above but triggers a different static call.
		/// </summary>
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> ___x____xxxx_xx_xxxxx__x = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();

		private static Regex ___xx_xx___x_xxx_x__xxx_ = new Regex(_xxx___xx_xxxx_xxx_x("Ù¦ª\u00A0÷ÓÁÝ\u0081\u009D\u0093\u0088\u0080¿ÃÙ«¥.2(MCEER\0\u001E\u0012\u000F\u0007<BF* \u00A0", ""));

		private static List<Guid> _x__xxxxxxx__x__xxxx_xxx = new List<Guid>();

		private static List<Action> __x_xxxxx_x__xxx____ = new List<Action>();

		private static int _xxx_____xxx__xxx_x_ = 0;

		private static readonly string _x__x___xxx__x_xx_____xx = _xxx___xx_xxxx_xxx_x("¦ÉËßô\u0098", "");

		/// <summary>
		/// Starts at DateTime.MinValue until the first key press and is then overwritten with the
		/// UTC time at the start of every call to the key handler.
		/// </summary>
		private static DateTime __xx_xxxxx_x_____x = DateTime.MinValue;

		#endregion

		#region Methods

		public static bool _xxxxxx_xxx____x_xx___x_(KeyboardKey key, KeyboardKeyModifiers modifiers, bool passEnter)
		{
			// The timestamp is set before any early return, so it records every press, including
			// ones the event consumes.
			__xx_xxxxx_x_____x = DateTime.UtcNow;
			if (_x____x__xxxxx__xxx_ != null)
			{
				_xx__x___xxxx_xxx___x_x_ eventArgs = new _xx__x___xxxx_xxx___x_x_(key, modifiers, passEnter);
				// The sender is null. A subscriber consumes the key by setting the flag on the
				// shared args, and no later step then runs.
				_x____x__xxxxx__xxx_(null, eventArgs);
				if (eventArgs.__x_xx__x__xx___x_xx_xx)
				{
					return true;
				}
			}
			// When Enter arrives and the caller asked for it to pass through, the method returns
			// false at once, before any command or mode logic runs.
			if (key.ConsoleKey == ConsoleKey.Enter & passEnter)
			{
				return false;
			}
			if (_xx____xxx_xxx_xx__x___x(key, modifiers))
			{
				return true;
			}
			bool handled = false;
			if (______xxxxx__x____xxxxxx.MainWindow != null && ______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________ != null)
			{
				if (______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________.__xx_x_____xx__xxx_xx_)
				{
					if (key.ConsoleKey == ConsoleKey.Spacebar)
					{
						// Shift+Space or Ctrl+Space passes the mask test because (Shift &
						// ~(Shift|Control)) is 0, while Alt+Space fails it unless the setting is
						// off. Setting handled here does not return, so the command lookup below
						// still runs.
						if (! ___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x || (modifiers & ~(KeyboardKeyModifiers.Shift | KeyboardKeyModifiers.Control)) == 0)
						{
							handled = true;
						}
					}
					// In this branch each Escape undoes only one state, in this order: it clears
					// the window flag, else leaves the maximized state, else calls the member's
					// method. Each of these returns true.
					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None && ! ______xxxxx__x____xxxxxx._xx___xxx___xx_x___.__x_x_x____x___x_xx_x__x)
					{
						if (______xxxxx__x____xxxxxx.MainWindow._x__x_x_x_xxx____x___xx_)
						{
							______xxxxx__x____xxxxxx.MainWindow._x__x_x_x_xxx____x___xx_ = false;
							return true;
						}
						if (((WindowFrame)______xxxxx__x____xxxxxx.MainWindow).WindowState == WindowState.Maximized)
						{
							_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_xxxxx_x_x__x_xx__x_(______xxxxx__x____xxxxxx.MainWindow);
							return true;
						}
						if (! ______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________._xxx_x___xx_xxxxxx_x_x_x._xxxx____x_xxx_x_x__xx_x)
						{
							______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________._xxx_x___xx_xxxxxx_x_x_x.___xxx__xxxx__x__x_xxxxx();
							return true;
						}
					}
				}
				else if (______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________.__xx_x_xxxx_xx__xx_____._x_xxxx__x_xxxxxx___xx__)
				{
					if (key.ConsoleKey == ConsoleKey.Escape)
					{
						// In this mode Escape only empties the string and is always consumed,
						// whatever the modifiers are.
						______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________.__xx_x_xxxx_xx__xx_____._____xx_x_xxxxx_x_x__xxx = "";
						return true;
					}
					// A matching pair triggers the call, but false is returned so the key still
					// goes on to its normal handling.
					if (_xxx_xx_xx___x_x____x_xx.Count((binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._____xxx_____xxx_xx____();
						return false;
					}
					if (___x____xxxx_xx_xxxxx__x.Count((binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_xx_x_xxx___x_x_x___x_();
						return false;
					}
				}
				else if (_xx_x_xx___xxxx_xxxxxx_x._xxx_x__x__xxxx_x__xx_x_.__xx_xxx__x______x_x_xx_._x__xxx__xxx_x___xxx__xx == null)
				{
					// Here Escape with any modifiers runs the member's method first when its flag
					// is false. Only after that does the unmodified case fall through to the flag
					// and window steps.
					if (key.ConsoleKey == ConsoleKey.Escape && ! ______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________._xxx_x___xx_xxxxxx_x_x_x._xxxx____x_xxx_x_x__xx_x)
					{
						______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________._xxx_x___xx_xxxxxx_x_x_x.___xxx__xxxx__x__x_xxxxx();
						return true;
					}
					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None)
					{
						if (______xxxxx__x____xxxxxx.MainWindow._x__x_x_x_xxx____x___xx_)
						{
							______xxxxx__x____xxxxxx.MainWindow._x__x_x_x_xxx____x___xx_ = false;
							return true;
						}
						if (((WindowFrame)______xxxxx__x____xxxxxx.MainWindow).WindowState == WindowState.Maximized)
						{
							_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_xxxxx_x_x__x_xx__x_(______xxxxx__x____xxxxxx.MainWindow);
							return true;
						}
					}
					if (modifiers == KeyboardKeyModifiers.None)
					{
						// Arrows, Enter and Escape without modifiers are returned unconsumed in
						// this branch, so they never reach the command table or the Tab rule.
						if (key.ConsoleKey == ConsoleKey.UpArrow || key.ConsoleKey == ConsoleKey.DownArrow || key.ConsoleKey == ConsoleKey.LeftArrow || key.ConsoleKey == ConsoleKey.RightArrow || key.ConsoleKey == ConsoleKey.Enter || key.ConsoleKey == ConsoleKey.Escape)
						{
							return false;
						}
					}
					if (_xxx_xx_xx___x_x____x_xx.Count((binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._____xxx_____xxx_xx____();
						return false;
					}
					if (___x____xxxx_xx_xxxxx__x.Count((binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						_x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_xx_x_xxx___x_x_x___x_();
						return false;
					}
				}
			}
			bool suppressCommands = false;
			// When the static flag is set, Enter still goes through the Tab rule and returns its
			// handled value, but it skips the command table.
			if (key.ConsoleKey == ConsoleKey.Enter && _x__xxxx_x_____x__x_x_x_.____x_xxx_xxxxx_____x__)
			{
				suppressCommands = true;
			}
			// Checking both dictionary levels first avoids a KeyNotFoundException for a key that
			// has no bindings or lacks this modifier combination.
			if (! suppressCommands && ___xx_xxx_xx_xx___xxxxxx.ContainsKey(key) && ___xx_xxx_xx_xx___xxxxxx[key].ContainsKey(modifiers))
			{
				_xxx_x___x_x_x_x_x____ commandArgs = new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_.___x___xx_____x_x_xxxx__);
				List<_xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> commands = ___xx_xxx_xx_xx___xxxxxx[key][modifiers];
				if (commands.Count > 1)
				{
					// When several commands share a binding, only the subtype candidates run if
					// the first of them passes its check with these args; otherwise the full list
					// runs.
					List<_xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_> preferred = (from candidate in commands where candidate is _xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_.__x_____x_xxx__x__xx___x select candidate).ToList();
					if (preferred.Count > 0 && preferred[0]._x_x_xxxx__xxxxx_____x(commandArgs))
					{
						commands = preferred;
					}
				}
				foreach (_xx_x_xx___xxxx_xxxxxx_x._xxx_____x__x___xx___xx_._xx_xxxx_xxxxxxxx__xxx_ command in commands)
				{
					// A command is skipped when its first flag is false or its second flag is
					// true.
					if (! command._xxx__xxxx_xxxx___xxxxx_ || command.__xx_____xx__xx_x___xxxx)
					{
						continue;
					}
					// Because && binds tighter than ||, the F1–F24 range is one term. An
					// unmodified ordinary key runs commands only if the static value is null or
					// the flag is set.
					if (modifiers != KeyboardKeyModifiers.None || key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24 || ______xxxxx__x____xxxxxx.__x_____xx_x__xx__xxxx_x == null || ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.__xx_x_____xx__xxx_xx_)
					{
						if (! command._x_x_xxxx__xxxxx_____x(commandArgs))
						{
							continue;
						}
						// Every command that qualifies runs, so one press can execute more than
						// one command. Any single execution is enough to mark the key handled.
						if (command._x__x____xxx____x___xxxx || command.__x_x_xxx___x_x____x__xx(commandArgs))
						{
							command.___xx__xxx____xx_xxxxxx(commandArgs);
							handled = true;
						}
					}
				}
			}
			// Tab left unhandled in either mode is still reported as consumed.
			if (! handled && ______xxxxx__x____xxxxxx.MainWindow != null && ______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________ != null && key.ConsoleKey == ConsoleKey.Tab && (______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________.__xx_x_____xx__xxx_xx_ || ______xxxxx__x____xxxxxx.MainWindow._xxx_x__x___x_x_________.__xx_x_xxxx_xx__xx_____._x_xxxx__x_xxxxxx___xx__))
			{
				return true;
			}
			return handled;
		}

		#endregion
	}
}
