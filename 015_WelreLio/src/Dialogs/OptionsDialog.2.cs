/*
 * Shows an options form whose controls start from the static fields at the bottom of the class.
 * Only the OK action copies the control states back into those fields, and because they are static
 * the values are shared across every instance for the process lifetime. `BuildContent` creates all
 * the controls first, then wires the Toggled handler, then calls `UpdateDependentCheckBox` once so
 * the dependent box matches the second box's starting state.
 */
using Xwt;

namespace WelreLio.Dialogs
{
    public class OptionsDialog : OkCancelDialog
    {
        /// <summary>
        /// These two are kept as fields, unlike the other controls, because
        /// `UpdateDependentCheckBox` reads them outside `BuildContent`.
        /// </summary>
        private CheckBox secondCheckBox;
        private CheckBox dependentCheckBox;

        public OptionsDialog(UI.MainWindow owner)
        {
            BuildContent();
        }

        private void BuildContent()
        {
            Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("³\u0082\u0082\u0090\u009FpYwuASKQx*+=78H9\u001D\u000Fîì", "\u008FËv\u000F.l"), 0, false);
            Width = 280;

            var layout = new VBox();
            Content = layout;

            layout.PackStart(CreateHeader(Unscramble("A|LBMAn&&0,:\u0002)\u001D\u001Aîæ÷¹ÌÀÀÒÎ¤¬\u009B¾²\u0091\u008C\u009A\u008Dr", "ýUÉôX\u0017¹\u009E"), true));

