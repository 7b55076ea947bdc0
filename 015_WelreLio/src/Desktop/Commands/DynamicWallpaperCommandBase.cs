/*
 * Base for commands that act on a thought's wallpaper. It enables a command only when dynamic
 * wallpapers are turned on in settings, the brain can be edited and an active thought of kind Type
 * exists. Subclasses can call HasWallpaper to check whether that thought already has a wallpaper
 * path.
 */
using System;

namespace WelreLio.Desktop.Commands
{
    public abstract class DynamicWallpaperCommandBase : CommandBase
    {
        /// <summary>
        /// IsVisible is part of this check, so a hidden command is never enabled. Because IsVisible
        /// is virtual, a subclass that narrows it also narrows CanExecute.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return AppSettings.DynamicWallpaperEnabled && CommandBase.IsBrainEditable && this.IsVisible(context);
        }

        public override bool IsVisible(CommandContext context)
        {
            return CommandBase.HasActiveThought && CommandBase.ActiveThought.Kind == WelreLio.Core.Model.ThoughtKind.Type;
        }

        /// <summary>
        /// Looks the active thought up again by id in the brain's thoughts. A thought that is not
        /// found, or a null or empty path, both count as no wallpaper. An active thought must
        /// already exist.
        /// </summary>
        protected bool HasWallpaper()
        {
            WelreLio.Core.Model.Thought thought = CommandBase.Brain.GetThoughts().Find(CommandBase.ActiveThought.Id);
            return thought != null && !string.IsNullOrEmpty(thought.WallpaperPath);
        }

        /// <summary>
        /// XORs each char with (s + 7*i) % 255, where s is the sum of the key's first four chars
        /// cast to char. For example, s = 300 and i = 2 give a mask of 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (char)((c + (char)(i * 7)) % 255));
            }
            return new string(array);
        }

        protected DynamicWallpaperCommandBase()
        {
        }

        protected static readonly global::WelreLio.Sys.Logging.ILogger Logger = global::WelreLio.Sys.Logging.LogManager.GetLogger(DynamicWallpaperCommandBase.Decode("\u00072\u0004*\u001D\u0017\u0014ê¥ÖüÓÌÚÚÌí\u0089¾µ²\u0087\u0083\u0090\u0088-Nhv~KDWl#%<'?\u0015\t\u00019îåâ÷óÀéÓÊ¥", "AÞgËôye?É\u009A\\¹"));
    }
}
