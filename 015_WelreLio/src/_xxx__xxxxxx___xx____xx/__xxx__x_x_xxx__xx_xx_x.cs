/*
 * Builds a settings window whose edits reach the shared settings object only when the window
 * closes. The constructor runs setup with the caller origin and the requested tab, then hooks the
 * close handler and sets a delegate that either hands the request to another object or closes the
 * window. On close, two slider values are copied into the settings object, and stored fields are
 * compared with that object's current values. A difference in the first group shows a prompt, and
 * the matching answer schedules a platform call with true. A difference in the second group
 * triggers a separate settings call, and then every item returned for Guid.Empty runs a method.
 */
namespace WelreLio._xxx__xxxxxx___xx____xx
{
    using System;
    using System.Collections.Generic;

    using Xwt;

    /// <summary>
    /// Settings window.
    /// </summary>
    public partial class __xxx__x_x_xxx__xx_xx_x : __xx__x_xxx___x_xxx__, ITabbedWindow
    {
        /// <summary>
        /// Used by the constructor's delegate: while its flag property is true, that delegate calls
        /// a method on this object instead of closing the window.
        /// </summary>
        private _x__x_xxx______xx_x_xx _x_xx____xx_____x_x___;

        private const int _x___xxxxxxx__xxxx__x__ = 10;

        /// <summary>
        /// Compared in the close handler with a value on the settings object. Together with the
        /// other fields of the first comparison group, any mismatch leads to the prompt.
        /// </summary>
        private bool _x_x__xxx_x__x_x____x__;
        /// <summary>
        /// Part of the first comparison group in the close handler; a mismatch with the settings
        /// object counts toward the prompt.
        /// </summary>
        private bool _x__xxx_x_x__x_xx_x_x__x;
        /// <summary>
        /// Part of the second comparison group, with the string field below it. A mismatch with the
        /// settings object triggers the separate settings call on close, not the prompt.
        /// </summary>
        private bool _xx__x__x_x_xx__xxxxxxx;
        /// <summary>
        /// Second member of the second comparison group; strings are compared with != by value, so
        /// a null and an empty string count as different.
        /// </summary>
        private string ___x_xxx_x__x___xxx___x_;
        /// <summary>
        /// Compared in the first group on close; a difference counts toward the prompt.
        /// </summary>
        private bool _______xxxxx_______x__xx;
        /// <summary>
        /// Compared in the first group on close; a difference counts toward the prompt.
        /// </summary>
        private bool ____x_xx_xx_xx____xx_x;
        /// <summary>
        /// Compared in the first group only on Windows. Because &amp;&amp; binds tighter than ||,
        /// the condition reads IsWindows &amp;&amp; (this differs), so elsewhere a mismatch here
        /// never triggers the prompt.
        /// </summary>
        private bool _________xxxx_x_xx___xxx;
        /// <summary>
        /// One of three strings in the first group, compared by value on close.
        /// </summary>
        private string __x_x_x_xxx_xxx_xxx_x___;
        private string _x__x____xx____xx____x;
        /// <summary>
        /// Last operand of the first group; it is checked on every platform, unlike the bool just
        /// above it in the condition.
        /// </summary>
        private string __x____x_xxx_______xxx__;
        private _x_xxx_x__xxx_x_x_____x _xx___xx___x__xxxx__xxx;
        private List<_xxxx______x__xx___xxxxx> ___xxxxx__x_x___x_x__x_;
        private _x_x_x___xxxxxxxxxxx_x_x ___x_x____xxx__xx_xx___x;
        private List<_x____xx_x_xxxx_x__xx_> _xxx________x_xxx____x;
        private Dictionary<int, _x____xx_x_xxxx_x__xx_> _xxxxxx_xx___x_x___xx___;

