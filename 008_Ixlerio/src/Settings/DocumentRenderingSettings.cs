/*
 * Gathers the document rendering settings: six base colors, default font families and weight, the
 * heading scale, and per-element overrides kept in dictionaries keyed by SpecialElement.
 * Newtonsoft.Json saves and loads the settings; the SKColor fields are skipped, and the hex string
 * properties carry the colors in their place. The Get methods read an override or fall back to a
 * default, and the Set methods write or remove entries. ApplyTo pushes the colors into a
 * ColorScheme, and BuildCss turns all values into one scoped style string plus a font request.
 * Clone and SameAs both work through a full JSON round trip, so every serialized member counts for
 * them.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using SkiaSharp;
using System.Linq;

namespace Ixlerio.Settings
{
    /// <summary>
    /// Holds all editable app settings that can be represented to the user and changed.
    /// </summary>
    public class DocumentRenderingSettings
    {
        /// <summary>
        /// The name of these settings set by the user. May be null.
        /// </summary>
        [JsonProperty(PropertyName = "Name")]
        public string Name;
        /// <summary>
        /// Name of a group of settings, such as "General", "E-ink", or something else.
        /// </summary>
        [JsonProperty(PropertyName = "Group")]
        public string Group;
        /// <summary>
        /// Color of text.
        /// </summary>
        [JsonIgnore]
        public SKColor TextColor;
        /// <summary>
        /// Background color of the document.
        /// </summary>
        [JsonIgnore]
        public SKColor BackgroundColor;
        /// <summary>
        /// Like the other SKColor fields, the serializer skips this one; LinkColorHex carries it in
        /// JSON under the name "LinkColor".
        /// </summary>
        [JsonIgnore]
        public SKColor LinkColor; // color of links.
        /// <summary>
        /// The color of the cursor.
        /// </summary>
        [JsonIgnore]
        public SKColor CursorColor;
        /// <summary>
        /// Color of desktop area not touching a paper. (basically background behind a paper). 
        /// </summary>
        [JsonIgnore]
        public SKColor DesktopColor;
        /// <summary>
        /// Color of paper edge, so is the shadow color.
        /// </summary>
        [JsonIgnore]
        public SKColor PaperEdgeColor;
        /// <summary>
        /// Font families to use by default.
        /// </summary>
        [JsonProperty(PropertyName = "DefaultFontFamilies")]
        public string[] DefaultFontFamilies;
        /// <summary>
        /// Font weight to use by default. "Weight" is analogous to "boldness".
        /// </summary>
        [JsonProperty(PropertyName = "DefaultFontWeight")]
        public int DefaultFontWeight;
        /// <summary>
        /// The factor by which to multiply the default font size by, to get the i'th heading type's font size.
        /// </summary>
        [JsonProperty(PropertyName = "HeadingScaleFactor")]
        public float HeadingScaleFactor;
        #region Getters and Setters

        /// <summary>
        /// Color of text. Re-encoded to a hex string when serialized.
        /// </summary>
        [JsonProperty(PropertyName = "TextColor")]
        public string TextColorHex
        {
            // The getter calls ColorHex.ToHex on every read, so the string always follows the
            // current field. BuildCss reads the first six characters as red, green and blue pairs,
            // so the format from ToHex must begin with those three pairs.
            get => ColorHex.ToHex(TextColor);
            // Json.NET calls this setter while deserializing, which is how the ignored field gets
            // its value back. If the key is missing from the JSON, the constructor's default color
            // stays.
            set => TextColor = ColorHex.FromHex(value);
        }
        /// <summary>
        /// Background color of the document. Re-encoded to a hex string when serialized.
        /// </summary>
        [JsonProperty(PropertyName = "BackgroundColor")]
        public string BackgroundColorHex
        {
            // Has the same round trip as TextColorHex; BuildCss uses the first six characters of
            // this string as the page background value.
            get => ColorHex.ToHex(BackgroundColor);
            set => BackgroundColor = ColorHex.FromHex(value);
        }
        /// <summary>
        /// Color of links. Re-encoded to a hex string when serialized.
        /// </summary>
        [JsonProperty(PropertyName = "LinkColor")]
        public string LinkColorHex
        {
            // BuildCss takes the first six characters of this string for the link value.
            get => ColorHex.ToHex(LinkColor);
            set => LinkColor = ColorHex.FromHex(value);
        }
        /// <summary>
        /// Color of the cursor. Re-encoded to a hex string when serialized.
        /// </summary>
        [JsonProperty(PropertyName = "CursorColor")]
        public string CursorColorHex
		{
            // BuildCss splits the first six characters of this string into three pairs and passes
            // them to ToRgba twice, once opaque and once at 0.4 alpha.
            get => ColorHex.ToHex(CursorColor);
            set => CursorColor = ColorHex.FromHex(value);
        }

        /// <summary>
        /// Reverses a per-character XOR. Each character is XORed with a mask that starts at a seed
        /// taken from the key and grows by 7 for each position. Because XOR undoes itself, running
        /// the result through again with the same key gives back the input. Only the first four
        /// characters of the key affect the seed; any later characters are ignored.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The four characters are added as ints and cast back to char, so the sum wraps modulo
            // 65536. For example, key characters with codes 97, 98, 99 and 100 give a seed of 394.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// Color of desktop area not touching a paper. (basically background behind a paper). Re-encoded to a hex string when serialized.
        /// </summary>
        [JsonProperty(PropertyName = "DesktopColor")]
        public string DesktopColorHex
		{
            get => ColorHex.ToHex(DesktopColor);
            set => DesktopColor = ColorHex.FromHex(value);
        }
        /// <summary>
        /// Color of paper edge, so is the shadow color.
        /// </summary>
        [JsonProperty(PropertyName = "PaperEdgeColor")]
        public string PaperEdgeColorHex
		{
            get => ColorHex.ToHex(PaperEdgeColor);
            set => PaperEdgeColor = ColorHex.FromHex(value);
        }
        /// <summary>
        /// Stores filled values only if something differs from the default settings.
        /// </summary>
        [JsonProperty(PropertyName = "HeadingLinesTypeDict")]
        public readonly Dictionary<SpecialElement, HeadingLinesType> HeadingLinesTypeDict =
            new Dictionary<SpecialElement, HeadingLinesType>();
        /// <summary>
        /// Stores filled values only if something differs from the default settings.
        /// </summary>
        [JsonProperty(PropertyName = "JustificationDict")]
        public readonly Dictionary<SpecialElement, Justification> JustificationDict =
            new Dictionary<SpecialElement, Justification>();

        /// <summary>
        /// Stores filled values only if something differs from the default settings.
        /// </summary>
        [JsonProperty(PropertyName = "FontFamiliesDict")]
        public readonly Dictionary<SpecialElement, string[]> FontFamiliesDict =
            new Dictionary<SpecialElement, string[]>();
        /// <summary>
        /// Stores filled values only if something differs from the default settings.
        /// </summary>
        [JsonProperty(PropertyName = "FontWeightDict")]
        public readonly Dictionary<SpecialElement, int> FontWeightDict =
            new Dictionary<SpecialElement, int>();
        /// <summary>
        /// Stores filled values only if something differs from the default settings.
        /// </summary>
        [JsonProperty(PropertyName = "FontLetterSpacingDict")]
        public readonly Dictionary<SpecialElement, float> FontLetterSpacingDict =
            new Dictionary<SpecialElement, float>();
        /// <summary>
        /// Stores filled values only if something differs from the default settings.
        /// </summary>
        [JsonProperty(PropertyName = "FontColorDict")]
        public readonly Dictionary<SpecialElement, string> FontColorDict =
            new Dictionary<SpecialElement, string>();
        /// <summary>
        /// GetItalic reads a missing element as false. SetItalic stores false as an entry rather
        /// than removing it, so an element once set stays in this dictionary and BuildCss writes a
        /// rule for it either way.
        /// </summary>
        [JsonProperty(PropertyName = "FontItalicDict")]
        public readonly Dictionary<SpecialElement, bool> FontItalicDict =
            new Dictionary<SpecialElement, bool>();
        /// <summary>
        /// Special elements whose text is set in all capital letters. An element that is not in the
        /// dictionary is not forced to capitals.
        /// </summary>
        [JsonProperty(PropertyName = "FontIsAllCapsDict")]
        public readonly Dictionary<SpecialElement, bool> FontIsAllCapsDict =
            new Dictionary<SpecialElement, bool>();
        #endregion

        /// <summary>
        /// Json.NET also runs this constructor before it fills in values in FromJson, so any member
        /// absent from the JSON keeps the default set here.
        /// </summary>
        public DocumentRenderingSettings()
        {

            Name = null;
            // Copies the base colors from the shared static DefaultColors scheme; the per-element
            // color dictionary starts empty.
            ResetColors();
            // A one-element array holding null means no default family has been chosen.
            // GetFontFamily then returns null for every element without an override, and BuildCss
            // takes its fallback family branch.
            DefaultFontFamilies = new string[1];
            DefaultFontFamilies[0] = null;
            // The per-element dictionaries start empty, so headings get FontWeights.Bold and all
            // other elements get this weight through GetFontWeight.
            DefaultFontWeight = FontWeights.Regular;
            // With index 2 (0.5), the heading sizes in BuildCss come out as H1 (4 - 1) * 0.5 + 1 =
            // 2.5, H2 2.0 and H3 1.5, while H4 to H6 stay at 1.0.
            HeadingScaleFactor = HeadingScaleFactors[2]; // 50% increase by default.
        }

        /// <summary>
        /// Sets all six base colors back to the shared defaults. SKColor is a struct, so each field
        /// gets its own value and later changes here do not reach DefaultColors. FontColorDict is
        /// left alone.
        /// </summary>
        private void ResetColors()
        {
            TextColor = DefaultColors.TextColor;
            BackgroundColor = DefaultColors.BackgroundColor;
            LinkColor = DefaultColors.LinkColor;
            CursorColor = DefaultColors.CursorColor;
            DesktopColor = DefaultColors.DesktopColor;
            PaperEdgeColor = DefaultColors.PaperEdgeColor;
        }

        /// <summary>
        /// Copies the colors and the per-element font colors of the given settings into these settings.
        /// </summary>
        public void CopyFrom(DocumentRenderingSettings other)
        {
            // Copies only the six base colors and the per-element colors. Font families, weights,
            // justification, spacing, italic, caps, heading lines, Name and Group are not touched.
            BackgroundColor = other.BackgroundColor;
            TextColor = other.TextColor;
            LinkColor = other.LinkColor;
            CursorColor = other.CursorColor;
            DesktopColor = other.DesktopColor;
            PaperEdgeColor = other.PaperEdgeColor;
            // Clearing first makes this dictionary match other's exactly, so an element colored
            // here but not in other loses its color instead of keeping a stale one.
            FontColorDict.Clear();
            foreach (SpecialElement element in
                other.FontColorDict.Keys)
            {
                // The stored values are immutable strings, so sharing them between the two
                // instances is harmless.
                FontColorDict[element] = other.FontColorDict[element];
            }
        }
        

        /// <summary>
        /// Serializes this into a JSON string.
        /// </summary>
        public string ToJson()
        {
            // Newtonsoft writes the public fields and properties marked JsonProperty. The SKColor
            // fields are skipped because of JsonIgnore, so the colors appear only as the hex
            // strings from the *Hex getters.
            return JsonConvert.SerializeObject(this);
        }
        /// <summary>
        /// Builds the DocumentRenderingSettings object from the given JSON.
        /// </summary>
        public static DocumentRenderingSettings FromJson(
            string json)
        {
            // The parameterless constructor runs first, then the values found in the JSON
            // overwrite its defaults. Malformed JSON makes Json.NET throw, and the JSON literal
            // null yields null.
            return JsonConvert.DeserializeObject<DocumentRenderingSettings>(
                json);
        }
        /// <summary>
        /// Returns a new instance with the exact same, current, settings, as the current instance.
        /// </summary>
        public DocumentRenderingSettings Clone()
	    {
            // A serialize-then-parse round trip, so the copy gets new dictionaries and arrays and
            // shares no mutable state with this instance. Colors pass through the hex properties,
            // so the copy holds what ColorHex.FromHex rebuilds from ColorHex.ToHex's output.
            return FromJson(
                ToJson());
        }
        /// <summary>
        /// Are the current settings the same as then given settings? This compares
        /// their serializations.
        /// </summary>
        public bool SameAs(
            DocumentRenderingSettings other)
	    {
            // Borrows other's Name for the duration of the serialization, so two settings that
            // differ only in Name compare as equal. The original name is put back before
            // returning.
            var orig = Name; // take the other name as name doesnt matter.
            Name = other.Name;
            var re = ToJson();
            // Compares the two JSON strings, so each serialized member counts, including Group and
            // the override dictionaries.
            bool same = re == other.ToJson();
            Name = orig;
            return same;
        }
        /// <summary>
        /// Returns the given font family for a special element type, or default for that type if not set.
        /// </summary>
        public string GetFontFamily(SpecialElement element)
	    {
            // Takes the first entry of whichever array GetFontFamilies returns. For Normal, or any
            // element without an override, that is DefaultFontFamilies[0], which stays null until
            // SetFontFamily(Normal, ...) assigns a family.
            return (GetFontFamilies(element))[0];
        }
        /// <summary>
        /// Returns the justification for a special element, or left if not set.
        /// </summary>
        public Justification GetJustification(
            SpecialElement element)
	    {
            // A missing element falls back to Left. BuildCss writes an empty value for Left, but
            // it still writes a rule for each stored entry.
            if (!JustificationDict.ContainsKey(element))
		    {
                return Justification.Left;
            }

            return JustificationDict[element];
        }
        /// <summary>
        /// Return italic boolean value for a special element, or false if not set.
        /// </summary>
        public bool GetItalic(SpecialElement element)
	    {
            // A missing element reads as not italic.
            if (!FontItalicDict.ContainsKey(element))
		    {
                return false;
            }

            return FontItalicDict[element];
        }
        /// <summary>
        /// Returns the given font weight value for a special element type, or default (global font setting) for that type, if not set.
        /// </summary>
        public int GetFontWeight(SpecialElement element)
	    {

            // Without an explicit entry, the six heading levels default to bold, and every other
            // element uses DefaultFontWeight. For example, GetFontWeight(H3) on fresh settings
            // returns FontWeights.Bold, while GetFontWeight(Normal) returns FontWeights.Regular.
            if (!FontWeightDict.ContainsKey(element))
		    {
                // This range test depends on SpecialElement declaring H1 through H6 in order, so
                // any enum value that falls between them counts as a heading.
                if (element >= SpecialElement.H1 && element <= SpecialElement.H6)
                    return FontWeights.Bold;
                return DefaultFontWeight;
		    }

            // An explicit entry wins even for headings, which lets SetFontWeight make a heading
            // non-bold.
            return FontWeightDict[element];
        }
        /// <summary>
        /// Returns the x-headings heading lines type.
        /// </summary>
        public HeadingLinesType GetHeadingLinesType(
            SpecialElement element)
	    {
            // A missing element means no heading lines. BuildCss also skips entries stored as
            // None, so those produce no rule.
            if (!HeadingLinesTypeDict.ContainsKey(element))
		    {
                return HeadingLinesType.None;
            }

            return HeadingLinesTypeDict[element];
        }
        /// <summary>
        /// Returns the stored array itself rather than a copy, so a caller that writes into it
        /// changes these settings directly.
        /// </summary>
        public string[] GetFontFamilies(SpecialElement element)
	    {
            if (FontFamiliesDict.ContainsKey(element))
            {
                return FontFamiliesDict[element];
            }

            return DefaultFontFamilies;
        }
        /// <summary>
        /// Returns font letter spacing, or 0 (default for no additional letter spacing) if not set for this special element..
        /// </summary>
        public float GetLetterSpacing(SpecialElement element)
	    {
            // Letter spacing is additional spacing, so 0 means unchanged. BuildCss writes no rule
            // for an element whose spacing is 0.
            if (FontLetterSpacingDict.ContainsKey(element))
		    {
                return FontLetterSpacingDict[element];
            }

            return 0f;
        }

        /// <summary>
        /// Turns a hex string into a byte and never throws. A string that fails TryParse gives 0,
        /// and a larger value keeps only its low 8 bits through the cast. The callers here pass
        /// two-character pairs, so the result is at most 0xFF = 255.
        /// </summary>
        private static byte ParseHexByte(string hex)
	    {
            uint value = 0;
		    if (uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture, out value))
		    {
                return (byte) value;
            }

            return 0;
        }

        /// <summary>
        /// Gets the color for the given special element, or null (meaning use default rendering color) if not explicitly set.
        /// </summary>
        public SKColor? GetColor(SpecialElement element)
	    {
            // The stored value is the string SetColor wrote from SKColor.ToString(), laid out as
            // '#' followed by alpha, red, green and blue pairs. Offsets 3, 5 and 7 therefore pick
            // out red, green and blue. For example, "#ff102030" gives red 16, green 32 and blue
            // 48.
            if (FontColorDict.ContainsKey(element))
            {
                var x = FontColorDict[element];
                string red = x.Substring(3, 2);
                string green = x.Substring(5, 2);
			    string blue = x.Substring(7, 2);

                // The stored alpha pair is skipped, so the returned color is always fully opaque.
                return new SKColor(ParseHexByte(red),
                		ParseHexByte(green),
					ParseHexByte(blue), 255);
            }
            return null;
        }

	    /// <summary>
	    /// Copies these settings' colors into an existing ColorScheme and fills the six heading
	    /// colors from per-element overrides.
	    /// </summary>
	    public void ApplyTo(ColorScheme scheme)
	    {
                
            scheme.TextColor   = TextColor;
            scheme.BackgroundColor   = BackgroundColor;
            scheme.LinkColor     = LinkColor;
            scheme.DesktopColor     = DesktopColor;
            scheme.PaperEdgeColor   = PaperEdgeColor;
             // This runs after the five base colors are assigned and before the cursor color, so
             // whatever it derives sees the new base colors. The cursor color assigned next is the
             // value that remains.
             scheme.UpdateDerivedColors();
            scheme.CursorColor          = CursorColor;

            // Each heading without its own override gets scheme.TextColor, read back after
            // UpdateDerivedColors has run. For example, if only H2 has a color, H2 receives it and
            // H1 and H3 to H6 receive the text color.
            SKColor? h1Color = GetColor(
                SpecialElement.H1);
            scheme.H1Color   = h1Color != null
                ? h1Color.Value
                : scheme.TextColor;
            SKColor? h2Color = GetColor(
                SpecialElement.H2);
            scheme.H2Color   = h2Color != null
                ? h2Color.Value
                : scheme.TextColor;
            SKColor? h3Color = GetColor(
                SpecialElement.H3);
            scheme.H3Color  = h3Color != null
                ? h3Color.Value
                : scheme.TextColor;
            SKColor? h4Color = GetColor(
                SpecialElement.H4);
            scheme.H4Color = h4Color != null
                ? h4Color.Value
                : scheme.TextColor;
            SKColor? h5Color = GetColor(
                SpecialElement.H5);
            scheme.H5Color  = h5Color != null
                ? h5Color.Value
                : scheme.TextColor;
            SKColor? h6Color = GetColor(
                SpecialElement.H6);
            scheme.H6Color = h6Color != null
                ? h6Color.Value
                : scheme.TextColor;
        }

        /// <summary>
        /// Sets the given font family for a special element type, overriding whatever we default to.
        /// </summary>
        public void SetFontFamily(SpecialElement element,
                                               string family)
	    {
            // Normal has no dictionary entry; its family is the first entry of
            // DefaultFontFamilies, and assigning it here also changes the fallback for every
            // element without an override.
            if (element == SpecialElement.Normal)
		    {
                DefaultFontFamilies = new string[1] {family};
            }
            else
            {
                // Each override is a new one-element array, so setting a family replaces any
                // longer list stored for that element.
                FontFamiliesDict[element] = new string[1] { family};
            }
        }

        /// <summary>
        /// Sets the justification for a special element type.
        /// </summary>
        public void SetJustification(SpecialElement element,
                                               Justification justification)
	    {
            // Left is stored like any other value, so the element keeps a dictionary entry and
            // BuildCss writes a rule for it.
            JustificationDict[element] = justification;
        }

        /// <summary>
        /// Sets if the given type is in italic (TRUE) or not (FALSE).
        /// </summary>
        public void SetItalic(
            SpecialElement element, bool italic)
	    {
            // The entry is kept even for false; compare SetAllCaps, which removes the entry
            // instead.
            FontItalicDict[element] = italic;
        }

        /// <summary>
        /// Sets the given font weight value for a special element type, overriding our default (the global font setting) for that type.
        /// </summary>
        public void SetFontWeight(SpecialElement element, int weight)
	    {
            // Normal's weight is the global DefaultFontWeight, so Normal never enters
            // FontWeightDict through this method. Changing it moves every non-heading element
            // without an override.
            if (element == SpecialElement.Normal)
            {
                DefaultFontWeight = weight;
            }
            else
            {
                // An entry here overrides the bold default for headings as well.
                FontWeightDict[element] = weight;
            }
        }

        /// <summary>
        /// Sets additional letter spacing for the given special element type.
        /// </summary>
        public void SetLetterSpacing(
            SpecialElement element, float spacing)
	    {
            // A zero value is stored too, but BuildCss skips zero spacing when it builds rules.
            FontLetterSpacingDict[element] = spacing;
        }

        /// <summary>
        /// Sets the color to use for the given element. A null color removes the element's color.
        /// </summary>
        public void SetColor(SpecialElement element, SKColor? color)
		
		{
            // Calls for Normal are ignored, so Normal never gets a per-element color entry through
            // this method.
            if (element != SpecialElement.Normal)
            {
                if (color != null)
		        {
                    // Stored as SKColor.ToString(), whose fixed layout GetColor reads at offsets
                    // 3, 5 and 7 and BuildCss reads with Substring(3, 6). For example, a color
                    // with red 16, green 32 and blue 48 is stored as "#ff102030", and BuildCss
                    // emits "102030".
                    FontColorDict[element] = color.Value.ToString();
                }
                else
                {
                    // Removing the entry makes GetColor return null, so ApplyTo falls back to the
                    // text color for that heading.
                    if (FontColorDict.ContainsKey(element))
                    {
                        FontColorDict.Remove(element);
                    }
                }
            }
        }
        /// <summary>
        /// Sets if the given special element is supposed to have all capital letters.
        /// </summary>
        public void SetAllCaps(SpecialElement element, bool allCaps)
		{

            // Only true is stored; false removes the entry. After calls through this method, the
            // dictionary therefore holds true values only.
            if (allCaps)
            {
                FontIsAllCapsDict[
                    element] = true;
            } else
            {
                // Entries loaded from JSON may still hold false; IsAllCaps and BuildCss both treat
                // those the same as a missing entry.
                if (FontIsAllCapsDict.ContainsKey(element))
                {
                    FontIsAllCapsDict.Remove(element);
                }
            }
        }

        /// <summary>
        /// Returns if a special element is expected to have all its font strictly capitalized.
        /// </summary>
        public bool IsAllCaps(
            SpecialElement element)
		{
            // The && short-circuits, so the indexer is read only for keys that exist; a missing
            // key or a false entry both give false.
            return FontIsAllCapsDict.ContainsKey(element) && FontIsAllCapsDict[element];
        }

        /// <summary>
        /// Sets heading lines type to the x-heading dictionary (default for no entry), for the given special element.
        /// </summary>
        public void SetHeadingLinesType(
            SpecialElement element, HeadingLinesType linesType)
        {
            // None is stored as an entry too; BuildCss skips entries that produce neither a top
            // nor a bottom line.
            HeadingLinesTypeDict[element] = linesType;
        }

        /// <summary>
        /// Restores the default base colors and then forces black text: TextColor and every
        /// existing per-element color become opaque black. Fonts, weights and the other
        /// dictionaries are untouched.
        /// </summary>
        internal void ResetToBlackText() // reset the colors, and all text colors to black.
	    {
            ResetColors();
            // Alpha 255 makes the color fully opaque. Its ToString() form is the fixed-width '#'
            // plus four pairs that GetColor and BuildCss read back.
            var black = new SKColor(0, 0, 0, 255);
            TextColor = black;
            // The keys are copied into a list first, so the loop assigns into the dictionary
            // without enumerating the same collection it changes.
            foreach (var x in new List<SpecialElement>(FontColorDict.Keys))
            {
                FontColorDict[x] = black.ToString();
            }
        }

        /// <summary>
        /// Builds a color value string from the given two-digit hex channels and alpha.
        /// </summary>
        public static string ToRgba(string red, string green, string blue, double alpha)
        {
            // Uses int.Parse, so a pair that is not hex throws FormatException, unlike
            // ParseHexByte, which yields 0. For example, "ff", "80" and "00" give 255, 128 and 0.
            int redValue = int.Parse(red, NumberStyles.HexNumber);
            int greenValue = int.Parse(green, NumberStyles.HexNumber);
            int blueValue = int.Parse(blue, NumberStyles.HexNumber);
            // The three integers and the alpha are joined with constant pieces that Unscramble
            // produces on every call. Alpha is formatted with InvariantCulture, so its decimal
            // separator does not depend on the user's culture.
            return Unscramble("ïÃÉÓ\u0091", "hB´>") + string.Format("{0}", redValue)
                + Unscramble("â", "¾Ë\u001D'Ø^õ!\u0004=") + string.Format("{0}", greenValue)
                + Unscramble("\u000B", ":Â\t!\u0011 ") + string.Format("{0}", blueValue)
                + Unscramble("m", "s¿Ú3q¹\u0081")
                + alpha.ToString(Unscramble("\u0007\u0010u", "U\u0091ÜsÄ\u0086Ïm1ü"), CultureInfo.InvariantCulture)
                + Unscramble("W", "^X\u009E);");
        }

        /// <summary>
        /// Encodes the given string as UTF-8 and then as Base64.
        /// </summary>
        public static string ToBase64Ascii(string text)
        {
            // Replaces one character with another, encodes the result as UTF-8 and then as Base64,
            // so the output holds only Base64 characters. For example, "ab", if neither letter is
            // the replaced character, becomes bytes 0x61 0x62 and then "YWI=". A null text throws
            // at Replace.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text.Replace(Unscramble("Ö", "ÙMñÃß"), Unscramble("\"", "LÃä\rÆ"))));
        }

        /// <summary>
        /// Builds the generated styles for these settings, scoped by the given prefix.
        /// The font request (FontQueryPrefix followed by the used fonts) is returned through fontRequest.
        /// </summary>
        public string BuildCss(string scope, out string fontRequest, bool useAlternate = false, string extraSelector = null)
        {
            // Keeps only the first six characters of the background hex string, the red, green and
            // blue pairs; any characters after the sixth are left out.
            string background = Unscramble("W", "Ot\u0003\u00AD\".£àz¶") + BackgroundColorHex.Substring(0, 6);
            // Every read of TextColorHex calls ColorHex.ToHex again, so the repeated Substring
            // calls below each re-encode the text color.
            string text = Unscramble("\u0085", "") + TextColorHex.Substring(0, 6);
            // A set, so identical font request entries appear only once; for example, two elements
            // set to the same family add a single entry. HashSet does not define its enumeration
            // order, so the order of entries in fontRequest is not fixed.
            HashSet<string> fonts = new HashSet<string>();
            string defaultFamily = null;
            // The base family constant, with one character replaced by another before use in the
            // request and in the style output.
            string baseFamily = Ixlerio.Styling.StyleConstants.Fonts.BaseFamily.Replace(
                Unscramble("\u0095", "j=ÊC\u0084\u0010jY$©"), Unscramble("\u0095", "R!0\u001B+9g"));
            string extraRule = Unscramble("", "");
            int regularWeight = FontWeights.Regular;
            // The base family at the regular weight is always part of the font request, whatever
            // the settings hold.
            fonts.Add(baseFamily + Unscramble("B", "") + regularWeight.ToString());
            // Uses the first configured default family when the array has an entry and that entry
            // is not null. Otherwise, as with the constructor's [null] default, it takes the
            // fallback family with one character replaced. Either way defaultFamily is not null
            // afterwards.
            if (DefaultFontFamilies.Length != 0 && DefaultFontFamilies[0] != null)
            {
                defaultFamily = DefaultFontFamilies[0];
            }
            else
            {
                defaultFamily = Ixlerio.Styling.StyleConstants.Fonts.FallbackFamily.Replace(
                    Unscramble("±", "ËV)FD\u0081È"), Unscramble("¦", ""));
            }
            // The request names the default family at FontWeights.Regular only; DefaultFontWeight
            // does not change which weights are requested.
            fonts.Add(defaultFamily + Unscramble("_", "nÙ¿]Æ_\"ùöë\u0097") + regularWeight.ToString()
                + Unscramble("\u0002W\u0010*f31", ">rö\u0086¤§ô.ý"));
            // Adds one request entry per element that has a family override, using the first
            // family of each override.
            foreach (SpecialElement element in FontFamiliesDict.Keys)
            {
                // Spaces become '+' in the request entry, for example "My Font" becomes "My+Font".
                // The default family above is added without this replacement.
                string family = GetFontFamily(element).Replace(' ', '+');
                family = family + Unscramble("Ä", "Ë2ü\u0004\u0089Z\t!") + regularWeight.ToString()
                    + Unscramble("ô½Ê\u0084Ø\u0099j", "ôè²HO®\n\u0006");
                fonts.Add(family);
            }

            // Keeps only the first six characters of the link color's hex string.
            string link = Unscramble("y", "»iäP\u000BÁ") + LinkColorHex.Substring(0, 6);
            // Builds the text color at six alpha levels (0.4, 0.3, 0.2, 0.1, 0.05 and 0.15) from
            // the same three pairs. For example, a TextColorHex starting "336699" gives 51, 102
            // and 153 at each alpha.
            string shade40 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.4);
            string shade30 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.3);
            string shade20 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.2);
            string shade10 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.1);
            string shade05 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.05);
            string shade15 = ToRgba(TextColorHex.Substring(0, 2),
                TextColorHex.Substring(2, 2), TextColorHex.Substring(4, 2), 0.15);

            // The cursor color is built twice, fully opaque and at 0.4 alpha, from the first three
            // pairs of CursorColorHex.
            string cursorSolid = ToRgba(
                CursorColorHex.Substring(0, 2),
                CursorColorHex.Substring(2, 2),
                CursorColorHex.Substring(4, 2), 1.0
            );
            string cursorFaded = ToRgba(
                CursorColorHex.Substring(0, 2),
                CursorColorHex.Substring(2, 2),
                CursorColorHex.Substring(4, 2), 0.4
            );

            // The font request is FontQueryPrefix followed by the set's entries joined with one
            // separator, in HashSet enumeration order.
            fontRequest = FontQueryPrefix + string.Join(Unscramble("~", "Þ\u0012R¾ÕüZæ¸mb&ßÙ,©"), fonts);

            // Index 0 is unused so that index n holds heading level n. Levels 4 to 6 stay at 1.0,
            // and levels 1 to 3 get (4 - level) * HeadingScaleFactor + 1. With the smallest
            // factor, 0.2, H1 is about 1.6, H2 about 1.4 and H3 about 1.2.
            double[] headingSizes = new double[7];
            for (int level = 1; level <= 6; level++)
            {
                headingSizes[level] = 1.0d;
                if (level < 4)
                    headingSizes[level] =
                     (4 - level) * HeadingScaleFactor + 1f;
            }

            // Chooses between two constant fragments with useAlternate; the chosen one is written
            // twice further down.
            string alternate = useAlternate
                ? Unscramble("þ", "I\u0097\u009AS:½©\u0082\u00A0\\À+|ýÃï\\^")
                : Unscramble("Èsmb", "Fæ\u008BAB¡");

            // Each Append writes one constant fragment followed by the scope or one of the values
            // computed above. The order of these calls is the order of the output, so moving a
            // call moves its text.
            var css = new StringBuilder();
            css.Append(Unscramble("¶", "V9ÛQÕæ\u009A¨K_")).Append(scope);
            // The number 1.2 is formatted with the current culture and written after the fragment.
            css.Append(Unscramble(":Z\"\u000F\u0016M%/60\u000E\0TUI¦±\u009B¸¿ÊÄÚÞï¡µ¾¹\u008D\u0098ÉÚ", "æ{¾ø")).Append(string.Format("{0}", 1.2));
            // Writes the opaque cursor color from ToRgba.
            css.Append(Unscramble("jR\u007FF\u000E\u0015\tçý½ôñÉÃÁ\u0080á", "§PN\u000B(óL>Á")).Append(cursorSolid);
            css.Append(Unscramble("çé\u0097û", "UMOê\u008C\u0001°,`")).Append(scope);
            // Writes the 0.4 alpha cursor color.
            css.Append(Unscramble("HUL\u000Eáç÷úÔÎÁÛ\u009C¸Àñø½\u0087\u008E\u009F\u009Cqedv{\u001C\r", "")).Append(cursorFaded);
            css.Append(Unscramble("')W;", "Gîµ0\u0082")).Append(scope);
            css.Append(Unscramble("Ì\u009A\u0097e)k\u001D>\u0005ARH&!!{)\u000B\u001BHY°©¼\u00A0îÆÇ\u008A²\u009Fæ\u00A0µ£Ï\u009E\u0099\u0093\u008An74\"\u0012\u000C\u000B=CO", "")).Append(scope);
            css.Append(Unscramble("ï¿°\u0083°\u0081\u008Bb\"219SBVM(z{%{>J\nr_¦àõã\u008FÞÙÓÊ\u00ADöó¹\u0080\u0084\u008CÞÍ+<&0\u0018\u0018\n\u001F\u0006N6X", "\u0011Êyzª")).Append(scope);
            css.Append(Unscramble("ÚkdwLmWO\u0019\u0007fl8?9\u0010\u0003OH°÷©È¼Ø\u00A0\u0091\u0098Ò§µù¬\u008B\u008D\u0084\u009FÄ&nuwA\u0001\0\u0019\u000FufjjDAT|\0\u008E", "")).Append(scope);
            css.Append(Unscramble("e%>=:\u001B\u001D\u0015W¹¬¶îÉÃÚÝ\u0081òÿ¡ÿ\u0082Æ\u0096þÛ#gp`2QDPO*sp4?\t\u000F[J¯¹º¼¤\u0094\u008E\u009B\u0082ÊºÄ", "IÒ}«.`\u0084\u0081")).Append(scope);
            css.Append(Unscramble("\u0095Õ®\u00AD\u008A«\u00AD\u0085ÇÉÜ'}x|kN\u0010\u0006\u000B2n\rw%oLS\u0017àð¢áôÀßÚ\u0083à¤¯¹¿ËÚßÊ0-7%9\n\u0011;E5", "x{Ïñé\u0004")).Append(scope);
            css.Append(Unscramble("û\u008B\u0084\u0097¬\u008Dtn>&\u0005\rG^Z1$nhT\u0018H+]ÿ\u0081²¹ÍÆÖ\u0098Ëª®¥°åÆ\u008E\u0095\u0097`\"!6-\u0013\u0007\r\u000Bg`k]#o", "")).Append(scope);
            css.Append(Unscramble("Ç\u0087\u0098\u009B_x`z\n\u001A\t\u0011K*.%0bU]\u0004\\ß©ë\u009D¾\u0085ÁÒÂì¿¦²©\u008CÑÒ\u009A`dl>-\n\u0018\u0002\u0013ywk|gi\u0017{", "")).Append(scope);
            css.Append(Unscramble("Ó\u0093onKdlF\u0006\u000E\u001De?&2)\u000CVALð\u00A0Óµç©\u008A\u0091ÕÞ¾à£²\u0086\u009D\u0098ÍÞelxx\n\u0019\u001E\u0004\u000Bouc\u007FHSe\u000Bw", "")).Append(scope);
            css.Append(Unscramble("\u0013S,/\u0014%/\u0007AO^¤ðçñèË\u0097\u0085\u0088Ïá\u0090ô\u00A0èÉÐ\u009A\u009F~ crF]X\r\u001E&-?9IXABM®²¢¼\u0089\u009C¤È¶", "")).Append(scope);
            css.Append(Unscramble("*xux}^FXhtws)\u000C\u0008\u0007\u0012¼¼ºæºù\u008BÉ³àç£´¤Î\u009D\u0098\u009Cto45\u007FBFR\u0010\u000Fhyaq[YU^E\u008Fñ\u0099", "øöXÁ\u009B:^m_PÜ")).Append(scope);
            css.Append(Unscramble("", "9\u0004f@dj")).Append(scope);
            css.Append(Unscramble("©ùúùþßÁÙëõèòª\u008D\u008F\u0086\u0091<=:f:y\u000BI3`g#4$N\u001D\u0018\u001C\u000Bî·´øÃÅÓ\u009F\u008EëùæðØØÊßÆ\u000Fq\u0019", "±\u0008vY¶")).Append(scope);
            css.Append(Unscramble("æ¤¹¼¹\u009A\u0082\u0094Ô;*0lKMD_\u0003s|#}<H\u0014|]¤æóá\u008DÐÇÑÈ«ðñ»¾\u008A\u008EÜË-<!2&\u0016\u0008\u001D\0H4Z", "")).Append(scope);
            css.Append(Unscramble("Ó\u0093onKdlF\u0006\u000E\u001De?&2)\u000CVDLð\u00A0Óµç©\u008A\u0091ÕÞ¾à£²\u0086\u009D\u0098ÍÞelxx\n\u0019\u001E\u0001\u000Bouc\u007FHSe\u000Bw", "»µ\u0092ï¿Pa\u0011yXJ\u00974")).Append(scope);
            css.Append(Unscramble("ä¢¿¾»\u0094\u009C\u0096Ö9,6nICZ]\u0001tz!\u007F\u0002F\u0016~[¢äñï³ÒÅ×Î©òïµ¼\u0088\u0088ÚÉ/??<$\u0014\u000E\u001B\u0002J:D", "")).Append(scope);
            css.Append(Unscramble("c#<?\u0004\u0015\u001F\u0017Q¿®´à÷ÁØÛ\u0087öý¿ñ\u0080Ä\u0090øÙ!enn0SBVM(}n6=\u000F\tYHQ±¸¾¢\u0092\u008C\u0099\u008C´¸Æ", "f0ÜÏ")).Append(scope);
            css.Append(Unscramble("\u009E¬¡´\u0081\u0092\u009A\u008CÜÀ\"(dsE\\G\u000B\u0005t;u\u0004@\u001CdU\\îëéµèÏÉÀÓøé³¶²\u0086ÄÃÔ:9:..\0\u0005\u00080<B", "Îqî\u008F\u000CKd{û")).Append(scope);
            css.Append(Unscramble("Æ\u0084\u0099\u009CXyc{5\u001B\n\u0010L+-$?c]Y\u0003]Ü¨ô\u009C½\u0084ÆÓÁí°§±¨\u008BÐÑ\u009Bakm=,\r\u0012\u0004\u0012\u0006vh}`h\u0014z", "")).Append(scope);
            css.Append(Unscramble("\u008FßÐ£\u0090¡«\u0083ÍÓÒØsbvmH\u001A\u0017\u0005Ld\u0017q#UFM\u0019\u001Aú¤çþúÑÄ\u0089\u009A¢©£µõÔÅËÉ+1?34\u001F!O3", "$RnÊ\u0005=\u00934®P")).Append(scope);
            css.Append(Unscramble("ZèåèÍîÖÈ\u0098\u0084çã¹¼¸\u0097\u0082ÌÁ5w)H<X \u0011\u0018R'5y,\u000B\r\u0004\u001FD¥ïòöÂ\u0080\u009F\u0098\u0084ñáëéÅÎÕÿ\u0081\u000E", "6\nqÈI¶\u000FÊ3\u0084Þ¶\u0084kä")).Append(scope);
            css.Append(Unscramble("\u009D\u00AD¦µ\u0082\u0093\u0095\u008DßÁ#/epDSF\u0008\rsz!\u007F\u0002F\u0016~[¢äñï³ÒÅ×Î©òïµ¼\u0088\u0088ÚÈ/8%/-\u0001\u0002\t3=M", "")).Append(scope);
            css.Append(Unscramble("\u0016T),\t*\u0012\u0004DH[§þôàë\u008BÅÑÒ¥¡¤êïÔÜ\u0083Ý_)k\u001D>\u0005DVS& ;l}UEC\u001Cí¼\u0084µ¼ÎËÃßÖ¨à¶´\u0096\u009D\u009F\u009AÄ& $5\u0010L]\u000C48F", "")).Append(scope);
            css.Append(Unscramble("", "îR\u001B\u0003~\u0084")).Append(scope);
            css.Append(Unscramble("@\u000B\u0007[\u0008âùúµóÏÞÀ\u0096«½µºþ\u009EæÓÚn`cc3VXJV$e;/-\u0001QR\u0017ïéë®\u0096Þ\u00A0", "\u0019D>ÄtMm3\u0097")).Append(scope);
            css.Append(Unscramble("\u001E)%}?\u000C\u0018\u001B\u000FPèâ²âª\u0087\u008EÙÕ°¾ü««\u009F\u0081\u0091Öwsa}%\u0006C[U'rZ*T", "¦ÑØì¶y[\nË¬#")).Append(scope);
            css.Append(Unscramble("%\u007Fc{O\u0006KYS!k)S@G\u000C\u0014\u001Fèíã÷êÈÉ\u0099Ò¯¨·²ä\u0090\u009E\u009FÒ mqc\u007F\u001FE^[&-`%+\u0003@\n\u0014ì¼ûáú\u009B\u0086\u008DËÉ¡í£²\u0086\u009D\u0098ÊÙ7=$>\u0005\tXRW\"$'gFY_FX£«äðÅÐìÚÄþíáøïÆÙÄÛ7:68iC_GR-'mpoK]TZùåãøî\u0099\u008CÚÍ´·ôúó\u0094\u009D\u0086Öw4 znD\u0005\u0003\u0008\u000Fvb'-\u0005NP\u000F\u0013éâà\u00A0ÙÄÆØÖùìº\u00AD\u0094\u0097ÔÚÓs|e7W\u0014\0ZN$e`af_B\u000C\u0017ëçû°¾ÝÁß\u0080²¸®µ¸ÙÌ\u0082\u008Bd{jdkA\u000C\u0012A-+ &f\u0010\u000F\u0003\u0011\u0019»ªüïÖÙ\u008A\u0098\u0091²»¤ô\u0092\u008D\u009D\u009F\u009B+o|w\u000E\u000F\u000FEI='7dG\u0001\u0007\u0019\u0010®øäôú\u009CÈÂÞ¬¦´³å\u0086\u0080\u009A\u008A/{e{{\u001FIE_/'+2f\u0017\u001F\0\u0016ëâ£ùõÍÏÒÙÏü¿»®\u008C\u008DË\u0084\u008Atb\u007F~\u000FEYY[/#:4[\u001A\0\u0003\u0013à°áíÒÈÅÐ\u0091®£¥½\u00AD\u008A\u0084\u0099\u0092w0 6*\u001D\n\n\u0007%i$%?\u000B\u001F\u0015\u0015óå²±ðÅßÀÐ¸ïþûëÚØÈÁ4+>9,\u000F\u001A\u001F\u000F\u0006ttmoN\\^@G³»«¶\u0095\u0086\u0099\u008E\u008CüüûþÞÛ\u009E\u0094\u0088l+v$\u0007j\u001D\u0004\u0012zz`tfHXFOÁº¡¹§\u0095\u009D\u009F\u008Dïúÿáý×ÛÜÉ3$:8.\u0016\u001C\u0012\u000BwiyehO__KM±Á¬µ\u0093\u0098\u0088\u009B\u008Bëÿáí¢ÝÁÎÍ4 &4\u0012\u001A\u0018\u0016\u000Ejr`hLP@GL´ª¢¶¦\u0094\u009C\u0098\u0082ìüâã\u0092ÖÂÊÈ3%\".0\u0014\u001Dp\toq}gqWZ\\M²±®\u00A0²\u009B\u009A\u0080\u0094\u008CõãçëÕÉÈÙÏ758(\u0011\u0007\u0003\u0007\t\t~dtVX[ZN·¥¡©\u0097ä\u009D\u0085\u0092óøýëìÈÞÄÌ#9 6&\u0016\u001C\u0018\u0008sgdehE_BT¸¸¾º¯\u009D\u0085\u0083\u0088\u008CôÿûåÓÛÝÁ.2<!F\u0004\nBLF*(i|\u0011\u001D\u0002\u0018\u0015à¶ñöÀËÄ\u008DÎ°¹½²\u0085Ê\u0099\u009C\u0098pc(+\u000E\u0012\u001CEDxm~fcI\nJGå©äåÿËßÕÕ³¥òñ°\u0085\u009F\u0080\u0090y >8/\u0017\u001D\u0006\u000FlwbepRDCKI²»¸¶\u0090\u0087\u0086\u0082\u0089ýþÿ÷ÕÆÚÁÌ=8:=\u001F\u0014H\u0016T vu\u0015\u0001\u001E\u000B\u0007M¤´\u00ADèþÒÅ\u0094ßÿî\u009DæìËÚËË.;!9+\u0012\u001A\u007F\u000Bvf}ahHYGW´¶¹Ù®\u0090\u0084\u0088\u008E\u0087êüàõÑÛÈÐÞuymwG\u0014\u0017QW) i4\u000E\u0006\nM\u000EðùýòÅ\u009DÙÝÕ·¯ê««\u0094\u0082\u009F\u009E.}x|kN\u0017\u0006\u0015{} /eBCMF®ï±ª²Ã\u0095\u008E\u0096³±©ëþÊÑûØ eovwDX^MQ\"`&>\u0012\u000C\u0011\u0003D¥âü·ÓÍßÓÜ°ðòÓÀÇ\u008C\u0094\u009Fol`vUIJ\u0018L,98,6\t\u0003N[îìöã¾ÑÃÃ\u0081Ëèï¦¼\u0080\u008F\u009B\u0097f%{ym\u001E\u000B\u0003I8|Du|\u0013\u000B\u0015\u001C\u0016èê¹ùÍÝÄØÓÿìâª\u0099ÓåÖÝumw~HFH\u001BQ!-&cQI[\u0007\u0019î±\u009B¸¿ËÌÆÜ«§ý»»\u0083\u0098É×3{uz%/\u000C\u0013Y4:<9/^K\u0016\u001Cææûùè\u0098\u00A0Ì²", "\u0094òU(\u001A=F<¿")).Append(scope);
            css.Append(Unscramble("«áéÁÉ\u0080ÁÓ§¥ñ£ÕÆÍ\u0096\u009A`avjpSCP\u0016+$10;_\u0019\u0001\u0016©ªë÷éÅ\u0091ÛÔ¡\u00A0«ú¯\u0095\u008DÚ\u0080mk5`hE\u0012\u001D\u0004L0*t,\u000B\r\u0004\u001FC¢½£ª\u0084\u008F\u008FÞØ\u00AD¬º\u00ADÝÀßÅÌ!,2oIBYwS;wvh\u007FVM@K¢½\u00A0°¾ÓÉÁÉ¨§¡ëúÕÅÃÞ!pbzsW\u0016\u0015Q43>osL\u001D\u0006\u000FQñ¾ºôÐÎ\u009F\u0085\u008Eõüü©\u0097\u008FÈÖ\u0085h`}i\u001BPC_S/vu1\u0014\u0013\u001EOS¬ýæï±Ñ\u009E\u009AÔ°®ÿæçÜÕÜ\u0082n`~|9\u0005T^V{;?7>\u0001VU\tòâýðîÕÏ\u0096\u0098Ç«¡º¨Ø\u009A\u0095\u0085\u0097`03sV]@\r\u0011j;$-O\u001B\n\u0004\u0014â¥ñöÍ\u0088\u0089\u0095Ï·³½½âÁ\u008B\u009D\u0097o'cmsC\u0017QM''?3:^\u000F\u001F\u0013ñ¥ýãñÁ\u0091×Ï¥©¡±¸Ø\u0099\u0085\u008Aolk8pJDT[^6w&4\u0017\u0007\u0014L\rñþüñÄ\u0085ÃßÓ¡¡½°\u008EÝ\u009C\u009A\u0089jo)jTUA^Yn'8,:\u0014\u0001\u001D\u0016ëýª¦°\u0090\u0097\u0094\u0084ý¯ï¢¯\u0085\u0085\u0081\u009Fnzb+:IJFK)?ferTSCAF²¡¤·\u0092\u0085\u0080\u0099\u0089üþêãÕÄÚØÊ<:$\"\r\u001C\u0001\0\u0005usepGYR\u0005\u001D÷â±ü¢\u0081à\u0087\u008AìðàæòÜÂÆÈ6J#&0\u001C\u001C\u0002\u0016vf}fjDXBW°µ¢\u00A0²\u0090\u0098\u0086\u0098\u008DñããëÖÅÅÙÍ4:X#\u000C\u0018\u0001\u000F\u0012pb`hV+ZXE´º¾¬\u008E\u0094\u009C\u0082\u009CðäèêîÊÚÚÉ3=1+1\u001F\u001F\u0005\u0017{geej)_]C³¹£¤¤\u008A\u009A\u0083úóé÷çíÏÙÀÖ4585)\r\u0012\u0001\t\u0013u~zhR^POP´½«¶\u0092\u009B\u0081\u0085\u008Dó\u0087àîÎÐÞÁÐ78<*\u0010\u0010m\u0006\u000CmzctlUCGKµ©£¦°\u009C\u009C\u0082\u0096òùáâïÒËÁÈ/1?'1\u0016\u0012\u001C\u0008q\u000B}drZZ@TF¨¸¦¯ø\u008E\u0090ÄÊ¼\u00A0¶çÆ\u008E\u0086\u009A\u0091?b|tD\u0013\\BO+ 7c\u0002\u000B\u000F\u0016\u0017¸ùåêðÍÈ\u0099Ì«\u00AD¤¿ä×ÂÆÈrq+01\u001B\u0010\u001C]\u007Ft`%+\u0003UPP»\u008D®µþÂÉÚßÍ©¸º¿Ï\u009B\u0095\u0087\u009Bgy.;LF\u001DE[5)2.ZHeV]æêñòÇÕÁÀÒ§ç¡·¬\u008F\u0099\u009D\u0094m01tz@Y\u0014O-9k]~E\u001C\u0012\u001Eåááñ°ÐÄÂ\u0083àö¾\u00ADçéÊÑ\u0088acj|rD\u0007SWK2\"9aBX\0\u000FE\u008F¬³êÀÌËßÓ£æ¾¼\u0086\u0093ÔÄÒ1ywt\u001B-\u000E\u0015Q\"8611K\u0001\u0011\u001Dö³½¦ìÀÁ\u0088°áè¬£¯\u0097\u0084\u0080Ã!ljp|QGF\u0002J:D", "")).Append(scope);
            css.Append(Unscramble("Zòøîø³ÐÊÐ\u0099»Íîõ¬\u0082\u008E\u0095\u0091n`#yyE^\u000B\u0018\r4(9`h\u0014z}", "L\u009Dq\u001FÅÛlu")).Append(scope);
            // Writes the link color: the fixed prefix plus six hex digits.
            css.Append(Unscramble("h.v&nKR\råÿú¸øÆÉÞÊÞ²¤»µØÉ\u009E\u0098\u0090c6\u001E;\u0002J_[Q7vs", "Tû\u0091fº®Ó¬^_")).Append(link);
            css.Append(Unscramble("Ýç\u0089ñ", "\u0082¶\"\u008B·zÅ¢")).Append(scope);
            // The fragment picked by useAlternate is written here and again on the next call.
            css.Append(Unscramble("ù\u0090Ç\u0095ÿÜ$fskGN@\u0018^/%23r\u0015\u0019\u0015\tö³°", "sÜ\u001Aodhù\u0088¼")).Append(alternate);
            css.Append(Unscramble("ÛíÎÕ\u0091eyupN\nLYS !|=1\u0002WT", "Cþe9\núH\u009C")).Append(alternate);
            css.Append(Unscramble("t\\ n", "åÅ\u001C\u0087Ê")).Append(scope);
            css.Append(Unscramble(")`-xL^@Nl+'?1\0GR\u0011±½èüîÐÞ\u009CÛ×¯¡°÷Â\u0081ÂÍ\u0098o\u007Fgo\u000FJX^R!`s2RR\t\u001F\u000F÷ÿ¿úÈÎÂÑ\u0090ã¢åâ¹\u008F\u009F\u0087\u008F.iyqsB\u0001\u0014Sws6>,\u0016\u0018^\u0019éáãò±\u0084Ã\u0084\u0083¦®¼¦¨Î\u0089\u0099\u0091lc.n\u0016\u0003\n\\YM!$:v\0\u0005\u001F\u0014\u0015¨ÿçûÓÜ\u0095\u0096\u008DÿÁ¯Ó", "Qã0£B\u0080\u0006*¨7BT\u0019Ý×")).Append(scope);
            css.Append(Unscramble("G\u001EO\u0010âùåµüÎÄØßîé¸æä\u0089\u008D\u0080\u008E/jx~rA\0\u0013Rsr#7.\u0010F\u0011\u0011éëê¹¼Ë\u0099\u008BÔÞµ¹ù¸\u008A\u0080\u009C\u0093Ò&e !NHCC\u0013&$:6\u0005DO\u001EH¾çóêÔ\u008AÍÝÕ¯®ýø·Ð×\u0098\u009Ap~<{wOAP\u001B9Cpw3\u0004\u001E\u0014\u0013ï¥íúòÇÀ\u009FÜ®£ôõìØà\u008Cò", "z&\u008F7?ö!¤")).Append(scope);
            css.Append(Unscramble("*stpEFEN-=5w%oLS\nàìëÿóÃ\u0086ÞÜ¦³ôõî\u0091\u008F\u009CÃ\n'.x}QMXV\u0012*(2/XI@Ltø\u0086", "")).Append(scope);
            css.Append(Unscramble("J\u001E\u0014_ý\u0087´»ÒÈÔÓ×««þ¶\u0084\u008E\u009BÌÝ7~vw\u001A\"R<", "i\u0015Ï\u001C¦0½ã6ÏK]")).Append(scope);
            css.Append(Unscramble("", "U\u0084ó¿LYÆ÷\u001C")).Append(scope);
            css.Append(Unscramble("\u001E0 }9\u000E\u0006\u001B\u0017\u0014êø¿íÁÔÅ\u0098Ðª¹¥ø¤ìÍÔ\u008BbnuqqA\0X^$=jwo\u0017\t\u001EA\u008Bõ\u0085\u009C", "9êHÑjT_õÏ")).Append(scope);
            css.Append(Unscramble("\u001D\u001F?+)\u0005ZI\u0016\u0014æéúúðÞ\u008Aé\u009B¹Ãð÷¼\u008A\u009E\u0097\u009Fp$bvzLY@\0axadh\u0016\u000E\u001FB\u008A§®âõÇÞÙ\u0082\u009Föãì©\u0087\u0084ËýÞ&eqrEAD\r\u001Eubk(\u0004\u0005T|]¤æóëÇÎÀ\u0098Þ¬¾¥·²ÜÍÄÕ1xtu$,P>1", "\u0012|êÃ;\u009FBó")).Append(scope);
            // The heading sizes follow in level order, H1 through H6, each after its own fragment.
            css.Append(Unscramble("", "r_\u0015¨v>ò")).Append(string.Format("{0}", headingSizes[1]));
            css.Append(Unscramble("°¬½ìÔÅÌ\u009E\u009Bpnyy3G@\\Y*e<\"<\u0016\u001FHY±õëø§©\u008A\u0091ÕÞ´ª½µÏ\u008B\u009C\u0098\u009Dm quF\u0013\u0010\u0006L !hPAH\t\u0019\u0013ð¦åüÉÀÆÁ\u0086ãýáèäìÍÔ\u009Dlde5lRTX^xi>8,\u0008\r\u001FA\u008Bõ\u0085", "\u001B6j\u0007\u009C§ô²")).Append(scope);
            css.Append(Unscramble("", "ò¤P\u0093*4éë")).Append(string.Format("{0}", headingSizes[2]));
            css.Append(Unscramble("C]R}Gt{\u000F\u0008\u0002\u0010\u0017ë¡ñöÎËÄ\u009BÎ°ª\u00A0\u00ADÚÇß\u0087\u0099i0\u00189\0JOG[*$|:3\t\u000E\u001FVççô\u00AD¾\u0094ÞÖ×úÂïö»\u008B\u0085\u0086ÔvmfquP\u0011\u0012\u000Epwu_|C\u000C\u001E\u0016\u000B«þàâÎÌ\u008A\u0097Ðª¾¾»\u008DÓå\u008B÷", "´¸Ps½:w\u0003")).Append(scope);
            css.Append(Unscramble("Ùi;/m\u0017\u0004\u000BTV.3c&5\u0019\u000FKX", "0\u0094nÆÉ1ð\u0085")).Append(string.Format("{0}", headingSizes[3]));
            css.Append(Unscramble("jzK\u0016>\u001Bb$1%9\u000C\u0002^\u0018íçìý°×ßÓË´ýîä®\u0086\u0087Êò 'ctnDC_\u0015]*\"70O\u000C\u001E\u0013D¥½áÿÌ\u0093¥\u0096\u009D¢¤¼\u00ADÍ\u0090\u008B\u009C\u009Bl\u007F(9\u0017\u0017\u001E\u000E6cj771\u0012@\u0007\u000Fûåõ\u00AD¾ËÃÁ×\u00A0¤ôÜ\u00A0î", "$h\u001Dnü\u001FÆ>XZú")).Append(scope);
            css.Append(Unscramble("l;nA\u0013eV]âäüí\u008DÔÇÏÙùê", "}zgìg³·\u00AD^pf")).Append(string.Format("{0}", headingSizes[4]));
            css.Append(Unscramble("C]R}Gt{\u000F\u0008\u0002\u0010\u0017ë¡ñöÎËÄ\u009BÎ°ª\u00A0\u00ADÚÇß\u0087\u0099i0\u00189\0JOG[*$|:3\t\u000E\u001FVççô\u00AD¾\u0094ÞÖ×úÂïö»\u008B\u0085\u0086ÔvmfquP\u0011\u0012\u000Epwu_|C\u000C\u001E\u0016\u000B«þàâÎÌ\u008A\u0097Ðª¾¾»\u008DÓå\u008B÷", "ÐøI\u001En\u0098ft·y´")).Append(scope);
            css.Append(Unscramble("", "£ðÂF\u008CEÓ{")).Append(string.Format("{0}", headingSizes[5]));
            css.Append(Unscramble("", "³+\u00903¡·;\u009B")).Append(scope);
            css.Append(Unscramble("", "\u00123¼\n\u0084ÚVÒ")).Append(string.Format("{0}", headingSizes[6]));
            css.Append(Unscramble("O!&iS@G\u0003\u0014\u000EäãÿµýÊÂ×Ðïº¤¶¬\u0091ÖÓËpl},\u0014\u0005\u000C^[3/&8p\u0006\u0007\u001D\u001Aëªëûø\u0099\u008A\u0080ÊÚ«öÞûÂ\u008F\u009F\u0099\u008A+zqrEAD\r\u001Er|cakHO\u0010\u0012êÿ¿êÔÞÂÐ\u0086ã¤¾ª²\u0087\u0081Ïñ~\0\u001B", "")).Append(scope);
            css.Append(Unscramble("H\u0007\u0004]ÿ\u0081²¹ÍÆÜÒÕ\u00ADç¥·¯ÜÍÄÕ6xtu$,\r\u0014V#;7>0H\u000E\u001C\u000Eõçâ¬½\u0094\u0085\u0087Ë¥ªõß¡éà", "")).Append(scope);
            // The background value is written here and again near the end.
            css.Append(Unscramble("", "-,A\u0015Á")).Append(background);
            // Writes the text color at 0.3 alpha.
            css.Append(Unscramble("", "N§!\u0015h#F4\u0018_")).Append(shade30);
            css.Append(Unscramble("Æ\u000Fq\u0019", "")).Append(scope);
            css.Append(Unscramble("+fxBKK\u0019\u001C", "¥¼¿è1]W")).Append(scope);
            css.Append(Unscramble("\u0012M$kn", "")).Append(scope);
            // Writes the text color at 0.4 alpha.
            css.Append(Unscramble("<WX\u0011C5fm64\u0010\r\u0015\u0005D¥½ãâ\u0081ÛÀÚÔ\u00A0ë", "")).Append(shade40);
            css.Append(Unscramble("", "_:¡ë\u008FC\u001DdÊ\"")).Append(scope);
            css.Append(Unscramble("+fq\u000C\u0007", "\u0017ÙQÈB»\u0091I")).Append(scope);
            css.Append(Unscramble("S\u000Eå¤¯", "")).Append(scope);
            css.Append(Unscramble("", "Ç¨d±2\tn`\u0087ïGocñ")).Append(scope);
            // Writes the text color at 0.2 and then 0.1 alpha, and then the base family.
            css.Append(Unscramble("\u0013Y.,*v&nKR\u001Bïõêðî\u0099\u008A\u0080ÈÇæ¾»·\u008B\u008DÐ", "ºé&hÃÊ}*")).Append(shade20);
            css.Append(Unscramble("Îö$+pxCLIGS6$5u<\t\u0001\u001B\t¸©", "®&ê6^L\u0086")).Append(shade10);
            css.Append(Unscramble("", "")).Append(baseFamily);
            css.Append(Unscramble("@\u0088©°ññËØ\u009EÉ¨²ªìýÔÅÊ\u008Bde4\u001C=\u0004\\ZP4\"c&,\u0002\t\u0014B_öÿñ¶ÕÛÑÇ\u0085Ï±ÙÐ", "=÷þG*½±BÐ\u001E\u0094Ù\u0016")).Append(scope);
            // Writes the same two shades, 0.2 and 0.1, in a second place, followed by extraRule.
            css.Append(Unscramble("", "Ýê¶Ô<ÒÇ")).Append(shade20);
            css.Append(Unscramble("\n2\u001Ff/58\t\u000E\u0002\u0018\u000Bëè¾ùÎÄÀÄ\u0087ä", "")).Append(shade10);
            css.Append(Unscramble("T|]¤íý÷Ô\u008AÈÔÑª¦¨âÿ", "")).Append(extraRule);
            css.Append(Unscramble("²\u009A·¾ÊÚÖÈ§¤\u00A0¡çÄ\u0083\u009B\u009Dema-\u0017\u0004\u000B]O%5(93\u0014G\tB_õîæôÎÅ\u008B½\u009Eå®¼¨\u0085\u008D\u009DÛ\u008FdhzoR\u0012\u000F\u0006\u0013q974[mNU\u000CâîõññÁ\u0097\u0094\u0095õü¢²³ÞæÓÚdf~c3VEI_{h\u007Fxe\u0016\u000E\u001FB\u008A§®âôÊÞÔ\u0095Ì¶¬·¾ØÉ\u0080\u0085\u009B=\u0007i\u0011", "Ý¢Û-\u008Aí!¿&")).Append(scope);
            css.Append(Unscramble("G@\u0016\u0013çï¼úóÉÎß\u0081øä§²¼\u008E\u0085\u0087×qjbxrINRHa3Ev}\u000C\u000E\u001B\u001Eèó´µ\u00AD\u0097ÚÉ\u0083µ»Ç", "ÞCÒr¬P\"")).Append(scope);
            css.Append(Unscramble("OX\u001Eëï÷´ÂËÁÖ×ùðü¯º\u0084\u0086\u009D\u008F.yrjpJAVZ0d$%?\u0006\u0007S\u0001\u008B¨¯ôòÜ\u0086ÁÑ¡£¡¢æÃ\u0083\u009F\u008Bes.%<\u0013\n\0\u000CO>meo\u0012\u0011P\u0003\u000CäâàêÀÚÊØÉÿÁòù\u0082\u0088\u009C\u0091\u0099v12jOKGQ\u001Cw:)x+\u0014\u000C\u001A\u0008òèâòðÑ\u0097¹ÇË", "§ñX}áÒ\u009A[âÑ")).Append(scope);
            // Writes the text color at 0.05 alpha.
            css.Append(Unscramble("\u009Dê¨½½\u0085Ê\u008C\u0099\u0093g`(#\rPKWW*>|+<\u0014\u0002\u0018\u0017àèâºêÍÙÞØá³Åöý\u0086\u0084\u008AÔr`nrrS\u0011\u0012P.4+!|SJAXN²ýì»\u0093\u009DÀÏ\u009E", "")).Append(shade05);
            css.Append(Unscramble("", "h8\u001De\u0097")).Append(scope);
            // Writes the text color at 0.15 alpha.
            css.Append(Unscramble("\u0085\u0082ÐÕ¥\u00ADâ´±\u008B\u0088\u0099Ã;%xs\u007FOBF\u00143$<:0\u000F\u0008\u0010\nRòåáöÀ\u0093ØØÈ\u00A0¾ó¡ëÈÏ\u0094\u0092}!`r@L@A\u0007d\"<*\u0005\u0013NE\\³ª\u00A0¬ïÞ\u008D\u0085\u008F²±ð", "¡\"jw¯\u001Bëª")).Append(shade15);
            css.Append(Unscramble("B\u008Aú\u0084", "")).Append(scope);
            css.Append(Unscramble("/8~KOW\u0014\"+!67YP\\\u000F\u001Aäæýï\u008FÚÓÅÑ©\u00A0±»\u0093Å\u008D\u0083\u0089qc}:Z\"&RT7;>8\u0019]N\u001B\u0013íïª\u0092â¬", "")).Append(scope);
            css.Append(Unscramble("¦ýæþ\u0082ÊßÓÛå·ÙúÁ\u008C\u0086\u0085\u008Dimj \u0001JCY^/pX$jm", "JO\u0084hY$Ï\u0014pîpÒ¹")).Append(scope);
            // Writes the background and then the text color.
            css.Append(Unscramble("", "")).Append(background);
            css.Append(Unscramble(")\u0013\0\u0007MZP,8kx", "p\u001Då\u009E\u0012'+¥»»Ù\u00A0F")).Append(text);
            // This last fixed fragment ends the constant block; everything after it depends on the
            // optional arguments and the override dictionaries.
            css.Append(Unscramble("ãÕ\u009Bç", ""));

            // Only when the caller passes an extra selector, a rule carrying the background value
            // is added for it.
            if (extraSelector != null)
            {
                css.Append(Unscramble("ú", ":Eí\u0083\\¡\u0086")).Append(extraSelector)
                   .Append(Unscramble("", "")).Append(background)
                   .Append(Unscramble("\u0006N6", ""));
            }
            // Writes the default family rule for the scope, using the family resolved when the
            // font request was built.
            if (defaultFamily != null)
            {
                css.Append(Unscramble("[", "2\u0008)í\u009AÇ")).Append(scope)
                   .Append(Unscramble("_ý\u0087´»ÄÆÞÃ\u0093£\u00AD¾³\u008D\u0091ÕÖÚ", "\u0093Ù3ÞU\u0013}")).Append(defaultFamily)
                   .Append(Unscramble("êïÑ\u009Fã", ""));
            }
            // One rule per element with a family override, naming the first family unchanged,
            // without the '+' replacement used in the font request.
            foreach (SpecialElement element in FontFamiliesDict.Keys)
            {
                string family = GetFontFamily(element);
                string sel = ElementSelectors.Of(element);
                // Elements for which ElementSelectors.Of returns an empty string get no family
                // rule.
                if (sel == "") continue;
                css.Append(Unscramble("R", "")).Append(scope)
                   .Append(Unscramble("å", "b+\u0085²Ë\u008CUæ@®")).Append(sel)
                   .Append(Unscramble("r\"jGN\u0013\u0013íþ¼þþËÄØÂøé÷", "tWò\u0093")).Append(family)
                   .Append(Unscramble("%2\u001Aj\u0014", ""));
            }
            // Every italic entry writes a rule, whether its value is true or false; the value
            // chooses what is written inside the rule.
            foreach (SpecialElement element in FontItalicDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                string italic = GetItalic(element) ? Unscramble("", "") : "";
                css.Append(Unscramble("Ì", "c=RÓ6à\u0003o\u00981\u000C")).Append(scope)
                   .Append(Unscramble("\0", "")).Append(sel)
                   .Append(Unscramble("©ë\u009D¾\u0085", "#(\u00059£±")).Append(italic)
                   .Append(Unscramble("î\u0096ø", "\u00059})\u000C¢K\u0002~ìë"));
            }
            // The key is present, so GetFontWeight returns the stored weight here rather than the
            // bold heading default.
            foreach (SpecialElement element in FontWeightDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                int weight = GetFontWeight(element);
                css.Append(Unscramble("f", "$Äù\u0089\u0091Ê 6såJ\u008DÑ¦")).Append(scope)
                   .Append(Unscramble("U", "äl1ògèãXïQþ³\\\u0014")).Append(sel)
                   .Append(Unscramble("l(PAH\t\u0019\u0013ð¦åüÉÀÆÁ\u0086ã", "")).Append(string.Format("{0}", weight))
                   .Append(Unscramble("¿\u0081ï\u0093", "ÞÊ©1þ:x"));
            }
            // Left maps to an empty value, Right to one constant, and any other Justification
            // value to a second constant.
            foreach (SpecialElement element in JustificationDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                string toJustify = GetJustification(element) == Justification.Left
                    ? ""
                    : GetJustification(element) == Justification.Right
                        ? Unscramble("86\"\u0015E\u000E\u001A\u0014ãå¨¹ÒÎÉÝÈø", "\nïîca34")
                        : Unscramble("", "Í~Ff¨ïI\u000F");
                css.Append(Unscramble("ë", "UÅ]i\u009FáîÒ[")).Append(scope)
                   .Append(Unscramble("¶", "ø×ÏõÖ")).Append(sel)
                   .Append(Unscramble("W\u0005\u008F¬³", "Ò*N,\u0008·¦áB:")).Append(toJustify)
                   .Append(Unscramble("\u008Aú\u0084", "¥kS\u001C3"));
            }
            // Substring(3, 6) takes the red, green and blue pairs from the stored "#AARRGGBB"
            // string and drops '#' and alpha. For example, "#ff102030" yields "102030".
            foreach (SpecialElement element in FontColorDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                string colorHex = FontColorDict[element].Substring(3, 6);
                css.Append(Unscramble("\u0011", "¤%\u008EÂÐ\u0092")).Append(scope)
                   .Append(Unscramble("?", "æ\u0087Igq$ \u008C")).Append(sel)
                   .Append(Unscramble("[ù\u0083°·ýÊÀÜÈûèì", "")).Append(colorHex)
                   .Append(Unscramble("§©×»", ""));
            }
            foreach (SpecialElement element in FontLetterSpacingDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                float spacing = FontLetterSpacingDict[element];
                // Zero spacing means no change, so such entries produce no rule.
                if (spacing != 0f)
                {
                    css.Append(Unscramble("º", "Ä¡ðYò")).Append(scope)
                       .Append(Unscramble("»", "å\u001Cd5D~\u00A0}ÆQ)MÂ~")).Append(sel)
                       .Append(Unscramble("", "l\u0013ø!P\u008Fß")).Append(string.Format("{0}", spacing))
                       .Append(Unscramble("ðñ\u0098\u00A0Ì²", "Dý',w\u001F\u0099ödc2"));
                }
            }
            foreach (SpecialElement element in FontIsAllCapsDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                // False entries, which can come from JSON, produce no rule.
                if (!FontIsAllCapsDict[element]) continue;
                css.Append(Unscramble("F", "YÙ8à÷")).Append(scope)
                   .Append(Unscramble("¯", "v\u008B@M;¬")).Append(sel)
                   .Append(Unscramble("", ""));
            }
            foreach (SpecialElement element in HeadingLinesTypeDict.Keys)
            {
                string sel = ElementSelectors.Of(element);
                var hasBottom = false;
                var hasTop = false;
                // Bottom sets the bottom flag, Top sets the top flag, and Both sets both. None, or
                // any other value, leaves both flags false.
                switch (HeadingLinesTypeDict[element]) {
                    case HeadingLinesType.Bottom:
                        hasBottom = true;
                        break;
                    case HeadingLinesType.Top:
                        hasTop = true;
                        break;
                    case HeadingLinesType.Both:
                        hasTop = true;
                        hasBottom = true;
                        break;
                }
                // A rule is written only when the element has a selector and at least one line;
                // both lines use the text color value.
                if (sel == "" || !(hasBottom || hasTop)) continue;
                var topc = "";
                var botc = "";
                if (hasTop) {
                    topc = Unscramble("ÈÞÊÛ£¿ù¯\u008D\u0099Ê×Ïvu4hMEYS\u001E", "") + text + Unscramble("¼", "");
                }
                if (hasBottom) {
                    botc = Unscramble("¡¥£¼º\u0094À\u0096\u0094w~~u%\u0006\u001CDCb:?;7\u0001L", "S\u008D³/y%1q5\u008B=¥") + text + Unscramble("\u0093", "");
                }
                css.Append(Unscramble("Ý", "\u0082`\u001D×·<ÝPõ")).Append(scope)
                   .Append(Unscramble("å", "")).Append(sel)
                   .Append(Unscramble("ã±Ûøÿ", "*\u0007S?ÑÛßå")).Append(topc)
                   .Append(Unscramble("²\u009Fæ", "\u000C\u009F¦f\u0090¬")).Append(botc)
                   .Append(Unscramble("B2\\", ""));
            }
			// The caller receives the style text as the return value and the font request through
			// the out parameter.
			return css.ToString();
		}

        /// <summary>
        /// The three heading scale choices; the constructor uses the last one, 0.5.
        /// </summary>
        public static readonly float[] HeadingScaleFactors = new float[3]
        {
            0.2f, 0.35f, 0.5f
        };

        /// <summary>
        /// A single scheme shared by every instance; ResetColors copies its six colors into each
        /// new instance's fields.
        /// </summary>
        private static ColorScheme DefaultColors = new ColorScheme();

        /// <summary>
        /// Computed once when the type is initialized. BuildCss puts its current value in front of
        /// every font request, so assigning a new value changes every request built afterwards.
        /// </summary>
        public static string FontQueryPrefix = Unscramble("8#*\u0015\u001FIU®îàøé×\u0085ÕÖ¯\u00A0¢°½\u0093\u0083\u0082Öchc:\u007FPY\u000E^^+$8\"_", "o5Àê\u0088å4\u008BÛÀn");
	}
}
