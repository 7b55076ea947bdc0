/*
 * Button that shows one of three images according to its State and belongs to a
 * SelectorButtonGroup. The images are loaded once in the constructor, and the State setter swaps
 * them into Icon. A click calls Select, so after a click exactly this button of the group is
 * selected.
 */
using Xwt.Drawing;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class SelectorButton : ___xxxx_xx_x__xx_xxx_x_x {
		SelectorButtonState state;
		Image selectedImage;
		Image normalImage;
		Image alternateImage;
		readonly SelectorButtonGroup group;

		public WelreLio.___xx__x___x__xxx__xxx.SelectorButtonState State {
			get {
				return state;
			}
			set {
				state = value;
				// A value matching none of these cases is stored but leaves Icon unchanged.
				switch (value) {
				case SelectorButtonState.____x_x_____xxx_xxx_x_xx:
					Icon = selectedImage;
					break;

				case SelectorButtonState.___x__x__x_xx_xx_xx:
					Icon = normalImage;
					break;

				case SelectorButtonState.__xxx_x_x_x__xx_____xxx_:
					Icon = alternateImage;
					break;
				}
			}
		}


		public SelectorButton(SelectorButtonGroup owner) : base(Unscramble("\u00ADimMd|ME\u001C}%4%!3\u0013D8\u0015\u001EáèçµàÜÄÃÑ«¿ý\u008E²º\u008E\u0092\u0094j!||G\u0006_XZ", "eÅ\u001A´G«·´û\u009Dé¬"), Xwt.ButtonStyle.AlwaysBorderless) {
			selectedImage = ___x_xx_xx_x__xx______xx.GetImage(Unscramble("", "'í\u009B¼éõ^\u008DVú"), true);
			normalImage = ___x_xx_xx_x__xx______xx.GetImage(Unscramble("\u0017\"4\u001A-\u0007\u0004\u001AUÆìãüêÊÜ\u009Dó¬©¨³®Ê©\u0087\u008Dugae3px`X$.!x3\u0005\u000C_\u0008\u0011á", "°\\\u0089¬Hi"), true);
			alternateImage = ___x_xx_xx_x__xx______xx.GetImage(Unscramble("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005pL43!;/M>\"*\u001Eâäû¶ÏÀÔ\u0099Î««", ""), true);
			group = owner;
			Clicked += (sender, args) => {
				Select();
			};
		}

		/// <summary>
		/// Returns text unchanged when key has fewer than four chars. Otherwise each char i is
		/// XORed with (seed + 7*i) % 255, because % binds tighter than ^; seed is the sum of the
		/// first four key chars, truncated to a char. Running it twice with the same key restores
		/// the input.
		/// </summary>
		static string Unscramble(string text, string key) {
			if (key.Length < 4) return text;
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public void Select() {
			State = SelectorButtonState.____x_x_____xxx_xxx_x_xx;
			// Every other member, including one in the alternate state, is reset to normal.
			foreach (SelectorButton button in group.Buttons) {
				if (button != this) {
					button.State = SelectorButtonState.___x__x__x_xx_xx_xx;
				}
			}
		}
	}
}
