// Stand-in for the Xwt UI toolkit (headless): keyboard keys as the project's key bindings name them (console key, configuration name, macOS key code and characters) and shortcuts.
using System;
using System.Collections.Generic;

namespace Xwt
{
	[Flags]
	public enum KeyboardKeyModifiers
	{
		Shift = 1,
		Control = 2,
		Alt = 4,
		Command = 8,
	}

	/// <summary>A key of the keyboard: its System.ConsoleKey, the name bindings are saved under, and its macOS key code and characters.</summary>
	public sealed class KeyboardKey : IEquatable<KeyboardKey>
	{
		KeyboardKey (ConsoleKey consoleKey, int macKeyCode, char macInputCharacter, char macMenuCharacter, string configurationString = null)
		{
			ConsoleKey = consoleKey;
			MacInputKeyCode = macKeyCode;
			MacInputCharacter = macInputCharacter;
			MacMenuCharacter = macMenuCharacter;
			ConfigurationString = configurationString ?? consoleKey.ToString ();
		}

		public ConsoleKey ConsoleKey { get; }
		public string ConfigurationString { get; }
		public int MacInputKeyCode { get; }
		public char MacInputCharacter { get; }
		public char MacMenuCharacter { get; }

		public static IReadOnlyList<KeyboardKey> AllKeys { get; } = Build ();

		static KeyboardKey[] Build ()
		{
			var keys = new List<KeyboardKey> ();
			// macOS virtual key codes of the letters A..Z and digits 0..9
			int[] letterCodes = { 0, 11, 8, 2, 14, 3, 5, 4, 34, 38, 40, 37, 46, 45, 31, 35, 12, 15, 1, 17, 32, 9, 13, 7, 16, 6 };
			for (int i = 0; i < 26; i++) {
				char c = (char)('A' + i);
				keys.Add (new KeyboardKey (ConsoleKey.A + i, letterCodes[i], c, c));
			}
			int[] digitCodes = { 29, 18, 19, 20, 21, 23, 22, 26, 28, 25 };
			for (int i = 0; i < 10; i++) {
				char c = (char)('0' + i);
				keys.Add (new KeyboardKey (ConsoleKey.D0 + i, digitCodes[i], c, c));
			}
			// F1..F20 with their macOS key codes; the menu character is the function-key character (0xF704 + n)
			int[] fCodes = { 122, 120, 99, 118, 96, 97, 98, 100, 101, 109, 103, 111, 105, 107, 113, 106, 64, 79, 80, 90 };
			for (int i = 0; i < 24; i++)
				keys.Add (new KeyboardKey (ConsoleKey.F1 + i, i < fCodes.Length ? fCodes[i] : -1, '\0', (char)(0xF704 + i)));
			keys.Add (new KeyboardKey (ConsoleKey.Enter, 36, '\r', '\r'));
			keys.Add (new KeyboardKey (ConsoleKey.Escape, 53, '\u001b', '\u001b'));
			keys.Add (new KeyboardKey (ConsoleKey.Tab, 48, '\t', '\t'));
			keys.Add (new KeyboardKey (ConsoleKey.Spacebar, 49, ' ', ' '));
			keys.Add (new KeyboardKey (ConsoleKey.Backspace, 51, '\b', '\b'));
			keys.Add (new KeyboardKey (ConsoleKey.Delete, 117, '\u007f', (char)0xF728));
			keys.Add (new KeyboardKey (ConsoleKey.Insert, 114, '\0', (char)0xF727));
			keys.Add (new KeyboardKey (ConsoleKey.Home, 115, '\0', (char)0xF729));
			keys.Add (new KeyboardKey (ConsoleKey.End, 119, '\0', (char)0xF72B));
			keys.Add (new KeyboardKey (ConsoleKey.PageUp, 116, '\0', (char)0xF72C));
			keys.Add (new KeyboardKey (ConsoleKey.PageDown, 121, '\0', (char)0xF72D));
			keys.Add (new KeyboardKey (ConsoleKey.LeftArrow, 123, '\0', (char)0xF702));
			keys.Add (new KeyboardKey (ConsoleKey.RightArrow, 124, '\0', (char)0xF703));
			keys.Add (new KeyboardKey (ConsoleKey.DownArrow, 125, '\0', (char)0xF701));
			keys.Add (new KeyboardKey (ConsoleKey.UpArrow, 126, '\0', (char)0xF700));
			keys.Add (new KeyboardKey (ConsoleKey.OemPeriod, 47, '.', '.'));
			keys.Add (new KeyboardKey (ConsoleKey.OemComma, 43, ',', ','));
			keys.Add (new KeyboardKey (ConsoleKey.OemMinus, 27, '-', '-'));
			keys.Add (new KeyboardKey (ConsoleKey.OemPlus, 24, '=', '='));
			keys.Add (new KeyboardKey (ConsoleKey.Oem1, 41, ';', ';'));
			keys.Add (new KeyboardKey (ConsoleKey.Oem2, 44, '/', '/'));
			keys.Add (new KeyboardKey (ConsoleKey.Oem3, 50, '`', '`'));
			keys.Add (new KeyboardKey (ConsoleKey.Oem4, 33, '[', '['));
			keys.Add (new KeyboardKey (ConsoleKey.Oem5, 42, '\\', '\\'));
			keys.Add (new KeyboardKey (ConsoleKey.Oem6, 30, ']', ']'));
			keys.Add (new KeyboardKey (ConsoleKey.Oem7, 39, '\'', '\''));
			return keys.ToArray ();
		}

		public bool Equals (KeyboardKey other) => other is object && other.ConsoleKey == ConsoleKey;
		public override bool Equals (object obj) => Equals (obj as KeyboardKey);
		public override int GetHashCode () => (int)ConsoleKey;
		public override string ToString () => ConfigurationString;
		public static bool operator == (KeyboardKey a, KeyboardKey b) => ReferenceEquals (a, b) || (a is object && a.Equals (b));
		public static bool operator != (KeyboardKey a, KeyboardKey b) => !(a == b);
	}

	/// <summary>A key with its modifiers, as a menu item shows it.</summary>
	public sealed class KeyShortcut : IEquatable<KeyShortcut>
	{
		public KeyShortcut (KeyboardKey key, KeyboardKeyModifiers modifiers)
		{
			Key = key;
			Modifiers = modifiers;
		}

		public KeyboardKey Key { get; }
		public KeyboardKeyModifiers Modifiers { get; }

		public bool Equals (KeyShortcut other) => other != null && other.Key == Key && other.Modifiers == Modifiers;
		public override bool Equals (object obj) => Equals (obj as KeyShortcut);
		public override int GetHashCode () => HashCode.Combine (Key, Modifiers);

		public override string ToString ()
		{
			var s = "";
			if (Modifiers.HasFlag (KeyboardKeyModifiers.Control)) s += "Ctrl+";
			if (Modifiers.HasFlag (KeyboardKeyModifiers.Alt)) s += "Alt+";
			if (Modifiers.HasFlag (KeyboardKeyModifiers.Shift)) s += "Shift+";
			if (Modifiers.HasFlag (KeyboardKeyModifiers.Command)) s += "Cmd+";
			return s + Key;
		}
	}
}
