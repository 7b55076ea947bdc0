/*
 * Shows a fixed-size window where the user activates a license either by loading a file or by
 * typing or pasting text into the key entry. Both paths pass the text to TryApplyLicense, which
 * parses it as a license object and checks it with the app's validator. On success it writes the
 * license fields into the app settings, may offer a restart, and closes the window. Labels, titles
 * and dialog texts are decoded with DecodeString and then looked up through localization.
 */
using Xwt;
using System;
using System.IO;
using WelreLio.Controls;

namespace WelreLio.Views
{
    public class LicenseActivationWindow : BaseWindow
    {
        private Xwt.TextEntry licenseKeyEntry;

        /// <summary>
        /// Holds the text of the last loaded license file; only OnLoadFileClicked writes it.
        /// </summary>
        private string licenseFileContent = "";
        /// <summary>
        /// Baseline text used by the Changed handler to tell a multi-character insertion, such as a
        /// paste, from ordinary typing.
        /// </summary>
        private string previousKeyText = "";

        private static readonly WelreLio.Diagnostics.Logging.ILogger Logger = WelreLio.Diagnostics.Logging.LogManager.GetLogger(DecodeString("\u000E\t\r-\u0004\u001Cíå¼ÝÅÔÅÁÓ³ä\u009E¾¹\u008A\u0084\u009A\u009EBieqiGY]T,\r962\n\u000B", "I£\u008CàÎ{Õ4I"));

        public LicenseActivationWindow()
        {
            Width = 550; Height = 170; Padding = 30; Resizable = false;
            Title = WelreLio.UICore.Localization.GetString(DecodeString("/\u001C\u0017ìéáò³åÛÂÕ©¤¯¡µ\u008C\u0084ß¹csgc}WO~^Y*$:>", "\u00111|\u00AD3wM¸fÕ"), 0, false);

            var layout = new VBox();
            Content = layout;

            var infoLabel = new AppLabel(WelreLio.UICore.Localization.GetString(
                DecodeString("", "üi\u009Flõ\u0097\u0016¾(¶ºíEË"), 0, false))
            { Wrap = WrapMode.Word };

            var requestEntry = new AppTextEntry()
            {
                Text = WelreLio.Platform.DeviceInfo.Instance.DeviceId + 
                    DecodeString("\u00A0÷þÇÄÇ×´ø¡³º\u008F\u0083\u009F\u009DAdz|jB^XWQ\r(-f", "'\u0017\u001D4x\u0086ªõ´9?_¤YË\u0089Z") +
                    App.VersionInfo.FullVersion
            };

            var fileLabel = new AppLabel(WelreLio.UICore.Localization.GetString(
                DecodeString("¿jk}wx\u0008lWO+?1#;*\n\u0015\u0016èæê¸ÜÈÙ×Ø¤¾\u0086´ª\u0086¦\u0098\u009Bei}pZJFT", ""), 0, false))
            { MarginTop = 30d };

            var loadFileButton = new AppButton(WelreLio.UICore.Localization.GetString(DecodeString("", ""), 0, false));
            loadFileButton.Clicked += OnLoadFileClicked;

            var separatorLabel = new AppLabel(WelreLio.UICore.Localization.GetString(
                DecodeString("VpAKAR\u0012\u0002)%1)\u0007\u0019\u00114äïüþðÀ\u0082üÈ", "\u000E]Âãu\u001Ej\u00ADª"), 0, false))
            { TextAlignment = Alignment.Center };

            var keyLabel = new AppLabel(WelreLio.UICore.Localization.GetString(DecodeString("", "¾4ÏL\u008C"), 0, false));

            licenseKeyEntry = new AppTextEntry();
            // Enter forces an attempt that reports failure, whereas ordinary typing tries
            // silently.
            licenseKeyEntry.KeyPressed += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    { TryApplyLicense(licenseKeyEntry.Text, true); }
                }
            };
            licenseKeyEntry.Changed += (sender, e) =>
            {
                // Example: with an empty baseline, pasting 40 characters gives 40 - 0 > 1, so the
                // attempt shows an error on failure. Typing one character or deleting gives 1 or
                // less, so the attempt is silent.
                if (licenseKeyEntry.Text.Length - previousKeyText.Length > 1)
                    { TryApplyLicense(licenseKeyEntry.Text, true); }
                else
                {
                    { TryApplyLicense(licenseKeyEntry.Text, false); }
                    // The baseline is updated only here. After a paste it stays at the pre-paste
                    // text, so the next one-character edit also counts as a large jump.
                    previousKeyText = licenseKeyEntry.Text;
                }
            };

