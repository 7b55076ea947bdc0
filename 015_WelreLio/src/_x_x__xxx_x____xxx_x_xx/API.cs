/*
 * Routes slash-separated text commands to actions. HandleCommand matches the first segment, calls
 * PresentMainWindow for the present command and logs and rejects anything else. String literals
 * are kept encoded and decoded at runtime by DecodeString.
 */
using System;
using Newtonsoft.Json.Linq;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_;
using WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.__xxxxx_x_____x__x_xx;
using WelreLio.Client._x__x__x__x_x_x_x_x;
using WelreLio.Core.DataExchange.Models._xxx_x___xx____xx___;
using WelreLio.Core.M._xxxxxx_xxx__xx__xxxxxx;
using WelreLio.GUI._xx_x___x___x_x___x_;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class API
    {
        private static readonly ILogger Logger = _x____xxxx_xxxx__x___.GetLogger(DecodeString("®jlRe\u007FLB\u001D~$;$\"2\u0014E0\u000BáîàÖóÎÇÐÖÛ", ";ùZkÅÐ\tøw|[è;m"));

        public const string PresentCommand = "Present";

        internal static bool HandleCommand(string command)
        {
            // Only the first segment selects the action. Text without a slash gives one part, so
            // parts[0] is the whole command.
            var parts = command.Split('/');
            switch (parts[0])
            {
                case PresentCommand:
                    PresentMainWindow();
                    return true;

                default:
                    Logger.__xx_xxxxxxxx___xxxxx_xx(
                        _xxx_x_xx____x_xxx_xx___
                            .___xxx_x_____x____x_xxx_(DecodeString("èª\u00A0¼¶\u0097\u0089Î\u0096\u0093ifswD\u0007\\P_&#'=;\\M", "S»Am·ÞòF\rÔõÆÚ\u000C\u0013") + parts[0]), 20);
                    return false;
            }
        }

        internal static void PresentMainWindow()
        {
            // An existing current window is brought forward. Otherwise a new one is created from a
            // null argument and shown.
            if (__x___x_x__xxxx_xx_x___x.Current != null)
            {
                ((WindowFrame)__x___x_x__xxxx_xx_x___x
                    .Current).Present();
            }
            else
            {
                ((WindowFrame)__x___x_x__xxxx_xx_x___x
                    ._xx_x___xx_____x_xxx_x(null)
                    ).Show();
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the first four key characters and wraps at 16 bits as a char.
            // Keys shorter than four characters throw.
            char seed = ((char) (key[0] + key[1] +
                                 key[2] + key[3]));

            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + index*7) % 255. Running the same key over
                // the output restores the input.
                chars[index] =
                    ((char) (chars[index] ^
                             (seed + index * 7) % 255));
            }

            return new string(chars);
        }
    }
}
