/*
 * Maps an item to a bitmap path string, reusing one cached image per icon key. GetPathToBitmap
 * first picks a key from the item's type: a fixed string, a cached high-resolution icon path, or
 * the file extension. Under a lock it then looks the key up in a static dictionary, and on a miss
 * renders a 64-pixel bitmap into the image cache and stores that path under the key. The result is
 * a prefix string joined to the path.
 */
using System.Collections.Generic;
using System.Linq;
using WelreLio.Icons;
using WelreLio.Model;
using FileAvailabilityType = WelreLio.Model.Availability.FileAvailabilityType;

namespace WelreLio.Views
{
	public class IconHelper
	{
		/// <summary>
		/// Guards the dictionary, which every caller of this static method shares.
		/// </summary>
		static object syncOn = new object ();
		/// <summary>
		/// Maps icon key to cached image path; entries are only added, never removed.
		/// </summary>
		static readonly Dictionary<string, string> d = new Dictionary<string, string> ();
		public static string GetPathToBitmap (ClassAvailability classAvailability)
		{
			string pathPart;
			if (classAvailability.Type == FileAvailabilityType.Folder) {
				if (classAvailability.FullName.StartsWith (DecodeString ("\x10XY78MzTcQIZwVF8Zj9", "XÇµ\u0088ÊÄð{\u00891y\u000B")))
					pathPart = DecodeString ("°ÉÊÛÕ´¨", "¼+@u\u009B+\"<\u000623");
				else {
					var colorIcon = classAvailability.FullName;
					colorIcon = IconUtility.FallbackFileNameToMacRootApplicationIconList (colorIcon);
					pathPart = AppServices.FileUtilities.GetCachedHighResIconPath (colorIcon);
					// An existing high-resolution icon file is returned at once, skipping the
					// dictionary and the image cache.
					if (System.IO.File.Exists (pathPart)) {
						return DecodeString ("TP,\"tzs", "0bv.L[U.NZ/-)*ob 'cRkI6zD2Pl*4}") + pathPart;
					}
					pathPart = DecodeString ("ã\u00A0®\u008F", "\u009E4Á:Q§Ì\u008Fv");
				}
			} else if (classAvailability.Type == FileAvailabilityType.Tack)
				pathPart = DecodeString ("\u0011 +=", "\u00A0ç²\u0001N·");
			else if (classAvailability.Type == FileAvailabilityType.Shortcut || classAvailability.Type == FileAvailabilityType.Com || classAvailability.Type == FileAvailabilityType.WebPage)
				pathPart = DecodeString ("ß\u009Fndkso", "áéí9\u0010«É¨ÊÆ\u0086\u0088ñ^y");
			else
				pathPart = System.IO.Path.GetExtension (classAvailability.FullName);
			// Keys taken from extensions mean every file with the same extension shares the bitmap
			// rendered for the first one seen.
			lock (syncOn) {
				// check for a cached version, serve that, otherwise generate it
				if (d.Keys.Contains (pathPart)) {
					pathPart = d [pathPart];
				} else {
					string pathToSearch;
					// A one-character prefix is dropped before hashing, so the cache key is built
					// from the remainder.
					if (pathPart.StartsWith (DecodeString ("µ", "X料｟粈罘耷?"))) {
						pathToSearch = pathPart.Substring (1);
					} else {
						pathToSearch = pathPart;
					}
					string cacheKey = AppServices.FileUtilities.GetHashString (DecodeString ("W&#=\u0005", "jïûç\u001F") + pathToSearch);
					var cachedPath = ImageCache.CacheImageFromString (SystemInteraction.GetBitmapForNote (classAvailability, 64), cacheKey, -1);
					// Stored under the unstripped key so the lookup above finds it next time.
					d.Add (pathPart, cachedPath);
					pathPart = cachedPath;
				}
			}
			return DecodeString ("{", "O^ԑe^") + pathPart;
		}

		/// <summary>
		/// Applies the per-character XOR sequence seeded from the sum of the key's first four
		/// chars.
		/// </summary>
		static string DecodeString (string value, string key)
		{
			var seed = (char)(key [0] + key [1] + key [2] + key [3]);
			var chars = value.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}
}
