/*
 * A command, registered by the string id on its attribute, that lets the user pick a file for an
 * item. It is shown only for items of three kinds and enabled only when an extra flag also holds.
 * Running it raises a shared flag while a single-selection open dialog is up, using a different
 * filter on Mac than on other platforms. The chosen path goes to a shared object when one exists,
 * and otherwise to the cast object under the item's Id.
 */
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
	[__x__x________x_x__x__x("Icon.ChooseIconFile")]
	public class __x____xxx____xxxx_x__ : __xx_xxx__xxx_x_xx_x_x {
		/// <summary>
		/// Enabled only when the visibility check passes and the additional static flag is set.
		/// </summary>
		public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context) {
			return ___x__x_x___xxx__xxx_x__(context) && __xx_x_xx_____x_xx_xx_x;
		}
		/// <summary>
		/// Visible when the static flag is set and the item's Kind matches any of three values; the
		/// cast is repeated for each comparison.
		/// </summary>
		public override bool ___x__x_x___xxx__xxx_x__(____x__x_xx_x____xxx___x context) {
			return __xx_xxx__xxx_x_xx_x_x.______xxx__xxxxxx___x___ &&
				(((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_)_x_x_x____xx_xx__x_xx_x).Kind ==
					WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.__x_ ||
				((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_)_x_x_x____xx_xx__x_xx_x).Kind ==
					WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.___x_ ||
				((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_)_x_x_x____xx_xx__x_xx_x).Kind ==
				    WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x_xxxx_x_xx_xx__x____.__xx_);
		}

#pragma warning disable S1172
		protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context) {
#pragma warning restore S1172

			// Raised before the dialog and lowered after it closes, whatever the result; the
			// capture canvas handles a release only while this same flag is set.
			if (__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x != null) {
				__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x.__xx____x_x____x______x = true;
			}

            // The dialog title is looked up through GetText with an unscrambled key.
            var dialog = new OpenFileDialog(
				WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(Unscramble("j\\]/%6v\u0016\u0005\u0002\u001AUÑìüòýÑåÐÕ¯\u008E¦º¸", ""), 0, false));

			FileDialogFilter filter = null;

			// Mac gets its own filter name and four patterns; other platforms get a different set
			// of four.
			if (WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac) {
				filter = new FileDialogFilter(
					Unscramble("\n'0?:\u0015", "§÷#\u0080bÈ×\u0099Õ"),
					new[] {
						Unscramble(@"ÀÚí÷Õ", "Ü§»-\u001C\u001B5¼Ç\u0005\u008Emàº*ox\u0096Új"),
						Unscramble("\u001A\u0007\u001Bâ", @"´ßÕú"),
						Unscramble("ÄÕ¥", "6æé\u00ADP²ü(-¼/º"),
						Unscramble("Y,*", "ÝIæ0lï\u008B")});
            }
			else {
				filter = new FileDialogFilter(
					Unscramble(@"Á", "Bü \u0088Ê\u0098³É\u0012¶Ï-Û|"),
					new[] {
						Unscramble("EX\u0017ôì", @"ñâ£ì"),
						Unscramble("RQìýñü", "|\u0094íy\u00A0ù;n4^Bml\u009E"),
						Unscramble(",#duE", "ãLÍ\u0008«{Qô\u0090¥Êx4E/"),
						Unscramble("¯¢ôóÇ", @"È")});
            }

			dialog.Filters.Add(filter);
			dialog.ActiveFilter = filter;
			dialog.Multiselect = false;

            if (dialog.Run()) {
				var fileName = dialog.FileName;
                
                // When the shared object exists it receives the path; otherwise the path is stored
                // under this item's Id.
                if (__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x != null) {
					__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x._xxx___xxxx_x__x__xx__x(fileName);
				} else {
					((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).___x__xx_xxx_______x___x(_x_x_x____xx_xx__x_xx_x.Id, fileName);
                }
			}

            if (__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x != null) {
				__xx_xx_xxxxx__x_x___x.__x_xxxx__xxxxxx__x_x.__xx____x_x____x______x = false;
			}
		}

		/// <summary>
		/// Same routine as in the capture canvas: each character is XORed with (sum of the key's
		/// first four characters + 7 × index) % 255, so the key needs at least four characters.
		/// </summary>
		static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
