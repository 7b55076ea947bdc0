/*
 * Builds a confirmation dialog whose title and main message each choose between two localized
 * strings, depending on clearSocialData. Both choices are formatted with dialogTitle through the
 * Strings.Get overload that takes a string array. The main message is centred, bold, 14-point and
 * coloured with ThemeColors.Alert. A detail label and two check boxes follow it. As in the sibling
 * dialogs, the Toggled handlers keep OK enabled only while both boxes are On.
 */
using WelreLio.Localizations;
using StyledCheckBox = WelreLio.Widgets.StyledCheckBox;
using StyledLabel = WelreLio.Widgets.StyledLabel;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop;

public class SocialDataConfirmationDialog : DialogBase
{
    private CheckBox confirmCheckBox;

    private CheckBox acknowledgeCheckBox;

    private string dialogTitle;

    private bool socialDataOnly;

    public SocialDataConfirmationDialog(string title, bool clearSocialData)
    {
        dialogTitle = title;
        // Read by BuildLayout to pick the title, main message and detail text, so it must be set
        // before that call.
        socialDataOnly = clearSocialData;
        BuildLayout();
        // These hookups need the check boxes that BuildLayout has just created.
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
        OkButton.Sensitive = confirmCheckBox.State == CheckBoxState.On && acknowledgeCheckBox.State == CheckBoxState.On;
    }

    private void BuildLayout()
    {
        // Both branches pass dialogTitle as the single argument, so only the chosen format string
        // differs between them.
        base.Title = socialDataOnly ? Strings.Get(Decode("BduwMN\u001Es[))'?#\u001A\u000E\u001F\u0013ªßûíÌÂüÐÑ¬¾´", "M\u0008ÝÒ*\u0087oSA\u008B¶5J"), new string[] { dialogTitle }) : Strings.Get(Decode("", "eÛ¨wË"), new string[] { dialogTitle });
        base.Width = 350.0;
        SetButtons(Strings.Get(Decode("¶\u008Ew~~v1bHX^6,", ")电񏦿\u0093񇱥"), 0, false), new string[] { Strings.Get(Decode(" @ #54錃ࠀ잶??ḯ蛥.", "),\u0010:Q񶞡󿪘񢔬녱"), 0, false) });
        VBox vBox = (VBox)(Content = new VBox());
        string text = socialDataOnly ? Strings.Get(Decode("ۜއ\u0f04઼㍵񨺕⩇醗Ȋ梀俠݋テᎆ壯톟\u0fcbǒ\ueadd걨\ue677񹯪\ue55b葅℆薩̔⨾𨿫ìਟᠼ", "Emï\u0085n5\u00A0m$"), new string[] { dialogTitle }) : Strings.Get(Decode("ØÊËÝ×Øè\u0089±·\u0087\u009D\u0095µ\u008Cgdz5uHBYW++", "S\u000F]ÜC\u0093÷CyJ5"), new string[] { dialogTitle });
        Label widget = new StyledLabel(text)
        {
            Margin = 10.0,
            WidthRequest = 330.0,
            Wrap = WrapMode.Word,
            TextAlignment = Alignment.Center
        };
        // WithSize and WithWeight return new Font values, so the result has to be assigned back to
        // the label.
        widget.Font = widget.Font.WithSize(14.0).WithWeight(FontWeight.Bold);
        widget.TextColor = ThemeColors.Alert;
        // The detail text uses the same flag but the overload without arguments, so dialogTitle is
        // not substituted here.
        string text2 = socialDataOnly ? Strings.Get(Decode(":ìíÿõÆ\u0086ëÓÑ¡¿·\u009B\u0092\u0086\u0087\u009BÒGd|\u007FIUCTH*%?\u0008-\t\0\u0004\u000FÐìýøêÀ", "ûñî¡ãúðYä)\u0013U\u0092@O"), 0, false) : Strings.Get(Decode("²\u0094d`|}\u000FlJZX0.\u0010+\u0001\u000E\0[?ìä÷ñíËÌÀÒ\u00AD§\u0080¥±\u0088\u009C\u0087", "pCýE"), 0, false);
        Label detailLabel = new StyledLabel(text2)
        {
            MarginBottom = 10.0,
            WidthRequest = 330.0,
            Wrap = WrapMode.Word
        };
        confirmCheckBox = new StyledCheckBox(Strings.Get(Decode("", "\xda7d\xdb60"), 0, false))
        {
            MarginLeft = 20.0
        };
        acknowledgeCheckBox = new StyledCheckBox(Strings.Get(Decode("XJK]WXh\t17\u0007\u001D\u00155\u000Cäåý´õÀÆÅþ¥¥¼¶\u0094¥\u008B\u00A0\u0092`d||", ""), 0, false))
        {
            MarginLeft = 20.0
        };
        // Top-to-bottom order: the emphasised message, then the detail text, then the confirm box
        // and the acknowledge box.
        vBox.PackStart(widget);
        vBox.PackStart(detailLabel);
        vBox.PackStart(confirmCheckBox);
        vBox.PackStart(acknowledgeCheckBox);
        // Sets the initial OK sensitivity once all widgets exist.
        UpdateOkButton();
    }

    private static string Decode(string text, string key)
    {
        // Keys under four characters leave the text as it is, because the seed needs indices 0 to
        // 3.
        if (key.Length < 4) return text;
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            // Each character is XORed with (seed + 7i) % 255, so a second pass with the same key
            // gives back the input.
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }
}
