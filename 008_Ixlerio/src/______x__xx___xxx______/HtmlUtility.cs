namespace Ixlerio.______x__xx___xxx______
{
    /// <summary>
    /// Utility class for HTML.
    /// </summary>
    public class HtmlUtility : HtmlUtilityReplacerBase
    {
        #region Images
        /// <summary>
        /// Finds image links.
        /// </summary>
        /// <param name="html">HTML</param>
        /// <returns>A list of links.</returns>
        public static System.Collections.Generic.List<HtmlUtilityMatch> FindImageLinks( string html )
        {
            var links = new System.Collections.Generic.List<HtmlUtilityMatch>();
            int i = 0;
            for( ; ; )
            {
                // Find the beginning of a link.
                int startOfLink = html.IndexOf( Decode( "ñ\u008C", "" ), i );
                if( startOfLink == -1 )
                    break;
                // Find the end of the URL.
                int endOfUrl = html.IndexOf( Decode( "E7", "\u0019ÀËrEau\u000C\u009A*áâ\u00A0" ), startOfLink );
                if( endOfUrl == -1 )
                    break;
                // Find the end of the link.
                int endOfLink = html.IndexOf( Decode( "\u0015", "vÌûü\u0096\t" ), endOfUrl );
                if( endOfLink == -1 )
                    break;

                // An image link cannot contain a new line.
                int newLine = html.IndexOf( '\n', startOfLink );
                if( newLine > startOfLink && newLine < endOfLink )
                {
                    i = startOfLink + 1;
                    continue;
                }
                // An image link cannot be nested.
                int anotherStartOfLink = html.IndexOf( '(', endOfUrl + 2 );
                if( anotherStartOfLink > endOfUrl + 2 && anotherStartOfLink < endOfLink )
                {
                    i = startOfLink + 1;
                    continue;
                }

                var link = new HtmlUtilityMatch( new HtmlUtilityGroup[]
                {
                    new HtmlUtilityGroup( startOfLink,
                        html.Substring( startOfLink, endOfLink - startOfLink + 1 )),
                    new HtmlUtilityGroup( startOfLink + 2,
                        html.Substring( startOfLink + 2, endOfUrl - ( startOfLink + 2 ))),
                    new HtmlUtilityGroup( endOfUrl + 2,
                        html.Substring( endOfUrl + 2, endOfLink - (endOfUrl + 2 )))
                } );
                links.Add( link );
                i = endOfLink + 1;
            }
            return links;
        }

        /// <summary>
        /// Finds image links and enables a function to operate on them to output a
        /// string.
        /// </summary>
        public static string ReplaceImageLinks( string text,
           System.Func<HtmlUtilityMatch, string> replacer, int count = -1, int start = 0 )
        {
            return HtmlUtilityReplacerBase._xxxxxxxxxx_x__xxx_x____( text, FindImageLinks( text ), replacer, count, start );
        }
        #endregion
        private static string Decode(string text, string key)
        {
            var num2 = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for ( int index = 0; index < chars.Length; ++index )
                chars[ index ] = ( char )( chars[index] ^ ( num2 + index * 7 ) % ( char )byte.MaxValue );
            return new string(chars);
        }
    }
}
