/*
 * A vertical box that acts as a notes editor. It stacks a bar above a view widget that a factory
 * builds, and the factory also hands back the wrapper view through which the organizer is reached.
 * The constructor first sets up the wrapper, then uses it to set organizer options, callbacks and
 * event subscriptions, and re-raises several wrapper events with this editor as the sender. Many
 * read-only flags pass straight through to a shared settings object. A static task, started once,
 * calls a shared routine every ten seconds and logs any failure without stopping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using Ixlerio.__xxx__x_x___xxx___x__x_;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio._x______xxxx_x_x__x_xx_._x___xx_x_xx_xx___x;
using WelreLio._x______xxxx_x_x__x_xx_._xxx_x_xx_x_x__xxxx_____;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x____xxx__x_x_xxxxxx;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x__xx_x___xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._x__xxxx_xx_xx___x_xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public partial class
    __xxxx_x_x__x___xxxxxxxx: VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Sleep time in milliseconds between passes of the background loop, so one pass every ten
        /// seconds.
        /// </summary>
        const int _xx_x__x___x_xx_x___x = 10000;
        /// <summary>
        /// Set only through the out parameter of the factory call in the constructor. The organizer
        /// property reads through it, so it must be set before any organizer member is used.
        /// </summary>
        IIxlerioWrapperView _x_xxx_xxxxxx_x_x___xx;
        public _x___xx_x__xx__x_xx_xx ___xx_xx_____xx____x_xxx;
        public __x___x_x______x____xx_x _____x_x_xx_xxx_xxxxxx_x;
        Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx ____x____xxxx________xxx;
        ___xx_x_x_x____x__xx_x_x _xxx_x___xxxxx___x__xxx;
        _xx_x_xx_x_xxxxxx_xx_xx_ _____xxxx__x__xxx___x_x_;
        _xx_xxx__xx_x_x_x__xxxx __xxx__x__xx_____x_xxx_x;
        _xxx_xxxx_x__xx____x___ _x__xxxxxx_xxxxxx___x__;
        /// <summary>
        /// Backing field of _x_xxx_xxxx_x__x_x__xx__. The setter also copies its effect into
        /// organizer flags.
        /// </summary>
        bool _xx___x_x_xx___xx_xx_x_;
        public __xxx____xx__xx__x_x_x__ ____xx_xx_xxx__xxx___xx_;
        _xxx__x_xx__xxxx__x____ __x__xx___xxx__x_xx_____;
        readonly WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_ __xxxxx_x___xxxxx_x_____;
        Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx __x__xxx___xx__x_______;
        _xxxxxxxxx__xx__x__xxxx_ _________xx___x_x____xxx;
        /// <summary>
        /// Passed to the organizer in the constructor as one of its numeric settings.
        /// </summary>
        const int _x____xxxx_xx_xx_xxx_x__ = 100;
        List< ___x_x_x__x_x__x__xx___x> _xxxxx_x_xxx__x__xxx__x_;
        Guid ____xxx__x__x_xx__x__;
        bool _x__x___x_xx_x___xxxx__x;
        ___xxxxxxxxxxx_xxxxx _xx_x_xx_x__x__xx_x_xx_;
        bool _xx_xxx__xxxxx_xx___xxx;
        DateTime _xx____xxxxxxx_________;
        /// <summary>
        /// The factory-built view. The constructor sets it once and packs it as the expanding child
        /// below the bar.
        /// </summary>
        public Widget
        _x_xxxxxxx_xxx__x____x_x
        {
            get;
            private set;
        }
        public event EventHandler< _x_x___xx_x_x_xx__xxx__x>
        ____x_xxx____x_x_x___xx;
        public event EventHandler< __xx_xxx___xxxxx___x_>
        ___x_x_x_xxxx_xx_xxxx_xx;
        public event EventHandler< KeyEventArgs>
        KeyPressed;
        /// <summary>
        /// These flags read _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx again on every access
        /// and keep no copy, so a change to that object shows at the next read.
        /// </summary>
        public bool
        _xx_xxxxx___x__x_xx___ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____xx_xx___x_______x_x_;
        public bool
        _x_____xxxxxxx_xx______x =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx_xx_xx__x___xxxxxx;
        public bool
        _xx_x_xxxx___xx_x__x___ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx__xxxx_x___xx__xx___;
        public bool
        _x_xxx_x_xxxx_x_x_x_xx =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxx_x_x__xxxx______x__;
        public bool
        __x_xxxx__xxxxxx______ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx__xx_x____xxx__xx;
        public bool
        _x__x_xx_x_x_x_______x__ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x_xxxx__x_x__x_x_xxx_;
        public bool
        _xx_x_xxxx_x__xxxxx___ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x___xx__x__xxx_xx__xxx_;
        public bool
        ___x_x___x_xx___x____x_ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_x_xx__x_xxxxxx_x___xx;
        public bool
        ______xxx__xx_xx___x_x_x =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx_____x_x_x_____xx_x;
        public bool
        _x___xxx__x____xxxxx__ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx_____x_x_x_x_x_____;
        public WelreLio._x______xxxx_x_x__x_xx_.__x__xx_x_xx_xxxxxx_x_ __x__x__xxx_xx_xx___x_x_ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xxx__x_xxx__xx_____x;
        public int
        _x_x__x_x____x_xx_x_xx_x =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx_x____xxxx__x___xxx_;
        public bool
        _xxxx_xxx__x___x_____ =>
        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____x___x_x___xx_x__x___;
        public
        ___x_xx__xxxxx___x_xxx__ __xxxx__x__x______x_x__x { get {
            return
            ___xx_xx_____xx____x_xxx._x___x_x__x____xx_x__xxx.__xx_x_____xx_xx_______;
        } }
        /// <summary>
        /// Falls back to the organizer's own member while the field is still null, so the caller
        /// gets a value even before the field is assigned.
        /// </summary>
        public Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x__x_xxx_x_x_x_xxxxxx __xxx__x__xxx__x____x_ { get {
            if (
            ____x____xxxx________xxx == null)
                return
                _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x.____x___x__xx__xx_______;

            return
            ____x____xxxx________xxx;
        } }
        /// <summary>
        /// Passes the given value to a static helper and returns its result unchanged.
        /// </summary>
        public string
        __xxxx_x_xxx_xx_x__x_xx_(
        ___xxxxxxxxxxx_xxxxx _xxx______xx_____x_xxxx_)
        {
            return
            _xx__x____xx_x___x__xx__._____xx_x_xxx__x_x__(
            _xxx______xx_____x_xxxx_);
        }
        public bool
        _xx_x_xxxx____x_xxxxx_ =>
        _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x;
        public string
        __x_x__x__xxx_xxxxxx_x__
        {
            get
            {
                // Asks the organizer for a path that matches its own member. If the lookup fails,
                // the getter returns the empty string.
                if (
                _x_xxxxxxxx_xxx_xx_.____x_x___x_x__._______xxx_x__x_x__xx_x_(
                _x_xxxxxxxx_xxx_xx_._____x_xxx__x_x_x_xxx__x,
                out var path)
                )
                {
                    // The path is accepted only if it starts with the prefix followed by the
                    // ToString of enum value 2 or 3. That is the member's name, or the digits "2"
                    // or "3" if the enum has no such member. Any other path gives "".
                    if (
                    path.StartsWith(
                    _x_xxxxx___x_x_xxxx_x_xx.__x_xxx______x___x___xxx +
                    ((_________x_xx_x___xx__x_)2).ToString()) ||
                    path.StartsWith(
                    _x_xxxxx___x_x_xxxx_x_xx.__x_xxx______x___x___xxx +
                    ((_________x_xx_x___xx__x_)3).ToString())
                    )
                        return path;

                }
                return "";
            }
        }
        internal void
        _xx__xx_xx__x__x___xxxxx()
        {
            // Forwards only when the flag is set. Otherwise the call does nothing.
            if (_xx___x_xx_xx_x_x___x_xx)
                _____x_x_xx_xxx_xxxxxx_x.
                _xxx_xx_xx_xx_x_xxxx__xx(___xx_x_____x_xxx_xxx,
                ___x_x_x___x_xx_xx_x___);
        }


        static void
        __x___xxx__xxx___x____xx()
        {
            // After the first call sets the static flag, later calls return at once and start no
            // further loop.
            if (_xxx___x_xxxx_x_____x)
                return;

            _xxx___x_xxxx_x_____x = true;

            // The loop runs on a thread-pool task and has no exit condition, so it lasts as long
            // as the process.
            Task.Run(() =>
            {
                while (true)
                {
                    try
                    {
                        ______xxxxx__x____xxxxxx._xxxxx_x_xx_xx__xxxxx__();
                    }
                    catch (Exception exc)
                    {
                        // Catching the exception here keeps one failing pass from ending the loop.
                        // The log text is the decoded prefix plus the full exception text, written
                        // at level 121.
                        ____xx_x_xxx_xxx_xxx__xx._xxxxxx_xxx____________x(_xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                        __xxx__xx__xxx_xxxx_xx_x("=\u0007åèäïËÆÞ\u0097Ý¤¹´²\u0095È\u0098\u009E\u0094ii3jSGLSN7\"<>@\u0006\u001B\u0001\u0013®ùðîú\u0086ÃÛÏ§ºê÷", "K´-K*\u009F1m") + $"{exc}"), 121);
                    }
                    Thread.Sleep(_xx_x__x___x_xx_x___x);
                }
            });
        }

        public static bool
        __xx_x_____xxx__x_xx_xxx
        {
            get
            {
                var mainView =
                ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x;
                // False when the main view is missing as well as when its flag is false.
                if (mainView != null && mainView._x____x__xxx____xx___x__)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Raised from the wrapper view's event in the constructor, with this editor as the sender
        /// and the wrapper's arguments passed on unchanged.
        /// </summary>
        public event EventHandler< __x_xxxxxxx_x_x_xx_xxx__> ___x_____xxxx__x_xx___x;

        public IIxlerioOrganizer _x_xxxxxxxx_xxx_xx_ =>
        _x_xxx_xxxxxx_x_x___xx._x_x_xxxx_xxx_x_xxxxx_x_;
        static string
        __xxx__xx__xxx_xxxx_xx_x(
        string encoded,
        string key)
        {
            // The sum of the first four key characters, cast to char, is the base of the mask. A
            // key shorter than four characters throws IndexOutOfRangeException.
            var num =
            (char)(key[
            0] +
            key[
            1] +
            key[
            2] +
            key[
            3]);
            var array =
            encoded.ToCharArray();
            // Each character is XORed with (num + index * 7) % 255. For example, with a base of
            // 300, index 2 uses (300 + 14) % 255 = 59. XOR undoes itself, so applying the function
            // twice with the same key gives back the input.
            for ( var index = 0; index < array.Length; index++)
                array[
                index] =
                (char)(array[
                index] ^
                (num + index * 7) %
                255);
            return
            new string(
            array);
        }

        public Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x ____xx___xx_x_____ => _x_xxxxxxxx_xxx_xx_.____x_x___x_x__;

        public IIxlerioWrapperView _x_x__x__xxx__xxx___x__ =>
        _x_xxx_xxxxxx_x_x___xx;
        /// <summary>
        /// Reading the value needs no side effects, but every assignment also updates three
        /// organizer flags and the bar.
        /// </summary>
        public bool
        _x_xxx_xxxx_x__x_x__xx__
        {
            get
            {
                return
                _xx___x_x_xx___xx_xx_x_;
            }
            set
            {
                _xx___x_x_xx___xx_xx_x_ = value;

                // If the first settings flag is set, the organizer flag is forced to true. If not,
                // it follows the new value only when the second settings flag is set, and is false
                // otherwise.
                if ((
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xxxxx____x___xx__x_xx_))

                    _x_xxxxxxxx_xxx_xx_.___xxx_x_____x_xx__x_xx = true;
                else _x_xxxxxxxx_xxx_xx_.___xxx_x_____x_xx__x_xx = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xx______x__x___x__x ? _xx___x_x_xx___xx_xx_x_ : false;

                // True only when the new value is false and the settings flag is set.
                _x_xxxxxxxx_xxx_xx_.
                ___xx__xx__x__xx_xx____ = (
                !_xx___x_x_xx___xx_xx_x_ && _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x_xxx__x____x_xxxx_xxx_);

                _x_xxxxxxxx_xxx_xx_._x___x__xx_x__x_x_xx_xxx = !_xx___x_x_xx___xx_xx_x_;
                // Turning the value on clears the bar's flag. Turning it off leaves the bar as it
                // is.
                if (_xx___x_x_xx___xx_xx_x_ && ____xx_xx_xxx__xxx___xx_ != null)
                    ____xx_xx_xxx__xxx___xx_._xx__x__x___x_xx_x__x_x_ = false;
            }
        }
        /// <summary>
        /// Multiplies a float on the current editor by the factor, so 1.0 with a factor of 1.1
        /// becomes 1.1. Nothing happens when no current editor exists.
        /// </summary>
        public static void
        __xxx_xxxx__xxxxx_xxxx__(float _xx_____xx_____x___xx)
        {
            var view =
            ___x___xx_x_x__x_xxx_xxx;
            if (view != null)
                view._xx_x_x__x___xxxxx___x *= _xx_____xx_____x___xx;
        }
        /// <summary>
        /// Checks each link of the chain for null so that the property below can dereference it
        /// without throwing.
        /// </summary>
        protected static bool
        _xx____xxx__xxx__x__xx =>
        ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x != null &&
        ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.
        _xxx_x___xx_xxxxxx_x_x_x != null &&
        ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.
        _xxx_x___xx_xxxxxx_x_x_x._x_x_xxxx_xxx_x____x__x;

        protected static __xxxx_x_x__x___xxxxxxxx ___x___xx_x_x__x_xxx_xxx
        {
            get
            {
                // Returns null instead of throwing when the main view or its inner object is
                // missing or its flag is false.
                if (
                !_xx____xxx__xxx__x__xx)
                    return
                    null;

                return
                ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x.
                __x___xx____xxxxxxxxxxxx;
            }
        }
        public __xxxx_x_x__x___xxxxxxxx(

        _x___xx_x__xx__x_xx_xx _x__xxxxxxx__xxx_xx,
        _xxx__x_xx__xxxx__x____ _x_x_x_x____xxx_xxxxxx_,
        ____xxx__x____xx___x_x_x _xx_xx_x_x_x____xxx___x,
        __x_xxx__xxxxx___x__xxx_ _xxxx___xx__xxxx_x___x,
        bool __x__x_x___xxx____xxxx,
        bool _x__xx_xx_xxx_x_xx__x,
        bool _xx___x_x_xxxx____xx____
        )
        {
            // Created first because later setup in this constructor may rely on it.
            _x__xxxxxx_xxxxxx___x__ = new _xxx_xxxx_x__xx____x___();

            ___xx_xx_____xx____x_xxx = _x__xxxxxxx__xxx_xx;
            __x__xx___xxx__x_xx_____ = _x_x_x_x____xxx_xxxxxx_;
            // Resolves the instance from the shared container by type, and stores it read-only for
            // the editor's lifetime.
            __xxxxx_x___xxxxx_x_____ = _x__x_x_xx____x____xx_xx.___xxx__x_xx_xxx_x_xx__x._____xxx_xx_x__x_xx__<WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_>();
            // Creates the view and the wrapper. Every later line that touches the organizer goes
            // through the wrapper, so this call must come before them.
            _x_xxxxxxx_xxx__x____x_x = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x_x_xx__x_xx_xxxxx____(_xxxx___xx__xxxx_x___x, true, out _x_xxx_xxxxxx_x_x___xx);
            // Set to true during setup. The handler below resets it to the constructor argument
            // when the organizer raises its event.
            _x_xxx_xxxx_x__x_x__xx__ = true;
            // When the event fires, the handler restores the flag from the constructor argument
            // and then passes this editor to a static handler.
            _x_xxxxxxxx_xxx_xx_._xx_xx_____x__x___xx____ += (sender, e) =>
            {
                _x_xxx_xxxx_x__x_x__xx__ = __x__x_x___xxx____xxxx;
                _xx_x__xx__xxx_x_xxx_x._xxxxxx_xx_xx_xx___x_(this);
            };

            if (__x__x_x___xxx____xxxx)
                _x_xxxxxxxx_xxx_xx_._xx___xx___x_xx_xx_xx();

            // The value is assigned before the following call, which may depend on it.
            ____xx___xx_x_____.____xx___xxx_xxxxx_xxxxx = _xx_xx_x_x_x____xxx___x;
            ____xx___xx_x_____._xx___x___xx_x__xx_xxxx();

            // Built with the shared object and this editor once the organizer exists.
            _____x_x_xx_xxx_xxxxxx_x = new __x___x_x______x____xx_x(___xx_xx_____xx____x_xxx, this);
            _xx__xx_x_______xx_xxxxx();

            _x_xxxxxxxx_xxx_xx_.____xx_xxxxx_x___x_x____ = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._x___x_x_x_x_x_x_x_x_;

            _x_xxxxxxxx_xxx_xx_.__x__x_xxx__x_x__xx_x___ = _x____xxxx_xx_xx_xxx_x__;
            _x_xxxxxxxx_xxx_xx_.___x_x_x____x__x_x____xx = _x_xxx___xx_xxxxx_x_x___;

            // The bar is created before packing so that it can be placed as the first child.
            ____xx_xx_xxx__xxx___xx_ = new __xxx____xx__xx__x_x_x__(
            this,
            __x__x_x___xxx____xxxx);

            ____xx_xx_xxx__xxx___xx_.__x__xxxx_x__xx__xxxx__ = true;

            __xxx__x__xx_____x_xxx_x = new _xx_xxx__xx_x_x_x__xxxx(
            _x__xxxxxxx__xxx_xx,
            _x__x_x_xx____x____xx_xx.___xxx__x_xx_xxx_x_xx__x._____xxx_xx_x__x_xx__<Ixlerio.__x_xxxxx_xx___x_xx_xx_x>(),
            _xx_x_xxxx____x_xxxxx_);

            _x_xxxxxxxx_xxx_xx_.__xxxxxxx_x_x__x___xxxxx = __xxx__x__xx_____x_xxx_x;
            // No spacing between children. The bar keeps its natural height and the view takes the
            // remaining space.
            base.Spacing = 0;

            base.PackStart(____xx_xx_xxx__xxx___xx_, false);
            base.PackStart(_x_xxxxxxx_xxx__x____x_x, true);

            // When the option is on, the wrapper's float property is set to 1.
            if (_x__xx_xx_xxx_x_xx__x)
            {
                _x_xxx_xxxxxx_x_x___xx.__xxx___xxxx_x___x_ = 1f;
            }


            // The bar is still created and packed, but it is hidden when the option is off.
            if (!_xx___x_x_xxxx____xx____)
            {
                ____xx_xx_xxx__xxx___xx_.Visible = false;
            }

            _x_xxx_xxxxxx_x_x___xx.____x__xx____xx__xxxx_ +=
            (sender, e) =>
            {
                ___x_____xxxx__x_xx___x?.Invoke(this, e);
            };

            ____xx___xx_x_____._x_xxxxx_xxxxx_x_xx_x_xx +=
            ___x_xx_x_x_xxx_x__xx_x;

            // Re-raised with new arguments that copy three fields from the wrapper's arguments,
            // and with this editor as the sender.
            _x_xxx_xxxxxx_x_x___xx._x___x___x_____x__x_____ +=
            (sender, e) =>
          {
              ____x_xxx____x_x_x___xx?.Invoke(
              this,
              new _x_x___xx_x_x_xx__xxx__x(e._x___xx_x___xxx____x__x_,
              e._xxx__xx__xx_x___xx_xx_,
              e.__x__x___x_x__xxxxxxx_xx));
          };
            _x_xxx_xxxxxx_x_x___xx._xx__xx_xxxxxx_x__xx____ +=
            ___xxx__x_xxxxx__xxxx___;

            _x_xxxxxxxx_xxx_xx_._x__xx_x___xx_xxx_xxx___ +=
            __x_xxxxx_x_x__xx______x;

            // The organizer stores these as callbacks instead of subscribing to them, so each
            // assignment replaces any earlier one.
            _x_xxxxxxxx_xxx_xx_.__xxx__xxx___xx__xxxxxxx =
            _xx_xxxxxxx__x___x_x__x;

            _x_xxx_xxxxxx_x_x___xx._x_xx__xx_xxxxxxx_x__x =
            _xxx__x_xx_xxx_x__x_xxx;


            _x_x__x__xxx__xxx___x__.___x_x___x__x____x____x += _x__x_x____xxx_x_x______;

            _x_xxx_xxxxxx_x_x___xx._x_x__xx___x__x___xxx_xx += _x_xxx______xx__x_xxxx__;
            _x_xxx_xxxxxx_x_x___xx.____x__x_xx__x__xxx_x___ += _xx____x_x___x__x_x;

            _x_xxxxxxxx_xxx_xx_._xxx_xx__xx_xxxx_xxxxx_x += _x_x__xxx____xx_xx_x___;
            _x_xxxxxxxx_xxx_xx_.___xxx_x____xx___xx_x_ += _xxx_xxx_x_xx__xx_xxx_xx;
            _x_xxxxxxxx_xxx_xx_._______x_xx______xx__x_ += _x_x_x__x___xxxxx_____;

            _x_xxxxxxxx_xxx_xx_._xxxxx___xxxxx_____ = __x__xx_x_xx__x_x____x__;

            _x_xxxxxxxx_xxx_xx_._x_xxx___xx_____xx_x_x__ = ___x__x_xx_x_x_xx__xxxx;

            _x_xxxxxxxx_xxx_xx_.__x__x___x____xxxx__x_x_ =
            _x____xxx_xxx_xxx__x__x;

            _x_xxxxxxxx_xxx_xx_._x___xxxx__xxxx_xx_x_x__ =
            _xxx_xxx___x__x_x_x__;

            _x_xxxxxxxx_xxx_xx_._xx_xx_xxxxxxxx___xxxxxx =
            _x__x___xx_xxxx__x____x;

            // Wires the organizer straight to a member of the object created earlier in this
            // constructor.
            _x_xxxxxxxx_xxx_xx_._xx__xxxxxxxxxxxx_xxx___ =
            _____x_x_xx_xxx_xxxxxx_x.__x_xx_xxx___xxxxxx_xxx_;

            _x_xxxxxxxx_xxx_xx_._x___x___xxxxxx_x___x__ =
            _x_x____x_xx_x__x_x_xxx;

            __xx___x_x_xxxxx_x___x__ ();

            // Cleared after the call above and before the background loop starts.
            _x_xxxxxxxx_xxx_xx_.___xx__xx__x__xx_xx____ = false;

            __x__xxxxxx_xxx_x_x_xxx_ ();

            // Starts the shared background loop. Later editors reuse the loop that is already
            // running.
            __x___xxx__xxx___x____xx ();
        }

        string
        _x_xxx___xx_xxxxx_x_x___(
        string text)
        {
     // Each pass gets a fresh link list and replaces only the first link whose element at index 2
     // starts with the prefix. It then starts over, because the replacement changes the text. The
     // loop ends when there are no links or when no link matches.
     while (
            true)
            {
                var alinks =
                _xxx_xxxx_xxxxxx_____xxx._xxxx__x_x_xxx______xxxx(text);
                if (alinks.Count == 0)
                    break;
                var dd =
                false;
                for ( var i = 0; i < alinks.Count; i++)
                {
                    if (
                    alinks[
                    i].__xxx______xxxx__x_x__[
                    2]._x_x_xx__x_x_x_x___xx_x_.StartsWith(
                    _x_xxxxx___x_x_xxxx_x_xx.__x_xxx______x___x___xxx))
                    {
                        // string.Replace swaps every occurrence of the link's matched text for the
                        // value at index 1, not only the one found.
                        text =
                        text.Replace(
                        alinks[i].___xxxx_xx_xx_x_x__xx_x,
                        alinks[
                        i].__xxx______xxxx__x_x__[
                        1]._x_x_xx__x_x_x_x___xx_x_);
                        dd =
                        true;
                        break;
                    }
                }
                if (
                !dd)
                    break;
            }
            // Removes every occurrence of the constant, then passes the text through a further
            // static transform before returning it.
            text =
            text.Replace(Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x._xx_xxx_x_x_xxxxxxx__xxx,
            "");

            text =
            Ixlerio.__xxx_x__xx_xx_x_xxxxxxx._xxxx___x_x___x____._xx_xx__xxxxx_______(text);

            return
            text;
        }

        string[]
        _x__x___xx_xxxx__x____x(byte[] data)
        {
            // Only when the organizer flag is set is the payload first unwrapped from a
            // BinaryFormatter stream holding a byte array.
            if (
            _xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)


                using (
                var memoryStream =
                new MemoryStream(
                data))
                {

                    var binaryFormatter =
                    new BinaryFormatter();

                    // With this binder, any type the formatter asks it to resolve is rejected.
                    // Only a stream that needs no binding, such as the byte array the cast
                    // expects, can succeed.
                    binaryFormatter.Binder =
                    new ByteArrayOnlyBinder();

                    data =
                    (byte[])
                    binaryFormatter.Deserialize(
                    memoryStream);

                }

            // Parses the bytes. A null result makes the method return null instead of an empty
            // array.
            var x =
            _x___xxx_xx_xxx_xxxxxxxx._xx_x_x_xx__xxxx_xxx_(
            data);

            string[]
            aa =
            null;

            if (x != null)
            {

                // Projects one member from each parsed item, keeping their order.
                aa =
                x.__xx_xxxxxx___xxx_xx__x_.Select(
                item =>
                item.___x_xx_xx___x_x__x_).ToArray();
            }

            return aa;
        }

        /// <summary>
        /// Resolves no type at all: every request throws a SerializationException whose message is
        /// the requested type name.
        /// </summary>
        sealed class ByteArrayOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new SerializationException(typeName);
            }
        }
    }

}
