/*
 * Scrolls the layout so that the current selection sits in the middle of the visible area, using
 * the viewport's visible height. The command is enabled only when an active control exists, is
 * ready and has selected items. Execute uses ActiveBrainControl without its own null check.
 */
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [ActionInfo("Edit.CenterSelectionInVisibleArea")]
    public class CenterSelectionInVisibleAreaCommand : WelreLio.Desktop.Actions.ActionBase
    {
        private static readonly WelreLio.Logging.ILogger Logger = WelreLio.Logging.LogManager.GetLogger(Decode("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß»ojctrGY\u001F{Z(91)1\u000C\u001C\u0012\u001DñåüôèÆùßÎ\u00AD©¾¼¡\u0095\u008B\u0094", "bÁ\u0093É\\,\\w2"));

        public override bool IsEnabled(WelreLio.ViewModels.Menu.BrainMenuHierarchyItem parameter)
        {
            // All three conditions are checked in order, so Canvas is never reached on a null or
            // unready control.
            if (ActiveBrainControl != null && ActiveBrainControl.IsReady && ActiveBrainControl.Canvas.Layout.Selection.HasItems)
            {
                return true;
            }
            return false;
        }

        protected override void Execute(WelreLio.ViewModels.Menu.BrainMenuHierarchyItem parameter)
        {
            ActiveBrainControl.Canvas.Layout.CenterSelection(ActiveBrainControl.Canvas.Viewport.GetVisibleArea().Height);
        }

        /// <summary>
        /// Each char is XORed with the sum of the first four key chars plus i * 7, taken modulo
        /// 255.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
