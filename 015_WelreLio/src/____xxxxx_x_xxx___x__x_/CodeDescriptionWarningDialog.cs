/*
 * Shows a confirmation dialog about the given name that enables its OK button only when both of
 * its checkboxes are ticked. The constructor stores the name and the text flag, builds the layout
 * (which creates the checkboxes), and only then subscribes to their Toggled events. Each toggle
 * re-runs UpdateConfirmButton, which reads both checkbox states. useAlternativeText picks between
 * two sets of texts for the title, the red headline and the message; the checkbox texts are the
 * same either way.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__x_xxx___.__x__x__x__x______x;

using WelreLio.____xxxxx_x_xx__xx___.__xx__x__x_x__xxxxxx_x_x_;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class CodeDescriptionWarningDialog : ConfirmDialogBase
    {
        /// <summary>
        /// Inserted into the localized title and headline through the two-argument GetText
        /// overload.
        /// </summary>
        private string name;
        private Xwt.CheckBox firstConfirmation;
        private Xwt.CheckBox secondConfirmation;

        /// <summary>
        /// Fixed at construction; BuildLayout reads it once, so changing it later does not change
        /// the texts already shown.
        /// </summary>
        private bool useAlternativeText;

        public CodeDescriptionWarningDialog(string name, bool useAlternativeText)
        {
            this.name = name;
            this.useAlternativeText = useAlternativeText;

            // Must run before the subscriptions below, because the checkbox fields are still null
            // until BuildLayout assigns them.
            this.BuildLayout();

            this.firstConfirmation.Toggled += (_, __) =>
            {
                this.UpdateConfirmButton();
            };

            this.secondConfirmation.Toggled += (_, __) =>
            {
                this.UpdateConfirmButton();
            };
        }

        private void UpdateConfirmButton()
        {
            // Both checkboxes must be On; any other combination, including an indeterminate state,
            // keeps OK insensitive.
            this.OkButton.Sensitive = this.firstConfirmation.State == CheckBoxState.On && this.secondConfirmation.State == CheckBoxState.On;
        }

        private void BuildLayout()
        {
            // Only the title and headline receive the name; the message and checkbox texts use the
            // (0, false) overload without it.
            this.Title = this.useAlternativeText ? Localizer.GetText(
                    Decode(
                        "",
                        "\u0086Íxr<"
                    ),
                    this.name) :
                Localizer.GetText(
                    Decode(
                        "gCPTP!c\u0010>\u000E\u000C\u0004\u0012<÷íúô\u008FüÆÂÑ¡",
                        "Ì\u0082\u0091Bõ"
                    ),
                    this.name);

            // The labels request 330 pixels, which leaves room inside this 350-pixel width for the
            // headline's 10-pixel margin.
            Width = 350;

            // The first text goes to SetButtons directly and the one array entry as the extra
            // button; their roles are up to ConfirmDialogBase.
            this.SetButtons(
                Localizer.GetText(
                    Decode(
                        "¥\u009B\u0081\u0088ke<]EKKAY",
                        "^^Fä \u009Cwc"
                    ),
                    0,
                    false
                ),
                new string[]
                {
                    Localizer.GetText(
                    Decode(
                            "\u0003=;\"2\nE1\u0018îäëù",
                            "RF\u0092\u0016|Ð[rXòîmÜ"
                        ),
                        0,
                        false
                    )
                }
            );

            var content = new VBox();
            Content = content;

            var label = new Label(
                this.useAlternativeText ?
                Localizer.GetText(
                    Decode(
                        "",
                        "à»9ú¦`C\u0017W\u0085µGóa\u008Bù"
                    ),
                    this.name
                ) :
                Localizer.GetText(
                Decode(
                        "rT%'=>N#\u000B\u0019\u0019÷ïÓêþÏÃ\u009Aì£»¾¾°\u0082",
                        "Ìt¶>å\u0091×'"
                    ),
                    this.name
                )
            )
            { Margin = 10, WidthRequest = 330, Wrap = WrapMode.Word, TextAlignment = Alignment.Center };
            // Font and colour are set after construction because they derive from the label's
            // current font.
            label.Font = label.Font.WithSize(14).WithWeight(FontWeight.Bold);
            label.TextColor = Colors.Red;

            var message = new Label(
                this.useAlternativeText ?
                Localizer.GetText(
                Decode(
                        "@bsuO@\0qY//%=\u001D\u0014\u000C\u001D\u0015¬ÊÿùøÌÞÞÛµ¡\u00A0¸\u008D\u0096\u0084\u009F\u0089uZj{rPN",
                        ""
                    ),
                    0,
                    false
                ):
                Localizer.GetText(
                Decode(
                        "5\u0011\u001EêâóµæÌÜÒÊ\u00A0\u008E¡»\u0088\u0086Áµ\u0092kjzhLI[_R*\u001B 6\r\u0017\u001A",
                        ""
                    ),
                    0,
                    false
                )
            )
            { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word};

            firstConfirmation = new CheckBox(
                    Localizer.GetText(
                Decode(
                        "¯\u009B\u0098mgh8YAGWM%\u0005<45\rD5\u001D\u0013ãùñÚÎÅùÙØª¾¾»\u0095\u0081\u0080\u0098",
                        "e\u009F&À¬\u0006Wök"
                    ),
                    0,
                    false
                )) { MarginLeft = 20 };

            this.secondConfirmation = new CheckBox(Localizer.GetText(
                Decode(
                        "",
                        "ä\u0013é¢Ü\u00A0¼Ì"
                    ),
                    0,
                    false)) { MarginLeft = 20 };

            // The widgets stack top to bottom in this order: headline, message, first checkbox,
            // second checkbox.
            content.PackStart(label);
            content.PackStart(message);
            content.PackStart(firstConfirmation);
            content.PackStart(this.secondConfirmation);

            // Sets the initial OK sensitivity from the new checkboxes, since no Toggled event
            // fires before the user clicks one.
            this.UpdateConfirmButton();
        }

        private static string Decode(string text, string keySource)
        {
            // keySource must hold at least four characters; only those four feed the key, and the
            // char cast wraps their sum to 16 bits.
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

            char[] arr = text.ToCharArray();

            for (int i = 0; i < arr.Length; i++)
            {
                // XOR with (key + 7i) mod 255 touches only the low eight bits, so applying Decode
                // twice with the same keySource gives the text back; with key 300, index 1 uses
                // 307 mod 255 = 52.
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }

            return new string(arr);
        }
    }
}
