/*
 * Builds an options dialog whose controls start from public static fields. When the action handed
 * to __x_____x___xx__xxxx__ runs, it copies every control's state back into those fields. It then
 * records the default button's label as the result and closes. Because the fields are static, the
 * choices carry over to later dialogs in the same process and can be read elsewhere without an
 * instance. All visible text is passed through Decode and then GetText before display. Turning
 * Option2 on forces Option4 off and disables it.
 */
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class OptionsDialog : __x_x_x_xxxx________x_xx
    {
        static public bool Option1 = true;
        static public bool Option2 = false;
        static public bool Option3 = false;
        static public bool Option5 = true;
        static public bool Option7 = false;
        static public bool Option6 = false;
        static public bool Option4 = false;
        /// <summary>
        /// Count must stay between 1 and 20, because the constructor uses it as index Count - 1
        /// into a combo box with 20 entries.
        /// </summary>
        static public int Count = 1;
        static public bool UseFirstChoice = true;

        /// <summary>
        /// These two checkboxes are fields rather than locals because UpdateOption4State reads and
        /// changes them after Build returns.
        /// </summary>
        CheckBox option2CheckBox;
        CheckBox option4CheckBox;

        public OptionsDialog(WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx source)
        {
            Build();
        }

        void Build()
        {
            Title = WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ÚõûûÆØáß \xAD©»³\xb9\xa0\x82\x93\x95no!DxH\xa5J\\$\x13&:)\x04\x02\x05\x0b", "\x9b±Pë/\x0e£½"), 0, false);

            Width = 280;

            VBox box = new VBox();
            Content = box;

            box.PackStart(CreateHeader(Decode("ÚõûûÆØáß\u00AD©»³¹\u00A0\u0082\u0093\u0095no!DxHJF\\$\u0013&:)\u0004\u0002\u0005\u000B", "\u009B±Pë/\u000E£½"), true));

            ComboBox choiceCombo = new ___x_x_x_xx__xx__xx____();
            choiceCombo.Items.Add(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("9\x1fßÜã\x18ÆêÛÁÑØÒç\x85¡¿ª\xb3íÈÇØ", "÷^ïî¦\u001B\u0085-"), 0, false));
            choiceCombo.Items.Add(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("ãã³Ùìý°\x82®¯«¼\xa5¹«ÌäíÛ÷", "âåÁÄ®×"), 0, false));
            // Index 0 means the first choice, and UseFirstChoice is later restored from whether
            // index 0 is selected.
            choiceCombo.SelectedIndex = (UseFirstChoice) ? 0 : 1;
            box.PackStart(choiceCombo);

            HBox countRow = new HBox();
            countRow.PackStart(new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("\u009C³±\u0081\u0088\u0086«ddnbx@o[X,(){\t\u0013>\u001E(\rãëýã", "\u0095.®]\u00808u"), 0, false)));

            ComboBox countCombo = new ___x_x_x_xx__xx__xx____();
            // The loop adds the texts "1" through "20", so index k holds the number k + 1. For
            // example, Count 5 selects index 4.
            for (int i = 1; i < 21; i++)
            {
                countCombo.Items.Add(i.ToString());
            }
            countCombo.SelectedIndex = Count - 1;
            countRow.PackStart(countCombo);
            countRow.PackStart(new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(Decode("%\u0018èîñíòÂÂÔÈ¦®\u0095±¾\u008A\u0082\u0093ÕVzEwLSKRR:", "åÉÐ\x11\x0e\xee¾"), 0, false)));
            box.PackStart(countRow);

            box.PackStart(CreateHeader(Decode("\u00ADcaqxV{U[_1)7\u001E\u0008\t\u0003\u0019\u001AªÏûëÅÄÚÜÓ\u00AD", "£\xad©Ú\x9eèºÆ"), false));

            CheckBox option1CheckBox = CreateCheckBox(Decode("À\x86°«²¥­±Ï«³¶\xa2¢©°´²®¾Ì¦ \x8e£y¾z¥\xa3©n¡", "q.aÊs\u0007="), Option1);

            option2CheckBox = CreateCheckBox(Decode("²\u008D\u0083\u0093\u009Eq^vv@\\JRy-*>6\u0007I>\u0014\u000EæäåÌ÷ÉØÓÓ¶º", "¤VÙ\rþnè¨"), Option2);

            CheckBox option3CheckBox = CreateCheckBox(Decode("}PP&)%\n:\n\u000C\0\u001EæÍùöòÊË\u009Dð´¥¿\u0082µ\u008B\u009E\u0095\u0091u{", "\u001En\u00ADóJCöÖ5®%\u0081w\u0097"), Option3);

            box.PackStart(option1CheckBox);
            box.PackStart(option2CheckBox);
            box.PackStart(option3CheckBox);

            option4CheckBox = CreateCheckBox(Decode("ÞÇÎÖ×\x9c¬Á¸ÂÖßÑÅÌ¼¨Ž\x84\x8a’˚\x9a’Ö\x02°¨ª–¤¥\x08", "º\xa8¼µÞû³"), Option4);

            box.PackStart(option4CheckBox);

            box.PackStart(CreateHeader(Decode("d[))0.3\r\u0003\u0017\táïÖðÁËÁÒ\u0092\u008A¤²´ª\u0082\u0088", "ÅJlºr'ü"), false));

            CheckBox option5CheckBox = CreateCheckBox(Decode("¸´ÖËâ§ËÕäÞÀÆ®úºÐÈÆ6ÌÏÃÞ\n\v\x0e\x16\x02öŽê \x1f'\x1e <", "0\u001BÒ\u001B\u000C\u0005Ý¸k\tí Å;"), Option5);
            box.PackStart(option5CheckBox);

            CheckBox option6CheckBox = CreateCheckBox(Decode("Óââðÿ×øÔÔÞ²¨°\u009F\u008B\u0088\u009C\u0098\u0099(YmkGZ", "Ê?I-!}#A"), Option6);
            box.PackStart(option6CheckBox);

            CheckBox option7CheckBox = CreateCheckBox(Decode("\u00A0\u009FnlscL@@RN$,\u000B?<\u0008\u0004\u0015WÔæéæ", "Óô²\x0f\x13þþ"), Option7);

            box.PackStart(option7CheckBox);

            // The action captures the local controls, so it must be registered after they are all
            // created. It applies no changes until it runs, so closing by any other path leaves
            // the static fields as they were.
            __x_____x___xx__xxxx__(() =>
            {
                UseFirstChoice = (choiceCombo.SelectedIndex == 0);
                Option1 = (option1CheckBox.State == CheckBoxState.On);
                Option2 = (option2CheckBox.State == CheckBoxState.On);
                Option3 = (option3CheckBox.State == CheckBoxState.On);
                // The reverse of the Count - 1 mapping: index 4 stores Count 5.
                Count = countCombo.SelectedIndex + 1;
                Option4 = (option4CheckBox.State == CheckBoxState.On);
                Option5 = (option5CheckBox.State == CheckBoxState.On);
                Option6 = (option6CheckBox.State == CheckBoxState.On);
                Option7 = (option7CheckBox.State == CheckBoxState.On);
                __xxxxxx_x___x_______xx = _xxxx__xxx_xx_x__xx_xxx.Label;

                Close();
            });


            _xxx_xx_x_x_xxx_x__xxx();

            option2CheckBox.Toggled += (sender, e) =>
            {
                UpdateOption4State();
            };
            // Running this once after setup makes Option4 match a saved Option2 that starts out
            // on, since Toggled fires only on later changes.
            UpdateOption4State();
        }

        /// <summary>
        /// When Option2 is on, Option4 is unchecked and disabled. Turning Option2 off only
        /// re-enables Option4 and does not restore its earlier check. The saved Option4 is
        /// therefore always false while Option2 is true.
        /// </summary>
        void UpdateOption4State()
        {
            if (option2CheckBox.State == CheckBoxState.On)
            {
                option4CheckBox.State = CheckBoxState.Off;
                option4CheckBox.Sensitive = false;
            }
            else
            {
                option4CheckBox.Sensitive = true;
            }
        }

        Label CreateHeader(string text, bool isFirst = false)
        {
            Label label = new _x_x__xxxx_x_xx_xx_x____(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(text, 0, false));

            // Every header except the first gets a 15-unit top margin to separate the sections.
            if (!isFirst) label.MarginTop = 15;
            label.Font = label.Font.WithWeight(FontWeight.Bold);

            return label;
        }

        CheckBox CreateCheckBox(string text, bool isChecked)
        {
            // Checkboxes are indented by 20 so they sit under their section header.
            return new _______xx_x____xx_xx__xx(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(text, 0, false))
            {
                State = (isChecked) ? CheckBoxState.On : CheckBoxState.Off,
                MarginLeft = 20
            };
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, so a key shorter than four
        /// characters throws. Each character is XORed with (seed + 7 * i) % 255, because % binds
        /// tighter than ^. For example, with seed 100 and i = 2 the mask is 114. Running Decode
        /// again with the same key restores the input, since XOR undoes itself.
        /// </summary>
        static string Decode(string text, string key)
        {
            // The sum is cast to char, so a total above 65535 wraps around.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }
    }
}
