/*
 * Builds a vertical form of six entry fields, two check boxes, a submit button and a link, and
 * runs sign-up when the button is clicked or Return is released in the confirm field.
 * ValidateInput checks the fields in order and stops at the first problem, storing its text on the
 * controller. SignUpAsync goes on only when ValidateInput passes. It then calls the controller's
 * generic method, waits a second, sends the field values and check box states to an asynchronous
 * call, and calls the generic method again with a type chosen by the result. Every displayed text
 * comes from GetText applied to Decode output.
 */
using System.Linq;
using WelreLio._x_xx__xx_____xxx___x__x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______;

public class __________xx_x__x__x_xx : VBox
{
    /// <summary>
    /// Shared by every handler: SignUpAsync and ValidateInput write its string property and call
    /// its generic method, and the link handler calls that method too.
    /// </summary>
    private readonly _x_xxxxx___x__xx_______ _controller;
    private readonly TextEntry _firstNameEntry;
    private readonly TextEntry _lastNameEntry;
    private readonly TextEntry _emailEntry;
    private readonly TextEntry _additionalInfoEntry;
    private readonly PasswordEntry _passwordEntry;
    private readonly PasswordEntry _confirmPasswordEntry;
    private readonly CheckBox _firstOptionCheckBox;
    private readonly CheckBox _secondOptionCheckBox;

    public __________xx_x__x__x_xx(_x_xxxxx___x__xx_______ controller)
    {
        _controller = controller;

        // The height depends on a static flag of __xxxxxxx_x__xx____xx_x_: 310 when it is true,
        // 270 otherwise; the width is 260 in both cases.
        HeightRequest = __xxxxxxx_x__xx____xx_x_._xx_x_x__xxxx___xxx__x ? 310 : 270;

        WidthRequest = 260;

        // Each entry is an instance of __x__x_x___x_xx_xxxx___x, which must derive from TextEntry
        // to be stored here; all share height 28 and centred placement.
        _firstNameEntry = new __x__x_x___x_xx_xxxx___x()
        {
            HeightRequest = 28,

            PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("", ")42SÜ|Æ3\""), 0, false),

            HorizontalPlacement = WidgetPlacement.Center
        };

        _lastNameEntry = new __x__x_x___x_xx_xxxx___x()
        {
            HeightRequest = 28,

            PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("\u0004./93\u0004D=\u0017\u0018ïãº×ÃÚÄùß¨©", "µçWK(\u008D\u000B:è¨ÉßL"), 0, false),

