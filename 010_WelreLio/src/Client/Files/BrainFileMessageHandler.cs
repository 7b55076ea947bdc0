/*
 * Downloads a brain's file to its local path when the server asks for it, then hands the path on
 * for opening, and turns the other protocol messages into notifications or request callbacks. The
 * nested Factory holds the shared host, client logic and graphics manager, and builds one handler
 * per user. HandleMessage starts the asynchronous download path for file messages. That path
 * compares the server's modified time with the local copy, and shows a progress notification only
 * when a step takes longer than half a second. The notification is always marked completed before
 * the path ends.
 */
namespace WelreLio.Client.Files
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio.Client.Files.Accounts;
    using WelreLio.Client.Files.Services;
    using WelreLio.Common;
    using WelreLio.Common.Logging;
    using WelreLio.Graphics;
    using WelreLio.Messaging;
    using WelreLio.Messaging.Responses;

    /// <summary>
    /// Each instance serves one user, whose id picks both the file service and the matching
    /// account.
    /// </summary>
    public sealed class BrainFileMessageHandler
    {
        private readonly BrainFileService _fileService;
        private readonly IClientHost _host;
        private readonly IClientLogic _clientLogic;
        private readonly IGraphicsManager _graphicsManager;
        private readonly Guid _userId;
        private readonly Action<string> _onFileReady;
        private readonly Action<string> _onRequest;
        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("4\u000F\u000B7\u000Eâãÿ¶ÜÊÄÑÕ¶ç\u009D¸¼\u008C\u0080\u0096»v}qtvHI]N\t-#&8\u0016", "0w¯\tÉC¯Îé¯L="));
        /// <summary>
        /// Private, so instances come only from Factory.Create; the file service is fetched once
        /// here and reused for every file message.
        /// </summary>
        private BrainFileMessageHandler(IClientHost host, IClientLogic clientLogic, IGraphicsManager graphicsManager, Guid userId, Action<string> onFileReady, Action<string> onRequest)
        {
            _host = host;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
            _userId = userId;
            _onFileReady = onFileReady;
            _onRequest = onRequest;

            _fileService = clientLogic.GetFileService(userId);
        }

        /// <summary>
        /// Task.Run keeps the blocking dialog call off the caller's thread; the result is the
        /// chosen option string, which callers compare against the localized open option.
        /// </summary>
        private Task<string> AskAsync(string title, string message, params string[] options) => Task.Run(() => _host.ShowChoiceDialog(title, message, options));

        public void HandleMessage(ClientMessage message)
        {
            switch (message.Kind)
            {
                case BrainProtocol.MessageKind.DownloadFile:
                    // Fire-and-forget: the download task is not awaited here, so HandleMessage
                    // returns at once and exceptions go through Util.EnableExceptionLogging.
                    Util.EnableExceptionLogging(HandleFileRequestAsync(message));
                    break;
                case BrainProtocol.MessageKind.ConnectionLost:
                case BrainProtocol.MessageKind.ServerUnavailable:
                    _host.ShowNotification(Notification.Create(Localization.GetText(Decrypt("", "é\u0007\u0011ÏÝ_]"), 0, false), Notification.NotificationState.Warning, NotificationKind.General));
                    break;
                case BrainProtocol.MessageKind.VersionMismatch:
                    _host.ShowNotification(Notification.Create(Localization.GetText(Decrypt("ò£¾§º\u0085\u008CÞ¾\u0090rhfuCEt^L /'5\u0013\u0011.\u0002\tåèúôÅÉÚöÐª©º½»", "\u0093'\u001BéeWî"), 0, false), Notification.NotificationState.Warning, NotificationKind.General));
                    break;
                case BrainProtocol.MessageKind.NewRequest:
                    // The raw payload goes straight to the callback without parsing here.
                    _onRequest(message.Payload);
                    break;
                // These kinds are accepted and ignored; any kind not listed also falls through
                // with no effect.
                case BrainProtocol.MessageKind.Ping:
                case BrainProtocol.MessageKind.Acknowledge:
                case BrainProtocol.MessageKind.Closed:
                    break;
            }
        }

        /// <summary>
        /// Every path that gets the file ends in _onFileReady, either directly or after the user
        /// picks the open option; failures end in a message box instead.
        /// </summary>
        private async Task HandleFileRequestAsync(ClientMessage message)
        {
            var openOption = Localization.GetText(Decrypt("", "\u0099d÷O\u008B"), 0, false);
            Notification notification = null;
            try
            {
                var localFile = new FileInfo(message.LocalPath);
                // Single throws if no account, or more than one, matches this brain and user; the
                // catch block below then reports the error.
                var account = _clientLogic.Accounts.Single(candidate => candidate.BrainId == ((BrainProtocol.BrainInfo)message.Brain).BrainId && candidate.UserId == _userId);
                // The server is only consulted when there is no local copy or the brain predates
                // the account's sync start. Otherwise the existing file is opened as is.
                if (!localFile.Exists || ((BrainProtocol.BrainInfo)message.Brain).CreationDateTime < account.SyncStartDateTime)
                {
                    // One delay task serves both the time query and the download. If the query
                    // alone took 600 ms, the delay has already finished, so the download
                    // notification appears right away unless the download is already done.
                    Task delay = Task.Delay(500);
                    Task<ServiceResult<DateTime>> modifiedTask = _fileService.GetFileModifiedTimeAsync(((BrainProtocol.BrainInfo)message.Brain).BrainId, message.FileId);
                    // WhenAny returns the delay first when the query is still running after 500
                    // ms, and only then is a notification shown; fast queries never flash one.
                    if (modifiedTask != await Task.WhenAny(modifiedTask, delay))
                    {
                        notification = Notification.Create(Localization.GetText(Decrypt("ÔÏÅÇÙÙ\u0082¾¥¹¼\u008E\u0080\u0091\u0095wBttoC_\u001Ax*,3<7\u000B\u000B5\u0015óÄîâø×ßäÜ²´§º²", "\u009E\u001B¤;J"), 0, false), Notification.NotificationState.Active, NotificationKind.Download);
                        _host.ShowNotification(notification);
                    }
                    ServiceResult<DateTime> modifiedResult = await modifiedTask;
                    if (((IServiceResponse<ServiceResult<DateTime>>)modifiedResult).Failed())
                    {
                        // Nulling after completion keeps the finally block from completing the
                        // same notification twice.
                        if (notification is not null)
                        {
                            notification.Status = Notification.NotificationState.Completed;
                            _host.ShowNotification(notification);
                            notification = null;
                        }
                        // With a local copy present the user may still open it despite the failed
                        // query; choosing the other option just returns without opening.
                        if (localFile.Exists)
                        {
                            if (await AskAsync(Localization.GetText(Decrypt("", ""), 0, false), Localization.GetText(Decrypt("", ""), 0, false), openOption, Localization.GetText(Decrypt("\\PXGU/f\u000C73\u0007\u000E\u001E", "wj\u000C0p\u000BëÔÓ"), 0, false)) == openOption)
                            {
                                _onFileReady(message.LocalPath);
                                return;
                            }
                        }
                        else
                        {
                            _host.ShowMessage(Localization.GetText(Decrypt("1ìèøôúçÙÀÚ¡¡½²°\u0091¤\u0096\u0096rlb9V@MWI\u00148", "«#ZSãOPðI|\r±"), 0, false), Localization.GetText(Decrypt("", ""), 0, false));
                        }
                        return;
                    }
                    var serverModified = modifiedResult.Item;
                    // Both times pass through Util.TruncateToSeconds before comparing; a missing
                    // local file always forces a download.
                    bool needsDownload = !localFile.Exists || Util.TruncateToSeconds(serverModified) > Util.TruncateToSeconds(localFile.LastWriteTimeUtc);
                    if (needsDownload)
                    {
                        Task<FileDownload> downloadTask = _fileService.DownloadFileAsync(((BrainProtocol.BrainInfo)message.Brain).BrainId, message.FileId);
                        if (downloadTask != await Task.WhenAny(downloadTask, delay))
                        {
                            // Reuses the notification from the time query if one is already
                            // showing, and only changes its text.
                            notification ??= Notification.Create("", Notification.NotificationState.Active, NotificationKind.Download);
                            notification.Text = Localization.GetText(Decrypt("", "x\u001DçZ"), 0, false);
                            _host.ShowNotification(notification);
                        }
                        var download = await downloadTask;
                        if (((IServiceResponse<FileDownload>)download).Failed())
                        {
                            if (notification is not null)
                            {
                                notification.Status = Notification.NotificationState.Completed;
                                _host.ShowNotification(notification);
                                notification = null;
                            }
                            if (localFile.Exists)
                            {
                                if (await AskAsync(Localization.GetText(Decrypt("mHL\\P&\u000B%,>\u0005\u0005\u0019\u001EìýØòòÕÉÁ\u0094\u0089\u00AD®²®±\u009B", "#z\u0090ñ`¾\u0015ÊËÅ;"), 0, false), Localization.GetText(Decrypt("", "W|¸ù\u0090ê\u0080õ"), 0, false), openOption, Localization.GetText(Decrypt("ôÈ°¿½·Î¤\u008F\u009B\u009Fag", "OäT.¿}k\u0013 "), 0, false)) == openOption)
                                {
                                    _onFileReady(message.LocalPath);
                                    return;
                                }
                            }
                            else
                            {
                                _host.ShowMessage(Localization.GetText(Decrypt("ÇþúöÊÈõÏ¶¨³¿³\u0080\u0082\u0087²ge`rl\u000BdV[%;\u001A&", "Ñ g1ó\u0084×ÉÇ"), 0, false), Localization.GetText(Decrypt("\u008A¡·µ\u008F\u008F°\u008Ctfm}qFDEpZ*=1)L*\u001F\u0002\u0012áÂüîåÇØØÑ«ª¶", "öAy\u0016µ["), 0, false));
                            }
                            return;
                        }
                        // Ensures the target folder exists, since File.Create fails on a missing
                        // directory.
                        Directory.CreateDirectory(Path.GetDirectoryName(message.LocalPath));
                        // Disposes the download stream once it has been copied into the file.
                        using (download.Content)
                        {
                            using (Stream output = File.Create(message.LocalPath)) // overwrites
                                await download.Content.CopyToAsync(output);
                        }
                        // Drops any cached image for this path, so the new content is shown rather
                        // than a stale cached copy.
                        _graphicsManager.ImageCache.Invalidate(message.LocalPath);
                        global::Ixlerio.Platform.Shell.Notifier.FileUpdated(message.LocalPath, null);
                        // Set after the write, because writing the file resets its last-write
                        // time; stamping the server time makes a later comparison find no newer
                        // version.
                        File.SetLastWriteTimeUtc(message.LocalPath, serverModified);
                    }
                }
                _onFileReady(message.LocalPath);
            }
            catch (Exception ex)
            {
                // The log entry carries the file id and the full exception text.
                Log.Error(LogFormatter.Format(Decrypt("bVVY3>871F\u0002\u0004\u001Eìàþð¾äØÇÛ¢\u00A0¢³³\u0090Ë", "")
                + $"{message.FileId}"
                + Decrypt("F£", "") + $"{ex}"));
                if (notification is not null)
                {
                    notification.Status = Notification.NotificationState.Completed;
                    _host.ShowNotification(notification);
                    notification = null;
                }
                // The catch path shows an error message but does not call _onFileReady, so nothing
                // is opened.
                _host.ShowMessage(Localization.GetText(Decrypt("", "bw4\r\u001Bë"), 0, false), Localization.GetText(Decrypt("", "=':ýB³#Éz\u0094\u0015"), 0, false), Localization.GetText(Decrypt("KecjJB\u001Du\n", "e*ü|\u0004ö"), 0, false));
            }
            finally
            {
                // Runs after early returns too, so a notification left active by any path ends as
                // completed.
                if (notification is not null)
                {
                    notification.Status = Notification.NotificationState.Completed;
                    _host.ShowNotification(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + 7·i) mod 255, since % binds tighter than ^. With a
        /// seed of 100, index 2 uses (100 + 14) mod 255 = 114. XOR is its own inverse, so the same
        /// call both encodes and decodes.
        /// </summary>
        private static string Decrypt(string text, string key)
        {
            // The sum of the first four key characters is cast to char, so it wraps at 65536.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Holds the dependencies that every user shares, so callers supply only the per-user id
        /// and callbacks.
        /// </summary>
        public sealed class Factory
        {
            private readonly IClientHost _host;
            private readonly IClientLogic _clientLogic;
            private readonly IGraphicsManager _graphicsManager;
            public Factory(IClientHost host, IClientLogic clientLogic, IGraphicsManager graphicsManager)
            {
                _host = host;
                _clientLogic = clientLogic;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call builds a new handler, which fetches its own file service for the given
            /// user.
            /// </summary>
            public BrainFileMessageHandler Create(Guid userId, Action<string> onFileReady, Action<string> onRequest)
            => new(_host, _clientLogic, _graphicsManager, userId, onFileReady, onRequest);
        }
    }
}
