/*
 * Builds a confirmation dialog whose confirm button is sensitive only once both checkboxes are
 * ticked. The constructor stores the title and the success flag, and Initialize lays out the
 * labels and checkboxes from language-pack strings. Only after that does the constructor attach
 * the Toggled handlers, because the checkbox fields are null until Initialize runs. OnToggled is
 * the single place that recomputes the button state.
 */
namespace WelreLio.Desktop;

using WelreLio.Desktop.Ticket;
using Xwt;

public class BroadcastYesNoDialog : VerticalResizeDialog
{
	Xwt.CheckBox _facebookCheckBox;
	Xwt.CheckBox _twitterCheckBox;

	string _title;
	bool _isSuccessful;
	public BroadcastYesNoDialog(string title, bool isSuccessful) : base()
	{
		_title = title;
		_isSuccessful = isSuccessful;

		Initialize();

		_facebookCheckBox.Toggled += (_, _) =>
		{
			OnToggled();
		};

		_twitterCheckBox.Toggled += (_, _) =>
		{
			OnToggled();
		};
	}

	void OnToggled()
	{
		// Both boxes must be On. Any other mix, including just one ticked, leaves the confirm
		// button insensitive.
		_confirmButton.Sensitive = _facebookCheckBox.State == CheckBoxState.On && _twitterCheckBox.State == CheckBoxState.On;
	}

	void Initialize()
	{
		Title = _title;
		Width = 350;

		AddButtons( TreeConfig.SingletonLanguagePack.GetString( Unscramble("", ""), 0, false ), new string[] { TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "\u00169P5 ç"), 0, false ) } );
		var vbox = new VBox();
		Content = vbox;

		var label = new ResourceLabel( TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "\\¨+¹×l-7\u000EÜå-"), 0, false ) )			{MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};
		Label _warningLabel = null;
		// The extra warning label is built only for a successful outcome. Otherwise it stays null
		// and is skipped when packing.
		if (_isSuccessful)
		{
			_warningLabel = new ResourceLabel( TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "^[Î\u009EÊâ\u008C±üî"), 0, false ) )			{MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};
		}

		_facebookCheckBox = new CheckBox( TreeConfig.SingletonLanguagePack.GetString( Unscramble("£\u0087\u0094\u0090kl<XSTGRR\u00018011!\u0018\u001D\u001F¬ÀØöèÀíñÛ¢£º¦", "RE\u0005KOöÊ\u0018ãË0"), 0, false ) )			{MarginLeft = 20};
		_twitterCheckBox = new CheckBox( TreeConfig.SingletonLanguagePack.GetString( Unscramble("XJK]WXh\t17\u0007\u001D\u00155\u000Cäåý´õÀÆÅþ¥¥¼¶\u0094¥\u008B\u00A0\u0092`d||", ""), 0, false ) )			{MarginLeft = 20};

		vbox.PackStart(label);
		if (_warningLabel != null)
		{
			vbox.PackStart(_warningLabel);
		}

		vbox.PackStart(_facebookCheckBox);
		vbox.PackStart(_twitterCheckBox);

		// Syncs the button with the checkboxes' starting state before any toggle event can fire.
		OnToggled();
	}

	static string Unscramble(string text, string key)
	{
		// Keys shorter than four chars return the text unchanged. Otherwise the seed is the sum of
		// the first four key chars, wrapped to 16 bits, and each char is XORed with (seed + 7·i) %
		// 255. For example, with seed 100 the char at index 2 is XORed with 114. The mask never
		// exceeds 254, so only the low byte of each char changes.
		if (key.Length < 4) return text;
		var seed = (char)(key[0] + key[1] + key[2] + key[3]);
		var chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
