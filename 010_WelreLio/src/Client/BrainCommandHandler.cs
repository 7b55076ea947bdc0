/*
 * Turns host commands into actions for one session: opening a file, posting a notice operation for
 * the copy commands, and quitting. Opening a file runs asynchronously. It finds the session's
 * entry and asks the per-session file service for a remote time. It downloads the file when the
 * local copy is missing or older, then passes the path to the open callback. Progress operations
 * appear only when a service call outlasts a shared 500 ms delay, and each one OpenFileAsync posts
 * is marked finished before it returns. A nested Factory holds the shared dependencies and builds
 * one handler per session id.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Host = WelreLio.garvabex.__x_x_xx___x_x_xxx___xx_;
using Command = WelreLio.garvabex._x__xxx_xx_x__xxx_x_xx_;
using CommandKind =
      WelreLio.garvabex._x____x___x__x__xx_xx__.___xx__xxx_x_x_x___xxxxx;
using Operation = WelreLio.garvabex.____xx_x_x___xx___xx_;
using OperationState =
      WelreLio.garvabex.____xx_x_x___xx___xx_.___x_xx_x_x_xx__x___xx__;
using OperationKind = WelreLio.garvabex.__xx_x_____xx_x__xx__x;
using Texts = WelreLio.garvabex._xx__xxx_xx_______xx__xx;
using Helpers = WelreLio._x__x____xx___x__x_xx_x_.__xx______x__xxx_xx_;
using Logging = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using IGraphicsManager = WelreLio._x__x__xxx__xxxx_____xxx.IGraphicsManager;
using FileHelpers =
      Ixlerio._x_x_xxxx______xx___x__x._xx_xx_x__xxx_x__xx._x_xx_xx_x_xxx____x__;

namespace WelreLio.Client;

public sealed class BrainCommandHandler
{
    /// <summary>
    /// Obtained from the client logic for this handler's session id in the constructor, so every
    /// remote time query and download is scoped to that session.
    /// </summary>
    private readonly ______x_____x__x_x__xx_.____x_xxxxx__x___xx__x_ _fileService;
    private readonly Host _host;
    private readonly IClientLogic _clientLogic;
    private readonly IGraphicsManager _graphicsManager;
    private readonly Guid _sessionId;
    /// <summary>
    /// Receives the local file path once the file is ready, or when the user's dialog choice allows
    /// opening the existing local copy.
    /// </summary>
    private readonly Action<string> _openFile;
    /// <summary>
    /// Receives the command's own value when a Quit command arrives.
    /// </summary>
    private readonly Action<string> _quit;
    /// <summary>
    /// Built once at type initialisation, with its name passed through DecodeString like the other
    /// literal texts.
    /// </summary>
    private static readonly Logging.ILogger Log =
        Logging.___x__xx_x_____x__x_x.GetLogger (DecodeString ("ÀóÇëÂÖ×«â\u0090¶\u0088\u008D\u0081\u0082ÓHcqsMMnBI%(:4\u0005\t\u001A=\u0019ïúôê", ""));

    /// <summary>
    /// Private, so handlers are built only through Factory.Create, which supplies the
    /// session-specific arguments.
    /// </summary>
    private BrainCommandHandler (Host host,
                                 IClientLogic clientLogic,
                                 IGraphicsManager graphicsManager,
                                 Guid sessionId,
                                 Action<string> openFile,
                                 Action<string> quit)
    {
        _host = host;
        _clientLogic = clientLogic;
        _graphicsManager = graphicsManager;
        _sessionId = sessionId;
        _openFile = openFile;
        _quit = quit;
        _fileService = clientLogic.
                       _x_x____xx_xx__x__xx_xxx (sessionId);
    }

    /// <summary>
    /// Runs the host's dialog call on a thread-pool thread so the awaiting code is not blocked. It
    /// returns the label of the chosen button, which callers compare with the label they passed.
    /// </summary>
    private Task<string>
        ShowDialogAsync (string title,
                         string message,
                         params string[] buttons)
    {
        return Task.Run (() => _host.__x_x______xxx_xxx_xx_x_ (title, message, buttons));
    }
    
    /// <summary>
    /// Returns as soon as the command is dispatched. The file-open work is not awaited here, and
    /// kinds not listed in the switch fall through with no effect.
    /// </summary>
    public void
        Execute (Command command)
    {
        switch (command.____x_x__x_x_____xx_x__x)
        {
            case CommandKind.OpenFile:
                // Started without awaiting. The returned task is handed to
                // Helpers.EnableExceptionLogging rather than observed by the caller.
                Helpers.EnableExceptionLogging (OpenFileAsync (command));
                break;
            
            // Both copy kinds post the same Notice operation of kind Upgrade, built from the same
            // text. Nothing is copied here.
            case CommandKind
                .CopyMutableStuff:
            case CommandKind
                .CopyImportantStuff:
                _host.___xxxxx________x_x___x (
                    Operation.__x___xxx_x_x______x___ (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("\u0086·ª\u0093\u0086\u0089\u0090ÒAsf|RIOY}7>0;7\u000B\u0008\u001A\u000FÁåùôõÀÈ", "ièÁ·³!"),
                                         0,
                                         false),
                    OperationState.Notice,
                    OperationKind.Upgrade));
                break;
            
            // Posts a Notice operation of kind Upgrade, like the two kinds above, but built from
            // its own text.
            case CommandKind
                .CopyEverything:
                _host.___xxxxx________x_x___x (
                    Operation.__x___xxx_x_x______x___ (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("", ""),
                                         0,
                                         false),
                    OperationState.Notice,
                    OperationKind.Upgrade));
                break;
            
            case CommandKind.Quit:
                _quit (command.___x__x_x__xx__x_x___x);
                break;
            
            // Accepted but deliberately ignored by this handler.
            case CommandKind.IncrementStep:
            case CommandKind.DecrementStep:
            case CommandKind.SelectAll:
                break;
        }
    }

    /// <summary>
    /// XORs each character with a mask built from the key, so applying it twice with the same key
    /// restores the input. It reads the first four characters of key.
    /// </summary>
    private static string DecodeString (string text,
                                        string key)
    {
        // The four characters are added as integers and cast to char, so the sum wraps modulo
        // 65536.
        var seed = (char) (key [0] +
                           key [1] +
                           key [2] +
                           key [3]);

        var chars = text.ToCharArray ();

        // The mask for position i is (seed + 7i) % 255. For example, with seed 300 the mask at i =
        // 2 is (300 + 14) % 255 = 59, so only the low eight bits of a character can change.
        for (var i = 0; i < chars.Length; i++)
            chars [i] = (char) (chars [i] ^
                                ((seed + (i * 7)) % 255));

        return new (chars);
    }

    /// <summary>
    /// Any exception, including a failed service call, is caught below. It is logged and reported
    /// to the user with a message instead of escaping to the caller.
    /// </summary>
    private async Task OpenFileAsync (Command command)
    {
        // Computed once, so the same label is passed as a dialog button and compared with the
        // dialog's result.
        var cancelText = Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("9÷ýäøð\u008BãÃß¯", ""),
                                                         0,
                                                         false);

        // Stays null unless a service call is slow. Every branch that finishes it also resets it,
        // so the finally block reports it at most once.
        var operation = (Operation) null;
        try
        {
            var fileInfo = new FileInfo (command._x__xx__xxxxxxxx_xx___);

            // Single throws when no entry, or more than one, matches both the brain id and this
            // session. That sends control to the catch block.
            var entry = _clientLogic._x_xx__x_x___xx_x_xxx_xx.Single (e => e.__xx_x__xxx_x___x_x_xx_x == command._x___xx__x_x__x_____x_.BrainId &&
                                                                           e._xx__xx__x_xxxx___xxx__ == _sessionId);

            // When the local file exists and the command's creation time is not earlier than the
            // entry's time, no remote check is made and the file opens directly.
            if (!fileInfo.Exists || command._x___xx__x_x__x_____x_.CreationDateTime < entry.___xx_xxx____xx__xxxxxxx)
            {
                // Created once and shared by both waits below. The download wait therefore gets
                // only what remains of the 500 ms, and a Running operation is shown at once if
                // that time has already passed.
                var delay = Task.Delay (500);
                var modifiedTask = _fileService._x____x_xx_x_x_xxx___x (command._x___xx__x_x__x_____x_.BrainId,
                                                                         command._____xxx_xxx___xxxxx__);

                // The Running operation is posted only if the remote time query takes longer than
                // the delay. Otherwise no progress is shown.
                if (await Task.WhenAny (modifiedTask, delay) != modifiedTask)
                {
                    operation = Operation
                                .__x___xxx_x_x______x___ (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("&\u001D\u001BéëëÔè×ËÒÐÒ££\u00A0\u0093\u0087\u0085\u0080\u0092\u008C(N|~ABYYY\u0003#!\u0016\0\u001C\n\u0005\tÒîàêÉÈÀ", "È2§È\u0013"), 0, false),
                                                          OperationState.Running,
                                                          OperationKind.Info);

                    _host.___xxxxx________x_x___x (operation);
                }

                var modified = await modifiedTask;

                // When this check is true, the method ends without downloading. If a local copy
                // exists, the user picks from a dialog, and only the button labelled with
                // cancelText opens that copy.
                if (modified._xxxx__x_x___xx______xx_ ())
                {
                    if (operation != null)
                    {
                        operation.___xxxxx____x_x_xx___x__ = OperationState.Finished;
                        _host.___xxxxx________x_x___x (operation);
                        operation = null;
                    }

                    if (fileInfo.Exists)
                    {
                        if (await ShowDialogAsync (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("", "\u000C;÷pwÕ\u0098"), 0, false),
                                                   Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("", "ÉçV\u00A0ÑaØ"), 0, false),
                                                   cancelText,
                                                   Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("", "è6O/\u0088ª\u009CR4Èâ"), 0, false))
                                                   == cancelText)
                        {
                            _openFile.Invoke (command._x__xx__xxxxxxxx_xx___);

                            return;
                        }
                    }
                    else
                    {
                        // With no local file there is nothing to fall back to, so the host is only
                        // given a title and a message, and nothing is opened.
                        _host.__x_xxxxx___xx__xxx__x__ (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("9\u0014ààüòßÑØÒÙ©¥ª¸©¬\u008E\u009E\u0089dz!^xEOAl0", "³\">`ÝÇräÔkù{|½p"), 0, false),
                                                        Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("\u0006=;\t\u000B\u000B4\u0008÷ëòðòÃÃÀó§¥\u00A0²¬Ë¯\u009C\u008Fnm^xjaCDT-'.2", ""), 0, false));
                    }

                    return;
                }

                // The remote time also becomes the local file's last-write time after a download,
                // so a later call finds the times equal and skips downloading.
                var modifiedUtc = modified.Item;

                // Both times pass through the same Helpers function before comparison. The
                // download runs only if the local file is missing or the remote time is later.
                if (!fileInfo.Exists ||
                    Helpers.__x_x__xx__x_x__xx_xxx_ (modifiedUtc) >
                    Helpers.__x_x__xx__x_x__xx_xxx_ (fileInfo.LastWriteTimeUtc))
                {
                    var downloadTask = _fileService.___x__x_xx__xxxx_x____x (command._x___xx__x_x__x_____x_.BrainId,
                                                                             command._____xxx_xxx___xxxxx__);

                    if (await Task.WhenAny (downloadTask, delay) != downloadTask)
                    {
                        // The operation is created here, with empty text, only when the first call
                        // finished within the delay and so no operation exists yet.
                        if (operation == null)
                        {
                            operation = Operation
                                        .__x___xxx_x_x______x___ ("",
                                                                  OperationState.Running,
                                                                  OperationKind.Info);
                        }

                        // An existing operation is reused and only its text changes, so the host
                        // updates one entry instead of showing two.
                        operation.____xxx__xxx_____xx_x_x_ = Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("By\u007FMGWx43/64\u000E\u000F\u001F\u000C7ãáäþÐ\u0087ôØÉ«\u00A0¼»\u0085\u0081\u0081\u0091±dxviU~JDN-$<", "_o\u0003=ø"), 0, false);

                        _host.___xxxxx________x_x___x (operation);
                    }

                    var download = await downloadTask;

                    // Same handling as after the time query: finish any operation, then either
                    // offer the dialog over the existing local copy or show a message.
                    if (download._xxxx__x_x___xx______xx_ ())
                    {
                        if (operation != null)
                        {
                            operation.___xxxxx____x_x_xx___x__ = OperationState.Finished;
                            _host.___xxxxx________x_x___x (operation);
                            operation = null;
                        }

                        if (fileInfo.Exists)
                        {
                            if (await ShowDialogAsync (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("", ""), 0, false),
                                                       Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("v-+9;;$\u0018\u0007\u001BâàâóóÐã×Õ°¢¼û\u0099\u0091\u0098\u009E\u008ADhy{pLKUQQ!", "\n\u0093ÂÚ\u0097=á"), 0, false),
                                                       cancelText,
                                                       Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("GygnNF\u0001u\\*(75", ""), 0, false))
                                                       == cancelText)
                            {
                                _openFile.Invoke (command._x__xx__xxxxxxxx_xx___);

                                return;
                            }
                        }
                        else
                        {
                            _host.__x_xxxxx___xx__xxx__x__ (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("©\u0084\u0090\u0090mmNbiEHZT%):\u001D9\u000F\u001A\u0014\nQÎèõÿÑüÀ", ""), 0, false),
                                                            Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("jAWU//\u0010,+\u0007\u000E\u001C\u0016ççäßûÉÜÖÈï\u008B\u00A0£±\u0080¥\u009D\u008DEgxxqKJV", "»¯\u00829oñ<\u001C<T\u009F$¯º"), 0, false));
                        }

                        return;
                    }

                    // Creates any missing parent folders before File.Create, which would fail if
                    // the directory did not exist.
                    Directory.CreateDirectory (Path.GetDirectoryName (command._x__xx__xxxxxxxx_xx___)!);

                    // The outer using disposes the download's stream, and the inner one disposes
                    // the target file. File.Create truncates an existing file, so the old content
                    // is fully replaced.
                    using (download._xxxxxxx_xx_xxxxx_x____x)
                    {
                        using (Stream target = File.Create (command._x__xx__xxxxxxxx_xx___))
                        {
                            await download._xxxxxxx_xx_xxxxx_x____x.CopyToAsync (target);
                        }
                    }

                    _graphicsManager.__x____x_x__xxx___x____x.
                                     ___x_x__x_xx_x__x__x_xx_ (command._x__xx__xxxxxxxx_xx___);

                    FileHelpers._x_____xx_x_____xxxx____ (command._x__xx__xxxxxxxx_xx___, (string) null);

                    // Set after the stream is written and closed, because writing the file updates
                    // its last-write time.
                    File.SetLastWriteTimeUtc (command._x__xx__xxxxxxxx_xx___,
                                              modifiedUtc);
                }
            }

            // Reached when no download was needed or after a download succeeded. Any operation
            // still set is finished by the finally block.
            _openFile.Invoke (command._x__xx__xxxxxxxx_xx___);
        }

#pragma warning disable RCS1075
        catch (Exception bbi)
#pragma warning restore RCS1075
        {
            // Logs the command's value and the exception text before the user is told.
            Log.__xxx__xx_x____xx__x_xx (Logging._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x (DecodeString ("âÖÖÙ³¾¸·±Æ\u0082\u0084\u009Emc\u007F\u007F?gY@Z!!=20\u0011L", "") +
                                                                                                    $"{command._____xxx_xxx___xxxxx__}" +
                                                                                                    DecodeString ("xi", "<\u0093\u0089èµ¤$.") +
                                                                                                    $"{bbi}"),
                                         226);

            // Finished here and cleared so the finally block does not report the same operation a
            // second time.
            if (operation != null)
            {
                operation.___xxxxx____x_x_xx___x__ = OperationState.Finished;
                _host.___xxxxx________x_x___x (operation);
                operation = null;
            }

            _host.__x_xxxxx___xx__xxx__x__ (Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("", "\u0011LÒ,9Q9H"), 0, false),
                                            Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("s*.:6\u0004)\u001B\u0002\u001CçãÿüÎÓæÐÐ³¯£ö\u008A\u0088\u0088\u008C\u008Bfie}{c_FT0", ""), 0, false),
                                            Texts._x_x_x_xx_xxxxx__x__x__x (DecodeString ("\u0001?%,0\u0008C;0", "ó\u0014Kïâ7"), 0, false));
        }
        finally
        {
            // Covers the successful download path, which leaves the operation set when the file is
            // opened.
            if (operation != null)
            {
                operation.___xxxxx____x_x_xx___x__ = OperationState.Finished;
                _host.___xxxxx________x_x___x (operation);
                operation = null;
            }
        }
    }
    
    /// <summary>
    /// Keeps the dependencies shared by all sessions, so callers supply only the per-session values
    /// when creating a handler.
    /// </summary>
    public sealed class Factory
    {
        private readonly Host _host;
        private readonly IClientLogic _clientLogic;
        private readonly IGraphicsManager _graphicsManager;
        
        public Factory (
            Host host,
            IClientLogic clientLogic,
            IGraphicsManager graphicsManager)
        {
            _host = host;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
        }

        /// <summary>
        /// Each call returns a new handler, and its constructor requests a file service for the
        /// given session id.
        /// </summary>
        public BrainCommandHandler Create (
            Guid sessionId,
            Action<string> openFile,
            Action<string> quit)
        {
            return new (_host,
                        _clientLogic,
                        _graphicsManager,
                        sessionId,
                        openFile,
                        quit);
        }
    }
}