        private HSlider _____xxxx_x_xx___xx_xx__;
        private Label _xx_x_xx__x__x___xx___x_;
        private Label _x_xx_____xx_x_xxxxx_x;
        private HSlider _x_x_x_x__x__x__xxx__x__;
        private CheckBox _xxxx__x___x_x_x_xxxxx__;
        private Button __x___xx_x__xx_xx___x_x;
        private CheckBox _xxx__x_x__xx__xx___x___;
        private CheckBox __x_x____x__xxxxx____;
        private CheckBox _x_x__xxxx__x__xx__xx__;
        private CheckBox _xx__xx__x___x__x__x_x_x;
        private CheckBox ___x_x__xxx__xx__xx_xx__;
        private CheckBox _x_xxxx_________x_x_x__x;
        private CheckBox _x__x_x_x_x___xxxx_x_x__;
        private CheckBox ____xxx__x_x_x___xx___x_;
        private CheckBox _x___xxx___x_x_______xx;
        private ComboBox __xxxxxxxxxx__xxx___x_;
        private ComboBox ___x_x_x_xxxxxx___x___xx;
        private ComboBox _xxxxx____x_xxx_xxx_x;
        private ComboBox _xx______xxx___x___xx_xx;
        private ComboBox _xxx__x_x__x___x_x_x__x_;
        private ComboBox _xxx_xxx_____x_xx__x__x;
        private CheckBox __x_x___xx_xx_x_xx_xx_x_;
        private CheckBox _x____xx__x____x____xx__;
        private CheckBox _x_xxxxxx___x_xxxx_x_x__;
        private CheckBox ____xx_xxx__x_xx__x___x_;
        private CheckBox _xx_xx_x_x_x_x_x____xx_x;
        private CheckBox __x_xx_x__x___xx_xx_x__;
        private CheckBox _xxx_x_xx_x_xxx____xx_x_;
        private CheckBox _x_xx_x________x_____x_x;
        private CheckBox __xxx____x_x___x;
        private CheckBox _x___x_xxx_______x_xxx;
        private CheckBox _xx_xxxxxx_x____xx_x___;
        private CheckBox _____xxx_x_xx_x__x_xx_;
        private CheckBox _x______xxxx____xx_xxx__;
        private CheckBox __xx____x__xxxxx_x_x_;
        private CheckBox _xxx_xx_xx__x_x__x_xx_x;
        private CheckBox _x_x_xxx__xx_xxxxx___xxx;
        private CheckBox _xx__x_xxx_x__xxxx___;
        private CheckBox __x_xx_x________xx__xx_;
        private CheckBox __xx_x_xxxx_xxxxxxx_xx;
        private CheckBox __x_xx__x_xx_x_xxxx___xx;
        private CheckBox _x__xx_xx__xxx_x__x__x__;
        private CheckBox ___xx_x_xxxxxx_x_xx__xx;
        private CheckBox ____xx__xx_xx_xxxxx_x_xx;
        private CheckBox _x_x_x__xx__x_xxxx__xx__;
        private CheckBox __xxxxxxxx_xxx_xxx____x_;
        private CheckBox __xx___x___xx__xx_xxx__;
        private CheckBox __x_x_xx______xx__xx;
        private ComboBox _xx__xx_xx_x___x____xx_;
        private ComboBox _x____xxx__xx_xxxxxxxx_;
        private CheckBox _xx_x_xxxx__xxx_x_xxx__x;
        private CheckBox _x_x_x___xx_xxxxx__xx;
        private LinkLabel _xx_x_xxxxx_xx_x____xxx_;
        private LinkLabel __x_x_x__xx_xxxx_x_xx_xx;
        private TextEntry _x_x__x_x_xx_xxxxx__x_x_;
        private Label _x_x___x_x_xx__x_x__xxx_;
        private CheckBox __x_______xxx__xxxxx___x;
        private CheckBox _xx____x_xxx___x;
        private CheckBox __xxx_x_x_x_____x_xxx_xx;
        private CheckBox _x__x__x_x_x__x_xxxx_xx_;
        private CheckBox _x_x_x_xx_x_x_x__x___x_x;
        private CheckBox __x__xxx_xxx___xx_x_x_x;
        private CheckBox _xxx__xx_xxxx__x_xx_xx_x;
        private CheckBox _____xx___xx_xxx___x__xx;
        private CheckBox _x_xx__x_xx_xxx_xxxx____;
        private CheckBox _xxxxx__x_xxx___x__x_;
        private CheckBox ___xx___x_____xxxx__xx;
        private CheckBox _xx_xxx_x__x_xxxx_x___;
        private CheckBox _x_x_xxx_xx_xx___xx_x__x;
        private CheckBox ___xx___x_x_______x_x___;
        private CheckBox __xxx_______xxxx_xxx___;
        private CheckBox ___xxx_x__x_______xxxx_;
        private CheckBox _x_xxx_xx_xxxx_x__x_x_x;
        private CheckBox _____xx_xxxx_x__xxxxx;
        private CheckBox ___xx__x_xx__xx_xx____xx;
        private CheckBox _x________xx___x_xxx_x_x;
        private CheckBox _x__xxx__xx_xxx__xx__;
        private CheckBox _xxxxx__x__x_xxxx___x_x;
        private CheckBox _x_x__x____xxxxxx__xx_;
        private CheckBox __xx__x____xx____x___x;
        private CheckBox _xx_xx____xxx_x__xxx___;
        private CheckBox __xx_xxx___x_x_xxxx__x;
        private ComboBox __x___x_x_x____x_xx__x_;
        private ComboBox __x__x_x_xxx__xx_x_xx_x_;
        private ComboBox _xxxxxx__x_xxx___x__xxx_;
        private ComboBox ___x__x_xx_xxx__x_x___;
        private ComboBox _xx___________x_xxxx__x;
        private ComboBox _x___xxx_xx_x_x_xxxxxxxx;
        private ComboBox _x__xxx_x_xxx__x__x_xx;
        private CheckBox __x_____x_xx__x_x___xxxx;
        private CheckBox __x__xx__x___x_xx_xxxxx_;
        private CheckBox _x___xx_____xx__x____xx_;
        private ComboBox ____xxx_xx__xxxxxxx__xx_;
        private ComboBox _x___xx__xx__xxx__xx_xx_;
        private ComboBox __xxxxx___x__xx___xx__x_;
        private ComboBox _x_x_x____x_xxxxxx__xx_;
        private ComboBox _xx_xx_x_x_x_xx__xxx_x_;
        private ComboBox ____x_xxx_______x__xx_x_;
        private TextEntry __xx_xxxxxx___x_xxx____;
        private TextEntry ___xxxxxx_x_xx_x_x______;
        private Button _x_x_xxx__xxx_x__x_x_;
        private Button _xx__xx_xxxx__xxx_xx___;
        private CheckBox _x_x____x_xxx_x_x_x___x;
        private CheckBox _xxx___xx_x_xx_xxxx___x_;
        private CheckBox _xx_x_xx_____x_x__xx_xxx;
        private TextEntry ___xxx_xxx_xx_xx_xxxx;
        private TextEntry _xxxx_x_xxxx_xxx___x__x_;
        private TextEntry __xx_x_xx_x____x_x__xx;
        private CheckBox _x__xxx_____xxxxx__x___;
        private TextEntry __x____xx_____x__x____x_;
        private PasswordEntry _xxxxxxx__xxxxxx___xx_;
        private Label __xx_______x_x__xxxx_x__;
        private Label _x_xxxxxx____x_xxx___xx;
        private Label _x_xxx_xxxx_xxx__xx__xxx;
        private Label _x__x__x__xx__xxxxxxxxx_;
        private Label _xxxxxxxxx__xx_x_x___xxx;
        private Label _x_xxx_xx__x__x_x_____x;
        /// <summary>
        /// Read in the close handler and truncated to int by the cast before being stored, so a
        /// value of 7.9 is saved as 7.
        /// </summary>
        private HSlider _xx__x_xxx____x_x_x_____;
        private HSlider _x___xxxxxxx_______;
        private string ___xx_xxx____xx__x__xxxx;
        private string __xxx_xxx_____x_x___x__;
        private string _xxx_x_xxxx_x__xxxxx__x;
        private string __x_xx___xxxx_xxx_x___;
        private string ____xxxxx_x_x__xx_x___;
        private string _xx___xxxx_xxxx____x___x;
        private string ___xxx_xxx__x___x__xxx_;
        private const int __x__x__x_x_x_x__x____x_ = 80;
        private const int _xxx_x___x___x_xx_x__xx = 280;
        private const int ___xxxxx_____x_xx____x_x = 140;
        private const int __x_x_x_xxx_xx_xx_x__x__ = 250;
        private const int _x____x_xxx_x_xx__x__xxx = 200;
        private const int _____xx______xxxx____xxx = 150;
        private const int _xxx_xx__x___x_xx_xx_ = 130;
        private const int _x__x__xxx_xx_x_xxxx_ = 90;
        private string _x__x_xx_x__x_x___x_;
        private Widget _x_x___xx___x_x___x_x_x_;
        private const double __xx_xxx__xx_x_xxx_x_x__ = 3d;
        private const double ________xxx__x______x_xx = 1d;
        private const int ____x__xx__x_x_____x__xx = 20;
        /// <summary>
        /// The field initializer runs when the instance is created, before the constructor body, so
        /// this holds the UTC time at construction.
        /// </summary>
        private DateTime _x_x__xx__xx___xx_x___xx = DateTime.UtcNow;

