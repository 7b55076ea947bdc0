/*
 * Asks the user for a message and a one-line entry before a file is submitted, enabling OK only
 * when the entry is not empty and the confirmation box is checked. The constructor stores the path
 * and builds the widgets, putting the file name into the localized title. Toggling the check box
 * and editing the entry both call UpdateOkButton. On OK, Result is set to the OK button's label
 * and the dialog closes; callers read MessageText and EntryText.
 */
using System;
using Xwt;
using WelreLio.Common;

namespace WelreLio.UserInterface
{
    public class FileSubmissionDialog : DialogBase
    {
        private string filePath;
        private TextEditing.EditorWidget messageEditor;
        private StyledTextEntry entry;
        private StyledCheckBox confirmationCheckBox;
        
        /// <summary>
        /// Both properties read the widgets' current text each time they are called.
        /// </summary>
        public string MessageText
        {
            get { return messageEditor.PlainText; }
        }
        public string EntryText
        {
            get { return entry.Text; }
        }

        private int dialogWidth = 540;

        public FileSubmissionDialog(string filePath)
        {
            this.filePath = filePath;
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            // Only the last path part goes into the title, so a/b/report.txt yields report.txt.
            string fileName = System.IO.Path.GetFileName(filePath);
            Title = Localizer.GetText(Decode("@bsuO@\0pR 8((+H9\u001D\u000Fîì", "\\Æpp\u0083"), new string[] { fileName });
            AddOkButton(Localizer.GetText(Decode("~()#9:J.\u001C\u001Aòþþá²æÄÒÊÆ¶¹", "¯\u009FÑ\u0019\t5O"), 0, false), ConfirmChoice);
            // Starts disabled, since the entry starts empty and the check box starts off.
            OkButton.Sensitive = false;
            AddCancelButton(Localizer.GetText(Decode("ÇùçîÎÆ\u0081õÜª¨·µ", "L\u001Cû!*9sL"), 0, false), () =>
            {
                Close();
            });

            Xwt.VBox mainBox = new Xwt.VBox();
            Xwt.Label label;
            Xwt.HBox line = new Xwt.HBox();
            label = new StyledLabel(Localizer.GetText(Decode("ÙÍÊÞÖ§é\u008B»¿\u0091\u0093\u0081\u008C.W|zqS^", "ÚÉ'Ñî~µÒ\u001C\u0091"), 0, false) + Decode("½", "MhT}\u009Fy"))
            {
                WidthRequest = 80
            };
            line.PackStart(label);
            // The editor takes the dialog's focus when it is shown, but its text has no effect on
            // whether OK is enabled.
            messageEditor = new TextEditing.EditorWidget(Ixlerio.TextEditing.EditorKind.Plain, false, false, false)
            {
                WidthRequest = 400,
                HeightRequest = 200
            };
            messageEditor.Editor.SetPadding(20, 20, 5, 200);
            messageEditor.PlaceholderText = Localizer.GetText(Decode("¥\u0081\u008E\u009A\u0092b\"VtBZVFIj\u001B 6\r\u0017\u001A%\u0010âéôððÊÉÑÉ", ":¿¨?Ñu"), 0, false);
            messageEditor.Editor.IsToolbarVisible = false;
            Xwt.FrameBox editorFrame = new Xwt.FrameBox(messageEditor)
            {
                BorderWidth = 1,
                BorderColor = ThemeColors.Border
            };
            line.PackStart(editorFrame);
            mainBox.PackStart(line);

            line = new Xwt.HBox();
            label = new StyledLabel(Localizer.GetText(Decode("\u0080¢³µ\u008F\u0080À°\u0092gykiT\t~TO0=>*;", ""), 0, false) + Decode("±", "q¤L)¢Íé"))
            {
                WidthRequest = 80
            };
            line.PackStart(label);
            entry = new StyledTextEntry()
            {
                WidthRequest = 400
            };
            line.PackStart(entry);
            mainBox.PackStart(line);

            confirmationCheckBox = new StyledCheckBox(Localizer.GetText(Decode("¯\u009B\u0098mgh8XJH@@03`\u00163\r\u000C\u0018\n\u0012çùýôÌ", "bPïI"), 0, false))
            {
                MarginLeft = 80
            };
            // Matches the disabled OK button set above; UpdateOkButton keeps the two in step from
            // here on.
            confirmationCheckBox.State = CheckBoxState.Off;
            confirmationCheckBox.Toggled += (sender, args) =>
            {
                UpdateOkButton();
            };
            entry.Changed += (sender, args) =>
            {
                UpdateOkButton();
            };
            mainBox.PackStart(confirmationCheckBox);

            Content = mainBox;
            Width = dialogWidth;
            Shown += OnShown;
        }

        /// <summary>
        /// Same per-character XOR as in ExportDialog: the seed is the sum of the key's first four
        /// characters, and each character is XORed with (seed + index * 7) % 255.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encoded.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        private void OnShown(object sender, System.EventArgs args)
        {
            messageEditor.SetFocus();
        }

        private void UpdateOkButton()
        {
            // Entry "x" with the box on enables OK; clearing the entry or unchecking the box
            // disables it again.
            OkButton.Sensitive = entry.Text.Length > 0 && confirmationCheckBox.State == CheckBoxState.On;
        }

        private void ConfirmChoice()
        {
            // Only this path sets Result, to the OK button's label; the cancel handler closes
            // without setting it.
            Result = OkButton.Label;
            base.Close();
        }
    }
}
