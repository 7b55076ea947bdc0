/*
 * Implements a notes editor widget as a vertical box that stacks a component built from this
 * editor above a widget obtained, together with its wrapper view, from a factory call. The
 * constructor wires the organizer and the view to handlers and callbacks of this class and
 * forwards several view events to its own events with this as the sender. Most boolean properties
 * read their values from one shared static object, so they reflect its current state at each
 * access. Every instance calls the same static starter, which launches one background loop that
 * repeats a shared call every ten seconds. Dropped or pasted payloads are unwrapped into byte
 * arrays, parsed into notes and reduced to their strings.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using Ixlerio;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._x______xx__xxxxxxx_xxx;
using VMode = Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x;
using System;
using Xwt;
using System.Collections.Concurrent;
using WelreLio._x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
	public partial class _xx__x_x__x_xxx_x___xxxx : VBox, Ixlerio.Notes.IIxlerioNotesEditor
	{
		/// <summary>
		/// Milliseconds the background loop sleeps after each pass, so one pass runs roughly every
		/// ten seconds.
		/// </summary>
		const int _x_________x___xx___xxx = 10000;
		/// <summary>
		/// Readonly, so it is assigned only through the out parameter of the factory call in the
		/// constructor; the organizer and most forwarded events come from it.
		/// </summary>
		readonly Ixlerio.IIxlerioWrapperView _xx_x_x__xxx_xxx__xxx__x;
		public readonly _xx__x_xx__xx_x_____xx _xxxxxxxx__x__xx__xx_x_;
		public readonly _x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__._xx__xx_x___xx__x___xx__ __x__xxx_x__xx_xxxx____x;
		/// <summary>
		/// May stay null; the property that exposes it then falls back to the organizer's value.
		/// </summary>
		VMode _____xxx_xx_xx__x_x_x__x;
		__x_x_x_x___x_x_____x_xx _xx_x__x_x__x_xxx_xxxx__;
		___xxx_x____x__x_x___xx _xxx__xx_xxxx_xxxxxxx_xx;
		_x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__.__x__x__xx_xxx___x__x__ _xx_xx_x___xx__xxx_x_xxx;
		_xxxx__x_x__xx_______x__ __x__x___xxx_xx____xxxx;
		/// <summary>
		/// Backing field for the property whose setter also updates several organizer flags.
		/// </summary>
		bool ___x_____x__x_xxx_x___x;
		public readonly ___xxxxx_______xx_x_x __xxx_x__xxxx__x_xxx__x_;
		__xxxx______xx___xxx_xx ____xx__xxxx__xxx___x_;
		readonly _xxx_x__xx_x_x_xx_xxxxx_.____x_xxxxx__x_xx__xxxxx._xxxxx__x__x____xx_x____ __x_xx_xx__xx_____x__xx;
		_xx_x________x___xxxxx_x _x_____xxx_xx__xxx__x;
		_xx__x_x__x_xxx_x___xxxx._x_xxxx_x_____x_x_xxxx_ _xx_x_xx____xx___xx__xx_;
		/// <summary>
		/// Passed to the organizer during construction.
		/// </summary>
		const int __x_x_x_x__x__xxx__x__x_ = 100;
		System.Collections.Generic.List<_xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.___x__x_xxx_____x__xxxx> ___xx___x__xx_xx__x__xx_;
		System.Guid _x_x_x__x______x__x__xxx;
		bool _____x_xxx_xx_x_x_____x_;
		_x_xx_x___x__x___xxxxx __x____x_xxxxx_x__x____;
		bool _x_x_x___xxx_x___x______;
		System.DateTime _x_xx_xxxx___x_x_____xxx;

		/// <summary>
		/// Each of these read-only properties reads the shared static object at every access, so
		/// nothing is cached per instance and changes to that object show up immediately.
		/// </summary>
		public bool _____xx__xx_x_xxxxx__
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xxxxxxxxx_x__x__x__xx_; }
		}

		public bool ____x__xxxxx_x__xx_xx___
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx_xxxxxxx_x__x____x_x; }
		}

		public bool __xxxx_xxx__x____x___x_x
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x____xx_xxx_x_x_x_xxxx; }
		}

		public bool _x_xx_____x_xx_xxx__
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x____x_x__x___x___xxx_; }
		}

		public bool _xx_x_xxxxx__x__x_____x_
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x___xx_x_xx_x_xxx_x_xx_; }
		}

		public bool ____x_x_xx__xxxxxxxxx_x_
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx____x___xxx__xx_; }
		}

		public bool _xxxx___xxxxx_xxx___x_
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx___x____x_x___xxx__x; }
		}

		public bool ___xx__x__xxxx___xx_xxx_
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx__x_x___xx_x_x_xx_x; }
		}

		public bool _x____x_x___xxxxxxx___
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xxxx_xx__xxxxxxx__xx_x; }
		}

		public bool _x___x__xxxx_x___x_x__x_
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.___xx___xx__x_x___x_; }
		}

		public WelreLio._x_____x_xxxxxx__xx___x.____xx_x___xx_x__xxx___x __x_x___x_x______xxx__xx
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x__xxxxx_xxxx_xxxxxx_x; }
		}

		public int ___xx____xx_xx_xxxxx___x
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx_xxxx_x____x_x_xxx__; }
		}

		public bool _x_xx___xx___x_x_xx_xxx_
		{
			get { return ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx__x_x_x__xx_xxx____; }
		}

		public _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._____x_x____xxx____xx__x _xx_xx_x__xx__x_xx_xxx_
		{
			get { return _xxxxxxxx__x__xx__xx_x_._xxxxx__xxx______xx____x._x_x_x_x_______x__xx__xx; }
		}

		/// <summary>
		/// Returns the local value when one is set, otherwise the organizer's current value.
		/// </summary>
		public VMode ___x_xx______xx_x__xx_xx
		{
			get { return _____xxx_xx_xx__x_x_x__x ?? _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._x_xxx_x__x_xxx_xxx_x; }
		}

		public string __xx______x_xx_xxxxx_x_(_x_xx_x___x__x___xxxxx __xxx_x__x_xxxx__x_x_x__)
		{
			return _x____xxxx_xx_x__x__xxx._x____x__xxx__xxxxx_____(__xxx_x__x_xxxx__x_x_x__);
		}

        /// <summary>
        /// Sums the first four key characters into one char, then XORs text character i with (sum +
        /// 7 * i) % 255. For a sum of 100, character 2 is XORed with 114. The key needs at least
        /// four characters or indexing throws. Applying it twice with the same key restores the
        /// text, because XOR undoes itself.
        /// </summary>
        static string _xx___xxxxxxx_xxxxxx__x(string text, string key)
        {
            var num3 = ((char)(key[0] + key[1] +
                               key[2] + key[3]));

            var charArray = text.ToCharArray();
            for (var i = 0; i < charArray.Length; i++)
            {
                charArray[i] = ((char)(charArray[i] ^ (char)((num3 + i * 7) % 255)));
            }

            return new string(charArray);
        }

		/// <summary>
		/// True only when the client reports macOS.
		/// </summary>
		public bool _x_xxx_xxx______xx_x___
		{
			get { return WelreLio.Common.ClientInfo.IsMacOS; }
		}

        /// <summary>
        /// Asks the organizer's object for a path through an out parameter; the path is returned
        /// only when that call succeeds and the path begins with the prefix followed by the text of
        /// value 2 or 3 of that type. Any other case returns an empty string.
        /// </summary>
        public string ____x_____x_____
        {
            get
            {
                var path1 = "";

                if (_x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__.____xx___x_x__x_xxx__xx_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_, out path1))
                {
                    if (path1.StartsWith(_____x___x___x_____x_xxx._xx_x_x_________xx__ + ((________x__xx__x____xxx)2).ToString()) ||
                        path1.StartsWith(_____x___x___x_____x_xxx._xx_x_x_________xx__ + ((________x__xx__x____xxx)3).ToString()))
                    {
                        return path1;
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Runs the component's call only while the flag is set.
        /// </summary>
        internal void _x___xx_x___x__xxxxxxxx_()
		{
            if (________x_x__xx__x_xxxx_)
                __x__xxx_x__xx_xxxx____x.__xx_xx_x____x__x_x_x__x(_x__xxxxx_xxx___xxxx_x_x, __xxx_x__x_xx____x_x__xx);
		}

        /// <summary>
        /// The static flag lets only the first caller start the loop; later instances return at
        /// once.
        /// </summary>
        static void _____x___xxxxxx__xx_xxx()
        {
            if (_xx_xxx_xxxx_____xx__x_x)
                return;

            _xx_xxx_xxxx_____xx__x_x = true;

            Task.Run(() =>
            {
                // The loop never ends. A failing pass is logged and the loop still sleeps and
                // tries again, so one exception does not stop later passes.
                while (true)
                {
                    try
                    {
                        __x_xx__xx__xxxx_x_x__xx.__xxxxxxx___xx____x_xxx_();
                    }
                    catch (Exception exception)
                    {
                        // The log message is the helper's output joined with the full exception
                        // text, passed with code 131.
                        _x_x__xx__xx__xx_x____xx._x_______x_xx__x_xxx____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("", "§\u008BHB$s") + string.Format("{0}", exception)), 131);
                    }

                    Thread.Sleep(_x_________x___xx___xxx);
                }
            });
        }

        /// <summary>
        /// False when there is no controller, otherwise the controller's flag.
        /// </summary>
        public static bool __x__xxxxx_____x___x___
        {
            get
            {
                var brainViewController = __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x;

                return brainViewController != null && brainViewController._____xx____xx____xx_x_x_;
            }
        }

        public event System.EventHandler<Ixlerio._x______xx__xxxxxxx_xxx._xx_x__x__xx__x_____x_x_> _xx_x_xx___x_xxxxxxxx__;
        public event System.EventHandler<_xxx__x____xxxx_x______x> _xxx_xxx__xx__xxx__xx_xx;
        public Ixlerio.IIxlerioOrganizer _x__x___x___xx_xx_xx_ { get { return _xx_x_x__xxx_xxx__xxx__x.___xxx_xx_xx_x___x_xxxx_; } }
        public __xxxx___x____xxx_x___x_ __x__xx_______xx___x_xx { get { return _x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__; } }
        public event System.EventHandler<Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__> _xxx_xx_x_x__x_;
        public event System.EventHandler<Xwt.KeyEventArgs> KeyPressed;
        public Ixlerio.IIxlerioWrapperView __xx_x_x____xx_x___xxxxx { get { return _xx_x_x__xxx_xxx__xxx__x; } }
        public Xwt.Widget __xx_x____x_xxxx__xxxxxx { get; private set; }
        /// <summary>
        /// The setter stores the value and then updates three organizer flags.
        /// </summary>
        public bool __x_xxxxx_x__x_x_____xxx
        {
            get { return ___x_____x__x_xxx_x___x; }
            set
            {
                ___x_____x__x_xxx_x___x = value;

                // When the static flag is set, the organizer flag is forced true. Otherwise it
                // follows the value only if the second static flag allows it, and is false if not.
                if (___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__x___xxxxx_xx_______x_x)
                {
                    _x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_ = true;
                }
                else
                {
                    _x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_ = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.__xx_x___xxx__x_xxxxxxxx ? ___x_____x__x_xxx_x___x : false;
                }

                // True only when the value is false and the static flag is set; the flag on the
                // next line is simply the inverse of the value.
                _x__x___x___xx_xx_xx_._x_____xxx_____x_x__xx__ = !___x_____x__x_xxx_x___x && ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xxx_x_xx____xx__xxx_x;
                _x__x___x___xx_xx_xx_._x____xx__x_xx_xx = !___x_____x__x_xxx_x___x;

                // The null check matters during construction, because this property is first set
                // before the component is created.
                if (___x_____x__x_xxx_x___x && __xxx_x__xxxx__x_xxx__x_ != null)
                {
                    __xxx_x__xxxx__x_xxx__x_.__x__xx__xx___x_x_xxxxxx = false;
                }
            }
        }

        /// <summary>
        /// Scales a float on the current shared instance; for example 1.5 with factor 2 becomes
        /// 3.0. Nothing happens when there is no instance.
        /// </summary>
        public static void __xx__xxx_x_x__x__x__xx(float ______xx_xxx__x_x_xxx_xx)
        {
            var mimiViewer = __x_xxx__x___x_xx__x_x_x;

            if (mimiViewer != null)
                mimiViewer._x_xxxxxxxxx__x___xxxxx_ *= ______xx_xxx__x_x_xxx_xx;
        }

        /// <summary>
        /// Checks each link of the chain for null before reading the final flag, so a missing
        /// controller or inner object yields false.
        /// </summary>
        protected static bool _xx___xxxx__xx__xxx_x_xx
        {
            get
            {
                return
                    __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x != null &&
                    __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x._x__xx__x_xxxx__x_xx_x_x != null &&
                    __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x._x__xx__x_xxxx__x_xx_x_x.__x_x_x_xx_x__xx___x_;
            }
        }

        /// <summary>
        /// Gives the controller's instance only when the chain check passes, and null otherwise.
        /// </summary>
        protected static _xx__x_x__x_xxx_x___xxxx __x_xxx__x___x_xx__x_x_x
        {
            get
            {
                return _xx___xxxx__xx__xxx_x_xx
                    ? __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x._xxxxx__x____x_x_xx_x___
                    : null;
            }
        }

        /// <summary>
        /// Order matters here: the factory call must assign the view before anything reads the
        /// organizer, since the organizer property reads it from that view.
        /// </summary>
        public _xx__x_x__x_xxx_x___xxxx(WelreLio._x_____x_xxxxxx__xx___x._xx__x_xx__xx_x_____xx _x_xxx____xx__xx_xx_x__x, __xxxx______xx___xxx_xx ___x_x_x___xx_x_xx_xxxxx, _x_xxx_xxxx_xx__x_x_x_x _xxxxx___xxxxxxx_____x__, _____xx_____x_x___xxxx_x __xx______x__xx__xxx_xxx, bool __x_______xxxx_x____x, bool _xxxxx_x_x____xx_x_xxx, bool _____x___x__x_____x__xxx)
        {
            __x__x___xxx_xx____xxxx = new _xxxx__x_x__xx_______x__();
            _xxxxxxxx__x__xx__xx_x_ = _x_xxx____xx__xx_xx_x__x;
            ____xx__xxxx__xxx___x_ = ___x_x_x___xx_x_xx_xxxxx;
            __x_xx_xx__xx_____x__xx = ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<_xxx_x__xx_x_x_xx_xxxxx_.____x_xxxxx__x_xx__xxxxx._xxxxx__x__x____xx_x____>();
            __xx_x____x_xxxx__xxxxxx = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xxx_x___x____x_xx__x(__xx______x__xx__xxx_xxx, true, out _xx_x_x__xxx_xxx__xxx__x);
            // The setter now reaches the organizer through the view assigned just above; the
            // component it guards is still null.
            __x_xxxxx_x__x_x_____xxx = true;

            // When the organizer raises this event, the property is reset to the constructor
            // argument and the editor is handed to a static method.
            _x__x___x___xx_xx_xx_._xxx__xxx_x__x___xx_x += (sender, e) =>
                {
                    __x_xxxxx_x__x_x_____xxx = __x_______xxxx_x____x;
                    _xxx__x_xx__x_x_x__xx_x_._x_____x_x__xxx_x__x_x(this);
                };

            if (__x_______xxxx_x____x)
                _x__x___x___xx_xx_xx_.__x_xxxx___xx_xxxx_xx_xx();

            __x__xx_______xx___x_xx._x__xx_x_xx_x_xxx____xx = _xxxxx___xxxxxxx_____x__;
            __x__xx_______xx___x_xx._x__x__x___x__xxxxxxx();
            // Built from the model and this editor; one of its members is later given to the
            // organizer as a callback.
            __x__xxx_x__xx_xxxx____x = new _x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__._xx__xx_x___xx__x___xx__(_xxxxxxxx__x__xx__xx_x_, this);
            _xxxxxx__x_x_xxx_xx_x_x_();
            _x__x___x___xx_xx_xx_._xx_x_x___xx_xx_x_xx_xxx = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__x_____x_xx_xxx_xx_;
            _x__x___x___xx_xx_xx_.__xxxxx_xxxx_xxx____x__ = __x_x_x_x__x__xxx__x__x_;
            _x__x___x___xx_xx_xx_._x_x_____xxx________x__ = _xxx_x__xx_x__x__xxxx_;
            // Built with this editor and the same flag that controls the initial call on the
            // organizer.
            __xxx_x__xxxx__x_xxx__x_ = new ___xxxxx_______xx_x_x(this, __x_______xxxx_x____x) { _____xx_x_xxx__xxxx__ = true };
            _xx_xx_x___xx__xxx_x_xxx = new _x_____x_xxxxxx__xx___x._xx___x___x__xxx_xx_x__.__x__x__xx_xxx___x__x__(_x_xxx____xx__xx_xx_x__x, ___xx__xx__xx___xxx_x_x.__xx_____xxxxx_x_x__x___._______x_____x__x__x__x_<Ixlerio.___x____x_xx_xxx_xxx_xxx>(), WelreLio.Common.ClientInfo.IsMacOS);
            _x__x___x___xx_xx_xx_.__x_x__xx__x_xx___x_x_ = _xx_xx_x___xx__xxx_x_xxx;
            Spacing = 0;
            // The component takes only its natural height, and the widget is packed to expand and
            // fill the remaining space.
            base.PackStart(__xxx_x__xxxx__x_xxx__x_, false);
            base.PackStart(__xx_x____x_xxxx__xxxxxx, true);
            // Applied only when the corresponding constructor flag is set.
            if (_xxxxx_x_x____xx_x_xxx)
                _xx_x_x__xxx_xxx__xxx__x._xxx_x_xx__x_xxx_x___x_ = 1;
            // The component is hidden when the last constructor flag is false.
            if (!_____x___x__x_____x__xxx)
                __xxx_x__xxxx__x_xxx__x_.Visible = false;
            // Re-raises the view event with this editor as the sender.
            _xx_x_x__xxx_xxx__xxx__x.__xx_xx_xxxx____xx_xx___ += (sender, e) =>
            {
                _xx_x_xx___x_xxxxxxxx__?.Invoke(this, e);
            };
            __x__xx_______xx___x_xx._x___x__x_xx__xxx__x____ += __xxxx__x______x_xxxx__x;
            // Copies three values from the view's event arguments into a new argument object
            // before re-raising.
            _xx_x_x__xxx_xxx__xxx__x.__x_xxx_xx_x_xx_xxxx += (sender, e) =>_xxx_xxx__xx__xxx__xx_xx?.Invoke(this,
                    new _xxx__x____xxxx_x______x(e._x_x_xxx_x_xx______x,
                        e._xxxx____x_xxx__xxx_xx__,
                        e._xx__xx_xx__x___x____x_x));
            _xx_x_x__xxx_xxx__xxx__x._xxx_xxxx_x____xx____x__ += ____xxx__xxxxxx__x_x_xx;
            _x__x___x___xx_xx_xx_._________xxxx_xxxxxxxx_ += _xxxx___x__x__x_xxx_x___;
            _x__x___x___xx_xx_xx_.___x___x_x_____xxx__x___ = _x_x_x_x__xxxx___xxx___x;
            _xx_x_x__xxx_xxx__xxx__x._x__x_xx__x_x__xxx___ = ____x_x_xxx_xx_____x_x__;
            __xx_x_x____xx_x___xxxxx.__x_x___x______xxxx_ += ____xxx_xx__x___x__x__;
            _xx_x_x__xxx_xxx__xxx__x.__xxxxx__x_x_x__xx_____ += __xxxxx__x__x_xx____xx__;
            _xx_x_x__xxx_xxx__xxx__x.___xx_x_xxxxx__x_xx_x_x_ += _x_x_x____x_x_____x_x_;
            _x__x___x___xx_xx_xx_._xx__x_x_xx__xx_____x += _xxxxxx_xxx_x_x__x__x_x;
            _x__x___x___xx_xx_xx_.___xxx___xxx_xx___xxx__ += _x__xx___x_xxx_xxx__x_x;
            _x__x___x___xx_xx_xx_.__xx_xxx_x_x_xxx_x______ += ____xxx___x_x__x_xx__x_x;
            _x__x___x___xx_xx_xx_.__x_xx____xx__x__x___xx = __xx___x___x_xx__xx_;
            _x__x___x___xx_xx_xx_.___x_x_x_xxxxxx_xx_x__xx = __xx_x__x_xxx_xxxx_xx_x_;
            _x__x___x___xx_xx_xx_.___x__xx_xx_x_______xxx = __x_x__x_x_xxxx_xxx_x___;
            _x__x___x___xx_xx_xx_._____x_____x_x_x_xx___xx = ___x______xxx_xx_x_xx__x;
            _x__x___x___xx_xx_xx_.__xxxxxxx____xx_ = ___x_x_x_x_xxxxx__x__x__;
            _x__x___x___xx_xx_xx_._x_x__xxxx_xxx_xxx_x = __x__xxx_x__xx_xxxx____x._xx__x_x__x______x__x;
            _x__x___x___xx_xx_xx_.__xx_x__x_x__x_xx__x_ = _x_xx_xx_xxxx_xx__x_x__;
            _x_x_____x_xx_xx________();
            // Forces to false the organizer flag that the property setter computed earlier in the
            // constructor.
            _x__x___x___xx_xx_xx_._x_____xxx_____x_x__xx__ = false;
            _x__x_xxxx__xx______x_x();
            // Starts the shared background loop only on the first construction.
            _____x___xxxxxx__xx_xxx();
        }

        /// <summary>
        /// Rescans the text after each replacement. For the first match whose item 2 starts with
        /// the prefix, every occurrence of the whole match text is replaced by item 1. Scanning
        /// stops when there are no matches or none qualifies. A constant is then removed and the
        /// result is passed through a further transform.
        /// </summary>
        private string _xxx_x__xx_x__x__xxxx_(string text)
        {
            while (true)
            {
                var matches = _xx____x_x_xx_xx_xx_x__._x__xxxx_xxxx___xx_xxx_(text);

                if (matches.Count == 0)
                {
                    break;
                }else{
                    bool found = false;
                    for (int i = 0; i < matches.Count; i++)
                    {
                        if (matches[i]._xx_xx_x__x_xx_____xx__x[2].____x_x_xxx_xx___xxx_x.StartsWith(_____x___x___x_____x_xxx._xx_x_x_________xx__))
                        {
                            text = text.Replace(matches[i].__x_xx_xxx____x_____x_x, matches[i]._xx_xx_x__x_xx_____xx__x[1].____x_x_xxx_xx___xxx_x);
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                        break;
                }
            }

            text = text.Replace(__xxxx___x____xxx_x___x_._x____xx_xx_xxx___xx_x__, "");
			text = _xx____x_xx_xx_x_xx_.___x______xx___xxx__xxx_(text);
            return text;
		}
		
		/// <summary>
		/// On Windows the payload is first deserialized into a byte array; other platforms pass the
		/// bytes on unchanged. A null parse result yields a null array; otherwise the result holds
		/// one string per note, in order.
		/// </summary>
		string[] ___x_x_x_x_xxxxx__x__x__(byte[] data)
        {
            if (WelreLio.Common.ClientInfo.IsWindows)
            {
                using (var ms = new MemoryStream(data))
                {
                    BinaryFormatter bf = new BinaryFormatter();
                    // The binder lets the formatter resolve only byte[], so a payload naming any
                    // other type fails during Deserialize.
                    bf.Binder = new ByteArrayOnlyBinder();
                    data = (byte[])bf.Deserialize(ms);
                }
            }

            var compressedAssemblyNotes =
                _xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x_x___xxx______xx_xx._x_x_x__x___x_____xx_x_x._xxx__xx_x_x___xxxxx_x_x(
                    data);
            string[] result = null;
            if (compressedAssemblyNotes != null)
                result = compressedAssemblyNotes._xx__x_x_xxx____x__xxxx.Select(note => note._x_x_x_x_xx__x___xxx____).ToArray();
            return result;
        }

        /// <summary>
        /// Resolves a type name only when it equals byte[]'s full name. Any other name throws a
        /// SerializationException that carries that name.
        /// </summary>
        sealed class ByteArrayOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(byte[]).FullName)
                    return typeof(byte[]);

                throw new SerializationException(typeName);
            }
        }
    }
}
