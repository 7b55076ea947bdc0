/*
 * Copies the thought under the context cursor. It clones that thought's subtree from the brain,
 * stores the clone in the internal clipboard and in the system clipboard under the application's
 * thought data type, then reports a clipboard export. Availability, locally and globally, depends
 * only on whether this command's context is the current one. Failures are logged as warnings and
 * shown as an error, and the command neither needs write access nor records an undo step.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.ThoughtMmapEditor.Commands
{
    using WelreLio.Data;
    using WelreLio.ThoughtMmapEditor.Commands.Base;

    [Command("Edit.ContextCopyThought")]
    public class ContextCopyThoughtCommand : CursorCommand
    {
        private static readonly ILogger Log = LogManager.GetLogger(DecryptString("", "Æé]Æëcú#Ù"));

        public override bool CanRun(IExecutionContext context)
        {
            return IsCurrentContext;
        }

        public override bool CanRunInGlobalContrext(IExecutionContext context)
        {
            return IsCurrentContext;
        }

        public override string Label(IExecutionContext context)
        {
            // With no thought selected, the label is filled with an empty name instead of
            // throwing.
            var thought = ThoughtSelected == null ? "" : ThoughtSelected.DisplayName;
            return Localizer.GetText(DecryptString("KACYNg9f4a5fc13ea07b11", "KAEUXf2u9a5g13g0w9") + LabelSuffix,
                new[] {thought});
        }

        protected override void Execute(IExecutionContext context)
        {
            if (Brain != null)
            {
                try
                {
                    // The single id is wrapped in a list because the clone call takes a set of
                    // ids; .Item is the cloned subtree that both clipboards receive.
                    var selectedNodes = Brain.ThoughtsSelectedIdClone(new List<Guid> {ThoughtSelected.Id}, false).Item;
                    InternalClipboard.CopyThoughtToMemory(selectedNodes);
                    // Serializing the subtree lets the system clipboard carry thoughts in the
                    // application's own format next to the in-memory copy.
                    Clipboard.SetData(MainApplication.ThoughtsDataType, selectedNodes.Serialize(), true);
                    var info = ExporterInfo.Create(Localizer.GetText(DecryptString("InajA@K\u001By'#%v\u001C\t\u0003\0\u001EúýÓøîÜøÛÕ´¯§¢",
                        "xÜíÀdÈ"), new[] {((IThoughtItem)ThoughtSelected).Name}), Brain.Name, Brain.Settings.FolderPath,
                        ExporterInfo.ExporterType.Clipboard, OutputMode.Default);
                    MainApplication.Messenger.ShowExportResult(info);
                }
                catch (Exception ex)
                {
                    // Any exception from cloning, copying or reporting stops here, so it never
                    // leaves the command; the user is shown the exception's message.
                    Log.Warn(
                        LogText.Format(DecryptString("ãÕ×Þ²½¹¸°Å\u009B\u009B\u0093nl0tqUUZT&ro-m\u0019", "\n\u001C[%u"),
                            new object[] {ex}), 42);
                    MainApplication.Messenger.ShowError(
                        Localizer.GetText(DecryptString("DudmDKV\u0014\u0004,&\"s'\u0004\u0002\0ÔïáàûËÞôÊÍ©¿", "¥ø÷rè"), 0, false),
                        ex.Message);
                }
            }
        }

        public override bool RequiresWriteAccess
        {
            get { return false; }
        }

        public override bool IsUndoable
        {
            get { return false; }
        }

        private static string DecryptString(string text, string key)
        {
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
