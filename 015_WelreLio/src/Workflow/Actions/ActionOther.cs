/*
 * Commands for insertion, text tools, line moves and selection actions in the notes panel. The
 * insert commands emit fixed text that is stored encoded and rebuilt at run time by a private
 * Decode helper, which is copied into three classes. The line-move commands are enabled only while
 * the selection end is not already at the first or last paragraph of the range found from the
 * cursor. TakeActionCommand picks its visibility, enabled state and label from the action mode of
 * the selected text.
 */
using System;

namespace WelreLio.Workflow.Actions;

[DisplayName("Notes.Insert")]
public class InsertCommand : NoteInsertCommand
{
    /// <summary>
    /// Both the base checks and the host-wide InsertEnabled flag must hold; either one being false
    /// disables the command.
    /// </summary>
    public override bool CanExecute(CommandState state)
        => base.CanExecute(state) && NotesHost.InsertEnabled;

    public override void Execute(NotesPanel panel)
    {
        var view = panel.View;
        // The menu is placed using the view's insert point and insert bounds.
        view.OpenInsertMenu(view.InsertPoint, view.InsertBounds);
    }
}

[DisplayName("Notes.HorizontalRule")]
public class HorizontalRuleCommand : NoteInsertCommand
{
    public override void Execute(NotesPanel panel)
    {
        // When IsMidLine is true, the encoded text is wrapped in newlines so it lands on its own
        // line; otherwise a different encoded string is inserted as is.
        if (NotesHost.ActiveOrganizer.Lines.IsMidLine(NotesHost.ActiveOrganizer.Selection.Start, NotesHost.ActiveOrganizer.Selection.End))
            panel.Organizer.InsertText(Ixlerio.KText.Symbols.NewLine + Decode("\u0097ìå", "Û¼EÜ") + Ixlerio.KText.Symbols.NewLine, out _, false);
        else
            panel.Organizer.InsertText(Decode("\u0085»°\u0089¡", "³Ò\u001DëAî"), out _, false);
    }

    /// <summary>
    /// XORs each char with (seed + i * 7) % 255, where seed is the sum of the first four key chars
    /// truncated to a char. For a seed of 10, chars 0, 1 and 2 get masks 10, 17 and 24. XOR is its
    /// own inverse, so the same key restores the input.
    /// </summary>
    static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}

[DisplayName("Notes.PageBreak")]
public class PageBreakCommand : NoteInsertCommand
{
    public override void Execute(NotesPanel panel)
    {
        // A page break is inserted only when IsMidLine is false; otherwise nothing happens, unlike
        // the horizontal rule, which wraps itself in newlines.
        if (!NotesHost.ActiveOrganizer.Lines.IsMidLine(NotesHost.ActiveOrganizer.Selection.Start, NotesHost.ActiveOrganizer.Selection.End))
        {
            panel.Organizer.InsertText(Decode("l@YV¯¤½º³\u0088\u0081¹", "`gt*\u0097h4"), out _, false);
        }
    }

    /// <summary>
    /// Same routine as in HorizontalRuleCommand; changing this copy alters only what this class
    /// inserts.
    /// </summary>
    static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }
}

[DisplayName("Notes.DateTime")]
public class DateTimeCommand : NoteTextCommand
{
    /// <summary>
    /// The base check runs first, and &amp;&amp; stops before Panel is touched when it fails.
    /// </summary>
    public override bool CanExecute(CommandState state)
        => base.CanExecute(state) && !Panel.Organizer.IsReadOnly(Panel.Organizer.Selection);

    public override void Execute(NotesPanel panel)
        => panel.InsertDateTime();
}

[DisplayName("Notes.SpecialCharacter")]
public class SpecialCharacterCommand : NoteTextCommand
{
    public override bool CanExecute(CommandState state)
        => base.CanExecute(state) && !Panel.Organizer.IsReadOnly(Panel.Organizer.Selection);

    public override void Execute(NotesPanel panel)
        => panel.InsertSpecialCharacter();
}

