/*
 * Builds an icon reference string for an attachment from its kind. Program attachments may return
 * an existing per-program icon file directly. Three related kinds share one key, and any other
 * kind is keyed by its file extension. The icon file for each key is produced once and kept in a
 * process-wide dictionary under a lock. Each result is a decoded prefix followed by a file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _x____xxxx_xx_x__x__xxx
	{
		private static object _cacheLock = new object();

		private static readonly Dictionary<string, string> _iconCache = new Dictionary<string, string>();

		public static string _x____x__xxx__xxxxx_____(_x_xx_x___x__x___xxxxx attachment)
		{
			string key;
			if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.Program)
			{
				if (attachment.____x_xxx__x__x_x_xxxxxx.StartsWith(DecodeString("Â×Ô¨¿½ã", ">\u0019£´ë\u0085\nè[Ú\r\u0007Ak´\u0088\u0004Û²,ÍTï")))
				{
					key = DecodeString("§üùöÊÙÛ", "X~\u0097\u001CC");
				}
				else
				{
					string iconPath = ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____.___xxxx_x_____xxx___x_(WelreLio._xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.___xxx_x____x_x_x__xx_x(attachment.____x_xxx__x__x_x_xxxxxx));
					// When no icon file exists at the derived path, the attachment falls back to a
					// fixed decoded key that every such program shares.
					if (File.Exists(iconPath))
					{
						return DecodeString("", "\u0086%\u0004i:\u00A0'>Õ") + iconPath;
					}
					key = DecodeString("ù®\u0090\u0085", "P&aü-¦6G7\u0015");
				}
			}
			else if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MAction)
			{
				key = DecodeString("\u0083ÖÝ¯", "z.Ò3@\u0090evHµ");
			}
			else if (attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MWebPage || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MLink || attachment._x__xx_xx___xx_x_x_xxx_x == ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x.MBrain)
			{
				key = DecodeString("¬îàúùÁÙ", "6ÀÕ´<æ");
			}
			else
			{
				key = Path.GetExtension(attachment.____x_xxx__x__x_x_xxxxxx);
			}
			string iconFile;
			// The lock makes the check-then-add atomic, so two threads asking for the same new key
			// cannot both reach Add, which would throw on the duplicate key.
			lock (_cacheLock)
			{
				if (_iconCache.Keys.Contains(key))
				{
					iconFile = _iconCache[key];
				}
				else
				{
					string extension;
					// A key that starts with the decoded one-character marker loses that character
					// before it is appended to the decoded name prefix.
					if (key.StartsWith(DecodeString("D", "c>G\u0081Ò±\u0095Ï")))
					{
						extension = key.Substring(1);
					}
					else
					{
						extension = key;
					}
					string name = ___xx__xx__xx___xxx_x_x._x_x__xx_xxx_x__xx____._x_x____xxx_xx___x__x_x_(DecodeString("*)>6\0", "¡L\u009E¶s_") + extension);
					// The file built from the first attachment seen for a key, at size 64, is
					// cached and reused for every later attachment with that key.
					iconFile = _xx_xxx__x___x_x_____x._____x___xx__x____x_xx_(____xxxxx_xxx__xx___x_x_._x__x_xx_x_x____x_xx(attachment, 64), name, -1);
					_iconCache.Add(key, iconFile);
				}
			}
			return DecodeString("AGYYye~", "ñ\u0098LPv0*ØQ\u0087") + iconFile;
		}

		/// <summary>
		/// Each character is XORed with (c + i*7) % 255, where c is the sum of the key's first four
		/// characters truncated to a char. The key must have at least four characters, or indexing
		/// throws.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((uint)(c + i * 7) % 255u));
			}
			return new string(array);
		}
	}
}
