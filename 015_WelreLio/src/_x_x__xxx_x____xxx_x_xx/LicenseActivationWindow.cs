/*
 * Builds a fixed-size window where a license is supplied either by loading a file or by typing or
 * pasting into a text entry, and every route ends in TryActivate. TryActivate parses the text,
 * validates the parsed values, and on success copies them into shared static state and closes the
 * window. Dialog strings and the logger name are stored encoded and passed through Decode before
 * use.
 */
using System;
using WelreLio.___xx_xxx_________xx_x__;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public class LicenseActivationWindow : ___xxx___x____xxx__xx_x
	{
		/// <summary>
		/// Holds the full text of the most recently loaded license file.
		/// </summary>
		private string licenseFileText = "";
		/// <summary>
		/// Entry text as of the last change that grew it by at most one character; the Changed
		/// handler uses it to tell pasting from typing.
		/// </summary>
		private string previousText = "";
		private TextEntry licenseEntry;

		public LicenseActivationWindow()
		{
			Width = 550;
			Height = 170;
			Padding = 30;
			Resizable = false;
			// The fixed size and disabled resizing keep the wrapped labels and the entry in the
			// layout below.
			Title = _x_x_xx___xxx_x_x_x___.GetText(Decode("\u001D\n\u0001\u001E\u001Bïì¡×íÔÇÛÚ¡³§º²Í«\u0092\u008CiqoaylLWTV((", "Í\u008C¯T\u0019n"), 0, false);
			VBox v = new VBox();
			Content = v;
			Label label = new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(Decode(@"D>C9DD9D@=(4A35NJAFNQLKKB]Ç]˜\˜Ç¢¨Å¸¤¼³¾³¡­¤\«¯\¯«¶²©¨¼þŒþôüBCBEJLOH=946B31475(956>6", ".0÷þgA\u0088pÅËÚYå´"), 0, false))
			{
				Wrap = WrapMode.Word,
			};
			// The text in this entry is placed on the clipboard at the end of the constructor.
			var temp = new __x_x_x_xxxxx_____xxxxxx()
			{
				Text =
					WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxxxx_x_xx__xx_._xx_x_____xxx_xx_x_x_x_.____x__xxx__xxxx_xx_____
					+ Decode("\u009Dgh}lNS\u0011ZZ%&86:'\u000E\0\u0012ôèäþñËçÖÃü", "É\rTÑ\u009BõÙj\u0086&")
					+ _xxx_x__x__x__xxxx__xx__.__x__xx_x_xx_x_xx__xxxx_.___xx_x_x__x_xx__xx__x_
			};
			var label2 = new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(Decode("gCPTP!c\u00158\u0016\0\u0006\u0016\nàÃõüÍÁÁÓ\u0093\u0085§\u00A0¼\u0081\u0083\u0097½\u009Drn^pCB@FY\u0005#==", ""), 0, false))
			{
				MarginTop = 30,
			};
			var button = new _xx_x____x___xxx____x__x(_x_x_xx___xxx_x_x_x___.GetText(Decode(@"\€„‹‰Š†‡‚‡~€ÂÈÃÆÉÉÅÈÂ¸»Âœ‚†Š‚‚ƒ…”Àˆ‰‰„……ŽŒÅœ~}…ŽaŸfa§yfg]\V^f.5b;XW_^YZ_x\ky~|€\[g[`Yjbvl,8/<]$JMRLPTSV’«' ­ \"" _", "æ\u000Cþt\u00855Îwë"), 0, false));
			button.Clicked += OnLoadFileClicked;
			Label label3 = new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(Decode("DnoysD\u0004p[K/;5/\u0007&\u0016\u0011\u0012ìâö´îÚ", "F\"&qpÃ}Q"), 0, false))
			{
				TextAlignment = Alignment.Center,
			};
			Label label4 = new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(Decode(@"‰¾¾Äœi®šŸ¦ÀÀÕ»Ã«·«Â¥Ñ„‘Ì´t—Š¦£™˜±™žž£²™~‡©± ž •°•’‘£‘|—‘ÉÈš sz(ŞÈÏÅÕÊÏÐÄÈÔÈÈÑ¿Ä¾Ê¿ÃÓ¼ÎÓÏè¼Îè¿ßÚìâèà¸è×ìÐÛÉÜÍÌÇ×ÇÁÊ¿¿ÅËÉË¿€", "Óllû\u008E«\u000Câ"), 0, false));
			licenseEntry =
				new __x_x_x_xxxxx_____xxxxxx();
			// Return or keypad Enter retries the current entry text with errors shown.
			licenseEntry.KeyPressed +=
					delegate(object sender, KeyEventArgs e)
					{
						if (e.Key == Key.Return
						|| e.Key == Key.NumPadEnter)
						{
							TryActivate(licenseEntry.Text, true);
						}
					};
			licenseEntry.Changed += delegate(object sender, EventArgs e) {
						// A jump of more than one character is treated as a paste: for example,
						// previous "ab" plus 20 pasted characters gives 20 > 1, so errors are
						// shown. previousText is left unchanged on this path.
						if (licenseEntry.Text.Length - previousText.Length > 1)
						{
							TryActivate(licenseEntry.Text, true);
							return;
						}
						// Single keystrokes are checked silently, so partly typed text shows no
						// error.
						TryActivate(licenseEntry.Text, false);
						previousText = licenseEntry.Text;
					};
			v.PackStart(label);
			v.PackStart(temp);
			v.PackStart(label2);
			v.PackStart(button, true);
			v.PackStart(label3, true);

			HBox h = new HBox();
			h.PackStart(label4);
			h.PackStart(licenseEntry, true);

			v.PackStart(h);
			// Copies the composed text from the read-only entry above onto the system clipboard.
			Clipboard.SetText(temp.Text);
		}

		/// <summary>
		/// Parses licenseText into LVWeb through the ref argument; activation continues only when
		/// parsing produces an object and the check over its four values passes.
		/// </summary>
		private void TryActivate(string licenseText,
		bool showError) {
			_xx_xxxx___xx_x____xxx_.__x__xx_xxx__x__x_x__xx_ LVWeb = null;
			_x__xx_x_____xxx____._x_xxx_xx_x_xx_x_xx_x_<_xx_xxxx___xx_x____xxx_.__x__xx_xxx__x__x_x__xx_>(
			licenseText, ref LVWeb);
			if (LVWeb != null
			&& _xxx_x__x__x__xxxx__xx__._xx_xxx_xxxxx_x__x__xxxx.___xx_xxxxx_x_xx__xxx_x_
			(LVWeb.LVUntil, LVWeb.LVer, LVWeb._____xx_x___x_xxxxxx_x_x, LVWeb.LHCheck)) {
				// Records the state flag before the new values are stored, so the prompt below
				// appears only on a change from false to true.
				bool prevok = _xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_____x_xxx_x_xx_x_xx__ = LVWeb.LVer;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxxx__x__x_x__xxx__x_xx = LVWeb.LVUntil;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x_xxxx_x_xx__x__x_x_x = LVWeb.LHCheck;
				_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx_x__x_____xx_x_x__xx = LVWeb._____xx_x___x_xxxxxx_x_x;
				if (!prevok
				&& _xxx_x__x__x__xxxx__xx__.___x_xx_x__x_x___xx_____
				&& _xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xxxx_x_x_x___xxxxxxx__(
				_x_x_xx___xxx_x_x_x___.GetText(Decode("6$()sbu|l~aolw&", "@ÌR\u0082Ë)j¼\t"), 0, false),
				_x_x_xx___xxx_x_x_x___.GetText(Decode("{qpÀºaʺ@x", "l\u0089¨2ál>ë"), 1, false), new[] {
				_x_x_xx___xxx_x_x_x___.GetText(Decode("GygnNF\u0001yv", ""), 0, false),
				_x_x_xx___xxx_x_x_x___.GetText(Decode("ºuszzr\riPV\\#!", "¥Ï²Ð\\"), 0, false) }) ==
				_x_x_xx___xxx_x_x_x___.GetText(Decode("]SY@T,g\u001F\u001C", "ºÔr\u001D¡"), 0, false)) {
					_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x_______xx_x_____x___x(true);
				}
				// The window closes on every successful activation, whether or not the prompt was
				// shown.
				Close();
			} else if (showError) {
				_xxx_x__x__x__xxxx__xx__._x_____xx__xxxxx__xx__._xx_x____xxxx_x_x____xx
				(_x_x_xx___xxx_x_x_x___.GetText(Decode("-./.108.2=ÀÀ¾¼À¿½¿ÄÄ¼ÄÇÄ", ""), 0, false),
				_x_x_xx___xxx_x_x_x___.GetText(Decode("¾kh|xy\u000BmPN(>.\"8+\r\u0014\u0015ééë»ÕÍÉÞÊÍ£®\u00A0\u0097\u008B\u008A\u0095\u0099\u008Dc", "\u00974%\nýË"), 0, false));
			}
		}

		/// <summary>
		/// Reads the first four characters of key. Each character is XORed with (charSum + 7·i) %
		/// 255. Example: key chars summing to 394 give masks 139 at i=0 and 146 at i=1. Because XOR
		/// undoes itself, the same call also encodes.
		/// </summary>
		private static string Decode(string encoded,
		string key ) {
			var charSum = (char)(key[0]
			+ key[1]
			+ key[2]
			+ key[3]);

			var enc = encoded.ToCharArray();
			for (int i = 0; i < enc.Length; i++) {
				enc[i] = (char)(enc[i] ^ ((charSum + i * 7) % 255));
			}
			return new string(enc);
		}

		private void OnLoadFileClicked(
		object sender,
		EventArgs e) {
			var file_dialog = new OpenFileDialog(
						   _x_x_xx___xxx_x_x_x___.GetText(Decode("]Ž††‰ĞÔÏÛÜ[bcmpqkom|..^`o", ""), 0, false));
			// Only one file can be chosen, so FileName names a single file.
			file_dialog.Multiselect = false;
			if (file_dialog.Run()) {
				// The reader is disposed before activation is tried, so the file is closed before
				// any error dialog appears.
				using (var bstream = new System.IO.StreamReader(file_dialog.FileName)) {
					licenseFileText = bstream.ReadToEnd();
				}
				TryActivate(licenseFileText, true);
			}
		}
		public void Close()
		{
			// Sets Decorated before the base Close runs.
			Decorated = true;
			base.Close();
		}

		private static readonly _xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger 
		Logger = _xxx__xxx__xx__x__x_xxxx
		.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(
		Decode("\u0092¥±\u0099\u0090\u0088\u0099\u0099ÐBhgpVF@\u0019q#*?3\u000F\r.\u0015\tíýóíÉÈÀñÕ¢¦¾¿", "¿Ñ^Ö\u0001("));
	}
}
