/*
 * Holds up to ten optional table colors plus a map from column index to a non-negative integer,
 * and moves them between a SettingsStore and an organizer's attributes. LoadFrom fills every color
 * and rebuilds the column map from one comma-separated setting, while SaveTo writes back only the
 * colors that are set and, if asked, the columns. ApplyTo writes the same data as attributes under
 * one key built from the table id, then commits the organizer. Every setting and attribute name,
 * and the fixed marker texts, come from the private Decode routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Organizing;
using SkiaSharp;

namespace Ixlerio.Tables
{
	public class TableColors
	{
		/// <summary>
		/// Null means the color is unset; IsEmpty, SaveTo and ApplyTo all treat a null color as
		/// absent and skip it.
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
		/// Keys are column indexes; values are always zero or more, because SetColumnValue removes
		/// an entry rather than storing a negative value.
		/// </summary>
		private Dictionary<int, int> columnValues = new Dictionary<int, int>();

		/// <summary>
		/// Returns -1 when the column has no entry, so -1 stands for "no value" to callers and to
		/// the column text that ApplyTo builds.
		/// </summary>
		public int GetColumnValue(int column)
		{
			if (columnValues.ContainsKey(column))
			{
				return columnValues[column];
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
				return !Color1.HasValue && !Color2.HasValue && !Color3.HasValue && !Color4.HasValue && !Color5.HasValue && !Color6.HasValue && !Color7.HasValue && !Color8.HasValue && !Color9.HasValue && !Color10.HasValue && columnValues.Count <= 0;
			}
		}

		/// <summary>
		/// A negative value clears the column instead of storing it: after SetColumnValue(2, -1),
		/// GetColumnValue(2) returns -1. A value of zero or more is added or overwrites the
		/// existing one.
		/// </summary>
		public void SetColumnValue(int column, int value)
		{
			if (value < 0)
			{
				if (columnValues.ContainsKey(column))
				{
					columnValues.Remove(column);
				}
				return;
			}
			columnValues[column] = value;
		}

		/// <summary>
		/// Every color is overwritten, so a color missing from the settings becomes null rather
		/// than keeping its old value.
		/// </summary>
		public void LoadFrom(SettingsStore settings)
		{
			Color1 = ReadColor(settings, Decode("ááçùÄØÞÍÑ¢à·´\u008E\u0086\u0082", "9Å\u001Bm"));
			Color2 = ReadColor(settings, Decode("", "¹¡\u009EÜ}Dq\u0084\t"));
			Color3 = ReadColor(settings, Decode("¯¹¨Î\u0088\u0090\u009Bk`|ziMN\u001C[P*\"&", "Ö×q®4\u00ADì\u0089\u00839"));
			Color4 = ReadColor(settings, Decode("ËÇÛÙî©¾´°\u0094", ""));
			Color5 = ReadColor(settings, Decode("", "J\u001Bµ¬ig&µ\u000Ec\u0087"));
			Color6 = ReadColor(settings, Decode("", "§K4X·V\u008Cø"));
			Color7 = ReadColor(settings, Decode("", ""));
			Color8 = ReadColor(settings, Decode("", "Òs+n\u009A}"));
			Color9 = ReadColor(settings, Decode("53\u0013\u001B\u001B[\u001EëççôÎ\u008AÈÚÎ¦\u00AD£·ª\u0088\u0089Ù\u0098lf~j", "Ø\u0097îó\u000BÐØ´"));
			Color10 = ReadColor(settings, Decode("¨¼®\u0090\u009EÜ\u009Bok{xr\u000EFXVZk.;7\r\u001B", "É·É\u0083øñ±Å"));
			string text = settings.GetValue(Decode("", "Û:\\ñï«\u0086"), Decode("", "d\u0090\u0001l"));
			// The map is cleared before parsing, and item i of the list becomes column i: "3,-1,5"
			// stores columns 0 and 2 and leaves column 1 empty. int.Parse throws on an item that
			// is not an integer.
			columnValues.Clear();
			if (text != null)
			{
				string[] array = text.Split(',');
				for (int i = 0; i < array.Length; i++)
				{
					SetColumnValue(i, int.Parse(array[i]));
				}
			}
		}

		/// <summary>
		/// Yields a parsed color when the text starts with a fixed prefix and SKColor.TryParse
		/// accepts the rest, yields Transparent when the text equals one fixed marker, and yields
		/// null otherwise, including when parsing fails.
		/// </summary>
		private SKColor? ReadColor(SettingsStore settings, string name)
		{
			string text = settings.GetValue(Decode("ÕÉÍÚØ", ""), name);
			if (text != null)
			{
				if (text.StartsWith(Decode("\u009C", "ý;(^ò2.ù"), StringComparison.OrdinalIgnoreCase))
				{
					if (SKColor.TryParse(text.Substring(1), out SKColor vColor))
					{
						return vColor;
					}
				}
				else if (text == Decode("", ";k=èñ±@«\u001BQy\u009B\\j"))
				{
					return SKColors.Transparent;
				}
			}
			return null;
		}

		public void ApplyTo(IIxlerioOrganizer organizer, AttributeScope scope, int tableId)
		{
			// All attributes for this table share this single key, which is passed as both key
			// arguments of SetAttribute.
			AttributeKey attributeKey = new AttributeKey(tableId, 0);
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color1, Decode("", "|¯\u001Cb×'>\u0099°§"));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color2, Decode("", "Æ¨\u0097ð\u008B²\rÕÛ?Û\tÞ\u0014Eb"));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color3, Decode("", ""));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color4, Decode("", "o¨\u00AD\"\u0093"));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color5, Decode("\u0093\u0095vxf4RHY\u0018^\"):?-\t\u0018\u001A\u001F¯êÿûñ×", ""));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color6, Decode("TP24:x.\u000C\u001D\\\u001E\u0010ôèóéÍÜÞÓ\u0093¦£¿µ\u0093", "ìçQ\u000C\u009Etñ?\u0097"));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color7, Decode("/9%-\u0011A\u0001\u0015ö¥ãÿóÁ\u0086ÑÖ¬¨¼", "åÊHP=1×]\u0007U¹5§"));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color8, Decode("\u0091\u0097t~`6AF\\BS+a1;\u0002\u0003\u0008\u0004\u0012ñåö´ÃÈÂÚÎ", "NmøCó"));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color9, Decode("", ""));
			ApplyTableColorAttribute(organizer.Attributes, scope, attributeKey, Color10, Decode("", "\u0086Á{ \u0086ìØ\u000B\t)"));
			// Columns are written densely from 0 to the highest key, with GetColumnValue filling
			// gaps: keys {0:4, 2:7} give 4, -1 and 7 joined by the separator.
			if (columnValues.Count > 0)
			{
				int num = Enumerable.Max(columnValues.Keys);
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				for (int i = 0; i <= num; i++)
				{
					if (i > 0)
					{
						stringBuilder.Append(Decode("z", "õø:-$"));
					}
					int num2 = GetColumnValue(i);
					stringBuilder.Append($"{num2}");
				}
				organizer.Attributes.SetAttribute(attributeKey, attributeKey, Decode(" :\0\u0005\u0015", ""), Decode("ñöÌÒÃÛ\u0091´£µ¬·\u0095", "Q\u0088Îéá+"), stringBuilder.ToString(), scope, false);
			}
			// Commit runs even when no attribute was set.
			organizer.Commit();
		}

		/// <summary>
		/// Colors that are null write nothing, so whatever the settings already hold for them stays
		/// in place.
		/// </summary>
		public void SaveTo(SettingsStore settings, bool includeColumns)
		{
			if (Color1.HasValue)
			{
				settings.SetValue(Decode("ÁÝ¡¦´", "ß$âÎ/gN\u001D×ªõ"), Decode("", ";\u008DOxØ\u009AP"), Color1.ToString());
			}
			if (Color2.HasValue)
			{
				settings.SetValue(Decode("úôþÏÏ", "8\u0080âò{@(Ü"), Decode("", "ß\u0016ÉÙ,ÁK"), Color2.ToString());
			}
			if (Color3.HasValue)
			{
				settings.SetValue(Decode("Î\u00A0ª£³", "B´ðÒ÷#_(7h"), Decode("°´«Ë\u008F\u0095\u0098hmcwjHI\u0019X-%?%", ""), Color3.ToString());
			}
			if (Color4.HasValue)
			{
				settings.SetValue(Decode("Î\u00A0ª£³", "á\u0012¢$"), Decode("dfxx\tH]U/5", "\u009F3ìHË4\u0002"), Color4.ToString());
			}
			if (Color6.HasValue)
			{
				settings.SetValue(Decode("þðúóÃ", "zñÊS"), Decode("D@BDJh><-L\u000E\0\u0004\u0018ãùýìÎÃ\u0083ÖÓ¯¥£", ""), Color6.ToString());
			}
			if (Color5.HasValue)
			{
				settings.SetValue(Decode("", "%\u0002¦\u009B\u00A0"), Decode("h|nP^\u001CJP1`6:\u0001\u0002\u0017\u0005\u0011ðâ÷·ÂÇÃÙÏ", "\r\u008Evû"), Color5.ToString());
			}
			if (Color7.HasValue)
			{
				settings.SetValue(Decode("\u000Fãëüò", "Î\\«¤\u000Bx§.\u008D\u0008<"), Decode(")?/\u0017\u001F_\u000Bïð£ùõÍÏ\u009CÛÐª¢¦", ""), Color7.ToString());
			}
			if (Color9.HasValue)
			{
				settings.SetValue(Decode("\u0087\u009B`eu", "ý/«\u001B\n<\rX\u0090"), Decode("", ""), Color9.ToString());
			}
			if (Color8.HasValue)
			{
				settings.SetValue(Decode("", ""), Decode(">6\u0014\u001E\0VáæüâóË\u0081ÑÛ¢£¨¤²\u0091\u0085\u0096Ôbgcyo", "·\u007F_Á5+Ú¯\u0082\u00A0·Ä"), Color8.ToString());
			}
			if (Color10.HasValue)
			{
				settings.SetValue(Decode("kGOX^", "\u0003´Ø\u008E¢r\nõ¯"), Decode("ÈÜÎ°¾ü»°\u008A\u0098\u0099\u0095.fxvz\u000BN[W-;", "1~\u0096hÄj9Ö\u0016"), Color10.ToString());
			}
			// Column text is written only when includeColumns is true and at least one column
			// value exists.
			if (columnValues.Count > 0 && includeColumns)
			{
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				for (int i = 0; i <= Enumerable.Max(columnValues.Keys); i++)
				{
					// Compares against the first key in the dictionary's enumeration order; each
					// index below it gets a fixed filler text instead of a number.
					if (Enumerable.ElementAt(columnValues.Keys, 0) > i)
					{
						stringBuilder.Append(Decode("\u000B\u001C\u0018", "yI$?"));
						continue;
					}
					// TryGetValue leaves 0 for a missing key, and the next step turns 0 into -1,
					// so a stored 0 and a missing column are written the same way.
					columnValues.TryGetValue(i, out var value);
					value = ((value != 0) ? value : (-1));
					// The separator follows every entry except the one at the highest key.
					if (i != Enumerable.Max(columnValues.Keys))
					{
						stringBuilder.Append($"{value}" + Decode("ª", "`Iðë¬;ïYÀ\u0019\u000B"));
					}
					else
					{
						stringBuilder.Append($"{value}");
					}
				}
				string columnText = stringBuilder.ToString();
				settings.SetValue(Decode("úôþÏÏ", " &;\r9\u008E»~\u00970"), Decode("ïüöÔÅÁ\u009BÊ\u00AD¯¦±\u0093", "c{ÑÛ\u0090>Éá[»ãÒ\u0011"), columnText);
			}
		}

		/// <summary>
		/// Skips null colors; a color with zero alpha is written as a fixed marker text instead of
		/// its own string, and any other color is written through its ToString.
		/// </summary>
		private void ApplyTableColorAttribute(AttributeStore attributes, AttributeScope scope, AttributeKey attributeKey, SKColor? color, string attributeName)
		{
			if (color.HasValue)
			{
				if (color.Value.Alpha == 0)
				{
					attributes.SetAttribute(attributeKey, attributeKey, Decode("mAEBP", "?q\n^±Î_"), attributeName, Decode("\u0003\u000CäâàêÀÚÊØÉ", "\u001F\u00ADRXL÷\u0006±W"), scope, false);
					return;
				}
				attributes.SetAttribute(attributeKey, attributeKey, Decode("", "ÑB(\u0099ip¬"), attributeName, color.ToString() ?? "", scope, false);
			}
		}

		/// <summary>
		/// Takes c as the sum of the first four key characters and XORs each text character with (c
		/// + 7i) % 255: with c = 100, characters 0, 1 and 2 are XORed with 100, 107 and 114.
		/// Running it again with the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
