/*
 * A modal dialog asks the user to confirm switching a setting on or off, with the message chosen
 * by direction, a button that passes a fixed string to a helper, and a checkbox whose state is
 * copied into a shared static flag on every toggle. ShowIfNeeded opens it only when another shared
 * flag already equals the requested direction. If the returned choice matches one localized text,
 * that flag is flipped and the new value is forwarded to a helper. Each displayed text is a
 * localization lookup of a string first run through DecodeString.
 */
using WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x;
using WelreLio._xx_x_xxxxxxxxxx__x_____;
using WelreLio._xx__xx___x__xxx____xxx_xx_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

public class FeatureToggleDialog : _xx___xxx_xx____xx_x_xx
{
	private Xwt.CheckBox optionCheckBox;

	private WelreLio._x_xx_xxxxxxx__xxxx__x__.___xx_xx_xx_x_xxxx___x_x.___x____x____x_xxxxx_x_ section;

	private readonly bool enabling;

	public FeatureToggleDialog(bool enabling)
	{
		// Stored before BuildContent runs, because the message label text depends on it.
		this.enabling = enabling;
		_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x___xxx_xxxxxxx_x_x_x__(this, true);
		BuildContent();
	}

	private void BuildContent()
	{
		base.Title = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u0083§´°\u008C\u008Dß¿rf~}u@YuJV0(&\u000F\u0007\u001A\u0004Y*ìøÿÿ", "Ý~úp\u0083W\u0019ð"), 0, false);
		base.Width = 450.0;
		__x_x____xxx_xxx_x__xx_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ThP_]Wn\u001E+&", "¿i\u009DO\u001FYîÆÈ|´'ê¹PD"), 0, false), new string[] { WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false) });
		Xwt.VBox box = new Xwt.VBox
		{
			Spacing = 20.0
		};
		base.Content = box;
		Xwt.Label messageLabel = new Xwt.Label(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(enabling ? DecodeString("", ")6e«ÅpÖí´&\u0002sÍ\u0089") : DecodeString("", "\u0008µX\u0006D"), 0, false));
		box.PackStart(messageLabel);
		Xwt.HBox buttonRow = new Xwt.HBox();
		box.PackStart(buttonRow);
		Xwt.Button linkButton = new Xwt.Button(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("½hicyz\nl@X0/'6/'\u0018\u0018\u000E\u001AôÙñèÖ\u0087üÒß·¢\u009Eµ\u0093\u008D", ""), 0, false));
		linkButton.Clicked += delegate
		{
			_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xxx_x_xx_x__x__xxx_x_xx(DecodeString(")<;&.^D]\u000E÷ð\u00A0áôÆÈÃÙÖ¨ã·´\u008FÆ\u0094\u0098\u009Du\"crLM_@Mh+!;\u0011\0\u0006\u0015\u000E©ïàðÖÂÜ\u0098Õ°¹¤½", "\u0013%6Ò\u00ADè A"));
		};
		buttonRow.PackStart(linkButton);
		optionCheckBox = new Xwt.CheckBox(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("bDUW-.~\u0010,\u0004\u001C\u001B\u0013âûËäôÒÎÀí¥´ºû\u0098\u008C¤\u009E\u008CRbc|rGkVYV(", "S©²vâzG`·I"), 0, false));
		optionCheckBox.Toggled += delegate
		{
			// Only the On state writes true; Off and Mixed both write false.
			_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___x_xxx_x__xxxx____x_xx = optionCheckBox.State == Xwt.CheckBoxState.On;
		};
		box.PackStart(optionCheckBox);
	}

	internal static void ShowIfNeeded(bool enabling)
	{
		// Equivalent to the flag equalling enabling.
		if (enabling && _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_ || !enabling && !_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_)
		{
			FeatureToggleDialog dialog = new FeatureToggleDialog(enabling);
			if (dialog.___xx_xxxxx_________xx_x(_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_) == WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "ºÕ$\u001DKbÓ6|\u0088L"), 0, false))
			{
				// The flag becomes the opposite of the argument, so a repeat call with the same
				// argument no longer opens the dialog.
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_ = !enabling;
				_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xx_x__________x___x_x_x(!enabling);
			}
		}
	}

	private static string DecodeString(string text, string key)
	{
		// The key must hold at least four characters; their sum, truncated to a char, seeds the
		// mask.
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			// The mask rises by 7 per index and wraps below 255, so with a seed of 10 index 2 is
			// XORed with 24; XOR makes encoding and decoding the same call.
			array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
		}
		return new string(array);
	}
}
