/*
 * Builds the sign-in panel of the welcome page: an email field, a sign-in button and a link back
 * to the start view, stacked vertically. Clicking the button, or pressing Enter in the email field
 * (and, on Windows, on the focused button), runs LoginAsync. LoginAsync drives the page through
 * ProgressView and then to ConfirmationView or back to LoginView, passing any error text through
 * the page's ErrorMessage. Label texts are produced by DecodeString before being passed to
 * Localizer.
 */
using System;
using System.Linq;
using WelreLio.Shared;
using Xwt;

namespace WelreLio.Welcome
{
    public sealed class LoginView : VBox
    {
        private readonly WelcomePage _page;
        private readonly TextEntry _emailEntry;

        /// <summary>
        /// The page is kept so that later event handlers can switch views, set ErrorMessage and
        /// reach AccountService.
        /// </summary>
        public LoginView(WelcomePage page)
        {
            _page = page;

            HeightRequest = 110;
            WidthRequest = 260;

            _emailEntry = new StyledTextEntry { HeightRequest = 28, PlaceholderText = Localizer.GetText(LoginView.DecodeString("", "\t¨\u00832êp\u0087[&\u0080ÂV'+ì\u0014Ô"), 0, false), HorizontalPlacement = WidgetPlacement.Fill };
            // Enter in the email field submits directly, so the user does not have to tab to the
            // button.
            _emailEntry.KeyReleased += OnEmailKeyReleased;

            var button = new StyledButton(Localizer.GetText(LoginView.DecodeString("þ¨©£¹ºÊ§\u009D\u009Ehf!ExJOwT!.\"", "ÁO\u0003¦$C¸!¹æ½H"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill };
            button.Clicked += OnLoginClicked;

            var link = new LinkLabel(Localizer.GetText(LoginView.DecodeString("", "<²6®ÙÁ"), 0, false)) { HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10 };
            link.NavigateToUrl += (sender, e) =>
            {
                page.ShowView<StartView>(ViewTransition.Back);
            };

            PackStart(_emailEntry);
            PackStart(button);
            // The true argument lets the link expand into the space left under the entry and
            // button.
            PackStart(link, true);

            _emailEntry.SetFocus();

            // Only on Windows does Enter on the focused button trigger sign-in; elsewhere the
            // button reacts only to clicks.
            if (SystemInfo.IsWindows)
            {
                button.KeyReleased += OnLoginButtonKeyReleased;
            }
        }

        /// <summary>
        /// An async void handler is used because event signatures must return void; an exception
        /// from LoginAsync is not returned to any caller.
        /// </summary>
        private async void OnLoginClicked(object sender, EventArgs e)
        {
            await LoginAsync();
        }

        private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }

        private async void OnLoginButtonKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                await LoginAsync();
            }
        }

        /// <summary>
        /// The email text is sent as entered, with no local check. On failure, the first server
        /// error (or an empty string if there is none) is stored before LoginView is shown again.
        /// </summary>
        private async System.Threading.Tasks.Task LoginAsync()
        {
            _page.ErrorMessage = "";
            _page.ShowView<ProgressView>(ViewTransition.Forward);

            // The fixed one-second pause keeps ProgressView on screen for at least that long
            // before the request starts.
            await System.Threading.Tasks.Task.Delay(1000);

            var result = await _page.AccountService.SignInAsync(_emailEntry.Text);

            if (result.IsSuccess())
            {
                _page.ShowView<ConfirmationView>(ViewTransition.Forward);
            }
            else
            {
                // FirstOrDefault returns null for an empty error list, so the ?? turns that case
                // into an empty message.
                _page.ErrorMessage = System.Linq.Enumerable.FirstOrDefault(result.Errors) ?? "";
                _page.ShowView<LoginView>(ViewTransition.Back);
            }
        }

        /// <summary>
        /// Sums the first four characters of key into one char. Each character of value is then
        /// XORed with (sum + 7·i) % 255. For example, a sum of 100 gives 100 at position 0 and 107
        /// at position 1; at position 22 it gives 254 and at position 23 it wraps to 6. Applying
        /// the method again with the same key restores the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var temp = (char)((key[0] + key[1] + key[2] + key[3]));
            var charArray = value.ToCharArray();
            for (var i = 0; i < charArray.Length; i++)
            {
                charArray[i] = (char)(charArray[i] ^ (temp + i * 7) % 255);
            }
            return new string(charArray);
        }
    }
}
