/*
 * Builds a dialog that asks for a map name and a URL before saving the file at filePath, with the
 * file name shown in the title. The save button starts insensitive. UpdateSaveButton enables it
 * only while the URL entry has text and the confirm box is checked, and both the checkbox and the
 * URL entry call it when they change. OnSave records the save button's label in an inherited field
 * and closes; callers then read MapName and MapUrl, which come straight from the widgets.
 */
using System.IO;
using Ixlerio;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public class SaveToUrlDialog : ____x_______xxx_________
    {
        public string MapName {get{
                return nameEditor.____xx_xx_x_x__xxxx;
            }}

		public string MapUrl { get {
				return urlEntry.Text;
			} }
        private string filePath;
        private ____x_x__xxx____xx.___x_x___xx___xxx_xxxx nameEditor;
        private _xx___xxx_x__xxxx_xx urlEntry;
        private ___xxx__xxx__xxxxxx_x_ confirmCheckBox;

        /// <summary>
        /// The path is stored before BuildUi runs, because BuildUi takes the title's file name from
        /// it.
        /// </summary>
        public SaveToUrlDialog(string filePath)
        {
            this.filePath = filePath;
            BuildUi();
        }

        private int dialogWidth = 540;
        private void BuildUi()
        {


            // Only the final path component appears in the title.
            string fileName = Path.GetFileName(filePath);

            base.Title = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("\u0014>?\t\u0003\u0014TÄæìääÔß\u009Cí©³¢°", ")Çñm85áq"), new string[] { fileName });


            __xx_x_x_xxxx____xx_x_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("Save", "Þ\u000By\u0081þH\u0082³P«\"`"), 0, false), new System.Action(OnSave));
            // Starts disabled; only UpdateSaveButton turns it on.
            __xxxx___xxx__xxx_x_x_x_.Sensitive = false;
            // This button closes the dialog directly without going through OnSave.
            ___xx_xxxx_x_x__x_x__x(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("vN6=?9p&\r\u001D\u0019ää", "a¯æ<kS\u008C¿¥"), 0, false), delegate
            {
                base.Close();
            });



            VBox content = new VBox();



            Label label;
            HBox row = new HBox();
            label = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("Map Name", "èÙÈÛðN\u0083R"), 0, false) + Decode("\u0004", "¼ßØÈ\u0011")) { WidthRequest = 80 };
            row.PackStart(label);

            nameEditor = new ____x_x__xxx____xx.___x_x___xx___xxx_xxxx(Ixlerio._x_xxxx___x____x__xx_x__.____x_______xx_x_xxx_xx_._x__x___x_x_x__x___x_x_x__x_x__xx__x____xxx_xx__xx___xxx_xxxxx_, false, false, false) { WidthRequest = 400, HeightRequest = 200 };
            nameEditor.____xxx_xx__xx_x__xxxx._x_x_xxxx__x___xxx__(20, 20, 5, 200);

            nameEditor._xx__x___x___x__xxx__x__ = WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("Restart Required", "Ì\u0016ænö5r"), 0, false);
            nameEditor.____xxx_xx__xx_x__xxxx.__xx__x_x__x__xxx__x__xx = false;
            FrameBox f = new FrameBox(nameEditor);
            f.BorderWidth = 1;
            f.BorderColor = ___xxxxxxx_x_xxx____xx_.__x_xx_____x_x_x__x_;
            row.PackStart(f);



            content.PackStart(row);




            row = new HBox();
            label = new _x___xx__x_xx_____(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("URL", "\u008DþÚ||/=ýµYGy"), 0, false) + Decode("{", "")) { WidthRequest = 80 };
            row.PackStart(label);

            urlEntry = new _xx___xxx_x__xxxx_xx() { WidthRequest = 400 };
            row.PackStart(urlEntry);

            content.PackStart(row);



            confirmCheckBox = new ___xxx__xxx__xxxxxx_x_(WelreLio._xxx_____xx_x_x_xx__x._xxxxx__xxxxxxx_xx____xx.GetText(Decode("8êëý÷ø\u0088èÚØ°°\u00A0£ð¦\u0083\u009D\u009Ck{}vjLC]", "\nñø\u0087UO7èM"), 0, false)) { MarginLeft = 80 };

            confirmCheckBox.State = CheckBoxState.Off;

            // The checkbox and the URL entry both recompute the save button state, so the button
            // follows a change to either one.
            confirmCheckBox.Toggled += delegate (object sender, System.EventArgs e)
              {
                  UpdateSaveButton();
              };


            urlEntry.Changed += delegate (object sender, System.EventArgs e)
            {
                UpdateSaveButton();
            };

            content. PackStart(confirmCheckBox);

            this.Content = content;
            this.Width = dialogWidth;

            this.Shown += OnShown;
        }

        private void OnShown(object sender, System.EventArgs args)
        {
            nameEditor.SetFocus();
        }

        /// <summary>
        /// Same XOR routine as HomeServiceSitesDialog.Decode: each character is XORed with (sum of
        /// the key's first four characters + 7i) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] x = text.ToCharArray();
            for (int i = 0; i < x.Length; ++i)
                x[i] = (char)(x[i] ^ (seed + i * 7) % 255);
            return new string(x);
        }

        private void UpdateSaveButton()
        {
            // Needs at least one character of URL text and the box in the On state. Whitespace
            // counts as text, and the URL format is not checked.
            this.__xxxx___xxx__xxx_x_x_x_.Sensitive = urlEntry.Text.Length > 0 && confirmCheckBox.State == CheckBoxState.On;



        }

        /// <summary>
        /// Copies the save button's label into an inherited field before closing; the other
        /// button's path never reaches this.
        /// </summary>
        private void OnSave()
        {
            _xxxxx___x_xxx__xxx_xx_ = this.__xxxx___xxx__xxx_x_x_x_.Label;
            this.Close();
        }
    }
}
