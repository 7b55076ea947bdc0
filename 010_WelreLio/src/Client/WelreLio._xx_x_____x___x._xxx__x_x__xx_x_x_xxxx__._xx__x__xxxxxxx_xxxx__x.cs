/*
 * Handles client requests for one user's brains, chiefly opening a brain file after making sure
 * the local copy is current. Factory holds the host, account manager and graphics manager, and
 * adds a user id and two caller-supplied delegates to build a BrainOpener. HandleRequest
 * dispatches by request kind and starts OpenBrainAsync in the background for queries.
 * OpenBrainAsync compares the local file with the account record and the update service, downloads
 * a newer copy when one exists, and then hands the path to the open delegate. Text shown to the
 * user or logged is first passed through Decode.
 */
namespace WelreLio.Client
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio.Client.Services;
    using WelreLio.Core;
    using WelreLio.Core.Requests;
    using WelreLio.Core.Web;
    using WelreLio.Graphics;
    using WelreLio.Sys;
    using WelreLio.Sys.Logging;
    using File = System.IO.File;

    /// <summary>
    /// Instances are built only through the nested Factory, since the constructor is private.
    /// </summary>
    public sealed class BrainOpener
    {
        private readonly BrainUpdateService _updateService;
        private readonly ClientHost _host;
        private readonly BrainAccountManager _accountManager;
        private readonly IGraphicsManager _graphicsManager;
        private readonly Guid _userId;
        private readonly Action<string> _openBrain;
        private readonly Action<string> _runSilentUpdate;
        /// <summary>
        /// The update service is requested last because it needs _accountManager, which is assigned
        /// just before it; each opener gets its own service bound to userId.
        /// </summary>
        private BrainOpener(ClientHost host,
            BrainAccountManager accountManager,
            IGraphicsManager graphicsManager,
            Guid userId,
            Action<string> openBrain,
            Action<string> runSilentUpdate)
        {
            this._host = host;
            this._accountManager = accountManager;
            this._graphicsManager = graphicsManager;
            this._userId = userId;
            this._openBrain = openBrain;
            this._runSilentUpdate = runSilentUpdate;
            this._updateService = this._accountManager.CreateUpdateService(userId);
        }

        /// <summary>
        /// Runs the host's blocking message box on a thread-pool thread so the caller can await it,
        /// and yields the label of the button the user picked.
        /// </summary>
        private Task<string> ShowMessageAsync(string title, string message,
            params string[] buttons)
        {
            return Task.Run(() => this._host.ShowMessage(title, message, buttons));
        }

        /// <summary>
        /// Only the kinds listed do anything; any other kind, including the three grouped at the
        /// end, falls through silently. For CreateQuery the returned task is not awaited, so
        /// HandleRequest returns before the brain is opened and exceptions reach only the logging
        /// helper.
        /// </summary>
        public void HandleRequest(ClientRequest request)
        {
            switch (request.Kind)
            {
                case ClientRequestKind.CreateQuery:
                    Helpers.EnableExceptionLogging(this.OpenBrainAsync(request));
                    break;
                case ClientRequestKind.CreateCriterion:
                case ClientRequestKind.CreateAspect:
                    this._host.PostNotification(ClientNotification.Create(
                        Localizer.GetText(Decode("ÍâýæýÄÏ\u009FýÇ²¨¦µ\u0083\u0085±\u0083\u008Agn|vGGDtR,/8?\u0005", "¦·\u0007\u001B[:çÐÏ2Ö\u0080£\u009Cé"), 0, false),
                        ClientNotification.NotificationStatus.Info,
                        NotificationStyle.Banner));
                    break;
                case ClientRequestKind.CreateCriterionResult:
                    this._host.PostNotification(ClientNotification.Create(
                        Localizer.GetText(Decode("\u0087´«¬\u0087\u008A\u0091ÕJde}mHLX\u007F+;54*\n\u001E\n;õüîõõÉÎÜÍ\u0083«§¶·\u0086\u008E",
                            "=q¹bÏ\u0015s½£"), 0, false),
                        ClientNotification.NotificationStatus.Info,
                        NotificationStyle.Banner));
                    break;
                // The request argument is passed to the caller's silent-update delegate unchanged.
                case ClientRequestKind.DoSilentUpdate:
                    this._runSilentUpdate(request.Argument);
                    break;
                case ClientRequestKind.GetResourceFileName:
                case ClientRequestKind.DoUpdate:
                case ClientRequestKind.CloseClient:
                    break;
            }
        }

        /// <summary>
        /// The local file is opened as is when it exists and the request's creation time is not
        /// older than the entry's LastModified; otherwise the server is consulted first. Every
        /// return path opens the file, shows a message or error, or lets the user decline, and the
        /// finally block dismisses any progress notification still shown.
        /// </summary>
        private async Task OpenBrainAsync(ClientRequest request)
        {
            // This label is both the first button offered and the answer that leads to opening the
            // local copy.
            string noButton = Localizer.GetText(Decode("\u00AD\u0083\u0089qc}4nXJX",
                "\u0087\u00A0ÉýQÊFÈ"), 0, false);
            // Stays null unless a server call is slow, so the dismissal code below runs only when
            // something was actually posted.
            ClientNotification notification = null;
            try
            {
                FileInfo fileInfo =
                    new FileInfo(request.FilePath);
                // Single throws when no entry, or more than one, matches this brain and user; the
                // catch block then reports a generic error.
                Accounts.BrainEntry entry = this
                    ._accountManager.BrainEntries.Single(candidate =>
                        candidate.BrainId ==
                        request.Brain.BrainId &&
                        candidate.UserId == this._userId);
                if (!fileInfo.Exists || request.Brain
                        .CreationDateTime < entry.LastModified)
                {
                    // The delay starts before the version query and is reused for the download, so
                    // both 500 ms checks count from this moment, not from when the download
                    // starts.
                    Task delay = Task.Delay(500);
                    Task<ServiceResult<DateTime>> versionTask =
                        this._updateService.GetLatestVersionTimeAsync(
                            request.Brain.BrainId,
                            request.Source);
                    // When the delay wins the race, the query is still running and a progress
                    // notification is posted; a fast reply never shows one.
                    if (versionTask != await Task.WhenAny(versionTask, delay))
                    {
                        notification = ClientNotification.Create(
                            Localizer.GetText(Decode("", "å\tSy=X§½\u0085"), 0, false),
                            ClientNotification.NotificationStatus.Active,
                            NotificationStyle.Progress);
                        this._host.PostNotification(notification);
                    }

                    ServiceResult<DateTime> versionResult = await versionTask;
                    // When the version cannot be fetched and a local copy exists, the user may
                    // choose to open the possibly stale file; a missing file ends in an error
                    // instead.
                    if (versionResult.HasFailed())
                    {
                        if (notification != null)
                        {
                            notification.Status =
                                ClientNotification.NotificationStatus.Dismissed;
                            this._host.PostNotification(notification);
                            notification = null;
                        }

                        if (fileInfo.Exists)
                        {
                            // Opening happens only when the returned button equals noButton; any
                            // other choice returns without opening.
                            if (noButton ==
                                await this.ShowMessageAsync(
                                    Localizer.GetText(Decode("3êîúöÄéÛÂÜ§£¿¼\u008E\u0093¦\u0090\u0090tn`7hBOQO\u0016:",
                                        "\u000EqS«Wxsß"), 0, false),
                                    Localizer.GetText(Decode("zQ'%?? \u001C\u001B\u0017\u001Eìæ÷÷ÔïËÙÌ¦¸ÿ\u009D\u00AD\u0094\u0082\u0086¸korsvHJ",
                                        ""), 0, false),
                                    noButton,
                                    Localizer.GetText(Decode("ÏáïÖÆÞ\u0099ý¤¢°¿\u008D",
                                        "X\u0083Æê\u001Bû\tÂ6+"), 0, false)))
                            {
                                this._openBrain(request.FilePath);
                                return;
                            }
                        }
                        else
                        {
                            this._host.ShowError(Localizer.GetText(Decode(
                                    "JawuOOpLK'.<6\u0007\u0007\u0004?\u001Béüöè\u008FàÊ×Ù·\u009E¢",
                                    "{x\nX\u009Eò£"), 0, false),
                                Localizer.GetText(Decode(
                                    "w.*&:8%\u001F\u0006\u0018ãïãðò×âÔÔÏ£¿ú\u0098\u008D\u009C\u009C\u0093°iyPtUG\\X_!",
                                    "\u007FI\u0016[Å»"), 0, false));
                        }

                        return;
                    }
                    else
                    {
                        DateTime latestVersionTime = versionResult.Item;
                        // Both times pass through Helpers.Normalize before comparing, so they are
                        // matched on equal terms. For example, a server time of 10:00 against a
                        // local write time of 09:00 triggers a download.
                        bool
                            needsDownload =
                                !fileInfo.Exists ||
                                Helpers.Normalize(latestVersionTime) > Helpers.Normalize(fileInfo.LastWriteTimeUtc);
                        if (needsDownload)
                        {
                            Task<DownloadResult>
                                downloadTask =
                                    this._updateService.DownloadBrainAsync(
                                        request.Brain.BrainId,
                                        request.Source);
                            if (downloadTask != await Task.WhenAny(downloadTask, delay))
                            {
                                // The version query may have been fast enough that no notification
                                // exists yet, so one is created here with placeholder text before
                                // the message is set.
                                if (notification == null)
                                {
                                    notification = ClientNotification.Create(" ",
                                        ClientNotification.NotificationStatus.Active,
                                        NotificationStyle.Progress);
                                }

                                notification.Message =
                                    Localizer.GetText(Decode("ùÔíÞØÚøÈÌ¨ä», ", "*7Rîw"), 0, false);
                                this._host.PostNotification(notification);
                            }

                            DownloadResult download =
                                await downloadTask;
                            // Download failure uses the same recovery as a failed version query:
                            // dismiss progress, then offer the local copy or report that none
                            // exists.
                            if (download.HasFailed())
                            {
                                if (notification != null)
                                {
                                    notification.Status =
                                        ClientNotification.NotificationStatus.Dismissed;
                                    this._host.PostNotification(notification);
                                    notification = null;
                                }

                                if (fileInfo.Exists)
                                {
                                    if (noButton ==
                                        await this.ShowMessageAsync(
                                            Localizer.GetText(Decode("\u008A¡·µ\u008F\u008F°\u008Ctfm}qFDEpZ*=1)L!\u0015\u0016\u001AöÙã",
                                                "\u009Bò¤\u0094·¼Ôñ'"), 0, false),
                                            Localizer.GetText(Decode("®¡¡®¨¬«", "HUhé¥\n`è¥¯\u0082\u0084F"), 0, false),
                                            noButton,
                                            Localizer.GetText(Decode("ãáéãåÙ×Øî²·¿¿ºô¦¨¨ndsgK\\_[WY[j", "£²Æ¿ÊÔµþÙÄÑ"), 0, false)))
                                    {
                                        this._openBrain(request.FilePath);
                                        return;
                                    }
                                }
                                else
                                {
                                    this._host.ShowError(Localizer.GetText(Decode(
                                            ":\u0011çåÿÿàÜÛ×Þ¬¦··\u0094¯\u008B\u0099\u008Cay<QEFJFi3",
                                            "\u009Cß³Ò\u008E¿ÊµÈ"), 0, false),
                                        Localizer.GetText(Decode(
                                            "\u008F¦²¾²\u0080\u00AD\u0087\u008Ecjxz{KX{_-8*$s'\u0004\u0007\u0015äÉááØÌÝßÔÐ§©",
                                            "\u0090\u0003}±fÎ"), 0, false));
                                }

                                return;
                            }

                            // The target folder is created first because File.Create does not
                            // create missing directories; File.Create replaces any existing file.
                            Directory.CreateDirectory(Path.GetDirectoryName(request.FilePath));
                            using (Stream content = download.Content)
                            {
                                using (Stream output = File.Create(request.FilePath))
                                {
                                    await content.CopyToAsync(output);
                                }
                            }

                            // Cached thumbnails and file tracking are updated so nothing keeps
                            // showing the replaced content.
                            this._graphicsManager.ThumbnailCache.Invalidate(request.FilePath);
                            global::Ixlerio.IO.FileTracker.Default.MarkChanged(request.FilePath, (string)null);
                            // Setting the write time to the server's version time makes the next
                            // comparison equal, so the same version is not downloaded again. In
                            // the example above, the file is stamped 10:00 and no longer counts as
                            // older.
                            File.SetLastWriteTimeUtc(request.FilePath, latestVersionTime);
                        }
                    }
                }

                // Reached when no update was needed, when the file was already current, or after a
                // successful download.
                this._openBrain(request.FilePath);
                return;
            }
            catch (Exception exception)
            {
                // The log entry carries the request source and the full exception text.
                Log.Error(LogText.Format(Decode("¶\u0082al`cwJB\u0013U1-!?3\u0003K3\rôæíýñÆÄÅ\u0098",
                        "Ðµ\u009ECZwhfdE") + $"{request.Source}" +
                    Decode("\u001B\u0008", "\u0080Á£;~") + $"{exception}"), 216);
                if (notification != null)
                {
                    notification.Status =
                        ClientNotification.NotificationStatus.Dismissed;
                    this._host.PostNotification(notification);
                    // Cleared here so the finally block does not post the dismissal a second time.
                    notification = null;
                }

                this._host.ShowError(Localizer.GetText(Decode("øÂÎ³·¾¹½ÄÓÛÔ \u001E\u001C\u0010##pug|", "l »ÒlJ\u00814sf "), 0, false),
                    Localizer.GetText(Decode("\u0001<8\u0008\u0004\n7\tðêññÍÂÀÁô¦¦¡½\u00ADÈ¸\u009A\u009E{zt{kCIqI0&\"",
                        "¯,\"N|ðû<§*ä\u0090q"), 0, false),
                    Localizer.GetText(Decode("æÞÆÍ¯©à\u009A\u0097",
                        "]q\u0010ÅâÓ\u0012m"), 0, false));
                return;
            }
            finally
            {
                if (notification != null)
                {
                    notification.Status = ClientNotification.NotificationStatus.Dismissed;
                    this._host.PostNotification(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// Reads the first four characters of key and sums them into a 16-bit seed, then XORs each
        /// character with (seed + index * 7) % 255, so only the low eight bits change. For example,
        /// with a seed of 100, index 0 uses 100 and index 3 uses 121. XOR is its own inverse, so
        /// applying Decode twice with the same key returns the input.
        /// </summary>
        private static string Decode(string text,
            string key)
        {
            char seed = (char)(key[0] + key[1] +
                                              key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)((chars[index]) ^
                                                                  (((seed + index *
                                                                      7) %
                                                                     255)));
            }

            return new string(chars);
        }

        /// <summary>
        /// Shared by all instances, and its name goes through the same decoding as the other text.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("\u000B\u000E\u00086\tãàþ¹ÝÉÅÖÔµæ\u0082¹¿\u008D\u0087\u0097¸u|nuuIN\\M\u0008\"\"%9\u0011", "Júû\u001E\n\u008EC"));

        /// <summary>
        /// Keeps the dependencies that all users share, so that Create needs only the per-user id
        /// and delegates.
        /// </summary>
        public sealed class Factory
        {
            private readonly ClientHost _host;
            private readonly BrainAccountManager _accountManager;
            private readonly IGraphicsManager _graphicsManager;
            public Factory(ClientHost host,
                BrainAccountManager accountManager,
                IGraphicsManager graphicsManager)
            {
                this._host = host;
                this._accountManager = accountManager;
                this._graphicsManager = graphicsManager;
            }

            public BrainOpener Create(Guid userId,
                Action<string> openBrain,
                Action<string> runSilentUpdate)
            {
                return new BrainOpener(this._host,
                    this._accountManager,
                    this._graphicsManager,
                    userId,
                    openBrain,
                    runSilentUpdate);
            }
        }
    }
}
