/*
 * Shows a window with a word-wrapped message in a vertical box. When confirmation fires, it reads
 * two integers from the source object, closes the window and passes two localized texts to a
 * static call, the second text filled with those integers. The constructor stores the source
 * before it builds the UI, so the confirm handler always has it. The title and message text both
 * go through DecodeString and then the localization lookup.
 */
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class ___x__x____xxx_xxxx_xx__ : ___xx_____xxxxxx___x_xx
    {
        /// <summary>
        /// Supplies the two integers read in OnConfirm; it is set once, in the constructor.
        /// </summary>
        private _xx_xx___x_xx_x__x__xx _source;

        public ___x__x____xxx_xxxx_xx__(_xx_xx___x_xx_x__x__xx source)
        {
            _source = source;
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            Title = ___x__xx_x___xxx_x__xxx_.GetText(DecodeString("oQX\r%%=,$\"9?ëèüøù\u008BøÚÎ\u00AD\u00AD", ""), 0);
            Width = 600;


            var msg = ___x__xx_x___xxx_x__xxx_.GetText(DecodeString("ÇéðÕÍÝÕÄü\u008A\u0081\u0097³\u0080\u0084\u0080\u0091ÓAi`ySA_BT+%", "!\u0018º\u0092n"), 0);
            var messageLabel = new _x_xx__xxx_x_____x_x_x__(msg) { Wrap = WrapMode.Word };


            var mainContainer = new VBox
            {
            };
            Content = mainContainer;
            mainContainer.PackStart(messageLabel);
            // The lambda is handed to a member that this class does not define, so that member
            // decides when OnConfirm runs.
            ____xx_xxx_xxx_xx_____(() =>
            {
                OnConfirm();
            });

            _x___x___x__x_x_x_x_x();


        }

        private static string DecodeString(string data, string key)
        {
            // Only the first four key characters are summed, and the sum wraps into a 16-bit char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Each character is XORed with (seed + index*7) % 255; for example, seed 100 at
                // index 2 gives 114. The mask stays in 0..254, and running the same call again
                // restores the input.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly ILogger Logger =
    _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(DecodeString("üÇÓÿ¶ª»·Î£\u008B\u0086\u0097pdb7aCJ{S7/\"\u001A\u0010+)\u001D\u001Aîæ÷", "Ùq\u0099Ã\u0013j0A"));

        private void OnConfirm()
        {
            // Both values are read before Close, and the formatted message below uses them after
            // the window has closed.
            _source.______x_xxxxx_xxxxxxxx__(out int firstValue, out int secondValue);
            Close();

            _xx_xxx__x_xx__x__x__x__._xxxxxxxxxx_xx__x_xx___x.__xxx__xxx_x_____xxxxx__(___x__xx_x___xxx_x__xxx_.GetText("zRc[w?4A2.G-VF^Q_XwBFF2>5; rU^k|Hc>bH< 0l)"), ___x__xx_x___xxx_x__xxx_.GetText(DecodeString("óÝ¤\u0089¡¡¹\u0090¨¾µDnoysD\u0004~HZ4, 2\r\u00073\u0018\u0013õàöîÄ", ""), new string[] { firstValue.ToString(DecodeString("\u0091Ö", "3säT\u001B%Æ?sì\u0010±Óâ")), secondValue.ToString(DecodeString("\u0086ÿ", "")) }));
        }
    }
}
