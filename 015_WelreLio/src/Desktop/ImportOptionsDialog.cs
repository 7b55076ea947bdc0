/*
 * Shows a fixed confirmation dialog with one description and two checkboxes. OK becomes sensitive
 * only while both are On. The constructor builds the layout, then wires both Toggled events to
 * UpdateOkButton. Every label is decoded and then localized.
 */
using System;
using WelreLio.Widgets;
using WelreLio.Localizations;
using WelreLio.Ui;
using Xwt;

namespace WelreLio.Desktop
{
	public class ImportOptionsDialog : DialogBase
	{
		public ImportOptionsDialog()
		{
			BuildUi();

			// The handlers come after BuildUi, since that is where the checkboxes are created.
			firstConfirmCheckBox.Toggled += (object sender, System.EventArgs e) =>
			{
				UpdateOkButton();
			};
			secondConfirmCheckBox.Toggled += (object sender, System.EventArgs e) =>
			{
				UpdateOkButton();
			};
		}

		void UpdateOkButton()
		{
			OkButton.Sensitive = firstConfirmCheckBox.State == CheckBoxState.On && secondConfirmCheckBox.State == CheckBoxState.On;
		}

		void BuildUi()
		{
			// The title is set inside BuildUi, and this dialog takes no constructor arguments to
			// vary it.
			Title = Localizer.GetText(Decode("@bsuO@\0vT\"$6=\u001D\u0014\u000C\u001D\u0015ñÍùåûÆØÜÈ¸\u0087¹³¯\u0096\u0082\u0096\u009CSmlypIN\\]!3':2M>\u0018\u000C\u0013ã", "ç&Ç.\u000CN\u001FÇ<Ô\u0014òÒì"), 0, false);
			Width = 350;

			SetupButtons(Localizer.GetText(Decode("pU]Bpv¦_¦¯qû¬Ôë¢õ¢ÉØìÒîÙðÔö¸¼ÁùÅÿ¸»¾ûøú¾Ôõ¯¿ûÔêì×ô×õå", "U¼v\u0008E<=\u0091\r°K\nã"), 0, false), new string[] { Localizer.GetText(Decode("FAE)5K?,**Ïòðøôí\u00AD¡¥ÿÿý×¶³Ý", "\u0004àcß0£Å»Ñ"), 0, false) });

			var box = new VBox();
			Content = box;

			var descriptionLabel = new WelreLio.Widgets.StyledLabel(Localizer.GetText(Decode("\u0003'40\u000C\r_;\u0017çãóþàÛÑÞÐ¶\u0088º¨\u0084\u008B\u009B\u0099\u008F|Ce\u007FSZFRX\u0016.16\r\n\u000B\u001B\u0018âþø÷ñ\u0088úÕÉ¬\u00A0¾°", "646¦µ%\u001F\u0004v\u000B"), 0, false)){ MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};

			firstConfirmCheckBox = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(Decode("~yUr|ûÏØðó«Ò¶ÑÖÐ¿á×Éè##&''&+", "¹»M~\u000B\u001F"), 0, false)){ MarginLeft = 20};
			secondConfirmCheckBox = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(Decode(" #*#áàëîÇåê¢¯åÚïËÐËÍÒÛ×ÓÐÜÅ", "·\u001E<@¼Cyø·"), 0, false)){ MarginLeft = 20};

			box.PackStart(descriptionLabel);
			// The second checkbox is packed above the first. UpdateOkButton does not depend on
			// this order, because it requires both.
			box.PackStart(secondConfirmCheckBox);
			box.PackStart(firstConfirmCheckBox);

			// Gives OK its starting state before any toggle handler exists.
			UpdateOkButton();
		}

		/// <summary>
		/// Needs a key of at least four chars, because key[0] through key[3] are read without a
		/// length check.
		/// </summary>
		static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1]
				+ key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int x = 0; x < chars.Length; x++)
				chars[x] = (char)(chars[x] ^
					((seed + (x * 7)) % 0xFF));
			return new string(chars);
		}

		CheckBox firstConfirmCheckBox;
		CheckBox secondConfirmCheckBox;
	}
}
