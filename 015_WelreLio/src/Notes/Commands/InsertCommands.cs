/*
 * Defines commands that insert content into the active note or act on its selection: elements at
 * the caret, rules and page breaks, date and time, special characters, word lookup, moving lines
 * and a link action menu. Each is registered by its Command attribute id and gated by CanExecute
 * or IsVisible checks that build on the base class result plus the inherited CurrentNote and
 * shared NoteXw state. Three classes carry identical private Unscramble helpers that turn stored
 * character strings into the text they insert or the localization keys they look up.
 */
using Ixlerio;
using System;
using Xwt;

namespace WelreLio.Notes.Commands
{
    // Insert at the cursor
    [Command("Notes.Insert")]
    public class InsertCommand : InsertActionCommand
    {
        public override bool CanExecute(CommandData nData)
        {
            // Adds a check that the base note UI is available on top of the base conditions.
            return base.CanExecute(nData) && NoteXw.BaseNoteUIAvailable;
        }

        public override void Execute(NoteEditor nNote)
        {
            var noteEdit = nNote.UiNoteEdit;
            // Inserts at the caret's block and offset from the edit view, not at the selection
            // range.
            noteEdit.InsertElement(noteEdit.CaretBlock, noteEdit.CaretOffset);
        }
    }

    // Insert a horizontal rule
    [Command("Notes.HorizontalRule")]
    public class InsertHorizontalRuleCommand : InsertActionCommand
    {
        public override void Execute(NoteEditor nNote)
        {
            bool inserted;
            // When the selection lies within a single line, the text is framed by a line break
            // before and after so it sits on its own line, and the method returns early.
            if (NoteXw.ActiveText.Lines.IsInsideLine(NoteXw.ActiveText.Selection.Start, NoteXw.ActiveText.Selection.End))
            {
                nNote.RichTextEditor.InsertText(Ixlerio.RichText.TextChars.LineBreak + Unscramble("»°\u0089", "") + Ixlerio.RichText.TextChars.LineBreak, out inserted, false);
                return;
            }
            // Otherwise the text is inserted as is, with no added line breaks.
            nNote.RichTextEditor.InsertText(Unscramble("ÜÒ×ÌÏÄ¸¶³¼¨¯­Àåüõþ", ""), out inserted, false);
        }

        private static string Unscramble(string nText, string nKey)
        {
            // The seed is the sum of the key's first four character codes, truncated to a char.
            char seed = (char)(nKey[0] + nKey[1] + nKey[2] + nKey[3]);
            char[] chars = nText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7i) mod 255; index 2,
                // for example, uses (seed + 14) % 255, keeping every mask in 0..254.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    // Insert a page break
    [Command("Notes.PageBreak")]
    public class InsertPageBreakCommand : InsertActionCommand
    {
        public override void Execute(NoteEditor nNote)
        {
            // Inserts only when the selection is not inside a single line; otherwise the command
            // does nothing.
            if (!NoteXw.ActiveText.Lines.IsInsideLine(NoteXw.ActiveText.Selection.Start, NoteXw.ActiveText.Selection.End))
            {
                bool inserted;
                nNote.RichTextEditor.InsertText(Unscramble("UK@YV¯¤½º³\u0088¦", ""), out inserted, false);
            }
        }

