/*
 * Provides a notes editor widget: a vertical box that stacks a toolbar above a content widget,
 * built from a theme by a factory that also hands back the wrapper view. The constructor wires the
 * view's and its organizer's events to handlers and re-raised events, and gives the organizer
 * delegates for text cleanup, pasted-data parsing, drag feedback and link previews. Most flag
 * properties read shared static state on each access instead of storing it. The edit-mode setter
 * turns one stored flag into several organizer flags. A static, once-only background loop repeats
 * one call every ten seconds and logs any failure without stopping.
 */
namespace WelreLio.___xxxxx___x____x_______
{
    public partial class ____x_xx__xx____x__xxxx_: Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        
        
        /// <summary>
        /// Milliseconds passed to Thread.Sleep after each pass of the background loop, so passes
        /// run about ten seconds apart.
        /// </summary>
        private const int __xx__xx_xx_xxxx__x_xx = 10000;
        
        
        private const int _x_x___xx_x_x__x_x_xx___ = 100;
        
        
        /// <summary>
        /// Set only through the out argument of the factory call in the constructor; the source of
        /// most subscribed events and, through __xx_xx____x___xxx_xx, of the organizer.
        /// </summary>
        private readonly Ixlerio.IIxlerioWrapperView ____xxx__xx_____x_x___xx;
        
        /// <summary>
        /// Model given to the constructor; the casts in _xx_x_xx_xx_x_xxx_xxx and the constructor
        /// require it to also be a _xx_x___xx_xx____xx_xxx_.
        /// </summary>
        public readonly WelreLio.__xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ ____x___x_x__xx___xx_x__;
        
        /// <summary>
        /// Built in the constructor from the model and this editor; it must exist before the
        /// link-preview delegate that points at one of its methods is assigned.
        /// </summary>
        public readonly WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._xxxx__x_x__x__x_x___x _xx_x_x_x____xxxx_xx_x_;
        
        /// <summary>
        /// Backing value for _______x__x_xx__x___x_x_; while null, that getter falls back to the
        /// organizer's value.
        /// </summary>
        private Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_ _xx__xxx__x_xxx_x__xx;
        
        private ____x_x_______x_xxxx _xxxx_xx_x_xxx_xx__x____;
        
        private ____x_x_x_x_x_xx_x__xxx __xx_xx__x__x__xxxxx_;
        
        /// <summary>
        /// Built from the model in the constructor and handed to the organizer as its
        /// ___x_xxxx_xxx_xx_xxx__x.
        /// </summary>
        private WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x_xx__x__x_x_x_x__xxx_x _xx_x______x__x___xxx___;
        
        private Ixlerio._xxxx______x_xxxx_x_xxx._x_x_x_x___x__x_xx__xxx_ _x__xxx__xxxx___xx_xxxx;

        /// <summary>
        /// Backing flag for the edit-mode property __x__xxxxxxx_xx_x_x___xx; write it through the
        /// property so the organizer flags stay in step.
        /// </summary>
        private bool ___xx_x__xx__xx___xxx___;
        
        
        /// <summary>
        /// Toolbar, packed above the content widget without expanding; hidden when the constructor
        /// gets showToolbar false.
        /// </summary>
        public readonly __xxxx______x_xxx_xx_ _x_x__x_xxx_xxx_x_xxx___;
        
        
        private _xx______x_xx__xxx__x_xx __x_xxxx___xx_x_x_xx_xx;
        
        
        /// <summary>
        /// Obtained once in the constructor by a generic lookup on the type argument.
        /// </summary>
        private readonly WelreLio._x_xx__xx_____xxx___x__x._x_x_x_xx____xx_xx_x.__xxxx_x_____x______xx _xx___x__x_xxxxxxx___xxx;
        
