/*
 * An operation offered only to users without AI writer access, built on the LLM base class. Its
 * LLM work method is empty, and AfterExecuting shows a message built from two localized strings
 * through the AI notifier.
 */
namespace WelreLio.AiTopic.OperationsForSelectedNote;

using System.Threading;
using System.Threading.Tasks;
using WelreLio.Globals;
using WelreLio.Domain.Common.NodeOrSelectionDescriptors;
using WelreLio.Ai;



[OperationKey("Notes.UpgradeToPro")]
public class UpgradeToProOperation : OperationForSelectedNoteThatMayUseLlmRequests
{
	/// <summary>
	/// The base checks are not called, so this is enabled exactly when AI writer access is missing,
	/// which is the opposite of the base requirement.
	/// </summary>
	public override bool IsEnabled(ShortParams shortParams)
	{
		return !WelreLioAPIsHolder.HasAiWriterAccess;
	}


	/// <summary>
	/// The same access rule applies when the menu is shown for a note that AI has already
	/// processed.
	/// </summary>
	public override bool IsEnabledWhenShowingAlreadyAiProcessedNoteAsInOperationMenu(ShortParams shortParams)
	{
		return !WelreLioAPIsHolder.HasAiWriterAccess;
	}


	protected override void AfterExecuting(ShortParams shortParams)
	{
		WelreLioAPIsHolder.AiNotifier.ShowMessage(TheAiTexts.Localize(XorSimple("¶\u0085\u009BcHprV@_Y\u0010\u0010<4(\0\u000C\n\"\u0012Ôùý", "=ô\tµÁçwX\u0004£\u0090JM"), 0, false), TheAiTexts.Localize(XorSimple("ù®¥¢·³\u0080Å¼\u0096um|8HTL@X$\"\u001A:\u000C\u0011\u0005", ""), 1, false));
	}


	/// <summary>
	/// The empty body completes at once, so no LLM request is made.
	/// </summary>
	protected override async Task ExecuteOperationOnNoteWithRequestThatMayUseLlms(FullParamsWithSelectedNote fullParamsWithSelectedNote, string operationTargetQuestion, CancellationToken cancellationToken, SynchronizationContext? currentSynchronizationContext, AiOperationProgress? operationProgress = null)
	{
	}


	/// <summary>
	/// This duplicates the base helper's logic because that copy is private.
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
