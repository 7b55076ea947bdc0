/*
 * Supplies IConverter implementations that ReverseMarkdown calls for individual HTML nodes, each
 * returning the text that replaces that node in the markdown output. Constructors receive the
 * library converter, and several classes call back into it on inner or outer HTML so nested
 * elements go through the same conversion. Most classes build their attribute names and fixed
 * output pieces at run time with a private Unscramble copy. Checkbox and span output uses shared
 * markdown constants from GeniusMarkdownHtmlConverter, and both style converters use its
 * ConvertColor helper. ConverterStrings exposes further computed strings as static fields.
 */
using HtmlAgilityPack;
using ReverseMarkdown.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Ixlerio.ExtendedClasses;

namespace Ixlerio._____xxxxx_xxx_x__xx_xxx
{
	/// <summary>
	/// Emits the node's tag name, its recursively converted inner HTML, and the tag name again,
	/// joined by fixed text pieces.
	/// </summary>
	internal class WrappedTagConverter : IConverter
	{

		public WrappedTagConverter(ReverseMarkdown.Converter converter)
		{
			_converter = converter;
		}

		public string Convert(HtmlNode node)
		{
			return Unscramble("\u0014", "³TÌS$P ÞÊÎ°&") + node.Name + Unscramble("ÿ", "hïè\u0080îä«Å\u0084") + _converter.Convert(node.InnerHtml) + Unscramble("\u0083é", "U\u000E\u009E½l\u001Bp:8") + node.Name + Unscramble("A", "\u0090Nb>÷qU\u008E");
		}

		/// <summary>
		/// Seed is the sum of the first four key characters, cast to char. Character i is XORed
		/// with (seed + 7*i) % 255, and later key characters play no part. For example, key codes
		/// 1, 2, 3, 4 give seed 10, so index 0 is XORed with 10 and index 1 with 17. Running it
		/// again with the same key restores the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Library converter used to convert the node's inner HTML.
		/// </summary>
		private ReverseMarkdown.Converter _converter;
	}

	internal class AttributeValueConverter : IConverter
	{

		public AttributeValueConverter(ReverseMarkdown.Converter converter)
		{
			_converter = converter;
		}

		/// <summary>
		/// Returns an empty string when the first attribute looked up is absent. Otherwise it
		/// HTML-decodes an attribute value and wraps it in a fixed prefix and suffix, and the
		/// node's children are not output.
		/// </summary>
		public string Convert(HtmlNode node)
		{
			if (node.Attributes[Unscramble("ÁË£", "aî\nXö\u0016ac\u0091§³\u009AÀ")] != null)
			{
				string value = WebUtility.HtmlDecode(node.Attributes[Unscramble("¯\u0091\u0089", "ã\u0016¹)Uû³\u0091$âP")].Value);
				string prefix = Unscramble("5<:ñëüý¿åÂÚÏ§§¤\u008Aö", "I\u000FkDñº¶Q\u009Ey");
				return prefix + value + Unscramble("\u001C", "Úé\u009AÕ\u0006¼@R)\u0015e4+Y{C");
			}
			return "";
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private ReverseMarkdown.Converter _converter;
	}
	internal class CheckboxInputConverter : IConverter
	{

		public CheckboxInputConverter(ReverseMarkdown.Converter converter)
		{
			_converter = converter;
		}

		/// <summary>
		/// Only an element whose one attribute exists and whose other attribute equals a fixed
		/// value becomes a checkbox marker. Anything else yields an empty string and disappears
		/// from the output.
		/// </summary>
		public string Convert(HtmlNode node)
		{
			if (node.Attributes[Unscramble("]IG[", "³æ\u009Böº¿\u0015)Î")] != null && node.Attributes[Unscramble("\u0080\u0082so", "U\u0006¤ô'\u001En")].Value == Unscramble("ÿËÏÒÓÝ©µ", "¤UÖËPÔ\u0096\u0091à"))
			{
				// Only the presence of this attribute matters, not its value: present gives the
				// checked marker, absent the unchecked one.
				if (node.Attributes[Unscramble("z<F]", "\u0010}8)+p$Ø\u008F")] != null)
				{
					return GeniusMarkdownHtmlConverter.CheckedBoxMarkdown;
				}
				return GeniusMarkdownHtmlConverter.UncheckedBoxMarkdown;
			}
			return "";
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private ReverseMarkdown.Converter _converter;
	}
	internal class OuterHtmlConverter : IConverter
	{

