/*
 * Defines a tabbed window, built from many check boxes, combo boxes, text entries, sliders and
 * labels, whose close step writes values back to the shared object reached through
 * __x_xx___x__xxx____xx_ and reacts to what changed while it was open. The constructor first runs
 * setup with the requested page and optional section, then a second setup step, then hooks the
 * Closed event and installs the close-request handler. When the window closes, OnClosed copies the
 * values of two sliders into that shared object and compares ten saved fields with its current
 * values. Depending on which fields differ, it asks a question through two localized texts, or
 * calls a method on the shared object. Last, it calls a method on each item returned by a query
 * with Guid.Empty.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using WelreLio.__x_x___xx___x___xxx;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio.__x_xx__xxx_xx___x_xx;
using WelreLio.__xx_xxx_x____xx__x__;
using WelreLio._____xxx_xx_x_xx_xxx__;
using WelreLio._x_xx__xxx____xxxx_x;
using WelreLio.____xxxxxxx__x_x_xxxxx_;
using WelreLio._xxx_x_xx__xxx___xx_xx;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.__x_x___xx_x_x_x___xx__x;

public partial class _xx_x______x____x_x__x_ : __xx_x_xxxx___x__x__x___, ITabbedWindow
{
    /// <summary>
    /// Set up outside the code shown here; nothing in this part reads or writes it.
    /// </summary>
    private ___xxx__xx_xx_x__x_____ __xxx____xxx_x___x_xxxx_;

    private const int __x_x__x___xx___x___xxx = 10;

    /// <summary>
    /// These ten fields, from here to _x__x_x_xxxx_xxx____x___, are compared with matching
    /// properties of the shared object in OnClosed. The first eight and the two Mac-related ones
    /// decide whether the question is asked. __x_xxxxx_x_x_x____xx__x and ___xx_x____xx__xx___xx_
    /// also decide the separate call made on the shared object.
    /// </summary>
    private bool __xx__xx_x_xxxx______x;
    private bool __x_x_xx_x____x_x_xxx;
    private bool ___xx_x____xx__xx___xx_;
    private string __x_xxxxx_x_x_x____xx__x;
    private bool __xxxx_xxxx___xx__xxxx_;
    private bool ____xx_xxxxx__x_x___xxx;
    private bool ____xxx_x_xxxx__xx___xx;
    private string _x__xx__x_xxx_x_x_x__xx;
    private string ______xxx_x___x___xx___;
    private string _x__x_x_xxxx_xxx____x___;

    /// <summary>
    /// Its boolean property decides whether a close request goes to this object instead of closing
    /// the window. This happens in the handler set in the constructor.
    /// </summary>
    private _xxxxx_____x_xxxx_x__xxx _x___x__x_____xx_xxxxxx_;
    private List<__x_xx_xxx___x_xx_xxx___> ___xxxx___xx_x_______x_x;
    private _x______xxxx____x_x ___xx______xxx__x_;
    private List<__xx_xx_x_x___x___xxxx> _x__xxx_x__x_xx___xxxx_x;
    private Dictionary<int, __xx_xx_x_x___x___xxxx> __xxxxx_xx_x___xx__x____;

    /// <summary>
    /// Read in OnClosed and divided by 10 before it is stored, so the slider works on a scale ten
    /// times the stored value.
    /// </summary>
    private HSlider __x_x__xx_xxx__x_xxx;
    private Label __x__x_xxxxx______x_____;
    private Label __x__xxx_xx_x_xx_x_xx__;
    private HSlider __x__xxxx_xx_x_xx_x_____;
    private CheckBox __xxx___x_xx____x_xxxx__;
    private Button ______xxx__x__x__x_xx;
    private CheckBox ____x___xx_____x_x____x;
    private CheckBox __xxx_xxx____x___x____;
    private CheckBox __x_xx_x_____x_x__xx;
    private CheckBox __x_xxx__xx___x___x___xx;
    private CheckBox _x_xxx___xxx_x__x__xx_;
    private CheckBox _xxxxx_xx__xxxx__x_xx;
    private CheckBox ___x__xxxx__x__x______xx;
    private CheckBox ___xxx___x_x_xxxxx_x_x;
    private CheckBox __xx_xxxxxxx___xxxx__;
    private ComboBox _x_x__x___xxx_x____x__;
    private ComboBox _xx__x__xxx_x_xxx_xxx_xx;
    private ComboBox __x_xxxx___xxx_xxx_x;
    private ComboBox _xx_x_xxxx_x_xx____xxxxx;
    private ComboBox _xxx_x_xx__xxx___xx_xx;
    private ComboBox __xx____xx__xx___x_xx_x;
    private CheckBox ____x_xxx_xxx__x_xxx____;
    private CheckBox _x_x___x_x_xxx____xxx_x_;
    private CheckBox __x__x___xx______xx__xx_;
    private CheckBox _xx____xx_x__x_xxx_x__x;
    private CheckBox ____x_xxx_x_x_xxxx__xx_;
    private CheckBox _xxx_x____xx_______x_xx;
    private CheckBox _x_xxx_x__x__x_x___x_x_;
    private CheckBox _x____x__x_x_x__x____xx;
    private CheckBox __x__xxxxxx_______xx_x_x;
    private CheckBox _xx_xx__xx___x_xxxxx_;
    private CheckBox _xx__x_xx___x_xxxx_xxxx;
    private CheckBox __x_xx_xxx___x__xxx_xx;
    private CheckBox _xxx_x__x_____xxxx_xx_x_;
    private CheckBox _x_xxxxx_xxx_x____xx_xx;
    private CheckBox ____x_x_xxxxx_xxxx___xx_;
    private CheckBox __x__x__x___x_x___xxx;
    private CheckBox __xx___xxxxxxx_x_xx_xxx_;
    private CheckBox __xxxxx_x__xx__x_x_xx__x;
    private CheckBox _xx_xx_x__x_x__x_xxxxxx_;
    private CheckBox _x__x____xxx____x______x;
    private CheckBox _______xxxx_x_x_x_____x;
    private CheckBox ___x_xxx_x_x_x_xx___x__x;
    private CheckBox _xxx___x_x_x_x_xxx___x_x;
    private CheckBox ____x_xxx_xxx__xxxx__xx_;
    private CheckBox _x_x__xxxxx__x__x___x_xx;
    private CheckBox _xx_xx_xxx___xxx_xx_____;
    private CheckBox ____xx__xx__x___xxx_x_;
    private ComboBox __x____xx__xx__x_xx___x_;
    private ComboBox _xxx_x____x___x____x__x;
    private CheckBox _xxx_x_x_____x__x_xx_xx_;
    private CheckBox _xxx_xxxx__xx__xxx____;
    private LinkLabel _x_xxx__xx____xxx___x__x;
    private LinkLabel _xxxx_x_x___xx__xxx__x_x;
    private TextEntry __x_xxxxx_xx____x______x;
    private Label _x______xxx__xxxx_;
    private CheckBox ___xxx___x_xx____x_;
    private CheckBox _x______x__xx__xxx_xx___;
    private CheckBox ___x___xxxx_x__xx__x___x;
    private CheckBox _xxxxxx_xx_x_______xx__;
    private CheckBox _x_xx__xxx_xx___x__x_xx;
    private CheckBox _xxxx_x__xx_x__xx_xxxx_x;
    private CheckBox _x____xx_xxxxx_x__x_x_;
    private CheckBox ___x_xxxxx_xxx_____x_xxx;
    private CheckBox ___x_x__x__xx_x__xx__x;
    private CheckBox ___xxx_xx_x_xxx__x____x_;
    private CheckBox ___x_x_x_xx_xx__x___x_xx;
    private CheckBox __xxx___xxx_xxxxxxxx_x_;
    private CheckBox _x____xx__x_x__xx___;
    private CheckBox __xxxx__x_____xxx___xxxx;
    private CheckBox _______xx__xxx_x_xxx_xx;
    private CheckBox _x_x_x_xxx__xxx_xxxxx_x;
    private CheckBox _x__xxx__x_xxxxx_x_x__xx;
    private CheckBox __x_x__x_x_x_x__xxx___;
    private CheckBox __xx__xxxx____x_xxxxx;
    private CheckBox _xxxx_x_____xxxxx_x_x_xx;
    private CheckBox __xx_x_x_x________x___x_;
    private CheckBox ____xxxx__x_x____xx_x_;
    private CheckBox __x_x___x__xxxx_xxx;
    private CheckBox _xx_______x____x_x_x__;
    private CheckBox ___xxx__xx__xx__xx_xx_xx;
    private CheckBox __xx__xx__xxxx__xxxx_;
    private ComboBox _xxx______xxxxxxxx_x____;
    private ComboBox __x_____x_xx__x___x_x___;
    private ComboBox _xx__xxxx_xx_____x_x____;
    private ComboBox _xx_x___xxxx___xxxx_x_x;
    private ComboBox ____x_xxxx_xxx_x_xxx__x;
    private ComboBox __x__x_x__xx_xx_xx_xxx__;
    private ComboBox __xx_x_xx_x_xxxxxxx_xxx_;
    private CheckBox _xx________xx_xxxxx_;
    private CheckBox _x___x__xxxxxxx____x_;
    private CheckBox _x_xx__xx_x__xx___xx_x_x;
    private ComboBox ____x_xx________x_xx__x_;
    private ComboBox _xx_xxxx_xxx____xxxxxx;
    private ComboBox _xx___xxx_xx________x;
    private ComboBox _xx_____x___xxxxxxxx;
    private ComboBox _xxxxx_x_x_x__xx__x_xx_;
    private ComboBox ___xxxx___x__x_x_xxxxx;
    private TextEntry _x_x__x__x____xx_xx_x__;
    private TextEntry ___x_xxx_xxx__xx_xxx_x;
    private Button _x__xx_xx_xx_x_xxxx__xx_;
    private Button ____x__xxxxx_x_x__xxxxx_;
    private CheckBox ___xx______xxx_xx__xx__;
    private CheckBox _xx___x_x___xxx_____x;
    private CheckBox _xx____x_xxx__x_xx___x_;
    private TextEntry _xx_xx_x_x___x____xxx_x_;
    private TextEntry ____x__xx_x_xxxx_xxxxxx_;
    private TextEntry _x___x_____x_x_xxx_x_x_;
    private CheckBox ____xxxxxxx__x_x_xxxxx_x;
    private TextEntry _xx_x___xxx_x_x___x__xx_;
    private PasswordEntry _xx_xxxx_____x_______;
    private Label __x__x_xxx___xxxxxxx_x;
    private Label __xx__x_x_____x__x_xx___;
    private Label __x____x_x__xxxxxx_xxx;
    private Label _xxx_x_____x__xxx_x___x_;
    private Label _xx_xx_xxx____xxxxxxx_;
    private Label __xxx_xxx_xxxxx_x_x_xx_;
    /// <summary>
    /// Read in OnClosed and cast to int, which truncates any fractional part.
    /// </summary>
    private HSlider __xxxx__xxx__xxx__x__x_x;
    private HSlider __x___xx_x___xx_x___x___;

    private string ___xx__xx_xxxx__xxxx_xxx;
    private string _xx_xx___xxx_xxx___;
    private string _x__xxxxxxxx_x__xxxx___x;
    private string _x_x__x_xx___x_xx__x___;
    private string _xx___xxxxxx_xx_xx_x___x;
    private string ___xx_x__xxx_xx_xxx__x;
    private string ___xxx__x_x____x_x__x_xx;

    private const int _x__xx__x___x__xxxx_x___ = 80;
    private const int _x_x_x_xxxx_x_x_x__x_x_ = 280;
    private const int _____xxxxx_x_xxx___xx_x = 140;
    private const int ___x_x_x__xxxx_xx__x___ = 250;
    private const int _x__x____x_x__x__xx___xx = 200;
    private const int __xx_xx______x__xxxx_ = 150;
    private const int _x_xxxx__xx__xx_xx____x_ = 130;
    private const int _x___x_xx_xxxx___xx____x = 90;

    private string ___x_x___x__x__x___xx__;

    private Widget _xx___x__x__x__x__xx_xxx;

    private const double __xxxxxxxx_x_xx_xx____xx = 3;
    private const double _xxxxxxxxxx_______x_x___ = 1;
    private const int _xx___xx___xx______x_x_ = 20;

    /// <summary>
    /// Holds the UTC time at which the window object was created, because field initializers run
    /// before the constructor body.
    /// </summary>
    private DateTime ____xxx___xx_x___x_xxx__ = DateTime.UtcNow;

    public _xx_x______x____x_x__x_(
        ___xxx____xx_x_xxxxxxx_x initialPage = ___xxx____xx_x_xxxxxxx_x._x__xxxx_x_xxxx_x__xxxx,
        string initialSection = null)
    {
        // Gets the page to open on and the section, which is null unless the caller gives one.
        _xx_____xx_x___xxxxxx___(initialPage, initialSection);

        __xx___x__xxx__x__x__();

        // The lambda forwards the Closed event to OnClosed, so all the work done at close lives in
        // one method.
        Closed += (sender, e) =>
        {
            OnClosed(sender, e);
        };

        // Installs the action for a close request. It either hands the request to
        // _x___x__x_____xx_xxxxxx_ or closes the window directly.
        ___x_x_xxxxxx__x_x___xx_ = () =>
        {
            // While this flag is true the window stays open and the field's own method takes the
            // request. Close() runs only when the flag is false.
            if (_x___x__x_____xx_xxxxxx_._xx____xx__x__x__x__xxx)
                _x___x__x_____xx_xxxxxx_._x__x_xx_xxxx_xx_xxx__x();
            else
                Close();
        };
    }

    /// <summary>
    /// Runs after the window has closed. It stores the slider values first, then runs the two
    /// change checks, then notifies each item. The change checks compare against the shared object
    /// after the slider values have been written to it.
    /// </summary>
    private void OnClosed(object sender, EventArgs e)
    {
        // Converts the slider's double Value to float and divides by 10f. For example, a slider
        // value of 15 is stored as 1.5.
        __x_xx___x__xxx____xx_.
                _x__x_xxxx_xx_xx_____xx_.______xx_xx_xx__x__xxxx =
            (float)((Xwt.Slider)__x_x__xx_xxx__x_xxx).Value / 10f;

        // The cast to int truncates, so a slider value of 7.9 is stored as 7.
        __x_xx___x__xxx____xx_.
                _x__x_xxxx_xx_xx_____xx_._xxxx_xx_x____xx_x__x_x_ =
            (int)((Xwt.Slider)__xxxx__xxx__xxx__x__x_x).Value;

        // The conditions are joined with ||, so evaluation stops at the first saved value that
        // differs. Inside the parentheses && binds tighter than ||, so the IsMac check applies
        // only to the comparison that follows it.
        if (__x_x_xx_x____x_x_xxx !=
            __x_xx___x__xxx____xx_.
                    _x__x_xxxx_xx_xx_____xx_._xxx_x_x__x_x_xx_x_xxxxx ||
            __xx__xx_x_xxxx______x !=
            __x_xx___x__xxx____xx_.
                    _x__x_xxxx_xx_xx_____xx_._xx__xxx_x_x___x___xx__x ||
            __xxxx_xxxx___xx__xxxx_ !=
            __x_xx___x__xxx____xx_.
                    _x__x_xxxx_xx_xx_____xx_._____x_x___x_x_xxxxxx__ ||
            _x__xx__x_xxx_x_x_x__xx !=
            __x_xx___x__xxx____xx_.
                    _x__x_xxxx_xx_xx_____xx_._x_x__xxx____xx_xxx___x_ ||
            ______xxx_x___x___xx___ !=
            __x_xx___x__xxx____xx_.
                    _x__x_xxxx_xx_xx_____xx_.__xxxx_xxxxxxx____x__xx ||
            ____xx_xxxxx__x_x___xxx !=
            __x_xx___x__xxx____xx_.
                    _x__x_xxxx_xx_xx_____xx_.__xxx_xx_xx_xxx______x__ ||
            (_xxxxx_xxxx__x_xx____x.
                     ____xx__xxxx_xx__x____xx.
                             IsMac
             &&
             ____xxx_x_xxxx__xx___xx !=
             __x_xx___x__xxx____xx_.
                     _x__x_xxxx_xx_xx_____xx_.__x__x___xx________x_xxx ||
             _x__x_x_xxxx_xxx____x___ !=
             __x_xx___x__xxx____xx_.
                     _x__x_xxxx_xx_xx_____xx_._xxxx_x_x_xxxx_xx____x_x))
        {
            // Passes two localized texts and an array of two localized option texts, then compares
            // the returned text with a further localized text. The body runs only when the two
            // texts are equal.
            if (__x_xx___x__xxx____xx_.
                        _xx_xxx_______x____x__._x___x____x_x_x___x_(
                            _xxxxx_xxxx__x_xx____x.
                                    _xxx_xx_x_x__xx__x_____x.
                                            GetText(
                                                ___x_x__x__x__xx__x_(
                                                    "´\u009E\u009Fjbs5r[UQ[7)=9\u0004\u001BA$\u0018÷ÿóëÔáÁÇÿ««¿¿º\u0095¹\u009B¯bat]y@HWO",
                                                    "Óú\u0090\u0091À6\""),
                                                0, false),
                            _xxxxx_xxxx__x_xx____x.
                                    _xxx_xx_x_x__xx__x_____x.
                                            GetText(
                                                ___x_x__x__x__xx__x_(
                                                    ">èéãùú\u008AûÀÜ¦¢¼°²\u0080\u008F\u0082ÖRb}a}Q^wWM\u0005%55\u0005\u000C\u0003#\u0011ÑíøÿäÎÉÓÞ°",
                                                    "b0§@\u001DS"),
                                                1, false), new[] {
                                _xxxxx_xxxx__x_xx____x.
                                        _xxx_xx_x_x__xx__x_____x.
                                                GetText(
                                                    ___x_x__x__x__xx__x_("E{ahLD\u001FaZ5", ""), 0, false),
                                _xxxxx_xxxx__x_xx____x.
                                        _xxx_xx_x_x__xx__x_____x.
                                                GetText(
                                                    ___x_x__x__x__xx__x_("4\u0008ðÿý÷\u008EéÁ", ""), 0, false)
                            }) ==
            _xxxxx_xxxx__x_xx____x.
                    _xxx_xx_x_x__xx__x_____x.
                            GetText(
                                ___x_x__x__x__xx__x_("A\u007FelpH\u0003m^1", "À»¹ÌÉ"), 0,
                                false))
            {
                // Passes 100 and a callback rather than acting at once. The callback calls a
                // method with true on a sub-object of the shared object and returns false.
                ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(
                    100, () =>
                    {
                        __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.
                                __x_xx___x_x_xxx__xx__xx(true);

                        return false;
                    });
            }
        }

        // Covers a different pair of saved values from the check above, so this call can run
        // whether or not the question was asked.
        if (___xx_x____xx__xx___xx_ != __x_xx___x__xxx____xx_.
            _x__x_xxxx_xx_xx_____xx_._____xxx_x_xxxx___xx_xx ||
            __x_xxxxx_x_x_x____xx__x != __x_xx___x__xxx____xx_.
            _x__x_xxxx_xx_xx_____xx_._x____xxxxx__x_x___xx_)
        {
            // Runs at most once per close, even when both values in the pair differ.
            __x_xx___x__xxx____xx_.___xxx_xxxx___x_xx_x_x__();
        }

        // Guid.Empty is passed as the query argument. Every returned item has the same method
        // called on its member, and if the query returns nothing, nothing happens.
        foreach (var item in __xx__x_xx_x_xx_xx_x__x_.
                     _x____xxxx_xx_____x__x_(Guid.Empty))
        {
            item._x_x_xx_xx_x_x___xx_____._xx_x____x_xx__x_x_xxxx();
        }
    }
}
