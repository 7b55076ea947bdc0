/*
 * Reacts to messages from the brain server for one connection. Connection messages become status
 * notifications, a lost brain goes to a callback, and a file-change message starts a background
 * update. The update compares the server's modified time for the item with the local copy and
 * downloads the file when the server's is newer. It then hands the local path to the file-ready
 * callback; on a failure it asks the user or shows an error. Instances come from the nested
 * factory, which supplies the shared services, while each instance keeps its own connection id and
 * callbacks.
 */
using System.IO;
using System.Linq;

namespace WelreLio.Client
{
    public sealed class ServerMessageHandler
    {
        /// <summary>
        /// Looked up once in the constructor from the connection id and reused for every time query
        /// and download this handler makes.
        /// </summary>
        private readonly WelreLio.Client.Server.BrainServerConnection _brainServer;
        private readonly WelreLio.Shared.UserInterfaceService _userInterface;

        private readonly IClientLogic _clientLogic;

        private readonly WelreLio.Graphics.IGraphicsManager _graphicsManager;

        private readonly System.Guid _connectionId;

        /// <summary>
        /// Receives the local path once that file can be used, whether it was just downloaded,
        /// already current, or kept by the user after a failure.
        /// </summary>
        private readonly System.Action<string> _onFileReady;

        private readonly System.Action<string> _onBrainLost;

        /// <summary>
        /// Private, so only the nested factory creates instances. It assumes clientLogic is already
        /// assigned, because the last line uses it to get the connection for connectionId.
        /// </summary>
        private ServerMessageHandler
        (
            WelreLio.Shared.UserInterfaceService userInterface,
            IClientLogic clientLogic,
            WelreLio.Graphics.IGraphicsManager graphicsManager,
            System.Guid connectionId,
            System.Action<string> onFileReady,
            System.Action<string> onBrainLost
        )
        {
            _userInterface = userInterface;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
            _connectionId = connectionId;
            _onFileReady = onFileReady;
            _onBrainLost = onBrainLost;
            _brainServer = clientLogic.GetBrainServerConnection(connectionId);
        }

        /// <summary>
        /// Runs the blocking AskQuestion call on the thread pool so it can be awaited. The result
        /// is the label of the button the user picked, which callers compare by string equality
        /// with the labels they passed in.
        /// </summary>
        private System.Threading.Tasks.Task<string> AskQuestionAsync(string title, string message, params string[] buttons)
        {
            return System.Threading.Tasks.Task.Run(() => _userInterface.AskQuestion(title, message, buttons));
        }

        /// <summary>
        /// Each char is XORed with (seed + index * 7) % 255, because % binds tighter than ^. The
        /// seed is the sum of the first four key chars, truncated to a char. For example, with a
        /// seed of 300 and index 2, the mask is (300 + 14) % 255 = 59.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char) (chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Dispatches on the message kind. Only FileChanged does asynchronous work, and any kind
        /// not listed falls out of the switch with no effect.
        /// </summary>
        public void HandleMessage(WelreLio.Shared.ServerMessage message)
        {
            switch (message.Type)
            {
                case WelreLio.Shared.ServerMessageInfo.MessageKind.FileChanged:
                    // Fire-and-forget: the update task is not awaited, so HandleMessage returns at
                    // once. Faults the task does not catch itself are left to
                    // EnableExceptionLogging.
                    WelreLio.Core.Helpers.EnableExceptionLogging(UpdateFileAsync(message));
                    return;

                // Both kinds share one connection status message.
                case WelreLio.Shared.ServerMessageInfo.MessageKind.InternetConnectionLost:
                case WelreLio.Shared.ServerMessageInfo.MessageKind.InvalidVersion:
                    _userInterface.ShowStatus(WelreLio.Shared.StatusNotification.Create(
                        WelreLio.Shared.Localization.Translate(DecodeString("»\u0098v\u007Fr}D\u0006jNI!9<8\u000C&\u001A\u0001\u001DàâüýñÒîØÒ¡¢µ³", "Ô[\u0004Â'çåÕ1["), 0, false),
                        WelreLio.Shared.StatusNotification.NotificationKind.Connection,
                        WelreLio.Shared.NotificationAction.Abort));
                    return;

                case WelreLio.Shared.ServerMessageInfo.MessageKind.InternetConnectionRestored:
                    _userInterface.ShowStatus(WelreLio.Shared.StatusNotification.Create(
                        WelreLio.Shared.Localization.Translate(DecodeString("µet}t{F\u0004xVK#?::\u000E-\u0019\u0005\u001BæøüèØéÛÂÜ§£¿¼\u008E\u0093\u00AD\u0099\u0095g`w}", "{sV³ñtâ\u009F4"), 0, false),
                        WelreLio.Shared.StatusNotification.NotificationKind.Connection,
                        WelreLio.Shared.NotificationAction.Abort));
                    return;

                case WelreLio.Shared.ServerMessageInfo.MessageKind.BrainLoss:
                    // Passes the message text to the owner's callback and does nothing more.
                    _onBrainLost(message.Text);
                    return;

                // These kinds are deliberately ignored here.
                case WelreLio.Shared.ServerMessageInfo.MessageKind.ActiveBrainsCountMissing:
                case WelreLio.Shared.ServerMessageInfo.MessageKind.BrainFailing:
                case WelreLio.Shared.ServerMessageInfo.MessageKind.MaximumTimeSkipped:
                    return;
            }
        }

