/*
 * Defines the notes editor's menu and toolbar commands, each bound to a command name by its
 * attribute. Two commands flip a notes preference and then refresh the footer panel of each view
 * that DocumentViewRegistry returns. The rest act on a NotesEditor through ExecuteOnNotes: they
 * set paragraph styles, expand or collapse outline paragraphs, toggle inline text styles or open
 * pickers. The text-style toggles change the content first and then update the formatting state
 * that their IsChecked reads back, so that order matters. The paragraph-style tooltips are built
 * at run time through NotesCommandText.Decode.
 */
using System;

using Ixlerio;

using WelreLio.Commands;
using WelreLio.Notes;

namespace WelreLio.Desktop.NotesCommands
{
    /// <summary>
    /// Toggles whether backlinks are shown. The stored preference is the only state, shared by
    /// IsChecked and Execute.
    /// </summary>
    [CommandName("Notes.ShowBacklinks")]
    public class ShowBacklinksCommand : CommandBase
    {
        /// <summary>
        /// Reads the same preference that Execute flips, so the menu check mark follows it.
        /// </summary>
        public override bool IsChecked(CommandContext context)
        {
            return UserPreferences.Notes.ShowBacklinks;
        }

        protected override void Execute(CommandContext context)
        {
            // The flip must come before the refresh loop so each footer panel re-renders against
            // the new value.
            UserPreferences.Notes.ShowBacklinks
                = !UserPreferences.Notes.ShowBacklinks;

            // Each view returned for Guid.Empty gets its footer refreshed. If no views come back,
            // only the preference changes.
            foreach (DocumentView view in DocumentViewRegistry.FindViews(Guid.Empty))
                view.FooterPanel.RefreshContent();
        }
    }

    /// <summary>
    /// Works like ShowBacklinksCommand, but for the unlinked-mentions preference, with the same
    /// flip-then-refresh order.
    /// </summary>
    [CommandName("Notes.ShowUnlinkedMentions")]
    public class ShowUnlinkedMentionsCommand : CommandBase
    {
        public override bool IsChecked(CommandContext context)
        {
            return UserPreferences.Notes.ShowUnlinkedMentions;
        }
        protected override void Execute(CommandContext context)
        {
            UserPreferences.Notes.ShowUnlinkedMentions
                = !UserPreferences.Notes.ShowUnlinkedMentions;

            foreach (DocumentView view in DocumentViewRegistry.FindViews(Guid.Empty))
                view.FooterPanel.RefreshContent();
        }
    }

    /// <summary>
    /// Shared helper that turns the stored tooltip data into text for the paragraph-style commands.
    /// </summary>
    internal static class NotesCommandText
    {
        /// <summary>
        /// XORs each character of data with a mask derived from key and returns the result as a new
        /// string. XOR is its own inverse, so applying Decode twice with the same key returns the
        /// input.
        /// </summary>
        public static string Decode(string data, string key)
        {
            // Only the first four key characters count. Their sum is cast to char, so it wraps
            // modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    #region Styles
    /// <summary>
    /// Opens the notes style editor dialog. The editor argument is not used.
    /// </summary>
    [CommandName("Notes.NotesStyle")]
    public class NotesStyleCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            NotesStyleEditor.ShowDialog();
        }
    }

