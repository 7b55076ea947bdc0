/*
 * Opens the sync settings popup for the active brain, anchored below a button on the top nav bar.
 * The button's screen bounds supply the popup's position: left edges aligned, popup top at the
 * button's bottom edge. The command is disabled while the brain's sync state is Full.
 */
using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Sys;

namespace WelreLio.Desktop.Commands.Edit
{
    [CommandId("Brain.SyncSettings")]
    public class BrainSyncSettingsCommand : CommandHandler
    {
        protected override void Run(CommandInfo info)
        {
            Workbench.ShowToast(false);
            NavBarButton button = Workbench.TopNavBar.Buttons.Find(Decode("", "\u0014Ö{Ñ\u0001Wì¹\\\u0001Ø?õòvO"));
            Xwt.Rectangle x = App.Layout.GetScreenBounds(button.Widget);
            var picker = new SyncSettingsPopup(button.Widget);
            picker.SetOptions(((BrainView)Workbench.ActiveView).Brain);
            picker.X = x.X;
            // A button at Y 40 with height 30, for example, puts the popup at Y 70.
            picker.Y = x.Y + x.Height;
            picker.Show();
        }

        public override bool IsEnabled(CommandInfo info)
        {
            return IsAvailable && !(((BrainView)ActiveView).Brain.SyncState == BrainSyncState.Full);
        }

        /// <summary>
        /// Same character-wise XOR transform as in the other edit commands.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }
}
