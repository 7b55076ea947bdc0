/*
 * Registers note-editor commands under string keys through RegisteredCommand, grouped into display
 * toggles, paragraph styles, outline expand/collapse actions and inline format toggles. The
 * display toggles read a flag from ApplicationSettings.Current in IsEnabled and invert it in
 * ManuallyToggled. They then walk Brain.GetOpenWindows(Guid.Empty) and either reload each window's
 * visible note views or rebuild its toolbar, so every listed window shows the new value. The style
 * and format commands act on desktop.NoteView's current selection. The format toggles then commit
 * the note settings and report their checked state from Desktop.NoteSettings.
 */
using Ixlerio;
using System;
using WelreLio.PagesApi;
using ValviDex;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Notes.Gui
{
    #region display toggles

    /// <summary>
    /// Shows as checked only when the ShowMappedLinkLabels setting is on and NoteViewHasLinks also
    /// passes.
    /// </summary>
    [RegisteredCommand("Notes.ShowLabel")]
    public class NotesShowLinkLabelsCommand : BoolToggleCommand
    {

        public override bool IsEnabled(NoteView noteView)
        {
            // Both parts must hold. If the label style is Hidden, the command reads as off even
            // while ShowMappedLinkLabels is true.
            return ApplicationSettings.Current.ShowMappedLinkLabels && NoteViewHasLinks(noteView);
        }

        public override bool NoteViewHasLinks(NoteView noteView)
        {
            // Fails early if the base check finds no links or the brain's label style is Hidden.
            // The cast requires Brain.Current to be a LocalBrain; any other type throws
            // InvalidCastException here.
            if (!base.NoteViewHasLinks(noteView) || ((WelreLio.Data.LocalBrain)Brain.Current).UserData.NoteSettings.LabelStyle == WelreLio.Settings.NoteDisplaySettings.LinkLabelStyle.Hidden)
                return false;
            // Past both checks, the answer comes from ShowNoteLinkLabels, which is a separate
            // setting from the ShowMappedLinkLabels flag this command flips.
            return ApplicationSettings.Current.ShowNoteLinkLabels;
        }

        protected override void ManuallyToggled(NoteView noteView)
        {
            // Inverts the stored flag first, so the reload below sees the new value.
            ApplicationSettings.Current.ShowMappedLinkLabels = !ApplicationSettings.Current.ShowMappedLinkLabels;
            foreach (BrainWindow window in Brain.GetOpenWindows(Guid.Empty))
            {
                // Each window reloads its visible note views so the labels are drawn or removed
                // without reopening the note.
                window.NotesPanel.ReloadVisibleNoteViews();
            }
        }
    }

    /// <summary>
    /// Flips the compact toolbar flag, then rebuilds the toolbar rather than reloading note
    /// content.
    /// </summary>
    [RegisteredCommand("Notes.CompactToolbar")]
    public class NotesCompactToolbarCommand : BoolToggleCommand
    {

        public override bool IsEnabled(NoteView noteView)
        {
            return ApplicationSettings.Current.CompactToolbar;
        }

        public override bool NoteViewHasLinks(NoteView noteView)
        {
            // Always true, so this toggle is offered whatever links the note has, unlike the
            // link-label toggle.
            return true;
        }

        protected override void ManuallyToggled(NoteView noteView)
        {
            // The toolbar rebuild must come after this assignment, or windows would rebuild using
            // the old flag.
            ApplicationSettings.Current.CompactToolbar = !ApplicationSettings.Current.CompactToolbar;
            foreach (BrainWindow window in Brain.GetOpenWindows(Guid.Empty))
            {
                window.NotesPanel.RebuildToolbar(true);
            }
        }
    }

    /// <summary>
    /// Does not override NoteViewHasLinks, so the base class decides that part.
    /// </summary>
    [RegisteredCommand("Notes.ShowMappedLinks")]
    public class NotesShowMappedLinksCommand : BoolToggleCommand
    {

        public override bool IsEnabled(NoteView noteView)
        {
            return ApplicationSettings.Current.ShowMappedLinks;
        }

        protected override void ManuallyToggled(NoteView noteView)
        {
            // Flip the flag, then reload every open window's visible note views so mapped links
            // appear or disappear.
            ApplicationSettings.Current.ShowMappedLinks = !ApplicationSettings.Current.ShowMappedLinks;
            foreach (BrainWindow window in Brain.GetOpenWindows(Guid.Empty))
            {
                window.NotesPanel.ReloadVisibleNoteViews();
            }
        }
    }

    /// <summary>
    /// Same flip-then-reload pattern as the mapped-links toggle, but bound to ShowMappedBacklinks.
    /// </summary>
    [RegisteredCommand("Notes.ShowBacklinks")]
    public class NotesShowBacklinksCommand : BoolToggleCommand
    {

        public override bool IsEnabled(NoteView noteView)
        {
            return ApplicationSettings.Current.ShowMappedBacklinks;
        }

        protected override void ManuallyToggled(NoteView noteView)
        {
            ApplicationSettings.Current.ShowMappedBacklinks = !ApplicationSettings.Current.ShowMappedBacklinks;
            foreach (BrainWindow window in Brain.GetOpenWindows(Guid.Empty))
            {
                window.NotesPanel.ReloadVisibleNoteViews();
            }
        }
    }

    /// <summary>
    /// Same flip-then-reload pattern, bound to ShowUnlinkedMentions.
    /// </summary>
    [RegisteredCommand("Notes.ShowUnlinkedMentions")]
    public class NotesShowUnlinkedMentionsCommand : BoolToggleCommand
    {

        public override bool IsEnabled(NoteView noteView)
        {
            return ApplicationSettings.Current.ShowUnlinkedMentions;
        }

        protected override void ManuallyToggled(NoteView noteView)
        {
            // The flag is global, so one flip changes every window reloaded below.
            ApplicationSettings.Current.ShowUnlinkedMentions = !ApplicationSettings.Current.ShowUnlinkedMentions;
            foreach (BrainWindow window in Brain.GetOpenWindows(Guid.Empty))
            {
                window.NotesPanel.ReloadVisibleNoteViews();
            }
        }
    }

    #endregion

    #region styles
    /// <summary>
    /// Ignores the desktop argument and calls the static DesktopApplication.CommandNewThoughtNote.
    /// </summary>
    [RegisteredCommand("Notes.NotesStyle")]
    public class NotesDesktopNavigateEditAreaWelreLio30NavigationCommand : UserCommand
    {

        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            DesktopApplication.CommandNewThoughtNote();
        }

    }

    /// <summary>
    /// Running this command does nothing. It only reports false for both SupportStyleLabel and
    /// SupportLabels.
    /// </summary>
    [RegisteredCommand("Notes.ToplevelStyleLabel")]
    public class NotesToplevelStyleLabelCommand : UserCommand
    {

        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
        }

        public override bool SupportStyleLabel
        {
            get
            {
                return false;
            }
        }

        public override bool SupportLabels
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Like the style-label command: an empty action, with false for both label properties.
    /// </summary>
    [RegisteredCommand("Notes.ToplevelStyleDropdownJustButton")]
    public class NotesToplevelStyleDropdownJustButtonCommand : UserCommand
    {

        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
        }

        public override bool SupportStyleLabel
        {
            get
            {
                return false;
            }
        }

        public override bool SupportLabels
        {
            get
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Like the two commands above: an empty action, with false for both label properties.
    /// </summary>
    [RegisteredCommand("Notes.ToplevelStyleDropdown")]
    public class NotesToplevelStyleDropdownCommand : UserCommand
    {

        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
        }

        public override bool SupportStyleLabel
        {
            get
            {
                return false;
            }
        }

        public override bool SupportLabels
        {
            get
            {
                return false;
            }
        }
    }

    #endregion

    #region styling commands
    /// <summary>
    /// Each style command applies its NoteParagraphStyle to the selection and exposes a
    /// NewMarkupPrefix for that style.
    /// </summary>
    [RegisteredCommand("Notes.NormalParagraph")]
    public class NotesApplyStyleParagraphCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Normal);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return ""; // no prefix
            }
        }
    }

    /// <summary>
    /// Heading levels map to that many '#' characters. For example, Heading4 gives "####" and
    /// Heading1 gives a single "#".
    /// </summary>
    [RegisteredCommand("Notes.Heading4")]
    public class NotesApplyStyleHeading4Command : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Heading4);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "####";
            }
        }
    }

    [RegisteredCommand("Notes.Heading3")]
    public class NotesApplyStyleHeading3Command : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Heading3);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "###";
            }
        }
    }

    [RegisteredCommand("Notes.Heading2")]
    public class NotesApplyStyleHeading2Command : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Heading2);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "##";
            }
        }
    }

    [RegisteredCommand("Notes.Heading1")]
    public class NotesApplyStyleHeading1Command : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Heading1);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "#";
            }
        }
    }

    /// <summary>
    /// Subtitle, Title and Code put a marker character before a single '#' ("-#", "=#", "@#"). This
    /// keeps them distinct from Heading1's bare "#".
    /// </summary>
    [RegisteredCommand("Notes.Subtitle")]
    public class NotesApplyStyleSubtitleCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Subtitle);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "-#";
            }
        }
    }

    [RegisteredCommand("Notes.Title")]
    public class NotesApplyStyleTitleCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Title uses the "=#" prefix, unlike Heading1's bare "#".
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Title);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "=#";
            }
        }
    }

    [RegisteredCommand("Notes.CodeParagraph")]
    public class NotesApplyStyleCodeParagraphCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Code here is a whole-paragraph style. NotesCodeCommand below is the inline modifier.
            desktop.NoteView.ApplyStyleToSelection(NoteParagraphStyle.Code);
        }

        public override string NewMarkupPrefix
        {
            get
            {
                return "@#";
            }
        }
    }

    #endregion

    #region wysiwyg formatting commands

    [RegisteredCommand("Notes.ExpandCollapseToggle")]
    public class NotesExpandCollapseToggleCommand : UserCommand
    {
        /// <summary>
        /// Reads from the Desktop property, not the noteView argument. It asks the outline whether
        /// the link's child thought can expand or collapse. Desktop.NoteView.Link must be non-null
        /// to reach ChildThought.
        /// </summary>
        public override bool UpdateUIWhileDisplayed(NoteView noteView)
        {
            return Desktop.NoteView.Outline.CanExpandCollapse(Desktop.NoteView.Link.ChildThought.Id);
        }

        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Toggles the same child thought id that UpdateUIWhileDisplayed checks.
            desktop.NoteView.ExpandCollapseToggleSelected(desktop.NoteView.Link.ChildThought.Id, true);
        }
    }

    [RegisteredCommand("Notes.ExpandAll")]
    public class NotesExpandAllCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // ExpandAll and CollapseAll start from desktop.ActiveThought, whereas the "Here"
            // commands use the note view link's ChildThought id.
            desktop.NoteView.ExpandAll(desktop.ActiveThought);
        }
    }

    [RegisteredCommand("Notes.CollapseAll")]
    public class NotesCollapseAllCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.CollapseAll(desktop.ActiveThought);
        }
    }

    [RegisteredCommand("Notes.ExpandHere")]
    public class NotesExpandHereCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Expands only the selected child thought.
            desktop.NoteView.ExpandSelected(desktop.NoteView.Link.ChildThought.Id);
        }
    }

    [RegisteredCommand("Notes.CollapseHere")]
    public class NotesCollapseHereCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Collapses only the selected child thought, the counterpart of ExpandHere.
            desktop.NoteView.CollapseSelected(desktop.NoteView.Link.ChildThought.Id);
        }
    }

    [RegisteredCommand("Notes.CollapseAllExceptHere")]
    public class NotesCollapseAllExceptHereCommand : UserCommand
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Passes two ids: the link's ParentThought and its Thought, not ChildThought as the
            // other "Here" commands use.
            desktop.NoteView.SetExpandCollapseAllExceptSelected(desktop.NoteView.Link.ParentThought.Id, desktop.NoteView.Link.Thought.Id);
        }
    }

    /// <summary>
    /// Inline toggle for the Bold modifier. The action changes the selected text, and IsEnabled
    /// reports whether the modifier is set.
    /// </summary>
    [RegisteredCommand("Notes.Bold")]
    public class NotesBoldCommand : NotesToggleFormatBase
    {
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            // Applies the modifier to the selection first.
            desktop.NoteView.FormatSelectedText(NoteStyleModifiers.Bold);
            // Commits the settings after the text is formatted. Without this call, the modifier
            // change in NoteSettings would not be committed.
            desktop.NoteSettings.CommitSettingsChanges();
        }
        public override bool IsEnabled(NoteView noteView)
        {
            // The Desktop null check makes the command read as unchecked when no desktop is set,
            // instead of throwing on NoteSettings.
            return (Desktop != null && Desktop.NoteSettings.IsModifierSet(NoteStyleModifiers.Bold));
        }
    }

    [RegisteredCommand("Notes.Italic")]
    public class NotesItalicCommand : NotesToggleFormatBase
    {
        /// <summary>
        /// Same format-then-commit order as Bold, with the Italic modifier.
        /// </summary>
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.FormatSelectedText(NoteStyleModifiers.Italic);
            desktop.NoteSettings.CommitSettingsChanges();
        }

        public override bool IsEnabled(NoteView noteView)
        {
            // Checked state comes from the current desktop's note settings, not from the noteView
            // argument.
            return (Desktop != null && Desktop.NoteSettings.IsModifierSet(NoteStyleModifiers.Italic));
        }
    }

    [RegisteredCommand("Notes.Code")]
    public class NotesCodeCommand : NotesToggleFormatBase
    {
        /// <summary>
        /// Same format-then-commit order as Bold, with the inline Code modifier.
        /// </summary>
        public override void DoUserInterfaceCommand(BrainScreen desktop)
        {
            desktop.NoteView.FormatSelectedText(NoteStyleModifiers.Code);
            desktop.NoteSettings.CommitSettingsChanges();
        }

        public override bool IsEnabled(NoteView noteView)
        {
            // Reads as unchecked when Desktop is null, as with Bold and Italic.
            return (Desktop != null && Desktop.NoteSettings.IsModifierSet(NoteStyleModifiers.Code));
        }
    }

    #endregion
}
