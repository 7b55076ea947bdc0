/*
 * Builds a dialog that shows a report identifier, lets the user choose whether to send the report
 * and add a comment, and gives that choice and text to the caller through SendReport and Comment.
 * The constructor creates every widget, packs them into a vertical box, and wires the checkbox so
 * that toggling it enables or greys out the dependent controls. closeOnly decides whether one or
 * two buttons are shown. All visible text passes through the private Decode helper and then
 * Localizer.GetText. A close handler refuses to close while the inherited result is null or empty.
 */
using System;
using WelreLio.Shell;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
    internal sealed class ErrorReportDialog : DialogBase
    {
        private readonly Xwt.CheckBox _sendCheckBox;
        private readonly Xwt.TextEntry _commentEntry;
        private Xwt.Button _copyButton;
        private Xwt.Label _commentLabel;
        private Xwt.Label _privacyLabel;
        private Xwt.Label _introLabel;
        private Xwt.Label _idCaptionLabel;
        private Xwt.Label _idLabel;

        /// <summary>
        /// True only when the checkbox is fully On, so any other CheckBoxState counts as not
        /// sending.
        /// </summary>
        internal bool SendReport =>
            _sendCheckBox.State == Xwt.CheckBoxState.On;

        /// <summary>
        /// Returned even when sending is off, because turning the checkbox off only greys the entry
        /// out and never clears its text.
        /// </summary>
        internal string Comment => _commentEntry.Text;

        internal ErrorReportDialog(bool closeOnly,
            Guid reportId)
        {
            var box = new VBox
            {
                Spacing = Platform.NeedsBoxSpacing ? 5 : 0
            };

            _introLabel = new DialogLabel
            {
                Wrap = WrapMode.Word,
                Text = Localizer.GetText(
                    Decode(
                        "/\u0003\n\u0010ô£ÆþÒÆÂÃî·©£»\u0093\u008D\u008B¡\u0092p`wVHCJbR\u0017#3+\u0005",
                        ":ðÂ|â^Åº\u0097"), 0, false),
                MarginBottom = 10
            };
            // Starts checked unless reporting is disabled in the app settings. Toggled is
            // subscribed later, so this starting state is applied by the explicit OnSendToggled
            // call after the widgets are packed.
            _sendCheckBox = new DialogCheckBox
            {
                State = AppSettings.ReportingDisabled
                    ? CheckBoxState.Off
                    : CheckBoxState.On,
                Label = Localizer.GetText(Decode(
                    "!\u0019\0\u0016ò©×ðïêýÞÍÓ¢\u0081½°\u0087½\u009F¤\u009Bhi",
                    "º´¨L\u0016"), 0, false),
                MarginBottom = 10
            };

            _commentLabel = new DialogLabel
            {
                Text = Localizer.GetText(
                    Decode("\u0000", ""), 0, false),
                MarginLeft = 20,
                MarginBottom = 5
            };

            _commentEntry = new TextEntry
            {
                MultiLine = true,
                HeightRequest = 100,
                MarginLeft = 20
            };

            _privacyLabel = new DialogLabel
            {
                Wrap = WrapMode.Word,
                Text = Localizer.GetText(
                    Decode("°\u008Evd`7sR^ES1>\u001869\t",
                        "\u0011R¥ì´Ô\u0081¹h"), 0, false),
                MarginLeft = 20
            };

            var idBox = new HBox {MarginLeft = 20};

            _idCaptionLabel = new DialogLabel
            {
                Text = Localizer.GetText(
                    Decode("9ñøþê±ôÈÄÔ°½\u0099³", ""), 0, false)
            };

            // Guid.ToString() gives the hyphenated 32-digit form, and the copy button puts this
            // same string on the clipboard.
            _idLabel = new DialogLabel(reportId.ToString());

            _copyButton = new DialogButton(
                Localizer.GetText(
                    Decode("·\u008Bsg}8^K[K", "íó\u0082\u008E¶/rÔ"), 0, false)
            )
            {
                MarginTop = Platform.NeedsButtonTopMargin ? 4 : 0
            };

            _copyButton.Clicked += (sender, e) => { Clipboard.SetText(reportId.ToString()); };

            idBox.PackStart(_idCaptionLabel);
            idBox.PackStart(_idLabel);
            idBox.PackStart(_copyButton);

            // Packing order sets the visual order. The privacy note and the identifier row sit
            // between the checkbox and the comment field, even though the comment widgets are
            // created before them.
            box.PackStart(_introLabel);
            box.PackStart(_sendCheckBox);
            box.PackStart(_privacyLabel);
            box.PackStart(idBox);
            box.PackStart(_commentLabel);
            box.PackStart(_commentEntry);

            // The handler is called once by hand because it was not yet subscribed when the
            // checkbox state was set, so the dependent controls would otherwise ignore a starting
            // Off state.
            _sendCheckBox.Toggled += OnSendToggled;
            OnSendToggled(null, null);

            Title = Localizer.GetText(
                Decode(
                    ".\0\u000Bïõ\u00A0ÀòÆÒÁÝÜ²¨°\u009E\u0090\u009B\u009F\u0085",
                    ""), 0, false);

            if (closeOnly)
            {
                SetButtons(Localizer.GetText(
                    Decode("UelJ^\u001Dh$;;7/\u0010", "QI³Áª\u008C\u0096Ì¢X"), 0, false));
            }
            else
            {
                SetButtons(Localizer.GetText(
                    Decode("ÉáèÎÚ\u0081õÒª¿»·\u0095\u0082", "oJoc¡å\u0092ö"), 0, false),
                    Localizer.GetText(
                        Decode("|25!'r1\u000F\u0002\u000C\u001Eôù", "ÁßSD\u001E¾rÀ¢¨è¨=\u0092ò"), 0, false));
            }

            Content = box;
            Width = 400;
            CloseRequested += OnCloseRequested;
        }

        /// <summary>
        /// Keeps the dependent controls in step with the checkbox. When sending is off, the comment
        /// entry and copy button are disabled and four labels switch to the theme's disabled
        /// colour. The intro label is never recoloured, so its TextColor serves as the normal
        /// colour to restore. sender and e are not used, since the constructor passes null for
        /// both.
        /// </summary>
        private void OnSendToggled(object sender,
            EventArgs e)
        {
            var enabled =
                _sendCheckBox.State == Xwt.CheckBoxState.On;
            _commentEntry.Sensitive = enabled;
            _copyButton.Sensitive = enabled;
            var color = enabled
                ? _introLabel.TextColor
                : ThemeColors.DisabledText;
            _commentLabel.TextColor = color;
            _privacyLabel.TextColor = color;
            _idCaptionLabel.TextColor = color;
            _idLabel.TextColor = color;
        }

        private void OnCloseRequested(object sender,
            CloseRequestedEventArgs args)
        {
            // Vetoes closing while the inherited result is null or empty, so the dialog stays open
            // until result holds a value.
            if (string.IsNullOrEmpty(result)) args.AllowClose = false;
        }

        /// <summary>
        /// Applies a character-wise XOR. Keys shorter than four characters return data unchanged.
        /// Otherwise the first four key characters are summed into a, and each character at index i
        /// is XORed with (a + 7i) % 255, since % binds tighter than ^. For a key starting "ABCD", a
        /// is 266, so index 0 uses mask 11 and index 1 uses mask 18. The mask never exceeds 254, so
        /// only the low eight bits of each character change. Running it twice with the same key
        /// returns the input.
        /// </summary>
        private static string Decode(string data,
            string key)
        {
            if (key.Length < 4) return data;
            var a = (char)(key[0] + key[1] +
                key[2] + key[3]);
            var bs = data.ToCharArray();
            for (var by = 0; by < bs.Length; by++) bs[by] = (char)(bs[by] ^ (a + by * 7) % 255);
            return new string(bs);
        }
    }
}
