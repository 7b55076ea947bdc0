/*
 * Holds a named table style as ten SKColor fields covering body text, background, alternate
 * background, lines, and separate first-row and first-column colors. Each color reaches
 * Newtonsoft.Json only through a hex-string property that converts with ColorHex, while the
 * SKColor field itself is excluded from JSON, so ToJson, FromJson and Clone all move colors as hex
 * text. Colors start as SKColor.Empty, can be copied in bulk from another style, and can be
 * compared against a TableStyleOverrides object. Static helpers build a color string from hex
 * components and produce Base64 text, recovering their literal fragments through a private XOR
 * routine.
 */
using System;
using System.Globalization;

using SkiaSharp;

using Newtonsoft.Json;

using Ixlerio.Styling;

namespace Ixlerio.Models
{
    public class TableStyle

    {


        [JsonProperty(PropertyName = "Name")]
        public string Name;

        [JsonProperty(PropertyName = "Group")]
        public string Group;

        /// <summary>
        /// The setter parses hex into the field and the getter formats the field back, so this
        /// property and its field always agree; every color below follows the same pattern.
        /// </summary>
        [JsonProperty(PropertyName = "ForegroundColor")]

        public string ForegroundColorHex
        {
            set { ForegroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(ForegroundColor); }
        }


        /// <summary>
        /// Excluded from JSON so the color is written once, as hex, rather than also as a raw
        /// struct.
        /// </summary>
        [JsonIgnore()]
        public SKColor ForegroundColor;

        [JsonProperty(PropertyName = "BackgroundColor")]

        public string BackgroundColorHex
        {
            set { BackgroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(BackgroundColor); }
        }

        [JsonIgnore()]
        public SKColor BackgroundColor;


        [JsonProperty(PropertyName = "AltBackgroundColor")]

        public string AltBackgroundColorHex
        {
            set { AltBackgroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(AltBackgroundColor); }
        }

        [JsonIgnore()]
        public SKColor AltBackgroundColor;

        /// <summary>
        /// XORs each character with a mask that depends on the key and the character's position, so
        /// applying it twice with the same key restores the input; an empty text returns an empty
        /// string without reading the key.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            // The four key characters are summed and cast to char, which wraps modulo 65536; a key
            // shorter than four characters throws IndexOutOfRangeException here.
            char seed = (char)(key[0] + key[1] +
                  key[2] + key[3]);
            char[] chars = text.ToCharArray();

            // The mask is (seed + 7 * index) % 255, always 0 to 254, so only the low byte of a
            // character changes; for seed 300 the masks are 45, 52, 59 and so on.
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^
                                                                   (seed + index * 7) % 255);

