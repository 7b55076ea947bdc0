/*
 * Keyboard entry holding a kind, a command, a condition, nested entries and text fields; it
 * derives an item's display text, capped at 40 characters, and a shortcut string from the
 * command's first CommandedKeyBinding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.ValviDex.Windows;
using Ixlerio.Helpers;
using WelreLio.Core.Helpers;

namespace WelreLio.ValviDex.Keyboard
{
	public class _x___xx__x___x_x_xxxxx__
	{
		public _x_x_xxx___x_x_xxx_xxxx _xxx_xx_____x__xxx_xxx { get; set; }

		public _x_x_____x__________x_x_.________x__x_x_x_xx__x_ _xxx___x___x_xx______xx_ { get; set; }

		public __x_x_x_x_x_x__x___xx__x _x_xxxxx__x___xxxx_x___ { get; set; }

		/// <summary>
		/// Entries of this same type, so entries can nest into a tree.
		/// </summary>
		public List<_x___xx__x___x_x_xxxxx__> __xx_xxx___xxx__xx_xxxx { get; set; }

		public string ___x___x__x_xxxxx_x_x__x(___xxxxx____x_____xxx__x item)
		{
			string text = string.Empty;
			// The kind's default value asks the command for this item's text, one named kind goes
			// through GetText, and every other kind gets an empty string.
			if (this._xxx_xx_____x__xxx_xxx == default(_x_x_xxx___x_x_xxx_xxxx))
			{
				text = this._xxx___x___x_xx______xx_._xxxx_______x_xx__xxxx__(item);
			}
			else if (this._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._x__xxx_x_____x_xxxxxx_)
			{
				text = _x_xxxx____xxx_x__x_x__x.GetText(Unscramble(":\u001Bëù½", "k\u0019´>Ç\r") + this._x__x_x__xx__xx_xx_x_xx, 0, false);
			}
			else
			{
				text = "";
			}
			// A 55-character text keeps its first 40 characters, trimmed, plus one of two suffixes
			// chosen by whether _x_x___x___xxx__x_x_ contains a given character; 40 characters or
			// fewer come back unchanged.
			if (text.Length > 40)
			{
				if (this._x_x___x___xxx__x_x_ != null && this._x_x___x___xxx__x_x_.Contains(Unscramble("ª", "")))
				{
					return text.Substring(0, 40).Trim() + Unscramble(":5\u000C\u000B", "B⭳ᰉꨮ");
				}
				return text.Substring(0, 40).Trim() + Unscramble(";6ṅᕩ", "I1b繀");
			}
			else
			{
				return text;
			}
		}

		public string ____x__xx___x__x_______
		{
			get
			{
				if (this._xxx___x___x_xx______xx_ == null || this._xxx___x___x_xx______xx_.___xxxxx_x__x___x__x_x_ == null)
				{
					return "";
				}
				// Only CommandedKeyBinding entries count, and a missing command, binding list or
				// such entry gives an empty string.
				CommandedKeyBinding binding = this._xxx___x___x_xx______xx_.___xxxxx_x__x___x__x_x_.OfType<CommandedKeyBinding>().FirstOrDefault<CommandedKeyBinding>();
				if (binding == null)
				{
					return "";
				}
				return ___x__xx__xx__xx__xxx_xx._x_x_x_xxxx__xxx_x___xxx(binding);
			}
		}

		public string _x_x___x___xxx__x_x_ { get; set; }

		public string _x__x_x__xx__xx_xx_x_xx { get; set; }

		public string _xx_xx_xxx_x___xx_xxx_x { get; set; }

		public string _xx_x_x_x__xxxx_x_xx_x { get; set; }

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The seed sums the key's first four characters; because % binds before ^, each
				// character is XORed with (seed + 7*i) % 255, so a seed of 100 masks index 2 with
				// 114, and a second call with the same key restores the text.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
