/*
 * Three commands that each toggle one inline character format (strikethrough, superscript or
 * subscript) through the panel's organizer and report whether that format is applied, so their
 * checked state follows the selection. Each Execute toggles first and then invalidates the view,
 * so the change is redrawn.
 */
namespace WelreLio.Workflow.Actions;

[DisplayName("Notes.Strikethrough")]
public class StrikethroughCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
    {
        panel.Organizer.ToggleFormat(Ixlerio.KFormat.Strikethrough);
        // Invalidation comes after the toggle so the repaint shows the new formatting state.
        panel.View.Invalidate();
    }

    /// <summary>
    /// Uses the base class's Panel rather than a parameter, and short-circuits to false when no
    /// panel is attached instead of dereferencing null.
    /// </summary>
    public override bool IsChecked(CommandState state)
        => Panel != null && Panel.View.IsFormatApplied(Ixlerio.KFormat.Strikethrough);
}

[DisplayName("Notes.Superscript")]
public class SuperscriptCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
    {
        panel.Organizer.ToggleFormat(Ixlerio.KFormat.Superscript);
        panel.View.Invalidate();
    }

    public override bool IsChecked(CommandState state)
        => Panel != null && Panel.View.IsFormatApplied(Ixlerio.KFormat.Superscript);
}

[DisplayName("Notes.Subscript")]
public class SubscriptCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
    {
        panel.Organizer.ToggleFormat(Ixlerio.KFormat.Subscript);
        panel.View.Invalidate();
    }

    public override bool IsChecked(CommandState state)
        => Panel != null && Panel.View.IsFormatApplied(Ixlerio.KFormat.Subscript);
}
