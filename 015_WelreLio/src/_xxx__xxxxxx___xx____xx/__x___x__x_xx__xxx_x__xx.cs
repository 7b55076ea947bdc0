/*
 * Builds and runs a small edit panel for one object held in a field, with a name entry, a colour
 * swatch, a thickness button, a direction checkbox with a cycling mode button, and a type button
 * with a button to edit the chosen type. Each control writes its value straight onto the object's
 * fields and then reports it to the service object given to the constructor, passing the object's
 * Id. The constructor lays out the controls, then wires their events, then loads their state from
 * the object. It also subscribes to a static change event that later reloads the panel or closes
 * it. Closing runs a guarded routine that saves a pending name edit, unsubscribes from the static
 * event and calls the close callback. A second instance of the class, opened for the chosen type's
 * own record with a flag set, edits that record and refreshes or closes its parent instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    /// <summary>
    /// The panel is built on the base class, which receives the parent widget. Either an edited
    /// object or a type record is shown, and the secondary flag tells the two cases apart.
    /// </summary>
    public class __x___x__x_xx__xxx_x__xx
    : _xxxx_xx__x_xxx___x_xx_x 
    {
        /// <summary>
        /// Service object used for every read and write. Each write is keyed by the edited object's
        /// Id.
        /// </summary>
        private WelreLio._xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx __xxx__x__x__x_x_x_x_x_;
        /// <summary>
        /// The object being edited. Its Name, colour value, Thickness, Direction and TypeId fields
        /// are updated in place before each service call.
        /// </summary>
        private _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x _x__x__x_xxx_x__x_x__x_;
        /// <summary>
        /// True when this instance edits a type record for a parent instance. In that mode the type
        /// buttons are hidden, the type is not loaded, and closing disposes the parent.
        /// </summary>
        private bool _x___xx________x__xx_x__;
        /// <summary>
        /// The instance that opened this one in secondary mode. It is null otherwise.
        /// </summary>
        private __x___x__x_xx__xxx_x__xx _xxxx_x__xxx__x__x__xxxx;
        /// <summary>
        /// Callback invoked once at the end of the close routine, if it is not null.
        /// </summary>
        private Action __x_xx__x_xx_xxxxx_x___;
        private ColorPickerPopup ____xxxxxx_xxxx_x__xx_x;
        /// <summary>
        /// Fallback colour value read from preferences. The colour picker can replace it with the
        /// chosen type record's colour.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ _xx_xx__xxxx___xx_xx__x_;
        private _xxxxxxx____x_x_____x_x_ _xx_xx_x___x__xxxx_x_x__;
        private Xwt.TextEntry _xxxx___x_xxxx_xxx___xxx;
        private _x__x_x__xxxxxxx_xx___x ___xxxx__xx___x________;
        private Button ____xxx__x_x_____x_xxx__;
        private Button ____x_xxx__xx__x__xx_;
        private CheckBox _xx___x_x_x_x___x_xx_x__;
        /// <summary>
        /// Menu created by the menu button. It is kept so that the Disposed handler can dispose it.
        /// </summary>
        private Menu __x_x_x_x_x___xx___x_x_x;
        /// <summary>
        /// Current direction mode. The arrow button cycles it and it is combined with the checkbox
        /// into the stored Direction value. It starts at the enum's zero member, which means no
        /// direction.
        /// </summary>
        private _____x__x_x_xxxx_xx_x_x _xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x.____x__xx__x__x__xxx_x__;
        /// <summary>
        /// Width given to the panel at the end of layout. The positioning method also uses it to
        /// centre the panel horizontally.
        /// </summary>
        private const double __x__x__x_xx_____x_x__x_ = 373;
        /// <summary>
        /// Height given to the panel at the end of layout. The positioning method uses half of it
        /// as a vertical offset.
        /// </summary>
        private const double _xxxx_x_x_xxx__xxx__x__x = 115;
        private const double _xx_x___xx_xx_xx_x_x__x_ = -8;
        private const double __x__x_____x___xxx__x__x = 6;
        private _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x _xx_xx_x__xxxx____x__x = null;
        private __x___x__x_xx__xxx_x__xx ___x______xxxx__x_xxx_xx = null;
        /// <summary>
        /// Collection of available type records, fetched from the service when the type is loaded
        /// and passed to the type selection popup.
        /// </summary>
        private _x_x_xxx__xx__x_xxx_x___._xxxx__x___x__x___x_x_x_<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x,
            Guid> ___xx______xxxxxx_xx__ = null;

        /// <summary>
        /// Type selection popup that is currently open. The type button checks it so that a second
        /// popup is not opened while this one reports its flag as true.
        /// </summary>
        private _x______x_xx__x_xxx_xxxx _x_x__x___xx_x_xx_x__ = null;
        /// <summary>
        /// Set while a menu opened under UI testing is showing. It forces the closable check near
        /// the end of the class to return false.
        /// </summary>
        private Boolean __xxxxx____x__xx__x_x_x_;
        /// <summary>
        /// Guard that lets the close routine run only once, whether the panel is closed explicitly
        /// or disposed.
        /// </summary>
        private Boolean __x_x_xxxx____x_xx__x_;
        /// <summary>
        /// Thickness choices, built once. Index 0 is the entry meaning no thickness (-1), and the
        /// later entries carry increasing widths.
        /// </summary>
        private List<_xxxx______x__xx___xxxxx> _x_____x_xxxxx_______xx_ = null;
        /// <summary>
        /// Thickness choice popup that is currently open. The thickness button checks it in the
        /// same way as the type popup.
        /// </summary>
        private _x_x_x___xxxxxxxxxxx_x_x __xxx_x__xxx_xx_x__x__x = null;

        /// <summary>
        /// Creates a 24 by 24 button whose tooltip is the localized text for the given key. The
        /// label argument goes to the constructor together with a null second string.
        /// </summary>
        private static _x__x_x__xxxxxxx_xx___x ___xx__x____x_xxxx_xxx_x(String _______x__x_x_xxxx_x_xx, String __xx____x_x__xx__x_xx___)
        {
            return new _x__x_x__xxxxxxx_xx___x(_______x__x_x_xxxx_x_xx, (String)null)
            {
                TooltipText = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.
                    GetText(__xx____x_x__xx__x_xx___, 0, false),
                WidthRequest = 24,
                HeightRequest = 24
            };
        }

        /// <summary>
        /// Draws the colour swatch. The rectangle is shrunk by half a unit on each side, filled
        /// with the effective colour, and then outlined. FillPreserve keeps the path so that Stroke
        /// can outline the same rectangle.
        /// </summary>
        private void __x__xx_x____xxxxx_x_x_(Context _xx____xxxxx__xxxxxxx, Rectangle _xx_xx___x__x__x_x__x, Rectangle _xxx__xxx_____x__xx__xx)
        {
            Rectangle _xxxx_xx_x__x__x_xx = _xxx__xxx_____x__xx__xx.Inflate(-0.5, -0.5);
            _xx____xxxxx__xxxxxxx.Rectangle(_xxxx_xx_x__x__x_xx);
            _xx____xxxxx__xxxxxxx.SetColor(this.__xxxxx___xx__xxx_xx_xx_);
            _xx____xxxxx__xxxxxxx.FillPreserve();
            _xx____xxxxx__xxxxxxx.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__x_x___xxxx____xx_xx);
            _xx____xxxxx__xxxxxxx.Stroke();
        }

        /// <summary>
        /// Arrow button that cycles the direction mode. Its click handler and the load routine both
        /// change its image.
        /// </summary>
        private _x__x_x__xxxxxxx_xx___x _xx____x____x_x__xxxxx_x = ___xx__x____x_xxxx_xxx_x(
            _xx_xx_x_xxx___x_x___xxx("ÇòÄêÝ×Ôªå\u0096¼\u0093\u008C\u009A\u009A\u008C*B\u007FxGB]\u001B~6>%71\u0015C\u0018\u0012ìâÕæëÄÀ\u009DÊ¯¯", "{zWF\u0004\u0012¨"),
            _xx_xx_x_xxx___x_x___xxx("", "ä\u009FJ0kÇÙÈ\u0084}]L6÷"));
        /// <summary>
        /// Button that opens a command. It gets extra margins on Windows.
        /// </summary>
        private _x__x_x__xxxxxxx_xx___x _xx__xx_xxxx_____x_xx__x = ___xx__x____x_xxxx_xxx_x(
            _xx_xx_x_xxx___x_x___xxx("", ""),
            _xx_xx_x_xxx___x_x___xxx("ÜöÇÁÛÜì\u009D¸¸«\u0082\u0084\u0087ªpf`rlQEVIo\0&%)\u000B\u0019\u000B", ""));
        /// <summary>
        /// Spacing between controls in a row: 6 on Windows, 3 elsewhere.
        /// </summary>
        private double _xxxxx___x_xx_x___xx = global::WelreLio.Common.RuntimeOptions.IsWindows ? 6 : 3;
        /// <summary>
        /// Label for the type button when no type is set. It is shown on load and after the type is
        /// cleared.
        /// </summary>
        private String ___xx_x__x__x__x_xx_x_xx = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.
            GetText(_xx_xx_x_xxx___x_x___xxx("µ\u0091akar2wB^MX.9\u0004)\r\u0019\u0015\u0005\nìéà´õÑßÓ", "ý¹hÑ\u0005\u001Bó\u0087"), 0, false);
        /// <summary>
        /// Name most recently written into the entry by the load routine. On reload, the entry is
        /// replaced only while its text still equals this value, so typing that is not yet saved is
        /// kept.
        /// </summary>
        private String __xxx__xxxx__xx_________ = "";
        /// <summary>
        /// Button that opens a nested instance to edit the chosen type record. It starts disabled
        /// and is enabled only once a type record is found.
        /// </summary>
        private _x__x_x__xxxxxxx_xx___x __x______x_x_xx_x_x__x_ = ___xx__x____x_xxxx_xxx_x(
            _xx_xx_x_xxx___x_x___xxx("", "³\u0093Ö¹_"),
            _xx_xx_x_xxx___x_x___xxx("\u0082¤µ·\u008D\u008EÞ»\u0097hfDiMYUEJ,) t$\u000C\u0006\u0002)ýû÷", "8Ë=\u0085f\nªÌ°XY."));
        /// <summary>
        /// Default label for the thickness button, restored when the no-thickness choice is picked.
        /// </summary>
        private String __xxxxx_x_xx__xxx_xx_xxx = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.
            GetText(_xx_xx_x_xxx___x_x___xxx("rT%'=>N+\u0007\u001B\u0017ÓøþèúÔÙÝÞ±ç\u0094²¸\u0084\u0099\u009F\u008E", ""), 0, false);
        /// <summary>
        /// Containers and the entry collected during layout. The Shown handler applies a platform
        /// call to each of them.
        /// </summary>
        private List<Widget> __xx_x__x_x__xxx__x_xxx = new List<Widget>();

        /// <summary>
        /// Layout must come before event wiring and loading, because both use widgets that layout
        /// creates. The static event subscription made here is removed in the close routine. A null
        /// object argument falls back to a member of the service object.
        /// </summary>
        public __x___x__x_xx__xxx_x__xx(
            Widget ___xx__x___xxxx__x_x____,
            _xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx _x__x__x_xxx______xx__x_,
            Action __xx_xxxxx__x_xx_x__, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x _x__x_xx_xxxx__x__xxx_x_ = null,
            Boolean __xxxx____x__x_x__x_xxxx = false, __x___x__x_xx__xxx_x__xx ____x_x_xxxx_x_x_xxx__x = null)
            : base(___xx__x___xxxx__x_x____)
        {
            this.__xxx__x__x__x_x_x_x_x_ = _x__x__x_xxx______xx__x_;
            this.__x_xx__x_xx_xxxxx_x___ = __xx_xxxxx__x_xx_x__;
            this._x__x__x_xxx_x__x_x__x_ = (_x__x_xx_xxxx__x__xxx_x_ == null)
                ? _x__x__x_xxx______xx__x_._x_x__xxxx___x_____xxx_x._xxx_x_x____x_x_x___xx
                : _x__x_xx_xxxx__x__xxx_x_;
            this._x___xx________x__xx_x__ = __xxxx____x__x_x__x_xxxx;
            this._xxxx_x__xxx__x__x__xxxx = ____x_x_xxxx_x_x_xxx__x;
            _x_xxx__xx_xxx___.___x_xx_x_x_x___x_____xx preferences = _x__x__x_xxx______xx__x_.___x_x_xx__x___x_______x._xxx__xxx_x_x_____x__xx_;
            this._xx_xx__xxxx___xx_xx__x_ = preferences._x_x_xxx_x_xx_x_xxxxx_x_.__xx___xx__x__x_xxxx;
            // Builds the widget tree and assigns every control field.
            this.____xx_x_xxxx_x_xx();
            // Attaches handlers to the controls created by the layout step.
            this.__x_xxx___x_x__x_xxxx_x_();
            // Fills the controls from the edited object.
            this._x_xxx____xxxx_xx_xxx__x();
            // The static event holds a reference to this instance until the close routine removes
            // the handler.
            _x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_.___x__xx_x_x_xxx_x_x_xx += ______xxxxxx__xx_;
            // Disposal runs the close routine with saving enabled and then disposes the menu.
            this.Disposed += _xxxxx_xx__x___xx_x__xx_;
        }

        protected override bool __x_xx__x_xxx_xxxxxxxx
            => true;
        /// <summary>
        /// Lays out three rows in a vertical box: the swatch with the name entry; the thickness
        /// button, arrow button and direction checkbox; and the menu, command, type and type-edit
        /// buttons. The panel size is set at the end and the thickness choices are prepared.
        /// </summary>
        private void ____xx_x_xxxx_x_xx()
        {
            VBox _xx__xx__xx_x__x_x_x= new VBox();
            this.__xx_x__x_x__xxx__x_xxx.Add(_xx__xx__xx_x__x_x_x);

            // Shared outer margin, also used as the spacing between the entry column and the
            // swatch.
            double ____x___x___ = 10;

            _xx__xx__xx_x__x_x_x.Spacing = 5;
            HBox _xxx_x_xx_xx_x_x_x____x_x = new HBox();
            _xxx_x_xx_xx_x_x_x____x_x.MarginTop = ____x___x___;
            _xxx_x_xx_xx_x_x_x____x_x.MarginLeft = ____x___x___;
            _xxx_x_xx_xx_x_x_x____x_x.MarginBottom = 5;
            _xxx_x_xx_xx_x_x_x____x_x.Spacing = this._xxxxx___x_xx_x___xx;

            _xx__xx__xx_x__x_x_x.PackStart(_xxx_x_xx_xx_x_x_x____x_x);

            this.__xx_x__x_x__xxx__x_xxx.Add(_xxx_x_xx_xx_x_x_x____x_x);
            VBox _x_xx_xx_x_xx_x___xx = new VBox();
            _x_xx_xx_x_xx_x___xx.Spacing = ____x___x___;
            _xxx_x_xx_xx_x_x_x____x_x.PackStart(_x_xx_xx_x_xx_x___xx, true);
            this.__xx_x__x_x__xxx__x_xxx.Add(_x_xx_xx_x_xx_x___xx);

            this._xxxx___x_xxxx_xxx___xxx = new __x_xx__x_xxx______x();
            // Rewrites the entry text through a helper whenever it contains the character produced
            // by the string helper.
            this._xxxx___x_xxxx_xxx___xxx.Changed += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                if (this._xxxx___x_xxxx_xxx___xxx.Text.Contains(_xx_xx_x_xxx___x_x___xxx("L", "î¥\u0001°7ð# &\u0087>\u0093`")))
                {
                    this._xxxx___x_xxxx_xxx___xxx.Text = _x____xxx_x_x_xxxxxx__._x__xxx_x___xxx____x_x__(
                        this._xxxx___x_xxxx_xxx___xxx.Text);
                }
            };
            this._xxxx___x_xxxx_xxx___xxx.PlaceholderText = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.
                GetText(_xx_xx_x_xxx___x_x___xxx("8êëý÷ø\u0088ùÜÔ·®¸£\u008E\u0097\u0083\u0083\u009Fp}yrm\u000B`RX$$", "\u008FÎIÔ;~z/"), 0, false);
            _x_xx_xx_x_xx_x___xx.PackStart(this._xxxx___x_xxxx_xxx___xxx);
            this.__xx_x__x_x__xxx__x_xxx.Add(this._xxxx___x_xxxx_xxx___xxx);

            // The swatch draws through the drawing method above, so its colour always follows the
            // effective colour property.
            this._xx_xx_x___x__xxxx_x_x__ = new _xxxxxxx____x_x_____x_x_(this.__x__xx_x____xxxxx_x_x_);
            this._xx_xx_x___x__xxxx_x_x__.WidthRequest = 20;
            this._xx_xx_x___x__xxxx_x_x__.MarginRight = ____x___x___;
            _xxx_x_xx_xx_x_x_x____x_x.PackStart(this._xx_xx_x___x__xxxx_x_x__);

            HBox _xx_xx_x_xxxxx_x_xx_x_xxx = new HBox();
            _xx_xx_x_xxxxx_x_xx_x_xxx.MarginLeft = ____x___x___;
            _xx_xx_x_xxxxx_x_xx_x_xxx.Spacing = this._xxxxx___x_xx_x___xx;

            // UI test runs add top margins to the second and third rows.
            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled == true)
            {
                _xx_xx_x_xxxxx_x_xx_x_xxx.MarginTop = 5;
            }
            _xx__xx__xx_x__x_x_x.PackStart(_xx_xx_x_xxxxx_x_xx_x_xxx);
            this.__xx_x__x_x__xxx__x_xxx.Add(_xx_xx_x_xxxxx_x_xx_x_xxx);

            // Thickness button. Its width and left margin come from the static values that differ
            // on Windows.
            this.____xxx__x_x_____x_xxx__ = new _x_x___x__xx___xx___x__x(this.__xxxxx_x_xx__xxx_xx_xxx);
            this.____xxx__x_x_____x_xxx__.MarginLeft = __x_xxx___xxxxx_xxx_xx;
            this.____xxx__x_x_____x_xxx__.WidthRequest = ____x_xx____xx__xx__;
            _xx_xx_x_xxxxx_x_xx_x_xxx.PackStart(this.____xxx__x_x_____x_xxx__);

            this._xx____x____x_x__xxxxx_x.VerticalPlacement = WidgetPlacement.Center;
            _xx_xx_x_xxxxx_x_xx_x_xxx.PackStart(this._xx____x____x_x__xxxxx_x);

            this._xx___x_x_x_x___x_xx_x__ = new ___xx__x_x___xxx_x__xxx_();
            this._xx___x_x_x_x___x_xx_x__.Label = _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.
                GetText(_xx_xx_x_xxx___x_x___xxx("Directed", "6q\u0084=Ë\"¸\u00189a\u00A0"), 0, false);
            this._xx___x_x_x_x___x_xx_x__.VerticalPlacement = WidgetPlacement.Center;

            _xx_xx_x_xxxxx_x_xx_x_xxx.PackStart(this._xx___x_x_x_x___x_xx_x__);

            HBox _x__x_x_xx_xx_x_xxx_x = new HBox();
            _x__x_x_xx_xx_x_xxx_x.MarginLeft = ____x___x___;
            _x__x_x_xx_xx_x_xxx_x.Spacing = 0;

            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled == true)
            {
                _x__x_x_xx_xx_x_xxx_x.MarginTop = 10;
            }
            _xx__xx__xx_x__x_x_x.PackStart(_x__x_x_xx_xx_x_xxx_x);
            this.__xx_x__x_x__xxx__x_xxx.Add(_x__x_x_xx_xx_x_xxx_x);

            // Menu button. The property set to true on it is handled by the button class itself.
            this.___xxxx__xx___x________ = ___xx__x____x_xxxx_xxx_x(
                _xx_xx_x_xxx___x_x___xxx("4\u000F\u000B7\u000Eâãÿ¶ÛÃÞßÏ\u00AD¹þ\u009E³\u0084\u008B\u0096\u0089,KecjJB@\u0014\0+;?2\nE\u0002\u0017ç", "\u0088\u009DqÈ\r\u008D²ïsÔ'àÈ"),
                _xx_xx_x_xxx___x_x___xxx("", "Üj\u0013{t8"));
            this.___xxxx__xx___x________._xx_x____xxx_x_____x_ = true;
            if (global::WelreLio.Common.RuntimeOptions.IsWindows == true)
            {
                this.___xxxx__xx___x________.MarginTop = 4;
                this.___xxxx__xx___x________.MarginBottom = 7;
                this._xx__xx_xxxx_____x_xx__x.MarginTop = 4;
                this._xx__xx_xxxx_____x_xx__x.MarginBottom = 7;
            }

            _x__x_x_xx_xx_x_xxx_x.PackStart(this.___xxxx__xx___x________);
            _x__x_x_xx_xx_x_xxx_x.PackStart(this._xx__xx_xxxx_____x_xx__x);

            // Type button. It starts with the no-type label until the type is loaded.
            this.____x_xxx__xx__x__xx_ = new _x_x___x__xx___xx___x__x(this.___xx_x__x__x__x_xx_x_xx);
            this.____x_xxx__xx__x__xx_.MarginLeft = __x_xxx___xxxxx_xxx_xx;
            this.____x_xxx__xx__x__xx_.WidthRequest = ____x_xx____xx__xx__;
            _x__x_x_xx_xx_x_xxx_x.PackStart(this.____x_xxx__xx__x__xx_);

            _x__x_x_xx_xx_x_xxx_x.PackStart(this.__x______x_x_xx_x_x__x_);
            // The type-edit button stays disabled until a type record is resolved.
            this.__x______x_x_xx_x_x__x_.Sensitive = false;

            // When the static flag is false, the type buttons are hidden and a text label plus a
            // flat button are shown instead. The flat button calls a static method with null and
            // false.
            if (!__x__x_xx__x_x_xx___x_x._xxxx_x__xxxx___x_x_x_xx)
            {
                this.____x_xxx__xx__x__xx_.Visible = false;
                this.__x______x_x_xx_x_x__x_.Visible = false;
                _x__x_x_xx_xx_x_xxx_x.PackStart(new __xxx__x______x_x__x(
                    _x_xxx__xx_xxx___._xx___x_xx__x__xx_xxxxx_.GetText(
                        _xx_xx_x_xxx___x_x___xxx("µ\u0088glUswQE\\To\u0004&860\u0012\u0002\u001CóÎàÅîÌ", ""), 0, false))
                {
                    MarginBottom = 6,
                    MarginRight = 5
                });
                _xx_xxx_xxxx______x___x _xx_xxx_xxxx______x___x_x = new _xx_xxx_xxxx______x___x(
                    __x__x_xx__x_x_xx___x_x.____x_x__x_xxx___xx__x_x._xx__valleren___x(
                        _xx_xx_x_xxx___x_x___xxx("¦\u0091dJ}wtJ\u0005v\\3,::,M#\u001C\u0019\u0018ãþºËÐÆ\u009EÇÐ¢", "·µ\u009CèYEÒ")),
                    ButtonStyle.Flat)
                {
                    MarginBottom = 4
                };
                _xx_xxx_xxxx______x___x_x._xx_x_xxx_xxxxxxxx_x__ += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
                {
                    __x__x_xx__x_x_xx___x_x.__x_xx____xx___x__x_x_xx(null, false);
                };
                _x__x_x_xx_xx_x_xxx_x.PackStart(_xx_xxx_xxxx______x___x_x);
            }
            // Secondary instances edit a type record, so picking a type or editing a type does not
            // apply to them.
            if (this._x___xx________x__xx_x__ == true)
            {
                this.____x_xxx__xx__x__xx_.Visible = false;
                this.__x______x_x_xx_x_x__x_.Visible = false;
            }

            this.Content = _xx__xx__xx_x__x_x_x;
            this.Width = __x__x__x_xx_____x_x__x_;
            this.Height = _xxxx_x_x_xxx__xxx__x__x;
            // Builds the thickness choices and wires the thickness button. This must follow the
            // creation of that button.
            this.______x_x__xxxxxxx_xxx_x();
        }

        /// <summary>
        /// Wires every control handler. Each handler either updates the edited object and the
        /// service, or opens a popup whose result is handled by a method further down.
        /// </summary>
        private void __x_xxx___x_x__x_xxxx_x_()
        {
            this.Shown += this._x_xxx_xxx__x_xx_____xx_;

            // Clicking the swatch opens the colour picker.
            this._xx_xx_x___x__xxxx_x_x__.ButtonReleased += (_xxx_x_xx_x_xxxx____x__x, _xxxxx____x________x) =>
            {
                this._xx__x_x_x___xxxx____xx_();
            };

            // If the checkbox is toggled while the mode is off, the mode is first cycled to its
            // first active value, so that checking the box produces an active direction. The
            // combined value is then stored. Example: mode 0, box becomes On, mode becomes 1,
            // stored value 1 + 4 = 5.
            this._xx___x_x_x_x___x_xx_x__.Clicked += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                if (this._xx_xx_xxxxxxxxxx_xx___ == _____x__x_x_xxxx_xx_x_x.____x__xx__x__x__xxx_x__)
                {
                    this._x_xxxx__x_x_______x_xxx();
                }
                this._xx_____x_xx_x__x_x_x_xx();
            };

            this._xx____x____x_x__xxxxx_x._xx_x_xxx_xxxxxxxx_x__ += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                this._x_xxxx__x_x_______x_xxx();
            };

            // The menu source depends on whether this is a secondary instance. Under UI testing, a
            // flag is raised while the menu is open and lowered when it closes.
            this.___xxxx__xx___x________._xx_x_xxx_xxxxxxxx_x__ += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                Menu _xx_x_xx__x___x_xx_xx;
                if (this._x___xx________x__xx_x__ == true)
                {
                    _xx_x_xx__x___x_xx_xx = _x_xxxxxxxxx_xxx_x_xx_x._x_x_xx__xx_xx_____x_x_x(this.___xxxx__xx___x________);
                }
                else
                {
                    _xx_x_xx__x___x_xx_xx = _x_xxxxxxxxx_xxx_x_xx_x.__x_xx_xx_xxx__xx__xx_x_(this.___xxxx__xx___x________);
                }
                if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled == true)
                {
                    this.___xxxx__xx___x________._x_x_xx____x__xxx_xx____ = true;
                    this.__xxxxx____x__xx__x_x_x_ = true;
                    _xx_x_xx__x___x_xx_xx.Closed += (__x__xxx_xxxx__xxxx__xxx, _x__xxxxx_x_x___xx_xxx_x) =>
                    {
                        this.___xxxx__xx___x________._x_x_xx____x__xxx_xx____ = false;
                        this.__xxxxx____x__xx__x_x_x_ = false;
                    };
                }
                this.__x_x_x_x_x___xx___x_x_x = _xx_x_xx__x___x_xx_xx;
            };

            this._xx__xx_xxxx_____x_xx__x._xx_x_xxx_xxxxxxxx_x__ += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._x_xxx___x_x__xxx_x__x>()
                    ._xxxx__x__xx_xxxx(new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
            };

            // Opens the type selection popup anchored at the type button, with the type
            // collection, the current type record and the effective colour. Nothing happens if a
            // previous popup is still open and reports its flag as true.
            this.____x_xxx__xx__x__xx_.Clicked += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                if (this._x_x__x___xx_x_xx_x__ != null && this._x_x__x___xx_x_xx_x__._____x__xx_xxx_x___x_xx_ == true)
                {
                    return;
                }
                this._x_x__x___xx_x_xx_x__ = new _x______x_xx__x_xxx_xxxx(
                    this.Content,
                    _x___xx__x___xx_xx__._x_______xxxx_xx___xx__x(this.____x_xxx__xx__x__xx_),
                    this.____x_xxx__xx__x__xx_.ParentWindow,
                    this.__xxx__x__x__x_x_x_x_x_,
                    this.___xx______xxxxxx_xx__.__xxx__x_xxxxx____xx_xxx,
                    this._xx_xx_x__xxxx____x__x,
                    this.__xxxxx___xx__xxx_xx_xx_,
                    this.____x_xxx__xx__x__xx_.Label,
                    true);
                this._x_x__x___xx_x_xx_x__._xx_____x____x_x_xxx__xx += (_xxx____xxxxx__xxxx_x_xx, _x__xxxxx_x_x___xx_xxx_x) =>
                {
                    this._xxx_____x__x_____x___x(this._x_x__x___xx_x_xx_x__, _x__xxxxx_x_x___xx_xxx_x.__xxxxx_xxxx__x_xx);
                };
            };

            // Opens a nested instance in secondary mode that edits the chosen type record, with
            // this instance as its parent. It is placed at the converted location of the type-edit
            // button.
            this.__x______x_x_xx_x_x__x_._xx_x_xxx_xxxxxxxx_x__ += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                this.___x______xxxx__x_xxx_xx = new __x___x__x_xx__xxx_x__xx(
                    this.Content,
                    this.__xxx__x__x__x_x_x_x_x_,
                    null,
                    this._xx_xx_x__xxxx____x__x,
                    true,
                    this);
                var localization = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(
                    this.__x______x_x_xx_x_x__x_);
                this.___x______xxxx__x_xxx_xx.Location = localization;
                this.___x______xxxx__x_xxx_xx.__x_xx____x_x__xxxx__xx(this.Screen);
                this.___x______xxxx__x_xxx_xx.Show();
            };

            // Return or keypad Enter closes the panel through the override below, which saves the
            // name first.
            this._xxxx___x_xxxx_xxx___xxx.KeyPressed += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                if ((_xxxxx____x________x.Key == Key.Return) || (_xxxxx____x________x.Key == Key.NumPadEnter))
                {
                    this.__xxxxxx__x__xx_x___x_x(false);
                }
            };
            _x____xxx_x_x_xxxxxx__._x___xx__x__x_xx________(this._xxxx___x_xxxx_xxx___xxx, 1024);
        }

        /// <summary>
        /// Refreshes every control from the edited object. It is called by the constructor and
        /// again after a change event reloads the object. The direction checkbox and arrow mode
        /// come from static checks on Direction, and the type is loaded only for primary instances.
        /// All editable controls are enabled only in secondary mode or when the service check for
        /// this object's Id returns true.
        /// </summary>
        public void _x_xxx____xxxx_xx_xxx__x()
        {
            // On the first call both values are empty, so the entry is filled. Later it is
            // refilled only if the user has not changed the text since the last load.
            if (this.__xxx__xxxx__xx_________ == this._xxxx___x_xxxx_xxx___xxx.Text)
            {
                this._xxxx___x_xxxx_xxx___xxx.Text = this._x__x__x_xxx_x__x_x__x_.Name;
                // A null Name is stored as empty so that the comparison above still matches an
                // entry showing no text.
                this.__xxx__xxxx__xx_________ = this._x__x__x_xxx_x__x_x__x_.Name??"";
            }

            // The mode is reset before the checks, so a Direction that passes neither check leaves
            // the mode off.
            this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x.____x__xx__x__x__xxx_x__;

            if (_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x.
                __x__xxxxxxx______xx_x(this._x__x__x_xxx_x__x_x__x_.Direction) == true)
            {
                this._xx___x_x_x_x___x_xx_x__.State = CheckBoxState.On;
            }
            if (_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x.
                __x____xxx_x__x__x__x_x_(this._x__x__x_xxx_x__x_x__x_.Direction) == true)
            {
                if (_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x.
                    _xx_x_x_x_x_x_xxx_xx_xx_(this._x__x__x_xxx_x__x_x__x_.Direction) == true)
                {
                    this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x._xxxxx_xx____xx_____xxx_;
                    this._xx____x____x_x__xxxxx_x.__xx__xx__xxx___xxxxx___ =
                        _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(_xx_xx_x_xxx___x_x___xxx("n= ># +D4:9<0;\\\r\u001fC\u0001h", "ÃÕÔPð~]õY"), true);
                }
                else
                {
                    this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x._x______x__x___xx_xxx__;
                    this._xx____x____x_x__xxxxx_x.__xx__xx__xxx___xxxxx___ =
                        _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(_xx_xx_x_xxx___x_x___xxx("<\u0007\u0013?öêû÷\u008EãËÆ×·¥¡ö\u0096\u008B\u008C\u0093\u009Ep$SmkRBZHl%9957\u0005\u0014\u0012õ¦ÿøú", "µ\u00071zó\u00A0,\u001060\"=\"÷Ñ\u0016"), true);
                }
            }
            if (this._x___xx________x__xx_x__ == false)
            {
                this.__x_xx__xxx_x_xxxxx_xx__();
            }
            // Sets the swatch background after the type is loaded, because the effective colour
            // can depend on the type record.
            this._xx_xx_x___x__xxxx_x_x__.BackgroundColor = this.__xxxxx___xx__xxx_xx_xx_;

            var ____xx__x______x______ = this._x___xx________x__xx_x__ == true ||
                this.__xxx__x__x__x_x_x_x_x_._____xx_xx_xxx______x_(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.____x__x_x__x___x_x_xx_x.Link,
                this._x__x__x_xxx_x__x_x__x_.Id);
            this._xxxx___x_xxxx_xxx___xxx.Sensitive = ____xx__x______x______;
            this._xx_xx_x___x__xxxx_x_x__.Sensitive = ____xx__x______x______;
            this.____xxx__x_x_____x_xxx__.Sensitive = ____xx__x______x______;
            this.____x_xxx__xx__x__xx_.Sensitive = ____xx__x______x______;
            this._xx___x_x_x_x___x_xx_x__.Sensitive = ____xx__x______x______;
            this._xx____x____x_x__xxxxx_x.Sensitive = ____xx__x______x______;
        }
        /// <summary>
        /// Runs this class's close routine before the base close. The argument is passed to both,
        /// and false means the pending name edit is saved.
        /// </summary>
        public override void __xxxxxx__x__xx_x___x_x(Boolean _xxx_xxx_x___xxxxxxx__xx)
        {
            this.__x_xxx__xxxxx____x_____(_xxx_xxx_x___xxxxxxx__xx);
            base.__xxxxxx__x__xx_x___x_x(_xxx_xxx_x___xxxxxxx__xx);
        }

        /// <summary>
        /// Handles disposal. The close guard makes this a no-op if the panel was already closed.
        /// </summary>
        private void _xxxxx_xx__x___xx_x__xx_(Object _xx__xxxx_x__xxx_x_xx__x, EventArgs __xx_x____xx_x__xxx_x_x)
        {
            this.__x_xxx__xxxxx____x_____(false);
            this.__x_x_x_x_x___xx___x_x_x?.Dispose();
        }

        /// <summary>
        /// String helper. A key character is the sum of the first four characters of the second
        /// argument. Each character of the first argument is XORed with (key + index * 7) % 255, so
        /// the mask stays between 0 and 254 and grows by 7 per position before wrapping. Applying
        /// the helper twice with the same second argument gives back the input.
        /// </summary>
        private static String _xx_xx_x_xxx___x_x___xxx(String ____x___xx____x__xx_x_, String _x_x_____x_x_x_x___x_xx)
        {
            Char key = (Char)(_x_x_____x_x_x_x___x_xx[0] + _x_x_____x_x_x_x___x_xx[1] +
                _x_x_____x_x_x_x___x_xx[2] + _x_x_____x_x_x_x___x_xx[3]);
            Char[] _x__x_xxx_x______xx_x_ = ____x___xx____x__xx_x_.ToCharArray();
            for (Int32 __xxxx____xxxxxxx = 0; __xxxx____xxxxxxx < _x__x_xxx_x______xx_x_.Length;
                __xxxx____xxxxxxx++)
            {
                _x__x_xxx_x______xx_x_[__xxxx____xxxxxxx] = (Char)(_x__x_xxx_x______xx_x_[__xxxx____xxxxxxx] ^ (key + __xxxx____xxxxxxx * 7) % 255);
            }

            return new String(_x__x_xxx_x______xx_x_);
        }

        /// <summary>
        /// Close routine, run only once. It saves the name unless told to skip, removes the static
        /// event handler, disposes the parent when this is a secondary instance, clears a static
        /// target by passing null, and finally invokes the close callback.
        /// </summary>
        private void __x_xxx__xxxxx____x_____(Boolean ___x_x_x_xxx___x_xx_x_x_)
        {
            if (this.__x_x_xxxx____x_xx__x_ == true)
            {
                return;
            }
            this.__x_x_xxxx____x_xx__x_ = true;
            if (___x_x_x_xxx___x_xx_x_x_ == false)
            {
                this._xxxx_x_x_xx___x___xx__();
            }
            // Without this, the static event would keep calling into a closed panel.
            _x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_.___x__xx_x_x_xxx_x_x_xx -= ______xxxxxx__xx_;
            if (this._x___xx________x__xx_x__ == true && this._xxxx_x__xxx__x__x__xxxx != null)
            {
                this._xxxx_x__xxx__x__x__xxxx.Dispose();
            }

            if (______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx != null)
            {
                ______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx.___xx__x_xx_x_xxxx_x(null);
            }
            if (this.__x_xx__x_xx_xxxxx_x___ != null)
            {
                this.__x_xx__x_xx_xxxxx_x___();
            }
        }

        /// <summary>
        /// Static change handler. It ignores changes whose source id differs from the service's.
        /// For a change that matches this object's Id, it either disposes this panel and its nested
        /// editor or reloads the object from the service and refreshes the controls. Secondary
        /// instances also refresh their parent.
        /// </summary>
        private void ______xxxxxx__xx_(Object ___xxx__x_xx_x_xxx____xx,
            _x_xxx__xx_xxx___._xx_x____xx___xx_xx__x_ _xxx___xx__xxx____x_x___)
        {
            if (_xxx___xx__xxx____x_x___.__xxxx_x_x__x_x__xx_x_x._xx__xxx__x_xx___xx___x !=
                this.__xxx__x__x__x_x_x_x_x_.__xx_xxxx__xxxx_x__xxx_)
            {
                return;
            }
            // FirstOrDefault yields the default value when no change matches this Id, and the
            // Equals test below skips that case.
            _x_xxx__xx_xxx___.______x__xx__xx_xxxx__x_ change = _xxx___xx__xxx____x_x___
                .__xxxx_x_x__x_x__xx_x_x._x__x_x__xxx_x_xx_xx.FirstOrDefault(___xx_x_xxx__x_x_x_x_ => ___xx_x_xxx__x_x_x_x_._x_xxx__x____xxxx__xx_x_ == this._x__x__x_xxx_x__x_x__x_.Id);
            if (!change.Equals(default(_x_xxx__xx_xxx___.______x__xx__xx_xxxx__x_)))
            {
                // A change flagged this way closes the panel. The nested type editor is disposed
                // too, because it would otherwise stay open.
                if (change._xx_xx_x_x____xxxxx___x)
                {
                    this.Dispose();
                    if (this.___x______xxxx__x_xxx_xx != null)
                    {
                        this.___x______xxxx__x_xxx_xx.Dispose();
                    }
                }
                else
                {
                    // Fetches the current state of the object by Id and replaces the held object,
                    // so that the next load reads fresh field values.
                    _x_xxx__xx_xxx___.ServiceResults._xx__x___x__x_xx__xxxxxx refreshed =
                        this.__xxx__x__x__x_x_x_x_x_.____x_xx__x__xx____x_x_x(
                            this._x__x__x_xxx_x__x_x__x_.Id, true);

                    this._x__x__x_xxx_x__x_x__x_ = refreshed.Link;

                    this._x_xxx____xxxx_xx_xxx__x();
                }
                if (this._x___xx________x__xx_x__ == true)
                {
                    this._xxxx_x__xxx__x__x__xxxx._x_xxx____xxxx_xx_xxx__x();
                }
            }
        }

        /// <summary>
        /// Saves the name. The entry text is trimmed and compared with the object's Name, with null
        /// treated as empty. Only a difference is logged, written onto the object and sent to the
        /// service. Example: Name null and entry "  " both give "", so nothing is written.
        /// </summary>
        private void _xxxx_x_x_xx___x___xx__()
        {
            String _xxx____x_xx_xxxxxx_x_xx = this._xxxx___x_xxxx_xxx___xxx.Text.Trim();

            if ((this._x__x__x_xxx_x__x_x__x_.Name??"" )!= _xxx____x_xx_xxxxxx_x_xx)
            {
                _x_x__xx___xx_xx__xxx_.__xx_x_x_x_xx_xx____x__(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
                    __x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xx_xx_x_xxx___x_x___xxx("\u0083²ªÅ\u0080\u009A\u0094i)~vs@\u000CGU{h4f ", "Source search : {0}"), _xxx____x_xx_xxxxxx_x_xx), 401);
                this._x__x__x_xxx_x__x_x__x_.Name = _xxx____x_xx_xxxxxx_x_xx;
                this.__xxx__x__x__x_x_x_x_x_.__x_x_xx_xx_xxxxxx___x(_xxx____x_xx_xxxxxx_x_xx, this._x__x__x_xxx_x__x_x__x_.Id);
            }
        }

        /// <summary>
        /// On first display, applies a platform call to every collected container and the entry,
        /// then a second platform call to the nine interactive controls.
        /// </summary>
        private void _x_xxx_xxx__x_xx_____xx_(Object _xxxxxxx_x_xxxx_x_xx_xxx, EventArgs _____xx_xx______)
        {
            foreach (Widget _xxxx___x_xxxx_xx_x______ in this.__xx_x__x_x__xxx__x_xxx)
            {
                __x__x_xx__x_x_xx___x_x.Platform._xxxx_______xxxxxx____x_(_xxxx___x_xxxx_xx_x______,true);
            }

            var StyleSetPanel_Result_tempList=
            new Widget[]{
                this._xxxx___x_xxxx_xxx___xxx,
                this._xx_xx_x___x__xxxx_x_x__,
                this.____xxx__x_x_____x_xxx__,
                this._xx____x____x_x__xxxxx_x,
                this._xx___x_x_x_x___x_xx_x__,
                this.___xxxx__xx___x________,
                this._xx__xx_xxxx_____x_xx__x,
                this.____x_xxx__xx__x__xx_,
                this.__x______x_x_xx_x_x__x_
            };
                __x__x_xx__x_x_xx___x_x.Platform.__x__xx____xxxx______x(StyleSetPanel_Result_tempList);
        }

        /// <summary>
        /// When the panel gets focus and the entry is editable, the entry takes focus. On Windows,
        /// a callback scheduled with a zero delay then clears the selection and moves the caret to
        /// the end of the text.
        /// </summary>
        protected override void _xx______xx__x_xx_x__()
        {
            if (this._xxxx___x_xxxx_xxx___xxx.Sensitive == true)
            {
                this._xxxx___x_xxxx_xxx___xxx.SetFocus();

                if (global::WelreLio.Common.RuntimeOptions.IsWindows == true)
                {
                    _x____xxx_x_x_xxxxxx__.__x_xx__x_xx_x_____xxxx(0,
                        () =>
                        {
                            this._xxxx___x_xxxx_xxx___xxx.SelectionLength = 0;
                            this._xxxx___x_xxxx_xxx___xxx.SelectionStart = this._xxxx___x_xxxx_xxx___xxx.Text.Length;
                            return false;
                        }
                    );
                }
            }
        }

        /// <summary>
        /// Fallback colour value: the chosen type record's value when there is one, otherwise the
        /// stored preference.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ _xx__xx____x_x_xx__
        {
            get => this._xx_xx_x__xxxx____x__x?.___xx__xxxxx_x_x__x_xx_x ?? this._xx_xx__xxxx___xx_xx__x_;
        }

        /// <summary>
        /// Opens the colour picker anchored at the swatch with the object's own colour value.
        /// Before that, the fallback is refreshed from the type record so the picker shows the
        /// colour currently in effect.
        /// </summary>
        private void _xx__x_x_x___xxxx____xx_()
        {
            var _xxx_xxxxxxx_x___xxx = this._x__x__x_xxx_x__x_x__x_._x___xxxx__xx_x_xx___x;

            this._xx_xx__xxxx___xx_xx__x_ = this._xx_xx_x__xxxx____x__x?.___xx__xxxxx_x_x__x_xx_x ?? this._xx_xx__xxxx___xx_xx__x_;

            this.____xxxxxx_xxxx_x__xx_x = new ColorPickerPopup(
                this._xx_xx_x___x__xxxx_x_x__,
                _xxx_xxxxxxx_x___xxx,
                this._xx_xx__xxxx___xx_xx__x_,
                true,
                0,
                0);
            this.____xxxxxx_xxxx_x__xx_x._xxx___x____xxx__xxxx___ += this.___x_x__xx__xxx_x____x__;
            this.____xxxxxx_xxxx_x__xx_x.Show();
        }
        /// <summary>
        /// Picker result handler. It logs the picked value, stores it on the object, repaints the
        /// swatch and sends the value to the service with the object's Id.
        /// </summary>
        private void ___x_x__xx__xxx_x____x__()
        {
            _x_x__xx___xx_xx__xxx_.__xx_x_x_x_xx_xx____x__(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
                __x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xx_xx_x_xxx___x_x___xxx("uH@\u001B. ><~\u0006\u0003\u001F\u0015ó¨ûù½ß\u009BÏ", "\u009D·Vz¿²ì\u0082"),
                this.____xxxxxx_xxxx_x__xx_x._x__x_x_x___xxxx_xx__x__), 457);
            this._x__x__x_xxx_x__x_x__x_._x___xxxx__xx_x_xx___x =
                this.____xxxxxx_xxxx_x__xx_x._x__x_x_x___xxxx_xx__x__;

            this._xx_xx_x___x__xxxx_x_x__.BackgroundColor = this.__xxxxx___xx__xxx_xx_xx_;

            this.__xxx__x__x__x_x_x_x_x_._xxxxx_____x__x__x_x__(
                    this._x__x__x_xxx_x__x_x__x_.Id,
                    this._x__x__x_xxx_x__x_x__x_._x___xxxx__xx_x_xx___x);
        }
        /// <summary>
        /// True only when no colour picker is open or it reports true itself, no nested editor is
        /// visible, and no menu opened under UI testing is showing.
        /// </summary>
        public override Boolean ___x___x_x__x______xx_x_
            => (this.____xxxxxx_xxxx_x__xx_x == null || 
            this.____xxxxxx_xxxx_x__xx_x.___x___x_x__x______xx_x_) 
            && (this.___x______xxxx__x_xxx_xx == null || this.___x______xxxx__x_xxx_xx.Visible == false) && this.__xxxxx____x__xx__x_x_x_ == false;

        /// <summary>
        /// Effective colour, in order of precedence: the object's own colour value, then the type
        /// record's colour value, then the preference fallback. Each is converted by the same
        /// helper.
        /// </summary>
        private Color __xxxxx___xx__xxx_xx_xx_
            => this._x__x__x_xxx_x__x_x__x_._x___xxxx__xx_x_xx___x != null
                ? _x____xxx_x_x_xxxxxx__.
                    _xxxx___xxx___x_x_xxx_(this._x__x__x_xxx_x__x_x__x_._x___xxxx__xx_x_xx___x.Value)
                : (this._xx_xx_x__xxxx____x__x?.___xx__xxxxx_x_x__x_xx_x != null
                    ? _x____xxx_x_x_xxxxxx__.
                         _xxxx___xxx___x_x_xxx_(this._xx_xx_x__xxxx____x__x.___xx__xxxxx_x_x__x_xx_x.Value)
                        : _x____xxx_x_x_xxxxxx__.
                                _xxxx___xxx___x_x_xxx_(this._xx_xx__xxxx___xx_xx__x_));
        /// <summary>
        /// Cycles the direction mode and updates the arrow image: 0 goes to 1, 1 goes to 2, and 2
        /// goes to 1 if the checkbox is On or to 0 otherwise. The result is then stored, so an
        /// unchecked box steps through three states and a checked box alternates between the two
        /// active ones.
        /// </summary>
        private void _x_xxxx__x_x_______x_xxx()
        {
            if (this._xx_xx_xxxxxxxxxx_xx___ == _____x__x_x_xxxx_xx_x_x.____x__xx__x__x__xxx_x__)
            {
                this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x._x______x__x___xx_xxx__;
                this._xx____x____x_x__xxxxx_x.__xx__xx__xxx___xxxxx___ =
                    _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(_xx_xx_x_xxx___x_x___xxx("z]Y\u00018011H)\u0011\u0008éýÿç°ìÁÒÝ¤»á\u0094¨\u0090\u009F\u009D\u0097r&c\u007FsOy[^(3`%2\u0004", "\u0012\u0087â±Ï¨\u008EþæÄ×èU"), true);
            }
            else if (this._xx_xx_xxxxxxxxxx_xx___ == _____x__x_x_xxxx_xx_x_x._x______x__x___xx_xxx__)
            {
                this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x._xxxxx_xx____xx_____xxx_;
                this._xx____x____x_x__xxxxx_x.__xx__xx__xxx___xxxxx___ =
                    _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(_xx_xx_x_xxx___x_x___xxx("EXR]DJ<>~{jji\u0003\t'\b&4/.4C)(\u001F/E*&\u0002=N7\u000F", "CVÁz\u008F|Â\u0084Ã5ô'\u009A"), true);
            }
            else if (this._xx_xx_xxxxxxxxxx_xx___ == _____x__x_x_xxxx_xx_x_x._xxxxx_xx____xx_____xxx_)
            {
                if (this._xx___x_x_x_x___x_xx_x__.State == CheckBoxState.On)
                {
                    this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x._x______x__x___xx_xxx__;
                    this._xx____x____x_x__xxxxx_x.__xx__xx__xxx___xxxxx___ =
                        _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(_xx_xx_x_xxx___x_x___xxx("ïª¬\u0092¥¿\u008C\u0082Ý¾gz{cqU\u0002zW /*%s&\u001E\u0006\rïéý»ðÊÄÚêÖ¡¥\u00A0õ\u0092\u0087\u0097", "¤4<¦\u0092î°6"), true);
                }
                else
                {
                    this._xx_xx_xxxxxxxxxx_xx___ = _____x__x_x_xxxx_xx_x_x.____x__xx__x__x__xxx_x__;
                    this._xx____x____x_x__xxxxx_x.__xx__xx__xxx___xxxxx___ =
                        _x____xxx_x_x_xxxxxx__.___x__x___x_xxx__x_xxx(_xx_xx_x_xxx___x_x___xxx("m(\"\u000C'=\n\u0004_<\u001AõæàôÒ\u0087ùÚß¢©\u00A0ô£\u009D\u009B\u0082\u0092k\u007F=vHFDsL1*>w\u0010\t\t", "!ÓÁ\u0082ól\u0003±_Pc\u0006!"), true);
                }
            }
            this._xx_____x_xx_x__x_x_x_xx();
        }
        /// <summary>
        /// Turns the mode and checkbox into the three flags expected by the direction encoder.
        /// </summary>
        private void _xx_____x_xx_x__x_x_x_xx()
        {
            this._x_xxxxxx___x___x___(this._xx_xx_xxxxxxxxxx_xx___ != _____x__x_x_xxxx_xx_x_x.____x__xx__x__x__xxx_x__,
                 this._xx___x_x_x_x___x_xx_x__.State == CheckBoxState.On,
                 this._xx_xx_xxxxxxxxxx_xx___ == _____x__x_x_xxxx_xx_x_x._xxxxx_xx____xx_____xxx_);
        }
        /// <summary>
        /// Encodes Direction as -1 when the mode is off. Otherwise bit 1 is set, 4 is added if the
        /// checkbox is On and 2 is added for mode 2. Examples: mode 1, box off gives 1; mode 2, box
        /// on gives 1 + 4 + 2 = 7; mode 0 gives -1 whatever the box shows. The value is written to
        /// the object and to the service.
        /// </summary>
        private void _x_xxxxxx___x___x___(Boolean ______x__xx_xx____xx_xx, Boolean ____xxxx___xxxx____x__, Boolean _x_xx___x_x_x_xx_x_x__x)
        {
            Int32 ____x_x_xxx_x____x__x_xxx = -1;
            if (______x__xx_xx____xx_xx)
            {
                ____x_x_xxx_x____x__x_xxx = 0;
                ____x_x_xxx_x____x__x_xxx |= 1;
                if (____xxxx___xxxx____x__)
                {
                    ____x_x_xxx_x____x__x_xxx += 4;
                }
                if (_x_xx___x_x_x_xx_x_x__x)
                {
                    ____x_x_xxx_x____x__x_xxx += 2;
                }
            }

            this._x__x__x_xxx_x__x_x__x_.Direction = ____x_x_xxx_x____x__x_xxx;
            this.__xxx__x__x__x_x_x_x_x_._xxxx__x___xxxxx_xx_xx__(____x_x_xxx_x____x__x_xxx, this._x__x__x_xxx_x__x_x__x_.Id);
        }
        /// <summary>
        /// Loads the type. It fetches the type collection from the service, treats a null TypeId as
        /// empty, and either shows the no-type label or looks up the record. A found record sets
        /// the type button's label and enables the type-edit button. A missing one is only logged
        /// with the object's Id and the TypeId.
        /// </summary>
        private void __x_xx__xxx_x_xxxxx_xx__()
        {
            this.___xx______xxxxxx_xx__ = ((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xxx___x_x___x_xx_x_<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>)
                this.__xxx__x__x__x_x_x_x_x_.__xx_____x__x_xxx__x___x())._xx____x__x_xx_xxx_x__x_;
            Guid _____xxxxxxx_x_x___x_x = this._x__x__x_xxx_x__x_x__x_.TypeId ?? Guid.Empty;

            if (Guid.Empty.Equals(_____xxxxxxx_x_x___x_x))
            {
                this.____x_xxx__xx__x__xx_.Label = this.___xx_x__x__x__x_xx_x_xx;
            }
            else
            {
                var tempLink =
                    this.___xx______xxxxxx_xx__.
                        ___x___xx_x__x_xxx___x__(_____xxxxxxx_x_x___x_x);
                if(tempLink is { })
                {
                    this._xx_xx_x__xxxx____x__x = tempLink._x_xxxx__xxxx____x_x;
                    this.____x_xxx__xx__x__xx_.Label = this._xx_xx_x__xxxx____x__x.Name;
                    this.__x______x_x_xx_x_x__x_.Sensitive = true;

                }
                else
                {
                    _x_x__xx___xx_xx__xxx_._x____xxx__xx_xxxx_x(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
                        __x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(
                            string.Concat(
                                _xx_xx_x_xxx___x_x___xxx(
                                    "___________ __sWitch #{0} (_xx_xx__xxxx___xx_xx__x_=={1}) __n__ot _exist for concept : {2}",
                                    "_____ _xx_xx__xxxx___xx_xx__x_=={1__________ ___ _xx_xx__xxxx___xx_xx__x_=={1"),
                                $"{this._x__x__x_xxx_x__x_x__x_.Id}",
                                _xx_xx_x_xxx___x_x___xxx("", "\u0011WeI"),
                                $"{_____xxxxxxx_x_x___x_x}",
                                _xx_xx_x_xxx___x_x___xxx("×\u0089ndws\u0002JQYP*8s8\u0004H\t\u0019\u0008êï¼", "\u001E\u0099×hMT/§¦ðV\u008BP"))),
                        545);
                }

            }
        }
        /// <summary>
        /// Handles a result from the type selection popup. Selecting a type other than the current
        /// one assigns it and caches its record. Selecting the current type again clears it.
        /// Another result kind opens a further popup centred on the mouse and closes this panel
        /// when that popup raises its event. A third kind clears the type. The selection popup is
        /// disposed in every case.
        /// </summary>
        private void _xxx_____x__x_____x___x(_x_x_x___xxxxxxxxxxx_x_x ____x____xx__xxxx__xxxx_, __xx__xxxxxx_x_xx_xxx_x __x_x_xx_x_xxxx__xx_xxx_)
        {
            switch (__x_x_xx_x_xxxx__xx_xxx_._x__xx__xxx_x_x________x)
            {
                case __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx:
                    // Choosing the same type as before acts as a toggle that clears the type.
                    if (this._x__x__x_xxx_x__x_x__x_.TypeId != __x_x_xx_x_xxxx__xx_xxx_.___x_xxx_xx_x_xx___xxxx.Id)
                    {
                        this.____x_xxx__xx__x__xx_.Label = __x_x_xx_x_xxxx__xx_xxx_.___x_xxx_xx_x_xx___xxxx.NameForSearch;
                        this._x__x__x_xxx_x__x_x__x_.TypeId = __x_x_xx_x_xxxx__xx_xxx_.___x_xxx_xx_x_xx___xxxx.Id;
                        this.__xxx__x__x__x_x_x_x_x_._x__xxxx__xx__xx_xxx_(this._x__x__x_xxx_x__x_x__x_.Id,
                            __x_x_xx_x_xxxx__xx_xxx_.___x_xxx_xx_x_xx___xxxx.Id);
                        var _xxxx_xx_xxxxxxxx_x_xxx = ((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xxx___x_x___x_xx_x_<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>)
                            this.__xxx__x__x__x_x_x_x_x_.__xx_____x__x_xxx__x___x())._xx____x__x_xx_xxx_x__x_;
                        this._xx_xx_x__xxxx____x__x =
                            _xxxx_xx_xxxxxxxx_x_xxx.___x___xx_x__x_xxx___x__(__x_x_xx_x_xxxx__xx_xxx_.___x_xxx_xx_x_xx___xxxx.Id)._x_xxxx__xxxx____x_x;
                        this.__x______x_x_xx_x_x__x_.Sensitive = true;
                    }
                    else
                    {
                        this.____x_xxx__xx__x__xx_.Label = this.___xx_x__x__x__x_xx_x_xx;
                        this._x__x__x_xxx_x__x_x__x_.TypeId = null;
                        this.__xxx__x__x__x_x_x_x_x_._x__xxxx__xx__xx_xxx_(this._x__x__x_xxx_x__x_x__x_.Id,
                            Guid.Empty);
                        this._xx_xx_x__xxxx____x__x = null;
                        this.__x______x_x_xx_x_x__x_.Sensitive = false;
                    }
                    break;
                case __x_xxx__xxxxx_x_x_x__x._x_xxxxx__x_____x_xx__x_:

                    var _x_x_x___xxxxxxxxxxx_x_x__ = new _xxxxx__x_xx_x___xx__(
                            this.Content,
                            this.__xxx__x__x__x_x_x_x_x_,
                            this._x__x__x_xxx_x__x_x__x_);
                    _x_x_x___xxxxxxxxxxx_x_x__.Location = Desktop.MouseLocation;
                    // Centres the new popup on the mouse. Example: a width of 200 moves it 100 to
                    // the left.
                    _x_x_x___xxxxxxxxxxx_x_x__.X -= _x_x_x___xxxxxxxxxxx_x_x__.Width / 2;
                    _x_x_x___xxxxxxxxxxx_x_x__.Y -= _x_x_x___xxxxxxxxxxx_x_x__.Height / 2;
                    _x_x_x___xxxxxxxxxxx_x_x__.Show();

                    _x_x_x___xxxxxxxxxxx_x_x__._x____x_xxxxx___x__xxx_ += ((
                        __x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
                    {

                        this?.Dispose();
                    });
                    break;
                case __x_xxx__xxxxx_x_x_x__x._x_xxx___x_x__x_xx__x:
                    this.____x_xxx__xx__x__xx_.Label = this.___xx_x__x__x__x_xx_x_xx;
                    this._x__x__x_xxx_x__x_x__x_.TypeId = null;
                    this.__xxx__x__x__x_x_x_x_x_._x__xxxx__xx__xx_xxx_(this._x__x__x_xxx_x__x_x__x_.Id,
                        Guid.Empty);
                    this._xx_xx_x__xxxx____x__x = null;
                    this.__x______x_x_xx_x_x__x_.Sensitive = false;
                    break;
            }
            ____x____xx__xxxx__xxxx_?.Dispose();
        }

        /// <summary>
        /// Builds the ten thickness choices once. The first means no thickness, with value -1, and
        /// the others carry widths from 50 to 1500. It also wires the thickness button to open a
        /// choice popup, then labels the button from the choice whose value matches the object's
        /// Thickness.
        /// </summary>
        private void ______x_x__xxxxxxx_xxx_x()
        {
            if (this._x_____x_xxxxx_______xx_ == null)
            {
                this._x_____x_xxxxx_______xx_ = new List<_xxxx______x__xx___xxxxx>();
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _x_xxx__xx_xxx___.
                        _xx___x_xx__x__xx_xxxxx_.
                            GetText(_xx_xx_x_xxx___x_x___xxx("ºolxtE\u0007|^P.\u001C!5\u0011\r\u001D\u0002\u0014áø¼ÝÅÁÏÀÐ·", "No style__________"), 1, false),
                    __x_x_x_x_x___xx__xxxx_ = -1,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("\u000Bl|", "__"),
                    __x_x_x_x_x___xx__xxxx_ = 50,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("\u0008nw", "__"),
                    __x_x_x_x_x___xx__xxxx_ = 100,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                        _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("3", "Ý¨IS²¹ð&í\n\u0095`"),
                    __x_x_x_x_x___xx__xxxx_ = 150,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("4", "õÂã\tÃ\u0007´,·"),
                    __x_x_x_x_x___xx__xxxx_ = 200,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("ÆÒ4", "J\u008Eå7Kµ\u0097"),
                    __x_x_x_x_x___xx__xxxx_ = 300,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("Ë(=", "Ò¥;K\u0091Æ#"),
                    __x_x_x_x_x___xx__xxxx_ = 500,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("+\r\u001A", "ðt\u001B\u009B\u0091£"),
                    __x_x_x_x_x___xx__xxxx_ = 700,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("\u0002\u000Box", "\u009AðÀæ\u0006ÎµeÁ"),
                    __x_x_x_x_x___xx__xxxx_ = 1100,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
                this._x_____x_xxxxx_______xx_.Add(new _xxxx______x__xx___xxxxx(
                    _xxx____x_x__xxx__x__xx_.
                        __x_xxx_xx___xx_xxx_x__x, _xxx__x__xx__x_xx_x_x_x.
                            _xx__xx_x__x__xxxx__x_xx, __x_xxx__xxxxx_x_x_x__x._x_____xxx_x__xx__xx_xx,
                    default(_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__xx_xxxxx__xx_x_x__x))
                {
                    _x___xxxx_x_______x_ = _xx_xx_x_xxx___x_x___xxx("\u0002\u000Fox", "Äô¶ÂB\u0015Väj\u0001."),
                    __x_x_x_x_x___xx__xxxx_ = 1500,
                    __x_xx_x_xx__xx______xx_ = this.__xxxxx___xx__xxx_xx_xx_,
                });
            }

            this.____xxx__x_x_____x_xxx__.Clicked += (__x__xx__xx_x____x_x_x_x, _xxxxx____x________x) =>
            {
                // Skips opening a second popup while the previous one is still open and reports
                // its flag as true.
                if (this.__xxx_x__xxx_xx_x__x__x != null)
                {
                    if (this.__xxx_x__xxx_xx_x__x__x._____x__xx_xxx_x___x_xx_ == true)
                    {
                        return;
                    }
                }

                this.__xxx_x__xxx_xx_x__x__x = new _x_x_x___xxxxxxxxxxx_x_x(
                    this.Content,
                    _x___xx__x___xx_xx__._x_______xxxx_xx___xx__x(
                        this.____xxx__x_x_____x_xxx__),
                    this.____xxx__x_x_____x_xxx__.ParentWindow,
                    this.__xxx__x__x__x_x_x_x_x_,
                    null,
                    false,
                    null,
                    true,
                    false,
                    false);

                this.__xxx_x__xxx_xx_x__x__x.__xx__x_____x__x_xxx_x(
                    this._x_____x_xxxxx_______xx_);
                this.__xxx_x__xxx_xx_x__x__x._xx_____x____x_x_xxx__xx += ((
                    _xxx____xxxxx__xxxx_x_xx,
                    _x__xxxxx_x_x___xx_xxx_x) =>
                {
                    this._x_x_x_x_x_x_x_xxx_x_xx(this.__xxx_x__xxx_xx_x__x__x,
                        _x__xxxxx_x_x___xx_xxx_x.__xxxxx_xxxx__x_xx);
                });
            };

            // Values of zero or less keep the default label, because no choice with a value above
            // zero can match them.
            if (this._x__x__x_xxx_x__x_x__x_.Thickness > 0)
            {
                foreach (_xxxx______x__xx___xxxxx _xxxxx_xx____xx_____xxx_x in this._x_____x_xxxxx_______xx_)
                {
                    if (this._x__x__x_xxx_x__x_x__x_.Thickness == _xxxxx_xx____xx_____xxx_x.
                        __x_x_x_x_x___xx__xxxx_)
                    {
                        this.____xxx__x_x_____x_xxx__.Label = _xxxxx_xx____xx_____xxx_x._x___xxxx_x_______x_;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Thickness choice handler. Any index above 0 stores that choice's value and label. Index
        /// 0, the no-thickness entry, resets to -1 and the default label. Example: index 3 selects
        /// the fourth entry, value 150. The new value is logged and sent to the service, and the
        /// popup is disposed.
        /// </summary>
        private void _x_x_x_x_x_x_x_xxx_x_xx(_x_x_x___xxxxxxxxxxx_x_x _x__x_xxxx_xx_xx_xxxxx, __xx__xxxxxx_x_xx_xxx_x __xxxx_____xx__xx___x___)
        {
            if (__xxxx_____xx__xx___x___._x___xx__x_____x______x_ > 0)
            {
                this._x__x__x_xxx_x__x_x__x_.Thickness = this._x_____x_xxxxx_______xx_[__xxxx_____xx__xx___x___._x___xx__x_____x______x_].
                    __x_x_x_x_x___xx__xxxx_;
                this.____xxx__x_x_____x_xxx__.Label = this._x_____x_xxxxx_______xx_[__xxxx_____xx__xx___x___._x___xx__x_____x______x_].
                    _x___xxxx_x_______x_;
            }
            else
            {
                this.____xxx__x_x_____x_xxx__.Label = this.__xxxxx_x_xx__xxx_xx_xxx;
                this._x__x__x_xxx_x__x_x__x_.Thickness = -1;
            }

            __x___x__x_xx__xxx_x__xx._x_x__xx___xx_xx__xxx_.__xx_x_x_x_xx_xx____x__(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.
               __x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_xx_xx_x_xxx___x_x___xxx("¥\u0090ide{yPY\u0011[W'#3>\u0006I\u0004\u0018D¥÷£ç", "5Åw\u007Fêáß\u0019"), this._x__x__x_xxx_x__x_x__x_.Thickness), 646);

            this.__xxx__x__x__x_x_x_x_x_.__xxx___xxx___xxx_xxx___(
                this._x__x__x_xxx_x__x_x__x_.Thickness, this._x__x__x_xxx_x__x_x__x_.Id);

            _x__x_xxxx_xx_xx_xxxxx?.Dispose();
        }

        /// <summary>
        /// Positions the panel near the edited object. A static point is converted, the object's
        /// position is fetched by Id, and the panel is centred horizontally on it and placed half
        /// its height lower. Example: with width 373 and height 115, X shifts by 186.5 to the left
        /// and Y by 57.5 down.
        /// </summary>
        public void __xxx_x_x_x_xxx_xx__xx__()
        {
            Point p = __x__x_xx__x_x_xx___x_x.Platform.__x__x___x_x_x__x__x__x_(
                ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_._x___x__x_xxx_x__x_x__);
            ______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx._x_x_x__x_xx__x__x_____x(
                ______x_xxx____xx__xx_xx.__xx_xxxxxxx__x___xxxxxx._xxx__xxxxxx__x_xxxxx___.Id,
                out _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxxx_x_x_x_x___x_xxx linkPosition);
            p.X += linkPosition.__xx_xx_x__xx__xxxxx____.X - this.Width / 2;
            p.Y += linkPosition.__xx_xx_x__xx__xxxxx____.Y + this.Height / 2;
            this.Location = p;
            this.__x_xx____x_x__xxxx__xx(______x_xxx____xx__xx_xx.___x__xx________xxx_xxx_.Screen);
        }

        private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger _x_x__xx___xx_xx__xxx_ = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(_xx_xx_x_xxx___x_x___xxx("ñÄÖø³©¦¸ó\u00A0\u008E\u0081\u0092ug\u007F8QMEYi2(>0.\u0017\u0003\u0014\u000B;ïìøôÅ", "Search_Popup______________________"));
        /// <summary>
        /// Left margin of the thickness and type buttons: 0 on Windows, 10 elsewhere.
        /// </summary>
        private static readonly double __x_xxx___xxxxx_xxx_xx = global::WelreLio.Common.RuntimeOptions.IsWindows ? 0 : 10;
        /// <summary>
        /// Width of the thickness and type buttons: 150 on Windows, 135 elsewhere.
        /// </summary>
        private static readonly double ____x_xx____xx__xx__ = global::WelreLio.Common.RuntimeOptions.IsWindows ? 150 : 135;

        /// <summary>
        /// Direction modes. 0 is off, and 1 and 2 are the two active modes. Only 2 adds the value 2
        /// when Direction is encoded.
        /// </summary>
        private enum _____x__x_x_xxxx_xx_x_x
        {
            ____x__xx__x__x__xxx_x__ = 0,
            _x______x__x___xx_xxx__ = 1,
            _xxxxx_xx____xx_____xxx_ = 2,
        }
    }
}
