/*
 * Enables itself only when the data view exists, is initialized and the mind map holds a
 * selection. It then passes the mind map's current height to the layout's centering routine, so
 * that the selection is placed within the visible area.
 */
namespace WelreLio.ThoughtMmapEditor.Commands
{
    using WelreLio.Data;
    using WelreLio.ThoughtMmapEditor.Commands.Base;
    using WelreLio.ThoughtMmapEditor.Views;

    [Command("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionInVisibleAreaCommand : CursorCommand
    {
        private static readonly ILogger Log = LogManager.GetLogger(DecryptString("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å±\u0096lenxyW\u0005q\\.3+'\u000F\u0006\u0006\u0014\u001B\u000BïâúÒÌÿÙÄ×§\u00A0¶\u009B\u0093\u008D\u008E", "ã® ÈzR¶"));

        public override bool CanRun(IExecutionContext context)
        {
            // The null and initialization checks come first, so the long property chain after them
            // is never read on a missing or unready view.
            if (ThotDataView != null && ThotDataView.IsInitialized &&
                ThotDataView.ThotLayoutHandler.MindMapBrain.Selection.HasItems)
            {
                return true;
            }
            return false;
        }

        protected override void Execute(IExecutionContext context)
        {
            ThotDataView.ThotLayoutHandler.MindMapBrain.CenterSelectionInVisibleArea(ThotDataView.ThotLayoutHandler.MindMap.Size().Height);
        }

        /// <summary>
        /// Reverses a per-character XOR whose seed is the sum of the first four key characters, so
        /// any key passed in must have at least four characters.
        /// </summary>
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
