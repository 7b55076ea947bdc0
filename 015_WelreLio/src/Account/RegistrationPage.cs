/*
 * Builds two Xwt account pages, a registration form and a password reset request form. Both are
 * hosted by an AccountWindow: they switch screens through its ShowPage and report messages through
 * its ErrorMessage. Every placeholder and label text goes through a private DecodeText routine and
 * then through Localizer.GetText. Submitting, by button or Enter key, shows the progress page,
 * waits one second and calls the host's AccountClient. It then moves forward to the confirmation
 * page on success, or back to the form with the first returned error. Registration runs
 * client-side checks in a fixed order first; the reset request sends the email text as entered.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Common;
using WelreLio.Utilities;

namespace WelreLio.AccountViews { 
/// <summary>
/// The constructor creates every widget and then packs them in display order, so the on-screen
/// order follows the PackStart calls, not the field declarations. The entry and checkbox fields are
/// read again when the form is submitted.
/// </summary>
public class RegistrationPage : VBox // Регистрация
{
    private readonly AccountWindow host;
    private readonly TextEntry firstNameEntry,
        lastNameEntry,
        emailEntry,
        phoneEntry;
    private readonly PasswordEntry passwordEntry,
        confirmPasswordEntry;

    private readonly CheckBox newsletterCheckBox,
        offersCheckBox;
    public RegistrationPage(AccountWindow accountWindow) {
        // Large layouts get 40 extra pixels of height (310 instead of 270); the width is fixed
        // either way.
        this.HeightRequest = PlatformInfo.UsesLargeLayout ? 310 : 270;
        this.WidthRequest = 260;
        this.host = accountWindow;
        firstNameEntry = new StyledTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("/&,º¶±0iO9mZt==GLkj}¶ÁÂ", "®Õ|L9Gö"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        lastNameEntry = new StyledTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("nXYS)*z\u0017\r\u000E\u0019\u0019PÉíàîïÉÂÓ", "7Eu8~"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        emailEntry = new StyledTextEntry // Почта
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("ÈúûÍÇÈ\u0098ñ«¬»·Î¢\u0083\u0094\u0095h", ""), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        phoneEntry = new StyledTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("})&\":;M&\u001E\u001F\u0016è£ÁèÇÛÞÖÓ\u00A0", "çA\u0002\u000EPj"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        passwordEntry = new StyledPasswordEntry// Пароль
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("\u0014>?\t\u0003\u0014TÍçèÿó\u008AûÓÊ³°¡§¸", "S·\u0098¬"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        confirmPasswordEntry = new StyledPasswordEntry// Повтор
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("AervNO\u0001zR#\"<w#\u0008\0\u0013\u0015ñçÁùìÕÚÛÉ¦", "\u008BõH;§f\u0010¿J] "), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };


        // The newsletter box starts checked and the offers box unchecked; RegisterAsync sends both
        // states to the server as booleans.
        this.newsletterCheckBox = new StyledCheckBox(Localizer.GetText(DecodeText("¢Ñùû", "¾ÛØ÷¢ôB#[àö+"), 0, false))
        { State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Start };
        this.offersCheckBox = new StyledCheckBox(Localizer.GetText(DecodeText("})&\":;M&\u001E\u001F\u0016è£ÝõÖÌÂÒÍ±©·\u0093\u008F¼\u008A\u0097\u0090G~rsO", "\u000F «^NôÝ0LAh"), 0, false))
        { State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Start };

        var registerButton = new StyledButton(Localizer.GetText(DecodeText("ÿ«¨¼¸¹Ë\u00A0\u009C\u009Dkg>Tl@MG_\0+,9(\n\u001F", ""), 0, false))
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Fill
        };
        // A click, Enter in the confirm-password box and, where the platform allows it, Enter on
        // this button all lead to the same RegisterAsync.
        registerButton.Clicked += OnRegisterClicked;

        var loginLink = new LinkLabel(Localizer.GetText(DecodeText("0\u0012ãåÿð°éÃÔÓ¯æ\u0083¹º\u008D\u0085", ""), 0, false))
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 10
        };
        // The link's URL is ignored; activating it only slides back to the login page.
        loginLink.NavigateToUrl += (object sender, NavigateToUrlEventArgs e) =>
            accountWindow.ShowPage<LoginPage>(SlideDirection.Back);

        PackStart(firstNameEntry, false);
        PackStart(lastNameEntry, false);
        PackStart(emailEntry, false);
        PackStart(phoneEntry, false);
        PackStart(passwordEntry, false);
        PackStart(confirmPasswordEntry, false);


        // Both checkboxes share one right-aligned row of fixed height.
        Xwt.HBox optionsBox = new Xwt.HBox { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.End };
        optionsBox.PackStart(newsletterCheckBox);
        optionsBox.PackStart(offersCheckBox);
        PackStart(optionsBox, false);


        PackStart(registerButton, false);
        PackStart(loginLink, false);

        firstNameEntry.SetFocus();

        confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
        // When the platform flag is false, the button gets no Enter handler and the login link is
        // also removed from keyboard focus.
        if (PlatformInfo.SupportsButtonKeyFocus)
        {
            registerButton.KeyReleased += OnRegisterButtonKeyReleased;
        }
        else
        {
            loginLink.CanGetFocus = false;
        }
    }

    private async void OnRegisterClicked(object sender, EventArgs e) => await RegisterAsync();

    /// <summary>
    /// Builds the seed as the sum of key[0] through key[3], cast to char, so only the first four
    /// characters of key count. Each character is then XORed with (seed + 7 * index) % 255. For
    /// example, a key whose first four characters sum to 300 gives the character at index 2 a mask
    /// of (300 + 14) % 255 = 59. Because XOR is its own inverse, applying the routine twice with
    /// the same key returns the input.
    /// </summary>
    private static String DecodeText(String text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var charArray = text.ToCharArray();
        for (var i = 0; i < charArray.Length; i++)
        {
            // % binds tighter than ^, so the mask is always in 0–254 and only the low eight bits
            // of each character can change.
            charArray[i] = (char)(charArray[i] ^ (seed + i * 7) % 255);

        }
        return new string(charArray);
    }


    /// <summary>
    /// Only Key.Return triggers submission here; the reset page also accepts NumPadEnter.
    /// </summary>
    private async void OnConfirmPasswordKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key.Equals(Key.Return))
        {
            await RegisterAsync();
        }
    }

    private async void OnRegisterButtonKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key.Equals(Key.Return))
        {
            await RegisterAsync();
        }
    }

    /// <summary>
    /// Does nothing if validation fails; ValidateInput has then already set the error message and
    /// the page stays as it is.
    /// </summary>
    private async System.Threading.Tasks.Task RegisterAsync()
    {
        if (ValidateInput())
        {
            // Clears any earlier error before leaving the form, so a stale message is not shown
            // with a new result.
            host.ErrorMessage = "";
            host.ShowPage<ProgressPage>(SlideDirection.Forward);
            // The one-second pause runs before the request, so the progress page stays visible for
            // at least that long.
            await System.Threading.Tasks.Task.Delay(1000);
            // Arguments go in the order email, password, first name, last name, phone, newsletter,
            // offers, device name; the entry texts are sent as typed, without trimming.
            var result = await host.AccountClient.RegisterAsync
            (emailEntry.Text, passwordEntry.Password, firstNameEntry.Text, lastNameEntry.Text, phoneEntry.Text
            , newsletterCheckBox.State == CheckBoxState.On, offersCheckBox.State == CheckBoxState.On,
                  ClientInfo.DeviceName
            );
            if (result.IsSuccess())
            {
                host.ShowPage<ConfirmationPage>(SlideDirection.Forward);
            }
            else
            {
                // Only the first server error is shown; if the list is empty, the message is
                // blank.
                host.ErrorMessage = result.Errors.FirstOrDefault() ?? "";
                host.ShowPage<RegistrationPage>(SlideDirection.Back);
            }
        }
    }

    /// <summary>
    /// Returns false at the first failing check and sets exactly one message, so the order of the
    /// checks decides which error the user sees.
    /// </summary>
    private bool ValidateInput()
    {
        if (String.IsNullOrWhiteSpace(firstNameEntry.Text))
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("9íêþöÇ\u0089âÚÛª¤ÿ\u0095¶\u0095\u009E\u009D\u0095dLxjlRcUV'", ""), 0, false);
            return false;
        }
        if (String.IsNullOrWhiteSpace(lastNameEntry.Text))
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("þ¨©£¹ºÊ§\u009D\u009Ehf![tWX[W'\u000B/&(-\u000B\u001C\u001D", "¯\u001Eùòd=Dá²à"), 0, false);
            return false;
        }
        if (String.IsNullOrWhiteSpace(emailEntry.Text))
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("1\u0015âæþÿ±êÂÓÒ¬ç\u009D¾\u00AD\u0096\u0085\u009D\u009DGdq~r", "¬Ú\"Ë³ü°)\\"), 0, false);
            return false;
        }
        // The format check runs only after the blank check, so empty input always gets the
        // blank-field message.
        if (!StringExtensions.IsValidEmail(emailEntry.Text))
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("\r962\n\u000B]6îïæø³íÅÄØ¬®ª\u0090±\u0082\u0083\u009D", "\u008EýXdº\u0088ã"), 0, false);
            return false;
        }
        if (String.IsNullOrWhiteSpace(phoneEntry.Text))
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("¬\u0086\u0097\u0091jk=VNOFX\u0013\t\"!*\t\t\t \u000FæøÿùòÃ", "ô\u000FÂ\"=î\u0003ø"), 0, false);
            return false;
        }
        // Input that is blank or all whitespace fails regardless of length; otherwise "abcdefg" (7
        // characters) fails and "abcdefgh" (8) passes.
        if (String.IsNullOrWhiteSpace(passwordEntry.Password) || passwordEntry.Password.Length < 8)
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("ÀÑËÁÊ«¼½½ì®²ÚÛâÝÝÖÐÓá\x15\x0e\x11Æââ", ""), 0, false);
            return false;
        }
        // string.Equals compares ordinally, so passwords that differ only in letter case count as
        // different.
        if (!passwordEntry.Password.Equals(confirmPasswordEntry.Password))
        {
            host.ErrorMessage = Localizer.GetText(DecodeText("çÃÐÔÐ¡ã\u0098´\u0085\u0080\u009EÙ®g~glM[TDz*\u0002<.,\t\u001B\u0015\u0015", "8ñ0IUõØ"), 0, false);
            return false;
        }
        return true;
    }
}
/// <summary>
/// Same host contract and submit flow as the registration page, with a single email field.
/// </summary>
public sealed class PasswordResetRequestPage : VBox
{
    private readonly AccountWindow host;
    private readonly TextEntry emailEntry;

    public PasswordResetRequestPage(AccountWindow accountWindow)
    {
        host = accountWindow;
        this.HeightRequest = 110;
        this.WidthRequest = 260;

        emailEntry = new StyledTextEntry
        {
            HeightRequest = 28,
            PlaceholderText = Localizer.GetText(DecodeText("Ì½ÐÒ\x1Awxzu", "jàõõÒÕvÒ\u007FK)ÇR«sè"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        // Enter
        emailEntry.KeyReleased += OnEmailKeyReleased;

        var sendButton = new StyledButton(Localizer.GetText(DecodeText("âÄÕ×\u00AD®þ\u009B±\u0082\u0085\u009DÔQl~s[HMZV", "Ï+p;lÄl\u0018{^"), 0, false))
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Fill
        };
        sendButton.Clicked += OnSendClicked;

        var loginLink = new LinkLabel(Localizer.GetText(DecodeText("©ÕÛÜÁêð¬¯ÊÉÁ¯¨À°¿°ÆÀ¾üÇÒÇ³£¯»", "\u0093|ê_\u008FÚõ¾.Ê\tB"), 0, false))
        {
            HorizontalPlacement = WidgetPlacement.Center,
            MarginTop = 10
        };

        loginLink.NavigateToUrl += (object sender, NavigateToUrlEventArgs e) =>
            accountWindow.ShowPage<LoginPage>(SlideDirection.Back);

        PackStart(emailEntry, false);
        PackStart(sendButton, false);
        // Only the login link is packed with expand set, so it takes up any extra height below the
        // button.
        PackStart(loginLink, true);

        emailEntry.SetFocus();

        if (PlatformInfo.SupportsButtonKeyFocus)
        {
            sendButton.KeyReleased += OnSendButtonKeyReleased;
        }
    }
    private async void OnSendClicked(object sender, EventArgs e) => await RequestResetAsync();

    private static String DecodeText(String text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var charArray = text.ToCharArray();
        for (var i = 0; i < charArray.Length; i++)
        {
            charArray[i] = (char)(charArray[i] ^ (seed + i * 7) % 255);

        }
        return new string(charArray);
    }


    /// <summary>
    /// Both the main Enter key and the keypad Enter submit the request.
    /// </summary>
    private async void OnEmailKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
            await RequestResetAsync();
        }
    }

    private async void OnSendButtonKeyReleased(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
        {
            await RequestResetAsync();
        }
    }

    /// <summary>
    /// The email is not checked before sending; whatever the entry holds, including empty text,
    /// goes to RequestPasswordResetAsync.
    /// </summary>
    private async System.Threading.Tasks.Task RequestResetAsync()
    {
        host.ErrorMessage = "";
        host.ShowPage<ProgressPage>(SlideDirection.Forward);
        await System.Threading.Tasks.Task.Delay(1000);
        var result = await host.AccountClient.RequestPasswordResetAsync(emailEntry.Text);
        if ( result.IsSuccess())
        {
            host.ShowPage<ConfirmationPage>(SlideDirection.Forward);
        }
        else
        {
            host.ErrorMessage = result.Errors.FirstOrDefault() ?? "";
            // On failure, returns to the reset form with the first server error, or with a blank
            // message if the list is empty.
            host.ShowPage<PasswordResetRequestPage>(SlideDirection.Back);
        }
    }
}
}
