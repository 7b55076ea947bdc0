/*
 * Routes each keyboard event for the client through a fixed order of checks. A static handler
 * first lets a subscribed event consume the key. It then applies rules that depend on the main
 * window's state: Escape undoes one layer at a time, some keys report an unhandled result after a
 * side call, and Space is marked handled. Next it runs commands registered in a nested
 * key-to-modifiers table, and last it swallows Tab in two states. The static fields below hold
 * those registries and lists, and the bottom of the file defines a key/modifier binding type and
 * named window-state conditions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CalsaVia.Extensions;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x_x__x__._x__xxx_x___x___x____x;
using WelreLio.____x_xxx__xxx___x_x_;
using WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__;
using WelreLio._xxxxx_x__xxxxxxx___x__;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.SkiaCommon;
using WelreLio.SkiaCommon._____x__xx_xxxx_xxx_xx_;
using WelreLio.SkiaCommon._xx__x_xxxxx_xx____x_x_;
using WelreLio.SkiaCommon.IxlerioDraw;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;
using WelreLio._xx_x__x__x_x__x_x_xx._xxx_x__x_x_xxx_xxx___x;
using WelreLio.Client;
using WelreLio.Search;
using WelreLio.Data._xx_x_x__x_xx____xx__x._x_x__x_x_xx__x_x___;
using WelreLio.Data._xx_x_x__x_xx____xx__x._____xxxxx_x_x_x__x_;
using WelreLio.Data._xx_x_x__x_xx____xx__x.__x_x_xx______xxx_x_._x__x____x_x_____x_x_;
using WelreLio.Data._xx_x_x__x_xx____xx__x._x__x_____x____x___._x_____x__xxxxx___x;
using WelreLio.Data._xx_x_x__x_xx____xx__x.__x_x_xx______xxx_x_._xx___x__xx__x____xx;
using Xwt;

namespace WelreLio.____x_xxx__xxx___x_x_{
    public partial class ___x_x__x_x_xxxx___x_xx_ {
		#region Inputs
		/// <summary>
		/// Returns true when the key counts as handled and false to let it pass on. Each early
		/// return ends the cascade, so the order of the blocks below decides which rule wins for a
		/// key.
		/// </summary>
		public static bool _xx__xxxxx_x__xxx_xx__x_(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers, bool textInputActive){
			// Stamped before any other check, so every key press updates this time, even ones that
			// are consumed or rejected right away.
			__xxx__x_x_xx__x__x_xx = DateTime.UtcNow;
			if (__xxx_x_xxxx_xxx_xx___xx != null)
			{
				// Subscribers get the key before any built-in rule; setting the flag on the event
				// argument stops all later processing.
				var inputEvent = new _xx_xx_x___x_xx__xxxx___(key, modifiers, textInputActive);
				__xxx_x_xxxx_xxx_xx___xx(null, inputEvent);
				if (inputEvent._x_xxx_x___xxxxx____xxxx)
				{
					return true;
				}
			}

			// Enter while text input is active is left to the text field and never reaches the
			// command table.
			if (key.ConsoleKey == ConsoleKey.Enter && textInputActive)
			{
				return false;
			}

			if (___x__xxx___x__x___x_(key, modifiers))
			{
				return true;
			}

			var handled = false;

			// Window-state rules apply only when both the main window and its inner member exist;
			// otherwise control goes straight to command dispatch.
			if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_ != null && ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x != null)
			{
				// Cancelling generation does not return, so the same Escape still reaches command
				// dispatch with handled still false.
				if (IsNoteGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape)
				{
					_x_x___xxx_xxx_____xxxx?.Cancel();
				}
				else if (IsThoughtGenerationInProgress && key.ConsoleKey == ConsoleKey.Escape)
				{
					_xxx__xxxxx_x_x___xx_x_?.Cancel();
				}
				else if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x.__x____xx___x_x_x_x_x)
				{
					if (key.ConsoleKey == ConsoleKey.Spacebar)
					{
						// Space is marked handled when the ClientInfo flag is off, or when the
						// only modifiers are Control and/or Alt. For example, Shift+Space with the
						// flag on gives Shift & ~(Control|Alt) = Shift, which is not zero, so it
						// is not marked. Dispatch still runs afterward.
						if (!WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ || (modifiers & ~(KeyboardKeyModifiers.Control | KeyboardKeyModifiers.Alt)) == 0)
						{
							handled = true;
						}
					}

					// Each Escape undoes only one layer, in this order: clear the flag, then act
					// on a maximized window, then call the member's method. A second press is
					// needed to reach the next layer.
					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None && !___xx____xxxxxx_xx_x__x.___x__x__x_x_x__xxx__x_._x_x_x___xx_xxxx_xxxxx_)
					{
						if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.__xx__x_xxx_xx_xx_x_)
						{
							___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.__xx__x_xxx_xx_xx_x_ = false;
							return true;
						}

						if (((Xwt.WindowFrame)___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_).WindowState == Xwt.WindowState.Maximized)
						{
							___xx__x_x__x_______x._xx____x__xx_xx__xx__x.___x__xxxxx___x__x_x_(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_);
							return true;
						}

						if (!___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x._x_x__x_xxxx__x__xx_._x_____xxx____xxx_xxxxx_)
						{
							___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x._x_x__x_xxxx__x__xx_._x__x_xxx_x_x_x_xx_____x();
							return true;
						}
					}
				}
				else if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x.__x_x__xx___x_x__x_x___.__x___x__x_xxxxxx_xx_x_)
				{
					if (key.ConsoleKey == ConsoleKey.Escape)
					{
						// Escape clears the string to "" and consumes the key in this state, with
						// no further checks.
						___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x.__x_x__xx___x_x__x_x___._xxxx_xx__xx_xx______xxx = "";

						return true;
					}

					// A match in either binding list triggers its side call but returns false, so
					// the key still reaches its default handling and skips command dispatch.
					if (_xxx_xxxxx_x_____x___x__.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xxxxxxx__xxxx__x();

						return false;
					}

					if (_x___xxxx_xx__x_xxx_x__x.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___xx__x_x__x_______x._xx____x__xx_xx__xx__x.______x__x_x_xx_____xxx_();

						return false;
					}
				}
				else if (___xxx_x___xx__x__x__x__._xxxx__x___xx____xxx__xx.__x_x_x_x____x____x___ == null)
				{
					// In this branch the first Escape check ignores modifiers, unlike the one
					// after it, which requires none.
					if (key.ConsoleKey == ConsoleKey.Escape && !___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x._x_x__x_xxxx__x__xx_._x_____xxx____xxx_xxxxx_)
					{
						___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x._x_x__x_xxxx__x__xx_._x__x_xxx_x_x_x_xx_____x();
						return true;
					}

					if (key.ConsoleKey == ConsoleKey.Escape && modifiers == KeyboardKeyModifiers.None)
					{
						if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.__xx__x_xxx_xx_xx_x_)
						{
							___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_.__xx__x_xxx_xx_xx_x_ = false;
							return true;
						}

						if (((Xwt.WindowFrame)___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_).WindowState == Xwt.WindowState.Maximized)
						{
							___xx__x_x__x_______x._xx____x__xx_xx__xx__x.___x__xxxxx___x__x_x_(___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_);
							return true;
						}
					}

					// Unmodified arrows, Enter and Escape are reported unhandled here before the
					// binding lists and the command table are consulted.
					if (modifiers == KeyboardKeyModifiers.None && (key.ConsoleKey == ConsoleKey.UpArrow || key.ConsoleKey == ConsoleKey.DownArrow || key.ConsoleKey == ConsoleKey.LeftArrow || key.ConsoleKey == ConsoleKey.RightArrow || key.ConsoleKey == ConsoleKey.Enter || key.ConsoleKey == ConsoleKey.Escape))
					{
						return false;
					}

					if (_xxx_xxxxx_x_____x___x__.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___xx__x_x__x_______x._xx____x__xx_xx__xx__x._x__xxxxxxx__xxxx__x();
						return false;
					}

					if (_x___xxxx_xx__x_xxx_x__x.Count(binding => binding.Key == key && binding.Value == modifiers) > 0)
					{
						___xx__x_x__x_______x._xx____x__xx_xx__xx__x.______x__x_x_xx_____xxx_();
						return false;
					}
				}
			}

			var skipCommands = false;

			// While this flag is set, Enter skips the command table but still reaches the Tab
			// check and the final return.
			if (key.ConsoleKey == ConsoleKey.Enter && _xxxx__xxx_xxx_xx_x_x._xx___xxxxxxxx__xx__x)
			{
				skipCommands = true;
			}

			// Both levels are checked before indexing, so a key bound under other modifiers never
			// throws KeyNotFoundException.
			if (!skipCommands && __xx__xxx_xx___xxxx__x_.ContainsKey(key) && __xx__xxx_xx___xxxx__x_[key].ContainsKey(modifiers))
			{
				var context = new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_._x_x__x__xx_x_xxx_xx_x);

				var commands = __xx__xxx_xx___xxxx__x_[key][modifiers];

				// When several commands share a binding, the list is narrowed to those of the
				// preferred type, but only if the first of them accepts the context. For example,
				// two commands on one key, one preferred and accepting, leaves just that one; if
				// it rejects, both stay.
				if (commands.Count > 1)
				{
					var preferredCommands = commands.Where(candidate => candidate is WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xx__x___x__xx_x___x__x).ToList();

					if (preferredCommands.Count > 0 && preferredCommands[0].___xx___x_x__x__x_xxxx(context))
					{
						commands = preferredCommands;
					}
				}

				// Every eligible command in the list runs, not just the first, and any one that
				// runs sets handled.
				foreach (var command in commands)
				{
					if (command._x____xx__xxxxx_xx_xxx_x && !command.___xxx_xxxxx__x_x_x__)
					{
						// && binds tighter than ||, so F1–F24 forms one range test. A plain key
						// such as A with no modifiers is dispatched only when the first window
						// field is null or the flag is set; Ctrl+A or F5 always qualifies.
						if ((modifiers != KeyboardKeyModifiers.None || key.ConsoleKey >= ConsoleKey.F1 && key.ConsoleKey <= ConsoleKey.F24 || ___xx____xxxxxx_xx_x__x._xxx___xxx_x_____xxxx_x == null || ___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__.__x____xx___x_x_x_x_x) && command.___xx___x_x__x__x_xxxx(context))
						{
							if (command.__xxx____x_x_xxxxxx_x_x || command._xxx_xx_x__x__x_x__xxxxx(context))
							{
								command._x_xx_x_xxx__xxx__xxxx_x(context);
								handled = true;
							}
						}
					}
				}
			}

			// Tab that nothing handled is still swallowed in either of these two window states, so
			// it never reaches default focus movement.
			if (!handled && ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_ != null && ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x != null && key.ConsoleKey == ConsoleKey.Tab)
			{
				if (___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x.__x____xx___x_x_x_x_x || ___xx____xxxxxx_xx_x__x._x_x_x_xx_xxxx_xxxx_xx_._xxxxxxxxxx____xx_____x.__x_x__xx___x_x__x_x___.__x___x__x_xxxxxx_xx_x_)
				{
					return true;
				}
			}

			return handled;
		}

		#endregion

		#region Commands
		private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger _x__xx_x_xx__x____xxx = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(_____xx_x____xxx_xxxxxx_("lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086ìÙÐ©ª¼½\u00AD\u0086\u0080\u0094\u009Bay", ""));
		/// <summary>
		/// Registry of commands keyed by string.
		/// </summary>
		private static Dictionary<string, WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___> _x__xx_x_xxx_xx_xx___xx_ = new Dictionary<string, WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___>();
		/// <summary>
		/// Registry of commands keyed by Type.
		/// </summary>
		private static Dictionary<Type, WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___> __xx__x_xx__x__xx_x___x_ = new Dictionary<Type, WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___>();
		/// <summary>
		/// Lookup table read by the input handler: key, then modifiers, then every command bound to
		/// that combination.
		/// </summary>
		private static Dictionary<Xwt.KeyboardKey, Dictionary<Xwt.KeyboardKeyModifiers, List<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___>>> __xx__xxx_xx___xxxx__x_ = new Dictionary<Xwt.KeyboardKey, Dictionary<Xwt.KeyboardKeyModifiers, List<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__._x__x_xx_xx_xx_xx___>>>();
		/// <summary>
		/// Maps a string to a condition instance of the abstract class defined at the end of this
		/// file.
		/// </summary>
		private static Dictionary<string, __xx_xx___x_xx_xx___xxx> ___xx____x___xxx_x___xx_ = new Dictionary<string, __xx_xx___x_xx_xx___xxx>();
		/// <summary>
		/// Key/modifier pairs that, in two window states, trigger the first side call and return
		/// false.
		/// </summary>
		private static List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>> _xxx_xxxxx_x_____x___x__ = new List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>();
		/// <summary>
		/// Second list checked in the same way, triggering the other side call.
		/// </summary>
		private static List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>> _x___xxxx_xx__x_xxx_x__x = new List<KeyValuePair<Xwt.KeyboardKey, Xwt.KeyboardKeyModifiers>>();
		private static Regex _x__xxxx_x______xxxx__ = new Regex(_____xx_x____xxx_xxxxxx_("Í²\u009E\u0094ûÏÍ¡õ\u0089\u0087¼¼³ßÕXP:&\u001CqOYI&t\n\u0006\u0003;0^RÞÔ´", "áì\u001F¥@j"));
		private static List<Guid> _x_xxx_xxx__xx_x___x___x = new List<Guid>();
		private static List<System.Action> __x_____x__x__x_xx__ = new List<System.Action>();
		private static int __xxx_x____xxxxx__xx = 0;
		private static readonly string _x__x_xx__x_____x__xxxxx = _____xx_x____xxx_xxxxxx_("¡ÌÀâû\u0085", "");
		/// <summary>
		/// Holds DateTime.MinValue until the first key reaches the input handler, then the UTC time
		/// of the latest key.
		/// </summary>
		private static DateTime __xxx__x_x_xx__x__x_xx = DateTime.MinValue;
		#endregion
	}

	/// <summary>
	/// Pairs one key with its modifiers as an input binding.
	/// </summary>
	public class __xx_xxxx__x_xx__x_____ : IInputBinding {

		public Xwt.KeyboardKeyModifiers _____x_x_x_x_xx_x_xx__ { get; set; }
		public Xwt.KeyboardKey _xxxxxxxx__x_x__xxx_x_x_ { get; set; }

		public __xx_xxxx__x_xx__x_____(Xwt.KeyboardKeyModifiers modifiers, Xwt.KeyboardKey key) {
			_xxxxxxxx__x_x__xxx_x_x_ = key ;
			_____x_x_x_x_xx_x_xx__ = modifiers ;
		}

		/// <summary>
		/// Leaves both properties at their type defaults until they are set.
		/// </summary>
		public __xx_xxxx__x_xx__x_____() {
		}

	}

	/// <summary>
	/// C# allows the Attribute suffix to be left off, so this names the condition class below
	/// "BrainVisible".
	/// </summary>
	[_xxxx_x__xxxx_____x_x("BrainVisible")]
	public class _x_xx_x_x_x__xxxxx____x_ : __xx_xx___x_xx_xx___xxx {
		public override bool _xxxx_x___x__x____xxxx_ => true;
		/// <summary>
		/// Returns false, rather than throwing, when the window or its member is missing.
		/// </summary>
		public override bool __xx_____xx__x_xx_x_x___(___xx____xxxxxx_xx_x__x mainWindow) {
			return mainWindow != null && mainWindow._xxxxxxxxxx____xx_____x != null;
		}
	}

	[_xxxx_x__xxxx_____x_x("LinkFocused")]
	public class ____x__xx_xxx_____xxx___ : __xx_xx___x_xx_xx___xxx {
		public override bool _xxxx_x___x__x____xxxx_ => true;
		public override bool __xx_____xx__x_xx_x_x___(___xx____xxxxxx_xx_x__x mainWindow) {
			// Requires both the window and its member to be present. The explicit cast assumes the
			// property holds that type; any other type throws InvalidCastException.
			return mainWindow != null && mainWindow._xxxxxxxxxx____xx_____x != null && ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)mainWindow._xxxxxxxxxx____xx_____x.__x_x_xx__xx____x_xx_xxx).___x__x_x__x_x_x_x__x_.___x_xx___xx__x_xx____x != null;
		}
	}

	/// <summary>
	/// Restricted to classes. The name is set only through the constructor, so it is fixed once
	/// applied.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Class)]
	public class _xxxx_x__xxxx_____x_xAttribute : System.Attribute {
		public string _x_x_x_x__x_____x___x { get; private set; }

		public _xxxx_x__xxxx_____x_xAttribute(string name) {
			_x_x_x_x__x_____x___x = name;
		}
	}

	/// <summary>
	/// Base for named conditions that are evaluated against the main window. Both subclasses shown
	/// return true for the property and test the window's state in the method.
	/// </summary>
	public abstract class __xx_xx___x_xx_xx___xxx {

		public abstract bool _xxxx_x___x__x____xxxx_ { get; }

		public abstract bool __xx_____xx__x_xx_x_x___(___xx____xxxxxx_xx_x__x mainWindow);
	}
}
