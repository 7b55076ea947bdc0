/*
 * Checks a server for an application version that differs from the running build, then offers it,
 * downloads it and installs it, or offers an upgrade instead. RunUpdate starts one automatic
 * background check per instance, and CheckForUpdateNow starts a user-requested one whose outcome
 * is always reported. checkForUpdate first handles a version that was downloaded earlier.
 * Otherwise it queries either the official server connector or the current server's version-check
 * logic, updates one shared UpdateStatus through the user interface, and runs dialogs on the UI
 * thread. Literal texts pass through Unscramble before they are logged, translated or opened.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Client.ServerConnectorFactories;
using WelreLio.Client.Servers;
using WelreLio.Core;
using WelreLio.Core.Update;
using WelreLio.Core.Update.Versions;
using WelreLio.Desktop.Interfaces;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Platform
{
    public class UpdateThread
    {
		/// <summary>
		/// Fallback used whenever the stored channel setting cannot be parsed as an UpdateChannel.
		/// </summary>
		public const UpdateChannel DefaultChannel = UpdateChannel.Stable;
		private readonly IPlatformUpdateLogic platformUpdateLogic;
		private readonly IUserInterface userInterface;
		private readonly LocalSettings localSettings;
		private readonly IClientLogic connectionLogic;
		private readonly IServerLogicConnectorFactory serverLogicConnectorFactory;
		/// <summary>
		/// Counts checks that got past the disabled and pending-update tests. RunUpdate refuses to
		/// start once it is nonzero, so an automatic check never follows any earlier completed
		/// query on this instance, manual ones included.
		/// </summary>
		private int checkCount;
		/// <summary>
		/// Static, so setting it stops checks on every instance; both RunUpdate and checkForUpdate
		/// test it.
		/// </summary>
		public static bool UpdatesDisabled { get; set; }
		public UpdateThread(IPlatformUpdateLogic platformUpdateLogic, IUserInterface userInterface, LocalSettings localSettings, IClientLogic connectionLogic, IServerLogicConnectorFactory serverLogicConnectorFactory)
		{
			this.platformUpdateLogic = platformUpdateLogic;
			this.userInterface = userInterface;
			this.localSettings = localSettings;
			this.connectionLogic = connectionLogic;
			this.serverLogicConnectorFactory = serverLogicConnectorFactory;
		}
		/// <summary>
		/// Skipped for store builds and when automatic checking is switched off in settings. It
		/// passes logResult false, so an up-to-date result only hides the status.
		/// </summary>
		public void RunUpdate()
		{
			if(UpdatesDisabled || checkCount>0)
			{
				Log.Info(LogFormat.Format(Unscramble("", "å§ÈõM)\u001A-OÜ")), 47);
				return;
			}
			if(!DesktopApp.IsStoreBuild && DesktopApp.Settings.CheckForUpdatesAutomatically)
            {
				// The delegate is synchronous and does not await checkForUpdate, so the outer task
				// completes at the check's first await. The inner task therefore needs its own
				// exception logging.
				TaskLogging.EnableExceptionLogging(Task.Run(delegate {
					TaskLogging.EnableExceptionLogging(checkForUpdate(false));
				}));
            }
		}
		/// <summary>
		/// Reverses a character-wise XOR. The key is the sum of u's first four characters,
		/// truncated to a char, and the rest of u is ignored. Each character i of s is XORed with
		/// (key + 7*i) % 255, which is always in 0..254. For example, with key 100, character 2
		/// uses mask 114. Applying the same mask twice restores a character.
		/// </summary>
		private static string Unscramble(string s, string u)
		{
			char key = (char)(u[0] + u[1] + u[2] + u[3]);
			char[] x = s.ToCharArray();
			for(int i = 0; i < x.Length; i++)
            {
				x[i] = (char)(x[i] ^ ((key + (i * 7)) % 255));
			}
			return new string(x);
        }
		/// <summary>
		/// Unlike RunUpdate, this ignores checkCount, the store build and the automatic-check
		/// setting. logResult true makes the check report its outcome, re-offer skipped versions
		/// and prompt about a pending update.
		/// </summary>
		public void CheckForUpdateNow()
		{
			TaskLogging.EnableExceptionLogging(Task.Run(delegate {
				TaskLogging.EnableExceptionLogging(checkForUpdate(true));
			}));
		}

		private async Task checkForUpdate(bool logResult)
		{
			if (UpdatesDisabled)
			{
				Log.Info(LogFormat.Format(Unscramble("", "¼\u0013\u0004tÖã") + (logResult ? Unscramble("", "") : Unscramble("\u0018\u000B\nôâã", "ÛSçT³J\u001B\u0093\u001D\u008DH&\"")) + Unscramble("", "\u0093Òím")), 70);
				return;
			}
			// A version that is already downloaded suppresses any network query. Only a manual
			// check asks the user about it, and an automatic check returns silently.
			if (DesktopApp.Settings.PendingUpdateVersion != null)
			{
				if (logResult)
				{
					Version pendingVersion = DesktopApp.Settings.PendingUpdateVersion;
					string restartAnswer = userInterface.ShowQuestion(
						Translations.T(Unscramble("ßËÈÜØÙë\u0099£¾\u0080\u009C\u008AØ¯`mwc", ""), 0, false),
						Translations.T(Unscramble("", "ä\"wb\u0003"), 1, false),
						new string[] { Translations.T(Unscramble("VnV]_Y\u0010\u001C) ", ""), 0, false), Translations.T(Unscramble("", ""), 0, false) });
					if (restartAnswer == Translations.T(Unscramble("", "\\\u0082ðîm\u0082"), 0, false))
					{
						// The pending marker is cleared and the installing version is recorded
						// before InstallUpdate runs.
						DesktopApp.Settings.PendingUpdateVersion = null;
						DesktopApp.Settings.InstallingUpdateVersion = pendingVersion;
						platformUpdateLogic.InstallUpdate(pendingVersion, true);
					}
				}
				return;
			}
			// Incremented only after the early returns, so disabled or pending cases do not block
			// a later automatic check.
			checkCount++;
			UpdateStatus status = UpdateStatus.Create(Translations.T(Unscramble("\u0083§´°\u008C\u008Dß\u00ADpcoay\riY]\\-$:<", "\u000Cf°¤zµé\u0090"), 0, false), UpdateStatus.StatusKind.Busy, StatusPriority.Normal);
			userInterface.SetUpdateStatus(status);
			// A null, empty or unknown setting falls back to DefaultChannel.
			if (!Enum.TryParse(localSettings.UpdateChannel, out UpdateChannel channel))
			{
				channel = DefaultChannel;
			}
			Log.Info(LogFormat.Format(Unscramble("ú¨¢\u00AD¾µ\u008D\u008DÑ\u009Eou.`lGKE]\u001F)#t8\n\u0008\u001E\u0019\u001Bé¬èªÜ\u0086", "{òº\u0090^âj"), channel), 97);
			IVersionCheckLogic versionCheck;
			TaskLogic.Result<AppVersionInfo> result;
			// The official server goes through the connector factory and receives the client id.
			// Any other server uses the connection logic for that server and is only asked for its
			// latest version.
			if (DesktopApp.Server == ServerInfo.Official)
			{
				versionCheck = serverLogicConnectorFactory.CreateVersionCheckLogic();
				result = versionCheck.CheckAppVersion(channel, DesktopApp.ClientId, false);
			}
			else
			{
				versionCheck = connectionLogic.GetVersionCheckLogic(DesktopApp.Server);
				result = versionCheck.GetLatestAppVersion(channel);
			}
			// On failure the status becomes a message and the check ends, leaving LastUpdateCheck
			// unchanged.
			if (result.HasErrors())
			{
				Log.Warning(LogFormat.Format(Unscramble("", "") + result.Errors.FirstOrDefault()), 115);
				status.Text = Translations.T(Unscramble("_KH\\XYk\u0019#>\0\u001C\nX>ìîñòæÆÇÙÙ§", ""), 0, false);
				status.Kind = UpdateStatus.StatusKind.Message;
				userInterface.SetUpdateStatus(status);
				return;
			}
			AppVersionInfo versionInfo = result.Item;
			Version latestVersion = versionInfo?.Version;
			localSettings.LastUpdateCheck = DateTime.UtcNow;
			Log.Info(LogFormat.Format(Unscramble("Ôøë÷éÁ\u008BÝ×à¤¦´²\u008D\u008F\u009DØ{7s5nF^CQZ0(0{\u0014\u000C\u0002\u0004\u0017êâ³á\u0090Õ\u0081", "j*[\u0091øÑðÁ"), channel, latestVersion == null ? Unscramble("ääôó", "n§\u009FÔç&3H") : latestVersion.ToString()), 130);
			Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
			// The test is "differs", not "newer", so a server version older than the running one
			// is offered too. isNewer below tells the two apart, for example latest 2.0 against
			// current 2.1 gives isNewer false.
			if (latestVersion != null && latestVersion != currentVersion)
			{
				status.Text = "";
				status.Kind = UpdateStatus.StatusKind.Hidden;
				userInterface.SetUpdateStatus(status);
				// An automatic check offers a version only if it is above the skipped one. For
				// example, with skipped 3.1.0, a latest 3.1.0 is logged and not shown, while 3.1.1
				// is offered.
				if (logResult || DesktopApp.Settings.SkippedUpdateVersion == null || latestVersion > DesktopApp.Settings.SkippedUpdateVersion)
				{
					bool isNewer = latestVersion > currentVersion;
					string updateText = isNewer ? Translations.T(Unscramble("", "\nWª\u0091E#\u009C5"), 0, false) : Translations.T(Unscramble("\u008C¦·±\u008B\u008CÜ¬qlnbx\nnSK,.+'\n\u0006\u0018\u0002\u0011\u0010èÌâúËÅÑÕÒ\u00A0", "Ów\u008Bñ9;À\""), 0, false);
					string downloadMessage = versionInfo.Message;
					// Taken only for an older server version on a prerelease build with no
					// download page. The button then opens a fixed link in the browser instead of
					// downloading.
					bool invokeDefaultBrowser = !isNewer && BuildInfo.IsPrerelease && versionInfo.DownloadPage == null;
					if (invokeDefaultBrowser)
					{
						downloadMessage = downloadMessage + Unscramble("NA", "ò|\u001C¸\u0094") + Translations.T(Unscramble("", "û\u001Ca\u0096UÅ¨H"), 0, false);
					}
					string updateButton = Translations.T(Unscramble("", "?C\u0018Ùzêµr¸\u0006¨"), 0, false);
					if (!string.IsNullOrEmpty(versionInfo.DownloadPage))
					{
						updateButton = Translations.T(Unscramble("^HICYZj\u001E\"=\u0001\u0013\u000B[0æëãöÒÉßÑ", "\u0008ÝMæÊÅ!N.ùÊ\u009D"), 0, false);
					}
					string response = null;
					// The dialog is built on the UI thread. response is read right after, so this
					// call must return only once the dialog has closed.
					Application.Invoke(delegate ()
					{
						using (UpdateDialog updateDialog = new UpdateDialog(versionInfo.Version, updateText, downloadMessage, updateButton, logResult, false))
						{
							response = updateDialog.Run(MainWindow.Current);
						}
					}, false);
					// Any answer other than the update button's label, including a closed dialog,
					// leaves everything unchanged.
					if (response == updateButton)
					{
						if (invokeDefaultBrowser)
						{
							Application.ExecuteOnApplicationThread(delegate ()
							{
								WebHandler.NavigateTo(Unscramble("\u001D\u0008÷úâ¢°\u0089ÚÃÌì½¸²¼\u0097\u008D\u009A\u0094,j\u007Fz1U^\\^4+;%r\u0010\u0003\u0017\u001Bòæçû³ÖÚÕÙË£à\u00A0©\u008D\u009C\u0092\u009B\u009Bue{tV@^P", "%á×\u0096\u00126#"), true);
							}, true);
						}
						else if (versionInfo.DownloadPage != null)
						{
							Application.ExecuteOnApplicationThread(delegate ()
							{
								WebHandler.NavigateTo(versionInfo.DownloadPage, true);
							}, true);
						}
						else
						{
							status.Text = Translations.T(Unscramble("®\u0098\u0099lhi;ISNPLZh\t;,\u000C\u0005\u001F\u0016\u001Aìâô", "màFVÌ\u009DÏ?\u001E"), 0, false);
							status.Kind = UpdateStatus.StatusKind.Busy;
							status.Progress = 0;
							userInterface.SetUpdateStatus(status);
							// Any earlier file at the target path is removed and its directory is
							// created, so the download starts from nothing.
							string applyPath = platformUpdateLogic.GetUpdateApplyPath(latestVersion);
							if (File.Exists(applyPath))
							{
								File.Delete(applyPath);
							}
							Directory.CreateDirectory(Path.GetDirectoryName(applyPath));
							try
							{
								Log.Info(LogFormat.Format(Unscramble("aCDT-'.24\n\u000CR\u000Cðãïáù\u0083ÌÃ×Òæ¶ä¦Â\u009D\u009F×\u00857p", ""), versionInfo.DownloadLink, applyPath), 184);
								// Each progress callback mutates the shared status object and
								// pushes it to the interface again.
								await AppDownloader.GetAsync(versionInfo.DownloadLink, applyPath, delegate (int percent)
								{
									status.Progress = percent;
									userInterface.SetUpdateStatus(status);
								});
							}
							catch (Exception ex)
							{
								// A failed download hides the status, shows the exception message
								// and returns without any restart prompt. The partial file is left
								// at applyPath.
								Log.Warning(LogFormat.Format(Unscramble("\u00A0Ò\u0094", "#Z±¬\u008A°\u0003"), ex), 190);
								status.Text = "";
								status.Kind = UpdateStatus.StatusKind.Hidden;
								userInterface.SetUpdateStatus(status);
								userInterface.ShowError(Translations.T(Unscramble("", "\u001B¼Q\u0016"), 0, false), Translations.T(Unscramble("ÈúûÍÇÈ\u0098è´¯³\u00AD\u0085Éª\u009A\u008Bjg}xDaO\\P&.", "\u009E\u000B¿#^m¤ø"), 1, false) + Unscramble("øó", "\u009Eù_ú\u0016\t\u0002-·Æ\\Á-ûR") + ex.Message);
								return;
							}
							status.Text = "";
							status.Kind = UpdateStatus.StatusKind.Hidden;
							userInterface.SetUpdateStatus(status);
							string restartAnswer = userInterface.ShowQuestion(
								Translations.T(Unscramble("", ""), 0, false),
								Translations.T(Unscramble("¸mj~vG\t{EX\">4v\r\u0003\u000C\u0010\u0002", "!\u001FæÕó"), 1, false),
								new string[] { Translations.T(Unscramble("*\u001A\u0002\tëå¼ÀÅÔ", "_»\u009B±\u0016°"), 0, false), Translations.T(Unscramble("íÃÉ°¤¼÷®\u0088", ""), 0, false) });
							// Declining stores the version as pending. The next check then takes
							// the pending branch above instead of downloading again.
							if (restartAnswer == Translations.T(Unscramble("ôÈ°¿½·Î¾\u008B\u0086", "\u0099øÍV©:¬"), 0, false))
							{
								DesktopApp.Settings.InstallingUpdateVersion = latestVersion;
								platformUpdateLogic.InstallUpdate(latestVersion, true);
							}
							else
							{
								localSettings.PendingUpdateVersion = latestVersion;
							}
						}
					}
				}
				else
				{
					Log.Info(LogFormat.Format(Unscramble("", "ÎÔdÒ\u0015Ñ\u00A0\u0017") + latestVersion), 214);
				}
			}
			else
			{
				// Reached when the server returned no version or exactly the running one.
				bool upgradeOffered = false;
				if (!DesktopApp.IsUpgradeCheckDisabled)
				{
					if (logResult || !DesktopApp.Settings.IgnoreUpgrades)
					{
						UpdateStatus.Create(Translations.T(Unscramble("AervNO\u0001cM *&<N$\u0006\u0010\u001Fèãÿÿ", ""), 0, false), UpdateStatus.StatusKind.Busy, StatusPriority.Normal);
						userInterface.SetUpdateStatus(status);
						// Reuses the version-check object from the first query, with the last
						// argument set to true.
						result = versionCheck.CheckAppVersion(channel, DesktopApp.ClientId, true);
						if (result.HasErrors())
						{
							Log.Warning(LogFormat.Format(Unscramble("àÒ°¿²»º\u0095\u009E\u0092\u008Eo*plkC@DOb=?w=\r\t\u0010\u0011¡îàä½ÔÊÛÝà²¾±½\u0097\u008FËØ", "LÚBL´q¾") + result.Errors.FirstOrDefault()), 234);
							status.Text = Translations.T(Unscramble("ª\u009C\u009Dhdu7uWJTH&d\u00120:\u0005\u00062\u001Aëåõó", "#ß\u0084g\u0017WhO"), 0, false);
							status.Kind = UpdateStatus.StatusKind.Message;
							userInterface.SetUpdateStatus(status);
							return;
						}
						versionInfo = result.Item;
						latestVersion = versionInfo?.Version;
						Log.Info(LogFormat.Format(Unscramble("\u0099±¾ºÅ\u0099\u0083\u009Ec}u7qK\u000CPR &!31D\u0010B\u0004\u00A0õëáîÊÏÇÝÛæ»±©\u0091\u0080\u009F\u0099Þ}<i5", "ø\u001A \u0096ÔÓ]+"), channel, latestVersion == null ? Unscramble("ÿíóÊ", "") : latestVersion.ToString()), 246);
						// Unlike the update case, only a strictly newer version counts as an
						// upgrade.
						if (latestVersion != null && latestVersion > currentVersion)
						{
							status.Text = "";
							status.Kind = UpdateStatus.StatusKind.Hidden;
							userInterface.SetUpdateStatus(status);
							upgradeOffered = true;
							// Skips are compared on Major.Minor only. For example, with skipped
							// 4.2.7, a latest 4.2.9 is not offered automatically, but 4.3.0 is.
							Version latestRelease = new Version(latestVersion.Major, latestVersion.Minor);
							Version skippedRelease = null;
							if (DesktopApp.Settings.SkippedUpgradeVersion != null)
							{
								skippedRelease = new Version(DesktopApp.Settings.SkippedUpgradeVersion.Major, DesktopApp.Settings.SkippedUpgradeVersion.Minor);
							}
							if (logResult || skippedRelease == null || latestRelease > skippedRelease)
							{
								string updateText = Translations.T(Unscramble("=éæâúû\u008DÿÁÜÞ²¨ú\u0095\u0087\u009E\u0095\u0085¨c\u007FgrMGqA_, 28\r\r", "¿û\u00894³½\u008D\r¬ô"), 0, false);
								string downloadMessage = versionInfo.Message;
								string downloadButton = Translations.T(Unscramble("Hz{MGH\u0018h4/3-\u0005I\"\u0010\u001DñäÜ÷íÃ", ""), 0, false);

								string response = null;
								Application.Invoke(delegate ()
								{
									using (UpdateDialog updateDialog = new UpdateDialog(versionInfo.Version, updateText, downloadMessage, downloadButton, logResult, true))
									{
										response = updateDialog.Run(MainWindow.Current);
									}
								}, false);
								if (response == downloadButton)
								{
									if (versionInfo.DownloadPage != null)
									{
										Application.ExecuteOnApplicationThread(delegate ()
										{
											string appendix = "";
											if (DesktopApp.Server != ServerInfo.Official)
											{
												// Single throws unless exactly one configured server
												// matches the current connection. Its VersionSuffix
												// is appended to the download page address.
												ServerInfo server = DesktopApp.Network.Servers.Single(s => s.Connection == DesktopApp.Server);
												appendix = Unscramble("", "Voù'%p\u001D\u00A0") + server.VersionSuffix;
											}
											WebHandler.NavigateTo(versionInfo.DownloadPage + appendix, true);
										}, true);
									}
									else
									{
										Log.Error(LogFormat.Format(Unscramble("", "") + latestVersion), 283);
									}
								}
							}
							else
							{
								Log.Info(LogFormat.Format(Unscramble("Êíÿ÷íÏÃÓ\u009B·¹´¶ª\u0080Ì\u009E\u009Fqzqp{\u0005J\\Ha>*$.\r\u0004\u001CY", "") + latestVersion), 288);
							}
						}
					}
				}
				// Without an offered upgrade, a manual check shows one of two messages depending
				// on whether any version came back, and an automatic check hides the status.
				if (!upgradeOffered)
				{
					if (logResult)
					{
						if (latestVersion != null)
						{
							status.Text = Translations.T(Unscramble("", ""), 0, false);
						}
						else
						{
							status.Text = Translations.T(Unscramble("", "\u0096bë\u000Bã¨PSJ\u00AD"), new string[] { channel.ToString() });
						}
						status.Kind = UpdateStatus.StatusKind.Message;
						userInterface.SetUpdateStatus(status);
					}
					else
					{
						status.Text = "";
						status.Kind = UpdateStatus.StatusKind.Hidden;
						userInterface.SetUpdateStatus(status);
					}
				}
			}
		}
		/// <summary>
		/// Static initializer that uses Unscramble for the logger name. It runs before any member
		/// of the class logs.
		/// </summary>
		public static readonly ILogger Log = LoggingFactory.CreateLogger(Unscramble("", "þ\u0014Yí]§Î\t{\u0003"));
    }
}
