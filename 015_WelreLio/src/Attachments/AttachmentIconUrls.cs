/*
 * Produces a URL for the icon shown beside an attachment. Each attachment is given a cache key
 * based on its kind, or on its file extension for ordinary files. On the first request for a key,
 * the icon is rendered at 64 pixels, saved to a temp file, and its URL is stored in a static cache
 * shared by all callers. A web link whose favicon already exists on disk skips the cache and
 * returns that file's path directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Model;
using WelreLio.Web;

namespace WelreLio.Attachments
{

	public class AttachmentIconUrls
	{
		private static object cacheLock = new object();


		/// <summary>
		/// Maps a cache key to a saved icon URL. Entries are only added here, so every file with
		/// the same extension reuses the icon rendered for the first one.
		/// </summary>
		private static readonly Dictionary<string, string> iconUrlsByKey = new Dictionary<string, string>();


		public static string GetIconUrl(Attachment attachment)
		{
			string url;
			string key;

			if (attachment.Kind == AttachmentBase.AttachmentKind.WebLink)
			{
				if (attachment.Location.StartsWith(Unscramble("", "")))
				{
					key = Unscramble("²ËÌÝ×¶¦", "");
				}
				else
				{
					// The favicon path is looked up by the link's domain. When that file exists,
					// its path is returned without a cache entry.
					string faviconPath = ClientServices.Icons.GetFaviconPath(UrlUtilities.GetDomain(attachment.Location));

					if (System.IO.File.Exists(faviconPath))
					{
						return Unscramble("æîâð¦\u008C\u0085", "í÷\u0010\u008ADK«3ºi\u000Bwt") + faviconPath;
					}

					key = Unscramble("+xfw", "S\u000Ew-Ö²");
				}
			}
			else if (attachment.Kind == AttachmentBase.AttachmentKind.Custom)
			{
				key = Unscramble("Pçêþ", "×TßqJºÛëc©\u0008\u008Bì\u001FM");
			}
			else if (attachment.Kind == AttachmentBase.AttachmentKind.InternalFolder || attachment.Kind == AttachmentBase.AttachmentKind.ExternalFolder || attachment.Kind == AttachmentBase.AttachmentKind.FolderLink)
			{
				key = Unscramble("\u009EÜ®¤«³¯", "}F¿0mïü)é¾");
			}
			else
			{
				key = System.IO.Path.GetExtension(attachment.Location);
			}

			// The lock makes the check and the add one atomic step. Without it, two threads could
			// both miss the cache and both call Add, and the second Add would throw on the
			// duplicate key.
			lock (cacheLock)
			{
				if (iconUrlsByKey.Keys.Contains(key))
				{
					url = iconUrlsByKey[key];
				}
				else
				{
					string extension;

					// When the key starts with a fixed one-character prefix, that character is
					// dropped before the temp file name is built.
					if (key.StartsWith(Unscramble("è", "\u0001ÕÂ-^N|")))
					{
						extension = key.Substring(1);
					}
					else
					{
						extension = key;
					}

					string imagePath = ClientServices.Icons.GetTempFilePath(Unscramble("£²·±¹", "") + extension);

					url = ImageFiles.SaveImage(AttachmentUtilities.GetIcon(attachment, 64), imagePath, -1);
					iconUrlsByKey.Add(key, url);
				}
			}

			return Unscramble("ÃÅßßûçà", "\u0006}¬u\u0097Ú\u00A0\u0083l'Ñóì") + url;
		}


		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where the seed is the sum of the
		/// key's first four characters. For example, with a seed of 100, character 0 is XORed with
		/// 100 and character 1 with 107.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			var seed = (char) (key[0] + key[1] + key[2] + key[3]);

			char[] chars = text.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
