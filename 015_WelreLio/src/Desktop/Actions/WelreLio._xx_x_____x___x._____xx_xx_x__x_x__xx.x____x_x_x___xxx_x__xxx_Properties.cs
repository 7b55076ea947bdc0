/*
 * Opens a properties window for the selected link, placed near its view in the active plex when
 * one exists and centred on its parent otherwise. The menu title is produced at run time by
 * Unscramble.
 */
namespace WelreLio.Desktop.Actions
{
    using WelreLio.Model.Entities;
    using WelreLio.UI.Views;
    using Xwt;

    [ActionExport("Link.ShowLinkProperties")]
    public class ShowLinkPropertiesAction : ActionBase
    { 
        public override bool CanExecute(ActionContext context) 
        { 
            return IsLinkSelected;
        }

        public override string Title 
        { 
            get 
            {
                return Unscramble("UrIFSW$i\u000C'=\n\u0004_4\u0016èæÄéÍÙÕÅÊ¬©\u00A0", "È\u0091æÔ´cWbr");
            }
        }

        protected override void OnExecute(ActionContext context) 
        { 
            // The window is built from SelectedItem, while the position lookup below uses the
            // active plex's SelectedLink id.
            var win = new LinkPropertiesWindow(Shell, Brain, null, (Link)(object)SelectedItem, false, null);
            LinkView linkView;
            DesktopApp.ActivePlex.TryGetLinkView(((IEntity)DesktopApp.ActivePlex.SelectedLink).Id, out linkView);
            if (linkView != null)
            {
                win.PositionNearLink();
            }
            else
            {
                win.CenterOnParent();
            }
            win.Show();
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, cast to char, so the key
            // must be at least four characters long and any later characters are ignored.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7i) mod
                // 255. For example, with seed 10 the character at i = 2 is XORed with 24.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
