/*
 * Registers the copy command under Edit.Copy and decides from the focused control whether it is
 * enabled, holding the logger and string decoder that the other parts of the class use. IsEnabled
 * defaults to true, so copy stays available unless a specific check rules it out.
 */
using System;
using WelreLio.Sys.Logging;

namespace WelreLio.Actions.Edit
{
	[ActionImplementation("Edit.Copy")]
    public partial class CopyAction : ActionBase
    {
        private static readonly ILogger _logger = LogsHive.CreateLogger(Decode("\u0010#7\u001B\u0012\u0006\u0007\u001BRÇïâóëÉÝ\u009Aø\u00AD¤½¶°\u0081\u009FÝ¹myiTqHART%", "*`Îêwö\u008A"));

		/// <summary>
		/// Checks run in priority order and the first matching control decides: notes editor,
		/// report panel editor, detached editor window, search panel, then text entry.
		/// </summary>
		public override bool IsEnabled(IActionContext context)
		{
			try
            {
                if (IsBrainOpen)
                {
                    if (FocusState.NotesFocused && !ActiveView.IsTextEntryFocused)
                    {
                        Ixlerio.Text.AttributedText at;
                        if (ActiveView.NotesEditor.TryGetText(ActiveView.NotesEditor.SelectedRange, out at))
                        {
                            return true;
                        }
                        return ActiveView.NotesEditor.Document.Selection.HasContent;
                    }
                    if (ActiveView.ReportPanel is not null && ActiveView.ReportPanel.Editor.HasFocus)
                    {
                        return ActiveView.ReportPanel.Editor.TextView.Selection.HasContent;
                    }
                    if (DetachedEditorWindow.Current is not null && DetachedEditorWindow.Current.HasFocus)
                    {
                        DetachedEditorWindow window = DetachedEditorWindow.Current;
                        return (window.IsTitleFocused && window.TitleHasSelection) || (window.IsBodyFocused && window.BodyHasSelection);
                    }
                    if (ActiveView.SearchPanel is not null && ActiveView.SearchPanel.HasSelection)
                    {
                        return true;
                    }
                    // Only an empty text entry selection disables copy here; no open brain, no
                    // matching focus or a caught exception all reach the final true.
                    if (ActiveView.IsTextEntryFocused && ActiveView.TextEntryHost.Entry.Selection.Text.Length < 1)
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Warning(LogText.Format(Decode("`WYQ7%==A\r\u0017\u0015\u0018ôÿûöÎ\u0087ÇÛ\u009C\u0080¥¡¡\u009C\u0089\u0080\u0099\u009Amn?[~HhL^!<$2dE", "dÀ\u000Fôhó\u0005") + ex, Array.Empty<object>()), 39);
            }
			return true;
		}

        private static string Decode(string text, string key)
        {
            // The seed sums the first four key characters, wrapping as a char; each character is
            // XORed with (seed + 7i) % 255, e.g. seed 100 at index 2 gives mask 114. The mask
            // stays below 255, so only the low byte changes and a second pass restores the text.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
