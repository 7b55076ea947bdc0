/*
 * Describes a menu entry whose kind decides where its label comes from: the command supplies it,
 * or a text lookup uses a decoded prefix plus LabelKey. Labels are capped at 40 characters,
 * ShortcutText shows the command's first keyboard binding, and Children allows nested entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio._xxxxxx_x_x_____x______
{

	public class MenuItemDefinition 
	{
		public _x_x_x___x___x_xx_x_x Kind {get;set;}

		public ___xxx_x_xx_xx__xxxx_x_.__xx_xxx__xxx_x_xx_x_x Command {get;set;}
		
		public _x__xxx___x_x__x_x_x____ Condition {get;set;}
		
		public List<MenuItemDefinition> Children {get;set;}

		public string GetLabel(____x__x_xx_x____xxx___x context)
		{
			var label = string.Empty;

			if (Kind == _x_x_x___x___x_xx_x_x.Command)
			{
				label = Command._x_x__x___xxxx_x_xxx_xx_(context);
			} 
			else if (Kind == _x_x_x___x___x_xx_x_x._xx_x_xx_xx__xxxxx_x_xx)
			{
				label = _xxxx_x_x__xx_x___x____.GetText(DecodeString("-\u0002\0\0R", "5ý7õ") + LabelKey, 0, false);
			}
			else
			{
				label = "";
			}

			// Longer labels are cut to 40 characters and trimmed, then given a suffix, and the
			// suffix depends on whether Options contains a decoded marker.
			if (label.Length > 40)
			{
				if (Options != null && Options.Contains(DecodeString("\"", "?tqÚ\u0011")))
				{
					return label.Substring(0, 40).Trim() + DecodeString("\u007FvqD", "¯¢c\u009Bç=");
				}

				return label.Substring(0, 40).Trim() + DecodeString("\u0014of", "-Á0\u001B\u0089daod");
			}
			return label;			
		}


		public string ShortcutText
		{
			get
			{
				if (Command == null ||
					Command.___xx___xx_xxxx_xxx_x___ == null)
				{
					return "";
				}

				// Only the first keyboard binding is shown, and other binding types are skipped.
				var gesture = Command.___xx___xx_xxxx_xxx_x___.OfType<KeyboardInputBinding>().FirstOrDefault();

				if (gesture == null)
				{
					return "";
				}

				return ___x_____x_xx___x__x_x_._xxx____xxxxx__x_(gesture);
			}
		}

		public string Options { get; set; }
		
		public string LabelKey { get; set; }
		
		public string Identifier { get; set; }
		
		public string Category {get;set;}

		private static string DecodeString(string text, string key)
		{
			// The key needs at least four characters, whose sum seeds the mask, and each position
			// is XORed with (seed + 7i) % 255.
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
