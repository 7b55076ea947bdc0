/*
 * Shows an options dialog whose controls start from public static fields and whose OK callback
 * writes the control states back, so settings carry over from one instance to the next. InitGui
 * lays out a vertical box of bold headers, a mode combo box, a count combo box and indented check
 * boxes. Every text passes first through Decrypt and then through an external static method with
 * arguments 0 and false. A toggle handler keeps one check box cleared and disabled while another
 * is checked.
 */
using WelreLio;
using Xwt;
using Xwt.Drawing;
namespace WelreLio._x_x_x_________xx_____x
{
    public class _xxxxx__x___xx_x_xx__x_ : _x__xxx___xxx_xx__x_x_
    {
        #region Fields & Properties (static)
        /// <summary>
        /// These static defaults are read only when InitGui builds the controls and are overwritten
        /// only by the OK callback, so a dialog closed another way leaves them unchanged.
        /// </summary>
        public static bool __x__xx___xxxxx_x_x = true;
        public static bool __xx__xxx_x__xxxx__x__xx = false;
        public static bool _xxxx_xx_______xx____x = false;
        public static bool _x__xxxxx_____x__xxxxxx = true;
        public static bool _xxxxx_x_____xx_xx_xxx = false;
        public static bool _xx__xxxx__xx_x_xxx_x = false;
        public static bool __xxxxxx______x__x__xxx = false;
        /// <summary>
        /// One-based count shown in the count combo box; it must stay between 1 and 20, because the
        /// combo box index is this value minus one.
        /// </summary>
        public static int _x___x_x__x____xx_xx___x = 1;
        public static bool ___xxx_____xx__xxx__xx = true;
        #endregion

        #region Fields (instance)
        /// <summary>
        /// Kept as a field because its Toggled handler and UpdateDependentCheckBox read it after
        /// InitGui returns.
        /// </summary>
        private CheckBox _exclusiveCheckBox;
        /// <summary>
        /// Kept as a field because UpdateDependentCheckBox clears and disables it while
        /// _exclusiveCheckBox is on.
        /// </summary>
        private CheckBox _dependentCheckBox;
        #endregion

        #region Constructor
        public _xxxxx__x___xx_x_xx__x_(WelreLio.__x__x_xx____x______x_x_._xxx_x_xx_xxxx_x_xxxxxx context)
        {
            InitGui(); //init GUI
        }
        #endregion

        #region Methods (static)
        /// <summary>
        /// The key is the sum of the first four password characters, cut to a char, so the password
        /// needs at least four characters or the indexing throws. Because % binds tighter than ^,
        /// each character is XORed with (key + i * 7) % 255. For example, with key 300 the mask at
        /// i = 2 is (300 + 14) % 255 = 59. Masks stay within 0..254, so only the low eight bits of
        /// each character change. Applying the same password twice gives back the input.
        /// </summary>
        private static string Decrypt(string data, string password)
        {
            char key = (char)(password[0] + password[1] + password[2] + password[3]);
            char[] result = data.ToCharArray();
            for (int i = 0; i < result.Length; i++)
                result[i] = (char)(result[i] ^ (key + i * 7) % 255); //XOR cipher

            return new string(result);
        }
        #endregion

        #region Methods
        private void InitGui() //Init GUI
        {
            Title = WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decrypt("", ";\x0084\x001D\x0077\x00d3\x00a6\x00a3\x002a\x00d5\x002a"), 0, false);
            Width = 280;
            
            // All rows are packed top to bottom in this order, which is the order they appear on
            // screen.
            VBox mainBox = new VBox();
            this.Content = mainBox;
            // Passing true skips the 15-point top margin, so only this first header sits flush at
            // the top.
            mainBox.PackStart(CreateHeader(Decrypt("\x0082\x00bd\x00b3\x0083\x008e\x0080\x00a9\x0066\x0066\x0070\x006c\x007a\x0042\x0069\x005d\x005a\x002e\x0026\x0037\x0079\x000c\x0000\x0000\x0012\x000e\x00e4\x00ec\x00db\x00fe\x00f2\x00d1\x00cc\x00da\x00cd\x00b3", "\x0090\x00c0\x0045\x003b\x0066\x0076\x009c"), true));

