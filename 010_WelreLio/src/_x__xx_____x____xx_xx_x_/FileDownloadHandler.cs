/*
 * Reacts to events about a file tied to an account's brain entry. Most event kinds show a fixed
 * notification, forward the event's text, or are ignored, while one kind starts an async
 * download-and-open run. That run finds the one matching brain entry and checks whether the local
 * copy is missing or older. It then queries the remote date, downloads and writes the file if the
 * remote copy is newer, stamps the file with that date and opens it. A single notification object
 * is shown only when a remote call is slower than 500 ms, and it is moved to a final state on
 * every way out. The nested Factory holds the shared services and builds one handler per account
 * with its own callbacks.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using Ixlerio._xxx_x__xxx___x___x_xxx._xxx_x_xxxx__xxx_xxxx___;
using WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_;
using WelreLio._x_____xx_x___x_x_xx_;
using WelreLio._x_x_xxx__x____x_xx_xx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._x_xxx_x__x_x_x_x_xx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
namespace WelreLio._x__xx_____x____xx_xx_x_
{
    /// <summary>
    /// Holds one account's remote client and callbacks; instances come only from the nested
    /// Factory, since the constructor is private.
    /// </summary>
    public sealed class FileDownloadHandler
    {
        /// <summary>
        /// Obtained once in the constructor for _accountId; both the date query and the download go
        /// through it.
        /// </summary>
        private readonly WelreLio._x__xx_____x____xx_xx_x_.__x__x___xxxxxx__xx_xxxx._xxxxx___x_x____x___x___ _remoteClient;
        private readonly WelreLio._xxxxx_xxxx__x_xx____x._x_xx__xx_xxx_xxx__xx_ _ui;
        private readonly IClientLogic _clientLogic;
        private readonly WelreLio._x_____xx_x___x_x_xx_.IGraphicsManager _graphicsManager;
        private readonly Guid _accountId;
        /// <summary>
        /// Receives the event's local file path whenever the file should be opened, whether it was
        /// downloaded, up to date, or chosen in a prompt.
        /// </summary>
        private readonly Action<string> _openFile;
        /// <summary>
        /// Receives the event's text field unchanged for the one event kind that forwards messages.
        /// </summary>
        private readonly Action<string> _onMessage;
        private FileDownloadHandler(
            WelreLio._xxxxx_xxxx__x_xx____x._x_xx__xx_xxx_xxx__xx_ ui,
            IClientLogic clientLogic,
            WelreLio._x_____xx_x___x_x_xx_.IGraphicsManager graphicsManager,
            Guid accountId,
            Action<string> openFile,
            Action<string> onMessage)
        {
            _ui = ui;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
            _accountId = accountId;
            _openFile = openFile;
            _onMessage = onMessage;
            // The remote client is fetched here rather than per call, so every request this
            // handler makes uses the same client for this account.
            _remoteClient = clientLogic.__x___x_x_xx_xx_x_xxxx_(accountId);
        }

        /// <summary>
        /// Runs the blocking prompt on a thread-pool thread through Task.Run so an awaiting caller
        /// is not held up while the user decides; the returned string is the chosen option, which
        /// callers compare with openOption.
        /// </summary>
        private Task<string> AskAsync(string title,
            string message,
            params string[] options)
        {
            return Task.Run(() =>
            {
                return _ui._x___x____x_x_x___x_(title,
                    message,
                    options);
            });
        }

        /// <summary>
        /// Dispatches on the event's kind; any kind not listed falls to default and returns without
        /// doing anything.
        /// </summary>
        public void HandleEvent(
            WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___ evt)
        {
            switch (evt.__x___x___x_xxxx_xxx_xx_)
            {
                default:
                    return;
                // The download task is handed to EnableExceptionLogging instead of being awaited,
                // so HandleEvent returns at once while the download continues in the background.
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.
                    ________________x_x:
                    WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x.EnableExceptionLogging
                        (DownloadAndOpenAsync(evt));
                    return;
                // These two kinds share the same success notification; only the text decoded below
                // tells them apart from the next case.
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.
                    _____________x_x_x_x_:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.
                    ____x_xx_x_x_xxxxxxx:
                {
                    _ui._x___xxx_x_xxxxxx_x_x__x
                        (WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xx_x___xxxx_xx__xx____x(
                            WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                Decode(
                                    "", ""),
                                0, false),
                            WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Success,
                            WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x._xxx_x_xxxxx_x_xx___));

                    return;
                }
                // Shows a success notification like the case above but with its own text.
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x
                    .___xxx_x__x_xx__x__x_x_:
                {
                    _ui._x___xxx_x_xxxxxx_x_x__x
                        (WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xx_x___xxxx_xx__xx____x(
                            WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                Decode(
                                    "¸\u0099wxs~E\tg[H&8?93\"\u0004\u0006\u001EáýÿåçäØÇÛ¢\u00A0¢³³\u0090¨\u009E\u0090bcjr",
                                    ""),
                                0, false),
                            WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.Success,
                            WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x
                                ._xxx_x_xxxxx_x_xx___));

                    return;
                }
                // Passes the event's text straight to the caller-supplied callback with no
                // notification.
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x
                    .___x_x____x_x___x_x_xx:
                {
                    _onMessage.Invoke(evt._x_x__xxxxx________xxx);
                    return;
                }
                // These three kinds are listed explicitly but end the same way as default.
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x
                    .___xx_x_x_x__xxx_x__:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x
                    .__x_x___x_x__xx___:
                case WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x
                    .____xx__x_x_xxx_____: return;
            }
        }


        /// <summary>
        /// Decides whether the local file must be fetched, downloads it if needed, and opens it;
        /// every failure is caught, logged and shown as a dialog, and the finally block settles any
        /// notification still on screen.
        /// </summary>
        private async Task DownloadAndOpenAsync(
            WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___ evt)
        {
            // Built once so the prompt's first option and the comparison with the prompt's answer
            // use the same string; a prompt opens the file only when the returned string equals
            // this value.
            string openOption =
                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                    Decode(
                        "7\t÷þþö±éÝÑÕ",
                        "Ë\u0090ÑGíí"),
                    0, false);

            // Stays null until a remote call outlasts the delay; null means nothing is on screen,
            // and each block that closes the notification resets it to null so the catch and
            // finally blocks do not close it again.
            WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x notification
                = null;
            try
            {
                FileInfo localFile
                    = new
                        FileInfo(evt._x_xx___x__xxxx__x___x);
                // Single throws when no entry, or more than one, matches both the event's BrainId
                // and this account; that exception lands in the catch block and produces the error
                // dialog.
                WelreLio._x__xx_____x____xx_xx_x_._x_x_____xxx_x___x_x_.___xx_x__xx__x__xxx___x_ brainEntry
                    = _clientLogic.___xx_xxx_xxxx_x___x__x.Single(entry =>
                    {
                        return
                            entry._x_x_x___xx__x___xxx__ ==
                            ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                ._xx___x_x_x_x__xx_xx____)
                                evt._x_xx__x_x_xx__xxxx__xx_).BrainId &&
                            entry.__xx_xx_xx____xx_x_xx_xx == _accountId;
                    });

                // The remote check runs only when the file is missing or the event's
                // CreationDateTime is earlier than the entry's timestamp; otherwise control skips
                // to opening the local file with no network call.
                if (!localFile.Exists ||
                    ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)
                        evt._x_xx__x_x_xx__xxxx__xx_).CreationDateTime <
                    brainEntry.__x__xx___x_xxxx_____xxx)
                {
                    // One 500 ms delay is shared by the date race and the download race. For
                    // example, if the date arrives after 200 ms, the download has only the
                    // remaining 300 ms before the notification appears; if the date took longer
                    // than 500 ms, the notification shows as soon as the download is found
                    // unfinished.
                    Task delay =
                        Task.Delay(500);

                    Task<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx
                            .___x_xx_____x_____x____<DateTime>> dateTask =
                        _remoteClient._x_xx_____x__xx_x_x__x_(
                            ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx___x_x_x_x__xx_xx____)
                                evt._x_xx__x_x_xx__xxxx__xx_).BrainId,
                            evt._xxx_x_x_x___x__xx_xxx_x);
                    var pendingDate = dateTask;
                    // WhenAny yields whichever task finished first; if that is not the date task,
                    // the delay won and a progress notification is shown, but the date task is
                    // still awaited below.
                    var completed = await Task.WhenAny(dateTask, delay);
                    if (pendingDate != (object)completed)
                    {
                        notification =
                            WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xx_x___xxxx_xx__xx____x(
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                    Decode(
                                        "\u0003:>\n\u0006\u00149\u000Bòì÷óÏÌÞÃö\u00A0\u00A0£¿\u0093Æ¬\u009E\u0098fgztFn@Dq%?7*\u00141\u000B\u0007\u000Fêåÿ",
                                        "wµÔL\u0003Þtè\u0089$\u000C"),
                                    0, false),
                                WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__
                                    .________xx_xx__x_x_,
                                WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x
                                    .___xxxxx___x___xx__xx_x);

                        _ui._x___xxx_x_xxxxxx_x_x__x(notification);
                    }

                    // Waits for the date even when the notification is already up, so the result
                    // is always available before the check below.
                    var dateResult = await dateTask;
                    // When this check holds, the remote date is not used: the notification is
                    // closed and the user gets the existing copy or a message instead of a
                    // download.
                    if (((WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<
                            WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<DateTime>>)
                        dateResult).___xxxxx___x___xx__xx_x())
                    {
                        // The notification is closed before any prompt so it does not stay in its
                        // progress state while the user answers.
                        if (notification != null)
                        {
                            notification.__x_x__xxx__xx__xx_x_x_x =
                                WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__
                                    .___xxxxx_x______x__x;
                            _ui._x___xxx_x_xxxxxx_x_x__x(notification);
                            notification = null;
                        }

                        // An existing local copy is offered in a two-option prompt; only the open
                        // option opens it, and any other answer ends the run at the return below
                        // without opening.
                        if (localFile.Exists)
                        {
                            if (await AskAsync(
                                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                        Decode(
                                            "¨\u0083\u0091\u0093nlQcjDO[W$&;\u001E8\u0008\u001B\u0017\u000B®ÏëôøÐÿÁ",
                                            ""),
                                        0, false),
                                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                        Decode(
                                            "",
                                            "+\u00911²'EtÆ¶"),
                                        0, false),
                                    new[]
                                    {
                                        openOption,
                                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                            Decode(
                                                "\u0081¿¥¬°\u0088Ã·\u009Amitt",
                                                ""),
                                            0, false)
                                    }) == openOption)
                            {
                                _openFile.Invoke(evt
                                    ._x_xx___x__xxxx__x___x);

                                return;
                            }
                        }
                        else
                        {
                            // With no local copy there is nothing to fall back to, so only a
                            // message with a title and body is shown.
                            _ui._xxxxxxxx__x_x_x_x___x_x(
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                    Decode(
                                        "ëÂÖÒ®¬\u0091£ª\u0084\u008F\u009B\u0097ggd_{I\\VHo\0*79\u0017>\u0002",
                                        "¤\u0093å\u0088"),
                                    0, false),
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                    Decode(
                                        "\u008F¦²¾²\u0080\u00AD\u0087\u008Ecjxz{KX{_-8*$s'\u0004\u0007\u0015äÉááØÌÝßÔÐ§©",
                                        "(\\Æw\u0007ÔNµ7»8T"),
                                    0, false));
                        }

                        return;
                    }

                    // The remote date is used both for the freshness comparison and later as the
                    // file's last write time.
                    DateTime remoteDate = dateResult.Item;

                    bool needsDownload;
                    // A missing file always needs downloading, whatever the remote date is.
                    if (!localFile.Exists)
                    {
                        needsDownload = true;
                    }
                    else
                    {
                        // Both dates pass through the same conversion before comparing, and the
                        // test is strictly greater: if the converted values are equal, no download
                        // happens and the local copy is opened as it is.
                        needsDownload =
                            WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x.____x_x_xxxxx_x_x_x_x__(
                                remoteDate) >
                            WelreLio._x_x_xxx__x____x_xx_xx.__x___xx__x__xxxx_xx_x.____x_x_xxxxx_x_x_x_x__(
                                localFile.LastWriteTimeUtc);
                    }

                    if (needsDownload)
                    {
                        Task<WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx
                                ._x_xx__xxxxx___xxx___x__> downloadTask
                            = _remoteClient.___x__x__xx____x__xxxxx_(
                                ((WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x
                                    ._xx___x_x_x_x__xx_xx____)
                                    evt._x_xx__x_x_xx__xxxx__xx_).BrainId,
                                evt._xxx_x_x_x___x__xx_xxx_x);
                        var pendingDownload = downloadTask;
                        // The same delay task is raced again, so the time already spent on the
                        // date query counts against the download's 500 ms.
                        completed = await Task.WhenAny(downloadTask, delay);
                        if (pendingDownload != (object)completed)
                        {
                            // A notification left over from the date phase is reused and only its
                            // text changes, so one notification covers both remote calls.
                            if (notification == null)
                            {
                                notification = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x
                                    ._xx_x___xxxx_xx__xx____x("",
                                        WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x
                                            ._xxxxxxx_x__x__x_x__.________xx_xx__x_x_,
                                        WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x
                                            .___xxxxx___x___xx__xx_x);
                            }

                            notification.__x__xx_x__x___xx_xx__x_ =
                                WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                    Decode(
                                        "",
                                        "\u000BO\u0019Ê¹§®\u000F"),
                                    0, false);

                            // Pushes the notification with its new text, either as a first display
                            // or as an update of the one from the date phase.
                            _ui._x___xxx_x_xxxxxx_x_x__x(notification);
                        }

                        WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_xx__xxxxx___xxx___x__ download
                            = await downloadTask;

                        // The same check as for the date result; when it holds, the run falls back
                        // to offering the existing copy or showing a message, and nothing is
                        // written.
                        if (((WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<
                                WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._x_xx__xxxxx___xxx___x__>)
                            download).___xxxxx___x___xx__xx_x())
                        {
                            if (notification != null)
                            {
                                notification.__x_x__xxx__xx__xx_x_x_x =
                                    WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x
                                        ._xxxxxxx_x__x__x_x__
                                        .___xxxxx_x______x__x;
                                _ui._x___xxx_x_xxxxxx_x_x__x(notification);
                                notification = null;
                            }

                            // This prompt and the message below mirror the date-phase fallback but
                            // use their own texts.
                            if (localFile.Exists)
                            {
                                if (await AskAsync(
                                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                            Decode(
                                                "ÂùÿÍÇ×ø´³¯¶´\u008E\u008F\u009F\u008CHbbeyQ\u0004y]^\">\u0001+",
                                                ""),
                                            0, false),
                                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                            Decode(
                                                "ûÒ¦¢¾¼¡\u0093\u009A\u0094\u009FlfwwToKYL&8\u007F\u001D-\u0014\u0002\u0006?íþþûñÄÈÚÔ¦",
                                                ""),
                                            0, false),
                                        new[]
                                        {
                                            openOption,
                                            WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                                Decode(
                                                    "\u008Aº¢©\u008B\u0085Üº`flsq",
                                                    "`ØAN\n\u0096iTP"),
                                                0, false)
                                        }) == openOption)
                                {
                                    _openFile.Invoke(evt
                                        ._x_xx___x__xxxx__x___x);

                                    return;
                                }
                            }
                            else
                            {
                                _ui._xxxxxxxx__x_x_x_x___x_x(
                                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                        Decode(
                                            "ò©¯½·\u0087¨\u0084\u0083\u009Feey~L]xRR5)!t)\r\u000E\u0012\u000EÑû",
                                            "[Ú?J\n\u0084ò"),
                                        0, false),
                                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                                        Decode(
                                            "\u0089¤°°\u008C\u0082¯\u0081\u0088ehztEIZ}Y/:4*q%\u0002\u0001\u0017æÇÿãÚÊÛÝÖ®©«",
                                            "Ä*7\u009EéøSl\u0016eÎ"),
                                        0, false));
                            }

                            // Ends the run after the fallback so the file-writing steps and the
                            // final open are skipped.
                            return;
                        }

                        // Creates the parent folder if it is missing; CreateDirectory does nothing
                        // when the folder already exists.
                        Directory.CreateDirectory(Path.GetDirectoryName(evt._x_xx___x__xxxx__x___x));
                        // Both the downloaded stream and the file stream are disposed when the
                        // copy ends; File.Create truncates any older copy first.
                        using (download._xxxxx_x_______________)
                        using (Stream fileStream =
                               File.Create(evt._x_xx___x__xxxx__x___x))
                        {
                            await download._xxxxx_x_______________.CopyToAsync(fileStream);
                        }

                        // Called only after the file has been fully written and closed, with the
                        // same path.
                        _graphicsManager.__xxxx___x__xxx__x_xx___._x__xx___x_x_xx__xxxxx(evt
                            ._x_xx___x__xxxx__x___x);

                        // Also given the written path, with null as its second argument, before
                        // the timestamp is set.
                        Ixlerio._xxx_x__xxx___x___x_xxx._xxx_x_xxxx__xxx_xxxx___.__xx_x_x_x_xxx_xxx_xxxx_
                            ._x_xxx__xx_____x____x__(
                                evt._x_xx___x__xxxx__x___x,
                                null);

                        // Run last so the file's last write time equals remoteDate, and a later
                        // comparison against the same remote date finds nothing newer;
                        // SetLastWriteTimeUtc treats remoteDate as UTC.
                        File.SetLastWriteTimeUtc(evt._x_xx___x__xxxx__x___x,
                            remoteDate);
                    }
                }

                // Reached when no remote check was needed, when the local copy was current, or
                // after a download; in each case the file at the event's path is opened.
                _openFile.Invoke(evt._x_xx___x__xxxx__x___x);
                return;
            }
            catch (Exception ex)
            {
                // Logs the event's field and the full exception text through the static logger,
                // with a fixed numeric second argument.
                Logger._xx___x__x_x__x___x_x__(
                    WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx
                        .____x_______xx____xxxx_x(
                            Decode("5\u000F\u001DàüçóÎÆ\u008FÙÍ¡¥»·\u0087Ç¯\u0081\u0088ehztEIZ\u0015", "") +
                            $"{evt._xxx_x_x_x___x__xx_xxx_x}" +
                            Decode("A¢", "\u0084@Èív«C\u009C") +
                            $"{ex}",
                            Array.Empty<object>()),
                    216);

                // Closes the notification before the error dialog so the progress display does not
                // stay up behind it.
                if (notification != null)
                {
                    notification.__x_x__xxx__xx__xx_x_x_x =
                        WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__
                            .___xxxxx_x______x__x;
                    _ui._x___xxx_x_xxxxxx_x_x__x(notification);
                    notification = null;
                }

                // The error dialog offers a single option, and its answer is not used.
                _ui._xxxxxxxx__x_x_x_x___x_x(
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        Decode(
                            "",
                            "e'¢ø1\u0010\u0015Z|"),
                        0, false),
                    WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                        Decode(
                            "-\u0008\u000C\u001C\u0010æËåìþÅÅÙÞ¬½\u0098²²\u0095\u0089\u0081ÔWguon@OG_%\r=$2\u0016",
                            "\rÑ-T\u001Cä\u0081&À±$"),
                        0, false),
                    new[]
                    {
                        WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(
                            Decode(
                                "ÇùçîÎÆ\u0081ùö",
                                ""),
                            0, false)
                    });

                // After the catch block returns, the finally block still runs, but it finds
                // notification already null.
                return;
            }
            finally
            {
                // Covers returns that leave a notification up; for example, a slow download that
                // succeeds reaches the open at the end with the notification still shown, and this
                // block moves it to its final state.
                if (notification != null)
                {
                    notification.__x_x__xxx__xx__xx_x_x_x =
                        WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.
                        ___xxxxx_x______x__x;
                    _ui._x___xxx_x_xxxxxx_x_x__x(notification);
                    notification = null;
                }
            }
        }

        /// <summary>
        /// A single logger shared by all handlers, created when the class is first used.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger
            Logger =
                WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_
                    .GetLogger(
                        Decode(
                            "", "µ\u0004Aí\u0014s"))

            ;

        /// <summary>
        /// Produces text by XOR-ing each char with a mask built from the key. The seed is the sum
        /// of the first four key chars, wrapped to a char, and only those four chars matter. Each
        /// mask is (seed + i*7) % 255, so it stays in 0..254. For example, with a seed of 100 the
        /// masks run 100, 107, ... 254 at index 22, then 6 at index 23. Applying the same key twice
        /// gives back the input.
        /// </summary>
        private static string Decode(
            string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                               key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }

        /// <summary>
        /// Holds the services that all handlers share, so callers only supply the account and the
        /// callbacks for each account.
        /// </summary>
        public sealed class Factory
        {
            private readonly WelreLio._xxxxx_xxxx__x_xx____x._x_xx__xx_xxx_xxx__xx_ _ui;
            private readonly IClientLogic _clientLogic;
            private readonly WelreLio._x_____xx_x___x_x_xx_.IGraphicsManager _graphicsManager;

            public Factory(
                WelreLio._xxxxx_xxxx__x_xx____x._x_xx__xx_xxx_xxx__xx_ ui,
                IClientLogic clientLogic,
                WelreLio._x_____xx_x___x_x_xx_.IGraphicsManager graphicsManager)
            {
                _ui = ui;
                _clientLogic = clientLogic;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call builds a new handler, and its constructor fetches a remote client for the
            /// given account.
            /// </summary>
            public FileDownloadHandler Create(Guid accountId,
                Action<string> openFile,
                Action<string> onMessage)
            {
                return new FileDownloadHandler(_ui, _clientLogic,
                    _graphicsManager, accountId, openFile, onMessage);
            }
        }
    }
}
