/*
 * Lets the user activate a license by loading a file, typing a key or pasting one into a text
 * entry, and all three paths go through ApplyLicense. ApplyLicense deserializes the text into a
 * license message and passes four of its fields to a validation call. On success it copies those
 * fields into shared static state, may show a two-choice dialog, and closes the window. The
 * constructor builds the layout, wires the handlers and copies the description text to the
 * clipboard. Every visible string is produced at runtime by DecodeString and then passed through
 * GetText.
 */
namespace WelreLio._xxxxx_xx____x___x_____;

using System;
using System.IO;
using Xwt;
using Xwt.Backends;

using static WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__;
using LicenseMsg = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._x_xxxx___xxx_____xx_x__;
using LicenseSerializer = WelreLio._xxxxxx__x_xxxxx__xxx__._xx__xxxx_xxx_x_____x;

public class LicenseActivationWindow : _xxx_x_x_xx_xxx__x______
{
	private static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Logger = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString("", ""));

	private TextEntry licenseKeyEntry;
	private string licenseFileText = "";
	/// <summary>
	/// Holds the entry text as of the last single-character change, so the Changed handler can tell
	/// typing from a paste.
	/// </summary>
	private string previousKeyText = "";
	public LicenseActivationWindow()
	{
		Width = 550;
		Height = 170;
		Padding = 30;
		Resizable = false;
		Title = GetText(DecodeString("ðÒ£¥¿°ð¤\u008F\u0087\u0093thdrQCJ_S/-a\u0003-\u0003\u0019\u0013\u001DåÒüùÛÆÄÔÊÞ²¨°", "©\t\u0003þå|¯ã~\u0092"));
		VBox mainBodyVBox = new VBox();
		Content = mainBodyVBox;
		Xwt.Label label = new _xxxx__xxx_xx_____xxx_(GetText(DecodeString("ðÒ£¥¿°ð¤\u008F\u0087\u0093thdrQCJ_S/-a\u0003-\u0003\u0019\u0013\u001DåÒüùÛÆÄÔÊÞ²¨°", "©\t\u0003þå|¯ã~\u0092"))) { Wrap = WrapMode.Word };
		TextEntry desc = new _x_xx_xxxx___x_xxx___xxx();
		desc.Text = WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x___xxxxxx_____x_xxxx_x._x_x____xxxxx_____xx_xxx + DecodeString("\u009EÙÜ¥¢¡µ\u0096Ö\u009F\u0091\u0098jdz~cJD^H$8:5\u000F#\n\u000F@", "\u001B^\u008B¬¼\u0087") + _x_xxx____x___x__x_____x._xx_x__xxxx_x_____x___xx.____xxxxx__xxxx_xx__xx__;
		Xwt.Label website = new _xxxx__xxx_xx_____xxx_(GetText(DecodeString("¾kh|xy\u000BmPN(>.\"8+\r\u0014\u0015ééë»ÝÏØÔÙÛ¿\u0085µ\u00AD\u0087¥\u0099\u0094\u009Bh~q]KEU", ""))) { MarginTop = 30 };
		Button copyButton = new ___x___xx_xxx_xx_x__x__x(GetText(DecodeString("ÏûøÌÈÉ\u009Bý\u00A0¾¸®¾\u0092\u0088»\u009Defxvz\u0008oFT5:5\u00111\u0017 \u001A\u0019äæüóÛÍÇ×", "")));
		Xwt.Label or = new _xxxx__xxx_xx_____xxx_(GetText(DecodeString("\u00151>\n\u0002\u0013UÃêäþèÄØÖõ§®£¿³\u0081Å½\u008B", ""))) { TextAlignment = Alignment.Center };
		// Despite its name, this button opens a file picker, and the chosen file's contents go to
		// ApplyLicense.
		copyButton.Clicked += OnLoadFileClicked;
		Xwt.Label manualDesc = new _xxxx__xxx_xx_____xxx_(GetText(DecodeString("", "\u0013xz\u0080")));
		licenseKeyEntry = new _x_xx_xxxx___x_xxx___xxx();
		licenseKeyEntry.KeyPressed += (object? sender, Xwt.KeyEventArgs e) =>
		{
			// Pressing Enter applies the current key with errors shown.
			if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter)
			{
				ApplyLicense(licenseKeyEntry.Text, true);
			}
		};
		licenseKeyEntry.Changed += (object? sender, System.EventArgs e) =>
		{
			// A growth of more than one character, for example from 0 to 32 characters, counts as
			// a paste and is applied with errors shown. Deletions give a negative difference and
			// take the silent path.
			if (licenseKeyEntry.Text.Length - previousKeyText.Length > 1)
			{
				ApplyLicense(licenseKeyEntry.Text, true);
				return;
			}
			// Ordinary keystrokes validate silently, so a partly typed key never raises an error
			// dialog.
			ApplyLicense(licenseKeyEntry.Text);
			previousKeyText = licenseKeyEntry.Text;
		};
		mainBodyVBox.PackStart(label);
		mainBodyVBox.PackStart(desc);
		mainBodyVBox.PackStart(website);
		mainBodyVBox.PackStart(copyButton, true);
		mainBodyVBox.PackStart(or, true);
		HBox hbox = new HBox();
		hbox.PackStart(manualDesc);
		hbox.PackStart(licenseKeyEntry, true);
		mainBodyVBox.PackStart(hbox);
		Xwt.Clipboard.SetText(desc.Text);
	}

	private void ApplyLicense(string licenseText, bool showError = false)
	{
		LicenseMsg licenseMsg = null;
		// The deserializer fills licenseMsg through the ref argument; if it stays null, the text
		// is rejected by the check below.
		LicenseSerializer._xx____xxxxx_xxx_xxx__<LicenseMsg>(licenseText, ref licenseMsg);
		if (licenseMsg is not null && _x_xxx____x___x__x_____x._xxxxxxxxx_x_____xx__xxx.___xxxx_xxx_xx______x_xx(licenseMsg.LVUntil, licenseMsg.LVer, licenseMsg.___xxx__xx_xx____x____xx, licenseMsg.LHCheck))
		{
			// The state is read before the assignments, so the dialog appears only when this
			// activation moves the program from unlicensed to licensed.
			bool wasLicensed = _x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx;
			_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__xxx_x____x_x__x__ = licenseMsg.LVer;
			_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.__x_xxxxxxxxx_x__x_x = licenseMsg.LVUntil;
			_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_._xx_xx_xxxxxx_x_x__xx_x_ = licenseMsg.LHCheck;
			_x_xxx____x___x__x_____x._xxxx__x_xxxx_x_xxxxx_.___x_x_________xx_x_xx__ = licenseMsg.___xxx__xx_xx____x____xx;
			if (!wasLicensed && _x_xxx____x___x__x_____x._xxx___xxxxxx_x_____xxxx && _x_xxx____x___x__x_____x.Dialogs._x___xx_xx____x____x_(
				GetText(DecodeString("zx}uknpube|vke'l{aj", "²¤\u000Bß\u0088W\u0014´·")),
				GetText(DecodeString("ÎýóøáÏÛÍ©¨\u00A0û\u0089\u0093\u008D\u0083\u0099dbJphFIE][", "³,\u009F\tÖeÂ»°Ò¥"), 1),
				new string[]
				{
					GetText(DecodeString("SmkRBZ\u0015\r\u0002", "dïáÚ(¸")),
					GetText(DecodeString("ôÈ°¿½·Î¤\u008F\u009B\u009Fag", "\u001D¾M\u008DT)A£U§Áu$3"))
				}) == GetText(DecodeString("ÆþæíÏÉ\u0080ú÷", "«\u009D÷C\th»")))
			{
				// Runs only when the dialog returns the string that matches its first button's
				// text.
				_x_xxx____x___x__x_____x.WindowManager._xxx_x_xx_xxx__xxx____x_(true);
			}
			// The window closes after any successful activation, whatever the dialog answer.
			Close();
			return;
		}
		// When showError is false, invalid text fails without any feedback.
		if (showError)
		{
			_x_xxx____x___x__x_____x.Dialogs.__x__xxx_xx___xx___x____(GetText(DecodeString("=\rôâæµçÛÂØÌ\u0091¥§¶\u0084", "W÷|¬\\×")), GetText(DecodeString("×óÀÄÀÑ\u0093\u0085¨¦°\u0096\u0086\u009A\u0090³bm~pNB\0|R %#*:\u0005\u00198\u0012áìþäû", "é.Þ\u009CU»Q=")));
		}
	}

	private void OnLoadFileClicked(object sender, System.EventArgs e)
	{
		Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(GetText(DecodeString("Å\u0085\u00ADÅ¸¦ìÜìä", "¹eý¸í´{þ6\u001A\u000B(EC"))) { Multiselect = false };
		if (dialog.Run())
		{
			// The whole file is read as one string, and the using block disposes the reader even
			// if reading throws.
			using (StreamReader reader = new StreamReader(dialog.FileName))
			{
				licenseFileText = reader.ReadToEnd();
			}
			ApplyLicense(licenseFileText, true);
		}
	}

	/// <summary>
	/// This method hides the base Close, so the call in ApplyLicense resolves here and sets
	/// Decorated first.
	/// </summary>
	public void Close()
	{
		Decorated = true;
		base.Close();
	}

	/// <summary>
	/// The seed is the sum of the key's first four chars, so the key needs at least four. Each char
	/// is XORed with (seed + 7·i) % 255; with a seed of 100, index 2 uses 114. Because XOR undoes
	/// itself, the same routine both encodes and decodes.
	/// </summary>
	private static string DecodeString(string encoded, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = encoded.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}
