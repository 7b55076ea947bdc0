/*
 * Builds a sign-up form with name, email, company, password and confirmation fields, two option
 * check boxes, a sign-up button and a link back to the start view. Clicking the button, pressing
 * Return in the confirmation field, or on Windows pressing Return on the focused button all call
 * SignUpAsync. SignUpAsync first runs ValidateInput, which stops at the first problem and leaves a
 * message on the shared controller. Only input that passes is sent to the account service, after
 * which the controller shows a success view or returns here with the first error.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Accounts;
using WelreLio.Validation;
using Xwt;

namespace WelreLio.Desktop.UtilsGui
{
	public class SignUpGuiComponent : VBox
	{
		private readonly AccountViewController _controller;

		private readonly TextEntry _firstNameEntry;

		private readonly TextEntry _lastNameEntry;

		private readonly TextEntry _emailEntry;

		private readonly TextEntry _companyEntry;

		private readonly PasswordEntry _passwordEntry;

		private readonly PasswordEntry _confirmPasswordEntry;

		private readonly CheckBox _firstOptionCheckBox;

		private readonly CheckBox _secondOptionCheckBox;

		public SignUpGuiComponent(AccountViewController controller)
		{
			_controller = controller;
			// Mac gets 40 more units of height (310 against 270), and every other platform uses
			// the smaller value.
			base.HeightRequest = PlatformInfo.IsMac ? 310 : 270;
			base.WidthRequest = 260.0;
			_firstNameEntry = new StyledTextEntry();
			_firstNameEntry.HeightRequest = 28.0;
			_firstNameEntry.PlaceholderText = Localization.GetText(Decode("àÂÓÕ¯\u00A0à\u0099³\u0084\u0083\u009FÖFn|fhmK\\]", "\u0092ï\u007F¢["), 0, false);
			_firstNameEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_lastNameEntry = new StyledTextEntry();
			_lastNameEntry.HeightRequest = 28.0;
			_lastNameEntry.PlaceholderText = Localization.GetText(Decode("\u008e\u00ad\0©=Ö`NÀ", "\u0008Ýe\u008AAN·"), 0, false);
			_lastNameEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_emailEntry = new StyledTextEntry();
			_emailEntry.HeightRequest = 28.0;
			_emailEntry.PlaceholderText = Localization.GetText(Decode("\f¡@Ì\u001b®\u008a¥ ;Æ©:\u0087ò\u008cz~", "h%!¬¦¡¼ÄÖ\ue6c0×zÂ3ç"), 0, false);
			_emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_companyEntry = new StyledTextEntry();
			_companyEntry.HeightRequest = 28.0;
			_companyEntry.PlaceholderText = Localization.GetText(Decode("\u0083§´°\u008C\u008Dß´o`g{2vYTJQ' 1", "op`\u0087¥¶¬\u008DØf\u0097¬X.û\u00AD\u009C"), 0, false);
			_companyEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_passwordEntry = new StyledPasswordEntry();
			_passwordEntry.HeightRequest = 28.0;
			_passwordEntry.PlaceholderText = Localization.GetText(Decode("\f¡@Ì\u001b®\u008a¥ ]\u008d\u00adÂÜÅ-", "×ØÈå"), 0, false);
			_passwordEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_confirmPasswordEntry = new StyledPasswordEntry();
			_confirmPasswordEntry.HeightRequest = 28.0;
			_confirmPasswordEntry.PlaceholderText = Localization.GetText(Decode("¾kh|xy\u000B`\\](&a\u00152\n\r\u001B\u000Bí×ïæïÔÅÃÜ", "\u00adÄxð\u0090£ªæ¼\u0096F®Ý0"), 0, false);
			_confirmPasswordEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_firstOptionCheckBox = new StyledCheckBox(Localization.GetText(Decode("\u0083§´°\u008C\u008Dß´o`g{2mOFKS#9 >\u0010", "{~\u001B²×ì}\u0016\u0094\"×L"), 0, false))
			{
				// The first option starts checked and the second unchecked, so a user who never
				// touches them sends true and false to the account service.
				State = CheckBoxState.On,
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = (base.MarginBottom = 3.0)
			};
			_secondOptionCheckBox = new StyledCheckBox(Localization.GetText(Decode("\f¡@Ì\u001b®\u008a¥ =²£\u0001¡", "é\u001CX\n4)\u0001¢"), 0, false))
			{
				State = CheckBoxState.Off,
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = (base.MarginBottom = 3.0)
			};
			Button button = new StyledButton(Localization.GetText(Decode("³\u0097ga{|\u000Ce_PW+b\u0010(\u0004\t\u001B\u0013<çèýìÎÓ", "\u0081è0]ò¼\u009Dt.zÛ_"), 0, false));
			button.HeightRequest = 28.0;
			button.HorizontalPlacement = WidgetPlacement.Fill;
			button.Clicked += OnSignUpClicked;
			LinkLabel linkLabel = new LinkLabel(Localization.GetText(Decode("y-*>6\u0007I\"\u001A\u001Bêä¿ÔðÁÄÚ", "\b@ìuø×N\u0082Ü-|"), 0, false));
			linkLabel.HeightRequest = 28.0;
			linkLabel.HorizontalPlacement = WidgetPlacement.Center;
			linkLabel.MarginTop = 10.0;
			linkLabel.NavigateToUrl += delegate
			{
				controller.ShowView<StartView>(ViewTransition.Back);
			};
			PackStart(_firstNameEntry);
			PackStart(_lastNameEntry);
			PackStart(_emailEntry);
			PackStart(_companyEntry);
			PackStart(_passwordEntry);
			PackStart(_confirmPasswordEntry);
			HBox hBox = new HBox
			{
				HeightRequest = 28.0,
				HorizontalPlacement = WidgetPlacement.Center
			};
			hBox.PackStart(_firstOptionCheckBox);
			hBox.PackStart(_secondOptionCheckBox);
			PackStart(hBox);
			PackStart(button);
			PackStart(linkLabel);
			_firstNameEntry.SetFocus();
			// Return submits only from the confirmation field, the last entry; Return in the
			// earlier fields does nothing.
			_confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
			// On Windows the button also submits on Return; on other platforms the link is instead
			// taken out of keyboard focus.
			if (PlatformInfo.IsWindows)
			{
				button.KeyReleased += OnSignUpButtonKeyReleased;
			}
			else
			{
				linkLabel.CanGetFocus = false;
			}
		}

		private async void OnSignUpClicked(object sender, EventArgs e)
		{
			await SignUpAsync();
		}

		private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e)
		{
			// Only the main Return key is checked here; keypad Enter does not submit, unlike on
			// the email request form.
			if (e.Key.Equals(Key.Return))
			{
				await SignUpAsync();
			}
		}

		/// <summary>
		/// Same scheme as the email request form: the sum of the first four key characters, plus
		/// 7·i, taken modulo 255, is XORed into each character.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		private async void OnSignUpButtonKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
			{
				await SignUpAsync();
			}
		}

		private async System.Threading.Tasks.Task SignUpAsync()
		{
			// When validation fails, no view changes, and the message ValidateInput stored on the
			// controller is the only visible result.
			if (ValidateInput())
			{
				_controller.ErrorMessage = "";
				_controller.ShowView<ProgressView>(ViewTransition.Forward);
				// The request starts only after this one-second wait, so the progress view is
				// shown for at least that long.
				await System.Threading.Tasks.Task.Delay(1000);
				// Each check box becomes true only when its state is CheckBoxState.On, and the
				// password values come from the Password property rather than Text.
				SignUpResult result = await _controller.AccountService.SignUpAsync(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text, _companyEntry.Text, _firstOptionCheckBox.State == CheckBoxState.On, _secondOptionCheckBox.State == CheckBoxState.On, SignUpOrigin.Desktop);
				if (result.IsSuccess())
				{
					_controller.ShowView<SuccessView>(ViewTransition.Forward);
					return;
				}
				// Only the first error is kept, and an empty list gives an empty string rather
				// than null before the form is shown again.
				_controller.ErrorMessage = result.Errors.FirstOrDefault() ?? "";
				_controller.ShowView<SignUpGuiComponent>(ViewTransition.Back);
			}
		}

		/// <summary>
		/// The checks run in a fixed order and return at the first failure, so each attempt sets
		/// only one message. For example, with an empty first name and a malformed email, only the
		/// first-name message appears. Emptiness of the email is tested before its format.
		/// </summary>
		private bool ValidateInput()
		{
			if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
			{
				_controller.ErrorMessage = Localization.GetText(Decode("÷Ó\u00A0¤\u00A0±ó¨\u0084\u0095\u0090o&B\u007FnWB\\^\u0006.<&(-\u000B\u001C\u001D", "AÄãÉî{Å\u00112|Þæ"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
			{
				_controller.ErrorMessage = Localization.GetText(Decode("ZLM_U&f\u00039:\r\u0005\\4éôýüòÄæÐËË\u0088¬¹¾", "Ë0ÜE\u0099Ib"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(_emailEntry.Text))
			{
				_controller.ErrorMessage = Localization.GetText(Decode("hZ[-'(x\u0011\u000B\u000C\u001B\u0017®ÊçæïÊÄÖýÒ§¤¸", "pÏ¼|Ì?n"), 0, false);
				return false;
			}
			if (!EmailValidator.IsValid(_emailEntry.Text))
			{
				_controller.ErrorMessage = Localization.GetText(Decode("\u0086\u00A0±»±\u0082Â¿\u0095e`~9WKZRV(,\n;<\r\u0007", "\r[,.RÏ=UÃ9èþÒ\u008C"), 0, false);
				return false;
			}
			if (string.IsNullOrWhiteSpace(_companyEntry.Text))
			{
				_controller.ErrorMessage = Localization.GetText(Decode("ÅáîúòÃ\u0085þÖ§®\u00A0û\u0091\u008A\u0099\u0082\u0091n`[fyQDPUZ", "\u009B=o9\u0086ì§¾B½5Ì\u000B¹"), 0, false);
				return false;
			}
			// A password passes only if it is not blank and has at least 8 characters. Eight
			// spaces fail the whitespace test even though their length is 8, and "abc1234" fails
			// on length.
			if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
			{
				_controller.ErrorMessage = Localization.GetText(Decode("`ô  Äj\u0019£h¦J\u008b|å\u001a¢vlìc»\u008ct", "\u001EÖ¶\u008D÷"), 0, false);
				return false;
			}
			// string.Equals compares ordinally and is case-sensitive, so "Secret12" and "secret12"
			// count as a mismatch.
			if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
			{
				_controller.ErrorMessage = Localization.GetText(Decode("·\u0093ce\u007Fp0iCTS/f\u001F7.\u0017\u001C\u001D\u000BäôÊúÒÌÞüÙË¥¥", "|/Lû\u009Cúãë\u000C\u009A¿Æ"), 0, false);
				return false;
			}
			// Reached only after all seven checks pass.
			return true;
		}
	}
}
