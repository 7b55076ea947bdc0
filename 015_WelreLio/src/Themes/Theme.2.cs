/*
 * Manages named themes kept as zip archives whose file names end in a content hash after a
 * separator. Refresh takes a snapshot of the active brain's default theme settings and wallpaper
 * and hashes it. When the hash changes, it deletes the old archive, writes the preferences JSON
 * and compresses the theme directory into a newly named archive. Import checks a zip and copies it
 * into the user theme folder, and Apply extracts an archive and loads its preferences and
 * background into the active brain. GetInstalled lists archives, removes older same-named
 * duplicates, and drops a basic theme whose hash matches another theme.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using WelreLio.Model;
using WelreLio.Util;
using WelreLio.Util.Logging;
using WelreLio.XwtOverwrites;
using Xwt;

namespace WelreLio.Themes
{
	public class Theme
	{
		private static readonly ILogger logger = LogManager.GetLogger("");
		/// <summary>
		/// Resolved once from localization; GetInstalled compares theme names against it to single
		/// out the basic theme.
		/// </summary>
		private static readonly string BasicThemeName = Localization.GetText(KzStrs.BackToBasicTheme, 0, false);

		/// <summary>
		/// Set only by GetInstalled: on the theme equal to the current one, or on the first listed
		/// theme when no current theme is given.
		/// </summary>
		public bool CanDelete;
		public bool IsBasic;
		public string Folder { get { return this.folder; } }
		public string Name { get { return this.name; } }


		private Theme(string name, string folder)
		{
			this.name = name;
			this.folder = folder;

			// The hash is the text after the last separator in the file name without extension,
			// e.g. "Dark}}{{1A2B.zip" gives "1A2B"; with no separator it is empty.
			var fileName = Path.GetFileNameWithoutExtension(folder);
			int sepIndex = fileName.LastIndexOf(SepHash, StringComparison.Ordinal);
			this.hash = sepIndex == -1 ? "" : fileName.Substring(sepIndex + SepHash.Length);
		}


		public static Theme GetBasicTheme()
		{
			return GetTheme(BasicThemeName);
		}


		public static Theme GetTheme(string resName)
		{
			// The folder first comes from the plain name without a hash; Refresh then derives the
			// hashed archive path.
			var ret = new Theme(resName, KzPaths.GetThemeFolder(resName));
			ret.Refresh();
			return ret;
		}


		public void Refresh()
		{
			if(string.IsNullOrEmpty(name))
			{
				return;
			}

			// Only font, notes style, colors and wallpaper alignment are copied, so the hash and
			// the stored JSON reflect just these fields.
			var tr = new WelreLio.XwtOverwrites.ValviDexPreferences();
			var pre = MainWindow.ActiveBrain.Settings.DefaultTheme;
			tr.FontName = pre.FontName;
			tr.MarkdownNotesStyle = pre.MarkdownNotesStyle;
			tr.ColorDict = pre.Colors.ColorDict;
			tr.WallpaperAlignment = pre.WallpaperAlignment;

			string wallpaper = "";
			string wallpaperPath = MainWindow.ActiveBrain.WallpaperForCurrentScreenMode(false);
			if(!string.IsNullOrEmpty(wallpaperPath))
			{
				if(File.Exists(wallpaperPath))
				{
					string wallpaperFile = KzPaths.GetThemeToFile(name);
					try
					{
						// A failed copy is only logged; hashing still goes on with the source
						// wallpaper.
						File.Copy(wallpaperPath, wallpaperFile, true);
					}
					catch(Exception e)
					{
						logger.e(LogText.Format(KzStrs.CouldntCopy + wallpaperFile + KzStrs.IntoTheme + $"{e}"));
					}

					var fileInfo = new FileInfo(wallpaperPath);
					// The wallpaper adds its byte length plus a token of its first 512 Int32
					// values (2048 bytes); a shorter file makes the token empty, so only the
					// length counts.
					wallpaper += fileInfo.Length + GetFileToken(wallpaperPath, 512);
				}
				else
				{
					logger.w(LogText.Format(KzStrs.TheBackgroundFile + name + KzStrs._DoesNotExist));
				}
			}

			var trAsStr = JsonConvert.SerializeObject(tr);
			wallpaper += trAsStr;

			var newHash = Hash.Get(wallpaper).ToString("X");
			var newFolder = KzPaths.GetThemeFolder(name + SepHash + newHash);
			// If deleting the old archive fails, the folder is kept and nothing is written. The
			// JSON is written before compressing so the new archive contains it.
			if(this.folder != newFolder)
			{
				if(TheUtil.Service.Delete(this.folder))
				{
					this.folder = newFolder;
					using(var sw = new StreamWriter(KzPaths.GetThemeToJsonFile(name), false))
					{
						sw.Write(trAsStr);
					}

					var dir = KzPaths.GetThemeDir(name);
					ZipUtil.Compress(newFolder, dir);
					logger.i(LogText.Format(KzStrs.SuccRename + name + KzStrs._To_));
					TheUtil.Service.OnCurrThemeChanged(KzPaths.GetCurrentThemeFile(), true);
				}
				else
				{
					logger.e(LogText.Format(KzStrs.FailedToRename + name + KzStrs.intoTheme_));
				}
			}
		}


		/// <param name="zipFile">A theme.zip.</param>
		public static Theme Import(string zipFile)
		{
			if(!File.Exists(zipFile))
			{
				return null;
			}

			try
			{
				var hasPreference = false;
				using(var fs = File.OpenRead(zipFile))
				using(var zipArchive = new ZipFile(fs))
				{
					// A zip counts as a theme only if some entry is the preferences JSON; an
					// unreadable zip also yields null.
					foreach(ZipEntry entry in zipArchive)
					{
						if(entry.Name == KzStrs.PreferencesJson)
						{
							hasPreference = true;
							break;
						}
					}

					if(!hasPreference)
					{
						logger.e(LogText.Format(KzStrs.IsNotAValidTheme + zipFile));
						return null;
					}
				}
			}
			catch(Exception e)
			{
				logger.e(LogText.Format(KzStrs.CouldNotOpen + zipFile + KzStrs.With + $"{e}"));
				return null;
			}

			// The name drops any hash suffix, and the copy overwrites a same-named file already in
			// the user theme folder.
			var name = GetNameFromFile(zipFile);
			var folder = Path.Combine(KzPaths.GetUserThemeFolder(),
									  Path.GetFileName(zipFile));
			File.Copy(zipFile, folder, true);
			logger.i(LogText.Format(KzStrs.Copied + name +
									KzStrs._IntoUserThemes));
			return new Theme(name, folder);
		}


		public static void ImportDropped(ITransferData data)
		{
			// Uses the first URI, as CanImport requires exactly one with the theme extension;
			// Apply runs only when the import returned a theme.
			Import(data.Uris[0].AbsolutePath)?.Apply();
		}


		public static bool CanImport(ITransferData data)
		{
			return data != null && data.Uris != null && data.Uris.Count() == 1 &&
				   Path.GetExtension(data.Uris[0].AbsolutePath) == TheUtil.Service.ThemeExtension;
		}


		/// <summary>
		/// Concatenates the decimal text of count Int32 values read from the start of the file; any
		/// failure, including reaching end of file early, returns an empty string.
		/// </summary>
		private static string GetFileToken(string path, int count)
		{
			try
			{
				var reader = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read));
				var token = new StringBuilder();
				for(int i = 0; i < count; ++i)
				{
					token.Append(reader.ReadInt32().ToString());
				}

				reader.Close();
				return token.ToString();
			}
			catch
			{
				logger.i(LogText.Format(KzStrs.CouldNotReadToken + path + KzStrs.Period));
				return "";
			}
		}


		/// <summary>
		/// Strips the hash suffix after the last separator, e.g. "Dark}}{{1A2B.zip" gives "Dark";
		/// without a separator the whole file name is kept.
		/// </summary>
		public static string GetNameFromFile(string target)
		{
			var name = Path.GetFileNameWithoutExtension(target);
			int last = name.LastIndexOf(SepHash, StringComparison.Ordinal);
			if(last != -1)
			{
				name = name.Substring(0, last);
			}

			return name;
		}


		public void Apply()
		{
			string dir = KzPaths.GetThemeDir(name);
			ZipUtil.Extract(folder, dir, false);
			string filePath = KzPaths.GetThemeToJsonFile(name);
			if(!File.Exists(filePath))
			{
				throw new Exception(KzStrs.CouldNotReadTheme);
			}

			string fileContents = "";
			using(StreamReader sr = new StreamReader(filePath))
			{
				// Only the first line is parsed, which matches the single-line JSON Refresh
				// writes; an empty file throws.
				fileContents = sr.ReadLine();
				if(fileContents == null)
				{
					throw new Exception();
				}
			}

			ValviDexPreferences jPrefs = JsonConvert.DeserializeObject<ValviDexPreferences>(fileContents);
			Brain brain = MainWindow.ActiveBrain;
			string backgroundFile = KzPaths.GetThemeToFile(name);
			// The background file is passed as an open stream if it was extracted, otherwise null.
			if(File.Exists(backgroundFile))
			{
				using(FileStream fs = File.OpenRead(backgroundFile))
				{
					brain.FromPreferences(jPrefs, fs);
				}
			}
			else
			{
				brain.FromPreferences(jPrefs, null);
			}

			brain.Settings.Save();
			// Settings are saved before views refresh; only wallpapers are refreshed, not font
			// contexts.
			Theme.FullRefresh(true, false);
			TheUtil.Service.OnCurrThemeChanged(KzPaths.GetCurrentThemeFile(), true);
			logger.i(LogText.Format(KzStrs.IReadTheme + name + KzStrs._Applied));
		}


		public void Delete()
		{
			logger.i(LogText.Format(KzStrs.IDelete + name + KzStrs.ThemeSuffix));
			// The result of the delete is ignored, so a failed delete is not reported here.
			TheUtil.Service.Delete(folder);
		}


		public static void FullRefresh(bool refreshWallpaper = false,
									   bool refreshFontContext = false)
		{
			var pp = MainWindow.ActiveBrain;

			foreach(var brain in KzBrains.InWorkspace(pp.Settings.Workspace))
			{
				if(refreshWallpaper)
				{
					// Every brain in the active brain's workspace refreshes its UI, and its
					// wallpaper first when asked.
					brain.View.RefreshWallpaper(true);
				}

				brain.View.RefreshUI();
			}

			if(refreshFontContext)
			{
				foreach(var win in MainWindow.Instances)
				{
					foreach(var pane in win.Host.Panels.Items)
					{
						Widget child = pane.Content;
						if(child is BrainPanel panel)
						{
							var disp = panel.Display;
							// Only documents shown for the active brain itself, in a workspace
							// with the same name, are reloaded.
							if(disp != null && disp.Document != null &&
							   ((Brain)disp.Owner).Id == pp.Id)
							{
								if(((Brain)disp.Owner).Settings.Workspace.Name == pp.Settings.Workspace.Name)
								{
									disp.Document.Reload(null, null);
								}
							}
						}
					}
				}
			}
		}


		public static Theme[] GetInstalled(Theme curr)
		{
			logger.i(LogText.Format(KzStrs.ReadingInstalledThemes));
			var instDir = KzPaths.GetUserThemeFolder();
			string[] instFls = null;

			bool redo = false;
			// The scan repeats until a pass finds no adjacent pair with equal names. Sorting by
			// path is relied on to bring archives of one name together. Of each pair the one with
			// the earlier write time is deleted, or the first if the times are equal. A failed
			// delete returns an empty array.
			while(!redo)
			{
				instFls = Directory.GetFiles(instDir,
											 "*" + TheUtil.Service.ThemeExtension);
				Array.Sort(instFls);
				redo = true;
				for(int i = 0; i < instFls.Length - 1; ++i) // in case dup theme found
				{
					var nm = GetNameFromFile(instFls[i]);
					var nm2 = GetNameFromFile(instFls[i + 1]);
					if(nm == nm2)
					{
						logger.w(LogText.Format(KzStrs.DelThm + nm));

						redo = false;
						FileInfo finfo = new FileInfo(instFls[i]);
						FileInfo finfo2 = new FileInfo(instFls[i + 1]);
						if(TheUtil.Service.Delete(
							   ((finfo.LastWriteTime > finfo2.LastWriteTime) ?
								   instFls[i + 1] :
								   instFls[i])))
						{
							break;
						}

						logger.e(LogText.Format(KzStrs.FailDel + nm));
						return new Theme[0];
					}
				}
			}

			var ret = new List<Theme>();
			Theme tr = null;
			for(int i = 0; i < instFls.Length; ++i)
			{
				Theme th = new Theme(GetNameFromFile(instFls[i]), instFls[i]);
				if(curr == null && i == 0)
				{
					th.CanDelete = true;
				}

				if(th == curr)
				{
					th.CanDelete = true;
				}

				// The basic theme is held apart so it can be dropped or moved to the front.
				if(th.name == BasicThemeName)
				{
					tr = th;
					tr.IsBasic = true;
				}
				else
				{
					ret.Add(th);
				}
			}

			if(tr != null)
			{
				foreach(var theme in ret)
				{
					// A non-basic theme with the same hash makes the basic archive redundant, so
					// it is deleted. If it was current, that theme takes over CanDelete.
					if(theme.hash == tr.hash)
					{
						if(curr == tr)
						{
							theme.CanDelete = true;
						}

						tr.Delete();
						tr = null;
						break;
					}
				}
			}

			if(tr != null)
			{
				// A basic theme that survives is listed first.
				ret.Insert(0, tr);
			}

			return ret.ToArray();
		}


		public override bool Equals(object obj)
		{
			if(obj is not Theme theme)
			{
				return false;
			}

			// Equality depends only on the archive path; name and hash are not compared.
			return this.folder == theme.folder;
		}


		public static bool operator ==(Theme thm1, Theme thm2)
		{
			if(ReferenceEquals(thm1, null) && ReferenceEquals(thm2, null))
			{
				return true;
			}

			// A null left side with a non-null right side is unequal; a null right side reaches
			// Equals, which returns false.
			if(ReferenceEquals(thm1, null))
			{
				return false;
			}

			return thm1.Equals(thm2);
		}


		public static bool operator !=(Theme left, Theme right)
		{
			return !(left == right);
		}


		public override int GetHashCode()
		{
			// Parses the hex hash taken from the file name.
			return Convert.ToInt32(this.hash, 16);
		}


		private string name;
		private string folder;
		private string hash;
		private const string SepHash = "}}{{";
	}
}