            private Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_ _x_x_x___xx_x_xxx_xx__x_;
        
        
        private ____x_xx__xx____x__xxxx_._x_xx__xxx__xxxxx__xx _x_________xxx___x____;
        
        
        private const int _xxx_x_xxxxx__x____xxxxx = 100;
        
        
        private System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx__xxxx___x_xxx_xxx_x_> _xx___xxx___x_x_xxx_xxxx = new System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx__xxxx___x_xxx_xxx_x_>
                ();
        
        private System.Guid _x_xx_xxxx_xxx_xxxxx__x;
        
        private bool _xx__x__x_xx_____xx_xx_;
        
        private WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x ___x___xx__xxxx_x_x_x;
        
        
        private bool ___xxx_xx____x____xx;
        
        
        private System.DateTime __x_xxxxx__xxxxx__xxx__x;
        
            /// <summary>
            /// Content widget returned by the factory, packed below the toolbar so that it takes
            /// the spare height.
            /// </summary>
            public Xwt.Widget _x_x_xx___xxx__xx_ {
            get;
            private set;
        }
        
            /// <summary>
            /// Raised whenever the view raises __x_xxx_xxxx_x___x__xxx_, with this editor as sender
            /// and new arguments copied from three fields of the view's arguments.
            /// </summary>
            public event System.EventHandler<_x___x_xx_xxx_xx_xx__x> __xxxxx_x___x__xx___x;
        public Ixlerio._xx_xxxxxxxx__xxxx___xx.__x__x_xxxx____xxx____ _xxx____x___x____xxx_xxx
        {
            get;
            set;
        }
        
        public Ixlerio._xx_xxxxxxxx__xxxx___xx.__x__x_xxxx____xxx____ _xxx_x___x___x___x_xxxx
        {
            get;
            set;
        }
        
        public event System.EventHandler<Ixlerio._xx_xxxxxxxx__xxxx___xx.__xxxx_x__xxx_xxxx_xx___> _x___x__x_xxxx________;
        
        public event System.EventHandler<Xwt.KeyEventArgs> KeyPressed;
        