    /// <summary>
    /// Does nothing when executed and reports itself disabled in both the menu and the toolbar.
    /// </summary>
    [CommandName("Notes.ToplevelStyleLabel")]
    public class ToplevelStyleLabelCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
        }

        public override bool IsEnabledInMenu
        {
            get { return false; }
        }

        public override bool IsEnabledInToolbar
        {
            get { return false; }
        }
    }
    
    /// <summary>
    /// Same pattern as ToplevelStyleLabelCommand: an empty execute and both enabled flags false.
    /// </summary>
    [CommandName("Notes.ToplevelStyleDropdownJustButton")]
    public class ToplevelStyleDropdownJustButtonCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
        }

        public override bool IsEnabledInMenu
        {
            get { return false; }
        }

        public override bool IsEnabledInToolbar
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Also does nothing and stays disabled in the menu and the toolbar.
    /// </summary>
    [CommandName("Notes.ToplevelStyleDropdown")]
    public class ToplevelStyleDropdownCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
        }

        public override bool IsEnabledInMenu
        {
            get { return false; }
        }

        public override bool IsEnabledInToolbar
        {
            get { return false; }
        }
    }

    #region Line Wise
    /// <summary>
    /// Sets the paragraph style through editor.Content, so the change goes through the content
    /// model rather than the view.
    /// </summary>
    [CommandName("Notes.NormalParagraph")]
    public class NormalParagraphCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Normal);
        }

        /// <summary>
        /// Decoded again on every read; nothing is cached between calls.
        /// </summary>
        public override string ToolTip
        {
            get { return NotesCommandText.Decode("rWR+,:?L'\u001F\u0003\u001Bö¢ÝõÓÅÎÚí¥¹³¾\u0092\u0086\u009E\u009D¾mevpN@", "\u009A²lwÆ"); }
        }
    }

    /// <summary>
    /// Each heading command has the same shape as NormalParagraphCommand and differs only in its
    /// ParagraphStyle value and tooltip data.
    /// </summary>
    [CommandName("Notes.Heading4")]
    public class Heading4Command : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Heading4);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode("=êáþûÏÌ\u0081øÒ°®¡÷¨\u0082\u008F\u0091\u0095jl&[IIJ\\R$", ""); }
        }
    }

    [CommandName("Notes.Heading3")]
    public class Heading3Command : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Heading3);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode("j_ZS$\"7t/\u0007\u001B\u0013\u000EªÃ÷øÄÎÀÒ\u008F\u0081£¿¼¶\u0088\u008A", "¬«^r\u0082Ú\u000C");
            }
        }
    }

    [CommandName("Notes.Heading2")]
    public class Heading2Command : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Heading2);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode("", "©\u0002PI¢þê");
            }
        }
    }

    [CommandName("Notes.Heading1")]
    public class Heading1Command : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Heading1);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode(":ïêãôòÇ\u0084ÿ×Ë£¾ú\u0093\u0087\u0088\u0094\u009E\u0090a<VrLMYYY", "");
            }
        }
    }

    /// <summary>
    /// Applies ParagraphStyle.Subtitle the same way as the heading commands.
    /// </summary>
    [CommandName("Notes.Subtitle")]
    public class SubtitleCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Subtitle);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode("", "");
            }
        }
    }

    /// <summary>
    /// Applies ParagraphStyle.Title through the content model.
    /// </summary>
    [CommandName("Notes.Title")]
    public class TitleCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Title);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode("=êáþûÏÌ\u0081øÒ°®¡÷´\u008E\u009A\u0099\u0099Fb|}III", "C½&WÌ\u0085teÚ\"\u007FZÅ");
            }
        }
    }

    /// <summary>
    /// Sets the paragraph-level Code style. It is distinct from the inline TextStyle.Code toggled
    /// by CodeCommand further down.
    /// </summary>
    [CommandName("Notes.CodeParagraph")]
    public class CodeParagraphCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.SetParagraphStyle(ParagraphStyle.Code);
        }

        public override string ToolTip
        {
            get { return NotesCommandText.Decode("3\u0018\u0013èíýþ\u008FæÀÂØ·å\u0091¶\u0084\u0082¾\u0094\u008Eel`xPOl\\R'#??", "");
            }
        }
    }
    #endregion

    /// <summary>
    /// Collapses or expands the outline entry at the caret, and reports its current state through
    /// IsActive.
    /// </summary>
    [CommandName("Notes.ExpandCollapseToggle")]
    public class ExpandCollapseToggleCommand : NotesCommand
    {
        #region Override Method

        /// <summary>
        /// Reads through ActiveEditor, not the context argument, and reports whether the caret's
        /// paragraph is collapsed.
        /// </summary>
        public override bool IsActive(CommandContext context)
        {
            return ActiveEditor.Content.Outline.IsCollapsed(
                ActiveEditor.Content.Selection.Caret.Paragraph);
        }

        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // Toggles the caret paragraph. The second argument is passed as true.
            editor.Content.ToggleExpanded
                (editor.Content.Selection.Caret.Paragraph,
                    true);
        }

        #endregion
    }

    [CommandName("Notes.ExpandAll")]
    public class ExpandAllCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // Starts from editor.Root, so the whole outline tree is expanded.
            editor.Content.ExpandAll(editor.Root);
        }
    }

    [CommandName("Notes.CollapseAll")]
    public class CollapseAllCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // The counterpart of ExpandAllCommand: it collapses everything from editor.Root down.
            editor.Content
                .CollapseAll(editor.Root);
        }
    }

    [CommandName("Notes.ExpandHere")]
    public class ExpandHereCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // Acts only on the paragraph holding the caret, not on the whole selection.
            editor.Content.Expand
                (editor.Content.Selection.Caret.Paragraph);
        }
    }

    [CommandName("Notes.CollapseHere")]
    public class CollapseHereCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // Collapses only the caret's paragraph.
            editor.Content.Collapse
                (editor.Content.Selection.Caret.Paragraph);
        }
    }

    [CommandName("Notes.CollapseAllExceptHere")]
    public class CollapseAllExceptHereCommand : NotesCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // Passes both selection endpoints, so with a multi-paragraph selection the paragraphs
            // at the start and at the end are both named as exceptions.
            editor.Content.CollapseAllExcept
                (editor.Content.Selection.Start.Paragraph,
                    editor.Content.Selection.End.Paragraph);
        }
    }

    #region Bold

    /// <summary>
    /// Toggles bold on the content and exposes the result as the command's checked state.
    /// </summary>
    [CommandName("Notes.Bold")]
    public class BoldCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // The content changes first. UpdateState then refreshes the formatting state that
            // IsChecked queries; without it the check mark could lag behind the text.
            editor.Content.ToggleTextStyle(TextStyle.Bold);
            editor.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandContext context)
        {
            // Returns false when no editor is active, before Formatting is touched.
            return ActiveEditor != null &&
                   ActiveEditor.Formatting.HasTextStyle(TextStyle
                       .Bold);
        }
    }

    /// <summary>
    /// Same toggle-then-update pattern as BoldCommand, for italic.
    /// </summary>
    [CommandName("Notes.Italic")]
    public class ItalicCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.ToggleTextStyle(TextStyle.Italic);
            editor.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandContext context)
        {
            return ActiveEditor != null &&
                   ActiveEditor.Formatting.HasTextStyle(TextStyle
                       .Italic);
        }
    }

    /// <summary>
    /// Toggles the inline Code text style, separate from the paragraph-level CodeParagraphCommand.
    /// </summary>
    [CommandName("Notes.Code")]
    public class CodeCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.ToggleTextStyle(TextStyle.Code);
            editor.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandContext context)
        {
            return ActiveEditor != null &&
                   ActiveEditor.Formatting.HasTextStyle(TextStyle
                       .Code);
        }
    }

    /// <summary>
    /// Opens a font picker seeded with the shared CommandBase.CurrentFont.
    /// </summary>
    [CommandName("Notes.Font")]
    public class FontCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            // The callback copies the chosen font into CurrentFont with Assign, so the shared font
            // object itself is updated in place.
            editor.Formatting.ShowFontPicker
            (
                CommandBase.CurrentFont,
                (sender,
                    args) =>
                    CommandBase.CurrentFont.Assign(
                        args.Font));
        }

        /// <summary>
        /// Runs ExecuteOnNotes directly on ActiveEditor and does not use the context.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            ExecuteOnNotes(ActiveEditor);
        }
    }

    /// <summary>
    /// Opens the foreground color picker. Execute passes ActiveEditor straight through, as
    /// FontCommand does.
    /// </summary>
    [CommandName("Notes.ColorFore")]
    public class ColorForeCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Formatting.PickForegroundColor();
        }

        protected override void Execute(CommandContext context)
        {
            ExecuteOnNotes(ActiveEditor);
        }
    }

    /// <summary>
    /// Opens the background color picker, with the same direct Execute as ColorForeCommand.
    /// </summary>
    [CommandName("Notes.ColorBack")]
    public class ColorBackCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Formatting.PickBackgroundColor();
        }

        protected override void Execute(CommandContext context)
        {
            ExecuteOnNotes(ActiveEditor);
        }
    }

    /// <summary>
    /// Underline follows the toggle-then-UpdateState order so its checked state stays current.
    /// </summary>
    [CommandName("Notes.Underline")]
    public class UnderlineCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.ToggleTextStyle(TextStyle.Underline);
            editor.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandContext context)
        {
            return ActiveEditor != null &&
                   ActiveEditor.Formatting.HasTextStyle(TextStyle
                       .Underline);
        }
    }

    /// <summary>
    /// Strikethrough uses the same pattern as the other text-style toggles.
    /// </summary>
    [CommandName("Notes.Strikethrough")]
    public class StrikethroughCommand : TextFormatCommand
    {
        public override void ExecuteOnNotes(NotesEditor editor)
        {
            editor.Content.ToggleTextStyle
                (TextStyle.Strikethrough);
            // UpdateState runs after the toggle so that HasTextStyle sees the new strikethrough
            // state.
            editor.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandContext context)
        {
            return ActiveEditor != null &&
                   ActiveEditor.Formatting.HasTextStyle(TextStyle
                       .Strikethrough);
        }
    }
    #endregion
    #endregion
}
