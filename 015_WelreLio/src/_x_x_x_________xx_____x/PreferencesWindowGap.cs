// Gap: the fields and constructor of this folder's preferences window __xxxx_xx_xxx_xxxx__xx, which no file holds. Its
// layout piece __xxxx_xx_xxx_xxxx__xx.3.cs creates these fields (each field's type is what .3 assigns to it: the
// check boxes and combo boxes its row helpers make, the labels, entries, sliders and buttons it creates, the texts it
// looks up); its binding piece __xxxx_xx_xxx_xxxx__xx.cs reads them. The [Application.Preferences] command beside it
// (___x_xxxxx_xx_xx____xxx_/PreferencesCommand) creates the window with the page to open and no item; as the readable
// constructors of its other versions do (Preferences/PreferencesWindow.4.cs: BuildLayout, then LoadValues), the
// constructor lays the window out (.3's _xx_x___xxx_xxx_____) and then binds the settings to its controls (.cs's
// __x_x_x_xxx_x_x_x__x__xx).
// Its helper piece .2 holds the row helpers, update methods and decoder under other names than .3, .4 and .cs call them
// by: each call form hands on to the one .2 holds (matched by what they do: the check box, combo box, label and header
// makers; the seconds and rounded-percent labels beside the two sliders they update; the log scale of the spacing slider;
// the date-format preview, calendar, display-toggle, proxy, folder and optional-entry updates by the controls they
// read; the highlight of a searched setting). The start of that highlight is the window's creation, as the field pieces
// of the other versions set it (Desktop/PreferencesWindow.2.cs, Preferences/PreferencesWindow.4.cs: openedAt).
// Value chosen here: the label width of each page's rows, which only the lost piece gave: the label maker's own default,
// 250.
using System;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_x_x_________xx_____x
{
    public partial class __xxxx_xx_xxx_xxxx__xx
    {
        private PreferencesTabView __x________xx_x___x_xxx_;
        private string __x_xx_x_xx__x_x_x__x_x;
        private ComboBox _xxx___x_xxx_xxxxx__x;
        private CheckBox ___xxxxxxx___xx_x_xx__xx;
        private CheckBox _xxxxx_x_xxxxxx_xx_x_;
        private ComboBox __xx___xx_x___x__xxxxx_x;
        private ___x___xx____xx_xxxxx_x_ __x___x___xxx_xxxxxx___;
        private ___x___xx____xx_xxxxx_x_ __xx_____xx_____x_x_xx__;
        private __xx_xx___xx_xx__xx___ __x____x__xxx_____xx__x;
        private ___x___xx____xx_xxxxx_x_ _xxx_x___xx_xxxx____xxx;
        private __xx_xx___xx_xx__xx___ __x_x__xxxx__x_x______x;
        private ___x___xx____xx_xxxxx_x_ _x___x_x_x_xx_xxx___;
        private ComboBox ___xxx___xxx___xx_xx__x;
        private ComboBox _x_x_xx_xxx_xxxx__xxxx_;
        private CheckBox _x_x_xxx__x_xxxxx___xx_x;
        private CheckBox _x__xx___x_x_x_x_xxx_x_;
        private CheckBox ___x_x__xxxxx_x__x_xxxxx;
        private CheckBox _xx__xxx_xxxx__x__xxx__;
        private CheckBox __x__xx_xx_xxxxxxx___x_x;
        private CheckBox __xxxx_x_____xxx_x_x____;
        private CheckBox __x_xxxxx___x__x_xxxxx__;
        private CheckBox _xxx_xxx_x__x_xxx_xx__x;
        private CheckBox _x___x_____xxx_xxx__x__x;
        private CheckBox _x___xxxx_x___xx__x____x;
        private CheckBox ___x______x_xx_x____xx;
        private ComboBox __xxxxx_xxx_xx__x_x_x_x_;
        private string _xxx__x_x_x_x_____x_x_x_;
        private string ____x_x_xx__xxxxxxxxx_x;
        private CheckBox _xx_x_x_x_xxxxxx_xx_xx;
        private _xxxx__xx_xx_x__x_x____x _xxx__xx_xx_x__x_x_xx_x_;
        private CheckBox _____xx_xx_x__xxxxxxxx_x;
        private CheckBox ___xx___x__x___x___xxxx_;
        private CheckBox _x__x__x_xx_xx____xxxxxx;
        private ComboBox _xx____x___xx_xx___xxx;
        private string _______x__xxx__xx___xxxx;
        private string __xxx___x_xx_xxxx_x_xxx_;
        private string __xxx_xx_x__x_x_____x_;
        private CheckBox _x_____x_x_x____xx_x_x_;
        private CheckBox __x_xxx_xx_xx_xxx_xxx___;
        private CheckBox __x_xxxxx_xx_x___x_xxx;
        private CheckBox ____x___xxxxx__xx__x_xx;
        private CheckBox __xx___xxx_x___xx_xx_xxx;
        private ComboBox __x__x__xx_x_x_xx___xx_x;
        private string _xx__x_xxx_xxxx__xx_xxx_;
        private string __xx_x__x_xxx__xxxx__x__;
        private CheckBox __xxx___x__x_xx___x;
        private CheckBox ____________xx__x__x_xx;
        private CheckBox ___xxx_xx_xx___xx___x__;
        private CheckBox _x_x__xx_xx_x_xxxxxxxx_x;
        private CheckBox _x_x__xxx_____xx_xxx____;
        private CheckBox __x__x__x__x_xxxxx_xx_x_;
        private CheckBox __xx_x___x_x____x___x___;
        private CheckBox _xx__x__xxxx__xxx_xxxx_;
        private CheckBox _x_x__xx_x__xx_xxxx____;
        private CheckBox _x_xxxxx__xx_x_x_xxx_xx;
        private LinkLabel _xx___x__x_xx_x__x_x__xx;
        private CheckBox _x_xxxx__xx___x_xx_x____;
        private ComboBox ___xx___x_xx_xxx_x_x__xx;
        private ComboBox __xx_x_xx___x_x_xx_x_xx;
        private ComboBox __x_x__x___xx__x_x_x_;
        private ComboBox __x_______x__xx__x_____x;
        private ComboBox _x_x__x_xx_x_x_x________;
        private CheckBox _x_xx___x___xxxx___x_xx;
        private LinkLabel _____xxx____xx_xxxxx;
        private ______x___x_x_xx__xx___x __x_x__xxx_xx_xx__x___xx;
        private __xx_xx___xx_xx__xx___ _x___xxxxxxx_xx__xx_x;
        private CheckBox _xxx_xxx_x_x__x__x_xx_x_;
        private CheckBox _xx___xx__x_xxxx__x__x__;
        private CheckBox _x_x_xxx_x__x______xx_xx;
        private CheckBox __xxx_xx_x__x___x_x___;
        private CheckBox __x_x__x_xxxx__xxx__;
        private CheckBox _x_xx_x_____x__xxxx_xxx;
        private CheckBox __xx__xx_xxx__xx__x__x__;
        private CheckBox __xx__xx_x_xxxx_x___xxx;
        private CheckBox _xxx__xx_xxxxxx__x_xxx;
        private CheckBox _xx____x__x_xxx_xxxx__x_;
        private CheckBox __x_____x__xxx__x_x___x;
        private CheckBox _x__xx_x_x_x__x__x___x__;
        private CheckBox _x_xxx_xx___xxx_____;
        private CheckBox _xxx_xxxx__xx___xx_xxxxx;
        private CheckBox __xxxx_xxxxxxx__x__xx__x;
        private CheckBox _xxxx_xx_x_xx__xxxxxxxx_;
        private CheckBox ___xxx__xxxx_xx________x;
        private CheckBox __xx_xx___x_x_x_xx__x__;
        private CheckBox _xx____x__x_xxxxxxxx____;
        private CheckBox _xxxxxxx_xx_xxx__xxx_xxx;
        private CheckBox _x__xxx__xx___xxx_x;
        private CheckBox __xx_xx____x_xxxxx_x_xx_;
        private ComboBox ___xx_xx_x__xx__x_x_x___;
        private ComboBox _xxxxxx__x_x___x_xx_xx__;
        private ComboBox _xxxxx____xxxx_x_x_xx;
        private ComboBox __x_xx____xx_____x_x_;
        private CheckBox _xxx_x__x_x_xx__xx_xx__;
        private CheckBox _______xxx___x__x__xxxxx;
        private CheckBox _x_x_x__xx_x_xxx______xx;
        private CheckBox __xxx_x_x_x____xx_x___x;
        private CheckBox ___x____x__x_x_xx_x_x___;
        private CheckBox ___xxxx_x_______x_x__xx;
        private CheckBox __xx_x_x__xx_x_x_xxx____;
        private CheckBox ______xxxx__xx_xxx_x__;
        private CheckBox _xx__x____xx_xx_x___x___;
        private ComboBox _xx___x_xx___xxxxxxxx__x;
        private ComboBox _xxxxx__xx_xx_xxx_____xx;
        private CheckBox ___xxxxxx___x_xxxxxx_x_;
        private ComboBox __xx_x___x_x__xxxxxxx;
        private ComboBox _x__xx_xx___xxxx__x___;
        private ______x___x_x_xx__xx___x _x__xxx__xx__x____xx__xx;
        private _xxxx__xx_xx_x__x_x____x _x__x_xxxxxxx_xxxx_xxxxx;
        private CheckBox _x____x_xx_xx_xx__x___x;
        private ______x___x_x_xx__xx___x _x__xx___x_x___xxx____x_;
        private _xxxx__xx_xx_x__x_x____x _xxxxx_____x_x_x_x_x_x_;
        private CheckBox _x____xx__xxx_____x__x;
        private __xx_xx___xx_xx__xx___ _x_xx_xx_x_x_xx_xxxxx_;
        private ______x___x_x_xx__xx___x ___x_xx___xx__xx__xxx__x;
        private __xx_xx___xx_xx__xx___ ______xxx__x____xxxx_x__;
        private ______x___x_x_xx__xx___x ___xx_x_xx__xx_xxxxx__x;
        private CheckBox _____xx_x__x_x_x__x__x_x;
        private __xx_xx___xx_xx__xx___ __xxxx__x__x_____xx____;
        private ______x___x_x_xx__xx___x ______x__xx__x_x___x_x_x;
        private __xx_xx___xx_xx__xx___ _x_xxx__x_x_x__x___xx_x_;
        private _xxx__x__x__x_x__x_xx_x _x__x__x___x__xx_x___xxx;
        private PreferencesShortcutsPanel __x__x__xxxxxx__xxx_xx;
        private ComboBox _x_xxxx_x_xx__x_xx_x__x_;
        private Label _x___xx_x__x__xx_x_____;
        private CheckBox __xxx__x_xx_xx__xxx____;
        private __xx_xx___xx_xx__xx___ _x__xxxx__x_x__xx_xxxx_;
        private ______x___x_x_xx__xx___x _xx_____xxx_x_x_xxx_____;
        private CheckBox __x_xxxxx__x____x_x_x_x_;
        private CheckBox _x_x_xx___x__x__xxx__x_;

        private Widget _xxx__x_____xx__x__xx_;
        private DateTime _xxx__x___xx_x_____x_x_ = DateTime.UtcNow;
        // The settings' values as the window opened (.cs takes them before binding; each has its setting's type).
        private bool ______x_x_xx__xxxxx_;
        private string _____x__x___xx_xxx_xx___;
        private bool ___x__x__xxxxxx_xx_x_xx_;
        private bool __x__xxxx_xx_xxx___xx_;
        private bool __x_x_x_xx___xxx___x_x_x;
        private string __xxxx_xxxx___xx__xx___;
        private string _x__x____x_____xx__xx__;
        private string _x__xx_xx___xxxx___xx__;
        private bool _x_x_x_xx_xxx_xx_xx___x_;
        private bool _xx__x____x____xxx___x_x;
        private const int _xxxxxx__xxx_xx______ = 250;
        private const int _____xx__x_xx______x___x = 250;
        private const int _____xxxxxx_xx___xx_xxx_ = 250;
        private const int _xx_xxxxxxxx_xxx__x_x_ = 250;
        private const int __xx__x_x_xx_xxx__xx_x = 250;

        public __xxxx_xx_xxx_xxxx__xx(___x_xx_xx___xx____x_xxx initialSection = ___x_xx_xx___xx____x_xxx._xx_xxx_xx_x_x_x__x____, string initialItem = null)
        {
            _xx_x___xxx_xxx_____(initialSection, initialItem);
            __x_x_x_xxx_x_x_x__x__xx();
        }

        /// <summary>ITabbedWindow: the next tab, after the last the first (.2's _xxxxxxx__xxx_x__x__xx).</summary>
        public void SelectNextTabIfAny() => _xxxxxxx__xxx_x__x__xx();

        /// <summary>ITabbedWindow: the previous tab, before the first the last (.2's _x_xx__xx__x_xxx_x_x___x).</summary>
        public void SelectPreviousTabIfAny() => _x_xx__xx__x_xxx_x_x___x();
    

        private static string _xx__xx_x___x_xx______x(string text, string key) => DecodeText(text, key);

        private static string ____xxxxxxx_xxx_xxxxx__x(string text, string key) => DecodeText(text, key);

        private void _x__xx______x_x_x___x_x() => EnsureSettingIndex();

        private CheckBox _xxxx__xxx_x_x_xxx__x__x(___x_xx_xx___xx____x_xxx page, string caption, string textKey, int indent = 0)
            => CreateSettingCheckBox(page, caption, textKey, indent);

        private ComboBox _x__xx_xxx_xxx_x_x_xxx_() => CreateComboBox();

        private Label _xxx_____x___xx_x___xx__(___x_xx_xx___xx____x_xxx page, string caption, string textKey, int width = 250)
            => CreateSettingLabel(page, caption, textKey, width);

        private Label _x_x_xx_x_xx_x__xxxx_x_x(string textKey, bool noTopMargin = false) => CreateHeaderLabel(textKey, noTopMargin);

        private Label _x_xxx__x_xxx__xx___x_x(string text, bool emphasize) => CreateCaptionLabel(text, emphasize);

        private void __xxx_x___x__xxx_xx_xxx() => UpdateSecondsLabel();

        private void _x_xx_xxx__xx_x__x__x__x() => UpdateRoundedValueLabel();

        private double __xxxx_xx__xxxxx_x___x__(double position) => SliderToScale(position);

        private double _x_xx_xx__xx_xxxxx__x_x(double scale) => ScaleToSlider(scale);

        private void _____x__x__xx__xxxxxxx() => UpdateDateFormatPreview();

        private void ___x__xxxx_____x_x_xxxxx() => ApplyCalendarSettings();

        private void _x_x_x__xx____x_x__x_x_x() => RefreshDisplayToggles();

        private void __x___x__xxx__x_x___x_xx() => UpdateOptionalEntry();

        private void _xx_______xx___x__x____() => UpdateProxyControls();

        private void __x_x____xxx__xxxxxxxxx() => UpdateFolderControls();

        private void ___xxxx_x__xx____xx_x__() => RefreshAllLayouts();

        private void __xx_xx____x_x__x__x__() => RefreshAllViews();

        private void _x__x_x_x_xx__xx___x__x() => InitVisibilityMenuButton();

        private string _x_xxx_xx____x_xx_xx__xx(string secret) => MaskSecret(secret);

        private void ____x_xxx_x_x__xx_x_____() => StartHighlightFade();

        private void _x_x_x____xx_______x_xxx(Context context, Rectangle dirtyRect) => DrawHighlight(context, dirtyRect);
    }
}
