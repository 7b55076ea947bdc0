/*
 * Decides whether Cut is enabled from where input is. Outside text editing it needs a selection in
 * the plex view of an editable brain. During text editing it checks, in this order, the notes
 * editor, the search results, a focused popup window and the plex view. Execute lets the notes
 * editor attempt the cut first and otherwise falls back to the app-wide edit actions. While the
 * notes have focus, the title and tooltip come from their own localized texts, with separate texts
 * when the editor has a lock holder.
 */
namespace WelreLio.Desktop.Commands;
using Xwt;
using WelreLio.Common;
using WelreLio.Commanding;

[Command("Edit.Cut")]
public class CutCommand : BrainCommand
{
    /// <summary>
    /// The method returns true when no brain is open, and also during text editing when no branch
    /// matches, so the generic cut stays available in those cases.
    /// </summary>
    public override bool IsEnabled(CommandContext context)
    {
        if (HasBrain)
        {
            if (!IsTextEditing)
            {
                // A null plex view or an empty selection makes the command disabled here.
                return Workspace.PlexView != null && Workspace.PlexView.HasSelection && Workspace.PlexView.Brain.Permissions.CanEdit;
            }
            else if (FocusTracker.NotesHasFocus)
            {
                // Both the edit permission and a non-read-only editor state are required.
                return Workspace.NotesEditor.State.Permissions.CanEdit && !Workspace.NotesEditor.State.IsReadOnly;
            }
            else if (Workspace.SearchView != null && Workspace.SearchView.Results.HasSelectedItems)
            {
                // Permission is checked on the brain the search results came from.
                return Workspace.SearchView.Results.SourceBrain.Permissions.CanEdit;
            }
            else if (PopupWindow.Current != null && PopupWindow.Current.HasFocus)
            {
                PopupWindow win = PopupWindow.Current;

                // Because && binds tighter than ||, this means (text focus and text selection) or
                // (list focus and list selection).
                return win.HasTextFocus && win.HasTextSelection || win.HasListFocus && win.HasListSelection;
            }
            else if (Workspace.PlexView != null && Workspace.PlexView.HasSelection)
            {
                return Workspace.PlexView.Brain.Permissions.CanEdit;
            }
        }

        return true;
    }

    public override string GetTitle(CommandContext context)
    {
        if (FocusTracker.NotesHasFocus)
        {
            // A non-empty LockedBy selects a different title text.
            if (HasBrain && !string.IsNullOrEmpty(Workspace.NotesEditor.LockedBy))
            {
                return Localizer.GetText(Decode("¡¦\u0089½\u008C¦»î\u008Aþ¹ºûÅ´\u0091ÓÌË{»\u0080cæ\u0085óÒ\u00993)^ýð", "Óª¬+Dô\u008BD\u0007$|"), 0, false);
            }

            return Localizer.GetText(Decode("Éã¡ú\u0080\u0090¤fþ¼Ðû5rqôß@Õ\r°\u0006ü>*v¿\u001F¦î 5", "ª®²ñ"), 0, false);
        }
        else
        {
            // Outside the notes, the base class supplies the title.
            return base.GetTitle(context);
        }
    }

    public override string GetTooltip(CommandContext context)
    {
        if (FocusTracker.NotesHasFocus)
        {
            if (HasBrain && !string.IsNullOrEmpty(Workspace.NotesEditor.LockedBy))
            {
                // Index 1 selects the tooltip form of the text, matching index 0 in GetTitle.
                return Localizer.GetText(Decode("\u009C\u0089\u0080\u0099\u009Amn?YkRLWS/,>#p&\u0019\u0007;õüîõõÉÎÜÍ", "\u0083Ê¤ìU]ðñÌ\u001D"), 1, false);
            }

            return Localizer.GetText(Decode("ÜéÛîÒ", "Ové9\u0083VP\u007Fq"), 1, false);
        }
        else
        {
            return base.GetTooltip(context);
        }
    }

    protected override void Execute(CommandContext context)
    {
        // HasBrain is tested first, so NotesActive and TryCut are reached only with a brain. If
        // TryCut returns false, control falls through to the generic cut.
        if (HasBrain && Workspace.NotesActive && Workspace.NotesEditor.TryCut())
        {
            return;
        }

        DesktopApp.EditActions.Cut();
    }

    public override bool IsRepeatable
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// Uses the same XOR scheme, with mask (seed + 7*i) % 255 and seed as the char-cast sum of the
    /// key's first four characters.
    /// </summary>
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            int mask = (seed + i * 7) % 255;
            chars[i] = (char)(chars[i] ^ mask);
        }

        return new string(chars);
    }
}
