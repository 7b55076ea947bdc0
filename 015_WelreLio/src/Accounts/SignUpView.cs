/*
 * Collects first and last name, email, organization, a password typed twice and two opt-in
 * choices, checks them locally, then submits them through the account window's client as a desktop
 * sign-up. A click on the Sign Up button, a released Return in the confirm-password box and, on
 * Windows, a released Return on the focused button all call SignUpAsync. That method runs
 * ValidateInput first and sends nothing if it fails, leaving the first problem in the window's
 * shared ErrorMessage. After a request it shows a confirmation view on success, or returns to the
 * sign-up view with the first error the result carries.
 */
using Xwt;
using System;
using System.Threading.Tasks;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Results;
using WelreLio.Validation;

namespace WelreLio.Accounts
{
	public class SignUpView : VBox
	{
		readonly AccountWindow window;

		readonly TextEntry firstNameEntry;
		readonly TextEntry lastNameEntry;
		readonly TextEntry emailEntry;
		readonly TextEntry organizationEntry;
		readonly PasswordEntry passwordEntry;
		readonly PasswordEntry confirmPasswordEntry;
		readonly CheckBox primaryOptionCheckBox;
		readonly CheckBox secondaryOptionCheckBox;

		public SignUpView(AccountWindow accountWindow)
		{
			window = accountWindow;

			// Release builds ask for 310 units of height and other builds ask for 270.
			HeightRequest = Api.IsRelease ? 310 : 270;
			WidthRequest = 260;

			firstNameEntry = new StyledTextEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.GetText(Unscramble("\u0008:;\r\u0007\u0008X1ëìû÷\u008EáÇÇÏ·\u0084°µº", "Gq&oO}"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			lastNameEntry = new StyledTextEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.GetText(Unscramble("\x1Cã0-ÿó5sfawE", "`ãâ?¿Ä_\u001A\\Pgn"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			emailEntry = new StyledTextEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.GetText(Unscramble("\x14ü7s}b", "zâ(ñ"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			organizationEntry = new StyledTextEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.GetText(Unscramble("Ëª¦²¨äàÀãÆÇ", "²Uþm\u0099\u008EÔ?"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

            passwordEntry = new StyledPasswordEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.GetText(Unscramble("NxysIJ\u001Aw-.99p5\r\0\töçýò", "\u000E\u0092´´xs"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			confirmPasswordEntry = new StyledPasswordEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.GetText(Unscramble("", "#\u008C[5qP^ª¢ËWÜ\u001FÕ\u0014"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

			// The first option starts checked and the second unchecked. SignUpAsync sends each
			// one's state as a boolean, true only when the box is On.
			primaryOptionCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("üÖ§¡»¼Ì¥\u009F\u0090\u0097h#Z~UZ\\RJ1)!", "Ty®<\u0006|"), 0, false))
			{
				State = CheckBoxState.On,
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = MarginBottom = 3d
			};

			secondaryOptionCheckBox = new StyledCheckBox(Localizer.GetText(Unscramble("¨\u009A\u009Bnfw9RJKZTo\u0001!\"8\u0016\u000E\u0001\råãÇûÈÆËÜúÍ§¤º", "þC\t¡Áwz\u0008»d\u00A0Â\u0004"), 0, false))
			{
				State = CheckBoxState.Off,
				VerticalPlacement = WidgetPlacement.Center,
				MarginTop = MarginBottom = 3d
			};

			Button signUpButton = new StyledButton(Localizer.GetText(Unscramble("ª\u009C\u009Dhdu7lHI\\Rm\t#=>\u0012\u00085\u0018áæåùê", "\u00AD\r¦\u008D"), 0, false))
			{
				HeightRequest = 28d,
				HorizontalPlacement = WidgetPlacement.Fill
			};

			signUpButton.Clicked += OnSignUpClicked;

			LinkLabel signInLink = new LinkLabel(Localizer.GetText(Unscramble("\u008D¹¶²\u008A\u008BÝ¶mnyy0iCTS/", "ÿíÏªÚÝìêëÔà¹³"), 0, false)) {
				HorizontalPlacement = WidgetPlacement.Center, HeightRequest = 28d, MarginTop = 10d
			};
			signInLink.NavigateToUrl += (sender, e) =>
			{
				accountWindow.ShowView<SignInView>(Transition.Back);
			};

			PackStart(firstNameEntry);
			PackStart(lastNameEntry);
			PackStart(emailEntry);
			PackStart(organizationEntry);
			PackStart(passwordEntry);
			PackStart(confirmPasswordEntry);

			// Both check boxes sit side by side in one centered row, placed between the password
			// entries and the Sign Up button.
			HBox hBox = new HBox() { HeightRequest = 28d, HorizontalPlacement = WidgetPlacement.Center };
			hBox.PackStart(primaryOptionCheckBox);
			hBox.PackStart(secondaryOptionCheckBox);
			
			PackStart(hBox);
			PackStart(signUpButton);
			PackStart(signInLink);

			firstNameEntry.SetFocus();

			confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;

			// On Windows, releasing Return on the focused button also signs up. On other platforms
			// the sign-in link is instead taken out of keyboard focus.
			if (Api.IsWindows)
			{
				signUpButton.KeyReleased += OnSignUpButtonKeyReleased;
			}
			else
			{
				signInLink.CanGetFocus = false;
			}
		}

		async void OnSignUpClicked(object sender, EventArgs e) => await SignUpAsync();

		/// <summary>
		/// Only the main Return key counts here, not keypad Enter, unlike the handlers in the reset
		/// view.
		/// </summary>
		async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
			{
				await SignUpAsync();
			}
		}
		
		async void OnSignUpButtonKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key.Equals(Key.Return))
			{
				await SignUpAsync();
			}
		}

		/// <summary>
		/// Does nothing more when validation fails, so the entries and the error that ValidateInput
		/// set stay as they are. Otherwise it clears the error, holds the progress view for at
		/// least one second, and then sends the fields with SignUpSource.Desktop. The organization
		/// is sent in the fourth parameter position after the names.
		/// </summary>
		async Task SignUpAsync()
		{
			if (ValidateInput())
			{
				window.ErrorMessage = "";

				window.ShowView<ProgressView>(Transition.Forward);

				await Task.Delay(1000);

				SignUpResult result = await window.Client.SignUpAsync(emailEntry.Text, passwordEntry.Password,
					firstNameEntry.Text, lastNameEntry.Text, organizationEntry.Text, primaryOptionCheckBox.State == CheckBoxState.On,
					secondaryOptionCheckBox.State == CheckBoxState.On, SignUpSource.Desktop);

				if (result.IsSuccess())
				{
					window.ShowView<ConfirmationView>(Transition.Forward);
				}
				else
				{
					// A failed result with no errors gives an empty message rather than null.
					window.ErrorMessage = result.Errors.FirstOrDefault() ?? "";

					window.ShowView<SignUpView>(Transition.Back);
				}
			}
		}
		
		/// <summary>
		/// Checks the fields in display order and stops at the first failure, writing that check's
		/// localized message to the window and returning false. It returns true only when every
		/// check passes. Text that is only whitespace counts as empty.
		/// </summary>
		bool ValidateInput()
		{
			if (string.IsNullOrWhiteSpace(firstNameEntry.Text))
			{
				window.ErrorMessage = Localizer.GetText(Unscramble("ÆàñûñÂ\u0082ÿÕ¦¡¡ø\u0090\u008D\u0098\u0081\u0090ooI\u007FoW_|X-\"", "jI4\u009Arb"), 0, false);
				return false;
			}

			if (string.IsNullOrWhiteSpace(lastNameEntry.Text))
			{
				window.ErrorMessage = Localizer.GetText(Unscramble("ù\u00ADª¾¶\u0087É¢\u009A\u009Bme<TIT]\\R$\u00060++(\u000C\u0019\u001E", "ç¬êÎë¬ÔôÕÜ©Õú"), 0, false);
				return false;
			}

			if (string.IsNullOrWhiteSpace(emailEntry.Text))
			{
                window.ErrorMessage = Localizer.GetText(Unscramble("àpùsþ·º\x1D»Ù¿¿À\x18ß¦ß¤³·¤", "YÑ6ó5÷w"), 0, false);
				return false;
			}

			// The format check runs only after the blank check, so a blank address gets the
			// blank-field message and not the format one.
			if (!EmailValidator.IsValid(emailEntry.Text))
			{
				window.ErrorMessage = Localizer.GetText(Unscramble("Âäõ÷ÍÎ\u009EûÑ¢¥½ô¨\u0086\u0099\u0097\u0091lhVw@AC", "á\u000Fé«¾,\u00A0'ÒPR"), 0, false);
				return false;
			}

			if (string.IsNullOrWhiteSpace(organizationEntry.Text))
			{
                window.ErrorMessage = Localizer.GetText(Unscramble("ÈèÌø ð\x04ÓÉðñùî", "¬¢Ì·×Ú¿¶µÂÉî"), 0, false);
				return false;
			}

			// The whitespace test runs first, so Length is read only when the password is not
			// null. A seven-character password is rejected and an eight-character one passes. A
			// password of spaces fails even if it is long enough.
			if (string.IsNullOrWhiteSpace(passwordEntry.Password) || passwordEntry.Password.Length < 8)
			{
				window.ErrorMessage = Localizer.GetText(Unscramble("ÔþÿÉÃÔ\u0094\u008D§¨¿³Ê¢\u009C\u008F`dfrMEXAN/5*", "³:x*ð³MN\u0004&ì\u0001"), 0, false);
				return false;
			}

			// string.Equals compares ordinally, so passwords that differ only in letter case count
			// as a mismatch, and a null confirmation also fails.
			if (!passwordEntry.Password.Equals(confirmPasswordEntry.Password))
			{
                window.ErrorMessage = Localizer.GetText(Unscramble("·\u0093ce\u007Fp0iCTS/f\u001F7.\u0017\u001C\u001D\u000BäôÊúÒÌÞüÙË¥¥", "¦ã§£¼¸šøñë¥ëë«®"), 0, false);
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Uses the same steps as the reset view: the seed is the sum of the key's first four
		/// chars, and char i is XORed with (seed + 7·i) mod 255. A key shorter than four chars
		/// throws IndexOutOfRangeException.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] +
				key[2] + key[3]);
			char[] chc = text.ToCharArray();
			for (int i = 0; i < chc.Length; i++) { chc[i] = (char)(chc[i] ^ (c + i * 7) % 255); }
			return new string(chc);
		}
	}
}
