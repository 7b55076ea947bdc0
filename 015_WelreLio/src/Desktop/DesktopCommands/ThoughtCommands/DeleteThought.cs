/*
 * Desktop command that deletes the selected thought from the active brain view. IsEnabled applies
 * an offline guard and excludes the brain's root thought. IsApplicable offers the command for
 * forgotten or non-normal thoughts, or for any thought while an enabled Alt or Control override
 * key is held. Execute records usage, deletes through the view and, on success, optionally saves
 * storage and closes the view's open message.
 */
using WelreLio.Core.Model;
using WelreLio.Views;
using Xwt;

namespace WelreLio.Desktop.DesktopCommands.ThoughtCommands
{
    /// <summary>
    /// Command for deleting a thought
    /// </summary>
    [DesktopCommand("Thought.DeleteThought")]
    public class DeleteThought : DesktopCommand
    {
        /// <inheritdoc />
        public override bool IsEnabled(CommandContext context)
        {
            // Both conditions must hold for this guard to disable the command; otherwise the
            // checks below decide.
            if (context.CanCatch == CommandAvailability.Disallowed
                && AppSettings.CheckInternetConnection)
            {
                return false;
            }

            // The brain's root thought can never be deleted.
            return IsGeneralEnabled
                   && IsBrainLoaded
                   && ((BrainView)ActiveView).Brain.RootThoughtId != SelectedThought.Id;
        }

        /// <inheritdoc />
        public override bool IsApplicable(CommandContext context)
        {
            if (!IsGeneralEnabled)
            {
                return false;
            }

            Thought thought = ((BrainView)ActiveView).GetConnectionInfo(SelectedThought.Id).Thought;

            if (Core.ForceCoreSettingsHolder.IsAltOverrideEnabled
                    && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt)
                || Core.ForceCoreSettingsHolder.IsControlOverrideEnabled
                    && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }

            // Without an override, a normal thought qualifies only once it has been forgotten.
            return thought.ForgottenDateTime.HasValue
                   || thought.Kind != ThoughtKind.Normal;
        }

        /// <inheritdoc />
        public override bool IsAvailableOffline
        {
            get
            {
                return true;
            }
        }

        /// <inheritdoc />
        public override string GetTitle(CommandContext context)
        {
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÕòÉÆÓ×¤é", "") + KeySuffix,
                new[]
                {
                    SelectedThought == null
                        ? ""
                        : SelectedThought.Name
                });
        }

        /// <inheritdoc />
        protected override void Execute(CommandContext context)
        {
            // Usage is recorded before the delete runs, so a failed delete is still counted.
            UsageStatistics.AddThoughtDeleted(SelectedThought.Id);
            if (((BrainView)ActiveView).DeleteThought(SelectedThought.Id).IsSuccessful())
            {
                if (AppSettings.SaveOnDelete)
                {
                    // Saving happens only after a successful delete and only when SaveOnDelete is
                    // set.
                    AppSettings.Storage.Save(null, null);
                }

                if (((BrainView)ActiveView).Message != null)
                {
                    ((BrainView)ActiveView).Message.Close();
                }
            }
        }

        /// <summary>
        /// Deobfuscate strings
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char) (key[0] +
                             key[1] +
                             key[2] +
                             key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so character i is XORed with (c + 7i) mod 255, where c
                // is the sum of the key's first four characters; for c = 250 and i = 1 the mask is
                // 257 mod 255 = 2.
                chars[i] = (char) (chars[i] ^ (c + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
