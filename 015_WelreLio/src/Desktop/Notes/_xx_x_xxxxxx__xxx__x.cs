/*
 * Command controllers for the note editor, each bound to a command name through the BrainType
 * attribute. Each overrides hooks that decide visibility, enablement, check state, label and icon,
 * and then acts on the NoteEditor in Execute. Most controllers hand the actual work to a single
 * editor or editor-view call, and the insert controllers forward OnExecute to Execute with the
 * current Editor. Labels come from Localization.GetText with keys produced by a private Decode
 * helper, which several classes repeat identically; some keys are extended with LabelKeySuffix.
 * The mention-related controllers look up the thought behind a mention in Controller.Brain and use
 * an empty name when that thought no longer exists.
 */
using System;
using System.Collections.Generic;
using Xwt;
using Ixlerio.Markup;
using Ixlerio.Mentions;
using WelreLio.Client;
using WelreLio.Client.Data;
using WelreLio.UI;

namespace WelreLio.Desktop.Notes
{
    [BrainType("Notes.PopUpTOC")]
    public class PopUpTocController : AController
    {
        public override Boolean IsEnabled(Event e)
        {
            if (!base.IsEnabled(e))
            {
                return false;
            }

            var tableOfContents = Editor.Content.GetTableOfContents(Editor.Settings.TocLevels, 0);
            // Both the shared empty-content constant and a zero-length result count as nothing to
            // show, so a note with no headings at the configured levels disables the command.
            return tableOfContents != MarkupConstants.EmptyContent && tableOfContents.Length > 0;
        }

        public override void Execute(NoteEditor editor)
        {
            var popup = new TocPopup(Editor);
            popup.Open();
        }
    }

    [BrainType("Notes.ActivateMentionedThought")]
    public class ActivateMentionedThoughtController : AController
    {
        /// <summary>
        /// Visible only while the editor has an active mention whose thought still exists in the
        /// brain; the null test comes first, so ActiveMention is never dereferenced when it is
        /// absent.
        /// </summary>
        public override Boolean IsVisible(Event e)
        {
            return Editor.ActiveMention != null
                && Controller.Brain.GetThought(Editor.ActiveMention.ThoughtId).Exists();
        }

        public override Boolean ShowInMenu    { get { return false; } }

        public override String GetLabel(Event e)
        {
            // The name stays empty when the thought is gone, so a label is still produced with a
            // blank placeholder.
            var thoughtName = "";
            var thought = Controller.Brain.GetThought(Editor.ActiveMention.ThoughtId);
            if (thought.Exists())
            {
                thoughtName = thought.Thought.Name;
            }

            // The decoded key plus LabelKeySuffix selects the localized text, and the thought name
            // is its single format argument.
            return Localization.GetText(Decode("1\u0016íêïûø\u008D", "") + LabelKeySuffix, new String[] { thoughtName });
        }

        public override void Execute(NoteEditor editor)
        {
            // The editor supplies the thought id to this callback, which passes it to
            // Brain.ActivateThought with the other two arguments fixed.
            editor.WithMentionedThought(thoughtId =>
            {
                Controller.Brain.ActivateThought(thoughtId, true, null);
            });
        }

