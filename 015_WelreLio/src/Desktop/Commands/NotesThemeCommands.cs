/*
 * NotesThemeCommand is the shared base for theme commands: its override of
 * _x_x_____x_xx_xxx_x_x_x_ only forwards to the virtual RunCommand, which subclasses fill in. Its
 * check method enables a command only when the static
 * ______xxxxx_x_x___xxxxxx.__xx_xx_xxx_x_xx____x__x is non-null and any parameter given has a
 * nonzero value. ThemeManager reads that same static on each access. CopyNotesThemeCommand is the
 * one subclass here.
 */
using WelreLio._x__x_xxxxxx_x__xxxx_._xx__x__x_____xxx_x;
using WelreLio.Core;
using WelreLio.Core.Diagnostics;
using WelreLio.Core._x__x_x____x_x_xx____x.__x___xx_xxx_____x;
using IxlerioUtilities.Desktop;
using WelreLio._x__x_xx___x___xxx__xxx_._x___xxx_____x___x_x;
using Xwt;
using static WelreLio.StringColors.DesktopPage;
using WelreLio._x___x__x_x____xx_x_x_._xx__x__x_____xxx_x.__x___x_;
using WelreLio._x__x_xxxxxx_x__xxxx_;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_;


namespace WelreLio.Desktop.Commands
{
    public class NotesThemeCommand : _x_x_____xx_xxxx__x__xx_
    {
        protected static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(Decode("cV \u000E!;\u0008\u0006A2\u0018÷àæöÐ\u0089íÚÑ®«¿¼¬È£\u009B\u008FfyEpzKHwT/$19:'\r\0\u001F", ""));

        /// <summary>
        /// It must stay declared above ThemeFilePattern: static initializers run in textual order,
        /// and the pattern reads this field while it is being built.
        /// </summary>
        public static string ThemeFileExtension = Decode("×³³·¹¹", ">Ü\u0085\u0019âTýiÅÜ");

        /// <summary>
        /// When the static flag is true the pattern is the bare extension; otherwise a decoded
        /// prefix is put in front of it.
        /// </summary>
        public static string ThemeFilePattern = WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__._xx__xx_x____x___x_xxx__ ? ThemeFileExtension : string.Concat(Decode("\u0090ï", ""), ThemeFileExtension);

        protected readonly WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx Dialogs = _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_;

        /// <summary>
        /// Not cached, so a manager replaced in the static is picked up on the next access.
        /// </summary>
        public _xxx__xxxx______xx_xxxx ThemeManager {
            get {
                return ______xxxxx_x_x___xxxxxx.__xx_xx_xxx_x_xx____x__x;
            }
        }

        public override bool ___xx___x__xx_xx_x__xxx {
            get {
                return false;
            }
        }

        public override bool __xx_x__x_x____x__xx___x {
            get {
                return false;
            }
        }

        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ parameter) {
            // A null parameter counts as allowed, and otherwise its __x__x__xx___xx___xx___ value
            // is cast to int and must not be zero.
            return ______xxxxx_x_x___xxxxxx.__xx_xx_xxx_x_xx____x__x != null && (parameter == null || (int)parameter.__x__x__xx___xx___xx___ != 0);
        }

        protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ parameter) {
            RunCommand();
        }

        /// <summary>
        /// Empty in the base, so a subclass that does not override it runs as a no-op.
        /// </summary>
        public virtual void RunCommand() {
        }

        /// <summary>
        /// Same XOR routine as in the table command classes, duplicated because it is private.
        /// </summary>
        private static string Decode(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }

    /// <summary>
    /// Copies the notes theme.
    /// </summary>
    [___xxxx___xx_x_xx_x__x("NotesTheme.Copy")]
	public class CopyNotesThemeCommand: NotesThemeCommand {
		public override void RunCommand() {
			// Relies on the check method having ensured that ThemeManager is non-null.
			ThemeManager._______x__xxxx_______x();
		}
	}
}
