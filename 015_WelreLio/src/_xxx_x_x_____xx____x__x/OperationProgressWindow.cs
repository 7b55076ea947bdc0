/*
 * Defines a window that runs an operation on the __xxxx_x_xx_xx_xx___xxx source it was given,
 * closes itself and hands the two resulting counts to __x_xxxxx___xx__xxx__x__ as formatted
 * strings. The constructor stores the source before BuildContent runs. BuildContent sets the title
 * and a word-wrapped label, registers RunOperation through __x__xx___x___xx_____xxx and then calls
 * __x_xx___xx______x__xxx. All texts come from DecodeString and the garvabex lookup.
 */
using Xwt;
using WelreLio._xxxx_xx_x_xxx_______xx_x__x;
using WelreLio.___xx__xxx____xx_xxx___;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class OperationProgressWindow : _xxxx_xx_x____x_x_xx__xx
    {
		private WelreLio.___xx__xxx____xx_xxx___.__xxxx_x_xx_xx_xx___xxx operationSource;

    	public OperationProgressWindow(WelreLio.___xx__xxx____xx_xxx___.__xxxx_x_xx_xx_xx___xxx source){
    		// This must be set before BuildContent, because the callback registered there reads
    		// it.
    		operationSource = source;
    		BuildContent();
    	}

        void BuildContent(){
            Title = WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "ëa%S\u001Bâî"), 0, false);
			Width = 600;
            Xwt.Label messageLabel = new __x__x______x_xxxx_(WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "¬Ïxã&"), 0, false));
            messageLabel.Wrap = Xwt.WrapMode.Word;

            var layout = new Xwt.VBox();
            Content = layout;
            layout.PackStart(messageLabel);

			__x__xx___x___xx_____xxx(()=>{
                RunOperation();
			});

            __x_xx___xx______x__xxx();
        }
        void RunOperation(){
            int firstCount, secondCount;
            operationSource._____x_x___xx_x_xxxxxx_(out firstCount, out secondCount);
            // The window is closed before the counts are passed on, so the following call happens
            // after it is closed.
            Close();
			__x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_xxxxx___xx__xxx__x__(
                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ðÜÛ\u0088¢\u00A0¾\u0091«¿ººolxtE\u0007d^J))", "úøóÉCº\u0019\n_"), 0, false),
                WelreLio.garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("?áèÝõÕÍÜôò\u0089\u008F»¸\u008C\u0088\u0089Û³tn`xTNA[\u007F,'!4:\u0012\u0008", "ä>\u0091É;×\u0082ÁnZ"), new string[] { firstCount.ToString(DecodeString("\u009Aë", "\u000Fä$¼")), secondCount.ToString(DecodeString("°6", ".Ç£eÅÐ½ö")) }));
        }

        static string DecodeString(string encoded, string key)
        {
            // This uses the same XOR scheme as the panel's copy, but the mask is taken directly as
            // (seed + i * 7) % 255. Only the first four key chars count, and a key shorter than
            // four chars throws.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger Log =
       WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(DecodeString("", "Ì<\u0013ýAÈó"));
    }
}
