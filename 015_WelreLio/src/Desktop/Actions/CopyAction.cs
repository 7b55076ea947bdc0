/*
 * Implements the Edit.Copy command for the brain window: when it is enabled, how its title and
 * description read, and what gets copied. Execute tries the most specific target first. It tries
 * the notes panel, then a text editor selection, then the selected thoughts in the plex view, and
 * finally the generic editing copy. Thoughts are exported with the brain's styles, serialized and
 * placed on the clipboard under DesktopApp.ThoughtsDataType. Resource keys and log text are kept
 * as encoded strings and turned back into text by DecodeText at run time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Docking;
using WelreLio.Core;
using WelreLio.Core.Exchange;
using WelreLio.Data;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Actions;

[ActionId("Edit.Copy")]
public class CopyAction : BrainAction
{
    /// <summary>
    /// Checks focus contexts in a fixed order and returns at the first that applies; if none
    /// matches, or a check throws, the action stays enabled.
    /// </summary>
    public override bool IsEnabled(ActionState state)
    {
        try
        {
            if (BrainAction.IsAuthenticated)
            {
                if (ActiveView.IsNotes && !BrainAction.ActiveWindow.IsEditingText)
                {
                    DockWindow window;
                    // An open dock window for the panel's WindowKey enables copy even when the
                    // notes editor has no selection.
                    if (BrainAction.ActiveWindow.NotesPanel.TryGetWindow(BrainAction.ActiveWindow.NotesPanel.WindowKey, out window))
                    {
                        return true;
                    }
                    return BrainAction.ActiveWindow.NotesPanel.Editor.Selection.HasContent;
                }
                if (BrainAction.ActiveWindow.SearchPanel != null && BrainAction.ActiveWindow.SearchPanel.SearchBox.HasFocus)
                {
                    return BrainAction.ActiveWindow.SearchPanel.SearchBox.TextEntry.Selection.HasContent;
                }
                if (TextWindow.Current != null && TextWindow.Current.HasFocus)
                {
                    TextWindow textWindow = TextWindow.Current;
                    return textWindow.IsTitleFocused && textWindow.HasTitleSelection || textWindow.IsBodyFocused && textWindow.HasBodySelection;
                }
                if (BrainAction.ActiveWindow.Report != null && BrainAction.ActiveWindow.Report.CanCopy)
                {
                    return true;
                }
                // At this point only an active text edit with an empty selection disables the
                // action; every other case falls through to true.
                if (BrainAction.ActiveWindow.IsEditingText && BrainAction.ActiveWindow.TextEditor.Selection.Range.Text.Length < 1)
                {
                    return false;
                }
            }
        }
        catch (Exception e)
        {
            // Errors are logged and swallowed, and execution continues to the final return true.
            Log.Error(LogText.Format(DecodeText("\u0010\u0007\t\u0001\u0007\u0015íí±ýçÅÈÄÏ«¦¾÷·\u008BÌ°\u0095rpSxsHM]^o\u000B.8\u0018\u001C\u000E\u0011\u000Côâ´µ", "\nã»¯f") + e, Array.Empty<object>()), 39);
        }
        return true;
    }

    /// <summary>
    /// Picks a title that matches what Execute would copy; the thought-count forms apply only when
    /// the action comes from no origin or from the menu.
    /// </summary>
    public override string GetTitle(ActionState state)
    {
        if (BrainAction.IsAuthenticated)
        {
            int size;
            string name;
            if (BrainAction.HasActiveThought && !BrainAction.ActiveWindow.IsEditingText && TextWindow.Current == null && ActiveView.IsPlex)
            {
                if (state.Origin == ActionOrigin.None || state.Origin == ActionOrigin.Menu)
                {
                    size = BrainAction.Selection.SelectedIds.Count;
                    // With nothing selected the title names the active thought, which Execute
                    // copies in that case.
                    if (size == 0)
                    {
                        return Strings.Get(PluralKey(0, DecodeText("n[V/(>3p \u0008\u001A\u000E¯ËàæäðÃÝÌ§¯º", "®ÂfU\tqKH\u001Fzèå")), 0, false) + DecodeText("CH", "lEÙ×\u001Dûò,´") + BrainAction.Selection.ActiveThought.Name + DecodeText("m", "\u0086ÕB°");
                    }
                    if (size == 1)
                    {
                        // With exactly one id, the title shows that thought's name, looked up
                        // through GetThoughtInfo.
                        name = BrainAction.Brain.GetThoughtInfo(BrainAction.Selection.SelectedIds.Single()).Thought.Name;
                        return Strings.Get(PluralKey(1, Res.ErrPaste), 0, false) + DecodeText("\u0084\u0089", "") + name + DecodeText("\u0086", "§Ót´\u0093½°Þ");
                    }
                    // For larger counts the size picks the plural form and is also the format
                    // argument; for example, size 3 gives PluralKey(3, …) filled with "3".
                    return Strings.Get(PluralKey(size, DecodeText("aF]Z_+(}\u001F\u0005\u0001\u001BX>ëûëÍÈÈÛÒÔ·", "")), new string[] { size.ToString() ?? "" });
                }
            }
            
            DockWindow window;
            // A notes dock window with no editor selection gets the same title as a notes panel
            // with selected text.
            if (!BrainAction.ActiveWindow.IsEditingText && ActiveView.IsNotes && BrainAction.ActiveWindow.NotesPanel.TryGetWindow(BrainAction.ActiveWindow.NotesPanel.WindowKey, out window) && !BrainAction.NotesEditor.Selection.HasContent)
            {
                return Strings.Get(Res.ErrPaste, 0, false);
            }
            if (ActiveView.IsNotes && !BrainAction.ActiveWindow.IsEditingText)
            {
                if (!string.IsNullOrEmpty(BrainAction.ActiveWindow.NotesPanel.SelectedText))
                {
                    return Strings.Get(Res.ErrPaste, 0, false);
                }
                return Strings.Get(DecodeText("vS.'06;H(\u0010\u0012ö§ÓøîÜêÁÕ¬\u0086\u00A0¢¸", "*\u0012ô\u0004tÑ"), 0, false);
            }
        }
        return base.GetTitle(state);
    }

    /// <summary>
    /// Follows GetTitle's branch order, so the title and description describe the same case.
    /// </summary>
    public override string GetDescription(ActionState state)
    {
        if (BrainAction.IsAuthenticated)
        {
            if (BrainAction.HasActiveThought && !BrainAction.ActiveWindow.IsEditingText && TextWindow.Current == null && ActiveView.IsPlex)
            {
                if (state.Origin == ActionOrigin.None || state.Origin == ActionOrigin.Menu)
                {
                    // The plural form here comes from the count of
                    // CutBuffer.SourceBrain.CutSelection, not from BrainAction.Selection.
                    return Strings.Get(PluralKey(CutBuffer.SourceBrain.CutSelection.SelectedIds.Count(), DecodeText("îÛÖ¯¨¾³ð\u00A0\u0088\u009A\u008E,J\u007FggqD\\O& ;", "\u008Að{¶<\u0002·8")), 1, false);
                }
            }
            DockWindow window;
            if (!BrainAction.ActiveWindow.IsEditingText && ActiveView.IsNotes && BrainAction.ActiveWindow.NotesPanel.TryGetWindow(BrainAction.ActiveWindow.NotesPanel.WindowKey, out window) && !BrainAction.NotesEditor.Selection.HasContent)
            {
                return Strings.Get(DecodeText("_LG\\YQ\"c\u0011?\u000B\u001D^4\u0011õõßóÏÃîÒÙ¶®¡ª", "\u00A0¿\u001D\u009Eù\n"), 1, false);
            }
            if (ActiveView.IsNotes && !BrainAction.ActiveWindow.IsEditingText)
            {
                if (!string.IsNullOrEmpty(BrainAction.ActiveWindow.NotesPanel.SelectedText))
                {
                    return Strings.Get(Res.ErrPasted, 1, false);
                }
                return Strings.Get(DecodeText("ÊÿúóÄÂ×\u0094\u0084¬¦¢ó§\u0084\u0082\u0080Gz`{SK_W", "½\u0014\u0005²òögáÖÛ©\u0019Ð"), 1, false);
            }
        }
        return base.GetDescription(state);
    }

    /// <summary>
    /// Replaces the export's styles with the full style set of the current brain; Execute calls it
    /// after ExportThoughts and before Serialize.
    /// </summary>
    public static void ApplyStyles(ThoughtExport export)
    {
        export.Styles = StyleExporter.Export(BrainAction.Brain);
    }

    /// <summary>
    /// The seed is the sum of the key's first four chars, and each char is XORed with (seed +
    /// index*7) % 255, so index 0 uses seed % 255 and index 1 uses (seed + 7) % 255. The mask stays
    /// within 0–254, so only the low byte of each char changes. Applying the method twice with the
    /// same key returns the input. The key needs at least four chars, and any chars after the
    /// fourth are ignored.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));
        }
        return new String(chars);
    }

    /// <summary>
    /// Copies from the most specific focused target and returns as soon as one of them succeeds.
    /// </summary>
    protected override void Execute(ActionState state)
    {
        BrainWindow window = BrainAction.ActiveWindow;
        if (window != null)
        {
            if (window.IsNotesFocused)
            {
                // If the notes panel reports nothing copied, control falls through to the thought
                // copy and generic copy paths below.
                if (window.NotesPanel.Copy())
                {
                    return;
                }
            }
            else if (window.IsEditingText)
            {
                // Copies only the selected range's text, as plain text.
                Clipboard.SetData(TransferDataType.Text, window.TextEditor.Selection.Range.Text, true);
                return;
            }
        }

        if (BrainAction.HasActiveThought && BrainAction.IsAuthenticated && ActiveView.IsPlex && BrainAction.ActiveWindow.IsReady)
        {
            // Other origins skip the thought export and reach DesktopApp.Editing.Copy.
            if (state.Origin == ActionOrigin.None || state.Origin == ActionOrigin.Menu)
            {
                try
                {
                    List<Guid> ids;
                    // An empty selection falls back to copying the active thought alone, which
                    // matches the title GetTitle shows.
                    if (BrainAction.Selection.SelectedIds.Count() > 0)
                    {
                        ids = new List<Guid>(BrainAction.Selection.SelectedIds);
                    }
                    else
                    {
                        ids = new List<Guid>();
                        ids.Add(BrainAction.Selection.ActiveThought.Id);
                    }
                    ThoughtExport export = BrainAction.Brain.ExportThoughts(ids, false).Item;

                    // Styles are set before Serialize so they are part of the clipboard bytes.
                    ApplyStyles(export);

                    byte[] data = export.Serialize();
                    // Stored under DesktopApp.ThoughtsDataType rather than as text.
                    Clipboard.SetData(DesktopApp.ThoughtsDataType, data, true);
                    Message msg = Message.Show(ids.Count.ToString() + DecodeText("é", "¦(_\u009BÉÆw") + Strings.Get(Res.IDS_TO_COPY, 0, false), BrainAction.Brain.MainWindow, BrainAction.Brain.Layout.StatusPanel, Message.MessageType.INFORMATION, MessageWhat.COPY);
                    DesktopApp.Instance.ShowNotice(msg);
                }
                catch (Exception e)
                {
                    // Failures are logged and shown to the user; the method still returns without
                    // trying the generic copy.
                    Log.Warn(LogText.Format(DecodeText("\u0095¯½\u0080\u009C\u0087\u0093mg0`vL@V\u001A\"'?/4\n\u000CHYû·ó", "\u001FXÜ|0Þï"), new object[] { e }), 163);
                    DesktopApp.Instance.ShowError(Strings.Get(DecodeText("&\u0017\nóæéð²æÎØÌ\u0091\u0085¢¤¢¶\u0081\u009F\u0082\u0099nyQiPFB", "*B~\u0080Q¦<\u00ADó"), 0, false), e.Message);
                }

                return;
            }
        }
        // Fallback for every case not handled above, including a notes copy that returned false.
        DesktopApp.Editing.Copy();
    }

    public override bool IsCheckable
    {
        get { return false; }
    }


    #region Constructeurs
    
    public CopyAction()
    {
    }

    #endregion Constructeurs
    
    #region Variables statiques
    
    private static readonly ILogger Log = LogManager.GetLogger(DecodeText("", ""));

    #endregion Variables statiques
}
