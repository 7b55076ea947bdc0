/*
 * Copies the brain id of the active statistics window to the clipboard and is enabled only while
 * such a window is among the active windows.
 */
using System;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using WelreLio.Model;

namespace WelreLio.Desktop.BrainCommands
{
    [BrainMenuId("Brain.CopyId")]
    public class CopyBrainIdCommand : ABrainMenuCommand
    {
        public override bool IsEnabled(BrainMenuCommandContext context)
        {
            return
            AppWindow.GetActiveWindows().Any(window =>window is BrainStatisticsWindow);
        }

        protected override void Execute(BrainMenuCommandContext context)
        {
            // Single requires exactly one active statistics window; with none or several it throws
            // InvalidOperationException.
            Xwt.Clipboard.SetText(((BrainStatisticsWindow)(object)AppWindow.GetActiveWindows().Single(window =>window is BrainStatisticsWindow)).BrainId.ToString());
        }
    }
}
