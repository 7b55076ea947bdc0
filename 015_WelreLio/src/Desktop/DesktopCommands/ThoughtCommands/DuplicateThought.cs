/*
 * Desktop command that duplicates the selected thought in the active brain view and reports the
 * outcome. IsEnabled blocks it while note generation runs or awaits confirmation, and also for
 * Type and Tag thoughts; IsApplicable reuses that same test. Execute has the view duplicate a
 * one-item id list, records usage, passes the source and the copy's id to
 * ThoughtDuplicationIndicatorHelper and shows a success notification naming the brain. Any
 * exception is logged and shown as an error notification instead.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;
using WelreLio.Views;

namespace WelreLio.Desktop.DesktopCommands.ThoughtCommands
{
    /// <summary>
    /// Command for duplicating a thought
    /// </summary>
    [DesktopCommand("Thought.DuplicateThought")]
    public class DuplicateThought : DesktopCommand
    {
        /// <inheritdoc />
        public override bool IsEnabled(CommandContext context)
        {
            // Duplication is blocked while note generation is running or waiting for confirmation.
            if (NoteGenerationHelper.IsNoteGenerationInProgress
                || NoteGenerationHelper.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }

            // Type and Tag thoughts are excluded; any other kind can be duplicated.
            return IsGeneralEnabled
                   && IsBrainLoaded
                   && (SelectedThought as Thought).Kind != ThoughtKind.Type
                   && !((SelectedThought as Thought).Kind == ThoughtKind.Tag);
        }

        /// <inheritdoc />
        public override bool IsApplicable(CommandContext context)
        {
            // Applicability mirrors enablement exactly, so the command is offered only when it
            // would also be enabled.
            return IsEnabled(context);
        }

        /// <inheritdoc />
        public override string GetTitle(CommandContext context)
        {
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("´\u0091k`uuF\u0007", "+á¥Eâï") + KeySuffix, 0, false);
        }

        private static string DecodeString(string encoded, string key)
        {
            char c = (char) (key[0] +
                             key[1] +
                             key[2] +
                             key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (c + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <inheritdoc />
        protected override void Execute(CommandContext context)
        {
            try
            {
                Thought thought = (Thought)SelectedThought;

                // The view takes a list of ids, here holding only the selected one; the new
                // thought's connection info is read from the result's Item.
                ThoughtConnections.ConnectionInfo duplicateThought =
                    ((BrainView)ActiveView)
                        .DuplicateThoughts(new List<Guid> {((Entity)thought).Id}, true)
                        .Item;

                UsageStatisticsReport.AddThoughtDuplicated(duplicateThought);
                ThoughtDuplicationIndicatorHelper.Duplicate(SelectedThought,
                    duplicateThought.GetId(), true);

                // The notification carries the brain's id and title, with Success kind and Normal
                // priority.
                Core.Notification notification = Core.Notification.Create(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("Nobk~AH\u001A~& $y\u001A\u0010\u001C\u001F\u0013âéûóÉÌÄÇÞ¨³", "o\u0084Q½\u0005B¡Ðé"), 0, false),
                    ((BrainView)ActiveView).BrainId,
                    ((BrainView)ActiveView).Brain.Title,
                    Core.Notification.NotificationKind.Success,
                    Core.NotificationPriority.Normal);
                Notifier.Instance.Show(notification);
            }
            catch(Exception e)
            {
                // Every failure in the try block ends here, including one from the duplicate call
                // itself; it is logged with the exception and shown to the user with its message,
                // and the catch doesn't rethrow.
                Log.Error(LogFormatter.Format(DecodeString("ïÉÛÚ¶¹½´\u008CÉ\u0087\u009F\u0097jh4xMYI^P\"vs!Q\u0015", ""), new object[] {e}), 54);
                Notifier.Instance.ShowError(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("eJEN%,7w%\u0003\u0007\u0001RÀåááËÎÂÁÜª½\u0095¥¬\u008A\u009E", "àc\rÖ\u0001"),
                        0, false),
                    e.Message);
            }
        }

        /// <summary>
        /// Static readonly, so the logger is created once for the type, from a name built by
        /// DecodeString.
        /// </summary>
        private static readonly ILogger Log =
            LogManager.GetLogger(DecodeString("¸\u009B\u009F@{q~p\u000BhVI*< &s'\u0004\u001F\u0014áéêæ²çßÁÔÖ¥¬\u00A0¾¶\u0081\u009F\u0082\u0099nyWtODQYZ",
                "ò\u0005\u0081sTê²v#õ"));
    }
}
