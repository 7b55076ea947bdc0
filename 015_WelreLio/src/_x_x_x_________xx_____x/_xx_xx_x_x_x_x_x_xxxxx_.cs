/*
 * Builds a vertical sign-up style form of six entry fields, two checkboxes, a submit button and a
 * link, and sends the entered values through the model. A click, or Return in the confirm-password
 * field (and, on macOS, on the button), runs SubmitAsync. SubmitAsync checks the fields in
 * Validate, and otherwise passes the values and checkbox states to a call on the model that
 * returns a response. The model is the only shared state: it receives message text and a generic
 * call for each outcome. Every visible text is produced at runtime by DecodeString and then passed
 * to a static helper.
 */
using System;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using Xwt;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio._x_x_x_________xx_____x;

public class _xx_xx_x_x_x_x_x_xxxxx_ : VBox
{
    /// <summary>
    /// Supplied by the constructor and used on every path: it holds the message text, receives the
    /// generic calls and performs the submit call.
    /// </summary>
    readonly _xxxx__x__________x_____ _model;

    readonly TextEntry _firstNameEntry, _lastNameEntry, _emailEntry, _additionalEntry;
    readonly PasswordEntry _passwordEntry, _confirmPasswordEntry;
    readonly CheckBox _firstOptionCheckBox, _secondOptionCheckBox;

