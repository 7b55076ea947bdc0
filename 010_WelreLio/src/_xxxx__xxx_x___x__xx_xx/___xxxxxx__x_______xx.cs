/*
 * Decides whether a client representative may exchange data with a brain, and builds the result of
 * that exchange. PrepareExchangeData runs the sync check, picks an exchange state and, when the
 * request timestamp counts as processed, finds a common sync point through FindCommonSyncPoint and
 * gathers change flags. The request method calls it with pending syncs checked, then reads changed
 * ids and hands everything to the representative. The fetch method calls it without that check and
 * folds any error into the returned data object. The only shared state is the set of readonly
 * dependencies given to the constructor, so separate calls share no mutable data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.__xxx_x_xxx____x_xx__x_x;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._xxxx__xxx_x___x__xx_xx.__xxxxx_x_x_x__x____xxxx;
using WelreLio._xxxx__xxx_x___x__xx_xx.______xx_xx___xx__x_____;
using WelreLio._xxxx__xxx_x___x__xx_xx._x_x_________x_x_x_xxxxx;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
    namespace ______x_____x_xx_x_
    {
        // Implementor of a client representative's data exchange.
        public sealed class ___xxxxxx__x_______xx
        {
            /// <summary>
            /// Written only through the message method in the request path, and only when changed
            /// ids were found.
            /// </summary>
            private readonly IDataExchangeLogger _logger;
            private readonly IClientLogic _clientLogic;
            private readonly IBrainDataConnectionManager _brainCommon;
            /// <summary>
            /// Used only to ask whether service data changed since the chosen sync point.
            /// </summary>
            private readonly _x_x__x_xxx_x__x_x_____x _serviceBrainData;
            /// <summary>
            /// Opened only in the request path, to read the changed records for the requesting
            /// client and brain.
            /// </summary>
            private readonly IClientDataConnectionManager _clientBrainCommon;
            /// <summary>
            /// Supplies the per-brain entries that fill the states dictionary passed to the
            /// representative's exchange call.
            /// </summary>
            private readonly _xx_xxx_____xx__xxx_x___ _clientMetaData;

            //---------------------------------------------------------------------------
            // Prepare the data exchange for this client.
            // clientLogic - Provides core client functionalities.
            // brainCommon - Provides core brain functionalities.            
            // serviceBrainData - Provides data helper functions for services.
            // clientBrainCommon - Provides core client functionalities.
            // loggerProvider - Provides logger instances.
            // clientMetaData - Provides helper functions for client meta data.
            public ___xxxxxx__x_______xx(
                IClientLogic clientLogic,
                IBrainDataConnectionManager brainCommon,
                _x_x__x_xxx_x__x_x_____x serviceBrainData,
                IClientDataConnectionManager clientBrainCommon,
                IDataExchangeLoggerProvider loggerProvider,
                _xx_xxx_____xx__xxx_x___ clientMetaData)
            {
                _clientLogic = clientLogic;
                _brainCommon = brainCommon;
                _serviceBrainData = serviceBrainData;
                _clientBrainCommon = clientBrainCommon;
                _clientMetaData = clientMetaData;
                // This is the only dependency not stored as passed: one logger is requested from
                // the provider here and kept for the instance's lifetime.
                _logger = loggerProvider.__xxxxx_xx_xxx_xxxx___x(DecodeString("gR$\n=74\nE1\u0015éâàá²ðÓßÛ\u0091\u0095´º¸¬\u008C\u0097\u0098\u008Aol`tP", ""));
            }

            //---------------------------------------------------------------------------
            // Request a data exchange as client with the master.
            public 
                ____x__x__x__xx_xx____    _x_x_____x__x_xxxx_xxxx(__xx_xx_x__xx___xx_x___ request)
            {
                // The representative is resolved again here, separately from the lookup inside
                // PrepareExchangeData, and this instance is the one that receives the final
                // request.
                __xxx__x_xxxx_xx______ clientRepresentative = _clientLogic
                    ._xxx_x___x_x_xxxx__x__x_(request.__xxx__x_xx_xxx__xxxx__);
                // Passing true makes PrepareExchangeData also refuse when a record tied to the
                // common sync point still reports pending work.
                var exchangeDataResult = PrepareExchangeData(
                    request._____xx__x__x_x___xx_x__, request._x_xxx_x_xxxx_x_x_xxxx__, true);
                
                // A failed preparation is converted to the response type so that its errors reach
                // the caller unchanged.
                if (exchangeDataResult.__x_x__x_xxxx__xxxx_____())
                {
                    return exchangeDataResult
                        ._xxxxx_x_xx___xx_x____<____x__x__x__xx_xx____>();
                }
                _xxx_x____xx__x__xxx_x_ exchangeData = exchangeDataResult.Item;

                // A refusal comes back as successful preparation data with this flag false, so it
                // is turned into an error here: a fixed prefix is joined to the refusal text, and
                // the accompanying flag is copied onto the failure.
                if (!exchangeData._x__x__x_x____x__xx__x__)
                {
                    var failure = ServiceResultBase<____x__x__x__xx_xx____>
                        .CreateError(new[] {
                            DecodeString("`K_VP2m'\"\u000C\nJW", "Óé:+nå\u0019") + exchangeData.__xx_x_x_x_xxx_x_xxx___ });
                    failure
                        .___xx_x__x__xxx_xx_xx_xx =
                            exchangeData._xx_xx______x___x___x_x;
                    return failure;
                }

                // When neither change flag is set, the response has its flag false and no sync
                // point or ids, and the representative is never called.
                if (!exchangeData._x_xxx__x____x____x_x_x
                    && !exchangeData.__xxx___x____xx__xxxx_)
                {
                    return new ____x__x__x__xx_xx____
                    {
                        ___xx_x___x___xx____x_xx = false,
                    };
                }
                _xx_xx__xx__x_xxxxxxxxx_ syncPoint;
                List<Guid> changedIds;

                // Only the processed state has a common sync point from preparation. Here that
                // point is reused, and the changed records are read for this client and brain and
                // reduced to their ids.
                if (exchangeData._____x__x__x_x_xx_xx__x == ___xxx___xxx______xx_xx.RequestTimestampProcessed)
                {
                    syncPoint = exchangeData._xxx_x_____x_xx___xxxx_;

                    // The using block disposes the connection before logging and before the
                    // representative call, so the connection stays open only for the read.
                    using (_x____x_____xx__x_xxxx connection = _clientBrainCommon
                        ._xxx_x_xx_x_xx_x__x___x_())
                    {
                        changedIds = connection
                            .__x_______x__xx_x__x__x_(request.__xxx__x_xx_xxx__xxxx__,
                                request._xxx_xx_x__xx__x_x_x)
                            .Select(record => record._xxx_____x_x_x_xx__x_x_)
                            .ToList();
                    }

                    // The message is written only when at least one id was found. The count uses
                    // the "#,0" format, so 12345 appears as "12,345" and 7 as "7".
                    if (changedIds.Count > 0)
                    {
                        _logger._x_xxxxxx__x_x_xx_x(
                            ExchangeLogLevel.Info,
                            request,
                            DecodeString("âÒÈ\u00A0¾§³\u008F\u008FÏ", "") +
                            $"{changedIds.Count:#,0}" +
                            DecodeString("", "üE¹)ßÛur)Ï\u00AD"),
                            80);
                    }
                }
                else
                {
                    // Every other state gets a fresh sync point. "now" is read once, so the sync
                    // time and the window close both come from the same instant. The window open
                    // is DateTime.MinValue, so every earlier time falls inside the window.
                    DateTime now = DateTime.UtcNow;
                    syncPoint = new _xx_xx__xx__x_xxxxxxxxx_
                    {
                        BrainId = request._xxx_xx_x__xx__x_x_x,
                        NewSyncPointDateTime = now,
                        WindowOpenDateTime = DateTime.MinValue,
                        WindowCloseDateTime = now + __x_xxxx__xxxxx____x_x.__xx_xx_xxx_x_xxx__x__,
                    };
                    // An empty list, rather than null, keeps the representative's argument and the
                    // response's id list non-null on this path.
                    changedIds = new List<Guid>();
                }

                // The state passed on is the one PrepareExchangeData stored, which may differ from
                // the state the request asked for.
                _x_xxx_x_x__xxx_x_xx____<_x_xxx__xxx_xxx__xxxxxx_> requestResult = clientRepresentative
                    ._x_xx_xx___xxxx_xx_x__(
                        request.__xxxxx_xxxx__xx_xxx_xx,
                        request._xxx_xx_x__xx__x_x_x,
                        syncPoint,
                        exchangeData._____x__x__x_x_xx_xx__x,
                        changedIds,
                        request._x_xxx___xxx___xxx_x___);

                // A failed representative call is converted to the response type, and the sync
                // point and ids built above are dropped.
                if (!requestResult
                    .Succeeded())
                {
                    return requestResult
                        ._xxxxx_x_xx___xx_x____<____x__x__x__xx_xx____>();
                }

                // On success the response carries the state, the sync point used, the
                // representative's result and the changed ids. The ids list is empty for any state
                // other than processed.
                return new ____x__x__x__xx_xx____
                {
                    _x_x_xxxx___xx_xxxx__x_x = exchangeData._____x__x__x_x_xx_xx__x,
                    _x__x__x_x__xxxx__xx_x_x = syncPoint,
                    ___xx_x___x___xx____x_xx = true,
                    __xx_x_____x___x__x_x_ = requestResult.Item,
                    ___xx____x____xxxxx_x__x = changedIds,
                };
            }

            //---------------------------------------------------------------------------
            // Fetch the data to exchange.
            public _xxx_x____xx__x__xxx_x_    _x_xx_x_x____xxxx_x_____(__xxx_x___x___xxx______ request)
            {
                // Passing false skips the pending-record check, so this path can return data that
                // the request path would refuse.
                var exchangeDataResult = PrepareExchangeData(
                    request._x___x__x_xx_xxx_xxxxxx, request._x_xxxxxxxx___x__xx_xx_
                       , false);

                // A non-null item is returned even when it describes a refusal, because refusals
                // are wrapped as successful results.
                if (exchangeDataResult.Item != null)
                {
                    return exchangeDataResult.Item;
                }

                // Only hard failures reach this point. The first error is copied into a new data
                // object with its flag set, so a failed result must carry at least one error or
                // indexing throws.
                return new _xxx_x____xx__x__xxx_x_
                {
                    _xxxx___x___x__x_x_xxxxx = true,
                    __xx_x_x_x_xxx_x_xxx___ = exchangeDataResult.Errors[0],
                };
            }

            /// <summary>
            /// Steps run in a fixed order: sync check, then state choice, then, only for the
            /// processed state, the common sync point, the optional pending check, the states
            /// dictionary and the two change queries. A failure at any step returns at once,
            /// converted to this result type.
            /// </summary>
            _x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_> PrepareExchangeData(__x_x___x_xx__xxx__x_ brain, ___xxx___xxx______xx_xx requestedState, bool checkPendingSyncs)
            {
                _xx_xx__xx__x_xxxxxxxxx_
                    syncPoint                                        = null;
                Dictionary<Guid, _x_xxx__xxx_xxx__xxxxxx_>     states = null;
                _xxx_x____xx__x__xxx_x_       exchangeData = new _xxx_x____xx__x__xxx_x_();

                __xxx__x_xxxx_xx______ clientRepresentative = _clientLogic
                    ._xxx_x___x_x_xxxx__x__x_(brain._x_x_x____xxx___xx__x__x);

                // The check is given the current UTC time, so its outcome can change between calls
                // with identical arguments.
                _x_xx__x_x_x_xxxx__x_x_ syncCheck = clientRepresentative.___xx_____xxxx_x_x_x_xx(
                    brain._x__x__xxxxxxxxxx_x, DateTime.UtcNow);

                if (syncCheck.__x_x__x_xxxx__xxxx_____())
                {
                    return syncCheck
                        ._xxxxx_x_xx___xx_x____<_x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>>();
                }

                // A refusal is not an error result: the data object is marked unable to proceed, a
                // reason text is set and it is returned as a success. Callers must inspect the
                // flags rather than the result's error state.
                if (!syncCheck.CanSync)
                {
                    exchangeData._x__x__x_x____x__xx__x__ = false;
                    exchangeData._xx_xx______x___x___x_x = true;

                    // Each reason maps to its own text through GetText with 0 and false. The two
                    // disabled reasons share one text, and any unlisted reason falls to the
                    // default text.
                    switch (syncCheck.FailReason)
                    {
                        case __xx___xxxx____xxxx_x.NoChangesAfterWindowClose:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("áÀ®¤à\u0090®\u0091\u0085\u0083ÖTncpXJLW]M##7>", "mm:\u009DýúøSy\u0096\r")
                                    , 0,
                                    false);
                            break;
                        case __xx___xxxx____xxxx_x.ClientWindowNotOpen:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("h;'3y\u001B\u0017\u001E\u001C\u0008¯Ýá÷èÐÃÝË©½«±", "kyÊ\u008B\u0005\u000BÌ"), 0,
                                    false);
                            break;
                        case __xx___xxxx____xxxx_x.ClientWindowExpired:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("", ""), 0, false);
                            break;
                        case __xx___xxxx____xxxx_x.BrainNotInClientList:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("$\u0007ëï½ßÓÚÀÄ\u0093\u0086¹³°\u008E®\u009D´\u008FwbuwIII{Y4\r\u0004\u0011\u001B", "\u0086ãæ&;è\u009CêÛ"), 0,
                                    false);
                            break;
                        case __xx___xxxx____xxxx_x.SelfSyncDisabled:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("Tw{\u007F\roCJP4c\u0016)\u0003\0\u001E>\rÇíðñÈÆÈãÍ", ""), 0,
                                    false);
                            break;
                        case __xx___xxxx____xxxx_x.DataExchangeDisabled:
                        case __xx___xxxx____xxxx_x.ServiceDataExchangeDisabled:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("KfHN\u001Ah';&2,,\u001F#\u0008äøîäôÊÌ", ""), 0,
                                    false);
                            break;
                        case __xx___xxxx____xxxx_x.BrainWindowNotOpen:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("3\u001E\0\u0016RÆøã÷í\u0088ùÑÚ¯\u008B¢¶·\u008B¿\u0096\u0088t`srmwIBO(:*2", "W\u00ADëoÈHsr®²\u0014#QÎ\u0010"), 0, false);
                            break;
                        case __xx___xxxx____xxxx_x.BrainNotInClientGrantList:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("", ""), 0, false);
                            break;
                        case __xx___xxxx____xxxx_x.ServerSelected:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("\u001D,2\0D4\n\réÿºÈÛÇÓåÛ¶¸¡³\u0082\u009C\u0086\u0099\u0093", "»µZ\u0082\u001Cn7"), 0, false);
                            break;
                        case __xx___xxxx____xxxx_x.ScheduleNotAllowSync:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("¯}eq7eU\\ZNm\u0019(6<5\u0008\u0006\rëêõäËËÍÅÛ¨¤®´±\u0081", "øì\u0092\u0084Ü"), 0,
                                    false);
                            // This schedule case is the only reason that sets the second flag back
                            // to false after it was set to true above, and the request path copies
                            // that flag onto its failure.
                            exchangeData._xx_xx______x___x___x_x = false;
                            break;
                        default:
                            exchangeData.__xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                .GetText(
                                    DecodeString("'\u0002ìê¾Òì×ÃÁ\u0094\u0094¦¤¸²\u0093\u0085°\u008B`aaEiE_W", ""), 0,
                                    false);
                            break;
                    }

                    // Wrapping the refusal with the success factory is what lets the fetch path
                    // return it unchanged.
                    return _x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>
                        ._xx_xxx_x_xx_x__x____x_(
                            exchangeData);
                }

                ___xxx___xxx______xx_xx     state;

                // When this static check on the brain's two ids returns true, the state is forced
                // to processed and the requested state is ignored.
                if (___x_x__x___xx__xxxxx___.__xxx____xxx___x__xx_xxx(
                    brain._x__x__xxxxxxxxxx_x,
                    brain._x_x_x____xxx___xx__x__x))
                {
                    state = ___xxx___xxx______xx_xx.RequestTimestampProcessed;
                }
                else
                {
                    state = requestedState;

                    // Only Undefined and processed requests are re-evaluated, using the
                    // representative's answer for this brain: true yields processed and false
                    // yields Undefined. Any other requested state, such as outdated, is kept as
                    // given.
                    if (requestedState == ___xxx___xxx______xx_xx.Undefined ||
                        requestedState == ___xxx___xxx______xx_xx.RequestTimestampProcessed)
                    {
                        _x_xxx_x_x__xxx_x_xx____<bool> pendingResult = clientRepresentative
                            ._xx____x_x_xx_xxx_x_xx_(brain._x__x__xxxxxxxxxx_x);

                        if (pendingResult.__x_x__x_xxxx__xxxx_____())
                        {
                            return pendingResult
                                ._xxxxx_x_xx___xx_x____<_x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>>();
                        }

                        state = pendingResult.Item
                            ? ___xxx___xxx______xx_xx.RequestTimestampProcessed
                            : ___xxx___xxx______xx_xx.Undefined;
                    }
                }

                // The chosen state is stored before the branch, so refusals returned by the
                // pending check below also carry it.
                exchangeData._____x__x__x_x_xx_xx__x = state;

                if (state == ___xxx___xxx______xx_xx.RequestTimestampProcessed) // => RequestTimestamp already processed.
                {
                    // Get data exchange sync points and data.
                    _x_xxx_x_x__xxx_x_xx____<_xx_xx__xx__x_xxxxxxxxx_> syncPointResult =
                        FindCommonSyncPoint(brain, clientRepresentative);

                    if (syncPointResult.__x_x__x_xxxx__xxxx_____())
                    {
                        return syncPointResult
                            ._xxxxx_x_xx___xx_x____<_x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>>();
                    }

                    syncPoint = syncPointResult.Item;

                    // In the request path, a single record for the sync point that satisfies the
                    // predicate is enough to return a refusal with its flag false and the second
                    // flag true, before any change data is gathered.
                    if (checkPendingSyncs)
                    {
                        using (______x___xx_xxx_xxxx connection = _brainCommon
                            ._xxx_x___x_xxxxxxx_____(brain))
                        {
                            if (connection
                                .___x_xxx_xxxxxxx_x_x_x_x<_x___x___x_xxxx__xxxx__>(syncPoint)
                                .Any(record => record.__xx___x_x_xxx_xx_xx___x()))
                            {
                                return _x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>
                                    ._xx_xxx_x_xx_x__x____x_(new _xxx_x____xx__x__xxx_x_
                                    {
                                        _x__x__x_x____x__xx__x__ = false,
                                        __xx_x_x_x_xxx_x_xxx___ = _xx___x_xx__x__xx_xxxxx_
                                            .GetText(
                                                DecodeString("", ""), 0, false),
                                        _xx_xx______x___x___x_x = true,
                                    });
                            }
                        }
                    }

                    // Dictionary.Add throws on a repeated key, so the entries for a brain must
                    // have distinct keys.
                    states = new Dictionary<Guid, _x_xxx__xxx_xxx__xxxxxx_>();

                    foreach (_x_x__xxxx__x_____xxxxx entry in _clientMetaData
                        ._x__x_x_x_xx__xxxxx_xx(brain._x__x__xxxxxxxxxx_x))
                    {
                        states.Add(entry.__x____x__xx___x_x___xx_, entry._x_x___xx_x___xx_x___xx);
                    }

                    // The representative's exchange query runs on the thread pool while the
                    // service check runs on this thread. Reading .Result afterwards blocks until
                    // the query ends, and an exception inside the task surfaces here wrapped in an
                    // AggregateException.
                    Task<_x_xxx_x_x__xxx_x_xx____<_x___x________xxx_xx_>> exchangeTask = Task.Run(
                        () => clientRepresentative.__x____xx_xx_xxxxx_____(
                            brain._x__x__xxxxxxxxxx_x, syncPoint, states));
                    __x____xx___xxxxx__x___x.EnableExceptionLogging(exchangeTask);

                    bool hasServiceChanges = _serviceBrainData._____x__xx_xxx_xx_x(brain, syncPoint);
                    _x_xxx_x_x__xxx_x_xx____<_x___x________xxx_xx_> exchangeResult = exchangeTask.Result;

                    if (exchangeResult.__x_x__x_xxxx__xxxx_____())
                    {
                        return exchangeResult
                            ._xxxxx_x_xx___xx_x____<_x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>>();
                    }

                    // On success both change flags come from real queries: one from the service
                    // data and one from the representative's exchange result.
                    exchangeData._x__x__x_x____x__xx__x__ = true;
                    exchangeData._x_xxx__x____x____x_x_x = hasServiceChanges;
                    exchangeData.__xxx___x____xx__xxxx_ = exchangeResult.Item._xx_xx_xxxxx__x_x__x_x_x;
                    exchangeData._xxx_x_____x_xx___xxxx_ = syncPoint;
                }
                else
                {
                    // Without a sync point, the flags follow the state alone. Undefined sets only
                    // the service flag and outdated sets only the other flag, so either state lets
                    // the request path go on to the representative with a fresh sync point.
                    exchangeData._x__x__x_x____x__xx__x__ = true;
                    exchangeData._x_xxx__x____x____x_x_x =  (state == ___xxx___xxx______xx_xx.Undefined);
                    exchangeData.__xxx___x____xx__xxxx_ =  (state == ___xxx___xxx______xx_xx.RequestTimestampOutdated);
                }

                return _x_xxx_x_x__xxx_x_xx____<_xxx_x____xx__x__xxx_x_>
                    ._xx_xxx_x_xx_x__x____x_(
                        exchangeData);
            }

            //---------------------------------------------------------------------------
            private _x_xxx_x_x__xxx_x_xx____<_xx_xx__xx__x_xxxxxxxxx_>  FindCommonSyncPoint(__x_x___x_xx__xxx__x_ brain, __xxx__x_xxxx_xx______ clientRepresentative)
            {
                // The new point's close time is its own creation time plus the window constant,
                // the same rule the request path uses for a fresh point.
                _xx_xx__xx__x_xxxxxxxxx_ syncPoint = new _xx_xx__xx__x_xxxxxxxxx_();
                syncPoint.BrainId = brain._x__x__xxxxxxxxxx_x;
                syncPoint.NewSyncPointDateTime = DateTime.UtcNow;
                syncPoint.WindowCloseDateTime = syncPoint.NewSyncPointDateTime + __x_xxxx__xxxxx____x_x.__xx_xx_xxx_x_xxx__x__;

                // Get common ancestor sync point between our data connections.
                DateTime? windowOpenDateTime = null;
                // Sync point ids are read page by page from the representative, with the offset
                // advanced by each page's size, until an empty page arrives or an older record
                // ends the scan.
                _x_xxx_x_x__xxx_x_xx____<List<Guid>> pageResult;
                int offset = 0;
                bool outdatedSyncPoint = false;

                while (true)
                {
                    pageResult = clientRepresentative.__xx_______x_xxxx_x(
                        brain._x__x__xxxxxxxxxx_x, offset);

                    // When a page fails, its first error, or null if it has none, is inserted into
                    // the error text, and the partly built point is discarded.
                    if (!pageResult.Succeeded())
                    {
                        return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<_xx_xx__xx__x_xxxxxxxxx_>>
                            .CreateError(new[] {
                                _xx___x_xx__x__xx_xxxxx_.GetText(
                                    DecodeString("\u008D\u009C\u0082\u0090ÔG{bxl\u000BjRS--+\u000226\u000E\u0006\u000BéâøðÏÚÄÒèÐ¯£\u00A0¨", "\u00ADQ\u001CÃ×\r"),
                                    new[] { pageResult.Errors.FirstOrDefault() }) });
                    }

                    List<Guid> syncPointIds = pageResult.Item;

                    if (syncPointIds.Count == 0)
                    {
                        break;
                    }

                    using (______x___xx_xxx_xxxx connection = _brainCommon
                        ._xxx_x___x_xxxxxxx_____(brain))
                    {
                        foreach (Guid syncPointId in syncPointIds)
                        {
                            _xxx______xxx_x__x__x__ syncPointRecord = connection
                                ._xx___xx_x______xxxx_x<_xxx______xxx_x__x__x__>(syncPointId);

                            // An id with no stored record is skipped and does not affect the
                            // window.
                            if (syncPointRecord == null)
                            {
                                continue;
                            }

                            // The first record found fixes the window: if its time is T and the
                            // constant is C, the window opens at T − C, and that record becomes
                            // the common sync point.
                            if (!windowOpenDateTime.HasValue)
                            {
                                windowOpenDateTime = syncPointRecord._x_x_x___xxx__xxxx__x___ - __x_xxxx__xxxxx____x_x.__xx_xx_xxx_x_xxx__x__;

                                syncPoint.CommonSyncPointId = syncPointRecord.Id;
                            }
                            else if (syncPointRecord._x_x_x___xxx__xxxx__x___ >= windowOpenDateTime)
                            {
                                syncPoint.AdditionalCommonSyncPointIds.Add(syncPointRecord.Id);
                            }
                            else
                            {
                                outdatedSyncPoint = true;
                                // This break leaves only the foreach. The flag checked after the
                                // using block is what ends the paging loop, and the connection is
                                // disposed first.
                                break;
                            }
                        }
                    }

                    if (outdatedSyncPoint)
                    {
                        break;
                    }

                    offset += syncPointIds.Count;
                }

                // The scan can end without any window open time, for example on an empty first
                // page or when every id lacks a record, and that case returns an error instead of
                // a sync point.
                if (windowOpenDateTime.HasValue == false)
                {
                    return ServiceResultBase<_x_xxx_x_x__xxx_x_xx____<_xx_xx__xx__x_xxxxxxxxx_>>
                        .CreateError(new[] {
                            _xx___x_xx__x__xx_xxxxx_.GetText(
                                DecodeString("", "è*ZwV\u0087V«"), 0, false) });
                }

                // WindowOpenDateTime is set only here, after a record has been found, so a
                // successful result never has an unset open time.
                syncPoint.WindowOpenDateTime = windowOpenDateTime.Value;

                return _x_xxx_x_x__xxx_x_xx____<_xx_xx__xx__x_xxxxxxxxx_>
                    ._xx_xxx_x_xx_x__x____x_(syncPoint);
            }

            //---------------------------------------------------------------------------
            private static string DecodeString(string encoded, string key)
            {
                // The seed is the sum of the first four key characters, truncated to a char. Each
                // character is XORed with (seed + 7 × index) % 255, so for a seed of 300 the first
                // three masks are 45, 52 and 59. Applying the same key twice restores the input.
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] characters = encoded.ToCharArray();

                for (int index = 0; index < characters.Length; index++)
                {
                    int mask = (seed + index * 7) % 255;
                    characters[index] = (char)(characters[index] ^ mask);
                }

                return new string(characters);
            }
        }
    }
}
