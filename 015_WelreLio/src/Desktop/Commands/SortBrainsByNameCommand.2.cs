/*
 * Switches the brains list to A–Z name sorting and shows a check mark while that mode is active.
 */
using WelreLio.Core;
using BrainListSortMode = WelreLio.Client.BrainListSortMode;

namespace WelreLio.Desktop.Commands
{
    [Command("View.SortBrainsByName")]
    public class SortBrainsByNameCommand : BrainCommand
    {
        public override string Caption
        {
            // The caption is the base caption with a suffix built by Decode.
            get { return base.Caption + Decode("tT*/;7\u0007", "\u009A§£P¢\"H\u008Fq"); }
        }

        public override bool CanExecute(CommandContext context)
        {
            return true;
        }

        /// <summary>
        /// Preference, sort, reload and selection restore are done in this order. The list is
        /// re-sorted under the new mode before the items are rebuilt, and the selection is restored
        /// last. If no brains list window exists, the preference is left unchanged.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            if (AppWindows.BrainsList != null)
            {
                App.Preferences.BrainsSortMode =
                    BrainListSortMode.AZ;
                AppWindows.BrainsList.ApplySort();
                AppWindows.BrainsList.ReloadItems();
                AppWindows.BrainsList.RestoreSelection();
            }
        }

        public override bool IsChecked(CommandContext context)
        {
            return App.Preferences.BrainsSortMode ==
                   BrainListSortMode.AZ;
        }

        /// <summary>
        /// Requires a key of at least four characters, whose summed char value is the seed.
        /// Character i is XORed with (seed + 7·i) mod 255; for example, position 2 uses (seed + 14)
        /// mod 255.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1]
                      + key[2] + key[3]);
            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }
    }
}
