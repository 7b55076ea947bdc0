/*
 * Shared base for the arrange commands: each subclass supplies one ArrangeMode, and this class
 * uses it to enable, check and run the command. The menu check compares that mode with the brain's
 * current settings. Running it stores the mode and then asks the plex to rearrange.
 */
using Model = WelreLio.Core.Model;

// ReSharper disable once CheckNamespace
namespace WelreLio.Desktop.Commands
{
    public abstract class ArrangeCommand : BrainCommand
    {
        public override string Caption
        {
            get { return base.Caption + Decode("ôÔª¯»·\u0087", "§\u0014¤Viü@\u008DÏ\u0006rlT"); }
        }

        /// <summary>
        /// Enabled only while a brain is loaded and its plex is visible.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            return BrainCommand.IsBrainLoaded
                && BrainCommand.IsPlexVisible;
        }

        public override bool IsChecked(CommandContext context)
        {
            return BrainCommand.Brain.Settings.ArrangeMode
                == ArrangeMode;
        }

        protected abstract Model.ArrangeMode ArrangeMode { get; }

        /// <summary>
        /// Saves the mode's enum name under the ArrangeBrains key for the brain list's entries,
        /// then rearranges the plex.
        /// </summary>
        protected override void Execute(CommandContext context)
        {
            var existingBrains = BrainCommand.Brain.GetBrainList()
                                 .Entries;
            BrainCommand.Brain.SaveSetting(existingBrains,
                Model.BrainSettingKey.ArrangeBrains, ArrangeMode.ToString());
            BrainCommand.Brain.Plex.Rearrange();
        }

        /// <summary>
        /// The key needs at least four characters. The seed is their summed char value. Each
        /// character is XORed with (seed + 7·i) mod 255, so only its low eight bits change.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            var seed = (char) (key[0] + key[1]
                    + key[2] + key[3]);
            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);

            return new string(chars);
        }
    }
}
