/*
 * Holds one named set of document appearance settings: six base colors, default font families and
 * weight, a heading scale factor, and per-block-type overrides kept in dictionaries. The code
 * reads and writes the SKColor fields, while JSON sees colors only through hex-string properties
 * built on ColorHelper, so ToJson, FromJson, Clone and HasSameSettings all pass colors through
 * that conversion. Getters fall back to fixed defaults when a block type has no entry, and several
 * setters treat BlockType.Normal as the document-wide default instead of storing an entry.
 * ApplyColors pushes the colors into a ColorScheme, and BuildStyleSheet joins DecodeString
 * fragments with the scope, colors, fonts and every per-block entry into one string, returning a
 * font request string through its out parameter.
 */
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using HeadingLinesType = Ixlerio.EdgeLines;
using Justification = Ixlerio.TextAlignment;
using ColorConvert = Ixlerio.ColorHelper;

namespace Ixlerio.Styles
{
	using ParagraphStyle = Ixlerio.BlockType; // inside the namespace, so that it is not hidden by Ixlerio.ParagraphStyle
	/// <summary>
	/// Block types are BlockType values through the ParagraphStyle alias, alignments are
	/// TextAlignment through Justification, and edge lines are EdgeLines through HeadingLinesType.
	/// A missing dictionary key always means "use the default", so removing an entry and never
	/// setting it behave the same.
	/// </summary>
	public class DocumentStyle
	{
		/// <summary>
		/// HasSameSettings ignores this value when comparing two styles, because it copies the
		/// other style's Name in before serializing.
		/// </summary>
		[JsonProperty(PropertyName = "Name")]
		public string Name;

		/// <summary>
		/// Unlike Name, Group takes part in the HasSameSettings comparison because it is
		/// serialized.
		/// </summary>
		[JsonProperty(PropertyName = "Group")]
		public string Group;

		/// <summary>
		/// The six SKColor fields are skipped by JSON and persisted through the matching string
		/// properties below, so a color survives serialization only as well as ColorHelper's
		/// ToHex/FromHex round trip preserves it.
		/// </summary>
		[JsonIgnore]
		public SKColor TextSkColor;

		[JsonIgnore]
		public SKColor BackgroundSkColor;

		[JsonIgnore]
		public SKColor LinkSkColor;

		[JsonIgnore]
		public SKColor CursorSkColor;

		[JsonIgnore]
		public SKColor DesktopSkColor;

		[JsonIgnore]
		public SKColor PaperEdgeSkColor;

		/// <summary>
		/// Getters and BuildStyleSheet read only element 0. The constructor stores a single null
		/// element, which BuildStyleSheet takes to mean the font family from the resources.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "DefaultFontFamilies")]
		public string[] DefaultFontFamilies;

		/// <summary>
		/// Applies to block types without a FontWeightDict entry, except H1 to H6, which fall back
		/// to Bold instead.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "DefaultFontWeight")]
		public int DefaultFontWeight;

		/// <summary>
		/// BuildStyleSheet turns this into the H1 to H3 multipliers through (4 - level) * factor +
		/// 1. Usual values come from HeadingScaleFactors.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "HeadingScaleFactor")]
		public float HeadingScaleFactor;

		/// <summary>
		/// The getter converts TextSkColor on every read, and the setter parses on every write.
		/// JSON serialization therefore runs through ColorHelper in both directions.
		/// BuildStyleSheet slices the first six characters of this string as three hex pairs.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "TextColor")]
		public string TextColor
		{
			get
			{
				return ColorConvert.ToHex(TextSkColor);
			}
			set
			{
				TextSkColor = ColorConvert.FromHex(value);
			}
		}

		[JsonPropertyAttribute(PropertyName = "BackgroundColor")]
		public string BackgroundColor
		{
			get
			{
				return ColorConvert.ToHex(BackgroundSkColor);
			}
			set
			{
				BackgroundSkColor = ColorConvert.FromHex(value);
			}
		}

		[JsonPropertyAttribute(PropertyName = "LinkColor")]
		public string LinkColor
		{
			get
			{
				return ColorConvert.ToHex(LinkSkColor);
			}
			set
			{
				LinkSkColor = ColorConvert.FromHex(value);
			}
		}

		[JsonPropertyAttribute(PropertyName = "CursorColor")]
		public string CursorColor
		{
			get
			{
				return ColorConvert.ToHex(CursorSkColor);
			}
			set
			{
				CursorSkColor = ColorConvert.FromHex(value);
			}
		}

		[JsonPropertyAttribute(PropertyName = "DesktopColor")]
		public string DesktopColor
		{
			get
			{
				return ColorConvert.ToHex(DesktopSkColor);
			}
			set
			{
				DesktopSkColor = ColorConvert.FromHex(value);
			}
		}

		[JsonPropertyAttribute(PropertyName = "PaperEdgeColor")]
		public string PaperEdgeColor
		{
			get
			{
				return ColorConvert.ToHex(PaperEdgeSkColor);
			}
			set
			{
				PaperEdgeSkColor = ColorConvert.FromHex(value);
			}
		}

		/// <summary>
		/// The readonly modifier fixes only the dictionary reference. Its entries change through
		/// the Set methods and CopyColorsFrom. A block type with no key gets None from
		/// GetHeadingLinesType.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "HeadingLinesTypeDict")]
		public readonly Dictionary<ParagraphStyle, HeadingLinesType> HeadingLinesTypeDict = new Dictionary<ParagraphStyle, HeadingLinesType>();

		/// <summary>
		/// A block type with no key reads as Left.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "JustificationDict")]
		public readonly Dictionary<ParagraphStyle, Justification> JustificationDict = new Dictionary<ParagraphStyle, Justification>();

		/// <summary>
		/// Each value is an array, but GetFontFamily and BuildStyleSheet read only its first
		/// element. SetFontFamily never writes a BlockType.Normal key here.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "FontFamiliesDict")]
		public readonly Dictionary<ParagraphStyle, string[]> FontFamiliesDict = new Dictionary<ParagraphStyle, string[]>();

		/// <summary>
		/// SetFontWeight never stores BlockType.Normal here. That value goes to DefaultFontWeight
		/// instead.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "FontWeightDict")]
		public readonly Dictionary<ParagraphStyle, int> FontWeightDict = new Dictionary<ParagraphStyle, int>();

		[JsonPropertyAttribute(PropertyName = "FontLetterSpacingDict")]
		public readonly Dictionary<ParagraphStyle, float> FontLetterSpacingDict = new Dictionary<ParagraphStyle, float>();

		/// <summary>
		/// Each value is the string form of an SKColor. GetFontColor and BuildStyleSheet slice it
		/// at fixed offsets, so any other string format breaks both. BlockType.Normal is never
		/// added by SetFontColor.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "FontColorDict")]
		public readonly Dictionary<ParagraphStyle, string> FontColorDict = new Dictionary<ParagraphStyle, string>();

		[JsonPropertyAttribute(PropertyName = "FontItalicDict")]
		public readonly Dictionary<ParagraphStyle, bool> FontItalicDict = new Dictionary<ParagraphStyle, bool>();

		/// <summary>
		/// SetAllCaps stores only true and removes the key for false, but IsAllCaps still checks
		/// the value, because deserialized JSON can hold false entries.
		/// </summary>
		[JsonPropertyAttribute(PropertyName = "FontIsAllCapsDict")]
		public readonly Dictionary<ParagraphStyle, bool> FontIsAllCapsDict = new Dictionary<ParagraphStyle, bool>();

		/// <summary>
		/// Json.NET runs this parameterless constructor before applying JSON values, so these
		/// assignments are the defaults for any member missing from the JSON text.
		/// </summary>
		public DocumentStyle()
		{
			Name = null;
			SetDefaultColors();
			// Holding one null element makes GetFontFamily(Normal) return null rather than throw
			// on index 0.
			DefaultFontFamilies = new string[1];
			DefaultFontFamilies[0] = null;
			DefaultFontWeight = FontWeights.Regular;
			// Index 2 of HeadingScaleFactors is 0.5, which gives H1 2.5, H2 2.0 and H3 1.5 in
			// BuildStyleSheet.
			HeadingScaleFactor = HeadingScaleFactors[2];
		}

		/// <summary>
		/// Reads all six colors from the shared static DefaultColors scheme. Both the constructor
		/// and ResetToBlackText use it.
		/// </summary>
		private void SetDefaultColors()
		{
			TextSkColor = DefaultColors.TextColor;
			BackgroundSkColor = DefaultColors.BackgroundColor;
			LinkSkColor = DefaultColors.LinkColor;
			CursorSkColor = DefaultColors.CursorColor;
			DesktopSkColor = DefaultColors.DesktopColor;
			PaperEdgeSkColor = DefaultColors.PaperEdgeColor;
		}

		/// <summary>
		/// Copies the six base colors and replaces, not merges, the heading color entries.
		/// Families, weights and the other dictionaries are left as they are. source must not be
		/// null.
		/// </summary>
		public void CopyColorsFrom(DocumentStyle source)
		{
			BackgroundSkColor = source.BackgroundSkColor;
			TextSkColor = source.TextSkColor;
			LinkSkColor = source.LinkSkColor;
			CursorSkColor = source.CursorSkColor;
			DesktopSkColor = source.DesktopSkColor;
			PaperEdgeSkColor = source.PaperEdgeSkColor;
			// Cleared first so that a block type colored here but not in source loses its color
			// rather than keeping it.
			FontColorDict.Clear();
			foreach (KeyValuePair<ParagraphStyle, string> entry in source.FontColorDict)
			{
				FontColorDict[entry.Key] = entry.Value;
			}
		}

