/*
 * Holds one display theme: six base colours, default font families and weight, a heading scale
 * factor, and per-paragraph-style overrides for layout and typography, each kept in a dictionary
 * keyed by ParagraphStyle. The object serializes to and from JSON with Json.NET, and the colours
 * travel as hex strings through the *Hex properties. The Get* methods return an override when one
 * is stored and a fixed default otherwise, and the Set* methods write those dictionaries. ApplyTo
 * copies the colours into a ThemeColors object. BuildCss joins decoded text fragments with the
 * scope string and the theme's values into one long string, and it also returns a font request
 * string through an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using SkiaSharp;
namespace Ixlerio.Styles
{
	public class Theme
	{
		/// <summary>
		/// Possible values for HeadingScaleFactor. The constructor picks index 2 (0.5), and
		/// BuildCss turns the chosen factor into sizes for heading levels 1 to 3.
		/// </summary>
		public static readonly float[] HeadingScaleFactors = new float[] { 0.2f, 0.35f, 0.5f };

		/// <summary>
		/// One instance shared by every Theme. ResetColors reads all six base colours from it.
		/// </summary>
		private static ThemeColors DefaultColors = new ThemeColors();

		/// <summary>
		/// Built once when the type initializes, by running Decode over the literal. BuildCss puts
		/// it in front of the joined font requests to form fontsUrl.
		/// </summary>
		public static string FontRequestPrefix = Decode("÷ÒÙÄÈøæÿ±±\u008B\u0098\u0080Ôef\u007Fpr@MCS2f,90K\u0008\u0001\n¿áïøõÏÓ\u008C", "");

		[JsonProperty(PropertyName = "Name")]
		public string Name;

		[JsonProperty(PropertyName = "Group")]
		public string Group;

		/// <summary>
		/// The SKColor fields are not serialized directly. Json.NET reads and writes them through
		/// the matching *Hex string properties.
		/// </summary>
		[JsonIgnore]
		public SKColor TextColor;

		[JsonIgnore]
		public SKColor BackgroundColor;

		[JsonIgnore]
		public SKColor LinkColor;

		[JsonIgnore]
		public SKColor CursorColor;

		[JsonIgnore]
		public SKColor DesktopColor;

		[JsonIgnore]
		public SKColor PaperEdgeColor;

		[JsonProperty(PropertyName = "DefaultFontFamilies")]
		public string[] DefaultFontFamilies;

		[JsonProperty(PropertyName = "DefaultFontWeight")]
		public int DefaultFontWeight;

		[JsonProperty(PropertyName = "HeadingScaleFactor")]
		public float HeadingScaleFactor;

		/// <summary>
		/// The getter formats with ColorHex.Format and the setter parses with ColorHex.Parse, so
		/// loading JSON sets the SKColor field. BuildCss takes the first six characters of this
		/// string as three two-digit hex pairs, so the format must begin with them.
		/// </summary>
		[JsonProperty(PropertyName = "TextColor")]
		public string TextColorHex
		{
			get
			{
				return ColorHex.Format(TextColor);
			}
			set
			{
				TextColor = ColorHex.Parse(value);
			}
		}

		[JsonProperty(PropertyName = "BackgroundColor")]
		public string BackgroundColorHex
		{
			get
			{
				return ColorHex.Format(BackgroundColor);
			}
			set
			{
				BackgroundColor = ColorHex.Parse(value);
			}
		}

		[JsonProperty(PropertyName = "LinkColor")]
		public string LinkColorHex
		{
			get
			{
				return ColorHex.Format(LinkColor);
			}
			set
			{
				LinkColor = ColorHex.Parse(value);
			}
		}

		[JsonProperty(PropertyName = "CursorColor")]
		public string CursorColorHex
		{
			get
			{
				return ColorHex.Format(CursorColor);
			}
			set
			{
				CursorColor = ColorHex.Parse(value);
			}
		}

		[JsonProperty(PropertyName = "DesktopColor")]
		public string DesktopColorHex
		{
			get
			{
				return ColorHex.Format(DesktopColor);
			}
			set
			{
				DesktopColor = ColorHex.Parse(value);
			}
		}

		[JsonProperty(PropertyName = "PaperEdgeColor")]
		public string PaperEdgeColorHex
		{
			get
			{
				return ColorHex.Format(PaperEdgeColor);
			}
			set
			{
				PaperEdgeColor = ColorHex.Parse(value);
			}
		}

		/// <summary>
		/// Each per-style dictionary treats a missing key as "use the default". The matching Get*
		/// method supplies that default, so a style need not be present in every dictionary.
		/// </summary>
		[JsonProperty(PropertyName = "HeadingLinesTypeDict")]
		public readonly Dictionary<ParagraphStyle, HeadingLines> HeadingLinesByStyle = new Dictionary<ParagraphStyle, HeadingLines>();

		[JsonProperty(PropertyName = "JustificationDict")]
		public readonly Dictionary<ParagraphStyle, Justification> JustificationByStyle = new Dictionary<ParagraphStyle, Justification>();

		[JsonProperty(PropertyName = "FontFamiliesDict")]
		public readonly Dictionary<ParagraphStyle, string[]> FontFamiliesByStyle = new Dictionary<ParagraphStyle, string[]>();

		[JsonProperty(PropertyName = "FontWeightDict")]
		public readonly Dictionary<ParagraphStyle, int> FontWeightByStyle = new Dictionary<ParagraphStyle, int>();

		[JsonProperty(PropertyName = "FontLetterSpacingDict")]
		public readonly Dictionary<ParagraphStyle, float> LetterSpacingByStyle = new Dictionary<ParagraphStyle, float>();

		/// <summary>
		/// Values are SKColor.ToString() strings in "#AARRGGBB" form. GetFontColor and BuildCss cut
		/// the red, green and blue digits out of them by fixed character positions.
		/// </summary>
		[JsonProperty(PropertyName = "FontColorDict")]
		public readonly Dictionary<ParagraphStyle, string> FontColorByStyle = new Dictionary<ParagraphStyle, string>();

		[JsonProperty(PropertyName = "FontItalicDict")]
		public readonly Dictionary<ParagraphStyle, bool> ItalicByStyle = new Dictionary<ParagraphStyle, bool>();

		/// <summary>
		/// SetAllCaps stores only true entries, but JSON input may still carry false values, so
		/// readers check the value as well as the key.
		/// </summary>
		[JsonProperty(PropertyName = "FontIsAllCapsDict")]
		public readonly Dictionary<ParagraphStyle, bool> AllCapsByStyle = new Dictionary<ParagraphStyle, bool>();

		public Theme()
		{
			Name = null;
			ResetColors();
			// A single null entry means no body family has been chosen. BuildCss checks for this
			// and falls back to DefaultFonts.Body, while GetFontFamily(Normal) returns null in
			// this state.
			DefaultFontFamilies = new string[1]
			{
				default(string)
			};
			DefaultFontWeight = FontWeights.Regular;
			// Index 2 gives 0.5, so by default headings 1, 2 and 3 get scales of 2.5, 2.0 and 1.5
			// in BuildCss.
			HeadingScaleFactor = HeadingScaleFactors[2];
		}

		/// <summary>
		/// Restores all six base colours from the shared DefaultColors. Per-style font colours are
		/// not touched here.
		/// </summary>
		private void ResetColors()
		{
			TextColor = DefaultColors.Text;
			BackgroundColor = DefaultColors.Background;
			LinkColor = DefaultColors.Link;
			CursorColor = DefaultColors.Cursor;
			DesktopColor = DefaultColors.Desktop;
			PaperEdgeColor = DefaultColors.PaperEdge;
		}

		/// <summary>
		/// Copies only the colour state: the six base colours plus the per-style font colours.
		/// Fonts, weights, justification and the other dictionaries stay as they are.
		/// </summary>
		public void CopyColorsFrom(Theme source)
		{
			TextColor = source.TextColor;
			BackgroundColor = source.BackgroundColor;
			LinkColor = source.LinkColor;
			CursorColor = source.CursorColor;
			DesktopColor = source.DesktopColor;
			PaperEdgeColor = source.PaperEdgeColor;
			// The target's colour overrides are cleared before copying, so the result holds
			// exactly the source's styles, with none left over from before.
			FontColorByStyle.Clear();
			foreach (ParagraphStyle style in source.FontColorByStyle.Keys)
			{
				FontColorByStyle[style] = source.FontColorByStyle[style];
			}
		}

		public string ToJson()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static Theme FromJson(string json)
		{
			return JsonConvert.DeserializeObject<Theme>(json);
		}

		/// <summary>
		/// Deep copy by a JSON round trip. Only serialized members are copied, and the six SKColor
		/// fields are rebuilt from their hex strings.
		/// </summary>
		public Theme Clone()
		{
			return FromJson(ToJson());
		}

		/// <summary>
		/// Builds one mask base from the sum of the first four key characters, then XORs each
		/// character with (base + 7 * index) mod 255. For example, with a base of 100 the masks run
		/// 100, 107, 114, and so on; at index 40 the mask is 380 mod 255 = 125. XOR with the same
		/// mask sequence reverses the operation.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The % is applied before the ^, so the mask always stays in the range 0 to 254.
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Compares the two themes by their JSON text. This object's Name is set to the other
		/// theme's Name for the comparison, so names cannot cause a difference, and the saved Name
		/// is put back afterwards.
		/// </summary>
		public bool EqualsIgnoringName(Theme other)
		{
			string savedName = Name;
			Name = other.Name;
			bool result = ToJson() == other.ToJson();
			Name = savedName;
			return result;
		}

		/// <summary>
		/// Returns the first family of the style's list. For Normal, or any style without an
		/// override, that list is DefaultFontFamilies.
		/// </summary>
		public string GetFontFamily(ParagraphStyle style)
		{
			return GetFontFamilies(style)[0];
		}

		public Justification GetJustification(ParagraphStyle style)
		{
			if (!JustificationByStyle.ContainsKey(style))
			{
				return Justification.Left;
			}
			return JustificationByStyle[style];
		}

		public bool IsItalic(ParagraphStyle style)
		{
			if (!ItalicByStyle.ContainsKey(style))
			{
				return false;
			}
			return ItalicByStyle[style];
		}

		/// <summary>
		/// A stored weight wins. Otherwise styles from H1 through H6 default to bold, which relies
		/// on those enum values being contiguous, and every other style uses DefaultFontWeight.
		/// </summary>
		public int GetFontWeight(ParagraphStyle style)
		{
			if (!FontWeightByStyle.ContainsKey(style))
			{
				if (style >= ParagraphStyle.H1 && style <= ParagraphStyle.H6)
				{
					return FontWeights.Bold;
				}
				return DefaultFontWeight;
			}
			return FontWeightByStyle[style];
		}

		public HeadingLines GetHeadingLines(ParagraphStyle style)
		{
			if (!HeadingLinesByStyle.ContainsKey(style))
			{
				return HeadingLines.None;
			}
			return HeadingLinesByStyle[style];
		}

		/// <summary>
		/// The stored array is returned itself, not a copy, so a caller that changes it changes the
		/// theme.
		/// </summary>
		public string[] GetFontFamilies(ParagraphStyle style)
		{
			if (FontFamiliesByStyle.ContainsKey(style))
			{
				return FontFamiliesByStyle[style];
			}
			return DefaultFontFamilies;
		}

		public float GetLetterSpacing(ParagraphStyle style)
		{
			if (LetterSpacingByStyle.ContainsKey(style))
			{
				return LetterSpacingByStyle[style];
			}
			return 0f;
		}

		/// <summary>
		/// Returns 0 when the text is not valid hex instead of throwing. Callers pass only
		/// two-character pieces, so a parsed value never exceeds 255 before the cast.
		/// </summary>
		private static byte ParseHexByte(string hex)
		{
			uint result = 0u;
			if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out result))
			{
				return (byte)result;
			}
			return 0;
		}

		/// <summary>
		/// Returns null when the style has no colour, so callers can fall back to another colour.
		/// Any alpha in the stored string is dropped, and the three-argument SKColor constructor
		/// makes the result opaque.
		/// </summary>
		public SKColor? GetFontColor(ParagraphStyle style)
		{
			if (FontColorByStyle.ContainsKey(style))
			{
				string hex = FontColorByStyle[style];
				// Index 0 is '#' and indexes 1 to 2 are alpha, so red begins at index 3. For
				// example, "#ff336699" gives red "33", green "66" and blue "99", which become 51,
				// 102 and 153.
				string red = hex.Substring(3, 2);
				string green = hex.Substring(5, 2);
				string blue = hex.Substring(7, 2);
				return new SKColor(ParseHexByte(red), ParseHexByte(green), ParseHexByte(blue));
			}
			return null;
		}

		/// <summary>
		/// Pushes this theme's colours into a ThemeColors instance, in an order that matters.
		/// </summary>
		public void ApplyTo(ThemeColors colors)
		{
			colors.Text = TextColor;
			colors.Background = BackgroundColor;
			colors.Link = LinkColor;
			colors.Desktop = DesktopColor;
			colors.PaperEdge = PaperEdgeColor;
			// UpdateDerivedColors runs after the five base colours are set, so it works from this
			// theme's values. Cursor and the heading colours are assigned after it, which replaces
			// anything it may have written to them.
			colors.UpdateDerivedColors();
			colors.Cursor = CursorColor;
			// A heading with no stored colour uses colors.Text, which at this point equals
			// TextColor.
			colors.Heading1 = GetFontColor(ParagraphStyle.H1) ?? colors.Text;
			colors.Heading2 = GetFontColor(ParagraphStyle.H2) ?? colors.Text;
			colors.Heading3 = GetFontColor(ParagraphStyle.H3) ?? colors.Text;
			colors.Heading4 = GetFontColor(ParagraphStyle.H4) ?? colors.Text;
			colors.Heading5 = GetFontColor(ParagraphStyle.H5) ?? colors.Text;
			colors.Heading6 = GetFontColor(ParagraphStyle.H6) ?? colors.Text;
		}

		/// <summary>
		/// Normal has no dictionary entry; it replaces DefaultFontFamilies instead. Other styles
		/// get a one-element array, which discards any fallback list stored before.
		/// </summary>
		public void SetFontFamily(ParagraphStyle style, string family)
		{
			if (style == ParagraphStyle.Normal)
			{
				DefaultFontFamilies = new string[1]
				{
					family
				};
				return;
			}
			FontFamiliesByStyle[style] = new string[1]
			{
				family
			};
		}

		public void SetJustification(ParagraphStyle style, Justification justification)
		{
			JustificationByStyle[style] = justification;
		}

		public void SetItalic(ParagraphStyle style, bool italic)
		{
			ItalicByStyle[style] = italic;
		}

		/// <summary>
		/// As with families, Normal writes DefaultFontWeight instead of a dictionary entry, so
		/// GetFontWeight(Normal) picks up the new value.
		/// </summary>
		public void SetFontWeight(ParagraphStyle style, int weight)
		{
			if (style == ParagraphStyle.Normal)
			{
				DefaultFontWeight = weight;
				return;
			}
			FontWeightByStyle[style] = weight;
		}

		public void SetLetterSpacing(ParagraphStyle style, float spacing)
		{
			LetterSpacingByStyle[style] = spacing;
		}

		/// <summary>
		/// Normal is ignored here, so its colour comes only from TextColor. A value is stored as
		/// "#AARRGGBB" text, and null removes the override.
		/// </summary>
		public void SetFontColor(ParagraphStyle style, SKColor? color)
		{
			if (style != ParagraphStyle.Normal && color.HasValue)
			{
				FontColorByStyle[style] = color.Value.ToString();
				return;
			}
			// Removing the key, rather than storing anything, makes GetFontColor return null again
			// for this style.
			if (style != ParagraphStyle.Normal && !color.HasValue && FontColorByStyle.ContainsKey(style))
			{
				FontColorByStyle.Remove(style);
			}
		}

		/// <summary>
		/// Stores only true. Passing false deletes the key, so the dictionary does not grow with
		/// false entries.
		/// </summary>
		public void SetAllCaps(ParagraphStyle style, bool allCaps)
		{
			if (allCaps)
			{
				AllCapsByStyle[style] = true;
				return;
			}
			if (AllCapsByStyle.ContainsKey(style))
			{
				AllCapsByStyle.Remove(style);
			}
		}

		public bool IsAllCaps(ParagraphStyle style)
		{
			return AllCapsByStyle.ContainsKey(style) && AllCapsByStyle[style];
		}

		public void SetHeadingLines(ParagraphStyle style, HeadingLines lines)
		{
			HeadingLinesByStyle[style] = lines;
		}

		/// <summary>
		/// Resets all six base colours to the defaults and sets the text to opaque black. Every
		/// style that already has a font colour is changed to black; styles without one gain no
		/// entry.
		/// </summary>
		internal void UseBlackText()
		{
			ResetColors();
			SKColor black = new SKColor(0, 0, 0, byte.MaxValue);
			TextColor = black;
			// The keys are copied into a list first, so the dictionary is not written while its
			// Keys collection is being enumerated.
			foreach (ParagraphStyle style in new List<ParagraphStyle>(FontColorByStyle.Keys))
			{
				FontColorByStyle[style] = black.ToString();
			}
		}

		/// <summary>
		/// Each argument is parsed as hex with int.Parse, which throws on text that is not hex. For
		/// example, "33", "66" and "99" become 51, 102 and 153, and these decimal values are placed
		/// between decoded fragments.
		/// </summary>
		public static string ToRgba(string red, string green, string blue, double alpha)
		{
			int redValue = int.Parse(red, NumberStyles.HexNumber);
			int greenValue = int.Parse(green, NumberStyles.HexNumber);
			int blueValue = int.Parse(blue, NumberStyles.HexNumber);
			// Alpha is formatted with the invariant culture, so its decimal separator does not
			// depend on the user's locale.
			return Decode("jxDL\u001C", "P¤½e\u001A\u0098×\u0004µßÇmz") + $"{redValue}" + Decode("@", "¥Ù\u008E^ßèUÑ¢") + $"{greenValue}" + Decode(",", "å\u008E;PÔgB") + $"{blueValue}" + Decode("Ç", "\u001B\u008CÍväã\u0095R¶") + alpha.ToString(Decode("SDA", ""), CultureInfo.InvariantCulture) + Decode(" ", "¸&÷2Xî");
		}

		/// <summary>
		/// Replaces one decoded substring with another before encoding the text as UTF-8 bytes and
		/// then as Base64.
		/// </summary>
		public static string ToBase64(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(Decode("Ý", ""), Decode("µ", "yvI\\S\u0014\u001A")))).ToString();
		}

		/// <summary>
		/// Builds one long string: a run of rules, each starting with the scope string, followed by
		/// blocks for each override that is present. fontsUrl is assigned on every call before the
		/// string is finished.
		/// </summary>
		public string BuildCss(string scope, out string fontsUrl, bool variant = false, string extraSelector = null)
		{
			// Uses the first six hex digits of the background colour, which drops anything the hex
			// format puts after them.
			string backgroundHex = Decode("}", "\u007FçY\u009DËÂ÷º$j\u0099N=6\u00A0") + BackgroundColorHex.Substring(0, 6);
			string textHex = Decode("b", "\u008BeíbÓE¨Í\nád") + TextColorHex.Substring(0, 6);
			// The set removes duplicate requests, so a family shared by several styles, or
			// matching the body font, appears once in fontsUrl.
			HashSet<string> fontRequests = new HashSet<string>();
			string bodyFont = null;
			string interfaceFont = Ixlerio.Rendering.Fonts.DefaultFonts.Interface.Replace(Decode("û", "\u0010là~\u008D"), Decode("u", "ïü Qëø"));
			string extraFont = Decode("ÇÞÖÐµ½µ¸\u0087", "");
			fontRequests.Add(interfaceFont + Decode("Y", "áÊ\u00A0\u0016É%M") + FontWeights.Regular);
			// Uses the theme's first default family when one is set. The constructor's single null
			// entry leads to the DefaultFonts.Body fallback instead.
			if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
			{
				bodyFont = DefaultFontFamilies[0];
			}
			else
			{
				bodyFont = Ixlerio.Rendering.Fonts.DefaultFonts.Body.Replace(Decode("\u000E", ""), Decode("\r", "¯Ãø¹"));
			}
			fontRequests.Add(bodyFont + Decode(";", "è¤O$\u008C\u0092") + FontWeights.Regular + Decode("d-z4H\t\u001B", "Å£§7º\u001A·"));
			// One request per style that has its own family. Spaces in the family name become '+',
			// and each request uses the regular weight.
			foreach (ParagraphStyle style in FontFamiliesByStyle.Keys)
			{
				string request = GetFontFamily(style).Replace(' ', '+');
				request = request + Decode("½", "") + FontWeights.Regular + Decode("e2{7I\u000E\u001A", "\u0080Áb¤ý(");
				fontRequests.Add(request);
			}
			string linkHex = Decode("8", "\u008Bþ£ìNXbFêä:\u001C!") + LinkColorHex.Substring(0, 6);
			// The same text colour at several alpha levels (0.4, 0.3, 0.2, 0.1, 0.05 and 0.15),
			// taken from hex pairs at positions 0, 2 and 4. The cursor colour is built the same
			// way at full alpha and at 0.4.
			string textShade40 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.4);
			string textShade30 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.3);
			string textShade20 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.2);
			string textShade10 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.1);
			string textShade05 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.05);
			string textShade15 = ToRgba(TextColorHex.Substring(0, 2), TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.15);
			string cursorColor = ToRgba(CursorColorHex.Substring(0, 2), CursorColorHex.Substring(2, 2), CursorColorHex.Substring(4, 2), 1.0);
			string cursorShade40 = ToRgba(CursorColorHex.Substring(0, 2), CursorColorHex.Substring(2, 2), CursorColorHex.Substring(4, 2), 0.4);
			// The prefix, followed by the deduplicated requests joined with a decoded separator.
			fontsUrl = FontRequestPrefix + string.Join(Decode("¼", ""), fontRequests);
			// Seven slots, so the heading level serves directly as the index; slot 0 is never
			// used.
			double[] headingScales = new double[7];
			for (int level = 1; level <= 6; level++)
			{
				headingScales[level] = 1.0;
				if (level < 4)
				{
					// Only levels 1 to 3 are scaled, by (4 - level) * factor + 1. With a factor of
					// 0.35, level 1 is 2.05, level 2 is 1.7 and level 3 is 1.35; levels 4 to 6
					// stay at 1.0.
					headingScales[level] = (double)((4 - level) * HeadingScaleFactor + 1f);
				}
			}
			// The variant flag chooses between two decoded fragments, and the chosen one is
			// inserted twice further down.
			string variantValue = variant ? Decode("É", "") : Decode("\u0096ÜÐÑ", "ÀúÐ\u001B\u0010÷\u0081");
			// Each fixed rule starts with scope. Values from the theme are spliced in between
			// decoded fragments: the cursor colour and its shade, the link colour, the heading
			// scales, the background and text hex values, the text shades, and the interface and
			// extra font names.
			string css = Decode("_", "") + scope + Decode("", "") + $"{1.2}" + Decode("\\dU\\àëãýë\u008BÎÛ×\u00AD»ê÷", "") + cursorColor + Decode("ïÑ\u009Fã", "2ô\t¤\u0080KÊÊYN\u009CK\u0094")
				+ scope + Decode("^¿¶àÿÍÍÌÂÔ«¥ò¢êÇÎ\u0097\u009Dg`ukOR@Q\u0006c", "") + cursorShade40 + Decode("bj\u001Ad", "K±\u0094Çs\u0099ÁIýéý")
				+ scope + Decode("z\u0008\u0005\u0008V\u0006\u008E«²ôÁÕÉÜÒî¾¾¨åÆÝÚÉ6xtu$,\r\u0014V#1} 7\u0001\u0018\u001B@¡±¿³¦®Ö¸", "d¬\u0093µI\u00A0Ö÷")
				+ scope + Decode("\u001A(%(\r.\u0016\u0008XD§£ùüø×Â\u008C\u008DÏá\u0090ô\u00A0èÉÐ\u009A\u009F~ crF]X\r\u001E&-?9IXAFH®²¢¼\u0089\u009C¤È¶", "")
				+ scope + Decode(":HEHmN6(xdGC\u0019\u001C\u0018÷â¬©¯Ö\u008Aé\u009B¹Ãð÷³\u0084\u0094Þ\u008Dkmd\u007F$\u0005ORV\"`\u007FxlTAKI¥®µ\u009Fá©", "\u0017X-}\u0096Â.¾")
				+ scope + Decode("ªøõøýÞÆØèô÷ó©\u008C\u0088\u0087\u0092?8%g9x\u000CH0ah\"7%I\u001C\u001B\u001Dôï´µÿÂÆÒ\u0090\u008FèüáñÛÙÕÞÅ\u000Cp\u001E", "")
				+ scope + Decode("\tYZY\u001E?!9KUHR\níïæñ\u009D\u0095\u009EÅ\u009B\u009EêªÒÿÆ\u0080\u0095\u0083.}x|kN\u0017\u0014X#%3\u007FnK^CP¸¸ª¿¦®Ö¸", "æé$4Ç")
				+ scope + Decode("\u0085ÅÞÝ\u009A»½µ÷ÙÌÖ\u008Ehl{~ \u0016\u001EB\u001E\u001Dg5_|C\u0007\u0010\0RñäðïÊ\u0093\u0090Ôß©¯ûêÏÚÚÜÄ5):!+U%", "")
				+ scope + Decode("", "ãÀ\u0085M¨iÝ^\u008DË!?")
				+ scope + Decode("b =0\u0005\u0016\u001E\u0010P¼¯«áôÀßÚ\u0084óò¾ò\u0081Ã\u0091ûØ jom1TCULW|m7:\u000E\nXGP¶¹¹£\u0091\u008D\u0086\u008D·¹Á", "")
				+ scope + Decode("\0NCRg082rbAI\u0003\u0012æýøªª\u0095Ü\u0094çá³Åöý\u0089\u008A\u008AÔvakbu\u001E\u000BQX,$ferWZ[AO£¤¯\u0091ß£", "ÂÃZ?Q\u00043\u0082")
				+ scope + Decode("", "")
				+ scope + Decode("", "÷5\u0004Æ\u001Cüj")
				+ scope + Decode("\u0015U.-\n+-\u0005GI\\¦þùóêÍ\u0091\u0086\u008F±ï\u0092ö¦îËÒ\u0094`p\"at@_Z\u0003`$/9?KZ_MJ¬´¤¾\u008B\u0092ºÊ´", "")
				+ scope + Decode("ï¿°\u0083°\u0081\u008Bb\"219SBVM(zxe,D7Q\u0003u¦\u00ADùúÚ\u0084ÇÞÚ±¤éú\u0082\u0089\u0083\u0095Õ5\"%*\u000B\u0011\u001F\u0013\u0014\u007FA/S", "ËÚÎZÁÚ\u00A0>¡")
				+ scope + Decode("\u0080ÎÃÒç°¸²òâÁÉ\u0083\u0092g~y%)\u0013]\u0013fb2Zw~\u0008\r\u000BWöáëâõ\u009E\u008BÑØ¬¤æåòÕßÛÁ0\"'.\u0016^ ", "u¡f#`\u000C\u0089ú\u008B")
				+ scope + Decode("¼ÊÇÖãÌ´®þæÅÍ\u0087\u009E\u009Are),\u0012Y\u0017j\u001E>Fsz\u000C\t\u0017[\níïæñ\u009A\u0087ÍÔÐ\u00A0âáöèÖÇÍË&#*\u0012b,", "\u0008_*\u000BÇq")
				+ scope + Decode("à®£²\u0087\u0090\u0098\u0092Ò= *buG^Y\u0005\u0008s=s\u0006B\u0012zW^èíë·ÖÁËÂÕþë±¸\u008C\u0084ÆÅÒ3>8 \u0010\u0002\u0007\u000E6>@", "F\u0091¾*Y<Äù/+")
				+ scope + Decode("\u0084ÂßÞ\u009B´¼¶öÞÍÕ\u008Ficz}!\u001B\u001AA\u001Fbf6^{B\u0004\u0011\u000FSòå÷îÉ\u0092\u008FÕÜ¨¨úéÎßÞßÅ4.;\"*Z$", "H,eÊ")
				+ scope + Decode("r0\r\05\u0006\u000Eà\u00A0¬¿»ÑÄÐÏªôèâ®Â±Ó\u0081\u0008)0z\u007F]\u0001DS%<'l}\u0007\n\u001E\u001A¨·\u00A0\u00AD©\u0089\u0093\u0081\u009D\u0096ýÇ©Ñ", "\u000BÍ{ýªZ+]§J")
				+ scope + Decode("«ûôÇüÝÇßé÷öü¨\u008F\u0089\u0080\u0093>3!h8{\rO1bi=6&H\u001B\u001A\u001Eõàµ¶þÅÇÑ\u0091ðé÷åöÚÚÔÑ;\rs\u001F", "îd®\u0089\u009FTþ\tr×")
				+ scope + Decode("", "D0á\u0019\u0010a")
				+ scope + Decode("", "-\u001D£\u000BåÁ")
				+ scope + Decode("", "=ú¼\u0087äJ\u0086,¾Ë")
				+ scope + Decode("î¼±\u0084Ä\u009C\u0099to.n\u0016\u0003\nUQL6!5\"XI\u0019\u0019\u0012ìâö·ÃÄÀÕÖÿÁ¯Ó", "~dO\u009C=")
				+ scope + Decode("Ì\u009F\u0093,}qdu\u0008@ZI5e&\"8\tK\ts\u00A0§âüï×\u0087ÂÌÆª¨ù¯\u009B\u0099\u0095ÍÞhbz~\u0019#M=", "")
				+ scope + Decode("", "rÉ\u0004â;ø2Wêo©\u0094Í")
				+ scope + Decode("\u009B±¹±¹ð\u0081\u0083\u009D\u009F\"r\u001A7>GMPQ&: #3\0F\u001B\u0014áàë¯éÑÆ\u0099\u009AÛ§¹µá\u008B\u0084\u0091\u0090\u009B)~b|\tQ][\u0005085bMT\u001C\0\u001A¤üûýÔÏ\u0093\u0092\u008Dóúôÿÿ\u008E\u0088\u009D\u009Ck~,?.\u0016\u001D\u0011\u001Cb?92)'\u0003\u000BG¦¸¯¦½\u0090\u009B\u0092\u008Dðàî£¹\u0091\u0099\u0098\u0097n:)$2\u0012\r\u0011@R*#'fE\u0001\u0004\u0003\u000E¿£¼íÖß\u0081Á\u008Eê¤\u00A0¾ÏÕÞÅÌ+xd~\u0007\u0007VXP-9k 3\u000F\u0003\u001FF¥áäãî\u009F\u0083\u009CÍ¶¿á¡îÊ\u0084\u0080\u009E.96/$\u000BS^P.,iu$\u000E\u0006K\u000B\u000Fçîñ¦\u0085ÙÂÒÍ\u00A0¾¥¿ÆÈ\u0097\u009B\u0091k\u007F)iDZFP\0c#&-\u0010]AZ\u000Bôý¿ëúÔÄÒ\u0095¡¦½øùÅ\u009F\u0087\u0083nl-0xL@_\u00173=#3g\u0001\u001D\u0017\u0017ïãê®ÿÏÃÁ\u0095Í³¡±á\u0087\u009F\u0095\u0099\u0091bi/hV[_\\[h :4\u0004\u000B\u000E\u0006Göäç÷Ä\u009CÝÁÎ¬¡´õ³\u008F\u0083\u0091\u0091lc\u007F\"mIXZ_y:$%1\u000E\t^\u0017èüêäñÍÆÛÍúöààçÄÔÍ\u009F s|trPL^JR{j9:\u0016\u001B\u0019\u000FVµ¢¤£\u0093\u0091\u0096\u0082\u0091ôçâõÐÉÙÌÎ=2&5\u0015\t\u0019\u000C\ntr}lqPUECµ\u00A0·©¢ÕÍÇÒá¬òñ\u0090×ÚÜÀ19#/3\u0011\u0019\u0006zsv`llRFFVM¶º´¨\u0092\u0087\u0080\u0085\u0092ðâàèÖÈÝÁÓ2<'6\u0014\u0006\u001C\u0004\n\u0008s|hQ_B@R°¸¦Ûª\u0088\u0095\u0084\u008AîüþäìÒÌÀÔ;;!;)\u000B\u001E\u0003\ra{aooUGKWµµºÙ¯\u008D\u0093\u0083\u0089\u0093ôôúêÓªÃÙÇ4<8(\u0013\u0007\u0004\u0005\u0008ey}bQYCENª¸¢®\u0080\u009F\u0080\u0084\u008DûæâëñÕÝÃ·1=?//\u0012\u0001\u0007\u0008lz``\u001DV\\]J³¤¼¥³\u0097\u009B\u0085\u0099óöàììÒÆÂÉ.3<#<\u0010\u001B\u001F\u0001\u000FwafbLXA;M´¢ªª\u0090\u0084\u0096\u0098\u0088öÿ\u0088þÀ\u0094\u009A\u008C\u0090a65jTUA^Yy(=9<\rV\u0007\u000Fðæûò³ÒÅ×Î©òýøèÖ\u009B\u008AÂ&'1*2C\u0015\u000E^`3<42\u0010\u000C\u001E\n\u0012»ªùúÖÛÙÏ\u0096ôâáé×ÜÙÚÍ)<?+\u000F\u001A\u001C\0\trg\u007FkNQ[BD±¦¼¬±\u0093\u009A\u0085\u0083öà÷éâ\u0082Ì\u009A\u009E?.\\vg@^\u0002\u001D\u007Ft?7)\u000CK\u0016D§Ê¿§²\u0095\u0092\u0080\u0094\u008D÷ãáìÔ¥ÁÀÐ4:!7\u0010\u001C\u001E\u0003\u000Fr\0aiOQYNQµ¿¼ª\u0092\u009F\u0089\u0095Ï·³½½âÁ\u008B\u009D\u0097o0\u007FwqC\u0016GO0&;2d\u0012\u0004\u001A\u000Eä³üâïËÀ×\u0094·®ª¡´ÙØßÁ4wv.;\u000C\u0014\r\u0017Xxq{<\\U_\u0004\u0008â²±³\u009A¢\u008F\u0096ß¥¨¹¾\u0092\u0088\u009B\u009B\u0098)ywiEFZ\u000F\u001C-%|*:\u0016\u0008\u0015\u000F¹©\u009A·¾ÇÍÐÑ¦º\u00A0£³\u0080Æ\u0082\u0096ra{\u007FrJ\u0011\u0012U%!:u(\u000C\u001AJr_¦ýõÿÆÀÞÐ\u0093±££àÁÙ\u009F\u008EÆ\u000F,3j@LK_S#f06\u0014\u0013\u0001\u0018F£»áà¤¬\u008D\u0094Ë£\u00AD´¾°\u0082Á\u009F\u009Fd}*&0\u0010^VWzBov0\u0005\u0019\u0015\u0010îªâðú×\u0090\u009C\u0089Í£\u00A0ïÑÂÉ\u0093\u0082\u008Cubf!\u0002MUQ_0 'ak\u0015e", "\u00AD¯\u0093ÊJ\u0082")
				+ scope + Decode("", "")
				+ scope + Decode("Æ\u009E\u0084\u009Am$ey}\u0006V>\u001Bb913:\u000C\u0002\u0014Wííéâ§\u0084\u0099ÀÜ\u00ADüÄ¨Öé", "VµG\u0093ç\u0091¹\n")
				+ scope + Decode("\u001A h4\\}D\u001F\u0017\u0001ôªêðÿÌØÐÌÖ©£îû\u008C\u0086\u009E\u0092Å\u000C-4xME_E\u0004e", "\u008AW\\ûØ¹´\u001D") + linkHex + Decode("¾\u0086î\u0090", "gAëðF\u0081")
				+ scope + Decode("", "7\u009DUØ¹ÅæÛ¥") + variantValue + Decode("", "µ£ü8´³,4\u008F-îÔc") + variantValue + Decode("7\u0019g+", "")
				+ scope + Decode("°ç¤ÃÅÁÉµå¬¾´\u0088\u008FÞÙi95ptVXF\u0014#/'98OJ\u0019JEàäæèÖ\u0084Óß×©¨ÿú\u0089ÛÕ\u0090\u0094w\u007Fg7B@FZYhk:mZ\u0001\u0007\u0007\u000F÷§òðöÊÉ\u0098\u009Bªüê±·\u0097\u009F\u0087×aay{z\t\u000C[\u000C{.&$.\u0010F\u0011\u0011éëêµç©\u008A\u0091ÕÞ´ª½µÏ\u008B\u009C\u0098\u009Dm goC[D\r\u001EuwY'k", "ét\u0010\"5")
				+ scope + Decode("'~/pBYE\u0015\\.$8?NI\u0018FDéíàî\u008CËÇßÑ\u00A0çò±ÒÝ\u0082\u0094\u008Fp&qqIKJ\u0019\u001C+yk4>\u0015\u0019Y\u0018êàüó²\u0085Ä\u0087\u0080\u00AD©¼¢ð\u0087\u0083\u009B\u0095e$/~(\u001EGSJ4j-=5\u000F\u000E]X\u0017°·øúÑÝ\u009DÔÖ¬\u00A0·ú\u009AâÏÖ\u0090d~tsO\u0005MZR' \u007F<\u000E\u0003TUL¸\u0080ì\u0092", "Éú>\u0004Ì°]¤ÐFf")
				+ scope + Decode("", "ñVÚ\u000F;I4é~\u009F")
				+ scope + Decode("\u009A®¤ï\u00AD×ÄË\u0082\u0098elfxz\tGW_4}ng.\u0006\u0007Jr\u0002\u008C", "AïÍ»\u009EØå")
				+ scope + Decode("\u0013O-h4\\}D\u0007\u001B\nôªýáåÏÏ\u008B\u0098Û¯¾·àèÉÐ\u0087\u009Fbi}uE\u0004\\RX1vsh\u0013\r\u0002Mwù\u0081", "")
				+ scope + Decode("Ó\u008Fn'sxpQMZT2e;7.\u000FF\u001E\u0010óó®î\u0096\u0083\u008AÁÙÛ¢¤º¼Ï\u0085\u0095\u0091\u008A<-%iGD\u000B=COF", "ÂY6¡·è\u001A\u0086Ý\u0087¾C£")
				+ scope + Decode("\u008AêÌÆ¶¨éü\u0081\u0081\u0095\u0094\u0095dbl<\u007F\tK=\u001Ee.<(\u0005\r\u001D[\u000FåïûìÓ\u009D\u008E\u0085\u0092ñÿ£½²ÝçÔÛtculw\u001C\r\u0004\u0015z;5:eoLS\u0012äáèþé\u009E\u008B\u0082\u0097øµ«¸çéÊÑ\u0095aui|r\u000EH^LK) n{RGB\u0005\u001Bè·\u0099ç«¢", "")
				+ scope + Decode("ð¿ïÅ\u0097ùÚ\"o\u007Fyj\u0008_Z@$ro", "4\u0002ö£Ú/õ") + $"{headingScales[1]}" + Decode("\u0099\u0097\u0094:\u0002/6pEYUP.j,93\0\u0001\\\u000B\u000Bçÿà¡\u0082\u0098ÂÒÓþÆóú\u008C\u0089\u009D\u0091\u0094k!qvNKD\u001BX*/hyQ\u0015\u000B\u0018G\u0089ª±þðÈÙ\u0099Ì§\u00A0·¿ªßÌÄÊ22\u001A7>CC]Nl;;/1\u0001QR\u0017ïõãôð\u0098\u00A0Ì²", "vz|~Þù")
				+ scope + Decode("", "") + $"{headingScales[2]}" + Decode("", "")
				+ scope + Decode("ä£áù\u009BíÎÕ\u009Akef4SNTP\u0006c", "") + $"{headingScales[3]}" + Decode("THY\0Hip:?\u0017\u000B\u001A\u0014¬êãùþÏ\u0086ÁÍ¡µºïüÒ\u0098\u0094\u0095;\r.5qBXVQQk/84\u0001\u0002]\u0012\u0010á¶³«ÓÍÂ\u008D·äë´¶\u008E\u0093Ã\u0082\u0099mlzm\u001A\u0007\u0019\u0005\u000Cx@qx9\t\u0003\0Vñýéûû\u009F\u008CÝÕ³¥®ºæî\u0096ø", "")
				+ scope + Decode("", "âPç!\u0011Ó\u001DçË¢oK") + $"{headingScales[4]}" + Decode("(\u0004\u0005T|]¤æóëÇÎÀ\u0098Þ¯¥²³ò\u0095\u0099\u0095\u0089w01)mC@\u000F1bi=6,\u0002\u0005\u001DWãäàõö\u0089ÎÜÝúçÿ§¹\u008EÑûØ aa{h\u000E]TQX.9n{UY@Lt¥¬õõÏÜ\u0082ÅÉ½§·ãÀ\u0089\u0081\u0087\u0091eg)\u0013]-", "úËÁÑþ")
				+ scope + Decode("", "½ÛÚ\u0005O\u000B") + $"{headingScales[5]}" + Decode("\u0008äå´\u009C½\u0084ÆÓË§®\u00A0ø¾\u008F\u0085\u0092\u0093-tztnW\u0010\u0011\tM# oQBI\u001D\u0016\u000Câåý·ÃÄÀÕÖé®¼½ÚÇß\u0087\u0099i0\u00189\0AA[Hn=418\u000E\u0019N[µ¹\u00A0¬\u0094\u0085\u008CÕÕ¯¼â¥©\u009D\u0087\u0097Ã!f`dpEG\t3=M", "kã¡\u0089kê²]a\u008D")
				+ scope + Decode("Æ\u0085ÂÛx\018yIC@\u00161 *2dE", "") + $"{headingScales[6]}" + Decode("", ")O'bòü9\u0082\u0016¤Ø·")
				+ scope + Decode("\u008FÞÏä°ØùÀ\u008A\u008F\u0087\u009Bme?mOW\u0014\u0015\u000Cm\u007F#=2]gT[ïèâð÷Ë\u0081ÑÕµ¼\u00A0»çÄÛÜÌsmb-\u0017Y!8", "\u001DÔuHjªÐ")
				+ scope + Decode("", "i;\u009Dq\u0096îÔþÔúÑèÃ\u0004³") + backgroundHex + Decode("", "ó\u001E²É") + textShade30 + Decode("\u0001K5E", "û¶Ë»/\u009E\u0095")
				+ scope + Decode("j%9=\n\u0008X[", "")
				+ scope + Decode("\u00ADàÿ\u008E\u0089", "ß\nÖÌ\u0014nDëåx\u0082óD")
				+ scope + Decode("U\u0008ñªê\u0092¿\u0086ÏÛÉ¦¬¢íþÔ\u009C\u008BÚqf|~z\u0005", "ø\u0014ùn»Ge%") + textShade40 + Decode("4\u001C=\u0004I]K$\"<x?\u000C\u0006\u001D\u0019\u000Fõè®»ÁÆÜÛßµ¿¶áë\u0095å", "yFÚtå¦ß\u0006\u0018õ!")
				+ scope + Decode("ò\u00AD\u0088ËÎ", "w\u00A0xB}{ü\u009Bk")
				+ scope + Decode("Ö\u0089a 3", "\u001Bê=³ó\"Ò")
				+ scope + Decode("", "")
				+ scope + Decode("", "") + textShade20 + Decode("Â\u000B(/t|G@UK/2 1q\0\u0005\u001D\u0017\r¼\u00AD", "") + textShade10 + Decode("", "«\u008CA*¾") + interfaceFont + Decode("´\u009C½\u0084ÍÝ×´ê½¼¦\u0086ÐÑÈ.?|pq\u0018 \u0011\u0018H.$ >O\u001A\0\u0016\u001Dà¶³êÓÍ\u0082ÁÏ¥»éÓ\u009Díä", "uÖÏswÊ\u009BØ8³[vÃ")
				+ scope + Decode("ú\u0085\u0081\u0099Ø\u009Ejhv7CD@UVd0Xy@\u0005\u0001\u0007\u0018æø«¸®ÖÕ\u0094È\u00AD¥¹³þ", "Ö¬\u0084Òé³ÎW¹K+)") + textShade20 + Decode("\u0001Kho4<\u0007\0\u0015\u000Bïòàñ±ÀÅÝ×Íüí", "") + textShade10 + Decode("\u0015?\u001Cc,>6+K\u000B\u0015\u0016ëåé\u00AD¾", "j\u001FÉÚL") + extraFont + Decode("PxY\u00A0èøðîÅÆÞÏ\u0085æ¥½¿\u0086\u008C\u009EÌô&-{mG[V[Q2a+`A\u001B\u000C\u0004\u0012èç©\u0093\u0080\u0087ÌÚÎ§¯£õ\u00AD\u0087\u0089\u009D\u008Ep01(1\u0013_QVyCpw.\u0004\u0008\u0017\u0013ïïµ¶³\u0093\u009EÀÜ\u00ADüÄõü\u0085\u0085\u009F\u008C-tgoy\u0019\n\u0001\u0016\u00074(9`hIP\0\u0016ìøö·ÒØÎÕØþë¢«\u0085Üä\u0088ö", "\u0011¥ÈëÍ")
				+ scope + Decode("", "")
				+ scope + Decode("\u0081\u0086ÌÙÙ¡æ°µ\u008F\u0084\u0085ÏÆ)|w{KNZ\u0018O 8>43\u0004\u000C\u0006Vöûñôõ\u0085×¹\u009Aáª\u00A0®ð\u0097\u0083\u0093\u009Dn\u007F56tJXWM`wne|R^\u0001\0_·¹äã\u0082ÝÂÖÐ¶¼²¨\u0084\u0086\u009BÍ÷%,quSLJD\u0007d8=5\t\u0003NA\u000CûªåêþÈÞÄÚ°¬¾£åï\u0091ù", "ÜÛ<¬\u000BC")
				+ scope + Decode("\u0010\u0019]*(6w\u0003\u0004\0\u0015\u0016¾±¿îÅÅÅÜÈî¹²ª°\u008A\u0081\u0096\u009Aq'epjKO\u0014@Hip51\u001DA\0\u0012àìàá§\u0084ÂÜÊ¥³îåüÓÊÀÌp\u007F.$(SR\u0011", "Då$á_Ím×") + textShade05 + Decode("ÔüÝ%n|hEM]\u000C\u001D7$>0\u0004GZ\u0005\u0004£þãùñÕÝÕÉ§§¤ìÔÅÌ\u0091\u0095pmue3WMWS4;uvlP\u001B\nB\u008Aú\u0084", "")
				+ scope + Decode("", "\u001F\u00AD:Èv\u0098Éx\u001Bq") + textShade15 + Decode("´\u009Cà®", "§iY%´(®")
				+ scope + Decode("", "óJÛ\u009AI%\u0085ÉØ")
				+ scope + Decode("[òûõ·ýÊÈÖ\u009AºÂïö¹\u008D\u0098\u0082\u0095`q56\u007FHDQR{M3_V", "Vé¤\u0096\u0087K")
				+ scope + Decode("", "\u0096\tÕ\u008F\\<") + backgroundHex + Decode(".\u0016\u0003\nRWS)?n{", "btÝ`³¬ö\u0019)\u0019cO9ù") + textHex + Decode("áë\u0095å", "");
			// Adds one more block only when extraSelector is given, and it carries the background
			// colour.
			if (extraSelector != null)
			{
				css = css + Decode("\u000B", "ò3\u009D=`÷:,¥Z\u001Cý\n¶÷ØÓ") + extraSelector + Decode("à¼Äõü\u0081\u008B\u0092\u0093gua`rG\u0007RWS)?n{", "ë|\u0012F;\u0095") + backgroundHex + Decode("pX$", "âAý)\u0011kã");
			}
			// Adds a block that carries the body font chosen above.
			if (bodyFont != null)
			{
				css = css + Decode("Õ", "¿Ô)\"ç¡ç") + scope + Decode("", "Ää*ãÐäF\u00A0%¬") + bodyFont + Decode("\u008A\u008F±¿Ã", "");
			}
			// A rule is added for each style with its own family. Styles whose selector is empty
			// get no rule.
			foreach (ParagraphStyle style in FontFamiliesByStyle.Keys)
			{
				string family = GetFontFamily(style);
				string selector = StyleSelectors.Get(style);
				if (selector != "")
				{
					css = css + Decode("]", "¤R\u0010P\u00959m6%{u") + scope + Decode("@", "") + selector + Decode("Ñ\u0083\n'.ssM^\u001C^^+$8\"XIW", "o\u001F\u0090Ò?ü¹\ruL±") + family + Decode("bwY'k", "");
				}
			}
			// Every stored italic entry produces a block. A false entry inserts an empty string
			// where the italic fragment would go.
			foreach (ParagraphStyle style in ItalicByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				string italic = IsItalic(style) ? Decode("\u001Bëåæ´ÓÓ×ÙÙùê¸¬¾\u008A\u0084\u0097À", "[C$ºø\u0082\u001DªºU9X\u0012") : "";
				css = css + Decode("\u009E", "Eî\u0082ÝîµÇ¢") + scope + Decode("A", "¬_[ù\u0019j¨") + selector + Decode("Ùz\u0002/6", "\u00A07ó.\u0087") + italic + Decode("qÿ\u0083", "");
			}
			foreach (ParagraphStyle style in FontWeightByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				// The key exists in FontWeightByStyle, so GetFontWeight returns the stored weight
				// and not the heading or default fallback.
				int weight = GetFontWeight(style);
				css = css + Decode("Õ", "¨ò-\u0017GPD\u00A0") + scope + Decode("\u009C", "+ÚV`Ò\u0006;C,") + selector + Decode("í¯ÑÂÉ\u0096\u0098\u0090r c~KNXC\u0004e", "") + $"{weight}" + Decode("(\u0010\\\"", "Ý_\u001F¶\u009E&\u00ADúá_ï");
			}
			foreach (ParagraphStyle style in JustificationByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				// Left gives an empty value, Right gives one decoded fragment, and every other
				// justification gives the other fragment.
				string alignment = (GetJustification(style) == Justification.Left) ? "" : ((GetJustification(style) == Justification.Right) ? Decode("", "\u000Eàih\u001Eù&kZ") : Decode("¡¹\u009B\u009EÜ\u0099lni{&\u0003ITVK#?o", "\u00954×4ýÜ)\u009EÈ"));
				css = css + Decode("=", "bpït\u0010VÃí") + scope + Decode("~", "¤P¶²u\u0081") + selector + Decode("\u008DÏ±âé", "\r\u0094\u00AD^Ø$Õò2") + alignment + Decode("ñ~\0", "è\nc¥Ý\u0012\u0091mL");
			}
			foreach (ParagraphStyle style in FontColorByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				// Skips "#" and the two alpha digits and keeps RRGGBB. For example, "#ff336699"
				// gives "336699".
				string color = FontColorByStyle[style].Substring(3, 6);
				css = css + Decode("6", "\u0082\u0083ú;÷T") + scope + Decode("±", "") + selector + Decode("", "") + color + Decode("\r79A", "7 \u0083[\u001B");
			}
			foreach (ParagraphStyle style in LetterSpacingByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				float spacing = LetterSpacingByStyle[style];
				// A spacing of exactly zero produces no block.
				if (spacing != 0f)
				{
					css = css + Decode("\u0003", "?ë(µ\u008A") + scope + Decode("h", "\u00A0nEó«\u0011Ó2Ü") + selector + Decode("z\u001AbOV\u0011áÿæüÒ\u008AÝÅÝ\u00A0£¿¿åÆ", "") + $"{spacing}" + Decode("", ">úÙduN\u000F¬:ù´\u008E");
				}
			}
			// Only true entries produce a block.
			foreach (ParagraphStyle style in AllCapsByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				if (AllCapsByStyle[style])
				{
					css = css + Decode("ò", "") + scope + Decode("Ø", "") + selector + Decode("", "");
				}
			}
			// Converts the stored HeadingLines value into two flags. None, or any other value,
			// leaves both flags false.
			foreach (ParagraphStyle style in HeadingLinesByStyle.Keys)
			{
				string selector = StyleSelectors.Get(style);
				bool lineBelow = false;
				bool lineAbove = false;
				switch (HeadingLinesByStyle[style])
				{
				case HeadingLines.Bottom:
					lineBelow = true;
					break;
				case HeadingLines.Top:
					lineAbove = true;
					break;
				case HeadingLines.Both:
					lineAbove = true;
					lineBelow = true;
					break;
				}
				// No block is written when the style has no selector or needs no line.
				if (selector != "" && (lineBelow | lineAbove))
				{
					string topBorder = "";
					string bottomBorder = "";
					if (lineAbove)
					{
						// Both border lines use the text colour's first six hex digits.
						topBorder = Decode("[/5*0.N\u001E\u001E\u0008E¦¼äã\u0082ÚßÛ×¡ì", "") + textHex + Decode("`", "¨ã\tÅ\u0094nj\u000C¦}\u00A0è\u000E");
					}
					if (lineBelow)
					{
						bottomBorder = Decode("Ó×Í¢¨¦ö\u0080\u0086\u0084\u0083\u0091k74*RQ\u0010DQ)%7z", "¬äù&ÉW¿\u0088¬}å2") + textHex + Decode("£", "(½@r½Ú!Phw");
					}
					css = css + Decode("\u008E", "©³\u000C\u001BÔ") + scope + Decode("\u009C", "PÝªã\u0082\u009D Û±¾\u0014.\u000C") + selector + Decode("\u009F½Çôû", "T\u0017hë\u0010") + topBorder + Decode("", "\u0093»5\u0018'ÂH\u000BïÇ") + bottomBorder + Decode(")W;", "");
				}
			}
			return css;
		}
	}
}
