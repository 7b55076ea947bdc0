/*
 * Table theme commands built on TableThemeCommand, whose execute override forwards to RunCommand
 * and whose ThemeManager reads the static ______xxxxx_x_x___xxxxxx.___xx_xx_xxx___xxxxx_x. Copy,
 * paste and clear each make one manager call. Import reads a file chosen in an open dialog and
 * hands its text to the manager. Export writes the manager's text to a file chosen in a save
 * dialog. File errors are caught in both and logged, and import also shows an error dialog.
 */
using System;
using WelreLio._x__x_xxxxxx_x__xxxx_._x_x___xxxxxx_xxxx_xx;
using WelreLio.Core;
using WelreLio.Core.Diagnostics;
using IxlerioUtilities.Desktop;
using WelreLio._x__x_xx___x___xxx__xxx_._x___xxx_____x___x_x;
using WelreLio.StringColors;
using WelreLio._xx__xx_xx______x_x_x__;
using WelreLio.Core._x__x_x____x_x_xx____x.__x___xx_xxx_____x;
using System.IO;
using Xwt;
using WelreLio._x___x__x_x____xx_x_x_._xx__x__x_____xxx_x;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_;

namespace WelreLio.Desktop.Commands {
	public class TableThemeCommand : _x_x_____xx_xxxx__x__xx_ {

		protected static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Log = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger (Decode ("", ".í\u0010®\u008CP"));

		/// <summary>
		/// It is initialized before ThemeFilePattern because of textual order, which the pattern
		/// depends on.
		/// </summary>
		public static string ThemeFileExtension = Decode ("ÿáíÙËË", "·a\u0089èr");

		public static string ThemeFilePattern = WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__._xx__xx_x____x___x_xxx__ ? ThemeFileExtension : string.Concat (Decode ("+&", ""), ThemeFileExtension);

		protected readonly WelreLio._x__x__xx_______xxxxx__x.__x_x___xxxxxx_xxxx_xx Dialogs = _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_;

		public ___xxxxx_x_x_x____xx_x ThemeManager {
			get {
				return ______xxxxx_x_x___xxxxxx.___xx_xx_xxx___xxxxx_x;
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
			// A non-null parameter must have a nonzero __x__x__xx___xx___xx___ value when cast to
			// int.
			return ______xxxxx_x_x___xxxxxx.___xx_xx_xxx___xxxxx_x != null && (parameter == null || (int)parameter.__x__x__xx___xx___xx___ != 0);
		}

		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ parameter) {
			// All work lives in RunCommand overrides, and the base version does nothing.
			RunCommand ();
		}

		public virtual void RunCommand () {
		}

		/// <summary>
		/// Same XOR routine as the other command classes, kept private in each class.
		/// </summary>
		private static string Decode (string text, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("TableTheme.Copy")]
	public class CopyTableThemeCommand : TableThemeCommand {

		public override void RunCommand() {
			ThemeManager._xxxx_x_xx_xx_xxx_xx__x_ ();
		}
	}

	[___xxxx___xx_x_xx_x__x ("TableTheme.Paste")]
	public class PasteTableThemeCommand : TableThemeCommand {

		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ parameter) {
			// Replaces the base check completely: the parameter is not examined, and ?. makes a
			// null manager give false instead of throwing.
			return ThemeManager?.___x_xxx___x____xx__xx_ () != null;
		}

		public override void RunCommand() {
			ThemeManager._x_xxxxxx_x__xx_xx_xxxx_ ();
		}
	}

	[___xxxx___xx_x_xx_x__x ("TableTheme.Import")]
	public class ImportTableThemeCommand : TableThemeCommand {

