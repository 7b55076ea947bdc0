/*
 * Decides whether a brain can be synchronised now, in which mode, and over which time window, and
 * then runs that synchronisation through the brain's own logic object. Both public entry points go
 * through CheckSyncState. It asks the brain logic whether syncing is possible today and settles
 * the mode. For Update mode it calls BuildSyncPointDetails to gather the common sync points and
 * the window. It then runs the brain upload on a worker task while the exchange manager works on
 * the calling thread. The first public method then loads any existing ids and hands everything to
 * the brain logic. The second only reports the check's outcome.
 */
namespace WelreLio.___x__xx_xxx__x__xx_xx_._xxxxx__xxxx_xxxxx_xx_x_
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio;
    using WelreLio.___x__xx_xxx__x__xx_xx_.___xx_____xxxx_x_x___x_x;
    using WelreLio._x_x___xxx_xx___xxx__x_;
    using WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x;
    using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
    using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;

    public sealed class ____xxxxx_xx___xx_x_x___
    {
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.IDataExchangeLogger logger;
        private readonly IClientLogic clientLogic;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.IBrainDataConnectionManager brainDataConnectionManager;
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__xxx___xx_xxxx_x___x__x exchangeManager;
        private readonly IClientDataConnectionManager clientDataConnectionManager;
        /// <summary>
        /// Supplies the per-brain state records that CheckSyncState turns into a dictionary for the
        /// upload task in Update mode.
        /// </summary>
        private readonly _xxx___x_x___xxx___x_x brainStateRepository;

        public ____xxxxx_xx___xx_x_x___(
            IClientLogic clientLogic,
            WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.IBrainDataConnectionManager brainDataConnectionManager,
            WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.__xxx___xx_xxxx_x___x__x exchangeManager,
            IClientDataConnectionManager clientDataConnectionManager,
            WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x.IDataExchangeLoggerProvider loggerProvider,
            _xxx___x_x___xxx___x_x brainStateRepository)
        {
            this.clientLogic = clientLogic;
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.exchangeManager = exchangeManager;
            this.clientDataConnectionManager = clientDataConnectionManager;
            this.brainStateRepository = brainStateRepository;

            // The logger is created once from the provider and shared by all calls on this
            // instance.
            this.logger = loggerProvider.__xxx___x__x_x_xx____x(Decode(string.Empty, string.Empty));
        }

        /// <summary>
        /// Runs a sync for the request. A failed check returns its errors unchanged. A refused
        /// check returns a failed result carrying the reason text and the flag copied from the
        /// check. A check that set neither of its two work flags returns a result marked false.
        /// Otherwise the sync point details and existing ids are chosen according to the mode, and
        /// the brain logic does the work.
        /// </summary>
        public ______xxxx_x__x_x_xx_xx_ _x__x_xxx_x___xx______x_(_xxx_xx_xxx__xxx_____x_x request)
        {
            var brainLogic = this.clientLogic.__x_____xxx___xx__xx_x(request.____xx__x__xx_x__x_x__xx);
            // Passing true makes the check also refuse an Update while any pending item matches,
            // which the status-only method below skips.
            var checkResult = this.CheckSyncState(request.__xx_x____x_xx__xxx__x, request._xxxx_x__x_xx_x, true);
            if (checkResult._xx__xx_xxxxx__x__x__x_())
            {
                return checkResult.__x_xx____xxx_xxx_xxxx<______xxxx_x__x_x_xx_xx_>();
            }

            var checkDetails = checkResult.Item;
            // A refused check still arrives as a successful result, so the refusal is found only
            // through this flag and not through the error path above.
            if (!checkDetails._x_xxx_____xx_xx_xxx___x)
            {
                var failedResult = __xx_x_xxx_xx__x__xxxx<______xxxx_x__x_x_xx_xx_>.__xx_x____xx___xx_x__xx_(
                    new string[] { Decode("KnxsK_\u0012J9)-o|", "è*\u001D×åÖ´\u0092æíRc?t\u001F") + checkDetails.__x_xxx_xxxxx_x_x___xx_x });
                // Copies the check's flag onto the failed result so the caller can tell the kinds
                // of refusal apart; one FailReason case in CheckSyncState sets it to false.
                failedResult._x_xxxx___x_xxxx______ = checkDetails._x_xxxxx___xx_xx__xxxx__;
                return failedResult;
            }

            // In Update mode both flags come from the exchange and upload results; in other modes
            // they are true only for Full or Partial, so any other mode ends here with nothing to
            // do.
            if (!checkDetails._xx___x__xx_xxx_x_x___x_ && !checkDetails._x_xxx_xxxxx__xxxx__xxx)
            {
                return new ______xxxx_x__x_x_xx_xx_() { _xx_xx_xx_x_xxxx_x_xx = false };
            }

            _xxxxxx_x_x_x_xxxxx_ syncPointDetails;
            List<Guid> existingIds;
            // Update reuses the window built by BuildSyncPointDetails during the check, so the
            // window matches the sync points that the pending-item check and the upload saw.
            if (checkDetails._x_x_x__xx__xxx__xxx_xx == _xx_x__xx___xx__xxxx_xx_.Update)
            {
                syncPointDetails = checkDetails._x_xxx_xx_xx__x___x_x_x;
                // The client connection is disposed as soon as the ids are read, before the
                // long-running brain logic call below.
                using (var client = this.clientDataConnectionManager.__xxx___xx_xxx___x__x__x())
                {
                    existingIds = client.__x_x_x_x__xx__xxxx_xx_x(request.____xx__x__xx_x__x_x__xx, request.__x_xxx___xxx__x________).Select(_ => _.__xx__xxx__xxxx__xxx_x__).ToList();
                }

                if (existingIds.Count > 0)
                {
                    // The count is formatted with "#,0", so 1234 is logged as "1,234"; nothing is
                    // logged when there are no existing ids.
                    this.logger.___x_x_x_____xx___x_xxxx(___x______x_xx_xx___xx_x.Informational, request, Decode("ËÅÑËÇÈª¤¶ø", string.Empty) + existingIds.Count.ToString("#,0") + Decode(string.Empty, "õßÞo¢¦´Fä"), 80);
                }
            }
            else
            {
                // One UtcNow value feeds both NewSyncPointDateTime and WindowCloseDateTime, so the
                // close is exactly the constant span after the new point. WindowOpenDateTime is
                // set to DateTime.MinValue, which leaves the window open from the earliest
                // possible time.
                var now = DateTime.UtcNow;
                syncPointDetails = new _xxxxxx_x_x_x_xxxxx_()
                {
                    BrainId = request.__x_xxx___xxx__x________,
                    NewSyncPointDateTime = now,
                    WindowOpenDateTime = DateTime.MinValue,
                    WindowCloseDateTime = now + ____xx_x_x__x_xxx_x___.__xxxxx_xxxx__xx_x___xx,
                };

                existingIds = new List<Guid>();
            }

            // Outside Update mode, existingIds is an empty list rather than null.
            var syncDayResults = brainLogic.________x______x_xxx__x(request.___x__x_____xx_xxx_xxxxx, request.__x_xxx___xxx__x________, syncPointDetails, checkDetails._x_x_x__xx__xxx__xxx_xx, existingIds, request._xx_xx__xx_x__xx___xx___);
            if (!syncDayResults._xxx__x_xxxx__xxxxxx_xx())
            {
                return syncDayResults.__x_xx____xxx_xxx_xxxx<______xxxx_x__x_x_xx_xx_>();
            }

            // The returned result carries the mode, window and ids that were actually used, so the
            // caller sees what was synced and not what it asked for.
            return new ______xxxx_x__x_x_xx_xx_()
            {
                __x__xxx_x_xx__xx_xx__x = checkDetails._x_x_x__xx__xxx__xxx_xx,
                _x__x_x_x__x_xx_x__xxx_ = syncPointDetails,
                _xx_xx_xx_x_xxxx_x_xx = true,
                __xx_x__xxxxx_x___x____x = syncDayResults.Item,
                ____x_xxx_xxx___x__x_ = existingIds,
            };
        }

        /// <summary>
        /// Returns the check result without syncing and without the pending-item test. When the
        /// check yields no item, as on its error path, the first error text is reported with
        /// ____xx___xxxxx__xxx__xxx set to true.
        /// </summary>
        public _xx____xx_x__x__x_x_xx ___xx______xxx_xx__xx(__xxx___x_xxxx____xxx___ request)
        {
            ____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx> checkResult;
            checkResult = this.CheckSyncState(request.__xx__xx__x_x_xxx___x__x, request._xx___xx__xxx__x_x_xxx, false);
            if (checkResult.Item != null)
            {
                return checkResult.Item;
            }
            else
            {
                return new _xx____xx_x__x__x_x_xx() { ____xx___xxxxx__xxx__xxx = true, __x_xxx_xxxxx_x_x___xx_x = checkResult.Errors[0] };
            }
        }

        /// <summary>
        /// Works out whether and how the brain may sync. A refusal is returned as a successful
        /// result whose _x_xxx_____xx_xx_xxx___x is false; only failures of the calls it makes come
        /// back as errors. In Update mode it also runs the upload and the exchange before
        /// returning.
        /// </summary>
        private ____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx> CheckSyncState(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brainInfo, _xx_x__xx___xx__xxxx_xx_ requestedMode, bool checkPendingItems)
        {
            _xxxxxx_x_x_x_xxxxx_ syncPointDetails;
            Dictionary<Guid, _xx___xxx_____x__x__x_xx> brainStates;
            _xx____xx_x__x__x_x_xx result = new _xx____xx_x__x__x_x_xx();
            var brainLogic = this.clientLogic.__x_____xxx___xx__xx_x(brainInfo.___xx_xxxxx__x_x__xxxx_);
            // The sync day is judged against the current UTC time, so the same brain can get
            // different answers at different moments.
            var syncDay = brainLogic._xxx_xxxxx___xxx___x_xx(brainInfo.__x_xxx__x_x_x_____x___, DateTime.UtcNow);
            if (syncDay._xx__xx_xxxxx__x__x__x_())
            {
                return syncDay.__x_xx____xxx_xxx_xxxx<____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>>();
            }

            if (!syncDay.CanSync)
            {
                result._x_xxx_____xx_xx_xxx___x = false;
                result._x_xxxxx___xx_xx__xxxx__ = true;
                // Each known FailReason selects its own message text; SyncDayIsTooOldInDbPoller
                // and SyncDayIsTooOldInBrainUploadLiveData share one. Any unlisted reason falls to
                // the default message.
                switch (syncDay.FailReason)
                {
                    case __x_x_x_x_xxxx___x____xx.OperationInProgress:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode("Ùèöü\u0088èÆÉ\u00AD»þ\u0083·\u0088\u0089·\u0093doue{KOV", "ð\u008C9Ó\u0088=uæ²Ä"), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.SyncDayAlreadyExistsInDbPoller:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode("ê¹©\u00ADû\u0099\u0091\u0098\u009E\u008A.R`tiWB^JV<(0", "Ýñæ\u0003$\u00142NNTw"), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.SyncDayAlreadyExistsInDbBrainUploadLiveData:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode(string.Empty, "ç\u001E°¥§áO"), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.DbPollerIsWorkingOnThisBrain:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode("eD*(|\u001C\u0012\u0015\u0001\u0007RÁøðññïÞõÈ±\u00A0·¹·\u008B\u008B½\u009FuNE^Z", string.Empty), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.BrainUploadLiveDataIsWorkingOnThisBrain:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode(string.Empty, "°¨é\u0096IÑgÇ,¸"), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.SyncDayIsTooOldInDbPoller:
                    case __x_x_x_x_xxxx___x____xx.SyncDayIsTooOldInBrainUploadLiveData:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode("ê¹©\u00ADû\u008F\u0086\u0098\u0087\u009DrN}EnFZPJV(*", string.Empty), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.NewSyncDayIsNewerThanUpdateWindow:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode(string.Empty, "<\u00140MÖÜU\"\u0015"), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.ManualUploadClientVersionDoesNotSupportIt:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode(string.Empty, string.Empty), 0, false);
                        break;
                    case __x_x_x_x_xxxx___x____xx.SysLiveDataIsNotAllowedBeforeFirstImport:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode(string.Empty, string.Empty), 0, false);
                        break;

                    case __x_x_x_x_xxxx___x____xx.EvDataUploadIsInProgress:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(
                            Decode("\u00121!5s!\u0019\0\u0016ò©ÝìòÀùÔÊÉ¯®±¨·\u0087\u0091\u0081\u009FoauyNL", string.Empty), 0, false);
                        // Only this reason clears the flag that the other refusal cases set to
                        // true before the switch.
                        result._x_xxxxx___xx_xx__xxxx__ = false;
                        break;

                    default:
                        result.__x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode(string.Empty, "\u001AV|çhÂõ"), 0, false);
                        break;
                }

                return ____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>._x____x_xx_xxx_x__xx__xx(result);
            }

            _xx_x__xx___xx__xxxx_xx_ mode;
            // When this static test passes, Update is forced and the requested mode and the sync
            // point lookup are skipped.
            if (_xxx__xx_x_______xx__x._x__x_x__x_x__xx___xx___(brainInfo.__x_xxx__x_x_x_____x___, brainInfo.___xx_xxxxx__x_x__xxxx_))
            {
                mode = _xx_x__xx___xx__xxxx_xx_.Update;
            }
            else
            {
                mode = requestedMode;
                // For Full or Update, the real mode depends on whether a sync point exists. A
                // requested Full becomes Update when there is one, and a requested Update falls
                // back to Full when there is none. Any other requested mode, such as Partial, is
                // kept unchanged.
                if (requestedMode == _xx_x__xx___xx__xxxx_xx_.Full || requestedMode == _xx_x__xx___xx__xxxx_xx_.Update)
                {
                    var hasSyncPoint = brainLogic.__x_xx_x_xx__xx___x____x(brainInfo.__x_xxx__x_x_x_____x___);
                    if (hasSyncPoint._xx__xx_xxxxx__x__x__x_())
                    {
                        return hasSyncPoint.__x_xx____xxx_xxx_xxxx<____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>>();
                    }
                    else
                    {
                        mode = hasSyncPoint.Item ? _xx_x__xx___xx__xxxx_xx_.Update : _xx_x__xx___xx__xxxx_xx_.Full;
                    }
                }
            }

            result._x_x_x__xx__xxx__xxx_xx = mode;
            if (mode == _xx_x__xx___xx__xxxx_xx_.Update)
            {
                // Builds the window before anything else runs, so an error here stops the check
                // before any connection, upload or exchange work starts.
                var sanityResult = this.BuildSyncPointDetails(brainInfo, brainLogic);
                if (sanityResult._xx__xx_xxxxx__x__x__x_())
                {
                    return sanityResult.__x_xx____xxx_xxx_xxxx<____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>>();
                }

                syncPointDetails = sanityResult.Item;
                if (checkPendingItems)
                {
                    using (var connection = this.brainDataConnectionManager._xxx_xxx___xx__x___x_xx(brainInfo))
                    {
                        // Any single matching pending item inside the window is enough to refuse
                        // the sync, with the flag set to true.
                        if (connection._x_xx__xxxx_xx_x__x<_xxx__x_x_xxx__x__xxx_x>(syncPointDetails).Any(_ => _._x_x_x____xx_xx_xxxx____()))
                        {
                            return ____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>._x____x_xx_xxx_x__xx__xx(new _xx____xx_x__x__x_x_xx()
                            {
                                _x_xxx_____xx_xx_xxx___x = false,
                                __x_xxx_xxxxx_x_x___xx_x = __xx_xx_x_x_xx__x___xx__.GetText(Decode("m<\"0t$\u001A\u001D\u0019\u000FªÂüïÁËÇÑì¢¾¹«", "\u001B<\u0014Ò\u0001h17Ax@\u001B¼]\u0086"), 0, false),
                                _x_xxxxx___xx_xx__xxxx__ = true,
                            });
                        }
                    }
                }

                // Dictionary.Add throws ArgumentException if two state records share a key, so
                // each key must be unique per brain. The dictionary is fully built before the task
                // below reads it.
                brainStates = new Dictionary<Guid, _xx___xxx_____x__x__x_xx>();
                foreach (var brainState in this.brainStateRepository.__x___xxx_x_x___xxx___x(brainInfo.__x_xxx__x_x_x_____x___))
                {
                    brainStates.Add(brainState._xxxx__xx___x__xxx__xxx, brainState._x__x__x__x__xx_x____xx);
                }

                // The upload runs on a thread pool thread so that the exchange call below can run
                // at the same time. Exception logging is attached first so that a fault in the
                // task is logged.
                var uploadTask = Task.Run(() => brainLogic.__xx___xx__x_x_xxx____xx(brainInfo.__x_xxx__x_x_x_____x___, syncPointDetails, brainStates));
                WelreLio.___x_xx_x___xx__x__x._xxxx_____x__x_x_xx_x___.EnableExceptionLogging(uploadTask);

                var exchangeResult = this.exchangeManager.__xx__xx_x_x__xxx_xxx(brainInfo, syncPointDetails);

                // Reading Result blocks until the upload finishes. If the task faulted, it throws
                // an AggregateException instead of returning a result.
                var uploadResult = uploadTask.Result;
                if (uploadResult._xx__xx_xxxxx__x__x__x_())
                {
                    return uploadResult.__x_xx____xxx_xxx_xxxx<____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>>();
                }

                result._x_xxx_____xx_xx_xxx___x = true;
                result._xx___x__xx_xxx_x_x___x_ = exchangeResult;
                result._x_xxx_xxxxx__xxxx__xxx = uploadResult.Item.__x____xxxxxxx__xxx__xx_;
                result._x_xxx_xx_xx__x___x_x_x = syncPointDetails;
            }
            else
            {
                result._x_xxx_____xx_xx_xxx___x = true;
                // Without an upload or exchange, the two work flags only record whether the mode
                // is Full or Partial.
                result._xx___x__xx_xxx_x_x___x_ = mode == _xx_x__xx___xx__xxxx_xx_.Full;
                result._x_xxx_xxxxx__xxxx__xxx = mode == _xx_x__xx___xx__xxxx_xx_.Partial;
            }

            return ____x_____x_x_x__xx___xx<_xx____xx_x__x__x_x_xx>._x____x_xx_xxx_x__xx__xx(result);
        }

        /// <summary>
        /// Computes the Update window. It pages through sync point ids from the brain logic and
        /// keeps the first found point as CommonSyncPointId. Each later point no earlier than the
        /// window start is added to AdditionalCommonSyncPointIds. It returns an error if the id
        /// lookup fails or no point is found at all.
        /// </summary>
        private ____x_____x_x_x__xx___xx<_xxxxxx_x_x_x_xxxxx_> BuildSyncPointDetails(WelreLio._x_x___xxx_xx___xxx__x_._xx_x__x_xxx______xxx__x brainInfo, WelreLio.___x__xx_xxx__x__xx_xx_.___xx_xx____x__xxxx____x._x___xx_x___xx_xx_xx_xx brainLogic)
        {
            _xxxxxx_x_x_x_xxxxx_ details = new _xxxxxx_x_x_x_xxxxx_();
            details.BrainId = brainInfo.__x_xxx__x_x_x_____x___;
            details.NewSyncPointDateTime = DateTime.UtcNow;
            // The window closes the constant span after the new sync point, using the same UtcNow
            // value as NewSyncPointDateTime.
            details.WindowCloseDateTime = details.NewSyncPointDateTime + ____xx_x_x__x_xxx_x___.__xxxxx_xxxx__xx_x___xx;
            DateTime? earliestDateTime = null;
            ____x_____x_x_x__xx___xx<List<Guid>> idsResult;
            int offset = 0;
            bool stop = false;
            // Ends on an empty page, on the first point older than the window start, or on a
            // lookup error. Because the scan stops at the first older point, the order of the
            // returned ids decides which points are collected.
            while (true)
            {
                idsResult = brainLogic._x_x_xx_______xxxxxx(brainInfo.__x_xxx__x_x_x_____x___, offset);
                if (!idsResult._xxx__x_xxxx__xxxxxx_xx())
                {
                    return __xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<_xxxxxx_x_x_x_xxxxx_>>.__xx_x____xx___xx_x__xx_(
                        new string[]
                        {
                            __xx_xx_x_x_xx__x___xx__.GetText(
                                Decode("\u009C¯³\u0087Å·\u008Bsg}8[EB^\\$\u0013!\u00079\u0017\u0018\u0018\u001D\tãÞíõÁùßÞÐ±¿", "Å\t\u0095k"),
                                new string[] { idsResult.Errors.FirstOrDefault() }),
                        });
                }

                var ids = idsResult.Item;
                // An empty page means every id has been read.
                if (ids.Count == 0)
                {
                    break;
                }

                using (var connection = this.brainDataConnectionManager._xxx_xxx___xx__x___x_xx(brainInfo))
                {
                    foreach (Guid id in ids)
                    {
                        var syncPoint = connection.____xxx_____x__xx_x____<____xx__xxx__xx_x______x>(id);
                        // Ids whose sync point is not found are skipped, but they still count
                        // towards the offset.
                        if (syncPoint is not null)
                        {
                            if (!earliestDateTime.HasValue)
                            {
                                // The window start is the first found point's date minus the same
                                // span that sets the close. For example, if that span were two
                                // hours and the first point were at 10:00, the window would open
                                // at 08:00. A later point at 09:00 would be added, and one at
                                // 07:30 would stop the scan.
                                earliestDateTime = syncPoint._xx__xxxx____x_xx__x - ____xx_x_x__x_xxx_x___.__xxxxx_xxxx__xx_x___xx;
                                details.CommonSyncPointId = syncPoint.Id;
                            }
                            else if (syncPoint._xx__xxxx____x_xx__x >= earliestDateTime)
                            {
                                details.AdditionalCommonSyncPointIds.Add(syncPoint.Id);
                            }
                            else
                            {
                                // Setting stop as well as breaking is needed because this break
                                // leaves only the foreach; the flag then ends the outer while loop
                                // after the connection is disposed.
                                stop = true;
                                break;
                            }
                        }
                    }
                }

                if (stop)
                {
                    break;
                }

                // Advances by the page size, including skipped ids, so the next call starts right
                // after this page.
                offset += ids.Count;
            }

            // No found sync point means there is no common base for an Update, so the whole check
            // fails.
            if (!earliestDateTime.HasValue)
            {
                return __xx_x_xxx_xx__x__xxxx<____x_____x_x_x__xx___xx<_xxxxxx_x_x_x_xxxxx_>>.__xx_x____xx___xx_x__xx_(
                    new string[]
                    {
                        __xx_xx_x_x_xx__x___xx__.GetText(
                            Decode("ÇâÌÊ\u009EòÌ·£¡ô¯\u0087¬\u0099\u0090hc}IXFLfR-%&", "Ï!VM("), 0, false),
                    });
            }

            // The window opens at the first point's date minus the span, not at the oldest point
            // collected.
            details.WindowOpenDateTime = earliestDateTime.Value;
            return ____x_____x_x_x__xx___xx<_xxxxxx_x_x_x_xxxxx_>._x____x_xx_xxx_x__xx__xx(details);
        }

        /// <summary>
        /// XORs each character with a value derived from the first four characters of key, so key
        /// needs at least four characters. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The sum of the four characters is cast to char, so it wraps modulo 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // % binds tighter than ^, so the mask is (seed + 7·index) mod 255. For example,
                // key characters 'a', 'b', 'c' and 'd' give a seed of 394. The mask is then 139 at
                // index 0 and 146 at index 1.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
