/*
 * Describes one menu entry: its kind, command, condition, child entries and text metadata.
 * GetTitle chooses the title source by kind and limits long titles to 40 characters, with a suffix
 * chosen by Platforms.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_x_x_________xx_____x;

public class MenuNode
{
	public __x__xxxx_x_xx_x_x_xxx_ Kind { get; set; }

	public ___x_xxxxx_xx_xx____xxx_._x__xx__x__xx_x_x____x_ Command { get; set; }

	public _x___x_xx__xx_x____x__ Condition { get; set; }

	public List<MenuNode> Children { get; set; }

	public string GetTitle(___x_x_x__x____x__xxxx__ context)
	{
		string text = string.Empty;
		// Kind 0 takes the title from Command. One other kind looks up a decoded prefix joined to
		// ResourceKey, and any other kind gives an empty title.
		text = ((Kind != 0) ? ((Kind != __x__xxxx_x_xx_x_x_xxx_.___x_x_x_x_x_________x) ? "" : WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("\u000F,>\"p", "החחח") + ResourceKey, 0, false)) : Command._xxx____xx___x_xx_xxxx_x(context));
		// For example, a 55-character title becomes its first 40 characters, trimmed, plus the
		// suffix.
		if (text.Length > 40)
		{
			if (Platforms != null && Platforms.Contains(DecodeString("#", "E")))
			{
				return text.Substring(0, 40).Trim() + DecodeString("kb}x", "籧蕆簰簶");
			}
			return text.Substring(0, 40).Trim() + DecodeString("»²\u008D", "Z¥;Zb:µ\u007F");
		}
		return text;
	}

	public string ShortcutText
	{
		get
		{
			if (Command == null || Command.___xx_xx___x_x____x_x_x == null)
			{
				return "";
			}
			// Only the first element of the shortcut type is used.
			_x_x__x___x______xxxx shortcut = Enumerable.OfType<_x_x__x___x______xxxx>((IEnumerable)Command.___xx_xx___x_x____x_x_x).FirstOrDefault();
			if (shortcut == null)
			{
				return "";
			}
			return PreferencesShortcutsPanel._______xxxx_xx_x_x_x_xx_(shortcut);
		}
	}

	public string Platforms { get; set; }

	public string ResourceKey { get; set; }

	private static string DecodeString(string value, string key)
	{
		// The first four key characters are summed into one char, so key needs at least four
		// characters.
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = value.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			// For example, a sum of 100 at index 2 gives the mask (100 + 14) % 255 = 114.
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}

	public string Name { get; set; }

	public string Description { get; set; }
}
