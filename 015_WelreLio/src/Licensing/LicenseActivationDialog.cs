/*
 * Shows a fixed-size dialog that activates a license from either a loaded license file or text
 * typed or pasted into an entry. Both paths end in TryApplyLicense, which parses the text as JSON,
 * checks it with the app's license validator and, if it passes, writes the license fields into the
 * settings and closes the dialog. Errors from typed text are suppressed except on Enter or a
 * paste-sized change, so partial input does not raise a message box on every keystroke. Building
 * the dialog also puts an activation URL, which includes the machine ID, into a text entry and the
 * clipboard.
 */
namespace WelreLio.Licensing {
    using ValviDex;

    using ValviDex.Controls;

    using System;

    using System.IO;


    public class LicenseActivationDialog : BaseDialog {
        private Xwt.TextEntry licenseKeyEntry;
        /// <summary>
        /// Whole contents of the most recently loaded license file.
        /// </summary>
        private string licenseFileText = "";
        /// <summary>
        /// Entry text as of the previous Changed event, used to tell a paste from single-character
        /// typing.
        /// </summary>
        private string previousKeyText = "";
        public LicenseActivationDialog() {
            base.Width = 550d;
            base.Height = 170d;
            base.Padding = 30d;
            base.Resizable = false;
            base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ò×Ò«¬º¿Ì¨\u0080\u0087\u0092onuoKF^\u0019\u007F&8:,\0\u001C\n9\u001Bâçû÷Å", "n\u009E]G9¡P\u0082´n"), 0, false);
            Xwt.VBox layout = new Xwt.VBox();
            Content = layout;
            Xwt.Label introLabel = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0095±¾\u008A\u0082\u0093ÕBieqiGYQt$/<>0\0B&\næúîòøñÙÞþ¥©«§½\u0097\u008F\u0095", "\u0004ÈN¶X\rì"), 0, false)){Wrap = Xwt.WrapMode.Word};
            Xwt.TextEntry activationUrlEntry = new DialogTextEntry();
            // The URL is the server's web base URL, a fixed path and this machine's ID joined as
            // strings; the same text is copied to the clipboard at the end of the constructor.
            activationUrlEntry.Text = WelreLio.Net.ServerSettings.Current.WebBaseUrl + DecodeString(",kr{pSC@\u0004-/6;7\u000B\t2\u0019õáù÷éÍÄÜò¥¾ó", "Ì\u0095¥ú\u00AD*\u008A") + App.MachineInfo.MachineId;
            Xwt.Label fileLabel = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ËÿüÈÄÕ\u0097\u0081¤º¼ª\u0082\u009E\u0094·fab|rF\u0004pTM#,0\"*\u0008\u0006\u00122ìïöôÒÍéßÑ¡", "\u0085ÝOÜ\u0085ó¸ñý»"), 0, false)){MarginTop = 30d};
            Xwt.Button loadFileButton = new DialogButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0003'40\u000C\r_9\u001CòäâúÖÌÿÑØ©¥½¿Ïª\u009D\u0099\u008AviUuSdFUX*87\u001F\t\u000B\u000B", "\u001AÆ\u0001e]r-"), 0, false));
            loadFileButton.Clicked += new System.EventHandler(OnLoadLicenseFileClicked);
            Xwt.Label orLabel = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("(\u001A\u001Bíçè¸ÜÇßÛÏ¡³«\u009Aº\u0085\u0086\u0098\u0096e)Ag", "û\u000Eº§û5Ï\u009B"), 0, false)){TextAlignment = Xwt.Alignment.Center};
            Xwt.Label keyLabel = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "\u008B·i´«Ê5v\u000E"), 0, false));
            licenseKeyEntry = new DialogTextEntry();
            // Enter or numpad Enter forces an attempt with errors shown, even when the text was
            // typed a character at a time.
            licenseKeyEntry.KeyPressed += new System.EventHandler<Xwt.KeyEventArgs>((object sender, Xwt.KeyEventArgs e) => {
                if (e.Key == Xwt.Key.Return || e.Key == Xwt.Key.NumPadEnter) {
                    TryApplyLicense(licenseKeyEntry.Text, true);
                }
            } );
            licenseKeyEntry.Changed += new System.EventHandler((object sender, System.EventArgs e) => {
                // A jump of more than one character in one change is treated as a paste and gets
                // error reporting; for example, going from 0 to 40 characters gives 40 > 1.
                if (licenseKeyEntry.Text.Length - previousKeyText.Length > 1) {
                    previousKeyText = licenseKeyEntry.Text;
                    TryApplyLicense(licenseKeyEntry.Text, true);
                    return;
                }
                // Typing or deleting one character, or any shrink, gives a difference of 1 or
                // less, so the attempt is silent.
                TryApplyLicense(licenseKeyEntry.Text, false);
                previousKeyText = licenseKeyEntry.Text;
            } );
            layout.PackStart(introLabel);
            layout.PackStart(activationUrlEntry);
            layout.PackStart(fileLabel);
            layout.PackStart(loadFileButton, true);
            layout.PackStart(orLabel, true);
            Xwt.HBox keyRow = new Xwt.HBox();
            keyRow.PackStart(keyLabel);
            keyRow.PackStart(licenseKeyEntry, true);
            layout.PackStart(keyRow);
            Xwt.Clipboard.SetText(activationUrlEntry.Text);
        }
        /// <summary>
        /// Parses licenseText as JSON into LicenseInfo; a null result or a failed validator check
        /// counts as invalid, and the error is shown only when showErrors is set.
        /// </summary>
        private void TryApplyLicense(string licenseText, bool showErrors) {
            WelreLio.Core.Licensing.LicenseInfo license = null;
            WelreLio.Core.Serialization.JsonHelper.TryDeserialize<WelreLio.Core.Licensing.LicenseInfo>(licenseText, ref license);
            if (license != null && App.LicenseValidator.IsValid(license.LVUntil, license.LVer, license.LicenseCode, license.LHCheck)) {
                // Read before the settings are written, so comparing it with App.IsLicensed
                // afterwards detects a change from unlicensed to licensed; only that change
                // triggers the restart question.
                bool wasLicensed = App.IsLicensed;
                App.Settings.LicenseVersion = license.LVer;
                App.Settings.LicenseValidUntil = license.LVUntil;
                App.Settings.LicenseHostCheck = license.LHCheck;
                App.Settings.LicenseCode = license.LicenseCode;
                // AskQuestion returns the chosen option's text, which is compared with a localized
                // string to decide whether to restart.
                if (!wasLicensed && App.IsLicensed && App.MessageService.AskQuestion(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("fUKPy'#%10\u0008C!\u000BåûñóûáÉÇß¢¼ª²", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("iDX!\u000E60\u0014\u000E\u0001\u001BRÖúöêþÂÈðÞ¶¬³£»\u0081", ""), 1, false), new string[]{global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(".\u0006\u000Eõçá¸Òï", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("_Q_FV.i\r42\0\u000F\u001D", ""), 0, false)}) == global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("ZjRY[Ul\u0006\u001B", ""), 0, false)) {
                    App.Launcher.Restart(true);
                }
                // The dialog closes after any valid license, whether or not a restart was chosen.
                Close();
                return;
            }
            if (showErrors) {
                App.MessageService.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(")\u0001\u0008îú¡ÓïÖÄÀí©³¢°", "\u001F&ßG®\u001Dð"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", ""), 0, false));
            }
        }
        private void OnLoadLicenseFileClicked(object sender, System.EventArgs e) {
            Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Åè!\u0010\u0011&0"), 0, false));
            dialog.Multiselect = false;
            // Run returns true only when a file was chosen; the file is read in full and applied
            // with errors shown.
            if (dialog.Run()) {
                using (System.IO.StreamReader reader = new System.IO.StreamReader(dialog.FileName)) {
                    licenseFileText = reader.ReadToEnd();
                }
                TryApplyLicense(licenseFileText, true);
            }
        }
        public void Close() {
            // Decorated is set on the base dialog before it is closed.
            base.Decorated = true;
            base.Close();
        }
        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first
        /// four characters cast to char; with seed 100, the character at index 2 is XORed with 114.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        private static readonly WelreLio.Sys.Logging.ILogger Log = WelreLio.Sys.Logging.LogManager.GetLogger(DecodeString("", "Ò=åPs¯S"));
    }
}
