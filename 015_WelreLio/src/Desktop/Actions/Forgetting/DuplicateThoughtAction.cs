/*
 * Offers an action that copies the active thought and pastes the copy back into it, then reports
 * the outcome through desktop notifications. It is disabled while note generation runs or awaits
 * confirmation, with no open brain or edit rights, and for type and tag thoughts. Visibility
 * follows the same rule. OnExecute runs copy, clipboard preparation, paste and the success notice
 * in order inside one try block, so an exception in any step is logged and shown as an error
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.Client.ActionExecution;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.Entities.Copying;
using WelreLio.Shell;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Actions.Forgetting
{
    [Action("Thought.DuplicateThought")]
    public class DuplicateThoughtAction : BrainAction
    {
        private static readonly ILogger Log = LogManager.GetLogger(Decrypt("", ".è¹O["));

        public override bool IsEnabled(ActionContext context)
        {
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }

            // Short-circuiting means Kind is read only after a brain is open and editable. The
            // as-casts give null if ActiveThought is not a Thought.
            return BrainAction.IsBrainOpen &&
                    BrainAction.CanEdit &&
                    (BrainAction.ActiveThought as Thought).Kind != ThoughtKind.Type &&
                    (BrainAction.ActiveThought as Thought).Kind != ThoughtKind.Tag;
        }

        /// <summary>
        /// Visibility mirrors enablement, so the item is hidden, not greyed out, whenever it cannot
        /// run.
        /// </summary>
        public override bool IsVisible(ActionContext context) => IsEnabled(context);

        public override string GetTitle(ActionContext context) =>
            Localizer.GetText(Decrypt("8íäýöðÁ\u0082", "\u0089v°ÊjÍÒ") + MenuSuffix, 0, false);

        protected override void OnExecute(ActionContext context)
        {
            try
            {
                var thought = (Thought)BrainAction.ActiveThought;
                // CopyThoughts takes a list of ids, here only the active one. Its Item is the
                // bundle used for both the clipboard and the paste.
                CopyBundle bundle = ((BrainSession)BrainAction.Brain).CopyThoughts(new List<Guid> { thought.Id }, true).Item;
                ClipboardHelper.Prepare(bundle);
                // The copy is pasted into the same thought it was taken from.
                PasteHelper.PasteInto(BrainAction.ActiveThought, bundle.ToPasteData(), true);

                Notification notification = Notification.Create(
                    Localizer.GetText(Decrypt("æ×Ê³¦©°ò¦\u008E\u0098\u008C.C{epJIPLZ\u0012%;.\u0005\u0001\u0004", "%\u0081P´\u008A@ó"), 0, false),
                    ((BrainSession)BrainAction.Brain).Store,
                    ((BrainSession)BrainAction.Brain).Metadata.BrainId,
                    Notification.Severity.Success,
                    NotificationStyle.Default);
                DesktopApp.Notifier.Show(notification);
            }
            catch (Exception ex)
            {
                // Any failure in copy, paste or notification lands here. It is logged with the
                // exception and shown to the user with the exception message.
                Log.Error(LogFormat.Format(Decrypt("ðÄ\u00A0¯¡¬¶\u0089\u0083Ô\u008Ckc}}?EBDB+'7m~\u001E\\\u000E", "¢ëô2"), new object[] { ex }), 45);
                DesktopApp.Notifier.ShowError(Localizer.GetText(Decrypt("\u00A0\u0091\u0088pkv}1cI]Ol\n?''1\u0004\u001C\u000FæàûÓïÖÄÀ", "ÝMøÉÄ~¡T\u009F5¢_\u0096"), 0, false), ex.Message);
            }
        }

        /// <summary>
        /// Same XOR decoding as in the other actions. The key is the sum of the first four chars of
        /// keyText, and each char is XORed with (key + 7i) % 255. An empty text yields an empty
        /// result.
        /// </summary>
        private static string Decrypt(string text, string keyText)
        {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] data = text.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (char)(data[i] ^ ((key + (i * 7)) % 255));
            }
            return new string(data);
        }
    }
}
