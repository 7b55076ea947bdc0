using System.Linq;
using System.Threading.Tasks;
using WelreLio.__xxxxxx_____xxxx_xxx_x;
using WelreLio.___xxxx_xx__xxxx_____x_;
using WelreLio.____xx___xx__x_xxxxxx_x;
using WelreLio.__xx_xxxx_x___xxx_xx__x;
using WelreLio.__xx__xxxxxx___x___x_xx_;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx;

public sealed class ResetPasswordView : VBox
{
	//Wiring
	private readonly _xx_xxx__x_xxx_x_x_xxx _context;

	//Controles
	private readonly TextEntry _emailEntry;

	public ResetPasswordView(_xx_xxx__x_xxx_x_x_xxx context)
	{
		_context = context;

		HeightRequest = 110;
		WidthRequest = 260;

		_emailEntry = new _xx___xxx_x__xxxx_xx
		{
			HeightRequest = 28,
			PlaceholderText = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("²\u00AD÷÷\u009Eæâ÷íöåëâ\u0080ïÞ×Ò±®±²", "§ño=\u001C"), 0, false),
			HorizontalPlacement = WidgetPlacement.Fill
		};
		_emailEntry.KeyReleased += async (sender, e) =>
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter) await SubmitAsync();
		};

		var button = new _x_xx__xxxxxx_x_x_x_xx_x(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0003'40\u000C\r_4\u0010áäúµñÌÞÓû¨\u00ADº¶", ""), 0, false))
		{
			HeightRequest = 28,
			HorizontalPlacement = WidgetPlacement.Fill
		};
		button.Clicked += async (sender, e) => { await SubmitAsync(); };

		var linkButton = new LinkLabel(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("¤¨Ú÷ÂµÔÉåÜûï\u0086¿¿¯Ïó", ""), 0, false))
		{
			HorizontalPlacement = WidgetPlacement.Start,
			MarginTop = 10
		};
		linkButton.NavigateToUrl += (sender, e) => { _context.__xxxxxx_x_x__x____x__x<___xxx__x____xx_xx_xxx__>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx); };

		PackStart(_emailEntry);
		PackStart(button);
		PackStart(linkButton, true);

		_emailEntry.SetFocus();

		if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx)
		{
			button.KeyReleased += async (sender, e) =>
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					await SubmitAsync();
				}
			};
		}
	}

	private static string Decode(string value, string key)
	{
		char xorValue = (char)(key[0] + key[1] + key[2] + key[3]); char[] buffer = value.ToCharArray();
		for (int i = 0; i < buffer.Length; i++)
		{
			buffer[i] = (char)(buffer[i] ^ ((xorValue + (i * 7)) % 255));
		}
		return new string(buffer);
	}

	private async System.Threading.Tasks.Task SubmitAsync()
	{
		_context.___x__xx_xx_x_x_xx = "";
		_context.__xxxxxx_x_x__x____x__x<_____x__xx_x__xx_x____x>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);

		await System.Threading.Tasks.Task.Delay(1000);

		var response = await _context._x__xx__xxx__xxxxx___x_.______x_x__xxxx__xx_xx(_emailEntry.Text);

		if (!response._xxx___x_x__x_x__x_x__x_())
		{
			_context.___x__xx_xx_x_x_xx = response.Errors!.FirstOrDefault() ?? "";
			_context.__xxxxxx_x_x__x____x__x<ResetPasswordView>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
			return;
		}

		_context.__xxxxxx_x_x__x____x__x<_x_x__x__x_x___xx_xx__x>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);
	}
}
