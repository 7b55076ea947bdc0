/*
 * Shows a modal prompt before switching a feature on or off, and applies the switch only when the
 * dialog returns the expected button text. ConfirmToggle is the entry point: it builds the dialog,
 * compares the result, then writes the settings flag and notifies the services. Every label and
 * the help URL are decoded from literals by Decrypt.
 */
namespace WelreLio.Dialogs
{
    using System;
    using WelreLio.Controls;
    using WelreLio.Localizations;
    using Xwt;

    public class FeatureToggleDialog : BaseDialog
    {
        private CheckBox _dontAskAgainCheckBox;
        private readonly bool _enabling;

        public FeatureToggleDialog(bool enabling)
        {
            // Must be set before BuildContent, which reads it to pick the message.
            this._enabling = enabling;
            App.Services.RegisterWindow(this, true);
            this.BuildContent();
        }

        private void BuildContent()
        {
            base.Title = Localization.GetText(Decrypt("O{xLHI\u001B{1+!06\u0005\u001E0\tëÿõåÊÀßÇ\u0094\u0095¡»º¸", "xwî,¦Ç\u00103\u0015ø."), 0, false);
            base.Width = 450.0;
            this.SetButtons(Localization.GetText(Decrypt("ÏáïÖÆÞ\u0099ç\u00A0¿", "ëXÚnN"), 0, false), new string [] { Localization.GetText(Decrypt("ø´¼»¹³Ê¥\u009D", "»\u009B³¯×à\u0094n"), 0, false) });
            VBox vBox = new VBox();
            vBox.Spacing = 20.0;
            base.Content = vBox;
            WrappingLabel widget = new WrappingLabel(Localization.GetText(this._enabling ? Decrypt("ù\u00ADª¾¶\u0087É©\u0087\u009Dtc{zSc\\\\J&8\u0005=,\u0012C'\u000Eáêõäí", "´\u00AD¶¤Þ«h¯4Þ") : Decrypt("ºolxtE\u0007wE_5$:9\u0012,\u001D\u001F\u000BáùÆüÓÓ\u0080óÝª¦¤ªº", "\u0098\u0087êócâü\u000B^l"), 0, false));
            vBox.PackStart(widget);
            HBox hBox = new HBox();
            vBox.PackStart(hBox);
            HyperlinkButton helpLink = new HyperlinkButton(Localization.GetText(Decrypt("", "ãÄj_¿\u009F\r¤"), 0, false));
            helpLink.Clicked += delegate (object sender, EventArgs e)
            {
                App.Services.OpenUrl(Decrypt("L_FI3}az+\u0014\u001D_\u000C\u0017ãïæúËÇ\u009EÔÑ¨ã·µ\u0082\u009BÀ\u0081\u0094kh|mR\u0005HD\\4#;:\u0013J\n\u0007\u0015õïãµöÕÞÁÞ", "\u007FF-1÷¯("));
            };
            hBox.PackStart(helpLink);
            this._dontAskAgainCheckBox = new WrappingCheckBox(Localization.GetText(Decrypt("wS $ 1s#\u0019\u0013\tèîíæØÑÃÇÝÍ\u0092¨§¯Ì\u00AD\u009F¹\u0091r_qvKGTvY$%=", "ê\u0099<r\u00A0u½½l"), 0, false));
            // The setting is written on every toggle, so it keeps its value whichever button
            // closes the dialog.
            this._dontAskAgainCheckBox.Toggled += delegate (object sender, EventArgs e)
            {
                App.Settings.SuppressFeatureToggleConfirmation = (this._dontAskAgainCheckBox.State == CheckBoxState.On);
            };
            vBox.PackStart(this._dontAskAgainCheckBox);
        }

        internal static void ConfirmToggle(bool enable)
        {
            // The dialog appears only when the request would change the state: enabling while
            // FeatureDisabled is true, or disabling while it is false.
            if (enable && App.Settings.FeatureDisabled || (!enable && !App.Settings.FeatureDisabled))
            {
                FeatureToggleDialog dialog = new FeatureToggleDialog(enable);
                if (dialog.ShowDialog(WindowManager.MainWindow) == Localization.GetText(Decrypt("ÄøàïÍÇ\u009EîÛ¶", "^_'¡5"), 0, false))
                {
                    // The stored flag is the inverse of the request, so enabling clears
                    // FeatureDisabled.
                    App.Settings.FeatureDisabled = !enable;
                    App.Services.SetFeatureEnabled(!enable);
                }
            }
        }

        /// <summary>
        /// XORs each character with a mask derived from the first four key characters, so a second
        /// pass with the same key restores the input; a shorter key throws.
        /// </summary>
        private static string Decrypt(string encrypted, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encrypted.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // The mask is (c + 7i) mod 255, so it stays within 0–254; with c = 100, index 22
                // gives 254 and index 23 wraps to 6.
                array[i] = (char)(array[i] ^ (char)((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
