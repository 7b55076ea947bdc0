/*
 * Copies a server-held file to a local path on request, and reports progress and failures through
 * the UI. A nested factory holds the shared UI, sync manager and graphics manager, and builds one
 * instance per server id along with two path callbacks. The public dispatcher switches on the
 * request kind. One kind starts replication without awaiting it; the others show a notification,
 * forward a path, or are ignored. Replication finds the matching sync record and, when needed,
 * asks the server for the remote modification time, then downloads and timestamps the file if the
 * remote copy is newer. It ends by handing the local path to the file-ready callback, showing a
 * notification only when server calls outlast a 500 ms window.
 */
using Ixlerio;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio.__xxxxx___xx____x__xx__;
using WelreLio.___x_xxx_x__x_x_____xxx;
             
namespace WelreLio._xx_xx_x__xx______x____x
{
    /// <summary>
    /// The constructor is private, so instances are built only through the nested factory. Each
    /// instance stays bound to one server id and its sync client for its whole life.
    /// </summary>
    public sealed class ___x__xxxx_x__x__x___x
    {
        #region Fields

        private readonly _____xxxx_xxxx___x_x_x__ _syncManager;
        /// <summary>
        /// Client for the one server this instance serves, taken from the sync manager in the
        /// constructor. Every remote call made during replication goes through it.
        /// </summary>
        private readonly _xxxx_____x_x_xxx__x__xx._x_____x_xxx__x__xxx_ _syncClient;
        private readonly WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx _ui;
        private readonly WelreLio.__xxxxx___xx____x__xx__.IGraphicsManager _graphicsManager;
        /// <summary>
        /// The same id is used to get the client and to choose the sync record, so both always
        /// refer to the same server.
        /// </summary>
        private readonly Guid _serverId;

        /// <summary>
        /// Called with the local path when replication ends with a usable file. That happens after
        /// a download, when no download was needed, or when the user keeps the local copy after a
        /// server failure.
        /// </summary>
        private readonly Action<string> _onFileReady;
        /// <summary>
        /// Only the dispatcher calls this, passing a path straight from the request; replication
        /// never uses it.
        /// </summary>
        private readonly Action<string> _onPathRequested;
        
        #endregion

        #region Construction

        private ___x__xxxx_x__x__x___x(WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx ui, _____xxxx_xxxx___x_x_x__ syncManager, WelreLio.__xxxxx___xx____x__xx__.IGraphicsManager graphicsManager,
            Guid serverId, Action<string> onFileReady, Action<string> onPathRequested)
        {
            _ui = ui;
            _syncManager = syncManager;
            _graphicsManager = graphicsManager;
            _serverId = serverId;
            _onFileReady = onFileReady;
            _onPathRequested = onPathRequested;
            _syncClient = syncManager.____x_x_x___xxx_xx__xxx_(serverId);
        }


        /// <summary>
        /// Runs the blocking UI prompt on a thread-pool thread and completes with the option string
        /// the user picked. Callers compare that result with one of the options they passed, so the
        /// options must be different strings for the choice to be told apart.
        /// </summary>
        private Task<string> AskAsync(string title,
            string message, params string[] options)
        {
            return Task<string>.Run(() =>
                _ui.__xxxx__x_xx__xx__(title, message,
                    options));
        }
        
        #endregion


