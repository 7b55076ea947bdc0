/*
 * Builds a share confirmation dialog for a named plot whose confirm button is enabled only when
 * both checkboxes are ticked. The isFirstShare flag picks between two sets of strings for the
 * title, headline and warning, and the title and headline are formatted with the plot name.
 * Initialize must create the checkboxes before the constructor attaches their Toggled handlers.
 * OnToggled recomputes the button state on each toggle.
 */
namespace WelreLio.Desktop;

using WelreLio.Desktop.Ticket;
using Xwt;
using Xwt.Drawing;

public class BroadcastYesNoPlotDialog : VerticalResizeDialog
{
	Xwt.CheckBox _facebookCheckBox;
	Xwt.CheckBox _twitterCheckBox;

	string _plotName;
	bool _isFirstShare;
	public BroadcastYesNoPlotDialog(string plotName, bool isFirstShare) : base()
	{
		_plotName = plotName;
		_isFirstShare = isFirstShare;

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
		_confirmButton.Sensitive = _facebookCheckBox.State == CheckBoxState.On && _twitterCheckBox.State == CheckBoxState.On;
	}

	void Initialize()
	{
		// Both branches pass the plot name as the single format argument, so either string
		// receives it.
		Title = _isFirstShare 
				? TreeConfig.SingletonLanguagePack.GetString( Unscramble("¦\u0080\u0091\u009B\u0091a#P~NLDR|7-:4O<\u0006\u0002\u0011áÙ÷ôÏÓË", ""), new string[] { _plotName } )
				: TreeConfig.SingletonLanguagePack.GetString( Unscramble("(\u001A\u001Bíçè¸ÙÁÇ×Í¥\u0085¼´µ\u008DÄ¥\u0091tkk", "gï^¶W5\u009Bu\u001Aé\""), new string[] { _plotName } );
		Width = 350;

		AddButtons( TreeConfig.SingletonLanguagePack.GetString( Unscramble("÷É·¾¾¶ñ¢\u0088\u0098\u009Ewo", ",%¯´\u0016¥$"), 0, false ), new string[] { TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "\u001B\u0016Ðà"), 0, false ) } );
		var vbox = new VBox();
		Content = vbox;

		var label = new ResourceLabel( _isFirstShare ? TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "êEã-,\n+\u0011"), new string[] { _plotName } ) : TreeConfig.SingletonLanguagePack.GetString( Unscramble("¸mj~vG\tjPP&>4\u001A-\u0007\u0004\u001AUÕèâù÷ËË", "±EW®a]ªÉ"), new string[] { _plotName } ) )			{Margin = 10, WidthRequest = 330, TextAlignment = Alignment.Center, Wrap = WrapMode.Word};
		// The headline is set apart from the body text: 14-point bold, centred and coloured. The
		// warning below keeps the default font.
		label.Font = label.Font.WithSize(14).WithWeight(FontWeight.Bold);
		label.TextColor = Colors.AIR_FORCE_BLUE;
		// Unlike the success-dependent warning in the plain broadcast dialog, this warning label
		// is always created and packed; only its text depends on the flag.
		Label _warningLabel = new ResourceLabel( _isFirstShare ? TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "t\u0019ÐâÄß«\u000B7"), 0, false ) : TreeConfig.SingletonLanguagePack.GetString( Unscramble("øª«½·¸È©\u0091\u0097f~tZmGDZ\u0015\u0001&>17\u0017\u0001\u0012\u000EèçáÆïËÆÂÍ", ""), 0, false ) )			{MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};

		_facebookCheckBox = new CheckBox( TreeConfig.SingletonLanguagePack.GetString( Unscramble("\u0003'40\u000C\r_<\u001AêèàþàÛÑÞÐë\u0088¶¶\u0084\u009C\u008A·\u0091iE}|NZBWI-$<", "\u00AD\u001C\u0093éAÁ"), 0, false ) )			{MarginLeft = 20};
		_twitterCheckBox = new CheckBox( TreeConfig.SingletonLanguagePack.GetString( Unscramble("", ""), 0, false ) )			{MarginLeft = 20};

		vbox.PackStart(label);
		vbox.PackStart(_warningLabel);
		vbox.PackStart(_facebookCheckBox);
		vbox.PackStart(_twitterCheckBox);

		// Sets the initial sensitivity from the checkboxes' starting state, before any Toggled
		// handler is attached.
		OnToggled();
	}

	static string Unscramble(string text, string key)
	{
		// Short keys return the text as is. Otherwise the seed is the sum of the first four key
		// chars, and each char is XORed with (seed + 7·i) % 255, so index 0 uses seed % 255.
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
