/*
 * Two dialogs are built entirely in code. WebLinkDialog edits a link name and a URL, and sets a
 * control's Sensitive flag from a check on the URL text. OptInDialog shows a checkbox, an
 * identifier with a copy button, and a notes box, and greys out the dependent widgets while the
 * checkbox is off. Each class gets its visible text by passing the result of its own DecodeString
 * to GetText.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__;

using System;
using WelreLio;
using Xwt;
public class WebLinkDialog : _xx___xxx_xx____xx_x_xx {
	TextEntry nameEntry;
	TextEntry urlEntry;
	/// <summary>
	/// Setting LinkName writes straight to the entry and does not re-run the URL check.
	/// </summary>
	public string LinkName {
		get {
			return nameEntry.Text;
		}
		set {
			nameEntry.Text = value;
		}
	}
	public string LinkUrl {
		get {
			return urlEntry.Text;
		}
		set {
			urlEntry.Text = value;
			// This explicit call keeps the flag in step when the URL is assigned from code rather
			// than typed.
			UpdateConfirmSensitivity();
		}
	}
	public WebLinkDialog() {
		// BuildUi must run before the subscription below, because it creates urlEntry; subscribing
		// first would dereference null.
		BuildUi();
		urlEntry.Changed += delegate {
			UpdateConfirmSensitivity();
		};
	}
	/// <summary>
	/// The flag is true only when the call on the URL text (with false) returns true and the text
	/// also begins with one of two decoded prefixes. It is re-evaluated on every edit and on each
	/// LinkUrl assignment.
	/// </summary>
	void UpdateConfirmSensitivity() {
		_xx___xx_x___x__x_xx_xx_.Sensitive =
			_x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.__xxxx_x_xx__xx_xx__x__(urlEntry.Text, false)
			&& (urlEntry.Text.StartsWith(DecodeString("", "©%q\u009A"))
				|| urlEntry.Text.StartsWith(DecodeString("8#*\u0015\u001FIU®", "úd\u00ADC,Aì&")));
	}
	void BuildUi() {
		Title = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("Âäõ÷ÍÎ\u009Eúß«\u00AD´¿¤\u0086\u008B\u0086\u0092lbgi\u000FmARM+\"<-0\u0015\u0001\u0005\u0019ñþøýì", "v%vt\u0016ãGh"), 0, false);
		Width = 350;
		__x_x____xxx_xxx_x__xx_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", "GÌ«*F"), 0, false), _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ðÌ´³¡»ò\u00A0\u008B\u009F\u009Bek", ""), 0, false));
		nameEntry = new _______xx___xxx_xxx_x_ { WidthRequest = 300 };
		urlEntry = new _______xx___xxx_xxx_x_ { WidthRequest = 300 };
		// Labels sit in column 0 and entries in column 1. Only rows 0 and 2 are filled, so row 1
		// stays empty.
		Table table = new Table();
		table.Add(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("®\u0098\u0099lhi;QBDP_Z\u0003#0+\r\0\u001E\u0003\r«Âò÷Ä", "µ\u001Aí-\u001Be²CS"), 0, false) + DecodeString("o", "Çð®íiþC")), 0, 0, 1, 1);
		table.Add(nameEntry, 1, 0, 1, 1);
		table.Add(new ____xx_x______x_xx__x_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\u00137\u0004\0\u001C\u001D¯ÅîøüÃÎ÷×¤·¡¼²\u0097\u0099ß¹dc|poP", ""), 0, false) + DecodeString("F", "Wúò7Â¦uh")), 0, 2, 1, 1);
		table.Add(urlEntry, 1, 2, 1, 1);
		Content = table;
	}
	/// <summary>
	/// The seed is the sum of the first four key characters. Each character is XORed with (seed +
	/// 7·index) mod 255; for example, with seed 100 the character at index 2 is XORed with 114.
	/// Because XOR undoes itself, running the output through again with the same key returns the
	/// input.
	/// </summary>
	static string DecodeString(string encoded, string key) {
		char seed = (char) (key[0] + key[1] + key[2] + key[3]);
		var chars = encoded.ToCharArray();
		for (var i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
		return new string(chars);
	}
}
internal sealed class OptInDialog : _xx___xxx_xx____xx_x_xx {
	readonly CheckBox optInCheckBox;
	readonly TextEntry notesEntry;
	Button copyIdButton;
	Label notesLabel;
	Label idExplanationLabel;
	Label introLabel;
	Label idCaptionLabel;
	Label idValueLabel;
	/// <summary>
	/// Both properties read the widgets live, so they report the state at the moment they are
	/// queried.
	/// </summary>
	internal bool IsOptedIn => optInCheckBox.State == CheckBoxState.On;
	internal string Notes => notesEntry.Text;
	internal OptInDialog(bool singleButton, Guid identifier) {
		// Spacing depends on a platform flag: 5 when it is true, otherwise 0.
		var box = new VBox { Spacing = WelreLio.Common.PlatformInfo.SupportsAccessibleText ? 5 : 0 };
		introLabel = new ____xx_x______x_xx__x_ {
			Wrap = WrapMode.Word,
			Text = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("èÆÉ\u00AD»þ\u0085»\u0095\u0083\u0081\u008ER{ug\u007FWIWm.=#2\u0011\r\0\u0017-ïÔæôîÆ", "úØ\u001C½øû\u0012à"), 0, false),
			MarginBottom = 10
		};
		optInCheckBox = new _xx__xx_xxx__xxxx_____xx {
			State = _x__x_x__x_xxxx________x.__xx___x_x_____x_xx___xx ? CheckBoxState.Off : CheckBoxState.On,
			Label = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("rL7#!t8\r\u001C?*ëþþýìÎÅÐè¬\u0099´¶»", "\u0005©Ô³\u009C~²´=Ê\u0084äF"), 0, false),
			MarginBottom = 10
		};
		notesLabel = new ____xx_x______x_xx__x_ {
			Text = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("", ""), 0, false),
			MarginLeft = 20,
			MarginBottom = 5
		};
		notesEntry = new TextEntry {
			MultiLine = true,
			HeightRequest = 100,
			MarginLeft = 20
		};
		idExplanationLabel = new ____xx_x______x_xx__x_ {
			Wrap = WrapMode.Word,
			Text = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("tJM)?z\u0008\u0017\u0019\0\u0018\u000CñÅýüÎ", ""), 0, false),
			MarginLeft = 20
		};
		var idRow = new HBox { MarginLeft = 20 };
		idCaptionLabel = new ____xx_x______x_xx__x_ {
			Text = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("VhSG]\u0018o!;=+\u0014.\n", "¯3Eê\u0089\u0013"), 0, false)
		};
		idValueLabel = new ____xx_x______x_xx__x_(identifier.ToString());
		copyIdButton = new _xxx____xx___x_xxx_x_x(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("XVY]Kn\u0004!%%", "íÒ\u0015G%¹+M7~#+¿ì"), 0, false)) { MarginTop = WelreLio.Common.PlatformInfo.IsGtk ? 4 : 0 };
		copyIdButton.Clicked += delegate {
			// The button copies the same identifier string that idValueLabel displays.
			Clipboard.SetText(identifier.ToString());
		};
		idRow.PackStart(idCaptionLabel);
		idRow.PackStart(idValueLabel);
		idRow.PackStart(copyIdButton);
		box.PackStart(introLabel);
		box.PackStart(optInCheckBox);
		box.PackStart(idExplanationLabel);
		box.PackStart(idRow);
		box.PackStart(notesLabel);
		box.PackStart(notesEntry);
		optInCheckBox.Toggled += OnOptInToggled;
		// One direct call applies the initial checkbox state to the sensitivity and colours. The
		// handler ignores both arguments, so passing nulls works.
		OnOptInToggled(null, null);
		Title = _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ÍýäòÖ\u0085ç×¥¿¾°¿\u0097\u008F\u0095½ruag", "Zç¹\u008C%\u0002"), 0, false);
		// With singleButton the call gets one label and an empty array; otherwise it gets two
		// labels.
		if (singleButton) __x_x____xxx_xxx_x__xx_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("7\u000Bòèü»ÎÆÙÅÙÍ²", ""), 0, false), Array.Empty<string>());
		else __x_x____xxx_xxx_x__xx_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("ÉáèÎÚ\u0081õÒª¿»·\u0095\u0082", "ýM\u008F±#¸\u0088¦[÷"), 0, false), _xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(DecodeString("\r=$2\u0016E \u001Cóóïçè", "LÉ¥\u008CËé"), 0, false));
		Content = box;
		Width = 400;
		CloseRequested += OnCloseRequested;
	}
	void OnOptInToggled(object sender, EventArgs e) {
		var optedIn = optInCheckBox.State == CheckBoxState.On;
		notesEntry.Sensitive = optedIn;
		copyIdButton.Sensitive = optedIn;
		// When opted in, the dependent labels copy introLabel's colour; otherwise they take a
		// fixed static colour.
		var color = optedIn ? introLabel.TextColor : _xxxxx_x_x_xx___xxxx._x___xxx_xxxx_____x_;
		notesLabel.TextColor = color;
		idExplanationLabel.TextColor = color;
		idCaptionLabel.TextColor = color;
		idValueLabel.TextColor = color;
	}
	/// <summary>
	/// This matches WebLinkDialog.DecodeString, so the same key reproduces the same text.
	/// </summary>
	static string DecodeString(string encoded, string key) {
		char seed = (char) (key[0] + key[1] + key[2] + key[3]);
		var chars = encoded.ToCharArray();
		for (var i = 0; i < chars.Length; i++) chars[i] = (char) (chars[i] ^ ((seed + i * 7) % 255));
		return new string(chars);
	}
	void OnCloseRequested(object sender, CloseRequestedEventArgs args) {
		// Closing is refused while this field is null or empty; it is allowed otherwise.
		if (string.IsNullOrEmpty(_______xx_xxx_xx_x_xxx_x)) args.AllowClose = false;
	}
}
