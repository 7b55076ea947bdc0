/*
 * Defines the menu operations that act on the selected or focused note, and each concrete
 * operation class carries an OperationKey attribute. The simple operations pass straight to the
 * note view, the notes window, the AI operation executor or the URL launcher. The abstract base
 * runs operations that may call an LLM in a fixed order: it snapshots the note text and id, marks
 * AI processing active, publishes a progress message and awaits the subclass's work. In a finally
 * block it then restores state, captures the new text and builds a marked diff, and it reports
 * finished, cancelled or failed notices through the AI notifier. Text literals are turned into
 * strings at run time by a private XorSimple helper.
 */
namespace WelreLio.AiTopic.OperationsForSelectedNote;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;


using Ixlerio.Text;
using WelreLio.Globals;
using WelreLio.Domain.Common.NodeOrSelectionDescriptors;
using WelreLio.Ai;
using WelreLio.Http;


[OperationKey("Notes.ToggleShowWordCount")]
public class ToggleShowWordCountOperation : OperationForSelectedNote
{
	public override void Execute(FullParamsWithSelectedNote fullParamsWithSelectedNote)
	{
		fullParamsWithSelectedNote.NoteView.ToggleShowWordCount();
	}

	/// <summary>
	/// The checked state comes from the app-wide setting, so shortParams is ignored and every note
	/// shows the same state.
	/// </summary>
	public override bool IsChecked(ShortParams shortParams)
	{
		return WelreLioAPIsHolder.AppSettings.ShowNotesWordCount;
	}
}



[OperationKey("Notes.OpenInBrowser")]
public class OpenInBrowser : OperationForFocusedNote
{
	public override void Execute(FullParamsWithSelectedNote fullParamsWithSelectedNote)
	{
		fullParamsWithSelectedNote.GetOrCreateNotesWindow(false);
		fullParamsWithSelectedNote.OpenNoteInBrowser();
	}
}



[OperationKey("Notes.CreateDocument")]
public class CreateDocumentOperation : OperationForSelectedNote
{
	public override void Execute(FullParamsWithSelectedNote fullParamsWithSelectedNote)
	{
		// The notes window is requested before the executor is built because the executor later
		// writes into TheAiWriter.NotesWindow.
		fullParamsWithSelectedNote.GetOrCreateNotesWindow(false);


		var noteEntityIds = new List<Guid> { fullParamsWithSelectedNote.NoteEntityId };

		// The executor receives a one-element list holding only the selected note's id, plus the
		// commands tree view's selected path as read at this moment.
		var operationExecutor = new TheAiOperationExecutor(TheAiWriter.MenuEntrySource, noteEntityIds, TheAiWriter.CommandsTreeView.GetSelectedPath());

		operationExecutor.Execute(TheAiWriter.NotesWindow);
	}
}




[OperationKey("Notes.Print")]
public class PrintOperation : OperationForSelectedNote
{
	public override void Execute(FullParamsWithSelectedNote fullParamsWithSelectedNote)
	{
		fullParamsWithSelectedNote.NoteView.PrintNote();
	}
}



[OperationKey("Notes.MarkdownReference")]
public class MarkdownReferenceOperation : OperationForSelectedNote
{
	public override void Execute(FullParamsWithSelectedNote fullParamsWithSelectedNote)
	{
		// The address is produced by XorSimple at call time and passed to TheUrlLauncher.OpenUrl
		// together with true.
		TheUrlLauncher.OpenUrl(XorSimple("+>%(,\\B[\u000cõþ¾ãöÀÎÁÛ¨¦áµ²\u0089Ä\u0096\u0096b{ {|V@VV7)c<2\u0005\u0005", ""), true);
	}


	/// <summary>
	/// shift is the sum of the key's first four characters, and character i is XORed with (shift +
	/// 7i) % 255. For example, a shift of 300 gives masks 45, 52 and 59 for i = 0, 1 and 2. The
	/// mask never exceeds 254, so only the low eight bits of each character change. Because XOR
	/// undoes itself, running the output through again with the same key restores the input.
	/// </summary>
	private static string XorSimple(string text, string key)
	{
		var shift = (char)(key[0] + key[1] + key[2] + key[3]);

		var chars = text.ToCharArray();

		for (var i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((shift + i * 7) % 255));
		}

