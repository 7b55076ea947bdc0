/*
 * Registers a Notes command that inherits the note generation base class but generates nothing. It
 * is offered only when the account flag required by the base availability check is false. When
 * executed, it passes two localized strings, built with its own copy of the XOR routine, to a
 * single call. GenerateNoteAsync completes at once without touching the document.
 */
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Processors.Search;
using WelreLio.Search;
using WelreLio.Tasks;

namespace WelreLio.___xxxxx___x____x_______._xxx_xx_x_xx__xxx__x__xx
{
    /// <summary>
    /// Implements a command for upgrading to Pro version.
    /// </summary>
    [_xx_x__xx_____x_xx_x_xxx("Notes.UpgradeToPro")]
    public class UpgradeToProCommand : NoteGenerationCommand
    {
        /// <summary>
        /// Replaces the base availability check completely. It returns the negation of the flag
        /// that the base requires to be true, so this command and the generation commands are never
        /// available at the same time, and none of the base's other checks apply here.
        /// </summary>
        public override bool __x__xxxx__x_xx__xxxx_x(_x___xx____xxx_x___xxx__ context)
        {
            // Only show if not Pro
            return !_xx__xx__x_x_xxx_xx_x_x_._____x__xx_x_xxxx___xxx_;
        }
        
        /// <summary>
        /// Uses the same negated flag as the availability override above, so both checks always
        /// give the same answer.
        /// </summary>
        public override bool ___x__x_xxx__x_xxx_x__xx(_x___xx____xxx_x___xxx__ context)
        {
            // Pro upgrade features should only be available when NOT Pro
            return !_xx__xx__x_x_xxx_xx_x_x_._____x__xx_x_xxxx___xxx_;
        }

        /// <summary>
        /// The first string is looked up with 0 and the second with 1. The base cancellation source
        /// and progress task are not used in this override.
        /// </summary>
        protected override void __x_____xxx__xxx_x_xx_x_(_x___xx____xxx_x___xxx__ context)
        {
            _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("ÐïÁÎ÷Ý©³§º²Í¿\u0081\u009FrfjpHLzCW", "ú\u009Aà @$k7¾"), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(DecodeString("", "s\u0093L\u0080£NY°"), 1, false));
        }

        /// <summary>
        /// Returns a completed task without doing any work. If StartGeneration runs it, control
        /// goes straight to FinishGeneration and CompleteProgressTask.
        /// </summary>
        protected override async System.Threading.Tasks.Task GenerateNoteAsync(____x_xx__xx____x__xxxx_ document, string prompt, CancellationToken cancellationToken, SynchronizationContext uiContext, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x progressTask = null)
        {
            // Upgrade to Pro command generates nothing
        }

        /// <summary>
        /// Uses the same algorithm as the base class's private routine: the key needs at least four
        /// characters, and each character is XORed with (seed + 7*index) mod 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            }

            return new string(chars);
        }
    }
}
