/*
 * Manages named visual themes stored as package files in a themes folder, each file name carrying
 * the theme name, a separator and a hash of the theme's content. Save captures the current
 * settings and wallpaper, hashes them, and rewrites the package only when that hash gives a new
 * path. Import copies a package in after checking it contains a settings entry, and Apply extracts
 * a package and pushes its settings and wallpaper into the current brain before refreshing views.
 * GetAll scans the folder, removes older same-name duplicates, and drops the default theme when
 * another theme has identical content. Theme identity throughout is the file path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Newtonsoft.Json;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	/// <summary>
	/// A theme is a name plus the package path it lives at; the content hash is parsed out of that
	/// path when the object is built.
	/// </summary>
	public class BrainTheme
	{
		/// <summary>
		/// Because XOR is its own inverse, the same routine turns plain text into scrambled text
		/// and back. It reads the first four characters of key to form the seed.
		/// </summary>
		private static string Unscramble(string scrambled, string key)
		{
			// The sum of the four character codes is cast to char, so it wraps to 16 bits.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = scrambled.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Because ^ binds looser than %, the mask is (seed + i*7) % 255, which stays below
				// 255 and so changes only the low 8 bits. For example, with seed 100 and i = 3 the
				// mask is 121.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 'ÿ');
			}
			return new string(chars);
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public string FilePath
		{
			get
			{
				return this.filePath;
			}
		}

		/// <summary>
		/// The content hash is whatever follows the last separator in the file name without its
		/// extension, or empty when no separator is present. The name is passed in separately
		/// rather than re-derived here.
		/// </summary>
		private BrainTheme(string themeName, string themePath)
		{
			this.name = themeName;
			this.filePath = themePath;
			string fileName = Path.GetFileNameWithoutExtension(themePath);
			int separatorIndex = fileName.LastIndexOf(HashSeparator, StringComparison.Ordinal);
			this.contentHash = ((separatorIndex == -1) ? "" : fileName.Substring(separatorIndex + HashSeparator.Length));
		}

		/// <summary>
		/// Creating the default goes through Create, so it is saved straight away like any new
		/// theme.
		/// </summary>
		public static BrainTheme CreateDefault()
		{
			return BrainTheme.Create(BrainTheme.DefaultThemeName);
		}

		/// <summary>
		/// The initial path is built from the bare name. Save then usually moves the theme to a
		/// path that includes its hash.
		/// </summary>
		public static BrainTheme Create(string themeName)
		{
			BrainTheme result = new BrainTheme(themeName, _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.___x_x_______xxxx__x_x__(themeName));
			result.Save();
			return result;
		}

		/// <summary>
		/// An empty or null name makes this do nothing. Otherwise the content signature is the
		/// wallpaper's byte length plus its leading bytes, followed by the settings JSON. Its hash
		/// decides the target path, so unchanged content leaves the file alone.
		/// </summary>
		public void Save()
		{
			if (string.IsNullOrEmpty(this.name))
			{
				return;
			}
			// Settings are copied field by field from the current brain's settings into a fresh
			// object, so only these four values end up in the theme.
			WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx_x__xx_xxx_x__xx_ themeSettings = new WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx_x__xx_xxx_x__xx_();
			WelreLio._x__x__xx_______xxxxx__x.__x_x_xxx_x_xxxx_x___x brainSettings = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx._x_x_xx_x_xx____________.___xx_x_xxx___xx___x___x;
			themeSettings.FontName = brainSettings._xxx_xx_x__x_x___xx_____;
			themeSettings.MarkdownNotesStyle = brainSettings._xxx_xxx___x_x_xxx_x____;
			themeSettings.ColorDict = brainSettings.______xx_xx__x_x___x__x.___xxxx__x___x_xx_x_xx_;
			themeSettings.WallpaperAlignment = brainSettings._x_x__x_xxx_x_x__x____x;
			string signature = "";
			string wallpaperSource = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx.___x_xxxxx__x___xx_xx_x_(false);
			if (!string.IsNullOrEmpty(wallpaperSource))
			{
				// A configured wallpaper that no longer exists is only logged. The theme is still
				// saved, with an empty wallpaper signature.
				if (File.Exists(wallpaperSource))
				{
					string wallpaperTarget = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.___x_x_x_xxx__xx_xx_x_xx(this.name);
					try
					{
						// A failed copy is logged but does not stop hashing, which still reads the
						// source file rather than the copy.
						File.Copy(wallpaperSource, wallpaperTarget, true);
					}
					catch (Exception ex)
					{
						Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Unscramble("\u007F_Y]*(t/\rI\u0013\u0018\u000Eü¬äûÍÄß×Í¡¹ò\u00AD\u008FÇ", "") + wallpaperTarget + Unscramble("ÅÁÓ", "\u008E[P«H×") + string.Format("{0}", ex), Array.Empty<object>()), 105);
					}
					FileInfo wallpaperInfo = new FileInfo(wallpaperSource);
					// With a 1000-byte wallpaper, ReadFileSignature fails and returns empty, so
					// the signature starts with just "1000".
					signature = wallpaperInfo.Length.ToString() + ReadFileSignature(wallpaperSource, 512);
				}
				else
				{
					Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Unscramble("7\u0006\u0002\u0019\u000Câúôê¿ÀÄØÞâ¯¿¥þÂ", "ñ[ð\"\u0080]ÛÄ/\u0010Ó") + this.name + Unscramble("ûÃ\u009E\u0099\u009Dmb.|o\u0003GXKL/#3z", "^)Úz"), Array.Empty<object>()), 110);
				}
			}
			string json = JsonConvert.SerializeObject(themeSettings);
			signature += json;
			string hash = _____x______xx______xxxx._x__x_xx_____xxxxx____x_(signature).ToString(Unscramble("\u0019", ""));
			string newPath = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.___x_x_______xxxx__x_x__(this.name + BrainTheme.HashSeparator + hash);
			// Identical path means identical hash, so nothing has changed and no rewrite is
			// needed.
			if (this.filePath == newPath)
			{
				return;
			}
			// The settings file is written, the theme folder packaged into the new path, and
			// filePath updated, only when this call on the old path returns true. Otherwise an
			// error is logged and the theme keeps its old path.
			if (WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_x___x__xxx__x_xxxx_x_(this.filePath))
			{
				this.filePath = newPath;
				using (StreamWriter streamWriter = new StreamWriter(_x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._x__xx___x_____xxxx_(this.name), false))
				{
					streamWriter.Write(json);
				}
				string themeFolder = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._x_____x_xxx_xx_xxxx____(this.name);
				// The JSON must be written to the settings path before this call packs the theme
				// folder into the new file.
				WelreLio._x__x_xx___x___xxx__xxx_._x__xx__xxx__x__x_x____x._x__x_xx_x___x_x_x_xxxx_(newPath, themeFolder, null);
				Logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Unscramble("^y}?REQV'iw", "") + this.name + Unscramble("KS\ràû¯åüÒÎÖ\u0097", "u÷ü\u00024."), Array.Empty<object>()), 137);
				WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(_x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.__x_____xx_xx____xxx__xx(), true);
				return;
			}
			Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(Unscramble("²\u0099n z5sUOCOM/91{\u0016\u0001\u0015\u001A\u001B¥«", "\u0001ßõ\u001B!³ \u008E") + this.name + Unscramble("ÊÔ\u0099fipmlC\r@S'i?;:E\n\u001A\u0016ä¨ìùèÈÏ\u0092×¯³î·¹Ã\u008E\u0094\u0094eskq2", "gÊËï\u0094pQ/êo"), Array.Empty<object>()), 142);
		}

		/// <summary>
		/// Returns null when the file is missing, cannot be read as a zip, or lacks the expected
		/// settings entry. Otherwise the file is copied into the themes folder under its own name,
		/// overwriting any file of that name.
		/// </summary>
		public static BrainTheme Import(string sourcePath)
		{
			if (!File.Exists(sourcePath))
			{
				return null;
			}
			bool missingSettings;
			try
			{
				// Only the presence of the entry is checked here. Its contents are not parsed
				// until Apply.
				missingSettings = !System.Linq.Enumerable.Any<ZipEntry>(ZipFile.Read(sourcePath), (ZipEntry entry) => entry.FileName == BrainTheme.Unscramble("x³÷¿", "@\u008D&MË+"));
			}
			catch (Exception ex)
			{
				Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("OcbzN@T\u0017|7-:45\0\n\u001B\u0018¤êæ¹", "") + sourcePath + BrainTheme.Unscramble("", "") + string.Format("{0}", ex), Array.Empty<object>()), 160);
				return null;
			}
			if (missingSettings)
			{
				Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("3ïþîúôÀ\u008BðË¡®\u00A0\u0081´\u0086\u0087\u0094Ö Ia5xB^P\u0016U5\":{\u0004\0\u001C\u0012^ããæôÅ\u0088ÆØ\u009D", "j²\rPn`ö´") + sourcePath, Array.Empty<object>()), 156);
				return null;
			}
			string themeName = BrainTheme.GetNameFromPath(sourcePath);
			// Keeping the source file name means the hash suffix, if any, carries over, so the new
			// theme's content hash comes from the imported name.
			string targetPath = Path.Combine(_x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._xx_x_x_x___x___xxx_x_x(), Path.GetFileName(sourcePath));
			File.Copy(sourcePath, targetPath, true);
			Logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("", "4\\[üY\u0089,ÁáÊ(½P") + themeName + BrainTheme.Unscramble("íñ¯¾\u0095Í\u0095\u009Fg*wjpK\rQC6,\"9?\tL\u0015\u0013íí¯âò\u0084ÿÚÜ\u00AD¢½õº\u008C\u0086\u0095\u009Dr)", "¸v\u0004\u0097¤\u000Bv¢¼\u009DT@´"), Array.Empty<object>()), 168);
			return new BrainTheme(themeName, targetPath);
		}

		/// <summary>
		/// Uses only the first URI and does not check the list itself. CanImport is the guard for
		/// that, and a failed import is silently ignored.
		/// </summary>
		public static void ImportAndApply(ITransferData transferData)
		{
			BrainTheme theme = BrainTheme.Import(transferData.Uris[0].AbsolutePath);
			if (theme != null)
			{
				theme.Apply();
			}
		}

		/// <summary>
		/// True only when exactly one URI is supplied and its path ends in the theme file
		/// extension. Any null along the way yields false.
		/// </summary>
		public static bool CanImport(ITransferData transferData)
		{
			return transferData != null && transferData.Uris != null && System.Linq.Enumerable.Count<Uri>(transferData.Uris) == 1 && Path.GetExtension(transferData.Uris[0].AbsolutePath) == WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_xx_x_x_xxx__xxxxx__x_;
		}

		/// <summary>
		/// Reads count 32-bit integers, so 512 means the first 2048 bytes, and concatenates their
		/// decimal strings. Any failure, including a file shorter than count × 4 bytes, is logged
		/// and yields an empty string.
		/// </summary>
		private static string ReadFileSignature(string path, int count)
		{
			string result;
			try
			{
				BinaryReader binaryReader = new BinaryReader(new FileStream(path, FileMode.Open));
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 0; i < count; i++)
				{
					stringBuilder.Append(binaryReader.ReadInt32().ToString());
				}
				binaryReader.Close();
				result = stringBuilder.ToString();
			}
			catch
			{
				Logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("½gc3o\u0002[UVZe.:4\0\u001A\u0016V\u001Bíç÷¹", "¿Ü\u00A0ÁúÏ\u0012´·z»ù\u0005") + path + BrainTheme.Unscramble("\u008E", ""), Array.Empty<object>()), 196);
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Strips everything from the last separator onward. For "Ocean&lt;separator&gt;3f2a.ext"
		/// this returns "Ocean", and a file with no separator returns its whole base name.
		/// </summary>
		public static string GetNameFromPath(string path)
		{
			string fileName = Path.GetFileNameWithoutExtension(path);
			int separatorIndex = fileName.LastIndexOf(BrainTheme.HashSeparator, StringComparison.Ordinal);
			if (separatorIndex != -1)
			{
				fileName = fileName.Substring(0, separatorIndex);
			}
			return fileName;
		}

		/// <summary>
		/// Extracts the package into the theme's folder, then requires the settings file to exist
		/// and to have a first line. Only that first line is parsed as JSON, so the settings must
		/// be on one line, as Save writes them. Either failure throws.
		/// </summary>
		public void Apply()
		{
			string themeFolder = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._x_____x_xxx_xx_xxxx____(this.name);
			WelreLio._x__x_xx___x___xxx__xxx_._x__xx__xxx__x__x_x____x.__x_x___x_x_x_x_x_xx_x_x(this.filePath, themeFolder, false);
			string settingsPath = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._x__xx___x_____xxxx_(this.name);
			if (!File.Exists(settingsPath))
			{
				throw new Exception(BrainTheme.Unscramble("ûÞØ©®ü\u0095\u008F\u0086\u008A¡\u0094afw#\0IA\u0015V0%?x9\u000F\u0001\u0011[ëçãþúÀ\u008CÇÒ¤èµ¿\u00AD\u0094\u008E\u0096Ùu`j{x\u0004M[U%i", ""));
			}
			string json = "";
			WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx_x__xx_xxx_x__xx_ themeSettings;
			using (StreamReader streamReader = new StreamReader(settingsPath))
			{
				json = streamReader.ReadLine();
				if (json == null)
				{
					throw new Exception(BrainTheme.Unscramble("çÒ¤¥ªø\u0091\u008B\u008A\u0096\u00ADimbs'\u0004HSW`)!!|\u0011\u000F\u0010\u001C_òåñ»ÈÚßÙ\u009E£¥¿¿", "\u00A0o¡\u0002±Y"));
				}
			}
			themeSettings = JsonConvert.DeserializeObject<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx_xx_x__xx_xxx_x__xx_>(json);
			WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x currentBrain = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx;
			List<WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._____x_xxx_x_xxxx_x_x__x> entries = currentBrain._x_xx_xxxx___xxx_xxxx__x().__xxx_x__x_x______xxx_x;
			string wallpaperPath = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.___x_x_x_xxx__xx_xx_x_xx(this.name);
			// A wallpaper stream is passed only when the extracted wallpaper file exists.
			// Otherwise null is passed, and the stream is disposed once the call returns.
			if (File.Exists(wallpaperPath))
			{
				using (FileStream wallpaperStream = File.OpenRead(wallpaperPath))
				{
					currentBrain._x_xxxx___x__xxxx_____(entries, themeSettings, wallpaperStream);
				}
			}
			else
			{
				currentBrain._x_xxxx___x__xxxx_____(entries, themeSettings, null);
			}
			currentBrain._x_x_xx_x_xx____________.___x_x_xxxxx_x_xxx____x();
			// Views are refreshed with caches cleared, but only for brains reachable from the
			// current one; other windows are left alone.
			BrainTheme.RefreshViews(true, false);
			WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx.____xx_xxxx_xx_x___x_xx(_x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx.__x_____xx_xx____xxx__xx(), true);
			Logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("", "$\u009FC¾õ\u009A½Çöµ") + this.name + BrainTheme.Unscramble("", "Õ¯á<sÃ\u001F'$"), Array.Empty<object>()), 243);
		}

		/// <summary>
		/// Logs, then hands the theme's package path to the same call that Save and GetAll use on
		/// outdated files. The object itself is left unchanged.
		/// </summary>
		public void Delete()
		{
			Logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("", "\u0091ç\u0097Íº\n»Õ") + this.name + BrainTheme.Unscramble("\u008D", ""), Array.Empty<object>()), 248);
			WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_x___x__xxx__x_xxxx_x_(this.filePath);
		}

		/// <summary>
		/// Refreshes each brain obtained from the current brain's collection, clearing its cache
		/// first when asked. With refreshOtherWindows, it also walks every tab of every window and
		/// invokes the handler on views whose brain matches the current one on both compared
		/// identifiers.
		/// </summary>
		public static void RefreshViews(bool clearCaches = false, bool refreshOtherWindows = false)
		{
			WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x currentBrain = ___x__xx_x____x___x_xxx_.____x__xx___x__xx_xx_xxx;
			foreach (WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x brain in _x_x__x_xx_xx_xx__xx.__xx_x_xx_x__x__xx__xx_.__x_x_x__x_x__xx__xxx_(currentBrain._x_x_xx_x_xx____________.____x__xx___xxxx_xxxx___))
			{
				if (clearCaches)
				{
					brain.__x_x_xxx___xx___x_xxxx_.__xxxx_xx__x___x_xxxxx_(true);
				}
				brain.__x_x_xxx___xx___x_xxxx_._x_xx_________x_xx_x____();
			}
			if (refreshOtherWindows)
			{
				foreach (___x__xx_x____x___x_xxx_ window in ___x__xx_x____x___x_xxx_._xxxx____x__xxx__xxx___)
				{
					foreach (_x___xx___x__x_xx_xx____ tab in window._x_x____xx_x__x___xxx._xxxx_xxx_xx_x___xxx_._________x__x__x___xxx)
					{
						Widget content = tab.____x____xx___x__x_x_x__;
						if (content is _xxx_x_x___xxxxxx_x___x)
						{
							_xxxx___x__x_xx_xxxxx__x view = (content as _xxx_x_x___xxxxxx_x___x)._x_x__xxx_xxxxx___xxx_xx;
							if (view != null)
							{
								if (view._x_xx_xx_xxx__xxxxx__ != null)
								{
									if (view.____x__x_________x__xx._x_xx______xx_x_x_xxxx_ == currentBrain._x_xx______xx_x_x_xxxx_)
									{
										if (view.____x__x_________x__xx._x_x_xx_x_xx____________.____x__xx___xxxx_xxxx___.____x____xxxxx_xxxxxx_ == currentBrain._x_x_xx_x_xx____________.____x__xx___xxxx_xxxx___.____x____xxxxx_xxxxxx_)
										{
											// Passing null for both arguments invokes the handler
											// as if from code rather than from a real event
											// source.
											view._x_xx_xx_xxx__xxxxx__.__x__xxxx___x_xxx____x(null, null);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Repeats the folder scan until no two files share a theme name. After sorting, such files
		/// sit next to each other, because their paths share the same name prefix.
		/// </summary>
		public static BrainTheme[] GetAll(BrainTheme selectedTheme)
		{
			Logger.__x_x_____xx_xx__x__xxx_(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("ÎõãêÌÂÔ\u009Aµ\u00A0ª»¸\u0097Ë\u009E\u0090r|!83", "ÁÏ;¼"), Array.Empty<object>()), 283);
			string themesFolder = _x_x__x_xx_xx_xx__xx.__xxxxxxx_xx____xx_x_xx._xx_x_x_x___x___xxx_x_x();
			List<string> files = null;
			bool noDuplicates = false;
			while (!noDuplicates)
			{
				files = System.Linq.Enumerable.ToList<string>(Directory.GetFiles(themesFolder, BrainTheme.Unscramble("º", "È\u0013ô¿9\u0002") + WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_xx_x_x_xxx__xxxxx__x_));
				files.Sort();
				noDuplicates = true;
				for (int i = 0; i < files.Count - 1; i++)
				{
					string currentName = BrainTheme.GetNameFromPath(files[i]);
					string nextName = BrainTheme.GetNameFromPath(files[i + 1]);
					if (currentName == nextName)
					{
						Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("", "\u0088_ww\u007Fb6Û") + currentName, Array.Empty<object>()), 298);
						noDuplicates = false;
						FileInfo currentInfo = new FileInfo(files[i]);
						FileInfo nextInfo = new FileInfo(files[i + 1]);
						// The file with the older write time is the one removed. After a success
						// the scan restarts, since the list is now stale. If removal fails, an
						// error is logged and an empty array is returned.
						if (WelreLio._x__x__xx_______xxxxx__x.___xxx_x__xx_xx___x_x_.___xxx_x_xxxxx_xx_x___xx._x_x___x__xxx__x_xxxx_x_((currentInfo.LastWriteTime > nextInfo.LastWriteTime) ? files[i + 1] : files[i]))
						{
							break;
						}
						Logger._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(BrainTheme.Unscramble("ÿ¢¤ö¬ÿ\u0082\u0088\u0098\u009Ewo1|jVA]X#=5w\n\r\t\u001E\u001F¡", "vy.\u009EIW") + currentName, Array.Empty<object>()), 304);
						return new BrainTheme[0];
					}
				}
			}
			List<BrainTheme> themes = new List<BrainTheme>();
			BrainTheme defaultTheme = null;
			for (int j = 0; j < files.Count; j++)
			{
				BrainTheme theme = new BrainTheme(BrainTheme.GetNameFromPath(files[j]), files[j]);
				// With no selection given, the first file in sorted order is marked selected. A
				// given selection is matched by path through the == operator.
				if (selectedTheme == null && j == 0)
				{
					theme.IsSelected = true;
				}
				if (theme == selectedTheme)
				{
					theme.IsSelected = true;
				}
				// The default theme is held back so that it can either be dropped as redundant or
				// placed first.
				if (theme.name == BrainTheme.DefaultThemeName)
				{
					defaultTheme = theme;
					defaultTheme.IsDefault = true;
				}
				else
				{
					themes.Add(theme);
				}
			}
			if (defaultTheme != null)
			{
				foreach (BrainTheme otherTheme in themes)
				{
					// Equal content hashes mean the default holds the same content as a user
					// theme. The default file is deleted, and its selection, if any, moves to that
					// theme.
					if (otherTheme.contentHash == defaultTheme.contentHash)
					{
						if (selectedTheme == defaultTheme)
						{
							otherTheme.IsSelected = true;
						}
						defaultTheme.Delete();
						defaultTheme = null;
						break;
					}
				}
			}
			if (defaultTheme != null)
			{
				themes.Insert(0, defaultTheme);
			}
			return themes.ToArray();
		}

		/// <summary>
		/// Equality is path-based, so two objects for the same package file compare equal even if
		/// built separately.
		/// </summary>
		public override bool Equals(object obj)
		{
			BrainTheme other = obj as BrainTheme;
			return other != null && this.filePath == other.filePath;
		}

		/// <summary>
		/// Casting to object avoids recursing into this operator when testing for null.
		/// </summary>
		public static bool operator ==(BrainTheme left, BrainTheme right)
		{
			bool leftIsNull = (object)left == null;
			bool rightIsNull = (object)right == null;
			return (leftIsNull && rightIsNull) || (!leftIsNull && left.Equals(right));
		}

		public static bool operator !=(BrainTheme left, BrainTheme right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Parses the hash suffix as base-16, so the suffix must be hexadecimal and fit in 32 bits.
		/// </summary>
		public override int GetHashCode()
		{
			return Convert.ToInt32(this.contentHash, 16);
		}

		private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(BrainTheme.Unscramble("ùÜÞ\u0080»±¾°Ë¨\u0096\u0089i}\u007Fg0qDVW$", "Ã-ý¾S"));

		private string name;

		/// <summary>
		/// A translated string, so the default theme's file name follows the UI language.
		/// </summary>
		private static readonly string DefaultThemeName = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(BrainTheme.Unscramble("®\u0098\u0099lhi;^QKXVk.(9>L*\u0005\u0004\nêáÀÿÕÜÆØÚ·", "\u0080h\u001DäÕu\u0011$K*»30^\u0085\"Y"), 0, false);

		/// <summary>
		/// Splits theme names from content hashes in file names. GetNameFromPath and the
		/// constructor both split on its last occurrence.
		/// </summary>
		private static readonly string HashSeparator = BrainTheme.Unscramble("(1.7", "±;WÀ(¯ù$A\u001FÐ");

		private string contentHash;

		private string filePath;

		/// <summary>
		/// Set only by GetAll to mark which listed theme should be shown as chosen.
		/// </summary>
		public bool IsSelected;

		/// <summary>
		/// Set only by GetAll on the theme whose name equals the default theme name.
		/// </summary>
		public bool IsDefault;
	}
}
