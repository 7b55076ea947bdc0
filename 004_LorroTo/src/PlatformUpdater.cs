/*
 * Prepares an in-place update by copying the installed application into a staging folder under the
 * temp directory, then starting a separate process that receives the staging path, this process's
 * id, the installer path and an updater path, and finally requesting a restart on the GUI thread.
 * The interface members delegate to TryPrepareUpdate and GetTempInstallerPath. Every path segment,
 * format string and program name is passed through the XOR helper DecodeString at the end of the
 * class.
 */
using IxlerioMacCommon;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using StageContracts;
using StageContracts.Updating;
using StageTelemetry;
using Xwt;

namespace LorroTo
{
   public class PlatformUpdater : IPlatformUpdateLogic
   {
      /// <summary>
      /// Explicit interface implementations, so callers holding only an IPlatformUpdateLogic reach
      /// the public methods through these forwards.
      /// </summary>
      bool IPlatformUpdateLogic.InstallUpdate(Version version, bool restart) => TryPrepareUpdate(version, restart);
      string IPlatformUpdateLogic.GetInstallerLocation(Version version) => GetTempInstallerPath(version);

      public string UpdateSourceName
      {
         get { return DecodeString("5\u0010\u001F\u0002C¯¨ûåøÂÞÔÊ\u0091²¥±¹\u0090\u0088\u0099\u0099Ðeby4OHS\u0018H > 3\u000E\u0006\u001C[L´¦¢·ÊÔÁÛ", "\u008E)2sAã"); }
      }

      /// <summary>
      /// Path of the temporary installer for the given version
      /// </summary>
      public string GetTempInstallerPath(Version version)
      {
         // The installer path is the temp directory, then a fixed subfolder, then a file name
         // built by string.Format from the version.
         return Path.Combine(
            Path.GetTempPath(),
            DecodeString("VS.d%0:\u0004\u001F\u0015\u0012ì§ÄÿûçÞÒÓ¯", "x\"d6ð\u0015¬"),
            string.Format(DecodeString("¥\u0090eE|tuMQ\u0001E\u0011<$$", "3«\u0099ytõh5\u0099*"), version));
      }

      /// <summary>
      /// Location of the installed application.
      /// </summary>
      public static string AppInstallDirectory
      {
         // The path is resolved relative to the folder of the executing assembly, and GetFullPath
         // turns the combined result into an absolute, normalised path.
         get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DecodeString("je", "õkX\u008Aô51ò¯"), DecodeString("{UDQ0>0?\u0012", "b1x\u001D\u00ADíz¿"), DecodeString("ÙüþàÛÑÞÐå\u0099£¾\u0080\u009C\u008AÖµ``c\u007FS\u0006NFM", ".P\u008E\u0080mìÔ«"))); }
      }

      /// <summary>
      /// Platform-specific code to perform an update of WelreLio.
      /// </summary>
      /// <param name="currentVersion">Current app version</param>
      /// <param name="restartAfterwards">True if we should try to restart after completion</param>
      /// <returns>True if the update was prepared</returns>
      public bool TryPrepareUpdate(Version currentVersion, bool restartAfterwards)
      {
         string stagingPath = Path.Combine(Path.GetTempPath(), DecodeString("TQ(b'2\u0004\n\u001D\u0017\u0014ê¥ÆñÅåÜÔÕ\u00AD", ""), DecodeString("¢\u0095`Na{HF\u000FcM *&<@/\u000B\u0019\u000Cæø¿ùïÖ", ""));
         // Any earlier staging folder is deleted recursively, so the copy starts from an empty
         // target.
         if (Directory.Exists(stagingPath))
            Directory.Delete(stagingPath, true);

         try
         {
            // A missing install directory surfaces as DirectoryNotFoundException and returns false
            // before any process is launched or restart is requested. Other exceptions propagate
            // to the caller.
            ZipExtractor.CopyDirectory(AppInstallDirectory, stagingPath, true, true);
         }
         catch (DirectoryNotFoundException)
         {
            return false;
         }

         string installerPath = GetTempInstallerPath(currentVersion);

         // The updater process is started before the restart request, so it is already running
         // when this process begins to shut down.
         LaunchUpdater(stagingPath, installerPath);

         // Need to do this bit on the GUI thread
         Application.ExecuteOnApplicationThread(() =>
         {
            PasteboardTypes.Restart(restartAfterwards, true, true, true, false);
         }, true);

         // True only means the copy succeeded and the launch and restart were requested. The
         // method does not wait for the update itself.
         return true;
      }

      private void LaunchUpdater(string stagingPath, string installerPath)
      {
         string updaterPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), DecodeString("&!", ""), DecodeString("&!", "")));
         // The four format arguments are, in order, the staging path, this process's id, the
         // installer path and the updater path.
         string arguments = string.Format(DecodeString("", "ÛEOÛnß»¸"), stagingPath, Process.GetCurrentProcess().Id, installerPath, updaterPath);

         Process.Start(new ProcessStartInfo(DecodeString("ymAE", "N²\u0084\u0090="), arguments)
         {
            UseShellExecute = false
         });
      }

      /// <summary>
      /// Each char is XORed with (seed + 7*i) % 255, where seed is the sum of the first four key
      /// chars. For example, with seed 300, i=0 uses 45 and i=1 uses 52. Because XOR is its own
      /// inverse, the same call also encodes.
      /// </summary>
      private static string DecodeString(string text, string key)
      {
         // Very simple XOR
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] chars = text.ToCharArray();
         for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
         return new string(chars);
      }
   }
}
