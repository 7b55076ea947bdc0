/*
 * Builds a settings dialog whose controls start from static fields, so chosen values outlive each
 * dialog instance. BuildContent creates the controls: a two-item combo box, a column-count combo,
 * three axis check boxes, a dependent default-axes check box and three more check boxes. It
 * registers a delegate that copies every control state back into the static fields, stores the
 * primary button's label as the result and closes. A toggle handler on the Y-axis box keeps the
 * default-axes box consistent. Every label passes through Localization.GetText after Decode.
 */
using System;
using WelreLio.___xx_x_x_x_x__xx____x__;


namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
    {
    public class __xxxx____x____xxx______: _x___x__xxxxxxxxx__x_
        {
        /// <summary>
        /// Static settings read when the controls are built and overwritten only by the delegate
        /// registered in BuildContent; the initializers are the values a first dialog shows.
        /// </summary>
        public static bool _xxx__x_x__xx_xx_x_xx__ = true;
        public static bool ___xxxx_x_xx____x__ = false;
        public static bool __xxxx____x___xxx_x_x___ = false;
        public static bool _x___xx_x_x_xxx_x___x_ = true;
        public static bool __xxx__x_x_x__xx_x_xx_x = false;
        public static bool __xxxxx__xxxxxxxx_xxx___ = false;
        public static bool ___xx_xx_x__xxxx__x_xx = false;
        /// <summary>
        /// Column count kept in 1..20; the combo index is this value minus one.
        /// </summary>
        public static int __xxxx_xxx_x__x_x_xxx_ = 1;
        public static bool _xx____xx_x_______xxxxx  = true;

        private Xwt.CheckBox axisYCheckBox;
        private Xwt.CheckBox defaultAxesCheckBox;

        /// <summary>
        /// The parameter is not read here; all building happens in BuildContent after the base
        /// constructor.
        /// </summary>
        public __xxxx____x____xxx______(_x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx  __x_xx_xx_____x___x_x__x): base()
            {
            BuildContent ();
            }

        private void BuildContent()
            {
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("",""), 0, false);
            Width = 280;

            Xwt.VBox mainBox = new Xwt.VBox (); 
            Content = mainBox;

            mainBox.PackStart (CreateHeader(Decode(">\u0011\u0017çêäÅûÉÍÇß¥\u008C¦·±\u008B\u008CÜ«ddnbx@\u007FZV5 &!/","xFëÂ"),true));

            Xwt.ComboBox languageComboBox = new _x__x__x__xxxx____x_____()
                {
                };
            languageComboBox.Items.Add (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("é¤¤ªµ©¶\u008E\u009E\u0098umkRtEG]^n\u0006*1\u0008\u000C9\u0014\u0014\u001AåùýôÌ","\u0098é9þ8ø\u0088§"), 0, false));
            languageComboBox.Items.Add (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("5\u0008\u0018\u001EáýÂòòÄØÖÞ\u0085¡®º²\u0083Å\u00A0\u009Clgys[VD_j%++6(\n\u0005\u001F","\u0089²Ài+BÑ\u0081:"), 0, false));
            // True selects the first entry, false the second; the delegate maps index 0 back to
            // true.
            languageComboBox.SelectedIndex = _xx____xx_x_______xxxxx  ? 0 : 1;
            mainBox.PackStart (languageComboBox);

            Xwt.HBox columnsBox = new Xwt.HBox ();
            columnsBox.PackStart (new _xxxx_x___xx_xxxxx___xxx (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("5\u0008\u0018\u001EáýÂòòÄØÖÞ\u0085¡®º²\u0083Å§\u0089Ug_dxBBJ",""), 0, false)));
            Xwt.ComboBox columnsComboBox = new _x__x__x__xxxx____x_____();
            // Adds the strings "1" to "20", so index n holds n+1.
            for (int count = 1; count < 21; count++)
                columnsComboBox.Items.Add (count.ToString());
            // Maps the stored count to its index, for example 5 becomes index 4; a value outside
            // 1..20 gives an index with no entry.
            columnsComboBox.SelectedIndex = __xxxx_xxx_x__x_x_xxx_ - 1;
            columnsBox.PackStart (columnsComboBox);
            columnsBox.PackStart (new _xxxx_x___xx_xxxxx___xxx (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("0\u000F\u001D\u001D\u001Còßñ÷ÃÝÕÓú¬\u00AD¿µ\u0086Æº\u0086©j_f|GAW",""), 0, false)));
            mainBox.PackStart (columnsBox);

            mainBox.PackStart (CreateHeader(Decode("","")));
            Xwt.CheckBox axisXCheckBox = CreateCheckBox(Decode("¹\u0094\u0094edzGyOKE][\u0002$57\r\u000E^4\u0016ìà÷ÎÉÇÚÑÕ°¸","z§Õò"),_xxx__x_x__xx_xx_x_xx__);
            axisYCheckBox = CreateCheckBox(Decode("G~NLSCl  2.\u0004\u000C+\u001F\u001Cèäõ·ðÆÜÐÒ·\u009E¹·ª\u0081\u0085\u0080\u0088","1B]C\u0085Ê\u0012"),___xxxx_x_xx____x__);
            Xwt.CheckBox axisZCheckBox = CreateCheckBox(Decode("º\u0095\u009B\u009BeyF~NHDRZ\u0001%26\u000E\u000FA<\u0008éûÆñÏÒÉÝÈ°","©D$×\u0092~7Kzþ\u009Bâó\u001F"),__xxxx____x___xxx_x_x___);
            mainBox.PackStart (axisXCheckBox);
            mainBox.PackStart (axisYCheckBox);
            mainBox.PackStart (axisZCheckBox);


            // Kept in a field, unlike most boxes, because UpdateDefaultAxesCheckBox must reach it
            // after construction.
            defaultAxesCheckBox = CreateCheckBox(Decode("","3¢J¡\u001A\u001B&*B+\u008A"),___xx_xx_x__xxxx__x_xx);
            mainBox.PackStart (defaultAxesCheckBox);

            mainBox.PackStart (CreateHeader(Decode("","\u008E\u0008ù\u001B")));
            Xwt.CheckBox showImagesCheckBox = CreateCheckBox(Decode("ÄûÉÉÐÎ\u0093\u00AD£·©\u0081\u008F¶\u0090`d`q3eHFP6\"\u001A=3\u0016\r\u0019\u000C","LÐ§Ò\u009B\u009D"),_x___xx_x_x_xxx_x___x_);
            mainBox.PackStart (showImagesCheckBox);

            Xwt.CheckBox jsonImagesCheckBox = CreateCheckBox(Decode("","°\u0081>ch \r¬v"),__xxxxx__xxxxxxxx_xxx___);
            mainBox.PackStart (jsonImagesCheckBox);

            Xwt.CheckBox showDescriptionsCheckBox = CreateCheckBox(Decode("","'¼\u0012{eÅ¼"),__xxx__x_x_x__xx_x_xx_x);
            mainBox.PackStart (showDescriptionsCheckBox);

            // Every control state is copied into its static field, so the settings outlive this
            // instance.
            _x___xxx_xxxxxxxxx_x_xx_ (delegate
                {
                    _xx____xx_x_______xxxxx  = languageComboBox.SelectedIndex==0;
                    _xxx__x_x__xx_xx_x_xx__ = axisXCheckBox.State==Xwt.CheckBoxState.On;
                    ___xxxx_x_xx____x__ = axisYCheckBox.State==Xwt.CheckBoxState.On;
                    __xxxx____x___xxx_x_x___ = axisZCheckBox.State==Xwt.CheckBoxState.On;
                    // Reverses the mapping at construction: index 4 stores 5.
                    __xxxx_xxx_x__x_x_xxx_ = columnsComboBox.SelectedIndex+1;
                    ___xx_xx_x__xxxx__x_xx = defaultAxesCheckBox.State==Xwt.CheckBoxState.On;
                    _x___xx_x_x_xxx_x___x_ = showImagesCheckBox.State==Xwt.CheckBoxState.On;
                    __xxxxx__xxxxxxxx_xxx___ = jsonImagesCheckBox.State==Xwt.CheckBoxState.On;
                    __xxx__x_x_x__xx_x_xx_x = showDescriptionsCheckBox.State==Xwt.CheckBoxState.On;
                    this.result = this.primaryButton.Label;
                    Close ();
                });

            _xx_x__x_x_______xx_x_xx ();

            // Reapplies the Y-axis rule on each toggle.
            axisYCheckBox.Toggled += delegate
                {
                    UpdateDefaultAxesCheckBox ();
                };
            // Runs once so the initial state obeys the rule too; a stored Y-axis setting of true
            // shows the default-axes box off even if its own field was true.
            UpdateDefaultAxesCheckBox ();
            }

        /// <summary>
        /// With the Y axis checked, default axes is forced off and disabled; unchecking Y only
        /// re-enables it and leaves it unchecked.
        /// </summary>
        void UpdateDefaultAxesCheckBox()
            {
            if(axisYCheckBox.State==Xwt.CheckBoxState.On)
                {
                defaultAxesCheckBox.State=Xwt.CheckBoxState.Off;
                defaultAxesCheckBox.Sensitive=false;
            }
            else {
                defaultAxesCheckBox.Sensitive=true;
            }
            }


        /// <summary>
        /// Localizes the text, adds a 15-point top gap unless it is the first header, and makes it
        /// bold.
        /// </summary>
        private Xwt.Label CreateHeader(string text,bool isFirst = false)
            {
            Xwt.Label label = new _xxxx_x___xx_xxxxx___xxx (global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
            if(!isFirst)
                label.MarginTop = 15;
            label.Font = label.Font.WithWeight (Xwt.Drawing.FontWeight.Bold);
            return label;
            }
        /// <summary>
        /// Localized check box, indented 20 points, checked when isChecked is true.
        /// </summary>
        private Xwt.CheckBox CreateCheckBox(string text,bool isChecked)
            {
            return new __x___x___xx______xxxx_x(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false))
            {
                State = isChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off,
                MarginLeft = 20,
            };
            }

        /// <summary>
        /// XOR transform whose seed is the char sum of the key's first four characters. Because XOR
        /// undoes itself, the same call both encodes and decodes.
        /// </summary>
        static string Decode(string text,string key)
            {
            char seed = (char)(key[0]+key[1]+key[2]+key[3]);
            char[] chars = text.ToCharArray();
            for(int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i]^((int)seed+i*7)%255);
            return new string (chars);
        }
    }
}
