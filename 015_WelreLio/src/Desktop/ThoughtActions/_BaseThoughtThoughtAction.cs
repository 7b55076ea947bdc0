/*
 * Serves as the base for actions that apply only to page thoughts. Such an action is visible when
 * a current thought exists and is a page. It is enabled when, in addition, the feature flag is on
 * and the brain is writable. HasWallpaper lets subclasses check whether the current thought's
 * table record carries a wallpaper id.
 */
using WelreLio.Core.Entities;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.ThoughtActions
{
    public abstract class _BaseThoughtThoughtAction : BaseThoughtAction
    {
        /// <summary>
        /// The logger name is decoded once when the type initializes, and the logger is shared with
        /// every subclass.
        /// </summary>
        protected static readonly ILogger _log =
            LogManager.GetLogger(DecodeString("½\u0098\u0092¼tl}u\u000CmUDU1##t\"\u0007\u0002\u001B\u001Cêïá·äÞÀÔÑª©\u0086¹³\u008A\u009D\u0095\u008BfxRwrKLZ_\0(#2", ""));

        public override bool IsEnabled(ThoughtActionContext context)
        {
            // The cheap global checks run first, and IsVisible is evaluated only if both pass.
            return AppGlobals.IsFeatureEnabled &&
                   BaseThoughtAction.IsWritable &&
                   this.IsVisible(context);
        }

        public override bool IsVisible(ThoughtActionContext context)
        {
            return BaseThoughtAction.HasCurrentThought &&
                   (BaseThoughtAction.CurrentThought as Thought).Kind == ThoughtKind.Page;
        }

        protected bool HasWallpaper()
        {
            // A thought missing from the table counts as having no wallpaper.
            var thought = BaseThoughtAction.Brain.GetThoughtTable().FindById(BaseThoughtAction.CurrentThought.Id);
            if (thought != null)
            {
                return thought.WallpaperId != null;
            }
            return false;
        }

        /// <summary>
        /// The mask is computed from the summed first four key characters and the character
        /// position.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
