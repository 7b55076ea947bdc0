/*
 * Represents a color as four 8-bit channels packed into one integer, and converts it to and from
 * component values, packed integers, text and JSON. Every FromArgb overload ends in the
 * four-component version, which checks each channel is 0 to 255 before packing. The A, R, G and B
 * properties shift the packed value back apart. ParseRgb and ParseHex return a caller-supplied
 * default for text they cannot match. String constants come from Unscramble at run time, and the
 * nested converter stores the raw packed value in a one-property JSON object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Text.RegularExpressions;

namespace WelreLio.Graphics
{
    /// <summary>
    /// The attribute makes Newtonsoft.Json use the nested converter whenever it serializes or
    /// deserializes an ArgbColor.
    /// </summary>
    [JsonConverter( typeof( ArgbColor.ArgbColorJsonConverter ) )]
    public struct ArgbColor
    {
        /// <summary>
        /// Holds alpha in bits 24-31, red in 16-23, green in 8-15 and blue in 0-7. Packing uses int
        /// arithmetic, so an alpha of 128 or more leaves a negative number here, which the
        /// byte-casting accessors still split correctly.
        /// </summary>
        private long Value { get; set; }
        /// <summary>
        /// Matches the trimmed text against a pattern with three named groups and parses each group
        /// as a decimal integer. Non-matching text returns defaultColor, but a number outside 0-255
        /// still throws from validation. The result is always fully opaque.
        /// </summary>
        public static ArgbColor ParseRgb( string text, ArgbColor defaultColor )
        {
            var regex = new Regex( Unscramble( "", "Iëð=,bðR\x1eÜÒ¹" ) );
            var match = regex.Match( text.Trim() );
            if ( !match.Success )
                return defaultColor;

            var red = int.Parse( match.Groups[ Unscramble( "ù", "" ) ].Value );
            var green = int.Parse( match.Groups[ Unscramble( "\"", "îÑ«ø®¹U\u0098\u0082¨" ) ].Value );
            var blue = int.Parse( match.Groups[ Unscramble( ".", "Ê{#\x03<û\x16s>" ) ].Value );
            return FromArgb( red, green, blue );
        }

        public static ArgbColor ParseHex( string text, ArgbColor defaultColor )
        {
            // Only a '#' followed by exactly six characters is accepted; anything else falls back
            // to defaultColor.
            if ( text.Length != 7 || text[ 0 ] != '#' )
                return defaultColor;

            var parsed = -1L;
            // The six characters, after a prepended prefix, are parsed as a hexadecimal long and
            // truncated to int, so FromArgb(int) takes alpha from the top byte. Invalid hex
            // returns defaultColor.
            if ( long.TryParse( Unscramble( "<Ç", "" ) + text.Substring( 1, text.Length - 1 ), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out parsed ) )
                return FromArgb( ( int )parsed );

            return defaultColor;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 0xff, where seed is the sum of the key's first
        /// four characters. Because XOR undoes itself, a second call with the same key restores the
        /// input.
        /// </summary>
        private static string Unscramble( string text, string key )
        {
            var seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
            var chars = text.ToCharArray();
            for ( int i = 0; i < chars.Length; i++ )
                chars[ i ] = ( char )( chars[ i ] ^ ( seed + i * 7 ) % 0xff );
            return new string( chars );
        }

        public static ArgbColor FromArgb( int red, int green, int blue ) => FromArgb( 255, red, green, blue );

        public static ArgbColor FromArgb( int alpha, int red, int green, int blue )
        {
            ValidateArgb( alpha, red, green, blue );
            // Example: alpha 255, red 135, green 206, blue 235 packs to the int 0xFF87CEEB, which
            // is -7876885.
            return new ArgbColor() { Value = ( alpha << 24 ) + ( red << 16 ) + ( green << 8 ) + blue };
        }

        /// <summary>
        /// Masks off the alpha byte, leaving 0xRRGGBB.
        /// </summary>
        public int ToRgb() => ( int )Value & 0xFFFFFF;

        public int ToArgb() => ( int )Value;

        /// <summary>
        /// Keeps the base color's red, green and blue and replaces only alpha.
        /// </summary>
        public static ArgbColor FromArgb( int alpha, ArgbColor baseColor ) => FromArgb( alpha, ( int )baseColor.R, ( int )baseColor.G, ( int )baseColor.B );

        /// <summary>
        /// Splits a packed 0xAARRGGBB value. A value such as 0x87ceeb has an empty top byte and
        /// gets alpha 0, so SkyBlue and LimeGreen below rewrap it with alpha 255.
        /// </summary>
        public static ArgbColor FromArgb( int argb ) => FromArgb( ( argb >> 24 ) & 0xFF, ( argb >> 16 ) & 0xFF, ( argb >> 8 ) & 0xFF, argb & 0xFF );

        /// <summary>
        /// In an unchecked context the cast keeps the bit pattern, so 0xFF000000 becomes a negative
        /// int whose top byte still reads as alpha 255.
        /// </summary>
        public static ArgbColor FromArgb( uint argb ) => FromArgb( ( int )argb );

        /// <summary>
        /// Compares the whole packed value, so colors differing only in alpha are unequal.
        /// </summary>
        public static bool operator ==( ArgbColor left, ArgbColor right )
        {
            if ( left.Value != right.Value )
                return false;
            return true;
        }

        public static bool operator !=( ArgbColor left, ArgbColor right ) => !( left == right );

        /// <summary>
        /// The right shift keeps the sign, and the byte cast keeps only the lowest eight bits, so a
        /// negative packed value still yields 255 for full alpha.
        /// </summary>
        public byte A => ( byte )( Value >> 24 );
        public byte R => ( byte )( Value >> 16 );
        public byte G => ( byte )( Value >> 8 );
        public byte B => ( byte )Value;

        public override bool Equals( object obj )
        {
            if ( !( obj is ArgbColor ) )
                return false;
            var other = ( ArgbColor )obj;
            return this == other;
        }

        /// <summary>
        /// Hashes the same packed value that equality compares, keeping Equals and GetHashCode
        /// consistent.
        /// </summary>
        public override int GetHashCode() => Value.GetHashCode();

        public override string ToString() => string.Format( Unscramble( "", ">\u008BUF2/\u001B\u0085\u000B" ), A, R, G, B );
        /// <summary>
        /// Writes each channel as two uppercase hex digits after a prefix, so red 10 gives 0A.
        /// Alpha is not written.
        /// </summary>
        public string ToHex() => Unscramble( "Û", "" ) + $"{R:X2}{G:X2}{B:X2}";

        /// <summary>
        /// The alpha written is the caller's double, not the color's A byte. The interpolated
        /// number uses the current culture's formatting.
        /// </summary>
        public string ToRgbaString( double alpha ) => Unscramble( "", "" ) + $"{R}" + Unscramble( "T", "jV\u00a0\u0017ª" ) + $"{G}" + Unscramble( "â", "\x15\x8a$\vf){r" ) + $"{B}" + Unscramble( "£", "" ) + $"{alpha}" + Unscramble( "A", "" );

        /// <summary>
        /// Checks run red, then green, then blue, so only the first out-of-range channel is
        /// reported.
        /// </summary>
        private static void ValidateRgb( int red, int green, int blue )
        {
            if ( red > 255 || red < 0 )
                throw CreateComponentException( red, Unscramble( "PLT", "Î$Î`ÙÄÒ" ) );

            if ( green > 255 || green < 0 )
                throw CreateComponentException( green, Unscramble( "\u0095\u008Bdma", "" ) );

            if ( blue > 255 || blue < 0 )
                throw CreateComponentException( blue, Unscramble( "TQ1.", "Ó«\x01µ1" ) );
        }

        private static ArgumentException CreateComponentException( int value, string componentName ) => new ArgumentException( string.Format( Unscramble( "", " \x17¡¤" ) + Unscramble( "W\bäàæÿ\x81ÎÀÄ\u009dã°ã¤ÇÉÎÒ\x875v59SOA@P'j3=\u007f\x01\x1f\x11\x1aöìâ·ñ×\u008cÖË´©£ö©\u008bËÂÙ`fk", "" ) + Unscramble( "", "Í\x0f\\S²O\b" ), value, componentName ) );

        /// <summary>
        /// Alpha is checked before the color channels, so when several values are bad the exception
        /// names alpha.
        /// </summary>
        private static void ValidateArgb( int alpha, int red, int green, int blue )
        {
            if ( alpha > 255 || alpha < 0 )
                throw CreateComponentException( alpha, Unscramble( "¬¸«\u008a\u0088", "\u009fó0\nR5w" ) );

            ValidateRgb( red, green, blue );
        }

        /// <summary>
        /// Weights the squared channels by factors summing to 1.0 and takes the root. White gives
        /// 255 and black 0. Pure green gives sqrt(0.691 * 65025) ≈ 211.97, which truncates to 211.
        /// </summary>
        public int Brightness => ( int )Math.Sqrt( Math.Pow( R, 2 ) * 0.241 + Math.Pow( G, 2 ) * 0.691 + Math.Pow( B, 2 ) * 0.068 );

        public static readonly ArgbColor Transparent = FromArgb( 0, 255, 255, 255 );
        public static readonly ArgbColor White = FromArgb( 255, 255, 255, 255 );
        public static readonly ArgbColor Black = FromArgb( 255, 0, 0, 0 );
        public static readonly ArgbColor LightGray = FromArgb( 255, 211, 211, 211 );
        public static readonly ArgbColor SkyBlue = FromArgb( 255, FromArgb( 0x87ceeb ) );
        public static readonly ArgbColor LimeGreen = FromArgb( 255, FromArgb( 0x32cd32 ) );
        public static readonly ArgbColor Yellow = FromArgb( 255, 255, 255, 0 );
        public static readonly ArgbColor Blue = FromArgb( 255, 0, 0, 255 );
        public static readonly ArgbColor Red = FromArgb( 255, 255, 0, 0 );
        public static readonly ArgbColor Magenta = FromArgb( 255, 255, 0, 255 );

        /// <summary>
        /// Writes a color as a JSON object with one property holding the packed long, and reads
        /// that same shape back.
        /// </summary>
        public class ArgbColorJsonConverter : JsonConverter
        {
            public override bool CanConvert( Type objectType ) => typeof( ArgbColor ).IsAssignableFrom( objectType );

            public override object ReadJson( JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer )
            {
                var json = JObject.Load( reader );
                // The number is assigned straight to Value without channel validation, so whatever
                // long the JSON holds becomes the color.
                return new ArgbColor() { Value = json[ Unscramble( "\x14(<\";", "/!\u000Cå\u0098êK" ) ].Value<long>() };
            }

            public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer )
            {
                var color = ( ArgbColor )value;
                writer.WriteStartObject();
                writer.WritePropertyName( Unscramble( "æÖÒ°©", "2\u009aôî\fðqc\u008bÇ" ) );
                serializer.Serialize( writer, color.Value );
                writer.WriteEndObject();
            }

            /// <summary>
            /// Performs the same XOR transform as the outer struct's Unscramble.
            /// </summary>
            private static string Unscramble( string text, string key )
            {
                var seed = ( char )( key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ] );
                var chars = text.ToCharArray();
                for ( int i = 0; i < chars.Length; i++ )
                    chars[ i ] = ( char )( chars[ i ] ^ ( seed + i * 7 ) % 0xff );
                return new string( chars );
            }
        }
    }
}
