/*
 * Runs an AI note task from start to finish and reports its progress through status notifications.
 * StartTask sets up a prompt client, marks the session busy and snapshots the selected content,
 * then awaits the subclass's ExecuteTask. After that it runs UpdateAnimation in a finally block,
 * which snapshots the content again and builds a tagged change summary, and then reports
 * completion, cancellation or failure. State is shared through static AiRuntime and AiSession
 * members and through the hasFailed and isSilent fields, so GetCompletion depends on StartTask
 * having already created the client and cancellation source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using OpenAI.ObjectModels;
using Ixlerio.Text;
using WelreLio.Core;
using WelreLio.Net;

namespace MineNix.Ai;
public abstract class BaseAiTask : ExtendableObject
{
	/// <summary>
	/// Marker strings handed to TextDiff.Build to wrap inserted and deleted runs; UpdateAnimation
	/// later swaps each marker for display text.
	/// </summary>
	private static readonly string InsertedStartTag = Decode ("/;HF\\SO0.6*\u0014\u0006\u001C\u0001]½", "");
	private static readonly string InsertedEndTag = Decode ("", "");
	private static readonly string DeletedStartTag = Decode ("", "\u009F2\u008DÖ}");
	private static readonly string DeletedEndTag = Decode ("", "");

	protected PromptManager promptManager;
	/// <summary>
	/// When true, the success commit in UpdateAnimation and the completion and cancellation
	/// messages are skipped.
	/// </summary>
	protected bool isSilent;
	/// <summary>
	/// Set only on a non-cancellation exception; UpdateAnimation reads it to skip committing the
	/// result.
	/// </summary>
	private bool hasFailed;

	protected abstract Task ExecuteTask (AiTaskContext task, string request, CancellationToken cancelToken, SynchronizationContext syncContext, StatusNotification notification = null);

	/// <summary>
	/// Gates the task on the base check, a Pro licence, AI availability, no pending confirmation or
	/// loading work, an unlocked session and no busy or pending result in the current session.
	/// </summary>
	public override bool CanExecuteTask (NoteSelection selection)
	{
		return base.CanExecuteTask (selection) && AppConfig.IsPro && !AiWorkspace.IsNoteGenerationPendingConfirmation && !AiWorkspace.IsTaskExecutionPendingConfirmation && !AiWorkspace.IsRegisteringExtensionFunctions && !AiWorkspace.IsLoadingProVersion && !AiWorkspace.Session.IsLocked (AiWorkspace.Session.Key) && !AiSession.Current.IsBusy && !AiSession.Current.HasPendingResult && AppConfig.IsAiAvailable;
	}

	/// <summary>
	/// Because the finally block runs before the early return in catch, UpdateAnimation runs on
	/// success, cancellation and failure alike; ReportCompletion runs only when ExecuteTask
	/// finishes without throwing.
	/// </summary>
	protected async void StartTask (AiTaskContext task, string request, string executionId)
	{
		var token = new CancellationTokenSource();
		var cancelToken = token.Token;
		var syncContext = SynchronizationContext.Current;
		InitAiClient();
		StartAnimation(task, executionId, token);
		var notification = CreateProgressNotification(executionId);
		try
		{
			await ExecuteTask (task, request, cancelToken, syncContext, notification);
		}
		catch (Exception e)
		{
			CancelTask (e, task, executionId, notification);
			return;
		}
		finally
		{
			UpdateAnimation (task, executionId);
		}
		ReportCompletion (executionId, notification);
	}

	/// <summary>
	/// Needs promptManager from InitAiClient and the token source published by StartAnimation, so
	/// it is only usable while a StartTask run is active; the caller's text is appended after a
	/// fixed prefix.
	/// </summary>
	protected async Task<string> GetCompletion (string str)
	{
		var key = Decode ("\u0091\u00A0£ý\u0085\u0099\u0097Ù`f/seTN@M`+/;;\u0016\u000B\u0016\u001D_ïãàþÐÙÂÒÊ\u00A0¾ó»\u008F\u008CÏ\u0082\u008Fdb`v@\\@D\u0013", "");
		var req = Decode ("ß½ÓÂÞÕà·¼ºª\u008A\u008E\u0094Øyh{5kJ^Y\u0018L) 1{\u0016\u000C\u0008\u0003R¥íýþ\u0081ÑÀÃ\u009D³¢¾µÀ\u0095\u008B\u0086\u008Ckev9WNZ]\u001C4\"0,\u007F\n\u000C\u001A\u001C÷è÷ò¾ÑÄÖ\u009Aµ\u00AD·¢ý\u008D\u0098Ò\u008Esa{bxJ\u000B[Wn", "P!!\u0004\u0012\u000Cq/é") + Decode ("T{nP\tBRM5#=)\u0004H\u0002\u0003\u000Eð«áðÍ×ÂÌ\u009C¡¯ñ¬·\u0083Í\u009A\u009Ano1wy\u0006Y\\^b%199\u0010\r\u0014\u001F¡éáò½ÊÄÆÑ©©©õ¹\u008F\u0099\u0094Ø-'g;y\r\n\u0016\u007FZ4 55EI\u001F\u0005^¢ÅðÿÍÉÁÒÔ§ìüÓê", "") + Decode ("±\u0084\u0096Úvlhc>RD\\I$h#73\u0003\u001E\u0013\u001Eå§÷úé\u0083ÝØÔÓæ©±¯\u0087\u008A\u0084×\u0097u-uh\u0002O_[R*; `kb", "") + str;
		float temperature = 0.2f;
		var model = Models.Gpt_4o;
		// Cancels through the shared AiRuntime source rather than a token passed in, so a cancel
		// request affects whichever task published that source.
		return await promptManager.RequestCompletion (key, req, temperature, model, AiRuntime.CancellationSource.Token);
	}

	private void InitAiClient()
	{
		promptManager = new PromptManager(AppConfig.AiOptions, AppConfig.Services.Resolve<IHttpClientFactory>().CreateClient());
	}

	/// <summary>
	/// Sums the first four key chars, then XORs each input char with (sum + i*7) % 255; for
	/// example, with a sum of 10, index 2 is XORed with 24.
	/// </summary>
	private static string Decode(string input, string key)
	{
		char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = input.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((keySum + i * 7) % 255));
		}
		return new string(chars);
	}

	private void StartAnimation(AiTaskContext task, string executionId, CancellationTokenSource syncSource)
	{
		task.Session.Indicator.Start (AiSession.Current.Key, executionId, false);
		task.Session.IsBusy = true;
		// Published globally so GetCompletion and other code can cancel this run; cleared again on
		// failure or successful commit.
		AiRuntime.CancellationSource = syncSource;
		task.ContentBefore = task.Document.Capture (task.Selection);
		task.SessionKeyBefore = task.Session.Key;
		AiRuntime.CurrentTask = this;
		// Reset on every start because the same instance can run again and hasFailed would
		// otherwise carry over.
		hasFailed = false;
	}

	private StatusNotification CreateProgressNotification(string executionId)
	{
		var notification = StatusNotification.Create (Localizer.GetText (Decode ("", "¸\u0014±Ö²'c¾Ø") + executionId + Decode ("#\u0003\u001F÷øúôÆ", ""), 0, false), StatusNotification.NotificationState.Running, NotificationDisplay.Sticky);
		notification.Progress = 0;
		notification.Display = NotificationDisplay.Sticky;
		// The progress notification is always returned and later closed, but it is posted only for
		// IDs other than one fixed value.
		if (executionId != Decode ("", "¬ïGwÔÚ¹\u000CL$"))
		{
			AppConfig.Notifications.Post (notification);
		}
		return notification;
	}

	private void CancelTask(Exception exc, AiTaskContext task, string str, StatusNotification notification)
	{
		notification.State = StatusNotification.NotificationState.Closed;
		AppConfig.Notifications.Post (notification);
		if (exc is OperationCanceledException)
		{
			if (isSilent)
			{
				return;
			}
			ShowCancelledMessage(str);
			return;
		}
		else
		{
			// Marking failure here, before the finally block runs, keeps UpdateAnimation from
			// committing the result.
			hasFailed = true;
			task.Session.IsBusy = false;
			AiRuntime.CancellationSource = null;

			ShowErrorMessage(str, exc.Message);
		}
	}

	private void UpdateAnimation(AiTaskContext task, string str)
	{
		task.Session.Indicator.Stop (AiSession.Current.Key, str);
		if (!isSilent && !hasFailed)
		{
			task.Result.Owner = AppConfig.Account.Current;
			task.Result.IsCompleted = true;
			task.Session.IsBusy = false;
			AiRuntime.CancellationSource = null;
			AiRuntime.IsNoteGenerationPendingConfirmation = true;
			task.Session.HasPendingResult = true;
			task.Result.Commit();
		}
		// The after-snapshot and change summary are built on every path, including failure, so the
		// ChangeSummary always reflects the current document.
		task.ContentAfter = task.Document.Capture (task.Selection);
		task.SessionKeyAfter = task.Session.Key;

		// Build wraps changes in the marker tags, and the Replace calls then turn each marker into
		// its display form, with the inserted start replaced first.
		var summary = TextDiff.Build (task.ContentBefore, task.ContentAfter, InsertedStartTag, InsertedEndTag, DeletedStartTag, DeletedEndTag).Replace (InsertedStartTag, Decode ("\u000FG", "»\u000E83pFV["));
		summary = summary.Replace (DeletedStartTag, Decode ("c\u001BJ\u0015", "Û#\"8ÏØþWÚ\u0081Ò\u0098B@äOÙ"));
		summary = summary.Replace (InsertedEndTag, Decode ("", "5<)zâÉ\u0018²\u00A0B¤"));
		summary = summary.Replace (DeletedEndTag, Decode ("\u0090ÙÁ+yeasC\u0010\u0016Y#*;0,\n\u0019\u001D\u001E¬ëàúòÖ\u0091\u0091ß¦¥þ·ì\u0085\u008CÓÑ:z4", "ÑKig5§\u0003D\u0082"));
		task.ChangeSummary = summary;
	}

	private void ReportCompletion(string str, StatusNotification notification)
	{
		notification.State = StatusNotification.NotificationState.Closed;
		AppConfig.Notifications.Post (notification);
		if (isSilent)
		{
			return;
		}
		// Created as Sticky but switched to Transient below, so the final display mode is
		// Transient.
		var done = StatusNotification.Create (Localizer.GetText (Decode (",\u001D5íýõÐûËÉÁÛµ¡\u00A0¸\u0093\u008B\u009F\u009B\u009FhknbtKEA\u0017", "") + str + Decode ("", "_»!£ß9¬±\u0019"), 0, false), StatusNotification.NotificationState.Notice, NotificationDisplay.Sticky);
		done.Progress = 100;
		done.Display = NotificationDisplay.Transient;
		AppConfig.Notifications.Post (done);
	}

	private void ShowCancelledMessage(string s)
	{
		var message = StatusNotification.Create (Localizer.GetText (Decode ("z+\u0007?#;\"\t\u001D\u001FóéûÿòÊåÝÍ©¡§¶½\u0097\u0083\u009E\u0096s)", "kç\u0016Ñ\u0018Ü¦»¥") + s + Decode ("OrtBMCZX ", "/\u0013ãå\u001FäyG¿"), 0, false), StatusNotification.NotificationState.Notice, NotificationDisplay.Transient);
		AppConfig.Notifications.Post (message);
	}

	private void ShowErrorMessage(string s, string error)
	{
		// The exception message is appended after the localized text without being translated.
		var message = StatusNotification.Create (Localizer.GetText (Decode ("ÄåÝõÕÍèÓÓ¡¹³\u00AD\u0089\u0088\u0080»\u0093pbtpCFZ\\S-9\u007F", "æ+\u0006m\u0088péOTÀª") + s + Decode ("}# <2:", "ø¡RNR\u008D\u0096ý"), 0, false) + Decode ("\u0087Î", "") + error, StatusNotification.NotificationState.Notice, NotificationDisplay.Transient);
		AppConfig.Notifications.Post (message);
	}
}
