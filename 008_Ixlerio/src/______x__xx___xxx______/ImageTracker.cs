/*
 * Keeps one shared dictionary of image entries, keyed by page path plus image path, so repeated
 * lookups for the same pair return the same _xxx__xx___x_xxx____x__x instance. FindImage creates
 * or reuses entries. RequestResend flags every entry whose key starts with a given prefix. A
 * background task, started by the private constructor, scans the entries once a second. Every
 * access to the dictionary happens inside a lock on syncRoot, so these three paths can run on
 * different threads.
 */
namespace Ixlerio.______x__xx___xxx______
{
    /// <summary>
    /// Keeping track of images.
    /// </summary>
    public class ImageTracker
    {
        /// <summary>
        /// Finds a downloadable image.
        /// </summary>
        /// <param name="originalUrl">The ORIGINAL URL/path. This is the same as the original HTML. If this is null, then this function will always return null.</param>
        /// <param name="pageUrl">The URL/path of the original HTML page.</param>
        public _xxx__xx___x_xxx____x__x FindImage( string originalUrl, string pageUrl )
        {
            // A null original URL is not tracked: the call logs a message with code 28 and returns
            // null instead of throwing.
            if( originalUrl == null ) {
                Log. __x__x__xx__x_xx_x_xx_x_(
                              WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(
  Decode("S~V`]VY \n<( \u000C\u000B\u0004\u0018÷ø²ëÅÄËÜÊ¦®ñ¹ÿ\u0094\u0088\u0085\u008Efye8yI_\u0014Zb'%;2E\r\u0017\u001Eóíüå³\u0084âÕ×¯µ§»»Í", ""),
                              System.Array.Empty<object>()
                              ),
                              28
                            );
                return null;
            }
            // Lookup and insertion share one lock, so two threads asking for the same pair cannot
            // both miss and create separate entries.
            lock( syncRoot )
            {
                string key = MakeKey( pageUrl, originalUrl );
                if( images.ContainsKey( key ))
                {
                    // A reused entry gets the same ___xx_xxxx__xx_xx_xxx_x_ call that a new entry
                    // gets below.
                    images[key]. ___xx_xxxx__xx_xx_xxx_x_();
                    return images[key];
                }
                var result = new _xxx__xx___x_xxx____x__x( originalUrl, pageUrl );
                result . ___xx_xxxx__xx_xx_xxx_x_();
                images[key] = result;
                return result;
            }
        }


        /// <summary>
        /// Removes the trailing filename of the <paramref name="path"/>.
        /// </summary>
        private string MakeKey(string basePath, string path,
           bool stripQuery = false )
        {
            // Only RequestResend sets stripQuery, and then the path is cut at the first occurrence
            // of the decoded marker, so its key is a prefix of the full key that FindImage built
            // from the same pair.
            if( stripQuery && path.Contains( Decode( "(", "\u000B!sk¼f`o" ) ))
                // Probably a query string.
                path = path.Remove( path.IndexOf( Decode("À", "º\u001E2Ø") ));
            // Backslashes become forward slashes in both parts, so "a\b.png" and "a/b.png" share
            // one key. With a null or empty base path, the key is just the path.
            if( string.IsNullOrEmpty(basePath))
                return path.Replace('\\', '/' );
            return basePath.Replace('\\', '/' ) + Decode("\r", "¹áÆ¿ª\u001B") + path.Replace( '\\', '/' );
        }


        private System.Collections.Generic.Dictionary<string, _xxx__xx___x_xxx____x__x> images =
           new System.Collections.Generic.Dictionary<string, _xxx__xx___x_xxx____x__x>();

        private object syncRoot = new object();

        /// <summary>
        /// The constructor is private, so the static Instance is the only tracker, and the cleanup
        /// task starts once. Log is declared before Instance, so its initializer has run before
        /// this constructor executes.
        /// </summary>
        private ImageTracker()
        {
            StartCleanup();
        }

        /// <summary>
        /// Task for cleaning up.
        /// </summary>
        private void StartCleanup()
        {
            // Task.Run is .NET Framework 4.5.
            System.Threading.Tasks.Task.Run( () =>
            {
                try {
                    for( ;; )
                    {
                        // The lock covers a single scan and the sleep is outside it, so FindImage
                        // and RequestResend wait only while a scan is running.
                        lock( syncRoot )
                        {
                            var toRemove = new System.Collections.Generic.List<_xxx__xx___x_xxx____x__x>();
                            foreach( var image in images.Values )
                            {
                                // This selects entries whose __x_xxx_x___xxxx_x_x_xx_ is false and
                                // whose __x__x_xxx_xx______x_x__ exceeds the threshold, then calls
                                // the same member that RequestResend calls with true.
                                if( ! image.__x_xxx_x___xxxx_x_x_xx_ && image.__x__x_xxx_xx______x_x__ > __xxx_xx_x_xxx_x_x_x_xx._xxx__xx__xx____x__xxx ) {
                                    image. ____x_x__x__xx_x__x_xx_x(false);
                                    toRemove.Add( image );
                                }
                            }
                        }
                        System.Threading.Thread.Sleep( 1000 );
                    }
                } catch( System.Exception ex )
                {
                    // The catch sits outside the loop, so the first exception is logged with code
                    // 86 and ends all further scans.
                    Log.__x__x__xx__x_xx_x_xx_x_(
                                  WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.
                                  __x_xx_xx_xxx_x_xxxx_x_x(
                                      Decode("pD /!,6\t\u0003T\u0012ì©ÛòäÄåÞÛ¦\u00AD\u0082·³\u0085\u008C\u0097\u008B/[{woPo[J0(=407\u0002\u0003\u001D\u001Eâ·´", "")
                                      + ex,
                                  System.Array.Empty<object>()
                                  ),
                              86 );
                }
            });
        }

        /// <summary>
        /// Requests that the image be sent again on the next page request.
        /// </summary>
        public void RequestResend( string url, string pageUrl )
        {
            // MakeKey touches no shared state, so it runs before taking the lock.
            string key = MakeKey( pageUrl, url, true );
            lock( syncRoot )
            {
                foreach( var x in images.Keys )
                {
                    if( x.StartsWith(key ))
                        images[x]. ____x_x__x__xx_x__x_xx_x(true);
                }
            }
        }

        /// <summary>
        /// Sums the first four key characters into num2, then XORs each character with (num2 + 7 ×
        /// index) mod 255, because % binds tighter than ^. For a key sum of 300, index 0 uses 45
        /// and index 1 uses 307 mod 255 = 52.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num2 = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for ( int index = 0; index < chars.Length; ++index )
                chars[ index ] = ( char )( chars[index] ^ ( num2 + index * 7 ) % ( char )byte.MaxValue );
            return new string(chars);
        }

        /// <summary>
        /// WelreLio logging.
        /// </summary>
        private static readonly WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.ILogger Log =
           WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger( 
                                  Decode("dSG%e\u001F6\u0004\u0002\u0002[7æððÑòÇÊÑö£§±°»\u0097", "#¿zÑi\u0011\u000C")
                                    );

        /// <summary>
        /// Gets the singleton instance of the tracker.
        /// </summary>
        public static readonly ImageTracker Instance = new ImageTracker();
    }
}