            layout.PackStart(infoLabel);
            layout.PackStart(requestEntry);
            layout.PackStart(fileLabel);
            layout.PackStart(loadFileButton, true);
            layout.PackStart(separatorLabel, true);

            var keyRow = new HBox();
            keyRow.PackStart(keyLabel);
            keyRow.PackStart(licenseKeyEntry, true);
            layout.PackStart(keyRow);

            // Puts the device id and version request text on the clipboard while the window is
            // being constructed.
            Clipboard.SetText(requestEntry.Text);
        }

        private void TryApplyLicense(string licenseText, bool showError)
        {
            WelreLio.UICore.Licensing.LicenseInfo license = null;
            // A license still null after this call is rejected by the null check below.
            WelreLio.UICore.JsonHelper.TryDeserialize<
                WelreLio.UICore.Licensing.LicenseInfo>(licenseText, ref license);
            if (license != null && App.LicenseValidator.IsValid(
                license.LVUntil, license.LVer, license.LicenseHolder, license.LHCheck))
            {
                // Captured before the settings are overwritten, so the restart question appears
                // only when this activation turns an unlicensed app into a licensed one.
                var wasLicensed = App.IsLicensed;

                App.LicenseSettings.Version = license.LVer;
                App.LicenseSettings.ValidUntil = license.LVUntil;
                App.LicenseSettings.HardwareCheck = license.LHCheck;
                App.LicenseSettings.Holder = license.LicenseHolder;

                // Restart happens only if the returned answer equals that localized option text.
                // Whatever the answer, the window closes afterwards.
                if (!wasLicensed && App.IsLicensed && App.MessageDialogs.AskQuestion(
                    WelreLio.UICore.Localization.GetString(DecodeString("", ""), 0, false),
                    WelreLio.UICore.Localization.GetString(DecodeString("", ""), 1, false),
                    new string[]
                    {
                        WelreLio.UICore.Localization.GetString(DecodeString("", "¡\u009A\u0087ÌR¡:Xc"), 0, false),
                        WelreLio.UICore.Localization.GetString(DecodeString("", ""), 0, false)
                    }) == WelreLio.UICore.Localization.GetString(
                        DecodeString("bRZAS-d\u001E\u0013", "ñQ;¡Ñ\u008B©"), 0, false))
                 { App.Lifecycle.Restart(true); }

                Close();
                return;
            }

            // Silent attempts made while typing end here without any message.
            if (showError)
            { App.MessageDialogs.ShowError(WelreLio.UICore.Localization.GetString(DecodeString("", ""), 0, false),
                    WelreLio.UICore.Localization.GetString(DecodeString("áÅÒÖ®¯á\u0097¾\u0090\u0082\u0084\u0098um@p{HB\\\\n\u000E 63\u0011\u0018\u0014\u001B\u000BÊä÷þÌÚÕ", "-?ÞZ\u000F\u0016£¹r¬h"), 0, false)); }
        }

        private void OnLoadFileClicked(object sender, System.EventArgs e)
        {
            var dialog = new Xwt.OpenFileDialog(WelreLio.UICore.Localization.GetString(DecodeString("", ""), 0, false));
            dialog.Multiselect = false;

            if (dialog.Run())
            {
                // Reads the whole file. A cancelled dialog leaves the stored content and the
                // settings unchanged.
                using (StreamReader reader = new StreamReader(dialog.FileName))
                { licenseFileContent = reader.ReadToEnd(); }

                TryApplyLicense(licenseFileContent, true);
            }
        }

        public void Close()
        {
            // Declared without override, so this hides the base Close. Only calls through a
            // LicenseActivationWindow reference, including those in TryApplyLicense, set Decorated
            // first.
            Decorated = true;
            base.Close();
        }

        private static string DecodeString(string encoded, string key)
        {
            // Sums the first four key characters. The char cast wraps the sum to 16 bits.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            // Each character is XORed with (seed + 7i) mod 255. For seed 250 the masks are 250, 2,
            // 9, and so on. Applying the same mask again restores the input, so this one function
            // both encodes and decodes.
            for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); }
            return new string(chars);
        }
    }
}
