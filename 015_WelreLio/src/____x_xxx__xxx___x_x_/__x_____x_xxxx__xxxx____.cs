/*
 * A fixed-size dialog that lets the user activate a license either by typing or pasting a key into
 * a text entry or by loading a key file. Each route feeds the text into TryApplyLicense, which
 * parses it into a result object, validates four of its fields and, on success, copies them into
 * shared static state and closes the dialog. The constructor builds an info string from two static
 * values, shows it in an entry and copies it to the clipboard. Every displayed string is stored
 * encoded and is decoded by DecodeString before being passed to the localisation lookup.
 */
using System;
using Xwt;
using System.IO;

namespace WelreLio.____x_xxx__xxx___x_x_
{
	public class __x_____x_xxxx__xxxx____ : _xxxxx_xxx_xxxx____x_x_
	{
		TextEntry licenseEntry;
		/// <summary>
		/// Holds the full contents of the last key file loaded by the refresh button.
		/// </summary>
		string loadedFileText = "";
		/// <summary>
		/// Used by the Changed handler to tell single-character typing apart from larger insertions
		/// such as a paste.
		/// </summary>
		string previousText = "";

		public __x_____x_xxxx__xxxx____()
		{
			this.Width = 550;
			this.Height = 170;
			this.Padding = 30;
			this.Resizable = false;
			this.Title = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString(" \u0005\u001C\u0015\u001EèéºÚÒÙÜÞÝ¤¸ºµ\u008FÆ®\u0095\u0089lzrnDgIPQ-%7", "×OuÆÂ\\"), 0, false);
			var vbox = new VBox();
			Content = vbox;

