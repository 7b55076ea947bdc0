/*
 * Shows a confirmation dialog for the item named in the constructor, with a bold centered header,
 * a description and two checkboxes that must both be ticked before OK is enabled. useAlternateText
 * selects a second set of texts for the title, the header and the description. The title and the
 * header pass itemName to GetText in an argument array. The fixed strings use the 0, false form
 * instead. Strings are decoded with the same XOR scheme as the other dialogs.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Widgets;
using WelreLio.Localizations;
using WelreLio.Ui;

namespace WelreLio.Desktop
{
	public class ExportOptionsDialog : DialogBase
	{
		public ExportOptionsDialog(string itemName, bool useAlternateText)
		{
			this.itemName = itemName;
			this.useAlternateText = useAlternateText;

			BuildUi();

			// Subscribed after BuildUi because the checkbox fields are assigned there.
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
			// Both branches give GetText the same single-element array holding itemName; only the
			// decoded text differs.
			Title = useAlternateText ? Localizer.GetText(Decode("LtwJ@M(ct(`mu`uvgx²ñÄºêÒÔ³®Ï©¼¦¹ÈöååÙÖ·¸±°¬¾", "\u0018J"), new string[] { itemName }) : Localizer.GetText(Decode("=éæâúû\u008DîÔÔÚ²¨\u0096©\u0083\u0080\u009EÙªoyx~", "\tÆð¸:\u0099Fé¶¼ç"), new string[] { itemName });

			Width = 350;

			SetupButtons(Localizer.GetText(Decode("]SY@T,g\u001422\0\u0018\u0016", "\u009Eø5Rh\u0084"), 0, false), new string[] { Localizer.GetText(Decode("\u0082²º¡³\u008DÄ²\u0099ndky", "GXV\u000BÜç"), 0, false) });

			var box = new VBox();
			Content = box;

			var headerLabel = new WelreLio.Widgets.StyledLabel(useAlternateText ? Localizer.GetText(Decode("2ö÷íïºîÖÒÓ¦®¦¼Ú -&.0757", "´\u0082ò\u009FÌªÙÇ%WQ\u0080iåX"), new string[] { itemName }) : Localizer.GetText(Decode(":ìíÿõÆ\u0086ëÓÑ¡¿·\u009B\u0092\u0086\u0087\u009BÒSj`wIII", "È%3]è\u009AyH\u001B"), new string[] { itemName }))
			{ 
				Margin = 10,
				WidthRequest = 330,
				Wrap = WrapMode.Word,
				TextAlignment = Alignment.Center
			};
			// Styling is applied after construction. The header gets size 14, bold weight and the
			// warning color, while the description and checkboxes keep their default look.
			headerLabel.Font = headerLabel.Font.WithSize(14).WithWeight(FontWeight.Bold);
			headerLabel.TextColor = AppColors.WarningColor;

			// The description also follows useAlternateText, but unlike the header it is given no
			// item name.
			var descriptionLabel = new WelreLio.Widgets.StyledLabel(useAlternateText ? Localizer.GetText(Decode("Ë¥èì\u008FÆöÀ¼áØÒ÷ìöÈÌÆ¬²¦²¶­¬«­®ÓÓÕÏÛÂ", "=\u00AD$çþ¹®NîTU\u009E=êò¼"), 0, false) : Localizer.GetText(Decode("O{xLHI\u001Bx&&4,:$\u001F\u0015\u0012ì§ÓøðÃÅÁ×\u00A0¼¦¹³´\u0099\u009D\u0094q|", "tjRÙAÒ1"), 0, false))
			{ 
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = WrapMode.Word
			};

			firstConfirmCheckBox = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(Decode("ÏûøÌÈÉ\u009Bø¦¦´¬º¤\u009F\u0095\u0092m$U}sCYQz.%\u001998\n\u001E\u001E\u001Bõáàø", "\u001BJ»jîê"), 0, false)) { MarginLeft = 20 };
			secondConfirmCheckBox = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(Decode("#\u0007\u0014\u0010ìí¿ÜúÊÈÀÞ\u0080»±¾°Ë¸\u009B\u0093qJqypJXq_\u0014&+93\u0001", "\u007F9û²J\t"), 0, false)) { MarginLeft = 20 };

			box.PackStart(headerLabel);
			box.PackStart(descriptionLabel);
			box.PackStart(firstConfirmCheckBox);
			box.PackStart(secondConfirmCheckBox);

			// Brings OK in line with the checkboxes before any handler is attached.
			UpdateOkButton();
		}

		static string Decode(string text, string key)
		{
			// Unlike the other Decode copies, a key shorter than four chars returns text unchanged
			// instead of throwing when it reads key[3].
			if (key.Length < 4) return text;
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
		string itemName;
		bool useAlternateText;
	}
}