    public _xx_xx_x_x_x_x_x_xxxxx_(_xxxx__x__________x_____ model)
    {
        _model = model;
        // Windows gets 40 more pixels of height (310 versus 270), while the width stays fixed at
        // 260.
        HeightRequest = _x_x___x_x_xx_xx_x_xx__x.IsWindows ? 310 : 270;
        WidthRequest = 260;

        // Each placeholder comes from DecodeString with its own text and key, then goes through
        // the same static helper with 0 and false; all entries share a 28-pixel height and fill
        // the width.
        _firstNameEntry = new ______x___x_x_xx__xx___x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("\u0082¤µ·\u008D\u008EÞ»\u0091adz5d@BDJ\u000B->?", "ÎÒØLU\u009F2XW\u009A"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        _lastNameEntry = new ______x___x_x_xx__xx___x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("XJK]WXh\u0001;<\u000B\u0007^;\u001FöøÝûÌÍ", @"kosq2\Ƽ\ä\ϓ˙\ȫ\Ũ0q"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        _emailEntry = new ______x___x_x_xx__xx___x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"ėɣœǭĜ÷Ű˹Ǘ\̧\Ƈÿ΅ć~\ǃǩ̒rhȸ\Ȇ\ŹWXVTX\hkechqjh\u007fv\~qf", "u^?Ä\u0011°àæÔ"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        _additionalEntry = new ______x___x_x_xx__xx___x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ÙÍÊÞÖ§é\u0082º»\u008A\u0084ß\u00ADsb|{}NO", "\u0014\u000B]!»\u0085"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        // The two password entries use another entry class and are read through Password rather
        // than Text, both in Validate and in SubmitAsync.
        _passwordEntry = new _xxx__x__x__x_x__x_xx_x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("qU\"&>?q*\u0002\u0013\u0012ì§ÀöíÖÛÜÈ¥", @"²ʐûơǜ˸iy}u"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        _confirmPasswordEntry = new _xxx__x__x__x_x__x_xx_x { HeightRequest = 28, PlaceholderText = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("SwD@\\]o\u0004 14\nE1\u0016îáççñóËÂËÈ©¿°", @"ŵü\ő\Ü\ϋ̓Ȏɞ˶{~y\Ͱ̹Ğ{y"), 0, false), HorizontalPlacement = WidgetPlacement.Fill, };
        _firstOptionCheckBox = new __xx___xx_xx__xxxxxx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"ĒŻņ̘\Ņ.\Óʪ\Ž\ĕ", "\u0018á§ÀX:TÉG©¿"), 0, false))
        {
            // The first checkbox starts checked and the second unchecked; SubmitAsync sends each
            // state as a boolean that is true only for On.
            State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3,
        };
        _secondOptionCheckBox = new __xx___xx_xx__xxxxxx(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"ª}\ή2\Ǐìvǫ\Ķ\Ö\Ŗ®Ȇȥ͙̤ɜ\Ŷ", "\u001D-ÉÆxb?\u0088bÚÂæ\u00AD!bQ"), 0, false))
        {
            State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Center, MarginTop = MarginBottom = 3,
        };
        
        var textBtn = new _xxxx__xx_xx_x__x_x____x(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"086W{|xvz\~\{\Ŀȇ\ȫ", "d\u00A0G\u008C\u0005Òp"), 0, false))
        {
            HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Fill,
        };
        
        textBtn.Clicked += OnSubmitButtonClicked;
                
        var linkBtn = new LinkLabel(_____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"PŰ\ś̄\Ķ\ƞ\ȑǟĪ\ſåïÙś", "×°iåeG"), 0, false))
        {
            HeightRequest = 28, HorizontalPlacement = WidgetPlacement.Center, MarginTop = 10
        };
        // Uses the same constant argument as the failure path of SubmitAsync, but with a different
        // type argument.
        linkBtn.NavigateToUrl += (sender, args) => model.___xx_xxxxx__xxx_xx___x<__x_xxxx_x_xx_x_xxxxxxx_>(_xxxxx__x_x_x_x_xxxx_._xxxxxxxxxx__xxxxxxx__x_);
        
        // Packing order fixes the top-to-bottom layout, and false keeps each widget at its
        // requested height instead of expanding.
        PackStart(_firstNameEntry, false);
        PackStart(_lastNameEntry, false);
        PackStart(_emailEntry, false);
        PackStart(_additionalEntry, false);
        PackStart(_passwordEntry, false);
        PackStart(_confirmPasswordEntry, false);
        var checkBoxRow = new HBox 
            { 
                HeightRequest = 28, 
                HorizontalPlacement = WidgetPlacement.Center, 
            };
        checkBoxRow.PackStart(_firstOptionCheckBox);
        checkBoxRow.PackStart(_secondOptionCheckBox);
        PackStart(checkBoxRow, false);
        PackStart(textBtn, false);
        PackStart(linkBtn, false);
        
        _firstNameEntry.SetFocus();
        
        // Pressing Return in the last field submits, so the form can be finished without reaching
        // for the button.
        _confirmPasswordEntry.KeyReleased += OnConfirmPasswordKeyReleased;
        
        // On macOS, Return on the focused button also submits; elsewhere the link is taken out of
        // keyboard focus.
        if (_x_x___x_x_xx_xx_x_xx__x.IsMacOS)
        {
            textBtn.KeyReleased += OnSubmitButtonKeyReleased;
        }
        else
        {
            linkBtn.CanGetFocus = false;
        }
    }
    
    /// <summary>
    /// Event handlers must return void, so this wraps SubmitAsync and awaits it.
    /// </summary>
    async void OnSubmitButtonClicked(object sender, EventArgs e) 
        => await SubmitAsync();

    /// <summary>
    /// Runs Validate first and stops if it fails. Otherwise it clears the message, makes a generic
    /// model call, waits, and sends all field values. The response decides which of two generic
    /// calls follows.
    /// </summary>
    async Task SubmitAsync()
    {
        if (!Validate())
        {
            return;
        }
            
        // Clearing the message first stops a previous validation or server error from staying
        // visible during the new attempt.
        _model.____xx_x_xx_xx________x_ = string.Empty;
        _model.___xx_xxxxx__xxx_xx___x<___xxx_x_x__xx__xx_xx_>(_xxxxx__x_x_x_x_xxxx_.__xxx_xxx___xxxxxxx_x_x);
            
        // A fixed one-second pause always comes before the request is sent.
        await Task.Delay(1000);
                    
        // Argument order is email, password, first name, last name, additional field, the two
        // checkbox flags, then a constant.
        var response = await _model._x_x_x__x_xxxx__xxx__x__._xxxxx_xxxxx_xx_xxxxx_xx(
            _emailEntry.Text,
            _passwordEntry.Password,
            _firstNameEntry.Text,
            _lastNameEntry.Text,
            _additionalEntry.Text,
            _firstOptionCheckBox.State == CheckBoxState.On,
            _secondOptionCheckBox.State == CheckBoxState.On,
            __xxx_____xx_xx_x_x__.____x___xx_x__xxx_xx_xxx);
            
        if (!response.__xx_x__x____xx__x_x__xx())
        {
            // Only the first error is kept; a failed response with no errors leaves the message
            // empty.
            _model.____xx_x_xx_xx________x_ = response.Errors.FirstOrDefault() ?? string.Empty;
            _model.___xx_xxxxx__xxx_xx___x<_xx_xx_x_x_x_x_x_xxxxx_>(_xxxxx__x_x_x_x_xxxx_._xxxxxxxxxx__xxxxxxx__x_);
            return;
        }
            
        _model.___xx_xxxxx__xxx_xx___x<_x_x__xxxxx_xx___xxx_xx_>(_xxxxx__x_x_x_x_xxxx_.__xxx_xxx___xxxxxxx_x_x);
    }

    async void OnConfirmPasswordKeyReleased(object sender, Xwt.KeyEventArgs e)
    {
        if (e.Key.Equals(Key.Return))
        {
            await SubmitAsync();    
        }
    }
    
    async void OnSubmitButtonKeyReleased(object sender, Xwt.KeyEventArgs e)
    {
        if (e.Key.Equals(Key.Return))
        {
            await SubmitAsync();    
        }
    }

    /// <summary>
    /// Checks the fields top to bottom and stops at the first failure, storing its message on the
    /// model. Only the first problem is reported, even when several fields are wrong.
    /// </summary>
    bool Validate()
    {
        if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("äÎÏÙÓ¤ä\u009D·¸\u008F\u0083Ú¶jybqqAk]I1=\u001E63\0", "©I9t`ò"), 0, false);
            return false;
        }

        if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("áÅÒÖ®¯á\u009A²\u0083\u0082\u009C×La|etJL~X33\041\u0006", @"Íͯ˺ء€\ŕ\ŖĂÙĻ"), 0, false);
            return false;
        }

        if (string.IsNullOrWhiteSpace(_emailEntry.Text))
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString(@"Ɔʆˆǻ\ƈƸƀ÷\ƍàՒҜ\ϼ\ϼ\Ћ҅ȷ˳\tȬʃ\Ħç۫\ǁ¢\Ģ\ģƿˤ", "¿ÏñÜËó4\n´ÂÄéß"), 0, false);
            return false;
        }

        // Whitespace is already excluded here, so the static email check only sees non-blank text.
        if (!__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x._x_x__xxxx___x_xxxxxxx_(_emailEntry.Text))
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("öÐ¡«¡²ò¯\u0085\u0096\u0091n)G{jBFX\\z+,=7", "¯:@\u00888\u0088NÃñ\u000B"), 0, false);
            return false;
        }

        if (string.IsNullOrWhiteSpace(_additionalEntry.Text))
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("eANZR#e\u001E6\u0007\u000E\0[1êùâññÁøÇÞ°§±º»", "í÷Ïkô/7Ä/S½Ú"), 0, false);
            return false;
        }

        // Whitespace-only passwords fail whatever their length, and any password under eight
        // characters fails; for example, a seven-character password is rejected.
        if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("ØÊËÝ×Øè\u0081»¼\u008B\u0087Þ¾\u0090plxrFyQDM2#!>", @"˻\ֆҬϫ\Įʟ{}|"), 0, false);
            return false;
        }

        // String.Equals compares ordinally, so a difference in case alone makes the two passwords
        // mismatch.
        if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
        {
            _model.____xx_x_xx_xx________x_ = _____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(DecodeString("I}zNFW\u0019r*+:4O8\u000E\u0005\u000EóäàýÓãÁûÓ·\u0087°¬¼\u008E", @"\Ƨ\Ó\̵ÖÝÀwĶ·"), 0, false);
            return false;
        }

        return true;
    }

    /// <summary>
    /// XORs each character with a mask from the key and the character's position. The key needs at
    /// least four characters, or indexing throws, and empty text returns an empty string.
    /// </summary>
    static string DecodeString(string text, string key)
    {
        // The sum of the first four key characters is cast to char, so it wraps at 65536.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // Because % binds tighter than ^, the mask is (seed + 7·i) mod 255. For i = 3 it is
            // (seed + 21) mod 255, so masks stay in 0–254.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
