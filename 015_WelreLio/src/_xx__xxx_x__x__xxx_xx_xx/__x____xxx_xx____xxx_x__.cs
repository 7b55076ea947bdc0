/*
 * Backs a tabbed Xwt window that declares many checkbox, combo box, text, password, label and
 * slider fields, and whose visible code covers construction and closing. The constructor passes
 * the window kind and argument to a setup call, runs a second setup call, attaches OnWindowClosed
 * and installs a close action that first checks an overlay. On close, the two slider values are
 * written into settings and a set of start values is compared with the current settings. If any of
 * them differ, a call that takes localized texts runs, and its result can schedule a delayed
 * follow-up call. Each close then ends by calling a method on a member of each element in a
 * collection fetched with Guid.Empty.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Design;
using WelreLio.ValviDex.Keyboard;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public partial class __x____xxx_xx____xxx_x__ : __x_x_xxxxxxxxx__xxx_x_x, ITabbedWindow
    {
        private _xx_xx__xxxxxxxxx_x_xx__ _context;
        private const int SliderScale = 10;
        /// <summary>
        /// The five start flags and three start texts are read only in OnWindowClosed. There each
        /// one is compared with a settings value, and any mismatch leads to the localized call.
        /// </summary>
        private bool _startFlag1;
        private bool _startFlag2;
        private bool _startFlag3;
        private bool _startFlag4;
        private bool _startFlag5;
        private string _startText1;
        private string _startText2;
        private string _startText3;
        /// <summary>
        /// When the close action installed by the constructor finds this overlay's flag true, it
        /// calls the overlay instead of closing the window.
        /// </summary>
        private ___x__xx__xx__xx__xxx_xx _overlay;
        private List<__x___x_xx__xxx_x__xx_x_> _entries;
        private _x_x____x_x_xx_x_x__xx _selector;
        private List<_x___xx__x___x_x_xxxxx__> _items;
        private Dictionary<int, _x___xx__x___x_x_xxxxx__> _itemsById;
        /// <summary>
        /// Read when the window closes. Its value divided by 10 becomes the stored float setting.
        /// </summary>
        private HSlider _scaleSlider;
        private Label _label1;
        private Label _label2;
        private HSlider _slider2;
        private CheckBox _checkBox1;
        private Button _button1;
        private CheckBox _checkBox2;
        private CheckBox _checkBox3;
        private CheckBox _checkBox4;
        private CheckBox _checkBox5;
        private CheckBox _checkBox6;
        private CheckBox _checkBox7;
        private CheckBox _checkBox8;
        private CheckBox _checkBox9;
        private ComboBox _comboBox1;
        private ComboBox _comboBox2;
        private ComboBox _comboBox3;
        private ComboBox _comboBox4;
        private ComboBox _comboBox5;
        private ComboBox _comboBox6;
        private CheckBox _checkBox10;
        private CheckBox _checkBox11;
        private CheckBox _checkBox12;
        private CheckBox _checkBox13;
        private CheckBox _checkBox14;
        private CheckBox _checkBox15;
        private CheckBox _checkBox16;
        private CheckBox _checkBox17;
        private CheckBox _checkBox18;
        private CheckBox _checkBox19;
        private CheckBox _checkBox20;
        private CheckBox _checkBox21;
        private CheckBox _checkBox22;
        private CheckBox _checkBox23;
        private CheckBox _checkBox24;
        private CheckBox _checkBox25;
        private CheckBox _checkBox26;
        private CheckBox _checkBox27;
        private CheckBox _checkBox28;
        private CheckBox _checkBox29;
        private CheckBox _checkBox30;
        private CheckBox _checkBox31;
        private CheckBox _checkBox32;
        private CheckBox _checkBox33;
        private CheckBox _checkBox34;
        private CheckBox _checkBox35;
        private CheckBox _checkBox36;
        private ComboBox _comboBox7;
        private ComboBox _comboBox8;
        private CheckBox _checkBox37;
        private CheckBox _checkBox38;
        private LinkLabel _linkLabel1;
        private LinkLabel _linkLabel2;
        private TextEntry _textEntry1;
        private Label _label3;
        private CheckBox _checkBox39;
        private CheckBox _checkBox40;
        private CheckBox _checkBox41;
        private CheckBox _checkBox42;
        private CheckBox _checkBox43;
        private CheckBox _checkBox44;
        private CheckBox _checkBox45;
        private CheckBox _checkBox46;
        private CheckBox _checkBox47;
        private CheckBox _checkBox48;
        private CheckBox _checkBox49;
        private CheckBox _checkBox50;
        private CheckBox _checkBox51;
        private CheckBox _checkBox52;
        private CheckBox _checkBox53;
        private CheckBox _checkBox54;
        private CheckBox _checkBox55;
        private CheckBox _checkBox56;
        private CheckBox _checkBox57;
        private CheckBox _checkBox58;
        private CheckBox _checkBox59;
        private CheckBox _checkBox60;
        private CheckBox _checkBox61;
        private CheckBox _checkBox62;
        private CheckBox _checkBox63;
        private ComboBox _comboBox9;
        private ComboBox _comboBox10;
        private ComboBox _comboBox11;
        private ComboBox _comboBox12;
        private ComboBox _comboBox13;
        private ComboBox _comboBox14;
        private CheckBox _checkBox64;
        private CheckBox _checkBox65;
        private CheckBox _checkBox66;
        private ComboBox _comboBox15;
        private ComboBox _comboBox16;
        private ComboBox _comboBox17;
        private ComboBox _comboBox18;
        private TextEntry _textEntry2;
        private TextEntry _textEntry3;
        private Button _button2;
        private Button _button3;
        private CheckBox _checkBox67;
        private CheckBox _checkBox68;
        private TextEntry _textEntry4;
        private TextEntry _textEntry5;
        private CheckBox _checkBox69;
        private TextEntry _textEntry6;
        private PasswordEntry _passwordEntry;
        private Label _label4;
        private Label _label5;
        private Label _label6;
        private Label _label7;
        /// <summary>
        /// Read when the window closes. Its value is cast to int and stored in settings.
        /// </summary>
        private HSlider _countSlider;
        private HSlider _slider3;
        private string _text1;
        private string _text2;
        private string _text3;
        private string _text4;
        private string _text5;
        private string _text6;
        private string _text7;
        private const int Size80 = 80;
        private const int Size280 = 280;
        private const int Size140 = 140;
        private const int Size250 = 250;
        private const int Size200 = 200;
        private const int Size150 = 150;
        private const int Size130 = 130;
        private const int Size100 = 100;
        private string _text8;
        private Widget _currentWidget;
        private const double ScaleMax = 3d;
        private const double ScaleMin = 1d;
        private const int MaxCount = 20;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the UTC time from just
        /// before setup begins.
        /// </summary>
        private DateTime _createdAt = DateTime.UtcNow;

        /// <summary>
        /// Both parameters have defaults, so a parameterless call uses the given kind and a null
        /// argument. Both values are passed unchanged to the first setup call.
        /// </summary>
        public __x____xxx_xx____xxx_x__(_xxxxx_x___x______xxx windowKind = _xxxxx_x___x______xxx.___x_x__xxx_x_xx_x___x_x, string argument = null)
        {
            __x____xxx____x_x_x__xxx(windowKind, argument);
            _x_x_xxx_xxxxx___xxxx__();
            // OnWindowClosed reads _scaleSlider and _countSlider, so both must be non-null by the
            // time Closed fires.
            Closed += OnWindowClosed;
            // When the overlay's flag is true, the action calls the overlay method and returns
            // without closing. Only a false flag reaches Close.
            __x_xxxxx__x_____x_xxx = () => { if (_overlay._xxxxx_xxx____x___x__x_x) { _overlay._xx___xxxxx__xx__x____xx(); return; } Close(); return; };
        }

        private void OnWindowClosed(object sender, EventArgs e)
        {
            // The slider value is cast to float and then divided by 10f, so a slider value of 25
            // is stored as 2.5f.
            __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.____x__xxxxxxxxxxx__xxx_ =
                (float)_scaleSlider.Value / 10f;
            // The cast truncates toward zero, so a slider value of 7.9 is stored as 7.
            __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx_x_x_xxxx__________x =
                (int)_countSlider.Value;
            // Because && binds tighter than ||, the IsMacOs test guards only the _startFlag5
            // comparison, and the _startText3 comparison counts on every platform. The string
            // comparisons use ==, which compares contents and treats two nulls as equal.
            if
            (
                 _startFlag2 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x_____xxx_xxx__x__x_ ||
                 _startFlag1 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_____xx__xxxxx__xxx ||
                 _startFlag3 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x_x_x_xxx_xx__x_x__x__x ||
                 _startText1 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxxx_xx__xxx___x___x ||
                 _startText2 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x__xxxx_x__xxxx_x_xx__ ||
                 _startFlag4 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._x__x_xxxxxxx_x_____xx ||
                 (
                 WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs &&
                 _startFlag5 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx__xxx____x____ ||
                 _startText3 !=
                 __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.__x___xxxx_x_x_xx_x_x__))
            {
                // The call receives two localized texts and an array of two more. Its string
                // result is compared by value against a further localized text, and only an exact
                // match schedules the follow-up.
                if
                (
                __x____x__x_xx_xxxx_xxx.__xxxx_x_xxx_xxxx____x_.__xxxx_x___x__x___xx_xxx(
                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("", "B\u009F¥¦MiRjzÓ¡"), 0, false),
                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("9íêþöÇ\u0089þÇÙ¥¯£½±\u0085\u0088\u0087ÕQobl~TYrT0\n860\u0002\t\0.îÜîýøáÍÔÜ£³", "¤|\u0016FÉ\u008C|"), 1, false),
                new string[] { WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("", "à\u0098B£\u0091©\u009F¯aúõ6x"), 0, false), WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("f^FM/)`\u001B3", "Û×b\u000E)úX"), 0, false) }) ==
                WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(__xx_x_xxxx___x__xxxx_x_("uK18<4O1\n\u0005", "äñ¶©ÀÞmð\u0096"), 0, false)
                )
                {
                    // Size100 is passed as the first argument. The delegate makes its single call
                    // with true and then returns false.
                    _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(Size100, delegate
                    {
                        __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.__x__x__xx__x__x__xxx__x(true);
                        return false;
                    });
                }
            }

            // This loop runs on every close, whether or not the settings comparison above found a
            // difference.
            foreach (
                _x_xx_x_xx_x_x__x__xxxx by in
                _x__x__x___x_x__xxxx_x.
                _xx__xxxx___x_________xx(Guid.Empty))
            {
                by._x_xxxx__x_x_xx_xxxx_x_x.
                __x_xx__x_xx_xx_____x_xx();
            }
        }
    }
}
