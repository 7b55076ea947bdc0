/*
 * Runs an AI rewrite of a note as a tracked background job and then prepares a review of what
 * changed. Subclasses supply GenerateAsync and call RunGeneration, which creates the AI client,
 * records the note text before the run and registers the cancellation source. It then awaits the
 * subclass's work and, whatever the outcome, computes a before/after diff for the editor's review
 * view. CompleteAsync is the shared request helper, and it reads its token from the cancellation
 * source that BeginGeneration registers. The failed flag carries the outcome from HandleError into
 * FinishGeneration.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.AI;
using WelreLio.Net;

namespace WelreLio.Commands.Notes
{
	public abstract class AiNoteCommand : NoteCommand
	{
		/// <summary>
		/// Marker pairs that TextDiff.Compare wraps around removed and added spans;
		/// FinishGeneration then swaps each marker for its display text.
		/// </summary>
		private static readonly string RemovedStartTag = Decode("ZL\u001D\u0015ñìâãûÁßÇÛ³¼îè", "ö\\ÉIF©\\bÝÃ\u000E");
		private static readonly string RemovedEndTag = Decode("À%b|jEUZPX&$5ya", "\u0084ºdYfà3üy\u0007Ûè");
		private static readonly string AddedStartTag = Decode("ÏÛfl|rj@H@N :;wc", "ZÜïÌS=y");
		private static readonly string AddedEndTag = Decode("Ç\"nttzRHP^,-qi", "");

		protected AiClient aiClient;
		/// <summary>
		/// Set by subclasses; when true, cancellation and completion notices are not posted and the
		/// editor is not switched into review.
		/// </summary>
		protected bool runsSilently;
		/// <summary>
		/// Reset by BeginGeneration and set by HandleError so FinishGeneration can skip the review
		/// setup after a non-cancellation error.
		/// </summary>
		private bool failed;

		protected abstract Task GenerateAsync(NoteContext context, string input, CancellationToken token, SynchronizationContext syncContext, StatusMessage status = null);

		/// <summary>
		/// Offers AI commands only when AI is enabled, the app is online and the brain is writable
		/// and idle. The current thought must be unlocked, not already generating and not holding
		/// an unconfirmed result, so runs never overlap.
		/// </summary>
		public override bool IsEnabled(CommandQuery query)
		{
			return base.IsEnabled(query)
				&& BrainApp.IsAiEnabled
				&& !BrainState.IsReadOnly
				&& !BrainState.IsSyncing
				&& !BrainState.IsImporting
				&& !BrainState.IsExporting
				&& !BrainState.Thought.IsLocked(BrainState.Thought.Id)
				&& !Workspace.CurrentThought.IsGeneratingNote
				&& !Workspace.CurrentThought.HasGeneratedNotePending
				&& BrainApp.IsOnline;
		}

		/// <summary>
		/// The catch runs before the finally, so on error FinishGeneration sees failed already set.
		/// Because the catch returns, the completion notice is posted only when GenerateAsync
		/// succeeds.
		/// </summary>
		protected async void RunGeneration(NoteContext context, string input, string title)
		{
			CancellationTokenSource cancellation = new CancellationTokenSource();
			CancellationToken token = cancellation.Token;
			// Captured before the first await so the subclass can post editor updates back to the
			// calling thread.
			SynchronizationContext syncContext = SynchronizationContext.Current;
			// Must precede GenerateAsync, because CompleteAsync calls through aiClient.
			CreateClient();
			BeginGeneration(context, title, cancellation);
			StatusMessage status = PostStartMessage(title);
			try
			{
				await GenerateAsync(context, input, token, syncContext, status);
			}
			catch (Exception ex)
			{
				HandleError(ex, context, title, status);
				return;
			}
			finally
			{
				FinishGeneration(context, title);
			}
			PostCompletedMessage(title, status);
		}

		/// <summary>
		/// Appends noteText to the end of the user prompt and uses a low temperature of 0.2. The
		/// token comes from NoteGeneration.Cancellation, so this must run after BeginGeneration has
		/// stored the source.
		/// </summary>
		protected async Task<string> CompleteAsync(string noteText)
		{
			string systemPrompt = Decode(",\u0013öªðêú\u0086ÌÚ\u009B§±\u00A0²¬\u0091Ì\u009F\u009Blnevy@\u000CZT5-=&/\u0001\u001F\u0017\u000B\u00A0æàñ¼×ØÐÖÌª¬\u00A0´\u0090Ç", "T\u0084é²°Ï");
			string userPrompt = Decode("%S\rèäã¶íÖÄÄÐ¤¢î¬³\u0096Ê\u0086\u0091to.fsNO\u0011LZ>9x{\u0003\u0007\u0014W\u0007êù³íÈÄÃ\u0096Ï¡¸¢¶\u008E\u0083Î\u0082\u0095pc2nHFZ\u0015P\"$6->\u0001\u0008T\u000Fêì°ãûÝØ\u0093Ó²è¸¤´\u0090\u009F\u0097\u0097!aa8", "8RJ\u0097}M")
				+ Decode("7\u001A\tñªãýìÖÂÚÈ§é½¢\u00AD\u0091Ì\u0080\u0093oy|n>GI\u0013N)-o8<\t\u000ER\u0016æ§úýù\u0083ÆÐÖØ³¬³¾Â\u0088\u009E\u0093Þhb`sKGW\u0017[)?6zLH\u0006X\u0018ª«µÞÅÕÃÔÒäê¾ªÿÁ¤\u0097\u009Eok\u007F|vE\n\u001A1H", "lÄ^Þ\u000C")
				+ Decode("{^Xd?7!\u0014G\u0019\u001D\u0013ðï±ôþÈÊÁÚ¥¬ð®±\u0090Ì\u0084\u0093ne0s{QIPNa!<v<\u0017K\u0014\u0016ìëáâï\u0099\u00A0»", "'¾wÑ\u008C\u0099(lçúÜ")
				+ noteText;
			float temperature = 0.2f;
			string model = OpenAI.ObjectModels.Models.Gpt_4o;
			return await aiClient.ChatAsync(systemPrompt, userPrompt, temperature, model, NoteGeneration.Cancellation.Token);
		}

		/// <summary>
		/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's
		/// first four characters. For example, with a seed of 10, the character at index 2 is XORed
		/// with 24. Applying the same key twice gives back the input.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] letters = encoded.ToCharArray();
			for (int index = 0; index < letters.Length; index++)
			{
				letters[index] = (char)(letters[index] ^ (seed + index * 7) % 255);
			}
			return new string(letters);
		}

		private void CreateClient()
		{
			aiClient = new AiClient(BrainApp.AiApiKey, BrainApp.Services.GetService<IHttpClientFactory>().CreateClient());
		}

		private void BeginGeneration(NoteContext context, string title, CancellationTokenSource cancellation)
		{
			context.Thought.Brain.SetThoughtBusy(Workspace.CurrentThought.Id, title, false);
			context.Thought.IsGeneratingNote = true;
			NoteGeneration.Cancellation = cancellation;
			// Snapshot taken before any change so FinishGeneration can diff against it.
			context.NoteTextBefore = context.Notes.GetMarkdown(context.NoteThought);
			context.GeneratingThoughtId = context.Thought.Id;
			NoteGeneration.ActiveCommand = this;
			failed = false;
		}

		private StatusMessage PostStartMessage(string title)
		{
			StatusMessage status = StatusMessage.Create(Localizer.Translate(Decode("", "") + title + Decode("", "^ùÄ({"), 0, false), StatusMessage.MessageState.Running, MessageKind.Progress);
			status.Progress = 0;
			status.Kind = MessageKind.Progress;
			if (title != Decode("/\u0007\u001B\u0013\u000EªÌ÷÷ÅÕÏÁÙ", ""))
			{
				BrainApp.Notifications.Show(status);
			}
			return status;
		}

		private void HandleError(Exception exception, NoteContext context, string title, StatusMessage status)
		{
			status.State = StatusMessage.MessageState.Finished;
			BrainApp.Notifications.Show(status);
			// Cancellation is not treated as a failure, so FinishGeneration still enters review
			// for non-silent runs.
			if (exception is OperationCanceledException)
			{
				if (runsSilently)
				{
					return;
				}
				PostCancelledMessage(title);
				return;
			}
			failed = true;
			context.Thought.IsGeneratingNote = false;
			NoteGeneration.Cancellation = null;
			PostErrorMessage(title, exception.Message);
		}

		private void FinishGeneration(NoteContext context, string title)
		{
			context.Thought.Brain.ClearThoughtBusy(Workspace.CurrentThought.Id, title);
			// Puts the editor into review and sets the pending flags, which keep IsEnabled false
			// until the result is handled.
			if (!runsSilently && !failed)
			{
				context.Editor.Mode = BrainApp.Settings.ReviewEditorMode;
				context.Editor.IsReviewing = true;
				context.Thought.IsGeneratingNote = false;
				NoteGeneration.Cancellation = null;
				NoteGeneration.IsNoteGenerationPendingConfirmation = true;
				context.Thought.HasGeneratedNotePending = true;
				context.Editor.Refresh();
			}
			// Runs on every outcome, so ReviewMarkup always reflects the note's current text.
			context.NoteTextAfter = context.Notes.GetMarkdown(context.NoteThought);
			context.GeneratedThoughtId = context.Thought.Id;
			string markup = Ixlerio.Text.TextDiff.Compare(context.NoteTextBefore, context.NoteTextAfter, RemovedStartTag, RemovedEndTag, AddedStartTag, AddedEndTag).Replace(RemovedStartTag, Decode("\u0015M", "°\u0005m\u000Cû#Zºd¸"));
			markup = markup.Replace(AddedStartTag, Decode("\u008FÇî±", "\u0011R\u001E4Ý4®ñ"));
			markup = markup.Replace(RemovedEndTag, Decode("åÎ\u009E\u0080\u0082oo,:}GN_\\0&%9:H\u000F\u001C\u0016îúµµü\u0094ÍÔØð¡¨÷õÙ\u0097Ë", ""));
			markup = markup.Replace(AddedEndTag, Decode("", "\u001A½B\u0085§Ëå"));
			context.ReviewMarkup = markup;
		}

		private void PostCompletedMessage(string title, StatusMessage status)
		{
			status.State = StatusMessage.MessageState.Finished;
			BrainApp.Notifications.Show(status);
			if (runsSilently)
			{
				return;
			}
			StatusMessage message = StatusMessage.Create(Localizer.Translate(Decode("KxVpRHs^,,\"6*\u000C\u0003\u001D4îüæðôÇÊÆÐ¯©½û", "³k#Ç\u0093ªëx\u001D") + title + Decode("JztH[GSY", "Rh%,°\u008Cë\nt"), 0, false), StatusMessage.MessageState.Info, MessageKind.Progress);
			message.Progress = 100;
			message.Kind = MessageKind.Normal;
			BrainApp.Notifications.Show(message);
		}

		private void PostCancelledMessage(string title)
		{
			StatusMessage message = StatusMessage.Create(Localizer.Translate(Decode("", "") + title + Decode("", ""), 0, false), StatusMessage.MessageState.Info, MessageKind.Normal);
			BrainApp.Notifications.Show(message);
		}

		private void PostErrorMessage(string title, string errorText)
		{
			StatusMessage message = StatusMessage.Create(Localizer.Translate(Decode("", "s¯ú5Ü") + title + Decode("YGDX^&", "°\u0015¨°>f¸ãÒÙï\u001B\r"), 0, false) + Decode("\0K", "&ñ\u0016\u000Cf") + errorText, StatusMessage.MessageState.Info, MessageKind.Normal);
			BrainApp.Notifications.Show(message);
		}
	}
}