        /// <summary>
        /// Create settings window.
        /// </summary>
        /// <param name="__x__x_____x__x___x_xxx">Settings were called from?</param>
        /// <param name="__x_x_xxx___xx__x_x__xxx">Which tab to open</param>
        public __xxx__x_x_xxx__xx_xx_x(__xx_x_____x_x___xx___ __x__x_____x__x___x_xxx = __xx_x_____x_x___xx___.__xx_x_x____x____xxx__x_, string __x_x_xxx___xx__x_x__xxx = null)
        {
            // The caller origin and tab name go through as given. Without arguments, the default
            // enum value and a null tab name are passed on.
            _x_x_xxx_xx__x_xxx_x____(__x__x_____x__x___x_xxx, __x_x_xxx___xx__x_x__xxx);
            // Runs only after the call above has received the caller origin and tab.
            _xxxx__xxx_x_xxx_xxxx__x();

            // Subscribing to Closed means all write-back happens after the window has closed. The
            // handler still reads the widgets through the fields that reference them.
            Closed += __xxx_x_xx___xx__x_xx__x;
            // Replaces the stored action with a two-way choice. When the object's flag is true,
            // the window is not closed here, and control goes to that object's method instead.
            _xxx_x___x__xxx___x__x__ = () =>
            {
                if (_xx___xx___x__xxxx__xxx._xxxx__x_x_x__xxx__x___x)
                {
                    _xx___xx___x__xxxx__xxx.__xx_x____xxxx_xx_x_xx();
                }
                else
                {
                    Close();
                }
            };
        }

