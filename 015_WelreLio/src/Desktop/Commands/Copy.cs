/*
 * Implements the desktop Copy edit commands. Copy checks keyboard focus and typing state to decide
 * whether it is enabled, which title and description to show, and what to copy: the notes editor's
 * selection, the text-input selection, the selected thoughts serialized onto the clipboard with a
 * notification, or, failing those, the plex view's own copy. CopyLocalThoughtUrl puts a URL for
 * the context item's thought on the clipboard. CopyNotesCommand gates three format-specific copies
 * of the notes selection, each handed to the notes editor. Strings passed to Strings.Get, the
 * logger and the notifications go through a private Decode first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Documents;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Exchange;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    [Command("Edit.Copy")]
    public class Copy : GuiCommand
    {
        /// <summary>
        /// The checks run in priority order, and the first branch that applies decides. With no
        /// active window, or when no branch matches, the command stays enabled. It is disabled only
        /// when a checked selection is empty, or when typing with nothing selected in the text
        /// input.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (HasActiveWindow)
            {
                if (KeyboardFocus.IsNotes && !ActiveWindow.IsTyping)
                {
                    // An embedded object at the caret counts as copyable even with an empty text
                    // selection.
                    if (ActiveWindow.NotesEditor.TryGetObjectAt(ActiveWindow.NotesEditor.CaretPosition,
                            out EmbeddedObject _))
                        return true;
                    return ActiveWindow.NotesEditor.View.Selection.HasContent;
                }

                if (ActiveWindow.PlexPanel != null && ActiveWindow.PlexPanel.TitleEditor.IsActive)
                    return ActiveWindow.PlexPanel.TitleEditor.TextView.Selection.HasContent;

                if (NotesWindow.Current != null && NotesWindow.Current.HasFocus)
                {
                    var window = NotesWindow.Current;
                    // && binds tighter than ||, so a focused text part that can be copied is
                    // enough, and so is a focused image part that can be copied.
                    return window.CanCopyText && window.IsTextFocused ||
                           window.CanCopyImage && window.IsImageFocused;
                }

                if (ActiveWindow.ReportPanel != null && ActiveWindow.ReportPanel.HasFocus)
                    return true;

                if (ActiveWindow.IsTyping && ActiveWindow.TextInput.Entry.Selection.Text.Length < 1)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Each character is XORed with (seed + 7*j) % 255, where seed is the sum of the first four
        /// key characters and j is the position. The % is applied before ^. For example, position 2
        /// uses mask (seed + 14) % 255. XOR undoes itself, so running the result through again with
        /// the same key gives back the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var j = 0; j < chars.Length; j++)
                chars[j] = (char) (chars[j] ^ (seed + j * 7) % 255);

            return new string(chars);
        }

        /// <summary>
        /// The plex branch builds the title from the selection size. With zero selected it names
        /// the active thought, with one it names that thought, and with more it passes the count as
        /// a format argument.
        /// </summary>
        public override string GetTitle(CommandContext context)
        {
            if (IsBrainOpen && !ActiveWindow.IsTyping && HasActiveWindow &&
                NotesWindow.Current == null && KeyboardFocus.IsPlex)
            {
                if (context.Source == CommandSource.None || context.Source == CommandSource.Plex)
                {
                    var count = Selection.SelectedIds.Count;
                    if (count == 0)
                        return Strings.Get(PluralKey(0, Decode("\u0007$?4\u0001\t\n[9çãå¶ÜÉÝÍïª¦¥°¶\u0091", "")), 0, false) +
                               Decode("íö", "") + Selection.ActiveThought.Name + Decode("?", "\u0092ßð¹Å");
                    if (count == 1)
                    {
                        // Single() cannot throw here, because count was just checked to be 1.
                        var name = Brain.GetThoughtEntry(Selection.SelectedIds.Single()).Thought.Name;
                        return Strings.Get(PluralKey(1, Decode("ZOJCTR'd\u0014<6\u0012C7\u0014òðÄÿñÐËÛÎ", "")), 0, false) +
                               Decode("9\u0002", "×¦OK^ÛI\u009Da;") + name + Decode("&", "¢À-s\r\u0095ð \u0081");
                    }

                    // For example, with three thoughts selected, the plural key is chosen for 3
                    // and "3" is passed as its argument.
                    return Strings.Get(PluralKey(count, Decode("", "")), new[] {count.ToString()});
                }
            }

            // This test must come before the general notes branch below, because both require
            // notes focus. An embedded object at the caret with no selected text gets its own
            // title.
            if (HasActiveWindow && !ActiveWindow.IsTyping && KeyboardFocus.IsNotes &&
                ActiveWindow.NotesEditor.TryGetObjectAt(ActiveWindow.NotesEditor.CaretPosition,
                    out EmbeddedObject _) &&
                !NotesView.Selection.HasContent)
                return Strings.Get(Decode("ÚÏÊÃÔÒ§ä\u0094¼¶\u0092Ã·\u0094ss]qqMlP_0,#$", "µ¢\u00AD\u0093oäÈ²¸®\u0092B¾¸"), 0, false);

            if (KeyboardFocus.IsNotes && !ActiveWindow.IsTyping)
            {
                if (HasActiveWindow && !string.IsNullOrEmpty(ActiveWindow.NotesEditor.SelectedAttachment))
                    return Strings.Get(Decode("", ""), 0, false);

                return Strings.Get(Decode("", "É\u0016º²gË\\["), 0, false);
            }

            return base.GetTitle(context);
        }

        /// <summary>
        /// Follows the same branch order as GetTitle. Each lookup passes 1 as the second argument
        /// to Strings.Get, where GetTitle passes 0.
        /// </summary>
        public override string GetDescription(CommandContext context)
        {
            if (IsBrainOpen && !ActiveWindow.IsTyping && HasActiveWindow &&
                NotesWindow.Current == null && KeyboardFocus.IsPlex)
            {
                if (context.Source == CommandSource.None || context.Source == CommandSource.Plex)
                    return Strings.Get(PluralKey(Workspace.Current.Selection.SelectedIds.Count(),
                        Decode("", "GÆ\u0004Øq©Õ")), 1, false);
            }

            if (HasActiveWindow && !ActiveWindow.IsTyping && KeyboardFocus.IsNotes &&
                ActiveWindow.NotesEditor.TryGetObjectAt(ActiveWindow.NotesEditor.CaretPosition,
                    out EmbeddedObject _) &&
                !NotesView.Selection.HasContent)
                return Strings.Get(Decode("eBYV#'4y\u001B\u0001\u0005\u0007TÂçÿïÑÍÅÙø¤£¼°¯\u0090", "MÖt\u008DgÌ$\"R{v\u009B"), 1, false);

            if (KeyboardFocus.IsNotes && !ActiveWindow.IsTyping)
            {
                if (HasActiveWindow && !string.IsNullOrEmpty(ActiveWindow.NotesEditor.SelectedAttachment))
                    return Strings.Get(Decode("\u009A\u008F\u008A\u0083\u0094\u0092`%SmTFM]Q&$%v\u001C\t\u001D\r:öýñôöÈÉÝÎ", ""), 1, false);

                return Strings.Get(Decode("", ""), 1, false);
            }

            return base.GetDescription(context);
        }

        /// <summary>
        /// Public and static so that other code can stamp a package with the current brain's link
        /// options before serializing it. Execute calls it for exactly that.
        /// </summary>
        public static void ApplyLinkOptions(ThoughtPackage package) =>
            package.LinkOptions = LinkOptions.FromBrain(Brain);

        /// <summary>
        /// Returns early once a notes or text-input copy has run. If CopySelection returns false,
        /// control falls through to the thought-copy and plex-view paths.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            var window = ActiveWindow;
            if (window != null)
            {
                if (window.IsEditingNotes)
                {
                    if (window.NotesEditor.CopySelection())
                        return;
                }
                else if (window.IsTyping)
                {
                    // The text-input selection goes onto the clipboard as plain text, even when
                    // that selection is empty.
                    Clipboard.SetData(TransferDataType.Text, window.TextInput.Entry.Selection.Text, true);
                    return;
                }
            }

            if (IsBrainOpen && HasActiveWindow && KeyboardFocus.IsPlex && ActiveWindow.CanCopyThoughts)
                if (context.Source == CommandSource.None || context.Source == CommandSource.Plex)
                {
                    try
                    {
                        List<Guid> ids;
                        // With nothing selected, only the active thought is exported, so ids
                        // always holds at least one entry. The notification count therefore starts
                        // at 1.
                        if (Selection.SelectedIds.Count() > 0)
                        {
                            ids = new List<Guid>(Selection.SelectedIds);
                        }
                        else
                        {
                            ids = new List<Guid>();
                            ids.Add(((Thought) Selection.ActiveThought).Id);
                        }

                        // The export result is unwrapped through Item before link options are
                        // applied and the package is serialized.
                        var package = Brain.ExportThoughts(ids, false).Item;
                        ApplyLinkOptions(package);
                        var data = package.Serialize();
                        // The serialized package is stored under the application's own thoughts
                        // data type, not as plain text.
                        Clipboard.SetData(GuiApp.ThoughtsDataType, data, true);
                        // The notification text begins with the number of thoughts copied, for
                        // example "2" when two ids were exported.
                        var notification = Notification.Create(
                            ids.Count + Decode("-", "Òº*U\u001BÎ{2\u009Bè.'Ê/8«") +
                            Strings.Get(Decode("ð¡¸¡¸\u0087\u0082À°\u0098m\u007F<ZOWWaT,?60+", ""), 0, false),
                            Brain.Id, Brain.Owner.Id, Notification.NotificationType.Clipboard,
                            NotificationLevel.Info);
                        GuiApp.MainWindow.ShowNotification(notification);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged with 160 as the second argument before the error
                        // dialog appears, so both the log and the user see the failure.
                        Log.Error(LogFormat.Format(
                            Decode("MwuxT_[V.g9=5\u000F\u000FQ\u001B\u0010öôýõÅ\u0093\u0090Ì\u008E¸", ""),
                            new object[] {ex}), 160);
                        GuiApp.MainWindow.ShowError(
                            Strings.Get(Decode("¿\u009Cr{nqx\nnVP4i\r:,\u001A>\u0019\u0017\náåàÞÐÛßÅ", "\u00ADh\u0017Å\u0089ÞûP"), 0, false),
                            ex.Message);
                    }

                    // This return sits outside the try, so a failed export still ends here and
                    // never reaches the plex-view copy below.
                    return;
                }

            // Reached whenever none of the earlier paths handled the copy, including a plex focus
            // whose source is neither None nor Plex.
            GuiApp.PlexView.Copy();
        }

        public override bool IsToggle => false;

        /// <summary>
        /// A static initializer, so the logger name is decoded once, when the class is first used.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(
            Decode("~Y]}4,=5L-\u0015\u0004\u0015ñãã´âÇÂÛÜª¯¡÷£\u0088\u009E\u008C¿kf\u007FxNC", "¦¹£&xP\u0018à5°"));
    }

    /// <summary>
    /// Copies a URL for the thought attached to the command's context item and reports it with a
    /// clipboard notification.
    /// </summary>
    [Command("Edit.CopyLocalThoughtURL")]
    public class CopyLocalThoughtUrl : GuiCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            return IsBrainOpen;
        }

        public override bool IsVisible(CommandContext context)
        {
            return IsBrainOpen;
        }

        /// <summary>
        /// The cast, the URL lookup and the clipboard write all run inside the try. A context item
        /// that is not a ThoughtInfo ends in the error dialog rather than an unhandled exception.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            try
            {
                var thought = (ThoughtInfo) ContextItem;
                // The link options come from the current brain, the same way Copy.ApplyLinkOptions
                // sets them on packages.
                Clipboard.SetText(Brain.GetThoughtUrl(thought, LinkOptions.FromBrain(Brain), true));
                var notification = Notification.Create(
                    Strings.Get(Decode("¡\u0096\u0089qhwr0`HZNo\u000B &$(\u0004\u0011\u0018ìÓæúéÄÂÅíí\u008A", "©.f®~nõU\u0094"),
                        new[] {thought.Name}),
                    Brain.Id, Brain.Owner.Id, Notification.NotificationType.Clipboard, NotificationLevel.Info);
                GuiApp.MainWindow.ShowNotification(notification);
            }
            catch (Exception ex)
            {
                // Only the exception message is shown to the user. Nothing is logged here.
                GuiApp.MainWindow.ShowError(
                    Strings.Get(Decode("~_2;.18J.\u0016\u0010ô©ÍúìÚþÙ×Ê¡¥\u00A0\u009E\u0090\u009B\u009F\u0085", "îÝà\u0085²G"), 0, false),
                    ex.Message);
            }
        }

        /// <summary>
        /// Uses the same XOR scheme as Copy.Decode, with mask (seed + 7*j) % 255 built from the
        /// first four key characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var j = 0; j < chars.Length; j++)
                chars[j] = (char) (chars[j] ^ (seed + j * 7) % 255);

            return new string(chars);
        }
    }

    /// <summary>
    /// Base class for the format-specific copies. A menu entry is shown only while it can run.
    /// </summary>
    public abstract class CopyNotesCommand : GuiCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            return IsEnabled(context);
        }

        /// <summary>
        /// The notes document must be editable and have selected content. A selected attachment
        /// disables every format copy, even when the selection has content.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return HasActiveWindow && KeyboardFocus.IsNotes &&
                   ActiveWindow.NotesEditor.View.Document.IsEditable &&
                   (ActiveWindow.NotesEditor.View.Selection.HasContent &&
                    string.IsNullOrEmpty(ActiveWindow.NotesEditor.SelectedAttachment));
        }
    }

    /// <summary>
    /// Copies the notes selection as Markdown through the notes editor.
    /// </summary>
    [Command("Edit.CopyAsMarkdown")]
    public class CopyAsMarkdown : CopyNotesCommand
    {
        protected override void Execute(CommandContext context)
        {
            ActiveWindow.NotesEditor.CopyAsMarkdown();
        }
    }

    /// <summary>
    /// Copies the notes selection as plain text through the notes editor.
    /// </summary>
    [Command("Edit.CopyAsText")]
    public class CopyAsText : CopyNotesCommand
    {
        protected override void Execute(CommandContext context)
        {
            ActiveWindow.NotesEditor.CopyAsText();
        }
    }

    /// <summary>
    /// Copies the notes selection as HTML source through the notes editor.
    /// </summary>
    [Command("Edit.CopyAsHTMLSource")]
    public class CopyAsHtmlCode : CopyNotesCommand
    {
        protected override void Execute(CommandContext context)
        {
            ActiveWindow.NotesEditor.CopyAsHtml();
        }
    }
}
