    /*
     * Represents a color as one packed 0xAARRGGBB value held in a long. The FromArgb overloads
     * check that each channel is in 0–255 and pack it, and the A/R/G/B properties shift the
     * channels back out. Equality, hashing and the JSON converter all work on that packed value
     * alone. The string parsers and formatters get their patterns, separators and property names
     * from decodeFormat when they run, then go through the same FromArgb path as the other
     * factories.
     */
    using System;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    namespace WelreLio.Graphics
    {
        /// <summary>
        /// The converter stores and restores RawValue directly, so values read back from JSON skip
        /// the channel range check.
        /// </summary>
        [JsonConverter(typeof(Color.ColorJsonConverter))]
        public struct Color
        {

            #region Operators and Converter

            /// <summary>
            /// Packed through int arithmetic, so an alpha of 128 or more sets the int sign bit and
            /// the long is stored negative; the byte casts in the accessors still recover each
            /// channel.
            /// </summary>
            private long RawValue { get; set; }

            /// <summary>
            /// Only a failed match returns fallback; a matched channel outside 0–255 makes FromArgb
            /// throw ArgumentException instead.
            /// </summary>
            public static Color FromRgbString( string s,
                                                                         Color fallback ) {
                var pattern = new Regex(decodeFormat("wkqFR\u0017s\u001Ea7tzf\\5P.L®³Ìã®\u008A\u009EÉ\u0092\u009Eºïû\u0082\u0096ÓÛÅ>N.L.\u0008\u0015nApd|+t8\u0018MUÜô±½£\u009Fè\u008Fã\u008Fëô\u0089\u00A0ÓÅÃ\u008A×Z~+G\u000B", ""));
                var match = pattern.Match(s.Trim());
                if ( !match.Success ) {
                    return fallback;
                }

                int r = int.Parse(match.Groups[decodeFormat("\u000B", "\u008A\u0083cçÅò")].Value);
                int g = int.Parse(match.Groups[decodeFormat("\u0086", "9£üç77æ")].Value);
                int b = int.Parse(match.Groups[decodeFormat("S", "")].Value);

                // The three-argument overload makes the parsed color fully opaque.
                return FromArgb(r, g, b);
            }

            /// <summary>
            /// Accepts exactly seven characters beginning with '#'; any other length returns
            /// fallback before parsing.
            /// </summary>
            public static Color FromHex( string s, Color fallback ) {
                // Check if the string length is valid for a complete color
                if ( s.Length != 7 || s[0] != '#' )
                return fallback;

                // Parse the RRGGBB part
                long hexValue = -1;
                // The decoded prefix is joined in front of the six digits, and FromArgb(int) takes
                // alpha from bits 24–31 of the parsed value. For "#87CEFA" the low 24 bits give
                // R=0x87, G=0xCE and B=0xFA.
                if ( long.TryParse(decodeFormat("W^", "´\u008BóÜ\u0015o") + s.Substring(1, s.Length - 1), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out hexValue) )
                return FromArgb( (int)hexValue );

                return fallback;
            }

            public static Color FromArgb( int r, int g, int b ) {
                return FromArgb(255, r, g, b);
            }

            public static Color FromArgb( int a, int r, int g, int b ) {
                CheckArgb(a, r, g, b);
                // For a=255, r=g=b=0 the sum is 0xFF000000 as an int, which is -16777216, and that
                // is widened into RawValue.
                return new Color {
                RawValue = (a << 24) + (r << 16) + (g << 8) + b,
                };
            }

            /// <summary>
            /// 0xRRGGBB
            /// </summary>
            public int ToRgb() {
                // Masking off the top byte drops alpha, so two colors that differ only in alpha
                // give the same result.
                return ((int)RawValue) & 0xffffff;
            }

            /// <summary>
            /// 0xAARRGGBB
            /// </summary>
            public int ToArgb() {
                // The cast keeps the low 32 bits, which is exactly the packed ARGB value.
                return ((int)RawValue);
            }

            public static Color FromArgb( int a, Color c ) {
                return FromArgb(a, c.R, c.G, c.B);
            }

            /// <summary>
            /// Builds one key from the sum of the first four seed characters; later seed characters
            /// have no effect. Because % binds tighter than ^, each character is XORed with (key +
            /// i*7) % 255. With char codes 1, 2, 3 and 4 the key is 10, so index 0 is XORed with 10
            /// and index 1 with 17. Applying it twice with the same seed gives back the input.
            /// </summary>
            private static string decodeFormat( string encoded, string seed ) {
                var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
                var chars = encoded.ToCharArray();

                for ( int i = 0; i < chars.Length; i++ ) {
                    chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
                }

                return new string(chars);
            }
            /// <summary>
            /// Each byte is masked first, so any int is in range. A value with a zero top byte,
            /// such as 0x87cefa, gives alpha 0.
            /// </summary>
            public static Color FromArgb( int argb )
                => FromArgb((argb>>24) &0xff, (argb>>16) &0xff, (argb>> 8) &0xff, (argb  ) &0xff);

            public static Color FromArgb( uint argb ) => FromArgb((int)argb);

            /// <summary>
            /// Compares only the packed value. default(Color) is transparent black and so is not
            /// equal to Transparent, which is white with alpha 0.
            /// </summary>
            public static bool operator ==( Color color1, Color color2 ) {
                if ( color1.RawValue != color2.RawValue ) {
                    return false;
                }
                return true;
            }

            public static bool operator !=( Color c1, Color c2 ) {
                return !(c1 == c2);
            }

            public byte A => (byte)(RawValue >> 24);

            public byte R => (byte)(RawValue >> 16);

            public byte G => (byte)(RawValue >> 8);

            public byte B => (byte)RawValue;

            public override bool Equals( object o ) {
                if ( !(o is Color) ) {
                    return false;
                }

                Color color = (Color)o;

                // Unboxing is safe here because the type test above already passed.
                return this == color;
            }

            public override int GetHashCode() {
                // Uses the same field as ==, so equal colors always hash alike.
                return RawValue.GetHashCode();
            }

            public override string ToString() {
                // A, R, G and B are format arguments 0 to 3 in that order.
                return string.Format(decodeFormat("\u000C91\u000B\u0019R\"Áºõ¥á\u008F\u008Aã\u0085Ä÷°øû¥Ô\u008BÅ\u0083*-V&Y\u001AMj", "TÚù&ê\u0007e\u0019qb£¹Ï"), A, R, G, B);
            }

            public string ToHex() {
                // Writes each of R, G and B as two uppercase hex digits; alpha is not written.
                return decodeFormat("\u0081", "\u001E°\u0087L¥") + $"{R:X2}{G:X2}{B:X2}";
            }

            public string ToRgbaString( double alpha ) {
                // The alpha parameter is written in place of the color's own A, and the double is
                // formatted with the current culture.
                return decodeFormat("ìÂÎÒ\u0092", "¥µíUÏ°") + $"{R}" + decodeFormat("\u0019", "Ô\u0080ïï") + $"{G}" + decodeFormat(".", "L^³£//¨") + $"{B}" + decodeFormat("ç", "") + $"{alpha}" + decodeFormat("\u0013", "\\MKEc¾à6");
            }

            /// <summary>
            /// Bounds are inclusive 0–255, and the first channel that fails is the one reported.
            /// </summary>
            private static void CheckRgb( int r, int g, int b ) {
                if ( r > 255 || r < 0 ) {
                    throw OutOfRange(r, decodeFormat("ÅÛ¡", "~ø¦\u0099>\u001F+ãþ"));
                }
                if ( g > 255 || g < 0 ) {
                    throw OutOfRange(g, decodeFormat("ãù÷üÎ", ".Ô\u009CäÀÃI\u0018Ur"));
                }
                if ( b > 255 || b < 0 ) {
                    throw OutOfRange(b, decodeFormat("G@F_", "\u0096$!IEzYöBçy"));
                }
            }

            /// <summary>
            /// value and name are format arguments 0 and 1 of the joined message.
            /// </summary>
            private static ArgumentException OutOfRange( int value, string name ) {
                return new ArgumentException(
                    string.Format
                                (decodeFormat("", "cG{&\u0098ªq\u0091Wh·\t\u0082") +
                                decodeFormat("®ãýÏßÔ\u0098Ù©¿ôü\u0099Ø\u008DÐÐ&*o*_\u000E\u0010DV*9?>A\n\nV\u001AöîóíÅÕ\u008EÚÎã¯\u00A0\u00AD¾\u008AÍ\u0080\u0094#:1yqB", "\u008D8\"¦Oí") +
                                decodeFormat("±ôúÕÞ\u0094Ïª¨¾÷±\u0097Ì\u0096\u008Bwh|7jJ\u000C\u0001\u000Ftf", "õßÏëÈ\tvÂSÄ"),
                                value,
                                name));
            }

            private static void CheckArgb( int a, int r, int g, int b ) {
                if ( a > 255 || a < 0 ) {
                    throw OutOfRange(a, decodeFormat("UW2!1", "6d\u0083\u0016\t"));
                }

                CheckRgb(r, g, b);
            }

            /// <summary>
            /// The weights sum to 1.0, so white gives 255 and black gives 0. Pure red gives
            /// sqrt(65025 × 0.241), about 125.2, which truncates to 125.
            /// </summary>
            public int Brightness {
                get
                => (int)Math.Sqrt(Math.Pow(R, 2) * .241
                                 + Math.Pow(G, 2) * .691
                                 + Math.Pow(B, 2) * .068
            );
            }
            public class ColorJsonConverter : JsonConverter {
                public override bool CanConvert( Type objectType ) {
                    bool assignableFrom = typeof(Color).IsAssignableFrom(objectType);
                    return assignableFrom;
                }

                public override object ReadJson(JsonReader reader, Type objectType,
                                                object existingValue, JsonSerializer serializer ) {
                    // Reads a single property as a long straight into RawValue. A round trip works
                    // only when this name matches the one WriteJson writes.
                    var jo = JObject.Load(reader);
                    return new Color {
                        RawValue = jo[decodeFormat("¯`dzs", "")].Value<long>()
                    };
                }

                public override void WriteJson( JsonWriter writer, object value,
                                                JsonSerializer serializer ) {
                    Color color = (Color)value;
                    writer.WriteStartObject();
                    // Writes an object with exactly one property holding the raw packed long.
                    writer.WritePropertyName(decodeFormat("+åççü", "×$¹Ç7ãì|GÃÕÎ"));
                    serializer.Serialize(writer, color.RawValue);
                    writer.WriteEndObject();
                }
            }
            #endregion

            #region Presets

            public static readonly Color Transparent = FromArgb(0, 255, 255, 255);

            public static readonly Color White = FromArgb(255, 255, 255, 255);

            public static readonly Color Black = FromArgb(255, 0, 0, 0);

            public static readonly Color LightGray = FromArgb(255, 211, 211, 211);

            /// <summary>
            /// FromArgb(0x87cefa) has alpha 0, so the outer call sets alpha back to 255.
            /// </summary>
            public static readonly Color LightSkyBlue = FromArgb(255, FromArgb(0x87cefa));

            public static readonly Color LimeGreen = FromArgb(255, FromArgb(0x32cd32));

            public static readonly Color Yellow = FromArgb(255, 255, 255, 0);

            public static readonly Color Blue = FromArgb(255, 0, 0, 255);

            public static readonly Color Red = FromArgb(255, 255, 0, 0);

            public static readonly Color Magenta = FromArgb(255, 255, 0, 255);

            #endregion
        }
    }
