/*
 * Shows a 350-wide confirmation dialog with a localized title, a message and two acknowledgement
 * checkboxes, and keeps its OK button disabled until both boxes are on. BuildLayout creates every
 * control and must run before the constructor subscribes to the checkboxes' Toggled events,
 * because those fields are null until then. Each toggle re-evaluates UpdateAcceptButton, which
 * BuildLayout also calls once at its end to set the starting state.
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
    public class ConfirmationDialog : ConfirmDialogBase
    {
        /// <summary>
        /// Both fields are assigned only in BuildLayout and read by UpdateAcceptButton.
        /// </summary>
        private CheckBox _firstConfirmation;
        private CheckBox _secondConfirmation;
        /// <inheritdoc />
        public ConfirmationDialog()
        {
            BuildLayout();

            // A toggle on either box recomputes the button state, so unchecking one box disables
            // the button again.
            _firstConfirmation.Toggled += (sender, e) => UpdateAcceptButton();
            _secondConfirmation.Toggled += (sender, e) => UpdateAcceptButton();
        }

        /// <summary>
        /// Only the exact On state counts: with one box On and the other Off or Mixed, Sensitive
        /// becomes false.
        /// </summary>
        private void UpdateAcceptButton() => OkButton.Sensitive =
                                                 _firstConfirmation.State == CheckBoxState.On && _secondConfirmation.State == CheckBoxState.On;

        private void BuildLayout()
        {
            Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(" \u0002\u0013\u0015ïà\u00A0ÖôÂÄÖÝý´¬½µ\u0091\u00AD\u0099\u0085\u009Bey{i[fFRL7%7?3\r\u000C\u0019\u0010éîüýÁÓÇÚÒí\u009E¸¬³\u0083", "÷W&î]ÐQ6Í"), 0, false);
            Width = 350;
            // Passes one localized label and a one-element array of further labels to the
            // inherited SetButtons.
            SetButtons(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ûµ³ºº²Í¥\u0087\u009Drugqy"), 0, false), new[] {WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("°\u008Cu|`x3gJ\\Z%+"), 0, false)});

            var vBox = new VBox();
            Content = vBox;

            var text = new DialogLabel(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¨\u009A\u009Bnfw9]MM]]$\n=74\n\u00186\u0010òâíáóÑÓþÎÚ´¿½¿\u0087»\u0095\u0094\u0091k`quFHD^Q+b\u0004;\u0013\u0006\u0006\u0018\u001A", "\u0090F!ôÃ"), 0, false)){
                           MarginBottom = 10,
                           WidthRequest = 330,
                           Wrap = WrapMode.Word
                       };

            _firstConfirmation = new DialogCheckBox(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("VpAKAR\u0012\0\"068\u0003/\u0006\u001AëçãÓ÷×ÉÐÎ®º¶\u0099«\u0081\u0099\u0080\u0090em]s~KF_\\.#/!5\u000C\u0004_(\u0010éÿÄþÐÏßÅÓ¤¢°¿", "X¿\u008CmÆP"), 0, false)) { MarginLeft = 20 };
            _secondConfirmation = new DialogCheckBox(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("°\u0092bf~\u007F1eEUU%,\u0012%?\u000C\u0002\0>èúêõéËÙËö¶¢¼§µ\u0087\u008F£\u009DchcxyMNPLV)#z\u000B\r\u001A\u0003\u001E\u001CééÐõÓÚÚÆÉ\u00AD¤¼"), 0, false)) { MarginLeft = 20 };

            vBox.PackStart(text);
            // The second checkbox is packed above the first, and the button rule does not depend
            // on this order.
            vBox.PackStart(_secondConfirmation);
            vBox.PackStart(_firstConfirmation);

            // Syncs the OK button with the newly created boxes before any Toggled event has fired.
            UpdateAcceptButton();
        }

        /// <summary>
        /// The seed is the character sum of key[0] through key[3], and every character is XORed
        /// with (seed + i*7) % 255.
        /// </summary>
        private static System.String Decode(System.String text, System.String key = ""){Char seed = (System.Char)(key[0] + key[1] + key[2] + key[3]);System.Char[] chars = text.ToCharArray();for (System.Int32 i = 0; i < chars.Length; i++){chars[i] = (System.Char)(chars[i] ^ (seed + i * 7) % 255);}return new System.String(chars);}
    }
}
