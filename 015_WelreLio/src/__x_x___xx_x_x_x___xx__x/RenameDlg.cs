/*
 * Builds a rename dialog for one file path: a description view, a new-name entry and a
 * confirmation checkbox, with two base-class buttons. The first button starts insensitive, and
 * UpdateOkButton enables it only while the name is non-empty and the checkbox is checked,
 * re-evaluated on every edit and toggle. OnOk copies that button's label into a base field before
 * closing, while the second button closes without doing so. Callers read Description and NewName
 * from the controls afterwards.
 */
using System;
using Ixlerio;
using WelreLio.Data;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{  
    public class RenameDlg : ___xx____x_x_x_________
    {   
        private string filePath;

        private WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx descriptionView;

        private _xx__x_x__x_x__xx newNameEntry;

        private _x_xxxxx_x____x_x_xx_x_x confirmCheckBox;

        private int dialogWidth = 540;

        /// <summary>
        /// Reads straight from the view on each access, so it still holds the text after the dialog
        /// has closed.
        /// </summary>
        public string Description
		{
            get { return descriptionView._xx_x___x_____x__x__xx_x; }
        }

        public string NewName
		{
            get { return newNameEntry.Text; }
        }

        public RenameDlg(string path)
        {
            filePath = path;
            InitializeComponents();
        }

        void InitializeComponents()
        {
            // Only the file name, not the full path, goes into the formatted title.
            var fileName = System.IO.Path.GetFileName(filePath);
            // Set up the dialog
            Title = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "®÷PµA*\u009De\u0094ú8D*"),
                    new string[] { fileName });

            // The first button runs OnOk; its label text is stored later as the dialog's result.
            _xx_x__xx___x__x____xx__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("QuBF^_\u0011\u0003#7)\u001B\u0019\u0004Y;ëïáãÑÜ", ""), 0, false), OnOk);
            // Starts disabled, because the name is empty and the checkbox is off when the dialog
            // opens.
            __xxx___xxx_xx_xxx_xx___.Sensitive = false;
            // This button closes the dialog without touching the field that OnOk sets.
            ___xxxx_xx_xxxxx__x_xx_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", ""), 0, false), () =>
            {
                Close();
            });
            
            // Create the main container
            var mainBox = new Xwt.VBox();
            
            // Add a label
            Xwt.Label label;
            Xwt.HBox row = new Xwt.HBox();
            // The 80-pixel label width lines up with the checkbox's 80-pixel left margin below.
            label = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÝÉÆÂÚÛí\u008F¿»\u00AD\u009F\u009D\u0080ÕSx~uoR", "\u000Cù#p¸$úeð^\u001D"), 0, false) + DecodeString(
				",",
				"%ß\"îg\u007F~¥;àu0")) { WidthRequest = 80 };
            row.PackStart(label);
            descriptionView = new WelreLio.__x_x___xx_x_x_x___xx__x.__xx____x_xxx_x__xx___x_._xxx_xxxx_xxx__x____xx(
                Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__x__x__x__x_xx___.____x_x_xx__xx_x___x__x_, false, false, false
            ) { WidthRequest = 400, HeightRequest = 200 };
            descriptionView._xxx__xx_xx___xx__x__.__xx__xx_x__xx_x__x_x_xx(20, 20, 5, 200);
            descriptionView.__x__x_xx_xxx_xx__xxxx = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("«\u009F\u009Cict4dFLDD4?|\t\u0012\u0008\u0003\u0005\u0008ÓæðûúÎÂØß§»", "ÇjÉóÒ3\u0011\u008F©¤"), 0, false);
            descriptionView._xxx__xx_xx___xx__x__._x_xx_x__xxx___x__xx_x_ = false;
            var frame = new Xwt.FrameBox(descriptionView) { BorderWidth = 1, BorderColor = ___xxxxxxxxxxxx____x____.____x_xx__x____xx__x___x };
            row.PackStart(frame);
            mainBox.PackStart(row);
            
            // Create the new name field
            row = new Xwt.HBox();
            label = new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("", "T&\u0002-rQüõ°\u0011¢!H"), 0, false) + DecodeString(
				"N",
				"Ý¸\tÔÉ")) { WidthRequest = 80 };
            row.PackStart(label);

            newNameEntry = new _xx__x_x__x_x__xx { WidthRequest = 400 };
            row.PackStart(newNameEntry);
            mainBox.PackStart(row);
            
            // Add the checkbox
            confirmCheckBox = new _x_xxxxx_x____x_x_xx_x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(DecodeString("ÞÈÉÃÙÚê\u008E¼º\u0092\u009E\u009E\u0081ÒGd|\u007FIUCTH*%?", "âs»\u0088 Ý\u0018"), 0, false)) { MarginLeft = 80 };
            confirmCheckBox.State = Xwt.CheckBoxState.Off;
            // Both the checkbox and the name entry call UpdateOkButton, so the button's state
            // follows every toggle and keystroke.
            confirmCheckBox.Toggled += (sender, e) => { UpdateOkButton(); };
            newNameEntry.Changed += (sender, e) => { UpdateOkButton(); };

            mainBox.PackStart(confirmCheckBox);
            
            Content = mainBox;
            
            // Set the dialog size
            Width = dialogWidth;
            
            // Set focus
            Shown += OnShown;
        }

        void OnShown(object sender, EventArgs args)
        {
            // Focus starts in the description view, not in the new-name entry.
            descriptionView.SetFocus();
        }

        void UpdateOkButton()
        {
            // Requires both a non-empty name and a checkbox in the On state; a name made only of
            // spaces still counts as non-empty.
            __xxx___xxx_xx_xxx_xx___.Sensitive = newNameEntry.Text.Length > 0 && confirmCheckBox.State == Xwt.CheckBoxState.On;
        }

        void OnOk()
        {
            // The label of the button that started OnOk is stored in the base field, then the
            // dialog closes.
            _xxx__x_x_xx_x_xxxxx__xx = __xxx___xxx_xx_xxx_xx___.Label;
            Close();
        }

        /// <summary>
        /// Same scheme as in the other dialog: the first four key characters are summed into a
        /// seed, and character i is XORed with (seed + 7·i) mod 255.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            // Derive the key from the first four key characters
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            
            // Apply a simple cipher
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            
            // Return the processed entity
            return new String(chars);
        }
    }  
}
