/*
 * Builds a modal dialog that asks whether the app may use remote access and, if so, takes a pasted
 * secret while showing the account id with a copy button. The constructor creates and packs every
 * widget, then attaches OnRemoteToggled to the checkbox and calls it once so the widgets match the
 * checkbox's starting state. Callers read the answer through UseRemote and Secret.
 * OnCloseRequested refuses to close the window until the dialog's Result has a value.
 */
namespace WelreLio.Dialogs;

using Xwt;
using WelreLio.Common;

internal sealed class CloudAccessDialog : DialogBase
{
	//
	// Fields
	//
	private readonly	 CheckBox _cbRemote;
	private readonly	 TextEntry _tbSecret;
	private				     Button _btnCopy;
	private				     Label _lCode;
	private				     Label _lInfo;
	private				     Label _lMessage;
	private				     Label _lWithOurAccount;
	private				     Label _lWithOurAccountCode;

	//
	// Properties
	//
	internal bool UseRemote
		=> _cbRemote.State == CheckBoxState.On;

	/// <summary>
	/// Returns the entry text even when the checkbox is off and the entry is disabled, so callers
	/// should check UseRemote first.
	/// </summary>
	internal string Secret
		=> _tbSecret.Text;

	//
	// Constructors
	//
	internal CloudAccessDialog(bool confirmOnly, System.Guid accountId)
	{
		// Adds 5 units of spacing between rows on Windows and none on other platforms.
		var layer = new VBox()
		{
			Spacing=Platform.IsWindows?5:0,
		};
		//
		// _lMessage
		//
		_lMessage = new StyledLabel()
		{
			Wrap = WrapMode.Word,
			Text = Translations.Get(DecodeText("5\u0005\u000Cêþ½ÈÄØÀÄÉ\u0094¹·©\u0081\u0095\u008B\u0091«k~~}lNEPh,\u001999-\u0003", ""), 0, false),
			MarginBottom = 10e0,
		};
		//
		// _cbRemote
		//
		_cbRemote = new StyledCheckBox()
		{
			State = CloudSettings.IsDisabled
				? CheckBoxState.Off
				: CheckBoxState.On,
			Label = Translations.Get(DecodeText("", ""), 0, false),
			MarginBottom = 10e0,
		};
		//
		// _lCode
		//
		_lCode = new StyledLabel()
		{
			Text = Translations.Get(DecodeText("", ""), 0, false),
			MarginLeft = 20e0,
			MarginBottom = 5e0,
		};
		//
		// _tbSecret
		//
		_tbSecret = new TextEntry()
		{
			MultiLine = true,
			HeightRequest = 100e0,
			MarginLeft = 20e0,
		};
		//
		// _lInfo
		//
		_lInfo = new StyledLabel()
		{
			Wrap = WrapMode.Word,
			Text = Translations.Get(DecodeText("\u0012,\u0017\u0003\u0001TÒýÿæòÖßû×¦¨", "þa§O\u0018\u0018z|°È"), 0, false),
			MarginLeft = 20e0,
		};
		//
		// _toMyAccountBox
		//
		var toMyAccountBox = new HBox()
		{
			MarginLeft = 20e0,
		};
		//
		// _lWithOurAccount
		//
		_lWithOurAccount = new StyledLabel()
		{
			Text = Translations.Get(DecodeText("Åõüúî\u008DøÔÈÐ´¹\u009D¿", ""), 0, false),
		};
		//
		// _lWithOurAccountCode
		//
		_lWithOurAccountCode = new StyledLabel(accountId.ToString());
		//
		// _btnCopy
		//
		_btnCopy = new StyledButton(Translations.Get(DecodeText("dZ]YOj\u0008=)\u0019", "W¦YÉÆ\u001DF"), 0, false))
		{
			MarginTop = Platform.IsMac ? 4 : 0,
		};
		// Events
		_btnCopy.Clicked += (sender, e) =>
		{
			// Copies the same id string that _lWithOurAccountCode shows.
			Clipboard.SetText(accountId.ToString());
		};
		//
		// _toMyAccountBox
		//
		toMyAccountBox.PackStart(_lWithOurAccount);
		toMyAccountBox.PackStart(_lWithOurAccountCode);
		toMyAccountBox.PackStart(_btnCopy);
		//
		// _layer
		//
		layer.PackStart(_lMessage);
		layer.PackStart(_cbRemote);
		layer.PackStart(_lInfo);
		layer.PackStart(toMyAccountBox);
		layer.PackStart(_lCode);
		layer.PackStart(_tbSecret);
		// Fill events
		_cbRemote.Toggled += OnRemoteToggled;
		// Calling the handler directly applies the starting state. The checkbox starts off when
		// CloudSettings.IsDisabled is set, and without this call the entry and copy button would
		// stay enabled.
		OnRemoteToggled(null, null);
		// Init dialog looks
		Title = Translations.Get(DecodeText("{7><(O=\u0001\u0013\u0005ôîñíÅÃëÇÎ¬¸", ""), 0, false);

		// In confirm-only mode only one label goes to SetButtons, with an empty array of extra
		// labels; otherwise one label and a one-item array are passed.
		if(confirmOnly)
		{
			SetButtons(Translations.Get(DecodeText("&\u0018\u0003\u0017\r¨ßñèÖÈÂÃ", ""), 0, false), System.Array.Empty<string>());
		}
		else
		{
			SetButtons(Translations.Get(DecodeText("", "ô×ãj]}H\u009A"), 0, false), new[] { Translations.Get(DecodeText("", "3îaÕ{\u0087q\u0006"), 0, false) });
		}
		Content = layer;
		Width = 400;
		CloseRequested+=OnCloseRequested;
	}

	/// <summary>
	/// Enables the secret entry and copy button only while the box is checked, and greys the
	/// dependent labels otherwise. The enabled colour is borrowed from _lMessage, which this
	/// handler never recolours, so toggling back restores the original colour.
	/// </summary>
	private void OnRemoteToggled(object sender, System.EventArgs e)
	{
		var isRemote = _cbRemote.State == CheckBoxState.On;
		_tbSecret.Sensitive = isRemote;
		_btnCopy.Sensitive = isRemote;
		var color = isRemote ? _lMessage.TextColor : ThemeColors.DisabledText;
		_lCode.TextColor = color;
		_lInfo.TextColor = color;
		_lWithOurAccount.TextColor = color;
    _lWithOurAccountCode.TextColor = color;
	}

	/// <summary>
	/// While Result is null or empty the close is vetoed, so the window stays open until Result has
	/// been given a value.
	/// </summary>
	private void OnCloseRequested(object sender, Xwt.CloseRequestedEventArgs args)
	{
		if(string.IsNullOrEmpty(Result))
			args.AllowClose=false;
	}

	/// <summary>
	/// Adds the first four key chars to form a seed, then XORs each char i with (seed + i*7) % 255.
	/// For seed 100 and i = 2 that gives 114, and 114 % 255 is 114.
	/// </summary>
	private static string DecodeText(string text,string key)
		{char seed=(char)(key[0]+key[1]+key[2]+key[3]);var chars=text.ToCharArray();for(int i=0;i<chars.Length;i++)chars[i]=(char)(chars[i]^(seed+i*7)%255);return new string(chars);}
}