        /// <summary>
        /// Any failure inside the try block is logged and reported to the user. The finally block
        /// then clears whatever progress notification is still showing.
        /// </summary>
        private async System.Threading.Tasks.Task UpdateFileAsync(WelreLio.Shared.ServerMessage message)
        {
            // Kept as a variable because the question dialogs are judged by whether the returned
            // label equals this one.
            var okLabel = WelreLio.Shared.Localization.Translate(DecodeString("²\u0082\u008Arbz5mYUY", "@Æ\u001DÌO¡Ì\u0015\u009B¬Î?¿"), 0, false);
            // Non-null only while a waiting notification is on screen. Every place that hides it
            // also sets it back to null, so the later cleanup code never hides it a second time.
            WelreLio.Shared.StatusNotification notification = null;
            try
            {
                FileInfo localFile = new FileInfo(message.LocalFilePath);
                // Single throws if no connection, or more than one, matches both the payload's
                // brain id and this handler's connection id. That exception lands in the catch
                // below.
                var brainConnection = _clientLogic.BrainConnections.Single(connection => connection.BrainId == ((WelreLio.Shared.ServerMessageInfo.BrainPayload) message.Payload).BrainId && connection.ConnectionId == _connectionId);
                // The server is only consulted when the local file is missing or the payload
                // predates the last synchronization. In every other case control skips straight to
                // the file-ready callback.
                if (!localFile.Exists || ((WelreLio.Shared.ServerMessageInfo.BrainPayload) message.Payload).CreationDateTime < brainConnection.LastSynchronized)
                {
                    // One 500 ms timer covers both waits. The waiting notification appears only if
                    // the server call is still running when it fires. The download wait reuses the
                    // same timer, so it gets only what is left of the 500 ms.
                    var delayTask = System.Threading.Tasks.Task.Delay(500);
                    var modifiedTimeTask = _brainServer.GetFileModifiedTimeAsync(((WelreLio.Shared.ServerMessageInfo.BrainPayload) message.Payload).BrainId, message.ItemId);
                    var expectedTask = modifiedTimeTask;
                    var firstCompleted = await System.Threading.Tasks.Task.WhenAny(modifiedTimeTask, delayTask);
                    if (expectedTask != firstCompleted)
                    {
                        notification = WelreLio.Shared.StatusNotification.Create(
                            WelreLio.Shared.Localization.Translate(DecodeString("\u001A1\u0007\u0005\u001F\u001FÀüû÷þÌÆ××´\u008F«¹¬\u0086\u0098ß»hbm~uMMwWM\n, >\u0011\u001D&\u0012\u000Cöåüô", ""), 0, false),
                            WelreLio.Shared.StatusNotification.NotificationKind.Generic,
                            WelreLio.Shared.NotificationAction.Waiting);
                        _userInterface.ShowStatus(notification);
                    }

                    var timeResult = await modifiedTimeTask;
                    if (((WelreLio.Shared.Results.IResult<WelreLio.Shared.Results.ValueResult<System.DateTime>>) timeResult).Failed())
                    {
                        // Setting the kind to Good and showing it again is how this method
                        // dismisses the waiting notification. The same pattern is used at every
                        // exit.
                        if (notification != null)
                        {
                            notification.Kind = WelreLio.Shared.StatusNotification.NotificationKind.Good;
                            _userInterface.ShowStatus(notification);
                            notification = null;
                        }
                        // The query failed, so with a local copy the user chooses between the copy
                        // and the other option. Only the OK answer reaches the callback. Without a
                        // local copy there is nothing to offer, so an error is shown.
                        if (localFile.Exists)
                        {
                            if (await AskQuestionAsync(
                                    WelreLio.Shared.Localization.Translate(DecodeString("", "L®A\u008AöI½Ô\u008F"), 0, false),
                                    WelreLio.Shared.Localization.Translate(DecodeString("ùÔ\u00A0\u00A0¼²\u009F\u0091\u0098\u0092\u0099jduyjmI_J$:a\u0013/\u0016\u0004\0:èâíþõÍÍ", "\u001E_ìJ\"Þ3Ïë\u0094ß"), 0, false),
                                    okLabel,
                                    WelreLio.Shared.Localization.Translate(DecodeString("", "Ãu,n]¡+¬QW0Â\u001C"), 0, false)) == okLabel)
                            {
                                _onFileReady(message.LocalFilePath);
                                return;
                            }
                        }
                        else
                        {
                            _userInterface.ShowError(
                                WelreLio.Shared.Localization.Translate(DecodeString("ëÂÖÒ®¬\u0091£ª\u0084\u008F\u009B\u0097ggd_{I\\VHo\0*79\u0017>\u0002", "ò \u0011\u0082T:²"), 0, false),
                                WelreLio.Shared.Localization.Translate(DecodeString("²\u0082\u008Arbz5mYUY", "@Æ\u001DÌO¡Ì\u0015\u009B¬Î?¿"), 0, false));
                        }
                        return;
                    }

                    System.DateTime serverModifiedTime = timeResult.Item;

                    bool needsDownload;
                    if (!localFile.Exists)
                    {
                        needsDownload = true;
                    }
                    else
                    {
                        // Both times go through TruncateToSeconds before a strict comparison. An
                        // equal result never triggers a download; only a newer server time does.
                        needsDownload =
                            WelreLio.Core.Helpers.TruncateToSeconds(serverModifiedTime) >
                            WelreLio.Core.Helpers.TruncateToSeconds(localFile.LastWriteTimeUtc);
                    }
                    if (needsDownload)
                    {
                        var downloadTask = _brainServer.DownloadFileAsync(((WelreLio.Shared.ServerMessageInfo.BrainPayload) message.Payload).BrainId, message.ItemId);
                        var expectedDownloadTask = downloadTask;
                        // If the timer has already fired during the time query, the waiting
                        // notification will normally be shown here as well.
                        var firstDownloadCompleted = await System.Threading.Tasks.Task.WhenAny(downloadTask, delayTask);
                        if (expectedDownloadTask != firstDownloadCompleted)
                        {
                            // The time query may have finished before the timer, so no
                            // notification exists yet; one is created here and its text set below.
                            if (notification == null)
                            {
                                notification = WelreLio.Shared.StatusNotification.Create("",
                                    WelreLio.Shared.StatusNotification.NotificationKind.Generic,
                                    WelreLio.Shared.NotificationAction.Waiting);
                            }

                            notification.Text = WelreLio.Shared.Localization.Translate(DecodeString("", ""), 0, false);
                            _userInterface.ShowStatus(notification);
                        }
                        var downloadResult = await downloadTask;
                        // Handles the same way as a failed time query: dismiss the notification,
                        // then offer the stale local file or report that no file is available.
                        if (((WelreLio.Shared.Results.IResult<WelreLio.Shared.Results.StreamResult>) downloadResult).Failed())
                        {
                            if (notification != null)
                            {
                                notification.Kind = WelreLio.Shared.StatusNotification.NotificationKind.Good;
                                _userInterface.ShowStatus(notification);
                                notification = null;
                            }
                            if (localFile.Exists)
                            {
                                if (await AskQuestionAsync(
                                        WelreLio.Shared.Localization.Translate(DecodeString("", "ö+®\u0018%Û½\u001AYoj0\u0096"), 0, false),
                                        WelreLio.Shared.Localization.Translate(DecodeString("", ""), 0, false),
                                        okLabel,
                                        WelreLio.Shared.Localization.Translate(DecodeString("\u0082²º¡³\u008DÄ²\u0099ndky", ""), 0, false)) == okLabel)
                                {
                                    _onFileReady(message.LocalFilePath);
                                    return;
                                }
                            }
                            else
                            {
                                _userInterface.ShowError(
                                    WelreLio.Shared.Localization.Translate(DecodeString("µoegyyb^EY\\. 15\u0016!\u0015\u001B\u000Eàþ½ÒÄÉËÅè´", ""), 0, false),
                                    WelreLio.Shared.Localization.Translate(DecodeString("", "\u000Fîs}ð·d."), 0, false));
                            }

                            return;
                        }
                        // The target folder may not exist yet on a first download. File.Create
                        // then overwrites any existing file at the path.
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(message.LocalFilePath));
                        // Disposing the response stream once the copy ends releases it even if
                        // writing fails.
                        using (downloadResult.Stream)
                        {
                            using (var fileStream = System.IO.File.Create(message.LocalFilePath))
                            {
                                await downloadResult.Stream.CopyToAsync(fileStream);
                            }
                        }

                        // These steps run only after the file has been fully written. The image
                        // cache entry for the path is dropped so the new content is read, and the
                        // file tag is cleared.
                        _graphicsManager.ImageCache.Invalidate(message.LocalFilePath);
                        global::Ixlerio.Platform.Files.FileTagging.SetTag(message.LocalFilePath, null);
                        // Must come after the write, because writing resets the modified time.
                        // Stamping the server time makes the next comparison see equal times and
                        // skip the download.
                        File.SetLastWriteTimeUtc(message.LocalFilePath, serverModifiedTime);
                    }
                }

                // Reached when the file was already current or has just been downloaded.
                _onFileReady(message.LocalFilePath);
            }
            catch (System.Exception exception)
            {
                // The log entry records the item id and the full exception text.
                Logger.Error(WelreLio.Core.Logging.LogText.Format(
                    DecodeString("ÎêúÅ×ÚÜÓ\u00ADê¾¨º\u0088\u0084\u009A\u009C#Kel~EEY^,=p", "") + $"{message.ItemId}" + DecodeString("eF", "7lgT$'¦") + $"{exception}"));
                // The notification is dismissed here before the error dialog, so the finally block
                // finds null and does nothing more.
                if (notification != null)
                {
                    notification.Kind = WelreLio.Shared.StatusNotification.NotificationKind.Good;
                    _userInterface.ShowStatus(notification);
                    notification = null;
                }

                _userInterface.ShowError(
                    WelreLio.Shared.Localization.Translate(DecodeString("×ÎÊÆÚØ\u0085¿¦¸\u0083\u008F\u0083\u0090\u0092pCwuPB\\\u001Bt&+5+\n\u0016", ""), 0, false),
                    WelreLio.Shared.Localization.Translate(DecodeString("ð«©»µ\u0085¦\u009A\u0081\u009Dgc\u007F|NSfPP3/#v\n\u0008\u0008\u000C\u000BçêäòúàÞÁÕ³", ""), 0, false),
                    WelreLio.Shared.Localization.Translate(DecodeString("ÝÓÙÀÔ¬ç\u009F\u009C", "Õj\u0019F\u0085û"), 0, false));
                return;
            }
            finally
            {
                if (notification != null)
                {
                    notification.Kind = WelreLio.Shared.StatusNotification.NotificationKind.Good;
                    _userInterface.ShowStatus(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// A static logger shared by every handler instance.
        /// </summary>
        private static readonly WelreLio.Core.Logging.ILogger Logger =
            WelreLio.Core.Logging.LogManager.GetLogger(DecodeString("ÏÊÌòÅß¬¢ý\u0099\u008D\u0081\u008A\u0098\u0089+A|xHDJwI0*11\r\u0002\0\u00014ææáýí", "*\u009BrcI\u001DëÈ"));

        /// <summary>
        /// Holds the services shared by all handlers, so callers only supply the per-connection id
        /// and the two callbacks.
        /// </summary>
        public sealed class Factory
        {
            private readonly WelreLio.Shared.UserInterfaceService _userInterface;
            private readonly IClientLogic _clientLogic;
            private readonly WelreLio.Graphics.IGraphicsManager _graphicsManager;

            public Factory
            (
                WelreLio.Shared.UserInterfaceService userInterface,
                IClientLogic clientLogic,
                WelreLio.Graphics.IGraphicsManager graphicsManager
            )
            {
                _userInterface = userInterface;
                _clientLogic = clientLogic;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call returns a new handler that does not share state with earlier ones, apart
            /// from the services injected into this factory.
            /// </summary>
            public ServerMessageHandler Create
                (System.Guid connectionId,
                System.Action<string> onFileReady,
                System.Action<string> onBrainLost)
            {
                return new ServerMessageHandler(
                    _userInterface, _clientLogic, _graphicsManager, connectionId,
                    onFileReady, onBrainLost);
            }
        }
    }
}
