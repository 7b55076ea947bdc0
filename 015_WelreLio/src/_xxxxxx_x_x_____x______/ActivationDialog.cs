/*
 * Shows a fixed-size dialog that takes a key typed into an entry, pasted into it, or read from a
 * chosen file, and applies it once it validates. Enter, edits and file loading all lead into
 * TryApplyKey, which parses the text, checks the parsed fields, copies them into shared static
 * state and closes the dialog. The upper entry is filled from two static values and copied to the
 * clipboard when the dialog is built. Every label and message comes from GetText over a string run
 * through Decode.
 */
using System;
using System.IO;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
	public class ActivationDialog : _xx__x___xxxx_xxxx__x
	{
		private static readonly ILogger Logger = __x__x____x_x__x__x_xx_x.GetLogger(Decode("ì×£\u008F¦º\u008B\u0087Þ³\u009Buf`tR\u0007\u007FQX)%=? \u000B\u001B\u001F\u000BåÿûöÎãÇÔÐ¬\u00AD", "\u0097\u00E6Ð¦Ü¤÷¼ÿ"));

		/// <summary>
		/// Holds the full contents of the file last read by OnLoadFileClicked.
		/// </summary>
		private string _loadedKeyText = "";

		/// <summary>
		/// Entry text as of the last edit that grew it by at most one character; the Changed
		/// handler compares against it to tell a paste from typing.
		/// </summary>
		private string _previousText = "";

		private TextEntry _keyEntry;

		public ActivationDialog()
		{
			base.Width = 550.0;
			base.Height = 170.0;
			base.Padding = 30.0;
			base.Resizable = false;
			base.Title = _xxxx_x_x__xx_x___x____.GetText(Decode("\u00A0\u0085\u009C\u0095aij;]SZ]Q\\'9=4\u000CG1\u0014\nìúòîÄçÉÐÑ\u00AD¥·", "{kú\u0002Â+(È"), 0, false);
			VBox layout = new VBox();
			base.Content = layout;
			Label introLabel = new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(Decode("B\u0016\u0002WS[\u0006\u0003Y\u0017\u0002X\u0013\u001eWQ\u001d\u0011\u0019\u0019\u0013\u0019\u0016\u000b\u0012j\u009e\u0092\u0094\u0094$\u0016'\u0016\u0014,150\"#\u0007\b\u0003\u0004\u000bca__OR^]SRVA\u0002C\u0006\u0014\u0018%$PWLM", "\u0018VE'v"), 0, false))
			{
				Wrap = WrapMode.Word
			};
			TextEntry codeEntry = new ____x_x_____xxx_xx_xx___();
			// Joins two static values around a decoded separator; the same text goes to the
			// clipboard at the end of the constructor.
			codeEntry.Text = WelreLio.____xxxxx_x_x__x_x___.___x___xxx___x_x__xx_.__xxx__x_xx_xxx__x_xxxx._xxx_x_xx_xxxx_xxxx_x___ + Decode("Y\u001CçèýìÎÓ\u0091ÚÚ¥¦¸¶º§\u008E\u0080\u0092ukeqpHfQB\u007F", "7\u0097ÚÌèdx¡ó") + ___xxxx_x_x_xx__x_____x._xxx__x_x___x__xxxx_xx_x.__xx__xx_x______xxx__xxx;
			Label fileLabel = new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(Decode("Uq~JBS\u0015\u0003*$>(\u0004\u0018\u00165çîãÿóÁ\u0085óÕ²¢¯±¥«\u008B\u0087\u009DLnmprPOwQS#", "\"yÁ³û\u00110"), 0, false))
			{
				MarginTop = 30.0
			};
			Button loadButton = new ___x__xxxx_x_x___xxx_xx_(_xxxx_x_x__xx_x___x____.GetText(Decode("ÖÊÌÎÇÙËÁÄÏÁÇÌÌ½À³­´¹¯¯¯¯¢§¬®±¢¢«®®", "^ÁE©"), 0, false));
			loadButton.Clicked += OnLoadFileClicked;
			Label orLabel = new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(Decode("ðÒ£¥¿°ð¤\u008F\u0087\u0093thdrQCJ_S/-a\u0019/", "||BBBBBBbb"), 0, false))
			{
				TextAlignment = Alignment.Center
			};
			Label keyLabel = new __x_xx_x_x__xxxxxxxx___x(_xxxx_x_x__xx_x___x____.GetText(Decode("xvd4=7=ÜÊÐØÝÏ\t}välljR6I]B(\u001fz\u0006\u0010{z³¥¥¦¤£¯Ô", "1\u0085 F\u008F"), 0, false));
			_keyEntry = new ____x_x_____xxx_xx_xx___();
			_keyEntry.KeyPressed += delegate(object sender, KeyEventArgs e)
			{
				// Enter forces a check with errors shown, even if the text is incomplete.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					TryApplyKey(_keyEntry.Text, true);
				}
			};
			_keyEntry.Changed += delegate(object sender, EventArgs e)
			{
				// A growth of more than one character counts as a paste and shows errors: from ""
				// a 40-character paste gives 40 - 0 > 1. A single keystroke gives 1 > 1, false, so
				// the check runs silently.
				if (_keyEntry.Text.Length - _previousText.Length > 1)
				{
					TryApplyKey(_keyEntry.Text, true);
				}
				else
				{
					TryApplyKey(_keyEntry.Text, false);
					// The baseline moves only here, so after a paste one more keystroke still
					// measures against the older text and again shows errors.
					_previousText = _keyEntry.Text;
				}
			};
			layout.PackStart(introLabel);
			layout.PackStart(codeEntry);
			layout.PackStart(fileLabel);
			layout.PackStart(loadButton, true);
			layout.PackStart(orLabel, true);
			HBox keyRow = new HBox();
			keyRow.PackStart(keyLabel);
			keyRow.PackStart(_keyEntry, true);
			layout.PackStart(keyRow);
			// Replaces the clipboard contents each time the dialog is constructed.
			Clipboard.SetText(codeEntry.Text);
		}

		private void TryApplyKey(string keyText, bool showError)
		{
			WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx__x____xxxxx_x___xxx license = null;
			// The license stays null when parsing fails, which the following condition treats as
			// an invalid key.
			__xxx_________xxxxxx_.__xxx_xxxxxxxx___xx_____<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xxx__x____xxxxx_x___xxx>(keyText, ref license);
			if (license != null && ___xxxx_x_x_xx__x_____x.___xx_x_x___xxx___x_x._x_xxx___x____x__xx___(license.LVUntil, license.LVer, license._xx_xx_xxxx__xxx___xx_x, license.LHCheck))
			{
				// Read before the fields are overwritten, so the prompt below appears only on a
				// change from unlicensed to licensed.
				bool wasLicensed = ___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_;
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xx__x_x_xxx___x___xx_ = license.LVer;
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.___xxx___xx_xx__x___x = license.LVUntil;
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx__xxx____xxxx_x__xx_ = license.LHCheck;
				___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.____x_xx_x__x_xxx_x_x___ = license._xx_xx_xxxx__xxx___xx_x;
				// Asks a question with two choices; the Platform call runs only when the answer
				// equals a third decoded text. Close runs whatever the answer.
				if (!wasLicensed && ___xxxx_x_x_xx__x_____x.__x_x____x_x__x__xxxxxx_ && ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.____x_xx_x_x_xx_x__x__x(_xxxx_x_x__xx_x___x____.GetText(Decode("×êúÃèÐÒ¶\u00A0¿¹ð°\u009C\u0094\u0088cmuS{QIPN$,", "¡äHÂ¢"), 0, false), _xxxx_x_x__xx_x___x____.GetText(Decode("\u00e4í÷íÚÛÜÆìåÀºîÒ·®âç\u009cÉÂãÕÒÙÎééêÎÉðçÛÙÆ¯çÚäÝÛÑÉÍëÀÑÝÞÉÜÀ¬ÅÖÎÆÞÏÎÍíøéß×ßËÎ\u009aÉįÒÜ¯¬ÚÔÈÐÏèèäÔÞÏÍÊÔÁ×Û¥ÌÂáà¾ÅÛæÒ¦¤Ø°ÏÒÃÉÕÒÍàÅÙÊÜÕÐìë÷æí", "¬ÇªÊÌÅÅÅÌÏÀÎØÎÎÇôçë±«íååååìïÎÁÐÄÄÏËÃÑÌÒÅ"), 1, false), new string[2]
				{
					_xxxx_x_x__xx_x___x____.GetText(Decode("^V^EWQh\u0002\u001F", "Nºö\u001C\u0004P¦"), 0, false),
					_xxxx_x_x__xx_x___x____.GetText(Decode("vN6=?9p&\r\u001D\u0019ää", "=}´Ä4\u000Cø"), 0, false)
				}) == _xxxx_x_x__xx_x___x____.GetText(Decode("`\\DCQ+b\u001C\u0011", "ð_[vjàõ×A÷\u009AÙ^÷\u0093Ö"), 0, false))
				{
					___xxxx_x_x_xx__x_____x.Platform._xx_x____x_x___x_x_x_x__(true);
				}
				Close();
			}
			else if (showError)
			{
				___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_._xxx__xxxxxx_x___xxxx_(_xxxx_x_x__xx_x___x____.GetText(Decode("*\u0004\u000Fëù¼ÜÒÕÁÇèª¾½½", "\tä\u0098èeè\rêº"), 0, false), _xxxx_x_x__xx_x___x____.GetText(Decode("\u000F;8\u000C\u0008\t[=àþøîþÒÈûÝ¤¥¹¹»Ë¥\u009D\u0099m{br}Q`ZY$&<3", "Ä®ÝÆÏÀº½¶ÎÖöùÏöî¿¯ÞÛïÛðìùÀê«éÊÈ\u0094ëÒ÷«²·îÇ®ã²éÎéÎÉ¡ÇæãÊÈÍÏÉ«¡¼  ÍÒÊÌÈÆÀÈÌÎÍõ©ÃÎãëÌéÅÌÄ«´Ý¡çÜòì®ÿþéÉïÆçÑÁÛîÆÂñíãôÜÞôÞÚüúúÁóìïè¶Ì×ÊÎæÒ²É×ÛÐ¬¬ýøá³\u00a0©öïñÉÉäðãååäÍÈ¦ÃÑÅÍäÒµÚÐÐÆÑÓÜÑÎÊž\u009e¬ðÞÜÄÖÌÑÙØëÜÐÍåıÓÔÆÐæ\u0091¥«§\u009d²«±¶°ÜӠ°¤ÉÒ\u0099£åÍÂÆÈåÀË¡¤çüÛýÈ·ôåãÄÕÌ×ÚÍÑØÔâÒõÚúÃø³¤¥¥¦¦¦¥äÊ»þÜ­£ÄÏ¹øòÓÈÞÚüÙÛôÞöön«³ê§¤¶ÎýñÁÆÇá¢×è±ÀÍé´þîÉõÕííÇÎÔñ·Ñáñ·¢¹¸­ÿ\\u009vársÆÿÖñ¶­ì³§§¼®ÞÜ®ñû·Âáç»ÈÚ×Ëáîûýýõ¬èÏÞËÒÆ¼ÄÚ·ýÓÓ¿¿¶ÈÈÎÍòýîÈ¾°"), 0, false));
			}
		}

		private void OnLoadFileClicked(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog(_xxxx_x_x__xx_x___x____.GetText(Decode("¯\u009C\u0094vl~cHLID\u0014\0,+x\u0011\r\u0005\u0019-ïÁçùù", "º\u0010#þ=\u000E)üð"), 0, false));
			dialog.Multiselect = false;
			if (dialog.Run())
			{
				// Reads the whole file as text; any exception from opening or reading it is not
				// caught in this handler.
				using (StreamReader streamReader = new StreamReader(dialog.FileName))
				{
					_loadedKeyText = streamReader.ReadToEnd();
				}
				TryApplyKey(_loadedKeyText, true);
			}
		}

		public void Close()
		{
			// Decorated is set to true before the base Close runs.
			base.Decorated = true;
			base.Close();
		}

		/// <summary>
		/// The key needs at least four characters; their sum, truncated to a char, is the seed.
		/// Each character is XORed with (seed + 7i) mod 255, so the mask stays below 255. With seed
		/// 10, index 2 gives mask 24. Applying the same key twice restores the input.
		/// </summary>
		private static string Decode(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
