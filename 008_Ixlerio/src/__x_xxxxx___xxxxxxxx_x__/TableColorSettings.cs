/*
 * Holds up to ten optional table colors plus a sparse map from column index to a non-negative
 * integer. These move between an attribute node and a table reached through an organizer. Load
 * reassigns every color and replaces the column map, and Save writes only what is set.
 * ApplyToTable writes the set colors and the column list at one row position, then makes one
 * closing call on the organizer. Attribute names and fixed texts are built at run time by
 * DecodeString.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio.___xx___x_xxx_x__xxx_;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
	public class TableColorSettings
	{
		/// <summary>
		/// Each color is optional: null means unset, so Save skips it and ApplyToTable writes
		/// nothing for it.
		/// </summary>
		public SKColor? Color1;

		public SKColor? Color2;

		public SKColor? Color3;

		public SKColor? Color4;

		public SKColor? Color5;

		public SKColor? Color6;

		public SKColor? Color7;

		public SKColor? Color8;

		public SKColor? Color9;

		public SKColor? Color10;

		/// <summary>
		/// Absent keys read back as -1 through GetColumnValue, and SetColumnValue keeps negatives
		/// out of the map.
		/// </summary>
		private Dictionary<int, int> _columnValues = new Dictionary<int, int>();

		public int GetColumnValue(int column)
		{
			if (_columnValues.ContainsKey(column))
			{
				return _columnValues[column];
			}
			return -1;
		}

		/// <summary>
		/// True only when all ten colors are null and no column value is stored.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return !Color1.HasValue && !Color2.HasValue && !Color3.HasValue && !Color4.HasValue && !Color5.HasValue && !Color6.HasValue && !Color7.HasValue && !Color8.HasValue && !Color9.HasValue && !Color10.HasValue && !(_columnValues.Count > 0);
			}
		}

		public void SetColumnValue(int column, int value)
		{
			// A negative value acts as a delete, so SetColumnValue(3, -1) removes key 3 and
			// GetColumnValue(3) then returns -1. Zero or any positive value overwrites the entry.
			if (value < 0)
			{
				if (_columnValues.ContainsKey(column))
				{
					_columnValues.Remove(column);
				}
			}
			else
			{
				_columnValues[column] = value;
			}
		}

		/// <summary>
		/// Every color is reassigned, so a color missing on the node becomes null rather than
		/// keeping an earlier value.
		/// </summary>
		public void Load(__x_x_xx_xxxxxxxxxx___xx node)
		{
			Color1 = ReadColor(node, DecodeString("", "K\u0085çê7\u008D"));
			Color2 = ReadColor(node, DecodeString("", "c\u0004H7¨&¯\u00874"));
			Color3 = ReadColor(node, DecodeString("", "5mq^µ\u000Fh"));
			Color4 = ReadColor(node, DecodeString("MAAS\u0010'$>6\u0012", ""));
			Color5 = ReadColor(node, DecodeString("", "lEÃ£7\u007F\u007FOG"));
			Color6 = ReadColor(node, DecodeString("\t\u001F\u000F÷ÿ¿ëÏÐ\u0083ÓÓ±¯¶ª°\u0093\u0083\u0090Ö`e}wm", "³òNz\u0012ê\u008DÍõ"));
			Color7 = ReadColor(node, DecodeString("ÅÃÃËËë¿»¬Ï\u0085\u0099\u0099\u009B+n{wM[", "\u0088Ï÷Sà¨.`2B\u0095."));
			Color8 = ReadColor(node, DecodeString("\u001Aêøâì²ÅÂØÎ¯§ýµ¿\u0086\u0087\u0094\u0088m|~s3FC_U3", "mÏdÚ\u000CWÙ\u0011S\u009C"));
			Color9 = ReadColor(node, DecodeString("ECCKKk.;7\u0017\u0004\u001EZ\u0018êþöýÓÇÚØÙé¨½µ\u008F\u0095", ""));
			Color10 = ReadColor(node, DecodeString("BB@J4j-:0\u0016\u0007\u001FU\u0013ïãñ¶ÁÆÜØÌ", "ðw¡\u001A½RÐÊ\u007F\u0092\u0086µW£Ý\"="));
			string text = node._xx_xxx_____xxx___x_xx(DecodeString("", "Æ¬I«=>ã\nªÄ"), DecodeString("", ""));
			// The map is cleared before parsing, so a node without the list leaves no column
			// values. A non-integer entry makes int.Parse throw after the map is already cleared.
			_columnValues.Clear();
			if (text != null)
			{
				string[] array = text.Split(new char[1] { ',' });
				for (int i = 0; i < array.Length; i++)
				{
					// Each entry maps to its position and negatives are dropped by SetColumnValue,
					// so "5,-1,7" yields {0:5, 2:7}.
					SetColumnValue(i, int.Parse(array[i]));
				}
			}
		}

		/// <summary>
		/// Returns null when the attribute is absent, unrecognised, or fails to parse.
		/// </summary>
		private SKColor? ReadColor(__x_x_xx_xxxxxxxxxx___xx node, string attributeName)
		{
			string text = node._xx_xxx_____xxx___x_xx(DecodeString("úôþÏÏ", ""), attributeName);
			if (text != null)
			{
				// Text with the expected prefix has its first char removed and the rest parsed by
				// SKColor.TryParse. A failed parse falls through to null.
				if (text.StartsWith(DecodeString("í", "åàØ/\u009Aâ\u0087J"), StringComparison.OrdinalIgnoreCase))
				{
					if (SKColor.TryParse(text.Substring(1), out var result))
					{
						return result;
					}
				}
				else if (text == DecodeString("öûñùíÕÍÁß¯¼", ""))
				{
					// One exact text is read as a fully transparent color.
					return SKColors.Transparent;
				}
			}
			return null;
		}

		public void ApplyToTable(IIxlerioOrganizer organizer, _x_x___x_x____x_xxxxx_x target, int index)
		{
			// The position is (index, 0) and is passed as both the first and second argument of
			// every write below.
			_x__xxx_xxx_xx____xx___ position = new _x__xxx_xxx_xx____xx___(index, 0);
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color1, DecodeString("", "º0óù²Â\u0083"));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color2, DecodeString("", "h-\u001Eíª\u0004^Ê"));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color3, DecodeString("$ 'w\u0003\t\u000C\u001D\u001Aöäç÷Ä\u008AÍÚÐ¬¸", ""));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color4, DecodeString("", ""));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color5, DecodeString("", ""));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color6, DecodeString("\u009Bl~`n\u000CZ@A\u0010\"$ <\u0007\u0015\u0001\0\u0012ç§ò÷óÉß", "WâÑñ\u00AD"));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color7, DecodeString("", "\u0093ÍÏ·²ýñ"));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color8, DecodeString("LXJL2`74\u000E\u001C\u001D\u0019SçíðñÆÚÀÃÓ\u00A0æ±¶\u008C\u0088\u009C", "G\u000EÞõZ\nþ¤\u007FÍ"));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color9, DecodeString("èüîÐÞ\u009CÛÐª¸¹µÏ\u008F\u009F\u0085\u009Ba\u007F{nLM\u001DTQ)#!", "z÷7äaù\u0080ò\"k\u0084"));
			ApplyTableColorAttribute(organizer._x___xxxxxx_xx_xxx_x_x, target, position, Color10, DecodeString("", "\u0087-éØ\u0019æqTÙ¤ó"));
			// Column values are written densely from 0 to the largest key, and GetColumnValue
			// fills the gaps with -1. For example, {0:5, 2:7} becomes 5, -1, 7, with the decoded
			// separator between them.
			if (_columnValues.Count > 0)
			{
				int num = _columnValues.Keys.Max();
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 0; i <= num; i++)
				{
					if (i > 0)
					{
						stringBuilder.Append(DecodeString("ø", ""));
					}
					int num2 = GetColumnValue(i);
					stringBuilder.Append($"{num2}");
				}
				organizer._x___xxxxxx_xx_xxx_x_x.__xx_xx_x_________x__x(position, position, DecodeString("1-16\u0004", "l íÊö(I\u0001ë\u000Fè"), DecodeString("ÿÌÆÄÕÑëº½¿\u0096\u0081\u0083", ""), $"{stringBuilder}", target, false);
			}
			// Called once after all writes, even when no color and no column value was written.
			organizer._____x_xxx_x_x____xx___x();
		}

		public void Save(__x_x_xx_xxxxxxxxxx___xx node, bool includeColumnValues)
		{
			// Only set colors are written, and Color6 is written before Color5 and Color9 before
			// Color8.
			if (Color1.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("", "s¶vO"), DecodeString("", ""), Color1.ToString());
			}
			if (Color2.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("g{CDJ", "§ºÌã8\u008D"), DecodeString("X +$1/\u000B\u001E\u001C\u001D\u00ADäáùóÑ", "\u00121üù"), Color2.ToString());
			}
			if (Color3.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("", "PÜmK¼"), DecodeString("UW6d26=\u000E\u000B\u0001\u0015ôæë»þËÇÝË", "¦Í\u0091.é"), Color3.ToString());
			}
			if (Color4.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("", ""), DecodeString("eyy{\u0008O\\V.:", "èõÍ\\´\u00AD"), Color4.ToString());
			}
			if (Color6.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("?3;\u000C\u0002", "\n\u0097°øUF"), DecodeString("", ",ßøåü©¿`\u0085Kªñ\t"), Color6.ToString());
			}
			if (Color5.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("õéíúø", "§Î\"è"), DecodeString("Ù¯¿§¯Ï\u009B\u009F\u0080ÓdlwpE[_BP!a05\r\u0007\u001D", ""), Color5.ToString());
			}
			if (Color7.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("åùýÊÈ", "à³3Éo[_Û"), DecodeString("", "Ø\u0013b\"0[MD\u0012'¹"), Color7.ToString());
			}
			if (Color9.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("\u0007\u001Bãäê", "t\u0099@%E&ê\u009A"), DecodeString("usS[[\u001B^+''4\u000EJ\u0008\u001A\u000Eæíã÷êÈÉ\u0099Ø\u00AD¥¿¥", "*\u001BheD}í¥±=â("), Color9.ToString());
			}
			if (Color8.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("", ""), DecodeString("ÐÔ¶¸¦ô\u0083\u0088\u0082\u0080\u0091j&pxCLIGS6$5u<\t\u0001\u001B\t", ""), Color8.ToString());
			}
			if (Color10.HasValue)
			{
				node._x_xxxxxx__xx_xxx_xx__x(DecodeString("#?\u0007\0\u0016", ""), DecodeString("Û\u00AD¹¡\u00ADÍ\u0084\u0081\u0099\u0089ie?uIIK\u0018_,&>*", "ÒE¿å·ùà"), Color10.ToString());
			}
			// Column values are written only when requested and present, and the Max calls below
			// would throw on an empty key set.
			if (_columnValues.Count <= 0 || !includeColumnValues)
			{
				return;
			}
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i <= _columnValues.Keys.Max(); i++)
			{
				// Indices below the first key in the dictionary's enumeration order get a fixed
				// piece instead of a number.
				if (_columnValues.Keys.ElementAt(0) > i)
				{
					stringBuilder.Append(DecodeString("ïøü", "1*\u001DJK¸d@"));
					continue;
				}
				_columnValues.TryGetValue(i, out var value);
				// TryGetValue yields 0 for a missing index, and 0 is then written as -1, so a
				// stored 0 is saved the same way as a missing column.
				value = ((value == 0) ? (-1) : value);
				// Only the largest key gets no trailing separator. For example, {0:5, 2:7}
				// produces 5, then -1, then 7, with separators only between them.
				if (i != _columnValues.Keys.Max())
				{
					stringBuilder.Append($"{value}" + DecodeString("a", "b,º\u0004¦ª\u008DWC"));
				}
				else
				{
					stringBuilder.Append($"{value}");
				}
			}
			string text = stringBuilder.ToString();
			node._x_xxxxxx__xx_xxx_xx__x(DecodeString("5)-:8", "îgA©C&³\u007F¨9"), DecodeString("ãèâàñÍ\u0087ÆÑÛ²¥§", ""), text);
		}

		/// <summary>
		/// Null colors are skipped. A zero-alpha color is written as a fixed text instead of its
		/// color string, and any other color as SKColor's string form.
		/// </summary>
		private void ApplyTableColorAttribute(_x_x___xxx_xx_xxx_xx____ table, _x_x___x_x____x_xxxxx_x target, _x__xxx_xxx_xx____xx___ position, SKColor? color, string attributeName)
		{
			if (color.HasValue)
			{
				if (color.Value.Alpha == 0)
				{
					table.__xx_xx_x_________x__x(position, position, DecodeString("", "e¡\u0019µï"), attributeName, DecodeString("UZNXN4* <\u000E\u0013", "EbÁ·\u0092x1\u0018"), target, false);
				}
				else
				{
					table.__xx_xx_x_________x__x(position, position, DecodeString("îÀÊÃÓ", ""), attributeName, color.ToString() ?? "", target, false);
				}
			}
		}

		/// <summary>
		/// Same scheme as the one in OffsetValue: the seed is the sum of the key's first four
		/// chars, and char i is XORed with (seed + 7·i) % 255.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
