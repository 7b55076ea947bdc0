/*
 * A base command that enables itself when a notes theme source exists and the context allows it.
 * It turns execution into a call to the virtual ExecuteCommand. It also holds shared pieces for
 * subclasses: a per-instance dialog service and static values for a logger, the theme file
 * extension and the dialog filter pattern. The static fields are set in declaration order when the
 * type initializes.
 */
using System.Linq;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    public class NotesThemeCommand : _xx____x__x___x___xx_x_
    {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
        {
            // The command is available when the value CurrentNotesTheme returns is non-null, and
            // either no context is given or the context's member is nonzero. A null context
            // therefore counts as enabled.
            return _xxxx_x_xxxx____x_xx_x_x._x_x__xx_xx__xxxx_x_x__x != null && (null == context || 0u != context.__x_x_xxx____x_xx__xxxx);
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
        {
            // The context is not passed on, so subclasses act only through inherited state.
            ExecuteCommand();
        }

        /// <summary>
        /// This is empty by default, so executing the base class itself does nothing.
        /// </summary>
        public virtual void ExecuteCommand()
        {
        }

        public override bool _x_xx_xxxx_xxx__x_xxxxxx => false;

        public override bool _x__x_x_x__x__xxxxxx__xx =>  false;

        /// <summary>
        /// This reads the same static member as the availability check, so it is non-null whenever
        /// that check passed.
        /// </summary>
        public __x_xx___x__xx___x_xx_x_ CurrentNotesTheme => _xxxx_x_xxxx____x_xx_x_x._x_x__xx_xx__xxxx_x_x__x;

        /// <summary>
        /// The field is filled from a static member each time an instance is created.
        /// </summary>
        protected readonly WelreLio._xx__xx___xxxx_x___x____.GuiEvents dialogService = _x__x_x__x_xxxx________x.__x___xx__xx_________x_;

        /// <summary>
        /// There is one logger for the type, named by a decoded string.
        /// </summary>
        protected static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Log = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(DecodeString("º\u009D\u0099FyspN\tjPO(>>(q%\u0002\u0019\u0016ãçôä°ëÃÇß²\u009C§³°\u0081¨\u009D\u0094liar_EXW", "\u00867-\u0004"));
        /// <summary>
        /// This must stay declared before ThemeFilePattern, because static fields initialize in
        /// order and the pattern reads this value.
        /// </summary>
        public static string ThemeFileExtension = DecodeString("zhVP\\R", ".0½÷AÎ");
        /// <summary>
        /// On GTK the pattern is the bare extension. Elsewhere a decoded two-char prefix is
        /// concatenated in front of it.
        /// </summary>
        public static string ThemeFilePattern = WelreLio.Common.PlatformInfo.IsGtk ? ThemeFileExtension : string.Concat(DecodeString("¦½", ""), ThemeFileExtension);

        /// <summary>
        /// The seed is the sum of four key chars, and char i is XORed with (seed + 7i) % 255.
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
