/*
 * Builds a fixed-size vertical sign-up form with six text fields, two check boxes, a submit button
 * and a link, and sends the entered data to a request call on the shared context. The button,
 * Return in the confirm field and, under a static flag, Return on the button all run SubmitAsync.
 * SubmitAsync checks the fields first with Validate, which stops at the first problem and writes
 * its message to a string property on the context. After a valid check it clears that message,
 * calls the context's generic method, waits, sends the request, and calls that method again with a
 * different type depending on whether the response reports failure.
 */
using WelreLio.__xxxxxx_____xxxx_xxx_x;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___xxxx_xx__xxxx_____x_;
using WelreLio.____xx___xx__x_xxxxxx_x;
using WelreLio.__xx_xxxx_x___xxx_xx__x;
using WelreLio.__xx__xxxxxx___x___x_xx_;
using Xwt;
using WelreLio._xxx_____xx_x_x_xx__x;

namespace WelreLio.__x_xxxx____xx_xxx_xx;

public class __xx__xx_x____x_xx___xx_ : VBox
{
	//Wiring
    private readonly _xx_xxx__x_xxx_x_x_xxx _context;

    //Controles
    private readonly TextEntry _firstNameEntry, _lastNameEntry, _emailEntry, _organizationEntry;
    private readonly PasswordEntry _passwordEntry, _confirmPasswordEntry;
    private readonly CheckBox _firstOptionCheckBox, _secondOptionCheckBox;
    public __xx__xx_x____x_xx___xx_(_xx_xxx__x_xxx_x_x_xxx context)
	{
		_context = context;

        // When the static flag is true the form is 40 units taller, 310 instead of 270.
        HeightRequest = _x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__ ? 310 : 270;
        WidthRequest = 260;

        _firstNameEntry = new _xx___xxx_x__xxxx_xx
        {
            HeightRequest = 28,
            PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("ÔþÿÉÃÔ\u0094\u008D§¨¿³Ê\u00AD\u009B\u008Br|AwpA", "L,LYM\"F"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _lastNameEntry = new _xx___xxx_x__xxxx_xx
        {
            HeightRequest = 28,
            PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("òÔ¥§½¾Î«\u0081\u0092\u0095j%^xSS`TQ&", "}ëA\u000C~/\u0082Æ\u0006c¸øÕU*\u0086]"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _emailEntry = new _xx___xxx_x__xxxx_xx
        {
            HeightRequest = 28,
            PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("lFWQ+,|\u0015\u000F\0\u0007\u001BRÆçðñó", "\u0011%¹8G\u009EÇ"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _organizationEntry = new _xx___xxx_x__xxxx_xx
        {
            HeightRequest = 28,
            PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("èÚÛ\u00AD§¨ø\u0091\u008B\u008C\u009B\u0097/]|soJJ_\\", "®-@\u0090c"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _passwordEntry = new ___xx__xx__xx__xxxxxx_xx
        {
            HeightRequest = 28,
            PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("pR#%?0p)\u0003\u0014\u0013ï¦ß÷î×ÜÝË¤", "ýì\u0097±^õ\u0086[&"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        _confirmPasswordEntry = new ___xx__xx__xx__xxxxxx_xx
        {
            HeightRequest = 28,
            PlaceholderText = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("AervNO\u0001zR#\"<w#\u0008\0\u0013\u0015ñçÁùìÕÚÛÉ¦", "³Êö\u008F\u008F"), 0, false),
            HorizontalPlacement = WidgetPlacement.Fill
        };
        // The chained assignment gives both top and bottom margins the value 3. This box starts
        // checked and the next starts unchecked, so by default the request gets true for the first
        // option and false for the second.
        _firstOptionCheckBox = new ___xxx__xxx__xxxxxx_x_(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("¿ùÿüÓÐÜò×ÖÕ", "¸\u0096º¡°½³À×"), 0, false)){State = CheckBoxState.On, VerticalPlacement = WidgetPlacement.Start, MarginTop = MarginBottom = 3};
        _secondOptionCheckBox = new ___xxx__xxx__xxxxxx_x_(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0088º»\u008D\u0087\u0088Ø±jkzt\u000FaABX6.!-\u0005\u0003'\u001B(æëüÚíÇÄÚ", "\u001FMõjU\u008EºT*"), 0, false)){State = CheckBoxState.Off, VerticalPlacement = WidgetPlacement.Start, MarginTop = MarginBottom = 3};
        var button = new _x_xx__xxxxxx_x_x_x_xx_x(_xxxxx__xxxxxxx_xx____xx.GetText(Decode(")\u001D\u001Aîæ÷¹ÒÊËÚÔï\u008B½³¼\u0090\u008E³\u009Abgzxi", "\u0016_àØÿÃ¤\u009FË"), 0, false))
		{
			HeightRequest = 28,
			HorizontalPlacement = WidgetPlacement.Fill
		};
		// Clicking only awaits SubmitAsync, so clicks and the Return handlers below all take the
		// same validation and request path.
		button.Clicked += async (sender, e) => { await SubmitAsync(); };
		var linkButton = new LinkLabel(_xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u008C¦·±\u008B\u008CÜµnofx3hDUP.", "\u0087\u0019ì;gY"), 0, false))
		{
			HeightRequest = 28,
			HorizontalPlacement = WidgetPlacement.Start,
			MarginTop = 10
		};
		// The link calls the context's generic method with the same second argument used on
		// failure in SubmitAsync, but with a different type argument.
		linkButton.NavigateToUrl += (sender, e) => { _context.__xxxxxx_x_x__x____x__x<___xxx__x____xx_xx_xxx__>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx); };

		PackStart(_firstNameEntry);
		PackStart(_lastNameEntry);
		PackStart(_emailEntry);
		PackStart(_organizationEntry);
		PackStart(_passwordEntry);
		PackStart(_confirmPasswordEntry);
		// The two check boxes share one horizontal row rather than stacking like the fields.
		var checkBoxRow = new HBox
		{
			HeightRequest = 28,
			HorizontalPlacement = WidgetPlacement.Start
		};
		checkBoxRow.PackStart(_firstOptionCheckBox);
		checkBoxRow.PackStart(_secondOptionCheckBox);
		PackStart(checkBoxRow);
		PackStart(button);
		PackStart(linkButton);

		//init controles
		_firstNameEntry.SetFocus();

		//eventos
		_confirmPasswordEntry.KeyReleased += async (sender, e) =>
		{
			// Pressing Return in the last field submits without reaching the button.
			if (e.Key.Equals(Key.Return)) await SubmitAsync();
		};

		// When the flag is false, the button gets no Return handler and the link is taken out of
		// focus order.
		if (_x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx)
		{
			button.KeyReleased += async (sender, e) =>
			{
				if (e.Key.Equals(Key.Return))
				{
					await SubmitAsync();
				}
			};
		}
		else linkButton.CanGetFocus = false;
	}

	private async Task SubmitAsync()
	{
		if (Validate())
		{
			// The message is cleared before the request, so an old validation message does not
			// remain while it runs.
			_context.___x__xx_xx_x_x_xx = "";
			_context.__xxxxxx_x_x__x____x__x<_____x__xx_x__xx_x____x>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);

			// Waits one second between the first call to the context's method and the request.
			await Task.Delay(1000);

			// The check box states are turned into booleans here, and a static value goes as the
			// last argument.
			var response = await _context._x__xx__xxx__xxxxx___x_._xxx_x_x__________xxx_xx(
													_emailEntry.Text, _passwordEntry.Password,
													_firstNameEntry.Text,
													_lastNameEntry.Text,
													_organizationEntry.Text,
													_firstOptionCheckBox.State == CheckBoxState.On,
													_secondOptionCheckBox.State == CheckBoxState.On,
													_xx_x____x_____x__x__.__x_x_xxxxx___x_x____x_x);

			if (!response._xxx___x_x__x_x__x_x__x_())
			{
                // The null-forgiving operator assumes Errors is set on failure. An empty list
                // gives FirstOrDefault null, which becomes an empty message.
                _context.___x__xx_xx_x_x_xx = response.Errors!.FirstOrDefault() ?? "";
				// On failure this form's own type is passed, with the same second argument the
				// link uses.
				_context.__xxxxxx_x_x__x____x__x<__xx__xx_x____x_xx___xx_>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx___x_x_xx______xx);
				return;
			}

			// On success the same second argument as before the request is used, with a third
			// type.
			_context.__xxxxxx_x_x__x____x__x<_x_x__x__x_x___xx_xx__x>(__xxxxxxxxxxx__x_x_x_xx_._xx__xx_____x_x__x_xxx);

		}
	}

	private bool Validate()
	{
		// Checks run in field order, and the first failure sets the message and returns false, so
		// the user sees one message at a time.
		if (string.IsNullOrWhiteSpace(_firstNameEntry.Text))
		{
			_context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("OYPYXQYPHSR`cQp_", "\u008B<ß®µÑ\u0097°D"), 0, false);
			return false;
		}

		if (string.IsNullOrWhiteSpace(_lastNameEntry.Text))
		{
			_context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode(")\u001D\u001Aîæ÷¹ÒÊËÚÔï\u0085¦¥®\u008D\u0085\u0095µ`{{X|IN", "Ëx¼l+"), 0, false);
			return false;
		}

		if (string.IsNullOrWhiteSpace(_emailEntry.Text))
		{
            _context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("®\u0098\u0099lhi;PLMXV\u0011\u000B$'(\u000B\u0007\u00172\u0013äåÿ", "Å\u008D³±\u0087\u0081Ð¼\u0089×"), 0, false);
			return false;
		}

		// Email format is checked only after the field is known not to be blank.
		if (!WelreLio.__x___x___xx__x_x_xxxxx._x_xxxxxx_x___x_xxx__x_.___xxx_xxxxx____x_xx_xx(_emailEntry.Text))
		{
			_context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("J|}OEV\u0016s)*=5L \u001E\u0001\u001Féå÷ßÌÉÆÚ", "Mµí\u001DÇíð\u0006 $ØÜ"), 0, false);
			return false;
		}

		if (string.IsNullOrWhiteSpace(_organizationEntry.Text))
		{
			_context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("2.}l~yú¬ãèîøð¹void", "¤ã\u0087Xù"), 0, false);
			return false;
		}

        // Eight spaces fail the whitespace test, and "abc" fails the length test because 3 is less
        // than 8.
        if (string.IsNullOrWhiteSpace(_passwordEntry.Password) || _passwordEntry.Password.Length < 8)
        {
            _context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("¬\u0086\u0097\u0091jk=VNOFX\u0013\r%$8\u000C\u000E\n%\u001Dðùæ÷íÂ", "¦Üõù¤\u00AE¾¦»ç"), 0, false);
            return false;
        }

		// Password is known to be non-null here because the check above passed. string.Equals
		// compares ordinally, so any difference in case fails.
		if (!_passwordEntry.Password.Equals(_confirmPasswordEntry.Password))
		{
			_context.___x__xx_xx_x_x_xx = _xxxxx__xxxxxxx_xx____xx.GetText(Decode("í\u00ADÏä£©¬¢¶¨¾¹¾¿íî·ú¬ùªÇËñàÅñÔÙðúÿÜíÓáû", "b\u0014$@\u0006fÝE3"), 0, false);
			return false;
		}

		return true;
	}
	private static string Decode(string value, string key)
	{
		// Each key must have at least four characters, and only the first four are summed into the
		// starting mask. Adding the chars gives an int, and the cast keeps its low 16 bits.
		char xorValue = (char)(key[0] + key[1] + key[2] + key[3]); char[] buffer = value.ToCharArray();
		for (int i = 0; i < buffer.Length; i++)
		{
			// The mask grows by 7 per index and is taken modulo 255, so it stays between 0 and 254
			// and only the low eight bits change. For a key sum of 300, index 0 uses 45 and index
			// 1 uses 52. Applying the same key twice gives back the input.
			buffer[i] = (char)(buffer[i] ^ ((xorValue + (i * 7)) % 255));
		}
		return new string(buffer);
	}
}
