/*
 * Holds static helpers that turn counts and byte sizes into scaled, formatted text, render dates
 * relative to the current day, and parse prefixed links into two Guid outputs plus a result value.
 * It also cuts text between two markers, builds two kinds of entry for a brain id, probes files
 * and folder trees by opening them for read-write, switches a word between singular and plural
 * through Humanizer, and wraps the TryParse family behind default values. Nearly every literal is
 * passed through Decode before use, and the static fields near the end hold the shared logger,
 * link prefix, random generator, lazily loaded line list and the special-link table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Net.Http;
using System.Web;
using System.IO;
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

using WelreLio._xxxxx_xx____x__xx_x_x_._x_xx_x__x__xxxxxxx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x__xxxx__x_x__x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx___xxx_xx__x___x__;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx___x___x_x_xx___xxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__xxx_xx_x_xxxxx_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__xxxxxxx___xxx_x___;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxxxxxxx___xxxxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x__x____x______;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_x__x_xx_xxxx_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxx__xxx__x___xxxx_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__x__xxx___x_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x___x_x__x__x____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_x___xxxxxx__x_x__x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__xxx_x___xx___x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_x___x_x_x__x___x_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx_x___x__;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_xx____x__xxxxxx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxx__xx_xx_x___xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxx_x__x_x___xx__;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxxxx__x_xxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_xx_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x__x__x__x__x____x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__x___xxx_xx_x__x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_xxxxxxx__x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_xxx_xx_xx_xxx__x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x___xxxx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx__xxxxx__xx___x__;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxxx_x___xx__x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_xx_x_xxxxxxx_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___xxxx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx____x___x_xx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._x___x_x_x_xx_x__xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxxx__x___x;
using WelreLio._xxxxx_xx____x__xx_x_x_._x__xxx_xx_x__x_xxx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx___x_xx__x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxx__xx____x_xx_xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x_x__xxxx__;
using WelreLio._xxxxx_xx____x__xx_x_x_._xxx_x__x_x_x_x___x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x__xx_x;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_xx__x_x__xx;
using WelreLio._xx___x___xxxxxx_xxxxxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____;
using WelreLio._xx___x___xxxxxx_xxxxxx._x__xx_x_x_____x;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_x_xx_x_x_x__x__xx;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_xxx__x_xx__x____x_x;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_xx___xx_xxxx_;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_x__x___x__;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xxx_xx___x__x;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_x_x__x_xx___xx_;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx__x_xx_xxx_x_x;
using WelreLio._xx___x___xxxxxx_xxxxxx._x___x_x_x_x__x_xxx_;
using WelreLio._xx___x___xxxxxx_xxxxxx._x___xxxx_xxxxxx_x;
using WelreLio._xx___x___xxxxxx_xxxxxx._x__xx_x____x_x_;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xxx_x__x_xxx__;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_x__xx___x;
using WelreLio._xx___x___xxxxxx_xxxxxx._x___xx___xxxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._x_x___x_xx;
using Humanizer;

namespace WelreLio
{
    namespace _xxxxx_xx____x__xx_x_x_
    {
        public static class Utils
        {
            /// <summary>
            /// Picks a scale by comparing against 1000, 1000000 and 1000000000, then divides by the
            /// matching floating-point divisor, so 2500 becomes 2.5 and 3200000 becomes 3.2. Zero
            /// and negative counts also take the first branch.
            /// </summary>
            public static string FormatCount( long count )
            {
                if( count < 1000 )
                {
                    // The format pattern is the decoded literal joined with the text returned by
                    // GetText, and count is the only argument it receives.
                    return string.Format( Decode( "v$f\u0002", "" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "\u001B!5\u000F\u0019_+\u000Bôäúü\u008CëÉÃÛ¶", "|¿\u001A÷\u0013/" ), 0, false ), count );
                }
                else if( count < 1000000 )
                {
                    // Dividing by 1000.0 rather than 1000 keeps the fraction, so 1500 yields 1.5
                    // instead of 1.
                    return string.Format( Decode( "«çä«\u0091Ó", "" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "", "" ), 0, false ), count / 1000.0 );
                }
                else if( count < 1000000000 )
                {
                    return string.Format( Decode( "\u0014FGÊºï¹", "\u0005ÙÎÁ\u00AD\u0093Û[±" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "", "2F\u001ERÑÐ¬\"N¹þ" ), 0, false ), count / 1000000.0 );
                }
                else
                {
                    return string.Format( Decode( "ö¤¡ì\u009BÍ\u0097", "Zw\u0003¸\u000CGá Ï4;ßq\u0092" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "LTNBF\u0012\u0010>#11\u0001C39", "\u001Bû\u001Dä!\u0097" ), 0, false ), count / 1000000000.0 );
                }
            }

            /// <summary>
            /// Works like FormatCount but with binary steps: 1024, 1048576 (1024 squared) and
            /// 1073741824 (1024 cubed). For example, 1536 bytes falls into the second branch and is
            /// passed to the format as 1.5.
            /// </summary>
            public static string FormatSize( long bytes )
            {
                if( bytes < 1024 )
                {
                    return string.Format( Decode( "ä\u0096Ð\u0094", "" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "8\0\u0012îú¾Äê×ÅÝÝï\u008A¶¢¸\u0097", "" ), 0, false ), bytes );
                }
                else if( bytes < 1048576 )
                {
                    return string.Format( Decode( "\u0003O¼Ãé»", "l19¡?,>^Æ_û" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "«rdxh\u000CzDEW++}\u0011\u0008*", "ùÜ\u0098\u008FL\u009DÇëïÝI?ü¨E¶" ), 0, false ), bytes / 1024.0 );
                }
                else if( bytes < 1073741824 )
                {
                    return string.Format( Decode( "6da,X\rW", "\u0091ïhcÚó\u009D\"Ðüé}Ãã" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "", "\u0010\u009B9\u0003rG½îKÝ¼þ*Ý\n\r¿" ), 0, false ), bytes / 1048576.0 );
                }
                else
                {
                    return string.Format( Decode( "Þ\u009C\u0089ôóµï", "O\u009ErEQ[\u0002áO" ) + ___xxx_x_xxxx_x____x___x.GetText( Decode( "è°¢¾ªÎ´\u009A\u0087\u0095jl<^Ie", "ëÓï\u000E@Ûò\u0003°" ), 0, false ), bytes / 1073741824.0 );
                }
            }

            /// <summary>
            /// The three range checks cover the day after today, today, and the day before, each as
            /// a half-open window starting at midnight, so 23:59 on a given day still counts as
            /// that day. A date outside all three windows is handed to the long or short formatter
            /// depending on longFormat.
            /// </summary>
            public static string ToFriendlyDate( this DateTime date, bool longFormat = false )
            {
                var today = DateTime.Today;

                // Both bounds are measured from today's midnight; if today is day D at 00:00, a
                // value of D+1 at 09:00 satisfies this check, while D+2 at 00:00 does not.
                if( date >= today + TimeSpan.FromDays( 1 ) && date < today + TimeSpan.FromDays( 2 ) )
                {
                    return ___xxx_x_xxxx_x____x___x.GetText( Decode( "", "" ), 0, false );
                }
                else if( date >= today && date < today + TimeSpan.FromDays( 1 ) )
                {
                    return ___xxx_x_xxxx_x____x___x.GetText( Decode( "", "Ír©8HÁvß" ), 0, false );
                }
                else if( date >= today - TimeSpan.FromDays( 1 ) && date < today )
                {
                    return ___xxx_x_xxxx_x____x___x.GetText( Decode( "§\u0094\u008Bsfip2zOBLZ4)5\"", "" ), 0, false );
                }

                if( longFormat )
                {
                    return ___xxx_x_xxxx_x____x___x._xx_x__x_____xxxxx( date, false, true, true, false, false );
                }
                else
                {
                    return ___xxx_x_xxxx_x____x___x._xxx__xxx____x_x_xxx___( date, true, true, false, false );
                }
            }

            /// <summary>
            /// Joins the ToFriendlyDate text (always the short form), the separator held in the
            /// static member, and a time part. withSeconds only changes the last flag passed to the
            /// formatter.
            /// </summary>
            public static string ToFriendlyDateTime( this DateTime date, bool withSeconds = true )
            {
                return ToFriendlyDate( date, false ) + ___xxx_x_xxxx_x____x___x.__xx_xx__xxxxxx_x_xx__ + ( withSeconds ? ___xxx_x_xxxx_x____x___x._xxx__xxx____x_x_xxx___( date, false, false, true, true ) : ___xxx_x_xxxx_x____x___x._xxx__xxx____x_x_xxx___( date, false, false, true, false ) );
            }

            /// <summary>
            /// A percent of zero or less returns the fixed 1.5. Otherwise the value is divided by
            /// 100 in floating point, so 150 gives 1.5 and 50 gives 0.5.
            /// </summary>
            public static double PercentToScale( int percent )
            {
                if( percent <= 0 )
                {
                    return 1.5;
                }

                // Multiplying by the double 1 first forces floating-point division; plain int
                // division would turn 50 into 0.
                return ( ( double )1 * percent ) / 100;
            }

            /// <summary>
            /// Returns the final fallback value for any link that lacks LinkPrefix. Otherwise the
            /// prefix and one optional trailing character are stripped, the rest is matched against
            /// SpecialLinks, and then it is split on '/' to fill the two Guid outputs.
            /// </summary>
            public static ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_ ParseLink( string link, out Guid brainId, out Guid thoughtId )
            {
                // Resetting both outputs up front means every return path, including the early
                // ones, leaves them defined.
                brainId = Guid.Empty;
                thoughtId = Guid.Empty;

                if( link.StartsWith( LinkPrefix ) )
                {
                    link = link.Substring( LinkPrefix.Length );

                    // Only a single trailing character is removed, so a link that ends with that
                    // character twice keeps one of them.
                    if( link.EndsWith( Decode( "\u009A", "çU9?¬" ) ) )
                    {
                        link = link.Remove( link.Length - 1 );
                    }

                    // SpecialLinks holds pairs, so the loop steps by two: the string to match sits
                    // at i, and the value to return sits at i + 1.
                    for( int i = 0 ; i < SpecialLinks.Length ; i += 2 )
                    {
                        if( link == ( string )SpecialLinks[ i ] )
                        {
                            brainId = Guid.Empty;
                            thoughtId = Guid.Empty;

                            return ( ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_ )SpecialLinks[ i + 1 ];
                        }
                    }

                    // Split always returns at least one element, so every link with fewer than
                    // three parts reaches the second branch below.
                    string[] parts = link.Split( new char[] { '/' } );

                    // With three or more parts, parts[0] is ignored and parts[1] and parts[2]
                    // supply the two ids. Any parts after the third are ignored as well.
                    if( parts.Length >= 3 )
                    {
                        try
                        {
                            brainId = _xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._x_____xx____x____xx_xx_( parts[ 1 ] );
                            thoughtId = _xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._x_____xx____x____xx_xx_( parts[ 2 ] );
                        }
                        catch( FormatException ex )
                        {
                            // If parts[1] parsed but parts[2] did not, brainId keeps its parsed
                            // value while the method still returns the failure value.
                            Logger.___xx__xx__xx__xx_x_x___( _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx( Decode( "8\u0016\tçáýÿ\u0082îåþúí¿úú\u0088\u0086Ï\u0094\u008Fde} \u000E\u0007GYN0d\u0010\u000B!. X;ÖÃÕ·Ëîâáü\u008A\u009Dý\u0090\u008B¬¨Ü²wdqyL@MW[#$*vgD", "" ) + ex.Message ), 124 );

                            return ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_._xx____xxxxx_x__xxxx___;
                        }

                        return ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_.___x______xxxxx___xxxx;
                    }
                    else if( parts.Length >= 1 )
                    {
                        try
                        {
                            // With one or two parts only parts[0] is read, and it becomes the
                            // thought id; brainId stays Guid.Empty.
                            thoughtId = _xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._x_____xx____x____xx_xx_( parts[ 0 ] );
                        }
                        catch( FormatException ex )
                        {
                            Logger.___xx__xx__xx__xx_x_x___( _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx( Decode( "", ";:\u0097\u00050=4bÚ7" ) + ex.Message ), 133 );

                            return ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_._xx____xxxxx_x__xxxx___;
                        }

                        return ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_._xxx__x__x____xxx___x;
                    }
                }

                return ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_._x_xxx___xx__xx__x___x_x;
            }

            /// <summary>
            /// Derives a seed by adding the first four characters of key, with the sum wrapping to
            /// the char range. Each character of text is then XORed with (seed + 7 * i) % 255, so
            /// the mask stays between 0 and 254. For a seed of 100, positions 0, 1 and 2 use masks
            /// 100, 107 and 114. The output has the same length as the input, and applying the same
            /// key twice gives back the original text.
            /// </summary>
            static string Decode( string text, string key )
            {
                var seed = ( char )(   key[0]
                                     + key[1]
                                     + key[2]
                                     + key[3] );

                var chars = text.ToCharArray();
                for( int i = 0 ; i < chars.Length ; i++ ) { chars[ i ] = ( char )( chars[ i ] ^ ( ( seed + ( i * 7 ) ) % 255 ) ); }
                return ( new string( chars ) );
            }

            /// <summary>
            /// Returns the text unchanged when it already starts with the header constant or when
            /// either marker is missing. Otherwise it keeps only the trimmed text between the first
            /// start marker and the last end marker, prefixes it with the header and a newline, and
            /// then replaces one fixed sequence.
            /// </summary>
            public static string ExtractContent( string text )
            {
                try
                {
                    // Null and empty input both map to an empty string, so callers never get null
                    // back from this method.
                    if( string.IsNullOrEmpty( text ) )
                    {
                        return "";
                    }

                    if( text.IndexOf( ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__.___x_________x_x___xxx__ ) == 0 )
                    {
                        return text;
                    }

                    int start = text.IndexOf( Decode( "ð±µ\u0085\u0091Ñ", "\u000E\t5\u0080n S×" ) );
                    if( start == -1 )
                    {
                        return text;
                    }

                    // Decode keeps lengths, so the start marker is six characters long, and adding
                    // 6 moves start to the first character after the marker.
                    start += 6;
                    int end = text.LastIndexOf( Decode( "ª²ÆÄÖÀþ", "Å;Z;®®Ó#rÞJ" ) );
                    if( end == -1 )
                    {
                        return text;
                    }

                    // If the end marker lies before the start position, Substring throws; the
                    // catch below then returns text, which has not been reassigned yet at that
                    // point.
                    text = ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__.___x_________x_x___xxx__ + "\n" + text.Substring( start, end - start ).Trim();
                    text = text.Replace( Decode( "prwL\u001C\u0007\u0019\u0008ããæÛÁÔËàî\u008Fçüæ\u008F\u0083\u009F\u0087\u0094mk}ZmGDZ\u001B\u000C&$2-J", "Ó-£§§" ), ___x__xxxxxxx___xxx_x___._xx_x___x_______xxx__._xx_x___xxx__x_xx___x__x + Decode( "\u0085", "Ç\\ÅÀE¡³ý¼" ) );

                    return text;
                }
                catch( Exception )
                {
                    Logger.___xx__xx__xx__xx_x_x___( _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx( Decode( "", "" ) ), 176 );

                    return text;
                }
            }

            /// <summary>
            /// CreateSystemEntry uses the Guid from this method as the entry's Id, so any other
            /// code that needs the system entry of a brain should call this rather than derive the
            /// id itself.
            /// </summary>
            public static Guid GetSystemEntryId( Guid brainId )
            {
                return _xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_( brainId, Decode( "ÎÌÂçÒ®½¨¾©\u00AD\u008F", "Éø&µcÏ\u0002e" ) );
            }

            /// <summary>
            /// Builds the entry through the factory, then sets its Id from GetSystemEntryId, sets
            /// BrainId, and marks it with the System kind.
            /// </summary>
            public static ___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x CreateSystemEntry( Guid brainId )
            {
                var entry = ___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x._x_x__xxx_xxxxxx___xxx( Decode( "\u00A0\u009E\u0090hhp", "" ) );
                entry.Id = GetSystemEntryId( brainId );
                entry.BrainId = brainId;
                entry.Kind = ___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_.System;

                return entry;
            }

            public static Guid GetDefaultEntryId( Guid brainId )
            {
                return _xx___x___xxxxxx_xxxxxx._xxx_x___xx_x_x___xx____._xx_xxx__xxx__x_( brainId, Decode( "q7<;;\u000F\r\u000B7\tðêññÍÂÀÁÏ\u0097¢¾\u00AD¸\u008E\u0099½\u009F", "" ) );
            }

            /// <summary>
            /// Same steps as CreateSystemEntry, except the name comes from GetText, the Id comes
            /// from GetDefaultEntryId, and the kind is Normal.
            /// </summary>
            public static ___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x CreateDefaultEntry( Guid brainId )
            {
                var entry = ___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x._x_x__xxx_xxxxxx___xxx( ___xxx_x_xxxx_x____x___x.GetText( Decode( "/\0\u0004\u0014ðý¾ØìÕÄÒÔ¤¬\u008E¢©\u0085\u0088\u009A\u0094df{eILDG^(3\041\u0006", "õ\u000C$@\u0012¬" ), 0, false ) );
                entry.Id = GetDefaultEntryId( brainId );
                entry.BrainId = brainId;
                entry.Kind = ___x__xxxxxxx___xxx_x___._x__x_x__xxx_x__xx_x_xx_.Normal;

                return entry;
            }

            /// <summary>
            /// Probes a file by opening it for read-write and closing it at once; FileMode.Open
            /// neither creates nor truncates the file. The catch clauses map the result: an
            /// IOException with code 32 or 33 means Locked, UnauthorizedAccessException means
            /// ReadOnly, and any other exception type means UnknownNotReady.
            /// </summary>
            public static ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx GetFileStatus( string path )
            {
                try
                {
                    using( var stream = File.Open( path, FileMode.Open, FileAccess.ReadWrite ) ) { }
                }
                catch( IOException ex )
                {
                    // The low 16 bits of HResult hold the Windows error code: 32 is a sharing
                    // violation and 33 is a lock violation.
                    var errorCode = ex.HResult & 0xFFFF;
                    if( errorCode == 32 || errorCode == 33 )
                    {
                        return ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Locked;
                    }
                }
                catch( UnauthorizedAccessException )
                {
                    return ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.ReadOnly;
                }
                catch( Exception )
                {
                    return ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.UnknownNotReady;
                }

                return ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Ready;
            }

            /// <summary>
            /// Checks the folder's own files first and only then recurses into each subfolder,
            /// depth first, returning the first status that is not Ready. The file that caused it
            /// is reported through blockingFile. Exceptions thrown by Directory.GetFiles or
            /// GetDirectories, for example for a missing folder, are not caught here.
            /// </summary>
            public static ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx GetFolderStatus( string folder, out string blockingFile )
            {
                var files = Directory.GetFiles( folder ).ToList();

                var subFolders = Directory.GetDirectories( folder ).ToList();


                foreach( var file in files )
                {
                    var fileStatus = GetFileStatus( file );
                    if( fileStatus != ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Ready )
                    {
                        blockingFile = file;
                        return fileStatus;
                    }
                }

                foreach( var subFolder in subFolders )
                {
                    // The recursive call sets blockingFile itself, so the out value from the
                    // deepest failing folder is passed straight up.
                    var folderStatus = GetFolderStatus( subFolder, out blockingFile );
                    if( folderStatus != ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Ready )
                    {
                        return folderStatus;
                    }
                }

                // blockingFile is null only when the whole tree reports Ready.
                blockingFile = null;
                return ___x__xxxxxxx___xxx_x___.___xxx_xxxx_xx_xxx___xxx.Ready;
            }

            /// <summary>
            /// Returns the other grammatical number of word, together with the longest prefix it
            /// shares with word. If Humanizer's singular form differs from the input, the word
            /// counts as plural and the singular is returned; otherwise the plural is returned. For
            /// example, "cats" gives "cat" with prefix "cat", and "mouse" gives "mice" with prefix
            /// "m". Words shorter than two characters, and any failure, return the word itself as
            /// both values.
            /// </summary>
            public static string GetOtherNumber( string word, out string commonPrefix )
            {
                if( word.Length < 2 )
                {
                    commonPrefix = word;
                    return word;
                }

                try
                {
                    var singular = word.Singularize( false, false );
                    var plural = word.Pluralize( false );


                    var other = ( singular != word ? singular : plural );

                    commonPrefix = CommonPrefix( word, other );

                    return other;
                }
                catch( Exception ex )
                {
                    Logger.___xx__xx__xx__xx_x_x___( _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx( Decode( "(\u000C\u0018çùäþñË\u008CÒÎµ\u00AD¢¦©\u008D\u0085\u0095Ùug/qxP\u000BBU55/9s\u0010\u0003\u001F\u001F\nêìæ»ÔÌÂÄ×ª¢ó¼\u008E\u009AÏÑ", "§¶\u0016ø!º\u0012" ) + word + Decode( "õùÍÇ", "\u0008êÁ\u001E0¹" ) + ex.Message ), 273 );
                    commonPrefix = word;
                    return word;
                }

            }

            /// <summary>
            /// Compares characters one by one, case-sensitively, up to the shorter length and stops
            /// at the first mismatch. "mouse" and "mice" give "m"; if either string is empty the
            /// result is "".
            /// </summary>
            public static string CommonPrefix( string first, string second )
            {
                var length = Math.Min( first.Length, second.Length );
                int count = 0;
                for( int i = 0 ; i < length ; i++ )
                {
                    if( first[ i ] != second[ i ] )
                    {
                        break;
                    }
                    count++;
                }
                return first.Substring( 0, count );
            }

            /// <summary>
            /// TryParse fails on null, on unparsable text and on out-of-range numbers, and each of
            /// these returns defaultValue. For example, "3000000000" in ParseInt exceeds the int
            /// range and returns the default.
            /// </summary>
            public static bool ParseBool( string text, bool defaultValue = false )
            {
                if( bool.TryParse( text, out var value ) ) { return ( value ); } return ( defaultValue );
            }

            public static int ParseInt( string text, int defaultValue = 0 )
            {
                if( int.TryParse( text, out var value ) ) { return ( value ); } return ( defaultValue );
            }

            public static long ParseLong( string text, long defaultValue = 0 )
            {
                if( long.TryParse( text, out var value ) ) { return ( value ); } return ( defaultValue );
            }

            /// <summary>
            /// The default is T's zero value. The boxed int 0 unboxes to T only when T's underlying
            /// type is int.
            /// </summary>
            public static T ParseEnum<T>( string text ) where T : struct, Enum
            {
                return ParseEnum<T>( text, ( T )( object )0 );
            }

            /// <summary>
            /// Enum.TryParse matches names case-sensitively and also accepts numeric strings,
            /// including numbers that no member defines.
            /// </summary>
            public static T ParseEnum<T>( string text, T defaultValue ) where T : struct, Enum
            {
                if( Enum.TryParse<T>( text, out var value ) ) { return ( value ); } return ( defaultValue );
            }

            /// <summary>
            /// Appends every line, blank ones included, from each embedded resource whose name ends
            /// with the decoded suffix, all into the shared Lines list. An exception stops the
            /// loading and is logged, but lines added before it stay in the list.
            /// </summary>
            static void LoadLines()
            {
                try
                {
                    var assembly = Assembly.GetExecutingAssembly();
                    foreach( var resourceName in assembly.GetManifestResourceNames() )
                    {
                        if( resourceName.EndsWith( Decode( "", ".txt" ) ) )
                        {
                            using( var stream = assembly.GetManifestResourceStream( resourceName ) )
                            {
                                if( stream != null )
                                {
                                    using( var reader = new StreamReader( stream, Encoding.UTF8 ) )
                                    {
                                        while( true )
                                        {
                                            var line = reader.ReadLine();
                                            if( line == null ) { break; }
                                            Lines.Add( line );
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch( Exception ex )
                {
                    Logger.__x___x_xxxxx_xxx___xx__( _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx( Decode( "", "XØz\u0093\u009Aw" ) + $"{ex}" ), 344 );
                }
            }

            /// <summary>
            /// Loads lines on first use. If loading finds nothing, the list stays empty, the next
            /// call tries again, and "" is returned. Random.Next's upper bound is exclusive, so
            /// every index from 0 to Count - 1 can be drawn, and draws repeat until a line that is
            /// not blank comes up.
            /// </summary>
            public static string GetRandomLine()
            {
                if( Lines.Count == 0 ) { LoadLines(); }

                if( Lines.Count > 0 )
                {
                    var line = "";
                    while( string.IsNullOrWhiteSpace( line ) )
                    {
                        var index = RandomGenerator.Next( 0, Lines.Count );
                        line = Lines[ index ];
                    }

                    return line;
                }

                return "";
            }

            /// <summary>
            /// Static initializers run in text order when the class is first used, and Logger,
            /// LinkPrefix and SpecialLinks each call Decode at that point.
            /// </summary>
            static readonly _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Logger = _xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger( Decode( "ªnhViC@^\u0019}*>6t\"\u0007\u001D\u0013(ðâþðÔÎËÆ", ".txt" ) );

            /// <summary>
            /// ParseLink strips exactly this many characters from the front of a link after
            /// checking that the link starts with it.
            /// </summary>
            public static readonly string LinkPrefix = Decode( "ÌÇÝª¤ë÷ð", "\u0010¬(É¢ß©5\\j" );
            /// <summary>
            /// A single shared instance, so consecutive calls to GetRandomLine draw from one
            /// sequence.
            /// </summary>
            static Random RandomGenerator = new System.Random();

            /// <summary>
            /// Filled only by LoadLines and read by GetRandomLine; it stays empty until the first
            /// call to GetRandomLine.
            /// </summary>
            static List<string> Lines = new List<string>();
            /// <summary>
            /// A flat list of string and enum-value pairs that ParseLink walks two items at a time.
            /// The length must stay even, with a string at every even index and a value of the
            /// link-result enum at the next index, or the casts in ParseLink fail.
            /// </summary>
            static object[] SpecialLinks = new object[]
            {
                Decode( "üøùÌÂ", "\u008DsÜ²Ù×\u0092" ),
                ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_.____xx____x_xxxx__x___xx,
                Decode( "KARU-g3*>\u000F\u0003\u0007Vîàãã", ".txt" ),
                ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_._xx_____xx_xxxxx__xx_x_,
                Decode( "qKL[Wm%<45\r\u0019\\\u0014\u0016õù¹óÇÛÕ", "aÂ\u0007ñ\u0013V²" ),
                ___x__xxxxxxx___xxx_x___._x___x____xxxx___x_xxxx_.__xx_xx_x__x______x_xxx_
            };
        }
    }
}
