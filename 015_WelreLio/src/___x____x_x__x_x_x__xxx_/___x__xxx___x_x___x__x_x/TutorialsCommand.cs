/*
 * Registers an application command that opens a fixed URL, built by `DecodeString`, through
 * `LaunchUrl` with a `true` flag. It has no enablement override.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [WelreLio.Action("Application.Tutorials")]
    public class TutorialsCommand: WelreLio.Desktop.Actions.BrainAction
    {
        protected override void Execute(WelreLio.ActionContext parameter)
        {
            // The address is built each time the command runs rather than stored in a field.
            WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.LaunchUrl(DecodeString("=(\u0017\u001AKWPñúãµÖÁÕÕÌ¤¥½ô\u0082\u0087\u0082Ù\u0089px|hHICE", ""), true);
        }

        /// <summary>
        /// Same XOR routine as the other commands; the mask for index `i` is `(seed + 7*i) % 255`.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
