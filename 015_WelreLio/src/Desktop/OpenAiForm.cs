/*
 * Shows a dialog that collects a multi-line prompt and a target name for the file whose path is
 * passed in, with a confirmation check box below them. BuildUi creates every widget once in the
 * constructor. The Changed handler on the name entry and the Toggled handler on the check box both
 * call UpdateOkButton, so OK is enabled only while a name is entered and the box is checked. OnOk
 * records the result and closes, and Prompt and TargetName read the widgets directly.
 */
using System;
using WelreLio.Desktop;
using WelreLio.Desktop.Controls;
using Ixlerio.Editing;

namespace WelreLio.Desktop;

public class OpenAiForm : BaseDialog
{
    /// <summary>
    /// Kept only so BuildUi can put the file name into the title.
    /// </summary>
    private string _filePath;

    private PromptEditor _promptEditor;

    private StyledTextEntry _nameEntry;

    private StyledCheckBox _confirmCheckBox;

    /// <summary>
    /// Both properties read the live widgets rather than stored copies, so they return whatever the
    /// editor and entry hold when read.
    /// </summary>
    public string Prompt => _promptEditor.PlainText;
    public string TargetName => _nameEntry.Text;

    private int _formWidth = 540;

    public OpenAiForm(string filePath)
    {
        _filePath = filePath;
        BuildUi();
    }

    private void BuildUi()
    {
        string fileName = System.IO.Path.GetFileName(_filePath);
        // Only the last path segment goes into the title, passed as the argument of the localized
        // title text.
        base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
            Decode("ì×²\u0081¸ý\u0001\b=5114²!\u0011yÜ\u00827#3:8?", ""),
            new string[] { fileName });
        // OK starts disabled straight after it is added, and only UpdateOkButton can enable it
        // again.
        AddOkButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
            Decode("?95>8HW$\u0016", "\u0015÷×¼\u0085"), 0, false), OnOk);
        ((Xwt.Widget)OkButton).Sensitive = false;
        // This button closes the dialog without setting Result, unlike OnOk.
        AddButton(
            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode("¨\u0084\u008Cth`;_BDR]S", "\u008Bl«Gø\u0099à\u009F!¸áÆ\u00A0!_"), 0, false),
            () => base.Close());
        Xwt.VBox mainBox = new Xwt.VBox();
        Xwt.HBox row;
        Xwt.Label label = new FormLabel(
            global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                Decode("ÚÌÍßÕ¦æ\u008A¸¾\u0096\u0092\u0082\u008D/X}ypT_", "lt*\u0093Wê"), 0, false) +
            Decode(
                "à",
                "&Ù¾\u001CÊËRe"));
        // The 80-unit label width matches the check box's MarginLeft, so the check box lines up
        // under the input column.
        label.WidthRequest = 80.0;
        ((Xwt.Box)(row = new Xwt.HBox())).PackStart((Xwt.Widget)label);
        _promptEditor =
            new PromptEditor(TextEditorMode.MultiLine, false, false, false);
        _promptEditor.WidthRequest = 400.0;
        _promptEditor.HeightRequest = 200.0;
        _promptEditor.Editor.SetPadding(20, 20, 5,
            200);
        _promptEditor.Placeholder = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
            Decode("", "6\u008FG¢%E©\u0088"), 0, false);
        _promptEditor.Editor.ShowLineNumbers = false;
        Xwt.FrameBox frame = new Xwt.FrameBox((Xwt.Widget)_promptEditor);
        frame.BorderWidth = 1.0;
        frame.BorderColor = ThemeColors.FrameBorder;
        ((Xwt.Box)row).PackStart((Xwt.Widget)frame);
        ((Xwt.Box)mainBox).PackStart((Xwt.Widget)row);
        ((Xwt.Box)(row = new Xwt.HBox())).PackStart((Xwt.Widget)(label =
            new FormLabel(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Decode("", "\u007F\u0003§<Ùµ\u0002Î0¼û³c"), 0, false) +
                Decode("ì", "\u0084Õ´Çñ>I\u0011")){
                WidthRequest = 80.0
            }));
        ((Xwt.Box)row).PackStart((Xwt.Widget)(_nameEntry = new StyledTextEntry{
            WidthRequest = 400.0
        }));
        ((Xwt.Box)mainBox).PackStart((Xwt.Widget)row);
        (_confirmCheckBox = new StyledCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
            Decode("ÞÈÉÃÙÚê\u008E¼º\u0092\u009E\u009E\u0081ÒGd|\u007FIUCTH*%?", "z\u0091\u0019uU+<ê"), 0, false))
        {
            MarginLeft = 80.0
        }).State = Xwt.CheckBoxState.Off;
        // The prompt editor has no handler, so the prompt's text never affects whether OK is
        // enabled and an empty prompt can still be confirmed.
        _confirmCheckBox.Toggled += (sender, e) =>
        {
            UpdateOkButton();
        };
        _nameEntry.Changed += (sender, e) =>
        {
            UpdateOkButton();
        };
        ((Xwt.Box)mainBox).PackStart((Xwt.Widget)_confirmCheckBox);
        Content = mainBox;
        base.Width = (double)_formWidth;
        base.Shown += OnShown;
    }

    private void OnShown(object sender,
        EventArgs args)
    {
        // Focus goes to the prompt editor once the dialog is shown, not while it is being built.
        _promptEditor.SetFocus();
    }

    /// <summary>
    /// For example, the name "a" with the box checked enables OK, but unchecking the box or
    /// clearing the name disables it again.
    /// </summary>
    private void UpdateOkButton()
    {
        ((Xwt.Widget)OkButton).Sensitive = _nameEntry.Text.Length > 0 &&
                                           _confirmCheckBox.State ==
                                           Xwt.CheckBoxState.On;
    }

    private void OnOk()
    {
        // Result takes the OK button's label text before the dialog closes.
        Result = OkButton.Label;
        base.Close();
    }

    /// <summary>
    /// Adds the first four key characters into a seed truncated to a char, then XORs each character
    /// with (seed + index * 7) % 255, where % binds tighter than ^. With a seed of 10, index 2
    /// gives (10 + 14) % 255 = 24. Every key needs at least four characters.
    /// </summary>
    private static string Decode(string text,
        string key)
    {
        char seed = (char)(key[0] + key[1] +
               key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
