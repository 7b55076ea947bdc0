/*
 * Shows a dialog for one file path that collects a block of code text and a name, which the caller
 * reads back through CodeText and NameText once the dialog closes. The constructor keeps the path
 * and builds the layout. The OK button starts disabled, and every change to the name entry or the
 * check box re-runs UpdateOkButton. Pressing OK stores the button label in Result before closing,
 * while the other button closes without setting it.
 */
using WelreLio.__x__xx_xxx_x___x_xxxxx_;
using WelreLio.__x__xx_xxx_x___x_xxxxx_._x_x__xx___xx_x____xxx__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class PathWindow : RelativeWindow
    {
        private string filePath;
        private MethodCodeEditor editor;
        private DirectiveNameEntry nameEntry;
        private TheCheckBox confirmCheckBox;

        public string CodeText => editor.Text;

        public string NameText => nameEntry.Text;

        /// <summary>
        /// Applied as the window width at the end of BuildUI, next to the 80-wide labels and
        /// 400-wide inputs.
        /// </summary>
        private int windowWidth = 540;

        public PathWindow(string path)
        {
            filePath = path;
            BuildUI();
        }

        private void BuildUI()
        {
            var name = System.IO.Path.GetFileName(filePath);
            // The title is a localized format filled with only the file-name part of the stored
            // path, so C:\data\a.txt contributes a.txt.
            Title = Localizer.Get(Decode("VpAKAR\u0012\u0006$2*&\u0016\u0019Z/ëýüò", "-ö\u008CaëB3o"), name);
            AddOkButton(Localizer.Get(Decode("YMJ^V'i\u000B;?\u0011\u0013\u0001\u000CQÃã÷éÛÙÄ", ":Çj°¤È\u001D\u00017EÚð1ã"), 0, false),OnOk);
            // Starts disabled; only UpdateOkButton turns it back on.
            OkButton.Sensitive = false;
            AddButton(Localizer.Get(Decode(":\nòùûõ\u008CêÑÙÝ\u00A0\u00A0", "jÂLþ·5Ä\u0097"), 0, false),() =>
            {
                Close();
            });

            var vb = new VBox();

            var hb = new HBox();
            var l = new TheLabel(Localizer.Get(Decode("\n<=\u000F\u0005\u0016V:èîæâÒÝ\u009EçÌª¡£®", "\u001BT\u0013Ë5"), 0, false) + Decode("¾", ""))
            {
                WidthRequest = 80
            };
            hb.PackStart(l);
            editor = new MethodCodeEditor(Ixlerio._x__xxxxxx__x__x_xxxx__.ImageFormat.PNG, false, false, false)
            {
                WidthRequest = 400,
                HeightRequest = 200,
            };
            editor.Options.SetMargins(20, 20, 5, 200);
            editor.Placeholder = Localizer.Get(Decode("", ".¥öu\u00A0b\u0003ñ%äÐñ\u001B"), 0, false);
            editor.Options.ShowLineNumbers = false;
            var fr = new FrameBox(editor)
            {
                BorderWidth = 1,
                BorderColor = ThemeColors.Border,
            };
            hb.PackStart(fr);
            vb.PackStart(hb);
            hb = new HBox();
            l = new TheLabel(Localizer.Get(Decode("", ":änëpÛ£½\u0099³\u000FaNHj"), 0, false)+Decode("=", "[Y\u0013?34¯"))
            {
                WidthRequest = 80
            };
            hb.PackStart(l);
            nameEntry = new DirectiveNameEntry();
            nameEntry.WidthRequest = 400;
            hb.PackStart(nameEntry);
            vb.PackStart(hb);
            // The left margin of 80 matches the label width, so the check box sits under the input
            // column instead of under the labels.
            confirmCheckBox = new TheCheckBox(Localizer.Get(Decode("ÄîïùóÄ\u0084ôÖÜ´´¤¯Ìª\u009F\u0099\u0098o\u007FyzV@_Y", ""), 0, false)) { MarginLeft = 80 };
            confirmCheckBox.State = CheckBoxState.Off;
            confirmCheckBox.Toggled += (_, __) =>
            {
                UpdateOkButton();
            };
            nameEntry.Changed += (_, __) =>
            {
                UpdateOkButton();
            };
            vb.PackStart(confirmCheckBox);

            Content = vb;
            Width = windowWidth;
            Shown += OnShown;
        }

        private void OnShown(object sender, System.EventArgs args)
        {
            editor.SetFocus();
        }

        private void UpdateOkButton()
        {
            // Enabled only when the name has at least one character and the box is checked. The
            // editor text plays no part, so an empty code block can still be confirmed.
            OkButton.Sensitive = nameEntry.Text.Length > 0 && confirmCheckBox.State == CheckBoxState.On;
        }

        private void OnOk()
        {
            // Callers tell OK apart from the other button by Result, because only this path sets
            // it, to the OK button's label text.
            Result = OkButton.Label;
            Close();
        }

        /// <summary>
        /// Turns a stored string into display text. The first four key characters are summed into a
        /// seed, and each character is XORed with (seed + 7 * index) % 255. For example, with a key
        /// sum of 300, the character at index 2 is XORed with (300 + 14) % 255 = 59. The key must
        /// hold at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] inputArray = text.ToCharArray();
            for (int i = 0; i < inputArray.Length; i++)
            {
                inputArray[i] = (char)(inputArray[i] ^ (c + i * 7) % 255);
            }
            return new string(inputArray);
        }
    }
}
