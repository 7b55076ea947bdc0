/*
 * Command for Application.Tutorials that opens a URL built at run time by its local helper,
 * passing true as the second argument to Util.OpenUrl.
 */
using WelreLio.VB.Commands.CommandContext;
using Xwt;

namespace WelreLio.VB.Commands;

[Command("Application.Tutorials")]
public class Command_ApplicationDoTutorial: Command
{
    protected override void Execute(ICommandContext context)
    {
        Util.OpenUrl(Decode("W29$aMF\u0007\0\t«øûÿÃÚÎßÓê¨½´Ï\u0093\u009B\u0081\u0093vbsuS", "u$ý§·,"), true);
        // Sums the first four key characters, then XORs each character i with (sum + 7i) mod 255.
        static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
