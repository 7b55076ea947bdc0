/*
 * Serves embedded resources and local content to the desktop UI. TryOpenUri maps a URI onto a
 * manifest resource, a file on disk or an attachment, together with its MIME type. BuildPage joins
 * two text resources into one page, and ExtractResources copies a group of resources into a
 * folder. Every resource name and URI part is produced by passing a literal through Decrypt.
 */
namespace WelreLio.Desktop
{
	public static class EmbeddedResources
	{
		static readonly WelreLio.Utils.Logging.ILogger Log = WelreLio.Utils.Logging.LogManager.GetLogger(Decrypt("@sGkBVW+b\u0017?\u0012\u0003\u001B\u0019\rªÎÿûÅÃÊÐØ\u0094¯³\u008Aº\u0095\u0082\u0081\u0089`oY}sVHF", "\tíMÏ¦\u0096Ð\u008D\u009CrFnF"));
		/// <summary>
		/// Returns the first resource's text followed by the named page's text; a missing resource
		/// adds an empty string rather than failing.
		/// </summary>
		public static string BuildPage(string pageName)
		{
			return ReadResourceText(Decrypt("èðëú\u0088ÎÇÈ", "cNseðÝ\u0080Oziø")) + ReadResourceText(Decrypt("R,>4+\0\u0015\u0019\r\u0017çú¾", "") + pageName + Decrypt("\u0003WH1", "\u001Dh\u0001¦"));
		}
		public static void ExtractResources(string targetFolder)
		{
			// Only resources whose names start with this prefix are copied, each to targetFolder
			// under the rest of its name; FileMode.Create overwrites existing files.
			string prefix = Decrypt("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'^xj@_v^(< $\u000F\u0001\u0018\u001D\u000Còäëæ²ÊÇÐßÚµã", "JÑ\u007Fü$ý÷åÚ");
			foreach (string resourceName in typeof(EmbeddedResources).Assembly.GetManifestResourceNames())
			{
				if (resourceName.StartsWith(prefix))
				{
					string id = resourceName.Substring(prefix.Length);
					using (System.IO.Stream source = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
					{
						using (System.IO.FileStream target = new System.IO.FileStream(System.IO.Path.Combine(targetFolder, id), System.IO.FileMode.Create))
						{
							source.CopyTo(target);
						}
					}
				}
			}
		}
		static string ReadResourceText(string name)
		{
			string resourceName = Decrypt("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u0096°\u0092\u0088\u0087¾gcewmtHGT7;32-K", "") + name;
			using (System.IO.Stream stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
			{
				// A missing resource is logged and yields an empty string, so callers never get
				// null.
				if (stream == null)
				{
					Log.Error(WelreLio.Utils.Logging.LogFormat.Format(Decrypt("", "¼ð>j\u0008\u008C") + resourceName));
					return "";
				}
				using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
				{
					return reader.ReadToEnd();
				}
			}
		}
		/// <summary>
		/// Each character is XORed with (seed + 7i) % 255, where % binds tighter than ^. The seed
		/// is the sum of the key's first four characters; for a seed of 10, index 0 uses 10 and
		/// index 1 uses 17. Keys under four characters leave the text unchanged.
		/// </summary>
		static string Decrypt(string text, string key)
		{
			if (key.Length < 4) return text;
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		public static bool TryOpenUri(System.Uri uri, out System.IO.Stream stream, out string mimeType)
		{
			try
			{
				bool result = TryOpenUriCore(uri, out stream, out mimeType);
				// A false result is logged as a warning for every URI except this one.
				if (!result && uri.ToString() != Decrypt("rL]UEP$ iuN\u0018\u000B\u0010Róîð¶ÌÈÍÔÐ¦å½·¼\u0087\u0081\u0091Õsx~hzTY]^1", "\u00077\u001BÁ2®Ô\u0084Ã"))
				{
					Log.Warn(WelreLio.Utils.Logging.LogFormat.Format(Decrypt("@edt{\u0006C[Ob/99:E\u0005\u001D\u000Eäúá÷ñ\u0084Ü×Ûàµ«¦³\u0096\u0098\u0092\u009D tzgyBG\u0011^P4m!)\u000BI", "") + string.Format("{0}", uri)));
				}
				return result;
			}
			catch (System.Exception ex)
			{
				Log.Warn(WelreLio.Utils.Logging.LogFormat.Format(Decrypt("3\u0005çîâíÉÈÀ\u0095È±³¸¶¸Æ\u0099\u009BÛdoe8hCO\u0014I':?\",\u0006\tS\tõúê÷ð\u0084ð", "l/M\u008D¥¾lÚ\u0013ÄéÔôÐ\u0092") + string.Format("{0}", uri) + Decrypt("5UV", "") + string.Format("{0}", ex)));
				// Any exception, such as a non-numeric attachment id, ends with both outputs null
				// and false returned.
				stream = null;
				mimeType = null;
				return false;
			}
		}
		static bool TryOpenUriCore(System.Uri uri, out System.IO.Stream stream, out string mimeType)
		{
			stream = null;
			mimeType = null;
			if (uri.Scheme != Decrypt("", "5¾S\u0090\r@{°0\u0093Íý"))
			{
				return false;
			}
			string prefix = Decrypt("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~", "");
			string resourceName;
			// The host selects which resource prefix to use; two other hosts bypass resources and
			// open a disk file or an attachment instead.
			if (uri.Host == Decrypt("ùððÀÅÜÝ", "ú\\oÇÅt"))
			{
				prefix += Decrypt("ò´\u008F\u009D\u009BojkGyPEDJ\\#>", "\u00A0îXôFs");
			}
			else if (uri.Host == Decrypt("½°½", ""))
			{
				prefix += Decrypt("È½°½UctozT", "¤ÆÚ\u00A0F¹nÏ)\u0086~");
			}
			else if (uri.Host == Decrypt("", "\u008D|+µù\u0092[EK·\u0094.ìrçú"))
			{
				prefix += Decrypt("", "<Ù\n\u009F>Ë\u0087Á:");
			}
			else
			{
				if (uri.Host == Decrypt("", ""))
				{
					string path = uri.AbsolutePath.Substring(1);
					path = System.Net.WebUtility.UrlDecode(path);
					if (System.IO.File.Exists(path))
					{
						mimeType = WelreLio.Utilities.MimeTypes.GetMimeType(path);
						stream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
						return true;
					}
					return false;
				}
				if (uri.Host == Decrypt("", "AS\nM~\u0094-\u0003="))
				{
					// The id is the first path segment: for "/12/x" the second slash is at index
					// 3, so Substring(1, 2) gives 12. A path with no second slash makes Substring
					// throw, and TryOpenUri catches that.
					int slashIndex = uri.AbsolutePath.IndexOf('/', 1);
					int id = int.Parse(uri.AbsolutePath.Substring(1, slashIndex - 1));
					stream = AttachmentStore.OpenStream(id);
					mimeType = AttachmentStore.GetMimeType(id);
					return true;
				}
				return false;
			}
			// Slashes become dots to match manifest names, so "/css/a.css" appends ".css.a.css" to
			// the prefix.
			resourceName = prefix + uri.AbsolutePath.Replace('/', '.');
			stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName);
			if (stream != null)
			{
				mimeType = WelreLio.Utilities.MimeTypes.GetMimeType(resourceName);
				return true;
			}
			return false;
		}
	}
}
