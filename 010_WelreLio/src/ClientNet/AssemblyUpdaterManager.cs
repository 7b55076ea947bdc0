/*
 * Reacts to client messages about library and client updates, and keeps a brain's local library
 * file in step with the copy on the library server. ProcessData routes each message: some become
 * restart-required notices, some are forwarded through a callback, and library update requests
 * start a background download task. That task asks the server for the library date, downloads and
 * writes the file only when the server copy is newer, and then reports the library path through
 * the onLibraryUpdated callback. Progress notices are raised only when a server call takes longer
 * than 500 ms, and every raised notice is closed with a Finished state. Instances are built by the
 * nested factory, which holds the dependencies shared by every brain.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Graphics;
using WelreLio.Messaging;

namespace WelreLio.ClientNet
{
    /// <summary>
    /// Bound to one brain: the brain id, its library connection and both callbacks are fixed at
    /// construction.
    /// </summary>
    public sealed class AssemblyUpdaterManager
    {
        #region ============================================================ FIELDS
        /// <summary>
        /// Library server connection for this manager's brain, taken from the client logic in the
        /// constructor.
        /// </summary>
        private readonly LibraryServer.Connection _libraryServer;
        private readonly WelreLio.Messaging.ClientMessenger _clientMessenger;
        private readonly IClientLogic _clientLogic;
        private readonly IGraphicsManager _graphicsManager;
        private readonly Guid _brainId;
        /// <summary>
        /// Called with the library path once the library is ready to use.
        /// </summary>
        private readonly Action<string> _onLibraryUpdated;
        /// <summary>
        /// Receives the raw message text of ShowLibraryUpdateDataFromServerData messages.
        /// </summary>
        private readonly Action<string> _sendMessage;

        /// <summary>
        /// Private, so instances come only from AssemblyUpdaterManagerFactory, which supplies the
        /// shared messenger, client logic and graphics manager.
        /// </summary>
        private AssemblyUpdaterManager(
            WelreLio.Messaging.ClientMessenger clientMessenger,
            IClientLogic clientLogic,
            IGraphicsManager graphicsManager,
            Guid brainId,
            Action<string> onLibraryUpdated,
            Action<string> sendMessage)
        {
            _clientMessenger = clientMessenger;
            _clientLogic = clientLogic;
            _graphicsManager = graphicsManager;
            _brainId = brainId;
            _onLibraryUpdated = onLibraryUpdated;
            _sendMessage = sendMessage;
            _libraryServer = clientLogic.GetLibraryConnection(brainId);
        }
        #endregion

        #region ============================================================ METHODS - private
        /// <summary>
        /// Runs the synchronous messenger process call on the thread pool so the async update flow
        /// can await its text result.
        /// </summary>
        private Task<string> RunProcessAsync(string fileName, string arguments, params string[] extraArguments)
        {
            return Task.Run(() => _clientMessenger.RunProcess(fileName, arguments, extraArguments));
        }
        #endregion

        #region ============================================================ METHODS - public
        /// <summary>
        /// Dispatches on message.DataType; tool output, exit and unknown types are ignored.
        /// </summary>
        public void ProcessData(ClientMessage message)
        {
            switch (message.DataType)
            {
                case MessageTypes.DataType.LibraryUpdateRequestData:
                    // The task is handed to EnableExceptionLogging instead of being awaited, so
                    // ProcessData returns before the download finishes.
                    CommonUtils.EnableExceptionLogging(DownloadAndExtractNewLibraryAsync(message));
                    break;
                case MessageTypes.DataType.AllAlcsUpdatedData:
                case MessageTypes.DataType.ClientUpdatedData:
                    // All-ALCs-updated and client-updated messages both produce the same
                    // restart-required client notice.
                    _clientMessenger.SendUpdateInfo(UpdateInfo.Create(Localization.GetText(DecryptString("", "ýÆ¨iNL(õsC"), 0, false),
                        UpdateInfo.UpdateState.RestartRequired, UpdateKind.Client));
                    break;
                case MessageTypes.DataType.ClientUpdatedSpecialData:
                    _clientMessenger.SendUpdateInfo(UpdateInfo.Create(Localization.GetText(DecryptString("\u000E/\"+>\u0001\u0008Z2ìýõåðÄÀ÷Ó³\u00AD¬¢²\u0096\u0092³\u008Duil~pAEFz,.->9\u0007", "3zs\"3"), 0, false),
                        UpdateInfo.UpdateState.RestartRequired, UpdateKind.Client));
                    break;
                case MessageTypes.DataType.ShowLibraryUpdateDataFromServerData:
                    _sendMessage.Invoke(message.Message);
                    break;
                case MessageTypes.DataType.AlcToolOutputData:
                case MessageTypes.DataType.AlcToolExitData:
                case MessageTypes.DataType.AlcToolExitFailureData:
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region ============================================================ METHODS - private - TASKS
        /// <summary>
        /// Errors thrown anywhere in the flow, including when Single finds zero or several matching
        /// installations, end up in the catch block, which logs them and shows an error message.
        /// </summary>
        private async Task DownloadAndExtractNewLibraryAsync(ClientMessage message)
        {
            string expectedOutput = Localization.GetText(DecryptString("\u000B%#*\n\u0002]5ñíá", "U1ìÕ\u0002ß"), 0, false);
            UpdateInfo updateInfo = null;
            try
            {
                FileInfo libraryFile = new(message.LibraryPath);
                BrainRegistry.BrainInstallation installation = _clientLogic.BrainInstallations.Single(bi
                    => bi.SourceBrainId == ((MessageTypes.LibraryUpdateData)message.Data).BrainId
                       && bi.BrainId == _brainId);

                // First determine if library needs updating.
                if (!libraryFile.Exists || ((MessageTypes.LibraryUpdateData)message.Data).CreationDateTime < installation.InstallDateTime)
                {
                    // First way to get latest version of dll in case processing takes a while.
                    Task delayTask = Task.Delay(500);

                    // This returns a task that when awaited will return lib date.
                    Task<ServerResults.ValueResult<DateTime>>
                        dateTask = _libraryServer.GetLibraryDateAsync(((MessageTypes.LibraryUpdateData)message.Data).BrainId, message.LibraryName);

                    // delayTask was started before the date request, so the 500 ms window is
                    // measured from the start of the update, not from this line.
                    Task completedTask = await Task.WhenAny(dateTask, delayTask);
                    // Only a slow server reply raises an in-progress notice; a reply inside 500 ms
                    // shows nothing.
                    if (dateTask != completedTask)
                    {
                        // We didn't get a response from the server after 500 ms, may take a moment. Try to use current dll until it responds.
                        updateInfo = UpdateInfo.Create(Localization.GetText(DecryptString("¬\u0087\u008D\u009F\u0091`Mgn@KG[X*?\u001A<\u000C\u0017\u000B\u0007RÀâôûôÏÃÓý\u00AD»\u009C¶ª\u0080\u009F\u0087¬g{c~qK", ""), 0, false),
                            UpdateInfo.UpdateState.InProgress, UpdateKind.Library);
                        _clientMessenger.SendUpdateInfo(updateInfo);
                    }

                    // Still awaited after a timeout, so a slow server delays the update but does
                    // not cancel it.
                    ServerResults.ValueResult<DateTime> dateResult = await dateTask;
                    // On failure the local file is kept only if it exists and the external check
                    // returns exactly expectedOutput; in every other case the method returns
                    // without calling onLibraryUpdated.
                    if (dateResult.HasFailed())
                    {
                        // Make sure current update info gets removed.
                        if (updateInfo != null)
                        {
                            updateInfo.State = UpdateInfo.UpdateState.Finished;
                            _clientMessenger.SendUpdateInfo(updateInfo);
                            // Cleared so the finally block does not send Finished a second time.
                            updateInfo = null;
                        }

                        if (libraryFile.Exists)
                        {
                            string result = await RunProcessAsync(Localization.GetText(DecryptString("JawuOOpLK'.<6\u0007\u0007\u0004?\u001Béüöè\u008FàÊ×Ù·\u009E¢", ""), 0, false),
                                Localization.GetText(DecryptString("¿\u0096cacs\\P_SZ(*+;(+\u000F\u001D\u0008\u001Aô£ÑéÐÆÂôÖ\u00A0¯¸³\u008F\u008F", "fR&\u0014û¢um"), 0, false),
                                expectedOutput,
                                Localization.GetText(DecryptString("´\u0088qx|t\u000FkNX^!'", "ÚaAy\u001EÃ¼¼,"), 0, false));
                            if (result == expectedOutput)
                            {
                                _onLibraryUpdated(message.LibraryPath);
                                return;
                            }
                        }
                        else
                        {
                            // With no local file and no server date there is nothing to load, so
                            // the user is told instead.
                            _clientMessenger.ShowMessage(Localization.GetText(DecryptString("ËâöòÎÌñÃÊ¤¯»·\u0084\u0086\u009B¾\u0098i|vh\u000F`JWY7\u001E\"", "xiªùÎ~± eP¨tÆ Ó"), 0, false),
                                Localization.GetText(DecryptString("", "¾¤í\u0014fÅ"), 0, false));
                        }

                        return;
                    }

                    DateTime serverDate = dateResult.Item;
                    bool isNewer;
                    // A missing local file always counts as outdated; otherwise both times are
                    // passed through TruncateToSeconds before being compared.
                    if (!libraryFile.Exists) isNewer = true;
                    else isNewer = CommonUtils.TruncateToSeconds(serverDate) > CommonUtils.TruncateToSeconds(libraryFile.LastWriteTimeUtc);
                    if (isNewer) // The library on the server is newer than the local one.
                    {
                        Task<ServerResults.StreamResult> downloadTask = _libraryServer.DownloadLibraryAsync(((MessageTypes.LibraryUpdateData)message.Data).BrainId, message.LibraryName);
                        // Reuses the same delayTask, so the download gets only what is left of the
                        // 500 ms window: if the date came back at 200 ms, the download has 300 ms
                        // before a notice appears, and if 500 ms have already passed the notice is
                        // raised at once unless the download is already done.
                        completedTask = await Task.WhenAny(downloadTask, delayTask);
                        if (downloadTask != completedTask)
                        {
                            // Reuses the notice raised during the date request if there was one;
                            // otherwise it creates one with an empty message that the next line
                            // fills in.
                            updateInfo ??= UpdateInfo.Create("", UpdateInfo.UpdateState.InProgress, UpdateKind.Library);
                            updateInfo.Message = Localization.GetText(DecryptString("F}{IKKtH7+202\u0003\u0003\03çåàòì\u008BèÜÍ¯¤\u00A0·¹\u008D\u0085\u0095µ`|jeirN@J)( ", "Þ×\u0080ÓOÄõ"), 0, false);
                            _clientMessenger.SendUpdateInfo(updateInfo);
                        }

                        ServerResults.StreamResult streamResult = await downloadTask;
                        // Same fallback as a failed date request: close the notice, then either
                        // check the existing local file or tell the user.
                        if (streamResult.HasFailed())
                        {
                            // Make sure current update info gets removed.
                            if (updateInfo != null)
                            {
                                updateInfo.State = UpdateInfo.UpdateState.Finished;
                                _clientMessenger.SendUpdateInfo(updateInfo);
                                updateInfo = null;
                            }

                            if (libraryFile.Exists)
                            {
                                string result = await RunProcessAsync(Localization.GetText(DecryptString("", "ÅS\u008B\u0099Ýñê´"), 0, false),
                                    Localization.GetText(DecryptString("\u009A±\u0087\u0085\u009F\u009FC}dv}MAVT5\0*:-\u0001\u0019\\<òõáçØÌÝßÔÐ§©½µ\u0085", "ã¹wÂU\u0082ý"), 0, false),
                                    expectedOutput,
                                    Localization.GetText(DecryptString("MciPD\\\u0017\u0003& 69\u000F", "¢~P\u009D8"), 0, false));
                                if (result == expectedOutput)
                                {
                                    _onLibraryUpdated(message.LibraryPath);
                                    return;
                                }
                            }
                            else
                            {
                                _clientMessenger.ShowMessage(Localization.GetText(DecryptString("", "¿Vß\u009E\u009CY\\õ"), 0, false),
                                    Localization.GetText(DecryptString("", "É°EOö\u0005\u001C"), 0, false));
                            }

                            return;
                        }

                        // Makes sure the target folder exists before File.Create, which overwrites
                        // any existing file at that path.
                        Directory.CreateDirectory(Path.GetDirectoryName(message.LibraryPath));
                        // Both the server stream and the file stream are disposed once the copy
                        // completes.
                        using (streamResult.Stream)
                        using (Stream fileStream = File.Create(message.LibraryPath))
                        {
                            await streamResult.Stream.CopyToAsync(fileStream);
                        }

                        // The graphics manager's entry for this path is unloaded after the new
                        // file is written.
                        _graphicsManager.Libraries.Unload(message.LibraryPath);
                        CalsaVia.Assemblies.AssemblyInfo.GetAssemblyName(message.LibraryPath, null);
                        // Stamping the file with the server date makes the next comparison equal
                        // rather than newer, so an unchanged server copy is not downloaded again.
                        File.SetLastWriteTimeUtc(message.LibraryPath, serverDate);
                    }
                }

                // Reached both when no update was needed and after a successful download.
                _onLibraryUpdated(message.LibraryPath);
            }
            catch (Exception exception)
            {
                // Logs the library name together with the full exception text.
                Logger.LogError(WelreLio.Common.Logging.LogFormatter.Format(DecryptString("", "\u0004ü\u001C*k\u001B") + $"{message.LibraryName}" + DecryptString("eF", "") + $"{exception}"));
                if (updateInfo != null)
                {
                    updateInfo.State = UpdateInfo.UpdateState.Finished;
                    _clientMessenger.SendUpdateInfo(updateInfo);
                    updateInfo = null;
                }

                // The notice is closed before this error message is shown.
                _clientMessenger.ShowMessage(
                    Localization.GetText(DecryptString("HcqsMMnBI%(:4\u0005\t\u001A=\u0019ïúôê±îÈÕß±\u009C\u00A0", "Ì©\u0098õ!"), 0, false),
                    Localization.GetText(DecryptString("ÆýûÉËËôÈ·«²°²\u0083\u0083\u0080³ffa}m\u0008xZ^:954*\0\u00086\u0008óçý", "&+ßZ\u0098Ý\u000C"), 0, false),
                    Localization.GetText(DecryptString("$\u0018\0\u000Fíç¾ØÕ", "¶\u0089É\\i£ø\u0001"), 0, false));
            }
            finally
            {
                // Closes a notice that is still open on the success path, for example after a slow
                // but successful download; the failure and catch paths have already cleared it.
                if (updateInfo != null)
                {
                    updateInfo.State = UpdateInfo.UpdateState.Finished;
                    _clientMessenger.SendUpdateInfo(updateInfo);
                    updateInfo = null;
                }
            }
        }
        #endregion

        #region ============================================================ METHODS - private - UTIL
        private static readonly WelreLio.Common.Logging.ILogger Logger = WelreLio.Common.Logging
            .LogManager.GetLogger(DecryptString("", "Jµ¬\u0016\u008B"));
        /// <summary>
        /// XOR with a mask built from keyText, so applying it again with the same key restores the
        /// input.
        /// </summary>
        private static string DecryptString(string text, string keyText)
        {
            // The first four characters of keyText are summed and cast to char to form the base
            // key.
            var key = (char)(keyText[0] + keyText[1] + keyText[2] +
                             keyText[3]);
            var array = text.ToCharArray();
            // Each character is XORed with (key + i*7) % 255, which lies between 0 and 254; for
            // example, with key 100 and i = 3 the mask is 121, so 'A' (65) becomes 56.
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (uint)((key + i * 7) % 255));
            return new string(array);
        }
        #endregion

        #region Nested type: AssemblyUpdaterManagerFactory

        /// <summary>
        /// Holds the messenger, client logic and graphics manager shared by every brain and builds
        /// one manager per brain with that brain's callbacks.
        /// </summary>
        public sealed class AssemblyUpdaterManagerFactory
        {
            private readonly WelreLio.Messaging.ClientMessenger _clientMessenger;
            private readonly IClientLogic _clientLogic;
            private readonly IGraphicsManager _graphicsManager;

            public AssemblyUpdaterManagerFactory(
                WelreLio.Messaging.ClientMessenger clientMessenger,
                IClientLogic clientLogic,
                IGraphicsManager graphicsManager)
            {
                _clientMessenger = clientMessenger;
                _clientLogic = clientLogic;
                _graphicsManager = graphicsManager;
            }

            /// <summary>
            /// Each call returns a new manager, which fetches its own library connection for
            /// brainId.
            /// </summary>
            public AssemblyUpdaterManager CreateAssemblyUpdaterManager(
                Guid brainId, Action<string> onLibraryUpdated, Action<string> sendMessage)
            {
                return new AssemblyUpdaterManager(
                    _clientMessenger,
                    _clientLogic,
                    _graphicsManager,
                    brainId,
                    onLibraryUpdated,
                    sendMessage);
            }
        }

        #endregion
    }
}
