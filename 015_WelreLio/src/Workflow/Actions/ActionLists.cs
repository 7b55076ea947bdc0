/*
 * Three commands that toggle the selection's list type between none and bullets, numbers or
 * checkboxes. Each Execute reads list info for NotesHost.ActiveOrganizer's selection, sets None if
 * that list type is already present and its own type otherwise, applies the result through the
 * panel's organizer, and then invalidates the view. IsChecked repeats the same query, so the
 * checked state matches what Execute would remove.
 */
namespace WelreLio.Workflow.Actions;

[DisplayName("Notes.ListBullets")]
public class ListBulletsCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => Execute(panel, panel.Organizer);

    /// <summary>
    /// Takes the organizer explicitly, so the public Execute only forwards panel.Organizer.
    /// </summary>
    void Execute(NotesPanel panel, Ixlerio.Editing.IIxlerioOrganizer organizer)
    {
        // The list state is read from NotesHost.ActiveOrganizer while the change goes through the
        // organizer argument, so the toggle decides correctly only when both refer to the same
        // selection. The second output of GetListInfo is discarded.
        NotesHost.ActiveOrganizer.Document.GetListInfo(NotesHost.ActiveOrganizer.Selection, out var info, out _);
        // Only IsBulleted is tested. Bulleted text becomes plain, and plain or numbered text
        // becomes bulleted.
        if (info.IsBulleted)
            organizer.SetListType(Ixlerio.KListType.None);
        else
            organizer.SetListType(Ixlerio.KListType.Bullets);
        panel.View.Invalidate();
    }

    public override bool IsChecked(CommandState state)
    {
        // Without a panel the command reports unchecked and skips the query on the active
        // organizer.
        if (Panel == null) return false;
        NotesHost.ActiveOrganizer.Document.GetListInfo(NotesHost.ActiveOrganizer.Selection, out var info, out _);
        return info.IsBulleted;
    }
}

[DisplayName("Notes.ListNumbers")]
public class ListNumbersCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => Execute(panel, panel.Organizer);

    void Execute(NotesPanel panel, Ixlerio.Editing.IIxlerioOrganizer organizer)
    {
        NotesHost.ActiveOrganizer.Document.GetListInfo(NotesHost.ActiveOrganizer.Selection, out var info, out _);
        // A numbered selection turns to None; anything else, bullets included, turns to Numbers.
        if (info.IsNumbered)
            organizer.SetListType(Ixlerio.KListType.None);
        else
            organizer.SetListType(Ixlerio.KListType.Numbers);
        panel.View.Invalidate();
    }

    public override bool IsChecked(CommandState state)
    {
        if (Panel == null) return false;
        NotesHost.ActiveOrganizer.Document.GetListInfo(NotesHost.ActiveOrganizer.Selection, out var info, out _);
        return info.IsNumbered;
    }
}

[DisplayName("Notes.ListCheckbox")]
public class ListCheckboxCommand : NoteCommand
{
    public override void Execute(NotesPanel panel)
        => Execute(panel, panel.Organizer);

    void Execute(NotesPanel panel, Ixlerio.Editing.IIxlerioOrganizer organizer)
    {
        NotesHost.ActiveOrganizer.Document.GetListInfo(NotesHost.ActiveOrganizer.Selection, out var info, out _);
        // A checkbox list turns to None; bullets, numbers or plain text turn to Checkbox.
        if (info.IsCheckbox)
            organizer.SetListType(Ixlerio.KListType.None);
        else
            organizer.SetListType(Ixlerio.KListType.Checkbox);
        panel.View.Invalidate();
    }

    public override bool IsChecked(CommandState state)
    {
        if (Panel == null) return false;
        NotesHost.ActiveOrganizer.Document.GetListInfo(NotesHost.ActiveOrganizer.Selection, out var info, out _);
        return info.IsCheckbox;
    }
}
