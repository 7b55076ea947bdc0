/*
 * Builds a list of file-type entries from the Windows registry under HKEY_CLASSES_ROOT. The
 * listing method walks each top-level key whose name passes a prefix test. It finds the subkeys
 * that hold program values one or two levels down and hands each one to AddAssociations along with
 * the top-level key. AddAssociations looks up the ProgID description, resolves each program value
 * to a path and appends one entry per accepted value, with an icon from the window manager.
 * Failures are logged and skipped rather than thrown.
 */
using System;
using System.Collections.Generic;
using WelreLio.____xxxxx_x_xxx___x__x_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Deployment.Detection {
	class FileTypeAccessor : IFileTypeAccessor {

		static readonly ILogger logger = LogManager.GetLogger(Decode(
			"(ëïÓêþÏÃ\u009Aì«§´¸©\u0096Â²\u008Ar'V~r@xJJ$\t,58\u0017\u0018\u001D\u000B", "¼õÜì\u0092êjùkH}½"));

		/// <summary>
		/// Returns a new list on every call. A registry error on one top-level key is logged and
		/// the scan moves on to the next key, so the result can be partial instead of failing as a
		/// whole.
		/// </summary>
		public List<FileTypeEntry> __x____xx__x_x_x_x_xxxxx() {
			var entries = new List<FileTypeEntry>();

			foreach (var extension in Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames()) {
				try {
					var extensionKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);
					// Only names passing both prefix checks are searched; every other key is
					// closed without reading its subkeys.
					if (extension.StartsWith(Decode("\u009E", "")) &&
						!extension.StartsWith(Decode("3HEY", "}TõU¼\u0084"))) {
						foreach (var subKeyName in extensionKey.GetSubKeyNames()) {
							var subKey = extensionKey.OpenSubKey(subKeyName);
							// A matching subkey is itself the program key; any other subkey is
							// searched one level deeper for a key with the second name.
							if (subKeyName == Decode("\u00199=3\n#\u0011\u000C", "")) {
								AddAssociations(subKey, extensionKey,
									extension, entries);
							}
							else {
								foreach (string innerKeyName in subKey.GetSubKeyNames()) {
									var innerKey = subKey.OpenSubKey(innerKeyName);
									if (innerKeyName == Decode("", "\u001Eh4,\u0006\nëO\u0002-\nG¯3¥àÁ\u0097")) {
										AddAssociations(innerKey, extensionKey,
											extension, entries);
									}

									// Each opened key is closed once its own subkeys are done,
									// inner keys before outer ones.
									innerKey.Close();
								}
							}

							subKey.Close();
						}
					}

					extensionKey.Close();
				}
				catch (Exception ex) {
					logger.__xx_xx_xxxxxx_x_____xxx(MessageFormatter.FormatMessage(ex.Message), 50);
				}
			}

			return entries;
		}

		/// <summary>
		/// Compared exactly, since a HashSet&lt;string&gt; built without a comparer is
		/// case-sensitive; AddAssociations skips these before any registry read.
		/// </summary>
		static readonly HashSet<string> ignoredExtensions = new HashSet<string> {
			Decode("ü»\u008D\u0097", "J\u0012È\u00AD\u0089d¸À"), Decode("x7\n\u001F", ""),
			Decode("\rFXZM'?-v\u000F\u001A", "RÚ÷ý\u0004\u0083"), Decode(".jctl", "\u008EÅIbr\u0016")
		};

		/// <summary>
		/// programsKey supplies the value names to resolve, extensionKey supplies the ProgID in its
		/// default value, and matches are appended to entries.
		/// </summary>
		public static void AddAssociations(Microsoft.Win32.RegistryKey programsKey,
			Microsoft.Win32.RegistryKey extensionKey, string extension,
			List<FileTypeEntry> entries) {

			if (ignoredExtensions.Contains(extension)) {
				return;
			}

			// GetValue with an empty name reads the key's default value; an extension with no
			// ProgID adds nothing.
			var progId = (string) extensionKey.GetValue("");
			if (progId == null) {
				return;
			}

			string description = null;
			try {
				var progIdKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(progId);
				if (progIdKey != null) {
					description = (string) progIdKey.GetValue("");
				}

				// Without a description on the ProgID key, no entries are added even if program
				// values exist.
				if (description != null) {
					foreach (var valueName in programsKey.GetValueNames()) {
						var programPath = (string) null;
						bool isValid = true;
						// Values matching this first name are accepted as they are, so their entry
						// carries a null programPath.
						if (string.Equals(valueName, Decode("ãÁ×®\u008F¹»»", ""),
							System.StringComparison.OrdinalIgnoreCase)) {
						}
						else if (string.Equals(valueName, Decode("-\u001B\u0015åÉïøù", "t\u000Fts;Fi\u0089F5"),
							System.StringComparison.OrdinalIgnoreCase)) {
							var programName = (string) programsKey.GetValue(valueName);
							// The program name is tried in three places in turn: a folder under
							// the directory held in an environment variable, a folder under the
							// system directory, and finally the name as written. For example,
							// app.exe found only in the system-directory folder ends with that
							// full path. If it exists nowhere, the value is dropped. Path.Combine
							// returns programName alone when it is rooted.
							programPath = System.IO.Path.Combine(
								System.IO.Path.Combine(
									System.Environment.GetEnvironmentVariable(Decode("", "\u00AD8#D")),
									Decode("KWcaxu\u0007\u001E", "òj}=-ò\u0093?\u0096\u000C")), programName);
							if (!System.IO.File.Exists(programPath)) {
								programPath = System.IO.Path.Combine(
									System.IO.Path.Combine(System.Environment.SystemDirectory, Decode("fc}|HOsED7?74\u0010\u0015\u0001\u0013\u0015ïïÍÌúËÝØÚ¶¬£", "S\u008Czª<\u0083±¼#C(")),
									programName);
								if (!System.IO.File.Exists(programPath)) {
									programPath = programName;
									if (!System.IO.File.Exists(programPath))
										isValid = false;
								}
							}
						}
						else {
							// Value names matching neither check are skipped.
							isValid = false;
						}

						if (isValid) {
							// One entry is added per accepted value name, so one extension can
							// yield several entries sharing its description and icon.
							var icon = AppEnvironment.WindowManager._xxxxx____xx_x__x_xxx_xx(extension, default(int?));
							entries.Add(new FileTypeEntry(extension, description, icon, programPath));
						}
					}
				}
			}
			catch (Exception ex) {
				// A failure here abandons the remaining values for this extension; entries added
				// before it stay in the list.
				logger.__xx_xx_xxxxxx_x_____xxx(MessageFormatter.FormatMessage(ex.Message + Decode("%0", "þã1ôo?a") + ex.StackTrace), 105);
			}
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, and character i is XORed with
		/// (seed + 7i) % 255, since % binds tighter than ^. For key codes 1, 2, 3 and 4 the seed is
		/// 10, so the masks run 10, 17, 24 and so on. The mask is below 255, so only each
		/// character's low byte changes, and applying it twice returns the input.
		/// </summary>
		static string Decode(string text, string key) {
			char seed = (char) (key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
			}

			return new string(chars);
		}
	}
}
