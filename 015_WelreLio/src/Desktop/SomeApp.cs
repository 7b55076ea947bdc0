/*
 * Resolves URIs with a custom scheme to embedded manifest resources, local files or attachments,
 * reads or extracts embedded resources, and dispatches key presses to registered windows. Every
 * resource name, host name and log text in WebResources is first turned into a string by Decode.
 * KeyboardHandlers keeps windows in registration order, and HandleKey first offers cancel keys to
 * popups and to the active operation, then passes the key to the newest window.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop
{
	public static class WebResources
	{
		/// <summary>
		/// Joins the text of two embedded resources: a fixed one, then the named template with a
		/// prefix and suffix around its name. A missing resource contributes an empty string.
		/// </summary>
		public static string LoadTemplate(string templateName) => ReadResourceText(Decode("Û¡´«û¿\x90\x99", "À\tq~\x9c©\x14M")) + ReadResourceText(Decode("íååýìùÞÀÂ®¬£ù", "") + templateName + Decode("\x82ÐÉ²", "e:P¼Î¨1\x19"));
		private static string Decode(string text, string key)
		{
			// Sums the first four key characters into one 16-bit value, so the key must hold at
			// least four characters.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int by = 0; by < array.Length; by++)
			{
				// Position by is XORed with (c + 7·by) % 255; for a sum of 100, position 2 is
				// XORed with 114.
				array[by] = (char)(array[by] ^ ((int)(c + by * 7) % 255));
			}
			return new string(array);
		}
		public static void ExtractResources(string targetDirectory)
		{
			string sourceFilesNamespace = Decode("h+/\x13*>\x0f\x03Z?çúûãñÕ\x82ýÕµ\xAd¼\x93¹\x8D\x9F\x9d\x8bSm|yhVHWJn.#4;\x06\x19_", "¼\x1Aóq<ß");
			string[] manifestResourceNames = typeof(WebResources).Assembly.GetManifestResourceNames();
			foreach (string rsrcName in manifestResourceNames)
			{
				if (rsrcName.StartsWith(sourceFilesNamespace))
				{
					// The remainder of the resource name after the prefix becomes the file name,
					// and FileMode.Create overwrites any existing file in targetDirectory.
					string name = rsrcName.Substring(sourceFilesNamespace.Length);
					using (System.IO.Stream input = typeof(WebResources).Assembly.GetManifestResourceStream(rsrcName))
					{
						using (System.IO.FileStream output = new System.IO.FileStream(System.IO.Path.Combine(targetDirectory, name), System.IO.FileMode.Create))
						{
							input.CopyTo(output);
						}
					}
				}
			}
		}
		private static string ReadResourceText(string resourceName)
		{
			string s = Decode("ÝøòÜ×ÍÚÔï\x8Cª¥¶\x90\x84\x82×Og{snaO[M/5\u001C0/\x0C\x1F\x03\x1B\x1Aõ£", "") + resourceName;
			using (System.IO.Stream manifestResourceStream = typeof(WebResources).Assembly.GetManifestResourceStream(s))
			{
				// A missing resource is logged as a warning and yields an empty string, not an
				// exception.
				if (manifestResourceStream == null)
				{
					Log.Warning(WelreLio.Sys.Logging.LogMessage.Create(Decode("Dhy{{A\x0cGUa$ 79D\x19\x17\nïòüöù\x83", "\x19×ÃMã") + s, Array.Empty<object>()), 55);
					return "";
				}
				using (System.IO.StreamReader streamReader = new System.IO.StreamReader(manifestResourceStream))
				{
					return streamReader.ReadToEnd();
				}
			}
		}
		/// <summary>
		/// Wraps TryOpenUriCore so that any exception is logged and reported as false with both
		/// outputs set to null.
		/// </summary>
		public static bool TryOpenUri(Uri uri, out System.IO.Stream stream, out string mimeType)
		{
			try
			{
				bool flag = TryOpenUriCore(uri, out stream, out mimeType);
				// A miss is logged unless the URI equals one decoded string.
				if (!flag && uri.ToString() != Decode("", ",\x82¡\u00111Û"))
				{
					Log.Error(WelreLio.Sys.Logging.LogMessage.Create(Decode("Ãèûùø\x83ÄÞÌ\x9F\xa0¤º¿Â\x80\x9E\x83\x9Btcuw\x02^UU\u001E7) 5\x14\x1A\x0C\x13]÷ÿàüÁÊ\x8EÓÓ±ê¤ª¶Æ", "]ÆÅ\x96áFâw¤¢¸\x80") + uri, Array.Empty<object>()), 73);
				}
				return flag;
			}
			catch (Exception by)
			{
				Log.Error(WelreLio.Sys.Logging.LogMessage.Create(Decode("", "C*\në\x12(¨E&Dæ»áá9") + uri + Decode("S/<", ";º\x0C\x0CPÛ") + by, Array.Empty<object>()), 80);
				stream = null;
				mimeType = null;
				return false;
			}
		}
		private static bool TryOpenUriCore(Uri uri, out System.IO.Stream stream, out string mimeType)
		{
			stream = null;
			mimeType = null;
			// Other schemes are rejected. Three hosts select a manifest-resource prefix, and two
			// hosts go straight to the file system or AttachmentStore.
			if (uri.Scheme != Decode("dzoG[^VR", "¹u¼!$\x9DJ×"))
			{
				return false;
			}
			string str = Decode("", "\x9E&õMW¨\bgË+W\r");
			string manifestResourceName;
			if (uri.Host == Decode("×ÂÂÖÓ®¯", ""))
			{
				str += Decode("", "û\x85âp4c\x7Fiøw5");
			}
			else if (uri.Host == Decode("", "\x8Cå\x04sÒÒr"))
			{
				str += Decode("õ²\xad¶¡\u0097czqi", "");
			}
			else if (uri.Host == Decode("uM]UD", "q\x13³âøØ¯\u0015E"))
			{
				str += Decode("", "\x16+{ÊÖ@\x1E@Ò9");
			}
			else
			{
				if (uri.Host == Decode("\x9eikk", ""))
				{
					// Drops the leading slash and URL-decodes the rest; it is used as a path only
					// if the file exists.
					string text = uri.AbsolutePath.Substring(1);
					text = System.Net.WebUtility.UrlDecode(text);
					if (System.IO.File.Exists(text))
					{
						mimeType = WelreLio.Utilities.MimeTypes.GetMimeType(text);
						stream = new System.IO.FileStream(text, System.IO.FileMode.Open, System.IO.FileAccess.Read);
						return true;
					}
					return false;
				}
				else if (uri.Host == Decode("ýÙÉÏØÕ\xa0", ""))
				{
					int num = uri.AbsolutePath.IndexOf('/', 1);
					// For the path "/12/x", the second slash is at index 3, so Substring(1, 2)
					// yields attachment 12. A path without a second slash throws here, which
					// TryOpenUri catches.
					int num2 = int.Parse(uri.AbsolutePath.Substring(1, num - 1));
					stream = AttachmentStore.OpenStream(num2);
					mimeType = AttachmentStore.GetMimeType(num2);
					return true;
				}
				return false;
			}
			// Slashes become dots to match manifest naming: "/css/a.css" appends ".css.a.css" to
			// the prefix.
			manifestResourceName = str + uri.AbsolutePath.Replace('/', '.');
			stream = typeof(WebResources).Assembly.GetManifestResourceStream(manifestResourceName);
			if (stream != null)
			{
				mimeType = WelreLio.Utilities.MimeTypes.GetMimeType(manifestResourceName);
				return true;
			}
			return false;
		}

		private static readonly WelreLio.Sys.Logging.ILogger
			Log = WelreLio.Sys.Logging.
				LogManager.GetLogger(Decode(
					"74 65 6D 70 6C 61 74 65 73 2E 4C 69 63 65 6E 73 65 73 2E 78 63 6F 64 65 2E 6F 72 67 2E 65 78 63 65 6C 2E 70 64 66", ""));

	}

	public class
		KeyPressEventArgs:System.EventArgs

	{
		public Xwt.KeyboardKey Key;
		public Xwt.KeyboardKeyModifiers Modifiers;
		public bool IsRepeat;
		/// <summary>
		/// Not set by the constructor, so it starts false.
		/// </summary>
		public bool Handled;
		public KeyPressEventArgs(Xwt.KeyboardKey key, Xwt.KeyboardKeyModifiers modifiers, bool isRepeat)
		{
			Key = key;
			Modifiers = modifiers;
			IsRepeat= isRepeat;
		}
	}

	/// <summary>
	/// The list acts as a stack, and only its last entry receives keys.
	/// </summary>
	public static class KeyboardHandlers
	{
		// Stack to track registered KeyBindings
		//
		private static List<KeyboardWindow>
			Handlers = new List<KeyboardWindow>();

		/// <summary>
		/// Register a keyboard handler. The most recently added key handler gets called first.
		/// </summary>
		/// <param name="handler">The window whose key handler is registered.</param>
		public static void Register(KeyboardWindow handler)
		{
			// KeyboardWindow calls this from OnShown, so a window shown twice is added twice.
			Handlers.Add(handler);
		}
		
		// Unregister the given handler
		//
		public static void Unregister(KeyboardWindow handler)
		{
			// List.Remove drops only the first matching entry.
			Handlers.Remove(handler);
		}

		/// <summary>
		/// Escape, or the period key while Command is held.
		/// </summary>
		public static bool IsCancelKey(Xwt.KeyboardKey key)
		{
			return (key.ConsoleKey == ConsoleKey.Escape ||
				(key.ConsoleKey == ConsoleKey.OemPeriod &&
					Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command)));
		}

		public static bool HandleKey(Xwt.KeyboardKey key)
		{
			if (IsCancelKey(key))
			{
				// A dismissed popup consumes the cancel key entirely.
				if (Popups.DismissTopmost())
				{
					return true;
				}

				// A cancelled operation does not consume the key, which still goes on to the
				// newest window.
				if (ActiveOperation.
					Current != null)
				{
					ActiveOperation.
						Current.Cancel();
				}
			}

			// Find most recently added window
			//
			if (Handlers.Count > 0)
			{
				// Only this window is asked, and its return value becomes the result; older
				// windows never see the key.
				KeyboardWindow
					windowHandler = Handlers[Handlers.Count - 1];

				if (windowHandler.OnKeyPressed != null)
				{
					return windowHandler.
						OnKeyPressed(key);
				}
			}

			return false;
		}
	}
}
