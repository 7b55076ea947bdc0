/*
 * Lets the user pick a single file in a dialog and passes its path on: to a shared static object
 * when one exists, otherwise stored against the current element's Id. The command is visible only
 * when a static flag is set and the current element's Kind is one of three values, and enabling
 * also needs a second flag. The shared object's flag stays true while the dialog is open, and the
 * capture canvas ignores button releases while that object exists with the flag false.
 */
using Xwt;
using WelreLio.__x__x_____x_x_x__x__;
using WelreLio._x__x__xx_______xxxxx__x;

namespace WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_
{
	[___xxxx___xx_x_xx_x__x("Icon.ChooseIconFile")]
	public class ChooseIconFileCommand : _x_x_____xx_xxxx__x__xx_
	{
		/// <summary>
		/// Enabled only when the command is also visible, so the Kind test in the visibility method
		/// applies here too.
		/// </summary>
		public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context)
		{
			return ____x_____x_xxx__xxx_xx(context) && _x_x_____xx_xxxx__x__xx_.__x_x_x___x_x___x_x__xx_;
		}

		public override bool ____x_____x_xxx__xxx_xx (_x____x____xx_x_xx_x_x_ context)
		{
			return _x_x_____xx_xxxx__x__xx_._xxx_xxxxxx__x_xxx_x___x && (((_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__).Kind == _x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.__xxx___xx__xx_xx__x___xxx_ || ((_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__).Kind == _x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.___xxx_x___xx_xx_x_x_xx_ || ((_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_)_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__).Kind == _x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.__x_x______x__xxxx_xxx__);
		}

		/// <summary>
		/// The flag is raised before the dialog and lowered after it whatever the dialog returns,
		/// so it is true only while the dialog is open.
		/// </summary>
		protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context)
		{
			if (____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx != null) {
				____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx.________xx___xxxxxxx___x = true;
			}
			OpenFileDialog dialog = new Xwt.OpenFileDialog(Translator.GetText(DecodeString("&\0\u0011\u001B\u0011â¢ÚùÎÆ\u0081åØ¨®±\u00AD©\u0084\u0081\u009Bºmgw", "ã»^dh¼ë\u000F"), 0, false));
			FileDialogFilter filter;
			// Mac and other platforms get different filter names, with four patterns each; the
			// filter is both added and made active so it is preselected.
			if (global::WelreLio.Common.PlatformInfo.IsMac) {
				filter = new FileDialogFilter(DecodeString("æÛÜ£®¡", "WRS²µ¸\u0086ðéBm¦¬s"), new string[] {
					DecodeString("@A_", "ÚL]¥qöíî$O\u0006éÕ"),
					DecodeString("ZG[\"", "\u001E2\u009CC#Ò"),
					DecodeString("^[[", ""),
					DecodeString("ÂÅÕ", "\u0017½$¬")
				});
			}
			else {
				filter = new FileDialogFilter(DecodeString("ÍæóþÅÔ", "ó;\u008DÇê\u008Ar\u000CëªS"), new string[] {
					DecodeString("\u001E\u0015(97", "KÅ4î\u0003\u0007\r"),
					DecodeString("\u009C\u0093®»·¾", "üb[û8û\u00A0¼ÁZWKR"),
					DecodeString("\u0092\u0091¶£³", ""),
					DecodeString("':|KO", "Bæto}\u0098ag3")
				});
			}
			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;
			dialog.Multiselect = false;
			if (dialog.Run()) {
				string name = dialog.FileName;
				if (____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx != null) {
					____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx._x_x____x_x_xx__x___xxx (name);
				}
				else {
					_x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_.__xx_______x__x___xxx_xx (_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__.Id, name);
				}
			}
			if (____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx != null) {
				____x_xx_xx__xxx___xx__x.___x_xx_xxxxxxx_xxx_xxx.________xx___xxxxxxx___x = false;
			}
		}

		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
		/// four characters; % binds tighter than ^. With seed 300, index 0 uses 45 and index 1 uses
		/// 52. Applying it twice with the same key gives back the input.
		/// </summary>
		static string DecodeString (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray ();
			for (int i = 0; i < chars.Length; i ++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
	}
}