		public OuterHtmlConverter(ReverseMarkdown.Converter converter)
		{
			_converter = converter;
		}

		/// <summary>
		/// Converts the whole element, including its own tag, and trims newline characters at both
		/// ends only. Spaces and other whitespace are kept.
		/// </summary>
		public string Convert(HtmlNode node)
		{
			return _converter.Convert(node.OuterHtml).Trim(new char[]
			{
				'\n'
			});
		}

		private ReverseMarkdown.Converter _converter;
	}
	internal class PrimaryDelimiterConverter : DelimiterConverter
	{
		/// <summary>
		/// Fixes the delimiter passed to DelimiterConverter, and each instance computes it once at
		/// construction.
		/// </summary>
		public PrimaryDelimiterConverter(ReverseMarkdown.Converter converter) : base(converter, Unscramble("T", ""))
		{
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	internal class SecondaryDelimiterConverter : DelimiterConverter
	{
		/// <summary>
		/// Same as PrimaryDelimiterConverter, but with a different delimiter.
		/// </summary>
		public SecondaryDelimiterConverter(ReverseMarkdown.Converter converter) : base(converter, Unscramble("á", ""))
		{
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	/// <summary>
	/// Wraps each run of non-separator characters in the node's plain text in a delimiter. Because
	/// it reads InnerText, nested markup is flattened and the library converter is not used.
	/// </summary>
	internal class DelimiterConverter : IConverter
	{

		public DelimiterConverter(ReverseMarkdown.Converter converter, string delimiter)
		{
			_converter = converter;
			_delimiter = delimiter;
		}

		/// <summary>
		/// Walks characters with two flags. An opening delimiter goes before the first character
		/// after a separator or the start. The closing one goes before the separator that ends a
		/// run, and only if the run held a word character. For example, with delimiter "*", and
		/// space a separator and letters word characters, "ab cd" becomes "*ab* *cd*".
		/// </summary>
		public string Convert(HtmlNode node)
		{
			string text = node.InnerText;
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
			bool atWordStart = true;
			bool pendingClose = false;
			foreach (char c in text)
			{
				if (!WelreLio.Text.CharacterClasses.IsSeparator(c))
				{
					if (atWordStart)
					{
						stringBuilder.Append(this._delimiter);
						atWordStart = false;
						pendingClose = false;
					}
					if (WelreLio.Text.CharacterClasses.IsWordCharacter(c))
					{
						pendingClose = true;
					}
				}
				else
				{
					atWordStart = true;
					if (pendingClose)
					{
						stringBuilder.Append(this._delimiter);
						pendingClose = false;
					}
				}
				stringBuilder.Append(c);
			}
			// When no close is pending, a delimiter is still appended if the next sibling's text
			// starts with a character that CharacterClasses.IsWordStart accepts.
			if (!pendingClose && node.NextSibling != null)
			{
				string nextText = node.NextSibling.InnerText;
				if (!string.IsNullOrEmpty(nextText) && WelreLio.Text.CharacterClasses.IsWordStart(nextText[0]))
				{
					pendingClose = true;
				}
			}
			if (pendingClose)
			{
				stringBuilder.Append(this._delimiter);
			}
			return stringBuilder.ToString();
		}

		private ReverseMarkdown.Converter _converter;
		private string _delimiter;
	}


	/// <summary>
	/// Static fields are computed once at type initialization, and they are public and not
	/// readonly, so any code can reassign them.
	/// </summary>
	public static class ConverterStrings
	{
		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}
		public static string Entry1 = Unscramble("", "%\u0095GÚV\u00ADÑ\u000EÝUP}óßº");

		public static string Entry2 = Unscramble("àßÅ", "\u000C.ë}9åsÄvJ");

		public static string Entry3 = Unscramble("Um`nD", "Ô¼Ö¶Ã\u009CÅÍ");

		public static string Entry4 = Unscramble("ñØ¨¢¦¾Â¨\u009C\u009B", "");

		public static string Entry5 = Unscramble("$\u0008\u0017Zõç¯ÒôÇßÛÖ®¦¼¬", "");

		public static string Entry6 = Unscramble("\u0006{Sc\u0019!=3\n\u0004\u001A\u001C¢ÚåðùÀßÇÓ®¦¼ÿ",
			"");
	}
	/// <summary>
	/// Converts a span into its content plus markdown markers and a style text built from selected
	/// CSS declarations.
	/// </summary>
	internal class SpanStyleConverter : IConverter
	{
		public SpanStyleConverter(ReverseMarkdown.Converter converter, bool limitProperties)
		{
			_converter = converter;
			_limitProperties = limitProperties;
		}
		public string Convert(HtmlNode node)
		{
			string content;
			// Plain-text inner HTML is copied as is, and anything else is converted recursively.
			if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
			{
				content = node.InnerHtml;
			}
			else
			{
				content = _converter.Convert(node.InnerHtml);
			}
			if (!node.HasAttributes)
			{
				return content;
			}
			HtmlAttribute styleAttribute = node.Attributes[Unscramble("ÛÛÏÑ¡", "B1#\u0012")];
			if (styleAttribute == null)
			{
				return content;
			}
			string style = WebUtility.HtmlDecode(styleAttribute.Value);
			string prefix = "";
			string suffix = "";
			List<string> properties = new List<string>();
			bool wrapped = false;
			// The style is lowercased and split on ';' with empty entries dropped. Each
			// declaration must split on ':' into exactly two parts, so "color: red; a:b:c" keeps
			// only the first.
			string[] declarations = style.ToLower().Split(new char[]
			{
				';'
			}, StringSplitOptions.RemoveEmptyEntries);
			foreach (string declaration in declarations)
			{
				if (declaration.Contains(':'))
				{
					string[] parts = declaration.Split(new char[]
					{
						':'
					}, StringSplitOptions.RemoveEmptyEntries);
					if (parts.Length == 2)
					{
						string name = parts[0].Trim();
						string value = parts[1].Trim();
						// Strips one fixed substring from the value. Values containing a fixed
						// marker go through ConvertColor, with the format chosen by whether the
						// property name equals one fixed name.
						value = value.Replace(Unscramble("¯", ""), "");
						if (value.Contains(Unscramble("ÇÛ¡â", "")))
						{
							string format = (name == Unscramble("26=\u000E\u000B\u0001\u0015ôæë»þËÇÝË", "iâä\u001FÈY¾o+")) ? PrimaryFormat : FallbackFormat;
							value = GeniusMarkdownHtmlConverter.ConvertColor(value, format);
						}
						// Text-decoration never becomes a style entry. Two fixed values add
						// markers to both prefix and suffix, and other values are dropped. The
						// suffix gets markers in the same order as the prefix, not reversed.
						if (name == "text-decoration")
						{
							if (value == Unscramble("òàñùÑÆØÖÚ", "|\u008E°Ë\u0083É"))
							{
								prefix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
								suffix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
							}
							else if (value == Unscramble("ðä÷Ö¹¸Â¼", "òo\\#°®\u0096/Y¬\u0082"))
							{
								prefix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
								suffix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
							}
						}
						else if (!_limitProperties
							|| (!(name == Unscramble("", "ÓB/\u0090\u00ADÍ3Ò\u009B"))
								&& !(name == Unscramble(":>\u0005\u0006\u0013\tíüþó³ÆÃßÕ³", ""))))
						{
							// Three fixed names and any name starting with a fixed prefix
							// (ordinal-invariant comparison) are excluded. The first declaration
							// that passes adds wrapper text to prefix and suffix once, guarded by
							// wrapped.
							if (!(name == Unscramble("", "øÆíÙ")
								|| name == Unscramble("ì½Ð", "f\u0084f\u0083Órmòå")
								|| name == Unscramble("Ö", "âM\u0092*\u009BN°4ÀÁ½\u0087%ò"))
								&& !name.StartsWith(Unscramble("@GTo", "Ã<õ7\u0087\u001ENçîFc¦25\u0096"), StringComparison.InvariantCulture))
							{
								if (!wrapped)
								{
									prefix += Unscramble("÷¯", "X\u00153-\u0097");
									suffix += Unscramble("ôª", "kþ²l*b\u0004l");
									wrapped = true;
								}
								properties.Add(name + Unscramble("\u0096", "\u009Fòy\u00A0^ß,iÍ\u0005¯") + value);
							}
						}
					}
				}
			}
			string styleText = "";
			if (properties.Count > 0)
			{
				// Entries are joined with a separator between fixed opening and closing pieces and
				// placed after the content, so the output is prefix + content + styleText +
				// suffix.
				styleText = Unscramble("¿±¿¶°Èý\u0082®º¾ÁÆ÷é¨õîòñ", "C\u001F,Ñ\u0091^ÀXH") + string.Join(Unscramble("Ô", "+÷\u001B±,ÕV]ÍËOòË"), properties) + Unscramble("(8\"", "º");
			}
			return prefix + content + styleText + suffix;
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private ReverseMarkdown.Converter _converter;
		private bool _limitProperties;
		private static readonly string PrimaryFormat = Unscramble("A/618ÃÊ", "-\u0085Jeü\u0086");

		private static readonly string FallbackFormat = Unscramble("\u0017\u000Bry`gn", "ÃàÂ\u0087ÒÕ¿ß");
	}
	/// <summary>
	/// Follows the same pipeline as SpanStyleConverter, but the markers are literal strings, not
	/// shared constants. When _skipProperties is false, only two fixed property names become style
	/// entries.
	/// </summary>
	internal class FontStyleConverter : IConverter
	{
		public FontStyleConverter(ReverseMarkdown.Converter converter, bool skipProperties)
		{
			_converter = converter;
			_skipProperties = skipProperties;
		}
		public string Convert(HtmlNode node)
		{
			string content;
			if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
			{
				content = node.InnerHtml;
			}
			else
			{
				content = _converter.Convert(node.InnerHtml);
			}
			if (!node.HasAttributes)
			{
				return content;
			}
			HtmlAttribute styleAttribute = node.Attributes[Unscramble("µ¹\u00AD·\u0087", "g\u000E\u009F±##<¯")];
			if (styleAttribute == null)
			{
				return content;
			}
			string style = WebUtility.HtmlDecode(styleAttribute.Value);
			string prefix = "";
			string suffix = "";
			List<string> properties = new List<string>();
			bool wrapped = false;
			foreach (string declaration in style.ToLower().Split(new char[]
			{
				';'
			}, StringSplitOptions.RemoveEmptyEntries))
			{
				// Declarations without ':' split into one part and are skipped by the length
				// check.
				string[] parts = declaration.Split(new char[]
				{
					':'
				}, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 2)
				{
					string name = parts[0].Trim();
					string value = parts[1].Trim();
					value = value.Replace(Unscramble("}", ""), "");
					if (value.Contains(Unscramble("ÓÏÍ\u009E", "")))
					{
						string format = (name == Unscramble("MW^/, 6\u0015\t\nX\u001Fìæþê", "Êa\u001Cæí[Ë")) ? PrimaryFormat : FallbackFormat;
						value = GeniusMarkdownHtmlConverter.ConvertColor(value, format);
					}
					if (name == "text-decoration")
					{
						if (value == Unscramble("÷", "åvÐ\u0019B O"))
						{
							prefix += Unscramble("®", "\u0092ï\u0081í±,åVH»");
							suffix += Unscramble("R", "£Ä¯ô");
						}
						else if (value == Unscramble("õúû\u009Bˬw", "5ò-\u001A'\u0010"))
						{
							prefix += Unscramble("¸", "Þë³¦\u0084Æ°ÒÉ");
							suffix += Unscramble("Ï", "Ô:îä+N");
						}
					}
					else if (!_skipProperties)
					{
						if (name == Unscramble("¥¢¸´\u0090", "")
							|| name == Unscramble("öÔÓÐ»", "NC\u0089Ê"))
						{
							properties.Add(name + Unscramble("Ó", "\u008Bú C²â\u0082q<BÐ") + value);
							if (!wrapped)
							{
								prefix += Unscramble("T\u000E", "b\u001Câ\rq/y±äY\t1£");
								suffix += Unscramble("y1", "¿Ä÷Ø×ñ½þØì");
								wrapped = true;
							}
						}
					}
				}
			}
			string styleText = "";
			if (properties.Count > 0)
			{
				styleText = Unscramble("IRòüöúø\u0099\u0089", "¡\u0099\u008E©Ø'") + string.Join(Unscramble("9", "ÓýãLâ¤Â\u001AÜX"), properties) + Unscramble("®º\u00A0", "ÿÐÜÎçØÚÑ");
			}
			return prefix + content + styleText + suffix;
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private ReverseMarkdown.Converter _converter;
		private bool _skipProperties;
		private static readonly string PrimaryFormat = Unscramble("§ÍÔßæáè", "%Ax¥\u0089ó2\u009F·Úu");

		private static readonly string FallbackFormat = Unscramble("öìÓÚÁÈ0", "\u0097¨ÕÇÁñºË\u0092");
	}
	/// <summary>
	/// Turns an image element into one of several text forms, chosen by which attributes exist and
	/// what the size attribute holds.
	/// </summary>
	internal class ImageConverter : IConverter
	{
		public ImageConverter(ReverseMarkdown.Converter converter)
		{
			_converter = converter;
		}
		public string Convert(HtmlNode node)
		{
			HtmlAttribute sourceAttribute = node.Attributes[Unscramble("È°ª", "\u009CªD0Î\u00ADwÕ")];
			if (sourceAttribute == null)
			{
				// Falls back to a second attribute for the source, and returns an empty string
				// when neither exists.
				sourceAttribute = node.Attributes[Unscramble("ÙÝ¢ëÔ11\u0085nNÕ", "±³ª·j")];
			}
			if (sourceAttribute == null)
			{
				return "";
			}
			string source = WebUtility.HtmlDecode(sourceAttribute.Value);
			HtmlAttribute sizeAttribute = node.Attributes[Unscramble("£«¯¦¯", "?Üú©ö¢å\u000C\u009CB\t¢")];
			if (sizeAttribute == null)
			{
				return Unscramble("Ù[Z&", "ä\u0097/MÈô4ü¥®\u0084v") + source + Unscramble("\u0089", "ÒÖ\u001DÙ¾\u0005zT");
			}
			string size = WebUtility.HtmlDecode(sizeAttribute.Value);
			// A missing size attribute, or one not starting with a fixed six-character prefix
			// (case-insensitive), gives the plain form with only the source.
			if (!size.StartsWith(Unscramble("Ëª®¥°ò", "´+àû\u0019op>"), StringComparison.OrdinalIgnoreCase))
			{
				return Unscramble("ð\u0083\u0082Î", "}\u001Bµ\u0083ÒÄ\u001D-}") + source + Unscramble("\u0092", "l¼ÆËÞïÍ;");
			}
			int value;
			// Reads the digits that directly follow the prefix, and needs at least two characters
			// after it. No digits, or a number too large for int, makes TryParse fail and selects
			// the last form.
			if (size.Length >= 8 && int.TryParse(new string(size.Substring(6).TakeWhile(char.IsDigit).ToArray()), out value))
			{
				// Rounds to the nearest multiple of 5 through truncation: 42 gives 8.9, then 8,
				// then 40; 43 gives 9.1, then 9, then 45.
				double num = (double)value / 5.0 + 0.5;
				value = (int)num;
				value *= 5;
				return Unscramble("\u0013b\u001Do", "Bçú\r\u0084¼") + source + Unscramble("ª´à÷ÁØÛ\u0087", "\u00ad¤ù\u0088\u00adË²óÉÆ") + string.Format("{0}", value) + Unscramble("ô¯»", "6¶¯ç-\u001DÊ");
			}
			return Unscramble("æ³Ý²ìÎç÷¹É¤ÿÐ¸öçÇå¬Õ", "nËâ\"r%ç'è<") + source + Unscramble("I", "»ù÷\v·Ã¹Îû·¸÷");
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((int)chars[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private ReverseMarkdown.Converter _converter;
	}
}
