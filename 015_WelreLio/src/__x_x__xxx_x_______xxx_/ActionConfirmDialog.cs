/*
 * Builds a fixed-width confirmation dialog around a target object. The constructor stores the
 * target and then lays out a word-wrapped message, and a callback handed to a base-class member
 * runs RunAction. RunAction asks the target for two counts, closes the dialog, and reports both
 * counts in a follow-up message. Every visible string first passes through Decrypt and then
 * Translator.GetText.
 */
using WelreLio._x__x__xx_______xxxxx__x;
using _x_xx____x__xx_xxx_xxx_;
using WelreLio;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x___xx___x____x___x_;
using Xwt;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class ActionConfirmDialog : __x__xx_x__xxx_x__xxx
    {
        private _x__xx_______xx____xx_x target;

        // Some constructors
        public ActionConfirmDialog(
            _x__xx_______xx____xx_x actionTarget)
        {
            // The target is assigned before InitializeComponents because the callback registered
            // there reads it once RunAction runs.
            target = actionTarget;
            InitializeComponents();
        }

        // Some methods
        private void InitializeComponents()
        {
            Title = Translator.GetText(Decrypt("", ""), 0, false);
            Width = 600;
            var messageLabel = new _x_xx___xxx___xx__xx_x(Translator.GetText(Decrypt("", "ç\u009C\nÊÅ\u0006\u000C\u001Bù;'ãÏ1¼\u0007\r"), 0, false))
            {
                Wrap = WrapMode.Word
            };
            var contentBox = new VBox();
            Content = contentBox;
            contentBox.PackStart(messageLabel);
            _x_xx_xx__x_x_____xx_(() =>
            {
                RunAction();
            });
            ____xxxxx____x_xxxx_x_x();
        }

        private void RunAction()
        {
            int firstCount, secondCount;

            target.___x__xx_x___x__x_x__xx_(out firstCount, out secondCount);

            Close();

            // The two counts reach this message only as strings, each formatted with its own
            // format argument.
            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_._xxx_x_xxxxx_x_xxxx_xx__(Translator.GetText(Decrypt("", "-\"Js\u007F©Ìw¸\u000Cû"), 0, false),
                Translator.GetText(Decrypt("ú¦\u00AD\u009E¸ª\u0080\u009F±µOMyvrJK\u001Du1-=7)\r\u0004\u001C:ïêþùù×Ï", "/ýö\u0097\u008D"), firstCount.ToString(Decrypt("Ë¼", "")), secondCount.ToString(Decrypt("Ç\u00A0", ""))));
        }

        private static string Decrypt(string text, string key)
        {
            // The key needs at least four chars or indexing throws. Their sum, wrapped to a char,
            // is the seed; a sum of 400 gives masks 145 at i=0 and 152 at i=1, because % binds
            // before ^.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
        private static readonly ILogger Logger = _x___xxxx_x_____xxx.GetLogger(Decrypt("", "ª®AqÏ7\u0099¾\u0084"));
    }
}
