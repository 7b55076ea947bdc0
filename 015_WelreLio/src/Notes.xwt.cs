/*
 * Defines note-editor menu commands. Each one is registered through a Command attribute id and
 * overrides some of the visibility, enablement, text and execution hooks of its base command
 * class. Most Execute methods pass straight through to the NoteEditor they receive or to its View.
 * The child-thought extraction command is the exception: it first widens the selection to whole
 * child entries or whole paragraphs, then hands the range and text to the editor. Many hooks read
 * both DesktopApp.ActiveNote and the inherited Note member, so both must be set when the command
 * framework calls them.
 */
using System;
using Xwt;
using Ixlerio;
using Ixlerio.Text;
using Ixlerio.Markup;
using WelreLio;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Notes;
using WelreLio.Client;
using System.Linq;
using Point = Xwt.Point;

namespace WelreLio{
namespace Desktop{
namespace Commands{
    /// <summary>
    /// Extracts the selected child entries into a new thought. It shows only for editable Markdown
    /// notes whose selection covers child content, and it is enabled only when the active note is
    /// not read-only.
    /// </summary>
    [Command("Notes.ExtractChildThought")]
    public class ExtractChildThoughtCommand : NoteEditorCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            return base.IsEnabled(context) && !DesktopApp.ActiveNote.IsReadOnly;
        }
        public override bool IsVisible(CommandContext context)
        {
            bool hasChildren;

            // Inside one block, child content exists only if the selected text contains a
            // ChildSeparator.
            if (DesktopApp.ActiveNote.Document.IsInSingleBlock(DesktopApp.ActiveNote.Selection.Start, DesktopApp.ActiveNote.Selection.End))
            {
                hasChildren = DesktopApp.ActiveNote
                .Document
                .GetText(DesktopApp.ActiveNote.Selection.Start, DesktopApp.ActiveNote.Selection.End, false)
                .Contains(TextMarkup.ChildSeparator);
            }
            else
            {
                // Across blocks, any selection that runs from one paragraph into another counts as
                // having children.
                hasChildren = Note.View.Selection.Start.Paragraph != Note.View.Selection.End.Paragraph;
            }

            // All three conditions must hold, so a plain-text or non-editable note hides the
            // command even when children are selected.
            return
                hasChildren &&
                Note.Format == NoteContent.ContentFormat.Markdown &&
                Note.IsEditable();
        }
        /// <summary>
        /// Execute takes the same single-block versus multi-block branch as IsVisible, so the range
        /// it extracts matches the case that made the command visible.
        /// </summary>
        public override void Execute(NoteEditor menuCaller)
        {
            TextPosition start;
            TextPosition end;
            string text;

            if (DesktopApp.ActiveNote.Document.IsInSingleBlock(DesktopApp.ActiveNote.Selection.Start, DesktopApp.ActiveNote.Selection.End))
            {
                start = DesktopApp.ActiveNote.Selection.Start;
                end = DesktopApp.ActiveNote.Selection.End;

                var elementText = DesktopApp.ActiveNote
                .Document
                .GetParagraphText(start.Paragraph);

                // i and j start at the selection offsets and are only ever lowered by Math.Min or
                // raised by Math.Max, so the final range never shrinks below the selection.
                int i = start.Offset;
                int j = end.Offset;

                // Finds the first segment that overlaps the selection, with touching edges
                // counting as overlap. Positions come from IndexOf, which means the first
                // occurrence of that string in the paragraph. For example, if a segment starts at
                // 10 with length 6 and the selection is 12–20, the segment end is 16 ≥ 12 and its
                // start is 10 ≤ 20, so it matches.
                foreach (string elementThought in TextMarkup
                .SplitSegments(elementText, false)
                .ToList())
                {
                    if (elementText.IndexOf(elementThought) + elementThought.Length >= start.Offset && elementText.IndexOf(elementThought) <= end.Offset)
                    {
                        // Inside the matching segment, each entry that overlaps the selection
                        // stretches the range to its full extent. For example, an entry at 10–14
                        // and an entry at 18–25 with selection 12–20 give i = 10 and j = 25.
                        foreach (string entry in elementThought.Split(new string[] { TextMarkup.ChildSeparator }, StringSplitOptions.None).ToList())
                        {
                            if (elementText.IndexOf(entry) + entry.Length >= start.Offset && elementText.IndexOf(entry) <= end.Offset)
                            {
                                i = Math.Min(i, elementText.IndexOf(entry));
                                j = Math.Max(j, elementText.IndexOf(entry) + entry.Length);
                            }
                        }

                        // Only the first overlapping segment is widened, and any later segments
                        // are ignored.
                        break;
                    }
                }

                start = new TextPosition(start.Paragraph, i);
                end = new TextPosition(end.Paragraph, j);

                // Each ChildSeparator in the extracted text is replaced by the string DecodeString
                // returns.
                text = DesktopApp.ActiveNote
                .Document
                .GetText(start, end, true)
                .Replace(TextMarkup.ChildSeparator, DecodeString("\r", ""));
            }
            else
            {
                // For a multi-paragraph selection, the range snaps to whole paragraphs. A
                // selection from (2,5) to (4,3) becomes (2,0) through (4, length of paragraph 4).
                int pos = DesktopApp.ActiveNote.Selection.End.Paragraph;

                start = new TextPosition(DesktopApp.ActiveNote.Selection.Start.Paragraph, 0);
                end = new TextPosition(pos, DesktopApp.ActiveNote.Document.GetParagraphText(pos).Length);

                text = DesktopApp.ActiveNote.Document.GetText(start, end, true);
            }

            // The editor receives both the widened range and the text, so it can act on that span
            // of the document.
            menuCaller.ExtractChildThought(start, end, text);
        }
        /// <summary>
        /// Computes a key by adding the first four characters of password, so password must have at
        /// least four characters. It then XORs each character with (key + 7·i) % 255, because %
        /// binds tighter than ^. With a key of 300, position 0 uses 45 and position 1 uses 52.
        /// Applying the function again with the same password restores the input.
        /// </summary>
        static string DecodeString(string input, string password)
        {
            char key = (char)(password[0] + password[1] + password[2] + password[3]);
            char[] charArray = input.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (key + i * 7) % 0xFF);
            }

