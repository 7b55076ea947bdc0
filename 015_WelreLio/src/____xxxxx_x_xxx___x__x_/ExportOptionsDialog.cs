/*
 * Shows a form of export settings: a mode combo box, a level combo box for 1 to 20, and indented
 * check boxes under bold section headers. Every control starts from a public static field, so the
 * form reopens with the last saved values for as long as the process runs. Those fields change
 * only when the callback passed to ______xxx_x__xxxx__x_xx runs; it copies each control back,
 * records a label and closes. The second check box clears and disables the dependent one. Each
 * label text goes through Decode and then GetText.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio;
using WelreLio.ViewModels.Commands;
using WelreLio.Utils;
using WelreLio._WelreLio;
using WelreLio._WelreLio._____x_____x_____x___x_____._Utilities._x__xxxxx__x__x_x_xx_;
using WelreLio____Printing____;


namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class ExportOptionsDialog : _xx__x_x_x__xx__xx_xx__x
    {

        private CheckBox controllingCheckBox;
        private  CheckBox dependentCheckBox;

        public ExportOptionsDialog(_______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x context)
        {
            // The layout is built here, so each new instance reads the static fields as they are
            // at that moment.
            BuildLayout();
        }

        private void BuildLayout ()
        {
            Title               = __xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("±\u008C\u009C\u0092\u009Dr_qwC]USz,-?5\u0006F;\u001F\tèî", ""), 0, false);
            Width               = 280;
            var layout        = new VBox ();
            Content             = layout;

            layout.PackStart(CreateHeader(Decode("", "-?\u001D=î\u0086°\u00A0iCñï$9"), true));

            var modeComboBox  = new _xx__x_x_xxxxx_xxx__();
            modeComboBox.Items.Add(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("¨fft{ktHXZ6,4\u00137\u0004\0\u001C\u001D¯ÉëòÉËø×Õ¥¤º¼³\u008D", ""), 0, false));
            modeComboBox.Items.Add(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode(";\n\u001A\u0018çÿÀüÌÆÚÐØ\u0087£°´°\u0081Ã¦\u009Eneg}YTBYh'%54*\u000C\u0003\u001D", ""), 0, false));
            // Index 0 stands for UseFirstMode being true, and the callback below maps the choice
            // back the same way.
            modeComboBox.SelectedIndex       = UseFirstMode ? 0 : 1;
            layout.PackStart(modeComboBox);

            var levelRow =   new HBox();
            levelRow.PackStart(new __xx____x_x_xxx____x_xxx(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("1\u000F\u0002Ø«©¨ÄîáÆªäòïô×í§\u008B\u009F\u0085\u0090\u0089\u0091", ""), 0, false)));
            var levelComboBox =   new _xx__x_x_xxxxx_xxx__();
            // Item text "1" through "20" sits at indexes 0 through 19. A LevelCount of 3 therefore
            // selects index 2, and the callback turns index 2 back into 3.
            for (int i = 1; i <21; i++){
                levelComboBox.Items.Add(i.ToString());
            }
            levelComboBox.SelectedIndex   = LevelCount - 1;
            levelRow.PackStart(levelComboBox);
            levelRow.PackStart(new __xx____x_x_xxx____x_xxx(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(Decode("\u0088ÒÇöÍÂÈÔõ", ""), 0, false)));
            layout.PackStart(levelRow);

            layout.PackStart(CreateHeader(Decode("5\u0008\u0018\u001EáýÂòòÄØÖÞ\u0085¡®º²\u0083Å¶\u0090smlbtKE", "ø0ïM\u0083\u0013\u00ADÎ\t1{wU"), false));
            var optionOneCheckBox  = CreateCheckBox(Decode("XwuEDZgY/+%=;\"\u0004\u0015\u0017íî¾ÔöÌÀ×î©§º±µ\u0090\u0098", "i¦\u0081y9ç\u0012"), OptionOne);
            controllingCheckBox           = CreateCheckBox(Decode("Ø÷õÅÄÚçÙ¯«¥½»¢\u0084\u0095\u0097lm?H~THZO\u0016!?\"9\r\u0018\0", ""), OptionTwo);
            var optionThreeCheckBox     = CreateCheckBox(Decode("®``vyUzJZ\\0.6\u001D\t\u0006\u0002\u001A\u001B\u00ADÀäõïòÅÛÎ¥¡¤¤", "}MoÃµ\u001DópÑð\u009F"), OptionThree);
            layout.PackStart(optionOneCheckBox);
            layout.PackStart(controllingCheckBox);
            layout.PackStart(optionThreeCheckBox);

            dependentCheckBox                = CreateCheckBox(Decode("l¯Í¸còá\u007Fãá\u0094\u0087\u0085\u00A2³\u0095|{\u008F\u0091VF}53vuÍå,,$ \b$", "`\u009CÕýÔ[¸0"), OptionFour);
            layout.PackStart(dependentCheckBox);
            layout.PackStart(CreateHeader(Decode("Pp127ja¤±ÀÙë¸¶÷óÕ¶PùÓ", "-¿\u0087>PI"), false));

            var optionFiveCheckBox
                                    = CreateCheckBox(Decode("YttzEYf^.($2:!\u0005\u0012\u0016îï¡×þÐÂÄÜ\u0094¯¡\u00A0»\u008B\u009E", "V\u0007o=vÒêÏ²Ë"), OptionFive);
            layout.PackStart(optionFiveCheckBox);

            var optionSixCheckBox    = CreateCheckBox(Decode("\u00ADcaqxV{U[_1)7\u001E\u0008\t\u0003\u0019\u001AªßëéÅÔ", ""), OptionSix);
            layout.PackStart(optionSixCheckBox);

            var optionSevenCheckBox  = CreateCheckBox(Decode("èÙÉÇÊªîáÜ\u00B5²¸£¿¯³¾¯\u0087", "q\u0012Èý\u008A~"), OptionSeven);
            layout.PackStart(optionSevenCheckBox);

            // Only this callback writes the static fields; until it runs, changes in the form are
            // not kept.
            ______xxx_x__xxxx__x_xx   (        () =>
                                        {
                                            UseFirstMode                                = modeComboBox.SelectedIndex == 0;
                                            OptionOne             = optionOneCheckBox.State == CheckBoxState.On;
                                            OptionTwo                = controllingCheckBox.State == CheckBoxState.On;
                                            OptionThree          = optionThreeCheckBox.State == CheckBoxState.On;
                                            LevelCount                  = levelComboBox.SelectedIndex+1;
                                            // UpdateDependentCheckBox has already forced this box
                                            // off while the second box is on, so OptionFour is
                                            // saved as false in that case.
                                            OptionFour         = dependentCheckBox.State == CheckBoxState.On;
                                            OptionFive      = optionFiveCheckBox.State == CheckBoxState.On;
                                            OptionSix    = optionSixCheckBox.State == CheckBoxState.On;
                                            OptionSeven  = optionSevenCheckBox.State == CheckBoxState.On;
                                            _xxx_x_xx_x__xx_xxxxxx_x = __xxxxx__x_x__x_x_____x.Label;
                                            Close();
                                        }

                                      );

            _x__x_x__xx__xxx___x___x();
            // The call right after the handler applies the rule to the starting state. With
            // OptionTwo true and OptionFour true, the dependent box still opens off and greyed
            // out.
            controllingCheckBox.Toggled += (sender, e) => {
                UpdateDependentCheckBox();
            };
            UpdateDependentCheckBox();
        }

        /// <summary>
        /// These statics are shared by every instance and keep their values between dialogs; the
        /// initializers are the defaults for first use.
        /// </summary>
        public static bool OptionOne = true;
        public static bool OptionTwo = false;
        public static bool OptionThree = false;
        public static bool OptionFive = true;
        public static bool OptionSeven = false;
        public static bool OptionSix = false;
        public static int LevelCount = 1;
        public static bool UseFirstMode = true;
        public static bool OptionFour = false;
        /// <summary>
        /// The seed is the sum of the first four key characters, truncated to a char. Each text
        /// character is XORed with (seed + 7·i) % 255. For example, with a seed of 100 the
        /// character at index 2 is XORed with 114. XOR with the same sequence reverses itself.
        /// </summary>
        private static string Decode(string text, string key) {
            
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);   char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);   return new string(chars);
        }

        /// <summary>
        /// Turning the controlling box off only re-enables the dependent box; it stays off and does
        /// not return to its earlier state.
        /// </summary>
        private void UpdateDependentCheckBox()
        {
            if (controllingCheckBox.State == CheckBoxState.On)
            {
                dependentCheckBox.State              = CheckBoxState.Off;
                dependentCheckBox.Sensitive        = false;
            }else
                dependentCheckBox.Sensitive        = true;
        }

        /// <summary>
        /// Headers after the first get a 15-unit top margin so that sections stand apart. Every
        /// header is bold.
        /// </summary>
        private Label CreateHeader(String text, bool isFirst = false)
        {
            var header = new __xx____x_x_xxx____x_xxx(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(text, 0, false));
            if (!isFirst)
                header.MarginTop = 15;
            
            header.Font = header.Font.WithWeight(FontWeight.Bold);
            return header;
        }

        /// <summary>
        /// The 20-unit left margin indents each check box under its header.
        /// </summary>
        private  CheckBox CreateCheckBox(String text, bool isChecked)
        {
            return new _xx__x_x__xxxxx_x_xx_x_(__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(text, 0, false)) { State = isChecked?CheckBoxState.On:CheckBoxState.Off, MarginLeft = 20 };
        }

    }
}