		return new(chars);
	}
}




public abstract class OperationForSelectedNoteThatMayUseLlmRequests : OperationForSelectedNote
{
	/// <summary>
	/// A new instance is created at the start of every run, and GetGptAnswerFromPrompt dereferences
	/// it with "!", so it must be used only after ExecuteOperationWithLlmRequests has begun.
	/// </summary>
	protected TheLlmApiCaller? theLlmApiCaller;
	/// <summary>
	/// When true, a successful or cancelled run publishes no finished or cancelled notice, and the
	/// confirmation UI is not shown. It is never set in this class.
	/// </summary>
	protected bool canCloseOpenedAiDialogIfVisible;
	/// <summary>
	/// It is cleared at every run start and set only for non-cancellation exceptions. The catch
	/// runs before the finally, so ResetAiProcessingActive sees the value in time to skip the
	/// confirmation UI after a failure.
	/// </summary>
	private bool hasFailed;


	public override bool IsEnabled(ShortParams shortParams)
	{
		// A run sets a document message for the note, along with the processing flag, so these
		// checks disable the operation while any AI run or confirmation is pending for the active
		// note.
		return base.IsEnabled(shortParams) && WelreLioAPIsHolder.HasAiWriterAccess && !AppsState.IsInDialogMode && !AppsState.IsInCommandPicker && !AppsState.IsInThoughtPicker && !AppsState.IsInSearchMode && !AppsState.NoteViewDependants.HasDocumentMessage(AppsState.NoteViewDependants.NoteEntityIdGuidAsString) && !TheAiWriter.ActiveNoteDependants.IsAiProcessingActive && !TheAiWriter.ActiveNoteDependants.IsAskingForConfirmation && WelreLioAPIsHolder.IsNotesTopicActiveAndNoteSelected;
	}



	/// <summary>
	/// The caller passes noteEntityIdGuidAsString as the second argument. The token belongs to the
	/// source created for this run, and the context is the one captured on the calling thread,
	/// which may be null.
	/// </summary>
	protected abstract Task ExecuteOperationOnNoteWithRequestThatMayUseLlms(FullParamsWithSelectedNote fullParamsWithSelectedNote, string operationTargetQuestion, CancellationToken cancellationToken, SynchronizationContext? currentSynchronizationContext, AiOperationProgress? operationProgress = null);


	/// <summary>
	/// Because this method is async void, callers cannot await it, and the outcome is visible only
	/// through notifier messages and the state flags. The steps before the try block run outside
	/// its exception handling.
	/// </summary>
	protected async void ExecuteOperationWithLlmRequests(FullParamsWithSelectedNote fullParamsWithSelectedNote, string noteEntityIdGuidAsString, string operationUiName)
	{
		var cancellationTokenSource = new CancellationTokenSource();
		var cancellationToken = cancellationTokenSource.Token;
		// The context is captured before the first await so the subclass can post UI work back to
		// the calling thread.
		var currentSynchronizationContext = SynchronizationContext.Current;

		InitializeTheAiApiCaller();
		// The before-text and the cancellation source are stored before the subclass starts, so
		// the diff compares against the pre-run text and the UI can cancel through
		// AiProcessingState.VisibleCancellationTokenSource.
		SetAiProcessingActive(fullParamsWithSelectedNote, operationUiName, cancellationTokenSource);

		var operationProgress = CreateRequestParameters(operationUiName);

		try
		{
			await ExecuteOperationOnNoteWithRequestThatMayUseLlms(fullParamsWithSelectedNote, noteEntityIdGuidAsString, cancellationToken, currentSynchronizationContext, operationProgress);
		}
		catch (Exception exception)
		{
			OnException(exception, fullParamsWithSelectedNote, operationUiName, operationProgress);
			// Returning here skips OnFinished, but the finally block still runs first.
			return;
		}
		finally
		{
			ResetAiProcessingActive(fullParamsWithSelectedNote, operationUiName);
		}

		OnFinished(operationUiName, operationProgress);
	}