        /// <summary>
        /// Returns at once for every kind, because nothing here is awaited. Callers therefore get
        /// no signal when replication finishes. Kinds with no case fall out of the switch and do
        /// nothing.
        /// </summary>
        public void __xx_x_x__xxxxx__xxxx_xx(
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx request)
        {
            switch (request._xxxx_x____xxxx__x___xx)
            {
                // The replication task is passed to the exception-logging wrapper instead of being
                // awaited, so this method does not block while files are checked or downloaded.
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x_xxxx_x_____x__xx_xxx_xxx:
                    WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__.EnableExceptionLogging(
                        ReplicateFileAsync(request));
                    break;
                // Both kinds show the same notification. Its text comes from the text lookup with
                // arguments 0 and false, which every lookup in this class uses.
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x__xxxxxx_x_x___x____x_xx:
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x__x___x_x____xx_xxx__:
                    _ui._xxx______xxx_____xxxxx_(
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx_xxxxx_____x__x_xx_xx(
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                .GetText(
                                    Decode("»\u0098v\u007Fr}D\u0006jNI!9<8\u000C&\u001A\u0001\u001DàâüýñÒîØÒ¡¢µ³",
                                        "¬9DÌW×ùT¶"), 0, false),
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x
                            .__x_x__xx___xx__x_x____,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.__xxx___x____x_x_x___x_));
                    break;
                // A single notification of the same kind as above, with its own text; nothing else
                // is done for this request.
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x__xx_x___x_____x___x:
                    _ui._xxx______xxx_____xxxxx_(
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx_xxxxx_____x__x_xx_xx(
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                .GetText(
                                    Decode("Nobk~AH\u001Ar,=5%0\u0004\07\u0013óíìâòÖÒóÍ´¦\u00AD½±\u0086\u0084\u0085»lnm~yG",
                                        "Ê2µPª\u0094"), 0, false),
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x
                            .__x_x__xx___xx__x_x____,
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_.__xxx___x____x_x_x___x_));
                    break;
                // Passes the request's path field to the path callback; no file or server work is
                // done here.
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x_x_xxxx_x___x__x_xxx__:
                    _onPathRequested(request._x______x____x__xxx__xx_);
                    break;
                // These three kinds are deliberately left without an action.
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x__x___x__xxxxxx__xxx:
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__x_xxx__x__xxxxx_x__xx:
                case WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_
                .__xx_xxxx_xxxx___x_xx_x:
                    break;
            }
        }

        /// <summary>
        /// Makes sure the request's local path holds a current copy before handing it on. It
        /// returns without the callback in two cases: when a server call fails and no local file
        /// exists, or when the user declines the local copy. Any exception, including one from the
        /// record lookup, ends in the catch block with a log entry and an error dialog.
        /// </summary>
        private async Task ReplicateFileAsync(
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxxxxx_xx_xxx_xx___x_xx request)
        {
            // The local-copy option text is read once. The same string is then offered as a button
            // in both failure prompts and compared with the returned answer.
            string localCopyOption = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                .GetText(Decode(
                    "",
                    "ÖDo.nú\u008F\u000Fboylb<+(#3<\u00190\u0014/*1:'9þÏÚÏÏÐÄÚÛÓÜìéëéöø²´¹\u008D½©¾²¦pqnwynonä×ßÖàñÎÎ"),
                    0, false);
            // Holds the notification while it is on screen. Every path that updates it for the
            // last time sets it back to null, so the finally block only touches a notification
            // that no other path has finished.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx notification = null;

            try
            {
                var localFile =
                    new FileInfo(request
                        .__xxxxx__xxxxxxxxxxx__x_);

                // Single throws when no record, or more than one record, matches both the item's
                // BrainId and this server id. That exception goes to the catch block, so
                // replication needs exactly one sync record per item and server.
                _xx_xx_x__xx______x____x
                    ._x__x_x_xxxxx___x_xxxxxx.___xx____x__xx__xxxxxxxx
                        syncRecord =
                            _syncManager.__x_x_x____x__xxx_xxx__x.Single(
                                record =>
                                    record._x___x_____x_xxx_xxx___x ==
                                     ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)
                                        request._xx__xxxx_x__x_x_x_x__x)
                                    .BrainId &&
                                    record._xx__x_xx_xxxxxx__x ==
                                    _serverId);

