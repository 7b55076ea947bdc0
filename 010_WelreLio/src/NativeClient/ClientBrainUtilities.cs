/*
 * Update removes one client brain from this machine and reports its progress, and
 * GetClientBrainInfos builds the list of brain infos for the local client and, when asked, for a
 * server-backed client. Update works in a fixed order: it marks the status as updating, copies
 * each data-info folder with the native utilities, deletes the database records, clears plugins,
 * deletes the folders on disk and finally drops the brain from the in-memory collection. Progress
 * events go out at set milestones only when sendEvent is true. GetClientBrainInfos merges local
 * entries with the server's brain list and writes any status change back through UpdateBrain.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio.NativeClient.DataAccess;
using WelreLio.NativeClient.Domain;
using WelreLio.NativeClient.Services;
using WelreLio.Utility;
using WelreLioCore.Api.Crosscutting;
using WelreLioCore.Data;
using WelreLioCore.Data.Data;
using WelreLioCore.DataInfos;
using WelreLioCore.Diagnostics;
using WelreLioCore.Logging;
using WelreLioCore.Utility;

namespace WelreLio.NativeClient
{
    public partial class ClientBrainUtilities
    {
        public void Update(ClientInfo clientInfo, string friendlyName, UpdateEventWaiter widget, bool sendEvent = true)
        {
            // The cache for this client is cleared before any step reads client state, so the
            // whole run starts from fresh data.
            _xx__x_xx___xx_xxxx_____.ClearCache(clientInfo);
            UpInfo data = UpInfo.Create(Resources.UpdatingBrain,
                UpInfo.UpInfoStatus.NonUpdated,
                UpEventTypeEnum.Brain);

            data.PercentageDone = 1;

            if (sendEvent)
            {
                _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
            }

            // The status moves to BrainUpdating before any data is touched, and the
            // DataInfoUtilities cache is cleared right after so that later lookups see the new
            // status.
            ConvertUpInfoStatus(clientInfo, UpInfoStatusEnum.BrainUpdating);
            DataInfoUtilities.ClearCache();

            // The object returned by AllowContinueUpdateCallBack is disposed when this block ends,
            // whether by success, by the early return or by the catch.
            using (widget.AllowContinueUpdateCallBack(null))
            {
                try
                {
                    // When IsBrainLocation is true, nothing is copied or deleted; the status is
                    // set to BrainUpdated, a Skipped progress event and an error message are sent,
                    // and the method returns without the final 100 percent event.
                    if (IsBrainLocation(clientInfo))
                    {
                        ConvertUpInfoStatus(clientInfo, UpInfoStatusEnum.BrainUpdated);
                        DataInfoUtilities.ClearCache();

                        if (sendEvent)
                        {
                            data.Status = UpInfo.UpInfoStatus.Skipped;
                            _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                            _x_xx_____xxxx____xxx_x_.ErrorHappened(Resources.BrainUpdate, Resources.BrainAlreadyUpdated);
                        }

                        return;
                    }

                    // Single throws when no brain, or more than one, matches the account and id;
                    // the catch below then logs the failure and reports it.
                    Brain localBrain = __xxxx_x__x___xx_xx__xx.Single(item => item.Account == clientInfo.Account && item.BrainId == clientInfo.BrainId);

                    data.PercentageDone = 5;

                    if (sendEvent)
                    {
                        _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                    }

                    string dataInfoPath = _xx__x_xx___xx_xxxx_____.ResolveDataInfoPath(clientInfo);
                    DirectoryInfo dirInfo = new DirectoryInfo(dataInfoPath);
                    // The folder count is read once and used as the divisor for both progress
                    // loops, so the same folders are assumed to exist when they are deleted later.
                    int count = dirInfo.GetDirectories().Count();

                    INativeCoreUtilities native = _x__xx_____xx_xxx___x___.Resolve<INativeCoreUtilities>();
                    int i = 0;
                    foreach (DirectoryInfo dir in dirInfo.GetDirectories())
                    {
                        native.CopyFolder(dir.FullName, false);

                        // Copying fills the range from 5 to 25. With count 4, i runs from 0 to 3
                        // and gives 5, 10, 15 and 20, and the line after the loop sets 25. With
                        // count 0 the loop body never runs, so no division happens.
                        data.PercentageDone = 5 + (int)((float)i / (float)count * 20);

                        if (sendEvent)
                        {
                            _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                        }
                        i++;
                    }

                    data.PercentageDone = 25;

                    if (sendEvent)
                    {
                        _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                    }

                    // The first operation deletes the brain entry and the directory record for
                    // this account and brain, each only if it is found.
                    using (IClientDataConnectionOperation operation = ______x_x_x_x_x_x___.OpenOperation())
                    {
                        BrainEntry brainDomain = operation.GetBrainEntriesForClient(clientInfo.BrainId).SingleOrDefault(item => item.Account == clientInfo.Account);
                        if (brainDomain != null)
                        {
                            operation.DeleteForClient(brainDomain);
                        }

                        var directoryDomain = operation.GetDirectoryForClient(clientInfo.Account, clientInfo.BrainId);
                        if (directoryDomain != null)
                        {
                            operation.DeleteForClient(directoryDomain);
                        }
                        operation.Close();
                    }

                    ClearClientPlugins(clientInfo);


                    // A second operation deletes the brain record itself. localBrain is still in
                    // the in-memory collection at this point, so the count leaves it out by Id;
                    // when no other brain shares the account, all of the account's directories and
                    // the account are deleted, and otherwise the status is set to BrainUpdated.
                    using (IClientDataConnectionOperation operation = ______x_x_x_x_x_x___.OpenOperation())
                    {
                        operation.DeleteForClient(localBrain);
                        if (__xxxx_x__x___xx_xx__xx.Count(item => item.Id != localBrain.Id && item.Account == localBrain.Account) == 0)
                        {
                            foreach (var directoryDomain in operation.GetDirectoriesForClient(localBrain.Account))
                            {
                                operation.DeleteForClient(directoryDomain);
                            }
                            operation.DeleteForClient(localBrain.Account);

                        }
                        else
                        {
                            this.ConvertUpInfoStatus(clientInfo, UpInfoStatusEnum.BrainUpdated);
                        }
                        operation.Close();
                    }
                   

                    data.PercentageDone = 30;


                    if (sendEvent)
                    {
                        _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                    }

                    if (Directory.Exists(dataInfoPath))
                    {
                        int i1 = 0;
                        foreach (DirectoryInfo dir in dirInfo.GetDirectories())
                        {
                            Directory.Delete(dir.FullName, true);
                            // Deleting fills the range from 30 to 85. With count 4 this gives 30,
                            // 43, 57 and 71, because 13.75, 27.5 and 41.25 are cut down to whole
                            // numbers by the int cast.
                            data.PercentageDone = 30 + (int)((float)i1 / (float)count * 55);

                            if (sendEvent)
                            {
                                _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                            }
                            i1++;
                        }

                        // Each subfolder is removed first so progress can advance, and then the
                        // root data-info folder is removed recursively.
                        Directory.Delete(dataInfoPath, true);
                    }

                    data.PercentageDone = 90;

                    if (sendEvent)
                    {
                        _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
                    }

                    // The brain leaves the in-memory collection only after every delete has
                    // succeeded; after any exception it stays listed.
                    __xxxx_x__x___xx_xx__xx.Remove(localBrain);
                }
                catch (Exception ex)
                {
                    DataInfoUtilities.ClearCache();
                    // The exception is logged with event code 1427 after the cache is cleared, so
                    // the failure does not leave stale cached data behind.
                    __x__xxx__xx_xx_xx_x_x.Error(LogFormatter.Format(Resources.UpBrainFailed, new object[] { ex }), 1427);

                    if (Debugger.IsAttached)
                    {
                        // With a debugger attached the exception is rethrown instead of being
                        // turned into an error event.
                        throw;
                    }

                    if (sendEvent)
                    {
                        _x_xx_____xxxx____xxx_x_.ErrorHappened(Resources.UpBrain, Resources.UpBrainFailed);
                    }

                    return;
                }
            }

            // This point is reached only after a successful run; both the skip path and the
            // failure path return earlier.
            DataInfoUtilities.ClearCache();

            if (sendEvent)
            {
                data.PercentageDone = 100;
                // The completion message is built from friendlyName, and percent, message and
                // status are all set right before the single final event.
                data.Message = string.Format(Resources.BrainIsUpdated, friendlyName);
                data.Status = UpInfo.UpInfoStatus.Updated;
                _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(data);
            }
        }

        public List<ClientBrainInfo> GetClientBrainInfos(
            Guid clientBrainId,
            bool includeMyself,
            bool includeOthers,
            bool includeOnlySubscribed)
        {
            List<ClientBrainInfo> brainInfos = new List<ClientBrainInfo>();

            if (includeMyself)
            {
                // Brains of the local client are read with no server client.
                brainInfos.AddRange(GetLocalBrainInfos(ClientUtilities.MyselfClientId, null));
            }

            // Server lookups run only for a real client id that is neither empty nor the local
            // client's id.
            if (clientBrainId != ClientUtilities.MyselfClientId && clientBrainId != Guid.Empty)
            {
                List<ClientBrainInfo> localBrainInfos = null;
                // The server client is fetched even when includeOthers is false, because the
                // subscription branch below needs it for GetBrains.
                BrainServerClient serverClient = GetServerClient(clientBrainId);
                if (includeOthers)
                {
                    // The local entries are kept in their own list so they can be checked against
                    // the server list later; when includeOthers is false this list stays null and
                    // that check is skipped.
                    localBrainInfos = GetLocalBrainInfos(clientBrainId, serverClient);
                    brainInfos.AddRange(localBrainInfos);
                }

                if (includeOnlySubscribed)
                {
                    BrainServerAccount serverAccount = GetServerAccount(clientBrainId);
                    BrainListResult result = serverClient.GetBrains();
                    if (result.IsSuccessful())
                    {
                        List<ServerBrainInfo> serverBrainInfos = result.Data;
                        foreach (ServerBrainInfo brainInfo in serverBrainInfos)
                        {
                            // A server brain is added as Remote only when no entry with the same
                            // BrainId is already in the list, whether that entry came from the
                            // local client or from this client's local brains.
                            if (!(brainInfos.Count(item => item.BrainId == brainInfo.Id) > 0))
                            {
                                string brainPath = _x__x_xxx_xxxx__xx______.GetBrainPath(brainInfo.Id);
                                BrainOptions brainOptions = GetBrainOptions(clientBrainId, brainInfo.Id);
                                brainInfos.Add(
                                    new ClientBrainInfo(
                                        brainInfo,
                                        clientBrainId,
                                        serverAccount,
                                        serverClient,
                                        GetLocalBrain(clientBrainId, brainInfo.Id, true),
                                        null,
                                        ClientBrainStatus.Remote,
                                        true,
                                        brainPath,
                                        brainOptions));
                            }
                        }

                        if (localBrainInfos != null)
                        {
                            foreach (ClientBrainInfo localBrainInfo in localBrainInfos)
                            {
                                ClientBrainStatus status;
                                // A local brain missing from the server list becomes Deleted, and
                                // one found there becomes Normal.
                                if (serverBrainInfos.Count(item => item.Id == localBrainInfo.BrainId) == 0)
                                {
                                    status = ClientBrainStatus.Deleted;
                                }
                                else
                                {
                                    status = ClientBrainStatus.Normal;
                                }

                                // UpdateBrain is called only when the status really changes, which
                                // avoids needless writes.
                                if (status != localBrainInfo.Status)
                                {
                                    localBrainInfo.Status = status;
                                    UpdateBrain(GetLocalBrain(clientBrainId, localBrainInfo.BrainId, false), item => item.Status = localBrainInfo.Status);
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the server call fails, its first error message, or an empty string
                        // if it has none, is sent as an Error event for this client, and the list
                        // built so far is still returned.
                        _x_xx_____xxxx____xxx_x_.UpdateUpInfoProgress(UpInfo.CreateForBrain(result.Errors.FirstOrDefault() ?? "", clientBrainId, UpInfo.UpInfoStatus.Error, UpEventTypeEnum.General));
                    }
                }
            }

            return brainInfos;
        }
    }
}
