/*
 * Holds the notes editor's commands, each tagged with a FormatterId string. Two toggles flip a
 * notes preference and then refresh the backlinks panel of every window WindowManager returns. The
 * paragraph-type commands hand one L1Type value to the editor's SetParagraphType. The outline
 * commands expand or collapse paragraphs around the current selection. The inline format commands
 * toggle a TextStyle and then update the formatting state, and they report their checked state
 * from ActiveContext rather than from the context passed to Execute.
 */
using System;
using Ixlerio;
using WelreLio.Search;
using WelreLio.Client.Note;

namespace WelreLio.Desktop.Notes
{
    [FormatterId("Notes.ShowBacklinks")]
    public class ShowBacklinksCommand : ToggleCommand
    {
        /// <summary>
        /// The checked state is read straight from the stored preference, so it follows changes
        /// made anywhere, not only through this command.
        /// </summary>
        public override bool IsChecked(CommandTarget target)
        {
            return Preferences.Notes.ShowBacklinks;
        }

        protected override void Toggle(CommandTarget target)
        {
            // The preference is inverted before the refresh loop, so each panel redraws with the
            // new value.
            Preferences.Notes.ShowBacklinks = !Preferences.Notes.ShowBacklinks;
            // Each window the manager returns is refreshed, so the change shows at once in every
            // open notes panel, not only the one that ran the command.
            foreach (BrainWindow window in WindowManager.GetWindows(Guid.Empty))
            {
                window.NotesPanel.RefreshBacklinks();
            }
        }
    }
    
    [FormatterId("Notes.ShowUnlinkedMentions")]
    public class ShowUnlinkedMentionsCommand : ToggleCommand
    {
        public override bool IsChecked(CommandTarget target)
        {
            return Preferences.Notes.ShowUnlinkedMentions;
        }

        /// <summary>
        /// This toggle also ends in RefreshBacklinks, so unlinked mentions are redrawn by the same
        /// panel refresh as backlinks.
        /// </summary>
        protected override void Toggle(CommandTarget target)
        {
            Preferences.Notes.ShowUnlinkedMentions = !Preferences.Notes.ShowUnlinkedMentions;
            foreach (BrainWindow window in WindowManager.GetWindows(Guid.Empty))
            {
                window.NotesPanel.RefreshBacklinks();
            }
        }
    }

