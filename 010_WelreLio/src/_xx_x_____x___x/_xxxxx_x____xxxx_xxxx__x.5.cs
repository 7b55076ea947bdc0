/*
 * Deletes a process's locally stored brain and lists the brains available to a user. The deletion
 * method holds an operation lock and reuses one update object to report progress from 1 to 100. It
 * passes each data subdirectory to a native utility, then deletes processing and pending-operation
 * rows, the local brain row and, when no other local entity refers to the same file, the file's
 * item and file rows. It finishes by deleting the data directory, unless a check on the process
 * succeeds first. The listing method merges guest-user local brains, cached brains for a user and
 * brains reported by that user's connection, and stores changed availability for cached entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IDbContext = WelreLio._xx_x_____x___x._xxxxx__x_xxx_xxxx_x___x._x_x_x_xxx__x__x_x_xx_x;
using LocalBrainEntity = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.____xx_x_____x_x_xx__x__;
using ProcessingEntity = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x__xxx_xxxxxxxx__xxxxx;
using PendingOperationEntity = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x_x_x__xx___x_x_xxx;
using BrainItemEntity = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.____xxx__x_xxxxx___x_xxx;
using BrainFileEntity = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._xxx__x___xx___x_xxxx_xx;
using BrainId = WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx;
using BrainConnection = WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.__xxxxxxxx_xx_x____xx__x;
using BrainServer = WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.__x___x__x____x_xx__x_;
using ProcessModel = WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_;
using UpdateModel = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_;
using ActionResult = WelreLio._____x__x__x__xxx_______.__xx__x_x__x_xxx_x____x_._xx__x__xxxxxxx_xxxx__x;
using UpdateSource = WelreLio._____x__x__x__xxx_______.NotificationPriority;
using TextResources = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x;
using ProcessState = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__xxxxx_xxx__x__x___x_;
using BrainEvents = WelreLio._____x__x__x__xxx_______._xxx__xxx__x_x__xx_xx_;
using INativeCoreUtilities = WelreLio._____x__x__x__xxx_______.INativeCoreUtilities;
using BrainInfo = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx._x___x____x__xx___xxxxx;
using BrainAccessInfo = WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_xx___xxxx__x_x_x_;
using RetrieveBrainInfosDM = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__x____xx__x__xxxx_xx_xx;
using RetrieveBrainInfosResult = WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.ServiceResult<WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.__x____xx__x__xxxx_xx_xx>;
using LogFormat = WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x;

namespace WelreLio._xx_x_____x___x {
    using LocalBrainInfo = __x_xxxxx_x_x____x_xxxx_;
    using BrainLoadState = BrainAvailability;
    using OperationLock = ____x_x___x___xxxxx__x__;

    public partial class _xxxxx_x____xxxx_xxxx__x {
        #region Methods

        /// <summary>
        /// A brain event is raised before the lock is taken, on the early-success path, on failure
        /// and at the end. Setting notify to false suppresses every notification and message, but
        /// the state changes and events still happen. A failure inside the lock is logged and
        /// reported, and the method returns without the final completed notification. With a
        /// debugger attached, the exception is rethrown instead.
        /// </summary>
        public void _x__xx_x_x_x__xx_____(ProcessModel process, string brainName, OperationLock operationLock, bool notify = true) {
            __xx_xxx_x_xx__xxx_x_x._x_xx_xx_x___x___xx_____(process);
            // This update object is reused for the whole run; later steps only change its progress
            // value, result and text before showing it again, starting at 1 here.
            UpdateModel update = UpdateModel._xx_xx___x_x_xx__xxxxx__(TextResources.GetText(_xxx__xx__xxx__xx_xx_x("©\u009D\u009Aoev6[CAQO'\u000B\"67\u000BB7\u001FííûÿóÃ", "ªý\u0092²åñ"), 0, false), ActionResult.Undefined, UpdateSource.Server);
            update.__xxxx___x_x__xx_____x_x = 1;
            if (notify) {
                ___x__x___x_xx__xxxx__.ShowNotification(update);
            }
            
            // The process is marked Backingup before the lock is acquired, so that state is
            // visible even while this call waits for the lock.
            __xx_xxxxx__x__x_xx__xxx(process, ProcessState.Backingup);
            BrainEvents._x___x_x_xxxxxxx__xx_x__();
            // The lock is disposed on every exit from the using block, including the early success
            // return and the return inside the catch.
            using (operationLock.__x__xxx___x__xx_x__x_x_(null)) {
                try {
                    // When this check on the process returns true, the process goes back to Idle
                    // and success is reported without touching the database or the data directory;
                    // the return also skips the completed notification at the end.
                    if (_xx__xxxx_x___x___xx__(process)) {
                        __xx_xxxxx__x__x_xx__xxx(process, ProcessState.Idle);
                        BrainEvents._x___x_x_xxxxxxx__xx_x__();
                        if (notify) {
                            update._xxx___xx_xx_xxx___xx_xx = ActionResult.Success;
                            ___x__x___x_xx__xxxx__.ShowNotification(update);
                            ___x__x___x_xx__xxxx__.ShowMessage(TextResources.GetText(_xxx__xx__xxx__xx_xx_x("ÉýúÎÆ×\u0099ú\u00A0\u00A0¶®\u0084ª\u009D\u0097\u0094k\"GsUDJ", "\u0097;\u0007³fw§ª"), 0, false), TextResources.GetText(_xxx__xx__xxx__xx_xx_x("", "\u0087$ßÌ\u007FíÓw"), 0, false));
                        }
                        return;
                    }
                    // Single throws when no entity, or more than one, matches both process keys;
                    // that exception reaches the catch below before anything has been deleted.
                    LocalBrainEntity brainEntity = _____xx_xx___x_____xx_xx.Single(entity => {
                        return entity._xxx___x___xxxxxxx___xxx == process.__xx_xxx__xx_xxx__xxx_ && entity.___x___x_xx_x__x__xxxx_ == process.___xxx__xx_xx__x__x___x_;
                    } );
                    update.__xxxx___x_x__xx_____x_x = 5;
                    if (notify) {
                        ___x__x___x_xx__xxxx__.ShowNotification(update);
                    }
                    // The subdirectory count is taken once here and is reused as the divisor in
                    // both progress loops.
                    string dataPath = __xx_xxx_x_xx__xxx_x_x._x_xxxx__x___x_____xx___(process);
                    DirectoryInfo dataDirectory = new DirectoryInfo(dataPath);
                    int directoryCount = dataDirectory.GetDirectories().Count();
                    INativeCoreUtilities nativeUtilities = _x__x_x__x_x_x__xx_x_xx.____x_x_xx__xxxxxx_x__xx<INativeCoreUtilities>();
                    int index = 0;

                    // Progress is computed before index is incremented, so with 4 directories this
                    // reports 5, 10, 15 and 20, then 25 after the loop; with no directories the
                    // body never runs and the division is never evaluated.
                    foreach (DirectoryInfo directory in dataDirectory.GetDirectories()) {
                        nativeUtilities.___xxx_xx____x_x____xx__(directory.FullName, false);
                        update.__xxxx___x_x__xx_____x_x = 5 + (int)((float)index / (float)directoryCount * 20f);
                        if (notify) {
                            ___x__x___x_xx__xxxx__.ShowNotification(update);
                        }
                        index++;
                    }

                    update.__xxxx___x_x__xx_____x_x = 25;
                    if (notify) {
                        ___x__x___x_xx__xxxx__.ShowNotification(update);
                    }

                    // Remove processing from the database
                    using (IDbContext context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_()) {
                        // Processing and pending-operation rows are looked up by the process keys
                        // and removed only if present, so a missing row is not an error; both
                        // removals are saved by one save call.
                        ProcessingEntity processing = context.__x_xx_x__x____x_xx_x__(process.___xxx__xx_xx__x__x___x_).SingleOrDefault(entity => entity._xx_xxx_x_x___xxxxxx_x_ == process.__xx_xxx__xx_xxx__xxx_);
                        if (processing != null) {
                            context.______x_xx_xx___x_x_xx_<ProcessingEntity>(processing);
                        }
                        PendingOperationEntity pending = context._x___x____x_xx__xx_x__xx(process.__xx_xxx__xx_xxx__xxx_, process.___xxx__xx_xx__x__x___x_);
                        if (pending != null) {
                            context.______x_xx_xx___x_x_xx_<PendingOperationEntity>(pending);
                        }
                        context.__________xx___x_xx__xx();
                    }

                    _x_xx_xx___x_x__x_x___xx(process);

                    // The local brain row is always removed. The file's item rows and file row are
                    // removed only when no other entity in the in-memory collection has the same
                    // file key. The entity itself is excluded by id because it stays in that
                    // collection until the end. Otherwise another local brain still uses the file,
                    // and the process is set back to Idle.
                    using (IDbContext context = _x__x___xx_x___x_____xx_._x_xxxxxx_x___xxx_xx_x_()) {
                        context.______x_xx_xx___x_x_xx_<LocalBrainEntity>(brainEntity);
                        if (_____xx_xx___x_____xx_xx.Count(entity => entity.___xxx_x___x_xx____x_ != brainEntity.___xxx_x___x_xx____x_ && entity._xxx___x___xxxxxxx___xxx == brainEntity._xxx___x___xxxxxxx___xxx) == 0) {
                            foreach (BrainItemEntity item in context.__xx__xx_x_xxx_x__xxx(brainEntity._xxx___x___xxxxxxx___xxx)) {
                                context.______x_xx_xx___x_x_xx_<BrainItemEntity>(item);
                            }

                            context.______x_xx_xx___x_x_xx_<BrainFileEntity>(brainEntity._xxx___x___xxxxxxx___xxx);
                        }
                        else {
                            __xx_xxxxx__x__x_xx__xxx(process, ProcessState.Idle);
                        }

                        context.__________xx___x_xx__xx();
                    }

                    update.__xxxx___x_x__xx_____x_x = 30;
                    if (notify) {
                        ___x__x___x_xx__xxxx__.ShowNotification(update);
                    }

                    // Delete original data directories.
                    if (Directory.Exists(dataPath)) {
                        int deleted = 0;
                        // Subdirectories are listed again and each is deleted recursively, and the
                        // data directory itself is removed after the loop. Progress reuses the
                        // earlier count, so with 4 directories it reports 30, 43, 57 and 71,
                        // because the int cast truncates 43.75, 57.5 and 71.25.
                        foreach (DirectoryInfo directory in dataDirectory.GetDirectories()) {
                            Directory.Delete(directory.FullName, true);
                            update.__xxxx___x_x__xx_____x_x = 30 + (int)((float)deleted / (float)directoryCount * 55f);
                            if (notify) {
                                ___x__x___x_xx__xxxx__.ShowNotification(update);
                            }

                            deleted++;
                        }

                        Directory.Delete(dataPath, true);
                    }

                    update.__xxxx___x_x__xx_____x_x = 90;
                    if (notify) {
                        ___x__x___x_xx__xxxx__.ShowNotification(update);
                    }

                    // The entity leaves the in-memory collection only after every database and
                    // disk step has succeeded; if any step throws, it stays there.
                    _____xx_xx___x_____xx_xx.Remove(brainEntity);
                }
                catch (Exception ex) {
                    BrainEvents._x___x_x_xxxxxxx__xx_x__();

                    // The exception is logged first; it is then either rethrown under a debugger
                    // or reported to the user by message.
                    _x__xx_xxx___xxx__x___x_.__x__x__xx__x_xx_x_xx_x_(LogFormat.__x_xx_xx_xxx_x_xxxx_x_x(_xxx__xx__xxx__xx_xx_x("4f ", "à¸?vN\u0004;ba&ØÝ\u0013YÜ»\u0098ß"), new object[] { ex }), 1449);
                    if (Debugger.IsAttached) {
                        throw;
                    }

                    if (notify) {
                        ___x__x___x_xx__xxxx__.ShowMessage(TextResources.GetText(_xxx__xx__xxx__xx_xx_x("\u0086\u00A0±»±\u0082Â·\u009Fnldr\\WMZTo\u001C&\"1\u0001", ""), 0, false), TextResources.GetText(_xxx__xx__xxx__xx_xx_x("", "\u0094½ÛRÆ"), 0, false));
                    }
                    return;
                }
            }

            BrainEvents._x___x_x_xxxxxxx__xx_x__();
            if (notify) {
                update.__xxxx___x_x__xx_____x_x = 100;
                // The completed notification sets progress to 100 and formats its text with
                // brainName as the only argument; only a run that finished the whole deletion
                // reaches it.
                update.__xx__x_xxx_x_x_xx___x__ = TextResources.GetText(_xxx__xx__xxx__xx_xx_x("ÊüýÏÅÖ\u0096û£¡±¯\u0087«\u0082\u0096\u0097h#P~NLDRZ", "\u001Ez»:\\"), new string[] { brainName });
                update._xxx___xx_xx_xxx___xx_xx = ActionResult.Completed;
                ___x__x___x_xx__xxxx__.ShowNotification(update);
            }
        }

        /// <summary>
        /// Builds the list in a fixed order: guest-user local brains, then cached brains for
        /// brainId, then remote brains not already listed. The cached and remote parts are skipped
        /// entirely when brainId is the guest user id or Guid.Empty.
        /// </summary>
        public List<LocalBrainInfo> _xx_x_xxx__xx_xxxx__xx_(Guid brainId, bool includeLocal, bool includeCached, bool includeRemote) {
            List<LocalBrainInfo> result = new List<LocalBrainInfo>();
            if (includeLocal) {
                // Local brains are fetched for the guest user id with a null connection.
                result.AddRange(__x___x__x_x__xxx_x___x(BrainId.GuestUserId, null));
            }

            if (brainId != BrainId.GuestUserId && brainId != Guid.Empty) {
                List<LocalBrainInfo> cachedBrains = null;
                // The connection is fetched whenever brainId is a real user, even if both cached
                // and remote are excluded; it is passed to cached entries and used for the remote
                // request.
                BrainConnection connection = _x_xxxxx_x_xx__xxx__xxxx(brainId);
                if (includeCached) {
                    cachedBrains = __x___x__x_x__xxx_x___x(brainId, connection);
                    result.AddRange(cachedBrains);
                }

                if (includeRemote) {
                    BrainServer server = _xx_xx_x_x__x_xx_x___xxx(brainId);
                    RetrieveBrainInfosDM response = connection._xxx__xxxxx_xxx_x__xx_x();

                    // On failure, only the first error, or an empty string when the list has none,
                    // is shown as a local error notification, and the list is returned without
                    // remote entries.
                    if (((RetrieveBrainInfosResult)response).IsSuccess()) {
                        List<BrainInfo> brainInfos = response.Data;
                        foreach (BrainInfo brainInfo in brainInfos) {
                            // A remote brain is added only when no entry already in the list has
                            // its id, including remote entries added earlier in this loop. So a
                            // brain that is both cached and reported remotely appears once, as the
                            // cached entry. When includeCached is false, such brains are added as
                            // new remote entries.
                            if (result.Count(info => info.____xxx______x_xx______x == brainInfo._____x_x__xxx_x_xx__x__x) == 0) {
                                string xFullFilePath = __xx_x__x_x_xxx_x_xxx_x_.__xxx____x_xx_xxxx_(brainInfo._____x_x__xxx_x_xx__x__x);
                                BrainAccessInfo accessInfo = ____x__x____x__xxx_x_xxx(brainId, brainInfo._____x_x__xxx_x_xx__x__x);
                                // Each new remote entry carries the server and connection for
                                // brainId, the path and access info for the brain's id, and a
                                // fixed availability state.
                                result.Add(new LocalBrainInfo(brainInfo, brainId, server, connection, 
                                    _x____xxx_x_x_xxxxxxx__(brainId, brainInfo._____x_x__xxx_x_xx__x__x, true), null, BrainLoadState._xxxxxxx___xxxx_xxx_, true, xFullFilePath, accessInfo));
                            }
                        }
                        
                        // Cached availability is reconciled only when cached brains were loaded
                        // and the remote request succeeded. Each cached brain gets one state when
                        // the remote list lacks its id and another when it contains it.
                        if (cachedBrains != null) {
                            // Update the State
                            foreach (LocalBrainInfo localBrainInfo in cachedBrains) {
                                BrainLoadState xState = BrainLoadState.__x__xx_x__xx_x__x___x_;
                                if (brainInfos.Count(info => info._____x_x__xxx_x_xx__x__x == localBrainInfo.____xxx______x_xx______x) == 0) {
                                    xState = BrainLoadState._x__x_x____x__xxx_x;
                                }
                                else {
                                    xState = BrainLoadState.__xxx__xx__xx__x_xxx_xxx;
                                }
                                
                                // The stored entity is updated only when the availability changes,
                                // through a setter callback for the key built with false as its
                                // third argument.
                                if (xState != localBrainInfo.Availability) {
                                    localBrainInfo.Availability = xState;
                                    _xxxxx__xx_____xx_xx_xx(_x____xxx_x_x_xxxxxxx__(brainId, localBrainInfo.____xxx______x_xx______x, false), 
                                        (LocalBrainEntity entity) => {
                                            entity._xxxx___xxxxx___xxxxx__ = localBrainInfo.Availability;
                                    });
                                }
                            }
                        }
                    }
                    else {
                        ___x__x___x_xx__xxxx__.ShowNotification(UpdateModel.___x___x__xxxx___x___x_(((RetrieveBrainInfosResult)response).Errors.FirstOrDefault() ?? "", brainId, ActionResult.Error, UpdateSource.Local));
                    }
                }
            }

            return result;
        }
        #endregion
    }
}
