/*
 * Builds the account-registration form: entries for first and last name, email, organization and a
 * password typed twice, two consent check boxes, a submit button and a link back to login.
 * Register runs on a button click, on Return in the confirm-password entry, or on Windows on
 * Return with the button focused. It first calls Validate, which stops at the first bad field and
 * puts a localized message in the shared window's Message. Only when every check passes does it
 * show the progress view and call AccountService.RegisterAsync with the entered values. It then
 * moves to the confirmation view, or back to this form with the first returned error.
 */
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common;
using WelreLio.Utilities;

namespace WelreLio.AccountViews;

public class RegisterView : VBox
{
    private readonly AccountWindow _window;
    private readonly TextEntry _firstNameEntry;
    private readonly TextEntry _lastNameEntry;
    private readonly TextEntry _emailEntry;
    private readonly TextEntry _organizationEntry;
    private readonly PasswordEntry _passwordEntry;
    private readonly PasswordEntry _confirmPasswordEntry;
    private readonly CheckBox _firstConsentCheckBox;
    private readonly CheckBox _secondConsentCheckBox;

    public RegisterView(AccountWindow window)
    {
        _window = window;
        // On Linux the form asks for 40 more pixels of height than on other platforms.
        HeightRequest = SystemInfo.IsLinux ? 310 : 270;
        WidthRequest = 260;

        _firstNameEntry = new ThemedTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.Translate(Unscramble("", "®\u0086)û@\u0005°"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _lastNameEntry = new ThemedTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.Translate(Unscramble("\u0087£°´°\u0081Ã¸\u0094dc\u007F6SG^@u#$5", "¤Ë¦¬Æ°|\u0094"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _emailEntry = new ThemedTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.Translate(Unscramble("", "cbHH;!\u0097aÃ9Ó\u000C("), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _organizationEntry = new ThemedTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.Translate(Unscramble("_KH\\XYk\0<=\u0008\u0006A#\u000EáùüøÍÂ", "\u0091¹\u008F@J\u000C7i\u009FFfD+"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _passwordEntry = new ThemedPasswordEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.Translate(Unscramble("", ""), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _confirmPasswordEntry = new ThemedPasswordEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.Translate(Unscramble("¸mj~vG\tbZ[*$\u007F\u001B0\u0008\u000B\u001D\tïÙñäíÒÃÁÞ", ""), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _firstConsentCheckBox = new ThemedCheckBox(Localizer.Translate(Unscramble("PrCE_P\u0010\t#43\u000FF!\u0013\n÷ç÷íÔÂÜ", ""), 0, false))
        {
            // The first consent starts checked, so a user who leaves it alone registers with that
            // consent set to true; the second starts unchecked.
            State = CheckBoxState.On,
            VerticalPlacement = WidgetPlacement.Center,
            MarginTop = MarginBottom = 3,
        };

        _secondConsentCheckBox = new ThemedCheckBox(Localizer.Translate(Unscramble("\u008A¼½\u008F\u0085\u0096ÖLhi|r\rc_LZ4('/\u0007\r9\u0019*àíþØÓÉÆØ", "\u00A0\u0019\u0098|N½Â_M"), 0, false))
        {
            State = CheckBoxState.Off,
            VerticalPlacement = WidgetPlacement.Center,
            MarginTop = MarginBottom = 3,
        };

        var bnt = new ThemedButton(Localizer.Translate(Unscramble("^HICYZj\u0007=>\t\t@6\u000EæëåýÞÅÎÛÎ¬½", "âÊwô^U"), 0, false))
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Fill
        };
        bnt.Clicked += async (sender, e) => await Register();

        var link = new LinkLabel(Localizer.Translate(Unscramble("x*+=78H!\u001B\u001Cëç¾ÛñÂÅÝ", "üTº0R°UH\u0088"), 0, false))
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 10
        };
        link.NavigateToUrl += (sender, e) =>
        {
            window.ShowView<LoginView>(Transition.Back);
        };

        PackStart(_firstNameEntry);
        PackStart(_lastNameEntry);
        PackStart(_emailEntry);
        PackStart(_organizationEntry);
        PackStart(_passwordEntry);
        PackStart(_confirmPasswordEntry);

        // Both check boxes share one centered row instead of taking a row each.
        var h1 = new HBox
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Center,
        };
        h1.PackStart(_firstConsentCheckBox);
        h1.PackStart(_secondConsentCheckBox);
        PackStart(h1);

        PackStart(bnt);
        PackStart(link);
        _firstNameEntry.SetFocus();

        // Only Key.Return is matched here, while the forgot-password form also accepts
        // NumPadEnter.
        _confirmPasswordEntry.KeyReleased += async (sender, e) =>
        {
            if (e.Key.Equals(Key.Return)) await Register();
        };
        if (SystemInfo.IsWindows)
        {
            bnt.KeyReleased += async (sender, e) =>
            {
                if (e.Key.Equals(Key.Return)) await Register();
            };
        }
        else
        {
            // Outside Windows the link cannot take keyboard focus.
            link.CanGetFocus = false;
        }
    }

    private async Task Register()
    {
        // When Validate fails nothing else happens here; the form stays put and Validate has
        // already set Message.
        if (Validate())
        {
            _window.Message = "";
            _window.ShowView<ProgressView>(Transition.Forward);

            // The delay starts after the progress view is shown, so that view stays up for at
            // least one second before the service call begins.
            await Task.Delay(1000);

            // Each consent is passed as true only when its box State is exactly On; any other
            // state passes false. Name, email and organization text go to the service as typed,
            // without trimming.
            var user = await _window.AccountService.RegisterAsync(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text,
                _lastNameEntry.Text, _organizationEntry.Text, _firstConsentCheckBox.State == CheckBoxState.On, _secondConsentCheckBox.State == CheckBoxState.On, ClientType.Desktop);

            if (user.IsSuccess())
            {
                _window.ShowView<ConfirmationView>(Transition.Forward);
            }
            else
            {
                _window.Message = user.Errors.FirstOrDefault() ?? "";
                // Message is set before the switch, so the error is in place when the form is
                // shown again with a back transition.
                _window.ShowView<RegisterView>(Transition.Back);
            }
        }
    }

    /// <summary>
    /// Same transform as in the forgot-password form: each character is XORed with (num + i * 7) %
    /// 255, num being the sum of the first four key characters. Example: num 250 gives masks 250, 2
    /// and 9 at positions 0 to 2, because 257 and 264 wrap past 255.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char num = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((num + i * 7) % 255));
        }

        return new string(array);
    }

    /// <summary>
    /// Checks run in a fixed order and return at the first failure, so only one message is shown at
    /// a time. For example, an empty last name together with a bad email reports only the last
    /// name.
    /// </summary>
    private bool Validate()
    {
        // IsNullOrWhiteSpace rejects null, empty and space-only text, but text with surrounding
        // spaces passes unchanged.
        if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
        {
            _window.Message = Localizer.Translate(Unscramble("\u0007#040\u0001C8\u0014åàþ¹ÓÌßÀÓ¯¯\u0089¿¯\u0097\u009F¼\u0098lm", "Ö\u001CtÛÈ%\u0001"), 0, false);
            return false;
        }

        if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
        {
            _window.Message = Localizer.Translate(Unscramble("LfwqKL\u001Cu/ ';r.\u0003\u0002\u000B\u0016èêØúÑÝþÖÓ\u00A0", "qúy\"c\u001Dê LÂ"), 0, false);
            return false;
        }
        
        if (string.IsNullOrWhiteSpace(_emailEntry.Text))
        {
            _window.Message = Localizer.Translate(Unscramble("", ""), 0, false);
            return false;
        }

        // Runs only after the blank check above, so EmailValidator never sees blank text.
        if (!EmailValidator.IsValid(_emailEntry.Text))
        {
            _window.Message = Localizer.Translate(Unscramble("", "\u008C£%w<\u0080$ª"), 0, false);
            return false;
        }

        if (string.IsNullOrWhiteSpace(_organizationEntry.Text))
        {
            _window.Message = Localizer.Translate(Unscramble("", "á.\u008FQÞx\u0082Û"), 0, false);
            return false;
        }

        // The password must be at least eight characters long and not all whitespace. Seven
        // letters fail on length, and eight spaces fail the whitespace test.
        if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
        {
            _window.Message = Localizer.Translate(Unscramble("¨\u009A\u009Bnfw9RJKZTo\u0001! <\u0008\u0002\u0016)áôýâóÑÎ", "R°[\u008EB\u001B$"), 0, false);
            return false;
        }

        // string.Equals compares exactly and case-sensitively, so "Secret12" and "secret12" do not
        // match. The confirm entry has no checks of its own besides this one.
        if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
        {
            _window.Message = Localizer.Translate(Unscramble("\u007F+(<89K \u001C\u001Dèæ¡Æü×ØÅÖ²£½\u0091³\u00AD\u0085\u0085µasm}", ""), 0, false);
            return false;
        }

        return true;
    }
}