        /// <summary>
        /// Reverses a per-character XOR. The seed is the sum of the key's first four characters,
        /// truncated to a Char, and character i is XORed with (seed + 7*i) modulo 255. Because %
        /// binds tighter than ^, the modulo applies to the mask, not to the result. For a seed of
        /// 10, index 2 uses mask 24 and index 40 uses mask 35, since 290 mod 255 is 35. Applying it
        /// twice with the same key returns the input.
        /// </summary>
        private static String Decode(String text, String key)
        {
            var seed = (Char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }

    [BrainType("Notes.LinkMentionedThought")]
    public class LinkMentionedThoughtController : ANoteLinkController
    {
        public override Boolean IsVisible(Event e)
        {
            var mention = Controller.RichEditor.GetMentionAt(Controller.RichEditor.Selection.Start);
            // Because && binds tighter than ||, the command is visible when the selection start
            // lies on a mention of an existing thought, or when any mention is pending, even with
            // no mention at the selection.
            return mention != null
                && Controller.Brain.GetThought(mention.ThoughtId).Exists()
                    || Editor.PendingMention != null;
        }

        public override String IconName
        {
            get
            {
                // The icon name is the base name with a decoded suffix appended.
                return base.IconName + Decode("9ëçôþðÂ", "²\u008A@ý\u009AB¶,'\n");
            }
        }

        public override Boolean IsEnabled(Event e)
        {
            Controller.RichEditor.GetMentionAt(Controller.RichEditor.Selection.Start);
            CharacterFormat characterFormat;
            ParagraphFormat paragraphFormat;
            // Formats are read for the whole selection; linking is refused inside code paragraphs
            // and wherever the text already carries a link.
            Controller.RichEditor.Formatting.GetFormats(Controller.RichEditor.Selection, out characterFormat, out paragraphFormat);
            return !paragraphFormat.IsCode
                   && !characterFormat.IsLink;
        }

        public override String GetLabel(Event e)
        {
            var mention = Controller.RichEditor.GetMentionAt(Controller.RichEditor.Selection.Start);
            // A mention at the selection start takes precedence, and the label names its thought,
            // or uses an empty name if that thought is gone.
            if (mention != null)
            {
                var thoughtName = "";
                var thoughtId = mention.ThoughtId;
                var thought = Controller.Brain.GetThought(thoughtId);
                if (thought.Exists())
                {
                    thoughtName = thought.Thought.Name;
                }

                return Localization.GetText(Decode("ÌùðÉÊÜÝî", "w\u009A&Wî¹},E²") + LabelKeySuffix, new String[] { thoughtName });
            }

            // With no mention at the selection, the label depends on the pending mention's kind;
            // only Insert has a label, and any other kind throws with the kind appended to the
            // message.
            if (Editor.PendingMention.Kind == MentionRequest.RequestKind.Insert)
            {
                return Localization.GetText(Decode("0\u0015ìåîøù\u008AåÝÍ¥´à\u0099µ\u008D\u0081¥\u0090itCprWC^V", "ZÈWøI%±¤UØH"), 0, false);
            }
            throw new Exception(Decode("*èèìëÇÊÄÒÚå¯¼·\u008C\u0089\u0081\u0092Ý", "Þô$\u0087'ØÐ_$ê%XÚ") + string.Format("{0}", Editor.PendingMention.Kind));
        }

        public override Boolean ShowInCommandSearch    { get { return false; } }


        public override void Execute(NoteEditor editor)
        {
            editor.LinkMention();
        }

        /// <summary>
        /// Same transform as the Decode in ActivateMentionedThoughtController: seed from the key's
        /// first four characters, mask (seed + 7*i) % 255 per index.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (Char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }

    [BrainType("Notes.InsertLink")]
    public class InsertLinkController : AInsertController
    {
        public override Boolean IsVisible(Event e)
        {
            // Visible whenever an editor is attached, independent of whether the command is
            // enabled.
            return Editor != null;
        }

        public override Boolean IsEnabled(Event e)
        {
            if (!base.IsEnabled(e))
            {
                return false;
            }

            String linkText;
            String linkAddress;
            LinkInfo linkInfo;
            Boolean isProtected;
            // Only the protection flag from the link lookup is used; a protected link at the
            // selection start disables the command, otherwise the note's editability decides.
            Editor.Links.GetLinkAt(Controller.RichEditor.Selection.Start, out linkText, out linkAddress, out linkInfo, out isProtected);
            if (isProtected)
            {
                return false;
            }

            return Controller.IsNoteEditable;
        }

        public override String GetLabel(Event e)
        {
            // Two label keys: one when an editor exists but the caret is not on a link, the other
            // when the caret is on a link or there is no editor.
            if (Editor != null)
            {
                LinkInfo link;
                if (!Editor.TryGetLink(Editor.CaretPosition, out link))
                {
                    return Localization.GetText(Decode("", "\u009EP¥2SÆÄË3"), 0, false);
                }
            }

            return Localization.GetText(Decode("", "EÞ\u0018¥s\u0013r?"), 0, false);
        }

        public override String IconName
        {
            get
            {
                return base.IconName + Decode("¶\u0092mnxvx", "");
            }
        }

        /// <summary>
        /// Declares that running this command opens a dialog.
        /// </summary>
        public override Boolean OpensDialog    { get { return true; } }

        public override void Execute(NoteEditor editor)
        {
            editor.EditLink();
        }
        /// <summary>
        /// Routes the generic event entry point to Execute with the current Editor; the other
        /// insert controllers follow the same pattern.
        /// </summary>
        protected override void OnExecute(Event e)
        {
            Execute(Editor);
        }

        /// <summary>
        /// Same XOR transform as the other Decode copies in this namespace.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (Char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }

    [BrainType("Notes.InsertTable")]
    public class InsertTableController : AInsertController
    {
        public override Boolean IsEnabled(Event e)
        {
            // A table cannot be inserted while the selection start's paragraph is already inside a
            // table, and the note must also be editable.
            if (!base.IsEnabled(e) || Controller.RichEditor.Tables.IsInTable(Controller.RichEditor.Selection.Start.Paragraph))
            {
                return false;
            }

            return Controller.IsNoteEditable;
        }

        public override void Execute(NoteEditor editor)
        {
            WindowFrame tablePicker = new TablePicker(editor.EditorView.TableButton, editor);

            // The picker is anchored to the toolbar's table button and shifted down by the
            // button's height, so a button at Y 100 with height 24 places the picker at Y 124,
            // just below it.
            var location = DesktopUi.Screen.GetScreenLocation(editor.EditorView.TableButton);
            location.Y += editor.EditorView.TableButton.ScreenBounds.Height;
            tablePicker.Location = location;

            tablePicker.Show();
        }

        protected override void OnExecute(Event e)
        {
            Execute(Editor);
        }
    }

    [BrainType("Notes.InsertMathematicalExpression")]
    public class InsertMathematicalExpressionController : AInsertController
    {
        /// <summary>
        /// No IsEnabled override here, so enablement comes from AInsertController alone; the same
        /// holds for the image and table-of-contents controllers.
        /// </summary>
        public override void Execute(NoteEditor editor)
        {
            editor.InsertMathExpression();
        }

        protected override void OnExecute(Event e)
        {
            Execute(Editor);
        }
    }

    [BrainType("Notes.InsertImage")]
    public class InsertImageController : AInsertController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.InsertImage();
        }

        protected override void OnExecute(Event e)
        {
            Execute(Editor);
        }
    }

    [BrainType("Notes.InsertTOC")]
    public class InsertTocController : AInsertController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.InsertTableOfContents();
        }