		/// <summary>
		/// Serializes public members not marked JsonIgnore, so colors appear only as the hex-string
		/// properties.
		/// </summary>
		public string ToJson()
		{
			return JsonConvert.SerializeObject(this);
		}

		public static DocumentStyle FromJson(string json)
		{
			return JsonConvert.DeserializeObject<DocumentStyle>(json);
		}

		/// <summary>
		/// Deep copy by serialization round trip: the new object starts from constructor defaults
		/// and then receives every serialized member, so the copy shares no dictionary or array
		/// with this one.
		/// </summary>
		public DocumentStyle Clone()
		{
			return FromJson(ToJson());
		}

		/// <summary>
		/// Compares two styles while ignoring Name. This object's Name is swapped for other.Name,
		/// both are serialized, and the original Name is restored before returning. For example,
		/// "Dark" and "Dark copy" with identical settings compare equal. Group and every dictionary
		/// still count.
		/// </summary>
		public bool HasSameSettings(DocumentStyle other)
		{
			string ownName = Name;
			Name = other.Name;
			bool same = ToJson() == other.ToJson();
			Name = ownName;
			return same;
		}

		/// <summary>
		/// Returns the first family for the block type, which can be null when the default array
		/// holds its initial null element. An empty array stored for the block type would throw on
		/// index 0.
		/// </summary>
		public string GetFontFamily(ParagraphStyle style)
		{
			return GetFontFamilies(style)[0];
		}

		/// <summary>
		/// Block types without an entry read as Left.
		/// </summary>
		public Justification GetJustification(ParagraphStyle style)
		{
			if (!JustificationDict.ContainsKey(style))
			{
				return Justification.Left;
			}
			return JustificationDict[style];
		}

		/// <summary>
		/// Block types without an entry read as not italic.
		/// </summary>
		public bool IsItalic(ParagraphStyle style)
		{
			if (!FontItalicDict.ContainsKey(style))
			{
				return false;
			}
			return FontItalicDict[style];
		}

		/// <summary>
		/// Resolution order: an explicit entry wins, then any heading H1 to H6 gets Bold, then
		/// DefaultFontWeight. For example, with DefaultFontWeight 300 and no entries, H3 still
		/// returns Bold and Normal returns 300. The range test depends on H1 to H6 being contiguous
		/// and ascending in BlockType.
		/// </summary>
		public int GetFontWeight(ParagraphStyle style)
		{
			if (!FontWeightDict.ContainsKey(style))
			{
				if (style >= ParagraphStyle.H1 && style <= ParagraphStyle.H6)
				{
					return FontWeights.Bold;
				}
				return DefaultFontWeight;
			}
			else
			{
				return FontWeightDict[style];
			}
		}

		/// <summary>
		/// Block types without an entry read as None, which BuildStyleSheet skips.
		/// </summary>
		public HeadingLinesType GetHeadingLinesType(ParagraphStyle style)
		{
			if (!HeadingLinesTypeDict.ContainsKey(style))
			{
				return HeadingLinesType.None;
			}
			return HeadingLinesTypeDict[style];
		}

		/// <summary>
		/// Returns the stored array itself, not a copy, so changing its elements changes this
		/// style.
		/// </summary>
		public string[] GetFontFamilies(ParagraphStyle style)
		{
			if (FontFamiliesDict.ContainsKey(style))
			{
				return FontFamiliesDict[style];
			}
			return DefaultFontFamilies;
		}

		/// <summary>
		/// Block types without an entry return 0, and BuildStyleSheet emits nothing for a spacing
		/// of 0.
		/// </summary>
		public float GetLetterSpacing(ParagraphStyle style)
		{
			if (FontLetterSpacingDict.ContainsKey(style))
			{
				return FontLetterSpacingDict[style];
			}
			return 0f;
		}

		/// <summary>
		/// Parses a hex pair into a byte. Text that does not parse yields 0 instead of throwing, so
		/// a damaged color string degrades to dark channels. Two hex digits never exceed 255, so
		/// the cast keeps the full value.
		/// </summary>
		private static byte ParseHexByte(string hex)
		{
			uint value = 0U;
			if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
			{
				return (byte)value;
			}
			return 0;
		}

		/// <summary>
		/// Rebuilds an opaque SKColor from a stored string, or returns null when the block type has
		/// no entry. The offsets fit SkiaSharp's "#aarrggbb" string form: index 0 is '#', indices 1
		/// and 2 are alpha, which is discarded. For example, "#ff336699" gives red 0x33, green 0x66
		/// and blue 0x99 with alpha 255. A string shorter than nine characters throws from
		/// Substring.
		/// </summary>
		public SKColor? GetFontColor(ParagraphStyle style)
		{
			if (FontColorDict.ContainsKey(style))
			{
				string stored = FontColorDict[style];
				string red = stored.Substring(3, 2);
				string green = stored.Substring(5, 2);
				string blue = stored.Substring(7, 2);
				return new SKColor?(new SKColor(ParseHexByte(red), ParseHexByte(green), ParseHexByte(blue), byte.MaxValue));
			}
			return null;
		}

		/// <summary>
		/// Writes this style's colors into scheme, then a color for each heading level from H1 to
		/// H6.
		/// </summary>
		public void ApplyColors(ColorScheme scheme)
		{
			scheme.TextColor = TextSkColor;
			scheme.BackgroundColor = BackgroundSkColor;
			scheme.LinkColor = LinkSkColor;
			scheme.DesktopColor = DesktopSkColor;
			scheme.PaperEdgeColor = PaperEdgeSkColor;
			// UpdateDerivedColors runs after the five base colors are in place, and CursorColor is
			// assigned after it. The stored cursor color is therefore the final value even if that
			// call sets one.
			scheme.UpdateDerivedColors();
			scheme.CursorColor = CursorSkColor;
			ColorScheme h1Target = scheme;
			SKColor? headingColor = this.GetFontColor(ParagraphStyle.H1);
			// A heading without its own color takes scheme.TextColor as it stands after
			// UpdateDerivedColors. The same pattern repeats for H2 to H6.
			h1Target.H1Color = (headingColor != null) ? headingColor.GetValueOrDefault() : scheme.TextColor;
			ColorScheme h2Target = scheme;
			headingColor = this.GetFontColor(ParagraphStyle.H2);
			h2Target.H2Color = ((headingColor != null) ? headingColor.GetValueOrDefault() : scheme.TextColor);
			ColorScheme h3Target = scheme;
			headingColor = this.GetFontColor(ParagraphStyle.H3);
			h3Target.H3Color = ((headingColor != null) ? headingColor.GetValueOrDefault() : scheme.TextColor);
			ColorScheme h4Target = scheme;
			headingColor = this.GetFontColor(ParagraphStyle.H4);
			h4Target.H4Color = ((headingColor != null) ? headingColor.GetValueOrDefault() : scheme.TextColor);
			ColorScheme h5Target = scheme;
			headingColor = this.GetFontColor(ParagraphStyle.H5);
			h5Target.H5Color = ((headingColor != null) ? headingColor.GetValueOrDefault() : scheme.TextColor);
			ColorScheme h6Target = scheme;
			headingColor = this.GetFontColor(ParagraphStyle.H6);
			h6Target.H6Color = ((headingColor != null) ? headingColor.GetValueOrDefault() : scheme.TextColor);
		}

		/// <summary>
		/// Passing BlockType.Normal replaces DefaultFontFamilies, which every block type without
		/// its own entry falls back to. Any other block type gets its own entry. Either way, a
		/// fresh one-element array is stored, so any further fallback families in the old array are
		/// dropped.
		/// </summary>
		public void SetFontFamily(ParagraphStyle style, string fontFamily)
		{
			if (style == ParagraphStyle.Normal)
			{
				DefaultFontFamilies = new string[]
				{
					fontFamily
				};
				return;
			}
			FontFamiliesDict[style] = new string[]
			{
				fontFamily
			};
		}

		public void SetJustification(ParagraphStyle style, Justification justification)
		{
			JustificationDict[style] = justification;
		}

		public void SetItalic(ParagraphStyle style, bool italic)
		{
			FontItalicDict[style] = italic;
		}

		/// <summary>
		/// Normal sets DefaultFontWeight, but headings without an entry stay Bold, because
		/// GetFontWeight checks the heading range before falling back to the default.
		/// </summary>
		public void SetFontWeight(ParagraphStyle style, int weight)
		{
			if (style == ParagraphStyle.Normal)
			{
				DefaultFontWeight = weight;
				return;
			}
			FontWeightDict[style] = weight;
		}

		public void SetLetterSpacing(ParagraphStyle style, float spacing)
		{
			FontLetterSpacingDict[style] = spacing;
		}

		/// <summary>
		/// Normal is ignored here because body text takes TextSkColor. For other block types, a
		/// color stores its string form for GetFontColor to parse, and null removes the entry, so
		/// ApplyColors falls back to the text color.
		/// </summary>
		public void SetFontColor(ParagraphStyle style, SKColor? color)
		{
			if (style != ParagraphStyle.Normal)
			{
				if (color != null)
				{
					FontColorDict[style] = color.Value.ToString();
					return;
				}
				if (null == color && FontColorDict.ContainsKey(style))
				{
					FontColorDict.Remove(style);
				}
			}
		}

		/// <summary>
		/// false removes the key instead of storing false, so a style that never used all caps and
		/// one that turned it off serialize the same way.
		/// </summary>
		public void SetAllCaps(ParagraphStyle style, bool allCaps)
		{
			if (allCaps)
			{
				FontIsAllCapsDict[style] = true;
				return;
			}
			if (FontIsAllCapsDict.ContainsKey(style))
			{
				FontIsAllCapsDict.Remove(style);
			}
		}

