/*
 * Holds a table's ten colors as SkiaSharp values plus a name and group, and moves them to and from
 * JSON. Each color field is hidden from Newtonsoft.Json and is exposed instead through a string
 * property under the same JSON key. That property's getter and setter convert through ColorHelper,
 * so serializing calls ToHex and deserializing calls FromHex. Clone relies on that round trip,
 * while CopyFrom and IsEqual work on the color fields directly. A group of static helpers builds
 * text from fixed pieces that DecodeString produces by XORing each character with a value stepped
 * from a key-derived seed.
 */
using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Globalization;
using System.Text;

namespace Ixlerio
{
    namespace Utilities
    {
        public class TableColorScheme
        {
            /// <summary>
            /// Name and Group are written as plain strings; no other member here reads them, and
            /// CopyFrom and IsEqual leave them out.
            /// </summary>
            [JsonProperty( PropertyName = "Name" )] public string Name;
            [JsonProperty( PropertyName = "Group" )] public string Group;
            /// <summary>
            /// The color fields never reach JSON themselves; each is read and written only through
            /// its matching Hex property below.
            /// </summary>
            [JsonIgnore] public SKColor ForegroundColor;
            [JsonIgnore] public SKColor BackgroundColor;
            [JsonIgnore] public SKColor AltBackgroundColor;
            [JsonIgnore] public SKColor LineColor;
            [JsonIgnore] public SKColor FirstRowForegroundColor;
            [JsonIgnore] public SKColor FirstRowBackgroundColor;
            [JsonIgnore] public SKColor FirstRowLineColor;
            [JsonIgnore] public SKColor FirstColumnForegroundColor;
            [JsonIgnore] public SKColor FirstColumnBackgroundColor;
            [JsonIgnore] public SKColor FirstColumnLineColor;
            
           /// <summary>
           /// Written under the key ForegroundColor, the name the ignored field would have used, so
           /// in JSON this key holds a string. Assigning it during deserialization replaces the
           /// color with whatever ColorHelper.FromHex returns for that text.
           /// </summary>
           [JsonProperty( PropertyName = "ForegroundColor" )] public string ForegroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( ForegroundColor );
                }

                set
                {
                    ForegroundColor = ColorHelper.FromHex( value );
                }
            }