		public override void RunCommand() {
			// The dialog opens on the user's desktop folder.
			var fd = new Xwt.OpenFileDialog (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode ("\u00A0\u0082\u0093\u0095no!B|FGWm(\"#0r*\u0007\u0001\u0017\ròÙõùÎÌãÃÇ©©\u0095³\u008D\u008D", "¼êÓiÏ¯\u0018 \u0092$"), 0, false)) {
				CurrentFolder = Environment.GetFolderPath (Environment.SpecialFolder.Desktop),
			};
			fd.Filters.Add (new FileDialogFilter (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode ("Ó÷ÄÀÜÝï\u009C®´±\u0081¿\u009A\u009Clm!B|FGWj4>\"0\u001A\n\u0006\u0014<\u001AõîæòÒÝÙØÐ", "~Ø\u0003=ÙÞx\u009B¢Jí\u00995ü"), 0, false), ThemeFilePattern));
			// Only one filter is added, so index 0 is that filter.
			fd.ActiveFilter = fd.Filters [0];
			fd.Multiselect = false;

			// Nothing happens when Run returns false.
			if (fd.Run ()) {
				string fileName = fd.FileName;
				// A null here after the try means the read failed, which skips the handoff below.
				string theme = null;
				try {
					theme = File.ReadAllText(fileName);
				} catch (Exception e) {
					// The error message is formatted with the chosen file name as its one
					// argument, and the exception text then goes to the log.
					Dialogs._xxx_x_xxxxx_x_xxxx_xx__ (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode ("\u009A\u008C\u008D\u009F\u0095e'Dv|IIgR$%*x\u0014\t\u001B\u001D\u000Bô×üúþÏÏÜ", "\u0090H¸MJ\u00081¿l"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Strings.DesktopPage.IMPORT_THEME_ERROR_MESSAGE, 1, new[] { fileName }));
					Log._xx_x___xx_xxxx_xx_x__x (WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__ (Decode ("", "{\u009C¿ià") + fileName + Decode ("", "Î\u0087\"-Í\u0014é\u00AD¢Päô") + $"{e}"));
				}
				if (theme != null) {
					// Reads the static directly; it is the same value that ThemeManager returns.
					______xxxxx_x_x___xxxxxx.___xx_xx_xxx___xxxxx_x._x_xx_x__xxx_xxxxx__ (theme);
				}
			}
		}

		private static string Decode (string text, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("TableTheme.Export")]
	public class ExportTableThemeCommand : TableThemeCommand {

		public override void RunCommand() {
			var fd = new Xwt.SaveFileDialog (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Strings.DesktopPage.EXPORT_TABLE_THEME_FILENAME, 0, false)) {
				CurrentFolder = Environment.GetFolderPath (Environment.SpecialFolder.Desktop),
			};
			fd.Filters.Add (new FileDialogFilter (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Strings.DesktopPage.ALL_THEME_FILE_FILTER, 0, false), ThemeFilePattern));
			fd.ActiveFilter = fd.Filters [0];
			fd.Multiselect = false;
			// The default name is a decoded prefix, then the current local time in a decoded
			// format, then "." and the extension.
			fd.InitialFileName = Decode ("?\u0007\u0003íí¢", "`\"4µ\u00ADök7[¼\u001BÛy¸") + DateTime.Now.ToString(Decode ("¼µª£Ì¥¢Û\u0099a", "YX2á\u0002È!\u0019f0©")) + "." + ThemeFileExtension;

			if (fd.Run ()) {
				string fileName = fd.FileName;
				// This call is outside the try, so only failures of WriteAllText are caught.
				string theme = ThemeManager._x__x___x_x_____xx_x__ ();
				try {
					File.WriteAllText (fileName, theme);
				} catch (Exception e) {
					// Unlike import, a failed write is only logged, and no dialog is shown.
					Log._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__ (Strings.DesktopPage.EXPORT_THEME_ERROR_MESSAGE + $"{e}"));
				}
			}
		}

		private static string Decode (string text, string key) {
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}

	[___xxxx___xx_x_xx_x__x ("TableTheme.ClearAttributes")]
	public class ClearTableThemeAttributesCommand : TableThemeCommand {

		public override void RunCommand() {
			// Inherits the base check, so it needs a non-null manager and an allowed parameter.
			ThemeManager._xx___xx___x_x_xx___xxxx ();
		}
	}
}
