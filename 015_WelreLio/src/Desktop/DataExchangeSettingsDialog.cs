/*
 * Shows a confirmation dialog whose OK button stays disabled until both checkboxes are ticked. The
 * constructor stores its arguments, builds the layout, then hooks both checkboxes' Toggled events
 * to UpdateOkButton. Every visible string is first run through Decode and then through
 * Localizer.GetText, and the extra note label exists only when showExtraNote is true.
 */
using System;
using WelreLio.Localizations;
using WelreLio.Widgets;
using WelreLio.Ui;
using Xwt;

namespace WelreLio.Desktop
{
	public class DataExchangeSettingsDialog : DialogBase
	{
		public DataExchangeSettingsDialog(string title, bool showExtraNote)
		{
			dialogTitle = title;
			this.showExtraNote = showExtraNote;

			BuildUi();

			// BuildUi must run first because it creates the checkboxes; subscribing earlier would
			// dereference null fields.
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
			// OK is enabled only while both boxes are On; any other state of either box disables
			// it.
			OkButton.Sensitive = firstConfirmCheckBox.State == CheckBoxState.On && secondConfirmCheckBox.State == CheckBoxState.On;
		}

		void BuildUi()
		{
			Title = dialogTitle;
			Width = 350;

			SetupButtons(Localizer.GetText(Decode("SwD@\\]o\t<%4\u0003\u00050\u000BáîàÒéÊÎ\u009FùÌµ¤³µ", "ó\u001AL¼)×Óâ<6\u0007Æ"), 0, false), new string[] { Localizer.GetText(Decode("³\u008Dtsa{2`K_[Z*", "\u00ADËk\r\u009F;"), 0, false) });

			var box = new VBox();
			Content = box;

			var descriptionLabel = new WelreLio.Widgets.StyledLabel(Localizer.GetText(Decode("\u00160\u0001\u000B\u0001\u0012RÂùâñøÈïÆÚ«§\u0097¢·\u0081Â¾\u009Fqzqp{", "Æ\u0098t~i§=Ð6ùÏq\u0015\"(\u0011"), 0, false)){MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};
			// Stays null when showExtraNote is false, and the null check before packing keeps it
			// out of the box.
			WelreLio.Widgets.StyledLabel noteLabel = null;
			if (showExtraNote)
			{
				noteLabel = new WelreLio.Widgets.StyledLabel(Localizer.GetText(Decode("ó×¤\u00A0¼½Ï©\u009C\u0085\u0094bbQh@AAqH-/|\u000B\u0005\n\u0001\u0001\u0019ÔãýôÍÃÀÕÒ¬", "Mv\u0099Z"), 0, false)){MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};
			}

			firstConfirmCheckBox = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(Decode("2\u0014åçýþ\u008EæÝÆÕ¤¤\u0093ª¾\u008F\u0083³\u008Ejn?QWG[Qz\0(3<+\u0015", "±_¿ÌÒ\u009Bµ°ÓÓíîä"), 0, false)){MarginLeft = 20};
			secondConfirmCheckBox = new WelreLio._x_xx_xxxxxxx__xxxx__x__.AppCheckBox(Localizer.GetText(Decode("ùÇÇÛÚñóïÝÇÑÅÎËðÔÆÎÎùÀÁÍÒ«´ÄÑÚß", "\u009Cô\u00A0¼ÆôøÕ\u0086®ª §µþõèëøãùÌ"), 0, false)){MarginLeft = 20};

			box.PackStart(descriptionLabel);
			if (noteLabel != null) box.PackStart(noteLabel);
			box.PackStart(firstConfirmCheckBox);
			box.PackStart(secondConfirmCheckBox);

			// Sets OK's starting state here because the Toggled handlers are attached only after
			// BuildUi returns.
			UpdateOkButton();
		}

		/// <summary>
		/// XORs each char with a mask: the seed is the sum of the first four key chars, cut to 16
		/// bits by the char cast, and index x uses (seed + 7x) % 255. For seed 250, indices 0, 1
		/// and 2 use masks 250, 2 and 9. The mask stays below 255, so only the low byte changes,
		/// and a second call with the same key restores the input.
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
		string dialogTitle;
		bool showExtraNote;
	}
}
