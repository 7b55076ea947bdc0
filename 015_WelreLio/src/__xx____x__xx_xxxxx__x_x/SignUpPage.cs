using System;
using System.Linq;
using System.Threading.Tasks;
using CalsaVia;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xx___x___xxxxxx_xxxxxx;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	public class SignUpPage : Xwt.VBox
	{
		readonly _xxxx_x_xx__xx_x___x__ host;
		readonly Xwt.TextEntry firstNameEntry;
		readonly Xwt.TextEntry lastNameEntry;
		readonly Xwt.TextEntry emailEntry;
		readonly Xwt.TextEntry companyEntry;
		readonly Xwt.PasswordEntry passwordEntry;
		readonly Xwt.PasswordEntry confirmPasswordEntry;
		readonly Xwt.CheckBox firstOptionCheckBox;
		readonly Xwt.CheckBox secondOptionCheckBox;

		public SignUpPage(_xxxx_x_xx__xx_x___x__ pageHost)
		{
			host = pageHost;

			HeightRequest = !_xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x ? 270 : 310;
			WidthRequest = 260;

			firstNameEntry = new __xxx__x_xx______xxx_x_()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("ãÇÔÐ¬\u00ADÿ\u0094°\u0081\u0084\u009AÕEcckkhLY^",
						"Òv\u001E@.éþÚlM\u0019"), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			lastNameEntry = new __xxx__x_xx______xxx_x_()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("mYVR*+}\u0016\u000E\u000F\u0006\u0018SÈêáíîÆÃÐ",
						""), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			emailEntry = new __xxx__x_xx______xxx_x_()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("\u0006 1;1\u0002B?\u0015æáá¸ØÉÊÛÕ",
						""), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			companyEntry = new __xxx__x_xx______xxx_x_()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("ÚÌÍßÕ¦æ\u0083¹º\u008D\u0085Ü¬rm}x|IN",
						"\n\u0093X¨]"), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			passwordEntry = new ___x_xx____x___xx_x_x()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("t^_)#4t-\u0007\u0008\u001F\u0013ªÛóêÓÐÁÇØ",
						"(5¼\u0016R7¸µì\u001E¬"), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			confirmPasswordEntry = new ___x_xx____x___xx_x_x()
			{
				HeightRequest = 28,
				PlaceholderText = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
						Unscramble("",
						""), 0, false),
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			firstOptionCheckBox = new __xx_x_x__x__x_x___xxx_(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("\u0007#040\u0001C8\u0014åàþ¹ÐÀÛÀÖ¤¼»³¯",
					"¨\u0091Ï9dip"), 0, false))
			{
				State = Xwt.CheckBoxState.On,
				VerticalPlacement = Xwt.WidgetPlacement.Center,
				MarginTop = MarginBottom = 3
			};
			secondOptionCheckBox = new __xx_x_x__x__x_x___xxx_(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("I}zNFW\u0019r*+:4O!\u0001\u0002\u0018öîáíÅÃçÛè¦«¼\u009A\u00AD\u0087\u0084\u009A",
					"ºýµ\u009Eß[nô\u009D\u0088ñjþ"), 0, false))
			{
				State = Xwt.CheckBoxState.Off,
				VerticalPlacement = Xwt.WidgetPlacement.Center,
				MarginTop = MarginBottom = 3
			};
			Xwt.Button registerButton = new ___xx__x_xxx_xx_x_x_xx_x(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("K\u007F|HDU\u0017\u000C()<2M)\u0003\u001D\u001EòèÕøÁÆÅÙÊ",
					"\u0083¶¸\u001Cù"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = Xwt.WidgetPlacement.Fill
			};
			registerButton.Clicked += async (sender, e) => await RegisterAsync();

			Xwt.LinkLabel backLink = new(_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
					Unscramble("GcptpA\u0003xT% >y\u0012\n\u000B\u001A\u0014",
					"\u008Euã\u001Bv"), 0, false))
			{
				HeightRequest = 28,
				HorizontalPlacement = Xwt.WidgetPlacement.Center,
				MarginTop = 10
			};

			backLink.NavigateToUrl += delegate { pageHost.___x___xx_xx_x__x___x_<__xxxx_xxx_x_________xxx>(_x_x_xx____x_x_xx__x____._x__xx_x_x_xx_x_xxxxxx); };

			PackStart(firstNameEntry, false);
			PackStart(lastNameEntry, false);
			PackStart(emailEntry, false);
			PackStart(companyEntry, false);
			PackStart(passwordEntry, false);
			PackStart(confirmPasswordEntry, false);

			Xwt.HBox box1 = new() { HeightRequest = 28, HorizontalPlacement = Xwt.WidgetPlacement.Center };
			box1.PackStart(firstOptionCheckBox);
			box1.PackStart(secondOptionCheckBox);
			PackStart(box1, false);

			PackStart(registerButton, false);
			PackStart(backLink, false);

			firstNameEntry.SetFocus();

			confirmPasswordEntry.KeyReleased += async (sender, e) =>
			{
				if (e.Key.Equals(Xwt.Key.Return))
					await RegisterAsync();
			};

			if (_xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx)
				registerButton.KeyReleased += async (sender, e) =>
				{
					if (e.Key.Equals(Xwt.Key.Return))
						await RegisterAsync();
				};
			else
				backLink.CanGetFocus = false;
		}

		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}

		private async System.Threading.Tasks.Task RegisterAsync()
		{
			if (ValidateInput())
			{
				host._x__xx____xx_xxxxx_xx__ = "";
				host.___x___xx_xx_x__x___x_<__x_x____x__x___xxxx__>(_x_x_xx____x_x_xx__x____.___x__xxx__xxxx___xxxx__);

				await Task.Delay(1000);

				_xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx._xx_xxxxx__x_x_x___xx__x result = await host._______x_x_x___x_x_x_._______x_xx_xx__xx_____(
					emailEntry.Text, passwordEntry.Password, firstNameEntry.Text, lastNameEntry.Text, companyEntry.Text, firstOptionCheckBox.State == Xwt.CheckBoxState.On, secondOptionCheckBox.State == Xwt.CheckBoxState.On, _x__x_xx___xxx___xx_x_.___xx__xxx_x_xx___xxx);

				if (result._x__xxx__x__xxx___xxx__x())
					host.___x___xx_xx_x__x___x_<__xxx___x______xxxx_x_x_>(_x_x_xx____x_x_xx__x____.___x__xxx__xxxx___xxxx__);
				else
				{
					host._x__xx____xx_xxxxx_xx__ = result.Errors.FirstOrDefault() ?? "";
					host.___x___xx_xx_x__x___x_<SignUpPage>(_x_x_xx____x_x_xx__x____._x__xx_x_x_xx_x_xxxxxx);
				}
			}
		}

		private bool ValidateInput()
		{
			if (string.IsNullOrWhiteSpace(firstNameEntry.Text))
			{
				host._x__xx____xx_xxxxx_xx__ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("",
					"4\u0014Ú²©ú\u008A"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(lastNameEntry.Text))
			{
				host._x__xx____xx_xxxxx_xx__ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("ÔþÿÉÃÔ\u0094\u008D§¨¿³Ê¦\u009B\u008AraaqQEXFw!*+",
					"BÃ\u0091ø¨\u009A,6W¯}Ýê\\"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(emailEntry.Text))
			{
				host._x__xx____xx_xxxxx_xx__ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("öÐ¡«¡²ò¯\u0085\u0096\u0091n)C|oPC__z+,=7",
					"ìXûq1\u001A\u00103\u0008æYzú"), 0, false);
				return false;
			}
			if (!_xx___x___xxxxxx_xxxxxx._xx_xx__x___x__xx___x_x.__x______xx_x___x_xx_xx_(emailEntry.Text))
			{
				host._x__xx____xx_xxxxx_xx__ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("ÆàñûñÂ\u0082ÿÕ¦¡¡ø\u0094\u008A\u009D\u0093\u0095hlJ{|MG",
					"Î\u0017¹âègy.$"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(companyEntry.Text))
			{
				host._x__xx____xx_xxxxx_xx__ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("",
					""), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(passwordEntry.Password) || passwordEntry.Password.Length < 8)
			{
				host._x__xx____xx_xxxxx_xx__ = _xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("SwD@\\]o\u0004 14\nE;\u0017öæâüøóËÂËÈ©¿°",
					"ïåä\\ÀI@"), 0, false);
				return false;
			}
			if (!passwordEntry.Password.Equals(confirmPasswordEntry.Password))
			{
				host._x__xx____xx_xxxxx_xx__ =
				_xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(
				Unscramble("",
					"_õhVÕÌíîÐÎC\u00ADÀðß\u00ADÑ§"), 0, false);
				return false;
			}
			return true;
		}
	}
}
