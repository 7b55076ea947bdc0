/*
 * Decides whether a key press is consumed, by running it through a fixed chain of checks. First a
 * static event may claim it. Next come window-state rules for Escape, Space, arrow and bound keys.
 * Last, commands are looked up by key and modifier set. Commands, conditions and key lists live in
 * static collections shared across the partial class. Alongside sit a key/modifier binding type,
 * an abstract window condition with two subclasses, and an attribute that tags a class with a name
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xwt;
namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public partial class __x_x____xx_x_x_____x
	{
		private static readonly __xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger __xxx__x______xxx_xx___ = __xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(______xxxx__xxx_x___xx("", "K\u001E<\u0014"));
		private static Dictionary<string, ____x__xxx__x_x__x__._xx__x____xx____xxxxxx> _x___xxxx___xx_x__xx_x__ = new Dictionary<string, ____x__xxx__x_x__x__._xx__x____xx____xxxxxx>();
		private static Dictionary<Type, ____x__xxx__x_x__x__._xx__x____xx____xxxxxx> _xxx__xxxx__x____xxxx__ = new Dictionary<Type, ____x__xxx__x_x__x__._xx__x____xx____xxxxxx>();
		/// <summary>
		/// Two-level lookup: key, then exact modifier set, then every command bound to that chord.
		/// Both levels must exist before indexing, as the check before dispatch ensures.
		/// </summary>
		private static Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<____x__xxx__x_x__x__._xx__x____xx____xxxxxx>>> __x__xxxx_x__x___x___x_x = new Dictionary<KeyboardKey, Dictionary<KeyboardKeyModifiers, List<____x__xxx__x_x__x__._xx__x____xx____xxxxxx>>>();
		private static Dictionary<string, __xxxx__xx_xxxx_x_xx_xx_> _x_xxx_xxxxxxxxx_x_xx___ = new Dictionary<string, __xxxx__xx_xxxx_x_xx_xx_>();
		/// <summary>
		/// Chords that trigger one of two WindowManager calls while a view state is active. A match
		/// still returns false, so the key is not consumed.
		/// </summary>
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _x_x___x___xx____x___x = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
		private static List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>> _x__xx_x__x_x____xx_xx__ = new List<KeyValuePair<KeyboardKey, KeyboardKeyModifiers>>();
		private static Regex __x__x__xx_x__xxx_xx_ = new Regex(______xxxx__xxx_x___xx("\u0087ÈØÒ¡\u0085tn,B~{uh\u0016j\u0016\np`Z;\u0015\u0017÷ì®ÌÀùñî\u0090è\u0094\u0092ò", "\u0012Åö\u000B"));
		private static List<Guid> __xx_xx___xx_x__xxxx__xx = new List<Guid>();
		private static List<Action> _x___x_xxxx___xxxxx_x___ = new List<Action>();
		private static int ____xx_xx_xxxx_x__xxx___ = 0;

		private static readonly string __x_xxxx_xx_xx_x_x_x__x_ = ______xxxx__xxx_x___xx("[&ÖôÑ¿", ")ªc<");
		private static DateTime _x___xx_xx_______x____x = DateTime.MinValue;
		/// <summary>
		/// Returns true when the key is consumed. The order of checks matters, because an earlier
		/// match returns before later rules or commands can see the key.
		/// </summary>
		public static bool __x__x__x____x______xxxx(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isTextInput)
		{
			// Stamped on every call, before any early return, so it records the latest key press
			// even when the event handler consumes it.
			_x___xx_xx_______x____x = DateTime.UtcNow;
			if (_x__x_xxxxx__x___xx_x_x != null)
			{
				___x___x___xxx__x_x_xx_ args = new ___x___x___xxx__x_x_xx_(key, modifiers, isTextInput);
				// The sender is null. Any handler that sets the flag on the args stops all further
				// processing, and the key counts as consumed.
				_x__x_xxxxx__x___xx_x_x(null, args);
				if (args.______x__xxx___x__xxx___)
				{
					return true;
				}
			}
			// Enter during text input is left unconsumed before any command lookup.
			if (key.ConsoleKey == ConsoleKey.Enter && isTextInput)
			{
				return false;
			}
			if (___xxxx_xx___x_xxxx_(key, modifiers))
			{
				return true;
			}
			bool handled = false;
			// Both the window and its ____xxx__xx____xx__xx must be non-null before the state
			// rules below dereference them.
			if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__ != null && _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx != null)
			{
				// Escape here only cancels the running operation. It neither returns nor sets
				// handled, so the key still falls through to command dispatch.
				if (IsNoteGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape)
				{
					_x_x_x_xx__x___xx____?.Cancel();
				}
				else if (IsThoughtGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape)
				{
					_x__x_xx___x_x_xxxx__x__?.Cancel();
				}
				else if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._x_____xx_xx__xxxx_x___x)
				{
					// Space is marked handled when the flag is false or the only modifiers are
					// Shift and/or Control. For example, Control+Space masks to 0 and is handled,
					// while Alt+Space with the flag true is not. This does not return, so bound
					// commands still run.
					if (key.ConsoleKey == ConsoleKey.Spacebar && (!__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ || (modifiers & ~(KeyboardKeyModifiers.Shift | KeyboardKeyModifiers.Control)) == 0))
					{
						handled = true;
					}
					else if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None && !_xx__x_xx_x_____x_x_xxx._xxxxx__x___x__xx__x__x.__x_x__x___xx_x_xxxx__xx)
					{
						// Escape is tried in priority order: clear this flag, else leave full
						// screen, else call the method when _________xxx_x_x__x____x is false.
						// Each consumes the key; if none applies, processing continues.
						if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._xxxx_x__x_xxx__x_xx_)
						{
							_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._xxxx_x__x_xxx__x_xx_ = false;
							return true;
						}
						if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.WindowState == WindowState.FullScreen)
						{
							___x__x___xxx__xxxx_____.WindowManager._xx___xx_xxxx__x_xx_____(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
							return true;
						}
						if (!_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._xxx_____x_x_x_xx___x_._________xxx_x_x__x____x)
						{
							_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._xxx_____x_x_x_xx___x_._x_____xxx__x_xxx__xx__x();
							return true;
						}
					}
				}
				else if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._x_xxxx___xx_x_x_xxx_xx.___x__xxx___x_xxxxxx____)
				{
					if (key.ConsoleKey == ConsoleKey.Escape)
					{
						// In this state Escape only clears the string and is consumed.
						_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._x_xxxx___xx_x_x_xxx_xx.__xx__xx__x_x___xx_xxx_x = "";
						return true;
					}
					// Count(...) > 0 just tests for any matching chord. Returning false after the
					// call lets the key pass on.
					if (_x_x___x___xx____x___x.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___x__x___xxx__xxxx_____.WindowManager._x___x__xx_xx_x___x____();
						return false;
					}
					if (_x__xx_x__x_x____xx_xx__.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___x__x___xxx__xxxx_____.WindowManager.__x______x_xxxx_();
						return false;
					}
				}
				else if (_x__xxxx_xx__x_x_x_xx__._xxx_xx_x_xxx_xxxxx__xx_._xxx___x_____x_xx____xxx == null)
				{
					// In this branch the _________xxx_x_x__x____x rule comes before the flag and
					// full-screen rules, the reverse of the earlier Escape branch.
					if (key.ConsoleKey == ConsoleKey.Escape && !_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._xxx_____x_x_x_xx___x_._________xxx_x_x__x____x)
					{
						_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._xxx_____x_x_x_xx___x_._x_____xxx__x_xxx__xx__x();
						return true;
					}
					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None)
					{
						if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._xxxx_x__x_xxx__x_xx_)
						{
							_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__._xxxx_x__x_xxx__x_xx_ = false;
							return true;
						}
						if (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.WindowState == WindowState.FullScreen)
						{
							___x__x___xxx__xxxx_____.WindowManager._xx___xx_xxxx__x_xx_____(_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__);
							return true;
						}
					}
					// Unmodified arrows, Enter and Escape are returned unconsumed here, before the
					// chord lists and before command dispatch.
					if (modifiers == KeyboardKeyModifiers.None && (key.ConsoleKey == ConsoleKey.UpArrow || key.ConsoleKey == ConsoleKey.DownArrow || key.ConsoleKey == ConsoleKey.LeftArrow || key.ConsoleKey == ConsoleKey.RightArrow || key.ConsoleKey == ConsoleKey.Enter || key.ConsoleKey == ConsoleKey.Escape))
					{
						return false;
					}
					if (_x_x___x___xx____x___x.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___x__x___xxx__xxxx_____.WindowManager._x___x__xx_xx_x___x____();
						return false;
					}
					if (_x__xx_x__x_x____xx_xx__.Count((KeyValuePair<KeyboardKey, KeyboardKeyModifiers> binding) => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___x__x___xxx__xxxx_____.WindowManager.__x______x_xxxx_();
						return false;
					}
				}
			}
			bool skipCommands = false;
			// When this flag is set, Enter bypasses command dispatch but can still reach the Tab
			// rule and the final result.
			if (key.ConsoleKey == ConsoleKey.Enter && _x___xx__xx_xx____x___x.__x__x_xx_____x_x______)
			{
				skipCommands = true;
			}
			if (!skipCommands && __x__xxxx_x__x___x___x_x.ContainsKey(key) && __x__xxxx_x__x___x___x_x[key].ContainsKey(modifiers))
			{
				// One context is built per key press and shared by every candidate command.
				_xxxx_xx_xx_xx___x_x context = new _xxxx_xx_xx_xx___x_x(_xx_x__x___x_x_______x_._x___xxxxxx_xx_______xx);
				List<____x__xxx__x_x__x__._xx__x____xx____xxxxxx> commands = __x__xxxx_x__x___x___x_x[key][modifiers];
				// With several commands on one chord, the _x_x_x_x_______x__xxx_xx ones take over
				// only if the first of them passes its check. For example, one such command plus
				// one other, where the first passes, leaves only that one.
				if (commands.Count > 1)
				{
					List<____x__xxx__x_x__x__._xx__x____xx____xxxxxx> pageCommands = (from command in commands
					where command is ____x__xxx__x_x__x__._x_x_x_x_______x__xxx_xx
					select command).ToList();
					if (pageCommands.Count > 0 && pageCommands[0].__x___xxxxxxx_xxx___(context))
					{
						commands = pageCommands;
					}
				}
				foreach (____x__xxx__x_x__x__._xx__x____xx____xxxxxx command in commands)
				{
					// A command is eligible only when its first flag is set, its second is clear,
					// and its check passes. The key must also have a modifier, be F1–F24, or find
					// ___xxxx_x_x__xx______x__ null or that view flag set, so a bare letter
					// normally reaches no command.
					if (command._____xxxx____xxx_______x && !command.___x_x_xx_xxx_x_xxxxxx_x && ((modifiers != 0 || (key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24) || _xx__x_xx_x_____x_x_xxx.___xxxx_x_x__xx______x__ == null || _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._x_____xx_xx__xxxx_x___x) && command.__x___xxxxxxx_xxx___(context)))
					{
						// Several eligible commands can all execute for the same chord. handled
						// becomes true if any runs.
						if (command._xx_xxxx_x_xxx_xx_x_xx || command._x__xx__x_x__xxx__xxxxxx(context))
						{
							command.___x_x__x_____x__xxx__x_(context);
							handled = true;
						}
					}
				}
			}
			// Tab is consumed in either of these two states even when no command handled it.
			if (!handled && _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__ != null && _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx != null && key.ConsoleKey == ConsoleKey.Tab && (_xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._x_____xx_xx__xxxx_x___x || _xx__x_xx_x_____x_x_xxx._xxx_x_____x_x_xxx_xxx__.____xxx__xx____xx__xx._x_xxxx___xx_x_x_xxx_xx.___x__xxx___x_xxxxxx____))
			{
				return true;
			}
			return handled;
		}
	}

	/// <summary>
	/// Holds one key and modifier pair. The constructor takes modifiers first, then key; the
	/// parameterless one leaves both at their defaults.
	/// </summary>
	public class _x_xx_xx_xxx___xxxx___x_ : IInputBinding
	{
		public KeyboardKey _x_x___xx___x_xxxx_xx__x
		{
			get;
			set;
		}

		public KeyboardKeyModifiers _x_x_x__xxx_x_x__xxx__
		{
			get;
			set;
		}

		public _x_xx_xx_xxx___xxxx___x_(KeyboardKeyModifiers modifiers, KeyboardKey key)
		{
			_x_x___xx___x_xxxx_xx__x = key;
			_x_x_x__xxx_x_x__xxx__ = modifiers;
		}

		public _x_xx_xx_xxx___xxxx___x_()
		{
		}
	}

	/// <summary>
	/// A named condition tested against a window, paired with a boolean property each subclass
	/// supplies.
	/// </summary>
	public abstract class __xxxx__xx_xxxx_x_xx_xx_
	{
		public abstract bool ____x_x__xx_x_x___xxxx
		{
			get;
		}

		public abstract bool ______xxxxx____x_x_xxx_x(_xx__x_xx_x_____x_x_xxx window);
	}

	/// <summary>
	/// Limited to classes; the name is set once through the constructor.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class __x___xxx____x____x_xx_Attribute : Attribute
	{
		public string ____x____xx__xx_x____x_x
		{
			get;
			private set;
		}

		public __x___xxx____x____x_xx_Attribute(string name)
		{
			____x____xx__xx_x____x_x = name;
		}
	}

	/// <summary>
	/// True whenever a window exists and its ____xxx__xx____xx__xx is non-null. The property always
	/// returns true.
	/// </summary>
	[__x___xxx____x____x_xx_("BrainVisible")]
	public class __x_xxx_____x_xx_x__x___ : __xxxx__xx_xxxx_x_xx_xx_
	{
		public override bool ____x_x__xx_x_x___xxxx
		{
			get
			{
				return true;
			}
		}

		public override bool ______xxxxx____x_x_xxx_x(_xx__x_xx_x_____x_x_xxx window)
		{
			return window != null && window.____xxx__xx____xx__xx != null;
		}
	}

	/// <summary>
	/// Adds the requirement that ___x_x_xxxx___xx_x_xxx__ be non-null. The cast throws
	/// InvalidCastException if the object is not a _xxx_xxxxxxxx____xx___x.
	/// </summary>
	[__x___xxx____x____x_xx_("LinkFocused")]
	public class ___x__xx___x_x_x__x_xx_x : __xxxx__xx_xxxx_x_xx_xx_
	{
		public override bool ____x_x__xx_x_x___xxxx
		{
			get
			{
				return true;
			}
		}

		public override bool ______xxxxx____x_x_xxx_x(_xx__x_xx_x_____x_x_xxx window)
		{
			return window != null && window.____xxx__xx____xx__xx != null && ((_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)window.____xxx__xx____xx__xx._xxxxx_xxx_xx__xx__x_x_).__x__xx___x___x__x__x_x_.___x_x_xxxx___xx_x_xxx__ != null;
		}
	}
}
