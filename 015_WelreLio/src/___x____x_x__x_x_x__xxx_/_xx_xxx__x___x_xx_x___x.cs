/*
 * Builds a tabbed Xwt window that keeps one field per checkbox, combo box, slider, label and text
 * entry, plus cached flags and strings. The constructor runs two setup calls with its arguments,
 * subscribes to the window's Closed event and stores a delegate that decides how a close request
 * is handled. On close, slider values are written into a shared settings object. The cached values
 * are then compared with that object, and a mismatch leads to a prompt and possibly a deferred
 * platform call. Finally, each instance returned by a Guid.Empty lookup is told to run a follow-up
 * method.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using Xwt;
using WelreLio.Design;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public partial class _xx_xxx__x___x_xx_x___x : __xxxxxx__xxxxx___x_x_xx, ITabbedWindow
    {
        private XTabBar _xxx_x__x_x__x_x_x__x__;

        private const int _xx__x_x___xxxx_x_xxx___ = 10;

        /// <summary>
        /// These five flags and the three strings below are checked in the Closed handler against
        /// fields of the shared settings object, and any difference is what raises the dialog. The
        /// flag ___x__xx___xx_x_x_____xx takes part only on macOS.
        /// </summary>
        private bool ___x__x__xx__xx__xx___xx;

        private bool __xxxx___xx__xx_xx_xxxx_;

        private bool _xx___x___xx_x_x_xx_;

        private bool ___x_x_xxx_xx____xxxxx_;

        private bool ___x__xx___xx_x_x_____xx;

        private string ___x_x_x__xxx__x_____xxx;

        private string _xxxxxx_xx___x_x_xxx__;

        private string _xxxxxx______x___x_xx___;

        private ___x_xx_x__x_xx____xx___ _xxx_x___xx_x__xx__x_x;

        private List<_x_x_xx_x__xxx__xxx_x__> ___x__xxx_xxx_x__x_x__x;

        private ___xx____x__x___x__x_ _x__xxx__xx_x_______xxx_;

        private List<_xxx___xx_____xx> _x_xxxx_x__xxx___x_x_;

        private Dictionary<int, _xxx___xx_____xx> _x_x___xxx_x____x_xxxxxx;

        private HSlider _xxx____xxxx__xxx_xx__x_;

        private Label ______x__xx___xx__xx_x__;

        private Label _x_xxx_xxxx_xxx_xxxxx;

        private HSlider __x__xx____x____x__x_;

        private CheckBox _xx__x___xx__x___x___;

        private Button _xxxxx__x_x___x_xx_xxx__;

        private CheckBox ____xx_x_x__x_x____x_;

        private CheckBox _x____xxx___xxx____xxx_x;

        private CheckBox _x_x_x_x__x__________;

        private CheckBox _xx__xxxxxx_x_xx___x__x_;

        private CheckBox __xxxxxxxxx_x___x_xx___x;

        private CheckBox _x___xx_xx_xx_x__x__xxxx;

        private CheckBox _x_x__xxx___x_x___x;

        private CheckBox ____x_xx_xxx___xx__x__;

        private ComboBox ___x_x____x__x_______x;

        private ComboBox _xxxxxxxx__xxx_xx_x__x__;

        private ComboBox _xx_xx_xxxx_x_x___xxx_xx;

        private ComboBox __xx_xxx_xx_xxx_x_x___x;

        private ComboBox _xxxx___xx__xxx_xxxx__;

        private ComboBox _______xxxxxx_xx_xx_xx_;

        private CheckBox __xx__xxxxx_xx_x_xxx__x_;

        private CheckBox ______x_xxxx_xx_xx_xx_;

        private CheckBox _x_x_xxxx_xxx___xx_xxxxx;

        private CheckBox _x__xx__x_xx__xxxx_xx_;

        private CheckBox _x__xx__x__xxx_xxx_x_x__;

        private CheckBox ______xxx_xx_xx_xxx__;

        private CheckBox __xx_xxxxxxxx___x_xx___x;

        private CheckBox _xxxx_x_xx_xx___xxxx__x;

        private CheckBox _xx_xx_xx_xxx_xxx___x_x_;

        private CheckBox _xxxx___x_xxx_xxx_x_x__;

        private CheckBox _x______x___x__xx__x_xx_;

        private CheckBox _xx_xx_xx______xxxxx_xx_;

        private CheckBox _x___xxx__xx___xx___x_;

        private CheckBox ____x__x__xxx____x_____;

        private CheckBox _xxxxx___x_x_xx_xxxx__;

        private CheckBox _x___xxxxxx__xxxxx_xxx;

        private CheckBox ______xx_xxx_x_xxx_xxxx;

        private CheckBox _xxxx___xxx_x___x_xx__x;

        private CheckBox _xxxx_x_xx___xx_x___x___;

        private CheckBox _x_x_xx____xxxx_x_x_xx_x;

        private CheckBox _x_x_xx_x_xx___x_xx_xx__;

        private CheckBox _______x_x_x_x_x_x__x_xx;

        private CheckBox _x_xxxxxx_____xxxx___xx;

        private CheckBox _x_x_x_x_xxx_x__xx___x__;

        private CheckBox _x__x___xxxx__xx_xx_x_x;

        private CheckBox _x_xx_x__xxxx__xx_xx__xx;

        private CheckBox _x__xxx___xx_xx__xxx__xx;

        private ComboBox ______x_xxx__x_xxxxxx__;

        private ComboBox __xxx_xx______xx______xx;

        private CheckBox _x___x_xx_xx____xxxxxx;

        private CheckBox _xx_xxxxxx_xx__x__xxx_x_;

        private LinkLabel __xxx__garvabex_;

        private LinkLabel _x_x_xxx__x_x_xx__xxx__;

        private TextEntry __x_x_x_x__xx_xx___x___;

        private Label __x_x_xx__xxxxx__xx_x_x_;

        private CheckBox _____xx___xxx__x_x_xx__;

        private CheckBox _xxxx_xx_x_x_x____x_xx__;

        private CheckBox _xxxxxxxx____xx_xxx_xx_x;

        private CheckBox _______x_xx_x_xx__x__x;

        private CheckBox __x_xx_x_x_xx__xx___xx_;

        private CheckBox _xxx__x__xx_x_____xx__x_;

        private CheckBox ____xx_xx__x___xxxxx_xx;

        private CheckBox ____x___x_x_x_x_xx_xx_x_;

        private CheckBox _x_xxx_xxxxxxxx_____xx_;

        private CheckBox __xxx____xx_x_x___x_____;

        private CheckBox _x___xxxxxxx__x_;

        private CheckBox _xxxxx___x__x___x_x___xx;

        private CheckBox ____xxx__xxxx___x_x_xxx;

        private CheckBox __xxxxxxx_xxx_x_x_x__x__;

        private CheckBox ___xx_x_x_xxxxx_xx;

        private CheckBox _xxxx_x_xxx_xx_x_____;

        private CheckBox _x__xx_xx_xx____xx_xxxxx;

        private CheckBox _x_xxxxxx__x___x_xxx__xx;

        private CheckBox __x__xx__x_x__x__xx____x;

        private CheckBox ____xx_x___xxxxxxxxxx__x;

        private CheckBox ___x__x__xx_______xxx_;

        private CheckBox _xx_____xxxxxx_xxxxxx_;

        private CheckBox _xxx_x___x__x_x_x____x;

        private CheckBox _xxx__xx__x__x_xx_x___x;

        private CheckBox _x___xx____xx__xx_xx__x;

        private CheckBox _xx__xxxx_x___xx_x____x_;

        private ComboBox __xxxxx___x____x__xx_xx;

        private ComboBox _____x__x_____xxxxxx_xx_;

        private ComboBox _x__x__x_x__xx_x_xxxx;

        private ComboBox __x_xx___x__xxx_x______x;

        private ComboBox _x_x_xxx_______x__x__x_x;

        private ComboBox _x__x_xxxx__x__xxxxxx__x;

        private CheckBox ___x__x_xx___x__x_xxxx;

        private CheckBox _xxx__xxxxxxx_x___xxxx;

        private CheckBox __xxxxx__xxx_______;

        private ComboBox _x__x_____xx__x_x__x___;

        private ComboBox _x_x_x_x__x__x_x_x__x__x;

        private ComboBox __x_x_x_____x_xxxxx__x;

        private ComboBox __xx__xxx____x____xx_xxx;

        private TextEntry _xxxxx__x____x__x_x;

        private TextEntry _x_xx__x________xx_x_x__;

        private Button _x___x__xx_xx_x_x_x_____;

        private Button _xxxx___xxxx__x_x__x_x_;

        private CheckBox ___x_x_xxxxx____x_x_xx;

        private CheckBox __x____xxx_x__xx________;

        private TextEntry _x____xx_x_xxxxx_______x;

        private TextEntry ____x__x_xxxx______xxx_x;

        private CheckBox __x_xxxx__xx__xx_x_x___;

        private TextEntry _xx___x_x____xxx_x_xxxx_;

        private PasswordEntry ___xx_x__x____x___xx_;

        private Label _xx____xx_x___x__x_xx_x;

        private Label _x_xx_xx_x_x__xx_x_x_xxx;

        private Label _xxxxx_x_xx___x_xxx_xxx_;

        private Label ____xx_xxxxx__x____x__x_;

        private HSlider _x_____x__xx____x___xx__;

        private HSlider _xx__x_x__x_xx__xx_xxx__;

        private string _x_x__xx_______xx_x_xx_;

        private string _x__x_x_x___x__xx_x__xx;

        private string _x_x____xxx_xxx_x__x_;

        private string _x_x__xxx_x___x_xxx__xx;

        private string _x______x___x____xx_xxx;

        private string _x_xxx__x____xx______;

        private string _______xxxxx__xx________;

        private const int ___xxxxx_x______x_x_x__x = 80;

        private const int __xx_x__x_xxx_xxxx_xx___ = 280;

        private const int ____x_xxxx____x_xxx__xxx = 140;

        private const int __x__xx__xx____x__x___xx = 250;

        private const int ___x_x_xxx__x_xxx__xx___ = 200;

        private const int _x_xxx____x__xxx__xxxx__ = 150;

        private const int __xxx_xxxx__xx___xxx_x = 130;

        private const int __xx_xxxx______xx___xx_ = 100;

        private string _x_____xx_x___xxxx_x;

        private Widget __x_xx_____xxx_x____x_;

        private const double __x_xxx__xx__xxx_x_xx__ = 3.0;

        private const double ___x__x_x_x__xxxxx____ = 1.0;

        private const int ____x_xx_xx_x__xxxxxx_x_ = 20;

        /// <summary>
        /// Set once per instance when it is created, because field initializers run before the
        /// constructor body.
        /// </summary>
        private DateTime _x___x_x_xx_________x_x_ = DateTime.UtcNow;

        /// <summary>
        /// Closed handler. It always writes the two slider values first. The comparison and dialog
        /// follow, and the instance loop at the end runs whether the dialog was shown, answered or
        /// skipped.
        /// </summary>
        private void _xx__x__x_x______x_xxx_(object sender, EventArgs e)
        {
            // The first slider is stored in tenths, so a value of 15 becomes 1.5f. The second
            // slider's double is truncated toward zero by the int cast, so 7.9 becomes 7.
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.____x_xx_xx__x__xx___xx_ = (float)_xxx____xxxx__xxx_xx__x_.Value / 10f;
            _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.___x_xxx_x_x________xx__ = (int)_x_____x__xx____x___xx__.Value;
            // A single mismatch in any pair is enough to enter the branch. The
            // ___x__xx___xx_x_x_____xx pair is evaluated only when ClientInfo.IsMacOS is true, so
            // on other platforms that flag can never trigger the dialog. The string pairs compare
            // by value, and two nulls count as equal.
            if (__xxxx___xx__xx_xx_xxxx_ != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x___x__x____xxx________ || ___x__x__xx__xx__xx___xx != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_xxx__x__x__x__xxx_ || _xx___x___xx_x_x_xx_ != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_xx_xx_xx_x__x_x_x_ || ___x_x_x__xxx__x_____xxx != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x____xx_____xxxx__x___ || _xxxxxx_xx___x_x_xxx__ != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__x_x_x___xxxxxxxxxxx__ || ___x_x_xxx_xx____xxxxx_ != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x_x_x____x________x__ || (WelreLio.Common.ClientInfo.IsMacOS && ___x__xx___xx_x_x_____xx != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____._x__x_xx_x___xx_xx_x__x) || _xxxxxx______x___x_xx___ != _xxxxx_____x_xxxx___x._______x_x_xxxxx_____.__xx_xx_____xxx_xxxx_)
            {
                // Shows a dialog with a localized title, message and two localized button texts.
                // The result is compared with another localized string, so the deferred call runs
                // only when exactly that text is returned.
                if (_xxxxx_____x_xxxx___x.__x___xx___x_xx___x_x__.__xxxx__x_xx__xx__(WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("", "i&-\"\0©"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("#:T÷^û<u2=\0ÆT", "èou\u0081j0\u009A"), 1, false), new string[] { WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("jZBI+%|\0\u0005\u0014", "¶ÕÓÇ\u001CÞ"), 0, false), WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("òÂÊ±£½ô¯\u0087", "ÇÑþËüù\u0095"), 0, false) }) == WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_xx___xx_x_x__xxx_xxxx__("¹ú?öõð", "Ì\"úù¸f\u0098[ÞT"), 0, false))
                {
                    // The platform call is not made inside the Closed handler but is passed to
                    // TimeoutInvoke with the constant __xx_xxxx______xx___xx_ (100). The callback
                    // makes the call with true and returns false.
                    _x_x_x__xxx__x___x_x_.TimeoutInvoke(__xx_xxxx______xx___xx_, () =>
                    {
                        _xxxxx_____x_xxxx___x.Platform.__xxxxxxxxx_xxxxx_x___x(true);
                        return false;
                    });
                }
            }
            // Runs after the dialog branch for each instance the lookup yields for Guid.Empty. If
            // the lookup returns nothing, the loop does nothing.
            foreach (__x_x_x__x__xxx_xxxx__x instance in __x_xx_x_____xx_x_xxxx_x.__x__x_x__x__xx_xx____x_(Guid.Empty))
            {
                instance._xx__xxx__x_x___xxxxx__.__x_x___x_xx______x_xx__();
            }
        }

        /// <summary>
        /// Both parameters are optional. The first defaults to _x_xx_xxx__x_x_x_____x_x and the
        /// second to null, and both are forwarded unchanged to the first setup call.
        /// </summary>
        public _xx_xxx__x___x_xx_x___x(__xx____xx_x___x__xx_ _____xx__x_x__xxx_xx_xxx = __xx____xx_x___x__xx_._x_xx_xxx__x_x_x_____x_x, string __xx____x____xxxxxxx___x = null)
        {
            _x__xxxxx__xxx____x__(_____xx__x_x__xxx_xx_xxx, __xx____x____xxxxxxx___x);
            // Second setup step, called only after the first has received the constructor
            // arguments.
            __x__x_xx__________x__();
            // Subscribing here routes every close of this instance through the handler above,
            // including the Close call made by the delegate below.
            Closed += _xx__x__x_x______x_xxx_;
            // The stored delegate decides how a close request is handled. When the flag on
            // _xxx_x___xx_x__xx__x_x is set, the request goes to that object's method and the
            // window stays open. Only otherwise does the window close itself, which then fires the
            // Closed handler.
            __xx_x_____x_x__x__xx_x = () => {
                if (_xxx_x___xx_x__xx__x_x.__xx___x__xx___xx_x___xx)
                {
                    _xxx_x___xx_x__xx__x_x._xxxxxx_xxxx___xxxxx_xx_();
                }
                else
                {
                    this.Close();
                }
            };
        }
    }
}
