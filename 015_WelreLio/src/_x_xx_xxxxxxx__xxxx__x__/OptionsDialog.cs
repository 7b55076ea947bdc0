/*
 * Builds a settings window whose initial state comes from the static fields at the bottom of
 * OptionsDialog, and writes the user's choices back to those same fields when the callback passed
 * to ___xxx_xxxxx____x__xxx__ runs. Every visible string is produced by Decrypt and then passed
 * through GetText before it reaches a widget. One check box is linked to another: while the second
 * first-group option is on, the dependent option is forced off and greyed out. ChoiceDialog builds
 * a default button plus any extra buttons, and each button records its own label before closing,
 * unless CanClose refuses.
 */
using System;
using Xwt;

using WelreLio.Backups.Tranfer;
using WelreLio.Backups;
using WelreLio.Data;
using WelreLio.Server;
using static System.Net.Mime.MediaTypeNames;
using WelreLio.Data.Sqlite;
using WelreLio.Data.Sqlite.Tasks;
using WelreLio.Backups.Cryptography;
using WelreLio.Backups.Comparison;
using Xwt.Drawing;
using WelreLio.WPF.Lunch;
using WelreLio.Backups.Servers;
using WelreLio.Cryptography;
using WelreLio.Logging;
using WelreLio.Backups.IxlerioRealTime;
using WelreLio.Common.Tasker;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Converters;
using WelreLio._x_xx_xxxxxxx__xxxx__x__;
using WelreLio.ScanUSB;
using static WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    /// <summary>
    /// Its settings are held in static fields, so every instance and any other code read and write
    /// the same values, and they carry over from one opening of the dialog to the next.
    /// </summary>
    public class OptionsDialog : _xxx_x_xxxx___x___xx_x
    {

        private CheckBox firstGroupOption2CheckBox;
        private CheckBox dependentOptionCheckBox;

        /// <summary>
        /// The layout is built at once, so the widgets take the static values as they stand when
        /// the dialog is constructed.
        /// </summary>
        public OptionsDialog(WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ owner)
        {
            BuildLayout();
        }

        private void BuildLayout()
        {

            this.Title = GetText(Decrypt("zU[[&8\u0001?\r\t\u001B\u0013\u0019ÀâóõÏÀ\u0080áÕ·¦´", ""), 0, false);
            this.Width = 280;

            VBox layout = new VBox();
            this.Content = layout;

            layout.PackStart(CreateSectionLabel(Decrypt("|SQ!(&\u000B\u0005\u000B\u000F\u0001\u0019çÎøùóÉÊ\u009Aé§¥±£»\u0081¸\u009B\u0095wnxcm", "\u008DýÙÉj\u0092"), true));


            ComboBox modeComboBox = new _xx_x_x____xx____xxxxxxx();
            modeComboBox.Items.Add(GetText(Decrypt("=\u0010\u0010æéåÊúÊÌÀÞ¦\u008D¹¶²\u008A\u008BÝ»fmDxM@@VY5! 8", "^,7¬}>ù ,®hý"), 0, false));
            modeComboBox.Items.Add(GetText(Decrypt("æÙ¯¯²¬\u008D\u0083\u0081\u0095\u008FfnUq~JBS\u0015\u0010,=8(\0*\u0001\u0015ìÛêúøÇßÛÖ®", ""), 0, false));
            // Index 0 stands for UseFirstMode being true and index 1 for false, which the save
            // callback maps back the same way.
            modeComboBox.SelectedIndex = UseFirstMode ? 0 : 1;

            layout.PackStart(modeComboBox);


            var numberRow = new HBox();
            numberRow.PackStart(new ____xx_x______x_xx__x_(GetText(Decrypt("Wn~|CS|PP\">4<\u001B\u000F\u000C\u0018\u0014å§ÅçÊÊüÁß§¡·", "Qáµ\u001B\u001E\u009A"), 0, false)));

            ComboBox numberComboBox = new _xx_x_x____xx____xxxxxxx();
            // The items are "1" through "20", so item text = index + 1 and SelectedNumber must lie
            // between 1 and 20; for example, SelectedNumber 5 selects index 4.
            for (int j = 1; j < 21; j++)
            {
                numberComboBox.Items.Add(j.ToString());
            }
            numberComboBox.SelectedIndex = SelectedNumber - 1;

            numberRow.PackStart(numberComboBox);
            numberRow.PackStart(new ____xx_x______x_xx__x_(GetText(Decrypt("", "bîÓ\u0096¼ÞgÚpÔÝ"), 0, false)));

            layout.PackStart(numberRow);

            layout.PackStart(CreateSectionLabel(Decrypt("", ".®Ùt³Ê¶"), false));


            var firstGroupOption1CheckBox = CreateOptionCheckBox(Decrypt("Zu{{FXa_-);39 \u0002\u0013\u0015ïà\u00A0ÖôÊÆÕì×©¸³³\u0096\u009A", "/¿ÉPéA\u0015eR\u001BÖ"), FirstGroupOption1);

            var option2CheckBox = CreateOptionCheckBox(Decrypt("", ""), FirstGroupOption2);
            // The field keeps this check box so that UpdateDependentOption and the Toggled handler
            // can reach it after BuildLayout returns.
            firstGroupOption2CheckBox = option2CheckBox;
            var firstGroupOption3CheckBox = CreateOptionCheckBox(Decrypt("+\u001Aêè÷ïðÌÜÖÊ\u00A0¨\u0097³\u0080\u0084\u0080\u0091ÓOy~ju@@CZ,?!", "¸Ñ\u008F^Ù"), FirstGroupOption3);

            layout.PackStart(firstGroupOption1CheckBox);
            layout.PackStart(option2CheckBox);
            layout.PackStart(firstGroupOption3CheckBox);


            var dependentCheckBox = CreateOptionCheckBox(Decrypt("è§¥µ´ª·\u0089\u009F\u009BvltSwD@\\]o\r751\u0011\u000F\u0017-èèûòô×ÙæÑË®\u0082\u00A0³\u0087\u009B\u00A0\u0096\u008Ccc`h", "\u000F|þ1OÐ}á\u0087¨["), DependentOption);
            // The field keeps this check box because UpdateDependentOption changes it whenever
            // option 2 is toggled.
            dependentOptionCheckBox = dependentCheckBox;
            layout.PackStart(dependentCheckBox);

            layout.PackStart(CreateSectionLabel(Decrypt("-ààöùÕúÊÚÜ°®¶\u009D\u0089\u0086\u0082\u009A\u009B*B|zLRJP", "Å3ä\u00A0µ·E"), false));


            var secondGroupOption1CheckBox = CreateOptionCheckBox(Decrypt("\u001B*:8\u0007\u001F \u001CìæúðøçÃÐÔÐ¡ã\u0095¸\u0096\u0080\u0086\u0092ªnba|J]", ""), SecondGroupOption1);

            layout.PackStart(secondGroupOption1CheckBox);

            var secondGroupOption2CheckBox = CreateOptionCheckBox(Decrypt("Þñ÷ÇÊÄåÛ©\u00AD§¿\u0085¬\u0086\u0097\u0091jk=NXXJE", "Ê\u000CõÀÙèµ"), SecondGroupOption2);
            layout.PackStart(secondGroupOption2CheckBox);

            var secondGroupOption3CheckBox = CreateOptionCheckBox(Decrypt("YttzEYf^.($2:!\u0005\u0012\u0016îï¡ÂüÃØ", ".>î®fEÃ`²"), SecondGroupOption3);
            layout.PackStart(secondGroupOption3CheckBox);

            // Nothing is written back while the dialog is open; the static fields change only when
            // this callback runs.
            ___xxx_xxxxx____x__xxx__(() =>
            {
                UseFirstMode = modeComboBox.SelectedIndex == 0;

                FirstGroupOption1 = firstGroupOption1CheckBox.State == CheckBoxState.On;
                // This reads the field rather than a local, but it is the same object as
                // option2CheckBox.
                FirstGroupOption2 = firstGroupOption2CheckBox.State == CheckBoxState.On;
                FirstGroupOption3 = firstGroupOption3CheckBox.State == CheckBoxState.On;
                // This reverses the mapping used when the list was filled: index 4 is saved as 5.
                SelectedNumber = numberComboBox.SelectedIndex + 1;
                // If option 2 is on, this is always saved as false, because UpdateDependentOption
                // has already forced the box off.
                DependentOption = dependentOptionCheckBox.State == CheckBoxState.On;

                SecondGroupOption1 = secondGroupOption1CheckBox.State == CheckBoxState.On;
                SecondGroupOption2 = secondGroupOption2CheckBox.State == CheckBoxState.On;
                SecondGroupOption3 = secondGroupOption3CheckBox.State == CheckBoxState.On;

                // The label is recorded before Close, in the same order
                // ChoiceDialog.SelectAndClose uses, so it is already set once the dialog has
                // closed.
                _______xx_xxx_xx_x_xxx_x = _xx___xx_x___x__x_xx_xx_.Label;
                this.Close();
            });

            __xxx_xx_______xx_x___();

            // The handler is attached only after every widget exists, so a toggle can never reach
            // a null dependentOptionCheckBox.
            firstGroupOption2CheckBox.Toggled += (sender, e) =>
            {
                UpdateDependentOption();
            };

            // Toggled does not fire for the initial state, so this call applies the rule to the
            // values loaded from the static fields.
            UpdateDependentOption();
        }

        /// <summary>
        /// The same routine both encodes and decodes, because XOR undoes itself. Only the first
        /// four characters of keySource form the key: their sum, cast to char, is the base. Each
        /// character is XORed with (key + i*7) % 255. For example, a key of 300 gives (300 + 14) %
        /// 255 = 59 at i = 2.
        /// </summary>
        private static string Decrypt(string cipherText, string keySource)
        {
            char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);
            var decrypt = cipherText.ToCharArray();
            for (int i = 0; i < decrypt.Length; i++)
                decrypt[i] = (char)(((uint)decrypt[i]) ^ ((uint)((key + i * 7) % 255)));
            return new string(decrypt);
        }

        private void UpdateDependentOption()
        {
            if (firstGroupOption2CheckBox.State == CheckBoxState.On)
            {
                // The box is switched off as well as disabled, so the saved value cannot stay true
                // while option 2 is on.
                dependentOptionCheckBox.State = CheckBoxState.Off;
                dependentOptionCheckBox.Sensitive = false;
            }
            else
            {
                // The box is only re-enabled here; a value cleared earlier stays off until the
                // user ticks it again.
                dependentOptionCheckBox.Sensitive = true;
            }
        }

        private Label CreateSectionLabel(string text, bool isFirst = false)
        {
            var label = new ____xx_x______x_xx__x_(GetText(text, 0, false));

            // Only the first section omits the 15-unit top margin, so the heading sits flush with
            // the top of the dialog.
            if (!isFirst)
            {
                label.MarginTop = 15;
            }

            label.Font = label.Font.WithWeight(FontWeight.Bold);

            return label;
        }

        private CheckBox CreateOptionCheckBox(string text, bool isChecked)
        {
            // The 20-unit left margin indents each option under its section heading.
            return new _xx__xx_xxx__xxxx_____xx(GetText(text, 0, false))
            {
                State = isChecked ? CheckBoxState.On : CheckBoxState.Off,
                MarginLeft = 20
            };
        }


        public static bool FirstGroupOption1 = true;
        public static bool FirstGroupOption2 = false;
        public static bool FirstGroupOption3 = false;

        public static bool SecondGroupOption1 = true;
        public static bool SecondGroupOption3 = false;
        public static bool SecondGroupOption2 = false;

        public static bool DependentOption = false;
        public static int SelectedNumber = 1;

        public static bool UseFirstMode = true;
    }

    public class ChoiceDialog : ___x__x_xx__xxx_x__x__
    {
        public ChoiceDialog()
        {  
        }

        public void SetButtons(string defaultLabel, params string[] otherLabels)
        {
            _xx___xx_x___x__x_xx_xx_ = new _xxx____xx___x_xxx_x_x(defaultLabel);
            // && binds tighter than ||, so the button becomes the default either when
            // SupportsAccessibleText is true or when the platform is GTK and the OS major version
            // is 14 or higher.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText || WelreLio.Common.PlatformInfo.IsGtk && System.Environment.OSVersion.Version.Major >= 14)
            {
                _xx___xx_x___x__x_xx_xx_.IsDefault = true;
            }


            // This delegate sends the default button's label through the same CanClose check and
            // close path as a click on that button.
            _x_x_x__xxxx_x______xxx_ = () =>
            {
                SelectAndClose(_xx___xx_x___x__x_xx_xx_.Label);
            };

            _xx___xx_x___x__x_xx_xx_.Clicked += (sender, e) =>
            {
                SelectAndClose(_xx___xx_x___x__x_xx_xx_.Label);
            };


            Button[] buttons = new Button[otherLabels.Length];

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new _xxx____xx___x_xxx_x_x(otherLabels[i]);
                // The label is copied into a local so that each handler captures its own button's
                // text. If the handler captured i instead, every click would read i after the loop
                // had ended, which equals buttons.Length and lies outside the array.
                var label = buttons[i].Label;
                buttons[i].Clicked += (sender, e) =>
                {
                    SelectAndClose(label);
                };

                // Only the extra buttons are added to this collection; the default button is kept
                // in its own field. An empty otherLabels leaves only the default button.
                _x__x_xx__xxx__x_xx___xx.Add(buttons[i]);
            }
        }

        /// <summary>
        /// Subclasses can override this to veto a choice. When it returns false, a click neither
        /// records a label nor closes the dialog.
        /// </summary>
        virtual public bool CanClose
        {
            get
            {
                return true;
            }
        }

        private void SelectAndClose(string label)
        {
            if (!CanClose)
            {
                return;
            }
            _______xx_xxx_xx_x_xxx_x = label;
            this.Close();
        }
    }
}