			var toplabel = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("\u000B?<\u0008\u0004\u0015WÁäúüêÂÞÔ÷Ù\u00A0¡½µ\u0087Ç¥\u0087\u0099tlp~w[\\p[+)!;\u0015\r\u000B", "ԗھݭ"), 0, false))
			{
				Wrap = WrapMode.Word
			};

			// The info text is joined from two static values around a decoded separator, and at
			// the end of the constructor it is copied to the clipboard.
			TextEntry infoEntry = new _xxx__xx_xxxxx_____x_x_();
			infoEntry.Text = WelreLio.____xx_x_xxxxx_xxxxx___._x__x_x___x___x_____xx_x._x___xx__xx___x_xx_x_xxx._xx__x_x__x__x_xx_xxx__x + DecodeString("jʴ̨̛̫̹̱ͶѨR󀐽􃲕󀐨񆦊󀐚П9:", "\u001B®TAD×\u0008núáë") + ___xx__x_x__x_______x.____x__x_xx___x_x_______.____x_xx_x_x__xxxx_xx;

			var temprefreshlabel = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("NxysIJ\u001Az!=9!?\u0011\t<\u001Cçäæøø\u008AêÞË¥¦ª¬\u0094\u0082\u009C\u0094´idk{oFlXTZ", "шCԉԒ"), 0, false))
			{
				MarginTop = 30
			};

			var refreshbutton = new _x____x__x_x__xxx____x_(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("ñÕ¢¦¾¿ñ§\u008E\u0080\u0092uke}P@KXR,,~\u0015,\n\u001B\0\u001FÇçýÚôÇÎÜÊ¥\u0081§¹¹", "=tIº\\ÚÀ"), 0, false));
			refreshbutton.Clicked += RefreshButton_Clicked;
			var temprefreshlabel2 = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("áÅÒÖ®¯á\u0097¾\u0090\u0082\u0084\u0098um@p{HB\\\\n\u0008<", "À-\u0005²\u009EI°"), 0, false))
			{ TextAlignment = Alignment.Center };
			var label = new _x____xxx__x_x__x__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("\u001C6\u0007\u0001\u001B\u001C¬Èóã÷ÓÍÇß\u008E®©º´\u008A\u008EÜ¼o|jdQMHWW3\"\u00050%", "Aiø؜"), 0, false));

			licenseEntry = new _xxx__xx_xxxxx_____x_x_();
			licenseEntry.KeyPressed += (sender, e) =>
			{
				// Pressing Enter forces an attempt that reports failure, unlike the silent
				// attempts made while typing.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					TryApplyLicense(licenseEntry.Text, true);
				}
			};
			licenseEntry.Changed += (sender, e) =>
			{
				// A jump of more than one character counts as a paste and reports errors, while
				// normal typing validates silently. For example, pasting a 40-character key into
				// an empty entry gives 40 - 0 > 1, but typing one more character gives 1, which is
				// not greater than 1. previousText is updated only in the silent branch.
				if (licenseEntry.Text.Length - previousText.Length > 1)
				{
					TryApplyLicense(licenseEntry.Text, true);
				}
				else
				{
					TryApplyLicense(licenseEntry.Text, false);
					previousText = licenseEntry.Text;
				}
			};

			vbox.PackStart(toplabel);
			vbox.PackStart(infoEntry);
			vbox.PackStart(temprefreshlabel);

			vbox.PackStart(refreshbutton, true);
			vbox.PackStart(temprefreshlabel2, true);

			var hbox = new HBox();
			hbox.PackStart(label);
			hbox.PackStart(licenseEntry, true);
			vbox.PackStart(hbox);
			Clipboard.SetText(infoEntry.Text);
		}

		void TryApplyLicense(string licenseText, bool showError)
		{
			// The parser fills result through the ref argument, and a null result means the text
			// could not be parsed.
			WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx______x__x___xxxx result = null;
			WelreLio._xxxxxx___xxx____xx_x__x.____x_x___xxxxx__x_x__xx.____x_____x_xxxxxx__xxx(licenseText, ref result);
			if (result != null && ___xx__x_x__x_______x._x___xxxx_x_xxxx_xx_x_._x__x_xxx_x__x_x_xx__xx_(
				result.LVUntil, result.LVer, result._xx__x___xx__x__x_xx_x, result.LHCheck
				))
			{
				// The flag is read before the four fields are stored, so the later check fires
				// only when storing them turns it from false to true.
				var oL = ___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_;
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._xxx__xxx___x____xx_ = result.LVer;
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.__x_x__xx_xx_x_xx__xxxx_ = result.LVUntil;
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x.___xx_xxx__x___xx_xx___x = result.LHCheck;
				___xx__x_x__x_______x._x__xx__xx_xxx_____xx_x._x___x_____x__x_x__xx__x = result._xx__x___xx__x__x_xx_x;
				
				// The prompt offers two button labels, and the follow-up call runs only when the
				// returned text equals the expected decoded label.
				if (oL == false && ___xx__x_x__x_______x.____xxxxx_x__x_x_xx_xxx_ && ___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_______xx_x_x___x_(
                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("Kf~GlT^J,#=t4\u0018\u0008\u0004\u001CàîÖüÔÂÍÁÙ§", "E\u001Cî¼É"), 0, false), 
                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("ÄûõòÛÁÅÇÓ®¦á\u0083\u00AD\u0083\u0099\u0093\u009DdLjbxG_W]", ""), 1, false), 
                    new string[]
                    {
                        WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("(\u0004\u000C\u000BéãºÔé", "ý§\u0097-C>Óv"), 0, false), 
                        WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("", ""), 0, false) 
                    }) 
                        == WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("äØÀÏ\u00AD§þ\u0098\u0095", "tgcgÃ"), 0, false)
                    )
				{
					___xx__x_x__x_______x._xx____x__xx_xx__xx__x.____xxx__x___xxx____x_(true);
				}

				// The dialog closes after every accepted license, whether or not the prompt was
				// shown.
				Close();
				return;
			}
			// A failed attempt shows a message only when showError is true.
			if (showError)
			{
				___xx__x_x__x_______x.__x____xx___xxxx__x___xx.__xxx_xx_xx_xxxxxxx___xx(
                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("", "\u0001å<üoÇ$#)¶]"), 0, false), 
                    WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("{/,84\u0005G1\u0014\nìúòîÄçÉÐÑ\u00AD¥·÷©\u0089\u008D\u009A\u008EvnqmlNMPR0/", "$\u0097@CãNýQ\\"), 0, false)
                    );
			}
		}

		void RefreshButton_Clicked(object sender, EventArgs e)
		{
			var open = new OpenFileDialog(WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x.GetText(DecodeString("9îæûóóÐýÛÜ·é\u008F±¸Í¦\u0098\u0096kSaSuOO", ""), 0, false));

			open.Multiselect = false;

			// The file is read only when the dialog is confirmed, and its whole text is passed as
			// the license, with errors shown.
			if (open.Run())
			{
				using (StreamReader reader = new StreamReader(open.FileName))
				{
					loadedFileText = reader.ReadToEnd();
				}

				TryApplyLicense(loadedFileText, true);
			}
		}

		public void Close()
		{
			// Decorated is set back to true before closing through the base window.
			this.Decorated = true;
			base.Close();
		}

		static string DecodeString(string encoded, string key)
		{
			// The seed is the sum of the first four key characters truncated to a char, so the key
			// must have at least four characters. Any further characters do not affect the result.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] r1 = encoded.ToCharArray();
			for (int i = 0; i < r1.Length; i++)
			{
				// Each character is XORed with (seed + 7·i) mod 255, so applying the same key
				// again restores the input. For example, with seed 300, the character at index 2
				// is XORed with (300 + 14) % 255 = 59.
				r1[i] = (char)(((int)r1[i] ^ ((seed + i * 7) % 0xff)));
			}
			return new string(r1);
		}

		/// <summary>
		/// The static logger is obtained once, under a name decoded by DecodeString.
		/// </summary>
		static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger
			Log = WelreLio
					._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("", "ÈP(]C;]"));
	}
}
