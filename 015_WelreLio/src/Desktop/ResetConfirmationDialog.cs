/*
 * Builds a reset confirmation dialog with a fixed localized title and message, taking no
 * constructor arguments. BuildLayout creates both check boxes and packs them; the constructor then
 * wires their Toggled events to UpdateOkButton. OK is enabled only while both boxes are On. This
 * dialog packs the acknowledge box above the confirm box.
 */
using WelreLio.Localizations;
using StyledCheckBox = WelreLio.Widgets.StyledCheckBox;
using StyledLabel = WelreLio.Widgets.StyledLabel;
using Xwt;

namespace WelreLio.Desktop;

public class ResetConfirmationDialog : DialogBase
{
    private CheckBox confirmCheckBox;

    private CheckBox acknowledgeCheckBox;

    public ResetConfirmationDialog()
    {
        // Must precede the event hookups, because the check box fields are null until BuildLayout
        // assigns them.
        BuildLayout();
        confirmCheckBox.Toggled += delegate
        {
            UpdateOkButton();
        };
        acknowledgeCheckBox.Toggled += delegate
        {
            UpdateOkButton();
        };
    }

    private void UpdateOkButton()
    {
        // Both states are re-read on each toggle, so the order of ticking does not matter.
        OkButton.Sensitive = confirmCheckBox.State == CheckBoxState.On && acknowledgeCheckBox.State == CheckBoxState.On;
    }

    private void BuildLayout()
    {
        base.Title = Strings.Get(Decode("öÐ¡«¡²ò\u00A0\u0082\u0090\u0096gbLg}JDB|V4(7/\r\u001B\t8\u0008àþáóÅÍýÓÞ«¦¿¼\u008E\u0083\u008F\u0081\u0095ke<MISBP", "\ue8a8ᏺŭ엘\ua765煭쎏"), 0, false);
        base.Width = 350.0;
        SetButtons(Strings.Get(Decode("슼Ⳋ͹턃", "òFï6Æ"), 0, false), new string[] { Strings.Get(Decode("©\u0087\u008Duga8^EEQ\\,", "\u009A9¦qö\u00A0\u000B¯\u009Bâº±X \u0006[Æ"), 0, false) });
        VBox vBox = (VBox)(Content = new VBox());
        // The message is held in a local variable and then given to a label that wraps by word
        // within 330 units.
        string text = Strings.Get(Decode("\u0019\r\n\u001E\u0016ç©ÍýýÍÍÔúÍ§¤º¨¦\u0080\u0082\u0092\u009Drbfbm_UEL,(6\u0008\u0004\u000B\0\u001B\u0010áåöøÔÎÁÛ\u0092\u0094«£¶¶\u0088\u008A", "þÒ¸Ò\u0001"), 0, false);
        Label widget = new StyledLabel(text)
        {
            MarginBottom = 10.0,
            WidthRequest = 330.0,
            Wrap = WrapMode.Word
        };
        confirmCheckBox = new StyledCheckBox(Strings.Get(Decode("MyvrJK\u001Dy))!18&\u0019\u0013\u0010îôÊüîÆÉÅ×Í¿\u0082¢¾\u0090\u009B\u0099\u0093\u009BThwtODUYZ$8:5\u000FF?\u0019\u0012öÛ÷ëÆÈÜØÝ\u00AD©´", "Ȣ荤굨\ue697㩪<"), 0, false))
        {
            MarginLeft = 20.0
        };
        acknowledgeCheckBox = new StyledCheckBox(Strings.Get(Decode("EanzrC\u0005qQ!))0\u001E\u0011\u000B\u0018\u0016\u000CÂäæþÁÝßÅÇ\u008Aº¶¨\u0093\u0081\u008B\u0093¯`o|wLMAR\\0\"=7N7\u0001\u0006\u000FêèýýÜÉßÆÎ²½¹¸°", "êØ@ü"), 0, false))
        {
            MarginLeft = 20.0
        };
        vBox.PackStart(widget);
        // The acknowledge box is placed above the confirm box. This changes only how they appear,
        // since UpdateOkButton needs both.
        vBox.PackStart(acknowledgeCheckBox);
        vBox.PackStart(confirmCheckBox);
        // Sets the initial OK sensitivity from the states the check boxes start with.
        UpdateOkButton();
    }

    private static string Decode(string text, string key)
    {
        // Keys shorter than four characters return the text unchanged, which keeps the next line's
        // indexing in range.
        if (key.Length < 4) return text;
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // The mask (c + 7i) % 255 stays between 0 and 254. For example, with c = 510 the mask
            // is 0 at i = 0 and 7 at i = 1.
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
