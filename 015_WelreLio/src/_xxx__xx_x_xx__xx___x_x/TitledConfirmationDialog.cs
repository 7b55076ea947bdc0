/*
 * Shows a confirmation dialog whose title is the caller's string as given, not a localized lookup,
 * with a localized message, an optional second message and two checkboxes. The constructor stores
 * the title and the flag before BuildLayout reads them. It then wires each checkbox's Toggled
 * event to UpdateAcceptButton, which enables OkButton only while both boxes are On.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    using System;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;
    using WelreLio.____xx____x_x_x___x___x;
    using Xwt;
    using Xwt.Drawing;

    /// <summary>
    /// A confirmation dialog whose accept button is enabled only when both acknowledgements are checked.
    /// </summary>
    public class TitledConfirmationDialog : ConfirmDialogBase
    {
        private CheckBox _firstConfirmation;
        private CheckBox _secondConfirmation;
        private string DialogTitle { get; }

        private bool ShowExtraMessage { get; }

        /// <inheritdoc />
        public TitledConfirmationDialog(string title, bool showExtraMessage)
        {
            DialogTitle = title;
            ShowExtraMessage = showExtraMessage;

            BuildLayout();

            _firstConfirmation.Toggled += (sender, e) => UpdateAcceptButton();
            _secondConfirmation.Toggled += (sender, e) => UpdateAcceptButton();
        }

        /// <summary>
        /// Both states must be On; a single checked box leaves OkButton insensitive.
        /// </summary>
        private void UpdateAcceptButton() => OkButton.Sensitive =
                                                 _firstConfirmation.State == CheckBoxState.On && _secondConfirmation.State == CheckBoxState.On;

        private void BuildLayout()
        {
            Title = DialogTitle;
            Width = 350;
            // One localized label and a one-element array of further labels go to the inherited
            // SetButtons.
            SetButtons(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("mYVR*+}\u001B\u0012\u001B\u0006\u0011\u0013ÆùóðÎàÛÜØí\u008B¢«¶\u0081\u0083"), 0, false), new[] {WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¸w}dxp\u000BoRT\"-#"), 0, false)});

            var vBox = new VBox();
            Content = vBox;

            var text = new DialogLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), 0, false))
                       {
                           MarginBottom = 10,
                           WidthRequest = 330,
                           Wrap = WrapMode.Word
                       };

            // extraMessage stays null when ShowExtraMessage is false, and the null check below
            // then leaves it out of the layout, so the dialog holds one message instead of two.
            DialogLabel extraMessage = null;
            if (ShowExtraMessage)
                extraMessage = new DialogLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "°\u0013\u001A._Vz"), 0, false))
                        {
                            MarginBottom = 10,
                            WidthRequest = 330,
                            Wrap = WrapMode.Word
                        };

            _firstConfirmation = new DialogCheckBox(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("äÎÏÙÓ¤ä\u0090«¬\u008F\u008A\u009A¹qkxvXSDP\u0015\u000B\u00011!;$.\u0012\u0019êýÿ"), 0, false)) { MarginLeft = 20 };
            _secondConfirmation = new DialogCheckBox(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("f@Q[Q\"b\u0017?\r\r\u001B\u0013?öêû÷\u008EóÆÜÏ\u0080«¿¶°\u0092¯\u0091®mn~vz", "\u00AD¢\tÈ\u000B{¨"), 0, false)) { MarginLeft = 20 };

            vBox.PackStart(text);
            if (extraMessage != null)
                vBox.PackStart(extraMessage);
            // The checkboxes follow the messages, with the first above the second.
            vBox.PackStart(_firstConfirmation);
            vBox.PackStart(_secondConfirmation);

            // Brings OkButton in line with the new boxes before any toggle.
            UpdateAcceptButton();
        }

        /// <summary>
        /// The seed is the sum of key's first four characters, and each character at index i
        /// becomes char ^ ((seed + i*7) % 255); for example, i = 1 with seed 300 gives mask 307 %
        /// 255 = 52.
        /// </summary>
        private static System.String Decode(System.String text, System.String key = ""){Char seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);System.Char[] chars = text.ToCharArray();for (System.Int32 i = 0; i < chars.Length; i++){chars[i] = (System.Char)(chars[i] ^ (seed + i * 7) % 255);}return new System.String(chars);}
    }
}
