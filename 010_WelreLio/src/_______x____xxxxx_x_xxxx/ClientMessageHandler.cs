/*
 * Routes incoming client messages by type. Most types either map to a fixed notice sent over the
 * connection, are forwarded to a text callback, or are ignored. The DownloadFile type starts an
 * asynchronous flow that checks the remote file's timestamp through a per-client file service and
 * downloads the file only when the local copy is missing or older. It then reports the local path
 * through the file callback. During that flow, one progress dialog object is created, updated and
 * closed through repeated sends on the same connection, and the finally block closes it if it is
 * still open.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._______x____xxxxx_x_xxxx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx;
using WelreLio.__xxx_xxxxx_xxxx__xxx_;
using WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx;
using Ixlerio._x__x__x_x_xx_x_xxxx___;

namespace WelreLio._______x____xxxxx_x_xxxx
{
    /// <summary>
    /// Instances can only be built through the nested Factory, because the constructor is private.
    /// </summary>
    public sealed class ClientMessageHandler
    {
        /// <summary>
        /// The logger name is produced at type initialization by Decode, so any exception thrown
        /// there surfaces when the type is first used.
        /// </summary>
        private static readonly ILogger Log = _xx_x_xxxxxxxx__x__x.GetLogger(Decode("\u0087²\u0084ª\u009D\u0097\u0094k\"PvHMAB\u0013\t$00\u000C\u0002/\u0001\u0008âéùõúÈÙüÞ®¹µ¥", ""));
        
        /// <summary>
        /// Holds the dependencies shared by all clients, so each handler needs only its per-client
        /// id and callbacks.
        /// </summary>
        public sealed class Factory
        {
            private readonly __x_x____x_x_xxxxx__x_x _connection;
            private readonly IClientLogic _clientLogic;
            private readonly IGraphicsManager _graphicsManager;

            public Factory(__x_x____x_x_xxxxx__x_x connection, IClientLogic clientLogic, IGraphicsManager graphicsManager)
            {
                _connection = connection;
                _clientLogic = clientLogic;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call builds a new handler, and with it a new file service for the given client
            /// id.
            /// </summary>
            public ClientMessageHandler Create(Guid clientId, Action<string> onFileAvailable, Action<string> onText)
            {
                return new ClientMessageHandler(_connection, _clientLogic, _graphicsManager, clientId, onFileAvailable, onText);
            }
        }

        private readonly _x___x__x__xxxx__x___x._x_xxxxx_x__xxxx__x____ _fileService;
        private readonly __x_x____x_x_xxxxx__x_x _connection;
        private readonly IClientLogic _clientLogic;
        private readonly IGraphicsManager _graphicsManager;
        private readonly Guid _clientId;
        private readonly Action<string> _onFileAvailable;
        private readonly Action<string> _onText;

        /// <summary>
        /// The constructor keeps references to the arguments and stores the callbacks without null
        /// checks, so a null callback fails only when it is invoked.
        /// </summary>
        private ClientMessageHandler(__x_x____x_x_xxxxx__x_x connection, IClientLogic clientLogic, IGraphicsManager graphicsManager, Guid clientId, Action<string> onFileAvailable, Action<string> onText)
        {
            _connection = connection;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
            _clientId = clientId;
            _onFileAvailable = onFileAvailable;
            _onText = onText;
            // The file service is resolved once per client id here and reused by every download
            // this handler performs.
            _fileService = clientLogic.__x__x___x___x_x_x(clientId);
        }

        /// <summary>
        /// Moves the connection's synchronous prompt call onto the thread pool so the download flow
        /// can await it. The task's result is the option string the prompt returns, and callers
        /// compare it with the option they passed in.
        /// </summary>
        private Task<string> AskAsync(string title, string text, params string[] options)
        {
            return Task.Run(() =>
            {
                return _connection.__xxx__x__xxxxxxx______x(title, text, options);
            });
        }

        /// <summary>
        /// The type check is synchronous. Only DownloadFile does work after this method returns.
        /// </summary>
        public void HandleMessage(_x_______xxx____x_xxxx message)
        {
            switch (message._xx____xxx_xx_xx_xxx_xx)
            {
                default:
                    break;
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.DownloadFile:
                    // The download task is not awaited, so HandleMessage returns at once and the
                    // task is handed to EnableExceptionLogging.
                    _xx_x_xx_xx_______xxx.EnableExceptionLogging(DownloadFileAsync(message));
                    break;
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.OpenFile:
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.OpenFileWith:
                    // OpenFile and OpenFileWith share one fixed Notice with no progress, and the
                    // message content is not used.
                    _connection.__xx_x___x_x_xxxxxx_x__x(_xxxx______xxxxxx_x.__x__x_xx_xxxxxxxx_x____(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("Mb}f}DO\u001F}G2(&5\u0003\u00051\u0003\näïû÷ÄÆÛõÑ\u00AD¨¹¼\u0084", "SÎäøDñ^~Í5\u0098ò"), 0, false), _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Notice, _x___xx_x_x_x_x___x_xxx.None));
                    break;
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.ShowFolder:
                    _connection.__xx_x___x_x_xxxxxx_x__x(_xxxx______xxxxxx_x.__x__x_xx_xxxxxxxx_x____(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("8\u0019ðùðÿú\u0088äÚÏ§»¾¶²¡\u0085\u0081\u009Fa}\u007FegdXG[\" \"33\u0010(\u001E\u0010ãìëñ", "\nû\u0018W@\u009AÂ"), 0, false), _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Notice, _x___xx_x_x_x_x___x_xxx.None));
                    break;
                // Only StatusText reads the message's text field, which is passed unchanged to the
                // text callback.
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.StatusText:
                    _onText(message.___x_____x_xx____x__x);
                    break;
                // These connection lifecycle types fall through to break, the same as unknown
                // types under default.
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Connected:
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.Disconnected:
                case __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.KeepAlive:
                    break;
            }
        }

        /// <summary>
        /// Ends in one of four ways: it calls the file callback, returns after a prompt or notice,
        /// or logs and reports an error in the catch block. Every exit runs the finally block.
        /// </summary>
        private async Task DownloadFileAsync(_x_______xxx____x_xxxx message)
        {
            // The same string object is passed as an option to each prompt. The prompt's return
            // value is compared against it to detect the use-local choice.
            string useLocalOption = _xxx__x__x__x_x_xx_x_x__.GetText(string.Empty, 0, false);
            _xxxx______xxxxxx_x clientWithRequests = null;
            try
            {
                var steamGridImageFile = new FileInfo(message.___x__x_xx___x_xxxx_x_xx);
                // Single throws when no brain, or more than one, matches both the message's
                // BrainId and this client id, and the catch block handles that.
                var cluster = _clientLogic.____x_xxxxx__x_x_x_xxxxx.Single(brain => brain._xxx_x_____x_xxxxxx == ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)message.__x___x__x_xx____xxxx).BrainId && brain._x______xx_____x___x___ == _clientId);

                // When the local file exists and the message's CreationDateTime is not earlier
                // than the matched brain's value, the whole check is skipped and the existing path
                // is reported at once.
                if (!steamGridImageFile.Exists || ((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)message.__x___x__x_xx____xxxx).CreationDateTime < cluster.__xxxx__x_x__x__x__xxx__)
                {
                    // One 500 ms delay is shared by both waits below. Example: if the first query
                    // takes 300 ms, no dialog is shown, and the second query has only about 200 ms
                    // left before the dialog appears.
                    var delayTask = Task.Delay(500);
                    var hasModScenarioTask = _fileService.__xx__x_xx__x___x_x_xxx(((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)message.__x___x__x_xx____xxxx).BrainId, message.__x__xxx_xxxxxxx_x__xx_x);

                    // The progress dialog is shown only when the query is still running after the
                    // delay, so quick responses show no dialog.
                    if (await Task.WhenAny(hasModScenarioTask, delayTask) != hasModScenarioTask)
                    {
                        clientWithRequests = _xxxx______xxxxxx_x.__x__x_xx_xxxxxxxx_x____(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u0001<8\u0008\u0004\n7\tðêññÍÂÀÁô¦¦¡½\u00ADÈ®\u009C\u009E`axvx`BFw#=5$*3\t\u0001\tèçá", "Ø±\u0016«M}°"), 0, false), _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Show, _x___xx_x_x_x_x___x_xxx.Progress);
                        _connection.__xx_x___x_x_xxxxxx_x__x(clientWithRequests);
                    }

                    var hasModScenarioResult = await hasModScenarioTask;

                    // When this check returns true, the flow stops here. It closes any dialog,
                    // then either offers the local copy or sends a message, and it never
                    // downloads.
                    if (hasModScenarioResult.__x_xx_x___xxx_xxx_xxxx())
                    {
                        if (clientWithRequests != null)
                        {
                            clientWithRequests._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Close;
                            _connection.__xx_x___x_x_xxxxxx_x__x(clientWithRequests);
                            clientWithRequests = null;
                        }

                        if (steamGridImageFile.Exists)
                        {
                            // Only the use-local answer reports the existing file. Any other
                            // answer falls through to the return below, and the callback is not
                            // called.
                            if (await AskAsync(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("9\u0014ààüòßÑØÒÙ©¥ª¸©¬\u008E\u009E\u0089dz!^xEOAl0", ""), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode(",\u0007\r\u001F\u0011áÊæíÁÄÆØÙ\u00AD¾\u0099½³\u0096\u0088\u0086ÕFxcwmeEQX) >0", ""), 0, false), useLocalOption, _xxx__x__x__x_x_xx_x_x__.GetText(Decode("+\u0005\u0003\nêâ½ÙÀÆÌÓÑ", "\u009A\u0008¤\"3À"), 0, false)) == useLocalOption)
                            {
                                _onFileAvailable(message.___x__x_xx___x_xxxx_x_xx);
                                return;
                            }
                        }
                        else
                        {
                            _connection.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("^uCACS|0?3:\u0008\n\u000B\u001B\u0008ËïýèúÔ\u0083üÞ£\u00AD£\u0082®", "cß\u0092="), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode(":\u0011çåÿÿàÜÛ×Þ¬¦··\u0094¯\u008B\u0099\u008Cay<ZORBQr,>\u00157(\u0008\u0001\u001B\u001Aæ", "\u0080\u0090íxFÏ"), 0, false));
                        }
                        return;
                    }

                    // Item holds the remote last-write time. It is compared with the local file's
                    // time and later stamped onto the downloaded file.
                    var lastWriteFileTime = hasModScenarioResult.Item;

                    // Both times go through the same conversion before comparing, so a download
                    // happens only when the local file is missing or the converted remote time is
                    // later.
                    if (!steamGridImageFile.Exists || _xx_x_xx_xx_______xxx._x_x__xxx_xxxx_x____xxxx(lastWriteFileTime) > _xx_x_xx_xx_______xxx._x_x__xxx_xxxx_x____xxxx(steamGridImageFile.LastWriteTimeUtc))
                    {
                        var clientDataStreamTask = _fileService.__x___xx_____x_x_x_____(((__x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___)message.__x___x__x_xx____xxxx).BrainId, message.__x__xxx_xxxxxxx_x__xx_x);

                        // When the first wait already showed a dialog, the same object is updated
                        // and resent, not replaced. Otherwise a dialog with an empty title is
                        // created.
                        if (await Task.WhenAny(clientDataStreamTask, delayTask) != clientDataStreamTask)
                        {
                            if (clientWithRequests == null)
                            {
                                clientWithRequests = _xxxx______xxxxxx_x.__x__x_xx_xxxxxxxx_x____("", _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Show, _x___xx_x_x_x_x___x_xxx.Progress);
                            }

                            clientWithRequests.__xx___xxx__xxx_xx_x_x_ = _xxx__x__x__x_x_xx_x_x__.GetText(string.Empty, 0, false);
                            _connection.__xx_x___x_x_xxxxxx_x__x(clientWithRequests);
                        }

                        var clientData = await clientDataStreamTask;

                        // The same check as for the timestamp result applies to the stream result:
                        // close the dialog, offer the local copy if one exists, and return without
                        // writing.
                        if (clientData.__x_xx_x___xxx_xxx_xxxx())
                        {
                            if (clientWithRequests != null)
                            {
                                clientWithRequests._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Close;
                                _connection.__xx_x___x_x_xxxxxx_x__x(clientWithRequests);
                                clientWithRequests = null;
                            }

                            if (steamGridImageFile.Exists)
                            {
                                if (await AskAsync(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("·mky{{dXG[\" \"33\u0010#\u0017\u0015ðâü»ÔÆËÕËê¶", "\u0017Áð1ð"), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode("ùÔ\u00A0\u00A0¼²\u009F\u0091\u0098\u0092\u0099jduyjmI_J$:a\u0013/\u0016\u0004\0=ïðàùóÂÎØÖØ", ""), 0, false), useLocalOption, _xxx__x__x__x_x_xx_x_x__.GetText(Decode("ThP_]Wn\u0004/;?\u0006\u0006", " âo£³+«"), 0, false)) == useLocalOption)
                                {
                                    _onFileAvailable(message.___x__x_xx___x_xxxx_x_xx);
                                    return;
                                }
                            }
                            else
                            {
                                _connection.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "C\u0084×\u0005ºgV"), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode("ùÔ\u00A0\u00A0¼²\u009F\u0091\u0098\u0092\u0099jduyjmI_J$:a\u00152\u0011\u0007\u00167ïóÊúëÍÆÞÙÛ", "vðF\u0007ûS|£b¦"), 0, false));
                            }

                            return;
                        }

                        // Creates the parent folder first, because File.Create fails when the
                        // folder is missing.
                        Directory.CreateDirectory(Path.GetDirectoryName(message.___x__x_xx___x_xxxx_x_xx));

                        // Both the source stream and the created file are disposed when the copy
                        // finishes or throws. File.Create truncates any existing local copy.
                        using (var data = clientData._x_x__x_xxxxxx__x_x___xx)
                        using (Stream stream = System.IO.File.Create(message.___x__x_xx___x_xxxx_x_xx))
                        {
                            await data.CopyToAsync(stream);
                        }

                        _graphicsManager.__xxx_x__xx_xxx_x____x__._x_x_xxx_xx_xx_x__xx_(message.___x__x_xx___x_xxxx_x_xx);
                        _xx_xxx_x_xxx_x_xxxx__x_.__xxxxxxxx____x_xxxxx__x._xxxxxxxx__x___xxxx_x__x(message.___x__x_xx___x_xxxx_x_xx, (string)null);
                        // Stamping the remote time onto the file makes the comparison above skip
                        // the download on the next request unless the remote file changes again.
                        System.IO.File.SetLastWriteTimeUtc(message.___x__x_xx___x_xxxx_x_xx, lastWriteFileTime);
                    }
                }

                // After a successful download the dialog is still open at this point, and the
                // finally block closes it.
                _onFileAvailable(message.___x__x_xx___x_xxxx_x_xx);
            }
            catch (Exception e)
            {
                // The log text joins decoded fragments with the message's identifier and the full
                // exception text.
                Log.__xx_xx_xxxxxx_x_____xxx(_xx_xxxx__x_xxx__x______.FormatMessage(string.Concat(Decode("nJZ%7:<3\rJ\u001E\u0008\u001Aèäúü\u0082èÄÃß¦¤¾¿\u008F\u009CÏ", "äTs~ÖÑC·¾³íµ\u0097o"), $"{message.__x__xxx_xxxxxxx_x__xx_x}", Decode("´µ", ".-ÝUå`3x²\u008B\u008Dú"), $"{e}"), Array.Empty<object>()), 216);

                // Closing here and nulling the field keeps the finally block from sending a second
                // Close.
                if (clientWithRequests != null)
                {
                    clientWithRequests._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Close;
                    _connection.__xx_x___x_x_xxxxxx_x__x(clientWithRequests);
                    clientWithRequests = null;
                }

                // The error is reported through a prompt with a single option, and its answer is
                // not used.
                _connection.___x_xx_x______xxx__xxx_(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("«\u0082\u0096\u0092ooPlkGN\\V''$\u001F;\t\u001C\u0016\u0008¯Àê÷ù×þÂ", "CeôI\u0099ûR\u001D\u0011Ó®ùAXsG"), 0, false), _xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u0088£±³\u008D\u008D®\u0082\u0089do{wDF[~X(;7+N2\0\u0010\u0004óïòìúÂèÆÉ\u00AD»", "ìÀ\n\u000Er"), 0, false), new string[]
                {
                    _xxx__x__x__x_x_xx_x_x__.GetText(Decode("=óùàôÌ\u0087ÿü", "5¸\u0019xUgå½àèoÁ"), 0, false)
                });
                return;
            }
            finally
            {
                // Covers exits that leave the dialog open, mainly the successful download path
                // above.
                if (clientWithRequests != null)
                {
                    clientWithRequests._x______x__xx_xx_x__xx_ = _xxxx______xxxxxx_x.__x_xxxx_xxx__x_x__x_xx_.Close;
                    _connection.__xx_x___x_x_xxxxxx_x__x(clientWithRequests);
                    clientWithRequests = null;
                }
            }
        }

        /// <summary>
        /// Applies a reversible XOR mask to each character. Calling it again with the same key
        /// returns the original text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The key needs at least four characters, otherwise indexing throws
            // IndexOutOfRangeException. The int sum is cast to char, which keeps only its low 16
            // bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The % is applied before ^, so each mask is ((seed + index * 7) % 255), a value
                // from 0 to 254. Only the low eight bits change. Example: for a seed of 266, index
                // 0 uses mask 11 and index 1 uses mask 18.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
