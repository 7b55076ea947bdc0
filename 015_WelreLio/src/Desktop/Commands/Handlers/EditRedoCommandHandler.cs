/*
 * Adds a Redo command that works in one of two places. When the notes editor has focus, it uses
 * that editor's own undo manager. Otherwise it uses the current brain's undo stack, taking its
 * label text from the first redo entry's description. After a brain redo it shows a notification
 * naming the redone step, and it declares itself as not adding to undo history.
 */
using System.Linq;
using WelreLio.Core;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Desktop.Commands.Handlers;

[CommandHandler("Edit.Redo")]
public class EditRedoCommandHandler : CommandHandlerBase
{
    public override string GetLabel(CommandContext context)
    {
        if (CommandHandlerBase.HasBrainWindow && CommandHandlerBase.NotesEditor.HasFocus)
        {
            // In the notes editor, the label gets an empty argument because the editor's undo
            // manager exposes no description here.
            return Localization.GetText(DecodeString("ÜÉÀÙÚ¬\u00ADþ", "EditRedo") + LabelSuffix, new string[1] { "" });
        }
        string args = "";
        if (CommandHandlerBase.HasBrain)
        {
            // The first redo item is the one Redo(1) will apply. When none exists, the label
            // argument stays an empty string.
            UndoStack.Entry entry = ((BrainUI)CommandHandlerBase.CurrentBrain).GetUndoStack().RedoItems.FirstOrDefault();
            if (entry != null)
            {
                args = entry.Description;
            }
        }
        return Localization.GetText(DecodeString("ÍúñÎËßÜ\u0091", "AÀ\u0091úº\u0006øi\u00AD") + LabelSuffix, new string[1] { args });
    }

    public override bool CanExecute(CommandContext context)
    {
        if (CommandHandlerBase.HasBrainWindow && CommandHandlerBase.NotesEditor.HasFocus)
        {
            return CommandHandlerBase.NotesEditor.UndoManager.CanRedo;
        }
        if (CommandHandlerBase.HasBrain)
        {
            return ((BrainUI)CommandHandlerBase.CurrentBrain).GetUndoStack().RedoItems.Count > 0;
        }
        return false;
    }

    protected override void OnExecute(CommandContext context)
    {
        if (CommandHandlerBase.HasBrainWindow && CommandHandlerBase.NotesEditor.HasFocus)
        {
            CommandHandlerBase.NotesEditor.UndoManager.Redo();
            return;
        }
        // This relies on at least one redo entry existing, as CanExecute checks. The description
        // is captured before Redo(1) runs so the notification names the step being redone.
        string description = ((BrainUI)CommandHandlerBase.CurrentBrain).GetUndoStack().RedoItems.FirstOrDefault().Description;
        ((BrainUI)CommandHandlerBase.CurrentBrain).Redo(1);
        var notification = Notification.CreateForBrain(Localization.GetText(DecodeString("æ×Ê³¦©°ò", "DIö'aã\u0013<") + LabelSuffix, new string[1] { description }), ((BrainUI)CommandHandlerBase.CurrentBrain).BrainId, ((BrainUI)CommandHandlerBase.CurrentBrain).Info.Name, Notification.NotificationKind.Information, NotificationPriority.Normal);
        App.Notifications.Show(notification);
    }

    /// <summary>
    /// Same mask as the sibling handlers, (seed + i * 7) % 255, computed in unsigned arithmetic.
    /// Because the operands are non-negative, the results match and stay in 0–254.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (int)((ulong)(c + (uint)i * 7u) % 255uL));
        }
        return new string(array);
    }

    /// <summary>
    /// Running redo must not itself be recorded as a new undoable step.
    /// </summary>
    public override bool AddsToUndoHistory => false;
}