        protected override void OnExecute(Event e)
        {
            Execute(Editor);
        }
    }

    [BrainType("Notes.FindReplace")]
    public class FindReplaceController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.EditorView.ShowFindReplace();
        }
    }

    [BrainType("Notes.FindNext")]
    public class FindNextController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            // FindNext and FindPrevious share one view method; the Boolean separates them, true
            // for the next command and false for the previous one.
            editor.EditorView.FindNext(true);
        }
    }

    [BrainType("Notes.FindPrevious")]
    public class FindPreviousController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.EditorView.FindNext(false);
        }
    }

    [BrainType("Notes.ReplaceNext")]
    public class ReplaceNextController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            // Replace follows the same scheme as find: true for the next match, false for the
            // previous one.
            editor.EditorView.ReplaceNext(true);
        }
    }

    [BrainType("Notes.ReplacePrevious")]
    public class ReplacePreviousController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.EditorView.ReplaceNext(false);
        }
    }

    [BrainType("Notes.ToggleShowWordCount")]
    public class ToggleShowWordCountController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.EditorView.ToggleWordCount();
        }

        public override Boolean IsChecked(Event e)
        {
            // The checked state mirrors the global note option rather than any one editor, so it
            // reads the same in every editor.
            return DesktopUi.NoteOptions.ShowWordCount;
        }
    }

    [BrainType("Notes.OpenInBrowser")]
    public class OpenInBrowserController : AController
    {
        public override void Execute(NoteEditor editor)
        {
            // The editor is un-maximized before the external action, as CreateDocumentController
            // also does.
            editor.SetMaximized(false);
            editor.OpenInBrowser();
        }
    }

    [BrainType("Notes.CreateDocument")]
    public class CreateDocumentController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.SetMaximized(false);

            // The upload dialog takes a list of thought ids; here it holds only the current note's
            // thought.
            var thoughtIds = new List<Guid>();
            thoughtIds.Add(editor.ThoughtId);

            var dialog = new DocumentUploadThoughtOptionDialog(Controller.Brain, thoughtIds, Controller.Account.GetUploadSettings());
            dialog.Run(Controller.ParentWindow);
        }
    }

    [BrainType("Notes.Print")]
    public class PrintController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            editor.Print();
        }
    }

    [BrainType("Notes.MarkdownReference")]
    public class MarkdownReferenceController : AEditorController
    {
        public override void Execute(NoteEditor editor)
        {
            // Opens a fixed, decoded address through WebLauncher.
            WebLauncher.Open(Decode("YLK6>ntM\u001E\u0007\0PñäöøÓÉÆØ\u0093§¤¿ö\u0084\u0088\u008D\u0086Óij`rDHY[\u0011*$77", ""), true);
        }

        /// <summary>
        /// Same XOR transform as the other Decode copies in this namespace.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (Char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }

    [BrainType("Options.CommandSearch")]
    public class CommandSearchController : Controller
    {
        public override Boolean IsEnabled(Event e)
        {
            // Available only when a main window exists, since every step of OnExecute goes through
            // it.
            return Controller.HasMainWindow;
        }

        protected override void OnExecute(Event e)
        {
            // The notes panel is restored and popups are closed before focus moves to the search
            // box, and the search text is set last, after focus.
            Controller.MainWindow.NotesPanel.SetMaximized(false);
            PopupManager.CloseAll();
            Controller.MainWindow.SearchBox.SetFocus();
            Controller.MainWindow.SearchBox.SearchText = Decode("µ", "");
        }

        /// <summary>
        /// Hidden from command search, the search box that this command itself focuses.
        /// </summary>
        public override Boolean ShowInCommandSearch    { get { return false; } }

        /// <summary>
        /// Same XOR transform as the other Decode copies in this namespace.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var seed = (Char)(key[0] +
                        key[1] +
                        key[2] +
                        key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (Char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new String(chars);
        }
    }

}
