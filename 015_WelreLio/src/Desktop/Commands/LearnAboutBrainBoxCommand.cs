/*
 * Opens a fixed web address through the platform's URL opener, turning the stored string into text
 * with the class's own Decode at the moment the command runs.
 */
namespace WelreLio.Desktop.Commands
{
    using Xwt;

    [CommandId("Attachment.LearnAboutBrainBox")]
    public class LearnAboutBrainBoxCommand : AttachmentCommand
    {
        protected override void Execute(CommandContext context)
        {
            PlatformServices.Current.OpenUrl(
                Decode("\u00AD¸§ª\u0092ÒÀÙ\u008Ar{=nIMMD\\-%|:\u000F\nA\u0011\u0013àù¾úíÇÄÚÙ\u00AD±", "ÞwÎ\u00A0·\u00ADm¹Ô\u001A:.\u0002"));
        }

        /// <summary>
        /// Repeats the XOR transform from AttachmentCommand because that copy is private and so
        /// cannot be reached from here.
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
    }
}
