/*
 * Shows an information dialog saying a mountclude at a given location cannot be deleted, with a
 * checkbox that writes its state straight into user preferences. The constructor stores the
 * location, builds the controls, then wires the checkbox; every visible string is decoded with
 * Unscramble before the localization lookup.
 */
using WelreLio.CommonUI.Controls;
using Xwt;

namespace WelreLio.CommonUI
{
	public class CannotDeleteMountcludeDialog : InfoDialog
	{
		private CheckBox dontShowAgainCheckBox;
		private string location;

		public CannotDeleteMountcludeDialog(string mountcludeLocation)
		{
			// Set before BuildGui, which formats the location into the message label.
			location = mountcludeLocation;

			BuildGui();

            // Attached only after BuildGui, because the checkbox field is null until BuildGui
            // creates it.
            dontShowAgainCheckBox.Toggled += (sender, args) =>
												{
													// Any state other than On, including Mixed, stores
													// false.
													UserPreferences.Current.DontShowCannotDeleteMountcludeAgain = dontShowAgainCheckBox.State == CheckBoxState.On;
												};
		}

		void BuildGui()
		{
			Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("öÐ¡«¡²ò´\u0083\u009F\u009Cop}FyBXRPz4?;)L<\u001E\u0016\u001CééÇõ÷ÍÝßÛ½\u0098·¸\u0092\u0084\u0086¼\u0092`nj", "¤+f|"), 0, false);
			Width = 350;
			SetDescription(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("SpYxfvzo~\u0005ÑÚÈ¹±ã°\u009B\u0097\u0080s\u0081\u0082\u0086y^¦ÅÎØµ¸¯«gsw'7Ú×Ý×\u00809Fc6üìÔÉëòóî¹zNanw8\u000B¡¼¸Ñ¹«¢¶ÀËb", "w×¸ÏVÚµ°\u0089è\u0085"), 0, false));
			var box = new Xwt.VBox();
			Content = box;
			Label message = new ThemedLabel(
				string.Format(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0088º»\u008D\u0087\u0088ØªlbwuV[|S\\6(:\u001C\u0012\u0015\u0001\u0007RÖäðúóÃùÛí§»¹±§¶\u0089\u0092\u0088aaYyz@T", "Ú\u0015Ýþ®¢²"), 1, false),
				location)
			){MarginBottom = 10, WidthRequest = 400, Wrap = WrapMode.Word};

			dontShowAgainCheckBox = new ThemedCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¯¡×\u0011Ú)×ñÀù\u000FáT©\u0090¸äïñ\u008CÝKµß·ûª±oËäµØ¶\u0093¥c®E®¸È¿Â¼Â¹Ù»×æß7²Ó×Ðª\u008C¤°¨Ø°ãȽÎ1", "mûô\u001BGÉ6Èh\u0007:iò\n"), 0, false)){MarginLeft = 20};

			box.PackStart(message);
            box.PackStart(dontShowAgainCheckBox);
		}

		/// <summary>
		/// XORs each char with (seed + index * 7) % 255, where seed is the sum of the first four
		/// key chars; the modulo binds before the XOR. For a key summing to 300, index 0 uses 45
		/// and index 1 uses 52. A key shorter than four chars throws IndexOutOfRangeException.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
				chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
			return new string(chars);
		}
	}
}
