/*
 * Shows the sync settings popup for the active brain, anchored just below a toolbar item. The
 * command is offered only while a brain is open whose sync mode is not LOCAL.
 */
using Xwt;
using WelreLio.Model;

namespace WelreLio.Desktop.Commands.CommandClass
{
    [CommandRelation("Brain.SyncSettings")]
    public class SyncSettingsDialogCommand : NavigationGenericCommand
    {
        protected override void ExecuteCommand(CommandArgumentZoneArray args)
        {
            DesktopWindow.HidePopups(false);
            // The toolbar item is looked up by id, and the screen bounds of its widget give the
            // position for the popup.
            ToolbarItem item = DesktopWindow.Toolbar.Items.Find(Decrypt("ÕìÄÅÝ\u0094\u0092±¡µ", "°%¯\u0012\u0019"));
            Rectangle rect = BrainGlobal.ScreenHelper.GetScreenBounds(item.Widget);
            var sds = new SyncSettingsDialog(item.Widget);
            sds.SetBrainInfo(((Brain)DesktopWindow.ActiveBrain).Info);

            // Setting X to the item's left edge and Y to rect.Y + rect.Height puts the popup's top
            // left at the item's bottom left. For example, an item at Y 40 with height 24 places
            // the popup at Y 64.
            sds.X = rect.X;
            sds.Y = rect.Y + rect.Height;
            sds.Show();
        }

        public override bool MatchesArguments(CommandArgumentZoneArray sourceArguments)
        {
            return IsBrainOpen && ((Brain)CurrentBrain).Info.SyncMode != SynchronizationMode.LOCAL;
        }

        /// <summary>
        /// Symmetric XOR decode: character i is XORed with (sum of the first four key characters +
        /// 7i) % 255.
        /// </summary>
        private static string Decrypt(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
