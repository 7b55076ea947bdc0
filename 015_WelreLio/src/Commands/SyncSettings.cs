/*
 * Shows the sync popup for the active brain just below the toolbar's sync-setting button. The
 * command is disabled while that brain is syncing.
 */
using WelreLio.Model;
using Xwt;

namespace WelreLio.Commands
{
    [Handle("Brain.SyncSettings")]
    public class SyncSettings : AbstractCommand
    {
        protected override void DoExecute(CommandContext context)
        {
            UI.HideAllPopup(false);
            var imageButton = UI.MainWindow.Toolbar.GetImageButtonFromName(Resources.ActionSyncSetting);
            // The popup takes the left edge and bottom of the button's parent rectangle; for
            // example, Y 10 with Height 30 puts it at 40.
            Rectangle position = App.Layout.GetMainTreePosition(imageButton.ParentElement);
            var popup = new SyncPopup(imageButton.ParentElement);
            popup.SetSite(((BrainView)UI.ActiveView).Brain);
            ((WindowFrame)popup).X = position.X;
            ((WindowFrame)popup).Y = position.Y + position.Height;
            ((WindowFrame)popup).Show();
        }

        public override bool CanExecute(CommandContext commandContext)
        {
            return HasBrainView && ((BrainView)ActiveView).Brain.Status != BrainStatus.Syncing;
        }
    }
}
