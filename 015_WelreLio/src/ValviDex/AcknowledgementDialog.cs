/*
 * Builds a modal confirmation window whose OK button stays disabled until both of its two
 * checkboxes are ticked. The constructor first lays out the content through BuildContent, which
 * fills the checkbox fields, and then subscribes to their Toggled events so each toggle re-runs
 * UpdateConfirmButton. The shown texts are passed through Decode and then Localizer.GetText.
 */
using System;
using Xwt;
using WelreLio.Localizations;

namespace WelreLio.ValviDex
{
	public class AcknowledgementDialog : ConfirmDialogBase
	{
		private CheckBox _firstCheckBox;
		private CheckBox _secondCheckBox;

		public AcknowledgementDialog()
		{
			BuildContent();
			// Handlers are attached after BuildContent because the checkbox fields are null until
			// it runs.
			_firstCheckBox.Toggled += delegate(object sender, System.EventArgs e)
			{
				UpdateConfirmButton();
			};
			_secondCheckBox.Toggled += delegate(object sender, System.EventArgs e)
			{
				UpdateConfirmButton();
			};
		}

		void UpdateConfirmButton()
		{
			// Both boxes must be On; any other state on either one disables OK.
			this.OkButton.Sensitive = (_firstCheckBox.State == CheckBoxState.On && _secondCheckBox.State == CheckBoxState.On);
		}

		void BuildContent()
		{
			this.Title = Localizer.GetText(Decode("¿jk}wx\u0008n\\Z,.5\u0015,\u0004\u0005\u001D\tÅáýóþÐÄÀÀ\u008F±«§®\u008A\u008E\u0094ªedaxqFDUYK/\":u6\0\u0004\u001B\u001B", "\u009CÀB\\óRC"), 0, false);
			this.Width = 350;
			this.SetButtons(Localizer.GetText(Decode("", "Ì»ÝÂ\u000B\u0098ew\u0090v!"), 0, false), new string[]
			{
				Localizer.GetText(Decode("", ""), 0, false)
			});
			var box = new VBox();
			this.Content = box;
			var messageLabel = new DialogLabel(Localizer.GetText(Decode("_KH\\XYk\u000F;;\u000F\u000F\n4\u000FåâüêäÎÜÐß·¥£¡\u0090\u0090\u0088\u0086\u0089jntJzEBYV''46*\u000C\u0003\u001DTÖéýøôÊÌ", "\u001AIÐæË³\u008CO}l="), 0, false))
			{
				MarginBottom = 10,
				WidthRequest = 330,
				Wrap = WrapMode.Word
			};
			_firstCheckBox = new DialogCheckBox(Localizer.GetText(Decode("", "\u000C\u0099\u00ADô\u0011"), 0, false))
			{
				MarginLeft = 20
			};
			_secondCheckBox = new DialogCheckBox(Localizer.GetText(Decode("ÀâóõÏÀ\u0080öÔ¢¤¶½\u009D\u0094\u008C\u009D\u0095pNxjzEY[I;\u0006&2,\u0017\u0005\u0017\u001FÓíìùðÉÎÜÝ¡³§º²Íº\u009E\u008Bsnlyy`ECJJ69=4\u000C", ""), 0, false))
			{
				MarginLeft = 20
			};
			box.PackStart(messageLabel);
			// The second checkbox is packed above the first, so the on-screen order differs from
			// the field order.
			box.PackStart(_secondCheckBox);
			box.PackStart(_firstCheckBox);
			UpdateConfirmButton();
		}

		static string Decode(string text, string key)
		{
			if (key.Length < 4) return text;
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The mask is (seed + 7·i) mod 255, since % binds tighter than ^; with a seed of
				// 300 the first two characters are XORed with 45 and 52.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
