/*
 * Handles commands aimed at one server. A nested factory keeps the shared host, client logic and
 * graphics manager, and builds instances bound to a server id plus open-file and exit callbacks.
 * The command handler either posts a host notification, calls the exit callback, or starts an
 * asynchronous file fetch. That fetch compares the local copy with the server's modification time,
 * downloads the file when it is missing or older, and then hands the path to the open-file
 * callback. A progress notification appears only when a server call takes longer than 500 ms, and
 * each path through the fetch marks a shown notification finished.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx___x_xx___xx_x____;

namespace WelreLio.____xxxxx_x_x__x_x___;

public sealed class _xx__x_xxxxxx_____x_x {
    /// <summary>
    /// Factory that holds the dependencies shared by all instances, so callers supply only the
    /// per-server values when creating one.
    /// </summary>
    public sealed class __x___xxxxxxxxx_xxx___ {
        private readonly _x_xx_xxxx____xx___xx__x _host;

        private readonly IClientLogic _clientLogic;

        private readonly IGraphicsManager _graphicsManager;

        public __x___xxxxxxxxx_xxx___(
            _x_xx_xxxx____xx___xx__x host,
            IClientLogic clientLogic,
            IGraphicsManager graphicsManager) {
            _host = host;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
        }

        /// <summary>
        /// Each call builds a new instance, and that instance asks the client logic for its own
        /// server client.
        /// </summary>
        public _xx__x_xxxxxx_____x_x ____xxxx__x_x__x_xx_____(
            Guid serverId,
            Action<string> openFile,
            Action<string> exit) {
            return new _xx__x_xxxxxx_____x_x(
                _host,
                _clientLogic,
                _graphicsManager,
                serverId,
                openFile,
                exit);
        }
    }

    private readonly _x_xx_xxxx____xx___xx__x _host;

    private readonly IClientLogic _clientLogic;

    private readonly IGraphicsManager _graphicsManager;

    private readonly Guid _serverId;

    private readonly Action<string> _openFile;

    private readonly Action<string> _exit;

    /// <summary>
    /// Obtained once in the constructor for _serverId; both server calls in the fetch go through
    /// it.
    /// </summary>
    private readonly __x_x_x_x_xx_xxx_x____x_._xxx_x_x___xxx___xxxxxx _serverClient;

    private _xx__x_xxxxxx_____x_x(
        _x_xx_xxxx____xx___xx__x host,
        IClientLogic clientLogic,
        IGraphicsManager graphicsManager,
        Guid serverId,
        Action<string> openFile,
        Action<string> exit) {
        _host = host;
        _clientLogic = clientLogic;
        _graphicsManager = graphicsManager;
        _serverId = serverId;
        _openFile = openFile;
        _exit = exit;
        _serverClient = 
            clientLogic._x_xxxxx___xxxx_x_____(
                serverId);
    }

    /// <summary>
    /// Builds one key character from the sum of the first four key characters, then XORs each text
    /// character with that key plus seven times its index, modulo 255. Running the same key over
    /// the output gives back the input, because XOR with the same value cancels out.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var xorKey = (char)(key[0] + key[1] +
                            key[2] + key[3]);
        
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // Example: if xorKey were 100, the character at index 2 is XORed with (100 + 14) % 255
            // = 114.
            chars[i] = (char)(chars[i] ^ ((xorKey + (i * 7)) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// Runs the host's prompt on a thread-pool thread and returns its string result, which callers
    /// compare with the option texts they passed.
    /// </summary>
    private Task<string> AskAsync(string title, string message,
        params string[] options) {
        return Task.Run(() => {
            return _host.____x_xx_x_x_xx_x__x__x(
                title, message, options);
        });
    }

    /// <summary>
    /// Command kinds with no case here, and the three grouped at the end, are ignored.
    /// </summary>
    public void __x____x_x_xx_x_x_xx__x_(_xx_x__xxx_xx_xx_xxx__ command) {
        switch (command._xxxx_x_xx_xx___x_xxx) {
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.LogFile:
                // The fetch is not awaited; its task is handed to EnableExceptionLogging and the
                // handler returns at once.
                _xx_x_x__x___x_x_xxx__x_.EnableExceptionLogging(
                    DownloadFileAsync(command));
                break;
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.Server:
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.ThisBrainServer:
                // Both server kinds post the same one-off Information notification with no
                // progress indicator.
                _host.___x___xxx__x_x_x_x_xxx_(__xx_x_x_xx____x____xx.__xxx___xxx__x___x_xx__(
                    _xxxx_x_x__xx_x___x____.GetText(
                        Decode("", "½¯ë\nØ2£\u008B8\u0083qñ"), 0, false),
                        __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Information,
                        _xx_xx__xxx__xx____xxxx_.None));
                break;
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.ReloadFile:
                _host.___x___xxx__x_x_x_x_xxx_(__xx_x_x_xx____x____xx.__xxx___xxx__x___x_xx__(
                    _xxxx_x_x__xx_x___x____.GetText(
                        Decode("ÕúÕÞÕÜ§ç\u0099¹ª\u0080\u009E\u009D\u009BnMye{FX\\H8\t;\"<\u0007\u0003\u001F\u001CîóÍùõÀÁÔÜ", ""), 0, false),
                        __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Information,
                        _xx_xx__xxx__xx____xxxx_.None));
                break;
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.Exit:
                // Passes a value carried by the command straight to the exit callback.
                _exit.Invoke(command.___x_xxxx__xxx___x__xxx);
                break;
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.SendStartMessage:
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.OpenTransferWindow:
            case _xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x.OpenLogWindow:
                break;
        }
    }

    /// <summary>
    /// Ensures a local copy of the command's file is current, then opens it. Any exception,
    /// including a failed brain lookup, is logged and reported to the user, and the finally block
    /// closes any notification still shown.
    /// </summary>
    private async Task DownloadFileAsync(_xx_x__xxx_xx_xx_xxx__ command) {
        // Looked up once because the same text is both offered as a prompt option and compared
        // with the answer.
        var useLocalText = _xxxx_x_x__xx_x___x____.GetText(
            Decode("\t'-\u0014\u0008\0[3óïÿ", "½ÄOy³´5×°K."), 0, false);
        // Stays null until a slow server call makes a notification worth showing; later code uses
        // non-null to mean a notification is on screen.
        __xx_x_x_xx____x____xx notification = null;
        try {
            var fileInfo = new FileInfo(command._xx___x_x__xx__x_x_____x);
            // Single throws when no brain, or more than one, matches both the command's BrainId
            // and this server, which sends control to the catch block.
            var brain = _clientLogic
                .___xx___x_x_____x___x_x_
                .Single(brainInfo =>
                    brainInfo._xxx_xx_x_xxxx__x____xx ==
                    ((_xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)command._x__x_____x__x_xx_xx__).BrainId && (brainInfo
                        ._xxxxx______xxxxx______x ==
                     _serverId));
            // The server is queried only when there is no local file or the command's
            // CreationDateTime is earlier than the matching brain's value; otherwise the existing
            // file is opened as is.
            if (!fileInfo.Exists ||
                ((_xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)command._x__x_____x__x_xx_xx__).CreationDateTime <
                brain._xxx_x_x____x_x_xxxxx_) {
                // Started once and shared by both races below, so the download race gets only
                // whatever remains of the 500 ms.
                var delay = Task.Delay(500);
                var modifiedTask =
                    _serverClient.__xx_x______x_x_xxx__x__(
                        ((_xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)command._x__x_____x__x_xx_xx__).BrainId,
                        command._xxx_x_x___x_xx____x__x);
                var finished = await Task.WhenAny(modifiedTask, delay);
                // The delay won, so the call is slow: show a running notification with an
                // indeterminate indicator, then keep waiting for the real result.
                if (finished != modifiedTask) {
                    notification = __xx_x_x_xx____x____xx.__xxx___xxx__x___x_xx__(
                        _xxxx_x_x__xx_x___x____.GetText(
                            Decode("\u00029?\r\u0007\u00178ôóïöôÎÏßÌ÷£¡¤¾\u0090Ç³\u009F\u009Bef}uEo_Er$86)\u0015>\n\u0004\u000Eíäü", "h_Ô²\u0002mÙ'Ke`G]\u0095"), 0, false),
                        __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Running,
                        _xx_xx__xxx__xx____xxxx_.Indeterminate);
                    _host.___x___xxx__x_x_x_x_xxx_(notification);
                }

                var modifiedResult = await modifiedTask;
                // When this check on the result is true, its Item is not used. The shown
                // notification is finished, and the user can fall back to the local copy or sees a
                // message.
                if (((_x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<_x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxx_xx_x_x__xx_xx__x<DateTime>>)modifiedResult).___xxx_x____xxx_xxx__xx_()) {
                    if (notification is not null) {
                        notification.___x___xx__xx_x_x_x_x_x = __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Finished;
                        _host.___x___xxx__x_x_x_x_xxx_(notification);
                        notification = null;
                    }
                    if (fileInfo.Exists) {
                        // Opens the local file and stops only when the user picks the use-local
                        // option; any other answer ends the method without opening anything.
                        if (await AskAsync(_xxxx_x_x__xx_x___x____.GetText(
                                    Decode("ÐËÉÛÕ¥\u0086º¡½\u0080\u0082\u009C\u009DnsFppSOC\u0016w#,0(7\u0019", ""), 0, false),
                                _xxxx_x_x__xx_x___x____.GetText(
                                    Decode("\u0007>:6\n\u00085\u000FöèóÿóÀÂÇò¤¤¿³¯Ê®\u0080\u008BnzL~xG@[W'", "PkÈÅQAó§*\u0003"), 0, false),
                                useLocalText,
                                _xxxx_x_x__xx_x___x____.GetText(
                                    Decode("QoU\\@X\u0013\u0007*<:\u0005\u000B", "sÚMw3Â7\u0008"), 0, false)) ==
                            useLocalText) {
                            _openFile.Invoke(command._xx___x_x__xx__x_x_____x);
                            return;
                        }
                    }
                    else {
                        _host._xxx__xxxxxx_x___xxxx_(_xxxx_x_x__xx_x___x____.GetText(
                            Decode("\u0087¾º¶\u008A\u0088µ\u008FwkrprCC@s'% 2,K$\u0016\u001BåûÚæ", "zÉ\u001Ehì"), 0, false), _xxxx_x_x__xx_x___x____.GetText(
                            Decode("\u0083º¾\u008A\u0086\u0094¹tsovtNO_Lw#!$>\u0010G3\u0018\u000BéèÝõÕìÀÁÓ¨¤³½", "¡À¯¼õÛ$\u000EEç"), 0, false));
                    }

                    return;
                }

                var modified = modifiedResult.Item;
                // Both timestamps go through the same conversion before comparing. Example: equal
                // server and local times give false, so no download happens and the local file is
                // opened.
                var isNewer = !fileInfo.Exists
                          || _xx_x_x__x___x_x_xxx__x_._x_x__xx_x____xxx____xxx(modified) >
                          _xx_x_x__x___x_x_xxx__x_._x_x__xx_x____xxx____xxx(
                              fileInfo.LastWriteTimeUtc);
                if (isNewer) {
                    var downloadTask =
                        _serverClient._x_xx__xx_x_xxxx_xx____x(
                            ((_xx__x___x__xxx_xx_xxx_._xxx_____xxxx_xx_xx_____)command._x__x_____x__x_xx_xx__).BrainId,
                            command._xxx_x_x___x_xx____x__x);
                    var downloadFinished = await Task.WhenAny(downloadTask,
                        delay);
                    if (downloadFinished != downloadTask) {
                        // Reuses the notification from the first race when one is shown, so the
                        // user sees one entry whose text is replaced, not a second one.
                        notification ??= __xx_x_x_xx____x____xx.__xxx___xxx__x___x_xx__(
                            "", __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Running,
                            _xx_xx__xxx__xx____xxxx_.Indeterminate);
                        notification._x__x____xx_x__x_x_____x = _xxxx_x_x__xx_x___x____.GetText(
                            Decode("", "c¬\u000BÓ+\u001A´4v"), 0, false);
                        _host.___x___xxx__x_x_x_x_xxx_(notification);
                    }

                    var download = await downloadTask;
                    // Same check and fallback as for the modification time, applied to the
                    // download result.
                    if (((_x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xx__x__xx_xx__xxxxxx_<_x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_x_x__x__xx___x_xx___>)download).___xxx_x____xxx_xxx__xx_()) {
                        if (notification is not null) {
                            notification.___x___xx__xx_x_x_x_x_x = __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Finished;
                            _host.___x___xxx__x_x_x_x_xxx_(notification);
                            notification = null;
                        }
                        if (fileInfo.Exists) {
                            if (await AskAsync(_xxxx_x_x__xx_x___x____.GetText(
                                        Decode("×ÎÊÆÚØ\u0085¿¦¸\u0083\u008F\u0083\u0090\u0092pCwuPB\\\u001Bt&+5+\n\u0016", ""), 0, false),
                                    _xxxx_x_x__xx_x___x____.GetText(
                                        Decode("", ""), 0, false),
                                    useLocalText,
                                    _xxxx_x_x__xx_x___x____.GetText(
                                        Decode("", "03]\u0010ÉÊ\n6·^"), 0, false)) ==
                                useLocalText) {
                                _openFile.Invoke(command._xx___x_x__xx__x_x_____x);
                                return;
                            }
                        }
                        else {
                            _host._xxx__xxxxxx_x___xxxx_(_xxxx_x_x__xx_x___x____.GetText(
                                Decode("", "³Á¼u"), 0, false), _xxxx_x_x__xx_x___x____.GetText(
                                Decode("", "@ó\u0001§»\u0092"), 0, false));
                        }

                        return;
                    }

                    // Creates the target folder first because File.Create fails when the directory
                    // does not exist.
                    Directory.CreateDirectory(Path.GetDirectoryName(command._xx___x_x__xx__x_x_____x)!);
                    // The outer using disposes the downloaded stream after copying, and the inner
                    // one closes the new file before it is used further.
                    using (download.__x__xxxx____x_x_____xx_) {
                        using (var fileStream = File.Create(command._xx___x_x__xx__x_x_____x)) {
                            await download.__x__xxxx____x_x_____xx_.CopyToAsync(
                                fileStream);
                        }
                    }

                    _graphicsManager.___xx__x_____x_xxxx_x.____xx_xxxxxxxx___xx__xx(
                        command._xx___x_x__xx__x_x_____x);
                    Ixlerio.__x__x_xx__xx___x_x__xx.___x_x_xxx__xx__x__xxxx_._x__xx__xxx_xx_______x__.__x_xxxxxx_x_xxxx_xx__x_(
                        command._xx___x_x__xx__x_x_____x, (string)null);
                    // Stamping the file with the server's time makes the next fetch compare equal
                    // and skip the download until the server copy changes.
                    File.SetLastWriteTimeUtc(command._xx___x_x__xx__x_x_____x,
                        modified);
                }
            }

            // Reached when no query was needed, when the server copy was not newer, or after a
            // successful download.
            _openFile.Invoke(command._xx___x_x__xx__x_x_____x);
        }
        catch (Exception bbi) {
            // The message joins the command value and the full exception text.
            Logger.____xx____x____xx_______(
                __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                    Decode("", "") + $"{command._xxx_x_x___x_xx____x__x}" +
                    Decode("B_", ")c\u0008ãµOeÏ\u0015") + $"{bbi}"), 226);
            // Finished here so the notification is closed before the error message appears;
            // clearing it stops the finally block from posting it again.
            if (notification is not null) {
                notification.___x___xx__xx_x_x_x_x_x = __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Finished;
                _host.___x___xxx__x_x_x_x_xxx_(notification);
                notification = null;
            }

            _host
                ._xxx__xxxxxx_x___xxxx_(_xxxx_x_x__xx_x___x____.GetText(
                    Decode("¡\u009C\u0098keuVjQMPR,-!\"\u0015\u0001\u0007\u0002\u001Cò©ÆðýÇÙäÈ", ""), 0, false),
                    _xxxx_x_x__xx_x___x____.GetText(
                        Decode("êÁ×Õ¯¯\u0090¬«\u0087\u008E\u009C\u0096fdePzJ]QIl\u001C>2&\u0015\t\u0010\u000EäìÊäïËÙ", "°>ºýÆ¸`I"), 0, false),
                    _xxxx_x_x__xx_x___x____.GetText(
                        Decode("", "T\u0095ë\u00185î\t"), 0, false));
        }
        finally {
            // Covers paths that leave a notification open, such as a successful slow download or
            // an early return.
            if (notification is not null) {
                notification.___x___xx__xx_x_x_x_x_x = __xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Finished;
                _host.___x___xxx__x_x_x_x_xxx_(notification);
                notification = null;
            }
        }
    }

    /// <summary>
    /// Created once when the type initializes, with a name produced by Decode.
    /// </summary>
    private static readonly __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger =
        __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(
            Decode("JMIqH !!x\u001E\u0008\u0002\u0017\u0017ô©ÃúþÊÆÔùË²¬·³\u008F\u008C\u009E\u0083¶cad~P", "Çö\u0001^(\u00A0Öc"));
}
