/*
 * Opens the properties window for the plex's active thought. While one properties window exists,
 * no second one is opened. The window learns whether the last hit was a link element, is
 * positioned at that hit or centered, and is kept on the main window's screen.
 */
using WelreLio.Client.Plex;
using WelreLio.Desktop.Interface;
using WelreLio.Desktop.Interface.ClassicWindow;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
    [Register("Thought.ShowThoughtProperties")]
    public class ShowThoughtPropertiesAction : MenuAction
    {
        public override bool IsApplicableActionInstance(ActionContext context) =>
            MenuAction.HasSelectedThought;

        /// <summary>
        /// The display name is produced by Decode on every read of the property.
        /// </summary>
        public override string DisplayName =>
            Decode("ÅâùöÃÇÔ\u0099ü·\u00ADº´Ï¼\u0087\u0099\u0088bdgJSG_SO0\"7*", "j\u0090\u00ADÝ");

        protected override void Execute(ActionContext context)
        {
            // ThoughtPropertiesWindow.Instance being set means a window is already open, so the
            // action does nothing.
            if (ThoughtPropertiesWindow.Instance != null) return;

            var isLink = false;
            // isLink stays false when there is no last hit. Otherwise it is true only when the hit
            // element's kind is Link.
            var hit = MenuAction.Plex.LastHit;
            if (hit != null)
                isLink = MenuAction.Plex.GetElementKind(hit.Element) ==
                         ElementKind.Link;

            var window =
                new ThoughtPropertiesWindow(MenuAction.Owner, MenuAction.Brain,
                    MenuAction.Plex.ActiveThought.Id, isLink);
            if (hit != null)
                window.PositionAt(MenuAction.Owner,
                    hit);
            else
                window.CenterOnScreen();
            // Applied after positioning, so a window placed at a hit near the edge is moved back
            // onto the screen.
            window.KeepOnScreen(MenuAction.MainWindow.Screen);
            window.Show();
        }

        /// <summary>
        /// Seed is the sum of key[0] to key[3]; character i is XORed with (seed + i * 7) % 255.
        /// </summary>
        private static string Decode(string data, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = data.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
