/*
 * Runs an AI text-generation step on the active note and then hands the result over to a review
 * mode. RunGeneration creates a client, marks the brain as generating and snapshots the note text,
 * then awaits a subclass's GenerateAsync. After that it routes to error handling or completion,
 * with EndGeneration always running in between to capture the new text and diff it against the
 * snapshot. State is shared through the view, the brain and the static NoteGeneration holder,
 * whose cancellation source RequestCompletionAsync reads, so BeginGeneration must set it first.
 * Embedded text is stored encoded and XOR-decoded at runtime, and a second command, meant for
 * non-Pro users, opens an upgrade prompt instead of generating.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Services;

namespace WelreLio.Commands.AI
{
    public abstract class AINoteCommand : Command
    {
        /// <summary>
        /// Replaced with a new client at the start of each RunGeneration, so RequestCompletionAsync
        /// only works once a run has begun.
        /// </summary>
        protected LlmClient llmClient;
        /// <summary>
        /// When true, a cancellation posts no notice, EndGeneration does not switch the panel into
        /// review, and CompleteGeneration posts no completion message.
        /// </summary>
        protected bool cancelledByUser;
        /// <summary>
        /// Cleared by BeginGeneration and set by HandleGenerationError for non-cancellation
        /// exceptions; EndGeneration checks it so a failed run does not enter review.
        /// </summary>
        private bool failed;

        /// <summary>
        /// RunGeneration passes the caller's synchronization context so implementations can post UI
        /// work back, and the progress message so they can update it.
        /// </summary>
        protected abstract Task GenerateAsync(BrainView view, string prompt, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, StatusMessage progressMessage = null);

        /// <summary>
        /// Besides Pro and AI being enabled, the view must be idle and writable, the active thought
        /// unlocked, and no generation or review pending, which keeps two runs from overlapping on
        /// the shared NoteGeneration state.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return base.IsEnabled(context) && App.IsPro && !ActiveView.IsLoading && !ActiveView.IsSyncing && !ActiveView.IsReadOnly && !ActiveView.IsClosing && !ActiveView.Brain.IsLocked(ActiveView.Brain.ActiveThought) && !Session.CurrentBrain.IsGenerating && !Session.CurrentBrain.IsReviewPending && App.IsAIEnabled;
        }

        /// <summary>
        /// Being async void, it handles every exception itself, since callers cannot await it.
        /// </summary>
        protected async void RunGeneration(BrainView view, string prompt, string title)
        {
            var cancellationSource = new CancellationTokenSource();

            var cancellationToken = cancellationSource.Token;
            // Captured before the first await, while still on the calling thread.
            var synchronizationContext = SynchronizationContext.Current;

            CreateLlmClient();

            // Must come before GenerateAsync because it stores the cancellation source that
            // RequestCompletionAsync uses and records the original text for the diff.
            BeginGeneration(view, title, cancellationSource);

            var progressMessage = ShowProgressMessage(title);

            try
            {
                await GenerateAsync(view, prompt, cancellationToken, synchronizationContext, progressMessage);
            }
            catch (Exception ex)
            {
                // The catch runs before the finally block, so the failed flag set here is already
                // visible when EndGeneration checks it.
                HandleGenerationError(ex, view, title, progressMessage);
                return;
            }
            finally
            {
                EndGeneration(view, title);
            }

            // Reached only when GenerateAsync finished without throwing.
            CompleteGeneration(title, progressMessage);
        }

        /// <summary>
        /// Joins three encoded prompt fragments, appends the caller's text, and sends it with
        /// encoded instructions at temperature 0.2 to the GPT-4 model. The token comes from
        /// NoteGeneration rather than a parameter, so cancelling that shared source cancels this
        /// request.
        /// </summary>
        protected async Task<string> RequestCompletionAsync(string text)
        {
            var instructions = DecodeString("", "Èm\u0086\t0ð\u0082r");
            var prompt = DecodeString("\u0088è¸¿±\u0088Ë\u0082\u008Bn~frx\u0004R]L`0'!4C\u0019\u001E\u0015\u001A¦ùñãÖ\u0085\u0090ÖÐ¡ìªµ\u0094È\u0098\u009F\u0091i,a\u007FRX@XYd<;-\u0008G\u0019\u001D\u001D÷ªýùñÁØÕÜ§é¤¿»Å\u0098\u0096\u0082v)yd>R^ZN5-!v4\nE", "o¸}\u001C\u001BK1I\u009BàP\u009DVP") + DecodeString("ÂÍÜÂ\u0097Ì\u00A0¿£µ\u008F\u009B\u008AÖ\u0090p\u007Fg:RABFQ=k0<@\u0013\u0006\u0010\\íëüý¿ÉË\u0094Ïª¬ð»¿\u008B\u008B\u0086\u009Bel0vpA\u000C]U5 &8:D\u000E\u001E\nå§£µõ\u008DÏ\u009F\u0098\u0098\u0081¨¦¶\u0083\u0087××\u0091t-3RAL\\VP!%0}Obe", "bdÊ\n£\u000F{ç/Q") + DecodeString("Req;VLHC\u001E2$<)\u0004H\u0003\u0017\u0013ãþóþÅ\u0087×ÚÉã½¸´³Æ\u0089\u0091\u008Ffie8vU\rUHb/?;2\n\u001B\0@\u008B\u0082", "UrLñã÷êÃé7") + text;

            float temperature = 0.2f;
            string modelId = OpenAI.ObjectModels.Models.Gpt_4;

            return await llmClient.CompleteAsync(instructions, prompt, temperature, modelId, NoteGeneration.CancellationSource.Token);
        }

        private void CreateLlmClient() => llmClient = new LlmClient(App.OpenAIApiKey, App.Services.Resolve<WelreLio.Net.IHttpClientFactory>().CreateClient());

        /// <summary>
        /// The seed is the sum of the key's first four characters, cast to char. Each character at
        /// index i is XORed with (seed + 7i) % 255; with a seed of 400, index 0 uses mask 145 and
        /// index 1 uses 152. Applying the same key twice gives back the input, because XOR undoes
        /// itself.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ ((seed + (index * 7)) % 255));
            }

            return new string(characters);
        }

        private void BeginGeneration(BrainView view, string title, CancellationTokenSource cancellationSource)
        {
            view.Brain.Activities.Begin(Session.CurrentBrain.ActiveThought, title, false);

            view.Brain.IsGenerating = true;
            NoteGeneration.CancellationSource = cancellationSource;
            // This snapshot is the "before" side of the diff built in EndGeneration.
            view.OriginalNoteText = view.NoteEditor.GetText(view.NoteDocument);
            view.GenerationThought = view.Brain.ActiveThought;
            // Exposes the running command through the static holder.
            NoteGeneration.ActiveCommand = this;

            // The same command instance can run again, so an earlier failure is cleared here.
            failed = false;
        }

        private StatusMessage ShowProgressMessage(string title)
        {
            var message = StatusMessage.Create(Strings.Localize(DecodeString("0\u00111éùñÜÇÇÕÅß±¥¼´¯\u0087\u009B\u009F\u009BlornHGAE\u0013", "") + title + DecodeString("/÷ëãìöÈÊ", "ðÀ\u00964æÇ9\u009B"), 0, false), StatusMessage.MessageState.InProgress, MessageLifetime.Persistent);
            message.Progress = 0;
            message.Lifetime = MessageLifetime.Persistent;

            // The message is always created and returned, but it is only posted when the title
            // differs from this one encoded value.
            if (title != DecodeString("\u000B#'?\u0012F(\u0013\u0013áùóíÅ", ""))
            {
                App.Messages.Post(message);
            }

            return message;
        }

        private void HandleGenerationError(Exception exception, BrainView view, string title, StatusMessage progressMessage)
        {
            // The progress message is finished first on every error path, so it never stays in
            // progress.
            progressMessage.State = StatusMessage.MessageState.Finished;
            App.Messages.Post(progressMessage);

            // A cancellation not made by the user leaves failed false, so EndGeneration still
            // enters review with whatever text the editor then holds.
            if (exception is OperationCanceledException)
            {
                if (cancelledByUser)
                {
                    return;
                }
                ShowCancelledMessage(title);
                return;
            }


            failed = true;
            view.Brain.IsGenerating = false;
            NoteGeneration.CancellationSource = null;

            ShowErrorMessage(title, exception.Message);
        }

        private void EndGeneration(BrainView view, string title)
        {
            // Uses the session's current active thought, which must match the one BeginGeneration
            // passed to Begin.
            view.Brain.Activities.End(Session.CurrentBrain.ActiveThought, title);

            if (!cancelledByUser && !failed)
            {
                view.NotePanel.Mode = App.Defaults.NoteReviewMode;
                view.NotePanel.IsReviewVisible = true;
                view.Brain.IsGenerating = false;

                NoteGeneration.CancellationSource = null;

                NoteGeneration.IsNoteGenerationPendingConfirmation = true;
                view.Brain.IsReviewPending = true;
                view.NotePanel.Refresh();
            }

            // These run on every outcome, including failure and user cancellation, so
            // ChangesMarkup always compares the editor's current text with the snapshot.
            view.GeneratedNoteText = view.NoteEditor.GetText(view.NoteDocument);
            view.ReviewThought = view.Brain.ActiveThought;

            // BuildMarkup wraps inserted and deleted spans in the four marker strings, and each
            // marker is then swapped for an encoded display string. Every Replace works on the
            // previous result.
            var changes = Ixlerio.Text.TextDiff.BuildMarkup(view.OriginalNoteText, view.GeneratedNoteText, InsertStartMarker, InsertEndMarker, DeleteStartMarker, DeleteEndMarker).Replace(InsertStartMarker, DecodeString(";s", ""));

            changes = changes.Replace(DeleteStartMarker, DecodeString("»ó¢í", "0\u0001<\u0014Îþ/"));

            changes = changes.Replace(InsertEndMarker, DecodeString("", "§æH¥\u008BÆ"));

            changes = changes.Replace(DeleteEndMarker, DecodeString("Àéñúª\u0094\u009E\u0082\u0090Á&iszK@\\ZI-.|;0\n\u0002\u0006A¡ïöõ®Ç\u009CÕÜãáõ«ç", "â\u0001Ï\n}\u009A "));

            view.ChangesMarkup = changes;
        }

        private void CompleteGeneration(string title, StatusMessage progressMessage)
        {
            // The progress message is finished even on a user cancel, before the early return.
            progressMessage.State = StatusMessage.MessageState.Finished;
            App.Messages.Post(progressMessage);

            if (cancelledByUser)
            {
                return;
            }

            // The notice is created as persistent but switched to transient before posting.
            var message = StatusMessage.Create(Strings.Localize(DecodeString("ÜÍåÝÍ¥\u0080«»¹\u0091\u008B\u0085\u0091oi@zhJLX[^2$;5\u0011G", "¿Áh³Kíþfþ6÷dÀ") + title + DecodeString("H|rJYY][", "\u008C$±«\u0006D"), 0, false), StatusMessage.MessageState.Notice, MessageLifetime.Persistent);
            message.Progress = 100;
            message.Lifetime = MessageLifetime.Transient;
            App.Messages.Post(message);
        }

        private void ShowCancelledMessage(string title) => App.Messages.Post(StatusMessage.Create(Strings.Localize(DecodeString(">ïÃûïÇîÕÙÛ·\u00AD§³\u008E\u0086¡\u0099\u0089ljzy@\\FYS7e", "") + title + DecodeString("\\GCW^.%53", "Î«0tsvÛêýÏ\u00A0Î"), 0, false), StatusMessage.MessageState.Notice, MessageLifetime.Transient));

        private void ShowErrorMessage(string title, string error) => App.Messages.Post(StatusMessage.Create(Strings.Localize(DecodeString("> º|¼Àär\u008DKÛpÝ", "ÀÐ") + title + DecodeString("N", "\u0095îí¤]Ü1K®¬3½"), 0, false) + DecodeString("\u00A0«", "5\u00ADHo\u001DS") + error, StatusMessage.MessageState.Notice, MessageLifetime.Transient));

        protected AINoteCommand()
        {
        }

        /// <summary>
        /// Decoded once, when the type is initialized, and shared by all instances.
        /// </summary>
        private static readonly string InsertStartMarker = DecodeString("", "ò®o\u0095ÚÎue©ê\u0008");
        private static readonly string InsertEndMarker = DecodeString("(:KGCRL1)7?\u000F\u000CNH", "úñù-ï%X");
        private static readonly string DeleteStartMarker = DecodeString("LV\u001AààöîÄÌÜÂÜ¶¿óç", "ÝQ8\tI");
        private static readonly string DeleteEndMarker = DecodeString("YM\u0017\u001FííûóùÁÅÖ\u0098þ", "");
    }

    [ClassSubType("Notes.UpgradeToPro")]
    public class UpgradeToProCommand : AINoteCommand
    {
        /// <summary>
        /// This replaces the base check without calling it, so the command is enabled exactly when
        /// the user is not Pro.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
            => !App.IsPro;

        public override bool IsVisible(CommandContext context)
            => !App.IsPro;

        /// <summary>
        /// Instead of calling RunGeneration, it shows an upgrade prompt with two localized encoded
        /// strings.
        /// </summary>
        protected override void Execute(CommandContext context) => App.Messages.ShowUpgradePrompt(Strings.Localize(DecodeText("åØÔÝú¢¤\u00A0²\u008D\u0087Þ¢\u008Ea\u007Fu\u007FG}_gL*", ""), 0, false), Strings.Localize(DecodeText("YNEBWS e\u001C6\u0014\u0002\u001D[)óíãùûÃùÛë°¦", "\u0093z¸S\u000B]"), 1, false));

        /// <summary>
        /// Left empty because this command never starts a generation.
        /// </summary>
        protected override async Task GenerateAsync(BrainView view, string prompt, CancellationToken cancellationToken, SynchronizationContext synchronizationContext, StatusMessage progressMessage = null)
        {
        }

        /// <summary>
        /// Repeats the base XOR routine, because DecodeString is private to the base class and
        /// cannot be called here.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ ((seed + (index * 7)) % 255));
            }

            return new string(characters);
        }
    }
}