		public bool IsAllCaps(ParagraphStyle style)
		{
			// The short-circuit avoids a KeyNotFoundException for block types without an entry.
			return FontIsAllCapsDict.ContainsKey(style) && FontIsAllCapsDict[style];
		}

		public void SetHeadingLinesType(ParagraphStyle style, HeadingLinesType linesType)
		{
			HeadingLinesTypeDict[style] = linesType;
		}

		/// <summary>
		/// Restores the default colors, then forces the text and every existing heading color entry
		/// to opaque black. Block types without an entry keep falling back to the text color, which
		/// is now black as well.
		/// </summary>
		internal void ResetToBlackText()
		{
			SetDefaultColors();
			SKColor black = new SKColor(0, 0, 0, byte.MaxValue);
			TextSkColor = black;
			// The keys are copied into a list first, so the dictionary is not written while its
			// own key collection is being enumerated.
			foreach (ParagraphStyle style in new List<ParagraphStyle>(FontColorDict.Keys))
			{
				FontColorDict[style] = black.ToString();
			}
		}

		/// <summary>
		/// Parses three hex strings with int.Parse, which throws FormatException on invalid digits,
		/// and inserts the results in decimal between decoded fragments. For example, "33", "66"
		/// and "99" become 51, 102 and 153. Alpha is formatted with the invariant culture, so its
		/// text does not depend on the machine locale.
		/// </summary>
		public static string FormatColor(string red, string green, string blue, double alpha)
		{
			int redValue = int.Parse(red, NumberStyles.HexNumber);
			int greenValue = int.Parse(green, NumberStyles.HexNumber);
			int blueValue = int.Parse(blue, NumberStyles.HexNumber);
			return string.Concat(new string[]
			{
				DecodeString("âðüÄ\u0084", "CÞ§ÆuA"),
				$"{redValue}",
				DecodeString("¬", "2,î3¬Püö\u0094ç^"),
				$"{greenValue}",
				DecodeString("±", "ú>óp4ëv"),
				$"{blueValue}",
				"]",
				alpha.ToString("□", CultureInfo.InvariantCulture),
				DecodeString("\u0014", "jÜþöe<\u0091")
			});
		}

