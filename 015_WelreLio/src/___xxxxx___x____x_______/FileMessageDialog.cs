/*
 * Shows a dialog that asks for a multi-line message and a single-line entry for a given file; only
 * the file's name is used, and only in the title. The constructor stores the path and then runs
 * Build, which lays out the editor, the entry and the confirmation checkbox and wires their
 * events. The OK action stays disabled until UpdateOkButton sees both a non-empty entry and a
 * checked box. The two public properties expose the editor and entry contents.
 */
using System;
using System.IO;
using WelreLio.___xxxxx___x____x_______;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public class FileMessageDialog:__x_x____xx_xx_xxxxxxxx
    {
        string _filePath;
        WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.__x____x_xx__x_x_xxxx__x _messageEditor;
        __x__x_x___x_xx_xxxx___x _entry;
        ______xx___x__x_x__x_xxx _confirmCheckBox;
        public string MessageText
        {
            get
            {
                return _messageEditor.____x_____x__x_xx__x___;
            }
        }
        public string EntryText
        {
            get
            {
                return _entry.Text;
            }
        }
        /// <summary>
        /// Fixed dialog width, applied as the window Width at the end of Build.
        /// </summary>
        int _dialogWidth = 540;
        public FileMessageDialog(String filePath)
        {
            _filePath = filePath;
            // Build needs _filePath to be set already, because the title is formatted from its
            // file name.
            Build();
        }

        private void Build()
        {
            // Only the file name goes into the title, not the directory; for a path such as
            // a/b/notes.txt that is notes.txt.
            var fileName = System.IO.Path.GetFileName(_filePath);
            Title = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("|V'!;<L,\u001E\u0014\u000Cüüç´õÁÛÚØ", "ñí\u0015C\u00AD\u0004"), new string[] { fileName });
            __xxx__xxx__xxxxx_xx_x_(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\u0094º½Þ¿:»\\¤ÀÀKc8"), 0, false), new Action(OnOk));
            // OK starts disabled because the entry is empty and the checkbox is Off, so
            // UpdateOkButton would also give false. Nothing re-evaluates this until one of those
            // two inputs changes.
            __xxxx___x__xxx_x___xx.Sensitive = false;
            _xx_xxx_xx_xxxx__x__xx_x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\u000EÜo\u008BI2UáÆÎäS¥"), 0, false), new Action(() => { Close(); }));
            var content = new VBox();
            var row = new HBox();
            // Both row labels are 80 wide, matching the checkbox's MarginLeft of 80, so the
            // editor, the entry and the checkbox line up in one column.
            Label label = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("\u0006 1;1\u0002B6\u0014âúöæé\u008AûÀÖ\u00AD·º", ""), 0, false) + Decode("ø", "")) {WidthRequest = 80 };
            row.PackStart(label);
            _messageEditor = new WelreLio.___xxxxx___x____x_______.______xx___xxx__xx__xx.__x____x_xx__x_x_xxxx__x
            (
                (Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_)2,
                false,
                false,
                false
            )
            {
                WidthRequest=400,
                HeightRequest=200
            };
            _messageEditor.__x__x_xx_x_x_xxxxx._xx_x___x__xx__xxx__x_xx(20, 20, 5, 200);
            _messageEditor.__x_x__x_x___xx____x_xx_ = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", ""), 0, false);
            _messageEditor.__x__x_xx_x_x_xxxxx.__xxxxx________xxx___x__ = false;
            var editorFrame = new FrameBox((Widget)_messageEditor) { BorderWidth = 1,BorderColor=__xx___xx__xx_xxxxx_x_.____x_xx_x_xx__xxxx_xx_};
            row.PackStart(editorFrame);
            content.PackStart(row);
            row = new HBox();
            label = new __xx___xxx__x___x__xx__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ãÇÔÐ¬\u00ADÿ\u009D±\u0085\u009F\u008D\u008Bw$AylUZ[I&", ""), 0, false) + Decode("\u000F", "")) { WidthRequest = 80 };
            row.PackStart(label);
            _entry = new __x__x_x___x_xx_xxxx___x() {  WidthRequest=400};
            row.PackStart(_entry);
            content.PackStart(row);
            _confirmCheckBox = new ______xx___x__x_x__x_xxx(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("AervNO\u0001sS'9+)\u0014I-\u001A\u0012åããõþÒÄÛÕ", ".\u0019ûÁ±Dp³î¶æ¼<\u008B\u0083T"), 0, false)) { MarginLeft=80 };
            _confirmCheckBox.State = CheckBoxState.Off;
            // Both handlers call UpdateOkButton, so the OK state follows whichever of the two
            // inputs changed last.
            _confirmCheckBox.Toggled += (sender, e) => {
                UpdateOkButton(); ;
            };
            _entry.Changed += (sender, e) => {
                UpdateOkButton(); ;
            };
            content.PackStart(_confirmCheckBox);
            Content = content;
            Width = _dialogWidth;
            // Focus moves to the message editor only once the window is shown, through OnShown.
            Shown += OnShown;
        }
        private void OnShown(object sender, EventArgs args)
        {
            _messageEditor.SetFocus();
        }
        private void UpdateOkButton() 
        {
            // Both conditions must hold: text typed with the box unchecked, or the box checked
            // with an empty entry, leaves OK disabled.
            __xxxx___x__xxx_x___xx.Sensitive = _entry.Text.Length > 0 && _confirmCheckBox.State == CheckBoxState.On;
        }
        private void OnOk() 
        {
            // Stores the OK button's label in the inherited field before closing; the other
            // button's handler closes without setting it.
            _xxxxxxx_x__xx____x__xxx = __xxxx___x__xxx_x___xx.Label;
            Close();
        }
        /// <summary>
        /// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
        /// four characters truncated to a char, so the key must have at least four characters. For
        /// a seed of 260 the masks run 5, 12, 19 and so on. Because XOR is its own inverse, running
        /// the same call on a result gives back its input.
        /// </summary>
        static string Decode(string text,string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
