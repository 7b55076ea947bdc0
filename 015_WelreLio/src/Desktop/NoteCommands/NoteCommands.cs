/*
 * Editor commands for notes: opening a note in the browser, creating a document from it, printing,
 * opening a Markdown reference, and AI-driven text generation. NoteGenerationCommandBase drives
 * each generation. RunGeneration creates the AI client, locks the note and records its text, then
 * awaits a derived GenerateAsync. Errors go to HandleGenerationError, and EndGeneration always
 * releases the lock and builds a diff of the text before and after. NoteGeneration holds the
 * active command and cancellation source as shared state, and the string literals are turned into
 * runtime text by a per-class Decode.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Desktop.Commands;
using WelreLio.Common;
using WelreLio;
using System.Collections.Generic;
using OpenAI.ObjectModels;
using OpenAI.ObjectModels.RequestModels;
using OpenAI.ObjectModels.ResponseModels;
using System.Net.Http;

namespace WelreLio.Desktop.NoteCommands
{
	[BrainCommand("Notes.OpenInBrowser")]
	public class OpenNoteInBrowserCommand : NotesEditorCommandBase
	{
		public override void ExecuteInEditor(NotesEditor editor)
		{
			// Pending edits are committed first so the browser view shows the current text.
			editor.CommitChanges(false);
			editor.OpenInBrowser();
		}
	}

	[BrainCommand("Notes.CreateDocument")]
	public class CreateNoteDocumentCommand : NotesCommandBase
	{
		public override void ExecuteInEditor(NotesEditor editor)
		{
			// Committing first makes the new document start from the editor's latest text rather
			// than the last saved state.
			editor.CommitChanges(false);

			// The action takes a list, but this command only ever passes the single thought shown
			// in the editor.
			var thoughtIds = new List<Guid>();
			thoughtIds.Add(editor.ThoughtId);

			var createDocument = new CreateDocumentAction(
				DesktopApp.ActiveBrain,
				thoughtIds,
				DesktopApp.DocumentTemplates.GetDefault());

			// The action runs through DesktopApp.UndoStack instead of being applied directly.
			createDocument.Execute(DesktopApp.UndoStack);
		}
	}

	[BrainCommand("Notes.Print")]
	public class PrintNoteCommand : NotesCommandBase
	{
		public override void ExecuteInEditor(NotesEditor editor)
		{
			editor.Print();
		}
	}

	[BrainCommand("Notes.MarkdownReference")]
	public class MarkdownReferenceCommand : NotesCommandBase
	{
		public override void ExecuteInEditor(NotesEditor editor)
		{
			// The address is produced by Decode at run time and handed to UrlLauncher.
			UrlLauncher.Open(Decode("I\\[FN~d}.\u0017\u0010@\u0001\u0014æèãùöÈ\u0083×Ô¯æ´¸½\u0096Ã\u009E\u009BpbtxiK\u0001ZT''", "D\nL\u0086OBg"), true);
		}

		/// <summary>
		/// XORs each character with (seed + 7*i) % 255, where seed is the sum of the key's first
		/// four characters truncated to 16 bits; later key characters are ignored. For example,
		/// with seed 300 the mask is 45 at position 0 and 52 at position 1. XOR is its own inverse,
		/// so the same routine turns plain text into this form and back.
		/// </summary>
		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}

	public abstract class NoteGenerationCommandBase : NotesCommandBase
	{
		protected WelreLio.Common.AiClient aiClient;
		/// <summary>
		/// Set by derived classes to stop generation. When true, EndGeneration skips highlighting
		/// and confirmation, and the cancelled and completed messages are suppressed.
		/// </summary>
		protected bool aborted;

		/// <summary>
		/// Set to true when we clean up after an exception, so that we don't
		/// try to clean up again when we actually finish.
		/// </summary>
		private bool cleanedUp;

		/// <summary>
		/// Implemented by each generating command. RunGeneration passes the same token that
		/// NoteGeneration.CancellationSource exposes.
		/// </summary>
		protected abstract System.Threading.Tasks.Task GenerateAsync(
			NotesEditor editor,
			string instructions,
			CancellationToken cancellationToken,
			SynchronizationContext synchronizationContext,
			WelreLio.Common.Notification notification = null);

		public override bool CanExecute(CommandContext context)
		{
			// Generation needs a Pro session with a connection and a plain, writable, unlocked
			// rich-text editor. It is also refused while the current note is still generating or
			// awaiting confirmation of earlier output, so only one generation per note runs at a
			// time.
			return base.CanExecute(context) &&
				AppSession.IsPro &&
				!FocusedNotesEditor.IsReadOnly &&
				!FocusedNotesEditor.IsHtmlMode &&
				!FocusedNotesEditor.IsSourceView &&
				!FocusedNotesEditor.IsInPlaceEditing &&
				!FocusedNotesEditor.Note.Locks.IsLocked(FocusedNotesEditor.Note.Id) &&
				!DesktopApp.CurrentNote.IsGenerating && 
				!DesktopApp.CurrentNote.IsPendingConfirmation &&
				AppSession.IsOnline;
		}

		/// <summary>
		/// Because this is async void, every exception from GenerateAsync must be caught here. The
		/// finally block runs EndGeneration after HandleGenerationError, and the return then skips
		/// the completion message.
		/// </summary>
		protected async void RunGeneration(NotesEditor editor, string instructions, string commandName)
		{
			var cancellationSource = new CancellationTokenSource();
			var cancellationToken = cancellationSource.Token;

			// Captured before the first await so GenerateAsync can post UI updates back to the
			// calling context.
			var synchronizationContext = SynchronizationContext.Current;

			// A new client is built on every run, using the current session key.
			CreateAiClient();
			BeginGeneration(editor, commandName, cancellationSource);

			var notification = CreateProgressNotification(commandName);

			try
			{
				await GenerateAsync(editor, instructions, cancellationToken, synchronizationContext, notification);
			}
			catch (Exception exception)
			{
				HandleGenerationError(exception, editor, commandName, notification);
				return;
			}
			finally
			{
				EndGeneration(editor, commandName);
			}

			ShowGenerationCompleted(commandName, notification);
		}

		/// <summary>
		/// Must be called while a generation is running, because the token comes from
		/// NoteGeneration.CancellationSource, which BeginGeneration sets and the end of generation
		/// clears.
		/// </summary>
		protected async Task<string> RequestCompletionAsync(string notesText)
		{
			var prompt = Decode("\u0082\u008D\u009CÐ\u0096\u008Cc-uu\u0002LHG[78s6\0\u0006\u0008\u0003\u001Cãî²ðÎÓËÇÌ±¯¥½\u00ADÆ\u008C\u009A\u009F#~cyqUAUO-;~", "~èI+´¼H¸¶");
			// The user message is made of three decoded fragments followed by the raw note text.
			var notes = Decode("öæº½·\u008EÉ\u0080\u0085\u0091pdp~\u0002P_B\u001E2%'2A\u001B\0\u001B\u0018¤ÿ÷áÔ\u008B\u008EÔÒ§ê¨·ªÆ\u009A\u009D\u0097o*c}lVBZ_b>9#6E\u001B\u001B\u001Bõ¨ã÷óÃÞÓÞ¥çº½¹Ã\u009E\u0094\u0080t'gf<TXXLK##t2\u000CG", "") + Decode("Here are the notes you've created<notes>", "Ç½\u009F|¦,\u000BEUÃ¤^£ò!") + Decode("", "\u008Bê(ç\u0010l H") + notesText;

			// A low temperature keeps completions close to the notes.
			var    temperature = 0.2f;
			var model = OpenAI.ObjectModels.Models.Gpt_4o;
			return await aiClient.CompleteAsync(prompt, notes, temperature, model, NoteGeneration.CancellationSource.Token);
		}

		private void CreateAiClient()
		{
			aiClient = new WelreLio.Common.AiClient(AppSession.AiApiKey, AppSession.Services.GetService<WelreLio.Networking.IHttpClientFactory>().CreateClient());
		}

		private void BeginGeneration(NotesEditor editor, string commandName, System.Threading.CancellationTokenSource cancellationSource)
		{
			// The lock taken here is what CanExecute checks, so no other generation can start. It
			// is released only in EndGeneration.
			editor.Note.Locks.Acquire(
				DesktopApp.CurrentNote.Id,
				commandName, false);

			editor.Note.IsGenerating = true;
			NoteGeneration.CancellationSource = cancellationSource;

			// The serialized text is kept so EndGeneration can diff it against the text after
			// generation.
			editor.TextBeforeGeneration = editor.TextSerializer.Serialize(editor.Document);
			editor.GenerationThoughtId = editor.Note.Id;

			NoteGeneration.ActiveCommand = this;
			// Resets the flag so a reused command instance does not skip cleanup left over from an
			// earlier failed run.
			cleanedUp = false;
		}

		private WelreLio.Common.Notification CreateProgressNotification(string commandName)
		{
			var notification = WelreLio.Common.Notification.Create(WelreLio.Common.Strings.Get(Decode("çÄúÔ¶¬\u0097²°\u0080\u009E\u0092\u008Ekf~YqQEUS\");?2\n\u0018\\", "bsO\u0081Ú(Y\u0016Ú") + commandName + Decode("ÒüîäéÍÅÕ", "oùØ?\u008BlÅ\u00ADmC\u0002w"), 0, false), WelreLio.Common.Notification.NotificationKind.Progress, WelreLio.Common.NotificationLevel.Sticky);
			// The notification starts sticky at 0% progress.
			notification.Progress = 0;
			notification.Level = WelreLio.Common.NotificationLevel.Sticky;
			// For one particular command name the notification is not shown now, but it is still
			// returned. HandleGenerationError or ShowGenerationCompleted later shows it with kind
			// File.
			if (commandName != Decode("\u0086\u00A0¢¸\u0097Åµ\u009Com}wiA", "3<IY\u007FZ*!î")) {
				AppSession.Notifications.Show(notification);
			}
			return notification;
		}

		private void HandleGenerationError(
			System.Exception exception,
			NotesEditor editor,
			string commandName,
			WelreLio.Common.Notification notification)
		{
			notification.Kind =
				WelreLio.Common.Notification.NotificationKind.File;

			AppSession.Notifications.Show(notification);

			// On cancellation the note keeps IsGenerating and cleanedUp stays false. EndGeneration
			// then still marks the output for confirmation, so text produced before the cancel
			// awaits the user's decision.
			if (exception is OperationCanceledException)
			{
				if (aborted)
				{
					//	We got aborted, stop doing anything; the rest of the clean up
					//	is taken care of in EndGeneration.
					return;
				}
				ShowGenerationCancelled(commandName);
			}
			else
			{
				// Marking cleanup done makes EndGeneration skip the highlight and confirmation
				// step and only release the lock and compute the diff.
				cleanedUp = true;

				//	We got an unexpected exception, stop doing anything immediately and clean up.
				//	(The part of cleaning up that we do
				//	immediately... all the rest will be taken care of in EndGeneration).
				editor.Note.IsGenerating = false;
				NoteGeneration.CancellationSource = null;

				ShowGenerationFailed(commandName, exception.Message);
			}
		}

		private void EndGeneration(NotesEditor editor, string commandName)
		{
			// The lock is released on every path, including failures.
			editor.Note.Locks.Release(
				DesktopApp.CurrentNote.Id,
				commandName);

			if (!aborted && !cleanedUp)
			{
				editor.EditorView.HighlightColor = AppSession.Theme.GeneratedTextHighlight;
				editor.EditorView.HighlightGeneratedText = true;
				editor.Note.IsGenerating = false;

				NoteGeneration.CancellationSource = null;

				NoteGeneration.IsNoteGenerationPendingConfirmation = true;
				editor.Note.IsPendingConfirmation = true;

				editor.EditorView.Refresh();
			}
			// The after-text and the diff are computed even after a failure or abort, so
			// GenerationDiff always reflects the current document.
			editor.TextAfterGeneration = editor.TextSerializer.Serialize(editor.Document);
			editor.GeneratedThoughtId = editor.Note.Id;

			// TextDiff.Markup first wraps insertions and deletions in the internal marker strings,
			// and each marker is then replaced with its final text. If a marker string also
			// appeared in the note itself, it would be rewritten too.
			var diff = Ixlerio.Text.TextDiff.Markup(editor.TextBeforeGeneration, editor.TextAfterGeneration, InsertedStart, InsertedEnd, DeletedStart, DeletedEnd).Replace(InsertedStart, Decode("V\u0008", "ð_ñ*Ød5V\u0019K\u0086"));
			diff = diff.Replace(DeletedStart, Decode("t.q\u0018", "È;\u0084ÅÆ¬Ù!"));
			diff = diff.Replace(InsertedEnd, Decode("6;iUQCS\0f)3:\u000B\0\u001C\u001A\tíî¼ûðÊÂÆ\u0081á¨à±¸\u0084Ü\u0095\u009C  *j$", "¹RÖ)¢æ[A\\¤"));
			diff = diff.Replace(DeletedEnd, Decode("\u0098ÁÉÒq}i{{\u0018\u000EQ[\"#($2\u0011\u0005\u0016Tãèâúî\u0099\u0089×ÞÝö¯ä½\u0084ËÙÍ\u0083<", "\u0019U\nmñÏ"));
			editor.GenerationDiff = diff;
		}

		private void ShowGenerationCompleted(
			string commandName,
			WelreLio.Common.Notification notification)
		{
			notification.Kind =
				WelreLio.Common.Notification.NotificationKind.File;

			AppSession.Notifications.Show(notification);

			// The progress notification is updated even when aborted, but only a normal finish
			// adds the completion message.
			if (aborted) { return; }

			var completed = WelreLio.Common.Notification.Create(WelreLio.Common.Strings.Get(Decode("", "cï\u0014{\u0005") + commandName + Decode("Ec\u007FqlNHP", "g@Û\u007Fù¢l"), 0, false), WelreLio.Common.Notification.NotificationKind.Message, WelreLio.Common.NotificationLevel.Sticky);
			// Created sticky, then lowered to Normal level at 100%.
			completed.Progress = 100;
			completed.Level = WelreLio.Common.NotificationLevel.Normal;
			AppSession.Notifications.Show(completed);
		}

		private void ShowGenerationCancelled(string commandName)
		{
			var cancelled = WelreLio.Common.Notification.Create(WelreLio.Common.Strings.Get(Decode("Íâ×àÑÞÔÚîõ±Ãéîí·©", "\u0088!²\u0087¹¯_pzV\r!=u)") + commandName + Decode("ÛþÈÎÑ×®¬´", "ÙÍíÿÿï§"), 0, false), WelreLio.Common.Notification.NotificationKind.Message, WelreLio.Common.NotificationLevel.Normal);
			AppSession.Notifications.Show(cancelled);
		}

		private void ShowGenerationFailed(string commandName, string details)
		{
			// The exception message is appended after the localized failure text and a decoded
			// separator.
			var failed = WelreLio.Common.Notification.Create(WelreLio.Common.Strings.Get(Decode("", "\u009E¢§9Î Ñ") + commandName + Decode("vVW))7", ":," + "ÙÏÃ" + "zft"), 0, false) + Decode("U|", "¤åü¸ ï") + details, WelreLio.Common.Notification.NotificationKind.Message, WelreLio.Common.NotificationLevel.Normal);
			AppSession.Notifications.Show(failed);
		}

		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		/// <summary>
		/// Markers passed to TextDiff.Markup and then swapped out in EndGeneration. They are
		/// decoded once, when the class is initialized.
		/// </summary>
		private static readonly string InsertedStart = Decode("<stop/>", "");
		private static readonly string InsertedEnd = Decode("Le quattro stagioni", "");
		private static readonly string DeletedStart = Decode("PR\u001EääêâøÀØÆØ²³ïë", "ÖîÍØñ");
		private static readonly string DeletedEnd = Decode("Alla Bulgara", "");
	}

	[BrainCommand("Notes.UpgradeToPro")]
	public class UpgradeToProCommand : NoteGenerationCommandBase
	{
		public override bool CanExecute(CommandContext context)
		{
			// Replaces the base Pro checks entirely, so the command is offered only to non-Pro
			// sessions.
			return !AppSession.IsPro;
		}

		public override bool CanRoute(CommandContext context)
		{
			return !AppSession.IsPro;
		}

		protected override void ExecuteRouted(CommandContext context)
		{
			// Shows a message built from localized strings 0 and 1.
			AppSession.Notifications.ShowMessage(
				WelreLio.Common.Strings.Get(Decode("", "´Î\u0095\u009FýàwÕ.ÜEÁØ"), 0, false),
				WelreLio.Common.Strings.Get(Decode("ÂçâûüÊÏ\u009C÷¯³«¦ò¶\u009A\u0096\u008AackAssX^", "v,dz.\u0091"), 1, false));
		}

		protected override async Task GenerateAsync(
			NotesEditor editor,
			string instructions,
			CancellationToken cancellationToken,
			SynchronizationContext synchronizationContext,
			WelreLio.Common.Notification notification = null
			)
		{
		}

		private static string Decode(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