            HorizontalPlacement = WidgetPlacement.Center
        };

        _emailEntry = new __x__x_x___x_xx_xxxx___x()
        {
            HeightRequest = 28,

            PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("", "Ý¢\u001B\u008DZ\u0005"), 0, false),

            HorizontalPlacement = WidgetPlacement.Center
        };

        _additionalInfoEntry = new __x__x_x___x_xx_xxxx___x()
        {
            HeightRequest = 28,

            PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("", "`*&«y\u009F"), 0, false),

            HorizontalPlacement = WidgetPlacement.Center
        };

        // Password fields use _x____xxx_x_x___x_xxxx_x, assignable to PasswordEntry, so
        // SignUpAsync and ValidateInput read their Password property rather than Text.
        _passwordEntry = new _x____xxx_x_x___x_xxxx_x()
        {
            HeightRequest = 28,

            PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("åÁÎÚÒ£å\u009E¶\u0087\u008E\u0080Û¬exanOUJ", "?¸;n"), 0, false),

            HorizontalPlacement = WidgetPlacement.Center
        };

        _confirmPasswordEntry = new _x____xxx_x_x___x_xxxx_x()
        {
            HeightRequest = 28,

            PlaceholderText = ______x_x__xxxx_x_xx__.GetText(Decode("ÁåòöÎÏ\u0081úÒ£¢¼÷£\u0088\u0080\u0093\u0095vfBxSTYZN'", "{pê®#~n\u0092ðy]"), 0, false),

            HorizontalPlacement = WidgetPlacement.Center
        };

        // The first box starts checked and the second unchecked; SignUpAsync turns each into a
        // bool by comparing State with CheckBoxState.On.
        _firstOptionCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(Decode("\u0007#040\u0001C8\u0014åàþ¹ÐÀÛÀÖ¤¼»³¯", ""), 0, false)) { State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Start, MarginTop = MarginBottom = 3 };

        _secondOptionCheckBox = new ______xx___x__x_x__x_xxx(______x_x__xxxx_x_xx__.GetText(Decode("¼ifbz{\rf^_V(c\u001D5\u0016\u000C\u0002\u0012\rñé÷ÓÏüÊ×Ð\u0086¹³°\u008E", ""), 0, false)) { State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Start, MarginTop = MarginBottom = 3 };

        Button submitButton = new __x__x__x___x______xxxx_(______x_x__xxxx_x_xx__.GetText(Decode("ëßÜ¨¤µ÷¬\u0088\u0089\u009C\u0092*H`|ASKt_ %$6+", "náiõû¥"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center };

        // Clicking here and releasing Return in the confirm field both lead to the same
        // SignUpAsync, so both paths validate and submit the same way.
        submitButton.Clicked += async (sender, e) =>
        {
            await SignUpAsync();
        };

        var link = new LinkLabel(______x_x__xxxx_x_xx__.GetText(Decode("\r962\n\u000B]6îïæø³èÄÕÐ®", "êUSµ¯ð"), 0, false)) { HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Start, MarginTop = 10 };

        link.NavigateToUrl += (sender, e) => _controller.__xx_xx__x___xxxx___x_x_<___x_xxxx_xx_x_x_x__x___>(_x_xx____x__xxx______x_.__xx_xxx___x_x___x___xx_);

        // Packing order sets the top-to-bottom order on screen; passing false keeps each child
        // from expanding to fill spare height.
        PackStart(_firstNameEntry, false);
        PackStart(_lastNameEntry, false);
        PackStart(_emailEntry, false);
        PackStart(_additionalInfoEntry, false);
        PackStart(_passwordEntry, false);
        PackStart(_confirmPasswordEntry, false);

        var optionsBox = new HBox
        {
            HeightRequest = 28,
            HorizontalPlacement = WidgetPlacement.Start
        };
        optionsBox.PackStart(_firstOptionCheckBox);
        optionsBox.PackStart(_secondOptionCheckBox);

        PackStart(optionsBox, false);
        PackStart(submitButton, false);
        PackStart(link, false);

        _firstNameEntry.SetFocus();

        _confirmPasswordEntry.KeyReleased += async (sender, e) =>
        {
            if (e.Key.Equals(Key.Return))
            {
                await SignUpAsync();
            }
        };

        // With the flag set, releasing Return on the submit button also starts sign-up; without
        // it, the link is taken out of keyboard focus instead.
        if (__xxxxxxx_x__xx____xx_x_._xx___x_x_xx__xxx_xx___)
            submitButton.KeyReleased += async (sender, e) =>
            {
                if (e.Key.Equals(Key.Return))
                {
                    await SignUpAsync();
                }
            };
        else
            link.CanGetFocus = false;
    }

    private async System.Threading.Tasks.Task SignUpAsync()
    {
        if (ValidateInput())
        {
            // The controller string is cleared before the first generic call, so text from an
            // earlier failed attempt is not carried over.
            _controller.__x_x__x___x__x__xxxx_x_ = "";

            _controller.__xx_xx__x___xxxx___x_x_<__xxxxxxxx__x____xx_x>(_x_xx____x__xxx______x_.____xxxx_x__xxxxx___xxxx);

            // A fixed one-second pause comes between that call and the awaited sign-up request.
            await System.Threading.Tasks.Task.Delay(1000);

            // Arguments go in the order email, password, first name, last name, additional info,
            // the two check box states, then a static value of ___x________x__xxxx___.
            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x_xx_x_x_xx___xx___x_ result =
                    await _controller._____xxx_x_x_____x_x_xx._xx_____xxxx__xx_xxxx__(_emailEntry.Text, _passwordEntry.Password, _firstNameEntry.Text, _lastNameEntry.Text, _additionalInfoEntry.Text, _firstOptionCheckBox.State == CheckBoxState.On, _secondOptionCheckBox.State == CheckBoxState.On, ___x________x__xxxx___._x___x_x__xx___xxxxx__);

            // When the result's boolean method returns true, the controller's generic method gets
            // __x__xxxx_x___x____x. Otherwise the first entry of result.Errors, or an empty string
            // when there is none, is stored, and this class's own type is passed.
            if (result.___xxx_xxxxx___x_xxx_xxx())
                _controller.__xx_xx__x___xxxx___x_x_<__x__xxxx_x___x____x>(_x_xx____x__xxx______x_.____xxxx_x__xxxxx___xxxx);
            else
            {
                _controller.__x_x__x___x__x__xxxx_x_ = result.Errors.FirstOrDefault() ?? "";

                _controller.__xx_xx__x___xxxx___x_x_<__________xx_x__x__x_xx>(_x_xx____x__xxx______x_.__xx_xxx___x_x___x___xx_);
            }
        }
    }

    /// <summary>
    /// Checks run in a fixed order and return at the first failure, so each call stores at most one
    /// message. True means every check passed and nothing was written to the controller.
    /// </summary>
    private bool ValidateInput()
    {
        if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("Âäõ÷ÍÎ\u009EûÑ¢¥½ô¬\u0081\u009C\u0085\u0094kkUsS[[x\\).", "K==À\u001FRÄ\u0005"), 0, false);

            return false;
        }
        if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("lFWQ+,|\u0015\u000F\0\u0007\u001BRÎãâëöÈÊøÚ±½\u009E¶³\u0080", "½xY\u0098"), 0, false);

            return false;
        }
        if (string.IsNullOrWhiteSpace(_emailEntry.Text))
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("Ìæ÷ñËÌ\u009Cõ¯\u00A0§»ò®\u0083\u0082\u008BiiiPqBC]", "Ij\u0089K¡"), 0, false);

            return false;
        }
        // Runs only after the email text is known to be non-blank; its outcome comes from a helper
        // on __xxxxxx_x_x___x_xx___x.
        if (!__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__.______x__xxxxx__x___x_x(_emailEntry.Text))
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("ÀáäÖ³âÄõïÐâÅãÈ¶òæÚ´ô\u008B", "·k××Ð\u0098MP"), 0, false);

            return false;
        }

        if (string.IsNullOrWhiteSpace(_additionalInfoEntry.Text))
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("YMJ^V'i\u0002:;\n\u0004_5\u0016õþýõÅüÃÒÌ«\u00AD¾¿", "ö\u001AÙ2.\u001B,9¹?Á"), 0, false);

            return false;
        }
        // A password needs at least 8 characters and must not be all whitespace: "abc1234" (7)
        // fails on length, eight spaces fail the whitespace test, and "abcd1234" passes.
        if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("ÀáïæµµÊ°õÈ¬Ì¸·Ë¶¨ºÙ¸ú\u00A1\u0093º", "×À	±O"), 0, false);

            return false;
        }
        // string.Equals compares ordinally and case-sensitively, so "Abcd1234" and "abcd1234"
        // count as a mismatch.
        if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
        {
            _controller.__x_x__x___x__x__xxxx_x_ = ______x_x__xxxx_x_xx__.GetText(Decode("RtEG]^n\u000B!25\rD!\u0019\u000CõúûéÆÚôØðª¸\u009E»\u0095\u008B\u0087", ")è\túÉ"), 0, false);

            return false;
        }

        return true;
    }

    /// <summary>
    /// Sums the first four characters of key into a char seed, then XORs each text character at
    /// index i with (seed + 7i) % 255. For a seed of 100, index 0 uses 100 and index 3 uses 121.
    /// The mask stays in 0..254, so only the low byte of a character changes. The output is as long
    /// as text, and applying Decode again with the same key restores the input.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);

        var chars = text.ToCharArray();

        for (var index = 0; index < chars.Length; ++index)
            chars[index] = (char)(chars[index] ^ (((seed + (index * 7))) % 255));

        return new string(chars);
    }
}
