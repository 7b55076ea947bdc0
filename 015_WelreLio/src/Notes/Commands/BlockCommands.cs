/*
 * Defines editor commands, each registered under a string id by its Command attribute, that format
 * the active note: subscript, clearing inline styles, justification, list block types and
 * indentation. Execute methods act on the NoteEditor passed in, mostly through its RichTextEditor.
 * CheckState methods report a toggle's checked state from the inherited CurrentNote or
 * CurrentJustification, or from the shared NoteXw.ActiveText selection, rather than from their
 * argument. The list commands read the first selected block to decide whether to switch a block
 * type on or revert to a paragraph, then refresh the edit UI.
 */
using Ixlerio;
using Xwt;

namespace WelreLio.Notes.Commands
{
    // Toggle *This format*
    [Command("Notes.Subscript")]
    public class SubscriptCommand : Command
    {
        // Execute command
        public override void Execute(NoteEditor nNote)
        {
            // Adds subscript to the selection, then refreshes the edit UI so the toolbar matches
            // the new style; RemoveInline below makes no such refresh call.
            nNote.RichTextEditor.AddStyle(Ixlerio.TextStyle.Subscript);
            nNote.UiNoteEdit.UpdateUI();
        }
        // Current selection check
        public override bool CheckState(CommandData nObject)
        {
            // Checked only when a note is open and its edit view finds subscript; with no note,
            // the && stops before UiNoteEdit is touched and the result is false.
            return CurrentNote != null && CurrentNote.UiNoteEdit.ContainsStyle(Ixlerio.TextStyle.Subscript);
        }
    }

    // Remove *formatting*
    [Command("Notes.RemoveInline")]
    public class RemoveInlineCommand : Command
    {
        // Execute command
        public override void Execute(NoteEditor nNote)
        {
            // Clears inline styling through the editor, with no style argument and no UI refresh.
            nNote.RichTextEditor.RemoveStyle();
        }
    }

    // Justification *This is left*
    [Command("Notes.JustLeft")]
    public class JustLeftCommand : TextJustificationCommand
    {
        /// <summary>
        /// The three justification commands differ only in the Justification value they apply and
        /// test; CurrentJustification comes from the TextJustificationCommand base.
        /// </summary>
        public override void Execute(NoteEditor nNote)
        {
            nNote.RichTextEditor.JustifyText(Ixlerio.Justification.Left);
        }

        public override bool CheckState(CommandData nObject)
        {
            // True just when the current justification equals Left, so at most one of Left, Center
            // and Right reads as checked at a time.
            return CurrentJustification == Ixlerio.Justification.Left;
        }
    }
    // Justification *This is center*
    [Command("Notes.JustCenter")]
    public class JustCenterCommand : TextJustificationCommand
    {
        public override void Execute(NoteEditor nNote)
        {
            nNote.RichTextEditor.JustifyText(Ixlerio.Justification.Center);
        }

        public override bool CheckState(CommandData nObject)
        {
            return CurrentJustification == Ixlerio.Justification.Center;
        }
    }
    // Justification *This is right*
    [Command("Notes.JustRight")]
    public class JustRightCommand : TextJustificationCommand
    {
        public override void Execute(NoteEditor nNote)
        {
            nNote.RichTextEditor.JustifyText(Ixlerio.Justification.Right);
        }

        public override bool CheckState(CommandData nObject)
        {
            return CurrentJustification == Ixlerio.Justification.Right;
        }
    }
    // Switch justification state
    [Command("Notes.SwitchJustification")]
    public class SwitchJustificationCommand : Command
    {
        // Execute command
        public override void Execute(NoteEditor nNote)
        {
            // The editor decides which justification comes next; this command only triggers the
            // switch.
            nNote.RichTextEditor.SwitchJustification();
        }
        // Current selection check
        public override bool CheckState(CommandData nObject)
        {
            // Reads as checked only while justification is Center; Left and Right both read as
            // unchecked.
            return CurrentJustification == Ixlerio.Justification.Center;
        }
    }

    // Toggle list state
    [Command("Notes.ListBullets")]
    public class ListBulletsCommand : Command
    {
        public override void Execute(NoteEditor nNote)
        {
            // Passes the rich text editor in its organizer role so the private overload can set
            // the block type.
            Execute(nNote, nNote.RichTextEditor);
        }

