/*
 * Reacts to update messages about stored brain files and keeps a local copy in line with the
 * server copy. HandleMessage switches on the message kind: an available update starts
 * UpdateLocalFileAsync without awaiting it, access or upgrade problems post a warning
 * notification, and a removal is passed to the brainRemoved callback. UpdateLocalFileAsync asks
 * the per-client update client for the server's modified time, downloads the file only when it is
 * newer than the local one, and ends by handing the path to fileReady. Factory holds the shared
 * services, so each handler is built with only its client id and its two callbacks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio._xx___________xx_xx;

namespace WelreLio._x______xxxx_x_x__x_xx_
{
    /// <summary>
    /// Each handler serves one client id; the id picks both the update client and the store record
    /// that UpdateLocalFileAsync reads.
    /// </summary>
    public sealed class BrainUpdateHandler
    {
        private readonly __xxxxxx_xx__xx___xxx__._x____x____xxxx__xx__x_ updateClient;
        private readonly UserMessageService host;
        private readonly _xx__x_xx_xxxx_xx___xx brainStore;
        private readonly IGraphicsManager graphicsManager;
        private readonly Guid clientId;
        /// <summary>
        /// Receives the local file path once the file can be opened, whether it was just downloaded
        /// or is a kept local copy.
        /// </summary>
        private readonly Action<string> fileReady;
        private readonly Action<string> brainRemoved;

        private BrainUpdateHandler(UserMessageService host, _xx__x_xx_xxxx_xx___xx brainStore, IGraphicsManager graphicsManager, Guid clientId, Action<string> fileReady, Action<string> brainRemoved)
        {
            this.host = host;
            this.brainStore = brainStore;
            this.graphicsManager = graphicsManager;
            this.clientId = clientId;
            this.fileReady = fileReady;
            this.brainRemoved = brainRemoved;
            // The update client is fetched once, at construction, for this client id, and is
            // reused for every later request.
            updateClient = brainStore.__x____xx____xx__xx_x__(clientId);
        }

        /// <summary>
        /// Runs the host's prompt on a thread-pool thread so the awaiting update flow does not
        /// block while the user decides; the result is the option text the host returns.
        /// </summary>
        private Task<string> AskAsync(string title, string text, params string[] options)
        {
            return Task.Run(() => host._x__x___x_xx_xxx__x__x_(title, text, options));
        }

        /// <summary>
        /// Sums the first four salt characters into a key, then XORs each character with (key +
        /// 7·index) mod 255. For example, a key of 250 gives masks 250, 2, 9, 16 for indexes 0 to
        /// 3. Since the mask is below 255, only the low eight bits of each character change, and
        /// applying the same salt twice gives back the input.
        /// </summary>
        private static string Decode(string value, string salt)
        {
            var key = (char)(salt[0] +
                             salt[1] +
                             salt[2] +
                             salt[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Dispatches on the message kind; every case returns at once, so any slow work runs in the
        /// background.
        /// </summary>
        public void HandleMessage(___xxxxxxxxxxx_xxxxx message)
        {
            switch (message._x_xxx___xxxxx_____xx__)
            {
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.UpdateAvailable:
                    // The update task is not awaited here. It goes to a helper, so HandleMessage
                    // returns before the download finishes.
                    WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.EnableExceptionLogging(UpdateLocalFileAsync(message));
                    return;
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.AccessRevoked:
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.AccessExpired:
                    // Revoked and expired access share one warning notification with the default
                    // option.
                    host.___xxxx__x_xxxxxx_x_x___(__x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("9\u001Eñúñðû\u008BéËÎ¤º¡·±¥\u009F\u0086\u0098b`bssPh^P#,+1", "¸[\u008BÔáéÞ|Ø\u0008;"), 0, false),
                        __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Warning, _x___x_xxx_x__xx_x_x____.Default));
                    return;
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.UpgradeRequired:
                    host.___xxxx__x_xxxxxx_x_x___(__x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(
                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÚûÖßÒÝ¤æ\u0086¸©\u0081\u0099\u009C\u0098mLfdxG_]K9\u0006:!=\0\u0002\u001C\u001D\u0011òÎøòÁÂÕÓ", ""), 0, false),
                        __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Warning, _x___x_xxx_x__xx_x_x____.Default));
                    return;
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Removed:
                    // Only the value carried by the message is passed on; the handler itself does
                    // no local clean-up.
                    brainRemoved.Invoke(message.__xxx_x____xxxxxxx_x_xx_);
                    return;
                // These kinds, and any kind not listed, are ignored on purpose.
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Created:
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Renamed:
                case _xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x.Synced:
                    return;
                default:
                    return;
            }
        }

        private async Task UpdateLocalFileAsync(___xxxxxxxxxxx_xxxxx message)
        {
            // Kept in a variable because the user's answer is matched to it by string equality
            // below.
            string openLocalOption = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false);
            // At most one progress notification exists at a time. Each path that closes it also
            // sets it to null, so the catch and finally blocks never post Done twice.
            __x___xx___xx_xxx_xx___ notification = null;
            try
            {
                var localFile = new FileInfo(message.________x________xxx_xx);
                var brainInfo = (_xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)message._x_____xxx__xxxxx_x__x_;
                // Single throws when there is no matching record or more than one. That exception
                // lands in the catch block below, which logs it and shows an error.
                var record = Enumerable.Single(brainStore.__x____xx__x_xxx__xx_x,
                    r => r.__xxxxxxxxx_xxxxx___ == brainInfo.BrainId && r.__xxx_x__x_x_xxxx_____x_ == clientId);

                // The server is only asked when the file is missing or the brain's creation time
                // is earlier than the record's stored time. Otherwise the existing file is handed
                // over as it is.
                if (!localFile.Exists || brainInfo.CreationDateTime < record.__xx_x__x__xx_x_x__xx_x_)
                {
                    // One 500 ms delay is shared by both waits below. The download's wait
                    // therefore counts from the first request, and if that time has already
                    // passed, its notification shows at once unless the download has already
                    // finished.
                    var timeout = Task.Delay(500);
                    var modifiedTask = updateClient.______x_xxx____xx_____x(brainInfo.BrainId, message._xxxx_x_xxx_x_x____xx__x);
                    // A progress notification appears only when the request takes longer than 500
                    // ms; fast replies show nothing.
                    if (await Task.WhenAny(modifiedTask, timeout) != modifiedTask)
                    {
                        notification = __x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx(
                            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("%\0\u0014\u0014èîÓíÔÆÍÝÑ¦¤¥\u0090º\u008A\u009D\u0091\u0089-Iy}|MDZ\\\u0004&\"\u001B?\u0011\t\0\u000E×íýåôËÅ", "Ð\u0083Û8)¦Õ"), 0, false),
                            __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Progress, _x___x_xxx_x__xx_x_x____.Pinned);
                        host.___xxxx__x_xxxxxx_x_x___(notification);
                    }
                    // The request is awaited in full even after a timeout, since the timeout only
                    // decides whether progress is shown.
                    var modifiedResult = await modifiedTask;

                    // When this check holds, nothing is downloaded. The user may open an existing
                    // local copy, or, if there is none, gets a message. In both cases fileReady is
                    // skipped unless the user picks the open-local option.
                    if (modifiedResult.__xxx_x_xx_xx__x_xx_xxx_())
                    {
                        if (notification != null)
                        {
                            notification.___xxx_x_x____xxxxx___x = __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Done;
                            host.___xxxx__x_xxxxxx_x_x___(notification);
                            notification = null;
                        }
                        if (localFile.Exists)
                        {
                            // Any answer other than the open-local option, including the second
                            // option, falls through to the return below without calling fileReady.
                            if (await AskAsync(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                                    openLocalOption,
                                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "vbùÍ½"), 0, false)) == openLocalOption)
                            {
                                fileReady.Invoke(message.________x________xxx_xx);
                                return;
                            }
                        }
                        else
                        {
                            host._xx__xxxxxxxxx_x_xxx_x__(
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("d_UW))\u0012.\u0015\t\u000C\u001E\u0010áåæÑÅËÞÐÎí\u0082´¹»\u0095¸\u0084", "\u0010\u000EAÉRZÇ\rÏ"), 0, false),
                                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("åÀÔÔ¨®\u0093\u00AD\u0094\u0086\u008D\u009D\u0091aefQEK^PNm\t>-3\u0002#\u001B\u000FÆæçùòÊÍ×", ""), 0, false));
                        }
                        return;
                    }

                    DateTime serverModified = modifiedResult.Item;
                    // Both times pass through the same helper before comparison. The download is
                    // needed when the file is missing or the server time is strictly later.
                    bool needsDownload = !localFile.Exists ||
                        WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.___xx__x__x__xxx__x_(serverModified) >
                        WelreLio._xxxxxx__xx__xx_xxxxxx._xxx_x____x_xxxxxx_xx_x_.___xx__x__x__xxx__x_(localFile.LastWriteTimeUtc);

                    if (needsDownload)
                    {
                        // Uses the same brain id and message value as the modified-time request.
                        var downloadTask = updateClient.____xxx_x_x_x_xxxxx_xx_x(brainInfo.BrainId, message._xxxx_x_xxx_x_x____xx__x);
                        if (await Task.WhenAny(downloadTask, timeout) != downloadTask)
                        {
                            // A notification may already exist from the first timeout. If not, one
                            // is made here with empty text, and the text is set on the next line.
                            if (notification == null)
                            {
                                notification = __x___xx___xx_xxx_xx___._xxx_xxx_x_x__xx___xx_xx("",
                                    __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Progress, _x___x_xxx_x__xx_x_x____.Pinned);
                            }
                            notification._xxx__xx___x_xxxx_____ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0007>:6\n\u00085\u000FöèóÿóÀÂÇò¤¤¿³¯Ê¯\u009D\u008Eod`wyMEUu!3+&(5\u000F\u0003\u000B\u0016éã", "^Mx&Þ;ÌÕ½zê<"), 0, false);
                            host.___xxxx__x_xxxxxx_x_x___(notification);
                        }

                        var downloadResult = await downloadTask;
                        // The same check as before: no file is written, and the user may fall back
                        // to an existing local copy.
                        if (downloadResult.__xxx_x_xx_xx__x_xx_xxx_())
                        {
                            if (notification != null)
                            {
                                notification.___xxx_x_x____xxxxx___x = __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Done;
                                host.___xxxx__x_xxxxxx_x_x___(notification);
                                notification = null;
                            }
                            if (localFile.Exists)
                            {
                                if (await AskAsync(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false),
                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("?\u0016âîâðÝ×ÞÐÛ×«¨º¯ª\u008C\u009C\u0087\u009Bt#QiPFBsQ2\"?5\0\u000C\u0006\u0018\u001A", ""), 0, false),
                                        openLocalOption,
                                        global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ìàè×Åß\u0096ü§£·¾\u008E", "Â\u001F³øqöú4k"), 0, false)) == openLocalOption)
                                {
                                    fileReady.Invoke(message.________x________xxx_xx);
                                    return;
                                }
                            }
                            else
                            {
                                host._xx__xxxxxxxxx_x_xxx_x__(
                                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "µÂú8A\u0098r'\u0086"), 0, false),
                                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¢\u007F ,8Mao/"), 0, false));
                            }
                            return;
                        }

                        // Creates the parent folder first, because File.Create fails when the
                        // folder is missing. File.Create also truncates any existing file.
                        Directory.CreateDirectory(Path.GetDirectoryName(message.________x________xxx_xx));
                        // Both the downloaded stream and the output file are disposed, even when
                        // the copy throws.
                        using (downloadResult._xx_x_xxx_x____x__x___xx)
                        using (Stream output = File.Create(message.________x________xxx_xx))
                        {
                            await downloadResult._xx_x_xxx_x____x__x___xx.CopyToAsync(output);
                        }
                        graphicsManager.__x_x_____x_xx_x__x_x_x._x__x_____x__xxxxx____x_(message.________x________xxx_xx);
                        Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_x__x___xx_______x_._xxx_xx_xxx____xx____x_x.______xx__xx___x_x_xxx_(message.________x________xxx_xx, null);
                        // Setting the local write time to the server time means the next
                        // comparison finds them equal. For example, a server time of 10:00:05
                        // stamped locally as 10:00:05 is not greater, so no second download
                        // happens.
                        File.SetLastWriteTimeUtc(message.________x________xxx_xx, serverModified);
                    }
                }

                // Reached when no server check was needed, when no download was needed, or after a
                // completed download.
                fileReady.Invoke(message.________x________xxx_xx);
            }
            catch (Exception ex)
            {
                // The log entry holds the message's id value and the full exception text.
                Log._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                    Decode("SeGNBM)( u3\u0013\u000F\u001F\u0011\u0011á\u00ADÕïÖÈÓßÓ\u00A0¢§ú", "") + string.Format("{0}", message._xxxx_x_xxx_x_x____xx__x) + Decode(";(", "") + string.Format("{0}", ex)), 226);
                // The progress notification is closed before the error dialog, so it does not stay
                // pinned behind it.
                if (notification != null)
                {
                    notification.___xxx_x_x____xxxxx___x = __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Done;
                    host.___xxxx__x_xxxxxx_x_x___(notification);
                    notification = null;
                }
                host._xx__xxxxxxxxx_x_xxx_x__(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Yt@@\\R\u007F1829\t\u0005\n\u0018\tÌîþéÅÕ\u0080ýÙ¢®¢\u008D¯", ""), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("TOEGYY\u0002>%9<\u000E\0\u0011\u0015öÁõûîÀÞ\u009Dï¯\u00AD·¦¸\u0087\u009F\u0097\u009DDz}yo", "í&ÁC(^ZE÷\u0090kZ"), 0, false),
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¹v~ewq\u0008b\u007F", "%\u001AEw|b´ÐRÞ\t\u0004"), 0, false));
            }
            finally
            {
                // Also runs after the early returns, so any notification still open is marked
                // Done.
                if (notification != null)
                {
                    notification.___xxx_x_x____xxxxx___x = __x___xx___xx_xxx_xx___.____x_x__x___x______x_x.Done;
                    host.___xxxx__x_xxxxxx_x_x___(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// One static logger is shared by all handlers; its name comes from Decode.
        /// </summary>
        private static readonly WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.__x_xx__x_x____x____x_x_.GetLogger(Decode("wBTzM'$:u!\u0005\u0019\u0012\u0010ñ¢ÞõÃÁÃÓü°¿³º\u0088\u008A\u008B\u009B\u0088Ln~iEU", "·Ôî§\u0093bbÙfºqXñ¥¼Ò"));

        /// <summary>
        /// Lets the shared services be given once, while each caller adds only per-client values.
        /// </summary>
        public sealed class Factory
        {
            private readonly UserMessageService host;
            private readonly _xx__x_xx_xxxx_xx___xx brainStore;
            private readonly IGraphicsManager graphicsManager;

            public Factory(UserMessageService host, _xx__x_xx_xxxx_xx___xx brainStore, IGraphicsManager graphicsManager)
            {
                this.host = host;
                this.brainStore = brainStore;
                this.graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call returns a new handler, and so a new update client for the given id.
            /// </summary>
            public BrainUpdateHandler Create(Guid clientId, Action<string> fileReady, Action<string> brainRemoved)
            {
                return new BrainUpdateHandler(host, brainStore, graphicsManager, clientId, fileReady, brainRemoved);
            }
        }
    }
}
