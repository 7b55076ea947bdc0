/*
 * Collects an email address and asks the account window's client to send a password reset request
 * for it. Clicking the button, releasing Return or keypad Enter in the email box, or (on Windows
 * only) releasing either key on the focused button all lead to one async routine. That routine
 * clears the window's shared error message and switches to a progress view. It then shows a
 * confirmation view on success, or comes back to this view with the first error the result
 * carries.
 */
using Xwt;
using System;
using System.Threading.Tasks;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Results;

namespace WelreLio.Accounts
{
	public sealed class ResetPasswordView : VBox
	{
		readonly AccountWindow window;

		readonly TextEntry emailEntry;

		public ResetPasswordView(AccountWindow accountWindow)
		{
			window = accountWindow;

            HeightRequest = 110d;
			WidthRequest = 260d;

			emailEntry = new StyledTextEntry()
			{
				HeightRequest = 28d,
				PlaceholderText = Localizer.Get(Unscramble("YMJ^V'i\u0002:;\n\u0004_-\u000CãÿúúÏÌÿÅû¨\u00ADº¶", "èÉê³ÐìýÖÔÑ¸ÕÕ"), 0, false),
				HorizontalPlacement = WidgetPlacement.Fill
			};

            emailEntry.KeyReleased += OnEmailKeyReleased;

			Button resetButton = new StyledButton(Localizer.Get(Unscramble("]IFBZ[m\u0006>?6\u0008C'\u001EìíÕúÿÌÀ", "D½ÏG\tsLEeÇ"), 0, false))
			{
				HeightRequest = 28d,
				HorizontalPlacement = WidgetPlacement.Fill
			};

			resetButton.Clicked += OnResetClicked;

			LinkLabel signInLink = new LinkLabel(Localizer.Get(Unscramble("Hz{MGH\u0018q+,;7N+\u0001\u0012\u0015í",
				"C\u0084ÎuØ"), 0, false)) {
				HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10d
			};
			signInLink.NavigateToUrl += (sender, e) =>
			{
				accountWindow.ShowView<SignInView>(Transition.Back);
			};

            PackStart(emailEntry);
			PackStart(resetButton);
			PackStart(signInLink, true);

			emailEntry.SetFocus();

			// Releasing Enter on the focused button starts a reset only on Windows; on other
			// platforms only a click on it does.
			if (Api.IsWindows)
			{
				resetButton.KeyReleased += OnResetButtonKeyReleased;
			}
		}

		async void OnResetClicked(object sender, EventArgs e) =>
		   await ResetPasswordAsync();

		/// <summary>
		/// Applies a char-wise XOR, which undoes itself when applied twice. The key's first four
		/// chars are summed into a seed, and char i is XORed with (seed + 7·i) mod 255, so only the
		/// low byte of each char can change. The key must have at least four chars. For example, a
		/// seed of 300 gives a mask of 45 at i = 0 and (300 + 14) mod 255 = 59 at i = 2.
		/// </summary>
		static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] +
				key[2] + key[3]);
			char[] chc = text.ToCharArray();
			for (int i = 0; i < chc.Length; i++) { chc[i] = (char)(chc[i] ^ (c + i * 7) % 255); }
			return new string(chc);
		}
		
		async void OnEmailKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await ResetPasswordAsync();
			}
		}
		
		async void OnResetButtonKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await ResetPasswordAsync();
			}
		}

		/// <summary>
		/// The old error is cleared first so it isn't shown during a new attempt, and the progress
		/// view stays up for at least one second before the request is sent.
		/// </summary>
		async Task ResetPasswordAsync()
		{
			window.ErrorMessage = "";

			window.ShowView<ProgressView>(Transition.Forward);

			await Task.Delay(1000);

			PasswordResetResult result = await window.Client.RequestPasswordResetAsync
				(emailEntry.Text);

			if (result.IsSuccess())
			{
				window.ShowView<ConfirmationView>(Transition.Forward);
			}
			else
			{
				// A failed result with no errors gives an empty message rather than null.
				window.ErrorMessage = result.Errors.FirstOrDefault() ?? "";

				window.ShowView<ResetPasswordView>(Transition.Back);
			}
		}
	}
}
