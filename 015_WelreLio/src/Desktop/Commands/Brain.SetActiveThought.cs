/*
 * Makes the current active thought the active one in the brain window again, passing its Id on to
 * the window. Its location text comes from localization, and it is never a toggle. Whether it is
 * visible depends on the active thought and on the main view being in outline or mindmap mode.
 */
using WelreLio.Common;
using WelreLio.Model.Views;

namespace WelreLio.Desktop.Commands
{
    [CommandDescription("Brain.SetActiveThought")]
    public class SetActiveThoughtCommand : CommandBase
    {
        public override string GetLocationText(CommandContext context)
        {
            return Localization.GetText(Decode("¨\u009D\u0094liar3fYSP.i\u001D0(\"\t\u0005\u0011\tãÙüô×ÎØÃ", "ºÆ\u008EÛ¾"), 0, false);
        }

        public override bool IsToggle
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The modulo keeps each mask between 0 and 254; for a seed of 300, character 0 uses 300 %
        /// 255 = 45 and character 1 uses (300 + 7) % 255 = 52.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public override bool IsVisible(CommandContext context)
        {
            return CommandBase.HasActiveThought && CommandBase.MainView.State.ViewMode == ViewMode.Outline || CommandBase.MainView.State.ViewMode == ViewMode.Mindmap;
        }

        protected override void Execute(CommandContext context)
        {
            // Returns without doing anything when no thought is active, before its Id would be
            // read.
            if (CommandBase.ActiveThought is null) return;
            CommandBase.BrainWindow.ActivateThought(CommandBase.ActiveThought.Id, true, null);
        }
    }
}
