/*
 * Implements the command that copies the selected thought within the open brain. It is offered
 * only for an editable open brain whose selection is a thought that is neither a type nor a tag,
 * and never while note generation is running or awaiting confirmation. Execute duplicates the
 * thought, tracks the copy, raises the duplicated event and reports the action as command
 * activity. Any exception is logged and shown to the user.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Common.Logging;
using WelreLio.AI;
namespace WelreLio.UI.Menus
{
    [CommandId("Thought.DuplicateThought")]
    public class DuplicateThoughtCommand : MenuCommand {

        public override bool CanExecute(CommandContext context) {
            // Note generation that is in progress or pending confirmation blocks duplication
            // outright.
            if (NoteGenerator.IsNoteGenerationInProgress || NoteGenerator.IsNoteGenerationPendingConfirmation)
                return false;
            return IsBrainOpen && IsEditable &&
                SelectedEntity is Thought node && node.Kind != ThoughtKind.Type && !(node.Kind == ThoughtKind.Tag);
        }
        public override bool IsVisible(CommandContext context) {
            // Visibility mirrors availability, so the item is hidden rather than greyed out when
            // duplication is not allowed.
            return CanExecute(context);
        }

        public override string GetLabel(CommandContext context) {
            // Unlike the delete and forget labels, this label takes no thought name as an
            // argument.
            return Localizer.GetText(Decode("ü©\u00A0¹º\u008C\u008DÞ", "Ù\u0013G\u008B`òV5") + KeySuffix, 0, false);
        }

        protected override void Execute(CommandContext context) {
            try
            {
                var thoughtNode = (Thought)SelectedEntity;
                // The brain duplicates a one-element id list and returns a result whose Item is
                // the copy. The copy is tracked before the duplicated event is raised with the
                // original and the copy.
                var duplicateThoughtNode = CurrentBrain
                    .DuplicateThoughts(new List<Guid> { thoughtNode.Id }, true)
                    .Item;
                EntityTracker.Track(duplicateThoughtNode);
                EntityEvents.RaiseDuplicated(SelectedEntity, duplicateThoughtNode.AsEntity(), true);
                // The reported activity is tagged as coming from a command with scope
                // ChangeScope.None, and it carries the brain's id and name.
                var sourceInfo = ActivitySource.Create(
                    Localizer.GetText(Decode("", "n0£v\t¦\u0005\u001A"), 0, false),
                    CurrentBrain.Id,
                    CurrentBrain.Info.Name,
                    ActivitySource.SourceKind.Command,
                    ChangeScope.None
                    );
                AppServices.Current.ReportActivity(sourceInfo);
            }
            catch (Exception e)
            {
                // A failure in any step above is logged with the exception and then shown in an
                // error dialog with the exception message. Nothing is rethrown.
                Log.Error(LogFormatter.Format(Decode("1\u0003áìàã÷ÊÂ\u0093Í©¡£³ý\u0087\u0084\u0082\u0080hfh,=_\u001BO", "VCqi¤²l\u0018µ"), new object[] { e }), 44);
                AppServices.Current.ShowError(Localizer.GetText(Decode("AviRIHS\u0013\u0001/;-N$\u0001\u0005\u0005×âþíøÎÙñÉ°¦¢", "´\"©\u008B9÷VQ\u0006)"), 0, false), e.Message);
            }
        }

        /// <summary>
        /// Same decoder as in the other commands: each character is XORed with (sum of the first
        /// four key characters + 7·index) mod 255.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Logger used by the failure path in Execute.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(Decode("", ""));
    }
}