        /// <summary>
        /// Like the other getters in this run, reads a field of
        /// _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx on every access, so the result follows
        /// later changes there; nothing is cached in the editor.
        /// </summary>
        public bool _xx_xxxxx___xxx_xxxx_xx
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x_xx_x__x_xx_xx___x_x_;
            }
        }
        
        public bool _x_xx___xx___xx__x_xxx_x
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._____x___xxx_x_xx__x_;
            }
        }
        
        public bool __xx___x___x_x________x_
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x_x_x_xxx_x__xx_x_x___x;
            }
        }
        
        public bool _xx___x_x_x_xx__xx_xxx__
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._____x_xx____x__xxxxxxx;
            }
        }
        
        public bool _xxxx_xx__xx_x_x__xx___
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._____x_x_x_x__xx__x_;
            }
        }
        
        public bool __x___x_x____x_xxxx_xx__
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x___x____x_x__x____xxx_;
            }
        }
        
        public bool _x___x__xx_xx_xxxxx____x
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx__x_xx_x____x_xx_xx_;
            }
        }
        
        public bool _x____xxx__x_x_x_xx__x__
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___x____xxx_____xx_xx_x_;
            }
        }
        
        public bool ____xx__xx_______xxx____
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x____x_xx_______xxx____;
            }
        }
        
        public bool _____xxx_______xx__xx_x_
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxx_x_x_____x__x_xx___;
            }
        }
        
        public WelreLio.__xxx_x__xxx_x____x_x___.__xx_xx__xxxx_x__xxxx__ ____xx_____xxx_xxx_xx_x_
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x_x_xxxxxxxx_x_xx_xx;
            }
        }
        
        public int ________x_xx_xxxxx____x_
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x_xx__xx_____xxx___xx_x;
            }
        }
        
        public bool ___xx___x_xxx__x_x____x
        {
            get
            {
                return _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx_x_xx_x_xx____x___;
            }
        }
        
        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_xxx_x__x__x_xx_x_xxxx _xx_x_xx_xx_x_xxx_xxx
        {
            get
            {
                // The cast throws InvalidCastException if the model passed to the constructor is
                // not a _xx_x___xx_xx____xx_xxx_.
                return ((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)(____x___x_x__xx___xx_x__)).__xx___xx____x__xxx_x_.______x_x_x_x_x_x____xx_;
            }
        }

        public string _x_xx__x_xx_x_x__x_xx_
        {
            get;
            set;
        }

        public string _xx__xx_xx__xxx___xx__xx
        {
            get;
            set;
        }

        public string __x_xxx__xxxxx_x___x_
        {
            get;
            set;
        }

        public Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_ _______x__x_xx__x___x_x_
        {
            get
            {
                // Reads as "if the backing field is null": the organizer's value is returned until
                // a value is stored here.
                if (!(_xx__xxx__x_xxx_x__xx != (Ixlerio._xx_xxxxxxxx__xxxx___xx.__x_____xx____x_x____x_)null)) {
                    return __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_xxxxx_x____xx__x__x_x;
                }
                return _xx__xxx__x_xxx_x__xx;
            }
        }
        
        public string _xx_x_____x__xxx_x__xx_x(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_ item)
        {
            // The model turns the item into a value first, and __xx_x___xx_x_xxxxxx_xx_ then
            // produces the returned string from it.
            return __xx_x___xx_x_xxxxxx_xx_.___x___x_x____x__x_x__x_(____x___x_x__xx___xx_x__.___xxxxxx_xx__x_xxx___xx(item));
        }

        /// <summary>
        /// Decodes a string by XOR with a mask that depends only on the key's first four characters
        /// and the position, so a second pass with the same key restores the input; the key needs
        /// at least four characters, or key[3] throws.
        /// </summary>
        private static string _xxx_x__xx_xx__xxxxx_x_(string encoded, string key)
        {
            // The sum of the four character codes is cast to char, so it wraps modulo 65536 before
            // it is used as the seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                // The mask for position i is (seed + 7 * i) % 255, so it always lies between 0 and
                // 254 and only the low byte of each character can change.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        public bool _xx____x__x_x_x_xxxx_xx_
        {
            get
            {
                return WelreLio.Common.PlatformInfo.IsGtk;
            }
        }
        
        public string _xx______xx__x__x_xx_x_
        {
            get
            {
                string releaseChannel;
                // The value comes from the organizer's lookup; the getter returns it only when the
                // lookup succeeds and its prefix matches.
                if (__x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x.__xxx_xx_____xxxxxxxxx__(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x, out releaseChannel)) {
                    // The channel is accepted when it starts with the shared prefix followed by
                    // enum value 2 or 3 as text; Enum.ToString gives the member name, or the
                    // digits when no member has that value.
                    if (releaseChannel.StartsWith(WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx._x__xx_xx_x__x_xx__ + ((WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x)2).ToString()) || releaseChannel.StartsWith(WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx._x__xx_xx_x__x_xx__ + ((WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x____x_x_x_x_x_x___x)3).ToString())) {
                        return releaseChannel;
                    }
                }
                // Any other channel, or a failed lookup, gives an empty string, never null.
                return "";
            }
        }
        
        internal void __x__x__xx___x__x__xxxx() {
            // The call is skipped unless the flag is set, so calling this method when the flag is
            // clear has no effect.
            if (__x_xx_xxx_xxx_x___xxx_x) {
                _xx_x_x_x____xxxx_xx_x_._xxxxxx___xx___xx___xx_x(_xxxxxx__xx_xx__x_____, _xxxxxxx_____x_xxxx____x);
            }
        }

        private static void __xx_x_x__xxx____xxxx_()
        {
            // The static flag is checked and then set without a lock, so a call made after the
            // first returns here and the loop is started once per process.
            if (_xx_____x__x_x___x_) {
                return;
            }
            _xx_____x__x_x___x_ = true;
            System.Threading.Tasks.Task.Run(new System.Func<System.Threading.Tasks.Task>(()=>
                    {
                        // The loop has no exit; each pass calls the method, logs any exception,
                        // then sleeps, so one failure does not stop later passes.
                        for (; ; ) {
                            try {
                                __xxxx_xxxx___x__xxx_xx_._xxx_______xxx__x___();
                            }
                            catch (System.Exception exception) {
                                // The log text is a decoded prefix joined to the exception's full
                                // ToString text, passed with no format arguments and the number
                                // 130.
                                ____x_xx__xx____x__xxxx_.__xxx_x__x_x_xxxxx_x_x.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(string.Concat(_xxx_x__xx_xx__xxxxx_x_("kM_&:%10\u0008M\u0017\u001A÷îøã¾ÒÄÚÖ¤è¿¤²\u0087\u008E\u0081\u008Ahfh6|Q_]\u00143&80|\r\u0005\u0005\u001D\u000C¼\u00AD", "E\u0007-´ÒÜ"), $"{exception}"), System.Array.Empty<object>()), 130);
                            }
                            System.Threading.Thread.Sleep(____x_xx__xx____x__xxxx_.__xx__xx_xx_xxxx__x_xx);
                        }
                    }
            ));
        }

        public static bool ______x__x____x_x__x_xxx {
            get
            {
                // Reads the shared instance once, so both checks below test the same object.
                ___xxx___xxx_xxx_ instance = __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x;
                if (instance != null && instance.___xxxxx____x__x_xx_xx) {
                    return true;
                }
                return false;
            }
        }
        
        public event System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx._x_xxx_x_xxx___xxxxxx__> ___x__x_xxx__x_x_xxx___x;
        
        /// <summary>
        /// Not stored; it comes from the wrapper view on each access.
        /// </summary>
        public Ixlerio.IIxlerioOrganizer __x____x____xx__x_xxx__ {
            get
            {
                return ____xxx__xx_____x_x___xx.__xx_xx____x___xxx_xx;
            }
        }
        
            public Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_ _x________xx_x_xxx____x {
            get
            {
                return __x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x;
            }
        }
        
        public Ixlerio.IIxlerioWrapperView __x_x_xx_xx_x_x__x__x {
            get
            {
                return ____xxx__xx_____x_x___xx;
            }
        }
        
        public bool __x__xxxxxxx_xx_x_x___xx {
            get
            {
                return ___xx_x__xx__xx___xxx___;
            }
            set
            {
                // The new value is stored first; each organizer flag set below is derived from it.
                ___xx_x__xx__xx___xxx___ = value;
                if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xx____xxxx__x_xxx___) {
                    // When the static flag _xx____xxxx__x_xxx___ is set, this organizer flag stays
                    // true whatever the mode; otherwise it follows the mode only when
                    // __xx___xxxxxx_x_xx_xx_x_ is set. Example: mode true, first flag false,
                    // second true gives true.
                    __x____x____xx__x_xxx__._______x____xxx______ = true;
                }
                else {
                    __x____x____xx__x_xxx__._______x____xxx______ = (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__xx___xxxxxx_x_xx_xx_x_ ? ___xx_x__xx__xx___xxx___ : false);
                }
                // True only outside edit mode and only when the static __x__x___xxx_x__xx__x_x is
                // set; entering edit mode always clears it.
                __x____x____xx__x_xxx__.__xx__x___x____x__xx____ = (!___xx_x__xx__xx___xxx___ && _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x___xxx_x__xx__x_x);
                // Always the opposite of the edit-mode value.
                __x____x____xx__x_xxx__.__x___x__x_xxxx__x_x__xx = !___xx_x__xx__xx___xxx___;
               
                // The toolbar is null while the constructor first sets this property, because it
                // is created later, so the null check keeps that call from throwing.
                if (___xx_x__xx__xx___xxx___ && _x_x__x_xxx_xxx_x_xxx___ != null)
                {
                    _x_x__x_xxx_xxx_x_xxx___.__x_xxxx___x___x__x____x = false;
                }
            }
        }

        public static void __x_xx_x_____x__x_xx___(float factor) {
            // Acts on the editor found through the shared instance; when there is none, the factor
            // is dropped and nothing changes.
            ____x_xx__xx____x__xxxx_ editor = _xx_xx_x___x_xxx__x____x;
            if (editor != null) {
                // Multiplies in place, so calls add up: factors 2 and then 0.5 leave the value
                // where it started.
                editor._x_xxxxx_xxxxxxx___x_xxx *= factor;
            }
        }

        protected static bool _xxx_x_x______xxxx__x_ {
            get
            {
                // Each link in the chain is checked for null before the final flag is read, so the
                // getter never throws on a missing link.
                return __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x != null && __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._xxx___xx_______xxx_x_xx != null && __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._xxx___xx_______xxx_x_xx.___xx__xxx_x_x_xx_x___;
            }
        }
        
        protected static ____x_xx__xx____x__xxxx_ _xx_xx_x___x_xxx__x____x {
            get
            {
                // Returns null unless the chain is complete and its flag is set, so callers must
                // handle null.
                if (!_xxx_x_x______xxxx__x_) {
                    return null;
                }
                return __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x._x_x_x_xxxx____xxxxx_x_x;
            }
        }

        public ____x_xx__xx____x__xxxx_(WelreLio.__xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ model, _xx______x_xx__xxx__x_xx owner, Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_ settings, Ixlerio._______x_x_xx_xxx_x__x__ theme, bool initialEditMode, bool applyFixedScale, bool showToolbar) {
            // Created first, before any call that might read it.
            _x__xxx__xxxx___xx_xxxx = new Ixlerio._xxxx______x_xxxx_x_xxx._x_x_x_x___x__x_xx__xxx_();
            ____x___x_x__xx___xx_x__ = model;
            __x_xxxx___xx_x_x_xx_xx = owner;
            _xx___x__x_xxxxxxx___xxx = _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<WelreLio._x_xx__xx_____xxx___x__x._x_x_x_xx____xx_xx_x.__xxxx_x_____x______xx>();
            // The factory returns the content widget and fills in the wrapper view; the view and
            // its organizer are used by every later step, so this call must come before them.
            _x_x_xx___xxx__xx_ = _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._x_xxx___xx_xx___x__x_x_(theme, true, out ____xxx__xx_____x_x___xx);
            // Edit mode is forced on here; the caller's initialEditMode is applied only when the
            // organizer raises _x_xxxxxx__x___x_x_x_x, in the handler below.
            __x__xxxxxxx_xx_x_x___xx = true;
            __x____x____xx__x_xxx__._x_xxxxxx__x___x_x_x_x += new System.EventHandler((sender, e) =>
                    {
                        __x__xxxxxxx_xx_x_x___xx = initialEditMode;
                        // Passes this editor on after the mode is applied, so the receiver sees
                        // the mode the caller asked for.
                        ___x_xx_xxx_x_x____x_x_x.__x____xxx_x___x___xxx__(this);
                        return;
                    }
            );
            if (initialEditMode) {
                // Done only when the editor starts in edit mode.
                __x____x____xx__x_xxx__._______xx___xxx_x_xxxx();
            }
            // The settings are stored before the method below runs, so that method can read them.
            _x________xx_x_xxx____x._x_xx__x_x__x_x_x______x = settings;
            _x________xx_x_xxx____x._xx___xx_x__xxx_xx_xxx();
            // Built after the view exists and passed this editor as its IIxlerioNotesEditor.
            _xx_x_x_x____xxxx_xx_x_ = new WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._xxxx__x_x__x__x_x___x(____x___x_x__xx___xx_x__, (Ixlerio.Notes.IIxlerioNotesEditor)this);
            ___xxx_x_xx_xx_x______();
            __x____x____xx__x_xxx__._x_xx__xxxxxxx_x____xx_ = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._xxxxxxxxx_xxx_xxx______;
            __x____x____xx__x_xxx__._x_x_x_x__x_____x______ = 100;
            __x____x____xx__x_xxx__.__xxx__x_x__xx____xxx__x = new System.Func<string, string>(__xx_xxxx__xxx_x_xx_____);
            // The toolbar is built only here, after the edit-mode setter first ran, which is why
            // that setter checks it for null.
            _x_x__x_xxx_xxx_x_xxx___ = new __xxxx______x_xxx_xx_(this, initialEditMode);
            _x_x__x_xxx_xxx_x_xxx___._x_x_xx_x__xxx_xxxxx___ = true;
            _xx_x______x__x___xxx___ = new WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x_xx__x__x_x_x_x__xxx_x((WelreLio.__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)model, _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<Ixlerio._x__x____x__x___xx_xx__x>(), WelreLio.Common.PlatformInfo.IsGtk);
            __x____x____xx__x_xxx__.___x_xxxx_xxx_xx_xxx__x = (Ixlerio._x_x___x__xxxx__x_xx___)_xx_x______x__x___xxx___;
            // Zero spacing keeps the toolbar and the content widget flush.
            this.Spacing = 0.0;
            ((Xwt.VBox)this).PackStart((Xwt.Widget)_x_x__x_xxx_xxx_x_xxx___, false);
            ((Xwt.VBox)this).PackStart(_x_x_xx___xxx__xx_, true);
           
            // applyFixedScale pins the view's scale to 1.
            if (applyFixedScale) {
                ____xxx__xx_____x_x___xx._xxxx__x_xxx_xxx_xx_xxxx = 1f;
            }
           
            if (!showToolbar) {
                ((Xwt.Widget)_x_x__x_xxx_xxx_x_xxx___).Visible = false;
            }
            // Re-raises the view's event with this editor as sender; with no subscribers the
            // null-conditional call does nothing.
            ____xxx__xx_____x_x___xx._x__x___x_x_xxx__x_x__x_ += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx._x_xxx_x_xxx___xxxxxx__>((object sender, Ixlerio._xxxx______x_xxxx_x_xxx._x_xxx_x_xxx___xxxxxx__ e) =>
                    {
                        ___x__x_xxx__x_x_xxx___x?.Invoke((object)this, e);
                        return;
                    }
            );
            _x________xx_x_xxx____x._x_xxx__x_x__x___xx_x__x += new System.EventHandler<Ixlerio._xx_xxxxxxxx__xxxx___xx.__xxxx_x__xxx_xxxx_xx___> (__x__xxxxx_______x_xx);
            ____xxx__xx_____x_x___xx.__x_xxx_xxxx_x___x__xxx_ += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx.__xxx__xx__xxxx_x____xxx>((object sender, Ixlerio._xxxx______x_xxxx_x_xxx.__xxx__xx__xxxx_x____xxx e) =>
                    {
                        __xxxxx_x___x__xx___x?.Invoke((object)this, new _x___x_xx_xxx_xx_xx__x(e._xx_xx_xx_x_xxxxxx_x_x__, e.___xxx__x_xxx_xxx_xxxxxx, e.___x____x_x_xx_x__xxx__));
                        return;
                    }
            );
            ____xxx__xx_____x_x___xx._xxx_xxx____x______x_x_ += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx._xxxxx_x___xx__x_x_x_x>(___x_xx__x_xxxxxx__x_x);
            __x____x____xx__x_xxx__._xx__xxx_x_____x__xxx__ += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx._xx_x__x__xxx_xxx______>(____x__x___xxxx___xxx__x);
            // Each of these handlers and delegates must be attached before the view is used,
            // because the organizer calls them back.
            __x____x____xx__x_xxx__._xx__________xx_x__x___ = new System.Func<string, string>(__xx_x___x_xxxx__x___xx);
            ____xxx__xx_____x_x___xx._xx__x_x_x____x_xxx_x_xx = new Ixlerio._xxxx______x_xxxx_x_xxx.ClickHandler(_x___xx_x_x_x_xx_x_);
            __x_x_xx_xx_x_x__x__x.__xxx_xxxxxx_xxx_x__x_xx += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx.___xx_xx___xxxxx___x_x__>(_xx____xx_xxxxxxxxx__x_x);
            ____xxx__xx_____x_x___xx._x_____xx_x__xx_xx__x_x += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx._xxxxx_xxx__x__x__xx____>(__x_xx__x_x___x_xxx__);
            ____xxx__xx_____x_x___xx.___x__xx_xx____xx_____ += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx._x_________x__x__xxx_xx_>(___xx_x_xx__xxx___xx_xxx);
            ____xxx__xx_____x_x___xx.__xx________xx_xx__ += new System.EventHandler(___x_xxxxx_x___x___xx__x);
            __x____x____xx__x_xxx__._xx__xxx____xx_xx_x__x__ += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx.____x_x___x___x__xxx_x_x>(______x__xxx__x__x__xxx);
            __x____x____xx__x_xxx__.___x_x__xxxx_x_xx__x_xxx += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx.___xxx__x___xx_xxxx_xxx_>(__xxxx_xx_xx_____x_xxxx_);
            __x____x____xx__x_xxx__.__x__x___x_x_xx_____xx_x += new System.EventHandler<Ixlerio._xxxx______x_xxxx_x_xxx.__xxx__x_x__xx__x_xxxxx>(_xxx_x_xx_x__xx____x__x);
            __x____x____xx__x_xxx__._xx___xxx_xxxxx__x__x_x_ = new System.Action<float, float, Ixlerio._xxxx______x_xxxx_x_xxx.__x_xx_x_____xxx___xxx_x>(_x_x_xxxx_x_x___x_xx_xx_);
            __x____x____xx__x_xxx__._____xxx_x_x____xx__x__ = new System.Action<float, float, Ixlerio._xxxx______x_xxxx_x_xxx.__x_xx_x_____xxx___xxx_x>(_x________xxxxxx______x_);
            __x____x____xx__x_xxx__.___x_xx_xxx______xx__x = new System.Func<object, bool>(_xxxx_x_____x_____x___);
            __x____x____xx__x_xxx__.___xx_xx_xx__x_xxxx___xx = new Ixlerio._xxxx______x_xxxx_x_xxx.DragFeedbackHandler(_x_x__xxx_______xxxxxx__);
            // Lets the organizer turn raw pasted or dropped bytes into strings through
            // _x__x____xxxx__xxxx___x, which may return null.
            __x____x____xx__x_xxx__.__xx__x_xx_x_xx_____x_x_ = new System.Func<byte[], string[]>(_x__x____xxxx__xxxx___x);
            __x____x____xx__x_xxx__.__xx_xx_xx__x___xx_xx_ = new Ixlerio._xxxx______x_xxxx_x_xxx.GetLinkPreviewHandler(_xx_x_x_x____xxxx_xx_x_._____x__xx__x___x_xxxx_);
            __x____x____xx__x_xxx__._x_x_x_x_x__x_xx__x__xx_ += new System.EventHandler(___x_xxxxx_x___x___xx__x);
            __x____x____xx__x_xxx__.__xx___xx_x__xxx_x__x = new System.Action<long>(_xxx____xx____________xx);
            _x___xx_x___xx___xxx_x__();
            // Cleared once wiring is done, whatever the edit-mode setter computed earlier.
            __x____x____xx__x_xxx__.__xx__x___x____x__xx____ = false;
            _____xxx___xx_x_______();
            // Static and guarded, so only the first editor built starts the background loop.
            __xx_x_x__xxx____xxxx_();
        }

        private string __xx_xxxx__xxx_x_xx_____(string text)
        {
            // Rewrites text until no match qualifies: for the first match whose group 2 value
            // starts with the shared prefix, every copy of that match's whole text is replaced by
            // its group 1 value.
            System.Collections.Generic.List<Ixlerio._xx_xxxxxxxx__xxxx___xx._x__xxxx_x__xx_xxxx_xx._x___xx_x___xx_x___> matches;
            bool replaced;
            do {
                // Matches are searched again after each replacement, because the replacement
                // changes the text and the old matches may no longer apply.
                matches = Ixlerio._xx_xxxxxxxx__xxxx___xx._xx_xxx_x__xxx___x_x_x_x.__xxxx_x_xx__x__xxxxx(text);
                replaced = false;
                if (matches.Count == 0) {
                    break;
                }
                for (int index = 0; index < matches.Count; index++) {
                    if (matches[index]._x_xx_xx____x____x_x_x__[2]._xx__xxxxxxx_x_x_xxx_x__.StartsWith(WelreLio.__xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx.__x__x___xx______x_xxx._x__xx_xx_x__x_xx__)) {
                        text = text.Replace(matches[index].__xx___x_xxx_x___x___, matches[index]._x_xx_xx____x____x_x_x__[1]._xx__xxxxxxx_x_x_xxx_x__);
                        replaced = true;
                        // Only one replacement happens per pass; the do-while then starts a new
                        // search.
                        break;
                    }
                }
            }
            while (replaced) ;
            // After the loop, every copy of the marker string is removed, and the last call
            // transforms the text once more.
            text = text.Replace(Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_._x______x__x_xxxx_xxxx_, "");
            text = Ixlerio._xx_xxxxxxxx__xxxx___xx.__x___x__x_x_x_______xx_.__xx__xxx__xx_x___xx__x(text);
            return text;
        }

        private string[] _x__x____xxxx__xxxx___x(byte[] data)
        {
            WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x____x__xx_xx_x_xx_x package;
            string[] result;
            // On platforms that report SupportsAccessibleText the bytes arrive wrapped, so they
            // are unwrapped first; if they cannot be unwrapped, the method returns null without
            // parsing.
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText) {
                data = ReadSerializedByteArray(data);
                if (data == null) {
                    return null;
                }
            }
            package = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x____x__xx_xx_x_xx_x._x_xxx___x_xx__x_x__x(data);
            result = null;
            // A null package gives null; otherwise the result has one string per entry, in entry
            // order.
            if (package != null) {
                result = System.Linq.Enumerable.ToArray<string>(System.Linq.Enumerable.Select<WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x, string>(package.____x_x_x_xxxx____xxxxx_, (WelreLio._x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x entry) =>
                        {
                            return entry._xx__xxxx_xx___xxx_____;
                        }
                    )
                );
            }
            return result;
        }

        /// <summary>
        /// Pulls a byte array out of a fixed layout: a 17-byte header starting with 0, then a
        /// 10-byte record whose first byte is 15 and whose last byte is 2, then the payload. Any
        /// mismatch gives null.
        /// </summary>
        private static byte[] ReadSerializedByteArray(byte[] data)
        {
            const int headerLength = 17;
            const int arrayRecordLength = 10;
            // Requires at least 27 bytes, which is enough for the header and the record, before
            // any index is read.
            if (data == null || data.Length < headerLength + arrayRecordLength || data[0] != 0) {
                return null;
            }
            int offset = headerLength;
            if (data[offset] != 15 || data[offset + 9] != 2) {
                return null;
            }
            // The payload length is the 32-bit integer in bytes 22 to 25, read in the machine's
            // byte order by BitConverter.
            int length = System.BitConverter.ToInt32(data, offset + 5);
            // Rejects negative lengths and any length longer than the bytes left after byte 26.
            // Example: 40 bytes allow a length of at most 13.
            if (length < 0 || length > data.Length - offset - arrayRecordLength) {
                return null;
            }
            byte[] bytes = new byte[length];
            // The payload starts at offset 27; with a length of 13 it is bytes 27 to 39.
            System.Buffer.BlockCopy(data, offset + arrayRecordLength, bytes, 0, length);
            return bytes;
        }
    }
}
