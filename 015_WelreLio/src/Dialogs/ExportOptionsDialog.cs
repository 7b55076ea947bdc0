/*
 * Shows export settings and keeps them in static fields, so the choices carry over from one dialog
 * instance to the next. BuildContent fills a mode combo, a depth combo and groups of check boxes
 * from those fields. Only the OK action writes the control states back. Labels are produced by
 * Unscramble and then passed through Shared.Localizer.Translate. While one content check box is
 * on, it turns off and disables another.
 */
using Xwt;

namespace WelreLio.Dialogs;

public class ExportOptionsDialog : OkCancelDialog
{
    public static bool ContentOption1 = true;
    
    public static bool ContentOption2 = false;
    
    public static bool ContentOption3 = false;

    /// <summary>
    /// Depth ranges from 1 to 20. BuildContent selects index Depth - 1, so a value outside that
    /// range has no matching item.
    /// </summary>
    public static int Depth = 1;
    
    public static bool LayoutOption1 = true;
    
    public static bool ContentOption4 = false;
    
    public static bool LayoutOption3 = false;
    
    public static bool LayoutOption2 = false;

    /// <summary>
    /// These two check boxes are fields, unlike the others, because UpdateDependentOption reads and
    /// changes them after BuildContent returns.
    /// </summary>
    private CheckBox contentOption2CheckBox;

    private CheckBox contentOption4CheckBox;

    public static bool UseFirstMode = true;

    public ExportOptionsDialog(WelreLio.Model.Brain brain)
    {
        BuildContent();
    }

    private void BuildContent()
    {
        base.Title = Shared.Localizer.Translate(Unscramble("","n\u0017bâMèÇ"), 0, false);
        base.Width = 280.0;
        VBox content = new VBox();
        Content = content;
        content.PackStart(CreateHeader(Unscramble("4\u000B\u0019\u0019àþÃýóÇÙÑß\u0086\u00A0±»±\u0082Â¡\u009FnhdrzqD\\O& ;%", "o\u0080\u0085ñÓ"), isFirst: true));
        ThemedComboBox modeCombo = new ThemedComboBox();
        modeCombo.Items.Add(Shared.Localizer.Translate(Unscramble("\u0086¹\u008F\u008F\u0092\u008CRbbthFNuQ^*\"3u#\r\u0014#\u0011ÖéÿÿÂÜÆÙÓ", "ÕmÍÄag«\u0016MäK"), 0, false));
        modeCombo.Items.Add(Shared.Localizer.Translate(Unscramble("³\u0082\u0082\u0090\u009FpYwuASKQx*+=78H?\u0011\u0016íÿõÑìÊÁàß\u00AD\u00AD¬¢´\u008B\u0085", ""), 0, false));
        // Index 0 means UseFirstMode is true and index 1 means false; the OK action maps the index
        // back the same way.
        modeCombo.SelectedIndex = ((!UseFirstMode) ? 1 : 0);
        content.PackStart(modeCombo);
        HBox depthRow = new HBox();
        depthRow.PackStart(new ThemedLabel(Shared.Localizer.Translate(Unscramble("º\u0095\u009B\u009BeyF~NHDRZ\u0001%26\u000E\u000FA#\rÐäÂëÅÁÇÍ",""), 0, false)));
        ThemedComboBox depthCombo = new ThemedComboBox();
        // The items are the text 1 to 20, so index n shows n + 1. For Depth 5 the selection is
        // index 4, and the OK action turns index 4 back into 5.
        for (int i = 1; i < 21; i++)
        {
            depthCombo.Items.Add(i.ToString());
        }
        depthCombo.SelectedIndex = Depth - 1;
        depthRow.PackStart(depthCombo);
        depthRow.PackStart(new ThemedLabel(Shared.Localizer.Translate(Unscramble("", "\u000CnÎ^\u008BQqÁ"), 0, false)));
        content.PackStart(depthRow);
        content.PackStart(CreateHeader(Unscramble("","")));
        CheckBox option1CheckBox = CreateCheckBox(Unscramble("", "xM²!ë-"), ContentOption1);
        contentOption2CheckBox = CreateCheckBox(Unscramble("", "Ë³ñ[\u0018sõô<âÛ"), ContentOption2);
        CheckBox option3CheckBox = CreateCheckBox(Unscramble("Vi\u007F\u007FB\\}SQ%?7=$\u000E\u000F\u0019\u0013ä¤ÛíòÖùÜÔ·®¸£\u00AD", "=¤f¼àÔ\u0094"), ContentOption3);
        content.PackStart(option1CheckBox);
        content.PackStart(contentOption2CheckBox);
        content.PackStart(option3CheckBox);
        contentOption4CheckBox = CreateCheckBox(Unscramble("è§¥µ´ª·\u0089\u009F\u009BvltSwD@\\]o\r751\u0011\u000F\u0017-èèûòô×ÙæÑË®\u0082\u00A0³\u0087\u009B\u00A0\u0096\u008Ccc`h", "·\u0004S¬gíÂÉïÆ"), ContentOption4);
        content.PackStart(contentOption4CheckBox);
        content.PackStart(CreateHeader(Unscramble("","")));
        CheckBox layout1CheckBox = CreateCheckBox(Unscramble("~QW'*$\u0005;\t\r\u0007\u001FåÌæ÷ñËÌ\u009Cø£³§£¹·\u0082\u009E\u008Dgoz", "U¾EÓ\u008E³\u001D"), LayoutOption1);
        content.PackStart(layout1CheckBox);
        CheckBox layout2CheckBox = CreateCheckBox(Unscramble("wN^\\#3\u001C00\u0002\u001E\u0014\u001C;ïìøôÅ\u0087äÎÎ\u00A0¿", "îp\u0003ÁTö²\u0019H%"), LayoutOption2);
        content.PackStart(layout2CheckBox);
        CheckBox layout3CheckBox = CreateCheckBox(Unscramble("}PP&)%\n:\n\u000C\0\u001EæÍùöòÊË\u009Dî\u00A0¯¼",""), LayoutOption3);
        content.PackStart(layout3CheckBox);
        // The static fields change only here, so closing the dialog any other way keeps the
        // earlier settings.
        SetOkAction(delegate
        {
            UseFirstMode = modeCombo.SelectedIndex == 0;
            ContentOption1 = option1CheckBox.State == CheckBoxState.On;
            ContentOption2 = contentOption2CheckBox.State == CheckBoxState.On;
            ContentOption3 = option3CheckBox.State == CheckBoxState.On;
            Depth = depthCombo.SelectedIndex + 1;
            ContentOption4 = contentOption4CheckBox.State == CheckBoxState.On;
            LayoutOption1 = layout1CheckBox.State == CheckBoxState.On;
            LayoutOption2 = layout2CheckBox.State == CheckBoxState.On;
            LayoutOption3 = layout3CheckBox.State == CheckBoxState.On;
            Result = DefaultButton.Label;
            Close();
        });
        AddDialogButtons();
        // The handler is attached first and then called directly, so the rule also applies to the
        // starting states set when the check boxes were created.
        contentOption2CheckBox.Toggled += delegate
        {
            UpdateDependentOption();
        };
        UpdateDependentOption();
    }

