/*
 * Holds the settings of one item in public fields and properties that can be changed freely,
 * except Kind, Source, Mode and Category, which only the constructor sets. Kind also decides
 * whether IsEnabled can report true or be written at all.
 */
using System;
using System.Collections.Generic;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class ItemDescriptor {
		public string Name;
		public string Label;
		public bool IsPinned;
		public DateTime Timestamp;
		bool isEnabled;

		public __xxx__x__x__xxxxxx__x Kind { get; private set; }
		public _x__x_____x__xxxxxx__ Source { get; private set; }
		public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____ Category { get; private set; }
		public __x_x__x__xxx_xxx____x__ Mode { get; private set; }

		public string Title { get; set; }
		public string Text { get; set; } = "";

		public string Note { get; set; }
		public __x___xxx__xxxx____x_x_x._xx__x_x____xx____x___x_ Content { get; set; }

		public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__ Style { get; set; }
		public Guid Id { get; set; }

		/// <summary>
		/// Reading gives false for any other Kind even if the field was set, and writing under any
		/// other Kind throws instead of storing the value.
		/// </summary>
		public bool IsEnabled { get => (Kind == __xxx__x__x__xxxxxx__x._xx_x_x__x__xx___x_x__xx || Kind == __xxx__x__x__xxxxxx__x.__xxx_xxx__x_x_xx_xxxx_x) && isEnabled; set { if (Kind == __xxx__x__x__xxxxxx__x._xx_x_x__x__xx___x_x__xx || Kind == __xxx__x__x__xxxxxx__x.__xxx_xxx__x_x_xx_xxxx_x) isEnabled = value; else throw new InvalidOperationException(DecodeString("накрой пирожками", "креветки коробков")); } }
		public bool IsDefault { get; set; }
		public int Count { get; set; } = 1;

		public Color? ForegroundColor { get; set; }
		public Color? BackgroundColor { get; set; }

		public Color? BorderColor { get; set; }

		public Guid ParentId { get; set; }
		public Guid TypeId { get; set; }


		public Color? AccentColor { get; set; }
		public int? Size { get; set; }

		public List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___> Entries { get; set; }

		public Guid OwnerId { get; set; }

		/// <summary>
		/// Mode and Category may be left out, and Category then falls back to the enum value 0.
		/// </summary>
		public ItemDescriptor(__xxx__x__x__xxxxxx__x kind, _x__x_____x__xxxxxx__ source, __x_x__x__xxx_xxx____x__ mode = __x_x__x__xxx_xxx____x__._x__xxx___xx_x__xxxx___x, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____ category = (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_xx_xx__x_x_x_xx_____)0) { Kind = kind;
			Source = source;
			Mode = mode;
			Category = category;
		}

		private static string DecodeString(string text, string key)
		{
			var chars = text.ToCharArray();
			// Sums the first four characters of key into one char, so a key shorter than four
			// characters makes indexing throw.
			char secretKey = (char)(key[0] + key[1] + key[2] + key[3]);

			for (int i = 0; i < chars.Length; i++)
			{
				// Because % binds tighter than ^, each char is XORed with (secretKey + 7*i) modulo
				// 255, a mask that changes with each position.
				chars[i] = (char)(chars[i] ^ (secretKey + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
