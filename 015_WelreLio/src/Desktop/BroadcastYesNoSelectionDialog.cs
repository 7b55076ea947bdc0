/*
 * Builds a broadcast confirmation dialog that takes no constructor arguments and uses fixed
 * language-pack text. Its confirm button is sensitive only while both checkboxes are ticked.
 * Initialize creates the widgets first, then the constructor hooks each checkbox's Toggled event
 * to OnToggled, which recomputes the button state.
 */
namespace WelreLio.Desktop;

using WelreLio.Desktop.Ticket;
using Xwt;
using Xwt.Drawing;

public class BroadcastYesNoSelectionDialog : VerticalResizeDialog
{
	Xwt.CheckBox _facebookCheckBox;
	Xwt.CheckBox _twitterCheckBox;

	public BroadcastYesNoSelectionDialog() : base()
	{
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
		// Requires both states to be On. The check is symmetric, so the packing order below does
		// not affect it.
		_confirmButton.Sensitive = _facebookCheckBox.State == CheckBoxState.On && _twitterCheckBox.State == CheckBoxState.On;
	}

	void Initialize()
	{
		Title = TreeConfig.SingletonLanguagePack.GetString( Unscramble("ÿ«¨¼¸¹Ë¯\u009B\u009BlnuUlDE]I\u0005!=3>\u0010\u0004\0\0ÏñëçîÊÎÔêÚ¥¢¹¶\u0087\u0087\u0094\u0096\u008Aobz5v@D[[", "Et\u009Dd-\u0082x"), 0, false );
		Width = 350;

		AddButtons( TreeConfig.SingletonLanguagePack.GetString( Unscramble("3\r\u000BòâúµíßÕÅÌ¬¨¶", "íÚõ²\u001Eï#þ"), 0, false ), new string[] { TreeConfig.SingletonLanguagePack.GetString( Unscramble("/\u0001\u000Föæþ¹ÝÄÂÐß\u00AD", ""), 0, false ) } );
		var vbox = new VBox();
		Content = vbox;

		var label = new ResourceLabel( TreeConfig.SingletonLanguagePack.GetString( Unscramble("]IFBZ[m\t991\u0001\u00086\tãàþäÚÌÞÖÙµ§½¯\u0092\u0092\u008E\u0080\u008BhljDxGD_T%)*4(\n\u0005\u001FV(çÿúòÌÎ", "û(Õ\u001FÎV\u000B4\u000B"), 0, false ) )			{MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};

		_facebookCheckBox = new CheckBox( TreeConfig.SingletonLanguagePack.GetString( Unscramble("", "\u0014µ!Ó\u0088(\u000BDSë"), 0, false ) )			{MarginLeft = 20};
		_twitterCheckBox = new CheckBox( TreeConfig.SingletonLanguagePack.GetString( Unscramble("\u00173\0\u0004\0\u0011SÇãó÷ÇÂìÇÝª¤¢\u009C¶\u0094\u0088\u0097\u008FlxhWiC_FR&,\u00022=\n\u0001\u001E\u001FïìîâôËÅ\u009Cé¯´½¼¾\u008F\u008F²\u0097ru{ehJE_", " \u009CÙ¼\u0019vo"), 0, false ) )			{MarginLeft = 20};

		vbox.PackStart(label);

		// The second-declared checkbox is packed first, so it appears above the other one. Only
		// the layout depends on this order.
		vbox.PackStart(_twitterCheckBox);
		vbox.PackStart(_facebookCheckBox);

		// Brings the button in line with the checkboxes before the constructor hooks the toggle
		// events.
		OnToggled();
	}

	static string Unscramble(string text, string key)
	{
		// Keys under four chars leave the text unchanged. Otherwise each char is XORed with (seed
		// + 7·i) % 255, where seed is the sum of the first four key chars.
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