                // A server check is made only when the file is absent or the item's
                // CreationDateTime is earlier than the date held on the sync record. Otherwise the
                // existing file is handed on with no server call at all.
                if (!localFile.Exists ||
                    ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)
                        request
                        ._xx__xxxx_x__x_x_x_x__x)
                    .CreationDateTime <
                    syncRecord._x___x_xxx__x__x__xx__
                )
                {
                    // One 500 ms timer starts before the first server call and is reused for the
                    // download, so both calls share a single window. For example, if the time
                    // query takes 400 ms, the download has only about 100 ms left before a
                    // notification appears.
                    var delayTask = Task.Delay(500);

                    var modifiedTask =
                        _syncClient
                            .__x____xx___xxx_x___x_(
                                 ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)
                                    request
                                    ._xx__xxxx_x__x_x_x_x__x).BrainId,
                                 request
                                    ._x_xxxx____xx_x__xx_x___);

                    // WhenAny returns the delay task when the query outlasts the timer. Only then
                    // is a notification built and shown, so calls that finish quickly show
                    // nothing.
                    if (modifiedTask != await Task.WhenAny(modifiedTask, delayTask))
                    {
                        notification =
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._xx_xxxxx_____x__x_xx_xx(
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                    .GetText(
                                        Decode("", "Q×ÆÂ¦k¼BU\u00A0¡"),
                                        0, false),
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x
                                    .__xxx__x__x____xx_x_x__,
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_
                                    ._x___xx__x____x_x_);

                        _ui
                            ._xxx______xxx_____xxxxx_(notification);
                    }

                    // Awaited whether or not the notification appeared; the notification only
                    // reports on the call and never cancels it.
                    var modifiedResult = await modifiedTask;

                    // If the time query fails, a shown notification is switched to another kind,
                    // shown again and cleared. The user is then either asked about the existing
                    // local file, or told there is none.
                    if (((WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<
                            WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicGenericResponse<
                                DateTime>>) modifiedResult)
                        .HasAnyErrors())
                    {
                        if (notification != null)
                        {
                            notification
                                .____x_x__x_x_xx_x_xxx_x =
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx
                                        ._x_xx_xxxxx_x_x__x_____x
                                            .__xxx_xx_x__x___x__x;

                            _ui
                                ._xxx______xxx_____xxxxx_(notification);

                            notification = null;
                        }

                        if (localFile.Exists)
                        {
                            // Only an answer equal to localCopyOption hands the existing file on.
                            // The other option falls through to the return below without calling
                            // the file-ready callback.
                            if (await AskAsync(
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                        .GetText(
                                            Decode(
                                                "",
                                                "Ç\u001Fç\u008Fd¸r\u007F}9B306\nm`nif¼\u083B fծ¤~{õõϺмϼÕѱɷ°½»¹£§¦\u0098\u009C\u009Alnla"),
                                            0, false),
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                        .GetText(
                                            Decode(
                                                "",
                                                "`Ð¡­Ê©¿Î¿ÔÕ£¢£®µ²²mslv}Hyzw^]hidpi_7075807C3¬þ"),
                                            0, false), localCopyOption,
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                        .GetText(
                                            Decode("]SY@T,g\u001360\u0006\t\u001F",
                                                "?}~hbc}\u0086{¡\u009F«\u0097\u00AC©³íåêçï×õì\u007Fyg\"*'\u00129"),
                                            0, false)) ==
                                localCopyOption)
                            {
                                _onFileReady(
                                    request
                                        .__xxxxx__xxxxxxxxxxx__x_);

                                return;
                            }
                        }
                        else
                        {
                            // With no local file there is nothing to offer, so a dialog with a
                            // title and a message is shown and the method returns.
                            _ui.__xxx__x__x___xxxx_x_x_(
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                    .GetText(
                                        Decode("4ïåçùùâÞÅÙÜ®\u00A0±µ\u0096¡\u0095\u009B\u008Ec\u007F:SGHTDk5",
                                            ",ùóÙ\u0014ùîÛ̺¼âáåäÞì¼·¯ ÿ\u0006øôøø\u008A\u008B~~~ymgQ"), 0,
                                        false),
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                    .GetText(
                                        Decode(
                                            "Ü÷ýÏÁÑú¶½±´¶\u0088\u0089\u009D\u008EJl|g{W\u0002pU4$+\u00182\u0010/\u001D\u000Eîëáôø",
                                            "èáÿË·ÈÚ¹·¶®°ν³\u00ADí|ù\u000Cèîòîû\u008B\u0082ynzxx~\u008A8=907"),
                                        0, false));
                        }

                        return;
                    }

                    // Remote modification time returned by the server. It is used both for the
                    // newer-than check and to stamp the downloaded file.
                    var
                        remoteModified = modifiedResult.Item;

                    // Both times pass through the same helper before being compared. The download
                    // runs only when the file is missing or the remote time is strictly later, so
                    // equal times skip it.
                    if (!localFile.Exists ||
                        WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__._xx_x_xx___xxxx__xx_xxxx(remoteModified) >
                        WelreLio.___x_xxx_x__x_x_____xxx.__x__x_x___xxxx__x_xx__._xx_x_xx___xxxx__xx_xxxx(
                            localFile.LastWriteTimeUtc))
                    {
                        // Started before the wait so the transfer runs while the shared timer
                        // counts down.
                        var downloadTask =
                            _syncClient
                                ._xxx___xxx___x__xxxx___x(
                                     ((WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx)
                                        request
                                        ._xx__xxxx_x__x_x_x_x__x).BrainId,
                                    request
                                        ._x_xxxx____xx_x__xx_x___);

                        // If no notification was created during the time query, one is created
                        // here with empty text and then given the download text. This way at most
                        // one notification object exists per run.
                        if (downloadTask != await Task.WhenAny(downloadTask, delayTask))
                        {
                            if (notification == null)
                            {
                                notification =
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx
                                        ._xx_xxxxx_____x__x_xx_xx(
                                            "",
                                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx
                                                    ._x_xx_xxxxx_x_x__x_____x
                                                        .__xxx__x__x____xx_x_x__,
                                                WelreLio._xxxx__x__xxx_xx_xx_x_x_._x_x___xxxx__xx____xx_x_
                                                    ._x___xx__x____x_x_);
                            }

                            notification
                                ._x_x_x_xxxxx_xxxx__xx__x =
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                        .GetText(
                                            Decode(
                                                "Ë\u0016ër\u008A|%\u0004\u0003\u0003~wÈÒÒÎÐÇ¹£´½É³©¯øöóü",
                                                "éF°I\u0094D,ñ\u0008"), 0,
                                            false);

                            _ui
                                ._xxx______xxx_____xxxxx_(notification);
                        }

                        var downloadResult =
                            await downloadTask;

                        // Download failures follow the same steps as a failed time query, with
                        // their own prompt and message texts.
                        if (((WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicResponse<
                                WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x._xxx__x_xxxx____xx_x_>)
                            downloadResult)
                        .HasAnyErrors())
                        {
                            if (notification != null)
                            {
                                notification
                                    .____x_x__x_x_xx_x_xxx_x =
                                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx
                                            ._x_xx_xxxxx_x_x__x_____x
                                            .__xxx_xx_x__x___x__x;

                                _ui
                                    ._xxx______xxx_____xxxxx_(notification);

                                notification = null;
                            }

                            // Keeping the older local file is offered only when one exists;
                            // otherwise a message dialog is shown instead.
                            if (localFile.Exists)
                            {
                                if (await AskAsync(
                                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                            .GetText(
                                                Decode(
                                                    "9\u0014ààüòßÑØÒÙ©¥ª¸©¬\u008E\u009E\u0089dz!^xEOAl0",
                                                    "Ùí\u00BD«\u0088Ì¼×½\u008A°¨¾½Ì±µáë:½ß¬ÆÏ©¨¸\u009F\u009F@S[DMG\u000B"),
                                                0, false),
                                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                            .GetText(
                                                Decode(
                                                    "jAWU//\u0010,+\u0007\u000E\u001C\u0016ççäßûÉÜÖÈï\u008D½¤²\u0096¯\u009D\u008Eod`wyMEU",
                                                    "¼k^\u00A0"),
                                                0, false), localCopyOption,
                                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                            .GetText(
                                                Decode("QoU\\@X\u0013\u0007*<:\u0005\u000B",
                                                    " ¯æ¥´ÐãÀÂÔ:?21<"), 0,
                                                false)) == localCopyOption)
                                {
                                    _onFileReady
                                        .Invoke(
                                            request
                                                .__xxxxx__xxxxxxxxxxx__x_);

                                    return;
                                }
                            }
                            else
                            {
                                _ui.__xxx__x__x___xxxx_x_x_(
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                        .GetText(
                                            Decode("ÄïÏÇ½ÉÊñª­©¨­§ÿùøø\u008E¨\u0095öÕй\"*'\u00129",
                                                "/ï´P\u007FA\u0089uË6sVIUI^%.#)X\u001F\u0010\u0013\u0017\u0014èçåëõ"),
                                            0, false),
                                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                                        .GetText(
                                            Decode("Ofr~r@mGN +';8\n\u001F:\u001Cì÷ëç²àÅÄÔÛ\u0088¢\u00A0\u009F\u008D\u009E\u009E\u009B\u0091gi",
                                                " òÖ\u0018åû\u009CNx;Ä\u0086,&×"), 0,
                                            false));
                            }

                            return;
                        }

                        // The target's directory is created first, because File.Create fails when
                        // a directory in the path is missing. CreateDirectory does nothing when
                        // the directory already exists.
                        Directory.CreateDirectory(Path.GetDirectoryName(
                            request.__xxxxx__xxxxxxxxxxx__x_));

                        // Both streams are disposed before the timestamp is set, so the file is
                        // fully written and closed before its write time is changed.
                        using (var downloadStream = downloadResult._x___x__x_x_x_xx_xxxx_)
                        {
                            // File.Create truncates an existing file, so a stale local copy is
                            // replaced completely rather than partly overwritten.
                            using (Stream fileStream = File.Create(
                                request
                                    .__xxxxx__xxxxxxxxxxx__x_))
                            {
                                // Copies the whole download stream into the file asynchronously;
                                // the download stream is disposed after the copy by the outer
                                // using block.
                                await downloadStream.CopyToAsync(fileStream);
                            }
                        }

                        // After the copy, the finished file's path goes to the graphics manager
                        // and then to the Ixlerio helper, which also receives a null second
                        // argument.
                        _graphicsManager.__xxxx___x____x_x____x_.______xx_____x_xxx(
                            request.__xxxxx__xxxxxxxxxxx__x_);

                        Ixlerio._x_x_xx__x__x_xxxxx___._x_x_xx__xx_xxxxx_x_xxxx.__xx__xxxxxxxx__xxxxx._x___xx_x_xx_x_x_x_x_x__(
                            request
                                .__xxxxx__xxxxxxxxxxx__x_, null);

                        // Stamping the local file with the remote time means the next comparison
                        // sees equal times, so the same remote version is not downloaded again.
                        // For example, with a remote time of 10:00, a local write at 10:05 is
                        // reset to 10:00 and the strict later-than test fails.
                        File.SetLastWriteTimeUtc(
                            request
                                .__xxxxx__xxxxxxxxxxx__x_, remoteModified);
                    }
                }

                // Reached after a successful download, after a skipped download, and when no
                // server check was needed at all.
                _onFileReady.Invoke(request
                    .__xxxxx__xxxxxxxxxxx__x_);
            }
            catch (Exception ex)
            {
                // Logs a message built from the request's id field and the full exception text.
                Logger._____xx___xx_x_x_xx_x_x_(
                    WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(
                        Decode("X\\HWI4.!;|\u000C\u001A\u0014\u0016\u0016èê´ÚÖÝÑÔÖ¨©½®Á", "Öv\u0017¸\u0019") +
                        string.Format("{0}", request._x_xxxx____xx_x__xx_x___) + Decode("¬½", "") +
                        string.Format("{0}", ex), Array.Empty<object>()), 216);

                // A notification still on screen is switched to the same kind used on the failure
                // paths before the error dialog appears.
                if (notification != null)
                {
                    notification.____x_x__x_x_xx_x_xxx_x =
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x
                            .__xxx_xx_x__x___x__x;

                    _ui
                        ._xxx______xxx_____xxxxx_(notification);

                    notification = null;
                }

                // Error dialog with a title, a message and a single option. The file-ready
                // callback is not called on this path.
                _ui.__xxx__x__x___xxxx_x_x_(
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                        .GetText(
                            Decode(
                                "\u008A¡·µ\u008F\u008F°\u008Ctfm}qFDEpZ*=1)L!\u0015\u0016\u001AöÙã¸}\u008As¡¨¨~¨ú­´º³",
                                "8ÍlUÍND-\u0092m"), 0, false),
                    WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                        .GetText(
                            Decode("ùÅÑÆøÄÂ®¤mws¤¥tz¯¡´¼tæ_ÂôؾרØÆݶ\u00BC´",
                                "\u0001y'N'qó"), 0,
                            false),
                    new[]
                    {
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx
                            .GetText(
                                Decode("ºuszzr\rez", "öÓÕX90Y\u0089h@j"), 0,
                                false)
                    }
                );
            }
            finally
            {
                // On the success path the notification is still set here. It gets the same kind as
                // on the failure paths and is shown once more; every other path has already
                // cleared it.
                if (notification != null)
                {
                    notification.____x_x__x_x_xx_x_xxx_x =
                        WelreLio._xxxx__x__xxx_xx_xx_x_x_._x__x_xx___xx_xxx_xx__xx._x_xx_xxxxx_x_x__x_____x
                            .__xxx_xx_x__x___x__x;

                    _ui
                        ._xxx______xxx_____xxxxx_(notification);

                    notification = null;
                }
            }
        }

        /// <summary>
        /// Forms a seed by adding the first four key characters and truncating the sum to a char;
        /// any later characters are ignored. Each character is then XORed with (seed + 7 × index)
        /// mod 255, because % binds tighter than ^. With seed 100 and index 2 the mask is 114. The
        /// mask depends only on key and position, so applying Decode twice with the same key
        /// returns the input. The key needs at least four characters.
        /// </summary>
        private static string Decode(string encryptedString, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] output = encryptedString.ToCharArray();

            for (int i = 0; i < output.Length; i++)
                output[i] = (char)((output[i] ^ (seed + i * 7) % 255));

            return new string(output);
        }

        /// <summary>
        /// Shared by all instances and created once, when the class is first used; its name is
        /// produced by Decode.
        /// </summary>
        private static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger
            Logger = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x
                ._xx_x_x__xxx____x_x__.GetLogger(Decode(
                    "\u001E9=\u001D\u0014\u000C\u001D\u0015¬ÊüþûËØ\u009D÷®ª¦º¸¥\u009F\u0086\u0098b`bssPcWU0\"<",
                    "^X\u0096ü\u00ADÜjp\u0014"));

        /// <summary>
        /// Holds the three services shared by all instances, so callers only supply the per-server
        /// values.
        /// </summary>
        public sealed class _xxxx__xxx_xxx_x__xxxx_
        {
            private readonly
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx
                    _ui;

            private readonly _____xxxx_xxxx___x_x_x__ _syncManager;

            private readonly
                WelreLio.__xxxxx___xx____x__xx__.IGraphicsManager _graphicsManager;

            public _xxxx__xxx_xxx_x__xxxx_(
                WelreLio._xxxx__x__xxx_xx_xx_x_x_._xxx_xxx_x____x___x_x_xx ui,
                _____xxxx_xxxx___x_x_x__ syncManager,
                WelreLio.__xxxxx___xx____x__xx__.IGraphicsManager graphicsManager)
            {
                _ui = ui;
                _syncManager = syncManager;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call returns a new instance, which gets its own sync client for the given
            /// server; nothing is cached per server id.
            /// </summary>
            public ___x__xxxx_x__x__x___x _x___xx__xxxxxxxxxx_x_x(Guid serverId,
                Action<string> onFileReady, Action<string> onPathRequested)
            {
                return new ___x__xxxx_x__x__x___x(_ui, _syncManager,
                    _graphicsManager, serverId, onFileReady,
                    onPathRequested);
            }
        }
    }
}
