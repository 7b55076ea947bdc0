/*
 * Menu action that restores a forgotten thought in the local brain. It is enabled only when the
 * selected thought has a forgotten timestamp. It is offered only when the active brain also
 * contains that thought, and it refreshes the brain's view after restoring.
 */
using WelreLio.Client;
using WelreLio.Core;
using Xwt;

namespace WelreLio.Desktop.MenuActions
{
    [Register("Thought.RememberThought")]
    public class RememberThoughtAction : MenuAction
    {
        /// <summary>
        /// IsEnabled runs first, so the containment check runs only once a thought is selected and
        /// known to be forgotten.
        /// </summary>
        public override bool IsApplicableActionInstance(ActionContext context) =>
            IsEnabled(context) &&
            ((LocalBrain)BrainWorkspace.ActiveBrain).ContainsThought(
                MenuAction.SelectedThought.BrainId,
                MenuAction.SelectedThought.Id);

        public override bool IsEnabled(ActionContext context)
        {
            if (!MenuAction.HasSelectedThought) return false;
            // A missing Thought on the entry is treated by the next line as not forgotten.
            var thought = ((LocalBrain)MenuAction.Brain).GetThoughtEntry(MenuAction.SelectedThought.Id).Thought;
            return thought?.ForgottenDateTime.HasValue ?? false;
        }

        /// <summary>
        /// The localization key is a decoded prefix plus TitleKeySuffix. The selected thought's
        /// name is its single argument, or an empty string when nothing is selected.
        /// </summary>
        public override string GetTitle(ActionContext context) =>
            Localizer.GetText(Decode("5\u0012éæó÷Ä\u0089", "") + TitleKeySuffix,
                new[] { MenuAction.SelectedThought == null ? "" : MenuAction.SelectedThought.Name });

        protected override void Execute(ActionContext context)
        {
            var brain = (LocalBrain)MenuAction.Brain;
            brain.RememberThought(MenuAction.SelectedThought.Id);

            // The view may be absent, so the refresh is skipped rather than called on null.
            if (brain.View != null)
                brain.View.Refresh();
        }

        /// <summary>
        /// XORs character i with (seed + i * 7) % 255; seed sums key[0] through key[3].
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
