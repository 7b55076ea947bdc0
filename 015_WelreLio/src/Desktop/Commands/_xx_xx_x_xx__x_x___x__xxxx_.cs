/*
 * Puts thoughts from the active brain on the clipboard. One command copies the active thought as
 * serialized thought data. Two others copy the selected thoughts, or the active thought when none
 * is selected, as a plain-text outline with or without notes. Each path fetches a full copy of the
 * thoughts from the ClientBrain, writes it to the Xwt clipboard and shows a success notification
 * tagged with the brain's id and title. Failures are caught and shown as error notifications, and
 * the logging and localization keys pass through a private Decode helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;
using WelreLio.Client;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Enabled and visible only in a thought context, and it is neither a toggle nor shown in the
    /// toolbar.
    /// </summary>
    [Command("Edit.ContextCopyThought")]
    public class CopyThoughtCommand : BrainCommand
    {
        private static readonly ILogger Logger = LogManager.GetLogger(Decode("»\u009E\u0098G~rsO\u0006kSN/?=)N$\u0001\u0018\u0011âäõë±åÂÚÏ§±¤\u0094±\u0095\u0095§\u0092m|w\u007FjfC^W &+", ""));

        public override bool CanExecute(CommandContext context)
        {
            return IsThoughtContext;
        }

        public override bool IsVisible(CommandContext context)
        {
            return IsThoughtContext;
        }

        public override string GetLabel(CommandContext context)
        {
            // With no active thought, the label's placeholder gets an empty name instead of
            // failing on null.
            string thoughtName = ActiveThought == null ? "" : ActiveThought.DisplayName;
            return Localizer.GetText(Decode("", "8ú¯ë^UQæ2«") + Caption, new[] { thoughtName });
        }

        protected override void Execute(CommandContext context)
        {
            // Nothing happens without an open brain, and the copy request holds just the active
            // thought's id.
            if (ActiveBrain != null)
            {
                try
                { 
                    var copy = ((ClientBrain)ActiveBrain).GetFullCopy
                    (
                        new List<Guid>() { ActiveThought.Id }, false
                    ).Item;

                    // The copy is prepared for export before it is serialized, so the clipboard
                    // receives the prepared form under App.ThoughtsDataType.
                    ClipboardExport.Prepare(copy);

                    Clipboard.SetData(App.ThoughtsDataType, copy.Serialize(), true);

                    Notification notification = Notification.Create(
                        Localizer.GetText(Decode("XyPYP_Zh\u000802\u0016G3\u0018\u0010ñéëîâÇßÏé¬¤§¾\u0088\u0093", "DÂ¿N]\u0001I\u0007«7R¬<"), new[] { ((Thought)ActiveThought).Name })
                        , ((ClientBrain)ActiveBrain).BrainId, ((ClientBrain)ActiveBrain).Info.Title, Notification.NotificationKind.Success, NotificationPriority.Normal);
                    App.Notifications.Show(notification);
                }
                catch (Exception exc)
                {
                    // Errors here are both logged and shown to the user, while the outline
                    // commands only show them.
                    Logger.Error(LogFormatter.Format(Decode("äÐÌÓÍ°¢½·À\u0090\u0086\u009C\u0090a+qvP^G[[yj*h\"", ""), new object[] { exc }), 42);
                    App.Notifications.ShowError(Localizer.GetText(Decode("", "P9zÑÉ"), 0, false), exc.Message);
                }
            }
        }

        public override bool IsToggle
        {
            get
            {
                return false;
            }
        }

        public override bool IsShownInToolbar
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
        /// first four characters, so the key needs at least four. The % binds tighter than ^. With
        /// a seed of 100, positions 0, 1 and 2 use masks 100, 107 and 114. Running the result
        /// through again with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Each concrete outline command only chooses the includeNotes flag for the shared
    /// Execute(bool).
    /// </summary>
    [Command("Edit.CopyAsTextOutlineWithNotes")]
    public class CopyAsTextOutlineWithNotesCommand : CopyAsTextOutlineCommandBase
    {
        protected override void Execute(CommandContext context)
        {
            Execute(true);
        }
    }

    [Command("Edit.CopyAsTextOutline")]
    public class CopyAsTextOutlineCommand : CopyAsTextOutlineCommandBase
    {
        protected override void Execute(CommandContext context)
        {
            Execute(false);
        }
    }

    public abstract class CopyAsTextOutlineCommandBase : BrainCommand
    {
        /// <summary>
        /// Requires enabled commands and a focused view, then either more than one selected thought
        /// or a thought context. IsVisible reuses this check, so the command is hidden exactly when
        /// it is disabled.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if (CommandsEnabled && ActiveView.HasFocus)
            {
                if (ActiveGraph.SelectedThoughtIds.Count() > 1 || IsThoughtContext)
                {
                    return true;
                } 
            }
            return false;
        }

        public override bool IsVisible(CommandContext context)
        {
            return CanExecute(context);
        }

        public void Execute(bool includeNotes)
        {
            try
            {
                List<Guid> thoughtIds = null;
                // An empty selection falls back to the active thought, giving a single id.
                // Otherwise the selection is copied into a new list.
                if (ActiveGraph.SelectedThoughtIds.Count == 0)
                {
                    thoughtIds = new List<Guid>();
                    thoughtIds.Add(ActiveThought.Id);
                }
                else
                {
                    thoughtIds = new List<Guid>(ActiveGraph.SelectedThoughtIds);
                }

                var copy = ((ClientBrain)ActiveBrain).GetFullCopy
                (
                    thoughtIds, false
                ).Item;

                WelreLio.Client.TextOutlineBuilder outlineBuilder 
                    = new WelreLio.Client.TextOutlineBuilder
                                            (ActiveBrain, copy);
                // The outline is built once from the full copy, and GetText then renders it with
                // or without notes. The busy indicator is cleared right after the build.
                outlineBuilder.Build();
                BusyIndicator.SetBusy(false);

                Xwt.Clipboard.SetText(outlineBuilder.GetText(includeNotes));

                // The message starts with the number of ids copied, for example 3 when three
                // thoughts are selected.
                Notification notification = Notification.Create(
                            (thoughtIds.Count).ToString() + Decode("ã", "") + Localizer.GetText(Decode("ÿÜ³´¯²¹Í¯\u0095\u0091t)MzlZ~YWJ!% ", "*\u0004Í¶·°ü\u008F="), 0, false)
                            , ((ClientBrain)ActiveBrain).BrainId, ((ClientBrain)ActiveBrain).Info.Title, Notification.NotificationKind.Success, NotificationPriority.Normal);

                App.Notifications.Show(notification);
            }
            catch (Exception exc)
            {
                App.Notifications.ShowError(Localizer.GetText(Decode("", "*\u0013-ç\u0084è"), 0, false), exc.Message);
            }
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
