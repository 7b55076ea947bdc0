/*
 * Builds a small form with an email field, a submit button and a link back to the start view, and
 * sends the typed address to the account service. Clicking the button, pressing Return or keypad
 * Enter in the field, or on Windows pressing either key on the focused button all go through
 * SubmitAsync. SubmitAsync shows a progress view, waits, and then moves to a success view or back
 * to this view with the first error stored on the shared controller.
 */
using System;
using System.Linq;
using WelreLio.Common;
using WelreLio.Common.Accounts;
using Xwt;

namespace WelreLio.Desktop.UtilsGui
{
	public sealed class EmailRequestGuiComponent : VBox
	{
		private readonly AccountViewController _controller;

		private readonly TextEntry _emailEntry;

		public EmailRequestGuiComponent(AccountViewController controller)
		{
			_controller = controller;
			base.HeightRequest = 110.0;
			base.WidthRequest = 260.0;
			_emailEntry = new StyledTextEntry();
			_emailEntry.HeightRequest = 28.0;
			_emailEntry.PlaceholderText = Localization.GetText(Decode(",ôW!(\u0095¦\u001b", "j\u008FIg\u0089\t"), 0, false);
			_emailEntry.HorizontalPlacement = WidgetPlacement.Fill;
			_emailEntry.KeyReleased += OnEmailKeyReleased;
			Button button = new StyledButton(Localization.GetText(Decode(")nA ß\u001eîR_", "(\u0019\"Ò¼\u00abáé+a"), 0, false));
			button.HeightRequest = 28.0;
			button.HorizontalPlacement = WidgetPlacement.Fill;
			button.Clicked += OnSubmitClicked;
			LinkLabel linkLabel = new LinkLabel(Localization.GetText(Decode("Ó÷ÄÀÜÝï\u0084\u00A0±´\u008AÅ¾\u0096faa", "Ôò\u009B4QÏü"), 0, false));
			linkLabel.HorizontalPlacement = WidgetPlacement.Center;
			linkLabel.MarginTop = 10.0;
			linkLabel.NavigateToUrl += delegate
			{
				controller.ShowView<StartView>(ViewTransition.Back);
			};
			PackStart(_emailEntry);
			PackStart(button);
			PackStart(linkLabel, true);
			_emailEntry.SetFocus();
			if (PlatformInfo.IsWindows)
			{
				button.KeyReleased += OnSubmitButtonKeyReleased;
			}
		}

		private async void OnSubmitClicked(object sender, EventArgs e)
		{
			await SubmitAsync();
		}

		private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await SubmitAsync();
			}
		}

		private async void OnSubmitButtonKeyReleased(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
			{
				await SubmitAsync();
			}
		}

		private async System.Threading.Tasks.Task SubmitAsync()
		{
			// Clearing the error first stops a message from an earlier failed attempt from being
			// shown with the next result.
			_controller.ErrorMessage = "";
			_controller.ShowView<ProgressView>(ViewTransition.Forward);
			// The one-second wait runs before the request is sent, so the progress view stays up
			// at least that long.
			await System.Threading.Tasks.Task.Delay(1000);
			EmailRequestResult result = await _controller.AccountService.RequestEmailAsync(_emailEntry.Text);
			if (result.IsSuccess())
			{
				_controller.ShowView<SuccessView>(ViewTransition.Forward);
				return;
			}
			// Only the first error is kept, and an empty error list gives an empty string rather
			// than null.
			_controller.ErrorMessage = result.Errors.FirstOrDefault() ?? "";
			_controller.ShowView<EmailRequestGuiComponent>(ViewTransition.Back);
		}

		private static string Decode(string text, string key)
		{
			// The first four key characters are summed into one base value, so the key needs at
			// least four characters or indexing throws. Each character is then XORed with (base +
			// 7·i) % 255; % binds tighter than ^, so the mask stays within 0–254.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