	/// <summary>
	/// The prompt is three run-time decoded fragments followed by the request, sent at temperature
	/// 0.2 to Gpt_4o. Cancellation uses the token of
	/// AiProcessingState.VisibleCancellationTokenSource, which during a run is the same source
	/// whose token the subclass received.
	/// </summary>
	protected async Task<string> GetGptAnswerFromPrompt(string request)
	{
		var systemInstruction = XorSimple("\u001F\"!{\u0003\u001B\u0015W\u001Fë¬öâÑÍÝÂ\u009D¨ª¼¾\u0095\u0086\u0089\u0090Ümef|RW\\PH&8q91\u0002M\0\tãçãûÿÑÃÁ\u0094", "");
		var prompt = XorSimple("ÿ\u009D³¢¾µÀ\u0097\u009C\u009A\u008Amow9YH[\u0015K*>9x,\t\0\u0011[öìèã²\u0085ÍÝÞá±\u00A0£ý\u0093\u0082\u009E\u0095!zjemKEV\u00197.:=|\u0014\u0002\u0010\u000C_êìúü×È×Ò\u009E±¤¶ú\u0095\u008D\u0097\u0082Ýl\u007F3mSA[BX*k;7N", "hxta\u00135\u008Dè") + XorSimple("JuTZ\u000FDX7;=7\u0013\u0002N\u0018\tðþ±ëöËÝØÂâ«µ÷ª\u008D\u0089Ó\u0094cdu7qC\u000CGR$h#73\u0003\u001E\u0013\u001Eå§ïûø\u0083ÄÞÌ×¯£³û\u0087\u0085\u0083\u0092Þ+-}5G\u0007\u0010\u0010y >>;\u000FOO\u0019\u000F¤¬ÛúÅËÏÛØª©ööÕì", "vNº\u0093À^¬\u0007³{ï#ø\u0017_úÓ|") + XorSimple("\u0099¼¾Â\u009D\u0095\u008F\u008A&z|tQL\u0010[_++&;\u0006\rO\u000F\u0012ñ«åðÌË\u008EÑÙ·¯²¬ÿ\u008F\u009EÔ\u009Ap*wwsJBCHxCZ", "") + request;
		var temperature = 0.2f;
		var model = OpenAI.ObjectModels.Models.Gpt_4o;

		return await theLlmApiCaller!.GetCompletionRequestAnswerAsync(systemInstruction, prompt, temperature, model, AiProcessingState.VisibleCancellationTokenSource.Token);
	}


	private void InitializeTheAiApiCaller()
	{
		// Each run gets a fresh HttpClient from IHttpClientFactory and the current subscription
		// flag.
		theLlmApiCaller = new(WelreLioAPIsHolder.UserHasFullSubscription, WelreLioAPIsHolder.ServiceProvider.GetRequiredService<IHttpClientFactory>().CreateClient());
	}


	private void SetAiProcessingActive(FullParamsWithSelectedNote fullParamsWithSelectedNote, string operationUiName, CancellationTokenSource cancellationTokenSource)
	{
		fullParamsWithSelectedNote.NoteViewDependants.NoteEdit.SetDocumentMessage(TheAiWriter.ActiveNoteDependants.NoteEntityIdGuidAsString, operationUiName, false);

		fullParamsWithSelectedNote.NoteViewDependants.IsAiProcessingActive = true;

		AiProcessingState.VisibleCancellationTokenSource = cancellationTokenSource;

		fullParamsWithSelectedNote.NoteTextBeforeAiProcessing = fullParamsWithSelectedNote.NoteStorage.GetNoteText(fullParamsWithSelectedNote.NoteLocation);

		fullParamsWithSelectedNote.NoteIdBeforeAiProcessing = fullParamsWithSelectedNote.NoteViewDependants.NoteEntityIdGuidAsString;

		AiProcessingState.CurrentlyProcessedAiOperation = this;

		hasFailed = false;
	}


