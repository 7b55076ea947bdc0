/*
 * Shows a form of option check boxes and two combo boxes whose starting states come from public
 * static fields, so the chosen values carry over to later dialog instances. InitializeComponents
 * reads each field into a widget. It then registers a callback that copies every widget's state
 * back into its field, stores the button label as the result and closes. The exclusive check box
 * controls the dependent one through UpdateDependentCheckBox. Unscramble turns each scrambled
 * string literal into text before it is passed to GetText.
 */
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio._xxxxx_____xx_xx__x_xxxx;

using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public class OptionsDialog : _x__xx__xx______x_xx_xxx
    {
        /// <summary>
        /// These defaults apply until the save callback registered in InitializeComponents
        /// overwrites them.
        /// </summary>
        public static bool FirstOption = true;
        public static bool ExclusiveOption = false;
        public static bool ThirdOption = false;
        public static bool FifthOption = true;
        public static bool SeventhOption = false;
        public static bool SixthOption = false;
        public static bool DependentOption = false;
        /// <summary>
        /// PerLineCount must stay between 1 and 20, because the dialog selects combo box index
        /// PerLineCount - 1.
        /// </summary>
        public static int PerLineCount = 1;
        public static bool UseFirstFormat = true;

        private CheckBox exclusiveCheckBox;
        private CheckBox dependentCheckBox;

        public OptionsDialog(__x_xxx____xx_x_x__x_xxx context)
        {
            InitializeComponents();
        }

        private void InitializeComponents()
        {
            Title = _x_x_xx___xxx_x_x_x___.GetText(Unscramble("ðÏÝÝÜ²\u009F±·\u0083\u009D\u0095\u0093ºolxtE\u0007d^J))", ""), 0, false);
            Width = 280;

            // Widgets appear top to bottom in the order of the PackStart calls below.
            VBox mainBox = new VBox();
            Content = mainBox;

            mainBox.PackStart(CreateHeaderLabel(Unscramble("ÑìüòýÑþÖÖ\u00A0¼ª²\u0099\u008D\u008A\u009E\u0096f&]sqE_W]\u0014/! ;\u000B\u001E\u0002", ""), true));
            ComboBox timeFormatComboBox = new _xxxxxx__x__x__xxxxxxx__();
            timeFormatComboBox.Items.Add(_x_x_xx___xxx_x_x_x___.GetText(Unscramble("\u009Aµ»»\u0086\u0098¡\u009FnhdrzaERV./a\u00179\0?\u001D*åëëöèÊÅß", ""), 0, false));
            timeFormatComboBox.Items.Add(_x_x_xx___xxx_x_x_x___.GetText(Unscramble("", "&(Ãáã\u00A0Gh="), 0, false));
            // Index 0 stands for UseFirstFormat true and index 1 for false; the save callback maps
            // it back the same way.
            timeFormatComboBox.SelectedIndex = UseFirstFormat ? 0 : 1;
            mainBox.PackStart(timeFormatComboBox);

            // This row holds a label, the per-line combo box and a second label, packed left to
            // right.
            HBox hexAsmHBox = new HBox();
            hexAsmHBox.PackStart(new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(Unscramble("", ""), 0, false)));

            ComboBox perLineComboBox = new _xxxxxx__x__x__xxxxxxx__();
            // The items are the strings 1 through 20, so item index + 1 is the count: PerLineCount
            // 5 selects index 4, which shows 5.
            for (int line = 1; line < 21; ++line)
            {
                perLineComboBox.Items.Add(line.ToString());
            }
            perLineComboBox.SelectedIndex = PerLineCount - 1;
            hexAsmHBox.PackStart(perLineComboBox);

            hexAsmHBox.PackStart(new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(Unscramble("\u0099´´º\u0085\u0099¦\u009Eoke}{bDUW-.~\u0002.1\u0003 \u000Fçîæî", "ÛóÔ&(üÇ¬¹äð"), 0, false)));
            mainBox.PackStart(hexAsmHBox);

            mainBox.PackStart(CreateHeaderLabel(Unscramble("B}sCN@i'%1#;\u0001(\u001A\u001Bíçè¸ÙÍÙ×Ú´®¡»", ""), false));
            CheckBox firstCheckBox = CreateCheckBox(Unscramble("JEKKVH\u0011/=9+\u0003\t0\u0012ãåÿð°æÄÚÖ¥\u009C§¹¨\u0083\u0083\u0086\u008A", ""), FirstOption);

            exclusiveCheckBox = CreateCheckBox(Unscramble("\u00A0\u009FnlscL@@RN$,\u000B?<\u0008\u0004\u0015WÐæüðò×þÙ×Ê¡¥\u00A0¨", "\u009F¾ì¨s(t\u0094Ò&Ôè"), ExclusiveOption);

            CheckBox thirdCheckBox = CreateCheckBox(Unscramble("\u0084»\u0089\u0089\u0090\u008EPl|vj@HwS $ 1s.\u001E\u001F\tÔïáàûËÞÂ", "mÝø\u0093wÑnÌr\""), ThirdOption);

            mainBox.PackStart(firstCheckBox);
            mainBox.PackStart(exclusiveCheckBox);
            mainBox.PackStart(thirdCheckBox);

            dependentCheckBox = CreateCheckBox(Unscramble("[jzxG_`\\,&:08'\u0003\u0010\u0014\u0010á£ÑãÁÅÅÓÛ\u0091¤¼¯\u0086\u0080\u009B\u0085ªlx{UU@JDm%977\u0014\u0014", "ó\u0086§åâÒ6\u00AD"), DependentOption);
            mainBox.PackStart(dependentCheckBox);

            mainBox.PackStart(CreateHeaderLabel(Unscramble("ExHNQM\u0012\"\"4(\u0006\u000E5\u0011\u001EêâóµëÇÓÛË¡©", ">çD«ß¹\u000C+yÓ\u0095ê"), false));

            CheckBox fifthCheckBox = CreateCheckBox(Unscramble("(çåõôê÷ÉßÛµ\u00AD«\u0092´\u0085\u0087\u009D\u009E/IlbtRNfQ/2)=(", ""), FifthOption);
            mainBox.PackStart(fifthCheckBox);
            CheckBox verifyCheckBox = CreateCheckBox(Unscramble("", "\\Õê«P®\u001Aa"), SixthOption);
            mainBox.PackStart(verifyCheckBox);
            CheckBox buildTrainListCheckBox = CreateCheckBox(Unscramble("", "Ç\u009Dê\u0012àÄµe"), SeventhOption);

            mainBox.PackStart(buildTrainListCheckBox);

            // The callback reads the widgets rather than the fields, so this dialog writes nothing
            // back to the static fields until it runs; for example, selected per-line index 4 is
            // stored as 5.
            _x_x__x_xxxxx__xx_(() =>
            {
                UseFirstFormat = timeFormatComboBox.SelectedIndex == 0;
                FirstOption = firstCheckBox.State == CheckBoxState.On;
                ExclusiveOption = exclusiveCheckBox.State == CheckBoxState.On;
                ThirdOption = thirdCheckBox.State == CheckBoxState.On;
                PerLineCount = perLineComboBox.SelectedIndex + 1;
                DependentOption = dependentCheckBox.State == CheckBoxState.On;
                FifthOption = fifthCheckBox.State == CheckBoxState.On;
                SixthOption = verifyCheckBox.State == CheckBoxState.On;
                SeventhOption = buildTrainListCheckBox.State == CheckBoxState.On;
                __xxxxxxx_____xx_xx__ = _x_______xx__x_x__x_xxxx.Label;
                Close();
            });
            __xxxxxx_xx____xx___x___();
            exclusiveCheckBox.Toggled += (sender, e) =>
            {
                UpdateDependentCheckBox();
            };
            // This runs once at build time so that a saved ExclusiveOption of true disables the
            // dependent box from the start, which also clears it even if DependentOption was true.
            UpdateDependentCheckBox();
        }

        private void UpdateDependentCheckBox()
        {
            // Turning the exclusive box on forces the dependent box off and disables it. Turning
            // it off only re-enables the dependent box, leaving it unchecked rather than restoring
            // its earlier state.
            if (exclusiveCheckBox.State == CheckBoxState.On) {
                dependentCheckBox.State = CheckBoxState.Off;
                dependentCheckBox.Sensitive = false;
            } else {
                dependentCheckBox.Sensitive = true;
            }
        }

        private Label CreateHeaderLabel(string text, bool firstLabel = false)
        {
            Label label = new ___x__xx___xx__x_xx__x__(_x_x_xx___xxx_x_x_x___.GetText(text, 0, false));
            // Every header except the first gets 15 units of space above it.
            if (!firstLabel) label.MarginTop = 15;
            label.Font = label.Font.WithWeight(FontWeight.Bold);
            return label;
        }

        private CheckBox CreateCheckBox(string text, bool isChecked)
        {
            // The 20-unit left margin indents each check box under its header.
            return new _xx__xx__xxx_xxx__xx_x(_x_x_xx___xxx_x_x_x___.GetText(text, 0, false))
            {
                State = isChecked ? CheckBoxState.On : CheckBoxState.Off,
                MarginLeft = 20
            };
        }

        private static string Unscramble(string txt, string key)
        {
            // Only the first four key characters count, and their sum is cast to char, so it wraps
            // modulo 65536.
            char keySum = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = txt.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (keySum + 7i) mod 255; for
                // example, keySum 300 at i = 2 gives (300 + 14) % 255 = 59. Because XOR is its own
                // inverse, running the result through again with the same key restores the input.
                chars[i] = (char)(chars[i] ^ (keySum + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
