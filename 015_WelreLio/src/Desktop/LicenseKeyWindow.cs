/*
 * Lets the user supply a license as JSON, either from a chosen file or typed or pasted into a text
 * entry, and applies it once it validates. On opening, the window shows the device and
 * installation identifiers and copies them to the clipboard. Every input path leads into
 * ApplyLicense, which parses the text, checks it with the app's license validator, stores its
 * fields in settings and closes the window. It can also offer a restart when the app first becomes
 * licensed.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Licensing;
using WelreLio.Logging;
using Xwt;

namespace WelreLio.Desktop
{
	public class LicenseKeyWindow : BaseWindow
	{
		private string _licenseFileText = "";

		/// <summary>
		/// Entry text after the last small edit; the Changed handler compares lengths against it to
		/// tell a paste from typing.
		/// </summary>
		private string _previousLicenseText = "";

		private TextEntry _licenseEntry;

		private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("X{\u007FcZN_Sj\u000F7*\u000B\u0013\u0001\u0005RÌì÷ôöÈÈõØ¶\u00A0¦¶ª\u008C\u0083\u009D¾kh|xy", "\u0007&æ÷<X7©\u0083¾A"));

		public LicenseKeyWindow()
		{
			Width = 550d;
			Height = 170d;
			Padding = 30d;
			Resizable = false;
			Title = Localization.Translate(DecodeString("\u009E\u008B\u0086\u009F\u0098ol!WmTG[Z!3':2M+\u0012\u000C\u0016ðìàþíÏÖÛ×«©", "¼©xþ³"), 0, false);

			VBox mainBox = new VBox();
			Content = mainBox;

			Label introLabel = new ThemedLabel(Localization.Translate(DecodeString("¿jk}wx\u0008lWO+?1#;*\n\u0015\u0016èæê¸ÈÔÌÀØ¤¢\u009B§°¤\u008F\u009F\u009Drfzpx", ""), 0, false))
			{
				Wrap = WrapMode.Word
			};

			TextEntry deviceInfoEntry = new ThemedTextEntry();
			// The device id and installation identifier are joined by a decoded separator, and the
			// constructor's last step copies this same text to the clipboard.
			deviceInfoEntry.Text = WelreLio.Sys.Identity.DeviceIdentity.DeviceId + DecodeString("µÀËÌÙÈª¿í¶\u0086\u0081\u0082\u009C\u0092aJqmIQOAU,$\u001A=&[", "hª)^ðÄ Að_?\u001C\u0012è") + DesktopApp.Installation.Identifier;

			Label fileLabel = new ThemedLabel(Localization.Translate(DecodeString("", "\u0086k£\u008E`"), 0, false))
			{
				MarginTop = 30d
			};

			Button openFileButton = new ThemedButton(Localization.Translate(DecodeString("", "\u000C#]j0îR"), 0, false));
			openFileButton.Clicked += OnOpenFileClicked;

			Label orLabel = new ThemedLabel(Localization.Translate(DecodeString("7\u0013àäàñ³åÈÆÐ¶¦º°\u0093\u0085\u008C\u009D\u0091nb Zn", "Q£Ï®§¯ P©¿ãS"), 0, false))
			{
				TextAlignment = Alignment.Center
			};

			Label pasteLabel = new ThemedLabel(Localization.Translate(DecodeString("\u0085¡®º²\u0083Å³\u009AuaywiAdT_,. 0r&\u0004\u0005\u001D\rÊä÷þÌÚÕüÛ¼", "æçxz\\T["), 0, false));

			_licenseEntry = new ThemedTextEntry();
			// Enter forces a check that reports errors, which covers a license typed character by
			// character.
			_licenseEntry.KeyPressed += (sender, e) =>
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					ApplyLicense(_licenseEntry.Text, true);
				}
			};
			// Growth of more than one character is treated as a paste and checked with errors
			// shown. For example, previous length 3 and new length 40 gives 37, which is more than
			// 1. Smaller edits are checked silently, and only that path records the new text.
			_licenseEntry.Changed += (sender, e) =>
			{
				if (_licenseEntry.Text.Length - _previousLicenseText.Length > 1)
				{
					ApplyLicense(_licenseEntry.Text, true);
					return;
				}
				ApplyLicense(_licenseEntry.Text, false);
				_previousLicenseText = _licenseEntry.Text;
			};

			mainBox.PackStart(introLabel);
			mainBox.PackStart(deviceInfoEntry);
			mainBox.PackStart(fileLabel);
			mainBox.PackStart(openFileButton, true);
			mainBox.PackStart(orLabel, true);

			HBox pasteBox = new HBox();
			pasteBox.PackStart(pasteLabel);
			pasteBox.PackStart(_licenseEntry, true);
			mainBox.PackStart(pasteBox);

			Clipboard.SetText(deviceInfoEntry.Text);
		}

		/// <summary>
		/// A parse failure leaves license null and falls to the error branch. showError only
		/// matters for invalid input, because a valid license always closes the window.
		/// </summary>
		private void ApplyLicense(string licenseText, bool showError)
		{
			LicenseInfo license = null;
			JsonHelper.TryDeserialize<LicenseInfo>(licenseText, ref license);
			if (license != null && DesktopApp.LicenseValidator.IsValid(license.LVUntil, license.LVer, license.LicenseKey, license.LHCheck))
			{
				// IsLicensed is read before and after the settings are written, so the restart
				// prompt appears only on the change from unlicensed to licensed.
				bool wasLicensed = DesktopApp.IsLicensed;
				DesktopApp.Settings.LicenseVersion = license.LVer;
				DesktopApp.Settings.LicenseValidUntil = license.LVUntil;
				DesktopApp.Settings.LicenseHostCheck = license.LHCheck;
				DesktopApp.Settings.LicenseKey = license.LicenseKey;
				if (!wasLicensed && DesktopApp.IsLicensed && DesktopApp.Dialogs.Ask(
					Localization.Translate(DecodeString("vE[ \t73\u0015\u0001\0\u0018SÑûõëÁÃËñÙ·¯²¬º\u0082", ""), 0, false),
					Localization.Translate(DecodeString("", "2R¼,"), 1, false),
					new string[]
					{
						Localization.Translate(DecodeString("hDLK)#z\u0014)", "^ÈÝ%\u0008ø\u0087"), 0, false),
						Localization.Translate(DecodeString("", "øbSü1¶à^"), 0, false)
					}) == Localization.Translate(DecodeString("", "6Ñ\u009E;æP'¥ÃÑ"), 0, false))
				{
					DesktopApp.Lifecycle.Restart(true);
				}
				// The window closes whether or not a restart was chosen.
				Close();
				return;
			}
			if (showError)
			{
				DesktopApp.Dialogs.ShowError(
					Localization.Translate(DecodeString("", "\u00842(vÆ\u0015"), 0, false),
					Localization.Translate(DecodeString("DnoysD\u0004p[K/;5/\u0007&\u0016\u0011\u0012ìâö´èÆÌÙÏ¶®±\u00AD¬\u008E\u008D\u0090\u0092wn", ""), 0, false));
			}
		}

		private void OnOpenFileClicked(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog(Localization.Translate(DecodeString("", "7\u00ADS\u009B\u0087ôD"), 0, false));
			dialog.Multiselect = false;
			if (dialog.Run())
			{
				// The whole file is read as text; _licenseFileText keeps the last loaded content.
				using (StreamReader reader = new StreamReader(dialog.FileName))
				{
					_licenseFileText = reader.ReadToEnd();
				}
				ApplyLicense(_licenseFileText, true);
			}
		}

		/// <summary>
		/// This hides the base Close and sets Decorated first; calls made through a BaseWindow
		/// reference still reach the base Close.
		/// </summary>
		public new void Close()
		{
			Decorated = true;
			base.Close();
		}

		/// <summary>
		/// The seed is the sum of key's first four characters, and character i is XORed with (seed
		/// + 7*i) mod 255. For example, a seed of 100 gives masks 100, 107 and 114 for the first
		/// three characters. Because XOR undoes itself, applying the method twice with the same key
		/// returns the input.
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
}
