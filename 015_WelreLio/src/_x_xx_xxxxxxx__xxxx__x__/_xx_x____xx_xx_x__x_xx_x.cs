/*
 * Builds a window class that implements ITabbedWindow and holds many Xwt controls: check boxes,
 * combo boxes, sliders, text and password entries, labels, buttons and link labels, along with
 * flag and string fields and integer constants. The constructor runs two setup calls, attaches
 * OnWindowClosed to the Closed event and installs a close action that either defers to the
 * __x__xx__x_xxx__xxxx___x object or closes the window. On close, two slider values are written
 * into _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx. Stored flags and strings are then
 * compared with that object's members, a mismatch leads to follow-up calls, and last every view
 * returned for Guid.Empty is acted on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using WelreLio._xx__xxx__x__xxxxx_x_xx_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx_xxx_xxxx_xxxxxxxx_x_x_;
using WelreLio._xx____x__x__x___x_xx_x__.SkiaCommon;
using WelreLio._x_x_x__xxx__x___x_;
using WelreLio._xxxxx__x__xxx_x_xxxxxx;
using WelreLio._x____xx___x____x_x__;
using WelreLio._x_xx_x_x___x___x_xxxx__;
using WelreLio._xx_xx__x_x_x_____x__xx_;
using WelreLio._xxx_x_xxx_xx_x__xx___x.___x____xx___x___xxx__;
using WelreLio._xxx_x_xxx_xx_x__xx___x.____xxx_xx_x__x___xxx;
using WelreLio._xxx_x_xxx_xx_x__xx___x._x_x_____x_x_x__x___;
using WelreLio._x__x__x__xx____x__x;
using WelreLio._x_x__x_x__xxx_______;
using WelreLio._xxx_x_xxx_xx_x__xx___x.__x__x___xxxx__x_x_;
using WelreLio._xxx_x_xxx_xx_x__xx___x.__x_xx__x_x__xx_xx__x;
using WelreLio._xx__xxx_x_x__x_x__x__;
using WelreLio._x____xx_xxx____x_;
using WelreLio._x_xxxxx_xxxx_x_x_____;
using WelreLio._x_x_xx__x____x_x_xx_;
using WelreLio._x_x__xx___x___x_x_x_x_;
using WelreLio._x_xxxx_x_____________;
using WelreLio._xx__x_x_xx__x___x_x___;
using WelreLio._xxx_x_xxx_xx_x__xx___x._xx___x_xx____x_x_xxxxx_;
using WelreLio._xxx_x_xxx_xx_x__xx___x._xxxx___xx_xxxx_xx___x;
using WelreLio._xxx_x_xxx_x_xx_x_xxx_x;
using WelreLio._x_xx_xxxxx_x__xxxx___x;
using WelreLio._xxx_x_xxx_xx_x___x_x__.____xxxx___xx_______x;
using WelreLio._xxx_x_xxx_xx_x__xx___x;
using WelreLio._xxx_x_xxx_xx_x__xx___x.__x_x__xx_xxx_xxx_;
using WelreLio._xxx_x_xxx_xx_x_xxxx_xx.__x_xxx_xx_xx__xx;
using WelreLio._x__xx__x_x___xx______;
using WelreLio._x_xx__xx_____xxx_xx_x;
using WelreLio._x_x_x_xxxxx_x_______;
using WelreLio._x____xxxx_xx__xx___x;
using WelreLio._xx_xx__x__x___x_x_x__;
using WelreLio._x_x___xxxx_x___x_;
using WelreLio._x_x_x__xx_______;
using WelreLio._x_x_x__xx__________x;
using WelreLio._x_x___xxxx_x_x_xx_x;
using WelreLio;
using WelreLio._xx_x_xx_x_x____x_xx___;
using WelreLio._xx_x_xx_x_x____x_xx._xx_xxxx_x_x__x_x_xx_x;
using WelreLio._x_x_x_x_xx__xx_x_____;
using WelreLio._x__xx__xx____xx_xxxx__;
using WelreLio._x_x_xx____xx_x_x;
using WelreLio._x_x_x___xxxxxx_xxxxx_x_;
using WelreLio._xxx_x_xxx_xx_x__xx___x._x__x___xxx_x_xx_x_x__x;
using WelreLio._x________xx__x_x__x___;
using WelreLio._xx_xxxxxxxxxx_x____xx_;
using WelreLio._xxx_x_xxx_xx_x__xx___x.___xx_xx_xx________x;
using WelreLio._xxx_x_xxx_xx_x__xx___x._xxx___xxxxxx__xx__;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using WelreLio.Design;
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public partial class _xx_x____xx_xx_x__x_xx_x : ___x__x_xx__xxx_x__x__ , ITabbedWindow
    {
        private ___xx__x__xx_xx__x_x_xx_ _xxxx__x_x_x_x_xx__;
        private const int ___x_x____xxx__xx_x_xx__ = 10;
        /// <summary>
        /// Like the other bool and string fields that OnWindowClosed reads, this value is checked
        /// against a member of _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx when the window
        /// closes, and any mismatch counts toward the first follow-up call.
        /// </summary>
        private bool _x__xx_xx__xxxx_xx_xx___;
        private bool _xxxx_xx_xxxx_xx__xx;
        /// <summary>
        /// This flag and the string below it belong to the second check on close, not the first. A
        /// mismatch with either one leads to _xx_xx_xx____xxxx_xx_xx_ being called.
        /// </summary>
        private bool _xx__x_xx_______xxxx__;
        private string _____x_xx___xx___xx__;
        private bool _xxxx__xxx_xx_____x_x_x;
        private bool ____xx__xxxxxxx_xx_x_xx_;
        /// <summary>
        /// This flag is checked on close only when PlatformInfo.IsGtk is true. On other platforms a
        /// difference here never causes the first follow-up call.
        /// </summary>
        private bool __xxx_x_x_xx_xx_x____x_x;
        private string _x__x__x___xxx__xx__x__x;
        private string _xxx___xx_____x_x__x_x__;
        /// <summary>
        /// This string is compared on close outside the Gtk-only clause, so a mismatch here counts
        /// on every platform.
        /// </summary>
        private string __xx__xxx_x_x_x_xx_xx___;
        /// <summary>
        /// The close action reads a flag on this object. When the flag is set, the action calls the
        /// object's method in place of closing the window, so this field must be assigned before
        /// that action runs.
        /// </summary>
        private _xxxx___xx_xxxx_xx___x __x__xx__x_xxx__xxxx___x;
        private System.Collections.Generic.List<_x___xx____xxx____x__x__> ______x_xx__x__x_xxx_x__;
        private _x_x____x_xx_x_x__x_x__x ___xx_xxx____xx_xx___x__;
        private System.Collections.Generic.List<_x_xx_x__xxx_x_xx_xx_> ____x_x____xxxxx__xx___x;
        private System.Collections.Generic.Dictionary<int, _x_xx_x__xxx_x_xx_xx_> _xxx_x_xx_xx_x_x_x______;
        /// <summary>
        /// On close, this slider's value is divided by 10 and stored as a float, so a position of
        /// 15 is saved as 1.5.
        /// </summary>
        private Xwt.HSlider __xx____xxx_x___x_xx_xx_;
        private Xwt.Label _____xxxx_x__xxxx____x_;
        private Xwt.Label _x_xx_x___x_x___x;
        private Xwt.HSlider _x___x____xxx___x_x___;
        private Xwt.CheckBox _x_x_x__xx__xxxxxx___xx;
        private Xwt.Button ___x_x___x_____xx_;
        private Xwt.CheckBox _x__xxxxx____x___x___x__;
        private Xwt.CheckBox __x_________xx___xxx_x_;
        private Xwt.CheckBox _x____xxx____xxxxx_x_x_;
        private Xwt.CheckBox _x_x_x__x__xx_xxx__x_xxx;
        private Xwt.CheckBox _xx_x___x_x__xx__x______;
        private Xwt.CheckBox _xx__x__x_x_____x_x_xx__;
        private Xwt.CheckBox _x_xx_xx__xx____xxxxx___;
        private Xwt.CheckBox ____x_xxx_xx_x__x__x_;
        private Xwt.CheckBox _____x__xx___x___xx_;
        private Xwt.ComboBox _xx_x_xx___x_xx_xx__xxx;
        private Xwt.ComboBox _x___x__x___xx_x___x_x__;
        private Xwt.ComboBox __xxxxxx__xxx____xxx_xx_;
        private Xwt.ComboBox ___xxxx_x__xxxx_xx___x;
        private Xwt.ComboBox _xxxx_x__xx_xx___x_x___;
        private Xwt.ComboBox _x____x_xx_xxx__xx__x_xx;
        private Xwt.CheckBox _xx___xx_x___xx_xx_x_xx_;
        private Xwt.CheckBox _xx______x_x_xx____xx__x;
        private Xwt.CheckBox _x_x_x_x__xxxxx_x_xxxx_x;
        private Xwt.CheckBox ____xx__xxxxx__xx_x_x_xx;
        private Xwt.CheckBox ___xxx_x__x__x______x__;
        private Xwt.CheckBox _xx_x__xx_____xx_x_x_x;
        private Xwt.CheckBox __x__xx___x_xx__xx_xxx_x;
        private Xwt.CheckBox ___xxxx_x_xx_____x__x_xx;
        private Xwt.CheckBox _xx_xxxx_x_xxx_x_xxx___;
        private Xwt.CheckBox __xxxx_x___xxx_xxxx;
        private Xwt.CheckBox _xx_x_x_x_xx__x__x_x___;
        private Xwt.CheckBox __x_xxxx____xxx_xx_;
        private Xwt.CheckBox _______xx___xx__x_x____;
        private Xwt.CheckBox ___x_x___xxxx_xxx__x_x;
        private Xwt.CheckBox __x__x_x____x__xxx___xx;
        private Xwt.CheckBox ______xx_____xxx____xx;
        private Xwt.CheckBox __xx_xx_x____xx_xx_x_xx_;
        private Xwt.CheckBox __x_x___xxx____xxxx_x_;
        private Xwt.CheckBox __x_xx___x___xx_x__x;
        private Xwt.CheckBox ____xx_x___x_xxx_x_xxxx_;
        private Xwt.CheckBox __x___xxx___x_x____x_x_;
        private Xwt.CheckBox _xxx_xx___x_x_xx_xx__x__;
        private Xwt.CheckBox ____xxxx__xxx_xx_xx__;
        private Xwt.CheckBox _xxxx_xxx__x___x_xxxxxx_;
        private Xwt.CheckBox _xxxx_xx______x___xx_xxx;
        private Xwt.CheckBox _x__x____x______xxxxx__x;
        private Xwt.CheckBox ___xxxxx_______x_;
        private Xwt.ComboBox _xx_xxx_____xx_xxxx_xx_x;
        private Xwt.ComboBox _xxxxxxxx_xxx____x_xx_;
        private Xwt.CheckBox _xx___x_x_xxx__x_x_x_x__;
        private Xwt.CheckBox ____xxxxxx_x____x_xxxxx_;
        private Xwt.LinkLabel _x_xxxxxx_xxxx_x_xx_x;
        private Xwt.LinkLabel _xx__xxxx_xxxx____x_x_xx;
        private Xwt.TextEntry ____xx__x_xx_xxxxx_xx___;
        private Xwt.Label __xx_x__xxxx__x_xx__xx;
        private Xwt.CheckBox _xx_x_xxx___x____xxx___x;
        private Xwt.CheckBox _xx_x_x__xxx___xx_____x;
        private Xwt.CheckBox _x_x_x___xxxxxx_xxxxx_x_;
        private Xwt.CheckBox _x_x____x_xx_x_xxxxx_x__;
        private Xwt.CheckBox _xx__x__x_x_xxx___x_x_x_;
        private Xwt.CheckBox __x__x___x_xx___xx_x_x_x;
        private Xwt.CheckBox _____x____x_xxx______;
        private Xwt.CheckBox __x_xxxxx___xx_x___x___;
        private Xwt.CheckBox _xx_xx_x_xxxxx_x_xx_xx_;
        private Xwt.CheckBox _xx_x_xx_x_x___xxxx__xx;
        private Xwt.CheckBox ____xx__x___xxx_xx____x_;
        private Xwt.CheckBox __xxx____xxxx__xx__xxxx;
        private Xwt.CheckBox _x_xx__x__x_xxxxxx____x;
        private Xwt.CheckBox _xx_x_x__xx_x_x_xx_xx___;
        private Xwt.CheckBox _x___x__xx___x___xx_x_;
        private Xwt.CheckBox _____xx_xx___xx_x__xx__x;
        private Xwt.CheckBox __x__x_xxxxxxxx__x_;
        private Xwt.CheckBox _xx___xxx_x_____x____xx;
        private Xwt.CheckBox _____x_x_x_x_x_x_xx_xx;
        private Xwt.CheckBox ____x_x__xxx____x__x__x;
        private Xwt.CheckBox _x__x__x__x__x_x_xxx___x;
        private Xwt.CheckBox _xx__xx_xxx_xxxxx___x_;
        private Xwt.CheckBox ____xxx__x___x__x__xxxxx;
        private Xwt.CheckBox __x____x__x____x__x__xx;
        private Xwt.CheckBox ___xxx___x__xx__xx___x_x;
        private Xwt.CheckBox _x__x____x_xxx___x__x__x;
        private Xwt.ComboBox _x__x____x_xxx__xxxx_xx_;
        private Xwt.ComboBox _x___x__x_xx_xxx_xx__;
        private Xwt.ComboBox _xx_x_xx_x_x_xxx__x___x_;
        private Xwt.ComboBox _x__xx__x_xxxxxxx______x;
        private Xwt.ComboBox ______xx__x______xx___xx;
        private Xwt.ComboBox _x____xxxxx____x__xxxxx;
        private Xwt.ComboBox _xxx__xxxx_xxxxx_xx_x_x;
        private Xwt.CheckBox _xx____xx_x___xx__x_x_;
        private Xwt.CheckBox _x_xx__xxxx_xx_x_xxxx_;
        private Xwt.CheckBox _xxxx_xxxx_xxxxxx_xx__xx;
        private Xwt.ComboBox __xx__x___xx____xxx_x__x;
        private Xwt.ComboBox ____xx_xx_x_xx__xx__xx__;
        private Xwt.ComboBox _x_xx__xxx___xx__x_x__xx;
        private Xwt.ComboBox __xx_x__x_x_x____x_xx;
        private Xwt.ComboBox ___x_x_xx__xx__xx_____x;
        private Xwt.ComboBox ___x_x_xxxxxxx__x__xx__x;
        private Xwt.TextEntry _____x_xx__x_xx__xxxx_x;
        private Xwt.TextEntry __x__xx_xx__x___x_x_x_x_;
        private Xwt.Button _xxx_x_x_xxxxx_x______x;
        private Xwt.Button _x_xxx_x_x___x__x_xxxx;
        private Xwt.CheckBox __xxx______xx_x_x_xxxx_x;
        private Xwt.CheckBox _x_x____xx_xxx__x_x____;
        private Xwt.CheckBox __x_x_xxxx_x__x_xxx__x_;
        private Xwt.TextEntry _xx__x___x__xx______x__x;
        private Xwt.TextEntry _xx_xxxxxx__x_x_xxx____x;
        private Xwt.TextEntry _xxxx_xx_xxxx_xxxx_____;
        private Xwt.CheckBox _x_xxx__x_x__x_xx;
        private Xwt.TextEntry __x_xxx_xxxx__xxx_x_____;
        private Xwt.PasswordEntry __xx__xxx_xx___xxxxxx__x;
        private Xwt.Label _xxx_x__xx__x_x_x__xx__;
        private Xwt.Label __x__xx_xx__xxxx_xx_xx__;
        private Xwt.Label _x_xx___x_xx___xxx_xxxx;
        private Xwt.Label _x_______x_xxxx__x_xxx_x;
        private Xwt.Label __xx___xxx___xxx_x_x_xx_;
        private Xwt.Label ____xx_x__xx___x_x_x_xxx;
        /// <summary>
        /// On close, this slider's value is cast to int and stored. The cast drops the fractional
        /// part, so 42.7 is saved as 42.
        /// </summary>
        private Xwt.HSlider _____x__x_xx_x_xxxx__x;
        private Xwt.HSlider ________xx___x_x__x_x__;
        private string ___xx___x_xxx__x___x__x_;
        private string _x__xx__x__x_____x_xx__;
        private string __x___xx_x__x_xxxx_;
        private string _xx_xx_x____x_xxx__xx__;
        private string _x_xx_x_xxx_xxxx_x_____x;
        private string _____xxx___xx__x_____xxx;
        private string _xx_x__x_x_xxxxxxxxx__x_;
        private const int _x_x___x_xxxxx_x_____x_ = 80;
        private const int ____x__x______xxx___x_xx = 280;
        private const int ___xxx_xx__x__x___x_x_ = 140;
        private const int _x_x_________x__x____xx = 250;
        private const int _x_x__x_xxx_x__x_xx_xxxx = 200;
        private const int _xxxxxx_xx__xxx__xx_x_ = 150;
        private const int __xxx_x_xxx_x_x___xxx_x_ = 130;
        private const int __xx_xxxxxxx_____x_xx___ = 90;
        private string _xxxxx___x_xx__xx_______;
        private Xwt.Widget ____x_xx__x_x____x_xx_x_;
        private const double _xx_x___x_x___x_____xx__ = 3;
        private const double __xx_x__xx__x___x_xxx___ = 1;
        private const int _xxx_xx_x____xx_x__x___x = 20;
        /// <summary>
        /// The field initializer runs before the constructor body, so this holds the UTC time at
        /// which the instance was created.
        /// </summary>
        private DateTime _x___x__xxx__________x = DateTime.UtcNow;
        /// <summary>
        /// The parameters are optional: with no arguments, mode takes the enum default shown and
        /// argument is null. Both are passed on unchanged to the first setup call.
        /// </summary>
        public _xx_x____xx_xx_x__x_xx_x (_xx_xxx___xxx____xx_x mode = _xx_xxx___xxx____xx_x.
_xxxxx__x__xxx_x_xxxxxx , string argument = null)
        {
            _x_xx_xxxxx_xx__x_x____x ( mode , argument ) ;
_xx_x___xx_x___x___ ( ) ;
            // The handler is attached only after both setup calls have finished, so it runs when
            // the window closes and not during construction.
            Closed += OnWindowClosed;
            // The action is a lambda. When _xx____x___________x__ is true on the helper object, it
            // calls ___xxxxxxxx___xxx_x_xx_ and returns without closing. Otherwise it calls Close,
            // which raises Closed and so reaches OnWindowClosed.
            __xx_xxx__xxx__xx__xxxxx = ( ) =>
            {
                if (__x__xx__x_xxx__xxxx___x._xx____x___________x__ )
                {
                    __x__xx__x_xxx__xxxx___x.___xxxxxxxx___xxx_x_xx_ ( ) ;
                    return ;
                }
                Close ( ) ;
                return ;
            } ;
        }
        private void OnWindowClosed ( object sender
 , EventArgs e )
        {
            // The slider values are written back before any comparison runs, so whatever the later
            // checks trigger already sees the stored values.
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.____xx____xxx_x_xxx_x__x =
(float)((Xwt.Slider)__xx____xxx_x___x_xx_xx_).Value / 10f ;
            _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxx__x__xxxx_xxxx_x_x =
( int )((Xwt.Slider)_____x__x_xx_x_xxxx__x).Value ;
            // The condition is true if any listed field differs from its counterpart. Because &&
            // binds tighter than ||, the inner group reads (IsGtk && flag differs) || (string
            // differs), so only that one flag depends on the platform. When the condition holds, a
            // method is called with two texts from GetText and an array of two more. Its result is
            // compared with a fifth GetText value, and a match is what schedules the next step.
            if (_xxxx_xx_xxxx_xx__xx !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x__xxxx__xxx_xx_x_xx__x ||_x__xx_xx__xxxx_xx_xx___ !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_x_______x______x_xxx ||_xxxx__xxx_xx_____x_x_x !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxx_xx_xx__x__xxx_xx__ ||_x__x__x___xxx__xx__x__x !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xxxx_x_xx__x_____ ||_xxx___xx_____x_x__x_x__ !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xxxxx_x_x_x_____x_xxx_ ||____xx__xxxxxxx_xx_x_xx_ !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x__xx_x_____xx_x_____ ||(WelreLio.Common.PlatformInfo.IsGtk &&__xxx_x_x_xx_xx_x____x_x !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___x__xx_xx_ ||__xx__xxx_x_x_x_xx_xx___ !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x_x_x_xx____x_xx___xxx_))
            { if (_x__x_x__x_xxxx________x.__x___xx__xx_________x_
.__xxx_xx_x___x_xx__xx(WelreLio._xx__xx___xxxx_x___x____ ._xxx_xxxx_x____xx_x____
.GetText (_x_x__xxx__xxxx_xx__xx_x ("", "Å\u001A*Sër\u009D") ,0 ,false ) ,WelreLio._xx__xx___xxxx_x___x____
 ._xxx_xxxx_x____xx_x____ .GetText (_x_x__xxx__xxxx_xx__xx_x ("", "Ì¡(Ã\u00ADþ'k*") ,1 ,false ) ,new[]
 {WelreLio._xx__xx___xxxx_x___x____ ._xxx_xxxx_x____xx_x____ .GetText (_x_x__xxx__xxxx_xx__xx_x ("oAO6&>y\u0007\0\u001F",
"#é×H±sï\u001A\u001B") ,0 ,false ) ,WelreLio._xx__xx___xxxx_x___x____ ._xxx_xxxx_x____xx_x____
 .GetText (_x_x__xxx__xxxx_xx__xx_x ("iGM4( {\u0012\u000C" ,"Äzyr\u0084»âÅ\"\u000EÓe6#-") ,0 ,false )}) ==
WelreLio._xx__xx___xxxx_x___x____ ._xxx_xxxx_x____xx_x____ .GetText (_x_x__xxx__xxxx_xx__xx_x ("",
"K¾^od=n\r\u0089") ,0 ,false ) )
                {
 // The callback is passed with the value 100 and returns false after calling
 // __x__x_x_xx_xx_xx_____xx with true. Whatever follows then runs through that scheduler instead
 // of directly in this handler. Separately, a mismatch in either of the two fields checked next
 // calls _xx_xx_xx____xxxx_xx_xx_ once. That check does not depend on the result of the first one.
 _x_xx_xxx_xxx_____x__xxx.
___xx__xxxx__x_x____x ( 100,( ) => {_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.
__x__x_x_xx_xx_xx_____xx ( true ); return false ;} ) ; } } if (_xx__x_xx_______xxxx__ !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.___xx_xxxx_x__x_xx___xx_ ||_____x_xx___xx___xx__ !=
_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx_x___x_xxx___x_xx__) { _x__x_x__x_xxxx________x.
_xx_xx_xx____xxxx_xx_xx_ ( ) ; } foreach (_xx__xxxx__x_x____xxxxx view in
 _xxxx__x__x___xx_xxx____ . ___xx_xx_xx_____xx___xx_ (System.Guid . Empty) ) {
                    // Runs for each view that ___xx_xx_xx_____xx___xx_ returns when given
                    // Guid.Empty. It is reached on every close, whether or not any earlier
                    // comparison found a difference. If that call returns no views, nothing
                    // happens here.
                    view . __xx___xxx_x_x__xx_x . _xx_x_xxxx__xxx_x__x_xx_ ( ) ; }
        }
    }
}
