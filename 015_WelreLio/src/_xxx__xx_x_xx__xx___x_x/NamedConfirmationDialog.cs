/*
 * Builds a confirmation dialog for a named item in one of two variants, chosen by a flag. The name
 * and the flag are stored before BuildLayout runs, because the title and heading texts read them
 * and pass ItemName into the localized lookup. The layout stacks a bold, centered heading, a
 * message and two checkboxes. The button __xxx_x__xxx_xxx_x_x_x stays insensitive until both boxes
 * are On, and each Toggled event and the end of BuildLayout recompute that.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    using System;
    using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_xxxx_x_x_xx___x_x;
    using WelreLio.____xx____x_x_x___x___x;
    using Xwt;
    using Xwt.Drawing;

    /// <summary>
    /// A confirmation dialog for a named item whose accept button is enabled only when both acknowledgements are checked.
    /// </summary>
    public class NamedConfirmationDialog : _x_xxx_xx_____x____x___x
    {
        private CheckBox _firstConfirmation;
        private CheckBox _secondConfirmation;
        /// <summary>
        /// Read-only after construction and passed to GetText as an argument for the title and
        /// heading.
        /// </summary>
        private string ItemName { get; }

        /// <summary>
        /// Selects between the two sets of title, heading and message texts in BuildLayout.
        /// </summary>
        private bool IsFirstVariant { get; }

        /// <inheritdoc />
        public NamedConfirmationDialog(string name, bool isFirstVariant)
        {
            // Both properties must be set here, ahead of BuildLayout, or the layout would see a
            // null name and a false flag.
            ItemName = name;
            IsFirstVariant = isFirstVariant;

            BuildLayout();

            _firstConfirmation.Toggled += (sender, e) => UpdateAcceptButton();
            _secondConfirmation.Toggled += (sender, e) => UpdateAcceptButton();
        }

        /// <summary>
        /// True only when both states equal CheckBoxState.On; any other combination disables the
        /// button.
        /// </summary>
        private void UpdateAcceptButton() => __xxx_x__xxx_xxx_x_x_x.Sensitive =
                                                 _firstConfirmation.State == CheckBoxState.On && _secondConfirmation.State == CheckBoxState.On;

        private void BuildLayout()
        {
            // The window title uses a different localized text for each variant, each filled with
            // ItemName.
            Title = IsFirstVariant
                        ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ºolxtE\u0007tRR 86\u0018\u0013\t\u0006\u0018SÐâæõÅõËØÓ·¯", "Ñd?\u0089e^©\u0002j"), ItemName)
                        : WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("òÔ¥§½¾Î£\u008B\u0099\u0099pnPkAN@\u001Bh*>==", " \u0097\u001Eàç"), ItemName);
            Width = 350;
            // Hands one localized label plus a one-element label array to the inherited
            // _xx_xx_xx__x__xx______xx.
            _xx_xx_xx__x__xx______xx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¯åÄ\u0086m}Ô\u0002y>\u00AD+6"), 0, false), new[] {WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), 0, false)});

            var vBox = new VBox();
            Content = vBox;

            var title = new _x_xx__xx_x__xxx_xx_x_x(IsFirstVariant
                                                        ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), ItemName)
                                                        : WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "vr¯>}kÞ®wW÷û"), ItemName))
                            {
                                // Margin 10 on every side and 330 wide inside the 350-wide dialog,
                                // wrapping on words and centered.
                                Margin = 10,
                                WidthRequest = 330,
                                Wrap = WrapMode.Word,
                                TextAlignment = Alignment.Center
                            };

            // Derives a 14-point bold font from the label's current font rather than building a
            // new one.
            title.Font = title.Font.WithSize(14).WithWeight(FontWeight.Bold);

            title.TextColor = __x_____x_x_xxx__x_x_x_.__x____x_xxxx_xx_xxxx_x;
            // The body message also depends on the variant, but only the heading and the title
            // take ItemName.
            var text = new _x_xx__xx_x__xxx_xx_x_x(IsFirstVariant
                                                       ? WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", ""), 0, false):
                                                       WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u001A\u000C\r\u001F\u0015æ¦ËóñÁß×û²¦§»ò\u00A0\u0085\u009F\u009EiucthJE_hM) $/"), 0, false)) { 
                                                           MarginBottom = 10,
                                                           WidthRequest = 330,
                                                           Wrap = WrapMode.Word
                                                       };

            _firstConfirmation = new __x__x_x______xxxxxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), 0, false)) { MarginLeft = 20 };
            _secondConfirmation = new __x__x_x______xxxxxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0082¤µ·\u008D\u008EÞ³\u009Bjh`~`[Q^Pk\u0018;3\u0012+\u000E\u0018\u0013ëÿÐüõÉÊÚÒ¦", "\u0093\u00A0)iÜÆ\u0080ï"), 0, false)) {MarginLeft = 20};

            // Stacks the heading, the message, the first box and then the second box, from top to
            // bottom.
            vBox.PackStart(title);
            vBox.PackStart(text);
            vBox.PackStart(_firstConfirmation);
            vBox.PackStart(_secondConfirmation);

            // Sets the starting button state before any box has been toggled.
            UpdateAcceptButton();
        }

        /// <summary>
        /// The mask for each character is (seed + 7i) % 255, where seed is the sum of key's first
        /// four characters; XOR with the same mask restores the input.
        /// </summary>
        private static System.String Decode(System.String text, System.String key = ""){Char seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);System.Char[] chars = text.ToCharArray();for (System.Int32 i = 0; i < chars.Length; i++){chars[i] = (System.Char)(chars[i] ^ (seed + i * 7) % 255);}return new System.String(chars);}
    }
}