	private static string XorSimple(string text, string key)
	{
		var shift = (char)(key[0] + key[1] + key[2] + key[3]);

		var chars = text.ToCharArray();

		for (var i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((shift + i * 7) % 255));
		}

		return new(chars);
	}


	/// <summary>
	/// The progress message starts at 0 percent as a Progress message. It is published for every
	/// operation name except one fixed name compared here.
	/// </summary>
	private AiOperationProgress CreateRequestParameters(string operationUiName)
	{
		var operationProgress = AiOperationProgress.Create(TheAiTexts.Localize(XorSimple("ÜÍåÝÍ¥\u0080«»¹\u0091\u008B\u0085\u0091oi@zhJLX[^2$;5\u0011G", "") + operationUiName + XorSimple("ÈÖÈÂÃ×««", "\u0091¢\u0098Îýjc"), 0, false), AiOperationProgress.ProgressState.Active, AiMessageKind.Progress);

		operationProgress.ProgressPercent = 0;

		operationProgress.MessageKind = AiMessageKind.Progress;

		if (operationUiName != XorSimple("Ìæäòí\u008BëÖÔ¤º®¢¸", "ëÞõÁÁ\u0005¶ÂÉ\u009B"))
		{
			WelreLioAPIsHolder.AiNotifier.Publish(operationProgress);
		}

		return operationProgress;
	}




	/// <summary>
	/// The progress message is marked Ended and published on every exception path. Cancellation
	/// does not set hasFailed, so the finally block still shows the confirmation UI unless
	/// canCloseOpenedAiDialogIfVisible is set. On failure, the processing flag and the cancellation
	/// source are cleared here because ResetAiProcessingActive skips that block when hasFailed is
	/// true.
	/// </summary>
	private void OnException(Exception exception, FullParamsWithSelectedNote fullParamsWithSelectedNote, string operationUiName, AiOperationProgress operationProgress)
	{
		operationProgress.State = AiOperationProgress.ProgressState.Ended;

		WelreLioAPIsHolder.AiNotifier.Publish(operationProgress);

		if (exception is OperationCanceledException)
		{
			if (canCloseOpenedAiDialogIfVisible)
			{
				return;
			}

			OnCancelled(operationUiName);

			return;
		}

		hasFailed = true;

		fullParamsWithSelectedNote.NoteViewDependants.IsAiProcessingActive = false;

		AiProcessingState.VisibleCancellationTokenSource = null;

		OnFailure(operationUiName, exception.Message);
	}


	private void ResetAiProcessingActive(FullParamsWithSelectedNote fullParamsWithSelectedNote, string operationUiName)
	{
		fullParamsWithSelectedNote.NoteViewDependants.NoteEdit.RemoveDocumentMessage(TheAiWriter.ActiveNoteDependants.NoteEntityIdGuidAsString, operationUiName);

		// When canCloseOpenedAiDialogIfVisible is true, the processing flag and the cancellation
		// source are left unchanged by this method.
		if (!canCloseOpenedAiDialogIfVisible && !hasFailed)
		{
			fullParamsWithSelectedNote.NoteView.AiConfirmationMode = WelreLioAPIsHolder.AppSettings.AiConfirmationMode;
			fullParamsWithSelectedNote.NoteView.IsAiConfirmationVisible = true;
			fullParamsWithSelectedNote.NoteViewDependants.IsAiProcessingActive = false;
			AiProcessingState.VisibleCancellationTokenSource = null;
			AiProcessingState.IsNoteGenerationPendingConfirmation = true;
			fullParamsWithSelectedNote.NoteViewDependants.IsAskingForConfirmation = true;
			fullParamsWithSelectedNote.NoteView.ShowAiConfirmation();
		}

		// The after-text and the diff are always built, even after a failure or cancellation.
		fullParamsWithSelectedNote.NoteTextAfterAiProcessing = fullParamsWithSelectedNote.NoteStorage.GetNoteText(fullParamsWithSelectedNote.NoteLocation);

		fullParamsWithSelectedNote.NoteIdAfterAiProcessing = fullParamsWithSelectedNote.NoteViewDependants.NoteEntityIdGuidAsString;

		// CreateMarkedDiff wraps changes in four marker strings, and each marker is then replaced
		// by decoded display text, in the order first, third, second, fourth.
		var changesDiff = TextDiff.CreateMarkedDiff(fullParamsWithSelectedNote.NoteTextBeforeAiProcessing, fullParamsWithSelectedNote.NoteTextAfterAiProcessing, FirstDiffMarker, SecondDiffMarker, ThirdDiffMarker, FourthDiffMarker).Replace(FirstDiffMarker, XorSimple("\u008BÃ", ""));
		changesDiff = changesDiff.Replace(ThirdDiffMarker, XorSimple("\u0010J\u0015D", "Þiorß\u008A\"Ó\u0011"));
		changesDiff = changesDiff.Replace(SecondDiffMarker, XorSimple("*?mQU__|j-7>\u000F\u000C\0\u0016õéê¸ÿÌÆÞÊ\u0085å¬ä½\u0084\u0088À\u0091\u0098$$.f\u0018", "´ðÏ\u009A\u0080?"));
		changesDiff = changesDiff.Replace(FourthDiffMarker, XorSimple("", "~ýóA "));

		fullParamsWithSelectedNote.AiChangesDiff = changesDiff;
	}


	/// <summary>
	/// The original progress message is always closed. The success notice, shown at 100 percent as
	/// Information, is skipped when canCloseOpenedAiDialogIfVisible is set.
	/// </summary>
	private void OnFinished(string operationUiName, AiOperationProgress operationProgress)
	{
		operationProgress.State = AiOperationProgress.ProgressState.Ended;

		WelreLioAPIsHolder.AiNotifier.Publish(operationProgress);

		if (canCloseOpenedAiDialogIfVisible)
		{
			return;
		}

		var finishedProgress = AiOperationProgress.Create(TheAiTexts.Localize(XorSimple("", "®»\u000BYÓ;tî\u009F\u0019]\u00AD") + operationUiName + XorSimple("h\\R*99=;", "ÒÚë\u0094{A¹t"), 0, false), AiOperationProgress.ProgressState.Notification, AiMessageKind.Progress);

		finishedProgress.ProgressPercent = 100;
		finishedProgress.MessageKind = AiMessageKind.Information;

		WelreLioAPIsHolder.AiNotifier.Publish(finishedProgress);
	}


	private void OnCancelled(string operationUiName)
	{
		var cancelledProgress = AiOperationProgress.Create(TheAiTexts.Localize(XorSimple("", "]/§.Bh") + operationUiName + XorSimple("", ""), 0, false), AiOperationProgress.ProgressState.Notification, AiMessageKind.Information);

		WelreLioAPIsHolder.AiNotifier.Publish(cancelledProgress);
	}



	private void OnFailure(string operationUiName, string errorMessage)
	{
		// The separator and the exception message are appended after Localize, so the error text
		// itself is not localized.
		var failureProgress = AiOperationProgress.Create(TheAiTexts.Localize(XorSimple("", "yÀÑ-Ì®\u0017\u008A¹5\u008BÕ7a") + operationUiName + XorSimple("ý£\u00A0¼²º", "éîûæ\u008AC3Þ\u0099è"), 0, false) + XorSimple("\u0082µ", "") + errorMessage, AiOperationProgress.ProgressState.Notification, AiMessageKind.Information);

		WelreLioAPIsHolder.AiNotifier.Publish(failureProgress);
	}




	/// <summary>
	/// The four markers are static strings built once when the type initializes and are used only
	/// by the diff replacement in ResetAiProcessingActive.
	/// </summary>
	private static readonly string FirstDiffMarker = XorSimple("", "\u008BT½©þ=zõ}");
	private static readonly string SecondDiffMarker = XorSimple("", "õR¯µ\u0012\u008AC¿Ò");
	private static readonly string ThirdDiffMarker = XorSimple("K_áéÿÿÕÍËÅÉ¥¹¦øÞ", "û§N\u0085sm\u001E;µ");
	private static readonly string FourthDiffMarker = XorSimple("", "(\u001A&ê^çIn");
}
