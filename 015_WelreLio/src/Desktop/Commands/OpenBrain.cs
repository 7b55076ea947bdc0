/*
 * Opens a remote brain in the current tab. It is enabled only when no brain is open and the user
 * has ReadOnly or ReadWrite access, or is the owner and not already connected to this brain.
 * Offline brains skip the open-limit check, and for them the maximum-read-write message is
 * replaced by a fixed unscrambled text.
 */
using WelreLio.Brains;

namespace WelreLio.Desktop.Commands
{
    [CommandDescriptor("Brain.OpenBrain")]
    public class OpenBrain : CommandBase
    {
        public override bool IsEnabledInternal(BrainScreen brainScreen)
        {
            return RemoteBrainAccess && !MenuCommand.IsBrainOpen && (Brain.AccessType == BrainAccessType.ReadOnly || Brain.AccessType == BrainAccessType.ReadWrite || (Brain.AccessType == BrainAccessType.Owner && !App.Connections.IsConnected(Brain)));
        }

        /// <summary>
        /// Declared without override, so it hides the base method, and the offline text is returned
        /// only when the call goes through this type.
        /// </summary>
        protected string GetStringWithMaximumReadWriteBrainsExceededFormatArgTranslation(int maximumReadWriteBrains, string format = null)
        {
            if (Brain.IsOffline)
            {
                return Unscramble("ÇäÿôÁÉÊ\u009Bþ±«¸¶ñ¢\u0082\u0083\u0095oep|]TL]U", "×U\u0017@èç_Ú±ÖÅ");
            }
            return base.GetStringWithMaximumReadWriteBrainsExceededFormatArgTranslation(maximumReadWriteBrains, format);
        }

        protected override void RunInternal(BrainScreen brainScreen)
        {
            // Offline brains open at once; online brains open only if CanOpenBrain allows it.
            if (Brain.IsOffline || BrainsOpener.CanOpenBrain(Brain.UserId, Brain.BrainId, false))
            {
                BrainsOpener.Tabs.Open(Brain);
            }
        }

        public override bool HideMenuCommand
        {
            get
            {
                return false;
            }
        }

        public override bool CommandAlwaysAvailable
        {
            get
            {
                return false;
            }
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
