using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public sealed class ResetPasswordView : VBox
	{
		public ResetPasswordView(_x_xxx___x___x__xx__xxx_ owner)
		{
			host = owner;
			HeightRequest = 110;
			WidthRequest = 260;

			inputEntry = new _x__x_xx_x_xx_xxxx______
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("¹lm\u007FuF\u0006cYZ-%|\u000C\u0013\u0002\u001C\u001B\u001DîïÞêÚËÌÝ×",""), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};
			inputEntry.KeyReleased += OnEntryKeyReleased;

			var submitButton = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("","&yóÅ\u009E\u008B"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Fill
			};

			submitButton.Clicked += OnSubmitClicked;

			var switchLink = new LinkLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÕñþÊÂÓ\u0095\u008E¦·¾°Ë\u00A0\u009C\u009Dkg","kF¡>\u0094d0\u0080"), 0, false))
			{
				HorizontalPlacement = WidgetPlacement.Center,
				MarginTop = 10
			};
			
			switchLink.NavigateToUrl += (sender, e) =>
			{
				owner._xxx_x____x__xx_xx___xxx<__xxx_x_x___xx_xx_x___x_>(____x_xx_____x__xxxx_.___xx__x__x_x__xx____xxx);
			};

			PackStart(inputEntry, false);
			PackStart(submitButton, false);
			PackStart(switchLink, true);

			inputEntry.SetFocus();

			if (WelreLio.Common.ClientInfo.IsMacOS)
			{
				submitButton.KeyReleased += OnSubmitKeyReleased;
			} 
		}

		private async void OnSubmitClicked(object sender, EventArgs e)
		{
			await SubmitAsync();
		}

		private async void OnEntryKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				await SubmitAsync();
		}

		private async void OnSubmitKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				await SubmitAsync();
		}

		static string Unscramble(string text, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)((chars[i])^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private async Task SubmitAsync()
		{
			host._______x__x__x____x___x_ = "";
			host._xxx_x____x__xx_xx___xxx<_xx_xxxxx_x____________>(____x_xx_____x__xxxx_._x_x_xx_____x_x_x_xxx___);

			await Task.Delay(1000);

			var result = await host._xx_x______x_xxxxx__xx_x._xx_xx____xx__x_x_x(inputEntry.Text);
			if (result._x_xx__x_x__x_xx____x())
			{
				host._xxx_x____x__xx_xx___xxx<_xxx__xxx_xxx_x__x_x____>(____x_xx_____x__xxxx_._x_x_xx_____x_x_x_xxx___);
			}
			else
			{
				host._______x__x__x____x___x_ = result.Errors.FirstOrDefault() ?? "";
				host._xxx_x____x__xx_xx___xxx<ResetPasswordView>(____x_xx_____x__xxxx_.___xx__x__x_x__xx____xxx);
			}
		}

		readonly TextEntry inputEntry;
		readonly _x_xxx___x___x__xx__xxx_ host;
	}
}