            return new string(charArray);
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    /// <summary>
    /// Opens the table-of-contents popup. It is enabled only when the note's stored
    /// table-of-contents setting is neither TableOfContents.Empty nor zero-length.
    /// </summary>
    [Command("Notes.PopUpTOC")]
    public class PopUpTableOfContentsCommand : NoteCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            if (!base.IsEnabled(context))
            {
                return false;
            }

            var pd = Note.Settings.GetString(Note.SettingKeys.TableOfContents, 0);

            return pd != TableOfContents.Empty && pd.Length > 0;
        }
        public override void Execute(NoteEditor menuCaller)
        {
            // The popup is built from the inherited Note, not from DesktopApp.ActiveNote.
            TocPopup popup = new TocPopup(Note);
            popup.Show();
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    /// <summary>
    /// Activates the thought referenced by the mention under the pointer.
    /// </summary>
    [Command("Notes.ActivateMentionedThought")]
    public class ActivateMentionedThoughtCommand : NoteCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            // The && short-circuits, so GetThought is never reached when nothing is hovered.
            return
                Note.HoveredMention != null &&
                ((BrainClient)DesktopApp.Brain).GetThought((Guid)Note.HoveredMention.ThoughtId).Exists();
        }
        /// <summary>
        /// Returning false keeps this command out of the repeat mechanism.
        /// </summary>
        public override bool CanRepeat
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Assumes a hovered mention exists, which IsVisible requires. The thought's name fills the
        /// localized text's argument, and it stays empty when the thought no longer exists.
        /// </summary>
        public override string GetText(CommandContext context)
        {
            string strThoughtName = "";

            ThoughtRef mentionedThought = ((BrainClient)DesktopApp.Brain).GetThought((Guid)Note.HoveredMention.ThoughtId);

            if (mentionedThought.Exists())
            {
                strThoughtName = mentionedThought.Thought.Name;
            }
            return Localization.GetText(DecodeString("rWR+,:?L", "") + ResourceSuffix, new string[] { strThoughtName });
        }
        public override void Execute(NoteEditor menuCaller)
        {
            // WithMentionedThought supplies the thought id to the callback, which then asks the
            // brain client to activate it.
            menuCaller.WithMentionedThought((thoughtId) =>
            {
                ((BrainClient)DesktopApp.Brain).ActivateThought(thoughtId, true, null);
            });
        }
        static string DecodeString(string input, string password)
        {
            char key = (char)(password[0] + password[1] + password[2] + password[3]);
            char[] charArray = input.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (key + i * 7) % 0xFF);
            }

            return new string(charArray);
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    /// <summary>
    /// Links the mention at the caret, or offers an action for the hovered link. Visibility
    /// requires either an existing mentioned thought at the selection start or a hovered link,
    /// because &amp;&amp; binds tighter than ||.
    /// </summary>
    [Command("Notes.LinkMentionedThought")]
    public class LinkMentionedThoughtCommand : NoteEditorCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            var mention = DesktopApp.ActiveNote
            .GetMentionAt(DesktopApp.ActiveNote.Selection.Start);

            return
                mention != null && ((BrainClient)DesktopApp.Brain).GetThought((Guid)mention.ThoughtId).Exists() ||
                Note.HoveredLink != null
                ;
        }
        public override string ToolTip
        {
            get
            {
                // The tooltip is the base tooltip plus a fixed decoded suffix.
                return base.ToolTip + DecodeString("éÛ×¤®\u00A0²", "\u0092©Ç§\u000EgdBí8");
            }
        }
        public override bool IsEnabled(CommandContext context)
        {
            if (!base.IsEnabled(context))
            {
                return false;
            }

            DesktopApp.ActiveNote
            .GetMentionAt(DesktopApp.ActiveNote.Selection.Start);

            ParagraphStyle paragraphStyle;
            CharacterStyle characterStyle;

            // Reads the paragraph and character styles of the current selection. The command is
            // disabled inside links and code blocks.
            DesktopApp.ActiveNote
            .Styles.GetStyles(DesktopApp.ActiveNote.Selection, out paragraphStyle, out characterStyle);

            return !characterStyle.IsLink && !paragraphStyle.IsCodeBlock;
        }
        public override string GetText(CommandContext context)
        {
            var mention = DesktopApp.ActiveNote
            .GetMentionAt(DesktopApp.ActiveNote.Selection.Start);

            // A mention at the caret takes priority over any hovered link. Its text carries the
            // thought's name, or an empty string if the thought is gone.
            if (mention != null)
            {
                string strThoughtName = "";

                Guid mentionedThought = (Guid)mention.ThoughtId;
                ThoughtRef tmpMentioned = ((BrainClient)DesktopApp.Brain).GetThought(mentionedThought);

                if (tmpMentioned.Exists())
                {
                    strThoughtName = tmpMentioned.Thought.Name;
                }

                return Localization.GetText(DecodeString("DaxqBDU\u0016", "*¦0\u0006&o¨\u0014-xMÜ$¿Ê\u0019æ") + ResourceSuffix, new string[] { strThoughtName });
            }

            // Without a mention, a hovered link of kind Thought gets a fixed localized text, and
            // any other kind throws with the kind appended to the message.
            if (Note.HoveredLink.Kind == NoteLink.LinkKind.Thought)
            {
                return Localization.GetText(DecodeString("ÊÿúóÄÂ×\u0094\u008F§»³®Ê§\u009B\u0097j\\g\u007FniN\\M)( ", "掳ⅳ⏬㵅⯡♬⎺╯⭡⽐ⅴ⑦✙〝ⷡㄣ⻦⸳㱅⣵⤝⻠✔⚷⏥≻"), 0, false);
            }

            throw new Exception(DecodeString("Ёë--'ÇK{\fáȅíæf#", "½°m\u000E\u0006VøØ") + $"{Note.HoveredLink.Kind}");
        }
        /// <summary>
        /// Kept out of the menu bar, so the command appears only where ShowInMenuBar is not
        /// consulted.
        /// </summary>
        public override bool ShowInMenuBar
        {
            get
            {
                return false;
            }
        }
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.LinkMentionedThought();
        }
        static string DecodeString(string input, string password)
        {
            char key = (char)(password[0] + password[1] + password[2] + password[3]);
            char[] charArray = input.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (key + i * 7) % 0xFF);
            }

            return new string(charArray);
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.InsertLink")]
    public class InsertLinkCommand : NoteInsertCommand
    {
        /// <summary>
        /// Visible whenever a note is attached, while IsEnabled decides whether it can be used.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return
                Note != null;
        }
        public override bool IsEnabled(CommandContext context)
        {
            if (!base.IsEnabled(context) || DesktopApp.ActiveNote.IsReadOnly)
            {
                return false;
            }

            bool gotSelected;

            // GetLinkContext is called here only for its gotSelected flag, and the command is
            // disabled when that flag is set.
            Note.View.GetLinkContext(DesktopApp.ActiveNote.Selection.Start
            , out var textBeforeLink, out var textAfterLink, out var LeftPosition, out var rightPosition, out gotSelected);

            if (gotSelected)
            {
                return false;
            }

            return DesktopApp.CanEdit;
        }
        /// <summary>
        /// Chooses between two localized texts: one when the caret is not inside a link range, the
        /// other otherwise, including when Note is null.
        /// </summary>
        public override string GetText(CommandContext context)
        {
            if (Note != null && !Note.TryGetLinkRange(Note.CaretPosition, out var linkPosition))
            {
                return Localization.GetText(DecodeString("ºnebws@\u0005|V4\"={\u0015\r\u0019\u0014\n\u000BÊäúð", "4"), 0, false);
            }

            return Localization.GetText(DecodeString("", ""), 0, false);
        }
        public override string ToolTip
        {
            get
            {
                return base.ToolTip + DecodeString("$D\r!̬", "h\u007F\u0001d");
            }
        }
        /// <summary>
        /// Marks the command as opening a dialog.
        /// </summary>
        public override bool OpensDialog
        {
            get
            {
                return true;
            }
        }
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.InsertLink();
        }
        static string DecodeString(string input, string password)
        {
            char key = (char)(password[0] + password[1] + password[2] + password[3]);
            char[] charArray = input.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (key + i * 7) % 0xFF);
            }

            return new string(charArray);
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.InsertTable")]
    public class InsertTableCommand : NoteInsertCommand
    {
        /// <summary>
        /// Inserting a table is blocked when the selection starts in a table paragraph, and it
        /// otherwise follows DesktopApp.CanEdit.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            if (!base.IsEnabled(context) || DesktopApp.ActiveNote
            .Document.IsTableParagraph(DesktopApp.ActiveNote.Selection.Start.Paragraph))
            {
                return false;
            }

            return DesktopApp.CanEdit;
        }
        public override void Execute(NoteEditor menuCaller)
        {
            WindowFrame wnd = new TableSizeWindow(menuCaller.View.Widget, menuCaller);

            // Places the size picker just below the editor widget on screen. A widget at Y = 100
            // with height 400 puts the window at Y = 500.
            Point wndPos = WidgetHelper.GetScreenLocation(menuCaller.View.Widget);

            wndPos.Y = wndPos.Y + menuCaller.View.Widget.ScreenBounds.Height;

            wnd.Location = wndPos;
            wnd.Show();
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.InsertMathematicalExpression")]
    public class InsertMathematicalExpressionCommand : NoteInsertCommand
    {
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.InsertMathExpression();
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.InsertImage")]
    public class InsertImageCommand : NoteInsertCommand
    {
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.InsertImage();
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.InsertTOC")]
    public class InsertTableOfContentsCommand : NoteInsertCommand
    {
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.InsertTableOfContents();
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.FindReplace")]
    public class FindReplaceCommand : NoteFindCommand
    {
        /// <summary>
        /// The remaining find commands differ only in which View method they call and the boolean
        /// they pass.
        /// </summary>
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.View.ShowFindReplace();
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.FindNext")]
    public class FindNextCommand : NoteFindCommand
    {
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.View.FindNext(true);
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.FindPrevious")]
    public class FindPreviousCommand : NoteFindCommand
    {
        public override void Execute(NoteEditor menuCaller)
        {
            // FindNext and FindPrevious share the same View method and differ only in passing true
            // or false.
            menuCaller.View.FindNext(false);
        }
    }
}
}
}
namespace WelreLio{
namespace Desktop{
namespace Commands{

    [Command("Notes.ReplaceNext")]
    public class ReplaceNextCommand : NoteFindCommand
    {
        public override void Execute(NoteEditor menuCaller)
        {
            menuCaller.View.ReplaceNext(true);
        }
    }
}
}
}
