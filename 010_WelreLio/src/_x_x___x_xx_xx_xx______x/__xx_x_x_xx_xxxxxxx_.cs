/*
 * Handles incoming client messages for one user and, for one message kind, makes sure a local copy
 * of a remote file is current before handing it to the open callback. The message handler
 * dispatches on the message kind: it shows timed notifications, forwards pending-upload paths, or
 * starts the download routine, whose task goes to the exception logger instead of being awaited.
 * The download routine first asks the per-user service for a server time. It downloads only when
 * the local file is missing or older, and shows a progress notification only if a remote call
 * outlasts a shared 500 ms delay. The nested factory class holds the shared dependencies and
 * builds one instance per user, since the constructor is private.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._x_x___x_xx_xx_xx______x;

public sealed class __xx_x_x_xx_xxxxxxx_
{
    private readonly _x___x_x___x_x__x_____xx._xx_x__xxxxxx_x_x__x____ _brainService;

    private readonly WelreLio.____xx__x__x__x__x._x_xx___x_x_xx__xx__x__ _userInterface;

    private readonly IClientLogic _clientLogic;

    private readonly WelreLio.__xx_xxxxx__x_____x__x_x.IGraphicsManager _graphicsManager;

    private readonly Guid _userId;

    private readonly Action<string> _openFile;

    private readonly Action<string> _notifyPendingUpload;

    private static readonly _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Logger = _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("ÉÌÎðË¡®\u00A0û\u009F\u008F\u0083\u0094\u0096t)Cz~JFTyK2,73\u000F\u000C\u001E\u00036ààãÿÓ", "\u001Eáuì*ýäû¼"));

    private __xx_x_x_xx_xxxxxxx_(WelreLio.____xx__x__x__x__x._x_xx___x_x_xx__xx__x__ userInterface, IClientLogic clientLogic, WelreLio.__xx_xxxxx__x_____x__x_x.IGraphicsManager graphicsManager, Guid userId, Action<string> openFile, Action<string> notifyPendingUpload)
    {
        this._userInterface = userInterface;
        this._clientLogic = clientLogic;
        this._graphicsManager = graphicsManager;
        this._userId = userId;
        this._openFile = openFile;
        this._notifyPendingUpload = notifyPendingUpload;

        // The service is resolved once per instance from the user id, so every remote call made by
        // this instance runs for that same user.
        _brainService = clientLogic._xxxx_x___xx_xx_x_x__x__(userId);
    }

    /// <summary>
    /// Task.Run moves the blocking dialog call onto the thread pool, so the awaiting download
    /// routine does not block while the user decides; the result is compared with button texts by
    /// the caller.
    /// </summary>
    private Task<string> AskAsync(string text, string title, params string[] buttons)
    {
        return Task.Run(() => _userInterface.__x_x_xxx_xxxx_xx___xx_x(text, title, buttons));
    }

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters truncated to a char; for a sum of 400 the masks are 145, 152, 159 for positions
    /// 0, 1, 2. Applying it twice with the same key gives back the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] +
                          key[3]);

        var chars = text.ToCharArray();

        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    public void _xx__xx_x_xx__x_x_x__x_(WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ message)
    {
        switch (message.___xx_x__xxxx__x_x_____x)
        {
            default:
                return;
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Log:
                // The download is not awaited here; the returned task is passed on so that
                // exceptions escaping it are logged rather than lost.
                _xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.EnableExceptionLogging(DownloadFileAsync(message));
                break;
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Optimal:
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Confirmed:
                _userInterface.___x__x__xxxx_xxxx___x_(_xx__xxx__x__x_x____x__x._x_____xx_xx_xxxxxxxx_xx(_x__x__x_xx_x__x_x.GetText(Decode(";\u0018÷øóþÅ\u0089ëÍÈ¦¸¿¹³§\u0099\u0080\u009A`b|}qRnXR!\"53", "Â]òcÜh\u0099m\u00A0Á"), 0, false), _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Timed, _xxxx_____x_x_x_xxxx_xxx.Information));
                break;
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.PermanentDeleteWithBackup:
                _userInterface.___x__x__xxxx_xxxx___x_(_xx__xxx__x__x_x____x__x._x_____xx_xx_xxxxxxxx_xx(_x__x__x_xx_x__x_x.GetText(Decode("ÿÜ³´¯²¹Í£\u009F\u008Ceu`tpgCC]\\2\"&\"#\u001D\u0004\u0016\u001DíáöôÕëÃßÞ¯®¶", "ÍÕÎÔ°Ú®W³±"), 0, false), _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Timed, _xxxx_____x_x_x_xxxx_xxx.Information));
                break;
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.NotifyPendingFileUpload:
                // Only forwards the value to the callback supplied at construction; nothing else
                // happens on this instance.
                _notifyPendingUpload(message._x_xx_xxxxx__xxxx_xx_xx_);
                break;
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.MissingServer:
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.ExitSelfContained:
            case WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.Update:
                // These kinds are accepted but ignored, the same as the default branch.
                break;
        }
    }

    private async Task DownloadFileAsync(WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ message)
    {
        // Used both as a dialog button text and as the value the dialog result is compared with,
        // so only that button leads to opening the existing file.
        var caption = _x__x__x_xx_x__x_x.GetText(Decode("YW]DXPk\u0003#?\u000F", "ÚYèý{l*\u001Fh\u0014×µ¸\u008Bµ"), 0, false);

        // Tracks the progress notification that is currently visible, if any; each path that
        // closes it also sets it to null so the finally block does not close it a second time.
        _xx__xxx__x__x_x____x__x? notification = null;

        try
        {
            var file = new FileInfo(message.__x____xxx___xxxxx_xx__x);

            // Single throws when no entry or more than one entry matches both ids; that exception
            // lands in the catch block below.
            var brain = _clientLogic._xxx_x_x__xxx___x_x__xx.Single(item =>
                item._xxx__x_xxx_____xx__xxx == message.__xxx_xxxxxx_x__x___xx_x.BrainId &&
                item._xx_x______xx_xxxx_xx == _userId);

            // An existing file whose message creation time is not earlier than the entry's time
            // skips all remote calls and goes straight to opening the file.
            if (!file.Exists || message.__xxx_xxxxxx_x__x___xx_x.CreationDateTime < brain.____x__x_x__________xx_)
            {
                // One delay is shared by both remote calls. If the first call takes 300 ms, the
                // download has only about 200 ms before its progress notification appears; if the
                // first call takes longer than 500 ms, the delay has already finished.
                var delay = Task.Delay(TimeSpan.FromMilliseconds(500));

                var modifiedTask = _brainService.__xx_x____x______xx_xxx_(
                    message.__xxx_xxxxxx_x__x___xx_x.BrainId, message._x_x__x__x_xx___xx_x_xx_);

                // The notification appears only when the first call has not finished by the time
                // the delay ends, so quick responses show no progress UI.
                if (modifiedTask != await Task.WhenAny(modifiedTask, delay))
                {
                    notification = _xx__xxx__x__x_x____x__x._x_____xx_xx_xxxxxxxx_xx(_x__x__x_xx_x__x_x.GetText(Decode("ÁüøÈÄÊ÷É°ª±±\u008D\u0082\u0080\u0081´agb|R\tm]Y !868 \u0002\u00067ãýõäêóÉÁÉ¨§¡", "Á¯«o~Ö·\u0008"), 0, false), _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Visible, _xxxx_____x_x_x_xxxx_xxx.Progress);
                    _userInterface.___x__x__xxxx_xxxx___x_(notification);
                }

                var modified = await modifiedTask;

                // On this branch the routine always returns. If a local copy exists, the user is
                // offered the button that opens it; otherwise an information message is shown and
                // nothing is opened.
                if (modified.___x___xx_x_x_xx_xxxxx__())
                {
                    if (notification != null)
                    {
                        notification.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Closed;

                        _userInterface.___x__x__xxxx_xxxx___x_(notification);
                        notification = null;
                    }

                    if (file.Exists)
                    {
                        if (await AskAsync(_x__x__x_xx_x__x_x.GetText(Decode(";\u0012æâþüáÓÚÔß«§´¶«®\u0088\u0098\u008Bfx?PzGIGn2", "awÛÁ©:"), 0, false),
                                _x__x__x_xx_x__x_x.GetText(Decode("", "\u00A0ì¡ÙþºC:\u000C"), 0, false),
                                caption,
                                _x__x__x_xx_x__x_x.GetText(Decode("{53::2M)\u0010\u0016\u001Cãá", "Ow\u0080ñ\u0089«"), 0, false)) ==
                            caption)
                        {
                            _openFile(message.__x____xxx___xxxxx_xx__x);

                            return;
                        }
                    }
                    else
                    {
                        _userInterface.__x__xxxxxxx_xxx_xx_x_xx(
                            _x__x__x_xx_x__x_x.GetText(Decode("", "B)òRgs"), 0, false),
                            _x__x__x_xx_x__x_x.GetText(Decode("F}{IKKtH7+202\u0003\u0003\03çåàòì\u008BïÜÏ\u00AD¬\u0081¹©\u00A0\u0084\u0085\u0097mgnr", "øccK\r)\u008Ay"), 0, false));
                    }

                    return;
                }

                var serverTime = modified.Item;

                // A missing file always needs a download; an existing one only when the converted
                // server time is greater than the converted local write time, so equal times skip
                // the download.
                var needsDownload = (file.Exists ? WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.___xx_x_______x_x_xxx__x(serverTime) > WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__.___xx_x_______x_x_xxx__x(file.LastWriteTimeUtc) : true);

                if (needsDownload)
                {
                    var downloadTask = _brainService.___xx_x____xx_x_x(
                        message.__xxx_xxxxxx_x__x___xx_x.BrainId, message._x_x__x__x_xx___xx_x_xx_);

                    if (downloadTask != await Task.WhenAny(downloadTask, delay))
                    {
                        // Reuses the notification shown for the first call when there is one, and
                        // only updates its text; otherwise it creates a new one.
                        notification ??= _xx__xxx__x__x_x____x__x._x_____xx_xx_xxxxxxxx_xx("", _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Visible, _xxxx_____x_x_x_xxxx_xxx.Progress);

                        notification.___xxxx_____xxx___x_x__ = _x__x__x_xx_x__x_x.GetText(Decode("", "2îJFÖa;"), 0, false);
                        _userInterface.___x__x__xxxx_xxxx___x_(notification);
                    }

                    var download = await downloadTask;

                    // Mirrors the failure handling of the first call: it offers the existing local
                    // copy or shows a message, then returns without writing anything.
                    if (download.___x___xx_x_x_xx_xxxxx__())
                    {
                        if (notification != null)
                        {
                            notification.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Closed;
                            _userInterface.___x__x__xxxx_xxxx___x_(notification);
                            notification = null;
                        }

                        if (file.Exists)
                        {
                            if (await AskAsync(_x__x__x_xx_x__x_x.GetText(Decode("4ïåçùùâÞÅÙÜ®\u00A0±µ\u0096¡\u0095\u009B\u008Ec\u007F:SGHTDk5", "»Ãv\u0083[÷Qî\r\u0087þ"), 0, false),
                                    _x__x__x_xx_x__x_x.GetText(Decode("", "3ÊJTûdYKl\u009Drðí#"), 0, false),
                                    caption,
                                    _x__x__x_xx_x__x_x.GetText(Decode("ÊúâéËÅ\u009Cú¡©\u00AD°°", "låuÀImÀ\"\u008D\u001EìîÙ"), 0, false)) ==
                                caption)
                            {
                                _openFile(message.__x____xxx___xxxxx_xx__x);

                                return;
                            }
                        }
                        else
                        {
                            _userInterface.__x__xxxxxxx_xxx_xx_x_xx(_x__x__x_xx_x__x_x.GetText(Decode("3êîúöÄéÛÂÜ§£¿¼\u008E\u0093¦\u0090\u0090tn`7hBOQO\u0016:", ""), 0, false),
                                _x__x__x_xx_x__x_x.GetText(
                                    Decode("_vBNBP}7>0;7\u000B\u0008\u001A\u000FÊìüçû×\u0082ðÕ´¤«\u0098²\u0090¯\u009D\u008Eod`wy", "ñH\u009E9É°?«å"), 0, false));
                        }

                        return;
                    }

                    // The parent folder must exist before File.Create, which does not create
                    // missing directories.
                    Directory.CreateDirectory(Path.GetDirectoryName(message.__x____xxx___xxxxx_xx__x)!);

                    // Disposes the downloaded stream after it has been copied, and the inner using
                    // closes the local file before the calls below touch the path.
                    using (download.____xxx_x___xxxx_xx__xx)
                    {
                        using var stream = File.Create(message.__x____xxx___xxxxx_xx__x);
                        await download.____xxx_x___xxxx_xx__xx.CopyToAsync(stream);
                    }

                    _graphicsManager._xx___x_x___xxxx___xx_xx.___xxx_x__xx__xx_x___x_x(message.__x____xxx___xxxxx_xx__x);
                    Ixlerio.____x_x_xxxxxx___x_x._x_xxxxxxxx_x_x___x__x._x_xx____xxxx_xx__x_x__._____x__x_xxxx___xx____x(message.__x____xxx___xxxxx_xx__x, null);
                    // Stamps the file with the server time instead of the moment it was written,
                    // so a later comparison with the same server time is not greater and does not
                    // download again.
                    File.SetLastWriteTimeUtc(message.__x____xxx___xxxxx_xx__x, serverTime);
                }
            }

            // Reached both by the skip path and after a successful download; failure branches
            // return earlier.
            _openFile(message.__x____xxx___xxxxx_xx__x);
        }
        catch (Exception exception)
        {
            // The log entry combines a message field with the full exception text.
            Logger._xxxx________x_x_xxxxxx_(_xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode(">úêõçêÌÃÝ\u009A®¸ª¸´\u008A\u008CÒ¸u|nuuIN\\M`", "") +
                                                              $"{message._x_x__x__x_xx___xx_x_xx_}" + Decode("ðñ", "i£ÖæU") + $"{exception}", Array.Empty<object>()), 217);

            // Closes progress UI before the error dialog so the two are not shown together.
            if (notification != null)
            {
                notification.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Closed;
                _userInterface.___x__x__xxxx_xxxx___x_(notification);
                notification = null;
            }

            _userInterface.__x__xxxxxxx_xxx_xx_x_xx(
                _x__x__x_xx_x__x_x.GetText(Decode("", ""), 0, false),
                _x__x__x_xx_x__x_x.GetText(Decode("r)/=7\u0007(\u0004\u0003\u001FæäþÿÏÜçÓÑ´®\u00A0÷µ\u0089\u008B\u008D\u008Cahf|Db\\GS1", "ap\u0095×¦\u0082¥u3Þ"), 0, false),
                new[] { _x__x__x_xx_x__x_x.GetText(Decode("", "ø\u008F´T]³c\u0084\u000CY"), 0, false) });
        }
        finally
        {
            // Covers exits that leave a notification open, for example a successful download
            // followed by opening the file; the catch block and failure branches have already set
            // the field to null.
            if (notification != null)
            {
                notification.___x_xx_xx___x_xx____x_ = _xx__xxx__x__x_x____x__x._x__x__xx_x_xx____x_xx_x.Closed;

                _userInterface.___x__x__xxxx_xxxx___x_(notification);
                notification = null;
            }
        }
    }

    /// <summary>
    /// Holds the dependencies shared by all users so callers supply only the per-user values;
    /// because the outer constructor is private, this is the way to create instances.
    /// </summary>
    public sealed class _xxxx_xx_xx___________
    {
        private readonly WelreLio.____xx__x__x__x__x._x_xx___x_x_xx__xx__x__ _userInterface;

        private readonly IClientLogic _clientLogic;

        private readonly WelreLio.__xx_xxxxx__x_____x__x_x.IGraphicsManager _graphicsManager;

        public _xxxx_xx_xx___________(WelreLio.____xx__x__x__x__x._x_xx___x_x_xx__xx__x__ userInterface, IClientLogic clientLogic, WelreLio.__xx_xxxxx__x_____x__x_x.IGraphicsManager graphicsManager)
        {
            _userInterface = userInterface;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
        }

        /// <summary>
        /// Each call builds a new instance, which also resolves a new per-user service in the
        /// constructor.
        /// </summary>
        public __xx_x_x_xx_xxxxxxx_ ______xxxxxx__x___x_x__x(Guid userId, Action<string> openFile, Action<string> notifyPendingUpload)
            => new(_userInterface, _clientLogic, _graphicsManager, userId, openFile, notifyPendingUpload);
    }
}