            var choiceComboBox = new ThemedComboBox();
            choiceComboBox.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble(")ääêõéöÎÞØ´¢ª\u0091µ\u0082\u0086\u009E\u009F.FjqHLyTTZ%9=4\u000C", "\u0098à¯Q`ØCD¼"), 0, false));
            choiceComboBox.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("Sbbp\u007FWxTT^2(0\u001F\u000B\u0008\u001C\u0018\u0019«ÈúèÄËÛßÒª", "ðMì´B\\«}a¥"), 0, false));
            // `FirstChoiceSelected` maps to item 0 when true and item 1 when false.
            choiceComboBox.SelectedIndex = FirstChoiceSelected ? 0 : 1;
            layout.PackStart(choiceComboBox);

            var countRow = new HBox();
            countRow.PackStart(new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\rj=\u0006°1ì"), 0, false)));

            var countComboBox = new ThemedComboBox();
            // The loop adds items "1" through "20", so item k holds the number k+1.
            for (int number = 1; number < 21; number++)
            {
                countComboBox.Items.Add(number.ToString());
            }
            // This relies on `Count` being 1 to 20. For example, `Count` 1 selects index 0 and
            // `Count` 20 selects index 19.
            countComboBox.SelectedIndex = Count - 1;
            countRow.PackStart(countComboBox);
            countRow.PackStart(new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("½\u0090\u0090ahfKEKOAY'\u000E893\t\nZ.òÝÿÄëÃÊÚÂ", "e·3\u009E1%åÙÎ\u008E"), 0, false)));

            layout.PackStart(countRow);

            layout.PackStart(CreateHeader(Unscramble("Sbbp\u007FWxTT^2(0\u001F\u000B\u0008\u001C\u0018\u0019«ÈúèÄËÛßÒª", "\u00A07\u0082¥°B")));

            var firstCheckBox = CreateCheckBox(Unscramble("\u0097®¾¼\u0083\u0093¼\u0090\u0090e\u007Fw}dNOYS$d\u001206\n\t \u0013íü÷ÿêÖ", ""), FirstOption);
            secondCheckBox = CreateCheckBox(Unscramble("\u0002=3\u0003\u000E\0)çåñãûÁèÚÛ\u00AD§¨ø\u008D\u0085\u0099\u0097\u0097u\\gyhCCFJ", ""), SecondOption);
            var thirdCheckBox = CreateCheckBox(Unscramble("à¶ÊÄÆÙððÛòðÔèàéáïÑþ´ÊÒàÈÕÜØëÑ&)*+ \u001E\u0016\u0002\u0002$:;#\t(fno\u0001=?@?D5", ""), ThirdOption);

            layout.PackStart(firstCheckBox);
            layout.PackStart(secondCheckBox);
            layout.PackStart(thirdCheckBox);

            dependentCheckBox = CreateCheckBox(Unscramble("§\u009EoorlMCAUO'-\u0014>?\t\u0003\u0014TÄðìúèÀÎæÑ¯²©½¨\u0090½\u0098\u008ChHz}yQzPJZ(9'", "º0HÁ\u0004\u000B](ejÂcá"), DependentOption);
            layout.PackStart(dependentCheckBox);

            layout.PackStart(CreateHeader(Unscramble("= == CheckBoxes  (Disableable)", "Í¿?x\u0001T¸")));

            var extraCheckBoxOne = CreateCheckBox(Unscramble("ÂýóÃÎÀé§¥±£»\u0081¨\u009A\u009Bnfw9_FXZL$\u001C'9(\u0003\u0003\u0006", "·:ñ\u00ADZÆk·P\u000E"), ExtraOptionOne);
            layout.PackStart(extraCheckBoxOne);

            var extraCheckBoxTwo = CreateCheckBox(Unscramble("ÑìüòýÑþÖÖ\u00A0¼ª²\u0099\u008D\u008A\u009E\u0096f&[omAX", "\u0086n\u0019tàõ"), ExtraOptionTwo);
            layout.PackStart(extraCheckBoxTwo);

            var extraCheckBoxThree = CreateCheckBox(Unscramble("ÒíãóþÐù×Õ¡³«±\u0098\u008A\u008B\u009D\u0097g)Zt{P", "\u008CÎi¼"), ExtraOptionThree);
            layout.PackStart(extraCheckBoxThree);

            // The OK action writes every control back into its static field and then closes the
            // dialog with the default button's label as `Result`.
            SetOkAction(() => {
                FirstChoiceSelected = choiceComboBox.SelectedIndex == 0;
                FirstOption = firstCheckBox.State == CheckBoxState.On;
                SecondOption = secondCheckBox.State == CheckBoxState.On;
                ThirdOption = thirdCheckBox.State == CheckBoxState.On;
                Count = countComboBox.SelectedIndex + 1;
                DependentOption = dependentCheckBox.State == CheckBoxState.On;
                ExtraOptionOne = extraCheckBoxOne.State == CheckBoxState.On;
                ExtraOptionTwo = extraCheckBoxTwo.State == CheckBoxState.On;
                ExtraOptionThree = extraCheckBoxThree.State == CheckBoxState.On;

                Result = DefaultButton.Label;
                Close();
            });
            InitializeButtons();
            // The handler is attached only after both checkboxes exist.
            secondCheckBox.Toggled += delegate {
                UpdateDependentCheckBox();
            };

            UpdateDependentCheckBox();
        }

        /// <summary>
        /// Switching the second box on forces the dependent box off and disables it. Switching the
        /// second box off re-enables the dependent box but leaves it unchecked.
        /// </summary>
        private void UpdateDependentCheckBox()
        {
            if (secondCheckBox.State == CheckBoxState.On)
            {
                dependentCheckBox.State = CheckBoxState.Off;
                dependentCheckBox.Sensitive = false;
            }
            else
            {
                dependentCheckBox.Sensitive = true;
            }
        }

        /// <summary>
        /// The header text is localized here, so callers pass the unlocalized text. Every header
        /// except the one passed `isFirst` gets a 15-unit top margin to separate sections.
        /// </summary>
        private Label CreateHeader(string text, bool isFirst = false)
        {
            var label = new ThemedLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
            if (!isFirst)
            {
                label.MarginTop = 15;
            }
            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return label;
        }

        /// <summary>
        /// The caption is localized here, and each checkbox is indented 20 units.
        /// </summary>
        private CheckBox CreateCheckBox(string text, bool isChecked)
        {
            return new ThemedCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false)) { State = isChecked ? CheckBoxState.On : CheckBoxState.Off, MarginLeft = 20 };
        }

        /// <summary>
        /// Returns `data` unchanged when `key` has fewer than four characters. Otherwise it derives
        /// one seed from the key and XORs each character with a mask that grows with its position.
        /// </summary>
        private static string Unscramble(string data, string key)
        {
            if (key.Length < 4) return data;
            // The sum of the first four key characters is cast to `char`, so it wraps modulo
            // 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because `%` binds tighter than `^`, the mask is `(seed + i*7) % 255`, which is
                // always 0 to 254. For example, with seed 300 and i = 3, the sum is 321, 321 % 255
                // is 66, and the character is XORed with 66.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// These static fields hold the defaults the form starts from and receive the values saved
        /// by the OK action.
        /// </summary>
        public static bool FirstOption = true;   // true if the first CheckBox is checked
        public static bool SecondOption = false;
        public static bool ThirdOption = false;
        public static bool ExtraOptionOne = true;
        public static bool ExtraOptionThree = false;
        public static bool ExtraOptionTwo = false; // true if the checkbox is checked
        public static bool DependentOption = false; // true if the checkbox is checked
        /// <summary>
        /// Expected to stay in the range 1 to 20 so it matches the count combo box.
        /// </summary>
        public static int Count = 1;
        public static bool FirstChoiceSelected = true;
    }
}
