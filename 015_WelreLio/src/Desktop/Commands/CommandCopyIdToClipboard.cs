/*
 * Copies the Id of the open statistics window to the clipboard, and is enabled whenever at least
 * one such window is tracked.
 */
using System.Linq;
using Xwt;

namespace WelreLio.Desktop.Commands {
    [CommandId("Brain.CopyId")]
    public class CommandCopyIdToClipboard : CommandBase {
        public override bool CanExecute(ICommandData data) {
            return TrackedWindow.GetOpenWindows()
                .Any(window => window is BrainStatisticsWindow);
        }

        protected override void Execute(ICommandData data) {
            // The tracked window is found by type and cast so its BrainId can be read as text.
            Clipboard.SetText(((BrainStatisticsWindow) TrackedWindow.GetOpenWindows()
                .Single(window => window is BrainStatisticsWindow)
                )
                .BrainId.ToString());
        }
    }
}
