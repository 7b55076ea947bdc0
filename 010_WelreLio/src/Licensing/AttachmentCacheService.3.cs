/*
 * Deletes a locally stored brain and builds the list of brains for an account. DeleteBrain
 * releases the source's path resolver, marks the source Deleting and raises a file event. It
 * prepares and removes the brain's subdirectories, passes its database objects to two save
 * sessions and reports progress at fixed percentages. If the brain is in use, it restores the
 * Ready status and stops. GetBrains gathers root-level local brains, account-local brains and
 * remote-only brains, skips remote names already listed, and refreshes each account-local brain's
 * location flag from the remote list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.Licensing;

public partial class AttachmentCacheService : IClientLogic
{
    /// <summary>
    /// Passes the text and key straight to EncodedStringTable.Decode; every message and log format
    /// string in this class goes through it.
    /// </summary>
    private static string DecodeText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// When reportProgress is false, no progress is reported and no message is shown, but the
    /// status changes, file events and deletion still happen.
    /// </summary>
    public void DeleteBrain(WelreLio.ThoughtNode.AttachmentSource source, string brainName, BusyIndicator busyIndicator, bool reportProgress = true)
    {
        // Runs before the in-use check, so the release happens even when deletion stops early.
        pathResolverFactory.Release(source);

        // One progress object is reused for the whole run, with its Percent and Level changed in
        // place; starting at 1 shows that work has begun.
        WelreLio.ThoughtNode.ErrorMessage progress = WelreLio.ThoughtNode.ErrorMessage.CreateProgress(WelreLio.ThoughtNode.Messages.GetText(DecodeText("hZ[-'(x\u0019\u0001\u0007\u0017\råÅüôõÍ\u0084õÝÓ£¹½µ\u0085", "¦N(\u000F3<ZØ"), 0, false), WelreLio.ThoughtNode.ErrorMessage.ProgressLevel.Info, WelreLio.ThoughtNode.MessageCategory.Progress);
        progress.Percent = 1;
        if (reportProgress)
        {
            progressReporter.Report(progress);
        }

        // The source is marked Deleting before the busy scope opens, so the in-use branch and the
        // final Ready branch both have to undo it.
        SetStatus(source, WelreLio.ThoughtNode.ConnectionStatus.ExchangeStatus.Deleting);
        WelreLio.ThoughtNode.BrainFileDispatcher.Raise(new WelreLio.ThoughtNode.BrainFileEvent(source.brainPath, source.BrainGuidValue, false));
        using (busyIndicator.Begin(null))
        {
            try
            {
                // A brain in use ends the call without touching files or records: status returns
                // to Ready, the event is raised again and, when reporting, the progress turns
                // Warning and a message is shown.
                if (IsBrainInUse(source))
                {
                    SetStatus(source, WelreLio.ThoughtNode.ConnectionStatus.ExchangeStatus.Ready);
                    WelreLio.ThoughtNode.BrainFileDispatcher.Raise(new WelreLio.ThoughtNode.BrainFileEvent(source.brainPath, source.BrainGuidValue, false));
                    if (reportProgress)
                    {
                        progress.Level = WelreLio.ThoughtNode.ErrorMessage.ProgressLevel.Warning;
                        progressReporter.Report(progress);
                        progressReporter.ShowMessage(WelreLio.ThoughtNode.Messages.GetText(DecodeText("²\u0094d`|}\u000FlJZX0.\u0010+\u0001\u000E\0[(êþýý", ""), 0, false), WelreLio.ThoughtNode.Messages.GetText(DecodeText("F`q{qB\u0002w_--;3\u001F\u0016\n\u001B\u0017®ÁçùùêÄäËÚ", ""), 0, false));
                    }
                    return;
                }
                // Single throws when no mapping, or more than one, matches the owner and path; the
                // catch below then turns that into a logged error and a message instead of an
                // exception, unless a debugger is attached.
                Brains.BrainRecord record = clientMappings.Single((Brains.BrainRecord r) => r.Owner == source.BrainGuidValue && r.SourcePath == source.brainPath);
                progress.Percent = 5;
                if (reportProgress)
                {
                    progressReporter.Report(progress);
                }

                string directoryPath = pathResolverFactory.GetBrainDirectory(source);
                DirectoryInfo directory = new (directoryPath);
                // The count is taken once and used by both folder loops. With 4 subdirectories the
                // preparation loop reports 5, 10, 15 and 20. With none, neither loop runs, so the
                // count is never divided by.
                int count = directory.GetDirectories().Count();
                WelreLio.ThoughtNode.INativeCoreUtilities nativeUtilities = dependencyResolver.ResolveService<WelreLio.ThoughtNode.INativeCoreUtilities>();
                int index = 0;
                foreach (DirectoryInfo subDirectory in directory.GetDirectories())
                {
                    // Subdirectories are only prepared here; they are deleted later, after the
                    // records are handled.
                    nativeUtilities.PrepareForDelete(subDirectory.FullName, false);
                    progress.Percent = 5 + (int)(((float)index / (float)count) * 20f);
                    if (reportProgress)
                    {
                        progressReporter.Report(progress);
                    }

                    index++;
                }

                progress.Percent = 25;
                if (reportProgress)
                {
                    progressReporter.Report(progress);
                }

                using (IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession())
                {
                    // SingleOrDefault yields null when no entry has this owner but throws when
                    // several do.
                    Brains.BrainEntry entry = session.GetEntries(source.brainPath).SingleOrDefault((Brains.BrainEntry e) => e.Owner == source.BrainGuidValue);
                    if (entry != null)
                    {
                        session.AddItem(entry);
                    }

                    // The entry and the collection are each passed to the session only when found,
                    // and both are saved together.
                    Brains.BrainEntryCollection collection = session.FindCollection(source.BrainGuidValue, source.brainPath);
                    if (collection != null)
                    {
                        session.AddItem(collection);
                    }

                    session.SaveChanges();
                }

                // RemoveSubscription runs between the two sessions, after the entry data is saved
                // and before the record itself is handled.
                RemoveSubscription(source);
                using (IBrainConnectionManager.DataSession session = connectionManager.OpenBrainSession())
                {
                    session.AddItem(record);
                    // If no other mapping shares this owner under a different BrainParentId, the
                    // owner's attachment links and the owner are passed to the session as well.
                    // Otherwise the owner is left alone and the source goes back to Ready.
                    if (clientMappings.Count((Brains.BrainRecord r) => r.BrainParentId != record.BrainParentId && r.Owner == record.Owner) == 0)
                    {
                        foreach (Brains.BrainAttachmentLink link in clientDataContext.GetLinks(record.Owner))
                        {
                            session.AddItem(link);
                        }

                        session.AddItem(record.Owner);
                    }
                    else
                    {
                        SetStatus(source, WelreLio.ThoughtNode.ConnectionStatus.ExchangeStatus.Ready);
                    }

                    session.SaveChanges();
                }

                progress.Percent = 30;
                if (reportProgress)
                {
                    progressReporter.Report(progress);
                }

                // The same DirectoryInfo is enumerated again. With count 4 the loop reports 30,
                // 43, 57 and 71, because 1/4×55=13.75 truncates to 13. The root directory is then
                // removed recursively.
                if (Directory.Exists(directoryPath))
                {
                    int deleted = 0;
                    foreach (DirectoryInfo folder in directory.GetDirectories())
                    {
                        Directory.Delete(folder.FullName, true);
                        progress.Percent = 30 + (int)(((float)deleted / (float)count) * 55f);
                        if (reportProgress)
                        {
                            progressReporter.Report(progress);
                        }

                        deleted++;
                    }

                    Directory.Delete(directoryPath, true);
                }

                progress.Percent = 90;
                if (reportProgress)
                {
                    progressReporter.Report(progress);
                }

                // The mapping leaves the in-memory list only after every step has succeeded. On an
                // exception it stays listed.
                clientMappings.Remove(record);
            }
            catch (Exception ex)
            {
                // A failure raises the file event with false, logs the exception, and then either
                // rethrows under a debugger or shows a message and returns.
                WelreLio.ThoughtNode.BrainFileDispatcher.Raise(new WelreLio.ThoughtNode.BrainFileEvent(source.brainPath, source.BrainGuidValue, false));
                logger.Error(WelreLio.__x__x_xx_xx_xx___x__x_.LogMessages.Formatter.Format(DecodeText("a\u0011U", ""), ex), 1636);

                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw;
                }

                if (reportProgress)
                {
                    progressReporter.ShowMessage(WelreLio.ThoughtNode.Messages.GetText(DecodeText("", "dÖ&yGê©Ìm\rw"), 0, false), WelreLio.ThoughtNode.Messages.GetText(DecodeText("I}zNFW\u0019z  6.\u0004*\u001D\u0017\u0014ê¥×ëÒÈÜ", "ú±É\u0096\u0089Ôù"), 0, false));
                }

                return;
            }
        }

        // This point is reached only when the try block finished without returning early, so only
        // here is the event raised with true.
        WelreLio.ThoughtNode.BrainFileDispatcher.Raise(new WelreLio.ThoughtNode.BrainFileEvent(source.brainPath, source.BrainGuidValue, true));
        if (reportProgress)
        {
            progress.Percent = 100;
            // The brain name is the only argument to the completion text, and the final report is
            // marked Completed at 100.
            progress.Text = WelreLio.ThoughtNode.Messages.GetText(DecodeText("àÂÓÕ¯\u00A0à\u0091¹\u008F\u008F\u0085\u009DBuo|r\rnTTZ2(0", "¬'Õúw)\u008F"), new string[]{brainName});
            progress.Level = WelreLio.ThoughtNode.ErrorMessage.ProgressLevel.Completed;
            progressReporter.Report(progress);
        }
    }

    /// <summary>
    /// The flags pick which groups are added, in this order: root-level local, account-local,
    /// remote-only.
    /// </summary>
    public List<SyncSource> GetBrains(Guid accountId, bool includeLocal, bool includeAccount, bool includeRemote)
    {
        List<SyncSource> result = [];
        if (includeLocal)
        {
            result.AddRange(GetLocalBrains(Brains.Brain.BrainRootId, null));
        }

        // For the root id or an empty Guid, the account branch is skipped, so includeAccount and
        // includeRemote have no effect.
        if (accountId != Brains.Brain.BrainRootId && accountId != Guid.Empty)
        {
            // localBrains stays null unless includeAccount is set, and the flag refresh below then
            // does not run.
            List<SyncSource> localBrains = null;
            BrainFileContext.BrainPathInfo pathInfo = GetBrainPathInfo(accountId);
            if (includeAccount)
            {
                localBrains = GetLocalBrains(accountId, pathInfo);
                result.AddRange(localBrains);
            }

            if (includeRemote)
            {
                // A single locator is created per call and shared by every remote-only SyncSource
                // added below.
                BrainFileContext.ServiceResult locator = CreateBrainFileLocator(accountId);
                WelreLio.ThoughtNode.Maybe.IBrainFileSet remoteResult = pathInfo.LoadRemoteBrains();
                if (remoteResult.IsSuccess())
                {
                    List<WelreLio.ThoughtNode.ConnectionStatus.LayoutTypes.BrainSettings> remoteBrains = remoteResult.Data;
                    foreach (WelreLio.ThoughtNode.ConnectionStatus.LayoutTypes.BrainSettings brainInfo in remoteBrains)
                    {
                        // A remote brain is skipped when any entry already in the result,
                        // including root-level local brains, has the same entry path as its file
                        // name.
                        if (!result.Any((SyncSource b) => b.BrainEntryPath == brainInfo.BrainFileNameText))
                        {
                            string accountFile = appPaths.GetAccountFile(brainInfo.BrainFileNameText, false);
                            WelreLio.ThoughtNode.ConnectionStatus.BrainConnectionInfo connectionInfo = GetConnectionInfo(accountId, brainInfo.BrainFileNameText);
                            result.Add(new SyncSource(brainInfo, accountId, locator, pathInfo, GetClientAccess(accountId, brainInfo.BrainFileNameText, true), null, BrainLocation.RemoteOnly, true, accountFile, connectionInfo, true));
                        }
                    }

                    if (localBrains != null)
                    {
                        foreach (SyncSource localBrainInfo in localBrains)
                        {
                            // Unknown is always replaced: BrainStatusReset when the local brain is
                            // missing from the remote list, Synced when it is present.
                            BrainLocation isOnlineCommonValue = BrainLocation.Unknown;
                            if (remoteBrains.Count(b => b.BrainFileNameText == localBrainInfo.BrainEntryPath) == 0)
                            {
                                isOnlineCommonValue = BrainLocation.BrainStatusReset;
                            }
                            else
                            {
                                isOnlineCommonValue = BrainLocation.Synced;
                            }

                            // Only a changed flag is written. It is stored on the SyncSource and
                            // copied to every client access record for that path.
                            if (isOnlineCommonValue != localBrainInfo.BrainLocalFlag)
                            {
                                localBrainInfo.BrainLocalFlag = isOnlineCommonValue;
                                ApplyToAll(GetClientAccess(accountId, localBrainInfo.BrainEntryPath, false), r => r.Availability = localBrainInfo.BrainLocalFlag);
                            }
                        }
                    }
                }
                else
                {
                    // On failure, the first error, or an empty string when there is none, is
                    // reported as an Error. The result still holds whatever local brains were
                    // added.
                    progressReporter.Report(WelreLio.ThoughtNode.ErrorMessage.BuildBrainPath(remoteResult.Errors.FirstOrDefault() ?? "", accountId, WelreLio.ThoughtNode.ErrorMessage.ProgressLevel.Error, WelreLio.ThoughtNode.MessageCategory.General));
                }
            }
        }

        return result;
    }
}
