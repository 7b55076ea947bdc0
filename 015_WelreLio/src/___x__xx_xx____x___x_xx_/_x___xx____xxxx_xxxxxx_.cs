using WelreLio;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class _x___xx____xxxx_xxxxxx_ : ___xxx_xxxxxxxx_x_x_
	{
		private Xwt.CheckBox controllingCheckBox;
		private Xwt.CheckBox dependentCheckBox;

		public _x___xx____xxxx_xxxxxx_(WelreLio.___x___________xx_x_xx._x____x_xx_____xx_xx_x_ owner)
		{
			InitializeComponents();
		}


		private void InitializeComponents()
		{
			base.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("g^.,3#\u000C\0\0\u0012\u000EäìËÿüÈÄÕ\u0097\u0094®º¹¹",
			                                   ":~\u0091é¥NÞq"), 0, false);
			base.Width = 280;

			Xwt.VBox mainBox = new Xwt.VBox();
			Content = mainBox;

			mainBox.PackStart(CreateHeaderLabel(Decode("è§¥µ´ª·\u0089\u009F\u009BvltSwD@\\]o\u001A*:<\u0010\u000E\u0016-èèûòô×Ù",
			                                                           "ÝpÉ£"),
			                                  true));

			Xwt.ComboBox modeComboBox = new _x__x_xx_x__x_xxx_____x_();
			modeComboBox.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("1 w\"{{\u007fzC*:>7CA",
			                                                       "ÓK,\\$¸±\u0098®\u008B/"), 0, false));
			modeComboBox.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("0\u000F\u001D\u001D\u001Còßñ÷ÃÝÕÓú¬\u00AD¿µ\u0086Æ½\u0093\u0090jzv\\SGBeX(.1-\t\u0008\0",
			                                                       "¡\r\u0006®\u001EÆö4"), 0, false));
			modeComboBox.SelectedIndex = (_x_xxx_x__xxx_x_xx_x___x) ? 0 : 1;

			mainBox.PackStart(modeComboBox);

			Xwt.HBox countRow = new Xwt.HBox();
			countRow.PackStart(new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("SH\"#", "Éx\u0019LèiQ½]¤\u0002"), 0, false)));


			Xwt.ComboBox countComboBox = new _x__x_xx_x__x_xxx_____x_();
			for (var count = 1; count <= 20; count++) {
				countComboBox.Items.Add(count.ToString());
			}
			countComboBox.SelectedIndex = _x_xx_x_x_xx____x_____x_ - 1;
			countRow.PackStart(countComboBox);

			countRow.PackStart(new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("!\u0003\u0018b\u001ehX",
			                                                            ";¹_Y\""), 0, false)));

			mainBox.PackStart(countRow);


			mainBox.PackStart(CreateHeaderLabel(Decode(@"
#&&-<9<\r+9<88",
			                                                          "I`"), false));

			Xwt.CheckBox firstOptionCheckBox = CreateCheckBox(Decode("\u001E17\u0007\n\u0004%\u001BéíçÿÅìÆ×Ñ«¬ü\u009A\u0088\u008E\u0082\u0091¨ldg~HS]",
			                                                                                      "7¦?0&\u000C¿Þ"), ___x_x___x_x_xx_x_xxx_x);
			controllingCheckBox = CreateCheckBox(Decode("7\u000E\u001E\u001CãóÜððÂÞÔÜû¯¬¸´\u0085Ç\u00A0\u0096\u008Ccc`OJFEPV1?",
			                                                                      "HÁ½\u009C³0<"), _xx_x__xxx____xxx__x);
			Xwt.CheckBox thirdOptionCheckBox = CreateCheckBox(Decode("Vi\u007F\u007FB\\}SQ%?7=$\u000E\u000F\u0019\u0013ä¤ÛíòÖùÜÔ·®¸£\u00AD",
			                                                                                "Ã(û\u001DÃ\u0095iÑg"), _xxx_x_xxx_xxx______xxx_);

			mainBox.PackStart(firstOptionCheckBox);
			mainBox.PackStart(controllingCheckBox);
			mainBox.PackStart(thirdOptionCheckBox);


			dependentCheckBox = CreateCheckBox(Decode("$6>14! \\OOE|zW~g",
			                                                                        "Æ\nbfQÎ\u0006\u0081+"), _____x_x___x___x__x_x_x);
			mainBox.PackStart(dependentCheckBox);

			mainBox.PackStart(CreateHeaderLabel(Decode("IDDJUI\u0016.>8\u0014\u0002\n1\u0015âæþÿ±ïÃ××·\u00ADµ",
			                                                           "²¾~*9òszgå@"), false));

			Xwt.CheckBox secondGroupFirstCheckBox = CreateCheckBox(Decode("Po}}|R\u007FQW#=53\u001A\u000C\r\u001F\u0015æ¦ÎõéÍÝ×í¨¨»²´\u0097",
			                                                                                     "\u00153"), _x____xx___x__xx_____xx_);
			mainBox.PackStart(secondGroupFirstCheckBox);

			Xwt.CheckBox secondGroupSecondCheckBox = CreateCheckBox(Decode("xborT!2,$\u001a#!!_^oldcoc`ySb^\u007f|d",
			                                                                                     "ÚµA\t+ÚJ7ìJ"), _xxx_xxx__x__x__xxx_x);
			mainBox.PackStart(secondGroupSecondCheckBox);

			Xwt.CheckBox secondGroupThirdCheckBox = CreateCheckBox(Decode("vS:/7<1##\u0016URQ\\_ltoz",
			                                                                                   "\t@Ï3Î"), _xxx_x____xxx__xxx__xx);
			mainBox.PackStart(secondGroupThirdCheckBox);

			_xxx_x_________x_xxx_xx(() => {
				_x_xxx_x__xxx_x_xx_x___x = (modeComboBox.SelectedIndex == 0);
				___x_x___x_x_xx_x_xxx_x = (firstOptionCheckBox.State == Xwt.CheckBoxState.On);
				_xx_x__xxx____xxx__x = (controllingCheckBox.State == Xwt.CheckBoxState.On);
				_xxx_x_xxx_xxx______xxx_ = (thirdOptionCheckBox.State == Xwt.CheckBoxState.On);

				_x_xx_x_x_xx____x_____x_ = (countComboBox.SelectedIndex + 1);
				_____x_x___x___x__x_x_x = (dependentCheckBox.State == Xwt.CheckBoxState.On);

				_x____xx___x__xx_____xx_ = (secondGroupFirstCheckBox.State == Xwt.CheckBoxState.On);
				_xxx_xxx__x__x__xxx_x = (secondGroupSecondCheckBox.State == Xwt.CheckBoxState.On);
				_xxx_x____xxx__xxx__xx = (secondGroupThirdCheckBox.State == Xwt.CheckBoxState.On);

				__x_xxxxxx__x__xxx__xxxx = __x____x_x__xx_x_xx_xx_x.Label;

				Close();
			});

			_x__x_x_xx_x_xx__x_xxx__();

			controllingCheckBox.Toggled += (sender, e) => {
				UpdateDependentCheckBox();
			};

			UpdateDependentCheckBox();
		}


		private void UpdateDependentCheckBox()
		{
			if (controllingCheckBox.State == Xwt.CheckBoxState.On) {
				dependentCheckBox.State = Xwt.CheckBoxState.Off;
				dependentCheckBox.Sensitive = false;
			} else {
				dependentCheckBox.Sensitive = true;
			}
		}


		private Xwt.Label CreateHeaderLabel(string text, bool isFirst = false)
		{
            Xwt.Label label = new ___xx__x_xx__xxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
			if (!isFirst) {
				label.MarginTop = 15;
			}
			label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			return label;
		}

		private Xwt.CheckBox CreateCheckBox(string text, bool isChecked)
		{
            Xwt.CheckBox checkBox = new __x__xxx___x__xxxxxx__x_(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
			checkBox.State = isChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off;
			checkBox.MarginLeft = 20;
			return checkBox;
		}

		public static  bool ___x_x___x_x_xx_x_xxx_x = true;
		public static  bool _xx_x__xxx____xxx__x = false;
		public static  bool _xxx_x_xxx_xxx______xxx_ = false;
		public static  bool _x____xx___x__xx_____xx_ = true;
		public static  bool _xxx_x____xxx__xxx__xx = false;
		public static  bool _xxx_xxx__x__x__xxx_x = false;
		public static  bool _____x_x___x___x__x_x_x = false;
		public static  int _x_xx_x_x_xx____x_____x_ = 1;
		public static  bool _x_xxx_x__xxx_x_xx_x___x = true;


		static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2]+ key[3]);
			char[] chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++){
				chars[i] = (char)(chars[i] ^ (((seed + (i*7)) % 255))); 
			}
			return new string(chars);
		}

	}
}
