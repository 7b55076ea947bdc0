using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class SignUpView : VBox
	{
		public SignUpView(_x_xxx___x___x__xx__xxx_ owner)
		{
			host = owner;

			HeightRequest = WelreLio.Common.ClientInfo.IsWindows ? 310 : 270;
			WidthRequest = 260;

			firstEntry = new _x__x_xx_x_xx_xxxx______
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("çÃÐÔÐ¡ã\u0098´\u0085\u0080\u009EÙ¸o\u007FgolH]R","\u0015UÃulH\u009Bò"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			secondEntry = new _x__x_xx_x_xx_xxxx______()
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u000F;8\u000C\u0008\t[0ìíøö±êÌÇÏ\u008C¨½²","ìÞo\u0010"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			thirdEntry = new _x__x_xx_x_xx_xxxx______()
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("§\u0083\u0090\u0094o` YsDC_\u0016z+,=7","µL0±\"üÙâ\u0003û·®"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			fourthEntry = new _x__x_xx_x_xx_xxxx______()
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("÷Ó\u00A0¤\u00A0±ó¨\u0084\u0095\u0090o&ZexVEST%","N¯Ngè\u008Eñ"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			passwordEntry = new __x_xxx_x_xx_x___xxxx__x
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("YMJ^V'i\u0002:;\n\u0004_(\u001EõþãôÐÍ","XéS\u0087|:n"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			confirmPasswordEntry = new __x_xxx_x_xx_x___xxxx__x
			{
				HeightRequest = 28,
				PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("","¬¹*>\u009Cùi\u0016"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			firstCheckBox = new __x__x_x______xxxxxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("","/\\´(\u0086xcX"), 0, false))
			{
				State = CheckBoxState.On,
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = MarginBottom = 3
			};

			secondCheckBox = new __x__x_x______xxxxxxx__x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("","Mí\u0090\u0099÷÷%"), 0, false))
			{
				State = CheckBoxState.Off,
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = MarginBottom = 3
			};

			var optionsRow = new HBox
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Center
			};

			optionsRow.PackStart(firstCheckBox);
			optionsRow.PackStart(secondCheckBox);

			var submitButton = new __x_xx___xx_x___x__x_xx_(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ëßÜ¨¤µ÷¬\u0088\u0089\u009C\u0092*H`|ASKt_ %$6+","am@\u00A0¨^z£\u000BH"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Fill
			};

			submitButton.Clicked += OnSubmitClicked;

			var switchLink = new LinkLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("®\u0098\u0099lhi;PLMXV\u0011\n\"32\u000C","\u0091õ):!"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = WidgetPlacement.Center,
				MarginTop = 10
			};

			switchLink.NavigateToUrl += (sender, e) =>
			{
				owner._xxx_x____x__xx_xx___xxx<__xxx_x_x___xx_xx_x___x_>(____x_xx_____x__xxxx_.___xx__x__x_x__xx____xxx);
			};

			PackStart(firstEntry, false);
			PackStart(secondEntry, false);
			PackStart(thirdEntry, false);
			PackStart(fourthEntry, false);
			PackStart(passwordEntry, false);
			PackStart(confirmPasswordEntry, false);
			PackStart(optionsRow, false);
			PackStart(submitButton, false);
			PackStart(switchLink, false);

			firstEntry.SetFocus();

			confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;

			if (WelreLio.Common.ClientInfo.IsMacOS)
			{
				submitButton.KeyReleased += OnSubmitKeyReleased;
			}
			else
			{
				switchLink.CanGetFocus = false;
			}
		}

		private async void OnSubmitClicked(object sender, EventArgs e)
		{
			await SubmitAsync();
		}

		private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return)) await SubmitAsync();
		}

		private async void OnSubmitKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return)) await SubmitAsync();
		}

        async Task SubmitAsync()
        {
            if (Validate())
            {
                host._______x__x__x____x___x_ = "";
                host._xxx_x____x__xx_xx___xxx<_xx_xxxxx_x____________>(____x_xx_____x__xxxx_._x_x_xx_____x_x_x_xxx___);

                await Task.Delay(1000);

                var result = await host._xx_x______x_xxxxx__xx_x.__x____xxx___x_x__xx___(thirdEntry.Text, passwordEntry.Password,
                                                                                                                            firstEntry.Text, secondEntry.Text,
                                                                                                                            fourthEntry.Text, firstCheckBox.State == CheckBoxState.On,
                                                                                                                            secondCheckBox.State == CheckBoxState.On, _xx_xx__xxxxx_xx__x___x_._x___x_xxx_x__x__xx_x_x);

                if (result._x_xx__x_x__x_xx____x())
                {
                    host._xxx_x____x__xx_xx___xxx<_xxx__xxx_xxx_x__x_x____>(____x_xx_____x__xxxx_._x_x_xx_____x_x_x_xxx___);
                }
                else
                {
                    host._______x__x__x____x___x_ = result.Errors.FirstOrDefault() ?? "";
                    host._xxx_x____x__xx_xx___xxx<SignUpView>(____x_xx_____x__xxxx_.___xx__x__x_x__xx____xxx);
                }
            }
        }

        private bool Validate()
		{
			if (string.IsNullOrWhiteSpace(firstEntry.Text))
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("","t5?d=\u0011\u0006¢*Ú"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(secondEntry.Text))
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ºolxtE\u0007|XY,\"}\u0017\u0008\u001B\u001C\u001F\u0013ãÇóêÔéÏØÙ","0jýfí~¥º·ù"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(thirdEntry.Text))
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("µ\u0091akar2oEVQQh\0=(\u0011\0\u001E\u0010;èíúö","pA\u00AD\u0092"), 0, false);
				return false;
			}
			if (!_xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__.__xx_x_x__x_x__xxxxxx_(thirdEntry.Text))
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("AervNO\u0001zR#\"<w)\t\u0018\u0014\u0010êîÔõþÏÁ","ßç\u000E/ö½*$gEÂ"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(fourthEntry.Text))
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("1\u0015âæþÿ±êÂÓÒ¬ç\u009D¾\u00AD\u0096\u0085\u009D\u009DWzuepDAV","Íþu3,\u001EG¸.\u0006"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(passwordEntry.Password) || passwordEntry.Password.Length < 8)
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("","\u0004#]Ë×0Ø\u0086"), 0, false);
				return false;
			}
			if (!passwordEntry.Password.Equals(confirmPasswordEntry.Password))
			{
				host._______x__x__x____x___x_ = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u000C&71\u000B\u000C\\5ïàçû²óËÂËÈ©¿°¨¦\u0086¾\u0098\u008AKl`xJ","2þú\u001C¶7d("), 0, false);
				return false;
			}
			return true;
		}

		readonly TextEntry firstEntry, secondEntry, thirdEntry, fourthEntry;
		readonly PasswordEntry passwordEntry, confirmPasswordEntry;
		readonly CheckBox firstCheckBox, secondCheckBox;
		readonly _x_xxx___x___x__xx__xxx_ host;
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
	}
}
