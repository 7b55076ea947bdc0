/*
 * Navigates the open brain to the active thought. The name is localized, the action is not
 * checkable, and visibility depends on the active view's mode. Execute returns early when there is
 * no active thought.
 */
using System;
using WelreLio.Data;
using WelreLio.Data.Views;
using WelreLio.UI;

namespace WelreLio.Desktop.AppActions
{
    [Action("Brain.SetActiveThought")]
    public class SetActiveThoughtAppAction : AppAction
    {
        public override string GetName(ActionContext context)
        {
            return Localizer.GetText(Decode("¦\u0083\u009E\u0097cgt9\\WMZTo\u001B*\"\u001C\u0007\u001F\u001B\u000FåÓæúéÄÂÅ", "j2Zîm¨zì\u0087`"), 0, false);
        }

        public override bool IsCheckable
        {
            get
            {
                return false;
            }
        }

        public override bool IsVisible(ActionContext context)
        {
            // Looks at the view mode of the window's active view. HasActiveThought is combined
            // with the Table check.
            return AppAction.HasActiveThought
                && AppAction.Window.ActiveView.ViewMode == ViewMode.Table
                || AppAction.Window.ActiveView.ViewMode == ViewMode.List;
        }

        protected override void Execute(ActionContext context)
        {
            // Returns before the Brain cast and the navigation when nothing is active.
            if (AppAction.ActiveThought == null)
            {
                return;
            }
            ((Brain)AppAction.CurrentBrain).Navigate(AppAction.ActiveThought.Id, true, null);
        }

        /// <summary>
        /// XOR routine shared in shape with the other actions. Only the key's first four characters
        /// feed the seed.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
