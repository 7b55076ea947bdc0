/*
 * Turns messages from one server into client actions: warnings for denied, expired or missing
 * files, text passed to a callback, and opening files. For an open-file message it decides whether
 * the local copy can be used, asks the server for the file's modification date, downloads the file
 * when the server copy is newer, and then calls the open-file callback. A progress notification
 * appears only when a server call takes longer than half a second. The nested Factory holds the
 * shared UI, session and graphics services and binds each handler to one server id and its two
 * callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Remote;
using WelreLio.Client.Sessions;
using WelreLio.Core;
using WelreLio.Core.Results;
using WelreLio.Graphics;
using WelreLio.Sys;
using WelreLio.Sys.Tracing;

namespace WelreLio.Client
{
    /// <summary>
    /// One instance serves one server, and all of its state is fixed at construction.
    /// </summary>
    public sealed class ServerMessageHandler
    {
        /// <summary>
        /// Fetched once from the session registry for _serverId, so every request this handler
        /// makes goes to the same server.
        /// </summary>
        private readonly RemoteFileClient _fileClient;
        private readonly UserInterface _ui;
        private readonly SessionRegistry _sessions;
        private readonly IGraphicsManager _graphicsManager;
        private readonly Guid _serverId;
        private readonly Action<string> _openFile;
        private readonly Action<string> _showText;

        /// <summary>
        /// Private, so instances come only from Factory.Create.
        /// </summary>
        private ServerMessageHandler(UserInterface ui, SessionRegistry sessions, IGraphicsManager graphicsManager, Guid serverId, Action<string> openFile, Action<string> showText)
        {
            _ui = ui;
            _sessions = sessions;
            _graphicsManager = graphicsManager;
            _serverId = serverId;
            _openFile = openFile;
            _showText = showText;
            _fileClient = sessions.GetFileClient(serverId);
        }

        /// <summary>
        /// Runs the blocking _ui.Ask on the thread pool so OpenFileAsync can await the answer. The
        /// result is the chosen option string, which callers compare with openLocalCopy.
        /// </summary>
        private Task<string> AskAsync(string title, string text, params string[] options)
        {
            return Task.Run(() => _ui.Ask(title, text, options));
        }

        /// <summary>
        /// Dispatches on message kind. Ping, Connected, Disconnected and unknown kinds are ignored.
        /// OpenFile starts OpenFileAsync without awaiting it, so Handle returns before the file is
        /// checked or downloaded.
        /// </summary>
        public void Handle(ServerMessage message)
        {
            switch (message.Kind)
            {
                default:
                    return;
                case Protocol.MessageKind.OpenFile:
                    Utilities.EnableExceptionLogging(OpenFileAsync(message));
                    return;
                case Protocol.MessageKind.AccessDenied:
                // Both kinds show the same warning.
                case Protocol.MessageKind.Expired:
                    _ui.ShowNotification(Notification.Create(Localizer.Translate(Decode("uZ5>5<\u0007G5\u000F\nàþýûÍéÛÂÜ§£¿¼\u008E\u0093\u00AD\u0099\u0095g`w}", "=\u0097ýe4À>sÎÙ"), 0, false), Notification.State.Warning, NotificationStyle.Default));
                    return;
                case Protocol.MessageKind.NotFound:
                    _ui.ShowNotification(Notification.Create(Localizer.Translate(Decode("ö§º£¶¹\u0080Âº\u0094vlby\u007FIhZH$+;9/\u001D*\u0006\ráäæøùÍÞòÔÖ¥¦±¿", "ï]\u000F_\u000C?Å6ÚY\u009F"), 0, false), Notification.State.Warning, NotificationStyle.Default));
                    return;
                case Protocol.MessageKind.Text:
                    // Text is forwarded unchanged to the callback given at creation.
                    _showText(message.Text);
                    return;
                case Protocol.MessageKind.Ping:
                case Protocol.MessageKind.Connected:
                case Protocol.MessageKind.Disconnected:
                    return;
            }
        }

        /// <summary>
        /// Decides between the local copy and a fresh download. A failure to get the date or the
        /// file falls back to offering the local copy. Any exception is logged and shown as an
        /// error.
        /// </summary>
        private async Task OpenFileAsync(ServerMessage message)
        {
            // The same string is both a button label and the value compared with the answer, so
            // both uses must share this one variable.
            string openLocalCopy = Localizer.Translate(Decode("", ""), 0, false);
            Notification notification = null;
            try
            {
                var localFile = new FileInfo(message.LocalPath);
                var payload = (Protocol.FilePayload)message.Payload;
                // Single throws when no session, or more than one, matches this brain and server.
                // The catch block below handles that.
                BrainSession session = _sessions.Sessions.Single(s => s.BrainId == payload.BrainId && s.ServerId == _serverId);
                // The server is consulted only when there is no local file, or when the payload
                // was created before the session's last synchronization. Otherwise the local file
                // opens directly.
                if (!localFile.Exists || payload.CreationDateTime < session.LastSynchronization)
                {
                    // One delay is started for both server calls, so the 500 ms budget covers the
                    // date request and the download together.
                    Task delay = Task.Delay(500);
                    Task<ValueResult<DateTime>> modifiedTask = _fileClient.GetModificationDateAsync(payload.BrainId, message.RemotePath);
                    // If the delay finishes first, a progress notification is shown. The await
                    // below still waits for the real result.
                    if (await Task.WhenAny(modifiedTask, delay) != modifiedTask)
                    {
                        notification = Notification.Create(Localizer.Translate(Decode("\u000E%313\u0003,\0\u000FãêøúûËØûß\u00AD¸ª¤ó§\u0083\u0097\u009Ajaaq[KY~X4\"=!\n\u0006\u0018\u0002\u0011\u0010è", "\u0099ë.\u008Frµa¥Kä7ë"), 0, false), Notification.State.Running, NotificationStyle.Progress);
                        _ui.ShowNotification(notification);
                    }
                    ValueResult<DateTime> modified = await modifiedTask;
                    // The notification is finished before any dialog opens, and it is set to null
                    // so finally does not finish it again.
                    if (((IResult<ValueResult<DateTime>>)modified).HasFailed())
                    {
                        if (notification != null)
                        {
                            notification.Status = Notification.State.Finished;
                            _ui.ShowNotification(notification);
                            notification = null;
                        }
                        if (localFile.Exists)
                        {
                            // The local file opens only if the user picks openLocalCopy. The other
                            // choice returns without opening anything.
                            if (await AskAsync(Localizer.Translate(Decode(">\u0015ãáãóÜÐßÓÚ¨ª«»¨«\u008F\u009D\u0088eu ]yBNBmO", ""), 0, false), Localizer.Translate(Decode("\u008E¥³±³\u0083¬\u0080\u008FbiyuzHY|^.95%p \u001E\u0001\u0015óËçóþÏÂÜÞ", "\u0011ÞÔþ\u0086NGú\t¼>"), 0, false), openLocalCopy, Localizer.Translate(Decode("", "Þ)FÛ¤"), 0, false)) == openLocalCopy)
                            {
                                _openFile(message.LocalPath);
                                return;
                            }
                        }
                        else
                        {
                            // With no local file there is nothing to fall back to, so an error is
                            // shown.
                            _ui.ShowError(Localizer.Translate(Decode("", ""), 0, false), Localizer.Translate(Decode("", "\u0099iÏ`]\u0005F"), 0, false));
                        }
                        return;
                    }
                    DateTime remoteDate = modified.Item;
                    // Both times are truncated to whole seconds, so remote 12.4 s against local
                    // 12.0 s counts as equal and no download happens.
                    bool isNewer = !localFile.Exists || Utilities.TruncateToSeconds(remoteDate) > Utilities.TruncateToSeconds(localFile.LastWriteTimeUtc);
                    if (isNewer)
                    {
                        Task<DownloadResult> downloadTask = _fileClient.DownloadAsync(payload.BrainId, message.RemotePath);
                        // This reuses the earlier delay. If it has already elapsed, the
                        // notification shows at once unless the download has already completed.
                        if (await Task.WhenAny(downloadTask, delay) != downloadTask)
                        {
                            if (notification == null)
                            {
                                // Created with empty text because the next line sets the text.
                                notification = Notification.Create("", Notification.State.Running, NotificationStyle.Progress);
                            }
                            notification.Text = Localizer.Translate(Decode("ÈãñóÍÍîÂÉ¥¨º´\u0085\u0089\u009A½\u0099h{wk\u000EcABR/%0<6\u0008\n8\u001AöìããÈÀÞÀÓ®¦", "Å\u0010Áíz5\u009BOäF"), 0, false);
                            _ui.ShowNotification(notification);
                        }
                        DownloadResult download = await downloadTask;
                        // Failure handling mirrors the date-request branch: finish the
                        // notification, then offer the local copy or show an error.
                        if (((IResult<DownloadResult>)download).HasFailed())
                        {
                            if (notification != null)
                            {
                                notification.Status = Notification.State.Finished;
                                _ui.ShowNotification(notification);
                                notification = null;
                            }
                            if (localFile.Exists)
                            {
                                if (await AskAsync(Localizer.Translate(Decode("^uCACS|0?3:\u0008\n\u000B\u001B\u0008ËïýèúÔ\u0083üÞ£\u00AD£\u0082®", "\u0011\u009B½¨â"), 0, false), Localizer.Translate(Decode("\u0013\n\u000E\u001A\u0016äÉûâüÇÃßÜ®³\u0086°°\u0093\u008F\u0083ÖEu|zngEFVS),02\u000C\u000E", "\u0012kæùZ\\Ðq\u0003dD\r\u0088"), 0, false), openLocalCopy, Localizer.Translate(Decode("UkQX\\To\u000B.8>\u0001\u0007", ""), 0, false)) == openLocalCopy)
                                {
                                    _openFile(message.LocalPath);
                                    return;
                                }
                            }
                            else
                            {
                                _ui.ShowError(Localizer.Translate(Decode("", "+'9\t«"), 0, false), Localizer.Translate(Decode("q,(84:'\u0019\0\u001AááýòðÑäÖÖ±\u00AD½ø\u009E\u008B\u009E\u009E\u009DOg{RrSE^V!#", "tÏ{|+\u009E"), 0, false));
                            }
                            return;
                        }
                        // Creates any missing parent folders. File.Create then overwrites an
                        // existing local copy.
                        Directory.CreateDirectory(Path.GetDirectoryName(message.LocalPath));
                        // Disposes the downloaded content stream after the copy, even if the copy
                        // throws.
                        using (download.Content)
                        {
                            using (Stream output = File.Create(message.LocalPath))
                            {
                                await download.Content.CopyToAsync(output);
                            }
                        }
                        // Cached thumbnails for this path are dropped because the file content
                        // changed.
                        _graphicsManager.Thumbnails.Invalidate(message.LocalPath);
                        CalsaVia.IO.DownloadedFile.Mark(message.LocalPath, null);
                        // Must come after the output stream is closed. Stamping the remote time
                        // makes the next isNewer check see equal times and skip the download.
                        File.SetLastWriteTimeUtc(message.LocalPath, remoteDate);
                    }
                }
                // Reached when the local copy is current, or has just been downloaded.
                _openFile(message.LocalPath);
            }
            catch (Exception ex)
            {
                // Logs the remote path together with the full exception text.
                _logger.Log(LogText.Format(Decode("", "[(\u0014´¨`\u00ADÐL\u0085") + $"{message.RemotePath}" + Decode("¬½", "ªûë\u0004R\u0090") + $"{ex}"), 216);
                if (notification != null)
                {
                    notification.Status = Notification.State.Finished;
                    _ui.ShowNotification(notification);
                    notification = null;
                }
                _ui.ShowError(Localizer.Translate(Decode("5\u0010ääøþãÝÄÖÝ\u00AD¡¶´\u0095\u00A0\u008A\u009A\u008D`~=RDIKEh4", "7M\u0085nów!"), 0, false), Localizer.Translate(Decode("", "V\u0081\u0090sFmÃBÌ"), 0, false), Localizer.Translate(Decode("ÉçíÔÈÀ\u009Bó\u0088", ""), 0, false));
            }
            finally
            {
                // Finishes any notification still showing on success paths. Branches that already
                // finished it set it to null first.
                if (notification != null)
                {
                    notification.Status = Notification.State.Finished;
                    _ui.ShowNotification(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// XORs each character with a mask derived from the key. Applying it twice with the same
        /// key returns the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Adds the first four key characters. The char cast wraps the sum at 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is (seed + 7i) % 255. With seed 300, index 0
                // gets mask 45 and index 1 gets mask 52.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Static, so every handler shares one logger.
        /// </summary>
        private static readonly WelreLio.Sys.Tracing.ILogger _logger = LoggerDevHelper.CreateDevLogger(Decode("åÐÚ\u0084¿µ²\u008CÇ³\u009B\u0097cc`5oFR^R \r'.\0\u000B\u0007\u001B\u0018êÿÚüÌ×ËÇ", "Ò±Dèà¾ºï"));

        /// <summary>
        /// Holds the services shared by all handlers so callers only supply the per-server values.
        /// </summary>
        public sealed class Factory
        {
            private readonly UserInterface _ui;
            private readonly SessionRegistry _sessions;
            private readonly IGraphicsManager _graphicsManager;

            public Factory(UserInterface ui, SessionRegistry sessions, IGraphicsManager graphicsManager)
            {
                _ui = ui;
                _sessions = sessions;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call builds a new handler, which looks up its file client for serverId.
            /// </summary>
            public ServerMessageHandler Create(Guid serverId, Action<string> openFile, Action<string> showText)
            {
                return new ServerMessageHandler(_ui, _sessions, _graphicsManager, serverId, openFile, showText);
            }
        }
    }
}