    /// <summary>
    /// While option 2 is on, option 4 is forced off and greyed out. Turning option 2 off only
    /// re-enables option 4; its earlier check is not restored.
    /// </summary>
    private void UpdateDependentOption()
    {
        if (contentOption2CheckBox.State == CheckBoxState.On)
        {
            contentOption4CheckBox.State = CheckBoxState.Off;
            contentOption4CheckBox.Sensitive = false;
        }
        else
        {
            contentOption4CheckBox.Sensitive = true;
        }
    }

    /// <summary>
    /// Each character is XORed with (seed + 7 * i) % 255, where seed is the sum of the first four
    /// key characters, kept to 16 bits; later key characters are ignored. Because XOR undoes
    /// itself, running the output through again with the same key gives back the input, at the same
    /// length.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }
        return new string(chars);
    }

    /// <summary>
    /// Every header except the first gets a top margin of 15 to separate the groups, and all
    /// headers are bold.
    /// </summary>
    private Label CreateHeader(string text, bool isFirst = false)
    {
        Label label = new ThemedLabel(Shared.Localizer.Translate(text, 0, false));
        if (!isFirst)
        {
            label.MarginTop = 15.0;
        }
        label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
        return label;
    }

    /// <summary>
    /// The box starts on or off from isChecked and is indented 20 so it sits under its header.
    /// </summary>
    private CheckBox CreateCheckBox(string text, bool isChecked)
    {
        return new ThemedCheckBox(Shared.Localizer.Translate(text, 0, false))
        {
            State = (isChecked ? CheckBoxState.On : CheckBoxState.Off),
            MarginLeft = 20.0
        };
    }
}
