/*
 * A tabbed window that writes two slider values back to a shared object when it closes and reacts
 * if certain options have changed. The constructor passes the requested start page and optional
 * section to one setup call, runs a second setup call, attaches OnClosed to Closed and installs a
 * close delegate. That delegate either hands the request to a helper object or closes the window.
 * OnClosed stores both sliders, compares a set of cached bools and strings with the shared
 * object's current values and, if any differ, shows a translated prompt; one answer schedules a
 * delayed call with true. It then notifies each item listed for Guid.Empty.
 */
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio.Design;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class _x__x_x_xx_x_x_x____x_xx : _x__x_x__x__xx___xx_xxx_, ITabbedWindow
    {
        private _xxx_xx_x__x___xxxx__x __xx_x_xx_x___xxxx_____x;
        private const int _x__xx__xx_x__x__x_____ = 10;
        /// <summary>
        /// Cached flag that OnClosed compares with a stored value; a mismatch here alone is enough
        /// to raise the prompt.
        /// </summary>
        private bool ___xxxxx___x_xx_xxxxxxx_;
        /// <summary>
        /// Cached flag checked in OnClosed against the stored value; the || chain stops at the
        /// first mismatch.
        /// </summary>
        private bool _x_x_x__x_xx__x_____x___;
        /// <summary>
        /// Cached flag compared in OnClosed; any difference from the stored value leads to the
        /// prompt.
        /// </summary>
        private bool _xx__x_xx__x_xx_x___x;
        /// <summary>
        /// Cached flag compared in OnClosed in the same way as the flags above.
        /// </summary>
        private bool ____x____xx_x_x__x_xx__x;
        /// <summary>
        /// Only compared in OnClosed when PlatformInfo.IsMac is true; on other platforms a
        /// difference in this flag never triggers the prompt.
        /// </summary>
        private bool _xxxx_xx_xxx__xxx_xxx_xx;
        /// <summary>
        /// Cached text compared with != in OnClosed, which for strings is ordinal value equality,
        /// so null and an empty string count as different and raise the prompt.
        /// </summary>
        private string _xx____x___xxx_x______x_;
        /// <summary>
        /// Cached text compared in OnClosed with the same string equality rules as the field above.
        /// </summary>
        private string __x_xxx__xx__xx_xx_x_xxx;
        /// <summary>
        /// Cached text compared last in the OnClosed chain; a difference here still raises the
        /// prompt.
        /// </summary>
        private string _x_x__x__xxxx____xx_xxx_;
        /// <summary>
        /// Helper consulted by the close delegate: while its flag is set, a close request goes to
        /// its method and the window stays open.
        /// </summary>
        private _x__xxx_xx_x_xx__xx__xxx __x_____x__xx__x__xx__xx;
        private List<___x__x_xxxx_x_x_x___x_x> _xxxxxxxx_xxxxx__xx_x_x;
        private __xx__xx_xxx_xx_xxx__x _x__x__x_xx__xx___xx___;
        private List<_xx_xxxx_x___xxx__xxx_x_> __xxx_x__x____x___xx__x;
        private Dictionary<int, _xx_xxxx_x___xxx__xxx_x_> _____xx__xx__x_x_x_x__;
        /// <summary>
        /// OnClosed divides this slider's Value by 10 and stores the result as a float, for example
        /// 15 becomes 1.5f and 3 becomes 0.3f.
        /// </summary>
        private HSlider _x_xxx_x_x____x__xxx___;
        private Label __x___xxxxx_xx_xx___xx__;
        private Label _x___x______xx_xx___x_;
        private HSlider _xxxxxxxx_____xxxxxxx__;
        private CheckBox _xx__xx_____x_xx_x_xxxxx;
        private Xwt.Button ______x_x_xxxx___xx__x_x;
        private CheckBox ____xxx_xxx___x_xx_xx_x;
        private CheckBox _xxx_x__xx_xx__xxx_x____;
        private CheckBox _xxxx___xxx_x__xxx_x_xx_;
        private CheckBox ___x_xxxxx__x___xxxxxxx;
        private CheckBox __x___x____x__xxx_xxxxx_;
        private CheckBox _xxxxxx__xx__xx_xxx;
        private CheckBox __xx____xx_x__x___x___xx;
        private CheckBox ___x__x_xxx___xx__x_____;
        private ComboBox ____x____x_x____xxxx;
        private ComboBox ____x_xxx_xxx_xxx____x;
        private ComboBox __x__x__x_x____x_____x_;
        private ComboBox _________xxxx_xx_xx___x;
        private ComboBox _x__x_xxxxx___x___x____x;
        private ComboBox _xx__xxxxx_xxx_x__xxx___;
        private CheckBox _x_x_x_xx___xx_xxx_xx;
        private CheckBox ____xx__xxx______x_x_x;
        private CheckBox _xxx__xx_x_xxx_xx_x__;
        private CheckBox _xxxx_x_x_xxx___x_x___xx;
        private CheckBox _x_xx___xxxxx_xxx_____x;
        private CheckBox _x___x_xxx_x___x_x_x___;
        private CheckBox ____x_xx______x___x____;
        private CheckBox _xxx__xx_____x_xx___x_xx;
        private CheckBox __xx_xxxx_x__xxxxxx__x_x;
        private CheckBox ______x_____x______xxxxx;
        private CheckBox __xxxxx__xx_x_x___;
        private CheckBox _____xx_____xx__xx_x_x__;
        private CheckBox _xxx__xx____xx_xxxxx____;
        private CheckBox _x_x_x__x_x_xxxx_x_xxx;
        private CheckBox ___xx__x_x__xxxxx__xxxx;
        private CheckBox _______xx_x__xx_xxxx_x;
        private CheckBox __xxxxx__xxxxxx_x__x_x;
        private CheckBox __x_x__x_xxxx_xx_x__x_;
        private CheckBox _xx___x_xx__x__x_____x__;
        private CheckBox _x_xx___xx___x__xxx____x;
        private CheckBox _x_xx_xxxx_____xx__;
        private CheckBox ___x_x__xxxx_____x_xx;
        private CheckBox _xxxx__xxxxx__x__xxxx_xx;
        private CheckBox __xx_xxxx_x___x__xxxx;
        private CheckBox _x_xx_xx___xxxxx_____xx;
        private CheckBox ___x_x_xx_x___xxxx___xx_;
        private CheckBox _x_xx____x__x_xxx_x___xx;
        private ComboBox _____xx_x_xxx__x__xxx_xx;
        private ComboBox _x_x____x_x_x__xx__x_x_x;
        private CheckBox _xx_xx_xxx_xx__x_xxxx__;
        private CheckBox _x_x_xx____x_xx_xx______;
        private LinkLabel _x_x_xx_xxxxxx_xx__;
        private LinkLabel ____xxx_x__x_xxx_xx__xx_;
        private TextEntry _xx_____x___xxx_x__x;
        private Label ___xx_x__xxx_x_x__xx;
        private CheckBox __x_x_x___x_x_xxx_xxx_xx;
        private CheckBox _xxx____x____x__x___xxxx;
        private CheckBox _x_x____x_x_xx__x_xxxxxx;
        private CheckBox ___xx__x___xxxxx_xx_x_x;
        private CheckBox _x____x____xx__x_____xx;
        private CheckBox _xxx__x__xx_x_x____xxx_;
        private CheckBox _xxxxxx_x____x__x_xx;
        private CheckBox _x__xx_x_x_x___xx____xx_;
        private CheckBox _xx__x____xxx____x__xx_x;
        private CheckBox _xxxx__x____x___xxx_xxxx;
        private CheckBox _xxxx__xx_xxxx_____xxx__;
        private CheckBox ___xx_xxx_____x_x__x___x;
        private CheckBox _xxx_xxx__x_x___xx__x__;
        private CheckBox _xxx__x___xx___xxxx___x;
        private CheckBox __x_xxx__x_xxx_x_xx;
        private CheckBox _x__xx_xx_x__x__x___xx_;
        private CheckBox __xx_x_x__x____xx_x___xx;
        private CheckBox _xxxxx_xx__xxx_xx__xx_;
        private CheckBox _____x____xx_xxx_x_x;
        private CheckBox __xx_x_xx_xx___x_x____xx;
        private CheckBox _x__x__xxxx__xxxxxx__xxx;
        private CheckBox _x__xxx__x__x__xx_xxx_x_;
        private CheckBox __xx_xx_xxx__xx_x_xx_xx;
        private CheckBox _x_xxx_xxxx__xxx__xxxx_x;
        private CheckBox _x___x__xx_x__x_____xxxx;
        private CheckBox _________x_____x_xx_x_x;
        private ComboBox _x__xx__xxxx__xxxx_x_x__;
        private ComboBox __x______xxxxx___xx___xx;
        private ComboBox _x__xx___x_xxxxx_____x;
        private ComboBox _xxx__x___x_xxx__xx__x;
        private ComboBox _xxxx_x_x_x_x___x__x_;
        private ComboBox _xx___xxx__x__xxx_xxx;
        private CheckBox _____xxx_xxx_x_x_x;
        private CheckBox _____x_x__xx_x_xxxx_____;
        private CheckBox _xxx_xxx_x_x__x__x_xx_x;
        private ComboBox _x__x_x___xxx_x____x_xx;
        private ComboBox __xx__xx____x__xx_xxxx_;
        private ComboBox ____x_xxxxxx_xxx_xx___;
        private ComboBox __x___xxxxx__x__;
        private TextEntry _x_x___x_xx_xx_xx___xx;
        private TextEntry _xxxx_xx_xxx____x_x____x;
        private Xwt.Button ____x_xxx__xxxxxxxxx_;
        private Xwt.Button _x_xxx__x_xx_x_xxxx_x_x;
        private CheckBox ____xx__x____x_x_xx_xx;
        private CheckBox _x_xx_xxx__xx__x_xx_x__;
        private TextEntry __x_xx_x_x_x_x_xx_xx_x_;
        private TextEntry __x_____x_xx_xxxxx__xx_;
        private CheckBox _xx_x__x__xx_xxx_xxx__x;
        private TextEntry __xxx__xx_xx___xx_xx_x_x;
        private PasswordEntry _x___x_xx__xxx_x_xxx__xx;
        private Label __x____xxx___x_xx_x____x;
        private Label ______x_x_xx__x___xxx__;
        private Label _x__xxxxxxxx______x__x_x;
        private Label _xxx_xxx_xx__xx_x_x___x_;
        /// <summary>
        /// OnClosed casts this slider's Value to int, which truncates toward zero, so 7.9 is stored
        /// as 7.
        /// </summary>
        private HSlider _xxxxx_x_xxxxxx_xxx_;
        private HSlider __x__xxxxxx_x____xx__xxx;
        private string _xxxxxxxx_x_xx_xx__xxx_;
        private string ___x____xx___x_x_xx__x;
        private string ____x_x_xx__x__x__xx__;
        private string _x__x_x__x______x_x___x_;
        private string ____x_x_x_x_xxx_xxx__x;
        private string ___xxxx_xxx_xxxxxx_xx_x_;
        private string _x__xx_x_____x_xx_xx_;
        private const int _x_xxxx_x__x_xxxxx__x_x_ = 80;
        private const int _x___xxx_x__x_xx_xx_x__ = 280;
        private const int _x__xx_x_x_x_x___xxxxxx_ = 140;
        private const int __x_xx__xx___x_x_x_x____ = 250;
        private const int ___x__x________x___xxx_ = 200;
        private const int ___x_x_x_xxxx_x__xxx__x_ = 150;
        private const int _xx__xx__xx_xx__xx_xx__x = 130;
        /// <summary>
        /// Delay passed, together with the callback, to the scheduling call in OnClosed when the
        /// prompt returns the matching answer.
        /// </summary>
        private const int _xxxxxxxxxx_x___x__xxxxx = 100;
        private string _xx___x___xx__xxxxx_x_x_;
        private Widget _x_xxx__xxxxxx_xxx_x_x_;
        private const double _x__xxx_x_x_xx__x__xx__x = 3;
        private const double _xx_xx_____x_xx___xxxxx = 1;
        private const int _xxx____x_x________xx__ = 20;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the UTC time at which
        /// the instance was created.
        /// </summary>
        private DateTime __x_xxxxxx___xxx = DateTime.UtcNow;
		/// <summary>
		/// Both parameters are optional. Without arguments the window starts on the default page
		/// member and the section is null, and both values go unchanged to the first setup call.
		/// </summary>
		public _x__x_x_xx_x_x_x____x_xx(_x__x__xx__xxx__x_xxxx_ initialPage = _x__x__xx__xxx__x_xxxx_._xxxx_x__x_xxxx__xxx_x__, string initialSection = null) : base()
		{
			__xxxxx_x_xxx__x____x_(initialPage, initialSection);
			___x__xxxxx_x__xxxx__x();
			// Attached only after both setup calls have returned, so OnClosed cannot run during
			// setup.
			Closed += OnClosed;
            // Close requests go through this delegate. If the helper's flag is set, they are
            // redirected to the helper's method and return early without closing. Otherwise
            // Close() is called.
            _xx_x___xxx______x___x_x = delegate
            {
                if (__x_____x__xx__x__xx__xx._xxxx_xx_xx__x_x__x____x)
                {
                    __x_____x__xx__x__xx__xx.__xxx__x___x_x__xxxx__x();
                    return;
                }
                Close();
            };
		}

		private void OnClosed(object sender, EventArgs e)
		{
			// Both sliders are written back on every close, before the comparison and whatever the
			// prompt answer.
			_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.___xx___x_xx_xxxx__xxxx = (float)_x_xxx_x_x____x__xxx___.Value / 10f;
			_x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__x___xxx_x_x__x_____xxx = (int)_xxxxx_x_xxxxxx_xxx_.Value;
			// Any single difference between a cached field and the shared object's value is enough
			// to enter this block. The Mac-only term is grouped in parentheses so that IsMac gates
			// only its own comparison and not the rest of the chain.
			if (_x_x_x__x_xx__x_____x___ != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__xxxx___x_xxxx_x_xx_xxx || ___xxxxx___x_xx_xxxxxxx_ != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_xx____xxx__x__xxxx__x || _xx__x_xx__x_xx_x___x != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx_xxxxxx__xx___x_xx__ || _xx____x___xxx_x______x_ != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x_x_x_x_x__xxxxx__xx || __x_xxx__xx__xx_xx_x_xxx != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx___x_x__x_xx_x___xxx || ____x____xx_x_x__x_xx__x != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxxx_x_____xxx__xx_x_xx || (global::WelreLio.Common.PlatformInfo.IsMac && _xxxx_xx_xxx__xxx_xxx_xx != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xxx__xx__x__x_______xx_) || _x_x__x__xxxx____xx_xxx_ != _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__________xxxxx__x)
			{
				// Shows a prompt with a translated title, a translated message and two translated
				// option labels. The returned value is compared with another translated string,
				// and the delayed call is scheduled only when they are equal; any other answer
				// leaves the block without further action.
				if (_x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.____xx_xxx_x___x_xx_xx__(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxx_x__x__xxx_x_x__x___("~()#9:J;\0\u001CæâüðòÀÏÂ\u0096í£¾\u00A0º\u0090\u009D¶\u0098\u008CEeuuELCcQ\u0011-8?$\u000E\t\u0013\u001Eð", "\nTmn)$Z¾\u0090{ÒÕ8½"), 0, false), WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxx_x__x__xxx_x_x__x___("¶\u0090`d`q3tYW_%5+;?\u0006\u0019_*\u001AõùõéÖïßÅý\u00AD\u00AD½½\u0084\u009B»\u0099©dgv_GNJUI", "\u0093½E\\ñ[\u0005_"), 1, false), new string[]
				{
					WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxx_x__x__xxx_x_x__x___("", "FG}Öx\u000F\u0007g"), 0, false),
					WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxx_x__x__xxx_x_x__x___("", "g\u0080A)\u0096"), 0, false)
				}) == WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxx_x__x__xxx_x_x__x___("", "(\u0017ÎÕ5ü\u000E#ù"), 0, false))
				{
					// The callback is not run at once. It is handed to the scheduling call
					// together with the 100 delay constant.
					_____x______xx______xxxx.__x__xx_x_xxx_x____x_x__(_xxxxxxxxxx_x___x__xxxxx, () =>
					{
						// Passes true to the object's method, then returns false to the scheduling
						// call.
						_x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.__x_xx____xx_xx______xxx(true);
						return false;
					});
				}
			}
			// Runs on every close, whether or not the prompt was shown. It asks for the items
			// registered under Guid.Empty and calls the same method on a member of each item.
			foreach (_xxxx___x__x_xx_xxxxx__x @do in ___x__xx_x____x___x_xxx_.____x__x___x____xxx_xx_x(Guid.Empty))
			{
				@do._xx__x_x_x__xx_x_______x.__xxxx____x_x___xxxx_xx_();
			}
		}
    }
}
