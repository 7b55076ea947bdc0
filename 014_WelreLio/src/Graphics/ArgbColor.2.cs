/*
 * Represents a colour as one packed ARGB number, with alpha in bits 24–31, red in 16–23, green in
 * 8–15 and blue in 0–7, and converts it to and from JSON, hex text, RGB text and integers. Every
 * FromArgb overload ends in the four-channel overload, which range-checks each channel through
 * CheckArgb and CheckRgb before it packs them. The A, R, G and B properties and the To methods
 * read the channels back by shifting and truncating. Text constants are stored encoded and rebuilt
 * at run time by a private Decode helper, one in the struct and an identical copy in the
 * converter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace WelreLio.Graphics
{
    [JsonConverter( typeof( ArgbColor.ArgbColorConverter ) )]
    public partial struct ArgbColor
    {
        /// <summary>
        /// Holds the packed channels. FromArgb packs them with int arithmetic, so an alpha of 128
        /// or more makes the int negative and the long sign-extended; the byte casts in A, R, G and
        /// B still recover each channel. A default instance holds 0, which is black with alpha 0.
        /// That is not equal to Transparent, whose RGB is white.
        /// </summary>
        private long Value { get; set; }

        /// <summary>
        /// Stores a colour in JSON as an object with one property that holds the raw long.
        /// </summary>
        public class ArgbColorConverter : JsonConverter
        {
            public override bool CanConvert( Type objectType )
                => typeof( ArgbColor ).IsAssignableFrom( objectType );
            public override object ReadJson( JsonReader reader , Type objectType , object existingValue , JsonSerializer serializer )
            {
                // ReadJson assigns the stored long straight to Value without calling CheckArgb, so
                // whatever number the JSON holds becomes the packed value.
                JObject json = JObject.Load( reader );
                return new ArgbColor
                {
                    Value = json[ Decode( "ÝóõÕÂ" , "\u0007ëÈÏ\u0097©" ) ].Value<long>( )
                };
            }

            public override void WriteJson( JsonWriter writer , object value , JsonSerializer serializer )
            {
                ArgbColor color = ( ArgbColor )value;
                writer.WriteStartObject( );
                writer.WritePropertyName( Decode( "?\u0011\u001B\u000Bà" , "IÚÑs" ) );
                serializer.Serialize( writer , color.Value );
                writer.WriteEndObject( );
            }

            private static string Decode( string text , string key )
            {
                // The seed is the sum of the key's first four characters, cast to char, so the sum
                // is truncated to 16 bits.
                char seed = ( char ) ( key [ 0 ] + key [ 1 ] + key [ 2 ] + key [ 3 ] );
                char [ ] chars = text.ToCharArray( );
                for ( int i = 0; i < chars.Length; i++ )
                {
                    // Because % binds tighter than ^, each character is XORed with (seed + i * 7)
                    // % 255. With a seed of 100, position 0 uses 100, position 1 uses 107, and so
                    // on. Applying the same key again restores the input.
                    chars [ i ] = ( char ) ( chars [ i ] ^ ( seed + i * 7 ) % 255 );
                }
                return new string( chars );
            }
        }

        public static ArgbColor ParseRgb( string text , ArgbColor fallback )
        {
            Regex regex = new Regex( Decode("\u009C\u0092\u009EXx-E\u0008{]\n\u0014|v\u0003f\u0004V@M&ù¸¼¤ã\u008CðÀ\u0085í\u0094¼éõÛ×µÇZ8\"/@_\u001A\u001E\n=n\u0012&cO6\u0002GW¹±Ö¥ù\u0099\u009D\u008Eã¾ýÿé\u009CÁ³\u0085ÂY%", ">cÍ\u007F¨6%jÖÕ>") );
            // The input is trimmed before matching, so surrounding whitespace is allowed. A null
            // text throws before the match is tried.
            Match match = regex.Match( text.Trim( ) );
            if ( !match.Success )
            {
                return fallback;
            }
            // The three named groups are parsed with int.Parse. FromArgb then fixes alpha at 255
            // and throws ArgumentException if any parsed channel is outside 0–255, so a match does
            // not guarantee a result.
            int red = int.Parse( match.Groups[ Decode("g" , "Aw\u0015gZø") ].Value );
            int green = int.Parse( match.Groups[ Decode("¬" , "\u0012ëä\t33!mº\u008E") ].Value );
            int blue = int.Parse( match.Groups[ Decode( "ù" , "b\u001Dü?h³\u001F1©øÒ\u0097ôV\u000C" ) ].Value );
            return FromArgb( red , green , blue );
        }

        public static ArgbColor ParseHex( string hex , ArgbColor fallback )
        {
            // Only a '#' followed by exactly six characters goes on to parsing. Any other length
            // returns the fallback.
            if ( hex.Length != 7 || hex [ 0 ] != '#' )
            {
                return fallback;
            }
            long parsed = -1;
            if ( long.TryParse(
                Decode("hs" , "wÂùù\u0091¿") + hex.Substring( 1 , hex.Length - 1 ) ,
                System.Globalization.NumberStyles.HexNumber ,
                System.Globalization.CultureInfo.CurrentCulture ,
                out parsed ) )
            {
                // The parsed number goes through FromArgb(int), so its bits 24–31 become alpha and
                // its low 24 bits the colour.
                return FromArgb( ( int ) parsed );
            }
            return fallback;
        }

        private static string Decode(string text, string key)
        {
            char seed = ( char ) ( key [ 0 ] + key [ 1 ] + key [ 2 ] + key [ 3 ] );
            char [ ] chars = text.ToCharArray( );
            for ( int i = 0; i < chars.Length; i++ )
            {
                chars [ i ] = ( char ) ( chars [ i ] ^ ( seed + i * 7 ) % 255 );
            }
            return new string( chars );  
        }

        public static ArgbColor FromArgb( int red , int green , int blue )
            => FromArgb( 255 , red , green , blue );

        public static ArgbColor FromArgb( int alpha , int red , int green , int blue )
        {
            CheckArgb( alpha , red , green , blue );
            return new ArgbColor
            {
                Value = ( alpha << 24 ) + ( red << 16 ) + ( green << 8 ) + ( blue )
            };
        }
        /// <summary>
        /// Masking with 0xffffff drops alpha and keeps only the 24 colour bits.
        /// </summary>
        public int ToRgb( )
            => ( int ) Value & 0xffffff;
        public int ToArgb( )
            => ( int ) Value;
        public static ArgbColor FromArgb( int alpha , ArgbColor baseColor )
            => FromArgb(
                alpha ,
                baseColor.R ,
                baseColor.G ,
                baseColor.B );
        /// <summary>
        /// Each shift is masked with 0xff, so sign extension from a negative argb never reaches a
        /// channel. For example, 8900346 is 0x87CEFA and unpacks to alpha 0, red 135, green 206 and
        /// blue 250.
        /// </summary>
        public static ArgbColor FromArgb( int argb )
            => FromArgb(
                ( argb >> 24 ) & 0xff ,
                ( argb >> 16 ) & 0xff ,
                ( argb >> 8 ) & 0xff ,
                ( argb ) & 0xff );
        /// <summary>
        /// The unchecked cast keeps the bit pattern, so 0xFF000000 becomes a negative int that
        /// still unpacks to alpha 255.
        /// </summary>
        public static ArgbColor FromArgb( uint argb )
            => FromArgb( ( int ) ( argb ) );

        /// <summary>
        /// Equality compares the whole packed value, so two colours that differ only in alpha are
        /// unequal. Equals and GetHashCode use the same value, so the three stay consistent.
        /// </summary>
        public static bool operator ==( ArgbColor left , ArgbColor right )
        {
            if ( left.Value != right.Value )
            {
                return false;
            }
            return true;
        }
        public static bool operator !=( ArgbColor left , ArgbColor right )
            => !( left == right );

        public byte A => ( byte ) ( Value >> 24 );
        public byte R => ( byte ) ( Value >> 16 );
        public byte G => ( byte ) ( Value >> 8 );
        public byte B => ( byte ) ( Value );

        public override bool Equals( object obj )
        {
            if ( !( obj is ArgbColor ) )
            {
                return false;
            }
            ArgbColor other = ( ArgbColor ) obj;
            return this == other;
        }
        public override int GetHashCode( )
            => Value.GetHashCode( );

        public override string ToString( )
        {
            return string.Format( Decode("ø\u00AD¥¿¥þ¾\u00ADÎ\u00812t<7L\u0018W\u0002Gmh\u0008k&V\u0016^YÂºõ¦áþ", "\u0011\u0092%òD?¿^È2Pê\u009EÌ¿") , A , R , G , B );
        }

        /// <summary>
        /// Writes each of red, green and blue as two uppercase hex digits after a decoded prefix,
        /// and leaves alpha out.
        /// </summary>
        public string ToHexString( )
        {
            StringBuilder builder = new StringBuilder( );
            builder.Append( Decode( "\u008B" , "ÝP¡Ø\u009DBk\r#¸" ) );
            builder.Append( $"{R:X2}" );
            builder.Append( $"{G:X2}" );
            builder.Append( $"{B:X2}" );
            return builder.ToString( );
        }

        /// <summary>
        /// Alpha is taken as a double and formatted with the current culture, not taken from A.
        /// </summary>
        public string ToRgbaString( double alpha )
        {
            StringBuilder builder = new StringBuilder( );
            builder.Append( Decode( "nDHP\u0010" , "í\u0016?Ø9ÏÞ" ) );
            builder.Append( $"{R}" );
            builder.Append( Decode( "\u0085" , "" ) );
            builder.Append( $"{G}" );
            builder.Append( Decode( "d" , "\u007FÚÇ&wà" ) );
            builder.Append( $"{B}" );
            builder.Append( Decode( "P" , "þ¹\n¹ãP\u0012ah1" ) );
            builder.Append( $"{alpha}" );
            builder.Append( Decode( "\u009F" , "\u0011xî>®í\u0084:ÄZ" ) );
            return builder.ToString( );
        }

        private static void CheckRgb( int red , int green , int blue )
        {
            if ( red > 255 || red < 0 )
            {
                throw CreateColorArgumentException( red , Decode("®\u0086\u008E" , "") );
            }
            if ( green > 255 || green < 0 )
            {
                throw CreateColorArgumentException( green , Decode("&:*33" , "¦´rs$ý²è\u007F;×©") );
            }
            if ( blue > 255 || blue < 0 )
            {
                throw CreateColorArgumentException( blue , Decode( "K\\B[" , "\u0093OÒsÑ" ) );
            }
        }

        /// <summary>
        /// Joins three decoded pieces into one format string and fills it with the rejected value
        /// and the channel name.
        /// </summary>
        private static ArgumentException CreateColorArgumentException( int value , string name ) 
            => new ArgumentException( 
                string.Format( Decode( "" , "\u000F5OHp¯]Ó0\u0015" ) + Decode( "\u008EÃÝ¯¿´ø¹\u0089\u009FÔÜx;l?1\u0006\nO\n?np$6\n\u0019\u001F\u001E¡êê¶úÖÎÓÍ¥µîº®Ã\u008F\u0080\u008Dak.as\u0003\u001A\u0011YQ\"" , "À\u0019!³]5" ) + Decode( "\u0002EUDMe8;;\u000FH\0\u0004]áúçøÌ\u0087ÚÚ\u009Cñÿäö" , "Ó\u00ADÌÓwsó" ) , value , name ) );

        /// <summary>
        /// Alpha is checked first, so an invalid alpha is reported even when the colour channels
        /// are also wrong.
        /// </summary>
        private static void CheckArgb( int alpha , int red , int green , int blue )
        {
            if ( alpha > 255 || alpha < 0 )
            {
                throw CreateColorArgumentException(
                    alpha ,
                    Decode("" , "") );
            }
            CheckRgb( red , green , blue );
        }

        /// <summary>
        /// Takes the square root of the weighted squares of the channels. The weights sum to 1.0,
        /// so white gives 255 and black gives 0.
        /// </summary>
        public int Brightness
            => ( int ) System.Math.Sqrt(
                System.Math.Pow( R , 2 ) * 0.241 +
                System.Math.Pow( G , 2 ) * 0.691 +
                System.Math.Pow( B , 2 ) * 0.068 );

        /// <summary>
        /// Transparent keeps white RGB with alpha 0, so it compares unequal to both White and a
        /// default instance.
        /// </summary>
        public static readonly ArgbColor Transparent = FromArgb( 0 , 255 , 255 , 255 );
        public static readonly ArgbColor White = FromArgb( 255 , 255 , 255 , 255 );
        public static readonly ArgbColor Black = FromArgb( 255 , 0 , 0 , 0 );
        public static readonly ArgbColor LightGray = FromArgb(255, 211, 211, 211);                                                       
        /// <summary>
        /// 8900346 has alpha 0 (red 135, green 206, blue 250), so the two-argument FromArgb
        /// rebuilds it with alpha 255.
        /// </summary>
        public static readonly ArgbColor LightSkyBlue = FromArgb( 255 , FromArgb( 8900346 ) );
        /// <summary>
        /// 3329330 is 0x32CD32, which unpacks to red 50, green 205 and blue 50 before alpha is
        /// forced to 255.
        /// </summary>
        public static readonly ArgbColor LimeGreen = FromArgb( 255 , FromArgb( 3329330 ) );
        public static readonly ArgbColor Yellow = FromArgb( 255 , 255 , 255 , 0 );
        public static readonly ArgbColor Blue = FromArgb( 255 , 0 , 0 , 255 );
        public static readonly ArgbColor Red = FromArgb( 255 , 255 , 0 , 0 );
        public static readonly ArgbColor Magenta = FromArgb( 255 , 255 , 0 , 255 );
    }
}
