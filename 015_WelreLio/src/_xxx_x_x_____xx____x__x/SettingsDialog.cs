/*
 * Settings dialog that, on close, writes two slider values into a shared settings object. It then
 * compares stored snapshot fields with that object's current values, which decides whether to ask
 * the user a question and schedule a follow-up call, and whether to run a reload call. The
 * constructor runs two setup calls, hooks Closed to HandleClosed, and installs a delegate that
 * either forwards to the active editor or closes the window. The snapshot fields must be set
 * before the dialog closes, because HandleClosed reads them every time. DecodeString builds the
 * strings passed to the question from encoded literals with a key-derived XOR.
 */
using System;
using System.Collections.Generic;
using WelreLio.Data;
using WelreLio.Utils;
using WelreLio.garvabex;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx_x_x_____xx____x__x
{
	public partial class SettingsDialog : ______x_x__xx_xx_xxx_, ITabbedWindow
	{
		private ___xxx____xx_xx___x___xx settingsContext;

		/// <summary>
		/// Factor between slider positions and stored values. HandleClosed divides by the same
		/// factor, written there as the literal 10f.
		/// </summary>
		private const int SliderScale = 10;

		/// <summary>
		/// Restart flag and text snapshots. HandleClosed compares each with the current settings
		/// value, and any mismatch raises the question.
		/// </summary>
		private bool originalRestartFlag1;

		private bool originalRestartFlag2;

		/// <summary>
		/// Reload snapshots. A mismatch with the current settings runs the reload call instead of
		/// asking the user.
		/// </summary>
		private bool originalReloadFlag;

		private string originalReloadText;

		private bool originalRestartFlag3;

		private bool originalRestartFlag4;

		private bool originalRestartFlag5;

		private string originalRestartText1;

		private string originalRestartText2;

		private string originalRestartText3;

		/// <summary>
		/// Used by the close delegate, so it must be non-null whenever that delegate runs.
		/// </summary>
		private _x__x__x__xx_x____x_x_ activeEditor;

		private List<_xx_x__xx_x_x_x__xx__xxx> entries;

		private _xx_x___xx_xx_______x currentItem;

		private List<_x__x_xx_xxx___x__x_x> options;

		private Dictionary<int, _x__x_xx_xxx___x__x_x> optionsById;

		private HSlider scaleSlider;

		private Label label1;

		private Label label2;

		private HSlider secondSlider;

		private CheckBox checkBox1;

		private Button button1;

		private CheckBox checkBox2;

		private CheckBox checkBox3;

		private CheckBox checkBox4;

		private CheckBox checkBox5;

		private CheckBox checkBox6;

		private CheckBox checkBox7;

		private CheckBox checkBox8;

		private CheckBox checkBox9;

		private CheckBox checkBox10;

		private ComboBox comboBox1;

		private ComboBox comboBox2;

		private ComboBox comboBox3;

		private ComboBox comboBox4;

		private ComboBox comboBox5;

		private ComboBox comboBox6;

		private CheckBox checkBox11;

		private CheckBox checkBox12;

		private CheckBox checkBox13;

		private CheckBox checkBox14;

		private CheckBox checkBox15;

		private CheckBox checkBox16;

		private CheckBox checkBox17;

		private CheckBox checkBox18;

		private CheckBox checkBox19;

		private CheckBox checkBox20;

		private CheckBox checkBox21;

		private CheckBox checkBox22;

		private CheckBox checkBox23;

		private CheckBox checkBox24;

		private CheckBox checkBox25;

		private CheckBox checkBox26;

		private CheckBox checkBox27;

		private CheckBox checkBox28;

		private CheckBox checkBox29;

		private CheckBox checkBox30;

		private CheckBox checkBox31;

		private CheckBox checkBox32;

		private CheckBox checkBox33;

		private CheckBox checkBox34;

		private CheckBox checkBox35;

		private CheckBox checkBox36;

		private CheckBox checkBox37;

		private ComboBox comboBox7;

		private ComboBox comboBox8;

		private CheckBox checkBox38;

		private CheckBox checkBox39;

		private LinkLabel linkLabel1;

		private LinkLabel linkLabel2;

		private TextEntry textEntry1;

		private Label label3;

		private CheckBox checkBox40;

		private CheckBox checkBox41;

		private CheckBox checkBox42;

		private CheckBox checkBox43;

		private CheckBox checkBox44;

		private CheckBox checkBox45;

		private CheckBox checkBox46;

		private CheckBox checkBox47;

		private CheckBox checkBox48;

		private CheckBox checkBox49;

		private CheckBox checkBox50;

		private CheckBox checkBox51;

		private CheckBox checkBox52;

		private CheckBox checkBox53;

		private CheckBox checkBox54;

		private CheckBox checkBox55;

		private CheckBox checkBox56;

		private CheckBox checkBox57;

		private CheckBox checkBox58;

		private CheckBox checkBox59;

		private CheckBox checkBox60;

		private CheckBox checkBox61;

		private CheckBox checkBox62;

		private CheckBox checkBox63;

		private CheckBox checkBox64;

		private CheckBox checkBox65;

		private ComboBox comboBox9;

		private ComboBox comboBox10;

		private ComboBox comboBox11;

		private ComboBox comboBox12;

		private ComboBox comboBox13;

		private ComboBox comboBox14;

		private ComboBox comboBox15;

		private CheckBox checkBox66;

		private CheckBox checkBox67;

		private CheckBox checkBox68;

		private ComboBox comboBox16;

		private ComboBox comboBox17;

		private ComboBox comboBox18;

		private ComboBox comboBox19;

		private ComboBox comboBox20;

		private ComboBox comboBox21;

		private TextEntry textEntry2;

		private TextEntry textEntry3;

		private Button button2;

		private Button button3;

		private CheckBox checkBox69;

		private CheckBox checkBox70;

		private CheckBox checkBox71;

		private TextEntry textEntry4;

		private TextEntry textEntry5;

		private TextEntry textEntry6;

		private CheckBox checkBox72;

		private TextEntry userNameEntry;

		private PasswordEntry passwordEntry;

		private Label label4;

		private Label label5;

		private Label label6;

		private Label label7;

		private Label label8;

		private Label label9;

		private HSlider countSlider;

		private HSlider fourthSlider;

		private string savedText1;

		private string savedText2;

		private string savedText3;

		private string savedText4;

		private string savedText5;

		private string savedText6;

		private string savedText7;

		private string currentSection;

		private Widget currentPage;

		private const int SmallWidth = 80;

		private const int WideWidth = 280;

		private const int MediumWidth = 140;

		private const int LargeWidth = 250;

		private const int EntryWidth = 200;

		private const int ComboWidth = 150;

		private const int ButtonWidth = 130;

		private const int NarrowWidth = 90;

		private const double OuterPadding = 3;

		private const double InnerPadding = 1;

		private const int RowSpacing = 20;

		/// <summary>
		/// Set in UTC when the instance is constructed, before the constructor body runs.
		/// </summary>
		private DateTime openedAt = DateTime.UtcNow;

		public SettingsDialog(_xxx__x___xxxxxxxx_x_xx initialTab = _xxx__x___xxxxxxxx_x_xx._xxxx___xx__xx_x_x__x__x, string initialSection = null)
		{
			_x_x_xxx_x____x___xxxx_x(initialTab, initialSection);
			_x___x___xx__x___x_____();
			// Hooking Closed writes settings back on every close path, including the Close() call
			// in the delegate below.
			base.Closed += HandleClosed;
			_x_xx___x_x_x_x____x_x_x = delegate
			{
				// When the editor reports this flag, the request goes to the editor and the dialog
				// stays open.
				if (activeEditor.____x_xxxx__xxxxx__xxx_x)
				{
					activeEditor._xx___xx_x_xx__xxx__x_xx();
				}
				else
				{
					Close();
				}
			};
		}

		private void HandleClosed(object sender, EventArgs e)
		{
			// The stored value is the slider position divided by ten, so a position of 15 is
			// stored as 1.5f.
			__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x__xxx_xxxxx__x__x_xx = (float)scaleSlider.Value / 10f;
			// The cast truncates toward zero, so a slider value of 7.9 is stored as 7.
			__x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__x__xxx___x__x___x_ = (int)countSlider.Value;
			// Flag 5 counts only on Windows. On other platforms a change to it alone never raises
			// the question.
			if (originalRestartFlag2 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxxx___x_____x_____x__x || originalRestartFlag1 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xxx_x_xxxx___xxx__x_x_ || originalRestartFlag3 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__x_x____xx_xxxx__xxx || originalRestartText1 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxx___x____x___x__xx_x_ || originalRestartText2 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x_xx_x_x__x_x_xxx__xx_x || originalRestartFlag4 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.____xxx_xxxxxxx_x__xx || (garvabex._x________xxxx_x_x_x__x.IsWindows && originalRestartFlag5 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xxxxxx_x__x___xx_x_x_x) || originalRestartText3 != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._xxx_x____x_x____x__xx_)
			{
				// The question takes a title, a message and two option strings. The follow-up is
				// scheduled only when the returned string equals the first option, which is built
				// with the same arguments.
				if (__x_x_____xx___x___xx_xx.__x___xxxx_x_x_x_x_x_x_x.__x_x______xxx_xxx_xx_x_(_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("J|}OEV\u0016o4(2>\u0010\u000C\u001E\u0014\u001Bö¢ÁÿÒÜÎÄÉ\u0082¤\u00A0\u009A\u0088\u0086\u0080\u0092\u0099w_}MALKpZ%/2,", ""), 0, false), _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", "ZùqØ\u001C]"), 1, false), new string[2]
				{
					_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ""), 0, false),
					_xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("ØÔÜÛÙÓê\u0085½", "äçvW\u0011ó"), 0, false)
				}) == _xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(DecodeString("", ""), 0, false))
				{
					// Defers the call by 100 instead of running it inside the close handler. The
					// callback passes true and returns false.
					__xxx__xxxxxx_xx_x_xxx.____x_xxx_xxxx_x___x_x(100, () =>
					{
						__x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.____xxx___xx_xx___x_xx(true);
						return false;
					});
				}
			}
			// Runs after the restart check, whether or not the question was shown.
			if (originalReloadFlag != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______.__xxx___x_xx_x_x____xx || originalReloadText != __x_x_____xx___x___xx_xx.____x_x_xxxx_x_x_x______._x___x_x__x_x_x__x_xx_xx)
			{
				__x_x_____xx___x___xx_xx._x__x____xxxx___xx___xx_();
			}
			// Runs on every close, even when nothing changed, and calls the method on each item
			// returned for Guid.Empty.
			foreach (_x_xxxx___x__x_xxx__xx__ item in __xx____x_x_xxx_x_x__xx_._x_x_xxxx_x_xxx__xx_x(Guid.Empty))
			{
				item._x__x_xx___xxxxx_x_x_xxx.__xx___xx__x__xx_xxxx_x_();
			}
		}

		/// <summary>
		/// The key must have at least four characters, or key[3] throws IndexOutOfRangeException,
		/// and only the first four are used. Their code units are summed and truncated to a 16-bit
		/// char c. Each character i is XORed with (c + 7i) % 255, so every mask lies in 0..254 and
		/// encoding twice with the same key gives back the input. For example, key codes 1, 2, 3, 4
		/// give c = 10, with masks 10, 17 and 24 for the first three characters. An empty encoded
		/// string returns an empty string.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)((uint)key[0] + (uint)key[1] + (uint)key[2] + (uint)key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