		public static string EncodeBase64(string text)
		{
			// Replaces one decoded substring with another, then Base64-encodes the UTF-8 bytes. A
			// null text throws on Replace.
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(DecodeString("\u0004", "1PP<°\u0011Þ"), DecodeString("\u008C", "§3¼\u00154"))));
		}

		/// <summary>
		/// Builds one string by concatenation. First come fixed fragments mixed with scope, colors,
		/// text shades, heading scales and fonts. Then the optional background image and body font
		/// pieces. Then one piece per dictionary entry, in this order: families, italic, weight,
		/// alignment, color, letter spacing, all caps and edge lines. fontRequest lists every
		/// distinct font family and weight that is used. isExport only changes modeValue.
		/// </summary>
		public string BuildStyleSheet(string scope, out string fontRequest, bool isExport = false, string backgroundImage = null)
		{
			// Both values keep only the first six characters of the hex properties, which this
			// method treats as the color's red, green and blue pairs.
			string backgroundValue = DecodeString("\u0008", "o¡\u001Bþö\t×5_\u009C\u0003Í") + BackgroundColor.Substring(0, 6);
			string textValue = DecodeString("O", "?Ó¨°#\u0008Ö") + TextColor.Substring(0, 6);
			// The HashSet drops duplicate entries, such as two block types sharing one family, so
			// each font appears once in fontRequest. A HashSet does not define its enumeration
			// order.
			HashSet<string> fontFamilies = new HashSet<string>();
			string bodyFont = null;
			string primaryFont = Ixlerio.Common.Properties.Resources.PrimaryFontFamily.Replace(DecodeString("\u0010", "Æ\u001DÖuÒÚ¼Ìíß.¡-"), DecodeString("M", "\u0006eT¦ûÎ\u0091,"));
			string extraValue = DecodeString("ýøðÊßÃÛ¢\u00AD", "Fµ\u0011\u0083Uu¦Ù\u008FàâbÄ");
			fontFamilies.Add(primaryFont + DecodeString("¼", "p\u0081ASÛ\u0081Õ½") + FontWeights.Regular.ToString());
			// A configured default family is used as stored. Otherwise the resource default family
			// is used, after its own replacement. The two branches build the name in different
			// ways.
			if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
			{
				bodyFont = DefaultFontFamilies[0];
			}
			else
			{
				bodyFont = Ixlerio.Common.Properties.Resources.DefaultFontFamily.Replace(DecodeString("Ò", "\u0097,\u0081\u00ADç@5"), DecodeString("[", " \u008DHzx"));
			}
			fontFamilies.Add(bodyFont + DecodeString("¬", "µþG\u009A\r|â¶âÐ\u001EkÌÛ") + FontWeights.Regular.ToString() + DecodeString("B\u0017Pê¦óñ", "\u0010*¶}!sQ|\u0010"));
			// Every block type with its own family adds an entry, with spaces turned into '+'. A
			// block type whose family is null throws at Replace.
			foreach (ParagraphStyle style in FontFamiliesDict.Keys)
			{
				string family = GetFontFamily(style).Replace(' ', '+');
				family = family + DecodeString("?", "Ù\u0005ë:\u00ADà\u0005") + FontWeights.Regular.ToString() + DecodeString("K\u000CY\u0015¯èø", "\u0084únyêÖ8I?Â\u0096\u001B");
				fontFamilies.Add(family);
			}
			string linkValue = "􏂐" + LinkColor.Substring(0, 6);
			// Each shade splits the text color's first six characters into hex pairs and pairs
			// them with a fixed alpha. textShade20Second repeats 0.2 and fills a separate position
			// in the concatenation below.
			string textShade40 = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.4);
			string textShade30 = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.3);
			string textShade20 = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.2);
			string textShade10 = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.1);
			string textShade05 = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.05);
			string textShade15 = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.15);
			string textShade20Second = FormatColor(TextColor.Substring(0, 2), TextColor.Substring(2, 2), TextColor.Substring(4, 2), 0.2);
			// The font entries are joined with a decoded separator after the public static prefix.
			fontRequest = FontRequestPrefix + string.Join(DecodeString("©", "K U\u0015È"), fontFamilies);
			// Index 0 is never written. H1 to H3 scale with the factor, and H4 to H6 stay at 1.0.
			// With the default factor of 0.5: H1 = 3 * 0.5 + 1 = 2.5, H2 = 2.0, H3 = 1.5. With
			// 0.2: 1.6, 1.4, 1.2. The interpolations that insert these values, and 1.2.ToString(),
			// use the current culture.
			double[] headingScales = new double[7];
			for (int level = 1; level <= 6; level++)
			{
				headingScales[level] = 1.0;
				if (level < 4)
				{
					headingScales[level] = (4 - level) * HeadingScaleFactor + 1f;
				}
			}
			// modeValue is inserted twice in the concatenation below, so isExport affects both
			// positions.
			string modeValue = isExport ? "¬" : DecodeString("àªº\u008B", "Ì1\u0095>");
			// The meaning of each value depends on its position in this array. Inserting or
			// removing an element shifts every later fragment against scope, shades, linkValue,
			// modeValue and the heading scales.
			string css = string.Concat(new string[]
			{
				DecodeString("âü", "GT§¬hV"),
				scope,
				"ϵ",
				1.2.ToString(),
				DecodeString("\u008Aµµ»ÀÞÖè", "©wê¥dP\u0097h\\\u0006ê4"),
				scope,
				DecodeString("ÓÊÚ\u0089co\u007FrV\u0004CTL* ?8\0\u001AO\rp\u008E«²îÉÃÚÝ\u0086ãøà¨§Ýàþ\u0086\u000E\0", "A\u008Cªqç·k\u0080å\u00ADÊZËîÞ"),
				scope,
				DecodeString("cZJ\u0019\u0010\u001EèãåµìÅßÛ×®«±¥ó\u0091\u009E\u0092\u0099i)k\u001A\u0014\u0005\u000CQU9e<><\0\u0004\u0005C\u00A0îàæù×\u008A\u0081\u0098\u008Fæüæ«\u009AÉÁÅ\u008E~-`iCGCG_7)=.ZeeV]æäàýÅÕ\u0094\u0095Ï¬¦¸¼ÿÐ\u009D\u008CÛwxpvlVLF^,=kZT\u0018ay", ""),
				scope,
				DecodeString("", ""),
				textShade05,
				DecodeString("ÚååÖÝgca~DZ\u0015\u0016N+';=@Q\u001E\r\\÷øðöìÖÌÆÞ¬½ëÚÔÅÌ\u0091\u0095pmue3WMWS4;uvlV\u001B\nB\u008D\u008Dó\u0098\u0096", ""),
				scope,
				DecodeString("©\u00A0\u008CßÊÔÖ\u00AD¿ÿª\u0083\u0095\u0081\u0099\u0090fj`4TO[X^y\">.:\u0014M\u000Fv\u0088©°õñÝ\u0081ÀÒ\u00A0¬\u00A0¡çÄ\u0082\u009C\u008Ad|/&=\u0014\u000B\u0003\u000B0?ndn\u0013\u0012Q", "9Úù\u0085E\u008AÀ"),
				textShade15,
				DecodeString("Òýý\u0083\u000B\u0007", "O¯È\"\rì Ð\u0001"),
				scope,
				DecodeString("\u0089\u0080ì¿ª´¶\u008D\u009Fß\u008Abz`zqFJ@\u0014\"2:!3\rJ\nuu¦\u00ADðòÑÙÜÖÇÿì½µ\u008F\u008DÔû÷x\u0001\u0019", ""),
				scope,
				DecodeString("*-3RIQQ(<b%>\u0016\u0004\u001E\u0015âæü¸èÑËÒÓ\u0092¶¤±¸\u0087\u0092ýýÞ&i}hREQN\u0004e\"<4\u0004Sb|\0\u0089\u0081", ""),
				scope,
				DecodeString("¢¥\u008BÚÑÙ©\u00A0¤ú\u00AD\u0086\u009E\u009C\u0096nkqe3FCAT$:4[WDK\u0010\u0016òãëç±ÏÏ×Ì\u0085æü¤£Â\u009A\u009F\u009B\u0097b-", ""),
				textShade05,
				DecodeString("", "þQ¶2§"),
				textShade05,
				DecodeString("\u0004KG)Vhdz", "Ü\u009CèÜ\u000BÒ"),
				scope,
				DecodeString("\u0096Ô©¬ò¢ííÎÕ\u0091eyupN\nZZLyjavmS\u001F\u0011\u0016¹\u0084\u009A·¾ÈÍË\u0097¶¡«¢µÞËËÉ$3\u0002\u001C`)!", "ÔQ\u0086\ncD"),
				scope,
				DecodeString("", "uäU2î\u001Ep"),
				scope,
				DecodeString("\0NCRg082rbAI\u0003\u0012æýøª¯\u0095Ü\u0094çá³ÂÜýÄ\u0086\u0093\u0081,\u007FfriL\u0011\u0012Z!+-}lM[ARF¶¨½\u00A0¯£Íº´", ""),
				scope,
				DecodeString("\u0015U.-\n+-\u0005GI\\¦þùóêÍ\u0091\u0082\u008F±ï\u0092ö¦éáÒÙliw;jMOFQzg-40\0BAVN³§\u00AD«\u0087\u0080\u008Bº´¸ÁÙ", ""),
				scope,
				DecodeString("", "ºc«µâ@¥âN"),
				scope,
				DecodeString("", "ûð(Uf\u0010ú "),
				scope,
				DecodeString("\u0007GX[\u00189#;u[JP\u000Cëíäÿ£\u0096\u009CÃ\u009D\u009Cè´Û×ÄË\u009F\u0098y%x\u007FyPC\u0008\u0019#&\"6tSDBHU¿½±²\u0099¤ºÊ³Ï", "\u000C¾&6v×"),
				scope,
				DecodeString("\u008EÜÑ¤\u0091¢ª¼ÌÐÓßtculw\u001B\u001E\u0001Ke\u0014p,SoLS\u0017àð¢áôÀßÚ\u0083à¤¯¹¿ËÚßË5-7%9\n\u0011<2BKG", "ª\u008FÞ\u0095?r"),
				scope,
				DecodeString("", "F¨;Ì\u0014\u008D_"),
				scope,
				DecodeString("\u001B+$7\u000C-\u0017\u000FYG¦¬øÿùÐÃ\u008F\u008Dõ·é\u0088ü\u0098çûØ jom1TCULW|m7:\u000E\nXGP±¹¹£\u0091\u008D\u0086\u008D°Î¶ßÓ", ""),
				scope,
				DecodeString("\u0004B_^\u001B4<6v^MU\u000F\u0016âùü¦\u0097\u0099À\u0090ãå·ÞÐÁÈ\u0082\u0097\u0085({z~U@\u0015\u0016^%'1qPI[EVºº´±¤«§É¶È", "T»¼W::}"),
				scope,
				DecodeString("%e~}z[]U\u0017ylv.\t\u0003\u001A\u001DA¶¿á¿Â\u0086Ö¹±âé½¶¦È\u009B\u009A\u009Eva*7}D@P\u0012qfzcw][WP»\u008A\u0084è\u0091©", "8ë»%´ÚØv\u0002@ìcwOWBÓ"),
				scope,
				DecodeString("®üñÄñÂÊÜìðóÿ\u0095\u0080\u0094\u0083\u0096;;$k\u0005t\u0010L3Ols7\0\u0010B\u0001\u0014àÿú£\u0080ÄÏÙßëúÿîïÌÔÄÞ*1\u001C\u0012b+'", "ËU.?&Ü\u0016ùË"),
				scope,
				DecodeString("¥åþýúÛÝÕ\u0097ùìö®\u0089\u0083\u009A\u009DÁ2>b>}\u0007U86cj<9'K\u001A\u001D\u001Föáª·ýÄÀÐ\u0092ñæùã÷ÝÛ×Ð:\u0005\u0005k\u0010.", ""),
				scope,
				DecodeString("", "à¥ènÖYU"),
				scope,
				DecodeString("", ""),
				scope,
				DecodeString("", "Q¤}hhØ\u0018Ôû"),
				scope,
				DecodeString("¹ÉÊÉîÏ±©ûåøÂ\u009A\u009D\u009Fwb, *V\ni\u001B9DZw~\u0008\r\u000BWöáëâõ\u009E\u008BÑØ¬¤æåòÛßÛÁ0\"'.\u0011)W<2", ""),
				scope,
				DecodeString("\u0018V+*\u000F(\u0010\nZJY¡ûúþÕÀ\u0092\u008F\u008D´ì\u008Fù\u009BêäÕÜijj4WNJATyj293\u0005EDU»¹º®®\u0080\u0085\u0088·ËµÂÜ", ""),
				scope,
				DecodeString("", "l¡I\u000BßÂ"),
				scope,
				DecodeString("", ""),
				scope,
				DecodeString("r0\r\05\u0006\u000Eà\u00A0¬¿»ÒÈÌÏï¡µ¾¹\u008D\u0098ÎË39`0C\u0005W>0ah'34\u0003\u0003\u0006C\u00A0¶\u00A0¤ùÎ\u0091¼²\u009Fæ\u00A0µ©\u0085\u0080\u009EÚ\u009Ciy`tO\u0013\u0010\u001A\u000Ek~67Zee\u000Bp\u008E", "\n_\u009BMZX<g»\u001C\u0088aX"),
				scope,
				DecodeString("b =0p\u0008\r\u0007\u0012¡ó\u0082\u009C½\u0084ÏÛÊ°«¯¬æÃ\u0083\u009F\u0094iik8~OERS\u0004KG)Vh", "â´o;ÈÖ"),
				scope,
				DecodeString("Á\u009B\u009F\u0097\u0093+h|tD\u0008T;7dk08\u0003\u000C\t\u0007\u0013öäõµöËÌÓÞø¼¢»öÇ\u0088\u0092\u008Ec3yz\u007FBI\u001CI7/d.0\u0008P\u0007\ræ¿¢©ïÕÍ\u0091ÏÖ¢¹¼æÅØÀÇÛ!-|~KNXC\u0003b}cjDOO\0\u0014áüÐöØ\u009A\u0089\u0085\u009CóêåèÿÒÝÓÛuockvIC\t\u001Csgap~\u001D\u0001\u001F\u0014òµ¨þéÐÛ\u0088\u0096ï°¹¢ò\u0094Ùß\u0097r`!',\u0013\u001A\u001EKI!jt#\u000F\u0005\u001E\u0004DýàúôÊ\u0095\u0088ÞÉ°»èöÏ\u0090\u0099\u0082Òs8<vR@\u0001\u0004\u0005zs~ 3\u000F\u0003\u001F\\¢ñýû¤ÖÜÒÙ¤õè¦¯\u0081\u0098\u0097\u008Bwm(6eIG\\Jz4+'5\u0005WV\u0010\u000Bòý®´\u008DÞÇÀ\u0090¶©¡³\u0087Æ\u008C\u0099\u0090*+3iUQCS\0c-;5\u000CJ\u001C\0\u0010æ°ôîúÈÂÐßùª¼¾®È\u009E\u0086\u0096g3ua{KCW^z;;$2\u000F\u000E_\u0015ééëöýÓ\u0090Ã×Ê¨©ï¨\u0096\u009B\u009F\u009C\u009B+a}uGC_^P\u007F></\u000F\u000CT\u0005\töäùü\u008DÊÇÁÙ±¦¸µ¶\u0092×ÅÕ616&#A\r@I#'#11\u0017\u0001N]ìéûäôÜ\u0083\u0082\u0097÷þüìå×ÆÁÔ0+>;+\u001A\u0018\u0008\u0001\u000Bjxzl[_GOR±¢¥¢\u0090\u0090\u0098\u009F\u009Aú÷¢¸\u0094\u008FÎ\u0091Á#F!(\u000E\u001E\u001E\u0004\u0010zddjk%^EU»¹¡»©\u008B\u009E\u0083\u008DáûÿøíÖÇÇ×2:86/\u0013\u0005\u0005\ttk{{oQ]=@Q·¼¬·\u0097\u0087\u0083\u0085\u0089\u0086ùýâÑÙÃÃÓ6>$:\u0012\u0006\u0016\u0004\u000Ch||kPPNFRº¸\u00A0´¦\u0088\u0098\u0086\u008F\u008EúþîìÔÀÁÃ,8!T-\u000B\u0015\u0001\u000Bm{~xiV]RL®¿¾¤°\u0090\u0099\u009F\u008B\u008FñíìõÓØÈÛÍ5#'+\u0015e\u0002\0\u0010r|gvR[AEM³È¡©\u008E\u0097\u009C\u0099\u008FðäâèèÆÞÅÕ:: 4,\u0017\u0003\0\tticfp\\\\BV³±¡§¬è\u0098\u0083\u0097ù÷ÿùåÍßÃÌZ .fhZFT\u0005\u001859&4\t\u000CJ\u0015\u0012äïø¡ÒÜÝÙÖ¡æ¥°\u0084\u0093\u0086ÏÎ*> iX\u001C\t\u001A\u0002\u007Fe6fc\u0001M\0\tãçãññ×Á\u008E\u009D¬©»¤´\u009CÃÃ×3;9\"+\u0008\u001B\u001E\tlv`goU^GTR´£¢®\u0095\u0091\u0082\u009B\u0093ñâæíÐÐÛßÚ;0t:HL\u0012\u0011q%27+Q@PI\u000Câþù¸û\u009B\u008Aù\u008AðçæïïÉÞÂÔ7>&[/\u0012\u0002\u0001\rtd}csPZE5²´\u00A0¬ª\u009B\u0086\u0080\u008C\u0091õÿìüÂ\u009A\u0084\u008E\u0092c03}KE\\\rP*\"6a\u0012\u001C\u001D\u0019\u0016á±åñÉÓË\u008EÏ·¸¾³ºË\u009A\u009D\u009Fwb+*1\u001F\u0019DCyn\u007FibJ\u000BMF®ï±ª²×ÝÕ\u0087âîõØÖÃÊ\u0093\u0099cligsVDU\u0015M#=1:\u0016SP\u0019\u0011¨þöêÄÉÛ\u008D\u009DÉÁòù\u0082\u0086\u008D\u009E\u009BvdgwD\n^ZO*>871\\M\u0018\u001Eäý°ãñÕ\u0097¾°áè¿·¹\u0080\u0082\u009C\u009E,|`f'\u0004\u001ABA{JDu|\u0013\u000B\u0015\u001C\u0016èê¹ùÍÝÄØÓÿìâª\u0099ÓâüÝ%|r~EAAQ\u0010(.4-ZV@@\u000Eæçª\u0095\u0095\u0086\u008DÙÚ°®¹¹ó\u0089\u0089\u0095\u008E8$!9+WI^\u0001LBov>\u0011\u0019\u0001\u0016ò½®ñùÅËÄÔËýÀÞ¦ïã", ""),
				scope,
				DecodeString("\u0011KO'#z/\r\r\u001FW\u0005\u0088\u0086³ºÃÉÌÝÚ¶¤§·\u0084Ê\u0087\u0098\u009Dcn(lRK\u0006\u0017X\">0b6\u000B\u000C\u0013\u001E\u00ADúæðµÝÁß\u0081´¼©îñØ\u0098\u0084\u009E!\u007FfriL\u0016\u0015\u0008pwkr|\u000B\u000F\u0018\u001F\u0017ò°³ª\u0092\u0099\u0095\u0090\u009E³¥¶\u00AD£\u0087\u0097ËÚ5,#:\u0015\u0018\u000F\u0002\rck$<\u0012\u0014\u0007\u001A\u0012¾\u00AD\u00A0¶®\u0081\u008DÌÖ®§£êù\u008D\u0098\u0087\u008A8&?`iR\u0002D\to'=1rV[BI¯ôøò»\u0083ÒÜÔÑµ÷¬·\u008B\u0087\u009BÊÙny`k\u0018\u0006\u001F@I2b$iO\u0007\u001D\u0011Rµ²«\u00A0\u008FßÂÜÒ¨íñ\u00A0²\u008A×\u0087\u008Bbit%8V_QH';&2yE\u0014\u001E\u0016ïûµåøÖÂÔ\u0084ç¯º¡¬ÙÅÞ\u008Fwp fyQCW\u0016\\) {|B\u001A\u0004\u000E\u0012à±´üÈÄÃ\u009BÏ±§·ã\u0085\u0091\u008B\u009B\u0093`o)zLN^\u0018N6&4b:\u0010\u0008\u001A\u0014æí«äê×ÃØßì¤¦¸¸\u0087\u008A\u0082Ãsgzxy\u001FXFK/,+x0\n\u0004\u0014\u0012\u0010ïã®éÍÜÞÓ\u0085¶¸¡µ\u008A\u008DÂ\u009B\u0094qiavHEFB\u0007uegbGYR\u0012\\÷øðöìÀÂÆÖÿî½¶ª\u0097\u0085\u008BÒ2''.,\u001C\u0015\u0007\u0016qd\u007FzmJ\\KK¹¾º¹©\u008D\u009D\u0088\u008E\u0088þáàõÔÑÁÏÉ/**'RHD_\u001E!qt\u0017RYAOMµ§«·\u0095\u0095\u009Aö\u008FòäèèîÊÚÚÉ3=1+/\u0008\u001D\u0006\u0017wgceiE^DT¶¸»º¨\u008A\u0098\u0080\u008E\u008CÿàäíÛÆÄÖ359V)\r\u0012\u0001\t\u0013scgiUICYG·½¿\u00AD\u008F\u009A\u009F\u0081\u009D÷åëëÑË×ÛÉ6?^*\u000E\u001E\u001C\u0004\u0010qs\u007Fin%^ZB°¸¼¤¯\u008B\u0098\u0081\u008CáýáîíÕÇÁÊ/;?!=\u001C\u0005\u0003\u0008xk}frPZF4M±££«\u0096\u0085\u0083\u0084\u0090öüä\u0099ÒØÁÆÏ)? 4\u0012\u0018\u0018\u0016\u000EuekiQK]DR·¸§¸¬\u0097\u0083\u008D\u008BóåâîðÔÝ¿É3')'/\t\u0015\u001D\u000Fs|\u0015q}\u0017\u001F\u000B\u0015åº©óõÏÆ\u008BÖÐ¨¨ï¨\u0096\u009B\u009F\u009C\u009B<oxzAB\u000BDJ7#8?L\u001F\u0006\u0012\tì±\u00A0·\u0095\u0095ÞÍ\u0087äåïäð\u0081ÓÈÔp|v&=\u000F\u001691bi26=\u000E\u000B\u0001\u0015ôæë»ïÁÛ×Ø´ýî»³Î\u0098\u0094\u0088efz.<. \u0011\u0018]'.?<\u0010\u0006\u0005\u0019\u001A¨üüéÈÜÆÙÓþë¾¼\u0086\u0093Î\u0081\u0093t0\u001F\u0013\0\u0007^TX'#??r\u0012\u0002\u0004A¢¸àï¥¨¦\u0093\u009A±©«²´\u008A\u008Cß\u009Bn|{yp\u001E\u000B\u0003I8|C_|C\u001A\u0010\u001C\u001Bïãó¶ÎÌÖÃ\u0084ôâæ¨\u0084\u0085Ôû÷%,~{SOFX\u0010(.4-ZJ_[Iñïü£\u0092¬\u008D\u0094Ø·»£¸¬ßÌ\u0097\u009Fdhe{j\u001E!9GLBa2<\u0016\0R", "ã`ýî\u0092\u0001ñc«A©à´\""),
				scope,
				DecodeString("M\u0007\u000Bãç¾óñËÉ\u0093ÁÌÂïö¿\u0085\u0088\u0099\u009Esgzxy\tB_X'\"t .\u000FBS\u001C\u001Eòì®òÏÈ×Ò\u0091¶º´ñ\u0099\u0085\u0083Í\u0088qj+6\u001D[YQ\u001D3\"6-\u0008ZIDL³¯¶¸÷ÃÄÓÓ¶ô÷æîÕÉÔÚt`u`\\JT\u000E\u001Dqh\u007FviTKFI§§øðîÐÃÞÖ\u0082áüúêÅÉ\u0088\u009A\u0092h~)<J]DG\u0004jc$-\u0016F\u0018ESëùõ¶\u0092\u0097\u009E\u0085\u0093°¼¶ÿÿ\u009E\u0080\u0098\u0095p0itvHF\t\u001C*=$'dJC\u0004\rö¦ø¥³ËÙÕ\u0096ñþ÷ìó\u009B\u0086\u0098\u0096k .mqO\u0010BH^%(i|\u0012\u001B\u0015\u0004\u001B÷úö½\u0081ÐÂÚÓ·ñ¡¼\u0092\u008E\u0088ÈÛl\u007Ffi\u001A\u0008\u0001BK4d\"=-\u000F\u000BZ\u0018íä¿°¾ÖØÊÖ¤õè°´\u0088\u0087ß\u008Btdj,xRN\\V$#u60\n\u001A\\\n\nêè®þÔÌÞØÚ¡÷\u00A0®\u0093\u0087\u0084\u0093Ðie}\u007FBI_\u000CO+><=[\u0014\u001A\u0007\u0013èï¼ôöÈÈÞÔ«§ê¥±\u0090\u0082\u0097Áq}bxu@\u0001^S5-=:4\t\u0002\u0006C±©»®»\u009D\u0096Ö\u0098Ë´¬º¨\u0084\u0086\u0082\u009AÃ!`uoP@H\u001F\u000Ek{jhXQ[ZM¨»¾©\u008E\u0090\u0097\u0087\u0085úþýíñÑÔÂÌ;&%6)\u001E\u001C\u000C\u000Cknnk.\u0004\u0018\u001BZåµ¨Û®\u0095\u0085\u008B\u0089ñë÷ûéÑÞ²Ë1)7%-\u000F\u001D\u001F\n\u000FqmgkLYB[K«¿¡\u00AD\u0081\u009A\u0098\u0098\u008AôÿþìÎÔÜÂ°<%#(\u0018\u000B\u001B\u001B\u000Fq}\u0012mq^]EW·§£¥©\u0085\u009F\u009D\u0083óùãáóÖÛÅÙ2&6$,\u0008\u0012\u001C\u000Crs\u0002frZX@TM¿£¥ªá\u009A\u009E\u008E\u008CôààëÏÜÝÀÝ0\"+*\u0010\u0004\u001C\u0005\u0013w{eyXI_DD¯¹¢¶¬\u0096\u009Aø\u0089õçççêÉßÀÔ19'T-\u0015\u0002\u0003\u0008m{|xnT\\RJ±©·¥\u00AD\u008F\u0099\u0080\u0096\u008BôûôèÓÇÉÇÏ*?-5\u0013\u0018|\u0004\u000FkuckMQACO°Ñµ¹ÓÓ×ÙÙþí·±³\u008A×\u009A\u0094mo*kkTB_^x>8>*\0W\0\u000Eóçäó°ÓÂÖÍ¨ýüûéÑ\u009A\u0089Ã'(0)3D\u0014\r_\u001F2?55\u0011\u000F\u001F\u0005\u0013¸«þûÕÚÆÎ\u0095õåàêÖÓØÙÌ(;>(\u000E\u0015\u001D\u0003\u0008uf|jqPXCC°¥½£°\u0090\u009B\u0082\u0082õáèèá\u0083Ë\u009B\u009D</CwdAY\u0003\u001E~{>4(\u000BJ\u0015EXË¼¦µ\u0094\u0091\u0081\u009B\u008Côâæí×¤ÞÁÓ7;&6\u0013\u001D\u0001\u0002\u000Cs\u0007`jN^XMP²¾¿«\u00AD\u009E\u008A\u0094È¶°¼²ãÂ\u008A\u009A\u0096n3~xp@\u0017@N3'$3g\u0013\u0003\u001B\rå¼ýáîÌÁÔ\u0095È¯©\u00A0³ØÛÞÎÊvu/<\r\u0017\u000C\u0018Y{p|=_T@\u0005\u000Bãµ°°\u009Bª¤\u0095\u009C¡«²³¸\u0094\u0082\u0081\u0095g'c}oCL@\u0001b'?z,\0\u001C\u0016\u001Bõ³¯\u009B\u0097\u0084\u008BÐØ£¬©§³\u0096\u0084\u0095Õph}|hJE_\u0002\u001F*(2/B\u001D\u001F\u0007E\u0088\u0086³ºÑÉËÒÔª¬ÿ\u00AD\u008F\u0097ÔÕÍts)\u0014*\u0007\u000EE]'.868K\u000F\u001B\u000Föæý\u00AD¾\u0094ÜË\u0081ÌÂïö\u00AD\u0085\u008F\u0096\u0090oo\"zxB_\u0008\u0008nr<01Xg{X_ëìæüËÇ\u009DÛÛ£¸é÷ÐÆÚ\u0084\u0098h7\u001E\u0010\u0001\u0008LCO7$ c@\u0003\u000B\u0013\u001Döæå£\u0092¬Ð¹±ì\u00AD±¥µÅ", ""),
				scope,
				DecodeString("×\u008Dvlz5VFTX\u001E>AYzA\n\u000E\u0015\u0016ãùýìÎÃ\u0083ÜÑ¢\u00AD´âª\u0094\u0081ÜÙgkey%O@U\\'f#!9N\u0014\u001E\u0016ºýûð¥\u0088\u0097ÁÏ§ç¹¼¸\u0097\u0082Ìß17>0;\u0003BTQX.9i|SY@RY¥úúÿÖêÀÎ\u0080ãûòéÀÓÞÕÈ4,2oEU]\\S-wviqWJT\u0003ïåþä£\u0082ÄÇÎ±òàùª\u0093\u009CÜ\u008E2&`dz\u000B\u0019\u0002\tph=#;DJ\t\u0015\u0013èþ®ãÎÀÞÜ\u0083â¤§®\u0091ÒÀÙ\u008Ar{=m\u0012\u0006@DZkzk`YH\u0016\u0019\u0015íá¶¸çËÁ\u008EÈ²¨³²ãÂ\u009C\u0081\u009Fqlba{\u0002\u000CKW-&<l.\u0001\u0019\u001B\u001F½\u00A0æáèÓ\u0090\u009E\u0097È±ºú¨\u0087\u009B\u0099\u0091Ðeby4\u0005\tCCG))n}\u0007\u0001\u0003\u001APöþþü\u009AÂØÐÒ¬®µã¼\u008A\u0084\u0084Öq\u007F}}%C[QU--4l-\u0011\u001E\u001C\u0011ä¥ãÿóÁÈÓÉúµ¡\u00A0²\u0087Ñ\u0082\u008Crhep1OC_]U)$:a\u0010\u0006\u0005\u0019\u001A¾ÿçèÎÃÊ\u009BÐ\u00AD¿·«\u008C\u008E\u0083\u009C\u0088>:<,\u001B\0\u0010\t[c>#91\u0015\u000B\u001B\tï´·úÿÑÞÚÂéøááäÖÒËÍ-8#&1\u0014\u0005\u0005\0r~wapVDFAI±µ¸¯\u008C\u009F\u0088\u0086\u0086òåôäÝ\u0098\u008E\u0082\u0095%h.=l\u001B\u001E\u0018\u0004tz~`NR\\A?°»¿¡¯\u0097\u0081\u0083\u0095ðùç÷íÕÂÃÈ.<>$,\u0012\u000C\u0001\ro\u007F\u007FbqQEAK·Ë¶»\u00AD\u0092\u0092\u009D\u008D\u0091õÿã\u0098×ÇÈÇÏ*8:(\u0010\u001E\u0010\u0004\u0010|~bvVF]FJ¤¸¼\u00A0\u0092\u0096\u0082\u008C\u0092öøå\u0094ìÈÔÆÊ/8(6.\u0017n\u0007\u0015{{a{mTBGH·¨º¸¥\u0094\u009A\u009E\u008AóéýåëÃÒßÉ1?\"&/\r\u0019\u0001\u000FstzzlR]\\DM«¿£\u00ADâ\u009B\u009F\u0098\u008DöçáêÎÔÞÂÜ7:< \u0010\u0016\u0002\u0006\rm~cn\u007FU\\ZB²¸¼¥§\u008B\u009D\u0082öòùáïíÕÇË×4:;L:\u0004XF@,\"sr:\n\u0006\u001DB\u0011éãñ\u00A0ÑÝÂØÕ\u00A0ö¤²\u0088\u009C\u008AÍ\u008Eq~|qD\u0005X_Y0#hkNR\\\u0005\u0004¸\u00AD¾¦£\u0089Ê\u008A\u0087íº¦°àÇÅÈ÷\u0008)0u\u007FFGTH.=!2p\u0016\u000E\u0002\u001Cáó´µòÌ\u0087ÃÝÏ£¬\u00A0àÂäú×ÞdlwpE[_BP!a#5\u0012\u0001\u001B\u001F\u0012ê±²õÅÁÚ\u0095È¬ºêÕÕÆÍ\u0084\u009Agnxvx\u000BY[Kxia'&^ayZ¡øîòùÍÅÕ\u0094¢¨º¡³\u008EÐÑÉp\u007F5\u0018\u0016\u0003\nAY[\"$:<O\u0005\u0015\u0011\n¿½½¯ÓÍÂ\u008D°Îëò´\u0081\u0095\u0089\u009C\u0092)gw\u007FT\u001D\u0003\u0004\u0012v845dkgT[áüâäñ×\u0096\u0093Þ¤®®£±\u0090Ðÿó|\u0005\u0005", "k\u00AD+³äÇý¶\u0005"),
				scope,
				DecodeString("´èÒÈÞ\u0099Ê¤®ó¡ìâÏÖ\u008DdhwsOO\u0002ZX\"?hyR\u0015\u000B\u0018G\u008E\u0080ì\u0095\u0095", "©±©\u008FOg\u0089,îò*\u0018þ.["),
				scope,
				DecodeString("", "ìªùää\u0086[nx\u0089:ún"),
				linkValue,
				DecodeString("~AY'lb", ""),
				scope,
				DecodeString("¼Ó\u008AÊµµæí¹º\u0090\u008E\u0099\u0099Óda{xI\u0004CC_78iz", ""),
				modeValue,
				DecodeString("Ëúô&-yzPNYY\u0013' <9\nE\n\u0018\u0019¾«", "\u001BýÝùÂ¸V@H!¤&\u0012ºHM"),
				modeValue,
				DecodeString("\u0012==CHF", "\u001Cªïrm"),
				scope,
				DecodeString("", "wå7l>ÛÅÔÊÎ\u000C\u009D·"),
				scope,
				DecodeString("\u00ADä¡ÎÈÃÃ\u0093¦¤º¶\u0085ÄÏ\u009EÌ?`riU\u0005L^T(/~y\u0008UT\u0019\u001Dðþ¼û÷ÏÁÐ\u0097â¡ãí²\u0084\u009F\u0087×aay{z\t\u000C[\u000E{$.%)I\u0008\u001A\u0010ìã¢µô\u0096\u0090ÝÙÌ²à·³\u008B\u0085\u0094ÛÞn;.wCZD\u001A]-%?>A\u0013b|]¤æóëÇÎÀ\u0098Þ¯¥²³ò\u0083\u0083\u0090Á#:*\u0015\u0015[ >", "\u007F·zÛ.¦ê±ÉªEÂ"),
				scope,
				DecodeString("\u0010UR*/8+\u0014\u0007\u001B\u0013]ÿ\u0086\u0098¹\u0080ÊÏÇÛª¤ü´º\u0080\u0099ÎÛ1xtu$+'\u0014\u001B &\"3;\u0017A\u0010\u0015íçý¬½", ""),
				textShade20Second,
				DecodeString("", "oÑVVápR"),
				scope,
				DecodeString("ñ·³Æ\u0096ùñ#*ay{BDZ\\o%51*_LA\u0008äå´\u009B\u0097\u0084\u008BÞÐ³³ã¦¨\u009A\u0086\u0094Â ckvuNK]\u00032L0YQ", "\u008Fâ)6Jî(S\u009Fµt"),
				scope,
				DecodeString("èººý\u009FæøÙ!dfei\tXF@,\"tu8\n\u0019\u0012Cr\u008C\u00AD´ëÃÍÔÞÐ¢á¿¿\u0087\u009CÕÖÏwi~!,\"R;7", ""),
				scope,
				DecodeString("", "</\u00A0³\u0081n*"),
				scope,
				DecodeString("ºúÜÖÆØùì±±\u0085\u0084\u0085\u0097\u0093|,O9[*$\u0015\u001C!%#<:\u0014@\u0006\u001Aæàåä¤\u0085\u009C\u009D\u0088ôºª»æéáÒÙvakbu\u001E\u000B\u0002\u0017x5+8gn`QX\u0017ãäóóÖ\u0093\u0090\u0087\u0090ý¾¶·ÚååÖÝhma}HF\u0002TR0?=4ZG^[Nñïü£\u0092¬Ð¹±ÏÃ", "®¼\\Ò]ÇjÒàã"),
				scope,
				DecodeString("d#cy\u001BjdU\\ååÿì²ÕÄÎÞøé", ""),
				$"{headingScales[1]}",
				DecodeString("", "è\njKÂs«"),
				scope,
				DecodeString("i8e~\u001EayZ¡îàøé\u0089ØÛÃ¥ýî", "ØBâKu"),
				$"{headingScales[2]}",
				DecodeString("\0\u001Cí¼\u0083\u009F¼\u0083ÇÐÊØ¯£ù¹\u008E\u0086\u0093\u009CÓuyuiV\u0013\u0010\u0006L !hWkHO\u001B\u001Cöìû÷\u008DÅÂÚß¨ç´¶»ÜÍÅ\u0089fg*\u0015\u0015\u0006\rRT,=} ;\u000C\u000B\u001B\u000E»¨¸¦\u00AD\u009F¦¸\u0099à¡¡»¨Î\u0099\u0085\u0081lb45rLX\\YS}@^&oc", "Ú=\u0007SÍ\u000B\u0086"),
				scope,
				DecodeString("ú\u0089ÛÏ\u008Dð\u000F,3|NF[\u001BN-17c@", "\u0001%\u00831Æ®´±"),
				$"{headingScales[3]}",
				DecodeString("A_,sB\\}D\u0006\u0013\u000Bçîà¸þÏÅÒÓ\u0092µ¹µ©\u0096ÓÐÆ\u008Cc`/\u0016(\t\u0010Z_7+:4L\n\u0003\u0019\u001Eï¦÷÷Ä\u009D\u008E\u0084Î¦§êÕÕÆÍ\u0092\u0094m~<ozOJ\\Oxiggn^ayZ¡îàøé\u0089ØÆÀ¬¢ôõ²\u008C\u0098\u009C\u0099l<\u0003\u001Fa. ", ""),
				scope,
				DecodeString("u4WJ\nuu¦\u00ADòôÌÝ\u009DÄ×¿©éú", "®\u0015ÏÁwû/FQ\u0001NC"),
				$"{headingScales[4]}",
				DecodeString("", "Y\u0087Ý\u00A0¥"),
				scope,
				DecodeString("", ""),
				$"{headingScales[5]}",
				DecodeString("$8\tP\u007Fs\u00A0§ãôîÄÃß\u0095Ýª¢·°Ï\u009A\u0084\u0096\u008Cr74*PL]\u000C3Ols7\0\u001A\u0008\u001F\u0013©éþöÃÌ\u0083ÐÒ§ðñé\u00AD\u0083\u0080Ïö\t*1~pHY\u0019L' 7?*_LDJ±³\u0082\u009C½\u0084ÍÝ×´ê½¡¥\u008F\u008FËØnh|x}O\u0011<2BKG", ""),
				scope,
				DecodeString("s2WH\u0014{w¤«ôöÎÓ\u0083ÆÕ¹¯ëø", "\u0085>*e2Õ\u00171lÉ"),
				$"{headingScales[6]}",
				DecodeString("[UZ\u0005HFsz\u000C\t\u001D\u0011\u0014ê¦ðõÏÄÅ\u0098Ï·«£¬åÆÜ\u0086\u009En1\u001C\u0012?\u0006@UI% >z<\t\u0003\u0010\u0011¬íáò§\u0084\u009AÀÜ\u00ADüÃßüÃ\u008C\u009E\u0096t*ypuDBE\u0002\u001Fq}d`ocPW\u0018êâç·ÒÜÖÚØþë¼¶\u0092\u008A\u008F\u0099Ç\t\u0001o\u0014**$", "\u001EâË\\×ü\nGù\u0094á(Foeõ"),
				scope,
				DecodeString("\u009D¬¹ò¢ííÎÕ\u0091eyupN\nZZLyjavj\u0014\u0008\u0019@\u008F\u0083°·óÄÞÔÓ¯å\u00AD¹©\u0090\u0084\u009FÃ!8!#oAF\t4J:C_Qi", ""),
				scope,
				DecodeString("X\u000Bî\u00ADï\u0096¨\u0089\u0090ÔÑ©£¡àÁ", "«gîvåM%ày\u0093Ó"),
				backgroundValue,
				DecodeString("", "EðX\u0082®ïå?"),
				textShade30,
				DecodeString("^ayZ¡åæø°ÓÂÖÍ¨ýîç®\u0086\u0087Êõ\nz\u0003\u001F", ""),
				scope,
				DecodeString("O\u0002\u0019¨«", "\u008D¡óL$<\u0082a"),
				scope,
				DecodeString("¿Òß\u0094ÀÏÃð÷¼\u008A\u009E\u0097\u009Fp30&n]\u000C@U-!+v", ""),
				textShade40,
				DecodeString("albOV\u001FëùöüÒ\u008AÍÚÐ¯«¡«ºÜÍ\u0097\u0094ofphlC\u001691bi=>0H\u001B\u001A\u001Eõàµ¶¯ÖÎß\u0082ÍÍ³ØÖ", ""),
				scope,
				DecodeString("K\u0006\u0011¬§", "i\u0082u\n³lÀ²"),
				scope,
				DecodeString("n!8OJ", "È}«\\¶\u0096ñbZ\u009D\u008F½ìJ7\\*¹"),
				scope,
				DecodeString("", "k;gË\u008DUZ\u009C±°"),
				scope,
				DecodeString("¥ïüþÄ\u0088Ô»·äë°¶\u0092\u0083\u008B\u0087Æ$:ba\0TAYU'j", ""),
				textShade20,
				DecodeString("", "Ñ¿ÀÏxï"),
				textShade10,
				DecodeString("óÂÜýÄ\u008D\u009D\u0097u%iwpMGK\u0003`", ""),
				primaryFont,
				DecodeString("albOV\u001Bëåæ´ÓÎÔÐ\u0086ãúÿà\u00AD\u0083\u0080Ïö\t*1owOYQ\u00161914;_L\u0003\u0008ä¥øäüÔ\u0090¿³½ÊÄØÖ", "³Âmv5^ÞQÕ"),
				scope,
				DecodeString("\u0008K_Kj(==\u0005J\u000C\u0019\u0013àá±ã\u0092¬\u008D\u0094Ø·»£¸¬ßÌ\u0097\u009Fdhe{j\u001E!9\u001Aa. 8)I\r\u0013\u0014éë÷¯¼", "Ù\u0010 \u001E²"),
				extraValue,
				DecodeString("×þð\")\u007Fa{WJ_U6ro7(\u0010\u0004It\u008A§®åýÇÎØÖØüíúì×\u009B\u0095\u009AÅ\u000B\u00074;DF^C\u00136%)?[H_XEöîÿ¢\u00AD\u00AD\u008E\u0095Ë«£¥½ò\u0095\u009D\u0095\u0098f01hmC\u001691?DZ", "ÇÓº\u0096rÕ{ä\\I"),
				scope,
				DecodeString("s>\u0008\u001EA\u0015\u0012àî¿ûÌÈÍÞ\u009C³êªÕÕÆÍ\u0097\u008Eqy~j%\u0006YQC6r]]~E\u0008\u001A\tñäîï§\u0084ÂÜÕ©©«îÑé\u0097üò", "y(¿ñÒ\u00ADÉ"),
				scope,
				DecodeString("ÌÝ\u0099mmu:|ICPQ{rb!8\u0006\0\u001B\r\u00ADôíçóÏÆÓÙÍæ¶ÙÑÂÉ\u0098\u0092\u0097ae`!\u0002\u0018\u0004GF~AY'lb", ""),
				scope,
				DecodeString("ËÜ\u009Anlj;\u007FHDQRz}c\"9\u0001\u0001\u0018\u000CRõîæôÎÅÒÖÌè¸¡»\u0082\u0083Ï\u008Dð\u000F,3xNP\u0002EU%/=.ZG\u0007\u001B\u000Fæþ±¨¿\u0096\u008D\u0085\u008F²±ðæê\u0095\u0094Ó\u008Eph~dnD^VT5sB\\}D\t\u001D\u000Bäâü¯¼ÐÅÝÑÛæù¤£Â\u009D\u0082\u0096\u0090u}uiGGD\u000C3O1^P", "Ij2\u0006\u0014W-±>"),
				scope,
				DecodeString("°¹ýÊÈÖ\u0097£¤\u00A0µ¶ÞÑß\u008Edjd\u007Fi\tXQK/+\"7=\u0011G\u0005\u0010\nëï´à¯£\u0090\u0097Üª´þ©\u0089\u0089\u008B\u0099\u008A?,ztRM[\u0016\rd{rhT\u0017\u0016UM·úé¸", "Â\u0011ÑêõE1["),
				textShade05,
				DecodeString("ßæøÙ!j`dyAY\u0008\u00193(\"<8C^\u0001\0_òÿõõÑÙÑÅÛ«¸è×ëÈÏ\u0094\u0092whvh\u000CZNRT18hyQS\u001E\rG\u008E\u0080ì\u0095\u0095", ""),
				scope,
				DecodeString("¸±ÅÂÐÞï«¼¸½\u008EÖÉ×ulr|wQ\u0001@Y3'#:?\u0005\u0019_\rèòã÷¦ËÅÇÝÍæ¶ÙÑÂÉ\u0092\u0098\u0086+~|zFFG\r\u001E,\" ?\u0015H_VM¤º¦éØ\u0087\u009F\u0081Ì»ê", ""),
				textShade15,
				DecodeString("yDZ*So", "²@*%\u0003\u00A0{\u000Fx"),
				scope,
				DecodeString("\u0096\u0093§¤¶¼Í\u0085\u0082\u009A\u009Fo1(4WBL^U7g\";-\t\u0001\u0018\u0019ãû½õëÑØÜÔá³ÂÜÔ\u0080\u0082\u0081\u0089miv,=JD\\\\{JD(Qi", "¹&\u0083S¨\u0005æØ±?4´"),
				scope,
				DecodeString("", "piM\u001D\u0086þm"),
				scope,
				DecodeString("\u000BI4Jgn7=\0\u0001\u0016\n\u0010óãð¶ÁÆÜØÌÿì", "C6\u009B\u0016}ÔÙ"),
				backgroundValue,
				DecodeString("Îñ\u000E+2zOKAG\u0006c", "¬Ï/JÇ<2þ-\u0011\u0090)J"),
				textValue,
				DecodeString("¬\u0093¯Ñ¾°", "\u0096½¯\u0093@Q¢'")
			});
			// Added only when a background image is given. It is placed between decoded pieces
			// together with backgroundValue.
			if (backgroundImage != null)
			{
				css = css + DecodeString("ßÓ", "Q\u0017N\u001Cv5Ot¥7+Ä#") + backgroundImage + "☿oΩ[󱤸ްûǤîö.#ȞȯAŇѵʳ" + backgroundValue + DecodeString("@\u008F\u0083í", "¨ç©A¿,8");
			}
			// Adds one piece naming the resolved body font for the scope.
			if (bodyFont != null)
			{
				css = css + "诓Ϊ" + scope + "ɏ" + bodyFont + "匯呟\x1ctΔÍǈސՀӤԜ←⍐བྷ||󐲃Ͷÿ";
			}
			// Per-block pieces are added after the base text, each using the selector that
			// StyleSelectors gives for the block type. A block type whose selector is empty is
			// skipped here.
			foreach (ParagraphStyle style in FontFamiliesDict.Keys)
			{
				string fontFamily = GetFontFamily(style);
				string selector = StyleSelectors.GetSelector(style);
				if (!(selector == ""))
				{
					css = css + DecodeString("MM", "±1|àà¹ä\u0006\u008E") + scope + "Ã" + selector + "ƉϟǱҡ" + fontFamily + DecodeString("\u000B\u00087K5B\\", "jSúsTãÏn¼\u008B");
				}
			}
			foreach (ParagraphStyle style in FontItalicDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				// Every italic entry adds a piece, but only true entries carry a non-empty value.
				// A false entry adds its selector with an empty value.
				string italicValue = this.IsItalic(style) ? DecodeString("wwqR\0GO;%5m~\u000C\u0018\u0012\u0016èë´", "Á\u0092]_ì86") : "";
				css = css + "ɔħ" + scope + DecodeString("i", "¶P¿\u0082") + selector + "ʡ⾶" + italicValue + DecodeString("ÚÔ\u0098áù", "mó8>æG\u001D¡\u0092èËë÷");
			}
			foreach (ParagraphStyle style in FontWeightDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				// GetFontWeight returns the stored entry, because the loop only visits keys that
				// exist.
				int weight = this.GetFontWeight(style);
				css = string.Concat(new string[]
				{
					css,
					DecodeString("\u0004\u001A", "\u0012ÜÐIl©Ï"),
					scope,
					"͂",
					selector,
					"å",
					$"{weight}",
					DecodeString("\u007FFX$mm", "4à\u0082¬ÏJV)|ùû")
				});
			}
			foreach (ParagraphStyle style in JustificationDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				// Only Right produces a non-empty value. Left and any other alignment produce an
				// empty one.
				string alignValue = (this.GetJustification(style) == Justification.Left) ? "" : ((this.GetJustification(style) == Justification.Right) ? DecodeString("\u009E\u0094\u0080t*oyuDD\u000B\u0018M/*</Y", "RtCàÈ\u00173}\u0096GÝ") : "");
				css = css + "ຖ_" + scope + DecodeString("n", "ËÅÜß\u00AD+txk½A") + selector + DecodeString("0l\u0013/\u000C\u0013", "Wc\u0008Mæ") + alignValue + "入";
			}
			foreach (ParagraphStyle style in FontColorDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				// Takes the six red, green and blue characters after '#' and the alpha pair of the
				// stored SKColor string. For example, "#ff336699" gives "336699".
				string colorValue = FontColorDict[style].Substring(3, 6);
				css = css + DecodeString("¼²", "\u008A[Æ\u00052\u00A0ö¼§´Ów\u007FÇB1B\u007F") + scope + DecodeString("E", "×\u0098%ÏøGSÜ\u009E«lÊZ") + selector + DecodeString("í¯ÖèÉÐ\u0094\u0091jbf!\u0002\n", "v\u008B[pï") + colorValue + DecodeString("\u0019$:J3O", "pÔ+±«~ÃL+");
			}
			foreach (ParagraphStyle style in FontLetterSpacingDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				float spacing = this.GetLetterSpacing(style);
				// A spacing of 0 adds nothing, so a zero entry and no entry give the same output.
				if (spacing != 0f)
				{
					css = string.Concat(new string[]
					{
						css,
						DecodeString("§»", "=SÔEÚg3\u0003Æ\u0003¸\u0092å"),
						scope,
						DecodeString("h", "2\\»ý\u001EY\u001Es2eD:"),
						selector,
						DecodeString("B\u0012}}^¥àöîÕÍÝ\u009BÎ´ª±°\u008E\u0080ÔÕ", "l\u008AÄ¦"),
						$"{spacing}",
						"㍎٠఻"
					});
				}
			}
			foreach (ParagraphStyle style in FontIsAllCapsDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				// Only true entries add a piece. A false entry from deserialized JSON is skipped.
				if (FontIsAllCapsDict[style])
				{
					css = css + "ԦԮ" + scope + DecodeString("'", "\u0081\u0099´7") + selector + DecodeString("ã±ÜÒÿÆ\u0099\u0091\u0083w'ej~H^RT0$jw+\u0015\u001C\u0016\u0008âéüó¦©¡Ï´Ê", "èõÒ\u0012}7üÑæ\u009AÕ");
				}
			}
			foreach (ParagraphStyle style in HeadingLinesTypeDict.Keys)
			{
				string selector = StyleSelectors.GetSelector(style);
				bool lineBelow = false;
				bool lineAbove = false;
				// Bottom, Top and Both map to the two flags. None, and any other value, leaves
				// both false, so the check below skips the block type.
				switch (HeadingLinesTypeDict[style])
				{
				case HeadingLinesType.Bottom:
					lineBelow = true;
					break;
				case HeadingLinesType.Top:
					lineAbove = true;
					break;
				case HeadingLinesType.Both:
					lineAbove = true;
					lineBelow = true;
					break;
				}
				// A piece is added only when the selector is not empty and at least one line is
				// requested. The line pieces reuse textValue, so edge lines follow the text color.
				if (!(selector == "") && (lineBelow || lineAbove))
				{
					string aboveValue = "";
					string belowValue = "";
					if (lineAbove)
					{
						aboveValue = "quξСAɾûś·Čĉ" + textValue + "˫";
					}
					if (lineBelow)
					{
						belowValue = DecodeString("zpTIQIo+?#*\n\u0001IZ°ø÷¶îËÇÛÝà", "ôK@\u0097¦KT") + textValue + DecodeString("ï", ">'«Ã\u0086\u000EK¸E");
					}
					css = css + DecodeString("XV", ")³¡Ö8\u001DE\u001EÅE]") + scope + DecodeString("t", "\u0087nög\u0084") + selector + "\u00AD" + aboveValue + "ǀ" + belowValue + "Ö";
				}
			}
			return css;
		}

		/// <summary>
		/// XORs each character of data with a value built from key. Each step depends only on the
		/// position and the first four key characters, so applying it again with the same key
		/// returns the input. An empty data string returns an empty string.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			// The sum of the first four key characters, cast to char, which wraps at 65536.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The mask is (seed + 7i) mod 255, so it ranges from 0 to 254. For example, with a
				// seed of 100, position 2 is XORed with (100 + 14) % 255 = 114.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Heading scale factor choices. The constructor takes index 2 (0.5).
		/// </summary>
		public static readonly float[] HeadingScaleFactors = new float[]
		{
			0.2f,
			0.35f,
			0.5f
		};

		/// <summary>
		/// One shared scheme built with ColorScheme's parameterless constructor. SetDefaultColors
		/// copies its six colors into every new style and every ResetToBlackText call.
		/// </summary>
		private static ColorScheme DefaultColors = new ColorScheme();

		/// <summary>
		/// BuildStyleSheet places this before the joined font entries when it builds fontRequest.
		/// It is a public static field that is not readonly, so an assignment anywhere changes it
		/// for every later call.
		/// </summary>
		public static string FontRequestPrefix = "NRNRWsÑôàÐäÔæÐÈìä";
	}
}
