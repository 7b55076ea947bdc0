/*
 * Takes a command string whose first slash-separated segment is the verb: "Present" brings up the
 * main window, and any other verb is logged and reported back as unhandled. ShowMainWindow calls
 * Present on the static instance if one exists, otherwise it creates one and shows it.
 */
namespace WelreLio._xxxxxx_x_x_____x______
{
    using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

    public class AppCommandHandler
    {
        public const string PresentCommand = "Present";

        internal static bool TryExecute(string command)
        {
            var args = command.Split('/');
            if (args.Length > 0)
            {
                // An empty command splits into one empty segment, so it reaches the logging branch
                // rather than the final else.
                var verb = args[0];
                // The comparison is case-sensitive, and segments after the verb are ignored.
                if (verb == PresentCommand)
                {
                    ShowMainWindow();
                    return true;
                }
                else
                {
                    Log._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Decode(")íáÿ÷èÈ\u008D×Ô¯¤±¹ºÅ\u009E\u0096\u0099g`frz\u001F\u000C", "\nú_\u0018Ý«") + verb, System.Array.Empty<object>()), 20);
                    return false;
                }
            }
            else return false;
        }

        private static readonly ILogger Log = __x__x____x_x__x__x_xx_x.GetLogger(Decode("", "ýï\u001D:\u000CXD@\u0004\u00A0&"));
        private static string Decode(string text, string seed)
        {
            // Seed must have at least four characters; the key is their char-code sum.
            var key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % binds before ^, so each character is XORed with (key + 7·i) mod 255, a
                // mask that shifts with position.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }

        internal static void ShowMainWindow()
        {
            if (_x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx is not null)
                _x_xxx_xxx___xx___xxxxx_._______x_x_x_xx__xx__xxx.Present();
            else
                _x_xxx_xxx___xx___xxxxx_._xx_x_x___x___xxx_xx__xx().Show();
        }
    }
}
