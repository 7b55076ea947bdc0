/*
 * An immutable integer triple and a table color style that moves between three stores: a
 * StyleElement (Load and Save), its own nullable color fields plus a map from column index to
 * integer, and the organizer's attribute store (Apply). Load replaces every field from the
 * element, Save writes back only the settings that are set, and Apply copies them onto a single
 * anchor cell of one table and then refreshes the organizer. Every attribute name and fixed text
 * is produced at call time by a private Decode helper, and each type has its own copy of it.
 */
#pragma warning disable
using Ixlerio.Documents;
using Ixlerio.Editing;
using Ixlerio.Cells;
using Ixlerio.Organizer;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

#pragma warning restore
namespace Ixlerio.Tables;

/// <summary>
/// X, Y and Z can be assigned only by the constructor, so a value never changes after it is built.
/// </summary>
public struct IntVector3
{
    public int X { get; private set; }

    public int Y { get; private set; }

    public int Z { get; private set; }

	public IntVector3(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}

    /// <summary>
    /// The result is built from X and Y joined by decoded text; Z is not part of it.
    /// </summary>
    public override string ToString()
	{
		return Decode("ý", "\u0003XÅ´ìï¬ü\\O5Ï>!ì") + X.ToString() + Decode("z}", "væé\u000FrJg\u0019Á") + Y.ToString() + Decode("l", "ð-ÔRXíé\u0084");
	}

    /// <summary>
    /// Sums the first four key characters into a seed, then XORs each text character with (seed +
    /// index * 7) % 255. For example, with a seed of 100 the character at index 2 is XORed with
    /// 114.
    /// </summary>
    private static string Decode(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

    /// <summary>
    /// Both operators defer to the default struct Equals, which compares the three properties.
    /// </summary>
    public static bool operator ==(IntVector3 left, IntVector3 right)
	{
		return left.Equals(right);
	}

    public static bool operator !=(IntVector3 left, IntVector3 right)
	{
		return !left.Equals(right);
	}
}

/// <summary>
/// A null color means "not set": Save skips it and Apply leaves the stored attribute untouched.
/// </summary>
public class TableColorSettings
{
	public TableColorSettings()
	{
	}

    public SKColor? BackgroundColor;

    public SKColor? BorderColor;

    public SKColor? HeaderBackgroundColor;

    public SKColor? HeaderTextColor;

    public SKColor? FooterBackgroundColor;

    public SKColor? FooterTextColor;

    public SKColor? OddRowBackgroundColor;

    public SKColor? EvenRowBackgroundColor;

    public SKColor? FirstColumnBackgroundColor;

    public SKColor? LastColumnBackgroundColor;

    /// <summary>
    /// Returns -1 for a missing column; because negative values are never stored, -1 always means
    /// "no entry".
    /// </summary>
    public int GetColumnValue(int column)
	{
		if (_columnValues.ContainsKey(column))
		{
			return _columnValues[column];
		}
		return -1;
	}

    /// <summary>
    /// True only when all ten colors are null and the column map is empty.
    /// </summary>
    public bool IsEmpty => !BackgroundColor.HasValue && !BorderColor.HasValue && !HeaderBackgroundColor.HasValue && !HeaderTextColor.HasValue && !FooterBackgroundColor.HasValue && !FooterTextColor.HasValue && !OddRowBackgroundColor.HasValue && !EvenRowBackgroundColor.HasValue && !FirstColumnBackgroundColor.HasValue && !LastColumnBackgroundColor.HasValue && !(_columnValues.Count > 0);

