/*
 * Shows a small timed popup below an anchor widget that counts down once per second and runs a
 * callback when the count reaches zero. The constructor lays out a link button, the message and a
 * countdown label, then places the frame. Show starts the per-second tick, and Cancel can tear the
 * popup down early. IsShowing is the state they share: the tick stops once Cancel clears it. The
 * static _countdown slot holds the current popup, and BaseAddress is the prefix OpenInfoPage
 * builds its URL on.
 */
using System;
using Xwt;
using WelreLio;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
namespace WelreLio.Views
{
	public partial class InternetWarningDialog
	{
		private class CountdownPopup
		{
			/// <summary>
			/// Set by Show and cleared by Cancel or by the final tick; the tick reads it on every
			/// run to decide whether to keep going.
			/// </summary>
			public bool IsShowing;

			private _____xx___xxx_x___xxx___ _frame;

			private int _secondsLeft;

			private Action _onElapsed;

			private Label _countdownLabel;

			public CountdownPopup(Widget anchor, string message, int seconds, Action onElapsed)
			{
				_secondsLeft = seconds;
				_onElapsed = onElapsed;
				_frame = new _____xx___xxx_x___xxx___(_x___x__x_xxx_xxx__x__xx.Current.___x___xx_xxx___x_x_x__x, 300.0, 80.0);
				VBox vBox = new VBox
				{
					HorizontalPlacement = WidgetPlacement.Center
				};
				_x_x__x_x_xxx__x__xx linkButton = new _x_x__x_x_xxx__x__xx(__xx_x___xx_xxx_x____x.___x_xxxx_xxx_x__xx____.__x_xxx_x_____xx_____x(Unscramble("\tD«©ïÀýNaÙÒËÀÏÅèý¸noÓÂ»»", "EËyMm\u0018£N")), ButtonStyle.Flat)
				{
					MarginTop = 5.0,
					ExpandHorizontal = false
				};
				linkButton.__x__x__xxxx_x_x__x_ += delegate
				{
					__xx_x___xx_xxx_x____x._____x__x___x_xx_xxxx__(null, false);
				};
				vBox.PackStart(linkButton);
				vBox.PackStart(new _x___xx__x_xx_____(message)
				{
					HorizontalPlacement = WidgetPlacement.Center
				});
				_countdownLabel = new _x___xx__x_xx_____
				{
					HorizontalPlacement = WidgetPlacement.Center
				};
				vBox.PackStart(_countdownLabel);
				_countdownLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("¬\u0083\u009DeBj|hJE_\u0016m#;1)\u0016\0\u001E\u00107ëÏüïÏÜËÙÊª", "5CC/Fc.Þ\u0018ÛË{°"), new string[] { seconds.ToString(Unscramble("\"C", "ü£\u00974")) });
				_frame.Content = vBox;
				global::Xwt.Rectangle rectangle = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xxxxxx__xx__xxxxx__x__x(anchor);
				global::Xwt.Point location = rectangle.Location;
				// Centres the frame horizontally on the anchor: a 500-wide anchor and a 300-wide
				// frame move X right by 100, and Y ends up 150 below the anchor's top.
				location.X += (rectangle.Width - _frame.Width) / 2.0;
				location.Y += 150.0;
				_frame.Location = location;
			}

			public void Show()
			{
				IsShowing = true;
				_frame.Show();
				______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(1000, delegate
				{
					if (!IsShowing)
					{
						return false;
					}
					_secondsLeft--;
					_countdownLabel.Text = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Unscramble("w\u007FsY\u0012~O\u0015DTreX(`#vw\u0016m%+\u0014t\u0004\u0010", "Y\u0003Õ?oa¥Ó¦"), new string[] { _secondsLeft.ToString(Unscramble("ñö", "©\u008Cb'\u0099ó")) });
					// The label is updated before this check, so the last tick shows 0 just before
					// the callback runs and the frame is disposed.
					if (_secondsLeft == 0)
					{
						_onElapsed.Invoke();
						_frame.Dispose();
						IsShowing = false;
					}
					return IsShowing;
				});
			}

			/// <summary>
			/// Sums the first four key characters into a base value, then XORs each character of
			/// value with (base + 7 × index) mod 255; with base 100, index 2 uses the mask 114.
			/// </summary>
			private static string Unscramble(string value, string key)
			{
				char c = (char)((uint)key[0] + (uint)key[1] + (uint)key[2] + (uint)key[3]);
				char[] array = value.ToCharArray();
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = (char)((uint)array[i] ^ (uint)(c + i * 7) % 255u);
				}
				return new string(array);
			}

			public void Cancel()
			{
				// The guard keeps a popup that already elapsed or was cancelled from being
				// disposed a second time.
				if (IsShowing)
				{
					_frame.Dispose();
					IsShowing = false;
				}
			}
		}

		private static readonly string BaseAddress = Unscramble("zmTW]\u000F\u0013l=&/q\u0012\u0005\u0011\u0019ðèùù°ÆÃÞ\u0095²¼\u00A0¤¸Ë", "\u0097\u00020H\u00A0±Ìb");

		private static CountdownPopup _countdown;
	}
}
