/*
 * A notes editor panel stacks a toolbar above an editor widget made by the window manager, and
 * exposes the organizer and settings behind that widget as properties. The constructor builds
 * everything in a fixed order: the wrapper view comes first, because the organizer and options
 * properties read through it; then settings, callbacks and event forwarding; and last a shared
 * background loop. Most boolean properties read straight from one global settings object. Helper
 * methods clean up note text, pull preview strings from stored bytes, and unwrap a length-prefixed
 * byte block.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    using static ___x__x___xxx__xxxx_____;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using WelreLio.Api.Cached;
    using WelreLio______;
    using WelreLio.__xx__x__x_x__xxxxxx_x_x;
    using Ixlerio;
    using Ixlerio._xxxx_x___xxx_x__x_xx_xx;
    using _________x____x__xxx;
    using ____x____xxxx_xx___xx;
    using ____x___xx__x_x__xxx_x;
    using System.Net.Http;
    using System.Web;
    using WelreLio.Client;
    using WelreLio.Skia;
    using WelreLio.Types;
    using WelreLio.__x___x_x___x__xxxxxxx;
    using WelreLio.__xx_xx_x____xx;
    using WelreLio.Utils;
    using WelreLio.Api;
    using WelreLio.Client.Api;
    using Xwt;
    using WelreLio.Data;
    using WelreLio;
    using WelreLio.__xxx_xxxxx_xxxx__xxx_;
    using Ixlerio._x__x__x_x_xx_x_xxxx___.____x_xx_x_x____x_xxx_x;
    using WelreLio.__xx_x____xxx_x__xxxx;
    using System.Text.Json;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using OpenAI;
    using OpenAI.Responses;
    using OpenAI.Chat;

    public partial class _x____xxxxx__xxx____xxx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Delay in milliseconds between passes of the shared background loop; Thread.Sleep(10000)
        /// waits ten seconds.
        /// </summary>
        const int __xx_xxx_xxxxxxxx____xx = 10000;
        private const int _x_xx__x_x_xx_xxxxx_xxxx = 100;
        /// <summary>
        /// Set only through the out argument of the window-manager call in the constructor; the
        /// organizer and options properties both read through it.
        /// </summary>
        private readonly IIxlerioWrapperView _x___x_xx____x_x_xxx_x__;
        public readonly WelreLio._______x____xxxxx_x_xxxx._x_x__x_xxxx___x_x__xxx __x_x_x_xxxx_____x____x_;
        public readonly WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._xx_x___x__x_xxxxxx__xx ____xxxx___xx;
        private Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx __x_x_x__x_x_x__x_x__xx;
        private __xxx__x_xx_x__x__x__xx _x_x_x__xxxxx_x_xxx_x___;
        private __x_x__x__x___x____x___x _x_____x___xx____xx___x_;
        private WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._xxxx_x__x__xx_______x_x ___x_x__xxx__x_xx__xx___;
        private Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_xx_xxx_xxx__xxxx_x_xx _xx_xx___x____xx_x___x__;
        private bool __xx____xxxxxxx_x___xxx;
        public readonly ____x____xxxx_xx___xx ___x__x___x_x_xx___xxxx;
        private _xx_xx_x__x_x___x_x_xx _x______x_______x_xxx_x_;
        private readonly WelreLio.__xx__x__x_x__xxxxxx_x_x.__xx__x__xxxxx_xx_xx_x__.__x__xx_xxxxx__xx___x __xxx______xxxx_xx_x_x__;
        private Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx __x__x_x_xx_xxxxx_x_x;
        private _x____xxxxx__xxx____xxx.__x_x_x__x_x_x____xxx_ ___x__xxxxxx____x_xxxx;
        private const int _x_xxx_x_xx___xx_xxx = 100;
        private List<__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x__xx_____xx_xx__x_> __xx__x__x_xx__xx_x_xx__;
        private Guid _xxx___x_x_x____xxx__x_;
        private bool __x_x_x___x__x_xx_____x_;
        private WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx _xxx___x_xxx___xx_______;
        private bool _xxxxx_xxx_xx_xxxx_xx___;
        private DateTime ______x_xxx_x_xx__x___x;
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger __x_x_x_x_x__x__x___x__x;
        /// <summary>
        /// Static guard, so the background loop starts once per process however many editors are
        /// built.
        /// </summary>
        private static bool ____x__xxx_xx_xxxxx_x;

        public bool _xxxxxx_x___xxxxx_x_xxxx { get; }

        public double ______x_xxxxx_x___x_x_ { get; set; }
        public Widget _xx__xx__xx_xxxx__x_xxx { get; private set; }

        public event EventHandler<_x_______xx_xxx_____xxx_> ___x__xxxxxx____xx_xxxxx;
        public event EventHandler<____x_xx_x_x___x___xxxx> _x_xxxx__x_xxxx____x_xx;
        public event EventHandler<Ixlerio._x__x__x_x_xx_x_xxxx___.___x_x__x___x__xx__xx___> __x__x____xx_x_x___x_;
        public event EventHandler<KeyEventArgs> KeyPressed;

        public IIxlerioOrganizer __xx__xxxxx_x__xx___xxx_
        {
            // The organizer comes from the wrapper view, so it is only usable after the
            // constructor has assigned that view.
            get { return _x___x_xx____x_x_xxx_x__._x_x___xxx_xxxx_xxx_x_xx; }
        }

        public Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ _x_x______xx_x_xxx__xxx
        {
            get { return __xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__; }
        }

        public IIxlerioWrapperView _x_xx_x_x_xxx_xx_x___
        {
            get { return _x___x_xx____x_x_xxx_x__; }
        }

        /// <summary>
        /// Switching this value also recomputes three organizer flags and may turn off a toolbar
        /// flag, so the editor and toolbar change together.
        /// </summary>
        public bool __xx___xx_x_xx_xxxxx_x_
        {
            get { return __xx____xxxxxxx_x___xxx; }
            set
            {
                __xx____xxxxxxx_x___xxx = value;

                // The organizer flag is forced true when the first setting is on; otherwise it
                // follows the new value only if the second setting is on, and is false in every
                // other case.
                if(___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_____x_xx_xxx___x___)
                    __xx__xxxxx_x__xx___xxx_.____xxx__xxx_xx__xxxx = true;
                else
                    __xx__xxxxx_x__xx___xxx_.____xxx__xxx_xx__xxxx = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._____x_xxxx__xxxx__x_xx_ ? __xx____xxxxxxx_x___xxx : false;

                // When the new value is false, this flag follows a setting; when it is true, the
                // flag is always false.
                __xx__xxxxx_x__xx___xxx_.___x_xxxxx_xx________x_ = !__xx____xxxxxxx_x___xxx && ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xx__x___x_x__x_xxxxx_xx;
                __xx__xxxxx_x__xx___xxx_.____xxx____xxx__xxxxx_x = !__xx____xxxxxxx_x___xxx;

                // The null check is needed because the constructor assigns this property before it
                // creates the toolbar.
                if(__xx____xxxxxxx_x___xxx && ___x__x___x_x_xx___xxxx != null)
                    ___x__x___x_x_xx___xxxx.____xx____xx_xxxxxxx____ = false;
            }
        }

        /// <summary>
        /// These read-only flags are live pass-throughs to the global settings object, so they
        /// cache nothing and reflect changes made elsewhere.
        /// </summary>
        public bool _______x___xxx___x_x { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_x_xxxx___x__x____x; } }
        public bool ____xxxxx_x_xxx__x__xxxx { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__x_xx_xxxxxxx_xxx_x; } }
        public bool ___xx_xx_xx____xxx____x { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_x____x_x_x__xxx_xxxx_; } }
        public bool ___x___xx__xx_xx______x_ { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxxx__xxx________x_xx; } }
        public bool __xxxxxx__xx__x___x { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x__x_xx______x____x_xx; } }
        public bool __xx_x_x____xxxxx___x_x_ { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxxxxx_x___xxxxxx_xxxxx; } }
        public bool ___x_xxx_xx_x__xxxx__x { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x__x_x_xxxxxx_xx_xx__x; } }
        public bool ___xxxxxxx___xxx__x__xx { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx__xxx_xxxx_x_x_x_x__; } }
        public bool __xxx_x_x__x__xx_x_____x { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__x_x________x_x__x__x__; } }
        public bool _____x_______xxx_xxxx { get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x___xx_x___x__xxxx_x; } }

        public WelreLio._______x____xxxxx_x_xxxx._x__x__x_x_____x_xxxx_x_ _x_xxx__xxx___x_______x
        {
            get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xxxx__xxx_x____x______; }
        }

        public int ______x___x_x_xxx_xxxx
        {
            get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.___x__xxx_x__x_xx_x; }
        }

        public bool _____x_x__xx___xxxxxx__x
        {
            get { return ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._xxx_x_xx__xxxxx_xxxx; }
        }

        public WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xxxx_xx_x_xx__x__x_xx_ ____xxxx_x_____xx_x_
        {
            // The cast assumes the object passed to the constructor is of the derived type; any
            // other type throws InvalidCastException here.
            get { return ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).___xx___xxx_x__x_xxxxxx.__x_______xxxx___xx__x; }
        }

        public Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____ _______xx_xxxxxxx___ { get; set; }

        public Ixlerio._x__x__x_x_xx_x_xxxx___._xxx___xxxx__xx_xx_____ _____x_x__x_xxx_xx_xxxx { get; set; }


        public string __x__xxx_x_xx___xx_xx { get; set; }
        public string _x__x_x__x___xxxx_ { get; set; }
        public string _x_x____xxx____x____ { get; set; }

        public Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx __xx____x____x_x_xx
        {
            // Falls back to the organizer's default value while no explicit value has been stored
            // in the field.
            get { return __x_x_x__x_x_x__x_x__xx == null ? __xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_.____xx_xx_x___xxx_xx__x : __x_x_x__x_x_x__x_x__xx; }
        }
        public string __xxxxx_x__xx_xx_____x(WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx _x_x_x_x__x_x__x_x___xx)
        {
            // The argument goes through the first constructor argument's lookup, and the result is
            // then handed to a static transform.
            return _xx_x__xxx_x_x_xxx__xx.______xxxxx_xx_xx___xxx(__x_x_x_xxxx_____x____x_.__x__xx_x_x____x__xxxx_(_x_x_x_x__x_x__x_x___xx));
        }

        public bool ____xx_x_xx_x___xxxxxx__
        {
            get { return WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_; }
        }

        /// <summary>
        /// XORs each character with (key + 7n) % 255, where n is its index and key is the sum of
        /// the first four characters of the second argument, so that argument needs at least four
        /// characters. For example, with key 400 the first character is XORed with 145 and the
        /// second with 152. Running the output through again with the same second argument gives
        /// back the input.
        /// </summary>
        private static string _xx_xx__x_______xxxx_(string _xxxxxx___xxx__x_____xx, string _x__xxxxx___xxx__x___xx_)
        {
            char key = (char)(_x__xxxxx___xxx__x___xx_[0] + _x__xxxxx___xxx__x___xx_[1] + _x__xxxxx___xxx__x___xx_[2] + _x__xxxxx___xxx__x___xx_[3]);
            char[] chars = _xxxxxx___xxx__x_____xx.ToCharArray();
            for (int n = 0; n < chars.Length; n++)
            {
                chars[n] = (char)(chars[n] ^ ((key + (n * 7)) % 255));
            }
            return new string(chars);
        }

        public string _xx_xxxxxx_xx__xxx_xxx_x
        {
            get {
                // Returns the stored value only when it starts with the shared prefix followed by
                // the enum name None or TutorialInstructions (enum ToString gives the member
                // name), and an empty string in all other cases, including when the lookup fails.
                if (__xx__xxxxx_x__xx___xxx_.____xx___xx_x_xxx___xx__.__xxxx___x_x_x_____x_x__(__xx__xxxxx_x__xx___xxx_._x_x__x___xx___xxx___xx_, out var value)
                    && (value.StartsWith(WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx._xxx_____xx_x____xxx____ + WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.None.ToString())
                    || value.StartsWith(WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx._xxx_____xx_x____xxx____ + WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x_xxx_x__x__x_xx_xx_.TutorialInstructions.ToString())))
                    return value;
                else
                    return "";
            }
        }

        internal void ___xx_x_x__xxx__x__xxxx()
        {
            // Does nothing unless the get-only flag is set.
            if(_xxxxxx_x___xxxxx_x_xxxx)
                ____xxxx___xx._x__x__x__xxxxxxx__x___(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_);
        }

        private static void _x___x_____x_x____xxxxxx()
        {
            // Nothing here locks, so this guard relies on callers not starting the loop from two
            // threads at once.
            if(____x__xxx_xx_xxxxx_x)
                return;

            ____x__xxx_xx_xxxxx_x = true;

            // The loop never ends; each pass calls the static refresh and then sleeps on a worker
            // thread. A caught exception is logged and the loop goes on, so one failed pass does
            // not stop later ones.
            Task.Run(() =>
            {
                while(true)
                {
                    try
                    {
                        _xx__x_xx_x_____x_x_xxx.___xx_xx__xxx_xxxx_xxx_x();
                    }
                    catch(Exception ex)
                    {
                        __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(_xx_xx__x_______xxxx_("", "") + ex), 139);
                    }

                    System.Threading.Thread.Sleep(__xx_xxx_xxxxxxxx____xx);
                }
            });
        }

        public static bool ______x_x__x_x_xx__x_x
        {
            get
            {
                // The static current object is read once into a local so that the null check and
                // the member access use the same instance.
                var current = _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_;
                return current != null && current.__xxx____x_x___x_x___x_;
            }
        }

        public static void __x_x_x_x_xxxx_x__x_xx__(float ___x__x__x_x_xx_xx_xx___)
        {
            // Scales the property multiplicatively, so calls add up: factors 1.5 and then 2 leave
            // it at three times its first value. Nothing happens when no current editor is
            // available.
            if(__xx_xxx_xx___xx__x_x__x != null)
                __xx_xxx_xx___xx__x_x__x.______x_xxxxx_x___x_x_ *= ___x__x__x_x_xx_xx_xx___;
        }

        /// <summary>
        /// Walks the static chain with a null check at each level and returns true only when the
        /// last flag is set.
        /// </summary>
        protected static bool __x_____x_xx_xx__x___x_x { get { return _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_ != null && _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxx_____x_x_x_xx___x_ != null && _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_._xxx_____x_x_x_xx___x_._x_x_xx_xxx_x__xx_xxxxxx; } }

        /// <summary>
        /// Returns the current editor only when the guard above holds, so callers must handle null.
        /// </summary>
        protected static _x____xxxxx__xxx____xxx __xx_xxx_xx___xx__x_x__x { get {

                if(__x_____x_xx_xx__x___x_x)
                    return _xx__x_xx_x_____x_x_xxx._xx____x__xxx__xx___xx_.__xx__xxx__x_xx_x_xxxx;

                return null;
            } }

        public _x____xxxxx__xxx____xxx(WelreLio._______x____xxxxx_x_xxxx._x_x__x_xxxx___x_x__xxx _x_xx_x___xx____x_xxx_,
                                        _xx_xx_x__x_x___x_x_xx ______xxx__x__x_xxxxx_x_,
                                        Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__ __x___x_x___xx_x_x__x,
                                        Ixlerio.____xx__xxx_x___x_xxx __xx_x_x__xxx_x_xx__xxx_,
                                        bool _xx_xxxxx_xx_xx___xxx_xx,
                                        bool _x___xx___xxxx___x__x_xx,
                                        bool __x__xxxxxx______xx_xxx_)
        {
            _xx_xx___x____xx_x___x__ = new Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_xx_xxx_xxx__xxxx_x_xx();
            __x_x_x_xxxx_____x____x_ = _x_xx_x___xx____x_xxx_;
            _x______x_______x_xxx_x_ = ______xxx__x__x_xxxxx_x_;
            __xxx______xxxx_xx_x_x__ = ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<WelreLio.__xx__x__x_x__xxxxxx_x_x.__xx__x__xxxxx_xx_xx_x__.__x__xx_xxxxx__xx___x>();
            // Creates the widget and, through the out argument, the wrapper view; every organizer
            // access after this line depends on that view.
            _xx__xx__xx_xxxx__x_xxx = ___x__x___xxx__xxxx_____.WindowManager._____x_xxx__x_x___xx__x_(__xx_x_x__xxx_x_xx__xxx_, true, out _x___x_xx____x_x_xxx_x__);
            // This goes through the setter, which already pushes the organizer flags; the toolbar
            // does not exist yet.
            __xx___xx_x_xx_xxxxx_x_ = true;
            // When the organizer raises this event, the value resets to the constructor flag and
            // the editor is passed to a static handler.
            __xx__xxxxx_x__xx___xxx_.__xx_x__xxxxx___xx_x_xxx += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) =>
                {
                    __xx___xx_x_xx_xxxxx_x_ = _xx_xxxxx_xx_xx___xxx_xx;
                    __x_x____xx_x_x_____x.__x___x__xxx_____x____xx(this);
                    return;
                };

            if(_xx_xxxxx_xx_xx___xxx_xx)
                __xx__xxxxx_x__xx___xxx_._x_xxxx_x____xxx_x___xxx();

            // The organizer's options get the supplied value and are then told to apply it, in
            // that order.
            _x_x______xx_x_xxx__xxx._x_x___xx____xxxxx_xx__ = __x___x_x___xx_x_x__x;
            _x_x______xx_x_xxx__xxx._xxx__xxx____xxx__x_x_();

            ____xxxx___xx = new WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._xx_x___x__x_xxxxxx__xx(__x_x_x_xxxx_____x____x_, this);
            __xxxx__xxxxx_xx_x_____();

            __xx__xxxxx_x__xx___xxx_.__xxxx_xxx__x_xxx__x_ = ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.__xx___x___xx_xx_xxxx___;
            __xx__xxxxx_x__xx___xxx_._xxxx___x__xx_xx___x_x__ = 100;
            __xx__xxxxx_x__xx___xxx_._xxx_xxx__xx____xx__xxx_ = _x_x__x_xxx__xxxxxxxxx_x;
            // The toolbar is created only now, after the first property write, which is why the
            // setter checks it for null.
            ___x__x___x_x_xx___xxxx = new ____x____xxxx_xx___xx(this, _xx_xxxxx_xx_xx___xxx_xx);
            ___x__x___x_x_xx___xxxx._xx__xx_xxx_xx_xx_x___xx = true;

            // The first constructor argument is cast to the derived type here too, so a different
            // type fails at construction.
            ___x_x__xxx__x_xx__xx___ = new WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._xxxx_x__x__xx_______x_x((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)_x_xx_x___xx____x_xxx_, ___x__x___xxx__xxxx_____.Services._xx_xx_xxx__x_xx_x_x<Ixlerio.__xxxxxxxxx_x_x__x_xxx_x>(), WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_);
            __xx__xxxxx_x__xx___xxx_._xx_xxxx_xxx_xxxxxx__x_ = ___x_x__xxx__x_xx__xx___;

            // Spacing 0 packs the toolbar flush; it does not expand, while the editor widget is
            // packed to fill the remaining space.
            this.Spacing = 0;
            this.PackStart(___x__x___x_x_xx___xxxx, false);
            this.PackStart(_xx__xx__xx_xxxx__x_xxx, true);

            // Sets the wrapper view value to exactly 1 when the matching constructor flag is true;
            // otherwise it is left unchanged.
            if(_x___xx___xxxx___x__x_xx)
                _x___x_xx____x_x_xxx_x__.__xx__xxxx__xxxx_____x_x = 1f;

            // The toolbar is still built and packed when the flag is false; it is only hidden.
            if(!__x__xxxxxx______xx_xxx_)
                ___x__x___x_x_xx___xxxx.Visible = false;

            // Forwards the wrapper view's event with this editor as sender, so subscribers never
            // see the inner view.
            _x___x_xx____x_x_xxx_x__._xx__xxx_x_x___x_x____ += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) =>
            {
                _x_xxxx__x_xxxx____x_xx?.Invoke(this, _xx__xx_x___x___xx__x__);
            };

            _x_x______xx_x_xxx__xxx._xxx_________x___x_x_x_ += _______xxx__xx_____xxx_x;

            // Copies three fields from the inner event arguments into this editor's own argument
            // type before raising it.
            _x___x_xx____x_x_xxx_x__.____x_xxxx_x__x__xx__xxx += (__xx_xxx_xxxxx____x_xxx_, _xx__xx_x___x___xx__x__) =>
            {
                ___x__xxxxxx____xx_xxxxx?.Invoke(this, new _x_______xx_xxx_____xxx_(_xx__xx_x___x___xx__x__._xx__x____xx__x____x_xxx, _xx__xx_x___x___xx__x__._xxxxxxxx_x_x_x__xxxx_x, _xx__xx_x___x___xx__x__.___x____xxxxxxx_x_x));
            };

            _x___x_xx____x_x_xxx_x__._xx_____x_x___xx_xxxx__x += _xx_x_xx__xx__xxxx__xxx;
            __xx__xxxxx_x__xx___xxx_._xx______xx_x_xx_x_xx_ += _xxxxx_xxx_____xx_xx_x__;
            __xx__xxxxx_x__xx___xxx_._____x_x_xx__xx__xxxxx_ = _x_x___x__xxxxxxxx_xx__;
            _x___x_xx____x_x_xxx_x__.___x_______x_xx_x__x_x = _x___xxxx__xxx__x_xx_;

            // These subscriptions and callback assignments tie wrapper view and organizer events
            // to this class's handlers. The ones assigned with = replace any earlier callback
            // rather than adding to it.
            _x_xx_x_x_xxx_xx_x___._x__xxxx__xx__xx_xx_xxx_ += __xxxx_xx__x___xxx_xx_;
            _x___x_xx____x_x_xxx_x__._x__xxx_x_x___x_x__xx_ += ____xx__x___xxx_xxxxx__x;
            _x___x_xx____x_x_xxx_x__.___xx__x__xx__xxxx___x__ += _xx_xxx______x_x__xx_x__;
            _x___x_xx____x_x_xxx_x__._xx_x___xxxxxx_x__x____ += _x__x_xxx_x_________xx_x;
            __xx__xxxxx_x__xx___xxx_._xx__x_x___xxxx____x_x_x += _______x___xx____x__xxx;
            __xx__xxxxx_x__xx___xxx_._xx_xxxxxxxx_x__xx__x__ += _xxx_x_xxx___xxx__x_x___;
            __xx__xxxxx_x__xx___xxx_.__xxxxxx_xxx_xxx__x__xx += _xxx_x___xxxx_x___xx_xxx;
            __xx__xxxxx_x__xx___xxx_.__xxxx_____x__x_xxxx___x = __x_xxxxx_xx_______xxxxx;
            __xx__xxxxx_x__xx___xxx_._xxxxxxxx_xx___x_x___xx = _xx_xxxxxxxxxxxxx_____x_;
            __xx__xxxxx_x__xx___xxx_.__x___xxxx_____x_x___xx_ = __xx_xx_x_x_x____x______;
            __xx__xxxxx_x__xx___xxx_.______x_x_x_x_____x_x__ = _xxxx_____xx_x___xxx_xxx;
            __xx__xxxxx_x__xx___xxx_.____xxxx_xx_x__xx__xxxxx = _x____xx__xx_xx_x_x_xx;
            __xx__xxxxx_x__xx___xxx_._xxx__x_x_xx_x_x_xxx___ = ____xxxx___xx._x_x_x_____xx_xx_x_xxxx;
            __xx__xxxxx_x__xx___xxx_.__x_x_xxx_xxxxxxxx_x__x += _x__x_xxx_x_________xx_x;
            __xx__xxxxx_x__xx___xxx_.__x_xxxx_xxx__x___x__x = _xx__xx_x_xx____x_x__x_x;

            __xxx__x___xxxx_x__();

            // Whatever the earlier steps left in this flag, the editor ends construction with it
            // false.
            __xx__xxxxx_x__xx___xxx_.___x_xxxxx_xx________x_ = false;

            _x_x__x_xx_xxxx__x_____x();

            // Starts the shared background loop last, once this instance is fully wired up; later
            // instances skip it because of the static guard.
            _x___x_____x_x____xxxxxx();
        }

        private string _x_x__x_xxx__xxxxxxxxx_x(string ___xx__xx___xx_x___x__)
        {
            // Repeats until no match qualifies. Each pass rescans the updated text and handles
            // only the first match whose third group starts with the shared prefix.
            for(; ; )
            {
                var matches = Ixlerio._x__x__x_x_xx_x_xxxx___.__x____x__x____x_x____xx._x__x__xx___xxxxx_x_xx_x(___xx__xx___xx_x___x__);

                if(matches.Count == 0)
                    break;

                bool isFound = false;

                for (int n = 0; n < matches.Count; n++)
                {
                    if (matches[n]._x_x_xx_x_xx_xxxxxxxx__[2].___xx__xx__xx_xxxxxx__x_.StartsWith(WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx._xxx_____xx_x____xxx____))
                    {
                        // string.Replace swaps every occurrence of the matched text, not only this
                        // match, for the value of the second group.
                        ___xx__xx___xx_x___x__ = ___xx__xx___xx_x___x__.Replace(matches[n].___x__xx_xxx__x__xxx, matches[n]._x_x_xx_x_xx_xxxxxxxx__[1].___xx__xx__xx_xxxxxx__x_);
                        isFound = true;
                        break;
                    }
                }

                if(isFound)
                    continue;

                break;
            }

            // After the loop, every occurrence of the organizer constant is removed and the result
            // goes through a final static transform.
            ___xx__xx___xx_x___x__ = ___xx__xx___xx_x___x__.Replace(Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___._____xxx___x_xxx__x_x_x, "");
            ___xx__xx___xx_x___x__ = Ixlerio._x__x__x_x_xx_x_xxxx___._x_x_xx__xx___xx______xx.____x_x___x_xx___xxx(___xx__xx___xx_x___x__);

            return ___xx__xx___xx_x___x__;
        }

        private string[] _x____xx__xx_xx_x_x_xx(byte[] __x_x_____xxxxxx____xx_x)
        {
            // When the flag is on, the bytes are first unwrapped from their length-prefixed
            // envelope; a bad envelope throws InvalidDataException, which is not caught here.
            if (WelreLio.__xx__x__x_x__xxxxxx_x_x.__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
                __x_x_____xxxxxx____xx_x = ReadSerializedByteArray(__x_x_____xxxxxx____xx_x);

            var previews = WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_.__xx_x_x_x_xx___xx_x_x._x_x_x_____x_x__x_x__x_x._x__xx_x__xx____x_xx_x_(__x_x_____xxxxxx____xx_x);
            string[] _______xxx_x_x__ = null;

            // Returns null, not an empty array, when parsing yields no previews object, so callers
            // must check for null.
            if (previews != null)
                _______xxx_x_x__ = previews.____xx__xxxxx_xx__x____x.Select(____xxx___xx_xx___xxx___x => ____xxx___xx_xx___xxx___x._xxxx_xxxxx__x__xx_xx_x_).ToArray();

            return _______xxx_x_x__;
        }

        /// <summary>
        /// Expects a marker byte 0, skips 16 bytes, expects 15, skips one Int32, then reads a
        /// little-endian Int32 length and expects byte 2. It throws InvalidDataException on any
        /// wrong marker or a negative length. For example, a length of 5 returns the next five
        /// bytes, or fewer if the stream ends first, since ReadBytes does not throw on a short
        /// read.
        /// </summary>
        private static byte[] ReadSerializedByteArray(byte[] data)
        {
            using var reader = new BinaryReader(new MemoryStream(data));

            if (reader.ReadByte() != 0)
                throw new InvalidDataException();

            // These 16 bytes are skipped without being checked.
            reader.ReadBytes(16);

            if (reader.ReadByte() != 15)
                throw new InvalidDataException();

            // This Int32 is read and discarded so the reader is positioned at the length field.
            reader.ReadInt32();
            int length = reader.ReadInt32();

            if (reader.ReadByte() != 2 || length < 0)
                throw new InvalidDataException();

            return reader.ReadBytes(length);
        }
    }
}
