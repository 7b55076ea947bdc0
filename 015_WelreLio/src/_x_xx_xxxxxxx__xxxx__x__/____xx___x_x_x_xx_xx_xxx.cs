/*
 * Builds a fixed-size license entry window and applies license text from three paths: pressing
 * Enter in the entry box, a multi-character change to it such as a paste, or a file chosen through
 * the button. Every path ends in ApplyLicense, which deserializes the text, validates its fields,
 * copies them into shared settings and closes the window on success. Displayed strings pass
 * through Decrypt and then a text lookup before use. A composed string is put on the clipboard as
 * soon as the window is built.
 */
using System;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_;
using Xwt;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxxxx_x_____x_xx____x_.__xxxx___xx__xxx_xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
	public class ____xx___x_x_x_xx_xx_xxx : ___x__x_xx__xxx_x__x__
	{
		private TextEntry txtLoad;
		/// <summary>
		/// Holds the full content of the last file read by OnLoadFileClicked.
		/// </summary>
		private string loadedLicense = "";
		/// <summary>
		/// Baseline for the size check in the Changed handler; it is updated only after
		/// single-character edits, so a paste leaves it unchanged.
		/// </summary>
		private string previousText = "";

		public ____xx___x_x_x_xx_xx_xxx()
		{
			Width = 550;
			Height = 170;
			Padding = 30;
			Resizable = false;
			Title = _xxx_xxxx_x____xx_x____.GetText(Decrypt("(\u001D\u0014íæàñ²âÚÁÔÖ¥¬\u00A0²\u008D\u0087Þ¶\u009DrdbzVL\u007FQX)%=?", "y\u0093¤¹·Ë\u008DÙ53¦#ô"), 0, false);
			var content = new VBox();
			Content = content;
			var lblResultTitle = new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decrypt("\u0002$57\r\u000E^6\u001DñååûÕÍàÐÛ¨¢¼¼Î²\u009E\u0092\u008EeowLRKiPR&80,:\u0002", "Çú\u000Cwn\u0097\u0019"), 0, false))
			{
				Wrap = WrapMode.Word
			};
			var txtSite = new _______xx___xxx_xxx_x_();
			// The shown text, also copied to the clipboard at the end of the constructor, joins a
			// static value, a fixed decoded piece and a second static value.
			txtSite.Text = __xxxx___xx__xxx_xxx___x._x_xx_x_x_x_xxxx__xxxx + Decrypt("\u00A0÷þÇÄÇ×´ø¡³º\u008F\u0083\u009F\u009DAdz|jB^XWQ\r(-f", "") + _x__x_x__x_xxxx________x.__xxxxxxx_xxxxx________.___x_x__xx_xx_xx__x_x_x_;

			var lblResultAssumption = new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decrypt("\u0087£°´°\u0081Ãµ\u0098wcgykCbR]. >2p$\0\u0001\u001FàìöÞüÒÎþÐ£¢\u00A0¦¹¥\u0083\u009D\u009D", ""), 0, false))
			{
				MarginTop = 30
			};
			var btnClipboard = new _xxx____xx___x_xxx_x_x(_xxx_xxxx_x____xx_x____.GetText(Decrypt("7\u0013àäàñ³åÈÆÐ¶¦º°\u0093\u0085\u008C\u009D\u0091nb WnL]B]y)?\u00182\u0001\u000C\u001E\u0004\u001BÃåÿÿ", "\u0011£wG¹ðP"), 0, false));
			btnClipboard.Clicked += OnLoadFileClicked;

			var lblResultDescription = new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decrypt("\u0086\u00A0±»±\u0082Â²\u0099v`fvj@cU\\-!!3s+\u0019", "W{s|dÞp\u0004+òïS"), 0, false))
			{
				TextAlignment = Alignment.Center
			};
			var lblCopyright = new ____xx_x______x_xx__x_(_xxx_xxxx_x____xx_x____.GetText(Decrypt("", ""), 0, false));

			txtLoad = new _______xx___xxx_xxx_x_();
			txtLoad.KeyPressed += (object sender, KeyEventArgs e) =>
			{
				// Both Enter keys force an attempt with errors shown, so a typed key that failed
				// silently can be confirmed.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					ApplyLicense(txtLoad.Text, true);
				}
			};

			txtLoad.Changed += (object sender, EventArgs e) => {
				// A jump of more than one character counts as a paste: with previousText empty,
				// pasting 40 characters gives 40 > 1 and errors are shown, while typing one
				// character gives 1 and the attempt stays silent.
				if (txtLoad.Text.Length - previousText.Length > 1)  {
					ApplyLicense(txtLoad.Text, true);
				} else {
					ApplyLicense(txtLoad.Text, false);
					previousText = txtLoad.Text;
				}
			};

			content.PackStart(lblResultTitle);
			content.PackStart(txtSite);
			content.PackStart(lblResultAssumption);
			content.PackStart(btnClipboard, true);
			content.PackStart(lblResultDescription, true);
			var h = new HBox();
			h.PackStart(lblCopyright);
			h.PackStart(txtLoad, true);

			content.PackStart(h);
			Clipboard.SetText(txtSite.Text);
		}

		private static string Decrypt(string text, string key) {
			// The seed is the sum of the key's first four characters, truncated to a char.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// Each character is XORed with a mask that grows by 7 per position modulo 255; for
				// seed 100, index 2 uses (100 + 14) % 255 = 114. Applying the same key twice
				// restores the input.
				chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
			}
			return new string(chars);
		}

		private void ApplyLicense(string licenseText, bool showErrors) {
			_____xx__x_xx___x_x_x___ response = null;
			// response starts as null and is filled through ref, so the null check below covers
			// text that yields no object.
			_______xx__xx_xx_xxx_._xxxx_____xx_x_xxxx_xxxx<_____xx__x_xx___x_x_x___>(licenseText, ref response);
			if (response != null && _x__x_x__x_xxxx________x.___xx__x___x_x__xx_xx___._xx__x_x__x_____xxx_x___(response.LVUntil, response.LVer, response._x_x__xx_____xxx__x____x, response.LHCheck)) {
				// Read before the settings are overwritten, so the prompt below fires only on a
				// change from unlicensed to licensed.
				var wasLicensed = _x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx;
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x__xxxxxx_x_xxxx_x = response.LVer;
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_x_x____x_xxxxx_xxx = response.LVUntil;
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x__xxxxx_xxx_x_xxxx = response.LHCheck;
				_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___x__x_x_xxx__xxx_x = response._x_x__xx_____xxx__x____x;
				// The follow-up call with true runs only when the returned choice equals the
				// compared option text.
				if (!wasLicensed && _x__x_x__x_xxxx________x._xx_xx_x__x__xx__x____xx && _x__x_x__x_xxxx________x.__x___xx__xx_________x_.__xxx_xx_x___x_xx__xx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx__x___xx_xxxx_x_("\uf24b\uf295\ue21c\uf2bd\uf0f3\uf29c\uf3be\uf356\uf229\uf175\uf073\uf05b\ue0d3\uf1f5\uf056\uf0d0\uf0d3\uf08e\uf0af\uf0c2\uf0bd"), 0, false), _xxx_xxxx_x____xx_x____.GetText(_xxx__xx__x___xx_xxxx_x_("\uf0a7\ue20c\uf6b2\uf16e\uf1ea\uf11d\uf150\uf06a\uf197\uf23c\uf2dc\uf02d\uf07b"), 1, false), new[] { _xxx_xxxx_x____xx_x____.GetText(Decrypt("2\u0002\nñãý´îã", ""), 0, false), _xxx_xxxx_x____xx_x____.GetText(Decrypt("\u00048 /\r\u0007^4\u001Fëïöö", ""), 0, false) }) == _xxx_xxxx_x____xx_x____.GetText(Decrypt("\t'-\u0014\u0008\0[3È", ""), 0, false))
				{
					_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__x__x_x_xx_xx_xx_____xx(true);
				}
				// The window closes after any valid license, whatever the prompt's answer.
				Close();
			} else {
				// Silent attempts from ordinary typing skip the error box, which would otherwise
				// appear on every keystroke.
				if (showErrors) {
					_x__x_x__x_xxxx________x.__x___xx__xx_________x_._x_xx_xxx__x__x_xxxxxxxx(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx__x___xx_xxxx_x_("\uf0e1\uf382\uf367\uf0d1\uf378\uf10b\uf0ab\uf15b\uf0ec\uf09a\uf2f1\uf064\uf528\uf0b4\uf446\uf2d5"), 0, false), _xxx_xxxx_x____xx_x____.GetText(Decrypt("ù\u00ADª¾¶\u0087É¯\u0096\u0088m}smEhHSP*$4v\u0016\u0008\u000E\u001B\tðìóãÒÌÏÖÔ²\u00AD", "\u0015vAðùÄ§"), 0, false));
				}
			}
		}

		private void OnLoadFileClicked(object sender, EventArgs e) {
			var saveFile = new OpenFileDialog(_xxx_xxxx_x____xx_x____.GetText(_xxx__xx__x___xx_xxxx_x_("\uf271\uf2f9\uf78d\uf5ec\uf239\uf7c5\uf09d\uf05e\uf466\uf069\uf362\uf066\uf0a0\ue204\uf177\uf192\uf12c"), 0, false));
			saveFile.Multiselect = false;

			if (saveFile.Run()) {
				var filename = saveFile.FileName;
				// The using block disposes the reader before the license is applied.
				using (var streamReader = new System.IO.StreamReader(filename))
				{
					// Leer todo el contenido del archivo hasta el final
					loadedLicense = streamReader.ReadToEnd();
				}
				ApplyLicense(loadedLicense, true);
			}

		}

		public void Close()
		{
			// Decorated is set before the base Close runs.
			Decorated = true;
			base.Close();
		}

		private static readonly ILogger Logger = ____x_xxx__xx_x___xxx_x.GetLogger(Decrypt("", "Ç\u0018È:Ï+q"));
	}
}
