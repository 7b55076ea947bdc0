using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx;
using WelreLio._xxxx__xxx_x___x__xx_xx.__x__x___x____xxxxxxx__;
using Xwt;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public partial class _x_xxx__x_x_xx_x____x__x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// The delay for polling the clipboard for images when
        /// the organizer is active.
        /// </summary>
        private const int _xx__x_xxxx__xx__xxxx_x = 10_000;

        /// <summary>
        /// The delay between checking the connection state.
        /// </summary>
        private const int ___x_x___xxx__xxxx__xx_x = 100;

        /// <summary>
        /// The wrapper view containing this.
        /// </summary>
        private readonly IIxlerioWrapperView ______xx_x__x_xx_xxxxx;

        public readonly WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ _x__x___xxx__x__x____x_;

        public readonly __x__xxx______x___xxxx_ __xxx____x_xxx___xxx__x_;

        private __xx_x____xxxxxx_xx___x_ _x_____xxxx__xx_xx_____x;

        private __xx___xxx___xxx___ _x__xx__x_x__x__xxxx_x__;

        private __xx__xxxxxx_x_xx_xxx_x ___xxx__x__xx_xx_xx_____;

        private _xx___x__xx_x__xx_x___x_ _x___xx_x____xx__x_____x;

        private _x__xx_x____x__xx_xxx_x_ ___x_xxx_x_x_x____x_x;

        private bool _xx_x_x______xxx_xxx__x;

        public readonly ___xxx__xxx_xx______xx_ _xx_xxx____xxxxx_xxx__xx;

        private _x_x_x_x___xx_x__xx_x___ ___x_xxxxxxxx_xx_x___x_;

        private readonly ___xx__x____xx_x_ _x_x_xx_xxx__xxx_xx___x;

        private __xx_x____xxxxxx_xx___x_ ______x_x_____x__x__xx;

        private _xxx__x____x__x_____x__ _x_xx___x_xx__x_x___x_;

        private const int _x_xx___xxxxx__xx_xxxxxx = 100;

        private List<_x__xxx____xx________xx_> _xxx__xxx_xx____x__x___;

        private Guid _x__xxxx__x_x_xx_xxx_xx_;

        private bool ____x_xxxx_xxxxx_xx_x__;

        private _x__xx_x_x_xx_x_x____xxx _xx__xxxxx__xx__xxx_xx__;

        private bool _____x__x_________x_x_xx;

        private DateTime _x_____xx_xx_xxxxxx_x___;

        /// <summary>
        /// Gets the underlying widget.
        /// </summary>
        public Widget _xxxxx__x_x_x__x_xxxx_x_ { get; private set; }

        /// <summary>
        /// Invoked when the read-only mode status changes.
        /// </summary>
        public event EventHandler<_xx_x___x_x__xx_x_x__x_> _x______xxxx___xx__xx_x_;

        /// <summary>
        /// Invoked when the themes, navigation buttons, or top banner image change.
        /// </summary>
        public event EventHandler<___xxx__xxx_x__xxxx_xxx_> __x_xxx_x________xx_x_x_;

        /// <summary>
        /// Invoked when the user pressed a key in this control,
        /// only if no other controls responded to the key press.
        /// </summary>
        public event EventHandler<KeyEventArgs> KeyPressed;

        /// <summary>
        /// Gets a value indicating whether the organizer can be saved and thus
        /// should prompt the user for this when it's closed. This can be false in the
        /// case of organizers that can't accept data in other forms as content, like
        /// dragging files for them.
        /// </summary>
        public bool _x____x_xxx_x____x___x__ => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x__xx_____xx_xxxxxxxx_;

        /// <summary>
        /// Gets a value indicating whether this instance supports installing a new version.
        /// </summary>
        public bool ____x_x_x__x__x_x___xx_x => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx__x_xx__x__xxxx__x_;

        /// <summary>
        /// Gets a value indicating whether this instance supports internal links.
        /// </summary>
        public bool _x____x_x_x____x___xxxx => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_xxxxx_x_x_x_____x;

        /// <summary>
        /// Gets a value indicating whether this instance supports rich editing.
        /// </summary>
        public bool _x_xxx_xx_xxxx__xx_xxx => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x___x________xx___xx_xx;

        /// <summary>
        /// Gets a value indicating whether this instance supports data with properties.
        /// </summary>
        public bool __x__xx___x__xx_x_xx___x => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxx_x__x_x_xx_x_xxxxxxx;

        /// <summary>
        /// Gets a value indicating whether this instance supports the specialized macro commands.
        /// </summary>
        public bool ___xxxxx_____x_xx => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_x__xxx_x_x____x_xx__;

        /// <summary>
        /// Gets a value indicating whether this instance supports a proper paragraph that's neither an icon nor an image.
        /// </summary>
        public bool __xxxx_x_xx__x_x_____x_x => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxxx_x_xxxx__x_____x__;

        /// <summary>
        /// Gets a value indicating whether this instance allows zooming.
        /// </summary>
        public bool ____xx_xxxx__xx_xxxxx__ => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx__xx_x_xx_______xx__x;

        /// <summary>
        /// Gets a value indicating whether this instance automatically saves on changes.
        /// </summary>
        public bool __xx_x__xxxxxxx__xxxx_x => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.____x_x_xx_xx_x_x_xxx_;

        /// <summary>
        /// Gets a value indicating whether this instance is rendered in high fidelity.
        /// </summary>
        public bool ____x__x_x_xxx_xx_x___x => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_x_x_x___x__x_xx__;

        /// <summary>
        /// Gets the organizer as rendered so far including all changes that the user made.
        /// </summary>
        public WelreLio._xxxx__xxx_x___x__xx_xx._x___x_xxx_x_x___x__x_ __x___xxxxxx_xx__xx_xx__
        {
            get
            {
                return __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xx_x___x__x_x____xx__xx;
            }
        }

        /// <summary>
        /// Gets the amount of levels that are currently expanded in the details pane.
        /// </summary>
        public int __xx_xx_x_xx_xxxxx_xx_ => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._xxxxxxx__x_xx_xx__xxxx_;

        /// <summary>
        /// Gets a value indicating whether this instance is installed as a plug-in.
        /// </summary>
        public bool _xx__x_xxxx____xx_____x => __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x_x_______xx___xxx_x_;

        /// <summary>
        /// Gets the native wrapper.
        /// </summary>
        public _x__x_x_x___xx_x__xxx_x_ _x_xxx___x____xxx____xx_ => ((_x_x___xxxxx_x_x___x_xxx)_x__x___xxx__x__x____x_).__x___x_x_x_x____x__xxxx.___x_____xx_xx___x_x___;

        /// <summary>
        /// Gets or sets the top banner.
        /// </summary>
        public __x_x_xxxx___x_xx____xxx _x___x__xxxxx_x__xxxxxx_ { get; set; }

        /// <summary>
        /// Gets or sets the user for which this installation was made.
        /// </summary>
        public __x_x_xxxx___x_xx____xxx _x__x_____x___x___x____ { get; set; }

        /// <summary>
        /// Gets or sets the store identifier.
        /// </summary>
        public string _x__xxxxx__xx_xxxx_x { get; set; }

        /// <summary>
        /// Gets or sets the name of the data.
        /// </summary>
        /// <value>
        /// The name of the data.
        /// </value>
        public string _____xx______x_xxx { get; set; }

        private static string _x___x_x_xx_____xx__xx_(string __x_x_x_xxxxx_xx_xx__x__, string _xxxxx_x_xx__xxx___xx_xx)
        {
            char key = (char)(_xxxxx_x_xx__xxx___xx_xx[0] + _xxxxx_x_xx__xxx___xx_xx[1] + _xxxxx_x_xx__xxx___xx_xx[2] + _xxxxx_x_xx__xxx___xx_xx[3]);
            char[] chars = __x_x_x_xxxxx_xx_xx__x__.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Gets or sets the description for the organizer installation.
        /// </summary>
        public string _xx_x__x_x_xx_________xx { get; set; }

        /// <summary>
        /// The product upgrading or downgrading this product and that should removed.
        /// </summary>
        public __xx_x____xxxxxx_xx___x_ ____xx__x_x_____x__xx__x
        {
            get
            {
                if (_x_____xxxx__xx_xx_____x == null)
                {
                    return _xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x._x__xxxx__xxx_xx____x_;
                }
                return _x_____xxxx__xx_xx_____x;
            }
        }

        /// <summary>
        /// Gets the display title of the item.
        /// </summary>
        public string _xx_xx__xx_____x__xx_x(_x___x___x_xxxx__xxxx__ __________x_xx_xxxx_x_x_)
        {
            return __xxxxxx__x__x_xx_x__x._xxx___x_xx_xx_xx_xx(_x__x___xxx__x__x____x_._x_x____xxxx__xx___x__x(__________x_xx_xxxx_x_x_));
        }

        /// <summary>
        /// Gets a value indicating whether this instance can collect.
        /// </summary>
        public bool _x_xx_x_xx__x__xxx_xx_x_ => global::WelreLio.Common.RuntimeOptions.IsWindows;

        /// <summary>
        /// Gets the activation position.
        /// </summary>
        public string _x__x__xx__x_x_xx__x_x__
        {
            get
            {
                string value;
                if (_xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx._x__xx_______x___xx_xx(_xxx___x_x____x____x_xx_.___x_xxxx__xx_xx_xxx_x, out value))
                {
                    if (value.StartsWith(___xx____x___x__x_xx_xxx.__x_xx_x____x__x__x_xx__ + __xx_xx_xxx_xxxx_xxxx_._x__x___x_xxxx__xxxx__.ToString()) || value.StartsWith(___xx____x___x__x_xx_xxx.__x_xx_x____x__x__x_xx__ + __xx_xx_xxx_xxxx_xxxx_.___x_xx__xxx__x___x__.ToString()))
                    {
                        return value;
                    }
                }
                return "";
            }
        }

        #region utilities

        /// <summary>
        /// Any potential error fixes for compat issues would go in here
        /// </summary>
        internal void __xxx____x__x_x_xx_x_x_x()
        {
            if (_____x__xx_x___xx_x_x__x)
            {
                __xxx____x_xxx___xxx__x_._xx_xxxxx_xx___xxxxx(___xxx_x_xxx_x_x___xxx__, _xxxx_x_x_xx_x__xxxxxx);
            }
        }

        #endregion

        #region pollTask

        #region clipboard

        private static void __xx__xxxx__x_xxxxx__x__()
        {
            if (_xxxx__xxx_x_xx_xxx_xx__)
            {
                return;
            }

            _xxxx__xxx_x_xx_xxx_xx__ = true;
            Task.Run(() =>
            {
                while (true)
                {
                    try
                    {
                        ______x_xxx____xx__xx_xx.___xx_x_xx_xxxxx__x_xx__();
                    }
                    catch (Exception ex)
                    {
                        ___xxxx__xx_x___x__x_x._x____xxx__xx_xxxx_x(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(_x___x_x_xx_____xx__xx_("", "ÙP\u008DhD¹=ï³r\u0007") + $"{ex}"), 130);
                    }
                    Thread.Sleep(_xx__x_xxxx__xx__xxxx_x);
                }
            });
        }

        #endregion

        #endregion

        #region commands

        /// <summary>
        /// Gets a value indicating whether search is visible.
        /// </summary>
        public static bool _x__x_x_x_x___x______x_x
        {
            get
            {
                __x_xxxx_x__xxx_xx_ current = ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_;
                if (current != null && current.___xxxx__x_x__xxxx__x_xx)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Invoked when the user clicked on a link that should open a preview.
        /// </summary>
        public event EventHandler<_xx__xxxxxx__xxxxxx____> ____x__x_xx__________x_;

        #region OrganizerImplementation

        /// <summary>
        /// Gets the underlying organizer.
        /// </summary>
        public IIxlerioOrganizer _xxx___x_x____x____x_xx_ => ______xx_x__x_xx_xxxxx._x____xxxx_x___x_xx__xx;

        /// <summary>
        /// Gets the metadata hover panel.
        /// </summary>
        public _xx__xxxxxx___x_x_x_xxx _xxx__xxx____xx__xxxxxxx => _xxx___x_x____x____x_xx_.___x_x_x_x_x_xxx__xxx_xx;

        /// <summary>
        /// Gets the underlying wrapper view (which in turn contains the organizer).
        /// </summary>
        public IIxlerioWrapperView __x_xxxx__x_x_x_x__x_x => ______xx_x__x_xx_xxxxx;

        /// <summary>
        /// Gets or sets a value indicating whether the editing is read-only.
        /// </summary>
        /// <value>
        /// <c>true</c> if the organizer is read-only; otherwise, <c>false</c>.
        /// </value>
        public bool ____x__x_x_x_xxx__xx__x_
        {
            get
            {
                return _xx_x_x______xxx_xxx__x;
            }
            set
            {
                _xx_x_x______xxx_xxx__x = value;
                if (__x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x___x___xx_xxxx__x___x_)
                {
                    _xxx___x_x____x____x_xx_.____xxx__xx___x_x__xxx = true;
                }
                else
                {
                    _xxx___x_x____x____x_xx_.____xxx__xx___x_x__xxx = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__xx__xx__________x_xxx_ ? _xx_x_x______xxx_xxx__x : false;
                }
                _xxx___x_x____x____x_xx_._xx_xx_x_______x___xx_xx = !_xx_x_x______xxx_xxx__x && __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___.__x____xxx_x__x_xx__xx_x;
                _xxx___x_x____x____x_xx_.____x_____xxxxx_______ = !_xx_x_x______xxx_xxx__x;
                if (_xx_x_x______xxx_xxx__x && _xx_xxx____xxxxx_xxx__xx != null)
                {
                    _xx_xxx____xxxxx_xxx__xx._xx___xxx__x_xx__x_xxxxx = false;
                }
            }
        }

        #endregion

        public static void _x_x_____x__x_____x_x___(float __xxx___xx__x_____xx_xxx)
        {
            _x_xxx__x_x_xx_x____x__x current = _x_xx_xxxxx_xx__x_xxx_;
            if (current != null)
            {
                current._xx_xx___x__x_xxx__x__ *= __xxx___xx__x_____xx_xxx;
            }
        }

        protected static bool _xx_xx__xx__xx___x_x_xx =>
            ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_ != null
            && ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.____x___x___x__ != null
            && ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.____x___x___x__.__xx__xxxxx_xxx___x__x_x;

        protected static _x_xxx__x_x_xx_x____x__x _x_xx_xxxxx_xx__x_xxx_
        {
            get
            {
                if (!_xx_xx__xx__xx___x_x_xx)
                {
                    return null;
                }
                return ______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_.___x__x_xxx_x_x________;
            }
        }

        public _x_xxx__x_x_xx_x____x__x(WelreLio._xxxx__xxx_x___x__xx_xx._xx__x_xx__xxxx_xxx___x_ _x__x__x_xxx______xx__x_, _x_x_x_x___xx_x__xx_x___ ____x__x__xxx_______xx__, __x_x__x_xx_xxxxxx___x_ _x_____xx___x_xx__x__xx_, _xx___xxxxxxxxxxxx_xxx__ __x___x___xxx_x_x_____, bool _xxx_x__xx__x_________xx, bool _x____x___xx__xxxx__xx, bool ____xxx_xx__x____x_____x)
        {
            ___x_xxx_x_x_x____x_x = new _x__xx_x____x__xx_xxx_x_();
            _x__x___xxx__x__x____x_ = _x__x__x_xxx______xx__x_;
            ___x_xxxxxxxx_xx_x___x_ = ____x__x__xxx_______xx__;
            _x_x_xx_xxx__xxx_xx___x = __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<___xx__x____xx_x_>();
            _xxxxx__x_x_x__x_xxxx_x_ = __x__x_xx__x_x_xx___x_x.Platform._x__xxx_x____x_x___xx(__x___x___xxx_x_x_____, true, out ______xx_x__x_xx_xxxxx);
            ____x__x_x_x_xxx__xx__x_ = true;
            _xxx___x_x____x____x_xx_.__xx_x___x__x__xx___x_x += (sender, e) =>
            {
                ____x__x_x_x_xxx__xx__x_ = _xxx_x__xx__x_________xx;
                _x_xxxxxxxxx_xxx_x_xx_x._x_x_xx_xxx_x_____x__x__(this);
            };
            if (_xxx_x__xx__x_________xx)
            {
                _xxx___x_x____x____x_xx_.___x__xxxx____xxx___x___();
            }
            _xxx__xxx____xx__xxxxxxx.___x_xxxxxxx_x_xx___x_xx = _x_____xx___x_xx__x__xx_;
            _xxx__xxx____xx__xxxxxxx._____x_x______xx_x___xx_();
            __xxx____x_xxx___xxx__x_ = new __x__xxx______x___xxxx_(_x__x___xxx__x__x____x_, this);
            ___xx____x_xx_x___x();
            _xxx___x_x____x____x_xx_._x__x_x_xx__xxxxxx_____x = __x__x_xx__x_x_xx___x_x._x_x_xxxx_xx_____xx___._x_xxxx_x_xxxxxx_x_x__xx;
            _xxx___x_x____x____x_xx_._x_____x___x____x_xx_x = 100;
            _xxx___x_x____x____x_xx_._____________x_xxx___x = _xx_x__x_xx_x__xx___x;
            _xx_xxx____xxxxx_xxx__xx = new ___xxx__xxx_xx______xx_(this, _xxx_x__xx__x_________xx);
            _xx_xxx____xxxxx_xxx__xx.___xxx___x__xxx_xxx_xxx = true;
            _x___xx_x____xx__x_____x = new _xx___x__xx_x__xx_x___x_((_x_x___xxxxx_x_x___x_xxx)_x__x__x_xxx______xx__x_, __x__x_xx__x_x_xx___x_x.__x___xx_xx__xx_xx__xx_x._xxxx_xxxx_x_x______xx_<_x__xxxxxx__xx_x_x__x>(), global::WelreLio.Common.RuntimeOptions.IsWindows);
            _xxx___x_x____x____x_xx_._xxxxxxx_x___x__xx__x_ = _x___xx_x____xx__x_____x;
            Spacing = 0;
            PackStart(_xx_xxx____xxxxx_xxx__xx, false);
            PackStart(_xxxxx__x_x_x__x_xxxx_x_, true);
            if (_x____x___xx__xxxx__xx)
            {
                ______xx_x__x_xx_xxxxx._xx_x_x______x_____x___ = 1f;
            }
            if (!____xxx_xx__x____x_____x)
            {
                _xx_xxx____xxxxx_xxx__xx.Visible = false;
            }
            ______xx_x__x_xx_xxxxx._x__x_x_x___xxx_x__xx__x += (sender, e) => ____x__x_xx__________x_?.Invoke(this, e);
            _xxx__xxx____xx__xxxxxxx._xx____xxxxx__xx_xxxx_xx += ____x_xx___x_x__xx_x_xx_;
            ______xx_x__x_xx_xxxxx.__x_xxxx__xx_x_xx_x_xx += (sender, e) => _x______xxxx___xx__xx_x_?.Invoke(this, new _xx_x___x_x__xx_x_x__x_(e._x_xxxx___xxx_xx_x_xx_xx, e._xx_x___x_x_x_xxx__xxx_x, e._xx____x_x____xxx_x_xx_x));
            ______xx_x__x_xx_xxxxx.__xx__x__xx____xxx__xxx_ += _x_xx_x__x_xxx____xx___x;
            _xxx___x_x____x____x_xx_.__xxx__x__x_xx__xx__x_ += _xx______x_xxx_x_xx_x___;
            _xxx___x_x____x____x_xx_._xx_x_x____xx_xx_xxxxx_ = _xx__xx________x____x___;
            ______xx_x__x_xx_xxxxx.___x__x__x__xx________x_ = _x___xxx__xx_x__x_x__;
            __x_xxxx__x_x_x_x__x_x.____x_xxxx_____xxx__xx += _xx_____x__x_______x;
            ______xx_x__x_xx_xxxxx._xx__x__xxx_x_xx_xxx_x_x += __x_x__xxx__xxx_x____x__;
            ______xx_x__x_xx_xxxxx._xx____x_x_x_xx__ += _x___xx__x_xx_x_x_x_x_x;
            ______xx_x__x_xx_xxxxx.__x___x_x_xx____x_xxxxxx += _x__x__x_x____xx___x__xx;
            _xxx___x_x____x____x_xx_._xx_xx_x__x_____x_____ += __xx__xxx_x_xx_x_xx__xxx;
            _xxx___x_x____x____x_xx_._x_x_xx_x_xx_x__xxx_____ += _x__x__x_______xx_xx____;
            _xxx___x_x____x____x_xx_.___x______xx_x___xxx___x += ______x______x_xx___x_;
            _xxx___x_x____x____x_xx_.__x_____xx_xx_xxxxx_xx__ = _xx_x_xx____x__x__xxxxxx;
            _xxx___x_x____x____x_xx_._x____xx_xxxx_xxx_xxxxx_ = _x_x___xx__x_x_xxx___xx;
            _xxx___x_x____x____x_xx_.__xx_xx__x__xxxx__xxx = _xxx_xx_x_xx____x_x_xxx;
            _xxx___x_x____x____x_xx_.__x____xxx_x__x_xx_x_ = __xx__xxx_xxxxxx_x__x_x_;
            _xxx___x_x____x____x_xx_.________x__x_xxxx___x_ = _x__xxxxxx__xxx_x_xxxx_x;
            _xxx___x_x____x____x_xx_.__xxxxxx_xx__x_x_xxx_x_x = __xxx____x_xxx___xxx__x_.__xx__x__xxxxxx____xxx;
            _xxx___x_x____x____x_xx_.__x_x_xxxx_xx_x_x___x_ += _x__x__x_x____xx___x__xx;
            _xxx___x_x____x____x_xx_._x__xxxx__xx__xxx_____x_ = _xx____x___x_xxxxx_x_x__;
            __x__x_x__xx__x__xxxx_x();
            _xxx___x_x____x____x_xx_._xx_xx_x_______x___xx_xx = false;
            _x_x_____x_x_xx_______x();
            __xx__xxxx__x_xxxxx__x__();
        }

        private string _xx_x__x_xx_x__xx___x(string _x_x_xx__xx__xx_xxxx_x)
        {
            List<HtmlReplacerBase.HtmlMatch> matches;
            bool replaced;
            do
            {
                matches = __x_x_xx__xx_x_______xxx._xx__xxxxx___x_x_xx___x_(_x_x_xx__xx__xx_xxxx_x);
                if (matches.Count == 0)
                {
                    break;
                }
                replaced = false;
                for (int i = 0; i < matches.Count; i++)
                {
                    if (matches[i]._x_xxx__xxxx_x_xxxx__x__[2].__x_x_xxx_xx_xxxx_xx__xx.StartsWith(___xx____x___x__x_xx_xxx.__x_xx_x____x__x__x_xx__))
                    {
                        _x_x_xx__xx__xx_xxxx_x = _x_x_xx__xx__xx_xxxx_x.Replace(matches[i]._xx__x_xxxxxx_x__x__x_xx, matches[i]._x_xxx__xxxx_x_xxxx__x__[1].__x_x_xxx_xx_xxxx_xx__xx);
                        replaced = true;
                        break;
                    }
                }
            } while (replaced);
            _x_x_xx__xx__xx_xxxx_x = _x_x_xx__xx__xx_xxxx_x.Replace(_xx__xxxxxx___x_x_x_xxx._x__x__xxxxxxx_x_x_x_x_x, "");
            _x_x_xx__xx__xx_xxxx_x = _xxx___xx___xx___x__xx_.___xxxx_xxx_xx_x_____x__(_x_x_xx__xx__xx_xxxx_x);
            return _x_x_xx__xx__xx_xxxx_x;
        }

        private string[] _x__xxxxxx__xxx_x_xxxx_x(byte[] __xx_________x_x_x__xx_x)
        {
            __x__x_xxxxx_x__x__x_xx._x___x_x___x___xx__x___ parsed;
            string[] result;
            if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
            {
                __xx_________x_x_x__xx_x = ReadSerializedByteArray(__xx_________x_x_x__xx_x);
            }
            parsed = __x__x_xxxxx_x__x__x_xx._x___x_x___x___xx__x___._xx_x____x__xxx__xx_x_(__xx_________x_x_x__xx_x);
            result = null;
            if (parsed != null)
            {
                result = parsed._____x_x__x_x____xx__x_x.Select(_xx_x_____x___x___xx__xx => _xx_x_____x___x___xx__xx._xxx_x_x___xxxx__xxx__x).ToArray();
            }
            return result;
        }

        /// <summary>
        /// Reads a byte array stored in the binary serialization format
        /// without deserializing arbitrary objects.
        /// </summary>
        private static byte[] ReadSerializedByteArray(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Stream header: record type, root id, header id, major and minor version.
                if (reader.ReadByte() != 0)
                {
                    throw new SerializationException();
                }
                reader.ReadBytes(16);
                // Single primitive array: record type, object id, length, element type (byte).
                if (reader.ReadByte() != 15)
                {
                    throw new SerializationException();
                }
                reader.ReadInt32();
                int length = reader.ReadInt32();
                if (length < 0 || reader.ReadByte() != 2)
                {
                    throw new SerializationException();
                }
                byte[] bytes = reader.ReadBytes(length);
                if (bytes.Length != length)
                {
                    throw new SerializationException();
                }
                return bytes;
            }
        }
    }
}
