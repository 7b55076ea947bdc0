/*
 * Commands that set paragraph justification through the panel's organizer, one per fixed
 * alignment, plus one that calls the organizer's own SwitchJustification. Each fixed-alignment
 * command reports itself checked when CurrentJustification equals its own alignment.
 */
using s = System;

namespace WelreLio.Workflow.Actions;

[DisplayName("Notes.JustLeft")]
public class JustifyLeftCommand : JustificationCommand
{
    /// <summary>
    /// Unlike the formatting commands, no view invalidation follows the organizer call here.
    /// </summary>
    public override void Execute(NotesPanel panel)
        => panel.Organizer.SetJustification(Ixlerio.KJustification.Left);

    public override bool IsChecked(CommandState state)
        => CurrentJustification == Ixlerio.KJustification.Left;
}

[DisplayName("Notes.JustCenter")]
public class JustifyCenterCommand : JustificationCommand
{
    public override void Execute(NotesPanel panel)
        => panel.Organizer.SetJustification(Ixlerio.KJustification.Center);

    public override bool IsChecked(CommandState state)
        => CurrentJustification == Ixlerio.KJustification.Center;
}

[DisplayName("Notes.JustRight")]
public class JustifyRightCommand : JustificationCommand
{
    public override void Execute(NotesPanel panel)
        => panel.Organizer.SetJustification(Ixlerio.KJustification.Right);

    public override bool IsChecked(CommandState state)
        => CurrentJustification == Ixlerio.KJustification.Right;
}

/// <summary>
/// Derives from NoteCommand rather than JustificationCommand, yet reads CurrentJustification the
/// same way the three fixed-alignment commands do.
/// </summary>
[DisplayName("Notes.SwitchJustification")]
public class SwitchJustificationCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => panel.Organizer.SwitchJustification();

    /// <summary>
    /// Checked only while the current justification is Center, so it shows as off for left, right
    /// or any other value.
    /// </summary>
    public override bool IsChecked(CommandState state)
        => CurrentJustification == Ixlerio.KJustification.Center;
}