            [JsonProperty( PropertyName = "BackgroundColor" )] public string BackgroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( BackgroundColor );
                }

                set
                {
                    BackgroundColor = ColorHelper.FromHex( value );
                }
            }


            [JsonProperty( PropertyName = "AltBackgroundColor" )] public string AltBackgroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( AltBackgroundColor );
                }

                set
                {
                    AltBackgroundColor = ColorHelper.FromHex( value );
                }
            }

            [JsonProperty( PropertyName = "LineColor" )] public string LineColorHex
            {
                get
                {
                    return ColorHelper.ToHex( LineColor );
                }

                set
                {
                    LineColor = ColorHelper.FromHex( value );
                }
            }



            [JsonProperty( PropertyName = "FirstRowForegroundColor" )] public string FirstRowForegroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( FirstRowForegroundColor );
                }

                set
                {
                    FirstRowForegroundColor = ColorHelper.FromHex( value );
                }
            }


            [JsonProperty( PropertyName = "FirstRowBackgroundColor" )] public string FirstRowBackgroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( FirstRowBackgroundColor );
                }

                set
                {
                    FirstRowBackgroundColor = ColorHelper.FromHex( value );
                }
            }

            [JsonProperty( PropertyName = "FirstRowLineColor" )] public string FirstRowLineColorHex
            {
                get
                {
                    return ColorHelper.ToHex( FirstRowLineColor );
                }

                set
                {
                    FirstRowLineColor = ColorHelper.FromHex( value );
                }
            }



            [JsonProperty( PropertyName = "FirstColumnForegroundColor" )] public string FirstColumnForegroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( FirstColumnForegroundColor );
                }

                set
                {
                    FirstColumnForegroundColor = ColorHelper.FromHex( value );
                }
            }


            [JsonProperty( PropertyName = "FirstColumnBackgroundColor" )] public string FirstColumnBackgroundColorHex
            {
                get
                {
                    return ColorHelper.ToHex( FirstColumnBackgroundColor );
                }

                set
                {
                    FirstColumnBackgroundColor = ColorHelper.FromHex( value );
                }
            }

            [JsonProperty( PropertyName = "FirstColumnLineColor" )] public string FirstColumnLineColorHex
            {
                get
                {
                    return ColorHelper.ToHex( FirstColumnLineColor );
                }

                set
                {
                    FirstColumnLineColor = ColorHelper.FromHex( value );
                }
            }

            #region Constructors

            /// <summary>
            /// Newtonsoft.Json calls this parameterless constructor before it applies JSON values,
            /// so any color key missing from the input keeps the value ResetColors sets here. Group
            /// is not assigned and stays null.
            /// </summary>
            public TableColorScheme()
            {
                Name = null;
                ResetColors();
            }


            /// <summary>
            /// Every color starts as SKColor.Empty until JSON, a setter or CopyFrom supplies
            /// another value.
            /// </summary>
            private void ResetColors()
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
            /// Copies only the ten colors, so this instance keeps its own Name and Group. A null
            /// source throws NullReferenceException at the first read.
            /// </summary>
            public void CopyFrom( TableColorScheme source )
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

            /// <summary>
            /// Uses default serializer settings; keys come from the JsonProperty names, so the ten
            /// colors appear as hex strings and the SKColor fields are skipped.
            /// </summary>
            public string ToJson()
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject( this );
            }

            /// <summary>
            /// Each color key present in the text runs its Hex setter, and keys that are absent
            /// keep the constructor's defaults.
            /// </summary>
            public static TableColorScheme FromJson( string json )
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<TableColorScheme>( json );
            }

            /// <summary>
            /// Builds a separate instance by serializing and parsing again, so Name, Group and
            /// every color pass through the Hex properties. Each color comes back as
            /// ColorHelper.FromHex applied to ColorHelper.ToHex of the original.
            /// </summary>
            public TableColorScheme Clone()
            {
                return FromJson( ToJson() );
            }

            /// <summary>
            /// Returns true only when all ten colors equal the style's colors of the same names.
            /// The first mismatch leaves isEqual false and skips the remaining checks. Name and
            /// Group are not compared, and a null style throws on the first access.
            /// </summary>
            public bool IsEqual( Ixlerio.Styles.TableStyle style )
            {
                bool isEqual = false;
                if( ForegroundColor == style.ForegroundColor )
                {
                    if( BackgroundColor == style.BackgroundColor )
                    {
                        if( AltBackgroundColor == style.AltBackgroundColor )
                        {
                            if( LineColor == style.LineColor )
                            {
                                if( FirstRowForegroundColor == style.FirstRowForegroundColor )
                                {
                                    if( FirstRowBackgroundColor == style.FirstRowBackgroundColor )
                                    {
                                        if( FirstRowLineColor == style.FirstRowLineColor )
                                        {
                                            if( FirstColumnForegroundColor == style.FirstColumnForegroundColor )
                                            {
                                                if( FirstColumnBackgroundColor == style.FirstColumnBackgroundColor )
                                                {
                                                    if( FirstColumnLineColor == style.FirstColumnLineColor )
                                                    {
                                                        isEqual = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return isEqual;
            }

            #endregion


            #region Private functions

            /// <summary>
            /// Parses the text as hexadecimal and keeps only the low byte. For example "1FF" parses
            /// to 511, and the unchecked cast gives 255. Text that does not parse, such as "zz",
            /// returns 0 instead of throwing.
            /// </summary>
            private static byte ParseHexByte( string hex )
            {
                var value = 0U;
                // NumberStyles.HexNumber allows only hex digits with leading and trailing white
                // space, with no sign or prefix, so "0x1F" fails and yields 0.
                return uint.TryParse( hex, NumberStyles.HexNumber, CultureInfo.CurrentCulture,
                                      out value )
                    ? ( byte )value
                    : ( byte )0;
            }

            #endregion

            #region Public

            /// <summary>
            /// Parses the three channels with int.Parse, which throws FormatException on text that
            /// is not hexadecimal, unlike ParseHexByte. Each channel is written in decimal, so "FF"
            /// becomes 255, and the channels are joined with separators returned by DecodeString.
            /// </summary>
            public static string FormatRgba( string redHex,
                                             string greenHex,
                                             string blueHex,
                                             double alpha )
            {
                var red = int.Parse( redHex, NumberStyles.HexNumber );
                var green = int.Parse( greenHex, NumberStyles.HexNumber );
                var blue = int.Parse( blueHex, NumberStyles.HexNumber );
                // Alpha is formatted with a format string from DecodeString under the invariant
                // culture, so its decimal separator does not depend on the machine's locale.
                return DecodeString( "O#)3q", "" ) +
                       string.Format( "{0}", red ) + DecodeString( "E", "ç+\u007FÖ`\u001E|1G" ) +
                       string.Format( "{0}", green ) + DecodeString( "]", "¿\u0006%\u0086\u000C" ) +
                       string.Format( "{0}", blue ) + DecodeString( "\u0011", "" ) +
                       alpha.ToString( DecodeString( "ÇÐ6", "" ),
                                       CultureInfo.InvariantCulture ) + DecodeString(
                           "O", "" );
            }

            /// <summary>
            /// Replaces every occurrence of one DecodeString result with another, encodes the
            /// result as UTF-8 and returns the Base64 form of those bytes. A null text throws when
            /// Replace is called.
            /// </summary>
            public static string EncodeBase64( string text )
            {
                return
                    Convert.ToBase64String( Encoding.UTF8.GetBytes( text.Replace(
                        DecodeString( "y", "" ), DecodeString( "æ", "" ) ) ) );
            }


            /// <summary>
            /// Applies a character-wise XOR whose mask depends only on the key and the character's
            /// position. Decoding an already decoded string with the same key therefore returns the
            /// original text.
            /// </summary>
            private static string DecodeString( string text, string key )
            {
                // The seed is the sum of the key's first four characters, wrapped to 16 bits by
                // the char cast.
                var seed = ( char )( key[0] + key[1] + key[2] + key[3] );
                var chars = text.ToCharArray();

                for( var index = 0; index < chars.Length; index++ )
                {
                    // Each mask is (seed + 7 × index) mod 255, so it lies between 0 and 254 and
                    // changes only the low byte of a character. For example, with a seed of 400,
                    // index 2 gives (400 + 14) mod 255 = 159.
                    chars[ index ] = ( char )( chars[ index ] ^ ( ( seed + ( ( index ) * ( 0x7 ) ) ) % ( 0xFF ) ) );
                }

                return new string( chars );
            }

            #endregion
        }
    }
}
