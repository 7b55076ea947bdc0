/*
 * Builds an update prompt from values given to the constructor: a title, a line naming the
 * version, a read-only notes view, an optional bold notice for major updates, and an optional
 * checkbox. The checkbox writes into static fields of another class: a bool when the update is
 * major, otherwise the offered version or null. Each time the notes view reports a resize, a 500
 * ms timer resets the window height up to ten times.
 */
using System;
using WelreLio.____xxxxx_x_xxx___x__x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
	public class UpdateSuggestionWindow : _x_x_x___xxxxx_x_xxx__x_
	{
		private Version version;

		private string title;

		private string notes;

		private string primaryButtonText;

		private bool hideOption;

		private bool isMajorUpdate;

		private CheckBox skipCheckBox;

		private _x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___ notesView;

		/// <summary>
		/// version must not be null, since BuildContent calls ToString on it. All layout is built
		/// here, so the fields cannot change the window afterwards.
		/// </summary>
		public UpdateSuggestionWindow(Version version, string title, string notes, string primaryButtonText, bool hideOption, bool isMajorUpdate)
		{
			this.version = version;
			this.title = title;
			this.notes = notes;
			this.primaryButtonText = primaryButtonText;
			this.hideOption = hideOption;
			this.isMajorUpdate = isMajorUpdate;
			BuildContent();
		}

		private void BuildContent()
		{
			base.Title = title;
			base.Width = 450.0;
			// Adds two buttons: the caller's primary label and a fixed localized second label.
			_x_x_x___xxxxx___(primaryButtonText, WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ÏáïÖÆÞ\u0099ý¤¢°¿\u008D", "T*k£#S:"), 0, false));
			VBox vBox = new VBox
			{
				Spacing = 20.0
			};
			base.Content = vBox;
			Label widget = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("8/:8577888=8;0;;<}7;;9y89x8:3::4*?#n\n# {|y1z2*\ney0~3*\\2(*Ò", "\u0086ôH2ÐÜ\u008EÄ¹µ|}"), 0, version.ToString()));
			vBox.PackStart(widget);
			notesView = new _x__xxxx_xx__x_x_x_xx__._____x__x_xx__xxxxx_x___((Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__)2, false, true, false);
			notesView._xxx__xx_x_x__xxx__xxx__._x_x___xxx_xxxx_xxx_x_xx._x_x__x_xx___x__x___(0, 0, 5, 5);
			notesView.BackgroundColor = ___xxxxxx____x_x__xx_xxx.__xx_______xx________x__;
			notesView.MarginLeft = 10.0;
			notesView.MarginBottom = 10.0;
			notesView.__xx__xx__x_x___xx_xxx_x = notes;
			vBox.PackStart(notesView);
			notesView._xx_______x__xxx___x__x += delegate(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.____x_xx_x_x___x___xxxx e)
			{
				// Each resize event gets its own counter and timer. The counter falls 10, 9, ...,
				// 0, and the callback returns false on the tenth tick, so heights are reset ten
				// times over about five seconds.
				int remainingResizes = 10;
				Application.TimeoutInvoke(500, delegate
				{
					// Stops the timer once the window is disposed, so the callback does not touch
					// a disposed window.
					if (IsDisposed)
					{
						return false;
					}
					base.Height = 0.0;
					int current = remainingResizes;
					remainingResizes = current - 1;
					return remainingResizes > 0;
				});
			};
			if (isMajorUpdate)
			{
				Label majorLabel = new __xx____x_x_xxx____x_xxx(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(DecodeString("ZLM_U&f\u001A&9\u0005\u001F\u0017WÓâüãõÀÏÂêÚ·¸½©\u0087\u008D", "\u0090v¹]ñ!á\u0081\u00A04ÌP"), 0, false));
				majorLabel.Font = majorLabel.Font.WithWeight(FontWeight.Bold);
				vBox.PackStart(majorLabel);
			}
			// When hideOption is true, skipCheckBox stays null and nothing is written to the
			// static fields.
			if (!hideOption)
			{
				skipCheckBox = new _xx__x_x__xxxxx_x_xx_x_(WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(isMajorUpdate ? DecodeString("^HICYZj\u001E\"=\u0001\u0013\u000B[3íæèË÷ÉÚòÉ§¬\u0085§º\u0084\u0098\u0096\u0089", "©\u000Fëu\u0015ß") : DecodeString("ç¢«¨ª±\u001F·¿ûýàã\u009DÎÚ¾¼¼çÏã\u008DI=û**¼\u0010[\u0005", "gå8Ìì3z"), 0, false));
				skipCheckBox.Toggled += delegate
				{
					// For a major update the flag is a plain bool. Otherwise the stored value is
					// this version while checked and null once unchecked, so unchecking clears a
					// version stored earlier.
					if (isMajorUpdate)
					{
						___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__xx_xx_x_x_xxxxxx__ = ((skipCheckBox.State == CheckBoxState.On) ? true : false);
					}
					else
					{
						___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___xx_xxx_______x__x_x = ((skipCheckBox.State == CheckBoxState.On) ? version : null);
					}
				};
				vBox.PackStart(skipCheckBox);
			}
		}

		/// <summary>
		/// Disposes the notes view after the base class; notesView is always set, because the
		/// constructor builds it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			notesView.Dispose();
		}

		/// <summary>
		/// Same decoding as in the other windows: XOR with (seed + 7i) % 255, where the seed is the
		/// sum of the first four key characters. The key needs at least four characters.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
