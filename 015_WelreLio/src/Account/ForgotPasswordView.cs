/*
 * Builds the password-reset form of the account window as a vertical stack: an email entry, a
 * submit button and a link back to the login view. Return or NumPadEnter in the entry, a button
 * click, or on Windows Return or NumPadEnter with the button focused each run
 * RequestPasswordReset. That method shows a progress view on the shared AccountWindow and asks its
 * AccountService to reset the password for the typed address. It then moves to a confirmation
 * view, or back to this form with the first error placed in the window's Message.
 */
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common;

namespace WelreLio.AccountViews;

public sealed class ForgotPasswordView : VBox
{
    private readonly AccountWindow _window;
    private readonly TextEntry _emailEntry;

    public ForgotPasswordView(AccountWindow window)
    {
        _window = window;
        HeightRequest = 110;
        WidthRequest = 260;

        _emailEntry = new ThemedTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(Unscramble("", ""), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _emailEntry.KeyReleased += async (sender, e) =>
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter) await RequestPasswordReset();
        };
        var bnt = new ThemedButton(Localizer.GetText(Unscramble("", "ÐG\\Þ\u008A,È"), 0, false))
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Fill
        };
        bnt.Clicked += async (sender, e) => await RequestPasswordReset();
        var link = new LinkLabel(Localizer.GetText(Unscramble("", "aSÝï¯\u0098"), 0, false))
        {
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 10
        };
        link.NavigateToUrl += (sender, e) =>
        {
            window.ShowView<LoginView>(Transition.Back);
        };

        PackStart(_emailEntry);
        PackStart(bnt);
        PackStart(link, true);
        _emailEntry.SetFocus();
        if (SystemInfo.IsWindows)
        {
            bnt.KeyReleased += async (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) await RequestPasswordReset();
            };
        }
    }

    private async Task RequestPasswordReset()
    {
        // Message is cleared first so that after this attempt it holds only an error from this
        // attempt, or nothing.
        _window.Message = "";
        _window.ShowView<ProgressView>(Transition.Forward);

        await Task.Delay(1000);

        var user = await _window.AccountService.ResetPasswordAsync(_emailEntry.Text);

        if (user.IsSuccess())
        {
            _window.ShowView<ConfirmationView>(Transition.Forward);
        }
        else
        {
            // A failed result with no errors leaves Message as an empty string rather than null.
            _window.Message = user.Errors.FirstOrDefault() ?? "";
            _window.ShowView<ForgotPasswordView>(Transition.Back);
        }
    }

    /// <summary>
    /// XORs each character with (num + i * 7) % 255, where num is the sum of the first four key
    /// characters. The mask depends only on key and position, so applying it twice with the same
    /// key restores the text. Example: num 100 gives masks 100, 107 and 114 at positions 0 to 2.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        var num = (char) (key[0] + key[1] + key[2] + key[3]);
        var array = text.ToCharArray();
        for (var i = 0; i < array.Length; i++)
        {
            array[i] = (char) (array[i] ^ ((num + i * 7) % 255));
        }

        return new string(array);
    }
}
