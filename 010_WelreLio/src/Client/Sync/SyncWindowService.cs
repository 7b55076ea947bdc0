/*
 * Decides whether a brain can sync with its server, and in which mode, and then asks the server to
 * start the sync. SyncBrain runs the private GetValidation with the blocking-operation check
 * turned on. GetValidation asks the server channel for the window state and picks a mode. For Full
 * mode it builds a shared window through FindCommonSyncWindow, which pages server sync point ids
 * and matches them against local sync points. The public GetValidation runs the same check without
 * the blocking check and turns errors into a WindowValidation. Log and message texts are passed
 * through DecodeString before use.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.DataAccess;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys;
using WelreLio.Client.LocalData;
using WelreLio.Client.Model;
using WelreLio.Client.Server;

#endregion

namespace WelreLio.Client.Sync
{
    /// <summary>
    /// Validates sync windows and starts brain synchronization. This class cannot be inherited.
    /// </summary>
    public sealed class SyncWindowService
    {
        /// <summary>
        /// The logger
        /// </summary>
        private readonly IDataExchangeLogger _logger;

        /// <summary>
        /// The server channel factory
        /// </summary>
        private readonly ServerChannelFactory _channelFactory;

        /// <summary>
        /// Welrelio data connection manager
        /// </summary>
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;

        /// <summary>
        /// The sync point manager
        /// </summary>
        private readonly SyncPointManager _syncPointManager;

        /// <summary>
        /// The client data connection manager
        /// </summary>
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="SyncWindowService" /> class.
        /// </summary>
        /// <param name="channelFactory">The ServerChannelFactory.</param>
        /// <param name="brainDataConnectionManager">The IBrainDataConnectionManager.</param>
        /// <param name="syncPointManager">The SyncPointManager.</param>
        /// <param name="clientDataConnectionManager">The IClientDataConnectionManager.</param>
        /// <param name="loggerProvider">The IDataExchangeLoggerProvider.</param>
        public SyncWindowService ( ServerChannelFactory channelFactory , IBrainDataConnectionManager brainDataConnectionManager , SyncPointManager syncPointManager , IClientDataConnectionManager clientDataConnectionManager , IDataExchangeLoggerProvider loggerProvider )
        {
            this._channelFactory = channelFactory ;
            this._brainDataConnectionManager = brainDataConnectionManager ;
            this._syncPointManager = syncPointManager ;
            this._clientDataConnectionManager = clientDataConnectionManager ;
            // The logger is looked up once, at construction, under a category name that
            // DecodeString produces.
            this._logger = loggerProvider.GetLogger ( DecodeString ( "VauUlDE]\u0014\u0002$&33\u0010E!\0îä\u00A0ÆåÍÉÿÝØ©¹½º\u0096\u0086\u0082" , "\u0088\u0082À68ðÒ" ) ) ;
        }

        /// <summary>
        /// Decodes an embedded string.
        /// </summary>
        /// <param name="value">The encoded value.</param>
        /// <param name="key">The key.</param>
        /// <returns>The decoded string.</returns>
        private static string DecodeString ( string value , string key )
        {
            // Only the first four key characters affect the result. Their codes are summed, and
            // the cast to char keeps the low 16 bits of that sum.
            char seed = ( char ) ( key[0] + key[1] + key[2] + key[3] ) ;

            char[] chars = value.ToCharArray ( ) ;

            for ( int index = 0 ; index < chars.Length ; index++ )
            {
                // Because % binds tighter than ^, each character is XORed with (seed + index * 7)
                // % 255. For example, a seed of 300 at index 2 gives (300 + 14) % 255 = 59. XOR
                // undoes itself, so applying the same key twice restores the input.
                chars[index] = ( char ) ( chars[index] ^ ( seed + index * 7 ) % 255 ) ;
            }

            return new string ( chars ) ;
        }

        /// <summary>
        /// Validates the sync window and starts the sync of welrelio.
        /// </summary>
        /// <param name="request">The SyncRequest.</param>
        /// <returns>SyncResult.</returns>
        public SyncResult SyncBrain ( SyncRequest request )
        {
            // This channel is used only for StartSync. The private GetValidation fetches its own
            // channel from info.ServerId.
            ServerDataChannel channel = _channelFactory.GetChannel ( request.ServerId ) ;

            // Passing true adds the check for blocking pending operations inside the common
            // window, a check the public GetValidation skips.
            TryItem<WindowValidation> validationResult = GetValidation ( request.BrainInfo , request.RequestedMode , true ) ;

            // Errors here come from the server calls or from the window search, and they are
            // passed back as they are rather than wrapped in a message.
            if ( validationResult.HasErrors ( ) )
            {
                return validationResult.ConvertErrors<SyncResult> ( ) ;
            }

            WindowValidation validation = validationResult.Item ;

            // An invalid validation is a successful lookup that found a reason not to sync. Its
            // message gets a decoded prefix, and CanRetry is copied so the caller can tell whether
            // to try again.
            if ( ! validation.IsValid )
            {
                SyncResult failedResult = SyncResult.FromErrors ( new string[] { DecodeString ( "" , "@WËp&ò9Mê" ) + validation.ErrorMessage } ) ;

                failedResult.CanRetry = validation.CanRetry ;

                return failedResult ;
            }

            // When there is nothing to upload or download, no server call is made. The result
            // reports Started as false and carries no errors.
            if ( ! validation.ShouldUpload && ! validation.ShouldDownload )
            {
                return new SyncResult ( ) { Started = false } ;
            }

            SyncWindow window ;

            List<Guid> pendingIds ;

            TryItem<SyncState> stateResult ;

            // Full mode reuses the window found during validation. It also sends the server the
            // ids of local pending changes recorded for this server and brain.
            if ( validation.Mode == SyncMode.Full )
            {
                window = validation.Window ;

                using ( IClientDataConnection connection = _clientDataConnectionManager.OpenConnection ( ) )
                {
                    pendingIds = connection.GetPendingChanges ( request.ServerId , request.BrainId )
                        .Select ( change => change.Id )
                        .ToList ( ) ;
                }

                // The count is formatted with group separators, so 12345 is logged as "12,345"
                // under the current culture.
                if ( pendingIds.Count > 0 )
                {
                    _logger.Log
                    (
                        DataExchangeLogLevel.Info ,
                        request ,
                        DecodeString ( "(äþêäéÍÅÕ\u0099" , "%P³QJ" ) + string.Format ( "{0:#,0}" , pendingIds.Count ) + DecodeString ( "¥ÍçîÀËÇÛØª¿¡" , "r'â\t-Û" ) ,
                        88
                    ) ;
                }
            }
            else
            {
                // For Upload or Download the window runs from DateTime.MinValue to now plus
                // WindowDuration. It has no common sync point, and an empty pending list is sent.
                DateTime now = DateTime.UtcNow ;

                window = new SyncWindow ( )
                {
                    BrainId = request.BrainId ,
                    NewSyncPointDateTime = now ,
                    WindowOpenDateTime = DateTime.MinValue ,
                    WindowCloseDateTime = now + SyncConstants.WindowDuration
                } ;

                pendingIds = new List<Guid> ( ) ;
            }

            // The server receives the session, the window, the chosen mode, the pending ids and
            // the request options. A failed start is returned as converted errors.
            stateResult = channel.StartSync ( request.SessionId , request.BrainId , window , validation.Mode , pendingIds , request.Options ) ;

            if ( ! stateResult.IsSuccessful ( ) )
            {
                return stateResult.ConvertErrors<SyncResult> ( ) ;
            }

            // The result echoes the same window and pending ids that were sent, so callers see
            // exactly what the server was given.
            return new SyncResult ( )
            {
                Mode = validation.Mode ,
                Window = window ,
                Started = true ,
                State = stateResult.Item ,
                PendingIds = pendingIds
            } ;
        }

        /// <summary>
        /// Gets the window validation.
        /// </summary>
        /// <param name="request">The SyncValidationRequest.</param>
        /// <returns>WindowValidation.</returns>
        public WindowValidation GetValidation ( SyncValidationRequest request )
        {
            // Passing false skips the blocking-operation check. So this can report valid in a case
            // where SyncBrain would still refuse because of a blocking pending operation.
            TryItem<WindowValidation> validationResult = GetValidation ( request.BrainInfo , request.RequestedMode , false ) ;

            // Only when no item came back is an error validation built, and just the first error
            // message is kept.
            if ( validationResult.Item != null )
            {
                return validationResult.Item ;
            }

            return new WindowValidation ( )
            {
                HasError = true ,
                ErrorMessage = validationResult.Errors[0]
            } ;
        }

        /// <summary>
        /// Gets the window validation.
        /// </summary>
        /// <param name="info">The BrainInfo.</param>
        /// <param name="requestedMode">The requested SyncMode.</param>
        /// <param name="checkBlockingOperations">if set to <c>true</c> [check blocking operations].</param>
        /// <returns>WindowValidation data.</returns>
        private TryItem<WindowValidation> GetValidation ( BrainInfo info , SyncMode requestedMode , bool checkBlockingOperations )
        {
            SyncWindow commonWindow ;

            Dictionary<Guid,SyncState> itemStates ;

            WindowValidation validation = new WindowValidation ( ) ;

            ServerDataChannel channel = _channelFactory.GetChannel ( info.ServerId ) ;

            // The server judges the window against the current UTC time.
            ServerWindowState windowState = channel.GetWindowState ( info.BrainId , DateTime.UtcNow ) ;

            if ( windowState.HasErrors ( ) )
            {
                return windowState.ConvertErrors<TryItem<WindowValidation>> ( ) ;
            }

            // A window that cannot sync still returns a successful TryItem, holding an invalid
            // validation with a translated message. CanRetry starts true, and only the ServerError
            // case clears it.
            if ( ! windowState.CanSync )
            {
                validation.IsValid = false ;

                validation.CanRetry = true ;

                switch ( windowState.FailReason )
                {
                    case SyncFailReason.BrainLocked :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "s^@V\u0012\u00068#7-H9\u001D\u0016çÍùñøÀÞÖÔ¢\u00AD" , ")\u0092víUlº\u0097;" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.WindowExpired :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "\u00A0\u0083lj>RlWCA\u0014\u0014&.#)\u000C\u0004\0\u0010úâê" , "3F[\u001Fúx4n" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.WindowNotOpened :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( "The window couldn't be opened." , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.NoClientMatch :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "GbLJ\u001ErL7#!t#\u001A\u000E\u001F\u0013ÍøÓêÓÎÉÛÕ\u00AD\u00AD\u009F½¨¡¸½¿" , "§\u0099\u0019¹¹Ù´©ÏdIX" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.ServerNotInitialized :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "/úäò¶ÚÔßÛÉì\u008B¢¶·\u008B¥\u0080¸cj{~pByC" , "ésÁ]¹\u0095õ«¿«ÓÒ" ) , 0 , false ) ;

                        break ;
                    }
                    // Closed and closing windows share one message.
                    case SyncFailReason.WindowClosed :
                    case SyncFailReason.WindowClosing :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "j9)-{\u000F\u0006\u0018\u0007\u001D\rÏþÄéÇÙÑÅ×««" , "P?l=\u001F\u0088l" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.PreparationIncomplete :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "M\\BP\u0014\u0004:=9/J?\u0017\u0018íÅüôõÍùÔÊÉ¯®±¨°\u008C\u0081\u0082\u0097thp" , "ÀìuúüJ\u0005là" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.ClientNotReady :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "\u0006%\r\t_=\rôâæµòÛßäÛ·ºº¹\u0084\u009B½\u0093\u008Cpea\u007FE" , "µ\"Ø¤\u0081É}:Ò´" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.QuotaExceeded :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "" , "u\u008E\u0091Ié;ú\u0003üOÇKÈn" ) , 0 , false ) ;

                        break ;
                    }
                    case SyncFailReason.ServerError :
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "XkwC\tkGN,8\u007F\u000B&\u0008\u000E'\u001EðÿùôûÖùÝÛ·©¦º¼\u0086\u0087\u0097" , "È\u000E+\t¿î1*" ) , 0 , false ) ;

                        validation.CanRetry = false ;

                        break ;
                    }
                    // Any fail reason not listed gets a generic message and stays retryable.
                    default:
                    {
                        validation.ErrorMessage = TranslateMsg.Translate ( DecodeString ( "¥\u0084ko=_SZ@D\u0013\u0011%97\u000F\u0010\07\u000EâãÿËëÇÙÑ" , "1ú¥%×\nò" ) , 0 , false ) ;

                        break ;
                    }
                }

                // Mode, Window and the upload and download flags stay at their defaults in this
                // early return.
                return TryItem<WindowValidation>.FromItem ( validation ) ;
            }

            SyncMode mode ;

            // Server-only brains are always synced in Full mode, whatever mode was requested.
            if ( BrainIdentity.IsServerOnly ( info.BrainId , info.ServerId ) )
            {
                mode = SyncMode.Full ;
            }
            else
            {
                mode = requestedMode ;

                // For Upload or Full, the server decides the mode: true gives Full and false gives
                // Upload. So a requested Full can come back as Upload, while Download is kept as
                // requested.
                if ( requestedMode == SyncMode.Upload || requestedMode == SyncMode.Full )
                {
                    TryItem<bool> fullSyncRequired = channel.IsFullSyncRequired ( info.BrainId ) ;

                    if ( fullSyncRequired.HasErrors ( ) )
                    {
                        return fullSyncRequired.ConvertErrors<TryItem<WindowValidation>> ( ) ;
                    }

                    mode = fullSyncRequired.Item ? SyncMode.Full : SyncMode.Upload ;
                }
            }

            validation.Mode = mode ;

            // Only Full mode needs the shared window, the local item states and the server's
            // preparation step.
            if ( mode == SyncMode.Full )
            {
                TryItem<SyncWindow> windowResult = FindCommonSyncWindow ( info , channel ) ;

                if ( windowResult.HasErrors ( ) )
                {
                    return windowResult.ConvertErrors<TryItem<WindowValidation>> ( ) ;
                }

                commonWindow = windowResult.Item ;

                bool hasLocalChanges ;

                TryItem<SyncPreparationResult> preparationResult ;

                if ( checkBlockingOperations )
                {
                    // If any pending operation in the window is blocking, a new invalid but
                    // retryable validation is returned. It does not carry the chosen Mode.
                    using ( IBrainDataConnection connection = _brainDataConnectionManager.OpenConnection ( info ) )
                    {
                        if ( connection.GetChangesInWindow<PendingOperation> ( commonWindow ).Any ( operation => operation.IsBlocking ( ) ) )
                        {
                            return TryItem<WindowValidation>.FromItem
                            (
                                new WindowValidation ( )
                                {
                                    IsValid = false ,
                                    ErrorMessage = TranslateMsg.Translate ( DecodeString ( "DgKO\u001D\u007F3: $s-\u0005\u0004\u0018ìîêÅý×ÂÂ" , "" ) , 0 , false ) ,
                                    CanRetry = true
                                }
                            ) ;
                        }
                    }
                }

                // Item states are keyed by item id. Dictionary.Add throws if the same id appears
                // twice.
                itemStates = new Dictionary<Guid,SyncState> ( ) ;

                using ( IClientDataConnection connection = _clientDataConnectionManager.OpenConnection ( ) )
                {
                    foreach ( ItemState itemState in connection.GetItemStates ( info.BrainId ) )
                    {
                        itemStates.Add ( itemState.ItemId , itemState.State ) ;
                    }
                }

                // Server preparation runs on the thread pool while the local-change check below
                // runs on this thread. Reading Result then blocks until both are done, and an
                // exception thrown in the task comes out of Result wrapped in an
                // AggregateException.
                Task<TryItem<SyncPreparationResult>> preparationTask = Task.Run
                (
                    () =>
                    {
                        return channel.PrepareSync ( info.BrainId , commonWindow , itemStates ) ;
                    }
                ) ;

                TaskHelper.EnableExceptionLogging ( preparationTask ) ;

                hasLocalChanges = _syncPointManager.HasLocalChanges ( info , commonWindow ) ;

                preparationResult = preparationTask.Result ;

                if ( preparationResult.HasErrors ( ) )
                {
                    return preparationResult.ConvertErrors<TryItem<WindowValidation>> ( ) ;
                }

                // Upload is needed when local changes exist inside the window, and download is
                // needed when the server reports changes.
                validation.IsValid = true ;

                validation.ShouldUpload = hasLocalChanges ;

                validation.ShouldDownload = preparationResult.Item.HasServerChanges ;

                validation.Window = commonWindow ;
            }
            else
            {
                // Outside Full mode the flags follow the mode directly, and Window stays unset, so
                // SyncBrain builds its own window.
                validation.IsValid = true ;

                validation.ShouldUpload = mode == SyncMode.Upload ;

                validation.ShouldDownload = mode == SyncMode.Download ;
            }

            return TryItem<WindowValidation>.FromItem ( validation ) ;
        }

        /// <summary>
        /// Finds the sync window shared with the server.
        /// </summary>
        /// <param name="info">The BrainInfo.</param>
        /// <param name="channel">The ServerDataChannel.</param>
        /// <returns>SyncWindow.</returns>
        private TryItem<SyncWindow> FindCommonSyncWindow ( BrainInfo info , ServerDataChannel channel )
        {
            // The new sync point is stamped now, and the window closes one WindowDuration later.
            // The open time is set only after the search below.
            SyncWindow window = new SyncWindow ( ) ;

            window.BrainId = info.BrainId ;

            window.NewSyncPointDateTime = DateTime.UtcNow ;

            window.WindowCloseDateTime = window.NewSyncPointDateTime + SyncConstants.WindowDuration ;

            DateTime? windowOpenDateTime = null ;

            // The offset advances by each page's size so the next request continues after the ids
            // already read.
            int offset = 0 ;

            bool olderSyncPointFound = false ;

            while ( true )
            {
                // An empty page means the server has no more sync points and ends the search.
                TryItem<List<Guid>> pageResult = channel.GetSyncPointIds ( info.BrainId , offset ) ;

                if ( ! pageResult.IsSuccessful ( ) )
                {
                    // A failed page becomes one translated error, with the server's first error
                    // message passed as its argument.
                    return TryItem<SyncWindow>.FromErrors
                    (
                        new string[]
                        {
                            TranslateMsg.Translate
                            (
                                DecodeString ( "è»§³ù\u009B\u0097\u009E\u009C\u0088,Oq~r@HgU\u0013-;$4\u0001\u001D\u0017*ùéíÅóÊÄÅË" , "ØøýëÊOj\u0008mPX" ) ,
                                new string[] { pageResult.Errors.FirstOrDefault ( ) }
                            )
                        }
                    ) ;
                }

                List<Guid> syncPointIds = pageResult.Item ;

                if ( syncPointIds.Count == 0 )
                {
                    break ;
                }

                using ( IBrainDataConnection connection = _brainDataConnectionManager.OpenConnection ( info ) )
                {
                    foreach ( Guid syncPointId in syncPointIds )
                    {
                        // Server sync points with no local copy are skipped, so only points both
                        // sides know about can anchor the window.
                        SyncPoint syncPoint = connection.Find<SyncPoint> ( syncPointId ) ;

                        if ( syncPoint is null )
                        {
                            continue ;
                        }

                        // The first matching point becomes the common sync point, and the window
                        // opens one WindowDuration before it was created. For example, with a
                        // one-hour duration and a point created at 10:00, the window opens at
                        // 9:00. A later point from 9:30 is added as an additional common point,
                        // and one from 8:45 ends the search.
                        if ( ! windowOpenDateTime.HasValue )
                        {
                            windowOpenDateTime = syncPoint.CreatedDateTime - SyncConstants.WindowDuration ;

                            window.CommonSyncPointId = syncPoint.Id ;
                        }
                        else if ( syncPoint.CreatedDateTime >= windowOpenDateTime.Value )
                        {
                            window.AdditionalCommonSyncPointIds.Add ( syncPoint.Id ) ;
                        }
                        else
                        {
                            // This break leaves only the foreach loop. The flag is then checked
                            // after the connection closes to leave the paging loop as well.
                            olderSyncPointFound = true ;

                            break ;
                        }
                    }
                }

                if ( olderSyncPointFound )
                {
                    break ;
                }

                offset += syncPointIds.Count ;
            }

            // If no server sync point exists locally, there is no common window, and this becomes
            // an error.
            if ( ! windowOpenDateTime.HasValue )
            {
                return TryItem<SyncWindow>.FromErrors
                (
                    new string[]
                    {
                        TranslateMsg.Translate ( DecodeString ( "ÊÙÉÍ\u009Bù±¸¾ªñ¨\u0082·\u0094ng~vL_CWk- >#" , "" ) , 0 , false )
                    }
                ) ;
            }

            window.WindowOpenDateTime = windowOpenDateTime.Value ;

            return TryItem<SyncWindow>.FromItem ( window ) ;
        }
    }
}
