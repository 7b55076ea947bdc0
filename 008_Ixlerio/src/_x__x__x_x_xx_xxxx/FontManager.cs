/*
 * FontManager is a process-wide catalogue of SkiaSharp typefaces, built once from font resources
 * embedded in the assembly and from per-family folders under a fonts directory on disk. Lookups go
 * through MatchTypeface, which scores every loaded typeface against a requested family, weight,
 * width and slant and caches the winner per request. When a family is unknown, EnsureFamily
 * fetches a whole family archive, and MatchTypeface with allowDownload set loads or fetches a
 * single font file. Both download callbacks raise FontDownloaded so callers can retry their
 * lookups. Shared collections are guarded by loadLock, downloadLock and a lock on matchCache
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

using SkiaSharp;

using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace Ixlerio._x__x__x_x_xx_xxxx
{
	public class FontManager
	{
		public event EventHandler<____xxx_______xx_xx_xx_> FontDownloaded;

		/// <summary>
		/// The constructor is private, so only the static Instance exists. Embedded fonts load
		/// before downloaded ones because LoadDownloadedFonts skips folders whose names match a
		/// family that is already known. An embedded family therefore wins over a downloaded folder
		/// with the same name. Logger and EmbeddedPrefix are declared above Instance, so their
		/// static initializers run first and are ready when this constructor uses them.
		/// </summary>
		private FontManager()
		{
			this.defaultTypeface = SKTypeface.CreateDefault();
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			this.LoadEmbeddedFonts();
			this.LoadDownloadedFonts();
			FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("¤¹\u0082ø|õ$", "¤¹\u0082ø|õ$") + this.typefaces.Count.ToString() + FontManager.DecodeString("¤íý÷ÔÔ\u008EÜÒã", "") + stopwatch.ElapsedMilliseconds.ToString(), new object[0]), 51);
		}

		/// <summary>
		/// Each embedded font records the typeface's own FamilyName, both in familyNames and in
		/// embeddedFamilyNames. Its path entry is the resource name with EmbeddedPrefix in front,
		/// so GetTypefacePath can tell it apart from a file path.
		/// </summary>
		private void LoadEmbeddedFonts()
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string[] manifestResourceNames = executingAssembly.GetManifestResourceNames();
			lock (this.loadLock)
			{
				foreach (string resourceName in manifestResourceNames)
				{
					// A resource counts as a font only if its name ends with one of two decoded
					// suffixes, compared without regard to case.
					bool isFontFile = resourceName.EndsWith(FontManager.DecodeString("\u0088ÙÀÝ", ""), StringComparison.InvariantCultureIgnoreCase) || resourceName.EndsWith(FontManager.DecodeString("\u0095\u00AD½¶", "\u0098}àÄDê´dÃ"), StringComparison.InvariantCultureIgnoreCase);
					if (isFontFile)
					{
						// Index 0 selects the first face in the resource stream.
						SKTypeface typeface = SKTypeface.FromStream(executingAssembly.GetManifestResourceStream(resourceName), 0);
						this.typefaces.Add(typeface);
						this.familyNames.Add(typeface.FamilyName);
						this.embeddedFamilyNames.Add(typeface.FamilyName);
						this.typefacePaths.Add(typeface, FontManager.EmbeddedPrefix + resourceName);
						FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(new string[]
						{
							FontManager.DecodeString("øÔ£\u00ADµ³þ", "»\\!{eU\u0098"),
							resourceName,
							FontManager.DecodeString("BDPU", "Ñ»°$¤\u0011"),
							typeface.FamilyName,
							FontManager.DecodeString("", ".¨\u00A0N5\u0092L\t\u0093"),
							typeface.FontWeight.ToString(),
							FontManager.DecodeString("\u0088üÚÜª¿è", "ÄÑDÍ\u0012ïÜ\u0004"),
							typeface.FontSlant.ToString(),
							FontManager.DecodeString("\u0011oV\"9<a", "äu·\u001F\u00AD.XZ\r"),
							typeface.FontWidth.ToString()
						}), new object[0]), 66);
					}
				}
			}
		}

		/// <summary>
		/// This returns the assembly holding this class, whose manifest resources are the ones
		/// LoadEmbeddedFonts scans.
		/// </summary>
		public static Assembly GetAssembly()
		{
			return Assembly.GetExecutingAssembly();
		}

		/// <summary>
		/// This runs at startup and again after each family archive is extracted. It adds only
		/// folders that are not yet represented, so repeated runs do not duplicate typefaces.
		/// Nothing happens when the fonts directory is missing.
		/// </summary>
		private void LoadDownloadedFonts()
		{
			bool noFontsDirectory = !Directory.Exists(___x_xxx__x__x_xx_x___x.__xxx__xxxxxx__xxxxxxxx);
			if (!noFontsDirectory)
			{
				lock (this.loadLock)
				{
					foreach (string directoryPath in Directory.EnumerateDirectories(___x_xxx__x__x_xx_x___x.__xxx__xxxxxx__xxxxxxxx))
					{
						string directoryName = Path.GetFileName(directoryPath);
						// One folder name, set by a decoded constant, is always skipped. Folders
						// are also skipped when ToSafeName of an already known family equals the
						// folder name. FamilyNames is a snapshot array, so families added during
						// this loop do not affect the check.
						bool isNewFamily = directoryName != FontManager.DecodeString("N%&\"5\u0005\u0014", ")ªG\"!Ýç|\u009A\u001Aï") && !Enumerable.Any<string>(this.FamilyNames, (string familyName) => FontManager.ToSafeName(familyName) == directoryName);
						if (isNewFamily)
						{
							foreach (string filePath in Directory.EnumerateFiles(directoryPath))
							{
								bool isFontFile = filePath.EndsWith(FontManager.DecodeString("ß\u008Cta", "\u0015B÷¢\r -ò+"), StringComparison.InvariantCultureIgnoreCase) || filePath.EndsWith(FontManager.DecodeString("\u0083ÛÏ¤", ""), StringComparison.InvariantCultureIgnoreCase);
								if (isFontFile)
								{
									// The family name comes from the folder, not from the font
									// file. FromSafeName maps "Open_Sans" back to "Open Sans", and
									// all typefaces in the folder are registered under that name.
									string familyName = FontManager.FromSafeName(directoryName);
									SKTypeface typeface = SKTypeface.FromStream(File.Open(filePath, FileMode.Open, FileAccess.Read), 0);
									this.typefaces.Add(typeface);
									this.familyNames.Add(familyName);
									this.typefacePaths.Add(typeface, Path.GetFullPath(filePath));
									FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(new string[]
									{
										FontManager.DecodeString("", "\u008BÇa\u0011éÅ`"),
										Path.GetFullPath(filePath),
										FontManager.DecodeString("ÃÇÑÚ", "\u0098I¶K4ó%ÉÖ"),
										familyName,
										FontManager.DecodeString("en\u00029\n\r\u0019\u000CE", "åçØ\u00A0Ìkº"),
										typeface.FontWeight.ToString(),
										FontManager.DecodeString("", "ÁÀ\u0003V4"),
										typeface.FontSlant.ToString(),
										FontManager.DecodeString("&Z}\u007FVA\n", "Âúè_\u0003¡§¡GÒv\u0013m"),
										typeface.FontWidth.ToString()
									}), new object[0]), 102);
									// If the font's real family name would not produce this folder
									// name, a warning is logged, but the typeface stays registered
									// under the folder-derived name.
									bool nameMismatch = FontManager.ToSafeName(familyName) != directoryName;
									if (nameMismatch)
									{
										FontManager.Logger._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString(";ëåæ¹ÆÆÃÜÐºê¿¹²\u0083Í\u0099\u0092pgpl|N\rCR6!p$?\u0003\t=\u001Bìí¯ðòÖ\u008B", "") + familyName + FontManager.DecodeString("F@T", "¹1¢Ø\u0015=ëiò") + Path.GetFullPath(filePath) + FontManager.DecodeString("\u0008", "±%¼\u0092x¿"), new object[0]), 104);
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each char of value is XORed with ((c + i*7) % 255), where c is the sum of the first four
		/// key chars. For example, if those four chars sum to 300, index 0 uses mask 45 and index 1
		/// uses mask 52. Applying the same key twice restores the input.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= (char)(((int)c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// Each char outside ASCII a–z, A–Z and 0–9 becomes '_', so "Open Sans" becomes
		/// "Open_Sans". Accented letters also turn into '_'. Different names can therefore collide,
		/// such as "A-B" and "A B".
		/// </summary>
		public static string ToSafeName(string name)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string text = name;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				bool isAlphanumeric = (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9');
				if (isAlphanumeric)
				{
					stringBuilder.Append(c);
				}
				else
				{
					stringBuilder.Append('_');
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// This is lossy: "Foo-Bar" becomes "Foo_Bar" through ToSafeName, then "Foo Bar" here, not
		/// the original name.
		/// </summary>
		public static string FromSafeName(string safeName)
		{
			return safeName.Replace('_', ' ');
		}

		/// <summary>
		/// Adding the family to downloadingFamilies first makes IsKnownFamily return true at once,
		/// so EnsureFamily will not start a second download. The archive goes into a folder named
		/// by ToSafeName under the fonts directory.
		/// </summary>
		private void DownloadFontFamily(string familyName)
		{
			this.downloadingFamilies.Add(familyName);
			string safeName = FontManager.ToSafeName(familyName);
			string archiveName = safeName + FontManager.DecodeString("?bvV", "¦ëk\u0013îÌZ\u0005Ùj,");
			string url = ___x_xxx__x__x_xx_x___x.___xxxx__x__x_xxx_x__x + archiveName;
			FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("", "\u000F¡FÁ") + familyName + FontManager.DecodeString("î³®\u008C\u0087Ñ", "T,$*hè6¿!=\u008F¥w") + url, new object[0]), 145);
			string dirPath = Path.Combine(___x_xxx__x__x_xx_x___x.__xxx__xxxxxx__xxxxxxxx, safeName);
			string archivePath = Path.Combine(dirPath, archiveName);
			___xx_xx__xxx____xx_x_x._xx_xx_xxxxx__x___x_x_xx(url, false, archivePath, delegate ()
			{
				// Inside the delegate handed over with the URL, the archive is extracted into
				// dirPath and then deleted. LoadDownloadedFonts then registers the new folder. The
				// family leaves downloadingFamilies only after that, so IsKnownFamily stays true
				// the whole time. The event argument is false here and true for single-file
				// downloads.
				FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("ìÀÁÓ¨¤³½À\u0088\u0088Õ", "i«k(~¦äE§Z\u009B¹?") + familyName + FontManager.DecodeString("", "91?¨ÈõÏ"), new object[0]), 149);
				_xx_x_x__x_xxxx_xxxx__x_.__x____xxxxxxxx_xx__xx__(archivePath, dirPath, false);
				FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("ÙÛÞÃÙÜ²¨°û", "Ï¡|®.óÄ\u0087¼") + familyName + FontManager.DecodeString("b=?w", "Z.ù¿Ãq\u0012½W ä\u0007O,\\T") + Path.GetFullPath(dirPath), new object[0]), 152);
				File.Delete(archivePath);
				this.LoadDownloadedFonts();
				this.downloadingFamilies.Remove(familyName);
				_xx_x_xx___xxxx__x___xx_.__xxx___x_xxxxxx_____._xxx_x_xxx_xx____x___();
				bool hasListeners = this.FontDownloaded != null;
				if (hasListeners)
				{
					this.FontDownloaded(this, new ____xxx_______xx_xx_xx_(false));
				}
			});
		}

		/// <summary>
		/// Single downloaded font files sit together in one decoded subfolder of the fonts
		/// directory, each named by the safe family name plus a decoded suffix.
		/// </summary>
		private static string GetFontFilePath(string familyName)
		{
			string safeName = FontManager.ToSafeName(familyName);
			return Path.Combine(Path.Combine(___x_xxx__x__x_xx_x___x.__xxx__xxxxxx__xxxxxxxx, FontManager.DecodeString("k~K]X^1", "¬<,\u0003Î¡&ë")), safeName + FontManager.DecodeString("n3:3", "Î^PÂr\u0003\u0081"));
		}

		/// <summary>
		/// This is tracked by safe name in downloadingFontFiles, so IsFontFileDownloading can stop
		/// duplicate requests from MatchTypeface. The file goes to GetFontFilePath, and the
		/// callback only clears the marker and raises FontDownloaded(true). It does not register
		/// the file. MatchTypeface loads it lazily on a later call.
		/// </summary>
		private void DownloadFontFile(string familyName)
		{
			string safeName = FontManager.ToSafeName(familyName);
			this.downloadingFontFiles.Add(safeName);
			string url = ___x_xxx__x__x_xx_x___x.___xxxx__x__x_xxx_x__x + safeName + FontManager.DecodeString("ä", "") + _xxx__x__x_x_xxxx__xxx_x._x__x_xx_xxxx_xx________;
			FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("", "\u0013Â^o\u000B²") + familyName + FontManager.DecodeString("\u0080ÁÜÚÑã", "Í\u0093nÐé¨y\u0018¥cQ9") + url, new object[0]), 171);
			string filePath = FontManager.GetFontFilePath(familyName);
			___xx_xx__xxx____xx_x_x._xx_xx_xxxxx__x___x_x_xx(url, false, filePath, delegate ()
			{
				FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("\u00148)\u000B\0\u001C\u001Bå¨ü÷ðÔÇ×\u0099¯¡î", "") + familyName + FontManager.DecodeString("=GD_I,\":0", "cM\u008Aá±A[¾\u0092¡"), new object[0]), 175);
				this.downloadingFontFiles.Remove(safeName);
				_xx_x_xx___xxxx__x___xx_.__xxx___x_xxxxxx_____._xxx_x_xxx_xx____x___();
				bool hasListeners = this.FontDownloaded != null;
				if (hasListeners)
				{
					this.FontDownloaded(this, new ____xxx_______xx_xx_xx_(true));
				}
			});
		}

		/// <summary>
		/// A null name counts as known. Families still being downloaded also count, which keeps
		/// EnsureFamily from re-requesting them.
		/// </summary>
		public static bool IsKnownFamily(string familyName)
		{
			return familyName == null || FontManager.Instance.familyNames.Contains(familyName) || FontManager.Instance.downloadingFamilies.Contains(familyName);
		}

		/// <summary>
		/// Only embedded family names appear here, sorted with the default string comparer.
		/// </summary>
		public static string[] GetEmbeddedFamilyNames()
		{
			List<string> list = Enumerable.ToList<string>(FontManager.Instance.embeddedFamilyNames);
			list.Sort();
			return list.ToArray();
		}

		public static string[] GetFamilyNames()
		{
			List<string> list = Enumerable.ToList<string>(FontManager.Instance.familyNames);
			list.Sort();
			return list.ToArray();
		}

		private static bool IsFontFileDownloading(string familyName)
		{
			string value = FontManager.ToSafeName(familyName);
			return FontManager.Instance.downloadingFontFiles.Contains(value);
		}

		/// <summary>
		/// A zero-length file is treated as absent, so it is fetched again instead of loaded.
		/// </summary>
		private static bool FontFileExists(string familyName)
		{
			string path = FontManager.GetFontFilePath(familyName);
			return File.Exists(path) && new FileInfo(path).Length > 0L;
		}

		/// <summary>
		/// This downloads the full family archive only when the name is neither registered nor
		/// already in flight.
		/// </summary>
		internal static void EnsureFamily(string familyName)
		{
			if (FontManager.IsKnownFamily(familyName))
			{
				return;
			}
			FontManager.Instance.DownloadFontFamily(familyName);
		}

		/// <summary>
		/// Results are cached by a key built from every argument, allowDownload included. A
		/// typeface found through loadedFontFiles is returned before the cache is written. Code in
		/// this class only adds cache entries, so a cached fallback stays for that key.
		/// </summary>
		private SKTypeface MatchTypeface(string familyName, int weight, int width, SKFontStyleSlant slant, bool allowDownload)
		{
			if (string.IsNullOrEmpty(familyName))
			{
				return this.defaultTypeface;
			}
			string key = string.Concat(new string[]
			{
				familyName,
				FontManager.DecodeString("¼", "æ¡Ø\u0082õdØ"),
				weight.ToString(),
				FontManager.DecodeString("\u000C", "¦B«¾Xà»\u0005Ü"),
				width.ToString(),
				FontManager.DecodeString("\u009C", ""),
				slant.ToString(),
				FontManager.DecodeString("Å", "Sú\u009F¬\u009D¸,eÛ"),
				allowDownload.ToString()
			});
			lock (this.matchCache)
			{
				if (this.matchCache.ContainsKey(key))
				{
					return this.matchCache[key];
				}
			}
			// This branch is only for families that are neither registered nor downloading. It
			// returns a loaded single-file typeface if one exists, or loads it from disk.
			// Otherwise it starts a file download and falls back to scoring. downloadLock makes
			// the check and the start of a download one atomic step.
			if (allowDownload)
			{
				lock (this.downloadLock)
				{
					if (!FontManager.IsKnownFamily(familyName))
					{
						if (this.loadedFontFiles.ContainsKey(familyName))
						{
							return this.loadedFontFiles[familyName];
						}
						if (FontManager.FontFileExists(familyName))
						{
							string filePath = FontManager.GetFontFilePath(familyName);
							try
							{
								// A null result only logs an error and falls through to scoring.
								// An IOException is caught and handled the same way.
								SKTypeface loaded = SKTypeface.FromStream(File.Open(filePath, FileMode.Open, FileAccess.Read), 0);
								if (loaded == null)
								{
									FontManager.Logger._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("¼c`|rz\u0005X\\\u001A-'.2}\u0010\u0012\u0002\u001Cææíð¼ÅØÞÕ\u009F\u00A0¤¸¾Â", "?Ë!Îl<mm\u0085õ") + filePath + FontManager.DecodeString("Z", "\u009F2MUµb\u009B"), new object[0]), 241);
								}
								else
								{
									FontManager.Logger._xx_xxx_xxx__x__xx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(string.Concat(new string[]
									{
										FontManager.DecodeString("", "ñ»÷\u009A\u0080"),
										loaded.FamilyName,
										FontManager.DecodeString("\u000C\u0015k&#60+\\", "h@Î¶_Î»ã®¶<îÃ\u0003`"),
										loaded.FontWeight.ToString(),
										FontManager.DecodeString("5OOK_L\u0005", "v\u001FÓ«Ã\u001A"),
										loaded.FontSlant.ToString(),
										FontManager.DecodeString("¯ÁôÀßÚ\u0083", " r$Ø\u0092uÍ!sÒÅ7'ü"),
										loaded.FontWidth.ToString()
									}), new object[0]), 244);
									// Loaded files are cached per family name and returned for
									// every weight, width and slant. They are never added to
									// typefaces or typefacePaths.
									this.loadedFontFiles[familyName] = loaded;
									return loaded;
								}
							}
							catch (IOException)
							{
								FontManager.Logger._xx_x___xx__xxx____x(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(FontManager.DecodeString("", "àW0@äOJ°F") + filePath + FontManager.DecodeString("", "MN6Oô"), new object[0]), 249);
							}
						}
						else if (!FontManager.IsFontFileDownloading(familyName))
						{
							FontManager.Instance.DownloadFontFile(familyName);
						}
					}
				}
			}
			// The lowest score wins, and ties keep the earlier typeface, so embedded fonts win
			// ties. Family mismatch costs 100, which outweighs any likely style difference.
			SKTypeface best = this.defaultTypeface;
			float bestScore = -1f;
			foreach (SKTypeface candidate in this.typefaces)
			{
				float familyScore = (candidate.FamilyName == familyName) ? 0f : 1f;
				float weightScore = Math.Abs(candidate.FontWeight - weight) / 800f;
				bool isHeavier = candidate.FontWeight > weight;
				if (isHeavier)
				{
					// Taking 0.001 off prefers the heavier face when distances tie. For a request
					// of 500, weight 600 scores 0.124 and weight 400 scores 0.125.
					weightScore -= 0.001f;
				}
				float widthScore = (float)Math.Abs(candidate.FontWidth - width) / 8f;
				float slantScore = 0f;
				bool slantDiffers = candidate.FontSlant != slant;
				if (slantDiffers)
				{
					// Italic against oblique costs only 0.01, while either of them against upright
					// costs 1. Weighted by 20, that adds 0.2 or 20.
					bool eitherUpright = slant == SKFontStyleSlant.Upright || candidate.FontSlant == SKFontStyleSlant.Upright;
					if (eitherUpright)
					{
						slantScore = 1f;
					}
					else
					{
						slantScore = 0.01f;
					}
				}
				// Example: a request for weight 400, width 5, upright, against a same-family
				// italic at weight 700, width 5. The score is 0 + 0.374×10 + 0 + 1×20 = 23.74. A
				// different-family upright face at 400/5 scores 100, so the italic is chosen.
				float score = familyScore * 100f + weightScore * 10f + widthScore * 20f + slantScore * 20f;
				bool isBetter = bestScore == -1f || bestScore > score;
				if (isBetter)
				{
					bestScore = score;
					best = candidate;
				}
			}
			lock (this.matchCache)
			{
				this.matchCache[key] = best;
			}
			return best;
		}

		/// <summary>
		/// This returns a copy, so callers can enumerate it while familyNames changes.
		/// </summary>
		internal string[] FamilyNames
		{
			get
			{
				return this.familyNames.ToArray<string>();
			}
		}

		public static bool HasFamily(string familyName)
		{
			return FontManager.Instance.familyNames.Contains(familyName);
		}

		internal static SKTypeface GetTypeface(string familyName, int weight, int width, SKFontStyleSlant slant, bool allowDownload)
		{
			return FontManager.Instance.MatchTypeface(familyName, weight, width, slant, allowDownload);
		}

		/// <summary>
		/// For embedded matches the prefix is stripped and isEmbedded is set, which leaves the
		/// resource name. Typefaces without a recorded path return null with isEmbedded false. That
		/// covers the default typeface and ones from loadedFontFiles.
		/// </summary>
		public static string GetTypefacePath(string familyName, int weight, int width, SKFontStyleSlant slant, bool allowDownload, out bool isEmbedded)
		{
			SKTypeface key = FontManager.Instance.MatchTypeface(familyName, weight, width, slant, allowDownload);
			bool hasPath = FontManager.Instance.typefacePaths.ContainsKey(key);
			string result;
			if (hasPath)
			{
				string path = FontManager.Instance.typefacePaths[key];
				bool embedded = path.StartsWith(FontManager.EmbeddedPrefix);
				if (embedded)
				{
					isEmbedded = true;
					path = path.Substring(FontManager.EmbeddedPrefix.Length);
				}
				else
				{
					isEmbedded = false;
				}
				result = path;
			}
			else
			{
				isEmbedded = false;
				result = null;
			}
			return result;
		}

		private static readonly ILogger Logger = _xxxxxxxxxx_xx_x___xxx_x.GetLogger(FontManager.DecodeString(".\t\t\u001B¯Üöæø\u008AÿËÉ¥¡¯¶¹°\u009E\u009E\u008Aa`k", "Ó\u0085j¡\r\u00823ïn"));

		private static readonly string EmbeddedPrefix = FontManager.DecodeString("÷éà\u00A0", "");

		internal static readonly FontManager Instance = new FontManager();

		/// <summary>
		/// SKTypeface.CreateDefault() is returned for empty family names, and it is the fallback
		/// when typefaces is empty.
		/// </summary>
		private SKTypeface defaultTypeface;

		/// <summary>
		/// These are the candidates scored by MatchTypeface, in load order with embedded fonts
		/// first.
		/// </summary>
		private List<SKTypeface> typefaces = new List<SKTypeface>();

		/// <summary>
		/// These are the registered family names. For downloaded fonts the name comes from the
		/// folder, not from the typeface.
		/// </summary>
		private HashSet<string> familyNames = new HashSet<string>();

		private HashSet<string> embeddedFamilyNames = new HashSet<string>();

		/// <summary>
		/// This maps an unregistered family name to the typeface loaded from its single downloaded
		/// file.
		/// </summary>
		private Dictionary<string, SKTypeface> loadedFontFiles = new Dictionary<string, SKTypeface>();

		/// <summary>
		/// These are family names whose archive download has started and not yet finished loading.
		/// </summary>
		private HashSet<string> downloadingFamilies = new HashSet<string>();

		/// <summary>
		/// These are safe names of single font files currently being fetched.
		/// </summary>
		private HashSet<string> downloadingFontFiles = new HashSet<string>();

		/// <summary>
		/// This maps a typeface to its full file path, or to EmbeddedPrefix plus the resource name.
		/// </summary>
		private Dictionary<SKTypeface, string> typefacePaths = new Dictionary<SKTypeface, string>();

		/// <summary>
		/// loadLock serializes the two loading passes, since LoadDownloadedFonts can run again from
		/// a download callback.
		/// </summary>
		private object loadLock = new object();

		/// <summary>
		/// downloadLock guards the unknown-family branch of MatchTypeface, including
		/// loadedFontFiles.
		/// </summary>
		private object downloadLock = new object();

		/// <summary>
		/// matchCache is keyed by family, weight, width, slant and allowDownload joined by decoded
		/// separators. It is locked on itself for each read and write.
		/// </summary>
		private Dictionary<string, SKTypeface> matchCache = new Dictionary<string, SKTypeface>();
	}
}
