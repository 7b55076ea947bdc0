/*
 * Runs a client's data exchange for one brain against a remote service. It first checks whether
 * syncing is allowed and which kind of sync applies, then performs the exchange. StartDataExchange
 * and ReserveDataExchange both go through ProcessBrainLock, which asks the service for lock
 * status, turns refusals into localized messages and chooses between a full sync and a lighter
 * one. For a full sync, ProcessBrainLock builds a sync interval with CreateSyncInterval and
 * uploads local changes. StartDataExchange then reuses that reservation's interval and session
 * type when it calls the service's exchange method together with the ids of local records.
 * Services are looked up on each call through the connection, and local and brain databases are
 * opened and disposed within each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._x_____x_xxxxxx__xx___x.___x__x____xxxxxxxxx___;
using WelreLio._x_____x_xxxxxx__xx___x.____xx_x_x_xxx_x_x______;
using WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_;

namespace WelreLio._x_____x_xxxxxx__xx___x.______x___x____x_xxx_x_
{
    /// <summary>
    /// Keeps only the injected dependencies as readonly fields; per-request state lives in locals
    /// and in the returned results.
    /// </summary>
    public sealed class ClientDataExchangeManager
    {
        private readonly IDataExchangeLogger _logger;
        /// <summary>
        /// Resolves a data service on each call from a value on the request or brain; nothing is
        /// cached between calls.
        /// </summary>
        private readonly ___x_x_x_x__xxxx_x_x_x__ _connection;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        /// <summary>
        /// Consulted only during a full sync, while the upload of local changes runs, and its
        /// answer becomes the reservation's changes flag.
        /// </summary>
        private readonly _x___x___x____xxxxx _syncTracker;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        public ClientDataExchangeManager(
            ___x_x_x_x__xxxx_x_x_x__ connection,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x.IBrainDataConnectionManager brainDataConnectionManager,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x___x___x____xxxxx syncTracker,
            WelreLio._x_____x_xxxxxx__xx___x.____xxx___xxxxxxx_xxxx_.IClientDataConnectionManager clientDataConnectionManager,
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x.IDataExchangeLoggerProvider loggerProvider)
        {
            _connection = connection;
            _brainDataConnectionManager = brainDataConnectionManager;
            _syncTracker = syncTracker;
            _clientDataConnectionManager = clientDataConnectionManager;
            // The logger is obtained once here, by a name built through DecodeString, so every log
            // call in this class shares it.
            _logger = loggerProvider._xxxx_x__x_______xx_xx__(DecodeString("X{\u007FcZN_Sj\u0008>0\u0005\t\u001A[/úäò¶ÌßÃ×õ§®¿£·\u0084\u0098\u009C\u0088", "V>·¿\u0010u\u008EÎ"));
        }

        public __x___xxx_xx_xx_x_x_x__ StartDataExchange(_x___x__xx__xx__xx___x_ request)
        {
            var service = _connection._x______x_x_x_x__xxx_x_(request.__x____xxxx_x__xx_xxxx_x);
            // Passing true for forceCheck makes ProcessBrainLock refuse a full sync when any
            // brain-database record in the new interval matches its check; ReserveDataExchange
            // passes false and skips that check.
            var reservationResponse = ProcessBrainLock(request._x_x_xx_x__xx_x_x_x_x_xx, request.__xx__x_x_xx____xxx_xx_x, true);
            // Service or lookup errors are converted into this method's result type as they are,
            // rather than being wrapped as a refused reservation.
            if (reservationResponse.__x__xx_x_xx_x_x_____xx_())
            {
                return reservationResponse._x_x____x_xxx_x_x_x_xx<__x___xxx_xx_xx_x_x_x__>();
            }

            var reservation = reservationResponse.Item;
            // A refusal such as a locked or unknown brain comes back as a successful call whose
            // success flag is false. Its message is prefixed with a localized text, and the other
            // flag is copied so the caller sees it.
            if (!reservation._xx_____xxx_xx__x_x____)
            {
                var failedResult = __xxxx_xx_x_x_x_xx__x__x<__x___xxx_xx_xx_x_x_x__>._xxx_x_x___xxxx__x__xx(new string[] { DecodeString("IpvqIY\u0014H;'3m~", "À\u0088ÙæÚ\u001F\r") + reservation._xx__x_xx__xxxx_x__xx__x });
                failedResult._x_x___xx__x_x__x__xx___ = reservation.__xxxxxx_x_x__xx___x_x_;
                return failedResult;
            }

            // Nothing to exchange, so no service call is made. Either a full sync found no changes
            // and the upload reported false, or the session type is neither SequenceMatched nor
            // PartialSyncRequired.
            if (!reservation._xx_____xx_____x____x__ && !reservation._xxxxxxx_x_x__x_xx_xxx)
            {
                return new __x___xxx_xx_xx_x_x_x__()
                {
                    __x_xx__xxxxxx_xx_x__xxx = false
                };
            }

            _x________x_x_x_xxxxx syncInterval;
            List<Guid> localIds;

            // For a full sync the interval computed during the reservation is reused, so the
            // exchange covers the same window that was checked and uploaded.
            if (reservation._xxxx__x_____xxx_x__xx == _xx__xxxxx_xxx_xxxx_xx__.RequiresFullSync)
            {
                syncInterval = reservation._xxx_x__xxxxxxxxxxxx___;
                using (var db = _clientDataConnectionManager.__xxxx__x___xx_x___xxx())
                {
                    // Collects the ids of local records for this request; they are sent with the
                    // exchange and also returned, so the caller holds the same list.
                    localIds = db.__xx_xx__x__xxxxxxx____(request.__x____xxxx_x__xx_xxxx_x, request.__x_xxxx_xx______xx_x_x_)
                        .Select(record => record._xx__x_x__x___xx___xxxxx)
                        .ToList();
                }

                if (localIds.Count > 0)
                {
                    // The count is formatted with "{0:#,0}", so 12345 becomes 12,345; nothing is
                    // logged for an empty list.
                    _logger._x_x__xx_xxxxxx_xxx_xx_x(_____xx______xx_x_xxx_xx.Information, request, DecodeString("ªeqkghJDV\u0018", "\u0093]³T") + string.Format("{0:#,0}", localIds.Count) + DecodeString("", "ÆûKÂ?\u0003;ß²\u009Fz"), 78);
                }
            }
            else
            {
                // Outside a full sync the window has no lower bound (DateTime.MinValue) and closes
                // one fixed span after now, the same span CreateSyncInterval adds; no local ids
                // are sent.
                var newSyncDate = DateTime.UtcNow;
                syncInterval = new _x________x_x_x_xxxxx()
                {
                    BrainId = request.__x_xxxx_xx______xx_x_x_,
                    NewSyncPointDateTime = newSyncDate,
                    WindowOpenDateTime = DateTime.MinValue,
                    WindowCloseDateTime = newSyncDate + _xxx_xxx__xxx_xx_x_x_xx_.__x__x____x_x_xxxx_____x
                };
                localIds = new List<Guid>();
            }

            // The session type passed on is the one ProcessBrainLock settled on, which can differ
            // from the requested one.
            var exchangeResponse = service._x_xx_x_xx_x_____xx(request._xxxx____xxxxx_xxxx__xx_, request.__x_xxxx_xx______xx_x_x_, syncInterval, reservation._xxxx__x_____xxx_x__xx, localIds, request.__x____xxxxx__x_xx___x__);
            if (!exchangeResponse._x_xx__x_x__x_xx____x())
            {
                return exchangeResponse._x_x____x_xxx_x_x_x_xx<__x___xxx_xx_xx_x_x_x__>();
            }

            // The success result carries the settled session type, the interval, the service's
            // item and the local ids, so the caller gets everything from a single return value.
            return new __x___xxx_xx_xx_x_x_x__()
            {
                _xxxxxxx_x__x_x__x_x_xx = reservation._xxxx__x_____xxx_x__xx,
                __xxx__x_xx_xx_xx__xxxx_ = syncInterval,
                __x_xx__xxxxxx_xx_x__xxx = true,
                _xx_xx_x_x___x_xxxxxx___ = exchangeResponse.Item,
                ___x____xxxx___xxxxxxxx_ = localIds
            };
        }

        /// <summary>
        /// Processes welrelio lock signal and obtains the data exchange ticket.
        /// </summary>
        /// <param name="ticket">Ticket Information</param>
        /// <returns>Reservation result</returns>
        public _xxx_xxxx__xxx_xx___xxx ReserveDataExchange(__x_xx___x_x_xx_xx_____ ticket)
        {
            // forceCheck is false here, so a full sync is reserved without the brain-database
            // record check that StartDataExchange applies.
            var response = ProcessBrainLock(ticket._xx_x_xxx__x_x__x__x__, ticket.____xx__x____xxxx_xxx, false);
            // Refusals arrive as an Item carrying a message and are returned directly. When no
            // Item came back, the first error message is reported instead, with the other flag
            // set.
            if (response.Item != null)
            {
                return response.Item;
            }

            return new _xxx_xxxx__xxx_xx___xxx()
            {
                _x____x_x_x_x_xx_xx__ = true,
                _xx__x_xx__xxxx_x__xx__x = response.Errors[0]
            };
        }

        /// <summary>
        /// Processes Sync Point/Brain lock related details
        /// </summary>
        /// <param name="brain">Brain</param>
        /// <param name="sessionType">Requested session type</param>
        /// <param name="forceCheck">Force Data Check (Requires Brain Lock)</param>
        /// <returns>Returns an instance of <see cref="_xxx_xxxx__xxx_xx___xxx"/>.</returns>
        private _xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx> ProcessBrainLock(___xx_xxxxx__xx_x__xx_x_ brain, _xx__xxxxx_xxx_xxxx_xx__ sessionType, bool forceCheck)
        {
            // One reservation object is filled in along the way. Every non-error path returns it
            // wrapped as a successful response, refusals included, while service errors are
            // returned converted.
            var updateResponse = new _xxx_xxxx__xxx_xx___xxx();
            var service = _connection._x______x_x_x_x__xxx_x_(brain._x____xx__xxx_xx__xxxx_);

            // Obtains sync point/brain lock-release information.
            var response = service.__x_x___xx_x___xxxx_x_x(brain.__x___x_xx_xxxxxxx______, DateTime.UtcNow);
            // The lock status is requested for the current UTC time; an error here ends processing
            // before any database is opened.
            if (response.__x__xx_x_xx_x_x_____xx_())
            {
                return response._x_x____x_xxx_x_x_x_xx<_xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>>();
            }

            // A refusal sets the success flag false and the other flag true, then picks a
            // localized message by FailReason. SyncWindowPending is the only reason that clears
            // the other flag again, and unlisted reasons fall to a default text.
            if (response.CanSync == false)
            {
                updateResponse._xx_____xxx_xx__x_x____ = false;
                updateResponse.__xxxxxx_x_x__xx___x_x_ = true;

                switch (response.FailReason)
                {
                    case _x_x__x__x___xxxxx___x_x.NoPermissionToDataExchange:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Tv\u009D!\u007Fhý¢", "TV\u009D!\u007Fhý¢"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.UnknownBrain:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ªxfl8XVY]Kn\u0012 4)\u0017\u0002\u001E\n\u0016üèð", "§\u0011SíÕ?\"Ø}{o°Ü"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.BrainLocked:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("5\u0014\u001A\u0018¬Ìâåñ×\u0082þÓ¯¡¢£°§\u0087\u009B\u009Co|YsoWB]W", "÷\u0012Ôøl3"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.BrainInUse:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÞíõÁ\u0087õÅÌª¾ý\u0098\u0093\u0089\u0086\u0098´vM`iHOA_S#\u00057.'2'1", "VÌ\u0080éÏ#\u001D"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.NoBrainFound:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("eD*(|\u001C\u0012\u0015\u0001\u0007RÁøðññïÞöÚ¡¢¹¹¹°\u009C", "Yê[\u0096ê\u008A§"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.UserAuthenticationFailed:
                    case _x_x__x__x___xxxxx___x_x.BrainAlreadyLocked:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ôÄ4ïùü¼Candu|pnz", "õÄ4\u0090úÏÕÆ)¯Q\u009A×"), 0, false);
                        break;

                    case _x_x__x__x___xxxxx___x_x.SessionTypeNotSupported:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("è»§³ù\u009B\u0097\u009E\u009C\u0088,]uvsg^RS/\u001B*$+\r\u0008\u0017\nÒâÿàõÑÏÕ", "\u0006åÆ\t²¾\u0086º{Kæ®"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.BrainDisabled:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "MÕ¿z\u008D"), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.ServerUnavailable:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false);
                        break;
                    case _x_x__x__x___xxxxx___x_x.SyncWindowPending:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(">\r\u0015á§ÕåìÊÞ\u009Dé¸¦¬\u0085¸\u0096\u009D\u009B\u009Ad{Zx|RJ[U!%\"0", "Ût2ê>]ò%×\u0095H\u0007¨"), 0, false);
                        updateResponse.__xxxxxx_x_x__xx___x_x_ = false;
                        break;

                    default:
                        updateResponse._xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("¿\u008A\u0094a'UelJ^\u001Do/#!9*\n)\0\u0018ééÝáý×Ï", ""), 0, false);
                        break;
                }

                // Returned as success rather than as an error, so callers read the refusal from
                // the flags and the message.
                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>._x_xxxx__xx__xx_x_xx_x__(updateResponse);
            }

            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__ dataSequenceCheckResult;

            // When this static check on the brain's id and service value returns true, a full sync
            // is forced whatever the requested session type, and the service query below is
            // skipped.
            if (_x_xxxx__x_x_x___xx_xx__.__x___xxx_xxxx_xxxxxx_x_(brain.__x___x_xx_xxxxxxx______, brain._x____xx__xxx_xx__xxxx_))
            {
                dataSequenceCheckResult = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__.RequiresFullSync;
            }
            else
            {
                // Otherwise the requested type stands, except that SequenceMatched and
                // RequiresFullSync are both re-decided by asking the service: true yields
                // RequiresFullSync and false yields SequenceMatched. A requested full sync can
                // therefore become SequenceMatched, and any other type, such as
                // PartialSyncRequired, passes through unchanged.
                dataSequenceCheckResult = sessionType;
                if (sessionType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__.SequenceMatched
                    || sessionType == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__.RequiresFullSync)
                {
                    var response4 = service._x____x_x_x___x_x__x_x_(brain.__x___x_xx_xxxxxxx______);
                    if (response4.__x__xx_x_xx_x_x_____xx_())
                    {
                        return response4._x_x____x_xxx_x_x_x_xx<_xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>>();
                    }
                    dataSequenceCheckResult = response4.Item ? _xx__xxxxx_xxx_xxxx_xx__.RequiresFullSync : _xx__xxxxx_xxx_xxxx_xx__.SequenceMatched;
                }
            }

            updateResponse._xxxx__x_____xxx_x__xx = dataSequenceCheckResult;

            if (dataSequenceCheckResult == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__.RequiresFullSync)
            {
                //  Prepare Data Sequence Due To Full Data Sync
                var syncIntervalResponse = CreateSyncInterval(brain, service);
                // A failure to build the interval ends the reservation before any check or upload,
                // with the error converted as it is.
                if (syncIntervalResponse.__x__xx_x_xx_x_x_____xx_())
                {
                    return syncIntervalResponse._x_x____x_xxx_x_x_x_xx<_xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>>();
                }

                var syncInterval = syncIntervalResponse.Item;

                // Only StartDataExchange asks for this check. If any brain-database record inside
                // the new interval matches the predicate, the reservation is refused with a
                // message and the other flag true, before any upload starts.
                if (forceCheck)
                {
                    using (var brainDb = _brainDataConnectionManager.____x_____x_x__x__xxxx(brain))
                    {
                        if (brainDb.___xxxx__xx_xx_xx__x_xxx<__x__x_xxxxxxx__xxx_xxx>(syncInterval).Any(record => record._xxxxx___x_x_x____xx_()))
                        {
                            return _xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>._x_xxxx__xx__xx_x_xx_x__(new _xxx_xxxx__xxx_xx___xxx()
                            {
                                _xx_____xxx_xx__x_x____ = false,
                                _xx__x_xx__xxxx_x__xx__x = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u00147;?M/\u0003\n\u0010ô£ÝõÔÈÜÞÚ\u0095\u00AD§²\u0092", ""), 0, false),
                                __xxxxxx_x_x__xx___x_x_ = true
                            });
                        }
                    }
                }

                // Keyed by Guid through Add, so a repeated key from the client database throws
                // ArgumentException and aborts the reservation.
                var localChanges = new Dictionary<Guid, _xxxxxxxx_x__x_xxx_xx_x>();
                using (var clientDb = _clientDataConnectionManager.__xxxx__x___xx_x___xxx())
                {
                    foreach (var change in clientDb._x_x_x________x__xx__x_(brain.__x___x_xx_xxxxxxx______))
                    {
                        localChanges.Add(change.__x__xx_xx____xxx_x_xxx, change.___xx_xx_xx_xx___xx___xx);
                    }
                }

                // The upload runs on the thread pool while the sync tracker is queried on this
                // thread, so the two calls overlap. Result then blocks until the upload ends, and
                // a thrown failure surfaces wrapped in AggregateException.
                var uploadTask = Task.Run(() => service.____xxx__x____xx_xx__(brain.__x___x_xx_xxxxxxx______, syncInterval, localChanges));
                _x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(uploadTask);

                var hasChanges = _syncTracker.__xx___xxx____xxx_____xx(brain, syncInterval);
                var uploadsChangesResponse = uploadTask.Result;
                if (uploadsChangesResponse.__x__xx_x_xx_x_x_____xx_())
                {
                    return uploadsChangesResponse._x_x____x_xxx_x_x_x_xx<_xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>>();
                }

                // The changes flag comes from the tracker and the other flag from the upload's
                // item. The interval is stored so StartDataExchange can reuse it.
                updateResponse._xx_____xxx_xx__x_x____ = true;
                updateResponse._xx_____xx_____x____x__ = hasChanges;
                updateResponse._xxxxxxx_x_x__x_xx_xxx = uploadsChangesResponse.Item._x_xx_xxxx_x__xxx_x_xx;
                updateResponse._xxx_x__xxxxxxxxxxxx___ = syncInterval;
            }
            else
            {
                //  Process minor changes only.
                updateResponse._xx_____xxx_xx__x_x____ = true;
                // Without a full sync, SequenceMatched sets the changes flag and
                // PartialSyncRequired sets the other one. Any other type leaves both false, which
                // StartDataExchange treats as nothing to exchange.
                updateResponse._xx_____xx_____x____x__ = dataSequenceCheckResult == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__.SequenceMatched;
                updateResponse._xxxxxxx_x_x__x_xx_xxx = dataSequenceCheckResult == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._xx__xxxxx_xxx_xxxx_xx__.PartialSyncRequired;
            }

            return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<_xxx_xxxx__xxx_xx___xxx>._x_xxxx__xx__xx_x_xx_x__(updateResponse);
        }


        /// <summary>
        /// Creates a new Brain Sync Point for the update of the data.
        /// </summary>
        /// <param name="brain">Brain</param>
        /// <param name="service">Client data service</param>
        /// <returns>Brain Sync Interval</returns>
        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x________x_x_x_xxxxx> CreateSyncInterval(___xx_xxxxx__xx_x__xx_x_ brain, __x_x_x___xx_xxxxx_x_x service)
        {
            // The close time is now plus a fixed span. The open time is the first found sync
            // point's time minus that same span, and later found points inside the window are
            // collected as additional common ids.
            var response = new WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x________x_x_x_xxxxx();
            response.BrainId = brain.__x___x_xx_xxxxxxx______;
            response.NewSyncPointDateTime = DateTime.UtcNow;
            response.WindowCloseDateTime = response.NewSyncPointDateTime + WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._xxx_xxx__xxx_xx_x_x_xx_.__x__x____x_x_xxxx_____x;
            DateTime? openDate = default(DateTime?);
            WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<List<Guid>> networkSyncPointRecords;
            var startOffset = 0;
            bool hasReachedLimit = false;

            // Pages through sync point ids from the service by offset. Each page advances the
            // offset by its size, and an empty page ends the scan.
            while (true)
            {
                networkSyncPointRecords = service.____xxxx__x_xxx____x_xxx(brain.__x___x_xx_xxxxxxx______, startOffset);
                // A failed page aborts with a localized message that embeds the first error, or
                // null when the error list is empty.
                if (!networkSyncPointRecords._x_xx__x_x__x_xx____x())
                {
                    return __xxxx_xx_x_x_x_xx__x__x<_xx_xx____x_xx_x_xxx___x<_x________x_x_x_xxxxx>>._xxx_x_x___xxxx__x__xx(new string[]
                    {
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ô×Ûßí\u008F£ª°\u0094Ã²\u009Ajft|KI\u007FQO0 5!;6\u0015\u001D\u0019Ñçæøé×", "\u0012\u0091<Çá.B´N"), new string[] { networkSyncPointRecords.Errors.FirstOrDefault() })
                    });
                }

                var syncPoints = networkSyncPointRecords.Item;
                if (syncPoints.Count == 0)
                {
                    break;
                }


                using (var db = _brainDataConnectionManager.____x_____x_x__x__xxxx(brain))
                {
                    foreach (var record in syncPoints)
                    {
                        // Ids with no matching record in the brain database are skipped and do not
                        // affect the window.
                        var item = db.___x__xxxx___xxx_x_xxx<WelreLio.Core.Model._xx__xxxx___xxxxx_____x>(record);
                        if (item != null)
                        {
                            // Example with a 10-minute span: a first found record at 12:00 gives
                            // an open time of 11:50 and becomes CommonSyncPointId. A later one at
                            // 11:55 joins AdditionalCommonSyncPointIds, and one at 11:40 stops the
                            // scan.
                            if (openDate.HasValue == false)
                            {
                                // Establish the start of the records window.
                                openDate = item.SyncPointDateTime - _xxx_xxx__xxx_xx_x_x_xx_.__x__x____x_x_xxxx_____x;

                                //  The first record
                                response.CommonSyncPointId = item.Id;
                            }
                            else if (item.SyncPointDateTime >= openDate.Value)
                            {
                                response.AdditionalCommonSyncPointIds.Add(item.Id);
                            }
                            else
                            {
                                //  Record lies before the window, stop scanning.
                                hasReachedLimit = true;
                                // This break only leaves the foreach; the flag checked after the
                                // using block is what stops paging, so no further pages are
                                // requested.
                                break;
                            }
                        }
                    }
                }

                if (hasReachedLimit)
                {
                    break;
                }
                startOffset += syncPoints.Count;
            }
            // No id on any page matched a brain-database record, including the case where the
            // first page was empty. With no window to form, a localized error is returned instead
            // of an interval.
            if (openDate.HasValue == false)
            {
                return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_.__xxxx_xx_x_x_x_xx__x__x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x________x_x_x_xxxxx>>._xxx_x_x___xxxx__x__xx(new string[]
                {
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Ps\u007F{1c_FT0g\u001E8\u001D\n\u0001\u001E\u0015ïÛöøþôÄÛ×´", "]êØáÑÁDÍûüE#\r"), 0, false)
                });
            }
            response.WindowOpenDateTime = openDate.Value;
            return WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_._xx_xx____x_xx_x_xxx___x<WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__xx__xxxxxx_x_xx_xxx__x._x________x_x_x_xxxxx>._x_xxxx__xx__xx_x_xx_x__(response);
        }
        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters cast to char; % binds tighter than ^. The key must have at least four
        /// characters, or indexing throws IndexOutOfRangeException. Example: key codes 1, 2, 3 and
        /// 4 give seed 10, so index 0 is XORed with 10, index 1 with 17 and index 2 with 24.
        /// Applying it twice with the same key returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
