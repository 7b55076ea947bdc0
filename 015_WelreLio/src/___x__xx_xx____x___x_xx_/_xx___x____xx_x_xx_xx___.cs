/*
 * Builds a tabbed settings window and, when it closes, writes its slider values back into the
 * shared configuration and reacts to changed options. The constructor first applies the requested
 * tab and selection, then runs a second setup step, hooks OnClosed to the Closed event, and
 * installs a close action that stops a running generation instead of closing. OnClosed compares
 * option values held in fields against the configuration. A difference in the first group can lead
 * to a confirmation dialog, and a difference in the second group triggers a configuration call.
 * Every close then calls a method on each item returned for Guid.Empty.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio._x_xxx___xxxx_x__xx_xx__;
using WelreLio._xxxxxxxx__xxx___xxx__x._x_xxxxxxxxxx_x_xxxx___x;
using WelreLio._____xx___xx_x___xxxx._xx___x__xxx___xx_x________;
using WelreLio._____xx___xx_x___xxxx._xx__x_xx__x___xx_x___;
using WelreLio._____xx___xx_x___xxxx._xx__xx______xx_x____xx_x_;
using WelreLio._____xx___xx_x___xxxx._xx__xx_x_x___x_x___;
using WelreLio._xxx___x__x_x_x_xx_xx__._xxx_x__x__x_x_x__xx_;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio._xx__x_x__xx_x___x_xx_._x__xxxxxxxx_xxxxxx___x_;
using WelreLio._xxxx___xxxx__xx__x__x._x___x__x_x___x_xx__x;
using WelreLio._xxxx___xxxx__xx__x__x._x__xxxx__xxx_x___x_x;
using WelreLio._xxxx___xxxx__xx__x__x._xx____xx___xxx_x_xxxx;
using WelreLio.___x__x____x__xxxxx_x___;
using WelreLio.___x__x____x__xxxxx_x___._xx_xx___xx______x__x_;
using WelreLio.___x__x____x__xxxxx_x___._x_xx_x___x__xx__xx__;
using WelreLio.___x__x____x__xxxxx_x___._xx_xxxx_x_x__x_x_x___;
using WelreLio.___x__x____x__xxxxx_x___._x_xx_xx_x__x_x__x_x_;
using WelreLio.___x__x____x__xxxxx_x___._xx_xxxx_xx___x_xxx;
using WelreLio.___x__x____x__xxxxx_x___._xx_x_x_xx_xx____x_;
using WelreLio.___x__x____x__xxxxx_x___._xx__x_xx_x_xxxxx_;
using WelreLio.___x__x____x__xxxxx_x___._xx_x__________x___;
using WelreLioCore.AI;
using WelreLioCore.AITokenCounter;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
    public partial class _xx___x____xx_x_xx_xx___ : __x_xxx__x_x__x____x_, ITabbedWindow
    {
        private __x___x___x_xxx_x_xx_xxx _xx___xxx___xx_x_xx__x_;
        private HSlider ___xxx__xxxxxx__x__xx_;
        private Label __xx___x__x_xxx__xxxxxx_;
        private Label ___x__x_x_xxx___xxxxxxxx;
        private HSlider __xxxx_xx_x__x_xx___xxx;
        private HSlider _x_x__xxx_xxxxxxx__x_x_x;
        private HSlider _x___xx__x_xx___x__xxx;
        private const int __xxx_xx__x__xx_xx_x_x__ = 10;
        private bool _x_x_____xx___xx_xxxxx_;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the UTC time at which
        /// the instance was created.
        /// </summary>
        private DateTime __xx_x_x__xxx__xx_x__x_x = DateTime.UtcNow;
        private string __xxxx_x__x___x__xxxxxxx;
        /// <summary>
        /// This field and the other bool and string fields compared in OnClosed are checked against
        /// the configuration when the window closes, and any mismatch drives the follow-up work
        /// there.
        /// </summary>
        private bool _xxx___xxx_____xxxx_xx__;
        private string __xx_xx__xx______xxxx___;
        private bool __xx__x___x_______xx_;
        private string ____xxxx_____x____x_xx__, ___xxx_xx___xx_xxxx_x_x;
        /// <summary>
        /// The second bool here is compared only on macOS, because OnClosed tests
        /// ClientInfo.IsMacOs before it.
        /// </summary>
        private bool ____x____x_x__x__xx_xx__, _x__x_____x_x_xxxxx_x___;
        private string __x___xxx_x_xxxxx_xxx;
        private string ___x__xxxx__x_xx_xxxxx;
        private string _x__x_xxxx_x____x__xx_xx, _x___xxxx_xxx_x_xxx_xxx;
        private string _x_x_xxx_x_xxxxx_xx_xx_, ____xxx__x_xx_x_xx_x_x;
        private string _xxx_x_xx_xx_x__x_x___x, _x_xxxxxx_xx_x___xxx__x_;
        private bool ___xxx____x__xx_x____xx;
        private Widget _xxx_x_xxxx_xx__x____xxx;
        private const int ___x_xx_xxxx__x_xx_xx_ = 80;
        private const int ___x_______x_xx_x_xxxxx = 280;
        private const int ____xx_x____xx___x_xxxx = 140;
        private const int _x_xx____xxx_xx____xx = 250;
        private const int _x_____x_______xxxxxxx_ = 200;
        private const int ____x_x_x__xx__x__xxx_xx = 150;
        private const int _x____x__x__xx_____xx_x_ = 130;
        private const int __xx_xxxx__xx__xx_x_xxx_ = 90;
        private const double __xx__x_x__x_xx___x_xx_x = 3d;
        private const double _x_xxxx__x___x_x__xxxxx_ = 1d;
        private const int ___xxxx_xx____x_xxxx__ = 20;
        /// <summary>
        /// The close action reads this object's flag to decide between stopping the generation and
        /// closing the window.
        /// </summary>
        private __x_xx__xx__x___xx_x___ _xx__x_x__x_x_x____xxxx_;
        private List<___xx___x___x_x_____xx_x> _x__x_x_x_xxxxx__x__x_xx;
        private __xxx_xxxx_____xx_xx__xx _x________x__x__xxx_x___;
        private List<__xx_x_x_xxx_xxx_xx_> __x__x_x_xxxx_xx_xxxx_;
        /// <summary>
        /// Entries are keyed by an int, so two entries with the same key cannot coexist and a later
        /// assignment to a key replaces the earlier value.
        /// </summary>
        private Dictionary<int, __xx_x_x_xxx_xxx_xx_> _____x__x_x_x____xx___x;
        CheckBox __x__xx___x_x____xxxxx_;
        Button _xx__x_xx_xxxx_xxx__;
        CheckBox ___xx__x_xx_____x_x__xxx, ______xx__xx___xx_xx_x_, ________x___xx_x_xxx___x;
        CheckBox _xx_x_xxx_x_xx__x_xx_x, __xxxxx__xxxx____xx_xxx, _xx_x____xx___x_xx_xxx_x, _x_xxxx__xx___x_x___xxx_;
        CheckBox _xxxxx___xxxxx__x___xx_, _x_xxxx__x_xxxxx_xx__xxx;
        ComboBox __xx___x_x_____xx__x___, ___xxx_______x___x___x, __x____x_x___xxxx_x__x,
            __xxx___x_xx_x____xxxx_x, __x__x___xx___x_x__x__x, _xx_xx____xx___x_x_xx_x_;
        CheckBox _xx__x__x__x_xx_xx_x__, ___x__x__xx__xx_x__xxx, _x_x___xxxxx_xxx__xxx;
        CheckBox __xxx_x_x_x_x_xxxxxxxx__, __x_xxxx_x_xx_x_xxxx____, _xx__xxxx_x__xx_x____x_;
        CheckBox _____xx______xxxxxx_x_xx, _x__xx_x_x___xx__xx__x__, _x_x____x_xx__x___xx__;
        CheckBox _x__xxx____x_xx_x_____, _xxx___x__x_x_x_xx_xx___, _xx____x__x__xxx_xx_xx;
        CheckBox __x___xx___xx___xx_____, _xxx_xx__x_____, _x___xxxxx___x____;
        CheckBox ___xx_xx___x___xxxx_, _x_x_x_______xx_x__xx_xx, ___xx___xxxx__x_x____x__;
        CheckBox _x_xx____x__xx_x___x__x, __x__x_xxxx_x_x_x_xxxxx, __x_xx__xx_x__xxxxxx__xx;
        CheckBox __x_x_xx______xxxxxx__, __x___x_xx_x__x_x___x__, _xxxx___xx_xx_x___x_x;
        CheckBox _x__xxx__x__xxx__x______, __x_x_x__xxxx_x_x_x_xx_;
        CheckBox _x__x_xxxx__x____xxx_xx_;
        ComboBox _x____xxx___xx_x___xxx_, ____xxxxxxxxxx__xx_x_x__;
        CheckBox ___x__xx_xx_x__x___xxx_, _xxxx__xxx__xxx_xxx_x_x;
        LinkLabel _xx__x__xxx_xxx____x_xx_, __xxxx_xx_x_xx_______x;
        TextEntry _xxxx_x_x_xx_xx_xx___;
        Label _xxx_xx___x_x_x_____xx_x;
        CheckBox _x__x_x_xx_xxxx____xxx__, _x_x_x_x___xx_____xx_x__, _x_xxx_xxxx_x__x__xxxxxx;
        CheckBox _x_xxxx_xx_xxx_xx_x_x_xx, _xx_x_xx_xxxxx___x_xx___, ___xx_x____x__xx_xxxx;
        CheckBox __x_xx__xx_xx_____x__x_, _x____x_xxxx__x__x_x, ___x____x___xx____x___x_;
        CheckBox ____x____x_x_____xxxxx_x, ____xx_x_x___xx_x_x_x, _x___xx___xxxxx__x__x_;
        CheckBox _xxxx______xxxx___xxxx_x, _x_xx__x_x__xx_x_x_x_;
        CheckBox __x__xx_xxx___xxxxxx_x_x, _xxx_xxx_xxxxxxxxxx_x___;
        CheckBox ____xx______xx__x____xx, __xxxxx___x___xxx_x_x_;
        CheckBox __xxx_xx_xx_xx__x_x_xx, _xx__xx_xx__xx___x_xx;
        CheckBox __xxx___xxxx_x______x__x, ____x__x___xxx_xx__;
        CheckBox _x_x_x__x_xx_xxxx, _xxx__x_x_x_xxxx______xx;
        CheckBox ___xxx_x___x___xx____x_x,
            _xxxx_____x_xx____x_x_xx;
        ComboBox ___xxxx_x__x_xxx__x___xx,
            _x__xx_xxx_xx__xxxx_x___,
            __xxxxx_xxx__x_x___xxxx_,
            ____x__xxx___x__xx__xx,
            ___x_x__x__x_x___xxx___x,
            _x_x_xx__x___x____xxx_,
            ____xxx____x__x__xxx____;
        CheckBox __xxx_x_xxxxx___xxx_xxxx, __x_xxxx_x_x__xx_x___xx_;
        CheckBox _xx_xxx____x_x_x_x__x_;
        ComboBox __x______x_x_xx__xx__x_, _xxxxx_xxx_xx_xxx__x_x_x;
        ComboBox _x__x_x_x_xxxxxx__xxx_x_,
            __xxx_xxx__xxx_x_xx_xx_,
            __xx_x_xx__xx_x_x_x_xxx,
            _xx___x_x___xxx__xxx___x;
        TextEntry _xx___xxx__xx_x_x____x, _xx______x___x____x_x;
        Button ____x__x_xxxxx__xx__x_, ____xxx_xxx_xx_xx_xx__xx;
        CheckBox _xx_xx_xx_x_x_xx_x__xx_x, _x_____x__xx__xxxxx___xx;
        CheckBox ____xxxx_x_xxx___x_x_x__;
        TextEntry _x____xxxxx_x_x__xxxx, _x_x__xxx___xxxx_xx_x_x, _xx_xxx____xxxx_xxxx__xx;
        CheckBox ___x_x__xxx__x__xx_xx_;
        TextEntry _xxx__x____x_x___xx__;
        PasswordEntry ____xxxxx___x_xx______;
        Label __xxx_x_x_____xxx___x___, _xxxx_x___x___x__x__x__x, ___x_xx_x_x___xxx_xxx_xx;
        Label ___xxxx_x_xxx_xxxx_xxx_x, ____x___xxxx___x_xxx_xxx, ______x__x___xxx_x__x_;

        public _xx___x____xx_x_xx_xx___(___x__x____x__xxxxx_x___ tab = ___x__x____x__xxxxx_x___._xx_xx___xx______x__x_, string selection = null) : base()
        {
            // This runs before the second setup call, so the tab and selection from the caller are
            // applied first. With no arguments, the default tab and a null selection are used.
            _x_xxxxxxxx__xx__xxx_x_x(tab, selection);

            __xxx_xxxxxx________x__x();

            // OnClosed runs after the window has closed and copies control values into the
            // configuration. Without this subscription, slider changes would never be saved.
            Closed += OnClosed;
            // The flag is checked on every activation. While a generation runs, the first
            // activation only stops it and returns without closing. A later activation, once the
            // flag is false, calls Close, which raises Closed and runs OnClosed.
            __x___xxx__xx_______ = new(() =>
            {
                // if generating, just stop
                if (_xx__x_x__x_x_x____xxxx_._x___xx_x_xxxxxxxx_x_xx_)
                {
                    _xx__x_x__x_x_x____xxxx_._x______xx___x_x___x_xx();
                    return;
                }

                Close();
            });
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // populate config
            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xx_x__xx_x_x_x__xx_x_x = (float)___xxx__xxxxxx__x__xx_.Value / 10;
            // The cast truncates toward zero, so a slider value of 12.7 is stored as 12. The
            // slider above is scaled instead: a value of 7 is stored as 0.7f.
            _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_x_x_x__x_xx_______xx = (int)_x_x__xxx_xxxxxxx__x_x_x.Value;

            // Any single difference is enough to enter this block. The macOS-only term is
            // evaluated only when IsMacOs is true, because the && short-circuits. On other
            // platforms that field never counts as a change.
            if (_xxx___xxx_____xxxx_xx__
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xxxxxx_xx_xxxxxx__x__
                || _x_x_____xx___xx_xxxxx_
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_____xxxxx_xx_xx_xx___
                || ___xxx____x__xx_x____xx
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___x_xx__x_____x_xx__xxx
                || _x_x_xxx_x_xxxxx_xx_xx_
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._x_x__xx___xx_x_xx_x_x_x
                || _x___xxxx_xxx_x_xxx_xxx
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.____xx_xx_x_x___x__xxxx
                || ____x____x_x__x__xx_xx__
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__x_xxx__x__x__xx__xx__
                || (WelreLio.Core.ClientInfo.IsMacOs
                && _x__x_____x_x_xxxxx_x___
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.__xxx_x__xxxx____xxx_x)
                || ____xxx__x_xx_x_xx_x_x
                != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_._xxxxx_xx___xxxx_x__x__)
            {
                // The dialog gets a localized title, a localized message and two localized button
                // texts. Its result is compared as a string with another localized text, so the
                // follow-up is scheduled only when the returned text equals that text exactly.
                if (_xxxxxxxx_xx__x___xx_x__.___x_xxx_x__xx_xxxxx_xx._xx_xx__x_x_xx_x_x___x_x(___xx_xxx_________xx_x__.Localization.GetText(__x_____x___x__x__xx_x_(">èéãùú\u008AûÀÜ¦¢¼°²\u0080\u008F\u0082ÖRb}a}Q^wWM\u0005%55\u0005\u000C\u0003#\u0011ÑíøÿäÎÉÓÞ°", "§]s\u0002þ²7"), 0, false),
                ___xx_xxx_________xx_x__.Localization.GetText(__x_____x___x__x__xx_x_("", "(0më\u0019ìÞ"), 1, false), [
                    ___xx_xxx_________xx_x__.Localization.GetText(__x_____x___x__x__xx_x_("¿pxguO\u0006vSN", ""), 0, false),
                    ___xx_xxx_________xx_x__.Localization.GetText(__x_____x___x__x__xx_x_("ØÔÜÛÙÓê\u0085½", ""), 0, false)])
                    == ___xx_xxx_________xx_x__.Localization.GetText(__x_____x___x__x__xx_x_("", "õ+1\u0092å"), 0, false))
                {
                    // The work is deferred with a delay of 100 rather than run inline, so it
                    // happens after this close handler has returned. The callback passes true to
                    // the configuration member and then returns false.
                    _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(100, () =>
                    {
                        _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.__xx____xxx_x____x_xx__(true);
                        return false;
                    });
                }
            }

            // This check is independent of the block above. Both blocks can run on the same close
            // if values in both groups changed.
            if (__xx__x___x_______xx_ != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_
                      .___xx___________x__xx || _x__x_xxxx_x____x__xx_xx != _xxxxxxxx_xx__x___xx_x__._x_xxx_xx_xx_xxx___x__x_.___xx__x___x_xx_xx__x_x_)
            {
                // Called only when one of the two compared values differs from the configuration,
                // so closing with no change in this group skips the call.
                _xxxxxxxx_xx__x___xx_x__._xx_xxx___x___xx___xx___();
            }

            // This loop runs on every close, whether or not any value changed, and handles each
            // item the query returns for Guid.Empty.
            foreach (var item in __x__xxx______x_x_x_____._x___xx__x_xxx___xx_x__x(Guid.Empty))
            {
                item._x_xx_x____x__x_x_x_x_x._x_xx________xxx__xxx_x();
            }
        }
    }
}
