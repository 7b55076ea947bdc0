/*
 * Base for actions that switch the active brain's arrange mode. Each subclass supplies one
 * ArrangeMode, and the action shows as checked while the brain's view settings hold that mode.
 * Running it stores the mode and then relays out the plex.
 */
using WelreLio.Core;
using WelreLio.Common.Entities;

namespace WelreLio.Desktop.Actions
{
    public abstract class ArrangeAction : BrainAction
    {
        protected abstract ArrangeMode Mode { get; }

        public override string Category => base.Category
        + Decode("¶\u0092mnxvx", "pÜìºL\u0095k¼!Í");

        public override bool IsEnabled(ActionContext context)
        {
            return BrainAction.IsPlexShown
            && BrainAction.HasActiveThought;
        }

        public override bool IsChecked(ActionContext context)
        {
            return ((Brain)BrainAction.ActiveBrain)
            .ViewSettings.ArrangeMode
            == Mode;
        }

        /// <summary>
        /// The setting is stored before Relayout, so the relayout runs with the new mode already in
        /// place.
        /// </summary>
        protected override void Execute(ActionContext context)
        {
            ((Brain)BrainAction.ActiveBrain)
            .SetSetting(
            BrainSettingKey.ArrangeMode, Mode.ToString());
            ((Brain)BrainAction.ActiveBrain).Plex
            .Relayout();
        }
        /// <summary>
        /// Sums the key's first four characters into one value, then XORs each character with (that
        /// value + 7 × index) mod 255. A sum of 300 gives 45 at index 0 and 52 at index 1.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)((int)(array[i]) ^ (int)(c + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