        private void Execute(NoteEditor nNote, Ixlerio.Organizing.IIxlerioOrganizer nOrganizer)
        {
            // Only firstBlock decides the toggle: if the first selected block is already bulleted,
            // the selection becomes paragraphs, otherwise it becomes bullets, whatever later
            // blocks are. The selection comes from NoteXw.ActiveText, not from nNote.
            NoteXw.ActiveText.Blocks.GetSelectedBlocks(NoteXw.ActiveText.Selection, out var firstBlock, out var firstLine);
            if (firstBlock.IsBulleted)
            {
                nOrganizer.SetBlockType(Ixlerio.BlockType.Paragraph);
            }
            else
            {
                nOrganizer.SetBlockType(Ixlerio.BlockType.Bullets);
            }

            // Refresh after changing the block type so the list buttons reflect the new state.
            nNote.UiNoteEdit.UpdateUI();
        }

        public override bool CheckState(CommandData nData)
        {
            // Guards on CurrentNote before reading NoteXw.ActiveText; with no note the button is
            // unchecked.
            if (CurrentNote == null) return false;

            NoteXw.ActiveText.Blocks.GetSelectedBlocks(NoteXw.ActiveText.Selection, out var firstBlock, out var firstLine);

            return firstBlock.IsBulleted;
        }
    }
    // Toggle list state
    [Command("Notes.ListNumbers")]
    public class ListNumbersCommand : Command
    {
        public override void Execute(NoteEditor nNote)
        {
            Execute(nNote, nNote.RichTextEditor);
        }

        private void Execute(NoteEditor nNote, Ixlerio.Organizing.IIxlerioOrganizer nOrganizer)
        {
            // Same first-block rule as bullets: a numbered first block reverts to Paragraph,
            // anything else becomes Numbers, so a bulleted block switches straight to numbers.
            NoteXw.ActiveText.Blocks.GetSelectedBlocks(NoteXw.ActiveText.Selection, out var firstBlock, out var firstLine);
            if (firstBlock.IsNumbered)
            {
                nOrganizer.SetBlockType(Ixlerio.BlockType.Paragraph);
            }
            else
            {
                nOrganizer.SetBlockType(Ixlerio.BlockType.Numbers);
            }

            nNote.UiNoteEdit.UpdateUI();
        }

        public override bool CheckState(CommandData nData)
        {
            if (CurrentNote == null) return false;

            NoteXw.ActiveText.Blocks.GetSelectedBlocks(NoteXw.ActiveText.Selection, out var firstBlock, out var firstLine);

            return firstBlock.IsNumbered;
        }
    }
    // Toggle list state
    [Command("Notes.ListCheckbox")]
    public class ListCheckboxesCommand : Command
    {
        public override void Execute(NoteEditor nNote)
        {
            Execute(nNote, nNote.RichTextEditor);
        }

        private void Execute(NoteEditor nNote, Ixlerio.Organizing.IIxlerioOrganizer nOrganizer)
        {
            // Same rule for checkboxes: a checkbox first block reverts to Paragraph, any other
            // becomes Checkboxes.
            NoteXw.ActiveText.Blocks.GetSelectedBlocks(NoteXw.ActiveText.Selection, out var firstBlock, out var firstLine);
            if (firstBlock.IsCheckbox)
            {
                nOrganizer.SetBlockType(Ixlerio.BlockType.Paragraph);
            }
            else
            {
                nOrganizer.SetBlockType(Ixlerio.BlockType.Checkboxes);
            }

            nNote.UiNoteEdit.UpdateUI();
        }

        public override bool CheckState(CommandData nData)
        {
            if (CurrentNote == null) return false;

            NoteXw.ActiveText.Blocks.GetSelectedBlocks(NoteXw.ActiveText.Selection, out var firstBlock, out var firstLine);

            return firstBlock.IsCheckbox;
        }
    }

    // Change block indentation
    [Command("Notes.Indent")]
    public class IndentCommand : Command
    {
        public override void Execute(NoteEditor nNote)
        {
            // Indents by one step; Outdent passes -1 to the same method, so any limit on the level
            // is kept inside IndentBlock.
            nNote.IndentBlock(1);
        }
    }
    // Change block indentation
    [Command("Notes.Outdent")]
    public class OutdentCommand : Command
    {
        public override void Execute(NoteEditor nNote)
        {
            nNote.IndentBlock(-1);
        }
    }
}
