/*
 * Defines an abstract base for a per-brain component that holds the services passed to its
 * constructor, a per-instance Guid, and the current node, and that builds link URLs, raises
 * tab-name and status notifications, and keeps two URL settings from moving to a lower version.
 * Derived classes supply the abstract hooks, such as the one the public wrapper calls, which logs
 * any exception, reports it back to the registry and rethrows it. Most members read through the
 * node property, and several of them dereference it without a null check, so the node must be
 * assigned before those members are used. The constructor registers the new instance with the
 * second service only after every field is stored. String literals are passed through a private
 * XOR helper before use.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____;
using WelreLio.____xxxxx_x_x__x_x___._xx_____xx__xxx___xx_xxx._xxx__x_xx_xxx_xxxxx___;
using WelreLio.__x_xx____xxx__x_xx_x__x.__xxx_xxx___x_x_____xxx_;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio.__xx__xxxx___x_xxx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x___x_x_x_xxxx_x_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_x__xx____xxxx___x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx_x_xxxxxxx__x_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__x___xxxx___xxx_x_x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_xx_x__xx___;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__xxxxx_xxx_xxxx_xxxx_x_;
using static WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx.__xxxxxxx___xx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xxxxxx_xxxxx_xxx_xx__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx____xxx__xx_xxxxxx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__x_x_x__x_x_xxx;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx___xx_xxx_x_x_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_x_xxx_xx_x_xxx_xx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xx_x_xxxx_x_x_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xxx_xxx____x___xxx_xx_x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.___xxxxxxx_xxxxxx_xx_x_x;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    public abstract partial class _x_x_x__xx_xxxx_xx__x_xx
    {
        /// <summary>
        /// Static logger shared by all instances; used for the missing-base error in the URL
        /// builder and for the exception report in the public wrapper.
        /// </summary>
        protected static readonly ILogger _xxx___x_xxx_x__x_x_x_;
        public static readonly string __xxx___x__xx___x_xx_x;
        public const string _x___xxx___x_______xx_ = @"share/";
        #region field references

        private static readonly string _xx_____xxxxx_x_xxx_x;

        private static readonly string __xx_xxx____xx__x__xxx_;

        public static readonly string _____xx__xxxx_x_xxx____;

        public static readonly string _x___xx______x___x_xx_xx;

        #endregion;
        private const int _xx__x_______x_x____x_ = 100;
        private const int __x_xx___xx___x__x___x_x = 100;
        #region field references

        private static readonly string ____xxx___x___xxx_x__x_;

        private static readonly string _x__x_x_xx_x_xxxx_x_x_;

        /// <summary>
        /// Static, so a single dictionary is shared by every instance of every derived class.
        /// </summary>
        public static readonly Dictionary<string, string[]> _xx__x__x____xxxxxx_xx_x =
            new Dictionary<string, string[]>();

        #endregion;

        /// <summary>
        /// Optional callback; when it is unassigned the private raise method skips it without
        /// evaluating its argument.
        /// </summary>
        public UpdateTabNameHandler ___xxxx_x_x_x__xxx_x_x_x;
        public UpdateTabBrainStatusHandler _x_x_x_____x_xxxxxx____;

        protected static readonly
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x__xxxx_xx__xx_xxx_x_x[]
            _xx___x_xx_xxxx_xxxx____;

        private const int ____xx_x___x__xx______xx = 75;
        protected const bool _x___x_x_x_x____xx______ = true;

        protected readonly WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x _x_xxx_x_xx___x_x__xxxx;
        protected readonly _x_xx_xx_x_xxxx_x_x_xxx_ __xxxx______xx_x_x___x;
        protected readonly IClientLogic __x____xx__x_xx__x_xxxx;

        private readonly WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.ISyncDataStore
            _xxx_xxxxx_x____x____x_;

        protected readonly WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.___xxxxxxx_xxxxxx_xx_x_x
            ___xx_____x_xx_x_x___;

        private readonly __xxxx_x__________x___xx _xx__x__xx__xxxx__xx_xx;
        private readonly WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_ _xx___x__x_xx__x_x_x;

        private readonly WelreLio._x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__._xx__xx____xx_x_x__xxx_
            __xxx_xx_x__xx_xx___x_;

        protected readonly _xx_xxxx_xxxxxxxx_x__xxx _x__xx_xxxx_xxxxxx_x____;
        protected readonly IFileSystemEventProcessor _x_xxx_x_x_x_x___xx__x__;

        protected readonly WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.IBrainFilePathResolverFactory
            _x_xx_x_xxx_xx_x_xxx_xx_;

        protected readonly WelreLio.__xx__xxxx___x_xxx_x.ISearcher _x_______xx_x_x_xx__x___;
        protected readonly IActivationPreventer _xx_xxx_xxx_xx_x_xxx_x_x;
        protected string _x__x_xxx___xx___xx___;

        /// <summary>
        /// Optional transform that the computed property further down applies to the node's raw
        /// value before returning it; when it is null the raw value is returned unchanged.
        /// </summary>
        public Func<WelreLio._x__xx_xxx___x_xxxxx__xx.___x___x_x_x_xxxx_x_x,
            WelreLio._x__xx_xxx___x_xxxxx__xx.___x___x_x_x_xxxx_x_x> _x_xxx_xxx____x___xxx_xx;

        private static readonly Regex _xxx_xxxx_x___xxx_x_____;
        private const int _x__xx__xxxx__xxx_x_x_xx = 8;

        public static EventHandler<WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______._x_x_xx__________x_xx_>
            _x___x_x__x__xxxx___xxxx;

        /// <summary>
        /// Hook that derived classes implement; outside callers reach it through the public
        /// wrapper, which adds logging and failure reporting around it.
        /// </summary>
        protected abstract void _xxxx_x_______x__xx__xx(_xxxx____x_xx__xx____x _x____xx_x__xx_xx__xxx_x,
            string _xx_xx_x_xx____xxx__xx = null, bool ____xx_xx____x_x__xx_ = false);

        public abstract WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_
            _x__x_xxxx__x_x_x______x(Guid _x_x___xxx___xxxxxxx_x__,
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x
                    __xxx_xxx_xx___xx__x_xxx,
                string ____xx_x_xxx______x_x_, bool _xxx____xx_xx_xxx_xx__xx,
                WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_xxxx____x_x_x___xx_ _x___xx___x___x__xxx);

        protected abstract void ___xx__x_x_xx_x__x__xx(Guid _xx_x_x_x______x_x__xx_x, string ___xxxx__x_____x_____xxx,
            out string __x_x_____xx___x_xx_____, out string _xxx_xx_x____xxx___x__);

        protected abstract string _xxxx____x_xx_x___xxxx__(Guid _____xx_x__x_xxx__xx);

        protected abstract HashSet<string> _xxxxx__x____xx(Guid _xx_______xx___xxx_x__xx);

        public abstract void _xxx_xx_x__xx___x_____x(Guid __xx_x_xx_x_xx_xx__x_x_,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x
                _xx_x__xx_x__x___x);

        public abstract string __x___x__x_____xxxx____(bool ___x__xxx__x_x__x____ = false);

        protected abstract void _x__x___xx_xx_xx__xxx_(string ________xxxx_x___xx____);

        protected abstract string ____x__x_x___x_xx_xx___x(string _x__x___xxx___x_x_x_xxxx);

        protected abstract void ___xxxx___xx___x_xx__(
            WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._xxxxxx_xxxxx_xxx_xx__x_ __xx_x_____x__x_xx_xx,
            string _xxx____x___xxxxxx_x__x,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x
                _xxx__xxx___x_____xx_xxx);

        public abstract WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx
            _xxxxx__x_____xx___xx_xx(string __xx_x_x_xx_x_____xx___x,
                WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x _x_xx__x___xxxx_x_xxx__,
                Dictionary<string, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x___x_xx_x___xxxx__x__x>
                    _x__x__xx__x_____xxx_x,
                __xxx__x__xx_xxxx___xx_ _xx_xx_________xx__x____, bool __xxxxx___x__x__x____x,
                params string[] ____xxxx__xxx___xxx_);

        protected abstract WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x._x_xx____xxx__xx_xxxxxx
            ___x_x__x___xxxx_xx__(
                WelreLio.____xxxxx_x_x__x_x___._xxxx_xx_xxx__xxx_______._x_x_xx__________x_xx_ _xxx_xxx_xx__x__x_xx____);

        public abstract WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_
            ___x_x___xx_x_x__x_xx_(Guid ______x_x__x___x_xxxx_x);

        public abstract WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x.__xxxxx_xxx_xxxx_xxxx_x_
            __x_xx__xxxx____x_x_____(List<Guid> _x__xxx_xx__x__x__x_xxxx);

        protected abstract void _x__xx_xxx_x__x__x_x_x_x(bool _x___x__x__x_x_____x__x_);

        protected abstract string ______xxxxxxx_____x___(Guid _xx________x___x_xx_xx_x);

        /// <summary>
        /// Every read constructs and compiles a new Regex from the static pattern, so a caller that
        /// matches repeatedly should keep the returned instance rather than read the property
        /// again.
        /// </summary>
        public static Regex ______x____xxx_____xx_x_
        {
            get
            {
                return new Regex(____xxx___x___xxx_x__x_, RegexOptions.Compiled);
            }
        }

        /// <summary>
        /// Same behaviour as the property above, built from the second static pattern: each get
        /// pays the compile cost again.
        /// </summary>
        public static Regex ___x__xx____xx_x__xx_xxx
        {
            get
            {
                return new Regex(_x__x_x_xx_x_xxxx_x_x_, RegexOptions.Compiled);
            }
        }

        public event EventHandler<_xxxxx______x____xx_x__> _xx__x_x_xxxx_____xxx_x_;

        /// <summary>
        /// Raises the event with this instance as sender; does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void _x___x_xxxx__xxx__x__(_xxxxx______x____xx_x__ __xxx__x_xx__x__xxxxxx_)
        {
            _xx__x_x_xxxx_____xxx_x_?.Invoke(this, __xxx__x_xx__x__xxxxxx_);
        }

        public event EventHandler<_xx_x_x_x_x____xxx_x_xx_> ___x___x_x__x__xx_xxxx_x;

        /// <summary>
        /// Raises the event with this instance as sender, if any handler is attached.
        /// </summary>
        private void __xxx_xx_xx_xxx_x__x___x(_xx_x_x_x_x____xxx_x_xx_ _xx___x__x__x_x____x__x)
        {
            ___x___x_x__x__xx_xxxx_x?.Invoke(this, _xx___x__x__x_x____x__x);
        }
        #region extracted methods

        /// <summary>
        /// Takes the first four characters of the second argument and adds them to form one key
        /// value, then XORs each character of the first argument with (key + index * 7) % 255. The
        /// % binds tighter than ^, so only the offset is reduced. For example, with a key sum of
        /// 300, index 2 is XORed with (300 + 14) % 255 = 59. The second argument must hold at least
        /// four characters, because indexes 0 to 3 are read without a length check.
        /// </summary>
        private static string _x_x_xxxxxx_xxxxxx__xxx_(string ____x___x__x____xxxx___,
            string __xx___x______x_x__xx_)
        {
            var value = ____x___x__x____xxxx___;
            var num = (char) (__xx___x______x_x__xx_[0] + __xx___x______x_x__xx_[1] +
                              __xx___x______x_x__xx_[2] + __xx___x______x_x__xx_[3]);
            var array = value.ToCharArray();
            for (var num2 = 0; num2 < array.Length; num2++)
            {
                array[num2] = (char) (array[num2] ^ (num + num2 * 7) % 255);
            }

            return new string(array);
        }
        #endregion;

        public event EventHandler _x_xx_xxx__x_xx_xxxxxxxx;

        /// <summary>
        /// Copies the delegate into a local before invoking it, so the null check and the call both
        /// use the same snapshot even if a handler unsubscribes in between.
        /// </summary>
        private void __x__xxx__xxx__x_x____x_(EventArgs ____xxx___xx___xxx__x_xx)
        {
            var value = _x_xx_xxx__x_xx_xxxxxxxx;
            value?.Invoke(this, ____xxx___xx___xxx__x_xx);
        }

        /// <summary>
        /// The argument reads a member of the current-node property, which can be null. The
        /// callback must therefore only be assigned once that property is non-null, or the call
        /// throws a NullReferenceException.
        /// </summary>
        private void ____x__x_xx_____xxx_xxxx()
        {
            ___xxxx_x_x_x__xxx_x_x_x?.Invoke(__x_x_xx_xxxx_____x_xx__.__x__xx_____xx_x_xx___);
        }

        public void __xxx_x_xxxxx__xx_____xx()
        {
            // Passes the current node (possibly null) to the status callback, if one is set.
            _x_x_x_____x_xxxxxx____?.Invoke(__x_x_xx_xxxx_____x_xx__);
        }
        #region extracted methods

        /// <summary>
        /// Capitalizes one word. Empty input is returned as is. A single character is uppercased. A
        /// word that is entirely uppercase keeps its first letter and lowercases the rest, so
        /// "HELLO" becomes "Hello" and "ABC1" becomes "Abc1". Any other word only gets its first
        /// letter uppercased, so "iPhone" becomes "IPhone". ToUpper and ToLower use the current
        /// culture, and null input throws.
        /// </summary>
        private static string __xx__xx_xx__xx_xxx___x(string _x_x____x__xxxxxx_xx_x_)
        {
            if (_x_x____x__xxxxxx_xx_x_.Length < 1)
            {
                return _x_x____x__xxxxxx_xx_x_;
            }

            if (_x_x____x__xxxxxx_xx_x_.Length == 1)
            {
                return _x_x____x__xxxxxx_xx_x_.ToUpper();
            }

            if (_x_x____x__xxxxxx_xx_x_.ToUpper().Equals(_x_x____x__xxxxxx_xx_x_))
            {
                return _x_x____x__xxxxxx_xx_x_.Substring(0, 1).ToUpper() +
                       _x_x____x__xxxxxx_xx_x_
                           .Substring(1, _x_x____x__xxxxxx_xx_x_.Length - 1).ToLower();
            }

            return _x_x____x__xxxxxx_xx_x_.Substring(0, 1).ToUpper() +
                   _x_x____x__xxxxxx_xx_x_.Substring(1, _x_x____x__xxxxxx_xx_x_.Length - 1);
        }
        #endregion;

        /// <summary>
        /// Turns a display name into a URL path segment. The name is cut to at most 75 characters
        /// and reduced to letters, digits and spaces (char 32). It is then split on the separator
        /// characters returned by the XOR helper, and each piece is capitalized. The pieces are
        /// joined with no separator and the result is URL-encoded. For example, "a-b c!" is
        /// filtered to "ab c" before the split. Empty pieces from adjacent separators pass through
        /// the capitalizer unchanged. Null input throws.
        /// </summary>
        public static string _x__x__x___x_xx_x_xx__(string _xxx__xx____x_____x_)
        {
            _xxx__xx____x_____x_ =
                _xxx__xx____x_____x_.Substring(0, Math.Min(_xxx__xx____x_____x_.Length, 75));
            _xxx__xx____x_____x_ = new string((from character in _xxx__xx____x_____x_
                where char.IsLetterOrDigit(character) || character == 32
                select character).ToArray());
            var array = _xxx__xx____x_____x_.Split(
                _x_x_xxxxxx_xxxxxx__xxx_("²", "p\u0097N<\u0017ðN").ToCharArray());
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = __xx__xx_xx__xx_xxx___x(array[i]);
            }

            _xxx__xx____x_____x_ = string.Join("", array);
            return WebUtility.UrlEncode(_xxx__xx____x_____x_);
        }

        /// <summary>
        /// Instance overload: compares the item's brain id with this instance's current brain id,
        /// which is Guid.Empty when no node is set, so an item whose brain id matches gets the
        /// short form. It also appends the item's name as a slug.
        /// </summary>
        public string __xx___x___xx_xxx_x___x(_xx_xxx_x_xxxxxxx__x_x_ _x_x_xxx__x_xx_xxxx_____,
            string __xx____xxxx__x_x_xxxx, bool _xxx_xxx_____xxx__xx___x = false)
        {
            return __xx___x___xx_xxx_x___x(_xxxx____x__xx____x_x_x,
                _x_x_xxx__x_xx_xxxx_____.BrainId,
                _x_x_xxx__x_xx_xxxx_____.Id,
                _x_x_xxx__x_xx_xxxx_____._x__xx_xxxxxx____xxxxx_x,
                __xx____xxxx__x_x_xxxx, _xxx_xxx_____xxx__xx___x);
        }

        /// <summary>
        /// Static overload: passes Guid.Empty as the current id and forces the flag to true, so the
        /// short form is never chosen. No slug is appended, and a null base string leads to the
        /// logged error and an empty result.
        /// </summary>
        public static string __xx___x___xx_xxx_x___x(Guid _x__x______x__x__xx__x__, Guid _xx___xxx_xx_x___xxxxx_x,
            string __xx____xxxx__x_x_xxxx)
        {
            return __xx___x___xx_xxx_x___x(Guid.Empty, _x__x______x__x__xx__x__, _xx___xxx_xx_x___xxxxx_x,
                null, __xx____xxxx__x_x_xxxx, true);
        }

        /// <summary>
        /// Chooses between two URL shapes. When the flag is false and the item's brain equals the
        /// current brain, the result is the shared prefix, the formatted item id and an optional
        /// "/slug", and the base string is ignored. Otherwise the base string is required, and the
        /// result is prefix, base, a separator, the formatted brain id, a second separator, the
        /// formatted item id and the optional slug. A null slug source omits the "/slug" part
        /// entirely.
        /// </summary>
        private static string __xx___x___xx_xxx_x___x(Guid __xxx_x_xx_xx_xxxx_xxxxx, Guid _x__x______x__x__xx__x__,
            Guid _xx___xxx_xx_x___xxxxx_x, string _x__x__x_x_xxxx_xx_xx_x_,
            string __xx____xxxx__x_x_xxxx, bool _xxx_xxx_____xxx__xx___x = false)
        {
            if (!_xxx_xxx_____xxx__xx___x && _x__x______x__x__xx__x__ == __xxx_x_xx_xx_xxxx_xxxxx)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx +
                       WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x___xxxx___xxx_x_x__x_.__xx_x__xx_xx__xx_x___x_(
                           _xx___xxx_xx_x___xxxxx_x) +
                       ((_x__x__x_x_xxxx_xx_xx_x_ != null)
                           ? ("/" + _x__x__x___x_xx_x_xx__(_x__x__x_x_xxxx_xx_xx_x_))
                           : "");
            }

            // A null base string cannot form the long shape, so the method logs an error and
            // returns an empty string rather than throwing.
            if (__xx____xxxx__x_x_xxxx == null)
            {
                _xxx___x_xxx_x__x_x_x_.____xx____x____xx_______(
                    _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        _x_x_xxxxxx_xxxxxx__xxx_(
                            "¹\u009AhoSj~OC`S-<7?*)\u0005\u001D\u0011ÔÚÃ¶øÜÛ×Ú´¢ªõ½Ã\u0098\u0094\u0095osk]sP^\u0011^P4m$:\u0011\u001D\u0015W\níãæýÉÜ\u008FÚÔª\u00A0ò¿\u0092\u0088\u0083Õ\u0093pcwk\0E\\TU-",
                            "´Çê\u008DvÁ")));
                return "";
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx +
                   __xx____xxxx__x_x_xxxx +
                   _x_x_xxxxxx_xxxxxx__xxx_("«", "ççT`ª¢Ô\u0098Ä¬\u0093¾¶") +
                   WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x___xxxx___xxx_x_x__x_.__xx_x__xx_xx__xx_x___x_(
                       _x__x______x__x__xx__x__) +
                   _x_x_xxxxxx_xxxxxx__xxx_("z", "z")
                   + WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x___xxxx___xxx_x_x__x_.__xx_x__xx_xx__xx_x___x_(
                       _xx___xxx_xx_x___xxxxx_x) +
                   ((_x__x__x_x_xxxx_xx_xx_x_ != null)
                       ? ("/" + _x__x__x___x_xx_x_xx__(_x__x__x_x_xxxx_xx_xx_x_))
                       : "");
        }

        public bool ___xx_xxx____xx___xxx_x_
        {
            get;
            private set;
        }

        public bool _______x____x___xxxxxx_x
        {
            get;
            private set;
        }

        public double __xxx___x__xx____xxx__x { get; set; }

        /// <summary>
        /// Assigned once in the constructor from Guid.NewGuid, so each instance has its own
        /// identity independent of the node it shows.
        /// </summary>
        public Guid ___xxxx___xxxxxx____x_xx
        {
            get;
            private set;
        }

        public WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____.__x____x___x_x_x____x_ ___xx_x_xx____xxxx__x__x
        {
            get;
            private set;
        }

        public WelreLio.____xxxxx_x_x__x_x___._xx_____xx__xxx___xx_xxx._xxx__x_xx_xxx_xxxxx___ _x_xxxx_x_____xxxxxxx__
        {
            get;
            private set;
        }

        public _x__xxxxxxx___xx_x _x_x_xx_xx_x__x_____x_x_
        {
            get;
            protected set;
        }

        /// <summary>
        /// Null whenever the node property is null, because of the null-conditional access.
        /// </summary>
        public _xxxx____x_xx__xx____x __x_x_xx_xxxx_____x_xx__
        {
            get
            {
                return _x_x_xx_xx_x__x_____x_x_?
                    .___xxxxxx_______xxx_x;
            }
        }

        /// <summary>
        /// Falls back to Guid.Empty when no node is set, which the URL builder treats as a normal
        /// brain id in its equality test.
        /// </summary>
        public Guid _xxxx____x__xx____x_x_x
        {
            get
            {
                if (_x_x_xx_xx_x__x_____x_x_ == null)
                {
                    return Guid.Empty;
                }

                return _x_x_xx_xx_x__x_____x_x_.___xxxxxx_______xxx_x.___xxx____xxx___xx__x___;
            }
        }

        /// <summary>
        /// Has no null check, so reading it before the node property is assigned throws a
        /// NullReferenceException.
        /// </summary>
        protected WelreLio.____xxxxx_x_x__x_x___.__x_x_x_x_xx_xxx_x____x_._xx_x__x_x_x__x_x_xxx __x____x__xx_xxx__xxxx__ {
            get
            {
                return _x_x_xx_xx_x__x_____x_x_
                    .___xxxxxx_______xxx_x
                    .___xxxxxxxx__xx______x;
            }
        }

        public string ____x_x_xx_x_x__xx_x_xxx
        {
            get;
            protected set;
        }

        public _____xx_xx_x_xx_xx_xx_x_ _xx_x_____xxx_xx_x_xx
        {
            get;
            protected set;
        }

        public _x__x___x__xx_x_xx_xxxxx _xx__x___x_xxxx__xx_x
        {
            get;
            protected set;
        }

        protected WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x _xx_x_x_xx____x______x
        {
            get;
            set;
        }

        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_xx_x_xx___x_xx_x__x_._xx_xx___xx_xxx_x_x_x_ __xx_x___x__xx_____xxxx
        {
            get;
            private set;
        }

        /// <summary>
        /// Null when the property above is null.
        /// </summary>
        public WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ __xxx_x_xxxx_x_____x_x__
        {
            get
            {
                return __xx_x___x__xx_____xxxx?._xx_xx___x___x__xx_xx_xx;
            }
        }

        /// <summary>
        /// Returns null when no node is set. Otherwise it returns the node's raw value, passed
        /// through the optional transform field when one is assigned.
        /// </summary>
        public WelreLio._x__xx_xxx___x_xxxxx__xx.___x___x_x_x_xxxx_x_x __xx_x___x__xxxxxxx__
        {
            get
            {
                if (_x_x_xx_xx_x__x_____x_x_ == null)
                {
                    return null;
                }

                if (_x_xxx_xxx____x___xxx_xx != null)
                {
                    return
                        _x_xxx_xxx____x___xxx_xx(_x_x_xx_xx_x__x_____x_x_
                            .____x__xx___x_xxxxx_xx_x);
                }

                return _x_x_xx_xx_x__x_____x_x_.____x__xx___x_xxxxx_xx_x;
            }
        }

        private readonly object __x__xxx_x_x_xxxx__xx = new object();
        private readonly object _xxx_x_xxx__xx____x__x__ = new object();
        private readonly object _xx_xx___xx_xxxxxxxx_x__ = new object();
        private readonly Dictionary<Guid, DateTime> ___x___xx_xx_x____x_xx_ = new Dictionary<Guid, DateTime>();

        /// <summary>
        /// Stores each dependency in its matching field and gives the instance a new Guid.
        /// Registration with the second dependency comes last, so everything the registry might
        /// read is already set. Because it runs inside the base constructor, the derived class's
        /// constructor body has not run yet when the registry receives the instance.
        /// </summary>
        protected _x_x_x__xx_xxxx_xx__x_xx(
            WelreLio._x__xx_xxx___x_xxxxx__xx._x_xx_xxxx____xx___xx__x ___xx__x__x_xx_x___x_x__,
            _x_xx_xx_x_xxxx_x_x_xxx_ _____xxx_xxx___xxx____xx,
            IClientLogic ___x__xxxxxx_xx__x___x_x,
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.ISyncDataStore _x_x__x_x_x___xxxxx_x__,
            WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.___xxxxxxx_xxxxxx_xx_x_x _xxx_x_xx_x_xxx_xx__xx_,
            __xxxx_x__________x___xx ____xx___xxxx_____xxxxxx,
            WelreLio.____xxxxx_x_x__x_x___._xx_xx_x___x_x__xxx____.__x____x___x_x_x____x_ _xxx___xxxxx__x__x__xxx,
            WelreLio.____xxxxx_x_x__x_x___._xx_____xx__xxx___xx_xxx._xxx__x_xx_xxx_xxxxx___ _xxxxxxx__xx_____x___xxx,
            WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_ ___x_xx____xx_xx__xxx_x_,
            WelreLio._x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__._xx__xx____xx_x_x__xxx_ ____xxx_x_xxx_x__xxx__x,
            _xx_xxxx_xxxxxxxx_x__xxx __x_xxx____xxx___x_____x,
            IFileSystemEventProcessor ____x_xxxxxx_xx_x_xx_x_x,
            WelreLio._x__xx_xxx___x_xxxxx__xx.____x____x___xx_x_____x_.IBrainFilePathResolverFactory __x__x__x_x__x__xxx____x,
            WelreLio.__xx__xxxx___x_xxx_x.ISearcher __xxxxxx_xxxx________x_,
            IActivationPreventer _x_xx__x_xxx___xxx___xx_)
        {
            ___xxxx___xxxxxx____x_xx = Guid.NewGuid();
            _x_xxx_x_xx___x_x__xxxx = ___xx__x__x_xx_x___x_x__;
            __xxxx______xx_x_x___x = _____xxx_xxx___xxx____xx;
            __x____xx__x_xx__x_xxxx = ___x__xxxxxx_xx__x___x_x;
            _xxx_xxxxx_x____x____x_ = _x_x__x_x_x___xxxxx_x__;
            ___xx_____x_xx_x_x___ = _xxx_x_xx_x_xxx_xx__xx_;
            _xx__x__xx__xxxx__xx_xx = ____xx___xxxx_____xxxxxx;
            ___xx_x_xx____xxxx__x__x = _xxx___xxxxx__x__x__xxx;
            _x_xxxx_x_____xxxxxxx__ = _xxxxxxx__xx_____x___xxx;
            _xx___x__x_xx__x_x_x = ___x_xx____xx_xx__xxx_x_;
            __xxx_xx_x__xx_xx___x_ = ____xxx_x_xxx_x__xxx__x;
            _x__xx_xxxx_xxxxxx_x____ = __x_xxx____xxx___x_____x;
            _x_xxx_x_x_x_x___xx__x__ = ____x_xxxxxx_xx_x_xx_x_x;
            _x_xx_x_xxx_xx_x_xxx_xx_ = __x__x__x_x__x__xxx____x;
            _x_______xx_x_x_xx__x___ = __xxxxxx_xxxx________x_;
            _xx_xxx_xxx_xx_x_xxx_x_x = _x_xx__x_xxx___xxx___xx_;

            // Passes this instance to the second dependency; any member the callee uses that
            // relies on the node property or on derived-class state may not be ready yet.
            _____xxx_xxx___xxx____xx.___xxxxxx___x_xx__x__x_x(this);
        }

        /// <summary>
        /// Calls the abstract hook with the caller's arguments unchanged. On any exception it logs
        /// a message with the argument's id, the string property set by the protected method below
        /// and the exception text. It then reports this instance to the second dependency with
        /// false and rethrows with a bare throw, so the original stack trace is kept.
        /// </summary>
        public void _____x_xx_xxx__x____x___(_xxxx____x_xx__xx____x __x____xx___x____x_xx___,
            string __xx_x___xxxxx_x____x_xx = null, bool _____x_xxxx_x_xx_____xx = false)
        {
            try
            {
                _xxxx_x_______x__xx__xx(__x____xx___x____x_xx___, __xx_x___xxxxx_x____x_xx,
                    _____x_xxxx_x_xx_____xx);
            }
            catch (Exception ex)
            {
                _xxx___x_xxx_x__x_x_x_.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                    _x_x_xxxxxx_xxxxxx__xxx_(
                        "î¬»µ°·\u0096\u0098\u0096\u0088kgw7\\WMZTa,:3}\u0010\u0004R\u001CøäëåèÊÅß\u0098Û³¿½µ\u0085É¹\u0099\u0097r-rtP\t",
                        "®0ycAT") +
                    $"{__x____xx___x____x_xx___.___xxx____xxx___xx__x___}" +
                    _x_x_xxxxxx_xxxxxx__xxx_("6?s^U\\'\n?9*\0\u0014\u0007@¡", "O½ÇC\u008F}") +
                    ____x_x_xx_x_x__xx_x_xxx +
                    _x_x_xxxxxx_xxxxxx__xxx_("pE)\u000B\u0019äøûÿòÊ\u0091\u0092", "") +
                    $"{ex}"));
                __xxxx______xx_x_x___x._xxx_xxxx___x____xxxx_x(this, false);
                throw;
            }
        }

        protected void _xx__xx__x_xx__xxxx___x_()
        {
            // Fills the string property that the error log in the public wrapper includes; it is
            // produced by a static helper called with the arguments 3 and 7.
            ____x_x_xx_x_x__xx_x_xxx =
                WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________.__xx_xx_x_x_x_x_xx_xxxxx(3, 7);
        }

        /// <summary>
        /// Keeps the two stored URL settings from moving to a lower version. When the node's flag
        /// is false it returns immediately. Otherwise it fetches the current values through the
        /// client logic and parses all four strings with System.Version.TryParse, which needs two
        /// to four numeric parts, so "2" fails. A failed parse uses a default from the XOR helper.
        /// A lower incoming value is replaced by the current string. When both pairs are equal
        /// nothing is written and no notification is sent.
        /// </summary>
        public void __x__xx__xx_xx_____x_x__(string ___xx__xxxx____xx__xx__x, string __x_xx_x__xxx__xx__x__xx)
        {
            if (!__x_x_xx_xxxx_____x_xx__
                    .____x_x__x_x_xxxxx_x_x_._xxx____xx___xxx_x_xx__)
            {
                return;
            }

            // Fills i and j with the currently stored values for the node's two identifiers; they
            // are compared against the two incoming strings below.
            __x____xx__x_xx__x_xxxx.___xxxxx_xx__xxx_x_x_x_x(__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__,
                __x_x_xx_xxxx_____x_xx__.___xxx____xxx___xx__x___, out var i, out var j);
            if (!System.Version.TryParse(i, out var result))
            {
                result = new System.Version(_x_x_xxxxxx_xxxxxx__xxx_("", "á\u0006gY,;\u0019\r<"));
            }

            if (!System.Version.TryParse(j, out var result2))
            {
                result2 = new System.Version(_x_x_xxxxxx_xxxxxx__xxx_("@YN«¼½ª", "§O\u009FÙu\u0081"));
            }

            if (!System.Version.TryParse(___xx__xxxx____xx__xx__x, out var result3))
            {
                result3 = new System.Version(_x_x_xxxxxx_xxxxxx__xxx_("", "\rA\u00829PÀ\u0098x"));
            }

            if (!System.Version.TryParse(__x_xx_x__xxx__xx__x__xx, out var result4))
            {
                result4 = new System.Version(_x_x_xxxxxx_xxxxxx__xxx_("qf\u007FxmJ[", "qf\u007FxmJ["));
            }

            // Example: stored "2.0" and incoming "1.5" give 1.5 < 2.0, so the argument becomes
            // "2.0". The parsed values still differ, so the setting is written back with "2.0".
            // Incoming "3.0" is kept and written as "3.0".
            if (result3 < result)
            {
                ___xx__xxxx____xx__xx__x = i;
            }

            if (result4 < result2)
            {
                __x_xx_x__xxx__xx__x__xx = j;
            }

            // Only the parsed values are compared here, so strings such as "2.0" and "2.0.0",
            // which parse to different Version objects, count as different.
            if (result3 == result && result4 == result2)
            {
                return;
            }

            if (result3 != result)
            {
                __xxx_xx_xxx_x_xxxxxx_x(BrainSettingKey.UrlSetting,
                    ___xx__xxxx____xx__xx__x);
            }

            if (result4 != result2)
            {
                __xxx_xx_xxx_x_xxxxxx_x(BrainSettingKey.WebApiUrl,
                    __x_xx_x__xxx__xx__x__xx);
            }

            // Runs only after at least one setting was written, and hands the node's settings
            // object to the notifier so it can act on the new values.
            __xxx_xx_x__xx_xx___x_
                ._______x_____x__xxx___(__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_);
        }
    }
}
