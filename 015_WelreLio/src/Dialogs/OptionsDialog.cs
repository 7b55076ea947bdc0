/*
 * Shows an options dialog whose controls start from static fields. Accepting writes the controls
 * back to those fields, so the values last across dialog instances. Captions go through
 * DecodeString and then Localization.GetText. Checking maximizeText clears and disables
 * useCardSpill; UseRecursiveLookup applies this once when the dialog is built and again on each
 * toggle.
 */
using System;
using Xwt;

namespace WelreLio.Dialogs
{
    public class OptionsDialog : DialogBase
    {
		Xwt.CheckBox maximizeText;
		Xwt.CheckBox useCardSpill;


		public OptionsDialog(WelreLio.Model.Brain brain) : base()
		{
            InitializeComponent();
		}

		void InitializeComponent()
		{
			Title = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\t\u0004\u0004\n\u0015\tÖîþøÔÂÊñÕ¢¦¾¿ñ²\u0084\u0080\u0097f", "\u000E\u009FO]3F"), 0, false);
			Width = 280;
			var vbox = new Xwt.VBox();
			Content = vbox;
			vbox.PackStart(CreateHeader(DecodeString("ÂýóÃÎÀé§¥±£»\u0081¨\u009A\u009Bnfw9L@@RN$,\u001B>2\u0011\u000C\u001A\ró", ",\"bà\u009Bö"), true));
			Xwt.ComboBox maxSteps = new DialogComboBox();
			maxSteps.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("6\t\u001F\u001FâüÝóñÅß×Ý\u0084®¯¹³\u0084Ä°\u009CdSaFyOORLV)#", "\u009Bñ\u0011Æ³û|êÊtj[ß|"), 0, false));
			maxSteps.Items.Add(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("60", "醫\u1506"), 0, false));
			maxSteps.SelectedIndex = !maxSteps_value ? 1 : 0;
			vbox.PackStart(maxSteps);

			Xwt.HBox hbox = new Xwt.HBox();
			hbox.PackStart(new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("4Q", "¾QMá¥áP"), 0, false)));
			Xwt.ComboBox number = new DialogComboBox();
			for (int i = 1; i < 21; i++)
			{
				number.Items.Add(i.ToString());
			}
			number.SelectedIndex = number_picked - 1;
			hbox.PackStart(number);
			hbox.PackStart(new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("/-\u0007\u0019\u0004\u0019", "zE\u0012}UT"), 0, false)));
			vbox.PackStart(hbox);

			vbox.PackStart(CreateHeader(DecodeString("<0\b\u0004\u0004\n\u0015\tÖîþøÔÂÊñÕ¢¦¾¿ñ²\u0084\u0080\u0097f", "뾍ൢ僒勃ﶡ"), false));
			Xwt.CheckBox linearBreak = CreateCheckBox
				(DecodeString("<\u0013\u0011áèæËÅËÏÁÙ§\u008E¸¹³\u0089\u008AÚ¸kc}|KNBA\\*=#", "¾@Æ©'%Ý°Ü"), linearBreak_value);
			maximizeText = CreateCheckBox(DecodeString("", "È¤b\u000B»\u0010ñG×Aù"), maximizeText_value);
			Xwt.CheckBox chkFullWord = CreateCheckBox(DecodeString("toko은행대출이자", "뫃⟆秡矯軤䆂"), fullWord_value);
			vbox.PackStart(linearBreak);
			vbox.PackStart(maximizeText);
			vbox.PackStart(chkFullWord);

			useCardSpill = CreateCheckBox(DecodeString("롷", "Ð¿Ý¦\u0015çí%EÄÍ<\u0095\u001A"), useCardSpill_value);
			vbox.PackStart(useCardSpill);
			vbox.PackStart(CreateHeader(DecodeString("", ""), false));

			Xwt.CheckBox chkGuiFriendlyMode = CreateCheckBox(DecodeString("comparative cost advantage", ""), guiFriendlyMode_value);
			vbox.PackStart(chkGuiFriendlyMode);
			Xwt.CheckBox chkAllowRecursion = CreateCheckBox(DecodeString("ø×Õ¥¤º\u0087¹\u008F\u008B\u0085\u009DdCgtpLM\u001FlF6('", "ª\u001C|hZè§eV]u3ä\u0091_°"), chkAllowRecursion_value);
			vbox.PackStart(chkAllowRecursion);
			Xwt.CheckBox chkUseLegacyEngine = CreateCheckBox(DecodeString("}PP&)%\n:\n\u000C\0\u001EæÍùöòÊË\u009Dî\u00A0¯¼", "sÇv|â`\u0012\u0006"), chkUseLegacyEngine_value);
			vbox.PackStart(chkUseLegacyEngine);

			SetAcceptAction(new System.Action(() => {
				maxSteps_value = maxSteps.SelectedIndex == 0;
				linearBreak_value = linearBreak.State == CheckBoxState.On;
				maximizeText_value = maximizeText.State == CheckBoxState.On;
				fullWord_value = chkFullWord.State == CheckBoxState.On;
				number_picked = number.SelectedIndex + 1;
				useCardSpill_value = useCardSpill.State == CheckBoxState.On;
				guiFriendlyMode_value = chkGuiFriendlyMode.State == CheckBoxState.On;
				chkAllowRecursion_value = chkAllowRecursion.State == CheckBoxState.On;
				chkUseLegacyEngine_value = chkUseLegacyEngine.State == CheckBoxState.On;
                suggested_project_name = btnNo.Label;

				Close();
            }));

			InitializePacks();

			maximizeText.Toggled += delegate
			{
				UseRecursiveLookup();
			};
			UseRecursiveLookup();
		}
		void UseRecursiveLookup()
		{
			if (maximizeText.State == CheckBoxState.On)
			{
				useCardSpill.State = CheckBoxState.Off;
				useCardSpill.Sensitive = false;
			}
			else
			{
				useCardSpill.Sensitive = true;
			}
		}

		static string DecodeString(string encoded, string key)
		{
			// Each character is XORed with (seed + i*7) % 255, where seed is the sum of the key's
			// first four characters, so the key needs at least four characters.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				int mask = (seed + i * 7) % 255;
				chars[i] = (char)(chars[i] ^ mask);
			}
			return new string(chars);
		}

		Xwt.Label CreateHeader(string text, bool noTopMargin = false)
		{
			Xwt.Label label = new DialogLabel(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
			if (!noTopMargin)
			{
				label.MarginTop = 15;
			}
			label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			return label;
		}

		Xwt.CheckBox CreateCheckBox(string text, bool isChecked)
		{
			return new DialogCheckBox(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false))
			{
				State = isChecked ? CheckBoxState.On : CheckBoxState.Off,
				MarginLeft = 20
			};
		}


        public static bool linearBreak_value = true;
        public static bool maximizeText_value = false;
        public static bool fullWord_value = false;
        public static bool guiFriendlyMode_value = true;
        public static bool chkUseLegacyEngine_value = false;
        public static bool chkAllowRecursion_value = false;
        public static bool useCardSpill_value = false;
        /// <summary>
        /// Stored 1-based: the combo lists 1 to 20 at indices 0 to 19, so a value of 5 selects
        /// index 4.
        /// </summary>
        public static int number_picked = 1;
        /// <summary>
        /// true selects the first maxSteps item (index 0), false the second.
        /// </summary>
        public static bool maxSteps_value = true;
    }
}
