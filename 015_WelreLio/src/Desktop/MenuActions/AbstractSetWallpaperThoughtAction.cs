/*
 * Base class for the wallpaper menu actions on a thought. The action is offered only when the app
 * supports wallpapers and the brain is local. It is also enabled only for a selected thought of
 * kind Type. Derived actions reuse that check, and can ask HasWallpaper whether the thought
 * already has a wallpaper set.
 */
using WelreLio.Client;
using WelreLio.Core.Model;
using WelreLio.Desktop.Data;
using WelreLio.Desktop.Helpers;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
    /// <summary>
    /// Helper base class for any SetWallpaper and RemoveWallpaper actions. Primarly to make the <see
    /// cref="IsApplicableActionInstance"/> re-implementations shorter, without needing to repeat the code all over.
    /// </summary>
    public abstract class AbstractSetWallpaperThoughtAction : MenuAction
    {
        protected static readonly ILogger Log = LogManager.GetLogger(Decode("j-)\u0011(\0\u0001\u0001X9áøùíÏ×\u0080öÓ®§°¶»\u0095Ã°\u0082mk|q|qLXW2( 2,&\u0003\u001E\u0017àæëÔü×Î", "âô51FD"));

        /// <summary>
        /// IsEnabled is called virtually here, so when a derived class narrows IsEnabled, it
        /// narrows applicability too.
        /// </summary>
        public override bool IsApplicableActionInstance(ActionContext context) =>
            DesktopApp.SupportsWallpapers &&
            MenuAction.IsLocalBrain &&
            IsEnabled(context);

        public override bool IsEnabled(ActionContext context) =>
            MenuAction.HasSelectedThought &&
            (MenuAction.SelectedThought as Thought).Kind == ThoughtKind.Type;

        /// <summary>
        /// Looks up the selected thought by id in the local brain's thoughts. Returns false both
        /// when no thought is found and when its WallpaperId is null.
        /// </summary>
        protected bool HasWallpaper()
        {
            var thought = ((LocalBrain)MenuAction.Brain).GetThoughts().Find(MenuAction.SelectedThought.Id);
            return thought?.WallpaperId.HasValue ?? false;
        }

        /// <summary>
        /// Builds the seed from the sum of key[0] to key[3], then XORs each character with (seed +
        /// index * 7) % 255; for example, seed 300 at index 40 gives (300 + 280) % 255 = 70.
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