        /// <summary>
        /// Apply the changed values when the window closes.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments.</param>
        private void __xxx_x_xx___xx__x_xx__x(object sender, EventArgs e)
        {
            // The cast applies to Value before the division, so the division is done in float. A
            // slider at 15 stores 1.5f, and at 3 it stores 0.3f.
            __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx___x_x__xxxxx____
                = (float)_____xxxx_x_xx___xx_xx__.Value / 10;
            __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx_x_xx__xxx_x_x_xxxx_
                = (int)_xx__x_xxx____x_x_x_____.Value;

            // Any single mismatch in this chain is enough. The comparisons run left to right and
            // stop at the first true operand, so later settings values are not read once one
            // differs.
            if (this._x__xxx_x_x__x_xx_x_x__x != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x__xxxxx__x_xxx_xxxx
                || this._x_x__xxx_x__x_x____x__ != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x___xxx__x_xxx_xxx_xx_
                || this._______xxxxx_______x__xx != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx_____x_xxxx_____x__
                || this.__x_x_x_xxx_xxx_xxx_x___ != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx__xx_x__xxxxx_xx__
                || this._x__x____xx____xx____x != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___xxx_x_x_xx_xxx_xx_xx_
                || this.____x_xx_xx_xx____xx_x != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx___x_x___x_____xx__x
                || global::WelreLio.Common.RuntimeOptions.IsWindows
                    && this._________xxxx_x_xx___xxx != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xxx__x__xxxx_xx__x___
                || this.__x____x_xxx_______xxx__ != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.___xxx__x_xxxxxx__x___xx)
            {
                // Shows a prompt built from localized texts: a message, a second text and two
                // button labels. The result is compared with a fifth localized text, and only a
                // match leads to the scheduled call. Any other result, including a different
                // button, skips it.
                if (__x__x_xx__x_x_xx___x_x._x__x______x__x__xxxx__._xxxxx__xx_xxx___xxx__(
                    WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                        ____x_x____xxx_xxx_x_x_(
                            "5\u0011\u001EêâóµòÛÕÑÛ·©½¹\u0084\u009BÁ¤\u0098vxrhUn@D~,*<>\u0005\u0014:\u001A(âáôÝùÀÈ×Ï", ""), 0, false),
                    WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                        ____x_x____xxx_xxx_x_x_(
                            "", "9®Ê\u0016>mñ"), 1, false),
                    new[]
                    {
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            ____x_x____xxx_xxx_x_x_("PlTSA[\u0012\u001A/\"", ""), 0, false),
                        WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                            ____x_x____xxx_xxx_x_x_("tH0?=7N)\u0001", ""), 0, false)
                    }) == WelreLio._x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                        ____x_x____xxx_xxx_x_x_("ÇùçîÎÆ\u0081ïØ·", ""), 0, false))
                {
                    // The platform call is not made inline; it is handed over as a delegate
                    // together with the value 100, so it runs only after this close handler has
                    // finished. The delegate returns false after its single call.
                    _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(100, delegate
                    {
                        __x__x_xx__x_x_xx___x_x.Platform.___x_xx__xxxx_xx_x_x___(true);
                        return false;
                    });
                }
            }

            // Checked independently of the first group, so one close can both show the prompt and
            // make this call when values in both groups differ.
            if (this._xx__x__x_x_xx__xxxxxxx != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_____x_xx________xx_xx
                || this.___x_xxx_x__x___xxx___x_ != __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._____xxx_x_xxxxxxxxxxx_x)
            {
                // Runs at most once per close, however many of the two fields differ.
                __x__x_xx__x_x_xx___x_x._x_x___xx__xx_xx_xx();
            }

            // Runs on every close, whether or not any value changed. Each item returned for
            // Guid.Empty has the method called on its member, in the order the call returns them.
            foreach (__x_xxxx_x__xxx_xx_ item in ______x_xxx____xx__xx_xx.__xxx_xx__x______xx_x_xx(Guid.Empty))
            {
                item.____x_xxx_x__xxx_xx_____.__xxxxx___x_xxxx__xx_x();
            }
        }
    }
}