            return new string(chars);
        }

        [JsonProperty(PropertyName = "LineColor")]

        public string LineColorHex
        {
            set { LineColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(LineColor); }
        }

        [JsonIgnore()]
        public SKColor LineColor;

        [JsonProperty(PropertyName = "FirstRowForegroundColor")]

        public string FirstRowForegroundColorHex
        {
            set { FirstRowForegroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(FirstRowForegroundColor); }
        }

        [JsonIgnore()]
        public SKColor FirstRowForegroundColor;

        [JsonProperty(PropertyName = "FirstRowBackgroundColor")]

        public string FirstRowBackgroundColorHex
        {
            set { FirstRowBackgroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(FirstRowBackgroundColor); }
        }

        [JsonIgnore()]
        public SKColor FirstRowBackgroundColor;

        [JsonProperty(PropertyName = "FirstRowLineColor")]

        public string FirstRowLineColorHex
        {
            set { FirstRowLineColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(FirstRowLineColor); }
        }

        [JsonIgnore()]
        public SKColor FirstRowLineColor;

        [JsonProperty(PropertyName = "FirstColumnForegroundColor")]

        public string FirstColumnForegroundColorHex
        {
            set { FirstColumnForegroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(FirstColumnForegroundColor); }
        }

        [JsonIgnore()]
        public SKColor FirstColumnForegroundColor;

        [JsonProperty(PropertyName = "FirstColumnBackgroundColor")]

        public string FirstColumnBackgroundColorHex
        {
            set { FirstColumnBackgroundColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(FirstColumnBackgroundColor); }
        }

        [JsonIgnore()]
        public SKColor FirstColumnBackgroundColor;

        [JsonProperty(PropertyName = "FirstColumnLineColor")]

        public string FirstColumnLineColorHex
        {
            set { FirstColumnLineColor = ColorHex.FromHexString(value); }
            get { return ColorHex.ToHexString(FirstColumnLineColor); }
        }

        [JsonIgnore()]
        public SKColor FirstColumnLineColor;

        /// <summary>
        /// Name starts null and every color starts as SKColor.Empty; Group is left at its default.
        /// </summary>
        public TableStyle()
        {
            Name = null;
            ResetColors();
        }

        /// <summary>
        /// SKColor.Empty is the all-zero color, which MatchesColors compares like any other value.
        /// </summary>
        void ResetColors()
        {
            ForegroundColor = SKColor.Empty;
            BackgroundColor = SKColor.Empty;
            AltBackgroundColor = SKColor.Empty;
            LineColor = SKColor.Empty;
            FirstRowForegroundColor = SKColor.Empty;
            FirstRowBackgroundColor = SKColor.Empty;
            FirstRowLineColor = SKColor.Empty;
            FirstColumnForegroundColor = SKColor.Empty;
            FirstColumnBackgroundColor = SKColor.Empty;
            FirstColumnLineColor = SKColor.Empty;
        }

        /// <summary>
        /// Copies only the ten colors, leaving Name and Group unchanged; a null source throws
        /// NullReferenceException on the first read.
        /// </summary>
        public void CopyColorsFrom(TableStyle source)
        {
            ForegroundColor = source.ForegroundColor;
            BackgroundColor = source.BackgroundColor;
            AltBackgroundColor = source.AltBackgroundColor;
            LineColor = source.LineColor;
            FirstRowForegroundColor = source.FirstRowForegroundColor;
            FirstRowBackgroundColor = source.FirstRowBackgroundColor;
            FirstRowLineColor = source.FirstRowLineColor;
            FirstColumnForegroundColor = source.FirstColumnForegroundColor;
            FirstColumnBackgroundColor = source.FirstColumnBackgroundColor;
            FirstColumnLineColor = source.FirstColumnLineColor;
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static TableStyle FromJson(string json)
        {
            return JsonConvert.DeserializeObject<TableStyle>(json);
        }

        /// <summary>
        /// Builds the copy by serializing and deserializing, so it carries exactly what JSON
        /// carries: Name, Group and the ten hex properties turned back into colors by their
        /// setters.
        /// </summary>
        public TableStyle Clone()
        {
            return TableStyle.FromJson(ToJson());
        }

    
        /// <summary>
        /// Returns true only when all ten colors equal their counterparts in overrides; the nested
        /// checks stop at the first mismatch and leave matches false.
        /// </summary>
        public bool MatchesColors(TableStyleOverrides overrides)
        {
            var matches = false;

            if (ForegroundColor ==
                overrides.ForegroundColor)
            {
                if (BackgroundColor ==
                    overrides.BackgroundColor)
                {
                    if (AltBackgroundColor ==
                        overrides.AltBackgroundColor)
                    {
                        if (LineColor ==
                            overrides.LineColor)
                        {
                            if (FirstRowForegroundColor ==
                                overrides.FirstRowForegroundColor)
                            {
                                if (FirstRowBackgroundColor ==
                                    overrides.FirstRowBackgroundColor)
                                {
                                    if (FirstRowLineColor ==
                                        overrides.FirstRowLineColor)
                                    {
                                        if (FirstColumnForegroundColor ==
                                            overrides.FirstColumnForegroundColor)
                                        {
                                            if (FirstColumnBackgroundColor ==
                                                overrides.FirstColumnBackgroundColor)
                                            {
                                                if (FirstColumnLineColor ==
                                                    overrides.FirstColumnLineColor)
                                                { matches = true; }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return matches;
        }

        /// <summary>
        /// Each hex component is parsed to an integer and written in decimal, joined with literal
        /// fragments recovered by Unscramble, and alpha is formatted with a format string recovered
        /// the same way.
        /// </summary>
        public static string FormatColor(string redHex, string greenHex,
          string blueHex, double alpha)
        {
            // NumberStyles.HexNumber takes bare hex digits such as "ff" (255); a "0x" prefix or a
            // non-hex character throws FormatException, and a null string throws
            // ArgumentNullException.
            var red = Int32.Parse(redHex, NumberStyles.HexNumber);
            var green = Int32.Parse(greenHex, NumberStyles.HexNumber);
            var blue = Int32.Parse(blueHex, NumberStyles.HexNumber);

            // The invariant culture keeps the decimal separator in alpha a period whatever the
            // current thread culture is.
            return Unscramble("", "ï-aê \u0087Ã") + $"{red}" +
                   Unscramble("\u0089", "\u008C¯\u0017RÑâQ\nø") + $"{green}" +
                   Unscramble("p", "K\u0094?=ZÃ") + $"{blue}" +
                    Unscramble("\r", "\u001FM\u0085/Û_0") +
                    alpha.ToString(Unscramble("AVO", "gq¸ß°"),
                     CultureInfo.InvariantCulture) + Unscramble("\u0088", "\u001A7øW´®¦§Õ");
        }

        /// <summary>
        /// Replaces one recovered substring with another throughout the text, then encodes the
        /// result as UTF-8 and returns those bytes in Base64.
        /// </summary>
        public static string ToBase64Text(string text)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(
                   text.Replace(Unscramble("ì", ""),
                   Unscramble("/", "=Ñ\u000Cóë\u0097"))));
        }
    }
}
