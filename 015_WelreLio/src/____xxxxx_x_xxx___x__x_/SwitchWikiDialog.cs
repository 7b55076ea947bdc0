/*
 * Asks for confirmation before switching wikis and enables OK only when both checkboxes are
 * ticked. The caller supplies the title verbatim and decides whether an extra hint label appears
 * between the message and the checkboxes. BuildLayout creates all widgets first, then the
 * constructor wires both Toggled events to UpdateConfirmButton. The button texts, message, hint
 * and checkbox texts are localized with the (0, false) overload after Decode.
 */
using WelreLio._x_x___xx_x_____x;
using WelreLio._x_x_x_______x_;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio._x_xx_x__xxx_x______x_.___x_x____xx_x__x_;
using WelreLio.__xx__x__x_x__x_xxx___.__x__x__x__x______x;
using WelreLio.____xxxxx_x_xxx___x__x_;

using Xwt;
using Xwt.Drawing;
using WelreLio.____xxxxx_x_xx__xx___.__xx_x_xxx___x__x_;
using WelreLio.___x____x__xxx_x____x.__xxx_xxx____xx___;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class SwitchWikiDialog : ConfirmDialogBase
    {
        private string title;
        private Xwt.CheckBox firstConfirmation;
        private Xwt.CheckBox secondConfirmation;

        private bool showHint;

        /// <summary>
        /// Both arguments are stored before BuildLayout, which reads them while building the
        /// widgets.
        /// </summary>
        public SwitchWikiDialog(string title, bool showHint)
        {
            this.title = title;
            this.showHint = showHint;

            BuildLayout();

            // Attached only after BuildLayout has assigned the checkbox fields.
            this.firstConfirmation.Toggled += (_, __) =>
            {
                UpdateConfirmButton();
            };

            this.secondConfirmation.Toggled += (_, __) =>
            {
                UpdateConfirmButton();
            };
        }

        private void UpdateConfirmButton()
        {
            // Only both boxes On makes OK sensitive; clearing either disables it again.
            this.OkButton.Sensitive = this.firstConfirmation.State == CheckBoxState.On && this.secondConfirmation.State == CheckBoxState.On;
        }


        private void BuildLayout()
        {
            // Used as given without localization, unlike every other text in this dialog.
            Title = this.title;

            Width = 350;

            SetButtons(
                Localizer.GetText
                (
                    Decode(
                        "\"\u0004\u0015\u0017íî¾ÖíÖÅÔÔ\u0083º®¿³£\u009E\u009B\u009D/I|etCE",
                        "-ÇÁ¯ê\u0010DÜX³"
                    ),
                    0,
                    false
                ),
                new string[]
                {
                    Localizer.GetText
                    (
                        Decode(
                            "`\\DCQ+b\u0010;\u000F\u000B\n\u001A",
                            ""
                        ),
                        0,
                        false
                    )
                }
            );

            var content = new VBox();
            Content = content;

            var message = new Label(Localizer.GetText(Decode("", "4ßCÙ¬"), 0, false)) { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };

            // Stays null when showHint is false; the null check below then leaves it out of the
            // layout.
            Label hint = null;

            if (this.showHint)
            {
                hint = new Label(Localizer.GetText(
                    Decode("y-*>6\u0007I/\u0006\u000FêíÿÚíÇÄÚü·\u00A0´ù\u008C\u0080\u0081\u009C\u008Eg^y{rwI^[(&", "\u007F=¬ÓEW§"), 0, false)) { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };
            }

            firstConfirmation = new CheckBox(Localizer.GetText(Decode("", ""), 0, false)) { MarginLeft = 20 };
            secondConfirmation = new CheckBox(Localizer.GetText(Decode("ý©¦¢º»Í®\u0094\u0094eskWnBC_\u0016k.$'\u0018\u0003\u0007\u001E\u0018\nÇéÆôÅÇÁÓ", "Ä%\u0008ÇSî9Ýê\u001F"), 0, false)) { MarginLeft = 20 };

            content.PackStart(message);

            // Packs the hint between the message and the checkboxes, so the checkboxes keep the
            // same relative order either way.
            if (hint != null)
            {
                content.PackStart(hint);
            }

            content.PackStart(this.firstConfirmation);
            content.PackStart(this.secondConfirmation);

            // Sets the starting OK state from the checkboxes before the user toggles anything.
            this.UpdateConfirmButton();
        }
        private static string Decode(string text, string keySource)
        {
            // Reads exactly four characters of keySource, so it needs at least that many; their
            // sum, cast to char, is the key.
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

            char[] arr = text.ToCharArray();

            for (int i = 0; i < arr.Length; i++)
            {
                // Each character is XORed with (key + 7i) mod 255; with key 300, indices 0, 1 and
                // 2 use 45, 52 and 59.
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }

            return new string(arr);
        }
    }

}
