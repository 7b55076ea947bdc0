/*
 * Desktop command that forgets the selected thought in the active brain view. IsEnabled blocks it
 * during note generation, under the same offline guard as deletion, for the root thought and for
 * non-normal kinds. IsApplicable offers it only for normal thoughts not yet forgotten, and hides
 * it while an enabled Alt or Control override is held, which is exactly when DeleteThought applies
 * instead. Execute calls ThoughtOperations.Forget, then closes the view's message and forces its
 * refresh control to show.
 */
using WelreLio.Core.Model;
using WelreLio.Views;
using Xwt;

namespace WelreLio.Desktop.DesktopCommands.ThoughtCommands
{
    /// <summary>
    /// Command for forgetting a thought
    /// </summary>
    [DesktopCommand("Thought.ForgetThought")]
    public class ForgetThought : DesktopCommand
    {
        /// <inheritdoc />
        public override bool IsEnabled(CommandContext context)
        {
            if (NoteGenerationHelper.IsNoteGenerationInProgress 
                || NoteGenerationHelper.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }

            Thought thought =
                ((BrainView)ActiveView).GetConnectionInfo(SelectedThought.Id).Thought;

            // Disallowed catching disables the command only when the internet connection check
            // setting is on.
            if (context.CanCatch == CommandAvailability.Disallowed
                && AppSettings.CheckInternetConnection)
            {
                return false;
            }

            // Only Normal thoughts other than the root can be forgotten.
            return IsGeneralEnabled
                   && IsBrainLoaded
                   && ((BrainView)ActiveView).Brain.RootThoughtId != SelectedThought.Id
                   && thought.Kind == ThoughtKind.Normal;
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
        public override bool IsApplicable(CommandContext context)
        {
            if (!IsGeneralEnabled)
            {
                return false;
            }

            // Holding an enabled override key hides this command while DeleteThought returns true
            // for the same keys.
            if (Core.ForceCoreSettingsHolder.IsAltOverrideEnabled
                    && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt)
                || Core.ForceCoreSettingsHolder.IsControlOverrideEnabled
                    && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return false;
            }

            Thought thought = ((BrainView)ActiveView).GetConnectionInfo(SelectedThought.Id).Thought;

            // Already forgotten thoughts are excluded; that is the case DeleteThought accepts
            // without any override.
            return thought != null 
                   && !thought.ForgottenDateTime.HasValue 
                   && thought.Kind == ThoughtKind.Normal;
        }

        /// <inheritdoc />
        public override string GetTitle(CommandContext context)
        {
            return global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ÄáøñÂÄÕ\u0096", "ýc\u00ADx¯_\u0010\r{Q") + KeySuffix,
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
            // Forget is called without the selected id.
            ThoughtOperations.Forget();

            if (((BrainView)ActiveView).Message != null)
            {
                ((BrainView)ActiveView).Message.Close();
            }

            if (((BrainView)ActiveView).RefreshControl != null)
            {
                ((BrainView)ActiveView).RefreshControl.ForceShow();
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            char c = (char) (key[0] +
                             key[1] +
                             key[2] +
                             key[3]);

            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character i is XORed with (c + 7i) mod 255, c being the sum of the key's
                // first four characters; with c = 248 and i = 1 the mask is 0, so that character
                // is unchanged.
                chars[i] = (char) (chars[i] ^ (c + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
