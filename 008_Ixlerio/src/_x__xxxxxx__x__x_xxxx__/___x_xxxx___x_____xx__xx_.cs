/*
 * Renders the inclusive line range firstLine..lastLine into one string with HTML-encoded text.
 * Each line is fetched, transformed and classified, then wrapped in per-line output. Consecutive
 * lines of the same block type share one block wrapper, which is closed and reopened only when the
 * type changes. Within a line, span output and optional selection markers are written at each
 * character position before that character. If a selection is given but none of its markers landed
 * in the range, a message with the selection is passed on with the number 2686.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__;

public partial class ___x_xxxx___x_____xx__xx
{
	public string __x_x_xx__x___x_____x_x(
		int firstLine,
		int lastLine,
		__x_x____x__x___xx_x__ selection,
		int? markerIndex = null)
	{
		// Becomes true once either selection marker is written anywhere in the range; it is
		// checked after the loop.
		bool markerWritten = false;
		using (new Ixlerio._x_xx_xxxxx_x_x_x____xxx._xxx__xxxxxxx___x_x_x_(null, this))
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("\u0094ËßËä¸¦\u00A0\u008C\u0082Ó×\u008Blbf|\rT^T_&pq(-\u0003@\u0003\tãù«µ\u00A0", "±º@û8î¾h"));
			____xx__x__xx__xx_xxx_x_ previousBlockType = ____xx__x__xx__xx_xxx_x_.Unknown;
			// If firstLine exceeds lastLine, the loop is skipped and only the closing output after
			// it is written.
			for (int i = firstLine; i <= lastLine; i++)
			{
				string text = __x_xx_xx_xxxxxxxxxxx(i);
				text = _x___xx_x_xxx____xxxx_(text);
				// A line that transforms to null gets placeholder output with its line id.
				// previousBlockType is not updated, so the next line is compared with the block
				// before it.
				if (text == null)
				{
					stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("L\u0004\u000Eäâ³ùÍÉÜÅ\u0080æ", "Vh\u00801cFY") + _x_x___xx_x___xxxx___x + _x_xx_x_x_x_xxxxxx__xx_("¹\u008BåÞîïóe_á", "\u0090\u008AË¥ªÎ½ÚÝ±")
						+ $"{_____xx_xxx_xx_x_xxx}{__x_x___x_x____xx_xxxxx}{i}"
						+ _x_xx_x_x_x_xxxxxx__xx_("S<TXÆôÔô\u009B©ú±ªÈÒêÏäÐÙ£·²õ³", "Öî£úÎû~Õù°"));
					continue;
				}
				bool isCodeLine = ____xx_x_x__xx____xxx__(i);
				_xxxxxx__xx__x_x_x_xxx_ alignment = _xxxxxx__xx__x_x_x_xxx_.Unknown;
				int prefixLength = 0;
				int contentLength = 0;
				int depth = 0;
				// Code lines skip classification, so alignment stays Unknown and prefixLength and
				// contentLength stay 0.
				____xx__x__xx__xx_xxx_x_ blockType = (isCodeLine ? ____xx__x__xx__xx_xxx_x_.Code : _x_x_xx_xx__xxx__xx_xxxx._x__x_x_x_x__xxx_x_x___x(text, _x_x_xx_xx_xxx_x_x__x_x_(i), out alignment, out prefixLength, out contentLength, out depth, _xx_x_xxxxxx____x_x___xx));
				List<__x____x___xxxxx___xxx> spans = _x_x_xx_xx__xxx__xx_xxxx.___x_xx_xx_xx_xx__xx__x_(text, blockType, prefixLength, contentLength, _xxxx_x_x__xx___x_xx_xx_, true, true, -1);
				// The Table override comes after the spans are computed, so the spans use the
				// classified type while block grouping uses Table.
				if (_x_x_xx_xx_xxx_x_x__x_x_(i))
				{
					blockType = ____xx__x__xx__xx_xxx_x_.Table;
				}
				if (previousBlockType != blockType)
				{
					// Closing output is written only when a block was already opened, meaning the
					// previous type is not the enum's zero value.
					if (previousBlockType != 0)
					{
						stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("ýç«¿«Ú", "Éct ÁYyÁ"));
					}
					object classAttribute = null;
					if (blockType == ____xx__x__xx__xx_xxx_x_.Code || blockType == ____xx__x__xx__xx_xxx_x_.Table)
					{
						classAttribute = _x_xx_x_x_x_xxxxxx__xx_("Í\u0097", "\u000E¾øuà");
					}
					object typeAttribute = null;
					// The unsigned cast matches underlying values 2 through 8 in one test. For
					// value 1, 1 - 2 wraps to uint.MaxValue and fails.
					if ((uint)(blockType - 2) <= 6u || blockType == ____xx__x__xx__xx_xxx_x_.Table)
					{
						typeAttribute = _x_xx_x_x_x_xxxxxx__xx_("%¶äâQ³:ý", "Ù°ç{Æ§6ÅXûg-R") + $"{blockType}";
					}
					stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("è¿\u008B\u009F", "¤\u0090¸\u0097ü¬ÜÍ") + classAttribute + _x_xx_x_x_x_xxxxxx__xx_("§íùýÐÙ\u008C\u009A", "Ï\u009E\u0001\u008D\u009E\u0089ÐÖ") + typeAttribute + _x_xx_x_x_x_xxxxxx__xx_("\u0003\u0016", "bªÓ.O\u0003\u0016"));
				}
				object alignStyle = null;
				// Unknown, Default and Left leave alignStyle null, and a null adds nothing when
				// concatenated.
				switch (alignment)
				{
				case _xxxxxx__xx__x_x_x_xxx_.Center:
					alignStyle = _x_xx_x_x_x_xxxxxx__xx_("\u0005_GC--rt)\u0001\u0013\u0006Táëçòò\u0099\u008AÒÝÑ²¨¦àÀ",
						"¹¹\u0007ªþÖTJô5");
					break;
				case _xxxxxx__xx__x_x_x_xxx_.Right:
					alignStyle = _x_xx_x_x_x_xxxxxx__xx_("1kk_AQ\u0006`=5/*H\r\u001F\u0013ææµ¶ïÍÌÚÍûå", "J\u0003ÄþÂ<+ê");
					break;
				case _xxxxxx__xx__x_x_x_xxx_.Default:
				case _xxxxxx__xx__x_x_x_xxx_.Left:
					break;
				}
				stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("\u0011D\u001B!%1$-XN", "_Ðx\u0084\u0088c"
					) + _x_x___xx_x___xxxx___x + _x_xx_x_x_x_xxxxxx__xx_("ß%ew'\u0003", "J]'/\u0094â")
					+ $"{_____xx_xxx_xx_x_xxx}{__x_x___x_x____xx_xxxxx}{i}"
					+ string.Concat(_x_xx_x_x_x_xxxxxx__xx_("\u0091", "²»\u00A0"), alignStyle, _x_xx_x_x_x_xxxxxx__xx_("¶", "æ\u0011°ß"))
				);
				// Maps each start position reported by the callback to a length. Add throws if the
				// same start is reported twice.
				Dictionary<int, int> dictionary = new Dictionary<int, int>();
				WelreLio._x_x___xxx_xxx___x_xxx_x._x_x_x__x__x__xx__x_x.___x__xx___xx__x__x_____._x____x__x__x_x__x_x__(text, delegate(int start, int length)
				{
					dictionary.Add(start, length);
				});
				for (int j = 0; j <= text.Length; j++)
				{
					if (selection != null)
					{
						if (selection.___x__xxx__x__x_x_x____._xx___xxx__xxxxxxxx_x___ == i && selection.___x__xxx__x__x_x_x____.__x__x_xxxxxx__xx_x__xx == j)
						{
							stringBuilder.Append(_x_x_x__xxx__xx_x_xx(markerIndex));
							markerWritten = true;
						}
						if (selection._xxx______xxxxxx___x_xxx && selection.__xx_x___________xxx_x_._xx___xxx__xxxxxxxx_x___ == i && selection.__xx_x___________xxx_x_.__x__x_xxxxxx__xx_x__xx == j)
						{
							stringBuilder.Append(_x__xxx_x_xx__x_x__(markerIndex));
							markerWritten = true;
						}
					}
					__x____x___xxxxx___xxx[] array = _x_x____x___x_xxx__xx_(spans, j, false);
					Array.Sort(array);
					foreach (__x____x___xxxxx___xxx span in array)
					{
						stringBuilder.Append(____xx_x___xx__x__x_x_x_(span));
					}
					// This second set is sorted and then reversed, so it is emitted in the
					// opposite order to the first set.
					array = _x_x____x___x_xxx__xx_(spans, j, true);
					Array.Sort(array);
					Array.Reverse(array);
					foreach (__x____x___xxxxx___xxx span2 in array)
					{
						stringBuilder.Append(____xx_x___xx__x__x_x_x_(span2));
					}
					if (j >= text.Length)
					{
						continue;
					}
					if (dictionary.ContainsKey(j))
					{
						int length = dictionary[j];
						string segment = text.Substring(j, length);
						// The loop's j++ then lands just past the segment. For example, start 4
						// and length 3 copies indexes 4–6 and resumes at 7. The segment is
						// appended without HtmlEncode.
						j += length - 1;
						stringBuilder.Append(segment);
						continue;
					}
					char c = text[j];
					if (c == '\uF50A')
					{
						c = '*';
					}
					stringBuilder.Append(HttpUtility.HtmlEncode(c));
				}
				// For an empty line only position 0 was visited, so a fixed string is added.
				if (text.Length == 0)
				{
					stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("Ò\u0097\u008E+5", "C°Ì.\u0092àùÛ\u001F\u00A0"));
				}
				stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("\n%î\u0089%çÿàü\fÊäÛÊ¯êáÎwÓ\u0003<t÷¸Ø¤üàúóêÓ\u0019ú", "K§\u0080/Å¬\\\u009A¥T\u0015sË"));
				previousBlockType = blockType;
			}
			// Closes the last block opened, if there is one.
			if (previousBlockType != 0)
			{
				stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("@¬îøî¡", "º\u0005\u008B1¹Ë$±"));
			}
			stringBuilder.Append(_x_xx_x_x_x_xxxxxx__xx_("\u0004\u0010\"$\"e", "ÚW®¿hÂITxÏS,Ü­ä6"));
			if (selection != null && !markerWritten)
			{
				_x_x_xxx_______x_xx__xx_._x_x__xxx_x_xxx_____xxxx(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_x_xx_x_x_x_xxxxxx__xx_("Á©¾é'nhÉ\u008FuC·lDö¯ñÿ", "EÛ²º§ÜAcã#H\n eÅÏ×7") + $"{selection}", Array.Empty<object>()), 2686);
			}
			return stringBuilder.ToString();
		}
	}
}
