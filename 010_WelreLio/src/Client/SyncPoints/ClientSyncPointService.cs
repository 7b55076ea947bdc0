/*
 * Decides whether a client may start a data exchange with the server for a brain connection and,
 * if it may, prepares the sync point and server ticket for it. Получить_данные_о_погружении runs
 * the private check with received-record checking turned on, then reports a failure, reports
 * nothing to sync, or asks the server for a ticket for the chosen sync point. The public
 * Проверить_возможность_обмена overload runs the same check with that step turned off. In
 * incremental mode the check builds the sync point from common sync points held in brain storage.
 * It then runs the server list synchronization on a background task while the local exchange
 * context is enabled, and waits for both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Data;
using WelreLio.Client.Server;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys;

namespace WelreLio.Client.SyncPoints
{
    public sealed class ClientSyncPointService
    {
        private readonly IDataExchangeLogger _logger;
        private readonly IClientLogic _clientLogic;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly IDataExchangeBrainSettingsManager _brainSettingsManager;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;
        /// <summary>
        /// Read only by the incremental branch of the check, which collects the stored tickets for
        /// the brain.
        /// </summary>
        private readonly SyncPointTicketStore _ticketStore;

        public ClientSyncPointService(
            IClientLogic clientLogic,
            IBrainDataConnectionManager brainDataConnectionManager,
            IDataExchangeBrainSettingsManager brainSettingsManager,
            IClientDataConnectionManager clientDataConnectionManager,
            IDataExchangeLoggerProvider loggerProvider,
            SyncPointTicketStore ticketStore
            )
        {
            _clientLogic = clientLogic;
            _brainDataConnectionManager = brainDataConnectionManager;
            _brainSettingsManager = brainSettingsManager;
            _clientDataConnectionManager = clientDataConnectionManager;
            _ticketStore = ticketStore;

            _logger = loggerProvider.CreateLogger(Decode("VauUlDE]\u0014\u0002$&33\u0010E!\0îä\u00A0ÆåÍÉÿÝØ©¹½º\u0096\u0086\u0082", ""));
        }

        /// <summary>
        /// The check may return a failure, a refusal, a no-change answer or a ready start info.
        /// Only the last leads to a server ticket request. A refusal message gets a decoded prefix,
        /// and its IsError flag is copied so callers can tell a refusal from a plain notice.
        /// </summary>
        public BrainSyncPointInfo Получить_данные_о_погружении(BrainKeyData request)
        {
            // This server client is built from request.ServerAddress and is used for the ticket
            // request. The check builds its own client from connection.ServerAddress.
            var serverApi = _clientLogic.Создать_клиента_сервера(request.ServerAddress);

            var checkResult = Проверить_возможность_обмена(request.Connection, request.Mode, true);

            if (checkResult.HasFailed())
            {
                return checkResult.ConvertFailure<BrainSyncPointInfo>();
            }

            var startInfo = checkResult.Item;

            if (!startInfo.CanStart)
            {
                var failInfo = BrainSyncPointInfo.Fail(new[] { Decode("çÊÜ×¯³î¦¥\u008D\u0089ËØ", "°=¿öÙÍÏ8Í") + startInfo.Message });
                failInfo.IsError = startInfo.IsError;
                return failInfo;
            }

            // Upload mode always passes here because the check sets HasLocalChanges to true for
            // it, and Download sets HasServerChanges. Only an incremental check can report no
            // changes on either side.
            if (!startInfo.HasLocalChanges && !startInfo.HasServerChanges)
            {
                return new BrainSyncPointInfo
                {
                    CanSync = false,
                };
            }

            BrainSyncPoint syncPoint;
            List<Guid> receivedSyncPointIds;

            // Incremental mode reuses the sync point the check built. It also reads from client
            // storage the IDs of sync points already received for this server address and brain,
            // so they can be sent with the ticket request.
            if (startInfo.Mode == SyncMode.Incremental)
            {
                syncPoint = startInfo.SyncPoint;

                using (var context = _clientDataConnectionManager.Создать_контекст_работы_с_хранилищем_данных())
                {
                    receivedSyncPointIds = context
                        .Получить_полученные_точки_обмена(request.ServerAddress, request.BrainId)
                        .Select(_ => _.Id)
                        .ToList();
                }

                // The count is formatted with a group separator, so 1234 shows as "1,234" under a
                // culture that uses commas.
                if (receivedSyncPointIds.Count > 0)
                {
                    _logger.Лог(
                        MessageType.Warning,
                        request,
                        Decode("?\u0011\rçûäþðÂ\u008C", "\u0018ïÕ\u008F\u000Cv7ñ")
                        + $"{receivedSyncPointIds.Count:#,0}"
                        + Decode("Õ½p\u007FszHJK[H0", "ñ X\u008BÑD"),
                        80);
                }
            }
            else
            {
                // Outside incremental mode, a fresh sync point is made here. Its opening time is
                // DateTime.MinValue, so the window has no lower bound, and it closes one
                // configured window length after now. No received IDs are sent.
                var now = DateTime.UtcNow;
            
                syncPoint = new BrainSyncPoint
                {
                    BrainId = request.BrainId,
                    NewSyncPointDateTime = now,
                    WindowOpenDateTime = DateTime.MinValue,
                    WindowCloseDateTime = now + Настройки.ВремяОкнаОткрытияТочкиОбмена,
                };

                receivedSyncPointIds = new List<Guid>();
            }

            // The ticket returned here is stored on the result together with the same sync point,
            // mode and received IDs that were sent.
            var ticketResult = serverApi
                .Получить_информацию_о_новой_точке_в_хранилище(
                    request.ClientId,
                    request.BrainId,
                    syncPoint,
                    startInfo.Mode,
                    receivedSyncPointIds,
                    request.SessionId
                    );

            if (!ticketResult.Succeeded())
            {
                return ticketResult.ConvertFailure<BrainSyncPointInfo>();
            }

            return new BrainSyncPointInfo
            {
                Mode = startInfo.Mode,
                NewSyncPoint = syncPoint,
                CanSync = true,
                Ticket = ticketResult.Item,
                ReceivedSyncPointIds = receivedSyncPointIds,
            };
        }

        /// <summary>
        /// When the check yields no info, the first error becomes the message of a Failed start
        /// info. A failure with an empty error list would throw on the Errors[0] index.
        /// </summary>
        public SyncStartInfo Проверить_возможность_обмена(SyncStartRequest request)
        {
            var result = Проверить_возможность_обмена(request.Connection, request.Mode, false);
            
            if (result.Item != null)
            {
                return result.Item;
            }

            return new SyncStartInfo
            {
                Failed = true,
                Message = result.Errors[0],
            };
        }

        /// <summary>
        /// Runs these steps in order: server permission, mode resolution, and then, for incremental
        /// mode only, sync point creation, an optional received-record check and the parallel
        /// server and local preparation. Refusals are returned as successful results carrying
        /// CanStart set to false. Server and storage failures are returned as failed results.
        /// </summary>
        private Result<SyncStartInfo> Проверить_возможность_обмена(
            BrainConnection connection,
            SyncMode mode,
            bool checkReceivedRecords
            )
        {
            var info = new SyncStartInfo();

            var serverApi = _clientLogic.Создать_клиента_сервера(connection.ServerAddress);

            // The server decides from the brain ID and the current UTC time whether work may
            // begin.
            var checkResult = serverApi
                .Проверить_возможность_начала_работы(connection.BrainId, DateTime.UtcNow);

            if (checkResult.HasFailed())
            {
                return checkResult.ConvertFailure<Result<SyncStartInfo>>();
            }
            
            if (!checkResult.CanSync)
            {
                info.CanStart = false;
                // Only the НажимаетеОбновить reason is marked as non-error. Every other reason,
                // including any unlisted one, sets IsError.
                info.IsError = checkResult.FailReason != SyncPointsCheckFailReason.НажимаетеОбновить;
                // The two existing-point reasons share one message, and any reason not listed
                // falls through to the default text.
                info.Message =
                        checkResult.FailReason switch
                        {
                            SyncPointsCheckFailReason.AlreadyOpened => Localizer.GetText(Decode("DgKO\u001D\u007F3: $s0\u0002\u001F\u001CÄîèóùÑÏßÛÚ", "î°9>¢ôí¹\u0097"), 0, false),
                            SyncPointsCheckFailReason.AlreadyOpenedByOtherComputer => Localizer.GetText(Decode("KfHN\u001A~0;?%p0\u0002\u0012\u000FõààäôÞÎÖ", ""), 0, false),
                            SyncPointsCheckFailReason.OpenInOtherSession => Localizer.GetText(Decode("", "u\u008Fñ=K\u0093"), 0, false),
                            SyncPointsCheckFailReason.AlreadyClosed => Localizer.GetText(Decode("ÊÙÉÍ\u009Bù±¸¾ªñ¤\u009F\u0095\u0092mCbYlUDSU+'7\u0019;\u0012+&3Å", "\t/\u009BÅ~'Þ"), 0, false),
                            SyncPointsCheckFailReason.ForbiddenByCloud => Localizer.GetText(Decode("\u0019(6<H(\u0006\tíû¾ÕìÄÅÝó²\u008A®µ¶\u008D\u0085\u0095¬q", "ß\u0081\u00A0HsÐÕÚ÷RX\u008F«v"), 0, false),
                            SyncPointsCheckFailReason.СуществующаяТочкаРелевантна or
                                SyncPointsCheckFailReason.СуществующаяТочкаПолучена => Localizer.GetText(Decode("", "°häs¡èq\u0013îk\u000Bèë"), 0, false),
                            SyncPointsCheckFailReason.ЭтойВерсииБольшеНеСуществует => Localizer.GetText(Decode("\u008A\u0099\u0089\u008DÛ¹vy}k\u000EsKTQ\u000180115\u0008\u0006\rëêõäÌÀÝÆÓ³\u00AD«", "rÂOU2Ø\u0085b\u0085"), 0, false),
                            SyncPointsCheckFailReason.ПодключениеЭтойСессиейВРеальнозначномВремени => Localizer.GetText(Decode("}LR d\u0014*-\t\u001FZ+ðæÃòìÓÅÐß²\u009Aª§¨\u008D\u0099\u0097\u009D", ",Â\u001F %\u0019"), 0, false),
                            SyncPointsCheckFailReason.ПодключениеЭтимКаталогомВРеальнозначномВремени => Localizer.GetText(Decode("bAQ%c\u0011)\u0010\u0006\u0002Y-üâðÈÄÛÛÄÔ§¿»¶\u008E", "\u008CåïÎ\u0088ZE"), 0, false),
                            SyncPointsCheckFailReason.НажимаетеОбновить => Localizer.GetText(Decode("s^@V\u0012\u00068#7-H>\r\u0015áÚõåèÌÏÖÉ\u0094¦®\u00A0¼\u008D\u0087\u0093\u009Bmm", "\u0080ë\u0086-m"), 0, false),
                            _ => Localizer.GetText(Decode("", "t\u0014\u0004Âí"), 0, false)
                        };

                return Result<SyncStartInfo>.Success(info);
            }

            SyncMode actualMode;

            // A brain the registry reports as synchronized with this server address always goes
            // incremental, whatever mode was requested.
            if (SyncStateRegistry.IsSynchronized(connection.BrainId, connection.ServerAddress))
            {
                actualMode = SyncMode.Incremental;
            }
            else
            {
                actualMode = mode;

                // For an unregistered brain, a requested Upload or Incremental is settled by
                // asking the server whether common information already exists. For example, a
                // requested Upload becomes Incremental when the server answers true, and a
                // requested Incremental becomes Upload when it answers false. Download is kept as
                // requested.
                if (mode == SyncMode.Upload ||
                    mode == SyncMode.Incremental)
                {
                    var commonInfoResult = serverApi
                        .Проверить_наличие_общей_информации_с_сервером(connection.BrainId);

                    if (commonInfoResult.HasFailed())
                    {
                        return commonInfoResult.ConvertFailure<Result<SyncStartInfo>>();
                    }

                    actualMode = commonInfoResult.Item ? SyncMode.Incremental : SyncMode.Upload;
                }
            }

            info.Mode = actualMode;

            if (actualMode == SyncMode.Incremental)
            {
                var syncPointResult = Создать_точку_обмена(connection, serverApi);

                if (syncPointResult.HasFailed())
                {
                    return syncPointResult.ConvertFailure<Result<SyncStartInfo>>();
                }

                var syncPoint = syncPointResult.Item;
                
                // Only the path from Получить_данные_о_погружении asks for this. If any record of
                // the new sync point is marked as received from the server, starting is refused
                // with an error.
                if (checkReceivedRecords)
                {
                    using (var context = _brainDataConnectionManager.Создать_контекст_работы_с_хранилищем_данных(connection))
                    {
                        if (context.Получить_записи_точки_обмена<SyncPointRecord>(syncPoint).Any(_ => _.IsReceivedFromServer()))
                        {
                            return Result<SyncStartInfo>.Success(new SyncStartInfo
                            {
                                CanStart = false,
                                Message = Localizer.GetText(Decode("\u009A©¹½Ë©\u0081\u0088m{>^pSM_S%\u0018.\"5\u0017", "2_æQ"), 0, false),
                                IsError = true
                            });
                        }
                    }
                }

                // Tickets are keyed by sync point ID. If the store returned the same SyncPointId
                // twice, Dictionary.Add would throw ArgumentException.
                var tickets = new Dictionary<Guid, SyncPointTicket>();

                foreach (var entry in _ticketStore
                    .GetTickets(connection.BrainId))
                {
                    tickets.Add(entry.SyncPointId, entry.Ticket);
                }

                // The server synchronization runs on the thread pool so that it overlaps with
                // enabling the local exchange context on the calling thread.
                var syncTask = Task
                    .Run(() => serverApi
                        .Синхронизировать_список_общей_информации_с_сервером(
                            connection.BrainId, syncPoint, tickets));

                TaskHelper.EnableExceptionLogging(syncTask);
                
                var hasLocalChanges = _brainSettingsManager
                    .Включить_контекст_обмена_с_сервером(connection, syncPoint);

                // Blocking on Result here makes sure the local context is enabled before the
                // server answer is read. A faulted task surfaces as an AggregateException from
                // Result.
                var syncResult = syncTask.Result;

                if (syncResult.HasFailed())
                {
                    return syncResult.ConvertFailure<Result<SyncStartInfo>>();
                }

                info.CanStart = true;
                info.HasLocalChanges = hasLocalChanges;
                info.HasServerChanges = syncResult.Item.HasChanges;
                info.SyncPoint = syncPoint;
            }
            else
            {
                // Outside incremental mode there is no sync point. The change flags follow from
                // the mode alone: Upload means local changes and Download means server changes.
                info.CanStart = true;
                info.HasLocalChanges = actualMode == SyncMode.Upload;
                info.HasServerChanges = actualMode == SyncMode.Download;
            }

            return Result<SyncStartInfo>.Success(info);
        }

        /// <summary>
        /// Pages through the server's sync point IDs and looks up each one among the common sync
        /// points in brain storage, skipping IDs that are not found there. The first match becomes
        /// CommonSyncPointId and fixes the window opening at its CreatedAt minus the window length.
        /// Later matches created at or after that opening are added as additional IDs, and the
        /// first older match ends the search. For example, with a ten-minute window and a first
        /// match at 12:00, the opening is 11:50. A match at 11:55 is added, and one at 11:40 stops
        /// the search.
        /// </summary>
        private Result<BrainSyncPoint> Создать_точку_обмена(
            BrainConnection connection,
            ServerApi serverApi
            )
        {
            var syncPoint = new BrainSyncPoint
            {
                BrainId = connection.BrainId,
                NewSyncPointDateTime = DateTime.UtcNow
            };

            syncPoint.WindowCloseDateTime = syncPoint.NewSyncPointDateTime + Настройки.ВремяОкнаОткрытияТочкиОбмена;

            DateTime? windowOpenDateTime = null;
            Result<List<Guid>> idsResult;
            // The offset grows by the size of each page, so the next request continues after the
            // IDs already seen.
            var offset = 0;
            var olderPointFound = false;

            while (true)
            {
                idsResult = serverApi
                    .Получить_идентификаторы_точек_обмена_с_состоянием(connection.BrainId, offset);
                
                if (!idsResult.Succeeded())
                {
                    // The localized error takes the server's first error, or null when there is
                    // none, as its argument.
                    return Result<BrainSyncPoint>.Fail(new[]
                    {
                        Localizer.GetText(
                            Decode("\u008C\u009F\u0083\u0097ÕFxcwm\u0008kUR.,4\u000317\t\u0007\u0008èíùóÎÝÅÑé¯®\u00A0¡¯", ""),
                            new[] { idsResult.Errors.FirstOrDefault() })
                    });
                }

                var ids = idsResult.Item;

                // An empty page means the server has no more IDs, which ends paging.
                if (ids.Count == 0)
                {
                    break;
                }

                using (var context = _brainDataConnectionManager.Создать_контекст_работы_с_хранилищем_данных(connection))
                {
                    foreach (var id in ids)
                    {
                        var commonSyncPoint = context
                            .Найти<CommonSyncPoint>(id);

                        if (commonSyncPoint != null)
                        {
                            if (windowOpenDateTime == null)
                            {
                                windowOpenDateTime = commonSyncPoint.CreatedAt - Настройки.ВремяОкнаОткрытияТочкиОбмена;
                                syncPoint.CommonSyncPointId = commonSyncPoint.Id;
                            }
                            else if (commonSyncPoint.CreatedAt >= windowOpenDateTime)
                            {
                                syncPoint.AdditionalCommonSyncPointIds.Add(commonSyncPoint.Id);
                            }
                            else
                            {
                                olderPointFound = true;
                                // This break leaves only the foreach, so the flag is needed to
                                // leave the outer while as well.
                                break;
                            }
                        }
                    }
                }

                if (olderPointFound)
                {
                    break;
                }

                offset += ids.Count;
            }

            // If no server ID matched a stored common sync point, the opening time stays null and
            // the sync point cannot be built.
            if (windowOpenDateTime == null)
            {
                return Result<BrainSyncPoint>.Fail(new[]
                {
                    Localizer.GetText(Decode("ÇâÌÊ\u009EòÌ·£¡ô¯\u0087¬\u0099\u0090hc}IXFLfR-%&", "h\u0011%õh\t¤"), 0, false)
                });
            }

            syncPoint.WindowOpenDateTime = windowOpenDateTime.Value;

            return Result<BrainSyncPoint>.Success(syncPoint);
        }

        /// <summary>
        /// Applies a position-dependent XOR to each character. Applying it twice with the same key
        /// returns the input, because each position uses the same mask both times.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The seed is the sum of the first four key characters, truncated to 16 bits by the
            // char cast, so key must have at least four characters.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            var chars = value.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                // The mask for index i is (seed + 7i) mod 255. For a seed of 300, index 0 uses 45
                // and index 2 uses 59.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
