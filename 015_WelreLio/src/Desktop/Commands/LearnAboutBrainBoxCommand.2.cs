/*
 * Registers the Attachment.LearnAboutBrainBox command; running it passes a string built by a local
 * character-transforming helper to the service-level provider's CreateBrainBrainBox.
 */
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
    [Command("Attachment.LearnAboutBrainBox")]
    public class LearnAboutBrainBoxCommand : AttachmentCommandBase
    {
        protected override void Execute(CommandContext context)
        {
            AppServices.ServiceLevelProvider.CreateBrainBrainBox(DecodeString("S6= $dJC\u0004\rö¦ûþøÆÙÓÐ®é\u00ADº±Ì\u008E\u009E\u009Bs(lg}JDSWG", ""));
        }

        /// <summary>
        /// XORs each character with a mask that depends only on the key and the index, so applying
        /// it twice with the same key restores the input.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)(c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
