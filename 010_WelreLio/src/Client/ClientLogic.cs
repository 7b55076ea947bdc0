/*
 * Resets a brain and lists the brains known to a user. ResetBrain closes the brain and marks it
 * Resetting. Under a global lock it either backs out if the brain is in use, or unlocks and
 * deletes the brain's stored records, files and queue entry, reporting progress from 1 to 100.
 * GetBrains combines exported, local and server brain lists. It adds server-only entries and
 * rewrites each local entry's location from what the server returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Client.Users;
using WelreLio.Core;
using WelreLio.Core.Api;
using WelreLio.Core.Models;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public partial class ClientLogic : IClientLogic
	{
	    private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		/// <summary>
		/// When notify is false, no progress or message is shown, but the brain-reset events are
		/// still raised.
		/// </summary>
		public void ResetBrain(BrainKey brain, string brainName, ResetMode mode, bool notify = true)
		{
			____x___xx____xxx__xx__.CloseBrain(brain);

			ProgressStatus progress = ProgressStatus.Create(Localizer.GetText(DecryptString("uQ^*\"3u&\u000C\u001C\u0012\nàÎáûÈÆ\u0081òØ¨®¦°\u008E\u0080", ""), 0, false), ProgressStatus.ProgressState.InProgress, NotificationKind.Progress);
			progress.Percentage = 1;
			if (notify)
				__x_x_x___x_xx_xx__x_x.ReportProgress(progress);

			SetBrainState(brain, BrainState.Resetting);

			BrainEvents.OnBrainResetChanged(new BrainResetEventArgs(brain.UserId, brain.BrainId, false));

			using (BrainLock.Acquire(null))
			{
				try
				{
					// An in-use brain is put back to Ready, and the reset is reported as canceled.
					// The early return leaves the using block, so the lock is still released.
					if (IsBrainInUse(brain))
					{
						SetBrainState(brain, BrainState.Ready);
						BrainEvents.OnBrainResetChanged(new BrainResetEventArgs(brain.UserId, brain.BrainId, false));

						if (notify)
						{
							progress.State = ProgressStatus.ProgressState.Canceled;
							__x_x_x___x_xx_xx__x_x.ReportProgress(progress);
							__x_x_x___x_xx_xx__x_x.ShowMessage(Localizer.GetText(DecryptString("=éæâúû\u008DîÔÔÚ²¨\u0096©\u0083\u0080\u009EÙªoyx~", ""), 0, false), Localizer.GetText(DecryptString("\u0086\u00A0±»±\u0082Â·\u009Fnldr\\WMZTo\u000E&:8-\u0005'\nå", ""), 0, false));
						}
						return;
					}

					#region Brains-Status

					// Single throws if no queue item, or more than one, matches this user and
					// brain. That exception lands in the catch below, which logs it and returns
					// without deleting anything further.
					BrainQueueItem queueItem = _xxxx_xx_x_xxxxxxx___xx.Single(item => item.BrainId == brain.BrainId && item.UserId == brain.UserId);

					progress.Percentage = 5;
					if (notify)
					{
						__x_x_x___x_xx_xx__x_x.ReportProgress(progress);
					}

					string brainDirectoryPath = ____x___xx____xxx__xx__.GetBrainDirectory(brain);
					DirectoryInfo brainDirectory = new DirectoryInfo(brainDirectoryPath);

					// An empty brain directory gives a count of zero, so neither progress loop
					// runs and the division by directoryCount never happens.
					int directoryCount = brainDirectory.GetDirectories().Count();

					INativeCoreUtilities nativeUtilities = _____xx_x__xxxx_xx__xx_.Resolve<INativeCoreUtilities>();
					int unlockedCount = 0;
					foreach (DirectoryInfo currentBackupDirectory in brainDirectory.GetDirectories())
					{
						nativeUtilities.UnlockDirectory(currentBackupDirectory.FullName, false);

						progress.Percentage = 5 + (int)(unlockedCount * 1.0f / directoryCount * 20);
						if (notify)
							__x_x_x___x_xx_xx__x_x.ReportProgress(progress);

						unlockedCount++;
					}

					progress.Percentage = 25;
					if (notify)
					{
						__x_x_x___x_xx_xx__x_x.ReportProgress(progress);
					}

					using (ClientDataContext bbw = ___x_x_x_xxx_xx__xx.CreateContext())
					{
						// The status and sync-state records are deleted only when found, so a
						// brain that never synced still resets.
						BrainStatus bbx = bbw.GetBrainStatuses(brain.UserId).SingleOrDefault(status => status.BrainId == brain.BrainId);
						if (bbx != null)
						{
							bbw.Delete<BrainStatus>(bbx);
						}

						BrainSyncState bby = bbw.GetSyncState
						(
							brain.BrainId,
							brain.UserId
						);
						if (bby != null)
						{
							bbw.Delete<BrainSyncState>(bby);
						}

						bbw.SaveChanges();
					}

					#endregion

					ClearBrainData(brain);

					#region Log-File

					using (ClientDataContext bbz = ___x_x_x_xxx_xx__xx.CreateContext())
					{
						bbz.Delete<BrainQueueItem>(queueItem);
						// This counts queue items for the same brain ID other than this one,
						// across all users. Log entries and metadata are removed only when no
						// other entry refers to the brain; otherwise the brain is set back to
						// Ready.
						if (_xxxx_xx_x_xxxxxxx___xx.Count(item => item.Id != queueItem.Id && item.BrainId == queueItem.BrainId) == 0)
						{
							foreach (BrainLogEntry logEntry in ___x_xxxxx____xx_x___xx_.GetLogEntries(queueItem.BrainId))
							{
								bbz.Delete<BrainLogEntry>(logEntry);
							}

							bbz.Delete<BrainMetadata>(queueItem.BrainId);
						}
						else
						{
							SetBrainState(brain, BrainState.Ready);
						}

						bbz.SaveChanges();
					}

					#endregion

					progress.Percentage = 30;
					if (notify)
					{
						__x_x_x___x_xx_xx__x_x.ReportProgress(progress);
					}

					#region Delete Data

					if (Directory.Exists(brainDirectoryPath))
					{
						int dci = 0;
						foreach (DirectoryInfo backupDirectory in brainDirectory.GetDirectories())
						{
							Directory.Delete(backupDirectory.FullName, true);

							progress.Percentage = 30 + (int)(dci * 1.0f / directoryCount * 55);
							if (notify)
								__x_x_x___x_xx_xx__x_x.ReportProgress(progress);

							dci++;
						}

						Directory.Delete(brainDirectoryPath, true);
					}

					#endregion

					progress.Percentage = 90;
					if (notify)
					{
						__x_x_x___x_xx_xx__x_x.ReportProgress(progress);
					}

					#region Remove from Queue

					// The item leaves the in-memory queue only after its files and records are
					// gone, so a failure midway leaves it listed.
					_xxxx_xx_x_xxxxxxx___xx.Remove(queueItem);

					#endregion
				}
				catch (Exception ex)
				{
					BrainEvents.OnBrainResetChanged(new BrainResetEventArgs(brain.UserId, brain.BrainId, false));
					____x__x______x_xxx_xxxx.LogError(LogFormat.Format(DecryptString("ý½é", ""), new object[] { ex }), 1636);
					// Under a debugger the exception is rethrown; otherwise it is swallowed after
					// logging, and the success event at 188 is skipped.
					if (System.Diagnostics.Debugger.IsAttached)
						throw;
					if (notify)
					{
						__x_x_x___x_xx_xx__x_x.ShowMessage(Localizer.GetText(DecryptString("\u0085¡®º²\u0083Å¶\u009Cmm{s_VJ[Wn\u0013'!0\u0006", "¢5\u008B^=¨"), 0, false), Localizer.GetText(DecryptString("Èûè", "]\u0008m±\u0006"), 0, false));
					}

					return;
				}
			}

			// Only a completed reset raises the event with true; every other path raises it with
			// false.
			BrainEvents.OnBrainResetChanged(new BrainResetEventArgs(brain.UserId, brain.BrainId, true));

			if (notify)
			{
				progress.Percentage = 100;
				progress.Message = Localizer.GetText(DecryptString("ØÊËÝ×Øè\u0089±·\u0087\u009D\u0095µ\u008Cgdz5fL\\RJ (", ""), new string[] { brainName });
				progress.State = ProgressStatus.ProgressState.Completed;
				__x_x_x___x_xx_xx__x_x.ReportProgress(progress);
			}

			return;
		}

		public List<BrainListEntry> GetBrains(Guid userId, bool includeExported, bool includeLocal, bool includeServer)
		{
			List<BrainListEntry> brains = new List<BrainListEntry>();
			#region Exported-Brains

			if (includeExported)
				brains.AddRange(GetLocalBrains(ClientConstants.ExportUserId, null));

			#endregion

			// For the export user or an empty ID, only the exported brains, if requested, are
			// returned.
			if (userId != ClientConstants.ExportUserId && userId != Guid.Empty)
			{
				#region User-Folder-Brains

				List<BrainListEntry> localBrains = null;
				UserFolder userFolder = GetUserFolder(userId);

				// Get-Local-Brains
				if (includeLocal)
				{
					localBrains = GetLocalBrains(userId, userFolder);
					brains.AddRange(localBrains);
				}

				// Get-Server-Brains
				if (includeServer)
				{
					UserAccount userAccount = GetUserAccount(userId);
					BrainListResponse response = userFolder.GetServerBrains();
					if (response.IsSuccess())
					{
						List<BrainCatalog.Entry> serverBrains = response.Data;
						foreach (BrainCatalog.Entry brainInfo in serverBrains)
						{
							// A server brain whose ID already appears, locally or as an export, is
							// skipped, so the existing entry stands for it.
							if (!brains.Any(item => item.BrainId == brainInfo.BrainId))
							{
								string thumbnailPath = ___xxxxxxx_x_x_xx_x____x.GetThumbnailPath(brainInfo.BrainId, false);
								BrainAccess access = GetBrainAccess(userId, brainInfo.BrainId);
								brains.Add(new BrainListEntry(brainInfo, userId, userAccount, userFolder, GetQueueItem(userId, brainInfo.BrainId, true), null, BrainLocation.ServerOnly, true, thumbnailPath, access, true));
							}
						}

						// localBrains is null when includeLocal is false, so locations are
						// rewritten only when both local and server lists are requested.
						if (localBrains != null)
						{
							foreach (BrainListEntry localBrainInfo in localBrains)
							{
								BrainLocation location = BrainLocation.Unknown;
								if (serverBrains.Count(item => item.BrainId == localBrainInfo.BrainId) == 0)
								{
									location = BrainLocation.LocalOnly;
								}
								else
								{
									location = BrainLocation.Synchronized;
								}

								// Only a changed location is written back to the brain's queue
								// item, so unchanged entries trigger no updates.
								if (location != localBrainInfo.Location)
								{
									localBrainInfo.Location = location;
									UpdateQueueItem(GetQueueItem(userId, localBrainInfo.BrainId, false), item => item.Location = localBrainInfo.Location);
								}
							}
						}
					}
					else
					{
						// A failed server request is reported as a Failed progress status carrying
						// the first error, or an empty message. The local and exported entries
						// gathered so far are still returned.
						__x_x_x___x_xx_xx__x_x.ReportProgress(
							ProgressStatus.Create(
								response.Errors.FirstOrDefault() ?? "",
								userId,
								ProgressStatus.ProgressState.Failed,
								NotificationKind.Default));
					}
				}

				#endregion
			}

			return brains;
		}
	}
}