[DisplayName("Notes.LookupWord")]
public class LookupWordCommand : NoteTextCommand
{
    /// <summary>
    /// Visibility depends only on the global LookupEnabled setting, not on the panel state.
    /// </summary>
    public override bool IsVisible(CommandState state)
        => AppSettings.Current.LookupEnabled;

    public override void Execute(NotesPanel panel)
        => panel.LookupWord();
}

[DisplayName("Notes.MoveLineUp")]
public class MoveLineUpCommand : NoteTextCommand
{
    public override bool CanExecute(CommandState state)
    {
        if (!base.CanExecute(state)) return false;
        // Only the first bound is read. With the range starting at paragraph 3, a selection ending
        // in paragraph 3 disables the move, while one ending in paragraph 4 enables it.
        Panel.Paragraphs.GetRange(Panel.Cursor.Range, true, out var first, out _);
        return Panel.Organizer.Selection.End.Paragraph > first.Paragraph;
    }

    public override void Execute(NotesPanel panel)
        => panel.Organizer.MoveLines(-1);
}

[DisplayName("Notes.MoveLineDown")]
public class MoveLineDownCommand : NoteTextCommand
{
    public override bool CanExecute(CommandState state)
    {
        if (!base.CanExecute(state)) return false;
        // Mirrors MoveLineUp using the last bound: a selection ending in the range's last
        // paragraph disables the move.
        Panel.Paragraphs.GetRange(Panel.Cursor.Range, false, out _, out var last);
        return Panel.Organizer.Selection.End.Paragraph < last.Paragraph;
    }

    public override void Execute(NotesPanel panel)
        => panel.Organizer.MoveLines(1);
}

[DisplayName("Notes.TakeAction")]
public class TakeActionCommand : NoteActionCommand
{
    /// <summary>
    /// Shown only when the selected text maps to some action mode and no action is already pending.
    /// </summary>
    public override bool IsVisible(CommandState state)
        => Panel.GetActionMode(Panel.SelectedText) != NotesPanel.ActionMode.None && Panel.PendingAction == null;

    public override bool CanExecute(CommandState state)
    {
        // In Chat mode, once the base check passes, the result is the host's ChatEnabled flag;
        // every other mode relies on the base check alone.
        if (base.CanExecute(state) && Panel.GetActionMode(Panel.SelectedText) == NotesPanel.ActionMode.Chat)
            return NotesHost.ChatEnabled;
        return base.CanExecute(state);
    }

    /// <summary>
    /// Each known mode looks up localized text with a key rebuilt by Decode, and any other mode
    /// falls back to the base label.
    /// </summary>
    public override string GetLabel(CommandState state) => Panel.GetActionMode(Panel.SelectedText) switch
    {
        NotesPanel.ActionMode.Ask => WelreLio.Localizations.Texts.Get(Decode("¹md}vpA\u0002}U5-<x\t\u0005\0\u00178ãóçúòìÚÔÖó¯£¿", ""), 0, false),
        NotesPanel.ActionMode.Improve => WelreLio.Localizations.Texts.Get(Decode("¾ja~{OL\u0001xR0.!w4\u0006\u0005\u0010=àþø÷ñçÎÀÒ´¨¤²\u0093\u0080\u0082\u0087\u0093mgusJMCF])<", ""), 0, false),
        NotesPanel.ActionMode.Chat => WelreLio.Localizations.Texts.Get(Decode("ãÈÃØÝ\u00AD®ÿ\u0096°\u0092\u0088\u0087ÕWkz}^EY]T,\u001D?09\t\t0\u0012äëäôòÜ", ""), 0, false),
        _ => base.GetLabel(state),
    };

    static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    /// <summary>
    /// True because the label depends on the action mode of the current selection.
    /// </summary>
    public override bool HasDynamicLabel => true;

    /// <summary>
    /// The selected text comes from the base class's Panel, while the action runs on the panel
    /// argument.
    /// </summary>
    public override void Execute(NotesPanel panel)
        => panel.RunAction(Panel.SelectedText);
}
