/*
 * Shared base for the dynamic-wallpaper commands. Visibility requires platform support, an
 * editable state and the enabled check; enabling requires an active thought whose kind is
 * ThoughtKind.Type. HasDynamicWallpaper lets subclasses test whether the active thought has a
 * stored wallpaper path, and a private Decode produces the logger's name.
 */
using WelreLio.Core.Model;
using WelreLio.Sys.Diagnostics;

namespace WelreLio.Commands.ThoughtContextSpecific
{
    /// <summary>
    /// Base for the commands that manage the dynamic wallpaper of the selected thought.
    /// </summary>
    public abstract class DynamicWallpaperCommand : AppCommand
    {
        protected static readonly ILogger Logger = LogManager.GetLogger(Decode("1\u0004\u00168óéæø³àÎÁÒ´¨¾û\u009F\u008C\u0087\u009C\u0099nc};XZDPUV%\u001A57\u000E\u0019\u0011\u0007\u001B÷Ïü÷ÌÉÁÒÿ¥¸·", "\u000B6\u0007\u001D-ã"));

        /// <inheritdoc/>
        public override bool IsVisible(CommandContext context)
        {
            // IsEnabled is evaluated last, so visibility turns false without touching the active
            // item when wallpaper is unsupported or nothing is editable.
            return DesktopApp.SupportsDynamicWallpaper && IsEditable && IsEnabled(context);
        }

        /// <inheritdoc/>
        public override bool IsEnabled(CommandContext context)
        {
            return HasActiveThought && (ActiveItem as Thought)!.Kind == ThoughtKind.Type;
        }

        protected bool HasDynamicWallpaper()
        {
            // The thought is fetched again from the brain by id instead of being read from
            // ActiveItem. A missing thought and a null or empty path both count as having no
            // wallpaper.
            Thought? thought = Brain.GetThoughts().Find(ActiveItem.Id);
            return thought is not null && !string.IsNullOrEmpty(thought.DynamicWallpaperPath);
        }

        private static string Decode(string text, string key)
        {
            // The seed is the char sum of the first four key characters, which wraps at 65536
            // because of the char cast; later key characters have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int position = 0; position < characters.Length; position++)
            {
                // The mask steps by 7 per position modulo 255, e.g. seed 100 gives masks 100, 107,
                // 114 for positions 0, 1, 2; XOR with the same mask undoes itself.
                int mask = (seed + position * 7) % 255;
                characters[position] = (char)(characters[position] ^ mask);
            }
            return new string(characters);
        }
    }
}