    /// <summary>
    /// A negative value removes the column instead of storing it, so the map only ever holds values
    /// of zero or more.
    /// </summary>
    public void SetColumnValue(int column, int value)
	{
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
    /// Every color field is overwritten, so an attribute missing from the element resets that color
    /// to null rather than keeping the earlier value.
    /// </summary>
    public void Load(StyleElement element)
	{
		this.BackgroundColor = ParseColor(element, Decode(":", ":"));
		this.BorderColor = ParseColor(element, Decode("²", "¡ê)ß+\u008B"));
		this.HeaderBackgroundColor = ParseColor(element, Decode("×", "^Ø[ÑË"));
		this.HeaderTextColor = ParseColor(element, Decode("¸", "´VMl^ù"));
		this.FooterBackgroundColor = ParseColor(element, Decode("üÈÚÜÂ\u0090¶¤¥ô\u0082\u0086\u008D\u009E\u009BvdgwD\nMZP,8", "âòÞåãÏ¹\u008A\u0091¿ß7¹Ê"));
		this.FooterTextColor = ParseColor(element, Decode("Õ", "Ñ\u0001é,ýoÕ\u0011ÇB"));
		this.OddRowBackgroundColor = ParseColor(element, Decode("M[K33c'3\u0014G\u001D\u0011\u0011ã\u00A0÷ôÎÆÂ", "ñ"));
		this.EvenRowBackgroundColor = ParseColor(element, Decode("[-9!-M\u0004\u0001\u0019\tîä¼úþÅÆÓÉ\u00AD¼¾³ó\u0086\u0083\u009F\u0095p", "IçÏ<9Ax51Î\u0093\u0082\u0015µ+Îè"));
		this.FirstColumnBackgroundColor = ParseColor(element, Decode("Ä", "Å"));
		this.LastColumnBackgroundColor = ParseColor(element, Decode(" ", "úùÒ\u00A0c*YO\u008B\u0012\u001F¼0\u0097ðøÚ"));
		string columnText = element.GetAttribute(Decode("mAEBP", "r\u008A{\u00A0\u008B@êYu¶¸Ì"), Decode(":\u000F\u000B\u001B\u0018\u0012®ýøüëÎÞ", "MÝsº9XoC¦"));
		// The map is cleared even when the element has no column attribute, so loading never
		// merges with earlier columns.
		_columnValues.Clear();
		if (columnText != null)
		{
			string[] parts = columnText.Split(',', StringSplitOptions.None);
			for (int i = 0; i < parts.Length; i++)
			{
				// The position in the list becomes the column index. A negative part leaves a gap
				// there, and a part that int.Parse rejects throws, leaving the map partly filled.
				SetColumnValue(i, int.Parse(parts[i]));
			}
		}
	}

    /// <summary>
    /// Yields a color only for a value with the expected prefix whose remainder SKColor.TryParse
    /// accepts, Transparent for one fixed text, and null for anything else, including an unparsable
    /// color.
    /// </summary>
    private SKColor? ParseColor(StyleElement element, string name)
	{
		string value = element.GetAttribute(Decode("", ""), name);
		if (value != null)
		{
			if (value.StartsWith(Decode("O", ""), StringComparison.OrdinalIgnoreCase))
			{
				if (SKColor.TryParse(value.Substring(1), out SKColor color))
				{
					return color;
				}
			}
			else if (value == Decode("", ""))
			{
				// Transparent has alpha 0, which ApplyTableColorAttribute later turns into its own
				// fixed value.
				return SKColors.Transparent;
			}
		}
		return null;
	}

    public void Apply(IIxlerioOrganizer organizer, ChangeContext context, int tableIndex)
	{
		// All table-level settings are stored on the cell at column 0 of the given table index.
		CellAddress cell = new CellAddress(tableIndex, 0);
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.BackgroundColor, Decode("¯¡³", "Èìp;¶\t×G?"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.BorderColor, Decode("\u001CäïøýÓÇÚØÙé¨½µ\u008F\u0095", "`\u000C°aXî"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.HeaderBackgroundColor, Decode("}O^\u001CZ^%&3)\r\u001C\u001E\u0013SæãÿõÓ", "jû%\u0090Ç\u0081"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.HeaderTextColor, Decode("Y÷Ü¾ÀÁ½»Â _>GG\u008DãÞããûÖéØÚðÛÛ\u008E\u0092", "ÜìÀÆÁð¬"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.FooterBackgroundColor, Decode("Úª¸¢¬ò\u0094\u0082\u0083ÖakrsxTBAU&d382\n\u001E", "\u0096}Åâ@+\u0092»ÃÚêÞ¯8p\\"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.FooterTextColor, Decode("øÌÞÀÎìº\u00A0¡ð\u0082\u0084\u0080\u009Cfz`cs@\u0006QV,(<", "#\u008Af\u008AÔ,ÓÚ%a"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.OddRowBackgroundColor, Decode("LXJL2`&4\u0015D\u001C\u001E\u0010à¡ðõÍÇÝ", "£ïþ§â±"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.EvenRowBackgroundColor, Decode("yO_GOo*?;+\u0008\u0002^\u0018àëäñïËÞÜÝí¤¡¹³\u0091", "¦"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.FirstColumnBackgroundColor, Decode("Ü¨º¼¢ð\u0087\u0084\u009E\u008Clf\"prVNUK/2 1q\0\u0005\u001D\u0017\r", "À$Þö@öï"));
		this.ApplyTableColorAttribute(organizer.Attributes, context, cell, this.LastColumnBackgroundColor, Decode("îæäîÐ\u0086ÑÖ¬²£»ñ\u008F\u0083\u009F\u009D-daysQ", "_aWhp}x"));
		// The column list is written only when at least one column has a value; otherwise any
		// existing column attribute is left as it is.
		if (this._columnValues.Count > 0)
		{
			int maxColumn = this._columnValues.Keys.Max();
			StringBuilder builder = new StringBuilder();
			// Gaps become -1 through GetColumnValue. For example, entries {0:5, 2:3} produce three
			// items: 5, -1, 3.
			for (int i = 0; i <= maxColumn; i++)
			{
				if (i > 0)
				{
					builder.Append(Decode("¾", "õÃ ¸ñÕx8"));
				}
				int value = this.GetColumnValue(i);
				builder.Append($"{value}");
			}
			organizer.Attributes.SetRangeAttribute(cell, cell, Decode("VHR[[", "öòùìòççìó½à»¾È"), Decode("¼º", "¤KoW\u0083\u0010"), builder.ToString(), context, false);
		}
		// Runs even when nothing was written.
		organizer.Refresh();
	}

    /// <summary>
    /// includeColumns lets the caller leave out the column list while still saving the colors.
    /// </summary>
    public void Save(StyleElement element, bool includeColumns)
	{
		if (this.BackgroundColor.HasValue)
		{
			element.SetAttribute(Decode("²¬¶·\u0087", "ô¼2â|»Ç*\u001A§\u0093"), Decode("ÍÝË¥\u00A0¼º©\u008D\u008EÜ\u009Bokag", "¥¡©¶¯¦¼"), this.BackgroundColor.ToString());
		}
		if (this.BorderColor.HasValue)
		{
			element.SetAttribute(Decode("\u008D`jcs", "t\u0092g\u008B_¡Ü"), Decode("DLWP%;?\"0\u0001A\u0010\u0015íçý", "n\rÇâK~Zª"), this.BorderColor.ToString());
		}
		if (this.HeaderBackgroundColor.HasValue)
		{
			element.SetAttribute(Decode("úôþÏÏ", "#\u0098\u0081Q"), Decode("¾¸àæèÖºÔêðèáþ¸âêô", "½º©¬­«¬­«¬\u008Dª§§®¦š"), this.HeaderBackgroundColor.ToString());
		}
		if (this.HeaderTextColor.HasValue)
		{
			element.SetAttribute(Decode("\u0001\u001Dáæô", ""), Decode("ò¤­ ", "\u0080\u0019\u000BÉgÂK4¶"), this.HeaderTextColor.ToString());
		}
		if (this.FooterTextColor.HasValue)
		{
			element.SetAttribute(Decode("\0\u001Aàåõ", "uWª°ÇÐD"), Decode("ò¼ü÷\u0086þðü\u0097ì¤ã$7:6B;<F¨ØÙ)ÇÒÐ×ÈÍÈÃÝè", "@0\u0001k7Æí\u0099"), this.FooterTextColor.ToString());
		}
		if (this.FooterBackgroundColor.HasValue)
		{
			element.SetAttribute(Decode("û÷ÿÈÎ", ";»1gQ*\u008DN"), Decode("8\u000C\u001E\0\u000E¬úàá°ÆÊÑÒ§µ¡\u00A0²\u0087Ç\u0092\u0097lh|", "\u00A0D\u009FÙ1Y"), this.FooterBackgroundColor.ToString());
		}
		if (this.OddRowBackgroundColor.HasValue)
		{
			element.SetAttribute(Decode("\u0008âèýý", "\u0083\t9¶0e"), Decode("þöÔÞÀ\u0096°¦§ú²\u008C\u0082\u0096×af|xl", ""), this.OddRowBackgroundColor.ToString());
		}
		if (this.FirstColumnBackgroundColor.HasValue)
		{
			element.SetAttribute(Decode("ÖÈÒÛÛ", "$\u0014ýl\u0086¶ï"), Decode("ñ÷×ßÇ\u0097¢§££°\u008AÆ\u0094\u0096smhdrQEV\u0014#(\":.", "Øù!£\u008Ep}£9"), this.FirstColumnBackgroundColor.ToString());
		}
		if (this.EvenRowBackgroundColor.HasValue)
		{
			element.SetAttribute(Decode("úôþÏÏ", ""), Decode("\u001Cèúüâ°ÇÄÞÌ\u00AD©ã·½\u0080\u0081\u0096\u008Aor`q1@E]WM", "M\u0087Adz0\u0081"), this.EvenRowBackgroundColor.ToString());
		}
		if (this.LastColumnBackgroundColor.HasValue)
		{
			element.SetAttribute(Decode(":4>\u000F\u000F", "UÇèHA;ââpò\u0087\r"), Decode("\u009Bl~`n\u000CK@ZH)%\u007F5\t\t\u000BX\u001Fìæþê", ""), this.LastColumnBackgroundColor.ToString());
		}
		if (this._columnValues.Count > 0 & includeColumns)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i <= this._columnValues.Keys.Max(); i++)
			{
				// Compares i with the first key in dictionary enumeration order and appends a
				// fixed decoded text for each position below it.
				if (this._columnValues.Keys.ElementAt(0) > i)
				{
					builder.Append(Decode("YJ®", "©\u0081¾QÏÇ¬£É²××»Õ½_"));
				}
				else
				{
					int value;
					this._columnValues.TryGetValue(i, out value);
					// TryGetValue gives 0 for an absent column, so both gaps and stored zeros are
					// written as -1, which Load then drops through SetColumnValue.
					value = ((value == 0) ? -1 : value);
					// The separator goes after every value except the one at the highest key, so
					// the list has no trailing separator.
					if (i != this._columnValues.Keys.Max())
					{
						builder.Append($"{value}" + Decode("3", "\u0013'²2\u001B2)ý¦fâ}"));
					}
					else
					{
						builder.Append($"{value}");
					}
				}
			}
			string columnText = builder.ToString();
			element.SetAttribute(Decode("2,67\u0007", "¬¨¸¸¦¦¿¹"), Decode("×èÖÚÏÃÐÕÜÙá1Ü0ÞÄÚË6ÁÒÍÀÁ=¼ÊÎÇÃÈÇÌ\u0099", "ýöë½«©"), columnText);
		}
	}

    /// <summary>
    /// A color with alpha 0 is stored as a fixed decoded value instead of its color text, so
    /// Transparent gets its own marker.
    /// </summary>
    private void ApplyTableColorAttribute(AttributeStore attributes, ChangeContext context, CellAddress cell, SKColor? color, string name)
	{
		if (color.HasValue)
		{
			if (color.Value.Alpha == 0)
			{
				attributes.SetRangeAttribute(cell, cell, Decode("|ntqA", "N{0\u000E©\u0089\\Ï±"), name, Decode("µÁ½¬ÇÚÑÔÚé¶®¯¯¦Ùì", "Áno4ð8\u001A\u008EHÖ0JÜ"), context, false);
				return;
			}
			attributes.SetRangeAttribute(cell, cell, Decode("ðêðõÅ", "C\u0084úÁa"), name, color.ToString() ?? "", context, false);
		}
	}

    /// <summary>
    /// A copy of the IntVector3 helper, because each type keeps its Decode private.
    /// </summary>
    private static string Decode(string text, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}

    /// <summary>
    /// Holds column index to integer; by SetColumnValue's rule every stored value is zero or more.
    /// </summary>
    private Dictionary<int, int> _columnValues = new Dictionary<int, int>();
}