        /// <summary>
        /// Same transform as the horizontal rule command's helper.
        /// </summary>
        private static string Unscramble(string nText, string nKey)
        {
            char seed = (char)(nKey[0] + nKey[1] + nKey[2] + nKey[3]);
            char[] chars = nText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    // Insert date and time
    [Command("Notes.DateTime")]
    public class InsertDateTimeCommand : InsertInlineCommand
    {
        public override bool CanExecute(CommandData nObject)
        {
            // Refused when the current selection already contains inline elements, even if the
            // base allows it.
            return base.CanExecute(nObject) && !CurrentNote.RichTextEditor.ContainsInlines(CurrentNote.RichTextEditor.Selection);
        }

        public override void Execute(NoteEditor nNote)
        {
            nNote.InsertDateTimeInline();
        }
    }
    // Insert special character
    [Command("Notes.SpecialCharacter")]
    public class InsertSpecialCharacterCommand : InsertInlineCommand
    {
        public override bool CanExecute(CommandData nObject)
        {
            return base.CanExecute(nObject) && !CurrentNote.RichTextEditor.ContainsInlines(CurrentNote.RichTextEditor.Selection);
        }

        public override void Execute(NoteEditor nNote)
        {
            nNote.InsertSpecialCharacter();
        }
    }

    // Look up the selected word
    [Command("Notes.LookupWord")]
    public class LookupWordCommand : InsertInlineCommand
    {
        public override bool IsVisible(CommandData nObject)
        {
            // Visibility follows the user preference alone, not the note or selection state.
            return PreferencesStatic.CurrentPreferences.LookupWordVisible;
        }

        public override void Execute(NoteEditor nNote)
        {
            nNote.LookupWordInDictionary();
        }
    }

    // Move note line up
    [Command("Notes.MoveLineUp")]
    public class MoveLineUpCommand : InsertInlineCommand
    {
        public override bool CanExecute(CommandData nObject)
        {
            if (!base.CanExecute(nObject)) return false;

            // Called with true; moving up is allowed only when the selection end's block index
            // exceeds lineStart's, e.g. lineStart in block 0 and end in block 3 allows it, end in
            // block 0 refuses.
            CurrentNote.TextLayout.GetLinePositions(CurrentNote.Content.Text, true, out var lineStart, out var lineEnd);

            return CurrentNote.RichTextEditor.Selection.End.BlockIndex > lineStart.BlockIndex;
        }

        public override void Execute(NoteEditor nNote)
        {
            // Shifts the selected blocks by -1, one position up.
            nNote.RichTextEditor.MoveSelectedTextBlocks(-1);
        }
    }

    // Move note line down
    [Command("Notes.MoveLineDown")]
    public class MoveLineDownCommand : InsertInlineCommand
    {
        public override bool CanExecute(CommandData nObject)
        {
            if (!base.CanExecute(nObject)) return false;

            // Mirror of MoveLineUp: called with false, and moving down needs the selection end's
            // block index strictly below lineEnd's.
            CurrentNote.TextLayout.GetLinePositions(CurrentNote.Content.Text, false, out var lineStart, out var lineEnd);

            return CurrentNote.RichTextEditor.Selection.End.BlockIndex < lineEnd.BlockIndex;
        }

        public override void Execute(NoteEditor nNote)
        {
            nNote.RichTextEditor.MoveSelectedTextBlocks(1);
        }
    }


    [Command("Notes.TakeAction")]
    public class TakeActionCommand : ShowActionMenuCommand
    {
        /// <summary> Shown only for a link while no link editor is open </summary>
        public override bool IsVisible(CommandData nObject)
        {
            return CurrentNote.GetLinkKind(CurrentNote.SelectedLink) != NoteEditor.LinkKind.None && CurrentNote.LinkEditPopUp == null;
        }

        public override bool CanExecute(CommandData nData)
        {
            // Only the BelleRen link kind adds a check, so its result then hinges on
            // NoteXw.BelleRensAvailable; every other case returns the base result.
            if (base.CanExecute(nData) && CurrentNote.GetLinkKind(CurrentNote.SelectedLink) == NoteEditor.LinkKind.BelleRen)
            {
                return NoteXw.BelleRensAvailable;
            }

            return base.CanExecute(nData);
        }

        public override string GetSubmenuLabel(CommandData nObject)
        {
            // The label depends on the selected link's kind; any kind not listed, including None,
            // falls back to the base label.
            switch (CurrentNote.GetLinkKind(CurrentNote.SelectedLink))
            {
                case NoteEditor.LinkKind.WebLink:
                    return WelreLio.Localizations.Strings.Get(Unscramble("ÀåüõþÈÉ\u009Aõ\u00AD½µ¤ð±\u008D\u0098\u009FCjd~qKcC_/\u0004&86", ""), 0, false);
                case NoteEditor.LinkKind.FileLink:
                    return WelreLio.Localizations.Strings.Get(Unscramble("Chcx}MN\u001FvP2('u6\u0008\u001B\u0012?æøúõÏéÌÂÔ²ª¦¼\u00AD\u0082\u0080\u0081\u0095kew}tOA@[+>", "C§$ðo\u008ANÓ\u001F?"), 0, false);
                case NoteEditor.LinkKind.BelleRen:
                    return WelreLio.Localizations.Strings.Get(Unscramble("Link editor", "\u0004Ô\u000Cw)§\u000F"), 0, false);
                default:
                    return base.GetSubmenuLabel(nObject);
            }
        }

        private static string Unscramble(string nText, string nKey)
        {
            char seed = (char)(nKey[0] + nKey[1] + nKey[2] + nKey[3]);
            char[] chars = nText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override bool HasDynamicLabel
        {
            // Returns true on every call, marking the label as one that varies with the selected
            // link through GetSubmenuLabel.
            get { return true; }
        }

        public override void Execute(NoteEditor nNote)
        {
            // Shows actions for CurrentNote.SelectedLink, the same link the visibility and label
            // checks read.
            nNote.ShowLinkActions(CurrentNote.SelectedLink);
        }
    }
}
