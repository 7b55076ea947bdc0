/*
 * Shows a fixed-text confirmation before a search-and-replace action, with the OK button enabled
 * only while both checkboxes are ticked. BuildLayout creates the checkboxes, so the Toggled
 * handlers are attached afterwards, and each toggle re-evaluates the button through
 * UpdateConfirmButton. No constructor arguments are taken, and every text is localized with the
 * (0, false) overload after Decode.
 */
using Xwt;
using Xwt.Drawing;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_x_x__xx_x_x_x_xx;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class SearchReplaceConfirmationDialog : ConfirmDialogBase
    {
        private Xwt.CheckBox firstConfirmation;
        private Xwt.CheckBox secondConfirmation;

        public SearchReplaceConfirmationDialog()
        {
            // Creates the checkbox fields; subscribing to them before this line would dereference
            // null.
            BuildLayout();

            firstConfirmation.Toggled += (_, __) =>
            {
                UpdateConfirmButton();
            };

            secondConfirmation.Toggled += (_, __) =>
            {
                UpdateConfirmButton();
            };
        }

        private void UpdateConfirmButton()
        {
            // Enabling depends on both boxes, so their order on screen does not matter for it.
            OkButton.Sensitive = firstConfirmation.State == CheckBoxState.On && this.secondConfirmation.State == CheckBoxState.On;
        }

        private void BuildLayout()
        {
            Title = Localizer.GetText(
                Decode(
                    "x*+=78H.\u001C\u001AìîõÕìÄÅÝÉ\u0085¡½³¾\u0090\u0084\u0080\u0080N~jdoMOWk%$!81\u0006\u0004\u0015\u0019\u000BïâúµöÀÄÛÛ",
                    "Ñ\u0006póN\u0089-XZIt¹"
                ),
                0,
                false
            );

            // Matches the 330-pixel label width plus margins.
            Width = 350;

            this.SetButtons(
                Localizer.GetText(
                    Decode(
                        "",
                        "\u00A0$^2H[Ö"
                    ),
                    0,
                    false
                ),
                new string[]
                {
                    Localizer.GetText(
                        Decode(
                            "",
                            "Á\u0080\u001CqÆx"
                        ),
                        0,
                        false
                    )
                }
            );

            var content = new VBox();
            Content = content;

            var message = new Label(
                    Localizer.GetText(
                        Decode(
                            "vP!+!2r \u0002\u0010\u0016\u0018ãÏæúËÇÃó×·©°®\u008E\u009A\u0096¹\u008B`~asEM}S^+&?<\u000E\u0003\u000F\u0001\u0015ìä¿ÏþÔÃÝÕ¥",
                            "\u0012SdhêmÜ"
                        ),
                        0,
                        false
                    )
                )
            { MarginBottom = 10, WidthRequest = 330, Wrap = WrapMode.Word };

            firstConfirmation = new CheckBox(Localizer.GetText(
                Decode(
                        "/\u001B\u0018ìèé»ßËËßßÚ\u0084¿µ²\u008C\u009A´\u009E\u008Ccn`tPP\u007FA[7>:>\u0004:\n\u0015\u0012éæ÷÷ÄÆÚÜÓ\u00ADä\u0081·°\u0094½\u0091\u0089eecu~HNQ",
                        ""
                    ),
                    0,
                    false
                )) { MarginLeft = 20 };

            secondConfirmation = new CheckBox(Localizer.GetText(
                Decode(
                        "",
                        "WåÖ¬'K´Ó\u009E"
                    ),
                    0,
                    false)) { MarginLeft = 20 };

            // The second checkbox is packed above the first, so the on-screen order is message,
            // secondConfirmation, firstConfirmation.
            content.PackStart(message);
            content.PackStart(secondConfirmation);
            content.PackStart(firstConfirmation);

            // Applies the initial OK state before any Toggled event can fire.
            UpdateConfirmButton();
        }

        private static string Decode(string text, string keySource)
        {
            // Unlike the copies in the other dialogs, a keySource shorter than four characters
            // returns text unchanged instead of reading past its end.
            if (keySource.Length < 4) return text;
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

            char[] arr = text.ToCharArray();

            for (int i = 0; i < arr.Length; i++)
            {
                // The mask (key + 7i) mod 255 stays in 0..254; for key 255, index 0 uses 0 and
                // leaves that character unchanged.
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }

            return new string(arr);
        }
    }
}
