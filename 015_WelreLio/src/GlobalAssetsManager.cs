/*
 * Gives access to text and binary resources embedded in the assembly and resolves URIs to readable
 * streams with a content type. Every resource and log string is built at runtime by Unscramble, a
 * character-wise XOR. TryGetStream is the public entry for URI lookups: it delegates to
 * TryGetStreamCore, which picks a resource prefix, a local file or an integer-indexed source based
 * on the URI host, and it logs misses and exceptions. GetDocument joins two resource texts read
 * through ReadResourceText, and ExtractResources copies every resource under one prefix into files
 * in a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace WelreLio
{
    namespace ___x__xx_xx____x___x_xx_
    {
        public static class GlobalAssetsManager
        {
            public static string GetDocument(string name)
            {
                // Result is a fixed resource's text followed by the text of a resource whose name
                // wraps the given name in a prefix and a suffix; a part whose resource is missing
                // contributes an empty string.
                return ReadResourceText( Unscramble( "\r\u0017\u000Eá¥ñêÓ", "") ) + ReadResourceText( Unscramble( "¬¦¤²\u00ADº\u009F\u0087\u0083nlc9", "")+name+Unscramble( "f,%.", "") );
            }

            public static void ExtractResources(string targetFolder)
            {
                var sp_res = Unscramble( @"", "5\u0006ÈºãØ" );
                // Resource names that do not start with the prefix are skipped, so only one group
                // of resources is written out.
                foreach (string res in typeof(GlobalAssetsManager).Assembly.GetManifestResourceNames() ) {
                    if (res.StartsWith(sp_res))
                    {
                        // The part of the name after the prefix becomes the file name. The target
                        // folder must already exist, because FileStream does not create
                        // directories.
                        var id = res.Substring(sp_res.Length);
                        using (System.IO.Stream input = typeof(GlobalAssetsManager).Assembly.GetManifestResourceStream(res))
                        using (System.IO.FileStream output = new System.IO.FileStream(System.IO.Path.Combine(targetFolder, id), System.IO.FileMode.Create))
                        {
                            input.CopyTo(output);
                        }
                    }
                }
            }

            static string ReadResourceText(string name)
            {
                string sp_res = Unscramble( "¶\u0081\u0095µ\u008Cgdz5fLC\\J*<}\u0014\u000E\u001C\n\u00058àâæöÒõËÆÓ¶¸²½¬È", "" );
                using (Stream stream = typeof(GlobalAssetsManager).Assembly.GetManifestResourceStream(
                    sp_res + name ))
                {
                    // GetManifestResourceStream returns null when no resource has that name, and
                    // this is logged rather than thrown.
                    if (stream == null)
                    {
                        Log._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( Unscramble( @"", "·¼à\u0005Èb\u001F" )+sp_res+name, new object[] { } ), 45);
                        // Callers get an empty string for a missing resource, so they cannot tell
                        // it apart from an empty one.
                        return "";
                    }

                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }

            static string Unscramble(string text, string key)
            {
                // Only the first four key characters matter, and their sum wraps to a 16-bit char;
                // a key shorter than four characters throws IndexOutOfRangeException.
                char kk = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] ss = text.ToCharArray();
                for (int i = 0; i < ss.Length; i++)
                {
                    // The mask for position i is (kk + 7i) mod 255, so it stays in 0..254. If kk
                    // is 100, characters 0, 1 and 2 are XORed with 100, 107 and 114. Applying the
                    // same key twice gives back the input.
                    ss[i] = (char)(ss[i] ^ ((kk + i * 7) % 255));
                }
                return new string(ss);
            }

            public static bool TryGetStream(Uri uri, out Stream stream, out string contentType)
            {
                try
                {
                    bool isRes = TryGetStreamCore( uri, out stream, out contentType );
                    // Misses are logged for every URI except one fixed URI, which is returned as
                    // false without a log entry.
                    if ((!isRes) && (uri.ToString() != Unscramble( "", "ö¹/\u0082ðcéÏ#" )))
                        Log.___x_____xx_x__x____xx__( WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( Unscramble( "çÄÇÕ¤ç\u00A0º¨Ã\u008C\u0098\u0096d'g{hFX_YSf:19B\u001B\u0015\u0004\u0011ðþðÿ\u0081ÛÛÄØ¥¦ò¿\u008F\u0095Î\u0080\u008Em+", ",î¦â\u000Eõ\u009E" )+ $"{uri}", System.Array.Empty<object>() ), 73 );
                    return isRes;
                }
                catch (Exception ex)
                {
                    Log.___x_____xx_x__x____xx__( WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x( Unscramble( "ù»©´¨«\u008F\u0082\u009AÛwxhqqA\r@Tb.5#~\u0012\t\u0011ZóíüùèÖÈ×\u0099³³¼°½\u008EÊª", "? ðl\u001C\u000FÁ" )+$"{uri}" +
                                                                                                                                                            Unscramble( "¹ÑÒ", "xcÕ3\rY³jY¢\u009F" ) + $"{ex}", System.Array.Empty<object>() ), 80 );
                    stream = null;
                    contentType = null;
                    return false;
                }
            }

            static bool TryGetStreamCore(Uri uri, out Stream stream, out string contentType)
            {
                // Both outputs start as null so that every false return leaves them unset.
                stream = null;
                contentType = null;
                if (uri.Scheme != Unscramble( "õÍÞÔÊÑ§¡", "\u0007\u008D²UÍ" ))
                    return false;
                string sp_res = Unscramble( @"", "\u0007ÓÞÜ\u0085¶´\\æë" );
                if (uri.Host == Unscramble( "óîþúÏÊË", "CèØ\u007F£(I¯KIe0" ))
                    sp_res += Unscramble( @"", "\u008C·\u008AþÒª" );
                else if (uri.Host == Unscramble( "\u0086\u0099c", "" ))
                    sp_res += Unscramble( @"", "\u008E:Î\rÊO" );
                else if (uri.Host == Unscramble( "og{sn", "ðýî#\u008CØ" ))
                    sp_res += Unscramble( "F!\u0019\táø×ýÉÓÁÇî¦¹¾\u00AD\u00AD\u0085\u0088\u0087", "¹e÷QkN" );
                else if (uri.Host == Unscramble( "\u0013\u0015ïï", @"KKG:=\:" ))
                {
                    // The leading slash is dropped and the rest is URL-decoded, so a path such as
                    // "/C%3A/a.txt" becomes "C:/a.txt" and is opened as a read-only local file.
                    var dd = uri.AbsolutePath.Substring( 1 );
                    dd = System.Net.WebUtility.UrlDecode( dd );
                    if (System.IO.File.Exists( dd ))
                    {
                        contentType = WelreLio._xx__x_x__xx_x___x_xx_._x_x_x__xxx_xxxx_xxx_xxx.__xx_x_xx_x_x__xx_xxxxxx(dd);
                        stream = new System.IO.FileStream( dd, FileMode.Open, FileAccess.Read );
                        return true;
                    }
                    return false;
                }
                else if (uri.Host == Unscramble( @"B@", "DR\u0083CÇ\u009F*" ))
                {
                    // For a path like "/12/x", dind is 3 and the integer is parsed from "12". A
                    // path with no second slash gives -1, so Substring throws, and TryGetStream
                    // catches it.
                    int dind = uri.AbsolutePath.IndexOf( '/', 1 );
                    int dd = int.Parse( uri.AbsolutePath.Substring( 1, dind-1 ) );
                    stream = _xxx____x_x__xxx___xx_x_.________x_____x__x_(dd);
                    contentType = _xxx____x_x__xxx___xx_x_._xxx_xxx___x_xx___xxx__(dd);
                    return true;
                }
                else
                    return false;
                // Slashes become dots to match embedded resource naming, so "/img/a.png" adds
                // ".img.a.png" to the prefix chosen by host.
                string res = sp_res + uri.AbsolutePath.Replace( '/', '.' );
                // resource
                stream = typeof(GlobalAssetsManager).Assembly.GetManifestResourceStream(res);
                if (stream != null)
                {
                    // The content type is derived from the full resource name, which ends with the
                    // original file extension.
                    contentType = WelreLio._xx__x_x__xx_x___x_xx_._x_x_x__xxx_xxxx_xxx_xxx.__xx_x_xx_x_x__xx_xxxxxx(res);
                    return true;
                }

                return false;
            }
            /// <summary>
            /// A logger shared by all methods here; its name is unscrambled when the type is
            /// initialized.
            /// </summary>
            static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Log = WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger( Unscramble("1\u0004\u00168óéæø³àÎÁÒ´¨¾û\u0099\u008E\u0088\u0094\u009CdbjByAxTKP3?7>*\u000C\u001C\u0007\u001B÷", "´Isót5" ) );
        }
    }
}
