/*
 * Builds absolute paths for client data files and folders, most under the configured
 * application-data directory, while the theme and notes temp folders sit under the core temp root.
 * The theme, theme temp, notes temp, per-theme temp and plex-state methods also create their
 * folder, so callers can write there at once; the rest only combine strings. Theme data and
 * wallpaper paths build on ResolveThemeTempPath, which creates both the ThemesTemp root and the
 * theme's own subfolder.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.FileSystem;

namespace WelreLio.Client
{
	public class ApplicationFilePathResolver
	{
		private readonly CoreConfiguration coreConfiguration;
		private readonly CoreFilePathResolver coreFilePathResolver;
		private readonly CoreSettings coreSettings;

	    public static readonly string OLD_MOBILE_INBOX_ROOT_FOLDER_NAME = "Inbox";

		public ApplicationFilePathResolver(
			CoreConfiguration coreConfiguration, 
			CoreFilePathResolver coreFilePathResolver,
			CoreSettings coreSettings)
		{
			this.coreConfiguration = coreConfiguration;
			this.coreFilePathResolver = coreFilePathResolver;
			this.coreSettings = coreSettings;
		}

		public string ResolveBrainsRoot()
		{
			// The user setting wins whenever it is not null; otherwise the configured brain data
			// directory is used.
			return coreSettings.UserBrainDataDirectory ?? coreConfiguration.BrainDataDirectory;
		}

		public string ResolveBrainThumbnailPath(Guid brainId)
		{
			string directoryPath = coreConfiguration.ApplicationDataDirectory;
			// Guid's default ToString gives the hyphenated form, so the result ends in
			// BrainThumbnails, then the guid followed by ".png".
			return Path.Combine(directoryPath, "BrainThumbnails", brainId + ".png");
		}

        public string ResolveOldMobileInboxRoot()
		{
			string inboxDir = Path.Combine(coreConfiguration.ApplicationDataDirectory, OLD_MOBILE_INBOX_ROOT_FOLDER_NAME);
			return inboxDir;
		}

		private string ResolveCacheRoot()
		{
			string cacheDir = Path.Combine(coreConfiguration.ApplicationDataDirectory, "Cache");
			return cacheDir;
		}

		public string ResolveFontPath(string fontFamily)
		{
			// The family name becomes the file name as given, with no extension added.
			var path = Path.Combine(coreConfiguration.ApplicationDataDirectory, "FontCache", fontFamily);
			return path;
		}

		public string ResolveGravatarCacheRoot()
		{
			string cacheDir = Path.Combine(coreConfiguration.ApplicationDataDirectory, "GravitarCache");
			return cacheDir;
		}

		public string ResolveCachedFilePath(string fileName)
		{
			// The file name is appended unchanged under the Cache folder.
			string cachePath = Path.Combine(ResolveCacheRoot(), fileName);
			return cachePath;
		}

		public string ResolveLogsDirectory()
		{
			string logDir = Path.Combine(coreConfiguration.ApplicationDataDirectory, "Logs");
			return logDir;
		}

		public string ResolveErrorReportDirectory()
		{
			string logDir = ResolveLogsDirectory();
			// Nested inside Logs, giving "Logs/Error Reports".
			string dir = Path.Combine(logDir, "Error Reports");
			return dir;
		}
		public string GetWelcomeBrainPath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "WelcomeBrain");
		}
		public string GetIconCategoryPath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "Icons");

		}
		public string GetFontsPath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "Fonts");
		}

		public string ResolveDefaultInputBindingsFilePath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "InputBindings.txt");
		}

		public string ResolveCustomInputBindingsFilePath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "CustomInputBindings.txt");
		}

		public string GetSystemTemplatesPath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "Templates", "System");
		}

		public string GetUserTemplatesPath()
		{
			return Path.Combine(coreConfiguration.ApplicationDataDirectory, "Templates", "User");
		}

		public string ResolveThemeDir()
		{
			var themeDir = Path.Combine(coreConfiguration.ApplicationDataDirectory, "Themes");
			// CreateDirectory does nothing when the folder exists, so repeated calls are harmless.
			Directory.CreateDirectory(themeDir);
			return themeDir;
		}

		public string ResolveThemeTempDirRoot()
		{
			var themeDir = Path.Combine(coreFilePathResolver.ResolveTempRoot(), "ThemesTemp");
			Directory.CreateDirectory(themeDir);
			return themeDir;
		}

		public string ResolveNotesTempDirRoot()
		{
			var notesDir = Path.Combine(coreFilePathResolver.ResolveTempRoot(), "NotesTemp");
			Directory.CreateDirectory(notesDir);
			return notesDir;
		}

		public string ResolveThemeTempPath(string themeName)
		{
			// Each call makes sure both ThemesTemp and the named theme folder exist.
			var themeDir = Path.Combine(ResolveThemeTempDirRoot(), themeName);
			Directory.CreateDirectory(themeDir);
			return themeDir;
		}

		public string ResolveThemeDataFilePath(string themeName)
		{
			var tempDir = ResolveThemeTempPath(themeName);
			// Only the folder is created; the data.json file itself is not.
			return Path.Combine(tempDir, "data.json");
		}

		public string ResolveThemeWallpaperPath(string themeName)
		{
			var tempDir = ResolveThemeTempPath(themeName);
			return Path.Combine(tempDir, "wallpaper.png");
		}

		public string ResolveThemeZipPath(string themeName)
		{
		    var themeDir = ResolveThemeDir();
			// The archive lives in the persistent Themes folder, not the temp one; for example
			// "Dark" gives Themes/Dark.BrainTheme.
			return Path.Combine(themeDir, themeName + ".BrainTheme");
		}

		public string GetPersistedPlexStatePath(Guid brainId)
		{
			var dir = Path.Combine(coreConfiguration.ApplicationDataDirectory, "PlexStates");
			Directory.CreateDirectory(dir);
			// One JSON file per brain id inside PlexStates.
			return Path.Combine(dir, brainId + ".json");
		}
	}
}
