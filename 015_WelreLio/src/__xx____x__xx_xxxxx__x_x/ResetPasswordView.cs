using System;
using System.Linq;
using System.Threading.Tasks;
using CalsaVia;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	public sealed class ResetPasswordView : Xwt.VBox
	{
		readonly _xxxx_x_xx__xx_x___x__ host;
		readonly Xwt.TextEntry emailEntry;

		public ResetPasswordView(_xxxx_x_xx__xx_x___x__ pageHost)
		{
			host = pageHost;

			HeightRequest = 110;
			WidthRequest = 260;

			emailEntry = new __xxx__x_xx______xxx_x_()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("µ\u0091akar2oEVQQh\u0018'>\u0010\u0007\u0011\u001A\u001BÊþÖ÷ÀÁÃ",
						"\u0006±\u0088±NyUô"), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			emailEntry.KeyReleased += OnEmailKeyReleased;
			Xwt.Button sendButton = new ___xx__x_xxx_xx_x_x_xx_x(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("ý©¦¢º»Í¦\u009E\u009Fii FyMNtU^/!",
					"xÍ\u0083ïÄ«Ç"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			sendButton.Clicked += OnSendClicked;

			Xwt.LinkLabel backLink = new(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("\u0003'40\u000C\r_4\u0010áäúµîÆ×ÞÐ",
					""), 0, false))
			{
				HorizontalPlacement = Xwt.WidgetPlacement.Center,
				MarginTop = 10
			};

			backLink.NavigateToUrl += delegate { pageHost.___x___xx_xx_x__x___x_<__xxxx_xxx_x_________xxx>(_x_x_xx____x_x_xx__x____._x__xx_x_x_xx_x_xxxxxx); };

			PackStart(emailEntry, false);
			PackStart(sendButton, false);
			PackStart(backLink, true);

			emailEntry.SetFocus();

			if (_xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
				sendButton.KeyReleased += OnSendKeyReleased;
		}

		private async void OnSendClicked(object sender, System.EventArgs e) => await ResendAsync();

		private async void OnEmailKeyReleased(object sender, Xwt.KeyEventArgs e)
		{
			if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
				await ResendAsync();
		}

		private async void OnSendKeyReleased(object sender, Xwt.KeyEventArgs e)
		{
			if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
				await ResendAsync();
		}

		private async System.Threading.Tasks.Task ResendAsync()
		{
			host._x__xx____xx_xxxxx_xx__ = "";
			host.___x___xx_xx_x__x___x_<__x_x____x__x___xxxx__>(_x_x_xx____x_x_xx__x____.___x__xxx__xxxx___xxxx__);

			await Task.Delay(1000);

			_xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx.____x_xx_x_x_x_x_xxxx_x_ result = await host._______x_x_x___x_x_x_._xxx__x__x_xxxx__xxx_xx(emailEntry.Text);

			if (result._x__xxx__x__xxx___xxx__x())
				host.___x___xx_xx_x__x___x_<__xxx___x______xxxx_x_x_>(_x_x_xx____x_x_xx__x____.___x__xxx__xxxx___xxxx__);
			else
			{
				host._x__xx____xx_xxxxx_xx__ = result.Errors.FirstOrDefault() ?? "";
				host.___x___xx_xx_x__x___x_<ResetPasswordView>(_x_x_xx____x_x_xx__x____._x__xx_x_x_xx_x_xxxxxx);
			}
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
}
