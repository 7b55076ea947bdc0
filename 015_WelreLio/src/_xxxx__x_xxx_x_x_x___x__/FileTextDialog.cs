/*
 * Builds a window for one file path with a labelled multi-line editor, a labelled single-line
 * entry and a check box, and exposes the editor and entry text through read-only properties. A
 * control made insensitive at build time becomes usable only while the entry holds text and the
 * check box is on. That condition is checked again on every entry change and every toggle. The
 * constructor stores the path before calling BuildUi, because the title is built from the path's
 * file name.
 */
using System;
using Xwt;
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	public class FileTextDialog: _xx__x___xx____xx__x_x {
		private void BuildUi() {
			// GetFileName drops the directory part, so "/a/b/c.txt" gives "c.txt". This reads
			// filePath, which the constructor must already have set.
			var fileName = System.IO.Path.GetFileName(filePath);
			Title = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "V0\u008D_¿vÏ;´¿Éy~"), new string[] { fileName });
			___x___xx____xxxx___x_(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false), () => OnOk());
             // This control starts insensitive, so OnOk cannot run until UpdateOkButton enables
             // it.
             __x_xx_xx_xx_xxx__xx__xx.Sensitive = false;
             _xx_x_xx_x_x_x_x__xx_x_(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("tH0?=7N$\u000F\u001B\u001Fææ", "ÖÈ$rÉ\u00179"), 0, false), () => Close());
		
			var content = new VBox();
			Label label;
			var row = new HBox();
			label = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u0001%26\u000E\u000FA3\u0013çùëéÔ\u0089þÇÓ®º¥", "5EÏú\nÀY"), 0, false) + Decode("\u007F", "")) { WidthRequest = 80 };
			row.PackStart(label);
			editor = new WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_(Ixlerio.______x__xx___xxx______._xx_xx_____x_xx_xx_xxxx_._____x_xx_x__xx_xxx__, false, false, false) {
			WidthRequest = 400, HeightRequest = 200 };
			editor._____x_xxxxxx__x_xx_x__x.__xx_xxx__x_xx_xx_xx_x(20, 20, 5, 200);
			editor.__x__xx_x_xxx_x____xxx_ = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), 0, false);
			editor._____x_xxxxxx__x_xx_x__x.__x____xxxx_xx_xxx__x = false;
			var frame = new FrameBox(editor) {BorderWidth = 1, BorderColor = GuiColors.__xxx_____x_xx___x____xx };

			row.PackStart(frame);
			content.PackStart(row);

			row = new HBox();
			label = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", "¢ô\u00ADOÖÜ\u0092"), 0, false) + Decode("ó", "dEÛDí[")) { WidthRequest = 80 };
			row.PackStart(label);

			entry = new __x_xxx__x__x_x__xxxxx_x() { WidthRequest = 400 };
			row.PackStart(entry);
			content.PackStart(row);

			confirmCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("XJK]WXh\u0008:8\u0010\u0010\0\u0003PÆãýüÈÚÂ×É\u00AD¤¼", "A'\u0010£\u000BÓ=÷"), 0, false)) { MarginLeft = 80 };
			confirmCheckBox.State = CheckBoxState.Off;
			// Both the toggle and the entry change call the same check, so the state is right
			// whichever input changes last.
			confirmCheckBox.Toggled += new EventHandler((sender, e) => {
				UpdateOkButton();
			});
			entry.Changed += new EventHandler((sender, e) => {
				UpdateOkButton();
			});

			content.PackStart(confirmCheckBox);

			Content = content;
			Width = dialogWidth;
			// Focus is moved to the editor from OnShown, once the window is shown.
			Shown += OnShown;
		}
		
		private void OnShown(object sender, EventArgs args) {
			editor.SetFocus();
		}
		private void UpdateOkButton() {
			// For example, entry text "a" with the box On gives true. An empty entry gives false
			// whatever the box state.
			__x_xx_xx_xx_xxx__xx__xx.Sensitive = entry.Text.Length > 0 && confirmCheckBox.State == CheckBoxState.On;
		}
		private void OnOk() {
			// Copies the gated control's label into an inherited field before closing.
			_xx_x_xxxx___xx___xxxx__ = __x_xx_xx_xx_xxx__xx__xx.Label;
			Close();
		}
		/// <summary>
		/// Field initializers run before the constructor body, so BuildUi already sees 540 here.
		/// </summary>
		private int dialogWidth = 540;
		public FileTextDialog(string filePath): base(
			)
		{
			this.filePath = filePath;
			BuildUi();
		}
		public string EditorText { get => editor.___xx_____xxxxxxx_xx_xx;}
		public string EntryText { get => entry.Text;}
		
		private string filePath;
		private __x_xxx__x__x_x__xxxxx_x entry;
		
		private _____x_xxx____x_xx___x confirmCheckBox;

		private WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ editor;
		/// <summary>
		/// Sums the first four key chars into a seed and XORs each text char with (seed + i*7) %
		/// 255, since % binds tighter than ^. For example, with seed 300 the char at i = 2 is XORed
		/// with (300+14)%255 = 59.
		/// </summary>
		private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
	}
}
