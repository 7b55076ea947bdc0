/*
 * Defines the fields, constructor and close handling of a tabbed window built from many Xwt check
 * boxes, combo boxes, sliders, labels and text entries. The constructor hands the requested start
 * page and item to one setup method, runs a second setup method, hooks the Closed event and
 * installs a close-request delegate. When the window closes, two slider values are written into a
 * shared static object, and stored values are compared with that object's current ones. Depending
 * on which differ, the user may be asked a question in a two-button dialog and a refresh method
 * may run. After that, every item returned for Guid.Empty is told to act.
 */
using System;
using System.Collections.Generic;
using _xxxxx_x_xx_x_____x_x_x;
using ___x_xx_xx_x______x_xx_;
using _xxx__x_xxxxx__xxxxx___;
using _xxxx_x_x__x__xx_x_x_xx;
using _xxxxxxxxx___x______x__;
using __x_x_x__x_xxxx_x_x_;
using __x_xx___x_x_x__xxx_x_x;
using __xx_x_x__xx_x______x_x_;
using _xxxxxxx_x___x__x_xxxx;
using __xxxx_x_________xx_x_x;
using __x_____xxx_xxxxx___x;
using WelreLio.__________x_xxxx___xxx._________x___x___x___xx_x____;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio.___________xxx_x_____x_xx_;
using WelreLio._xxxxxxxx__x__x_x____;
using WelreLio.Design;
using WelreLio.__xx____x__xx_xxxxx__x_x;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
	public partial class __x__xxx____x__x_xxxx___ : ______x_xx___xx_x_xxxxx_, ITabbedWindow
	{
		private ___xx_xx_xx__xxxxxx__ _x__x_xxxxx___xx____x_x;
		private const int ___xx__x______xxxx_xx__ = 10;
		/// <summary>
		/// These bools and strings, together with the strings at 35 to 37, are compared one by one
		/// with properties of the shared static object when the window closes, and any mismatch
		/// counts as a change. Fields 30 and 31 feed a separate check from the rest.
		/// </summary>
		private bool _xx_x____x___x_xx_x__;
		private bool __x__x__x____xxxxx_xx___;
		private bool _x_xx_x__x_x_xxxx__x_x;
		private string _xx_xxxxx_x_____xxx__xx;
		private bool ___xxxxx_xxx___xxx_xx;
		private bool __xx_x_xx__xxx_x_xxx_;
		private bool _xx__xx_xx___xxx__xxxxx_;
		private string _xxxx__x__xx_x_x_xxx__;
		private string _____x_x_x_x__xx__x_xxx;
		private string ___xxxxxxxxx__x____x_;
		/// <summary>
		/// The delegate set in the constructor reads this field when it runs, not when it is built,
		/// so it must be assigned by then; it is dereferenced without a null check.
		/// </summary>
		private __x_x_x__x_xxxx_x_x_ ___xx_xx_x___xx_______x;
		private List<__x__xx_xx_xx___x__xxxx_> _x__xx___xxx_x_xxxxxx_xx;
		private _xx_xxxx_x_x___x___x__xx ___xx__xx_xxx___x_x_xx_;
		private List<_xxxx_x_x__x__xx_x_x_xx> _x__xxx_xxx____xx__xx__x;
		private Dictionary<int, _xxxx_x_x__x__xx_x_x_xx> ___x_xx_x__x_x_xx__xxxxx;
		const int __xxxxx_x_____x___xxxx = 80;
		const int _xxxxxxx_x___x__xx__xxx = 280;
		const int ____xx_xx__x_xx_x__x___x = 140;
		const int ____x_x__x_x____xx = 250;
		const int __x_xx____x____x__xxxx = 200;
		const int _____xxx___xx__x____xxx = 150;
		const int ____x_xxxx__x_x__xx_x_x = 130;
		const int ___x___x_xxx_x_x_xx_xxxx = 90;
		private string __xxx_x__xxx__x_xx_x____;
		/// <summary>
		/// On close its Value is divided by 10 and stored as a float, so a slider at 15 stores 1.5.
		/// </summary>
		Xwt.HSlider ____x___x_xxx_x___xx_x_x ;
		Xwt.Label ____xx_xxxxx_x___x____ ;
		Xwt.Widget ___x_x__xx__xxx_xxx___xx ;
		Xwt.Label __x_x_x__xx___x_x___x___ ;
		Xwt.HSlider __x_____xxx____x_x_x_x_ ;
		private Xwt.CheckBox _xx__x__x__x_xxx_xxx_xx;
		private Xwt.Button _xxx___x__xx___x_xx_x__;
		private Xwt.CheckBox _x_x_xxx___xx___x_xx__x;
		private Xwt.CheckBox __xx__x_x_xx__x___xx_xx_;
		private Xwt.CheckBox _x____x__xx___xx__x_xx;
		private Xwt.CheckBox _x_xxxx_xxx_xxxxx_xx_xxx;
		private Xwt.CheckBox _x___xx__x__xx_xxxx____x;
		private Xwt.CheckBox _xxxx___x__x__xx_xx_x;
		private Xwt.CheckBox ______xxxxx_x_xxx___x_xx;
		private Xwt.CheckBox _xx_xx_xxxxx_xx__x_xx;
		private Xwt.CheckBox _x_xxxxxx_x_x___x_x__x_x;
		private Xwt.ComboBox __x_xx__x_x__x___xxx____;
		private Xwt.ComboBox __x_x_x____x_____x___;
		private Xwt.ComboBox ___xx_xxx_x____x_xx___;
		private Xwt.ComboBox ___xx__xxxx_x_xxx__xx__x;
		private Xwt.ComboBox _xx_x_xxx___________xx_;
		private Xwt.ComboBox _______x_xxxxx_x__xx_x_x;
		private Xwt.CheckBox _x___xxx_xx____xx_x_x__;
		private Xwt.CheckBox ___xxx_xxx__x__x___xx_;
		private Xwt.CheckBox _xxxxxxxxxx___x__xxxx_;
		private Xwt.CheckBox ___x__xxx____x_x__xx__x;
		private Xwt.CheckBox __x_xxx__xx_xxx_x____x;
		private Xwt.CheckBox _x__x____xxxx_xx_xxx_;
		private Xwt.CheckBox __xxxx__x__x__xxxx_x_xx;
		private Xwt.CheckBox __x__xx___xxxxx___xx____;
		private Xwt.CheckBox _x___x_x___x_________xxx;
		private Xwt.CheckBox _xxx_x__x_x_x___x__x_xxx;
		private Xwt.CheckBox _x_xx__xxxxxx__xxx_x__x_;
		private Xwt.CheckBox _xx_xx_____xx_xxx_xxxxx_;
		private Xwt.CheckBox ___xx___xx___xxx____x_xx;
		private Xwt.CheckBox ____x_x___x_x_x_x_x__x_;
		private Xwt.CheckBox __x__xx__x_xxx_x_x__x___;
		private Xwt.CheckBox _xxx__x_xxx_xx___x_xxx;
		private Xwt.CheckBox _x___xx__x_xxx_xx_x__;
		private Xwt.CheckBox ____x__x__xx_x___x_xxxxx;
		private Xwt.CheckBox _xx_x__xxx_xx_x__x____x_;
		private Xwt.CheckBox ______x____x_x___xx_x__;
		private Xwt.CheckBox _x__x_x__x_x__xx__x_x_xx;
		private Xwt.CheckBox ___xx___xxxxx_xxxxxxx_x_;
		private Xwt.CheckBox _xxxxxxx_x___xxx_xxx_x_x;
		private Xwt.CheckBox _xxxxx___xx__xx___xxx;
		private Xwt.CheckBox __x_x_x_xx____xx__x___xx;
		private Xwt.CheckBox ___xxx__x____x_xx_x;
		private Xwt.CheckBox _x____xx__xx_xxx_x_xx;
		private Xwt.ComboBox _x___x___x____x_xxxxx__;
		private Xwt.ComboBox __x__xx__x__xx_x___xx__;
		private Xwt.CheckBox _____x________xx______;
		private Xwt.CheckBox _x__x___xxx_xx__x_xx_x__;
		private Xwt.LinkLabel _xxxx_xxx_xx__x_xxx_xx__;
		private Xwt.LinkLabel _x__x_____xx____xx__x_x;
		private Xwt.TextEntry ____x_x_xxx_x_xx____;
		private Xwt.Label _xx_xxx___x_x_xxx__xxxxx;
		private Xwt.CheckBox ___xxx____xxxx___xxx;
		private Xwt.CheckBox ______xx_x__x_x_xxxx_xxx;
		private Xwt.CheckBox _x_xxx__x_x____x_xx__x__;
		private Xwt.CheckBox _x____x__xxx_x___x;
		private Xwt.CheckBox __xxx__x_x______xxx_xxxx;
		private Xwt.CheckBox ___xx_xxxxxx__xxx_x_xxx;
		private Xwt.CheckBox _x_x_xxxxx_xx__xx__xx__x;
		private Xwt.CheckBox ___xx___xx__x___x__x__x;
		private Xwt.CheckBox _x_xxxxx_____xx_____x___;
		private Xwt.CheckBox _x_xxxx____xx__xx__x__xx;
		private Xwt.CheckBox _x__x__xx_xxxx_x_x__xx;
		private Xwt.CheckBox ______xxxxxxxxxx___xxx_;
		private Xwt.CheckBox ____x_xx____xx_x_x__xxx;
		private Xwt.CheckBox ___x_xxxxx_xx____x_x__x_;
		private Xwt.CheckBox ____x_x__xx_x;
		private Xwt.CheckBox _xx__xxx__xxx_x__x_xxxxx;
		private Xwt.CheckBox _xx____x_x_x__xx_x__x_;
		private Xwt.CheckBox _xxxxxxxxxxx_xx__xxxxxx_;
		private Xwt.CheckBox __x___x_xxx_x_xxxx____xx;
		private Xwt.CheckBox _xxx__xxx_xxxxx_x_xx_x;
		private Xwt.CheckBox __x__x__x_x_x___xx_xxxx;
		private Xwt.CheckBox _xxxx___xx_xx____xxxx_x_;
		private Xwt.CheckBox ____x_____x_xxx_____x__;
		private Xwt.CheckBox ___xx_xx__x_x_x___x___x;
		private Xwt.CheckBox __x_xx_x_xx_x__x_xxxx__;
		private Xwt.CheckBox ___xxx_x_xx_x_x_xx____;
		private Xwt.ComboBox __xxx_xx__x_____x____;
		private Xwt.ComboBox _x_x__xx_x___x_x__x___x;
		private Xwt.ComboBox ______xxx____x_x______x;
		private Xwt.ComboBox __xxxx_x_x_xxx_x__xxxxx;
		private Xwt.ComboBox _x_x_xxxxxx__x_xx_xx_x__;
		private Xwt.ComboBox _xx_xxx_xxxx_x___xx___x_;
		private Xwt.ComboBox _xx__x_____xxxxxx__x_x_;
		private Xwt.CheckBox _xx__x__x_xx__xx_____;
		private Xwt.CheckBox _x_x_xxx_xx__x_x_x_x;
		private Xwt.CheckBox _xxxx_xxxx_xxxx____x_xxx;
		private Xwt.ComboBox _xx___xxxxx____xx__xx_xx;
		private Xwt.ComboBox __xxxxx___xx______x____;
		private Xwt.ComboBox _xxx_xx_xxx__xx___xxx_xx;
		private Xwt.ComboBox ___x_x_x__xx_xxxxx_x;
		private Xwt.ComboBox _xx___xx__x_xx___x_x___x;
		private Xwt.ComboBox __x_____xxx_xxxxx___x;
		private Xwt.TextEntry _xxx______xx__x___xx_x_;
		private Xwt.TextEntry _xx__x_x_xxx_x_x_x__x___;
		private Xwt.Button _xx____xx_xxxxxx_x___xx_;
		private Xwt.Button ___x____x_xx__xxx___xxx_;
		private Xwt.CheckBox _x_xx__x__xx_x_x_x____x_;
		private Xwt.CheckBox ___xxxx__x_x_x__xx_x____;
		private Xwt.CheckBox _xx_x__x_x_xxx_x______xx;
		private Xwt.TextEntry _x____x_x__x__xxxx_x__x_;
		private Xwt.TextEntry _x_x_xx_xx______xxxx___;
		private Xwt.TextEntry _x__x__xx__xx_xx_xxx_xx_;
		private Xwt.CheckBox __xxx_x_x_____x__x_x__xx;
		private Xwt.TextEntry _x_x__x__x__x____xx____;
		private Xwt.PasswordEntry _xx__x_x__x__xx____xxxx_;
		private Xwt.Label __x_xx__x_x____xxxx___;
		private Xwt.Label __x__x__x___x_xx___xx__;
		private Xwt.Label _x___xxx___x_x_x____x_x;
		private Xwt.Label _xxxxx_xx__xxx_xx_xx_x_x;
		private Xwt.Label _x_x_x_x_x__xxxx_xxx__x_;
		private Xwt.Label _xx__xx___xx_x____xx___;
		/// <summary>
		/// On close its Value is cast to int and stored, and the cast truncates toward zero, so 7.9
		/// is stored as 7.
		/// </summary>
		private Xwt.HSlider _x___x__xx_x_x__xx_xx_x;
		private Xwt.HSlider _x____x_xx__x_x__x__x__x;
		private string _x__x_____x___x_xx__xxxx;
		private string _x__x_x_x___x_____x_x_xx;
		private string _x_x______xxxx___x__xxxx;
		private string __xx___xxxx_xxx_xx_x__xx;
		private string ___x_____x_xxx___xxxxxx_;
		private string __xxxxx_x___xx_xxxx_xxx;
		private string ___xx__xxxx_x_xxxx_____x;
		private const double __xxxx__xx_xxxx___x__xx = 3d;
		private const double _x_xxxxx_xxxx__xxx_____ = 1d;
		private const int _xx__x_x_x_x_x_xxxxxx__x = 20;
		/// <summary>
		/// Field initializers run before the constructor body, so this holds the UTC time at which
		/// the instance was created.
		/// </summary>
		private DateTime _xx__xx_xxxx__x_x_x__x_x = DateTime.UtcNow;

		/// <summary>
		/// startPage defaults to one enum member and startItem to null, and both go only to the
		/// first setup call, so a null startItem is passed on unchanged.
		/// </summary>
		public __x__xxx____x__x_xxxx___(_x_____x__xxx_x____xxx__ startPage = _x_____x__xxx_x____xxx__.__xx_x_x__xx_x______x_xx,
			string startItem = null)
		{
			_xxx___x_xxx__xxxxxxx___(startPage, startItem);
			_x_x____x__x__x__x_xxx_x();
			// The handler is attached once per instance. It writes the slider values back and then
			// checks the stored values for changes.
			Closed += _xxx___xx____x__xx_xxx_;
			// On a close request the delegate asks the object in ___xx_xx_x___xx_______x: if its
			// flag is set, that object's method handles the request and the window stays open;
			// otherwise the window closes.
			_xx__x_x_x____x_x_x_xxx = () =>
			{
				if (___xx_xx_x___xx_______x.__xxxx__xxxx__x____x_x)
				{
					___xx_xx_x___xx_______x._x___x_x_xx__xx__xx_x__();
				}
				else
				{
					Close();
				}
			};
		}

		private void _xxx___xx____x__xx_xxx_(object sender, EventArgs e)
		{
			// The cast to float happens before the division by 10f, so the fraction is kept; a
			// Value of 3 stores 0.3.
			__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_x___xx___xx__xxx__x_x
				= (float)____x___x_xxx_x___xx_x_x.Value / 10f;
			__x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_____x_x__xx_x__xxx
				= (int)_x___x__xx_x_x__xx_xx_x.Value;
			// Because && binds tighter than ||, the comparison of _xx__xx_xx___xxx__xxxxx_ counts
			// only when the static flag ________x_xx_x_xxxxxxxx is true, while every other
			// comparison counts unconditionally. A difference in any one of them is enough to
			// reach the dialog. The string fields compare by value, since != on string compares
			// contents.
			if (__x__x__x____xxxxx_xx___ != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx___xxxxx__xx__x_x_x ||
				_xx_x____x___x_xx_x__ != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xxx_xx_x__________x_xxx ||
				___xxxxx_xxx___xxx_xx != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xx___x_______xx_xx___ ||
				_xxxx__x__xx_x_x_xxx__ != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___xxx____xxx________ ||
				_____x_x_x_x__xx__x_xxx != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___xx__x_x_x_x___x______ ||
				__xx_x_xx__xxx_x_xxx_ != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x___x_xx_x__x___x ||
				WelreLio._xxxxx_xx____x__xx_x_x_.______x_xx___x__xxxxx_xx.________x_xx_x_xxxxxxxx && _xx__xx_xx___xxx__xxxxx_ != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.__x_x_x___xx__xxxx ||
				___xxxxxxxxx__x____x_ != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___x_xxxx_xx___x_xx_x)
			{
				// Shows a dialog with a localized title, a localized message and two localized
				// button labels. It then compares the returned text with one more localized
				// string, so only an answer equal to that text leads on.
				if (__x__x____xx__x___x___xx.__xx_x_xxx_xx__x__x_x__x.__xx_xx________xx_x__x__(
					WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xx_x__xxxxx___x_xxxxx_x("", "\u00ADKN\u0090:\u0012QElÏ"), 0, false),
					WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xx_x__xxxxx___x_xxxxx_x("hZ[-'(x\r\u0016\u000E\u0014\u001CòâàöùÐ\u0084ãÝÌ²¬¦¯¤\u0086\u0082´\u0096gcs~Q}_c_.)\u0016<\u0007\r\u000C\u0002", "u\u0094\u00ADtùî¹é?I"), 1, false),
					new string[]
					{
						WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xx_x__xxxxx___x_xxxxx_x("Ù×ÝÄØÐë\u0095¶©", "|ä\r-\u0092<\u0082"), 0, false),
						WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xx_x__xxxxx___x_xxxxx_x("_Q_FV.i\0:", "æ©\u007F\rMEWô¸"), 0, false),
					} ) ==
					WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_xx_x__xxxxx___x_xxxxx_x(
						"WiW^^V\u0011\u001F('", "gù\u0011¢qïs=ö"), 0, false))
				{
					// The scheduled callback passes true to __x___xxxxxx_xx___ and then returns
					// false. The call happens through the scheduler with 100 as its first
					// argument, not directly inside this handler.
					_xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(100, () =>
					{
						__x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x.__x___xxxxxx_xx___(true);
						return false;
					} );
				}
			}

			// This check is independent of the one above, so a single close can both show the
			// dialog and run _x_x_xx__xxxxx____x_xx() when both groups of values have changed.
			if (_x_xx_x__x_x_xxxx__x_x != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._xx_x__xxx_x_xx____x_x__ ||
				_xx_xxxxx_x_____xxx__xx != __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x.___x_x_xxxxx______x_____)
			{
				__x__x____xx__x___x___xx._x_x_xx__xxxxx____x_xx();
			}

			// Runs on every close, whether or not any value changed. Each item returned for
			// Guid.Empty has the method called on its ___x_x_xx_x_xx_xx_xxxx_ member, and an empty
			// result simply skips the loop.
			foreach (_xx_xxxxx_x_xxxx__x__xx item in _x_x_xxxx__xx_______xx._x_xxx_____xxx____xxxxx(Guid.Empty))
			{
				item.___x_x_xx_x_xx_xx_xxxx_.__x__x_x__xx_x_xxx__x__x();
			}
		}
	}
}
