/*
 * Base for actions that put the selected thoughts on the clipboard as outline text rather than in
 * the serialized thought format. Execute exports the selection, or the current thought if nothing
 * is selected, and renders it through OutlineWriter. It then clears the active cut buffer, copies
 * the text and reports the count in the status panel. The move flag is passed on to the writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Exchange;
using WelreLio.Data;
using Xwt;

namespace WelreLio.Desktop.Actions;

public abstract class CopyAsTextAction : BrainAction
{
    /// <summary>
    /// Requires a ready window and either more than one selected id or an active thought; a single
    /// selected id alone does not enable the action.
    /// </summary>
    public override bool IsEnabled(ActionState state)
    {
        if (BrainAction.IsAuthenticated && BrainAction.ActiveWindow.IsReady)
        {
            if (BrainAction.Selection.SelectedIds.Count() > 1 || BrainAction.HasActiveThought)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Visibility follows enablement, so the action is hidden whenever IsEnabled returns false.
    /// </summary>
    public override bool IsVisible(ActionState state)
    {
        return IsEnabled(state);
    }

    public void Execute(bool move)
    {
        try
        {
            List<Guid> list;
            // With no selection, the export falls back to CurrentThought.
            if (BrainAction.Selection.SelectedIds.Count == 0)
            {
                list = new List<Guid>();
                list.Add(BrainAction.CurrentThought.Id);
            }
            else
            {
                list = new List<Guid>(BrainAction.Selection.SelectedIds);
            }
            ThoughtExport export = BrainAction.Brain.ExportThoughts(list, false).Item;
            var writer = new OutlineWriter(BrainAction.Brain, export);
            // GetText is called only after Prepare has run on the same writer.
            writer.Prepare();
            // The cut buffer is deactivated before the clipboard is overwritten with plain text.
            CutBuffer.SetActive(false);
            Clipboard.SetText(writer.GetText(move));
            Message msg = Message.Show(list.Count.ToString() + DecodeText("o", "Z÷r\u008A¼h") + Strings.Get(Res.CopiedToClipboard, 0, false), BrainAction.Brain.MainWindow, BrainAction.Brain.Layout.StatusPanel, Message.MessageType.INFORMATION, MessageWhat.COPY);
            DesktopApp.Instance.ShowNotice(msg);
        }
        catch (Exception ex)
        {
            // Errors go to a dialog with the exception message and are not logged.
            DesktopApp.Instance.ShowError(Strings.Get(Res.CannotCopy, 0, false), ex.Message);
        }
    }

    /// <summary>
    /// Same decoding as CopyAction.DecodeText: each char is XORed with (sum of the key's first four
    /// chars + index*7) % 255.
    /// </summary>
    private static string DecodeText(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int z = 0; z < chars.Length; z++)
        {
            chars[z] = (char)(chars[z] ^ ((seed + z * 7) % 255));
        }
        return new String(chars);
    }

    #region Constructeurs
    
    protected CopyAsTextAction()
    {
    }

    #endregion Constructeurs
}
