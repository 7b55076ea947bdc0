/*
 * Resolves an icon location for a file explorer item and returns it behind a decoded prefix. Brain
 * items can use an icon file of their own when one exists. Every other case is reduced to an
 * extension key, and the icon for each key is rendered once and its path kept in a static cache
 * that all callers share under a lock.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio._xxx_x_x_____xx____x__x {
    public class FileExplorerIcons {

        private static object _cacheLock = new object();
        /// <summary>
        /// Maps an extension key to its rendered icon path. Entries are only added, so the icon
        /// rendered from the first item with a key is reused for every later item with that key.
        /// </summary>
        private static readonly Dictionary<string, string> _iconPathCache = new Dictionary<string, string>();
		
		public static string GetIconSource( garvabex._x__xxx_xx_x__xxx_x_xx_ item ) {


			string iconPath, extension;

			if( item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.BRAIN ) {
				if( item.___x__x_x__xx__x_x___x.StartsWith( DecodeString( "NKXTK)w", "4L©øê77G" ) ) ) {
					extension = DecodeString( ";pEB^M/", "+\u001Cäé«ÁÒy\u0004\u00A0<ú" );
				} else {
					// A brain without the prefix looks for an icon file derived from its value.
					// When that file exists it is returned at once and never enters the cache.
					iconPath = __x_x_____xx___x___xx_xx._x___x__x_x_____xxxxx__.___x__xx_x_xx__xxx__xx_( WelreLio._x__x____xx___x__x_xx_x_._xxxx______x_xx___xx_xx.___x_x_xxx_x__xx__x__( item.___x__x_x__xx__x_x___x ) );
					if( File.Exists( iconPath ) ) {
						return DecodeString( @"¢0þ°~", "à\u000B&M\u0013.ç" ) + iconPath;
					} else {
						extension = DecodeString( "@\u0001\tî", "$HÂ>¯\u0087\u0011" );
					}
				}
            } else if( item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.UNKOWN_OBJECT ) {
                extension = DecodeString( "!p{M", "Ûí|Åkl\u008C" );
			} else if( item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.NOT_SUPPORTED_FILE || item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.FOLDER || item.____x_x__x_x_____xx_x__x == garvabex._x____x___x__x__xx_xx__.FileExplorerItemType.DRIVE ) {
                extension = DecodeString( "\u0017''#28\u0016", "{eên\u0081\u009E" );
			} else {
                extension = Path.GetExtension( item.___x__x_x__xx__x_x___x );
			}

			// The lookup and the Add must share one lock, or two threads could both miss a key and
			// the second Add would throw on the duplicate.
			lock( _cacheLock ) {

				if( _iconPathCache.Keys.Contains( extension ) ) {
					iconPath = _iconPathCache[extension];
				} else {
					string extensionName;
					if( extension.StartsWith( DecodeString( "Y", "\tï\u0005y:ó°" ) ) ) {
						extensionName = extension.Substring( 1 );
					} else {
						extensionName = extension;
					}

					string fileName = __x_x_____xx___x___xx_xx._x___x__x_x_____xxxxx__._xx_xxxxx_x__x____xx_( DecodeString( "(+ 8\u0002", "" ) + extensionName );

					iconPath = _________x__xxxx______x._xxxx_x_x___x_xx__x__x_( __xxx__xxxxxx_xx_x_xxx.__x__xxxxx___xx_xx_xxx( item, 64 ), fileName, -1 );

					_iconPathCache.Add( extension, iconPath );

				}
			
			}

			return DecodeString( @"¶4È\u00a0\u0016lJ", "Å\u00153Ù7ÑJ{" ) + iconPath;
		}

		/// <summary>
		/// XORs each char with (seed + 7i) % 255, where seed is the sum of the key's first four
		/// chars wrapped to 16 bits. For seed 10, index 2 uses mask 24, and a second pass with the
		/// same key undoes the first.
		/// </summary>
		private static string DecodeString( string encoded, string key ) {
			char seed = ( char ) ( key[0] + key[1] + key[2] + key[3] );
			char[] chars = encoded.ToCharArray();
			for( int i = 0; i < chars.Length; i++ )
				chars[i] = (char) (chars[i] ^ (char) ((seed + (i * 7)) % 255));
			return new string( chars );
		}
	}
}
