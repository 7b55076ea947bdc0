/*
 * Works out a path string for an attachment's icon, with a decoded prefix in front of it. Web
 * links get either a fixed key or their own local file, and notes and the three folder types get
 * fixed keys. Every other attachment is keyed by its file extension. For each key an icon is
 * rendered at 64 pixels once, saved into the cache folder, and remembered in a static dictionary
 * guarded by a lock. Later calls with the same key reuse that saved file.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Common;
using WelreLio.UI;
using WelreLio.Services;
using WelreLio.Utilities;

namespace WelreLio.Desktop
{
	public class AttachmentIconUrl
	{
		public static string GetIconUrl (Attachment attachment)
        {
			string mime;
			
			if (attachment.Type == AttachmentConstants.AttachmentType.WebLink)
            {
                if (attachment.Location.StartsWith(_xx_xx_xxxxx___xx__x__x("ëìý÷ÖÆ\u008A", "/\u0093ùÉ58Q\n\u0085í")))
                    mime = _xx_xx_xxxxx___xx__x__x("QîëøôëÉ", "\u0096^EBýuë\u009B\u000B");
                else
                {
                    string realFilePath = ClientEnvironment.Paths.GetLocalPath(WelreLio.Storage.LocationConverter.ToFilePath(attachment.Location));
                    
                    // If a web link points to a local file that exists, that file itself is
                    // returned and the icon cache is never touched.
                    if (File.Exists(realFilePath))
                        return _xx_xx_xxxxx___xx__x__x("", "Ç5ÀÓø") + realFilePath;
                    
                    mime = _xx_xx_xxxxx___xx__x__x("", "úq4>\u009B!ßß");
                }
            }
            else if (attachment.Type == AttachmentConstants.AttachmentType.Note)
				mime = _xx_xx_xxxxx___xx__x__x("î©°´", "UÎIV\u0019\u0082ÝÑ");
			else if (attachment.Type == AttachmentConstants.AttachmentType.InternalFolder ||
			    attachment.Type == AttachmentConstants.AttachmentType.ExternalFolder ||
			    attachment.Type == AttachmentConstants.AttachmentType.FolderShortcut)
				mime = _xx_xx_xxxxx___xx__x__x("", "Åo0i´+\u0098\u0087+");
			else
				mime = System.IO.Path.GetExtension(attachment.Location);
			
			string realPath;
			
			// The lock keeps the check and the Add together, so two threads cannot both render the
			// same key and make Dictionary.Add throw on a duplicate.
			lock( cacheLock)
			{
				if (iconPaths.Keys.Contains (mime))
					realPath = iconPaths [mime];
				else
				{
					string t;
					// When the key starts with the decoded one-character prefix, that character is
					// dropped before the key becomes part of the cache file name.
					if (mime.StartsWith (_xx_xx_xxxxx___xx__x__x("¾", "y\u008A(doÐ\u0001¤¼Vh\u000B")))
						t = mime.Substring (1);
					else
						t = mime;
					
					string savedIconFile = ClientEnvironment.Paths.GetCacheFilePath(_xx_xx_xxxxx___xx__x__x("\u001A\u0019îæÐ", "¸\u0083Pæ?;òoFm") + t);
					// The image comes from whichever attachment first produced this key, and every
					// later attachment with the same key reuses it.
					realPath = ImageCache.SaveImage(AttachmentUtilities.GetIcon(attachment, 64), savedIconFile, -1);
					
					iconPaths.Add (mime, realPath);
				}
			}
			return _xx_xx_xxxxx___xx__x__x("¾¶\u008A\u0088ÎÔ,", "ºEhp~m\u0090") + realPath;
        }
        /// <summary>
        /// Sums the first four key characters into a starting value, then XORs each text character
        /// i with (start + 7*i) % 255; an empty text gives an empty string.
        /// </summary>
        static string _xx_xx_xxxxx___xx__x__x(string text, string key)
        {
            char offset = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] theChars = text.ToCharArray();
            
            for (int i = 0; i < theChars.Length; i++)
            {
                theChars[i] = (char)(theChars[i] ^ (int)((offset + i * 7) % 255));
            }
            return new string(theChars);
        }
		/// <summary>
		/// Maps icon key to saved file path; entries are only ever added.
		/// </summary>
		static readonly Dictionary<string, string> iconPaths = new Dictionary<string, string>();
		static object cacheLock = new object();
    }
}
