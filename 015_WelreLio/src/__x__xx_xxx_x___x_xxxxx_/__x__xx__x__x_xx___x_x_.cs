/*
 * Asks a yes-or-no style question about the given text and offers a "don't show again" checkbox.
 * The title, button label and message come from localized text, with the constructor's text passed
 * in as an argument. When the dialog closes through the base's Label case with the box ticked, the
 * dialog's id is added to a shared collection of hidden ids.
 */
using System;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
	/// <summary>
	/// Dialog question !!! text - are you sure ...
	/// </summary>
	public class __x__xx__x__x_xx___x_x_ : __xxxxxxx___x_x_x____xxx
	{
		private CheckBox _dontShowAgainCheckBox;
		private Guid _id;
		private string _text;

		public __x__xx__x__x_xx___x_x_(Guid id, string text)
		{
			_id = id;
			_text = text;
			BuildUi();
		}

		protected override void OnClosed()
		{
			base.OnClosed();

			// The id is recorded only when both conditions hold; closing any other way, or leaving
			// the box unticked, stores nothing.
			if (_xx___xx_x_xxx_xx__xx_xx == __x__xxx_x__xx__x__xx_xx.Label && _dontShowAgainCheckBox.State == CheckBoxState.On)
			{
				var hiddenIds = _xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._x_________x_x__x_x;
				hiddenIds.Add(_id);
				// The collection is assigned back after Add, so the stored value is set again
				// rather than relying only on changes to the returned instance.
				_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._x_________x_x__x_x = hiddenIds;
			}
		}

		private void BuildUi()
		{
			Title = WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("çÔËÌ§ª±õ¬\u008C\u0087¡\u009Bt~}tL{UTQ(!64\u0005\r\u000B", "m=ªUx2\u0007ÈÉ\t}&u"), 0, false);
			Width = 350;

			____xx____x_x_x__xx_x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("mCI0$<w/,", ""), 0, false), new[] { WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("µ\u008Bry{u\u000CjQY]  ", "\u0018¦ú>0x~Ä²"), 0, false) });

			var box = new VBox();
			Content = box;

			var lab = new _x_xx__xxx_x_____x_x_x__(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("§\u0094\u008Bsfip2mOFnZ4>=4\u000C;\u0015\u0014\u0011èáöôÅÍË", "tÒ%~òc\u0085"), 1, new[] { _text }))
			{ MarginBottom = 10, WidthRequest = 400, Wrap = WrapMode.Word };
			_dontShowAgainCheckBox = new __xx__x__x__xxx___xxx__x(WelreLio._xx_xx_x___xxx_x_xx__.___x__xx_x___xxx_x__xxx_.GetText(DecodeString("", "Xºãç:ä3"), 0, false)) { MarginLeft = 20 };

			box.PackStart(lab);
			box.PackStart(_dontShowAgainCheckBox);
		}

		private static string DecodeString(string encoded, string key)
		{
			// The key needs at least four characters. Each character is XORed with (seed + 7i) %
			// 255, so applying the method twice with the same key restores the input.
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
