/*
 * Runs the Application.Tutorials command by opening a location built at run time with the local
 * Decode helper, passing assumeIsChildLaunch: true to ShellUtils.Open.
 */
namespace WelreLio.Desktop.Commands {
    [CommandId("Application.Tutorials")]
    public class TutorialsCommand : AppCommand {
        protected override void OnExecute(CommandContext context) {
            ShellUtils.Open(Decode("ÎÙÀËøæÿ\u00A0©\u0092Â\u0087\u0092gkbvwK\u0002PU,g;#)\u000B\u0019\u001B\u0018ìô", "iÉÑ¡A=\u001Fþ"), assumeIsChildLaunch: true);
        }
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                // Each char is XORed with (seed + 7i) mod 255, so the mask stays below 255; for
                // example, seed 300 gives a mask of 45 at i = 0 and 52 at i = 1.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
