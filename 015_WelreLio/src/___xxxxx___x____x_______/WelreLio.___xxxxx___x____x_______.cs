/*
 * A fixed-size window takes a license either from a chosen file or from text typed or pasted into
 * a key field, and closes once the license validates. The constructor lays out the controls and
 * puts a composed info string on the clipboard. Both input paths call TryApplyLicense. It parses
 * the text, checks four license fields with a validator, copies them into shared static settings
 * and may show a follow-up prompt when the program was unlicensed before. Failures show an error
 * only when the caller asks for one.
 */
using System;
using System.IO;

namespace WelreLio.___xxxxx___x____x_______
{
	public class _xxx__x_x_x_x____x__xx : ___x____x_____x_xxxxxx_
	{
		private static readonly __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger Logger = __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(Decode("", "²\u0085©\u0085ï¸"));
		private Xwt.TextEntry licenseKeyEntry;
		/// <summary>
		/// Set only by OnLoadFileClicked to the full text of the last file read.
		/// </summary>
		private string licenseFileContent = "";
		/// <summary>
		/// Baseline for the Changed handler's size test. Updated only after ordinary edits.
		/// </summary>
		private string previousKeyText = "";
		public _xxx__x_x_x_x____x__xx()
		{
			Width = 550;
			Height = 170;
			Padding = 30;
			Resizable = false;
			Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "Ä¸'·¥e¶C5f"), 0, false);
			Xwt.VBox mainBox = new Xwt.VBox();
			Content = mainBox;
			Xwt.Label introLabel = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("Uq~JBS\u0015\u0003*$>(\u0004\u0018\u00165çîãÿóÁ\u0085çÉ§µ¯±¹¶\u0098\u009D¿eikg}WOU", "OoWú\t\u0013\u0092ìÙ"), 0, false)) { Wrap = Xwt.WrapMode.Word };
			Xwt.TextEntry infoEntry = new __x__x_x___x_xx_xxxx___x();
			// Two static values joined by a separator. The constructor also copies this text to
			// the clipboard.
			infoEntry.Text = __xxx_x__xxx_x____x_x___.____xx_____x_xxxx_xxxxx.__x_x_____x____x_x__x_x._x___xxx___x__xx__x_xxxx + Decode("u\0\u000B\u000C\u0019\u0008êÿ\u00ADöÆÁÂÜÒ¦\u008B²¬¶\u0090\u008C\u0080\u0092ldZ}f\u001B", "\u008FTº»xVmÖÇ\u000B\u009FØß") + _xx__xx__x_x_xxx_xx_x_x_._x__xxxx____xx________x.__xxxx___xxx___x__xxx__;
			Xwt.Label instructionsLabel = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ÛÏÌØÔ¥ç\u0091´ª\u008C\u009A\u0092\u008EgFvqrLBV\u0014\0$=3<\0\u0012:\u0018öâÂüÿÆÄÂÝù¯¡±", ""), 0, false)) { MarginTop = 30 };
			Xwt.Button loadFileButton = new __x__x__x___x______xxxx_(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\u000Besè;\u0005"), 0, false));
			loadFileButton.Clicked += OnLoadFileClicked;
			Xwt.Label orLabel = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("àÂÓÕ¯\u00A0à\u0094¿\u0097\u0083\u0087\u0099tbAszOC_]\u0011\t?", "/þ\u0006pÜ©n"), 0, false));
			orLabel.TextAlignment = Xwt.Alignment.Center;
			Xwt.Label keyLabel = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "¬hU$ªÄ±è"), 0, false));
			licenseKeyEntry = new __x__x_x___x_xx_xxxx___x();
			// Enter on the main or numeric keypad forces a check that reports errors.
			licenseKeyEntry.KeyPressed += (sender, e) => { if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) { TryApplyLicense(licenseKeyEntry.Text, true); } };
			licenseKeyEntry.Changed += (sender, e) =>
			{
				// Growth of more than one character at once is treated as a paste and checked with
				// errors shown. For example, a baseline of "" and a pasted 20-character key gives
				// 20 - 0 > 1. The baseline stays unchanged on this path, so later edits are still
				// measured against the text from before the paste.
				if (licenseKeyEntry.Text.Length - previousKeyText.Length > 1) { TryApplyLicense(licenseKeyEntry.Text, true); return; }
				// Ordinary typing is checked silently, so an incomplete key raises no error.
				TryApplyLicense(licenseKeyEntry.Text, false);
				previousKeyText = licenseKeyEntry.Text;
			};
			mainBox.PackStart(introLabel);
			mainBox.PackStart(infoEntry);
			mainBox.PackStart(instructionsLabel);
			mainBox.PackStart(loadFileButton, true);
			mainBox.PackStart(orLabel, true);
			Xwt.HBox keyBox = new Xwt.HBox();
			keyBox.PackStart(keyLabel);
			keyBox.PackStart(licenseKeyEntry, true);
			mainBox.PackStart(keyBox);
			Xwt.Clipboard.SetText(infoEntry.Text);
		}
		private void TryApplyLicense(string licenseText, bool showError)
		{
			WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xxx_x___x_x__xx__x_x_ license = null;
			// A null license after parsing is treated below the same way as a license that fails
			// validation.
			WelreLio._x_xx__xx_____xxx___x__x.__x_xx___x_x__x___xxx._xx__xx_xx__xx___xx_xxx_<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xxx_x___x_x__xx__x_x_>(licenseText, out license);
			if (license != null && _xx__xx__x_x_xxx_xx_x_x_._xxx__xxx_xxxx__xxxxx_x._x_xx_x_xxxxxx__xx_xxx__(license.LVUntil, license.LVer, license.___x__x__xx__xx, license.LHCheck))
			{
				// Captured before the settings are overwritten, so the check below can see a
				// change from unlicensed to licensed.
				var wasLicensed = _xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx;
				_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___x__xx___x__x_xx_xx = license.LVer;
				_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx__xx_x_xxx___x_ = license.LVUntil;
				_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx_x___xx___x____xxxxx = license.LHCheck;
				_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx_xxxxxxx__xx___x___x = license.___x__x__xx__xx;
				// The two-choice prompt appears only on that transition. The follow-up call runs
				// only when the returned choice equals the expected label.
				if (!wasLicensed && _xx__xx__x_x_xxx_xx_x_x_._x__x_xxx___xx_x___xxxx && _xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx.___xx_x______x___x__x_x_(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "rRÈ))R¼Ëa"), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", ""), 1, false), new[] { WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¿pxguO\u0006`}", "&À£s\u0083¶7?nF"), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¬\u0080\u0088pd|7cF@VY/", "eâ¢\u0004\\Ü\u0083"), 0, false) }) == WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("íÃÉ°¤¼÷¯¬", ""), 0, false))
				{
					_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xx___xx_xxx_____x_x_(true);

				}
				// On success the window closes, and the return skips the error branch.
				Close();
				return;
			}
			// Silent checks, such as while typing, end here with no message.
			if (showError)
			{
				_xx__xx__x_x_xxx_xx_x_x_._xx__x_x__x___x_xx__xx._x___xx_x__xxxx_xxxx____(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("1\tðæâ¹Û×ÞÜÈ\u0095¡»º¸", "§ò³&y~\u0016ì"), 0, false), WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode(";ïìøôÅ\u0087ñÔÊ¬º²®\u0084§\u0089\u0090\u0091lbv4hFLYO6.1-,\u000E\r\u0010\u0012ðï", "½ãnoñ[\u009Eûã\u007F´"), 0, false));
			}
		}
		/// <summary>
		/// The seed is the sum of the key's first four characters. Each character is XORed with
		/// (seed + i * 7) % 255. For example, with seed 10, index 2 uses (10 + 14) % 255 = 24. XOR
		/// is its own inverse, so the same call both encodes and decodes.
		/// </summary>
		private static string Decode(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Opens a single-file picker and reads the whole file as text, then checks it with errors
		/// shown. Cancelling the picker changes nothing.
		/// </summary>
		private void OnLoadFileClicked(object sender, EventArgs e)
		{
			Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "ý\u0099ÛÉDÊ\nñÄ\u0083"), 0, false));
			dialog.Multiselect = false;
			if (dialog.Run())
			{
				using (var reader = new StreamReader(dialog.FileName))
				{
					licenseFileContent = reader.ReadToEnd();
				}
				TryApplyLicense(licenseFileContent, true);
			}
		}
		/// <summary>
		/// TryApplyLicense calls this method on success, which sets Decorated before the base
		/// window closes.
		/// </summary>
		public void Close()
		{
			Decorated = true;
			base.Close();
		}
	}
}
