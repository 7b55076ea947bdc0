/*
 * Adds a paste command that turns outline-shaped clipboard text into a brain outline through the
 * AI outline service. IsVisible decides whether the command appears at all, and CanExecute also
 * blocks it while note generation is running or awaiting confirmation, or when the brain is
 * read-only. OnExecute takes a snapshot of the clipboard text, then runs the outline request on a
 * background task. Progress, failure and authorization messages are all written into one shared
 * notification. Only the preview dialog and the paste itself are sent back to the application
 * thread.
 */
using System;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Data;
using WelreLio.Diagnostics;
using Xwt;

namespace WelreLio.Desktop.Commands.Handlers;

[CommandHandler("Edit.PasteTextOutline")]
public class EditPasteTextAsOutlineCommandHandler : AICommandHandlerBase
{
    /// <summary>
    /// Note generation takes priority, so the command stays disabled whenever generation is in
    /// progress or pending confirmation, even if the clipboard holds parseable text.
    /// </summary>
    public override bool CanExecute(CommandContext context)
    {
        if (NoteGenerationState.IsNoteGenerationInProgress || 
            NoteGenerationState.IsNoteGenerationPendingConfirmation)
        {
            return false;
        }
        
        return IsVisible(context) && CommandHandlerBase.IsBrainEditable;
    }

    /// <summary>
    /// All three conditions must hold. The clipboard is re-read and re-parsed on every call, so
    /// visibility follows the current clipboard contents.
    /// </summary>
    public override bool IsVisible(CommandContext context)
    {
        return IsAIEnabled && 
               !AISettings.IsDisabled && 
               AI.Outlines.OutlineText.CanParse(Clipboard.GetText());
    }

    protected override void OnExecute(CommandContext context)
    {
        // The clipboard is read here, on the calling thread, before Task.Run starts. The
        // background work then uses this snapshot instead of touching the clipboard itself.
        string text = Clipboard.GetText();
        TaskLogging
            .EnableExceptionLogging(Task.Run(delegate
            {
                // One notification object is reused for progress and for every final message. Each
                // update changes Message and shows the same object again instead of creating new
                // ones.
                Notification notification = Notification.Create("", Notification.NotificationKind.Progress, NotificationPriority.Normal);
                Results.Response<OutlineResult> response = App.Services.Get<AI.Outlines.IOutlineService>()
                    .CreateOutline(CommandHandlerBase.CurrentBrain, text, delegate(string progress)
                    {
                        notification.Message = progress;
                        App.Notifications.Show(notification);
                    });
                if (((Results.Outcome<Results.Response<OutlineResult>>)response).IsFailure())
                {
                    notification.Message = Localization.GetText(DecodeString("o@DT0=~\u0007?\u0016\u0018\u00165ñíý÷éÍÄÜÿ¡®¢°¸", ":mp\u000Eà³S_!nA¥l"), 0, false);
                    App.Notifications.Show(notification);
                    return;
                }
                // Response.Item is used only after the failure check has returned early. An
                // unauthorized result gets its own message and never opens the dialog.
                if (response.Item.IsAuthorized)
                {
                    // The dialog must run on the application thread because the callback runs on a
                    // thread-pool task.
                    Application.ExecuteOnApplicationThread(delegate
                    {
                        OutlinePreviewDialog dialog = new OutlinePreviewDialog(response.Item);
                        dialog.Run(CommandHandlerBase.MainWindow);
                        // A null SelectedOutline means the user picked nothing, so the method ends
                        // without a paste and without a further message.
                        if (dialog.SelectedOutline != null)
                        {
                            if (((Results.Outcome<Results.Response<Transfer.TransferFormat.Package>>)((BrainUI)CommandHandlerBase.CurrentBrain).PasteOutline(response.Item.Outline, dialog.SelectedOutline, true)).IsFailure())
                            {
                                notification.Message = Localization.GetText(DecodeString("àÝÇÑ·¸ý\u008A\u0080\u009B\u009B\u0093²uia{UA@X{%\"><\u0004", "Ô-q6h\\¾j"), 0, false);
                                App.Notifications.Show(notification);
                                return;
                            }
                            notification.Message = Localization.GetText(DecodeString("»\u0094qg}b3tJAM%\u0008>0.\u0002\u001E\u0018\u0017\u0011Õø÷øÇÌÔÒÚ", "µìñ^¶ù\u007FÓ\u000FvÖÑ"), 0, false);
                            App.Notifications.Show(notification);
                        }
                    }, true);
                }
                else
                {
                    notification.Message = Localization.GetText(DecodeString("üÑ³¥£¬ñ¶\u008C\u0087\u008FfEa}mGY]T,\u001A%4=\0\t\u0017\u001Få", "PfØ&þ\u0099"), 0, false);
                    App.Notifications.Show(notification);
                }
            }));
    }

    /// <summary>
    /// Each char is XORed with a mask of (seed + i * 7) % 255, where seed is the sum of the first
    /// four key chars wrapped to a char. The mask therefore always falls in 0–254, and the key must
    /// have at least four chars or indexing throws. For example, a seed of 300 gives a mask of 45
    /// at index 0 and 52 at index 1.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
        }
        return new string(array);
    }
}
