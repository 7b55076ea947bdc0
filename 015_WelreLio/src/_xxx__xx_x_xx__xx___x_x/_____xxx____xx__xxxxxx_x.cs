/*
 * Shows a settings dialog whose controls start from public static fields and, through the delegate
 * handed to _x_xx__x___x_x__x__x__x_, are written back to them, so chosen values outlive the
 * dialog and other code can read them. InitializeLayout builds the controls in order: a two-item
 * mode list, a count list from 1 to 20, and indented checkboxes under bold section headings. Apart
 * from the count numbers, each displayed text passes through DecodeString and then
 * Localization.GetText. Toggling exclusiveOptionBox runs UpdateDependentOption, which keeps
 * dependentOptionBox off and disabled while the exclusive box is on.
 */
using WelreLio._x_____x_xxxxxx__xx___x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public class _____xxx____xx__xxxxxx_x: _xxxx_x____x_xx_x____x_x
	{
		/// <summary>
		/// Each new dialog takes its initial control states from these fields, and the delegate in
		/// InitializeLayout overwrites them from the controls.
		/// </summary>
		public static bool ___x_xx___x_x_____xxxxx = true;
		public static bool _xxx___xx_x___xxxxxxxx_ = false;
		public static bool _x_xxxx_x__x__x__xx_____ = false;
		public static bool ______x__xx____xx_x_x_x_ = true;
		public static bool ___xx_x___xx_xxxxx = false;
		public static bool _xx__xxx_x_x__xxx___ = false;
		public static bool _xxx____xxxx__xxx_x_xx_x = false;
		/// <summary>
		/// Holds a count from 1 to 20, stored as the count list's selected index plus one.
		/// </summary>
		public static int _xxxxx__xxx______x_xxx_x = 1;

		/// <summary>
		/// True selects the first mode item (index 0), and false selects the second (index 1).
		/// </summary>
		public static bool _xxx_xx_x__x_x_x__xxxx_x = true;

		/// <summary>
		/// These two boxes are kept as fields, unlike the other boxes, because
		/// UpdateDependentOption reads or changes them after construction.
		/// </summary>
		private CheckBox exclusiveOptionBox;

		private CheckBox dependentOptionBox;

		public _____xxx____xx__xxxxxx_x(_x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx source)
		{
			InitializeLayout();
		}

		private void InitializeLayout()
		{
			base.Title = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "ÄÃ\u000E©Ñ/¹\u008B1"), 0, false);
			base.Width = 280.0;
			VBox layout = new VBox();
			Content = layout;
			layout.PackStart(CreateSectionLabel(DecodeString("\u009D°°\u0086\u0089\u0085ªekoayGnXYS)*z\t\u0007\u0005\u0011\u0003\u001BáØûõÔÏÇÂÎ", "æw¸·@"), true));
			ComboBox modeComboBox = new ___xxxx__x___xx__x__x___();
			modeComboBox.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0080¿\u008D\u008D\u008C\u0082¯``rnDLk_\\($5w!\u0003\n!\u0013ÐïýýüÒÄÛÕ", ""), 0, false));
			modeComboBox.Items.Add(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("", "Du\u0010C\u0081YÆ\u000CÔ\u0099VWÆ"), 0, false));
			modeComboBox.SelectedIndex = ((!_xxx_xx_x__x_x_x__xxxx_x) ? 1 : 0);
			layout.PackStart(modeComboBox);
			HBox countRow = new HBox();
			countRow.PackStart(new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString("\u0083²²\u0080\u008F\u0087¨geqc{AhZ[-'(x\u0008\u0014?\u001D)òâèüä", "\u0081\u0093|?üÜ"), 0, false)));
			ComboBox countComboBox = new ___xxxx__x___xx__x__x___();
			// Fills the items "1" through "20", so a stored count of 1 selects index 0 below and a
			// count of 20 selects index 19.
			for (int count = 1; count < 21; count++)
			{
				countComboBox.Items.Add(count.ToString());
			}
			countComboBox.SelectedIndex = _xxxxx__xxx______x_xxx_x - 1;
			countRow.PackStart(countComboBox);
			countRow.PackStart(new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(DecodeString(";\n\u001A\u0018çÿÀüÌÆÚÐØ\u0087£°´°\u0081Ã¡\u008BWeBmy@DL", "²\u008AÙQE\u0018Õ"), 0, false)));
			layout.PackStart(countRow);
			layout.PackStart(CreateSectionLabel(DecodeString("Ø÷õÅÄÚçÙ¯«¥½»¢\u0084\u0095\u0097lm?\\vTHWO+&>", "êÇ\u0018ÀX^\u0080ALæ"), false));
			CheckBox firstOptionBox = CreateOptionCheckBox(DecodeString("LCAQX6\u001B5;?\u0011\t\u0017>èéãùú\u008AèÚÐ¬£\u009A½³\u0096\u008D\u0099\u008Cs", "-\u0084,A\u0014"), ___x_xx___x_x_____xxxxx);
			exclusiveOptionBox = CreateOptionCheckBox(DecodeString("ï¦¦´»«´\u0088\u0098\u009Awou\\vGA[\\l\u00191%;\u000B\u0018'\u0012îýèþé×", ""), _xxx___xx_x___xxxxxxxx_);
			CheckBox thirdOptionBox = CreateOptionCheckBox(DecodeString("", "^\u0083Gû¥Þ)\u000C7´;"), _x_xxxx_x__x__x__xx_____);
			layout.PackStart(firstOptionBox);
			layout.PackStart(exclusiveOptionBox);
			layout.PackStart(thirdOptionBox);
			dependentOptionBox = CreateOptionCheckBox(DecodeString("/ææôûëôÈØÚ¶¬´\u0093·\u0084\u0080\u009C\u009D,LhtrPHVn)':15\u0010\u0018%\u0010ôïÁáôÆØáÙÍ££\u00A0¨", "¢²Ç_¡Xò"), _xxx____xxxx__xxx_x_xx_x);
			layout.PackStart(dependentOptionBox);
			layout.PackStart(CreateSectionLabel(DecodeString("sBBP_7\u001844>\u0012\u0008\u0010?ëèüøù\u008BåÝÙ\u00AD½«³", ""), false));
			CheckBox extraOptionBox1 = CreateOptionCheckBox(DecodeString("&\u0019ïïòìÍÃÁÕÏ§\u00AD\u0094¾¿\u0089\u0083\u0094ÔCjd~h@x[U4/'\"", "íÝí»\u0093\u00AD±\u000FVm"), ______x__xx____xx_x_x_x_);
			layout.PackStart(extraOptionBox1);
			CheckBox extraOptionBox2 = CreateOptionCheckBox(DecodeString("Wn~|CS|PP\">4<\u001B\u000F\u000C\u0018\u0014å§ÄîîÀß", "nÈ\u009C0\u001B\u001B\u001EF`"), _xx__xxx_x_x__xxx___);
			layout.PackStart(extraOptionBox2);
			CheckBox extraOptionBox3 = CreateOptionCheckBox(DecodeString("", "6VSÓ_]%½\u008Eà"), ___xx_x___xx_xxxxx);
			layout.PackStart(extraOptionBox3);
			// The delegate copies each control's state back into the static fields and maps the
			// count index back by adding one, so index 4 gives 5. It then stores the label of
			// __xxx_x__xxx_xxx_x_x_x in ___xxx_x___xx____x____x as the result and closes the
			// dialog.
			_x_xx__x___x_x__x__x__x_(delegate
			{
				_xxx_xx_x__x_x_x__xxxx_x = modeComboBox.SelectedIndex == 0;
				___x_xx___x_x_____xxxxx = firstOptionBox.State == CheckBoxState.On;
				_xxx___xx_x___xxxxxxxx_ = exclusiveOptionBox.State == CheckBoxState.On;
				_x_xxxx_x__x__x__xx_____ = thirdOptionBox.State == CheckBoxState.On;
				_xxxxx__xxx______x_xxx_x = countComboBox.SelectedIndex + 1;
				_xxx____xxxx__xxx_x_xx_x = dependentOptionBox.State == CheckBoxState.On;
				______x__xx____xx_x_x_x_ = extraOptionBox1.State == CheckBoxState.On;
				_xx__xxx_x_x__xxx___ = extraOptionBox2.State == CheckBoxState.On;
				___xx_x___xx_xxxxx = extraOptionBox3.State == CheckBoxState.On;
				___xxx_x___xx____x____x = __xxx_x__xxx_xxx_x_x_x.Label;
				Close();
			});
			_xx___x__x_xx_xxxxx___x();
			// The handler is subscribed after all boxes exist, and the direct call below applies
			// the same rule once. A dialog that opens with the exclusive option on therefore
			// already shows the dependent box cleared and disabled.
			exclusiveOptionBox.Toggled += delegate
			{
				UpdateDependentOption();
			};
			UpdateDependentOption();
		}

		private void UpdateDependentOption()
		{
			// Re-enabling does not restore the dependent box's earlier check, so it stays off
			// until the user sets it again.
			if (exclusiveOptionBox.State == CheckBoxState.On)
			{
				dependentOptionBox.State = CheckBoxState.Off;
				dependentOptionBox.Sensitive = false;
			}
			else
			{
				dependentOptionBox.Sensitive = true;
			}
		}

		/// <summary>
		/// Headings are bold, and every heading except the first gets a top margin of 15 to
		/// separate the groups.
		/// </summary>
		private Label CreateSectionLabel(string text, bool isFirst = false)
		{
			Label label = new _x_xx__xx_x__xxx_xx_x_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false));
			if (!isFirst)
			{
				label.MarginTop = 15.0;
			}
			label.Font = label.Font.WithWeight(FontWeight.Bold);
			return label;
		}

		/// <summary>
		/// Option boxes are indented by 20 under their heading and start on or off from isChecked.
		/// </summary>
		private CheckBox CreateOptionCheckBox(string text, bool isChecked)
		{
			return new __x__x_x______xxxxxxx__x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(text, 0, false))
			{
				State = ((!isChecked) ? CheckBoxState.Off : CheckBoxState.On),
				MarginLeft = 20.0
			};
		}

		/// <summary>
		/// XORs each character with a mask that starts at the sum of the key's first four
		/// characters, grows by 7 per position and is taken modulo 255. For example, a key summing
		/// to 100 gives masks 100, 107 and 114 for the first three characters. Applying it twice
		/// with the same key returns the input.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = data.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (char)(((int)c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
