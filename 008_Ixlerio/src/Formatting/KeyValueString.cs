/*
 * Wraps a string made of a base name followed by an optional list of key=value pairs, and exposes
 * three of those pairs as Option, Width and Height. The constructor stores the string in Raw and
 * parses the pairs once into Values. Each property setter then edits Values and calls UpdateRaw,
 * which rebuilds Raw from BaseName and the current pairs. Key names and delimiters come from
 * Decode at run time.
 */
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.Formatting
{
	public class KeyValueString
	{
		/// <summary>
		/// Everything before the first match of the delimiter, or the whole of Raw when there is no
		/// match.
		/// </summary>
		public string BaseName
		{
			get
			{
				var index = Raw.IndexOf(Decode(" .", ":(=c[u"));

				if (index == -1)
					return Raw;

				return Raw.Remove(index);
			}
		}

		private Dictionary<string, string> Values
		{
			get;
			set;
		}

		private Dictionary<string, string> ParseValues()
		{
			var values = new Dictionary<string, string>();

			var start = Raw.IndexOf(Decode("tz", ""));

			if (start == -1)
				return values;

			// Skips two characters past the match, the delimiter length this code assumes.
			var rest = Raw.Substring(start + 2);

			if (rest.EndsWith(Decode("\u0013", "ãH,ÞPbbÙK")))
			{
				rest = rest.Remove(rest.Length - 1);
			}

			// Pairs split on ';' then '='; a pair with no '=' or more than one is dropped, and a
			// repeated key makes Dictionary.Add throw.
			foreach (var pair in rest.Split(';'))
			{
				var parts = pair.Split('=');

				if (parts.Length == 2)
				{
					values.Add(parts[0], parts[1]);
				}
			}

			return values;
		}

		public string Option
		{
			get
			{
				if (Values.ContainsKey(Decode("", "")))
					return Values[Decode("ce\u007FSDNO", "")];

				return null;
			}
			set
			{
				// Null removes the entry; any other value adds or overwrites it, and Raw is
				// rebuilt in every case.
				if (value == null)
				{
					if (Values.ContainsKey(Decode("", "\u0093p]\u0087Ú÷Õ")))
					{
						Values.Remove(Decode("", "¨'ü\u008B\u001Bà¡î^"));
					}
				}
				else if (!Values.ContainsKey(Decode("ùëÁÙÞØ¹", "fÕ¡¸I~")))
				{
					Values.Add(Decode("\u0019\u000BáùþøÙ", ""), value ?? "");
				}
				else
				{
					Values[Decode("M_UER$5", "")] = value ?? "";
				}

				UpdateRaw();
			}
		}

		public int? Width
		{
			get
			{
				if (Values.ContainsKey(Decode("\rèìûþ", "Cnèßh^øX")))
				{
					var str = Values[Decode("îÉÃÚÝ", "\u000Bá\n¢*N")];
					// One trailing character is stripped before parsing; a missing key or text
					// that is still not an integer gives null.
					if (str.EndsWith(Decode("m", "\u00100ýÞ\u0096JNo!Ë")))
					{
						str = str.Remove(str.Length - 1);
					}

					if (int.TryParse(str, out var number))
						return number;
				}

				return null;
			}
			set
			{
				if (value == null)
				{
					if (Values.ContainsKey(Decode("íÈÌÛÞ", "ËV6B\u0004")))
					{
						Values.Remove(Decode("ÄÓ¥¼§", "f2¸bs\u001CNüÕÔ,FT"));
					}
				}
				else if (!Values.ContainsKey(Decode("Ì«\u00AD¤¿", "øAf\u001B^Pðo¹")))
				{
					// The number is stored with a one-character suffix appended.
					Values.Add(Decode("ôãõì÷", ""), $"{value}" + Decode("\u0099", ""));
				}
				else
				{
					Values[Decode("\u008Dkmd\u007F", "")] = $"{value}" + Decode("ñ", "\t,Rù\u0097UÄ");
				}

				UpdateRaw();
			}
		}

		public int? Height
		{
			get
			{
				if (Values.ContainsKey(Decode("", "")))
				{
					var str = Values[Decode("æü¶¹Ü", "=Ó]?¹\u001E\u000B\u000E:#")];
					if (str.EndsWith(Decode("\u0008", "µ\u008C\u001B\u001BtÕe!Ö÷")))
					{
						str = str.Remove(str.Length - 1);
					}

					if (int.TryParse(str, out var number))
						return number;
				}

				return null;
			}
			set
			{
				if (value == null)
				{
					if (Values.ContainsKey(Decode("æüØÓ\u0083ÝÙª\u00AD¹¬", "i.\u000CîÞVÉÊ")))
					{
						Values.Remove(Decode("Ðü×ÜìÒ", ")EäUª³uL\u001Eh©ß\u000B\u0007´Âzþ+Ôê"));
					}
				}
				else if (!Values.ContainsKey(Decode("åÔÄÚ×", "ÔTz\t\u009a©m")))
				{
					Values.Add(Decode("±°¼¡\u009aÑ", "\u0091ðòZú¿"), $"{value}" + Decode("\u008B", "ÃJ¹4¸PPyé"));
				}
				else
				{
					Values[Decode("÷ÂÎÂÞ", "[G{9=\u0095")] = $"{value}" + Decode("\u0090", "Ñ<«'ÈÔ\u000B0î³\u001E");
				}

				UpdateRaw();
			}
		}

		private void UpdateRaw()
		{
			var builder = new StringBuilder();
			// BaseName is read from the old Raw before Raw is replaced, so the base name carries
			// over.
			builder.Append(BaseName + Decode("íñ", "\u00954ÁCì\u0017K"));
			var first = true;
			// Pairs are written in dictionary enumeration order, with a separator between
			// consecutive pairs.
			foreach (var pair in Values)
			{
				if (!first)
				{
					builder.Append(Decode("8", "Qî ¢Èz"));
				}
				builder.Append(pair.Key + Decode("\u008B", "ÙÑ$æk¾\nÎ\u0008\"¶Ê\u0082") + pair.Value);
				first = false;
			}
			builder.Append(Decode("n", ""));

			Raw = builder.ToString();
		}

		public string Raw
		{
			get;
			private set;
		}

		/// <summary>
		/// Values is parsed only here, so later pair changes must go through the setters to reach
		/// Raw.
		/// </summary>
		public KeyValueString(string raw)
		{
			Raw = raw;
			Values = ParseValues();
		}

		/// <summary>
		/// Same XOR scheme as LineFormatter.Decode: (seed + 7 × index) mod 255, seed being the sum
		/// of the key's first four characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for(int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
