/*
 * A base for table theme commands. It is available when Workspace.Tables is set and the context
 * allows it, and execution becomes a call to the virtual ExecuteCommand. It provides what the
 * import and export subclasses need: a logger, the theme file extension and filter pattern, a
 * message service, and CurrentTableTheme, which returns the workspace's table styles controller.
 * The static fields initialize in declaration order.
 */
using System.Linq;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    public class TableThemeCommand : _xx____x__x___x___xx_x_
    {
        /// <summary>
        /// There is a single logger for the type, named by a decoded string.
        /// </summary>
        protected static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("", "|w¦.;\u00989"));
        /// <summary>
        /// The extension is declared before the pattern on purpose, since the pattern's initializer
        /// reads it and static fields initialize top to bottom.
        /// </summary>
        public static string ThemeFileExtension = DecodeString("ûåéÝÇ×", "R25Õô<*º");
        /// <summary>
        /// GTK filters use the bare extension. Other platforms get a decoded two-char prefix in
        /// front.
        /// </summary>
        public static string ThemeFilePattern = WelreLio.Common.PlatformInfo.IsGtk ? ThemeFileExtension : string.Concat(DecodeString("\u009B\u0096", "\u009A\u0089c*XìU="), ThemeFileExtension);
        /// <summary>
        /// The instance field is captured from MessageService.Default when the command is
        /// constructed.
        /// </summary>
        protected readonly WelreLio.Desktop.IMessageService dialogService = WelreLio.Desktop.MessageService.Default;

        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
        {
            // A null context counts as available. A non-null context needs a nonzero Source, and
            // Workspace.Tables must always be non-null.
            return WelreLio.Desktop.Workspace.Tables != null && (null ==
                context ||
                0u != context.Source);
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
        {
            // The context is dropped, so subclasses work only from CurrentTableTheme and the
            // static members.
            ExecuteCommand();
        }

        /// <summary>
        /// This does nothing unless overridden.
        /// </summary>
        public virtual void ExecuteCommand()
        {}

        public override bool _x_xx_xxxx_xxx__x_xxxxxx => false;

        public override bool _x__x_x_x__x__xxxxxx__xx =>  false;

        /// <summary>
        /// This is the same Workspace.Tables value that the availability check tests for null.
        /// </summary>
        public WelreLio.Desktop.TableStylesController CurrentTableTheme => WelreLio.Desktop.Workspace.Tables;

        /// <summary>
        /// The seed is the four leading key chars summed and cut to 16 bits. The XOR mask for index
        /// i is (seed + 7i) % 255, which is always between 0 and 254.
        /// </summary>
        private static string DecodeString(string cipherText, string key)
        {
            char value = (char) (key[0] + key[1] +
                                 key[2] + key[3]);
            char[] cipherChars = cipherText.ToCharArray();
            for (int index = 0; index < cipherChars.Length; index++)
            {
                cipherChars[index] = (char) (cipherChars[index] ^ ((value + index * 7) % 255));
            }

            return new string(cipherChars);
        }
    }
}
