/*
 * Puts an update in place on macOS. The installer path is derived from the temp folder and the
 * version. InstallUpdate copies the updater bundled next to the assembly into a fresh temp folder
 * and starts it with this process's id and the installer path. Then it queues a call on the UI
 * thread that receives quitFlag. If the bundled updater is missing, it returns false and starts
 * nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace LorroTo
{
	public partial class MacUpdates : WelreLio.Desktop.Updates.IPlatformUpdateLogic
	{
		public string GetInstallerLocation(Version version)
		{
			// Depends only on the temp path and the version, so the same version always maps to
			// the same file.
			return Path.Combine(Path.GetTempPath(), STR_LEN_361(), string.Format(STR_LEN_362(), version));
		}

		public static string BundledUpdaterPath
		{
			get
			{
				string asmFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				// GetFullPath collapses any relative segments in the joined parts into an absolute
				// path.
				return Path.GetFullPath(Path.Combine(new[] { asmFolder, STR_LEN_363(), STR_LEN_364(), STR_LEN_365(), STR_LEN_366(), STR_LEN_367() }));
			}
		}

		public bool InstallUpdate(Version version, bool quitFlag)
		{
			var tempDirPath = Path.Combine(Path.GetTempPath(), STR_LEN_368(), STR_LEN_369());
			// Removes any earlier copy so the new copy does not mix with stale files.
			if (Directory.Exists(tempDirPath))
			{
				Directory.Delete(tempDirPath, true);
			}
			try
			{
				WelreLio.Sys.SysUtil.CopyDirectory(BundledUpdaterPath, tempDirPath, true, true);
			}
			catch (DirectoryNotFoundException)
			{
				Log.___xx_____xx__xx_x_xx_x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(STR_LEN_370() + BundledUpdaterPath + STR_LEN_371() + tempDirPath));
				// A missing source folder stops here with the reason logged, before any process is
				// launched.
				return false;
			}
			var appPath = GetInstallerLocation(version);
			StartUpdater(tempDirPath, appPath);
			Xwt.Application.ExecuteOnApplicationThread(() => WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxxx____xxx___xxxx_x_xx(quitFlag, true, true, true, false), true);
			return true;
		}

		void StartUpdater(string updaterDirPath, string appPath)
		{
			string asmFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			var updateExePath = Path.GetFullPath(Path.Combine(new[] { asmFolder, STR_LEN_372(), STR_LEN_373(), STR_LEN_374(), STR_LEN_375() }));
			// The updater receives its own folder, this process's id and the installer path as
			// arguments.
			var arguments = string.Format(STR_LEN_376(), updaterDirPath, Process.GetCurrentProcess().Id, appPath, updateExePath);
			Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(STR_LEN_377() + arguments));
			Process.Start(new ProcessStartInfo(STR_LEN_378(), arguments) { UseShellExecute = false });
		}
		private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(STR_LEN_379());
	}
}
