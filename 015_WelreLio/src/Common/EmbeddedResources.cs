/*
 * Supplies application assets from embedded resources, from local files and from stored
 * attachments. BuildResourceText joins the text of two resources. ExtractResources copies matching
 * resources into a folder. TryOpen answers custom-scheme URIs: TryOpenCore chooses the source by
 * host, and TryOpen turns any exception into a logged false result. The fixed names, hosts and log
 * texts all come from Decode, and every resource lookup uses the assembly that contains this
 * class.
 */
namespace WelreLio.Common {
	public static class EmbeddedResources {

		/// <summary>
		/// Returns one fixed resource's text followed by the text of the resource whose name wraps
		/// the given name in a fixed prefix and suffix. A missing part adds an empty string.
		/// </summary>
		public static string BuildResourceText(string name) {
			return ReadResourceText(Decode("-7.\u0001E\u0011\nó", "¬rYÖ³\u0014éÓÂ")) + ReadResourceText(Decode("R,>4+\0\u0015\u0019\r\u0017çú¾", "") + name + Decode("\u0016\\5>", "mX\u0098Ù@8\u00847"));
		}

		public static void ExtractResources(string targetDirectory) {
			string prefix = Decode("", "");
			string[] manifestResourceNames = typeof(EmbeddedResources).Assembly.GetManifestResourceNames();
			for (int j = 0; j < manifestResourceNames.Length; j++) {
				string resourceName = manifestResourceNames[j];
				if (resourceName.StartsWith(prefix)) {
					string fileName = resourceName.Substring(prefix.Length);
					// FileMode.Create overwrites any existing file with the same name. The file
					// name is the resource name with the prefix removed.
					using (System.IO.Stream stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName))
					using (System.IO.FileStream destination = new System.IO.FileStream(System.IO.Path.Combine(targetDirectory, fileName), System.IO.FileMode.Create)) {
						stream.CopyTo(destination);
					}
				}
			}
		}

		private static string Decode(string text, string key) {
			// The seed is the sum of the first four key characters, wrapped to 16 bits, so the key
			// needs at least four characters.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// Each character is XORed with (seed + 7i) mod 255. With seed 250, index 1 uses
				// 257 mod 255 = 2. XOR undoes itself, so decoding again with the same key restores
				// the input.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static string ReadResourceText(string name) {
			string resourceName = Decode(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¨\u0082\u0080\u009EpOuqkI_f^1&%%=\0\u001F]", "Ò\u009CÓ,\\Á\u008EzÌô") + name;
			using (System.IO.Stream stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName)) {
				// A missing resource is logged and gives an empty string instead of an exception.
				if (stream == null) {
					Logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(Decode("", "\u009Bðôë¬") + resourceName));
					return "";
				}
				using (System.IO.StreamReader streamReader = new System.IO.StreamReader(stream)) {
					return streamReader.ReadToEnd();
				}
			}
		}

		public static bool TryOpen(System.Uri uri, out System.IO.Stream stream, out string contentType) {
            try
            {
                bool result = TryOpenCore(uri, out stream, out contentType);
                if (!result && uri.ToString() != Decode("ÚÔµ\u00AD½¸¼\u0088ÑÝÖqli9jAI\u001DU/$/99L\u0006\u001E\u001B\u001EêèºëÐÆÀÒÌ±¥¶©", ""))
                {
                    Logger.Warning(WelreLio.Diagnostics.Logging.LogMessage.Format(string.Concat(Decode("¶\u0093qgv9NHZ\u0015Z*$5x6\u0008\u0019\u0011\tìèü·éÀÎ\u0093È¤»\u00A0£¯\u0087\u008EÒ\u008Auzjwp\u0004M]K`2<<|", ""), $"{uri}")));
                }
                return result;
            }
            catch (System.Exception ex)
            {
                Logger.Warning(WelreLio.Diagnostics.Logging.LogMessage.Format(string.Concat(Decode("ÉëùÄØÛßÒªë¦«\u0099\u008E\u0080\u0092Üpd2~ES\u000EBY!j#=,\t\u0018\u0006\u0018ç©ããìÀÍÞ\u009A\u009A", ""), $"{uri}", Decode("A\u0019\n", "!0O{K\u0018ßI¦\u0086R¸*¶"), $"{ex}")));
                // The outputs are nulled so that callers always get a plain failure instead of an
                // exception.
                stream = null;
                contentType = null;
                return false;
            }
        }

		private static bool TryOpenCore(System.Uri uri, out System.IO.Stream stream, out string contentType) {
			stream = null;
			contentType = null;
			if (uri.Scheme != Decode("", "g+\u0017'")) {
				return false;
			}
			string resourceName = Decode("¼\u0087\u0093¿wmzt\u000FlJEV0$\"", "\u0008cr\u000B£\u00ADÙY{");
			if (uri.Host == Decode("áøÈÈÝÔ¥", "\u0008\u0011)T\u001C®Ñ ðOÉ²;@\u000Bª")) {
				resourceName += Decode("ÐQhxxMDUe[6#&(\u0002\r\u001C", "äµiúã\u0001\u0081\ti3ñÖ\u009FÉt");
			} else if (uri.Host == Decode("%8\u0005", "Ð7¨¤Ñ)\u0014|<")) {
				resourceName += Decode("", "");
			} else if (uri.Host == Decode("ãûïÇÚ", "ö¡Æ.Q>Eþ|$\u008C{ó\u001B\u0016Õ")) {
				resourceName += Decode("\u008BâÜÎ¤»\u008A²´\u0090\u0084\u0080«d{`coGNA", "º\u0091Å\u0093l");
			} else {
				if (uri.Host == Decode("~vJH", "E._E\u009AQÍï}\u0085ÈG³±")) {
					// The path after the leading slash is URL-decoded and used directly as a file
					// path.
					string filePath = uri.AbsolutePath.Substring(1);
					filePath = System.Net.WebUtility.UrlDecode(filePath);
					if (System.IO.File.Exists(filePath)) {
						contentType = WelreLio.Utilities.MimeTypes.FromFileName(filePath);
						stream = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
						return true;
					}
					return false;
				}
				if (uri.Host == Decode("3'\u000B\r\u001E\u0013â", "\u0081½n©»oÙ#")) {
					// The attachment id is the first path segment. For /42/photo.png the next
					// slash is at index 3, so "42" is parsed. A path with no second slash, or a
					// non-numeric id, throws, and TryOpen reports that as false.
					int slashIndex = uri.AbsolutePath.IndexOf('/', 1);
					int id = int.Parse(uri.AbsolutePath.Substring(1, slashIndex - 1));
					stream = AttachmentStore.OpenStream(id);
					contentType = AttachmentStore.GetContentType(id);
					return true;
				}
				return false;
			}
			// Slashes become dots to follow manifest naming, so /css/site.css appends
			// .css.site.css to the chosen resource folder.
			resourceName += uri.AbsolutePath.Replace('/', '.');
			stream = typeof(EmbeddedResources).Assembly.GetManifestResourceStream(resourceName);
			if (stream != null) {
				contentType = WelreLio.Utilities.MimeTypes.FromFileName(resourceName);
				return true;
			}
			return false;
		}

		private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(Decode("ÙüþàÛÑÞÐë\u0088¶©\u008A\u009C\u0080\u0086Ó@aq\u007FELJRj!)\0<\u0013\u0008\u001B\u0007\u001FæÂôôïÃß", ""));
	}
}
