/*
 * Pastes clipboard text that reads as an outline into the active brain as new thoughts. The
 * command is offered only for a selected writable thought in an editable brain, with no note
 * generation running or awaiting confirmation. The import runs on a background task and reports
 * progress, failure and completion through one reused status message. When the import result needs
 * an attach point, a modal dialog is shown on the application thread, and the imported root is
 * linked to the thought the user picks.
 */
using WelreLio.Brains;
using WelreLio.Model;
using WelreLio.Model.Import.TextOutline;
using WelreLio.Model.Results;
using WelreLio.Model.Transfer;

namespace WelreLio.Desktop.Commands
{
  [Command("Edit.PasteTextOutline")]
  public class PasteTextOutlineCommand : ThoughtCommand
  {
    public override bool CanExecute(CommandContext context)
    {
      // Pasting is blocked while note generation runs or awaits confirmation, even though
      // IsVisible may still report the command as visible.
      if (NoteGenerationState.IsNoteGenerationInProgress || NoteGenerationState.IsNoteGenerationPendingConfirmation)
        return false;
      return this.IsVisible(context) && BrainCommand.IsBrainEditable;
    }

    public override bool IsVisible(CommandContext context)
    {
      return this.HasSelectedThought && !this.SelectedThought.IsReadOnly && OutlineFormat.IsOutline(Xwt.Clipboard.GetText());
    }

    protected override void OnExecute(CommandContext context)
    {
      // The clipboard is read once here, before the task starts, and the lambda captures this
      // snapshot, so the import uses this text even if the clipboard changes later.
      string text = Xwt.Clipboard.GetText();
      // OnExecute returns at once without waiting; the wrapper logs any exception the background
      // task throws.
      global::WelreLio.Diagnostics.TaskLogging.EnableExceptionLogging(global::System.Threading.Tasks.Task.Run((global::System.Action) (() =>
      {
        // One message object is created, then its Text is changed and it is posted again for each
        // progress step and for the final result.
        StatusMessage message = StatusMessage.Create("", StatusMessage.MessageKind.Activity, MessagePriority.Normal);
        Outcome<ImportResult> outcome = App.Services.Resolve<IOutlineImporter>().Import(BrainCommand.ActiveBrain, text, (global::System.Action<string>) (progress =>
        {
          message.Text = progress;
          App.StatusBar.Post(message);
        }));
        if (((IOutcomeStatus<Outcome<ImportResult>>) outcome).Failed())
        {
          message.Text = Localizer.GetText(Decode("", "\u009Fù\u0018;µ0@ÅL:y.Ú"), 0, false);
          App.StatusBar.Post(message);
          return;
        }
        if (outcome.Item.RequiresAttachPoint)
        {
          // The task runs off the UI thread, so the dialog has to be marshalled onto the
          // application thread.
          Xwt.Application.ExecuteOnApplicationThread((global::System.Action) (() =>
          {
            AttachOutlineDialog dialog = new AttachOutlineDialog(outcome.Item);
            dialog.ShowModal(BrainCommand.MainWindow);
            // If the dialog closes with no thought chosen, the imported thoughts stay unlinked and
            // no status is posted.
            if (dialog.SelectedThought != null)
            {
              if (((IOutcomeStatus<Outcome<BrainData.Record>>) ((Brain) BrainCommand.ActiveBrain).CreateLink(outcome.Item.RootThought, dialog.SelectedThought, true)).Failed())
              {
                message.Text = Localizer.GetText(Decode("", ""), 0, false);
                App.StatusBar.Post(message);
              }
              else
              {
                message.Text = Localizer.GetText(Decode("", ""), 0, false);
                App.StatusBar.Post(message);
              }
            }
          }), true);
        }
        else
        {
          message.Text = Localizer.GetText(Decode("ÈåÿùïÐ\u0085âØ³³«\u009A¬\u0086\u0098\u0090\u008Cih`Fi@IT][#)", "\u000B°ùËkâ>²"), 0, false);
          App.StatusBar.Post(message);
        }
      })));
    }

    /// <summary>
    /// Derives a seed from the sum of the key's first four characters, so the key needs at least
    /// four. Each character is XORed with (seed + index*7) % 255; for example, a seed of 300 gives
    /// 45 at index 0 and 52 at index 1. Because XOR undoes itself, the same routine both encodes
    /// and decodes.
    /// </summary>
    private static string Decode(string value, string key)
    {
      char ch = (char) ((int) key[0] + (int) key[1] + (int) key[2] + (int) key[3]);
      char[] charArray = value.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ (uint) (((int) ch + index * 7) % (int) byte.MaxValue));
      return new string(charArray);
    }
  }
}
