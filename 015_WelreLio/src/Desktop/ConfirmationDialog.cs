/*
 * Builds a fixed-width modal confirmation dialog whose OK button stays disabled until two check
 * boxes are both ticked. The constructor stores the title and skip flag first, because BuildLayout
 * reads them. It then hooks both check boxes' Toggled events to UpdateOkButton, which recomputes
 * the OK button's sensitivity on every change. All visible text comes from Strings.Get applied to
 * the output of Decode.
 */
using WelreLio.Localization;
using Xwt;

namespace WelreLio.Desktop;

public class ConfirmationDialog : BaseDialog
{
    private CheckBox confirmCheckBox;

    private CheckBox acknowledgeCheckBox;

    private string dialogTitle;

    /// <summary>
    /// When true, BuildLayout adds an extra wrapped label between the main message and the check
    /// boxes.
    /// </summary>
    private bool skipOffered;

    public ConfirmationDialog(string title, bool offerSkip)
    {
        dialogTitle = title;
        skipOffered = offerSkip;
        // BuildLayout must run before the event hooks because it is what creates both check box
        // fields.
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
        // Both boxes must be On; any other state on either one keeps OK disabled.
        OkButton.Sensitive = confirmCheckBox.State == CheckBoxState.On && acknowledgeCheckBox.State == CheckBoxState.On;
    }

    private void BuildLayout()
    {
        base.Title = dialogTitle;
        base.Width = 350.0;
        SetButtons(Strings.Get(Decode("NxysIJ\u001Az1:900'\u001E\u0012\u0013ïÏúÿù\u008AêÁÊ©\u00A0\u00A0", "Q\u0094r±ùj\u0092«æ¯v"), 0, false), new string[] { Strings.Get(Decode("Ìàè×Åß\u0096ü§£·¾\u008E", ""), 0, false) });
        VBox vBox = (VBox)(Content = new VBox());
        // A width request of 330 inside the 350-wide dialog gives the word-wrapped text a fixed
        // line width.
        Label label = new StyledLabel(Strings.Get(Decode("I}zNFW\u0019\u007F6?:=\u000F*\u001D\u0017\u0014êÌçðÄ\u0089ãÐÏ°«¶½", "¼\u0016Kî\u000Bú\u0090v"), 0, false))
        {
            MarginBottom = 10.0,
            WidthRequest = 330.0,
            Wrap = WrapMode.Word
        };
        Label skipLabel = null;
        if (skipOffered)
        {
            skipLabel = new StyledLabel(Strings.Get(Decode("ðÒ£¥¿°ð¤\u009F\u0080\u0093egRe\u007FLBtO(,a\u00048\t\u0004\u0006\u001C×îâùÎÆÇÐÑÑ", "üg\u0083Ì}\\jA"), 0, false))
            {
                MarginBottom = 10.0,
                WidthRequest = 330.0,
                Wrap = WrapMode.Word
            };
        }

        confirmCheckBox = new StyledCheckBox(Strings.Get(Decode("Ø×\u009dâÚÕÑæ߷\u00ad¸¢¶­½ÂÐ", "Á\u0082ZÚiÓd"), 0, false))
        {
            MarginLeft = 20.0
        };
        acknowledgeCheckBox = new StyledCheckBox(Strings.Get(Decode("]IFBZ[m\u000E44:\u0012\u00086\tãàþ¹ÊÍÅÀù\u00A0¦¡¹©¦\u008E§\u0097egas", "\u0010VRsZqi"), 0, false))
        {
            MarginLeft = 20.0
        };
        vBox.PackStart(label);
        if (skipLabel != null)
        {
            vBox.PackStart(skipLabel);
        }

        vBox.PackStart(confirmCheckBox);
        vBox.PackStart(acknowledgeCheckBox);
        // Runs once after packing so OK matches the starting check-box states before any Toggled
        // event fires.
        UpdateOkButton();
    }

    private static string Decode(string text, string key)
    {
        // The seed is the sum of the first four key characters, truncated to 16 bits by the char
        // cast.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // Each character is XORed with (c + 7i) % 255, a mask from 0 to 254. For example, c =
            // 300 gives 45 at i = 0 and 52 at i = 1. Applying the same mask twice restores the
            // input, so the same call both encodes and decodes.
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