    [FormatterId("Notes.NotesStyle")]
    public class NotesStyleCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            NotesStyleEditor.Open();
        }
    }

    [FormatterId("Notes.ToplevelStyleLabel")]
    public class ToplevelStyleLabelCommand : NotesCommand
    {
        /// <summary>
        /// Execute is empty: running this command changes nothing.
        /// </summary>
        public override void Execute(NotesCommandContext context)
        {
        }

        /// <summary>
        /// Both visibility properties return false, so this command is hidden from the menu and
        /// from the toolbar.
        /// </summary>
        public override bool IsVisibleInMenu
        {
            get
            {
                return false;
            }
        }

        public override bool IsVisibleInToolbar
        {
            get
            {
                return false;
            }
        }
    }

    [FormatterId("Notes.ToplevelStyleDropdownJustButton")]
    public class ToplevelStyleDropdownJustButtonCommand : NotesCommand
    {
        /// <summary>
        /// Like the label command above, this one does nothing when run and is hidden from both
        /// menu and toolbar.
        /// </summary>
        public override void Execute(NotesCommandContext context)
        {
        }

        public override bool IsVisibleInMenu
        {
            get
            {
                return false;
            }
        }

        public override bool IsVisibleInToolbar
        {
            get
            {
                return false;
            }
        }
    }

    [FormatterId("Notes.ToplevelStyleDropdown")]
    public class ToplevelStyleDropdownCommand : NotesCommand
    {
        /// <summary>
        /// An empty body, with menu and toolbar visibility both false, matches the other two
        /// top-level style commands.
        /// </summary>
        public override void Execute(NotesCommandContext context)
        {
        }

        public override bool IsVisibleInMenu
        {
            get
            {
                return false;
            }
        }

        public override bool IsVisibleInToolbar
        {
            get
            {
                return false;
            }
        }
    }

    [FormatterId("Notes.NormalParagraph")]
    public class NormalParagraphCommand : NotesCommand
    {
        /// <summary>
        /// Each paragraph-type command below follows this form. It passes a single L1Type to
        /// SetParagraphType on the editor from the execution context. The commands differ only in
        /// that value.
        /// </summary>
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.Paragraph);
        }
        /// <summary>
        /// The shortcut text is overridden with an empty string, as in every paragraph-type command
        /// here.
        /// </summary>
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.Heading4")]
    public class Heading4Command : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.H4);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.Heading3")]
    public class Heading3Command : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.H3);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.Heading2")]
    public class Heading2Command : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.H2);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.Heading1")]
    public class Heading1Command : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.H1);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.Subtitle")]
    public class SubtitleCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.Subtitle);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.Title")]
    public class TitleCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.Title);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.CodeParagraph")]
    public class CodeParagraphCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.SetParagraphType(Ixlerio.L1Type.Code);
        }
        public override string ShortcutText => "";
    }

    [FormatterId("Notes.ExpandCollapseToggle")]
    public class ExpandCollapseToggleCommand : NotesCommand
    {
        /// <summary>
        /// The command is enabled only when the paragraph holding the active end of the selection
        /// has children in the document, so the toggle is offered only where there is something to
        /// expand or collapse.
        /// </summary>
        public override bool IsEnabled(CommandTarget target)
        {
            return ActiveContext.Editor.Document.HasChildren(ActiveContext.Editor.Selection.Active.Paragraph);
        }

        public override void Execute(NotesCommandContext context)
        {
            // This acts on the same active paragraph that IsEnabled checked, and passes true as
            // the second argument.
            context.Editor.ToggleExpanded(context.Editor.Selection.Active.Paragraph, true);
        }
    }

    [FormatterId("Notes.ExpandAll")]
    public class ExpandAllCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // This acts on the whole note in the context, not on the selection.
            context.Editor.ExpandAll(context.Note);
        }
    }

    [FormatterId("Notes.CollapseAll")]
    public class CollapseAllCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.CollapseAll(context.Note);
        }
    }

    [FormatterId("Notes.ExpandHere")]
    public class ExpandHereCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // Only the paragraph at the selection's active end is expanded. The rest of a
            // multi-paragraph selection is left as it is.
            context.Editor.Expand(context.Editor.Selection.Active.Paragraph);
        }
    }

    [FormatterId("Notes.CollapseHere")]
    public class CollapseHereCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.Collapse(context.Editor.Selection.Active.Paragraph);
        }
    }

    [FormatterId("Notes.CollapseAllExceptHere")]
    public class CollapseAllExceptHereCommand : NotesCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // Unlike ExpandHere and CollapseHere, this passes both the start and end paragraphs of
            // the selection, so a selection across several paragraphs is treated as one range to
            // keep open.
            context.Editor.CollapseAllExcept(context.Editor.Selection.Start.Paragraph, context.Editor.Selection.End.Paragraph);
        }
    }

    [FormatterId("Notes.Bold")]
    public class BoldCommand : NotesFormatCommand
    {
        /// <summary>
        /// The inline style commands all follow this pattern. First the style is toggled on the
        /// editor's selection. Then the formatting state is updated, so later reads see the changed
        /// text rather than the earlier state.
        /// </summary>
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Bold);
            context.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandTarget target)
        {
            // The null check makes the command report unchecked when there is no active context,
            // instead of reading Formatting from null.
            return ActiveContext != null && ActiveContext.Formatting.HasStyle(Ixlerio.TextStyle.Bold);
        }
    }

    [FormatterId("Notes.Italic")]
    public class ItalicCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Italic);
            context.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandTarget target)
        {
            return ActiveContext != null && ActiveContext.Formatting.HasStyle(Ixlerio.TextStyle.Italic);
        }
    }

    [FormatterId("Notes.Code")]
    public class CodeCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Code);
            context.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandTarget target)
        {
            return ActiveContext != null && ActiveContext.Formatting.HasStyle(Ixlerio.TextStyle.Code);
        }
    }

    [FormatterId("Notes.Font")]
    public class FontCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // The font menu is given the shared static FontPicker from ToggleCommand. When a font
            // is chosen, the handler forwards the event's FontName to that same picker's
            // SelectFont.
            context.Formatting.ShowFontMenu(ToggleCommand.FontPicker, new EventHandler<FontChosenEventArgs>((sender, e) =>
                ToggleCommand.FontPicker.SelectFont(e.FontName)));
        }
    }

    [FormatterId("Notes.ColorFore")]
    public class ColorForeCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // Unlike the style toggles, this only opens a picker. It does not call UpdateState and
            // has no checked state.
            context.Formatting.ShowForeColorPicker();
        }
    }

    [FormatterId("Notes.ColorBack")]
    public class ColorBackCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // This opens the background picker in the same way as ColorFore, with no state update
            // here.
            context.Formatting.ShowBackColorPicker();
        }
    }

    [FormatterId("Notes.Underline")]
    public class UnderlineCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // Underline uses the same toggle-then-update order as Bold.
            context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Underline);
            context.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandTarget target)
        {
            return ActiveContext != null && ActiveContext.Formatting.HasStyle(Ixlerio.TextStyle.Underline);
        }
    }

    [FormatterId("Notes.Strikethrough")]
    public class StrikethroughCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // Strikethrough is toggled and then the state is refreshed, so IsChecked reads the new
            // style.
            context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Strikethrough);
            context.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandTarget target)
        {
            return ActiveContext != null && ActiveContext.Formatting.HasStyle(Ixlerio.TextStyle.Strikethrough);
        }
    }

    [FormatterId("Notes.Superscript")]
    public class SuperscriptCommand : NotesFormatCommand
    {
        public override void Execute(NotesCommandContext context)
        {
            // Superscript follows the same pattern. Its checked state comes from HasStyle on the
            // active context.
            context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Superscript);
            context.Formatting.UpdateState();
        }

        public override bool IsChecked(CommandTarget target)
        {
            return ActiveContext != null && ActiveContext.Formatting.HasStyle(Ixlerio.TextStyle.Superscript);
        }
    }
}
