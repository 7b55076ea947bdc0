/*
 * Builds a dialog about a new version. It shows a version label, the release notes in a view, a
 * bold notice for beta releases, and an optional skip checkbox. The constructor stores every
 * argument and then calls Build. The checkbox writes its choice into a shared settings object: a
 * flag for beta releases, and otherwise the version to skip.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	using System;
	using ___xx_xx_xx_x_xxxx___x_x;
	using Ixlerio._x_xx___x_xxx_x_x___xxx_;
	using Ixlerio.___xxx________xx_xxx___;
	using Xwt;
	using Xwt.Drawing;

	public class UpdateDialog : _xx___xxx_xx____xx_x_xx
	{
		private Version version;

		private string title;

		private string releaseNotes;

		private string actionButtonText;

		private bool hideSkipOption;

		private bool isBeta;

		private CheckBox skipCheckBox;

		private ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ releaseNotesView;

		public UpdateDialog(Version version, string title, string releaseNotes, string actionButtonText, bool hideSkipOption, bool isBeta)
		{
			this.version = version;
			this.title = title;
			this.releaseNotes = releaseNotes;
			this.actionButtonText = actionButtonText;
			this.hideSkipOption = hideSkipOption;
			this.isBeta = isBeta;
			Build();
		}

		private void Build()
		{
			base.Title = title;
			base.Width = 450.0;
			// Adds two buttons: one with the caller's action text and one with text from GetText.
			__x_x____xxx_xxx_x__xx_(actionButtonText, WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "\u0095«é3"), 0, false));
			VBox vBox = new VBox
			{
				Spacing = 20.0
			};
			base.Content = vBox;
			Label widget = new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, version.ToString()));
			vBox.PackStart(widget);
			releaseNotesView = new ___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_(___xxxxxxx_x_x___x__xx._xxx____x_xxx___xx_, false, true, false);
			releaseNotesView._xx_x_xx__x_xx_x__x_x.Organizer._x_x____xx_xxxx__xxx___(0, 0, 5, 5);
			releaseNotesView.BackgroundColor = _xxxxx_x_x_xx___xxxx.__xx__xx__x_xxxx_xx_xx;
			releaseNotesView.MarginLeft = 10.0;
			releaseNotesView.MarginBottom = 10.0;
			releaseNotesView._xxxx_x_xxxxxxx__x_xx__x = releaseNotes;
			vBox.PackStart(releaseNotesView);
			// Every resize of the notes view starts its own timer with its own counter. The timer
			// fires every 500 ms and sets Height to 0. The counter i starts at 10, so the tenth
			// tick returns false and stops the timer.
			releaseNotesView.___xxxx_x_x__x_x__xx____ += delegate
			{
				int i = 10;
				Application.TimeoutInvoke(500, delegate
				{
					// Returning false ends the timer, so a dialog that has been disposed is never
					// resized.
					if (base.IsDisposed)
					{
						return false;
					}
					base.Height = 0.0;
					int num = i;
					i = num - 1;
					return i > 0;
				});
			};
			if (isBeta)
			{
				Label obj = new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false));
				obj.Font = obj.Font.WithWeight(FontWeight.Bold);
				vBox.PackStart(obj);
			}
			if (!hideSkipOption)
			{
				// The label text depends on isBeta, which selects one of two GetText keys.
				skipCheckBox = new _xx__xx_xxx__xxxx_____xx(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(isBeta ? Decode("vP!+!2r6\u001A\u0015\u0019\u000Bã£ÛõÎÐãßÑ²\u008A¡¿\u0084½\u009F\u0092\u009Cqi`", "lûtU÷") : Decode("z,-?5\u0006F:\u0006\u0019åÿ÷·äÈàÚÈ\u0091¯¼±±\u0082¬\u0093\u009Ajd", "c\u0085\u008CÈ"), 0, false));
				skipCheckBox.Toggled += delegate
				{
					// For a beta release a boolean setting is stored. Otherwise the setting holds
					// this version while the box is checked and null once it is unchecked.
					if (isBeta)
					{
						_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___x__x_x_xx_x_xxx_xx___ = skipCheckBox.State == CheckBoxState.On;
					}
					else
					{
						_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxx__xx__xxxxx_x__xxx_ = ((skipCheckBox.State == CheckBoxState.On) ? version : null);
					}
				};
				vBox.PackStart(skipCheckBox);
			}
		}

		/// <summary>
		/// The notes view is disposed after the base dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			releaseNotesView.Dispose();
		}

		/// <summary>
		/// Same scheme as the other Decode: characters are XORed with (sum of the first four key
		/// characters + 7i) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (uint)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
