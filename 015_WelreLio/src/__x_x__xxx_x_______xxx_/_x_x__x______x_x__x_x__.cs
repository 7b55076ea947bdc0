/*
 * Settings dialog whose choices live in public static fields, so values persist between instances
 * and across the program. BuildContent runs in the constructor. It fills each control from its
 * static field, and it registers a delegate through _x_xx_xx__x_x_____xx_ that copies the controls
 * back into the same statics. That delegate then sets the result to the default button's label and
 * closes the dialog. The constructor's owner argument is not stored in the shown code. All visible
 * text is decoded and then translated before display.
 */
namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public class _x_x__x______x_x__x_x__ : __x__xx_x__xxx_x__xxx
	{
        /// <summary>
        /// These two checkboxes are kept as fields because UpdateDependentCheckBox reads them from
        /// the Toggled handler after BuildContent returns.
        /// </summary>
        Xwt.CheckBox exclusiveCheckBox;
        Xwt.CheckBox dependentCheckBox;

		public _x_x__x______x_x__x_x__(WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x owner)
		{
			BuildContent();
		}
        void BuildContent()
		{
			Title = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("sBBP_7\u001844>\u0012\u0008\u0010?ëèüøù\u008BøÚÎ\u00AD\u00AD", "»ï\u009FÔ£DÎ"));
			Width = 280;
			var layout = new Xwt.VBox();
			Content = layout;
			layout.PackStart (CreateHeader (DecodeString("·\u008E\u009E\u009Cb|]sqE_W]\u0004./93\u0004D#\u001D\u0013çùñÿöÁßÂÙ\u00AD¸\u00A0", "\u009CÉÄ¹Q\u00888"), true));
			Xwt.ComboBox modeComboBox = new _xxx_x_xxxxx____x_____xx ();
            modeComboBox.Items.Add (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("½\u0090\u0090ahfKEKOAY'\u000E893\t\nZ:æíÄøÍÀÀÖÙµ¡\u00A0¸", "Üñ+ôD+")));
			modeComboBox.Items.Add (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("d[))0.3\r\u0003\u0017\táïÖðÁËÁÒ\u0092\u0091¯¼·©\u0083«\u0086\u0094nYttzEY]T,", "äÐÇ¹w0\u0015\u0089§")));
            modeComboBox.SelectedIndex = ___xxxxx_xxxxxxxx__x__x_ ? 0 : 1;
			layout.PackStart (modeComboBox);
			var countRow = new Xwt.HBox ();
			countRow.PackStart (new _x_xx___xxx___xx__xx_x (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¼\u0093\u0091`ogHDDNBX \u000F;8\u000C\u0008\t[)óÞþÈíÃËÝÃ", "¶N2¸3"))));
			Xwt.ComboBox countComboBox = new _xxx_x_xxxxx____x_____xx ();
            // Adds the items "1" to "20", so the item index is the count minus one. For example,
            // the stored default of 1 selects index 0, and a stored 20 selects index 19.
            for (int i = 1; i < 21; i++)
            {
                countComboBox.Items.Add(i.ToString());
            }
            countComboBox.SelectedIndex = ___x_x_xx_x____x___xx___ - 1;
			countRow.PackStart (countComboBox);
			countRow.PackStart (new _x_xx___xxx___xx__xx_x (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÌÃÁÑØ¶\u009Bµ»¿\u0091\u0089\u0097¾kh|xy\u000ByCn.\u001B:0;\r\u0013", "sÏ\u0002Z"))));
			layout.PackStart (countRow);
			// CreateHeader translates its argument, so headers are passed in untranslated. Only
			// the first header omits the top margin.
			layout.PackStart (CreateHeader (DecodeString("", "\u009EU²«\u0002öý°>¬\u0016P2"), false));
			var firstCheckBox = CreateCheckBox (DecodeString("\u000B:\n\u0008\u0017\u000FÐìüöêÀÈ÷Ó\u00A0¤\u00A0±ó§\u0083\u009B\u0095e\\gyhCCFJ", "ïSºZ°õ "), _xx__xxxxxx____xx_x);
			exclusiveCheckBox = CreateCheckBox (DecodeString("", "a_Ò3C\u00940ë¶,s ñ\u0090"), ___xxxxxxxxxxxx_x_xxx_xx);
			var thirdCheckBox = CreateCheckBox (DecodeString("", "\u008DÕ;*4ö"), _xxxx_xx_xxx____x);
			layout.PackStart (firstCheckBox);
			layout.PackStart (exclusiveCheckBox);
			layout.PackStart (thirdCheckBox);
            dependentCheckBox = CreateCheckBox (DecodeString("", "hgn\u0092ò1\u0018¹J\u0017Õa`ç5»"), _xxxx_xxx__x__x__x__x_x_);
			layout.PackStart (dependentCheckBox);
			layout.PackStart (CreateHeader (DecodeString("FyOORLm#!5/\u0007\r4\u001E\u001Féãô´èÆÌÚÈ\u00A0®", ""), false));
			var fifthCheckBox = CreateCheckBox (DecodeString("", "¸ßzµñÛÒX"), ____x___xxxxx____x_x___);
			layout.PackStart (fifthCheckBox);
			var sixthCheckBox = CreateCheckBox (DecodeString("é¤¤ªµ©¶\u008E\u009E\u0098umkRtEG]^n\u00137%9\u0010", ""), _____x___xx_xx_xx_x__x_x);
			layout.PackStart (sixthCheckBox);
			var seventhCheckBox = CreateCheckBox (DecodeString("", "^37´="), _x_____x_x__x____x__);
			layout.PackStart (seventhCheckBox);
			// The statics change only when this delegate runs. Closing the dialog any other way
			// leaves the earlier values in place.
			_x_xx_xx__x_x_____xx_ (delegate {
				___xxxxx_xxxxxxxx__x__x_ = modeComboBox.SelectedIndex == 0;
				_xx__xxxxxx____xx_x = firstCheckBox.State == Xwt.CheckBoxState.On;
				___xxxxxxxxxxxx_x_xxx_xx = exclusiveCheckBox.State == Xwt.CheckBoxState.On;
				_xxxx_xx_xxx____x = thirdCheckBox.State == Xwt.CheckBoxState.On;
				___x_x_xx_x____x___xx___ = countComboBox.SelectedIndex + 1;
				_xxxx_xxx__x__x__x__x_x_ = dependentCheckBox.State == Xwt.CheckBoxState.On;
                ____x___xxxxx____x_x___ = fifthCheckBox.State == Xwt.CheckBoxState.On;
                _____x___xx_xx_xx_x__x_x = sixthCheckBox.State == Xwt.CheckBoxState.On;
                _x_____x_x__x____x__ = seventhCheckBox.State == Xwt.CheckBoxState.On;

				_xx__xxxx___x_xxxxxxx_xx = __xx__x__xx____xx__xxx.Label;
				Close ();
			});

			____xxxxx____x_xxxx_x_x();

			exclusiveCheckBox.Toggled += (sender, e) => {
				UpdateDependentCheckBox();
			};
			// Called once after the handler is attached so the dependent checkbox starts in the
			// correct state before any toggle happens.
			UpdateDependentCheckBox();
		}

		/// <summary>
		/// While the exclusive box is on, the dependent box is forced off and disabled. Turning the
		/// exclusive box off re-enables the dependent box but does not restore its previous check
		/// state.
		/// </summary>
		void UpdateDependentCheckBox()
		{
            if (exclusiveCheckBox.State == Xwt.CheckBoxState.On)
			{
                dependentCheckBox.State = Xwt.CheckBoxState.Off;
                dependentCheckBox.Sensitive = false;
			} else
			{
                dependentCheckBox.Sensitive = true;
			}
		}

		/// <summary>
		/// Translates the text and makes it bold. Every header except the first gets a top margin
		/// of 15 to separate it from the group above.
		/// </summary>
		Xwt.Label CreateHeader(string text, bool isFirst = false)
		{
			var label = new _x_xx___xxx___xx__xx_x (WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(text));
			if (!isFirst)
			{
				label.MarginTop = 15;
			}
			label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			return label;
		}

        /// <summary>
        /// Applies a position-dependent XOR mask to each character. Because applying XOR twice with
        /// the same mask gives back the input, the same routine both encodes and decodes.
        /// </summary>
        static string DecodeString(string encoded, string key)
		{
			// Reads key[0] to key[3], so the key needs at least four characters. The sum is
			// truncated to a 16-bit char.
			var seed  = (char)(key[0] + key[1] + key[2] + key[3]);
			var chars = encoded.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				// The % binds tighter than ^, so the mask is (seed + 7i) mod 255 and always falls
				// between 0 and 254. For example, a seed of 300 at i = 2 gives (300 + 14) % 255 =
				// 59.
				chars[i] = (char)(chars[i] ^ ((seed ) + i * 7) % 255);
			}
			return new string(chars);
		}

        /// <summary>
        /// Creates a translated checkbox indented 20 from the left, checked when isChecked is true.
        /// </summary>
        Xwt.CheckBox CreateCheckBox(
            string text,
            bool isChecked
        )
        {
            return new __xxx__x___xxxxxx__x_x_x(
                        WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(text))
                    {
                        State = isChecked ? Xwt.CheckBoxState.On : Xwt.CheckBoxState.Off,
                        MarginLeft = 20
                    };
        }

		/// <summary>
		/// These defaults apply until the save delegate first overwrites them. After that, each new
		/// dialog shows the last saved choices.
		/// </summary>
		public static bool _xx__xxxxxx____xx_x = true;
		public static bool ___xxxxxxxxxxxx_x_xxx_xx = false;
		public static bool _xxxx_xx_xxx____x = false;
		public static bool ____x___xxxxx____x_x___ = true;
		public static bool _x_____x_x__x____x__ = false;
		public static bool _____x___xx_xx_xx_x__x_x = false;
		public static bool _xxxx_xxx__x__x__x__x_x_ = false;
		public static int ___x_x_xx_x____x___xx___ = 1;
		public static bool ___xxxxx_xxxxxxxx__x__x_ = true;
	}
}
