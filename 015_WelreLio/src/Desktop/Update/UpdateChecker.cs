/*
 * Checks a server for a different client build on a configured update channel and guides the user
 * through downloading, installing or opening a download page. The public entry points start
 * CheckForUpdatesAsync on the thread pool. That method first handles a version downloaded earlier.
 * Otherwise it queries either the default server's logic connector or the current server's
 * connector and compares the result with the entry assembly's version. Progress goes to the
 * notifier by reporting one UpdateStatus object again and again. When no different version is
 * found, a second query with the major-upgrade flag may offer a major upgrade page.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ixlerio.Interfaces;
using WelreLio.Client;
using WelreLio.Client.ServerLogic;
using WelreLio.Client.Servers;
using WelreLio.Common;
using WelreLio.Common.Results;
using WelreLio.Common.Updates;
using WelreLio.Common.Updates.Models;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Update
{
    public class UpdateChecker
	{
		public const UpdateChannel DefaultChannel = UpdateChannel.Release;

		private readonly IPlatformUpdateLogic _platformUpdateLogic;

		private readonly UserNotifier _notifier;

		private readonly UpdateSettings _settings;

		private readonly ServerConnectorProvider _connectorProvider;

		private readonly IServerLogicConnectorFactory _serverLogicConnectorFactory;

		/// <summary>
		/// Raised each time a check gets past the downloaded-version branch, whether manual or
		/// automatic, so CheckAutomatically treats any nonzero value as a check already done for
		/// this instance.
		/// </summary>
		private int _checkCount;

		/// <summary>
		/// Static, so it applies to every instance; it is read both by CheckAutomatically and again
		/// inside the async check.
		/// </summary>
		public static bool UpdatesDisabled
		{
			get;
			set;
		}

		public UpdateChecker(IPlatformUpdateLogic platformUpdateLogic, UserNotifier notifier, UpdateSettings settings, ServerConnectorProvider connectorProvider, IServerLogicConnectorFactory serverLogicConnectorFactory)
		{
			this._platformUpdateLogic = platformUpdateLogic;
			this._notifier = notifier;
			this._settings = settings;
			this._connectorProvider = connectorProvider;
			this._serverLogicConnectorFactory = serverLogicConnectorFactory;
		}

		public void CheckAutomatically()
		{
			// Automatic checks run at most once per instance, and not at all after a manual check
			// has reached the server query.
			if (UpdatesDisabled || this._checkCount > 0)
			{
				Log.Info(LogText.Format(Unscramble("\\}tT[[W'g/ (\u000C\u0007\u0010\u000C\u0016å\u00ADáëÆÈÄÒ\u009E¦¤¶¹\u008AÆ", ""), Array.Empty<object>()), 47);
			}
			else if (!AppState.IsOffline && AppState.Settings.AutoCheckForUpdates)
			{
				// Task.Run moves the check off the caller's thread. The async task it starts is
				// not awaited by the outer task, so its failures are logged through its own
				// EnableExceptionLogging call.
				TaskLogging.EnableExceptionLogging(Task.Run(delegate()
				{
					TaskLogging.EnableExceptionLogging(this.CheckForUpdatesAsync(false));
				}));
			}
		}

		/// <summary>
		/// Skips the count, offline and auto-check gates; UpdatesDisabled is still honoured inside
		/// CheckForUpdatesAsync.
		/// </summary>
		public void CheckManually()
		{
			TaskLogging.EnableExceptionLogging(Task.Run(delegate()
			{
				TaskLogging.EnableExceptionLogging(this.CheckForUpdatesAsync(true));
			}));
		}

		private async Task CheckForUpdatesAsync(bool manual)
		{
			if (UpdatesDisabled)
			{
				Log.Info(LogText.Format(Unscramble("íÌÜÖ²®\u00A0²ü", "S3ÑLÓÂñ\u0091e") + (manual ? Unscramble("", "â¦©/.×$;Où»QË") : Unscramble("", "ú\u0097S}uL»")) + Unscramble("", "ÅeàNý\u0097×\tô"), Array.Empty<object>()), 69);
			}
			else
			{
				// Declared up front because the major-upgrade branch reuses the channel and
				// connector from the first query.
				UpdateChannel channel;
				Result<UpdateInfo> updateResult;
				IServerLogicConnector connector;
				// A version that was downloaded but not installed takes priority over any new
				// query: automatic checks then do nothing, and manual checks only offer to install
				// it.
				if (AppState.Settings.DownloadedVersion != null)
				{
					if (manual)
					{
						Version downloadedVersion = AppState.Settings.DownloadedVersion;
						if (this._notifier.Ask(Localizer.GetText(Unscramble("RtEG]^n\u0012>1=\u0017\u000F_*\u001Açéí", "å\u009B]7\u009F®"), 0, false), Localizer.GetText(Unscramble("ú¬\u00AD¿µ\u0086Æº\u0086\u0099dxv4sMNRD", "~'*îä\u0091ÞÓ÷¢-\u0014\u0092ñ\u0014¥:"), 1, false), new string[]
						{
							Localizer.GetText(Unscramble("", ""), 0, false),
							Localizer.GetText(Unscramble("", "1¦K·îÍCI¶[Gì¬"), 0, false)
						}) == Localizer.GetText(Unscramble("", "qêâ\u0019Í\u000FlÄæ§"), 0, false))
						{
							// The pending download is cleared and the installing version recorded
							// before the platform logic is called.
							AppState.Settings.DownloadedVersion = null;
							AppState.Settings.InstallingVersion = downloadedVersion;
							this._platformUpdateLogic.InstallUpdate(downloadedVersion, true);
						}
					}
				}
				else
				{
					// Counted before the query, so a failed query still blocks later automatic
					// checks.
					this._checkCount++;
					UpdateStatus status = UpdateStatus.Create(Localizer.GetText(Unscramble("", ""), 0, false), UpdateStatus.UpdateState.InProgress, StatusArea.Updates);
					this._notifier.ReportStatus(status);
					// A channel string that is null or matches no enum member falls back to
					// Release, the same value as DefaultChannel.
					if (!Enum.TryParse<UpdateChannel>(this._settings.Channel, out channel))
					{
						channel = UpdateChannel.Release;
					}
					Log.Info(LogText.Format(Unscramble("", "\u0091ì4¶]Á\u0015Õ"), new object[]
					{
						channel
					}), 96);
					// The default server answers through a fresh logic connector that also
					// receives the client version; other servers are asked only by channel.
					if (AppState.CurrentServer == ServerEndpoint.Default)
					{
						connector = this._serverLogicConnectorFactory.Create();
						updateResult = connector.CheckForUpdate(channel, AppState.ClientVersion, false);
					}
					else
					{
						connector = this._connectorProvider.GetConnector(AppState.CurrentServer);
						updateResult = connector.GetUpdate(channel);
					}
					// On failure only the first error is logged, and the status becomes a notice
					// without touching LastCheckUtc.
					if (updateResult.IsFailed())
					{
						Log.Error(LogText.Format(Unscramble("", "\u008EÊk\u001AÁ?¾") + updateResult.Errors.FirstOrDefault<string>(), Array.Empty<object>()), 114);
						status.Message = Localizer.GetText(Unscramble("qU\"&>?q3\u001D\u0010\u001Aöì¾ÔöÀÏØü\u00A0¡£³¹", ""), 0, false);
						status.State = UpdateStatus.UpdateState.Notice;
						this._notifier.ReportStatus(status);
					}
					else
					{
						UpdateInfo updateInfo = updateResult.Item;
						Version latestVersion = (updateInfo != null) ? updateInfo.Version : null;
						// Recorded only after a successful query, even when it returned no
						// version.
						this._settings.LastCheckUtc = DateTime.UtcNow;
						Log.Info(LogText.Format(Unscramble("o1,.\"8D\u0004\u001CYãïïûòÆÆ\u0091Ã\u008F»í¦¾\u0096\u009B\u0099\u0092\u0088ci4mG[C^Q+l(k\u001CF", "ðe\u001BÈí"), new object[]
						{
							channel,
							(latestVersion != null) ? latestVersion.ToString() : Unscramble("ÛÉ¯¦", "ÈÙhª¥ì\t»\u009Fâ\u0018")
						}), 129);
						// The entry assembly version is compared here, while
						// AppState.ClientVersion is what the server was sent.
						Version currentVersion = Assembly.GetEntryAssembly().GetName().Version;
						// Version's != compares values, so an older server version also leads
						// here, not only a newer one.
						if (latestVersion != null && latestVersion != currentVersion)
						{
							status.Message = "";
							status.State = UpdateStatus.UpdateState.Idle;
							this._notifier.ReportStatus(status);
							// Automatic checks repeat the prompt only for a version above
							// LastNotifiedVersion. For example, with 2.4 already notified, 2.4
							// again stays silent and 2.5 prompts; manual checks always prompt.
							if (manual || AppState.Settings.LastNotifiedVersion == null || latestVersion > AppState.Settings.LastNotifiedVersion)
							{
								bool isNewer = latestVersion > currentVersion;
								string title = isNewer ? Localizer.GetText(Unscramble("ÅáîúòÃ\u0085çÉ¤¦º°ò\u00AD\u008F\u0086\u009DrQkgoJE_yI'$8:\0\u0005\u0015", "±ºÀT#ZÂà¡hÊÀ"), 0, false) : Localizer.GetText(Unscramble("@bsuO@\0`L'+%=q#\u000C\u0006\u0017ëìâÁû×ßÚÕ¯\u0089¹·´\u0088\u008A\u0090\u0095d", ""), 0, false);
								string message = updateInfo.Message;
								// Only for a version that is not newer, on a store build, without
								// a download page; accepting then opens a fixed store address
								// instead of downloading.
								bool openStorePage = !isNewer && BuildInfo.IsStoreBuild && updateInfo.DownloadPage == null;
								if (openStorePage)
								{
									message = message + Unscramble("£º", "") + Localizer.GetText(Unscramble("", "\u0098VÓ\u001BFÒi\u0084"), 0, false);
								}
								string acceptLabel = Localizer.GetText(Unscramble("", ""), 0, false);
								// With a download page the accept button gets a different label,
								// and the later comparison with choice uses whichever label was
								// chosen here.
								if (!string.IsNullOrEmpty(updateInfo.DownloadPage))
								{
									acceptLabel = Localizer.GetText(Unscramble("", "\u009DIHÉh4>[P¸"), 0, false);
								}
								string choice = null;
								// The dialog is built inside Application.Invoke, and its answer
								// comes back through the captured choice variable. Any answer
								// other than acceptLabel, including null, does nothing.
								Application.Invoke(delegate()
								{
									using (UpdateDialog dialog = new UpdateDialog(updateInfo.Version, title, message, acceptLabel, manual, false))
									{
										choice = dialog.Run(MainWindow.Current);
									}
								}, false);
								if (choice == acceptLabel)
								{
									if (openStorePage)
									{
										Application.ExecuteOnApplicationThread(delegate
										{
											Browser.Open(Unscramble("FAH39kwp\u0011\u001A\u0003UöáõõìÄÅÝ\u0094¢§¢ù\u00AD\u0096\u0084\u0096\u008Cb||9iLNPK!. z)\u0013\u000E\u0010\u000C\u001A«ùæô×ËÜÒÍ\u00AD£¼®\u0088\u0086\u0088", "!\u009C¤Ë·Áa\t"), true);
										}, true);
									}
									else if (updateInfo.DownloadPage != null)
									{
										Application.ExecuteOnApplicationThread(delegate
										{
											Browser.Open(updateInfo.DownloadPage, true);
										}, true);
									}
									else
									{
										// Reached only when there is no store page and no download
										// page, so the installer is fetched directly from
										// DownloadLink.
										status.Message = Localizer.GetText(Unscramble("", " üëÓå(Ó,+ù"), 0, false);
										status.State = UpdateStatus.UpdateState.InProgress;
										status.Progress = 0;
										this._notifier.ReportStatus(status);
										string installerPath = this._platformUpdateLogic.GetInstallerPath(latestVersion);
										// A leftover installer for the same version is deleted
										// first, and the target directory is created if missing.
										if (File.Exists(installerPath))
										{
											File.Delete(installerPath);
										}
										Directory.CreateDirectory(Path.GetDirectoryName(installerPath));
										try
										{
											Log.Info(LogText.Format(Unscramble("UwhHA[Z& >0~\u0010\u001C\u0017\u001Bõí¯ðïËÆ\u0092Âðºî¡³Ã\u0091À\u0085", "\u008B(ødè\u0086Ìñ"), new object[]
											{
												updateInfo.DownloadLink,
												installerPath
											}), 183);
											// The progress callback updates the same status
											// object, so the notifier sees one entry move through
											// the percentages.
											await FileDownloader.DownloadAsync(updateInfo.DownloadLink, installerPath, delegate(int progress)
											{
												status.Progress = progress;
												this._notifier.ReportStatus(status);
											});
										}
										catch (Exception ex)
										{
											// A failed download resets the status and shows the
											// exception message, then ends the check without
											// storing DownloadedVersion.
											Log.Error(LogText.Format(Unscramble("¶ä¦", "´Î¸\u0091_\u000C"), new object[]
											{
												ex
											}), 189);
											status.Message = "";
											status.State = UpdateStatus.UpdateState.Idle;
											this._notifier.ReportStatus(status);
											this._notifier.ShowError(Localizer.GetText(Unscramble("", "Fe`)ö\"E¿\u0012®"), 0, false), Localizer.GetText(Unscramble("ÿ«¨¼¸¹Ë¹\u0083\u009Ec}u9ZJ[]V.)+\u0010<\r\u0007\u0017\u001D", "Ëïw\u0088\u0086!Û>t¸,}"), 1, false) + Unscramble("Vi", "PS\u0008°\\ïç") + ex.Message);
											return;
										}
										status.Message = "";
										status.State = UpdateStatus.UpdateState.Idle;
										this._notifier.ReportStatus(status);
										choice = this._notifier.Ask(Localizer.GetText(Unscramble("øª«½·¸È¸\u0084\u009Fb~t6MCLPB", ""), 0, false), Localizer.GetText(Unscramble("ÝÉÆÂÚÛí\u009F¡¼¾\u0092\u0088Ú©fkua", ""), 1, false), new string[]
										{
											Localizer.GetText(Unscramble("c][BR*e\u000B<\u0013", "NÆ±Z\u0019`¥\u00A0â¸2x\u0098"), 0, false),
											Localizer.GetText(Unscramble("6\u000Eöýÿù°ëÃ", "NÓ\u001B7M\u001B1H"), 0, false)
										});
										// Only this answer installs now; any other answer stores
										// the version so the next check offers it through the
										// downloaded-version branch.
										if (choice == Localizer.GetText(Unscramble("<ðøçõÏ\u0086öÓÎ", ",X\u00A0YbÔ\u0017`ûù"), 0, false))
										{
											AppState.Settings.InstallingVersion = latestVersion;
											this._platformUpdateLogic.InstallUpdate(latestVersion, true);
										}
										else
										{
											this._settings.DownloadedVersion = latestVersion;
										}
									}
								}
							}
							else
							{
								Log.Info(LogText.Format(Unscramble(")\0\0\u001A\u000Eêäö¸êÖÉÕÏ§é½²\u00AD\u0096\u008D\u0094\u009F\"o\u007Fe>SIAI('!v", "Û!tî«(k\u001E'") + string.Format("{0}", latestVersion), Array.Empty<object>()), 213);
							}
						}
						else
						{
							// Stays false unless the second query returns something strictly
							// newer, which keeps the plain "no update" reporting below from
							// running after a major-upgrade prompt.
							bool majorUpgradeFound = false;
							if (!AppState.SkipMajorUpgradeCheck)
							{
								if (manual || !AppState.Settings.IgnoreMajorUpgrades)
								{
									// Replaces status with a new object for the second query, so
									// later reports concern this entry.
									status = UpdateStatus.Create(Localizer.GetText(Unscramble("ÝÉÆÂÚÛí\u009F¡¼¾\u0092\u0088Ú¸korsvHJ", "¸µt¶úb"), 0, false), UpdateStatus.UpdateState.InProgress, StatusArea.Updates);
									this._notifier.ReportStatus(status);
									// Reuses the first connector with the last argument set to
									// true, whichever server was selected.
									updateResult = connector.CheckForUpdate(channel, AppState.ClientVersion, true);
									if (updateResult.IsFailed())
									{
										Log.Error(LogText.Format(Unscramble("2\0\u0006\tàéôëìÀØØ\u009B£½¤²³\u0095\u0098Ó\u008Em)s\u007F{FG\u0013\\.:o&<\r\u000FR\u000Cðãïáù\u0099\u008A", "h4Ûîñæ-§y#") + updateResult.Errors.FirstOrDefault<string>(), Array.Empty<object>()), 233);
										status.Message = Localizer.GetText(Unscramble("ÉýúÎÆ×\u0099ëµ¨²®\u0084Æ¬\u009E\u0098fgU{HDJR", ""), 0, false);
										status.State = UpdateStatus.UpdateState.Notice;
										this._notifier.ReportStatus(status);
										// A failure here ends the check after reporting a notice.
										return;
									}
									updateInfo = updateResult.Item;
									latestVersion = ((updateInfo != null) ? updateInfo.Version : null);
									Log.Info(LogText.Format(Unscramble("ÈþÏÉ\u0094Î²\u00AD±£»Å\u0083\u009DÚaaqyp@@\u0013Aq5o$8\u0010\u0019\u001B\u001CöâêµêÆØÂÑÐ¨í¯ê\u009FÇ", "\u008B5\u008BL[Z£¬¸\u001E»z{"), new object[]
									{
										channel,
										(latestVersion != null) ? latestVersion.ToString() : Unscramble("¿\u00AD³\u008A", "/æÏë\rÏ\u0016\u00978c\u009CX×n")
									}), 245);
									// Unlike the first comparison, only a strictly newer version
									// counts.
									if (latestVersion != null && latestVersion > currentVersion)
									{
										status.Message = "";
										status.State = UpdateStatus.UpdateState.Idle;
										this._notifier.ReportStatus(status);
										majorUpgradeFound = true;
										// Prompts compare only Major.Minor. For example, last
										// notified 3.1.4 and latest 3.1.9 both become 3.1, so an
										// automatic check stays quiet; latest 3.2.0 gives 3.2 >
										// 3.1 and prompts.
										Version latestMajor = new Version(latestVersion.Major, latestVersion.Minor);
										Version notifiedMajor = null;
										if (AppState.Settings.LastNotifiedMajorVersion != null)
										{
											notifiedMajor = new Version(AppState.Settings.LastNotifiedMajorVersion.Major, AppState.Settings.LastNotifiedMajorVersion.Minor);
										}
										if (manual || notifiedMajor == null || latestMajor > notifiedMajor)
										{
											string title = Localizer.GetText(Unscramble("?ëèüøù\u008BùÃÞ\u00A0¼ªø\u0093\u0081\u009C\u0097\u008BWm}etKEsO!.\"4>\u000F\u000F", "\u0089ÆÊ`\rÎ©3²"), 0, false);
											string message = updateInfo.Message;
											string acceptLabel = Localizer.GetText(Unscramble("(\u001A\u001Bíçè¸ÈÔÏÓÍ¥é\u0082°½\u0091\u0084¼\u0097rb", "ú¸\u0095#"), 0, false);
											string choice = null;
											Application.Invoke(delegate()
											{
												using (UpdateDialog dialog = new UpdateDialog(updateInfo.Version, title, message, acceptLabel, manual, true))
												{
													choice = dialog.Run(MainWindow.Current);
												}
											}, false);
											// Accepting only opens a browser page; nothing is
											// downloaded or installed on this path.
											if (choice == acceptLabel)
											{
												if (updateInfo.DownloadPage != null)
												{
													Application.ExecuteOnApplicationThread(delegate
													{
														string query = "";
														if (AppState.CurrentServer != ServerEndpoint.Default)
														{
															// Single needs exactly one known server whose
															// Endpoint equals the current server, and it throws
															// otherwise; that server's DownloadQuery is appended
															// to the page address.
															ServerEndpoint server = ServerRegistry.KnownServers.Single((ServerEndpoint candidate) => candidate.Endpoint == AppState.CurrentServer);
															query = Unscramble("§úËÌÝ×ÿ", "") + server.DownloadQuery;
														}
														Browser.Open(updateInfo.DownloadPage + query, true);
													}, true);
												}
												else
												{
													// With no download page, accepting only writes a
													// warning to the log.
													Log.Warn(LogText.Format(Unscramble("\0$%7\u000C\u0008\u000F\u0011,âíô¸èÇÞ\u0094Õ·¥¼÷¸\u008A\u009EÓ\u008Ac`t7kUHRN$h;9}", "\u001Bs\u008D(\u0083Esú\"U³³s])\u00987;") + string.Format("{0}", latestVersion), Array.Empty<object>()), 282);
												}
											}
										}
										else
										{
											Log.Info(LogText.Format(Unscramble("¥\u0094\u0094m{yyy\u0005YC^ <*v0\u0001\u0018\u0001\u0018çâ®óóÑ\u008AÇÝÍµ¤»µÂ", "e¸-¡Ð\u008E¾DÙ8") + string.Format("{0}", latestVersion), Array.Empty<object>()), 287);
										}
									}
								}
							}
							// Reached when no prompt was shown: manual checks get a notice and
							// automatic ones clear the status quietly.
							if (!majorUpgradeFound)
							{
								if (manual)
								{
									// A returned version here equals the current one, so it gets
									// one message; a null version gets another that is formatted
									// with the channel name.
									if (latestVersion != null)
									{
										status.Message = Localizer.GetText(Unscramble("", "fGn»ïÒF\u007F¯·\u001FÉý"), 0, false);
									}
									else
									{
										status.Message = Localizer.GetText(Unscramble("üÖ¤¡»¼Ì¼\u0080\u0093\u009Frh:UM\u007FUEM,#=\u001B\u0017\t\u0006\u001A\u001Cæç÷ÖÎäÆÔÒ\u00AD¯½", ""), new string[]
										{
											channel.ToString()
										});
									}
									status.State = UpdateStatus.UpdateState.Notice;
									this._notifier.ReportStatus(status);
								}
								else
								{
									status.Message = "";
									status.State = UpdateStatus.UpdateState.Idle;
									this._notifier.ReportStatus(status);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Transforms text character by character with a key built from the first four characters
		/// of key. XOR is its own inverse, so running the result through again with the same key
		/// gives back the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			// The sum of the four key characters is cast to char, which keeps its low 16 bits.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				// The remainder is taken before the XOR because % binds tighter than ^. For
				// example, if c is 300, position 0 uses 300 % 255 = 45 and position 1 uses 307 %
				// 255 = 52.
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		/// <summary>
		/// A static logger that is shared by every instance and by the static members.
		/// </summary>
		public static readonly ILogger Log = LogManager.GetLogger(Unscramble("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082÷ß±¤\u00A0¯°\u0081\u0085\u0086×TxkwiAcWU0\"<", "?÷L¸&µü¨\u009B"));
	}
}
