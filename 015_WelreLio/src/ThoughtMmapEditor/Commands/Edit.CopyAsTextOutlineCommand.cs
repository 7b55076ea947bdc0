/*
 * Shared base for both outline copy commands. They are available when a brain is open and the data
 * view has focus, and either several thoughts are selected or this command's context is current.
 * Execute(bool) clones the chosen thoughts and builds a text outline from the clone. It disables
 * markdown copy, puts the text on the clipboard and reports an export labelled with the thought
 * count. Any exception is shown as an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio.ThoughtMmapEditor.Commands
{
    using WelreLio.ThoughtMmapEditor.Commands.Base;

    public abstract class CopyAsTextOutline : CursorCommand
    {
        public override bool CanRun(IExecutionContext context)
        {
            if (IsBrainOpen && ThotDataView.HasFocus)
            {
                if ((ThoughtsSelected.Ids.Count() > 1) ||
                    (IsCurrentContext))
                {
                    return true;
                }
            }
            return false;
        }

        public override bool CanRunInGlobalContrext(IExecutionContext context)
        {
            return CanRun(context);
        }

        public void Execute(bool withNotes)
        {
            try
            {
                List<Guid> selection;
                // An empty multi-selection falls back to the cursor thought, so the list always
                // holds at least one id and the reported count is at least 1.
                if (ThoughtsSelected.Ids.Count == 0)
                {
                    selection = new List<Guid> {ThoughtSelected.Id};
                }
                else
                {
                    selection = new List<Guid>(ThoughtsSelected.Ids);
                }

                var subtree = Brain.ThoughtsSelectedIdClone(selection, false).Item;
                var output = new TextOutline(Brain, subtree);
                // The outline is built once here, then read as text with or without notes.
                output.Build();
                TextCopyMarkdown.SetEnabled(false);
                Clipboard.SetText(output.GetText(withNotes));
                var exporter = ExporterInfo.Create(selection.Count.ToString() + DecryptString("\u0090", "]Nm\u0097)") +
                                                   Localizer.GetText(DecryptString("KACYNg9f67a16f3253", "3¸\u001EÃÍ\u0098Ë"),
                                                       0, false), Brain.Name, Brain.Settings.FolderPath,
                                                   ExporterInfo.ExporterType.Clipboard, OutputMode.Default);
                MainApplication.Messenger.ShowExportResult(exporter);
            }
            catch (Exception ex)
            {
                MainApplication.Messenger.ShowError(Localizer.GetText(DecryptString("}RM6-4?O-\u000B\u001F\tªÈýéÙóÆÚÉ¤¢¥\u009D\u00AD\u0094\u0082\u0086", "\tÔ\u0011A\u008EbmT"), 0, false), ex.Message);
            }
        }

        private static string DecryptString(string text, string key)
        {
            // Worked example: if the four key characters sum to 300, character 0 is XORed with 45
            // and character 1 with 52, because the mask is taken modulo 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
