/*
 * Turns server messages for one account into client actions, mainly opening a brain file and
 * refreshing it from the server when needed. Factory holds the shared UI, client logic and
 * graphics, and builds one handler per account with two callbacks: one opens a local file and one
 * shows notices. HandleMessage dispatches on message type, and the OpenBrain case starts
 * OpenBrainAsync. OpenBrainAsync checks the local copy, asks the account's brain service for the
 * remote modified time, downloads when the copy is missing or older, then passes the path to the
 * open callback. A single progress entry is shown while slow server calls run and is closed on
 * every exit path.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Brains.Services;
using WelreLio.Client.Brains.Storage;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.Graphics;
using WelreLio.Shared;
using WelreLio.Shared.Protocol;
using WelreLio.Shared.Results;

namespace WelreLio.Client.Brains
{
    public sealed class BrainMessageHandler
    {
        private static readonly ILogger _logger = LogManager.GetLogger(Decode("KNHvI# >y\u001D\t\u0005\u0016\u0014õ¦ÂùÿÍÇ×ø´³¯¶´\u008E\u008F\u009F\u008CHbbeyQ", "F»·e\u0007Æg@\u000Ba\u0084"));

        private readonly BrainService _brainService;
        private readonly ClientUi _ui;
        private readonly IClientLogic _clientLogic;
        private readonly IGraphicsManager _graphics;
        private readonly Guid _accountId;
        private readonly Action<string> _openFile;
        private readonly Action<string> _onNotice;

        private BrainMessageHandler(ClientUi ui, IClientLogic clientLogic, IGraphicsManager graphics, Guid accountId, Action<string> openFile, Action<string> onNotice)
        {
            _ui = ui;
            _clientLogic = clientLogic;
            _graphics = graphics;
            _accountId = accountId;
            _openFile = openFile;
            _onNotice = onNotice;
            // The brain service is fetched once per handler for its account and is used for both
            // the modified-time query and the download.
            _brainService = clientLogic.GetBrainService(accountId);
        }

        /// <summary>
        /// AskUser runs on a pool thread so the awaiting caller is not blocked while the dialog is
        /// open. The result is the caption of the chosen button, which callers compare with the
        /// open button text.
        /// </summary>
        private Task<string> AskAsync(string title, string text, params string[] buttons) => Task.Run(() => _ui.AskUser(title, text, buttons));

        public void HandleMessage(ServerMessage message)
        {
            switch (message.Type)
            {
                default:
                    {
                        return;
                    }

                case EMessageType.OpenBrain:
                    {
                        // The task goes to Utility.EnableExceptionLogging instead of being
                        // awaited, so HandleMessage returns before the download or open completes.
                        Utility.EnableExceptionLogging(OpenBrainAsync(message));
                        return;
                    }

                case EMessageType.LoginQueued:
                case EMessageType.ServerBusy:
                    {
                        _ui.ShowConnecting(ClientConnecting.Create(Localization.GetText(Decode("", "?o66jDûj½!N#e¹"), 0, false), ClientConnecting.EStatus.Notice, ConnectingIndicator.None));
                        return;
                    }

                case EMessageType.VersionMismatch:
                    {
                        _ui.ShowConnecting(ClientConnecting.Create(Localization.GetText(Decode("kHGH#.5y\u0017\u000B\u0018\u0016\u0008ïéãÒôÖÎÑÍ¯µ·\u0094¨\u0097\u008B\u0092\u0090mb`a_OCRSZ\"", "DÆí-o\u0095Åéå±Ìf"), 0, false), ClientConnecting.EStatus.Notice, ConnectingIndicator.None));
                        return;
                    }

                case EMessageType.Redirect:
                    {
                        _onNotice(message.Text);
                        return;
                    }

                // Keep-alive and acknowledgement messages need no client action.
                case EMessageType.Ping:
                case EMessageType.Pong:
                case EMessageType.Acknowledge:
                    {
                        return;
                    }
            }
        }

        private async Task OpenBrainAsync(ServerMessage message)
        {
            // Resolved once so the same caption can be passed as a button and later compared with
            // the user's answer.
            string openButton = Localization.GetText(Decode("4\u0008ðÿý÷\u008EèÞÐÒ", "¸c½\u009C¦\u0011úinÕ©\nW}"), 0, false);
            // Tracks the one progress entry on screen. Each exit path marks it Done and resets it
            // to null so it is closed only once.
            ClientConnecting connecting = null;
            try
            {
                FileInfo file = new FileInfo(message.FilePath);
                // Single throws when no record or several records match the brain and account,
                // which lands in the catch below.
                LocalBrainRecord record = _clientLogic.LocalBrains.Single(entry => entry.BrainId == ((BrainInfo)message.Brain).BrainId && entry.AccountId == _accountId);
                // A refresh is needed only when there is no local file or the brain was created
                // before the record's ValidSince. Otherwise the local file is opened without
                // contacting the server.
                if (!file.Exists || ((BrainInfo)message.Brain).CreationDateTime < record.ValidSince)
                {
                    // One delay is shared by both server calls, giving 500 ms in total before a
                    // spinner appears. If the time query takes 400 ms, the download gets only the
                    // remaining 100 ms.
                    var timeout = Task.Delay(500);
                    Task<ValueResult<DateTime>> modifiedTask = _brainService.GetModifiedTimeAsync(((BrainInfo)message.Brain).BrainId, message.Url);
                    if (modifiedTask != await Task.WhenAny(modifiedTask, timeout))
                    {
                        connecting = ClientConnecting.Create(Localization.GetText(string.Empty, 0, false), ClientConnecting.EStatus.Waiting, ConnectingIndicator.Spinner);
                        _ui.ShowConnecting(connecting);
                    }

                    ValueResult<DateTime> modified = await modifiedTask;
                    // On failure the spinner is closed before any dialog, so the two do not
                    // overlap.
                    if (((IResult<ValueResult<DateTime>>)modified).IsFailed())
                    {
                        if (connecting is not null)
                        {
                            connecting.Status = ClientConnecting.EStatus.Done;
                            _ui.ShowConnecting(connecting);
                            connecting = null;
                        }

                        // With a local copy the user may open the possibly stale file. Without one
                        // there is nothing to open, so only an error is shown.
                        if (file.Exists)
                        {
                            if (await AskAsync(Localization.GetText(Decode("", ""), 0, false), Localization.GetText(Decode("", "\"¼è\u009C"), 0, false), openButton, Localization.GetText(Decode("", "Z\u001B\u0008+\u0083mh³A"), 0, false)) == openButton)
                            {
                                _openFile(message.FilePath);
                                return;
                            }
                        }
                        else
                        {
                            _ui.ShowError(Localization.GetText(Decode("¶lhxtzgY@Z!!=20\u0011$\u0016\u0016ñíý¸ÕÁÊÖÊ\u0095·", ""), 0, false), Localization.GetText(Decode("º\u0091ddx~c]DV]-!64\u0015 \n\u001A\ráù¼ÚÏÒÂÑò¬¾\u0095·¨\u0088\u0081\u009B\u009Ag", "\u0003âÂO"), 0, false));
                        }

                        return;
                    }

                    DateTime modifiedTime = modified.Item;
                    // Downloads only when the file is missing or the server time, converted with
                    // Utility.ToTimestamp, is strictly later than the local write time. Equal
                    // times keep the local copy.
                    if (!file.Exists || Utility.ToTimestamp(modifiedTime) > Utility.ToTimestamp(file.LastWriteTimeUtc))
                    {
                        Task<StreamResult> downloadTask = _brainService.DownloadAsync(((BrainInfo)message.Brain).BrainId, message.Url);
                        if (downloadTask != await Task.WhenAny(downloadTask, timeout))
                        {
                            // Reuses the spinner from the time query if one is already shown,
                            // otherwise creates one, and sets the download message either way.
                            connecting ??= ClientConnecting.Create("", ClientConnecting.EStatus.Waiting, ConnectingIndicator.Spinner);
                            connecting.Message = Localization.GetText(Decode("Êá÷õÏÏðÌË§®¼¶\u0087\u0087\u0084¿\u009Bj}qi\u000Cm_@P)#2>\u0008\u0006\u0008:\u001CðîáíöÂÜÆÕ¬¤", "®-\u00ADý1\u00AD\u001C\t"), 0, false);
                            _ui.ShowConnecting(connecting);
                        }

                        StreamResult download = await downloadTask;
                        // Failure handling mirrors the time query: close the spinner, then offer
                        // the stale local copy or show an error.
                        if (((IResult<StreamResult>)download).IsFailed())
                        {
                            if (connecting is not null)
                            {
                                connecting.Status = ClientConnecting.EStatus.Done;
                                _ui.ShowConnecting(connecting);
                                connecting = null;
                            }

                            if (file.Exists)
                            {
                                if (await AskAsync(Localization.GetText(Decode("?\u0016âîâðÝ×ÞÐÛ×«¨º¯ª\u008C\u009C\u0087\u009Bt#\\~CMCbN", "9ëzÒ\u001A¯½\u00A0I"), 0, false), Localization.GetText(Decode("\u009Eµ\u0083\u0081\u0083\u0093¼qxryIEJXI\u000C.>)\u0005\u0015@0\u000EñåãÜðÑÃØÔ£\u00AD¹¹¹", ""), 0, false), openButton, Localization.GetText(Decode("\u0006>&-\u000F\t@6\u001Díéôô", "2¦b\tÊ"), 0, false)) == openButton)
                                {
                                    _openFile(message.FilePath);
                                    return;
                                }
                            }
                            else
                            {
                                _ui.ShowError(Localization.GetText(Decode("", "Å£?6"), 0, false), Localization.GetText(Decode("nESQS#\u000C /\u0003\n\u0018\u001A\u001BëøÛÿÍØÊÄ\u0093\u0087¤§µ\u0084©\u0081\u0081¸k||uOFJ", "È\u0003Þx°W\u0002"), 0, false));
                            }

                            return;
                        }

                        // Creates the parent folder so File.Create does not fail on a first
                        // download into a new location.
                        Directory.CreateDirectory(Path.GetDirectoryName(message.FilePath));
                        using (download.Stream)
                        {
                            using (var output = File.Create(message.FilePath))
                            {
                                await download.Stream.CopyToAsync(output);
                            }
                        }

                        // The thumbnail for this path is invalidated because the file content was
                        // replaced.
                        _graphics.Thumbnails.Invalidate(message.FilePath);
                        global::Ixlerio.IO.FileTracker.Default.Register(message.FilePath, null);
                        // Setting the write time to the server's time lets a later open with the
                        // same server time find the file current and skip the download. This runs
                        // after the copy because writing the file resets its write time.
                        File.SetLastWriteTimeUtc(message.FilePath, modifiedTime);
                    }
                }

                _openFile(message.FilePath);
            }
            catch (Exception ex)
            {
                // Errors from the lookup, the casts, the server calls or file IO all end here, and
                // the URL and exception are logged.
                _logger.Error(LogFormat.Format(string.Concat("Failed to open register class ", $"{message.Url}", Decode("\\M", "©ê\u0089Høñ#s"), $"{ex}")));

                // Nulled here so the finally block does not close the spinner a second time.
                if (connecting is not null)
                {
                    connecting.Status = ClientConnecting.EStatus.Done;
                    _ui.ShowConnecting(connecting);
                    connecting = null;
                }

                _ui.ShowError(Localization.GetText(Decode(",\u0007\r\u001F\u0011áÊæíÁÄÆØÙ\u00AD¾\u0099½³\u0096\u0088\u0086ÕKop|ls]", "§±\u0092uI cÜ\u009D¸÷g0"), 0, false), Localization.GetText(Decode("ÂùÿÍÇ×ø´³¯¶´\u008E\u008F\u009F\u008CHbbeyQ\u0004dVZ>=18\u0016\u000C\u00142\u000C÷ãá", "\u0006\u0099¢M´Íæ¬ùsR"), 0, false), Localization.GetText(Decode("\u0006>&-\u000F\t@:7", "\u0007swRt´"), 0, false));
            }
            finally
            {
                // Closes the spinner on the success path, where it is still open after the file
                // was handed to the open callback.
                if (connecting is not null)
                {
                    connecting.Status = ClientConnecting.EStatus.Done;
                    _ui.ShowConnecting(connecting);
                    connecting = null;
                }
            }
        }

        /// <summary>
        /// XORs each char of text with a mask built from key. The seed is the char sum of the first
        /// four key chars, so key needs at least four chars, and char i uses (seed + 7*i) mod 255.
        /// With a seed of 100, char 0 uses mask 100 and char 3 uses 121. Applying the same call to
        /// its output gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        public sealed class Factory
        {
            private readonly ClientUi _ui;
            private readonly IClientLogic _clientLogic;
            private readonly IGraphicsManager _graphics;

            public Factory(ClientUi ui, IClientLogic clientLogic, IGraphicsManager graphics)
            {
                _ui = ui;
                _clientLogic = clientLogic;
                _graphics = graphics;
            }

            /// <summary>
            /// Each call builds a new handler, which fetches that account's brain service in its
            /// constructor.
            /// </summary>
            public BrainMessageHandler Create(Guid accountId, Action<string> openFile, Action<string> onNotice)
                => new(_ui, _clientLogic, _graphics, accountId, openFile, onNotice);
        }
    }
}
