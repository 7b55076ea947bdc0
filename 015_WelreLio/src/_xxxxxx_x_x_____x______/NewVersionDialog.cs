/*
 * Builds a dialog about a new version: a localised version label, the notes in a Markdown view, an
 * optional bold notice and an optional check box. The constructor copies its arguments into fields
 * and Build reads them, so every setting must be passed in up front. What the check box writes
 * depends on showNotice: either a yes/no setting or the shown version, with null when it is
 * cleared.
 */
using Xwt;
using Xwt.Drawing;
using System;
using WelreLio.AppSettings.Commands;
using static WelreLio.Data.GeneralO;
using static Ixlerio.StringO;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public class NewVersionDialog : _x_xx____x_xxx_____xxx__
	{
		private Version version;
		private string title;
		private string notes;
		private string buttonText;
		private bool hideCheckBox;
		private bool showNotice;
		private CheckBox checkBox;
		private WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__ notesView;

		public NewVersionDialog(Version version, string title, string notes, string buttonText, bool hideCheckBox, bool showNotice)
		{
			this.version = version;
			this.title = title;
			this.notes = notes;
			this.buttonText = buttonText;
			this.hideCheckBox = hideCheckBox;
			this.showNotice = showNotice;
			Build();
		}

		void Build()
		{
			Title = title;
			Width = 450;
			// The caller's button text comes first, followed by a localised second button.
			SetButtons(buttonText, WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u00AD\u0083\u0089qc}4bIAUX(", "\u0003$VrÏò\u000FÀsX"), 0, false));
			var mainBox = new VBox() { Spacing = 20 };
			Content = mainBox;
			var versionLabel = new __x_xx_x_x__xxxxxxxx___x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ÌÇÉê\u009Cû¨«×ï¯¹¡±W~d|m_[XT\u00108(%+\u0003\u0004", "ÙÚñ»éî\u0008o\u0016û)ü"), 0, new string[] { version.ToString() }));
			mainBox.PackStart(versionLabel);
			notesView = new WelreLio._xxxxxx_x_x_____x______._x__x_xxxx___x___xx_x_._x____xxxx_xxx____x_x__(Ixlerio.__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x.MarkDown, false, true, false);
			notesView.___xx____x___x_xx___xxxx.______xxx____xxxx_xx_x_._______xx_x_x____xxxxxx_(0, 0, 5, 5);
			notesView.BackgroundColor = _x_x_xx_x__xx___x_xxx_.__xx__xxx______xxxxxx_;
			notesView.MarginLeft = 10;
			notesView.MarginBottom = 10;
			notesView._xx____x___xx_x_xxx_x_x = notes;
			mainBox.PackStart(notesView);
			// Each size change starts a 500 ms timer that sets Height to 0 up to ten times, around
			// five seconds; remaining counts 10 down to 0, and the tick that reaches 0 returns
			// false and stops.
			notesView.___xx_____xxxxx_xxx_x_x_ += (sender, e) =>
			{
				int remaining = 10;
				Application.TimeoutInvoke(500, delegate
				{
					// Stops the timer once the dialog has been disposed, so the height is never
					// set on a disposed window.
					if (IsDisposed) return false;
					Height = 0;
					return --remaining > 0;
				});
			};

			if (showNotice)
			{
				var noticeLabel = new __x_xx_x_x__xxxxxxxx___x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ßËÈÜØÙë\u0099£¾\u0080\u009C\u008AØ®`~esBM\\dX5>;+\u0005\u0003", "Ð*÷¨¦\u008C¡Ñ\u0014w\u009Bîö¸2\u0004b¥"), 0, false));
				noticeLabel.Font = noticeLabel.Font.WithWeight(FontWeight.Bold);
				mainBox.PackStart(noticeLabel);
			}

			if (!hideCheckBox)
			{
				// The label text depends on showNotice, matching the setting that the toggle
				// handler writes.
				checkBox = new _xx____xxx_xx_x_x_xxxx_x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(showNotice ? DecodeString("ÍùöòÊË\u009Dï±¬®¢¸Ê¤\u009C\u0095x[gyjbYW\\\u00157*4(\u0006\u0019", "Õ`ûW°\rçæàïq½û\u0096tP") : DecodeString("îÕëîåôæèëì×", "\u0093ùC\u0010;"), 0, false));
				checkBox.Toggled += (sender, e) =>
				{
					if (showNotice)
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___x__xxx___xxx_xx_x_xx_ = checkBox.State == CheckBoxState.On;
					else
						___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_x_x__x_x____x__x = checkBox.State == CheckBoxState.On ? version : null;
				};
				mainBox.PackStart(checkBox);
			}
		}

		#region decrypt

		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		#endregion

		/// <summary>
		/// The notes view is disposed after the base dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			notesView.Dispose();
		}
	}
}
