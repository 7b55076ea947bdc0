/*
 * Turns an attachment into a prefixed image path, choosing a cache key from its type or file
 * extension. URL attachments first check for an existing cache file and return it at once. Every
 * other key goes through a process-wide dictionary under a lock. A missing key renders a 64-pixel
 * icon into a temp file and records it under that key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Model;
using WelreLio.Services;
using WelreLio.Web;

namespace WelreLio.Attachments
{
	public class AttachmentIconCache
	{
		public static string GetIconPath(Attachment attachment)
		{
			// Create shortcut picture
			var iconKey = "";
			var iconPath = "";

			if (attachment.Type == AttachmentType.Url)
			{
				if (attachment.Location.StartsWith(Decode("Í¨ÞËïü§ÒáùÄÝÊÆ¼", "\u00AD\u0083vÄ`#ëµ")))
				{
					iconKey = Decode("äè»·¶ö²¼", "Þ[\u0095\n\u0003");
				}
				else
				{
					iconPath = AppPaths.GetCacheFile(UrlHelper.GetIconFileName(attachment.Location));
					
					// A cached file for this URL is returned without touching the dictionary and
					// is never added to it.
					if (File.Exists(iconPath))
					{
						return Decode("TP,\"tzs", "") +
							iconPath;
					}

					iconKey = Decode("3P^_", "äÊ>0\u0084¦gTýX§'\u0003Î");
				}
			}
			else if (attachment.Type == AttachmentType.Special)
			{
				iconKey = Decode("B\u0015\u001Cè", "÷\u0013\u000BYÏ!Z");
			}
			else if (attachment.Type == AttachmentType.InternalFolder
			         || attachment.Type == AttachmentType.ExternalFolder
			         || attachment.Type == AttachmentType.FolderLink)
			{
				iconKey = Decode("ñ«ðåÖÁѧÔ¿", "");
			}
			else
			{
				iconKey = Path.GetExtension(attachment.Location);
			}

			lock (CacheLock)
			{
				// Entries are stored per key, not per attachment, so each key renders only once.
				// 'a.pdf' and 'b.pdf' both give '.pdf', and the second one reuses the file
				// rendered for the first.
				if (IconPaths.Keys.Contains(iconKey))
				{
					iconPath = IconPaths[iconKey];
				}
				else
				{
					var extension = (iconKey.StartsWith(Decode("\0", "~Íe|ssÔ¾Î"))
						? iconKey.Substring(1)
						: iconKey);
					
					var fileName = AppPaths.GetTempFile(Decode("âéò¯ÜíèÅ£·¤ó", "\u0081\u009F¡«/") + extension);

					iconPath = ImageFileWriter.Save(AttachmentHelper.GetIcon(attachment, 64), fileName, -1);
					
					IconPaths.Add(iconKey, iconPath);
				}
			}

			return Decode("²²\u008E\u008CÊØÑ", "\u000B¥7ì·w\u0086=Ï~\u0005§") + iconPath;
		}

		private static string Decode(string text, string key)
		{
			char seed = (Char)(key[0] + key[1] + key[2] + key[3]);

			var chars = text.ToCharArray();
    		
			for (var i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255. With a
				// seed of 100, index 2 uses 114. Running the same key over the result restores the
				// text.
				chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
			}
    

			return new String(chars);
		}

		private static Object CacheLock = new Object();
		private static readonly Dictionary<String, String> IconPaths = new Dictionary<String, String>();

		// ----------------------------------------------------------------------
	}
}
