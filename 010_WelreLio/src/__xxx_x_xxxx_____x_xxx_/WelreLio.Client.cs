/*
 * Turns user GUI events into client actions. Most events show a notification, pass a value to the
 * log-out callback or do nothing. The replica debug file event starts an asynchronous flow. That
 * flow finds the matching brain and checks whether the local copy is stale. If the remote copy is
 * newer it downloads it and then opens the local file. Factory holds the host, client logic and
 * graphics manager shared by all users. Its Create binds one user id and that user's open and
 * log-out callbacks into a handler.
 */
namespace WelreLio.__xxx_x_xxxx_____x_xxx_
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    public sealed class UserEventHandler
    {
        /// <summary>
        /// Obtained once per handler from clientLogic for this userId, so the remote time query and
        /// the download both run on behalf of the same user.
        /// </summary>
        private readonly WelreLio.__xxx_x_xxxx_____x_xxx_.____x__x__xx___x_xxx__x_.____x___x_x____x_xx_xx brainService;

        private readonly WelreLio._xx__xx___xxxx_x___x____.GuiEvents host;

        private readonly IClientLogic clientLogic;

        private readonly WelreLio.__x__xxxxx_x_xx__x______.IGraphicsManager graphicsManager;

        private readonly Guid userId;

        private readonly Action<string> openFile;

        private readonly Action<string> logOut;

        /// <summary>
        /// Private, so handlers are built through Factory.Create; the remaining members are
        /// assigned first, then brainService is derived from clientLogic and userId.
        /// </summary>
        private UserEventHandler(WelreLio._xx__xx___xxxx_x___x____.GuiEvents host, IClientLogic clientLogic,
                                 WelreLio.__x__xxxxx_x_xx__x______.IGraphicsManager graphicsManager, Guid userId, Action<string> openFile, Action<string> logOut)
        {
            this.host = host;

            this.clientLogic = clientLogic;

            this.graphicsManager = graphicsManager;

            this.userId = userId;

            this.openFile = openFile;

            this.logOut = logOut;

            this.brainService = clientLogic.___x___xxx___xxxxx____xx(userId);
        }

        /// <summary>
        /// Captures the dependencies that do not vary by user, so each Create call only supplies
        /// the user id and the two callbacks for that session.
        /// </summary>
        public sealed class Factory
        {
            private readonly WelreLio._xx__xx___xxxx_x___x____.GuiEvents host;

            private readonly IClientLogic clientLogic;

            private readonly WelreLio.__x__xxxxx_x_xx__x______.IGraphicsManager graphicsManager;

            public Factory(WelreLio._xx__xx___xxxx_x___x____.GuiEvents host, IClientLogic clientLogic, WelreLio.__x__xxxxx_x_xx__x______.IGraphicsManager graphicsManager)
            {
                this.host = host;

                this.clientLogic = clientLogic;

                this.graphicsManager = graphicsManager;
            }

            public UserEventHandler Create(Guid userId, Action<string> openFile, Action<string> logOut)
            {
                return new UserEventHandler(host, clientLogic, graphicsManager, userId,
                                            openFile, logOut);
            }
        }

        /// <summary>
        /// Runs the host's prompt on a thread-pool thread, so the async flow can await the answer
        /// without blocking. The result is the chosen option string, which callers compare with
        /// openOption.
        /// </summary>
        private Task<string> AskAsync(string title, string message, params string[] options)
        {
            return Task.Run(() => this.host.__xxx_xx_x___x_xx__xx(title, message, options));
        }

        /// <summary>
        /// Returns synchronously for every event type; only the replica debug file case starts
        /// background work, and that work is not awaited here.
        /// </summary>
        public void HandleEvent(WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ userEvent)
        {
            switch (userEvent._x_x_____xx___x___xxx___)
            {
            // Unlisted event types are ignored, and Reminder, ForgetReminder and Idea are also
            // accepted without any action further down.
            default:
                return;
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.ReplicaDebugFile:
                // The returned task is passed to EnableExceptionLogging instead of being awaited,
                // so HandleEvent returns before the download or open finishes.
                WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___.EnableExceptionLogging(OpenReplicaDebugFileAsync(userEvent));
                break;
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.ChangeUserBrain:
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.ChangeUserBrainLabel:
                // Both brain-change events show the same localized Info notification with the
                // Swipe level.
                this.host.____xxx__x_x____x_x_xxxx(WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xx_xxx_______(
                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("Nobk~AH\u001A~:=5%0\u0004\02\u000EõéìþðÁÅÆú¬®\u00AD¾¹\u0087", ".\u0010¹\u000B?a\u0019ñ3"), 0, false),
                    WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Swipe, WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.Info));
                break;
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.ChangeTheme:
                this.host.____xxx__x_x____x_x_xxxx(WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xx_xxx_______(
                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("w$;<7:\u0001E;\u0017ôâüûýÏîØÊÚ¥¹»©\u009B¨\u0084\u0083\u009Feey~L]s[W&'6>", "QxÞ\u0091\u009C\u00A0ÚØÁ"), 0, false),
                    WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Swipe, WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.Info));
                break;
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.LogOut:
                // The log-out callback receives a value taken from the event; this handler does
                // nothing else for log-out.
                this.logOut(userEvent.__x_x____x___xxx___x_);
                break;
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Reminder:
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.ForgetReminder:
            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Idea:
                break;
            }
        }

        private async Task OpenReplicaDebugFileAsync(WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ userEvent)
        {
            // Resolved once, so the prompts further down and the equality checks on their answers
            // use the same option text.
            string openOption = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("@|dcqK\u0002|J$&", ""), 0, false);

            // Tracks the progress notification that may be on screen. Every exit path sets its
            // level to Succeeded and sends it again, then clears it, so it never stays shown
            // forever.
            WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx notification = null;

            try
            {
                // The path from the event is both the download target and the file that is finally
                // opened.
                FileInfo localFile = new FileInfo(userEvent._x____xx__xxxx);

                // Single throws when no brain, or more than one, matches the event's brain id for
                // this user; that exception lands in the catch block below.
                WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__x_x__xx_xxx_xx__xx____ brain = this.clientLogic.___xx___xxx_xx_x_x_x___.Single(
                    candidate =>
                        candidate._x__x_xxxxxxxx_x_xx___ == ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xxx___xxxx_xx__xx_xxx)userEvent.___xxxxxxx__xx_____xx_xx).BrainId &&
                        candidate.___xxx___x____xx____xx_ == this.userId);

                // The remote check runs only when the local file is missing or the event's
                // creation time is earlier than the brain's time value. Otherwise control skips
                // straight to opening the existing file.
                if (!localFile.Exists || ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xxx___xxxx_xx__xx_xxx)userEvent.___xxxxxxx__xx_____xx_xx).CreationDateTime <
                    brain.__x__x__x______x_xx___x_)
                {
                    // Created once and reused for both waits, so the 500 ms budget is shared. If
                    // the time query takes 400 ms, the download wait gets only about 100 ms before
                    // its notice appears.
                    Task timeout = Task.Delay(500);
                    Task<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<DateTime>>
                        modifiedTask =
                            this.brainService._xxx__x_xx__x_xxxxxx__x(
                                ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xxx___xxxx_xx__xx_xxx)userEvent.___xxxxxxx__xx_____xx_xx).BrainId,
                                userEvent._xxx__x_x_x__xx_x_xxx__);
                    // If the delay finishes first, a StayForever in-progress notification is
                    // shown. The query is still awaited in full below; the timeout only decides
                    // whether the user sees progress.
                    if (modifiedTask != await Task.WhenAny(modifiedTask, timeout))
                    {
                        notification = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xx_xxx_______(
                            WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("&\u001D\u001BéëëÔè×ËÒÐÒ££\u00A0\u0093\u0087\u0085\u0080\u0092\u008C(N|~ABYYY\u0003#!\u0016\0\u001C\n\u0005\tÒîàêÉÈÀ", "çaû&Ö§\u008B\u008FÛÂ"), 0, false),
                            WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.InProgress, WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.StayForever);

                        this.host.____xxx__x_x____x_x_xxxx(notification);
                    }

                    WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<DateTime>
                        modified = await modifiedTask;

                    // When this check on the result is true, the remote time is never read. The
                    // user is offered the existing local file, or told nothing is available, and
                    // the method returns.
                    if (((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<DateTime>>)modified).__x_xxx_xx_xxx__xxxx__x_())
                    {
                        if (notification != null)
                        {
                            notification.Level = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Succeeded;

                            this.host.____xxx__x_x____x_x_xxxx(notification);

                            notification = null;
                        }

                        if (localFile.Exists)
                        {
                            if (await this.AskAsync(
                                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ÞõÃÁÃÓü°¿³º\u0088\u008A\u008B\u009B\u0088Ln~iEU\0}Y\".\"\r/", "z;4©"), 0, false),
                                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u000F&2>2\0-\u0007\u000EàëçûøÊßúÜ¬·«§ò¦\u0098\u0083\u0097rDfp\u007FHC__", ""), 0, false),
                                    openOption,
                                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("®\u0086\u008Evf~9]DBP_-", "kî*h£k\u0016»ØÆÚÌª"), 0, false)) == openOption)
                            {
                                this.openFile(userEvent._x____xx__xxxx);

                                return;
                            }
                        }
                        else
                        {
                            this.host._x_xx_xxx__x__x_xxxxxxxx(
                                WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ÀûùËÅÕöÊ±\u00AD°²\u008C\u008D\u0081\u0082µ``c\u007FS\u0006gS\\ 8\u0007)", "ú!í\u0083y\u0003È"), 0, false),
                                WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "ªq\u009DuÅ(\u0083fz=\n"), 0, false));
                        }

                        return;
                    }

                    // Read only after the check above has ruled out the early-return path.
                    DateTime remoteModified = modified.Item;

                    // Both timestamps pass through the same helper before comparison. The download
                    // happens only when there is no local file or the remote time is strictly
                    // later, so equal times reuse the local copy.
                    if (!localFile.Exists ||
                        WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___._xxx_xx_xxx_x_x__x_x____(remoteModified) >
                        WelreLio._x_x_x_xx____xx__x_xx___._x_x_xxx_xx__x_xx___x___._xxx_xx_xxx_x_x__x_x____(localFile.LastWriteTimeUtc))
                    {
                        Task<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x____xx_xx___xx_xxx__x> downloadTask = this.brainService._x___x_x_x_x_xxx__xx__x(
                            ((WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xxx___xxxx_xx__xx_xxx)userEvent.___xxxxxxx__xx_____xx_xx).BrainId,
                            userEvent._xxx__x_x_x__xx_x_xxx__);
                        // Same overtime handling as the first wait, but it reuses a notification
                        // already shown by the time query and only replaces its text.
                        if (downloadTask != await Task.WhenAny(downloadTask, timeout))
                        {
                            if (notification == null)
                            {
                                notification = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__xx_xxx_______("Downloading replica debug file.",
                                    WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.InProgress,
                                    WelreLio._xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x.StayForever);
                            }

                            notification.Text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText("Continuing after overtime.", 0, false);

                            this.host.____xxx__x_x____x_x_xxxx(notification);
                        }

                        WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x____xx_xx___xx_xxx__x download = await downloadTask;

                        // Same early-return handling as the time query: if the result check is
                        // true, the user may open an existing local file or is shown a message,
                        // and nothing is written.
                        if (((WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x____xx_xx___xx_xxx__x>)download).__x_xxx_xx_xxx__xxxx__x_())
                        {
                            if (notification != null)
                            {
                                notification.Level = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Succeeded;

                                this.host.____xxx__x_x____x_x_xxxx(notification);

                                notification = null;
                            }

                            if (localFile.Exists)
                            {
                                if (await this.AskAsync(
                                        WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u0004?57\t\t2\u000EõéìþðÁÅÆñ¥«¾°®Í¢\u0094\u0099dt[e", "åÊì«Ä"), 0, false),
                                        WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("]x|L@V{5<.55\t\u000E\u001C\rÈââåùÑ\u0084ôÊÍ©¿\u0090´\u0095\u0087\u009C\u0098\u009Fbdz|", "H¤&ü¹i\u0001è"), 0, false),
                                        openOption,
                                        WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("µ\u008Bry{u\u000CjQY]  ", ""), 0, false)) == openOption)
                                {
                                    this.openFile(userEvent._x____xx__xxxx);

                                    return;
                                }
                            }
                            else
                            {
                                this.host._x_xx_xxx__x__x_xxxxxxxx(
                                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "8ÐúÉ@xË#AG6S\u0005®\u009F"), 0, false),
                                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "þÝ\u00AD\u008B\u000E½¾5R"), 0, false));
                            }

                            return;
                        }

                        // Ensures the target folder exists before File.Create. CreateDirectory
                        // does nothing when the folder is already there.
                        Directory.CreateDirectory(Path.GetDirectoryName(userEvent._x____xx__xxxx));

                        // Disposes the downloaded stream after copying. File.Create truncates any
                        // existing local file, so a partial old copy is not left behind.
                        using (download._x_x_x___xx__xx_x_xxx__x)
                        {
                            using (Stream output = File.Create(userEvent._x____xx__xxxx))
                            {
                                await download._x_x_x___xx__xx_x_xxx__x.CopyToAsync(output);
                            }
                        }

                        this.graphicsManager._x_____xxx____xxx___x_x_._xxx__xx___x_x__xxxx_x(userEvent._x____xx__xxxx);

                        Ixlerio.___xxx________xx_xxx___.____x_x___xx_x_x____xxx_.__xx_xxx_xx_xx_x_xx_x.___xxx__x__xxxxxxx__x__x(userEvent._x____xx__xxxx, null);

                        // Stamps the local file with the remote time. The next comparison then
                        // sees equal times and skips the download until the remote copy changes
                        // again.
                        File.SetLastWriteTimeUtc(userEvent._x____xx__xxxx, remoteModified);
                    }
                }

                // Reached when no remote check was needed, when the local copy was current, or
                // after a completed download.
                this.openFile(userEvent._x____xx__xxxx);
            }
            catch (Exception ex)
            {
                // Logs a value from the event together with the exception text, then clears any
                // progress notice before showing the failure message.
                Log.__xx_xxx_x_xxxxx__xxxx(
                    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        Decode("", "v\u00128\u008Ef¬äzy·y") + $"{userEvent._xxx__x_x_x__xx_x_xxx__}" + Decode("º§", "óêÖÊ_ü3") + $"{ex}"),
                    216);

                if (notification != null)
                {
                    notification.Level = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Succeeded;

                    this.host.____xxx__x_x____x_x_xxxx(notification);

                    notification = null;
                }

                this.host._x_xx_xxx__x__x_xxxxxxxx(
                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("mHL\\P&\u000B%,>\u0005\u0005\u0019\u001EìýØòòÕÉÁ\u0094\u0089\u00AD®²®±\u009B", "Q \t¥\u008FMTÅ]ºàW"), 0, false),
                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("øÓ¡£½½\u009E\u0092\u0099\u0095\u0098kgtvknHXK';~\u00020\0\u0014\u0003\u001FâüêòØÖÙÝË", ""), 0, false),
                    WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("äØÀÏ\u00AD§þ\u0098\u0095", ""), 0, false));
            }
            finally
            {
                // Covers exits that leave a notification open, such as a successful download
                // followed by opening the file.
                if (notification != null)
                {
                    notification.Level = WelreLio._xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.Succeeded;

                    this.host.____xxx__x_x____x_x_xxxx(notification);

                    notification = null;
                }
            }
        }

        /// <summary>
        /// Reverses a character-wise XOR. The seed is the sum of the first four key characters,
        /// truncated to a char. Each character is XORed with (seed + 7 × index) % 255. For seed
        /// 100, index 0 uses 100, index 22 uses 254 and index 23 wraps to 6. Applying the function
        /// again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] characters = text.ToCharArray();

            for (int i = 0; i < characters.Length; i++)
            {
                characters[i] = (char)(characters[i] ^ ((seed + i * 7) % 255));
            }

            return new string(characters);
        }

        /// <summary>
        /// Built during type initialization, so every handler instance shares one logger.
        /// </summary>
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(
            Decode("{^X\u0006930\u000EI-\u0019\u0015æäå¶ÒÉÏÝ×§\u0088¤£¿\u0086\u0084\u009E\u009Fl}XrrUIA", ""));
    }
}