            var modeComboBox = new __xxx___xx_x__x__xx_xx();
            modeComboBox.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decrypt("$\x001b\x00e9\x00e9\x00f0\x00ee\x00f3\x00cd\x00c3\x00d7\x00c9\x00a1\x00af\x0096\x00b0\x0081\x008b\x0081\x0092\x00d2\x0045\x006f\x0076\x004d\x004f\x0074\x004b\x0059\x0059\x0020\x003e\x0038\x0037\x0031", "\x00d7\x001b\x0052\x0032\x00dd\x00e3\x006a"), 0, false));
            modeComboBox.Items.Add(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decrypt("\x00c6\x00f9\x00cf\x00cf\x00d2\x00cc\x00ed\x00a3\x00a1\x00b5\x00af\x0087\x008d\x00b4\x009e\x009f\x006a\x0062\x0073\x0035\x0070\x004c\x005d\x0058\x0048\x0020\x000a\x0021\x0035\x000c\x003b\x000a\x001a\x0018\x00e7\x00ff\x00fb\x00f6\x00ce", "\x0052\x00e4\x0039\x0025\x00f5\x0049\x00fa\x0008\x003f"), 0, false));
            // Index 0 stands for true and index 1 for false; the OK callback maps them back the
            // same way.
            modeComboBox.SelectedIndex = ___xxx_____xx__xxx__xx ? 0 : 1;
            
            mainBox.PackStart(modeComboBox);

            var countRow = new HBox();
            countRow.PackStart(new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decrypt("", ""), 0, false)));
            
            var countComboBox = new __xxx___xx_x__x__xx_xx();
            // Adds the items "1" through "20"; the upper bound 21 is exclusive.
            for (int i = 1; i < 21; i++) countComboBox.Items.Add( i.ToString() );
            // Converts the one-based count to a zero-based index, for example count 1 selects
            // index 0.
            countComboBox.SelectedIndex = _x___x_x__x____xx_xx___x - 1;
            countRow.PackStart(countComboBox);

            countRow.PackStart(new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Decrypt("\x00a0\x009f\x006e\x006c\x0073\x0063\x004c\x0040\x0040\x0052\x004e\x0024\x002c\x000b\x003f\x003c\x0008\x0004\x0015\x0057\x00d5\x00f7\x00da\x00fa\x00cf\x00d6\x00cc\x00d7\x00d1\x00c7", "\x008d\x00fd\x00df\x00c8\x0098\x0049\x00b3"), 0, false)));
            mainBox.PackStart(countRow);


            mainBox.PackStart(CreateHeader(Decrypt("\x008e\x0081\x0087\x0097\x009a\x0075\x005a\x006a\x007a\x007c\x0050\x004e\x0056\x007d\x0029\x0026\x0022\x003a\x003b\x004d\x002e\x0018\x000a\x001a\x00e5\x00f9\x00fd\x00f4\x00cc", "\x009a\x0021\x0079\x00a8\x0068\x0021\x0024\x00af\x0034"), false));

            // Each check box starts checked or not according to its static field; the OK callback
            // writes each state back to the same field.
            CheckBox firstOptionCheckBox = CreateCheckBox(Decrypt("\x0034\x000b\x0019\x0019\x00e0\x00fe\x00c3\x00fd\x00f3\x00c7\x00d9\x00d1\x00df\x0086\x00a0\x00b1\x00bb\x00b1\x0082\x00c2\x00b0\x0092\x006b\x0065\x0074\x0043\x0076\x004a\x0059\x0054\x0052\x0035\x003b", "\x000E\x00F8\x00B1\x00AE\x002E\x004B\x00E5\x001D"), __x__xx___xxxxx_x_x);
            _exclusiveCheckBox = CreateCheckBox(Decrypt("\x00d8\x00f7\x00f5\x00c5\x00c4\x00da\x00e7\x00d9\x00af\x00ab\x00a5\x00bd\x00bb\x00a2\x0084\x0095\x0097\x006c\x006d\x003f\x0048\x007e\x0054\x0048\x005a\x004f\x0016\x0021\x003f\x0022\x0039\x000d\x0018\x0000", "\x008D\x000D\x0003\x00ED\x0050"), __xx__xxx_x__xxxx__x__xx);
            var thirdOptionCheckBox = CreateCheckBox(Decrypt("\x005b\x006a\x007a\x0078\x0047\x005f\x0060\x005c\x002c\x0026\x003a\x0030\x0038\x0027\x0003\x0010\x0014\x0010\x00e1\x00a3\x00de\x00ee\x00cf\x00d9\x00e4\x00df\x00d1\x00b0\x00ab\x00bb\x00ae\x0092", ""), _xxxx_xx_______xx____x);

            mainBox.PackStart(firstOptionCheckBox);
            mainBox.PackStart(_exclusiveCheckBox);
            mainBox.PackStart(thirdOptionCheckBox);

            // Created after the exclusive check box is packed, but it must exist before
            // UpdateDependentCheckBox first runs.
            _dependentCheckBox = CreateCheckBox(Decrypt("", "@\x00f0\x00dd\x003b\x00f9"), __xxxxxx______x__x__xxx);
            mainBox.PackStart(_dependentCheckBox);

            mainBox.PackStart(CreateHeader(Decrypt("\x000a\x0005\x000b\x000b\x0016\x0008\x00d1\x00ef\x00fd\x00f9\x00eb\x00c3\x00c9\x00f0\x00d2\x00a3\x00a5\x00bf\x00b0\x00f0\x00ac\x0082\x0090\x0096\x0077\x006d\x0075", ""), false));

            CheckBox fifthOptionCheckBox = CreateCheckBox(Decrypt("\x00df\x00f6\x00f6\x00c4\x00cb\x00db\x00e4\x00d8\x00a8\x00aa\x00a6\x00bc\x0084\x00a3\x0087\x0094\x0090\x006b\x006c\x003c\x0058\x0043\x0053\x0047\x0043\x0059\x0017\x0022\x003e\x002d\x0038\x000e\x0019", ""), _x__xxxxx_____x__xxxxxx);
            mainBox.PackStart(fifthOptionCheckBox);

            CheckBox sixthOptionCheckBox = CreateCheckBox(Decrypt("\x0022\x001D\x0013\x00e3\x00ee\x00e0\x00c9\x00c7\x00c5\x00d1\x00c3\x00db\x00a1\x0088\x00ba\x00bb\x008d\x0087\x0088\x00d8\x00a9\x007c\x007c\x0076\x0069", ""), _xx__xxxx__xx_x_xxx_x );
            mainBox.PackStart(sixthOptionCheckBox);

            CheckBox seventhOptionCheckBox = CreateCheckBox(Decrypt("\x0032\x000d\x0003\x0013\x001e\x00f0\x00d9\x00f7\x00f5\x00c1\x00d3\x00cb\x00d1\x00f8\x00aa\x00ab\x00bd\x00b7\x00b8\x00c8\x00b9\x0095\x009c\x0070", "\x001b\x0030\x007d\x0098\x00b9\x0047\x005b\x0067\x002a\x00c5\x00f4\x00f4"), _xxxxx_x_____xx_xx_xxx);
            mainBox.PackStart(seventhOptionCheckBox);

            // The callback copies every control's state into the static fields, converts the count
            // index back with +1 (index 4 gives 5), records the default button's label as the
            // result, then closes.
            _x____x_xx_xxxx_xxx_xx(() =>
            {
                ___xxx_____xx__xxx__xx = modeComboBox.SelectedIndex == 0;
                __x__xx___xxxxx_x_x = firstOptionCheckBox.State == CheckBoxState.On;
                __xx__xxx_x__xxxx__x__xx = _exclusiveCheckBox.State == CheckBoxState.On;
                _xxxx_xx_______xx____x = thirdOptionCheckBox.State == CheckBoxState.On;
                _x___x_x__x____xx_xx___x = countComboBox.SelectedIndex + 1;
                __xxxxxx______x__x__xxx = _dependentCheckBox.State == CheckBoxState.On;
                _x__xxxxx_____x__xxxxxx = fifthOptionCheckBox.State == CheckBoxState.On;
                _xx__xxxx__xx_x_xxx_x = sixthOptionCheckBox.State == CheckBoxState.On;
                _xxxxx_x_____xx_xx_xxx = seventhOptionCheckBox.State == CheckBoxState.On;
                _xxxxx_xxxxx_x_x___xxx__ = _xx_x___x__x_xx_____xxx_.Label; //OK-Pressed
                base.Close();
            });

            _xx_xxxx__x__xx_xx__xx_x();

            // Wired after both check boxes exist, so the handler never finds _dependentCheckBox
            // null.
            _exclusiveCheckBox.Toggled += delegate
            {
                UpdateDependentCheckBox();
            };
            // Run once now so a dialog that opens with the exclusive box checked also starts with
            // the dependent box cleared and disabled.
            UpdateDependentCheckBox();
        }
        
        /// <summary>
        /// When the exclusive box is on, the dependent box is forced off and disabled. Turning the
        /// exclusive box off only enables it again and leaves it off, so its earlier state is not
        /// restored.
        /// </summary>
        private void UpdateDependentCheckBox()
        {
            if (_exclusiveCheckBox.State == CheckBoxState.On)
            {
                _dependentCheckBox.State = CheckBoxState.Off;
                _dependentCheckBox.Sensitive = false;
            }
            else
            {
                _dependentCheckBox.Sensitive = true;
            }
        }

        /// <summary>
        /// Passes the text through the same external static method as the other labels, makes it
        /// bold, and adds a 15-point top margin unless isFirst is true.
        /// </summary>
        private Label CreateHeader(string text,
            bool isFirst = false)
        {
            Label label = new __xx_xx___xx_xx__xx___(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(text,
                0, false));
            if (!isFirst)
            {
                label.MarginTop = 15;
            }

            label.Font = label.Font.WithWeight(FontWeight.Bold);
            return label;
        }

        /// <summary>
        /// Passes the text through the same external static method, sets the initial state from
        /// isChecked, and indents the box by 20 so it sits under its header.
        /// </summary>
        private CheckBox CreateCheckBox(string text,
            bool isChecked)
        {
            return new __xx___xx_xx__xxxxxx(WelreLio._xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(
                text,
                0, false))
            {
                State = isChecked ? CheckBoxState.On : CheckBoxState.Off,
                MarginLeft = 20
            };
        }

        #endregion
    }
}
