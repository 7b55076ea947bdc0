/*
 * Provides the base for actions that rewrite the active note with AI output. RunGeneration drives
 * each run. It creates an AI client, opens an operation on the note, saves the note's serialized
 * content and posts progress. It then awaits the subclass's GenerateNoteAsync and always ends in
 * FinishGeneration, which serializes the result and builds a marked diff against the original.
 * Subclasses call GenerateAsync to get completions, and the failed and silent flags carry state
 * between these steps.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Actions;
using WelreLio.Desktop;
using WelreLio.Services;
using WelreLio.Windows;

namespace WelreLio.Desktop.ActionDeclarations
{
    public abstract class NoteGenerationActionDeclaration : GenericActionDeclaration
    {
        /// <summary>
        /// CreateAiClient replaces this client on every run before GenerateNoteAsync is awaited, so
        /// GenerateAsync uses the client of the current run.
        /// </summary>
        protected AiClient aiClient;
        /// <summary>
        /// Only subclasses set this flag. When it is true, FinishGeneration leaves the view and
        /// confirmation state alone, and the cancel and completion messages are not posted.
        /// </summary>
        protected bool silent;
        /// <summary>
        /// PrepareGeneration resets this flag, and HandleFailure sets it for any exception other
        /// than cancellation. FinishGeneration reads it from the finally block, which runs after
        /// HandleFailure.
        /// </summary>
        private bool failed;

        protected abstract Task GenerateNoteAsync(ActionArgument argument, string prompt, CancellationToken cancellationToken, SynchronizationContext context, StatusNotification notification = null);

        /// <summary>
        /// Requires the base check, a Pro license and enabled AI. The notes pane must not be empty,
        /// in edit mode, encrypted, remote or locked. The active note must be neither generating
        /// nor awaiting confirmation, so a new run cannot start over an unconfirmed one.
        /// </summary>
        public override bool IsAvailable(VisualMode visualMode)
        {
            return base.IsAvailable(visualMode) && AppHost.IsProLicensed && !NotesPane.IsEmpty && !NotesPane.IsInEditMode && !NotesPane.IsEncrypted && !NotesPane.IsRemote && !NotesPane.Note.IsLocked(NotesPane.Note.Id) && !BrainApp.ActiveNote.IsGenerating && !BrainApp.ActiveNote.IsAwaitingConfirmation && AppHost.IsAiEnabled;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, so every exception from
        /// GenerateNoteAsync is caught here. On failure the order is HandleFailure, then
        /// FinishGeneration, then return; on success, FinishGeneration runs before ShowCompletion.
        /// </summary>
        protected async void RunGeneration(ActionArgument argument, string prompt, string title)
        {
            CancellationTokenSource cancellationSource = new CancellationTokenSource();
            CancellationToken cancellationToken = cancellationSource.Token;
            // The context is captured before the first await so that GenerateNoteAsync can post
            // work back to the caller's context; it is null when the caller has none.
            SynchronizationContext context = SynchronizationContext.Current;
            CreateAiClient();
            PrepareGeneration(argument, title, cancellationSource);
            StatusNotification notification = ShowProgress(title);
            try
            {
                await GenerateNoteAsync(argument, prompt, cancellationToken, context, notification);
            }
            catch (Exception exception)
            {
                HandleFailure(exception, argument, title, notification);
                return;
            }
            finally
            {
                FinishGeneration(argument, title);
            }
            ShowCompletion(title, notification);
        }
        
        protected async Task<string> GenerateAsync(string input)
        {
            // CompleteAsync gets two texts: this decoded text, and a second one built from three
            // decoded pieces with the input appended at the end.
            string str = Decode("\u0083\u008E\u009DÏ\u0097\u008F`,rt\u0001MWFX6?r5\u0001\t\t\0\u001Däï±ññÒÈÆË°¬¤²¬Å\u008D\u009D\u009E\"}bvpV@RN.:a", "¥«\u0001\u0088¹");
            string data = Decode(";Y÷îâù¼ÓØÞÎÖ¢¨ô¢\u008D\u009CÐ\u0080\u0097re4hMDU\u0017J 4'vA\t\u0001\u0012]ýäç¹×ÎÂÙ\u009C±¯¢¨°\u0088\u0089Ô\u008Cj~y8hNL@\u001B.(>0+\u0004\u000B\u0016Zõàê¶éÁÓÆ\u0099©´î¢®\u008A\u009E\u0085\u009Dn'g{2", "\u0087ow\u0004K³eÑ") + Decode("", "jÅf.>ks²") + Decode("è«¯ñ¬º\u009E\u0099Ô\u008Ckeb}?JLZ\\7(72~\u001C\u0003\u0006Zöáãú½ÀÎÆÜ£³î¼¯Ã\u008B\u0082ØfhbysTY\u000B25", "ëÒÐ-ßì") + input;
            float temperature = 0.2f;
            string text = OpenAI.ObjectModels.Models.Gpt_4o;
            // Cancellation comes from the source that PrepareGeneration stored in
            // NoteGeneration.Cancellation, so this call only works while a run is in progress.
            string result = await aiClient.CompleteAsync(str, data, temperature, text, NoteGeneration.Cancellation.Token);
            return result;
        }

        private void CreateAiClient()
        {
            // The main window must be a BrainWindow; otherwise the cast throws before any note
            // state changes.
            this.aiClient = AppHost.CreateAiClient(((BrainWindow)BrainApp.MainWindow).Toolbar.AiBar);
        }

        private void PrepareGeneration(ActionArgument argument, string title, CancellationTokenSource cancellationSource)
        {
            // Opens an operation named by the title, which FinishGeneration closes with the same
            // id and title. The serialized original and the note id are then saved on the argument
            // for the later diff.
            argument.Note.Operations.Begin(BrainApp.ActiveNote.Id, title, false);
            argument.Note.IsGenerating = true;
            NoteGeneration.Cancellation = cancellationSource;
            argument.OriginalContent = argument.DocumentWriter.Serialize(argument.Document);
            argument.OriginalNoteId = argument.Note.Id;
            NoteGeneration.CurrentAction = this;
            this.failed = false;
        }

        private StatusNotification ShowProgress(string title)
        {
            StatusNotification notification = StatusNotification.Create(Localizer.GetText(Decode("çÄúÔ¶¬\u0097²°\u0080\u009E\u0092\u008Ekf~YqQEUS\");?2\n\u0018\\", "") + title + Decode("ÜâüÖßÛ×§", "[\r½i¢\u0090Ãfx\u0080ë®\u0095"), 0, false), StatusNotification.NotificationState.Running, NotificationPriority.Background);
            notification.Progress = 0;
            notification.Priority = NotificationPriority.Background;
            // For one specific title the progress notification is created but not posted; it is
            // still returned and later posted as Done.
            if (title != Decode("ÅýíÅÔ\u0080òÙ\u00AD¯£¹«\u0083", "áqRå\u0088c²d3èËn3"))
            {
                AppHost.StatusCenter.Post(notification);
            }
            return notification;
        }

        private void HandleFailure(Exception exception, ActionArgument argument, string title, StatusNotification notification)
        {
            notification.State = StatusNotification.NotificationState.Done;
            AppHost.StatusCenter.Post(notification);
            // Cancellation leaves failed false, so unless silent is set, FinishGeneration still
            // switches to preview and marks the note as awaiting confirmation.
            if (exception is OperationCanceledException)
            {
                if (silent)
                {
                    return;
                }
                ShowCancelled(title);
                return;
            }
            // These are cleared here because FinishGeneration skips its own reset when failed is
            // true.
            this.failed = true;
            argument.Note.IsGenerating = false;
            NoteGeneration.Cancellation = null;
            ShowError(title, exception.Message);
        }
        
        private void FinishGeneration(ActionArgument argument, string title)
        {
            argument.Note.Operations.End(BrainApp.ActiveNote.Id, title);
            if (!silent && !this.failed)
            {
                argument.ExecutionOwner.ViewMode = AppHost.NoteSettings.PreviewMode;
                argument.ExecutionOwner.ShowsGeneratedContent = true;
                argument.Note.IsGenerating = false;
                NoteGeneration.Cancellation = null;
                NoteGeneration.IsNoteGenerationPendingConfirmation = true;
                argument.Note.IsAwaitingConfirmation = true;
                argument.ExecutionOwner.Refresh();
            }
            // This runs on every path, failure included, so the argument always receives
            // GeneratedContent and ComparisonText.
            argument.GeneratedContent = argument.DocumentWriter.Serialize(argument.Document);
            argument.GeneratedNoteId = argument.Note.Id;
            // The diff marks regions with the four marker strings, and each marker is then
            // replaced with its own decoded text.
            string b = Ixlerio.Text.TextDiff.BuildMarkedDiff(argument.OriginalContent, argument.GeneratedContent, ChangeMarker, RemovalMarker, AdditionMarker, EndMarker).Replace(ChangeMarker, Decode("Ì\u0086", ""));
            b = b.Replace(AdditionMarker, Decode("ºü£î", ""));
            b = b.Replace(RemovalMarker, Decode("ÑÚ\u008Auqcs \u0006ISZ+ <:)\r\u000E\\\u001B\u0010êâæ¡\u0081È\u0080ÑØ¤üµ¼ÃÁÕ\u008BÇ", "ïvÑ³´!\u000EG\u009E]Êã^9"));
            b = b.Replace(EndMarker, Decode("", "\u0014c¹y§\""));
            argument.ComparisonText = b;
        }

        private void ShowCompletion(string title, StatusNotification notification)
        {
            notification.State = StatusNotification.NotificationState.Done;
            AppHost.StatusCenter.Post(notification);
            // The progress notification is always closed; silent only controls the separate
            // completion message at progress 100.
            if (silent)
            {
                return;
            }
            StatusNotification obj = StatusNotification.Create(Localizer.GetText(Decode("", "ºH<kIÃK{R\u008DÖ\u0094") + title + Decode("XLBZI)-+", "e\u008Fý+Ä\u0097"), 0, false), StatusNotification.NotificationState.Message, NotificationPriority.Background);
            obj.Progress = 100;
            obj.Priority = NotificationPriority.Normal;
            AppHost.StatusCenter.Post(obj);
        }

        private void ShowCancelled(string title)
        {
            StatusNotification obj = StatusNotification.Create(Localizer.GetText(Decode("", "") + title + Decode("3\u0016\u0010æéÿöÄÌ", "¶\u0005AséJõz"), 0, false), StatusNotification.NotificationState.Message, NotificationPriority.Normal);
            AppHost.StatusCenter.Post(obj);
        }

        private void ShowError(string title, string message)
        {
            // The localized heading with the title is followed by a separator and the raw
            // exception message, which is not localized.
            StatusNotification obj = StatusNotification.Create(Localizer.GetText(Decode("4\u0015ÍååýØÃÃÑÉ£½¹¸°«\u0083\u0087\u0093d`svjLC]Io", "") + title + Decode("ôØ©««±", "ø\u0091åB·ïÝq\u00ADØÓ\u0096"), 0, false) + Decode("3\u001A", "") + message, StatusNotification.NotificationState.Message, NotificationPriority.Normal);
            AppHost.StatusCenter.Post(obj);
        }

        private static string Decode(string text, string key)
        {
            int num = key[0] + key[1] + key[2] + key[3];
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((uint)(num + i * 7) % 255u));
            }
            return new string(array);
        }

        /// <summary>
        /// These marker strings for BuildMarkedDiff are decoded once, when the type is initialized.
        /// </summary>
        private static readonly string ChangeMarker = Decode("", "");
        private static readonly string RemovalMarker = Decode("", "");
        private static readonly string AdditionMarker = Decode("", "\\WÇÀ±ª´\u00A0");
        private static readonly string EndMarker = Decode("51s{IIG_%-!2|Z", "º_Ç'ÂzæÙÁÆ×P6ö8");
    }

}
