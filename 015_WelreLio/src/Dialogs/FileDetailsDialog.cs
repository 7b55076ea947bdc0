/*
 * Shows a dialog that asks for free-form details and a one-line summary about a file, with the
 * file's name in the title. The OK button starts disabled, and UpdateOkButton re-checks it
 * whenever the summary text or the confirmation checkbox changes. OK stores the button's label in
 * Result and closes, and Cancel only closes. Callers read what was entered through Details and
 * Summary, which query the widgets directly. Decode turns each stored string back into its text
 * before it is used as a localization key or label suffix.
 */
using System;
using System.IO;
using WelreLio.Dialogs.Editors;
using Xwt;

namespace WelreLio.Dialogs
{
    public class FileDetailsDialog : BaseDialog
    {
        /// <summary>
        /// Used only to put the file name, without its directory, into the title.
        /// </summary>
        private string filePath;

        private WelreLio.Dialogs.Editors.TextEditorView detailsEditor;

        private DialogTextEntry summaryEntry;

        private DialogCheckBox confirmCheckBox;

        /// <summary>
        /// Both properties read the live widget text each time they are accessed, so they hold
        /// whatever the user last typed.
        /// </summary>
        public string Details => detailsEditor.PlainText;

        public string Summary => summaryEntry.Text;

        private int dialogWidth = 540;

        public FileDetailsDialog(string path)
        {
            filePath = path;
            BuildUi();
        }

        private void BuildUi()
        {
            string fileName = Path.GetFileName(filePath);
            // The file name is passed as the argument to the localized title text.
            base.Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ºolxtE\u0007uY]75#.O<\u0006\u0002\u0011á"), fileName);
            AddOkButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("YMJ^V'i\u000B;?\u0011\u0013\u0001\u000CQÃã÷éÛÙÄ", "ùq\u0016\u009Bà"), 0, false), delegate
            {
                OnOk();
            });
            ((Widget)OkButton).Sensitive = false;
            AddCancelButton(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "î³äUN\u0088"), 0, false), delegate
            {
                Close();
            });
            VBox vBox = new VBox();
            HBox hBox = new HBox();
            Label label = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("\u0014>?\t\u0003\u0014TÄæìääÔß\u009cé²¨£¥¨"), 0, false) + Decode("\n", "f4\u0082\u00132m¹µ\u008F¯\\*¶ü"))
            {
                WidthRequest = 80.0
            };
            hBox.PackStart(label);
            detailsEditor = new WelreLio.Dialogs.Editors.TextEditorView(Ixlerio.Editing.EditorMode.PlainText, false, false, false)
            {
                WidthRequest = 400.0,
                HeightRequest = 200.0
            };
            detailsEditor.TextView.SetMargins(20, 20, 5, 200);
            detailsEditor.PlaceholderText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(";ïìøôÅ\u0087õÙÝ·µ£®Ï¸\u009d\u0099\u0090uxCv@KJ^R(/7+", "\u0013><ñ~H}sÈz"), 0, false);
            detailsEditor.TextView.ShowBorder = false;
            FrameBox frameBox = new FrameBox(detailsEditor)
            {
                BorderWidth = 1.0,
                BorderColor = ThemeColors.FrameBorder
            };
            hBox.PackStart(frameBox);
            vBox.PackStart(hBox);
            hBox = new HBox();
            label = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ãiÌÇñC"), 0, false) + Decode("§", "!X°sÚ5\u009E¿_=\u0092"))
            {
                WidthRequest = 80.0
            };
            hBox.PackStart(label);
            summaryEntry = new DialogTextEntry
            {
                WidthRequest = 400.0
            };
            hBox.PackStart(summaryEntry);
            vBox.PackStart(hBox);
            confirmCheckBox = new DialogCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(""), 0, false))
            {
                MarginLeft = 80.0
            };
            // Starting Off keeps the OK rule false until the user ticks the box, whatever the
            // summary holds.
            confirmCheckBox.State = CheckBoxState.Off;
            confirmCheckBox.Toggled += delegate {
                UpdateOkButton();
            };
            // Both handlers call the same check, so toggling or typing in either order ends with
            // the same button state.
            summaryEntry.Changed += delegate {
                UpdateOkButton();
            };
            vBox.PackStart(confirmCheckBox);
            Content = vBox;
            base.Width = dialogWidth;
            base.Shown += OnShown;
        }

        private void OnShown(object sender, EventArgs args)
        {
            detailsEditor.SetFocus();
        }

        /// <summary>
        /// For example, a summary of "x" with the box ticked enables OK, and clearing the summary
        /// disables it again. Length is not trimmed, so a summary of only spaces counts as filled.
        /// </summary>
        private void UpdateOkButton()
        {
            ((Widget)OkButton).Sensitive = summaryEntry.Text.Length > 0 && confirmCheckBox.State == CheckBoxState.On;
        }

        private void OnOk()
        {
            // The caller can tell OK from Cancel through Result, because Cancel closes without
            // assigning it.
            Result = OkButton.Label;
            Close();
        }

        /// <summary>
        /// Adds the first four key characters into one char as a base, then XORs character i of the
        /// text with (base + 7*i) mod 255. Running it again with the same key restores the input.
        /// The key needs at least four characters, or indexing throws. Empty text gives an empty
        /// result.
        /// </summary>
        private static string Decode(string text, string key = "©£§²¤¬¸ \"#'5@49<:½¬À¾ÀÁºÂÂÃÈ")
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((int)(c + i * 7) % 255));
            }

            return new string(array);
        }
    }
}
