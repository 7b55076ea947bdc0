/*
 * Decides whether and how a data sync with a peer may run, then carries it out. The public entry
 * method calls CheckSync, which asks the peer for its status, chooses Incremental or another mode,
 * builds a sync window with BuildSyncWindow for incremental runs, and runs the peer exchange and
 * the local exchange at the same time. The entry method then gathers the changed ids and hands the
 * sync point, the mode and those ids to the peer. The second public method runs the same check
 * without the pending-entry test and only reports its result. Decrypt turns the embedded strings
 * into the texts used for logging and messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x.__xxx_x_x__xx_xx__x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x;
using WelreLio.____xx_x_xxxxx_xxxxx___._x_xxx_xxx_x_xx____xx_xx;
using WelreLio.____xx_x_xxxxx_xxxxx___._xxx____x_x_xx_xx__x_x__;

namespace WelreLio.____xx_x_xxxxx_xxxxx___._x_xx_x_x_x_xx____xx___x;

/// <summary>
/// Keeps no state between calls apart from the injected services and the logger, so each call
/// builds its own sync point, mode and id lists.
/// </summary>
public sealed class _x_xxx_xx_____x__x_x___
{
    private readonly IDataExchangeLogger _logger;
    private readonly IClientLogic _clientLogic;
    private readonly IBrainDataConnectionManager _brainConnectionManager;
    private readonly _xx___x_xxxxx__x__x_xx _dataExchange;
    private readonly
    IClientDataConnectionManager _clientConnectionManager;
    private readonly
    _x___x_x__x__xxx__xxxxx _mappingProvider;

    /// <summary>
    /// Stores the dependencies and creates the logger once from the provider, so every log call
    /// from this instance goes to the same named logger.
    /// </summary>
    public _x_xxx_xx_____x__x_x___(
        IClientLogic clientLogic
, IBrainDataConnectionManager brainConnectionManager
, _xx___x_xxxxx__x__x_xx dataExchange
, IClientDataConnectionManager clientConnectionManager
, IDataExchangeLoggerProvider loggerProvider
, _x___x_x__x__xxx__xxxxx mappingProvider)
    {
        _clientLogic = clientLogic;

        _brainConnectionManager =
            brainConnectionManager;
        _dataExchange =
            dataExchange;
        _clientConnectionManager =
            clientConnectionManager;
        _mappingProvider =
            mappingProvider;

        _logger =
            loggerProvider.__x__xx___xxx_x__xx_x_(
                Decrypt(">\u0019\u001D=\u00f4\u00ec\u00fd\u00f5\u008c\u00ea\u00dc\u00de\u00db\u00ab\u00b8\u00fd\u0089\u0098\u0086\u008c\u00d8\u00ae|bpTDO@BT%?=+", ""));
    }

    public _x_xxxx_x__x___x_x__xxxx __xx_______x__xxx_____x(
        _____x_xxxxxx_x_xx request)
    {
        // Looks up the peer for the request's id; CheckSync looks up its own peer from the
        // connection, so the two lookups are separate.
        __xx_x_x_xxx___x___xxxx peer =
            _clientLogic._x__x___x_xxx_x_x_x__x(
                request.__xx__xxxx_x__x__x__xx_);
        // Passes checkPending as true, so an incremental check also fails when matching entries
        // are still pending inside the window.
        _____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x> response = CheckSync(request._xxx_____xxxxx__xxx_x_, request._____xxx__xx____xxxx, true);
        // Failure here comes only from the peer status call, the incremental query, window
        // building or the exchange; a refused sync still succeeds and is handled below.
        if (response.Failed())
        {
            return response._xx__x____x__x___xx___<_x_xxxx_x__x___x_x__xxxx>();
        }
        var item = response.Item;
        // A refused sync becomes an error whose text is a fixed prefix plus the reason from
        // CheckSync. The flag copied onto the error is true for every refusal except a manual
        // cancel.
        if (!item.___x_xxx_xxx_x_____x_xx_)
        {
            _x_xxxx_x__x___x_x__xxxx failure =
                ResponseBase<_x_xxxx_x__x___x_x__xxxx>.CreateError(
                    new[]{Decrypt("t_+\"<.A\u001B\u0016\u0018\u001E¾«", "l\u0088çZ\u0084ò¹") + item._xx_x_xxx__x__x__xxxxx_x});
            failure.____x__x_x_x_xx_x_xx_x__ =
                item._xx_x_x_xx_____x__x_;
            return failure;
        }
        // When neither change flag is set there is nothing to send, so the result is returned with
        // its flag false and the peer is never called.
        if (!item.__x_x_xx__x_xx_x___xxxxx && !item._xxxxx___xxxx_xxxx__)
        {
            return new _x_xxxx_x__x___x_x__xxxx
            {
                __xxxxx___x_x_xx_xxxxxx_ = false
            };
        }
        ____xx____x_x___xxxx___x syncPoint;
        List<Guid> changedIds;
        // Incremental mode reuses the window that CheckSync built and fills changedIds from the
        // client connection. The connection is disposed before the peer call.
        if (item.__xxx_xx_xxx_x_xxxxx_x_ == _xxx_xxx____xx_x_xxx____.Incremental)
        {
            syncPoint = item._xxx_x_x_x_xxxxx__xx_xxx;
            using (_x__x_xx___xxxx_x_x__x_ clientConnection = _clientConnectionManager.___xxxxxxx_xx_xx__x_xx_())
            {
                changedIds =
                     clientConnection.___x__xx_xxx___x_xx_x
                     (request.__xx__xxxx_x__x__x__xx_, request.__x_xxx_xxx_xxxxxx_xxx_
                    ).Select(entry => entry._x_x_xxxx__xxxx_x_x).ToList();
            }
            // The count is logged only when it is above zero; the "#,0" format adds group
            // separators, so 12345 is written as 12,345.
            if (changedIds.Count > 0)
            {
                _logger.___x_____xx_x_x___xx(_x__x_x__xx__xx_xx___x__.Info, request,
                       Decrypt("", "&P\u009C$e")
                       + changedIds.Count.ToString("#,0")
                       + Decrypt("", ""),
                       80);
            }
        }
        else
        {
            // Any mode other than Incremental gets a new sync point whose window opens at
            // DateTime.MinValue, so no lower time bound applies, and closes one margin after now.
            // The changed id list stays empty.
            DateTime now = DateTime.UtcNow;
            syncPoint = new ____xx____x_x___xxxx___x
            {
                BrainId = request.__x_xxx_xxx_xxxxxx_xxx_,
                NewSyncPointDateTime = now,
                WindowOpenDateTime = DateTime.MinValue,
                WindowCloseDateTime = now + _x_x__x_xx__x_xxx_x__x_x.___xx__x_xx__x_xx_xxxx
            };
            changedIds = new List<Guid>();
        }
        // The peer receives the sync point and mode chosen above. A failure here is passed on
        // without the changed ids.
        var response2 = peer._xxx_xxxxxx_x_x_x_____x(request
            ._xxx_x_x____xx__xx___x_, request.
        __x_xxx_xxx_xxxxxx_xxx_, syncPoint,
            item.__xxx_xx_xxx_x_xxxxx_x_, changedIds, request._xxx___xx_xxx____xxxx_x_);
        if (!response2.Succeeded())
        {
            return response2._xx__x____x__x___xx___<_x_xxxx_x__x___x_x__xxxx>();
        }
        // The success result carries the mode, the sync point, the changed ids and the peer's
        // item, so the caller can continue from where this step ended.
        return new _x_xxxx_x__x___x_x__xxxx
        {
            _xx___x__x___x_xx___x_x_ = item.__xxx_xx_xxx_x_xxxxx_x_,
            _x_xx__x__xxx_x_____xx_x = syncPoint,
            __xxxxx___x_x_xx_xxxxxx_ = true,
            _x_xx_xxxxxx__xx___x_ = response2.Item
            ,
            _xxx__xxxxxxx_x___x_xx = changedIds
        };
    }

    /// <summary>
    /// Runs CheckSync without the pending-entry test and always returns a result object instead of
    /// a response wrapper.
    /// </summary>
    public _x_xxx_x___x_x_xx__x_x _x_____x__xx__xxx_xxxx_x(
        _x__xx_xxx_xxxxxx__xx_ arguments)
    {
        var response = CheckSync(
            arguments.__x_____xx__xxxx_____x, arguments.
            _xxx_x__xx___x_xxx_x_xx, false);
        // A non-null item includes refusals. They have their own flags set and are returned as
        // they are.
        if (response.Item != null)
        {
            return response.Item;
        }
        // With no item the first error message is copied into a result whose flag is true. This
        // relies on a failed response having at least one error.
        return new _x_xxx_x___x_x_xx__x_x
        {
            ___x_x____xx___x___x__x_ = true,
            _xx_x_xxx__x__x__xxxxx_x = response.Errors[0]
        };
    }

    /// <summary>
    /// Returns success even when the sync is refused; the refusal, its text and the chosen mode
    /// travel inside the result item. Only service failures come back as a failed response.
    /// </summary>
    private _____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>
        CheckSync(
            ___x_xx_xx__x__x_x_xxx_ connection,
            _xxx_xxx____xx_x_xxx____ requestedMode,
            bool checkPending)
    {
        ____xx____x_x___xxxx___x syncPoint;
        Dictionary<Guid, _x_x_x___xxxxxxx_x__x_x_> mappings;
        _x_xxx_x___x_x_xx__x_x result = new _x_xxx_x___x_x_xx__x_x();
        __xx_x_x_xxx___x___xxxx peer = _clientLogic._x__x___x_xxx_x_x_x__x(connection.
            __x_xx_xxxxxx__x__xxxxx_);
        // The peer gets the current UTC time together with the brain id, so its answer depends on
        // the moment of the call.
        _x__x___xx_______x___ status = peer.
            _x_____x__xx_xxx_xx__x(connection.
                ___x__x__xxxx_xx__x____x, DateTime.UtcNow);
        if (status.Failed())
        {
            return status._xx__x____x__x___xx___<_____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>>();
        }
        // Each refusal sets the can-sync flag false and the second flag true, then picks a
        // localized text by FailReason. A manual cancel resets the second flag to false.
        if (!status.CanSync)
        {
            result.___x_xxx_xxx_x_____x_xx_ = false;
            result._xx_x_x_xx_____x__x_ = true;
            switch (status.FailReason)
            {
                case _xx_xxx__xx__xx_xxx_.TimeExpired:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("øË×£é\u008B§®\u008C\u0098ß¬ijkQuELTJZ(.1", "\u00105\u001EH"),
                           0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.NoConnection:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("", "Ï\u0015Ü®\u0016"), 0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.UnknownPeer:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("", ""), 0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.
                ConnectionRefuesed:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("", "ð\u0084+Î¹>\u001EÑ"), 0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.PeerNotReady:
                    result._xx_x_xxx__x__x__xxxxx_x =
                        __x____x____x___xxx__x_x.GetText(Decrypt("ßêôÂ\u0086êÄÏ«¹ü\u009B\u0092\u0086\u0087\u009BµwIszKN@Ri3", "ÈG0LÇÕ\u008DF"),
                            0, false);
                    break;
                // Server and client errors share one text. Any reason without its own case falls
                // to the default text.
                case _xx_xxx__xx__xx_xxx_.ServerError:
                case _xx_xxx__xx__xx_xxx_.ClientError:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("áÀ®¤à\u0086¹\u0091\u009C\u0094\u008AIt^gySKCQQ!", "4\\b¿"), 0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.
                ProtocolViolation:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("\u000b&\b\u000eZ>\u00f0\u00fb\u00ff\u00e5\u00b0\u00f1\u00c9\u00d2\u00d7\u0083\u00ba\u00ae\u00bf\u00b3\u00b7\u008e\u0080\u008fhkjeOAZGP2\"*", "#\u00f2j\u00d7\u0082\u00f1"), 0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.ClockSkew:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("\u001b68>J.\0\u000b\u00ef\u00f5\u00a0\u00c5\u00ee\u00cc\u00f9\u00d4\u00ca\u00c9\u00af\u00ae\u00b1\u00a8\u00b0\u008c\u0081\u0082\u0097thp", "a\r\u00a36nS \u00bfu\u00d1\u00ef\u00b5"),
                           0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.
                AccessDenied:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("Utzx\u000ClBEQ7b\0#\u000F\u000B=\u0013\u000e\u00f0\u00f9\u00fb\u00fa\u00d4\u00ce\u00c1\u00db", "b\u009e\u00dd'k\u00b9p\u00d1\u0001\u00b7d4"),
                           0, false);
                    break;
                case _xx_xxx__xx__xx_xxx_.ManualCanceled:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("", "Àµ\u00fd\u00e7\u001chîoP\u0001"), 0, false);
                    result._xx_x_x_xx_____x__x_ = false;
                    break;
                default:
                    result._xx_x_xxx__x__x__xxxxx_x =
                       __x____x____x___xxx__x_x.GetText(Decrypt("Ç\u00e2ÌÊ\u009e\u00f2Ì·£¡ô´\u0086\u0084\u0098\u0092rbQh@AAeI%?7", "?w\u00d7\u0006é¨b4!"), 0, false);
                    break;
            }
            // The refusal is wrapped as success, so callers must read the item's flags and not
            // only Failed().
            return _____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>._xx__x__x_____xx_xx__xx_(result);
        }

        _xxx_xxx____xx_x_xxx____ mode;
        // When this static check passes, Incremental is forced and the requested mode is ignored.
        if (_xxx_____xx___x____x__x_.____xx__xx_x_x_xxx____(connection.___x__x__xxxx_xx__x____x,
                connection.__x_xx_xxxxxx__x__xxxxx_))
        {
            mode = _xxx_xxx____xx_x_xxx____.Incremental;
        }
        else
        {
            mode = requestedMode;
            // Only Full and Incremental requests are open to change. The peer's answer makes
            // either of them Incremental when possible and Full otherwise. Any other requested
            // mode, such as Download, is kept as it is.
            if (requestedMode == _xxx_xxx____xx_x_xxx____.Full
                || requestedMode == _xxx_xxx____xx_x_xxx____.Incremental)
            {
                _____xx_xxx__x__x_xx_x<bool> incrementalPossible =
                    peer._x_xx_xxxx_x_xxxxxxxx__(connection.___x__x__xxxx_xx__x____x);
                if (incrementalPossible.Failed())
                {
                    return incrementalPossible._xx__x____x__x___xx___<_____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>>();
                }
                mode = incrementalPossible.Item
                    ? _xxx_xxx____xx_x_xxx____.Incremental
                    : _xxx_xxx____xx_x_xxx____.Full;
            }
        }
        // The mode is stored before the branches, so even a pending-entry refusal below leaves it
        // unset, because that refusal returns a new result object.
        result.__xxx_xx_xxx_x_xxxxx_x_ = mode;

        if (mode == _xxx_xxx____xx_x_xxx____.Incremental)
        {
            var windowResponse = BuildSyncWindow(connection, peer);
            if (windowResponse.Failed())
            {
                return windowResponse._xx__x____x__x___xx___<_____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>>();
            }
            syncPoint = windowResponse.Item;

            // Any entry in the new window that matches the predicate refuses the sync. The refusal
            // keeps the second flag true so the caller can tell it from a manual cancel.
            if (checkPending)
            {
                using (___x___xxxxxxxxx_x__x__x brainConnection =
                       _brainConnectionManager.
                _xx__x____x___xxx__x_x__(connection))
                {
                    if (brainConnection._x_x______xx_x_x___x__<__xx___xxxx__xx__xxxxxx>(syncPoint).Any(entry =>
                            entry._x____xx__xxx___x___()))
                    {
                        return
                            _____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>._xx__x__x_____xx_xx__xx_(
                                new _x_xxx_x___x_x_xx__x_x
                                {
                                    ___x_xxx_xxx_x_____x_xx_ = false,
                                    _xx_x_xxx__x__x__xxxxx_x =
                                       __x____x____x___xxx__x_x.GetText(Decrypt("\u00172<:N\"\u001c\u0007\u0013\u00f1\u00a4\u00d8\u00f6\u00e9\u00c7\u00c1\u00dd\u00df\u0092\u00a8\u00a4\u00bf\u00ad", ""),
                                           0, false),
                                    _xx_x_x_xx_____x__x_ = true
                                });
                    }
                }
            }

            // The mapping dictionary is built fresh on each call. Dictionary.Add throws
            // ArgumentException if the provider yields the same key twice.
            mappings = new Dictionary<Guid, _x_x_x___xxxxxxx_x__x_x_>();
            foreach (_xx_x_xx_x___xxxx_x_xx__ mapping in
                     _mappingProvider._xxxxxxxx___x_x_x_x__x_x(connection.___x__x__xxxx_xx__x____x))
            {
                mappings.Add(mapping._xxxxx___xx__xxxxx___x, mapping.__xxxxx_xx___x_x___x_xxx);
            }

            // The peer exchange starts on the thread pool so that it overlaps with the local
            // exchange that runs next on this thread.
            var exchangeTask = Task.Run(() =>
                peer.__x_xxx_xx_x______x____(connection.___x__x__xxxx_xx__x____x, syncPoint, mappings)
            );
            // Exception logging is attached before the local step, so a task fault is still logged
            // if the local step throws and the task is never awaited.
            __________x__x__xx_x_xxx.EnableExceptionLogging(exchangeTask);

            bool localChanges =
                _dataExchange._x__x__xx_x_x_x_x__xxx_(connection, syncPoint);

            // Reading Result blocks until the peer exchange finishes. An exception from it
            // surfaces as an AggregateException, not as a failed response.
            var exchangeResponse = exchangeTask.Result;
            if (exchangeResponse.Failed())
            {
                return exchangeResponse._xx__x____x__x___xx___<_____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>>();
            }

            // localChanges comes from the local exchange and the second flag from the peer's
            // reply. The entry method sends to the peer only if at least one is true.
            result.___x_xxx_xxx_x_____x_xx_ = true;
            result.__x_x_xx__x_xx_x___xxxxx = localChanges;
            result._xxxxx___xxxx_xxxx__ =
                exchangeResponse.Item.__x_xx__xxx_x__xxx_xx___;
            result._xxx_x_x_x_xxxxx__xx_xxx = syncPoint;
        }
        else
        {
            // Without an exchange, Full marks only the local-change flag and Download only the
            // other one. Any other mode leaves both false.
            result.___x_xxx_xxx_x_____x_xx_ = true;
            result.__x_x_xx__x_xx_x___xxxxx = mode == _xxx_xxx____xx_x_xxx____.Full;
            result._xxxxx___xxxx_xxxx__ = mode == _xxx_xxx____xx_x_xxx____.Download;
        }
        return _____xx_xxx__x__x_xx_x<_x_xxx_x___x_x_xx__x_x>._xx__x__x_____xx_xx__xx_(result);
    }

    /// <summary>
    /// Builds the incremental window. Its close time is now plus the margin, and its open time is
    /// the margin before the first common sync point found among the ids the peer lists page by
    /// page.
    /// </summary>
    private _____xx_xxx__x__x_xx_x<
        ____xx____x_x___xxxx___x> BuildSyncWindow(
            ___x_xx_xx__x__x_x_xxx_ connection,
            __xx_x_x_xxx___x___xxxx peer)
    {
        var syncPoint =
            new ____xx____x_x___xxxx___x()
            {
                BrainId = connection.___x__x__xxxx_xx__x____x,
                NewSyncPointDateTime = DateTime.UtcNow
            };
        syncPoint
                .WindowCloseDateTime =
            syncPoint
                .NewSyncPointDateTime +
            _x_x__x_xx__x_xxx_x__x_x.___xx__x_xx__x_xx_xxxx;
        DateTime? windowOpen = null;
        int offset = 0;
        bool stop = false;

        // Pages through the peer's ids using a running offset. The loop ends on an empty page, on
        // a failed call or when an older point stops the scan.
        while (true)
        {
            var result = peer._xx_xx_xxxx___xx__xx__x_(connection.___x__x__xxxx_xx__x____x, offset);
            if (!result.Succeeded())
            {
                // A failed page request is returned as an error whose localized text includes the
                // first error from the peer.
                return ResponseBase<_____xx_xxx__x__x_xx_x<____xx____x_x___xxxx___x>>.CreateError(new[]
                {
                    __x____x____x___xxx__x_x.GetText(
                        Decrypt("óÞÀÖ\u0092\u0086¸£·\u00adÈ«\u0095\u0092oouLptH@I+,&2\r\u001c\u0002\u0010*îááâî", "K\u0099sHÝ\u0016÷\u001bÑ"), new[]
                        {
result
                            .Errors.FirstOrDefault()!
                        })
                });
            }

            List<Guid> ids = result.Item;
            if (ids.Count == 0)
            {
                break;
            }

            using (___x___xxxxxxxxx_x__x__x
                   brainConnection =
                   _brainConnectionManager.
                   _xx__x____x___xxx__x_x__(connection))
            {
                foreach (Guid id in ids)
                {
                    var commonPoint = brainConnection.__xx_x_______x___xxx__xx<__x___x_xx_x_xx_xx___xx_>(
                        id);
                    // An id with no common point in the brain store is skipped and does not move
                    // the window.
                    if (commonPoint is null) continue;
                    // The first point found fixes the window open time and the main common id. For
                    // example, with a point at 12:00 and a margin of ten minutes the window opens
                    // at 11:50, so a later point at 11:55 is added as an extra id.
                    if (!windowOpen.HasValue)
                    {
                        windowOpen =
                            commonPoint.__x__xxx_x_xxx_xxxx_x__
                            - _x_x__x_xx__x_xxx_x__x_x.___xx__x_xx__x_xx_xxxx;
                        syncPoint
                                .CommonSyncPointId = commonPoint.Id;
                    }
                    else
                    {
                        if (commonPoint.
                                __x__xxx_x_xxx_xxxx_x__ >= windowOpen.Value)
                        {
                            syncPoint
                                    .AdditionalCommonSyncPointIds.Add(commonPoint.Id);
                        }
                        else
                        {
                            // A point older than the window open time ends the scan, so the rest
                            // of that page and any later pages are not examined.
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

            // The offset advances by the size of the page just read, so a page of 50 ids moves it
            // from 0 to 50.
            offset += ids.Count;
        }

        // Without any common point there is no lower bound, so the method returns an error instead
        // of an open-ended window.
        if (!windowOpen.HasValue)
        {
            return ResponseBase<_____xx_xxx__x__x_xx_x<____xx____x_x___xxxx___x>>
                  .CreateError(new[]
                  {
                      __x____x____x___xxx__x_x.GetText(
                          Decrypt("òÑÁÕ\u0093\u0081¹\u00A0¶\u0092É\u00A0\u009A¿kf\u007FvNtW[_\u0013%86+", ""), 0, false)
                  });
        }

        syncPoint
                .WindowOpenDateTime = windowOpen.Value;
        return _____xx_xxx__x__x_xx_x<____xx____x_x___xxxx___x>._xx__x__x_____xx_xx__xx_(
            syncPoint);
    }


    /// <summary>
    /// Sums the first four key characters into one char, then XORs each text character with (sum +
    /// 7·i) mod 255. Applying it again with the same key gives back the input.
    /// </summary>
    private static string Decrypt(string text, string key)
    {
        // The sum is cast to char, so it wraps at 65536 before the per-position step is added.
        char chKey = (char) (key[0] + key[1] + key[2] +
                             key[3]);
        char[] result = text.ToCharArray();
        for (int i = 0; i < result.Length; i++)
        {
            // % binds tighter than ^, so the mask is ((chKey + i*7) % 255) and always lies between
            // 0 and 254. With a key sum of 100, the masks for the first three positions are 100,
            // 107 and 114.
            result[i] = (char) (result[i] ^ (chKey + (i * 7)) % 255);
        }

        return new string(result);
    }
}
