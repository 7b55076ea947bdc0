/*
 * Shows a fixed-width dialog whose localized message names a given location, plus a checkbox that
 * lets the user turn this notice off. BuildUI creates the widgets, and the constructor then links
 * the checkbox to the application setting, which changes on each toggle.
 */
namespace WelreLio.UserPanels {
    using WelreLio.Desktop;
    using WelreLio.Desktop.Widget;

    using Xwt;
    using Xwt.Drawing;

    public class LocationNoticeDialog : MessageDialogBase {
        private readonly string location;

        private CheckBox suppressCheckBox;

        public LocationNoticeDialog(string location) {
            this.location = location;

            // BuildUI has to run first because it creates suppressCheckBox, and subscribing to
            // Toggled on a null field would throw.
            this.BuildUI();

            this.suppressCheckBox.Toggled +=
                (sender, args) => {
                    // Every toggle writes the setting at once, true only for the On state, so
                    // closing the dialog needs no extra step to save the choice.
                    AppSettings.Instance.SuppressLocationNotice =
                        this.suppressCheckBox.State == CheckBoxState.On;
                };
        }

        private void BuildUI() {
            this.Title = Localizer.GetValue(DecodeString("\u0096°\u0081\u008B\u0081\u0092ÒSb|}OP]fY\"820\u001A\u0014\u001F\u001B\t¬ÜþöüÉÉçÕ\u0097\u00AD½¿»\u009D¸\u0097\u0098skg_s@NJ", "\u001F\u0006ý\u0017"), 0, false);

            this.Width = 350;

            this.SetHeader(Localizer.GetValue(DecodeString("¨_kGy\u008E¢VÂӱݽ¯¦®¡ªªµ©£³¯ÅçôøîÓÏÞµ³³ïíõþ÷ëë˫ǽ¿×\u0089Åéÿþú¼À÷ļÑÆÆÈÍËÓĺÊÄįñ¬½\u0085»¿", "fp7×´"), 0, false));

            VBox content = new VBox();
            this.Content = content;

            // The localized text is a format string, and the location fills its placeholder
            // through string.Format.
            Label messageLabel = new UnregisterBox(
                string.Format(
                    Localizer.GetValue(DecodeString("¸mj~vG\ty\\R'%&+\u000C\u0003\u000C\u0006\u0018êÌâåñ×\u0082æÔ\u00A0ª£³\u0089\u008B½\u0097\u008BhnvExEYQQ\t)*0$", "ã»ß}\u0019"), 1, false),
                    location)
                ){
                    MarginBottom = 10,
                    WidthRequest = 400,
                    Wrap = WrapMode.Word
                };

            suppressCheckBox = new StyledCheckBox(
                Localizer.GetValue(DecodeString("\u008FǾ®´»Ãïðûóñᶺ½Æ÷ܼÚÛЧ@ĺͬǺ»Æę´¡¥ªó¼´¯¯Õ¦¿¡", "Æ'\u008Eß<\u008Bg>x"), 0, false))
                        {
                            MarginLeft = 20
                        };

            content.PackStart(messageLabel);

            content.PackStart(suppressCheckBox);
        }

        private static string DecodeString(string text, string keyText)
        {
            // The key is the sum of the first four characters of keyText as char values. Any extra
            // characters are ignored, and fewer than four throws.
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            return new string(chars);
        }
    }
}
