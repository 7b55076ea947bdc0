/*
 * Abstract partial base class that holds the services a concrete implementation is built with, and
 * the shared state (the current holder object, an instance Guid and events) that its helpers read.
 * The constructor stores every dependency and then registers the new instance with the injected
 * coordinator. The virtual flow is a public wrapper that calls an abstract open hook and logs and
 * rethrows on failure. Static helpers turn a display name into a URL-encoded slug and build
 * in-brain or external thought links from Guids. A version routine only ever raises the stored
 * minimum read and write versions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
	public abstract partial class _xxx__xxx__x____x____x__
	{
		protected static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger _xxx___x___x____x_xx_x__ = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xx__x_xxxx_xxxx(typeof(_xxx__xxx__x____x____x__));

        /// <summary>
        /// Computed once per process from the on-disk location of the executing assembly, through a
        /// helper in this namespace.
        /// </summary>
        public static readonly string __x__x___xxx________x__x = WelreLio.____xx_x_xxxxx_xxxxx___.___x_x__x_x_x_x__x__x.___xxxxx__x__x_xxxxxx___(Assembly.GetExecutingAssembly().Location);

		public const string ___xx_xx__x_xxx___x_xx_ = null;

        private static readonly string _x_xxx________x____xxxx;

        private static readonly string __x____xx_x_x_xx__xxxxx;
		
        public static readonly string _x_xxx__xx__x_xx;

        public static readonly string __x___xx_xxx_____xx__x;

        /// <summary>
        /// Optional callback used by the tab-name raiser below; it may stay null, so every
        /// invocation goes through a null-conditional call.
        /// </summary>
        public _xxx__xxx__x____x____x__.UpdateTabNameHandler _xxx_______xx_x_xxx_xxx_;

        public _xxx__xxx__x____x____x__.UpdateTabBrainStatusHandler __xx___xx___x__x__xx_x;

        private const int __xx__x___xxxxxxxxxx____ = 100;

        private const int __x_x_xxx__xxxxx_xxxx_ = 100;

        private static readonly string _xx_xxx_x______xx_x_x_x_;

        private static readonly string _x___x__x___xxxxxxxxxxx_;

        public static readonly Dictionary<string, string[]> _xxxx___x_x_x___x__x___;

        protected static readonly WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__x___x__xx_x_xx_xx_xxxx[] ___x_x_x_x_x_x_xxxxxxx_x;

		private const int _xxx_____xx_____xx____x = 75;

		protected const bool _x__x_xxx__x__x__xx_x = true;

		protected readonly WelreLio._xxxxxx___xxx____xx_x__x._x____xxxxxx____x_x_x__x _x__xxx___xxx_x__x__x_;

        protected readonly IClientLogic __x____xx__xx_____x_xx_x;

		private readonly WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.ISyncDataStore _x_xxxxxx_____x__x__xx_;

        protected readonly _xxxxx_x_xxxxxx___xxx_ _xxx_x_xxx____xxxxxx_xx;

        protected readonly WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ _xx__x_xxxxxxxxx__xxxx__;

		private readonly _x__xx_xx__x_x__x_x__x_ _x____xx_x____x__x_x__;

		private readonly WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo ___xx_xxxxxxxx_x_x____x;

		private readonly WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___ ____x_xxx__xxxxxxx____xx;

        protected readonly _xx_xxxx_xx_x_x____x___ _x_xxx___x___xx_xx_xxx_;

        protected readonly IFileSystemEventProcessor _xxxxx_x__xx__x_xxx_xxx_;

        protected readonly WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.IBrainFilePathResolverFactory __xxx_xxxxx_xxx_xx___x_;

        protected readonly WelreLio._xxx_x_x_x_xx___xx___xx.ISearcher _xx_xxx_xxxx_xx__xxxx_xx;

        protected readonly IActivationPreventer _xx_x__x___xxxxxxx_x_;

        protected string _x__xxx_____xx__xxx__;

        /// <summary>
        /// Optional transform applied by the getter near the end of the property list; when null,
        /// that getter returns the holder's value unchanged.
        /// </summary>
        public Func<WelreLio._xxxxxx___xxx____xx_x__x.__xx___xxxx_____xxxx__x_, WelreLio._xxxxxx___xxx____xx_x__x.__xx___xxxx_____xxxx__x_> ___xxx__x___x__xx_xxx_;

        private static readonly System.Text.RegularExpressions.Regex __xxxxxx__xxxxx_x___x_x;

		private const int _xxx_xx_x_x_xxxxx_xxxxxx = 8;

		/// <summary>
		/// A public static delegate field rather than an event, so any code can replace or invoke
		/// it directly and it is shared by every instance.
		/// </summary>
		public static EventHandler<WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx.__x__x_xx_xx__x_x____x_> ___xxx_xx_x____xx_xxx_x_;

		public event EventHandler<__xxxxx_x___xx__xxxxx> _x___xx_x__x_____xx_x_x;

        /// <summary>
        /// Raises the event through a null-conditional invoke, so nothing happens when no handler
        /// is attached.
        /// </summary>
        protected void _xxx_x__x___x__xx_x_x_(__xxxxx_x___xx__xxxxx __x___x__xxx__xx__x___x)
	    {
		    _x___xx_x__x_____xx_x_x?.Invoke(this, __x___x__xxx__xx__x___x);
	    }

		/// <summary>
		/// Abstract hook that does the actual work for the public wrapper further down; that
		/// wrapper adds failure logging and the coordinator callback around it.
		/// </summary>
		protected abstract void _xx_xx_x_xx_xxxx__x_x_x_(_x__xx_xxx_xxxxxx__xx_ _x_xx_xxxx_xxx_x__x_x_xx, string _xx___x__xxxxxxx_x____x = null, bool _xxx_xx_______xx___xxx_x = false);

        public abstract WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xx_x_xx_x__x__x_____x_(Guid _x__x_x____xx_x_xx_x_, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x __xx_x______x__xx_x_xxx, string _xxx_xx__x_____xx_x_x, bool _x_x__x_xx_xxx_xxxxx, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x____xx_xxxxxx____ _xx_x_xxxx_xx_xxxx__xx_x);

        public event EventHandler<_x_x_x____x___x_x_x_x__> __xx_xx__xx__xx___x_xxxx;

        private void ___xxx_x_x___xxxx_xxx_(_x_x_x____x___x_x_x_x__ args)
        {
	        __xx_xx__xx__xx___x_xxxx?.Invoke(this, args);
        }

		public event EventHandler _xxxx__x____x_x_x_xx__;

		/// <summary>
		/// Copies the delegate to a local first, so a handler removed on another thread between the
		/// check and the call cannot cause a null invocation.
		/// </summary>
		private void _x_x_x_xxxx_xx__xxxxx_x(EventArgs args)
		{
			EventHandler handler = _xxxx__x____x_x_x_xx__;
			handler?.Invoke(this, args);
		}

		/// <summary>
		/// Passes the current holder's inner value to the tab-name callback; if the holder property
		/// is null, this line throws before the callback runs.
		/// </summary>
		private void _xx____x____x____x___xx()
		{
			_xxx_______xx_x_xxx_xxx_?.Invoke(_xxxxxx_x__xxxxxxxx_xxx_.__x_x_xx__x_xxx_x____xx_);
		}

		/// <summary>
		/// Sends the current brain object, which is null when no holder is set, to the status
		/// callback if one is attached.
		/// </summary>
		public void _x___xxx__x_xxxxxxx_x_x()
		{
			__xx___xx___x__x__xx_x?.Invoke(_xxxxxx_x__xxxxxxxx_xxx_);
		}

		protected abstract void ___x____x__x__xx__x_x_x(Guid __xxx_x__xx__xxx____x___, string __x__xxx__x_____xxxx__, out string _x_xx__x_x_xx__x__xx_x__, out string __x____x_xx_xxxxxxxx___x);

		protected abstract string _x_x__x_x__xx_x_x_xxx___(Guid ___x_x_x_____x_____);

		protected abstract HashSet<string> __x_xxxxx___x__x___x_xx(Guid _xx_xxxxx_x__x_xx_x__);

		public abstract void _xx_x_x_x__x_____x_x____(Guid __x_xx____xxx__xx____x_x, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x _xxx_xxx_xxx_xx____x_xx);

		public abstract string _xx_x_xxxx_x_x___x_xxx_x(bool __x__x__x_x_xx_xx_x__xx_ = false);

		protected abstract void _x_x______x__xxx__xxxx_x(string __x_xxx_x__xx___x_xx__x);

		protected abstract string _xx_xx_x__x_xx_x_xxx_x_x(string _x_xx__xx____x_x_x_x___);

		protected abstract void _xx_xx_xxxx_____xxx__x_x(WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__x_xx_x_xx__x_x_x__xx _xxx__xxxx____x_xx__xx__, string __x__xxxx__xxx_xx_x____, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x _x_x_xxx_xx__xxx_x_____);

		public abstract WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ _xxx_xxxx_x_x__x_____x_x(string ____x_xxx_x____x_____xxx, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx ____x_xx___x__x__xx____x, Dictionary<string, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xxxxxx____x___x__x_> __x__x_xx_xx___xx, __xxxx__x_x_xx_x__xx_x __x___x_xx__x__xx_, bool _x__xx_xx_xxxxxxxxxxx_x, params string[] _x_xxxxx_xxxxx______xx_);

		protected abstract WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.___xxx_xx_x__xxx_____x_ _x_xxxx__x__xxx____xxx_(WelreLio.____xx_x_xxxxx_xxxxx___.____xx__xxxx_xx_xxx_xxxx.__x__x_xx_xx__x_x____x_ _x__xx_xx__xx__x_xx_x_x_);

		public abstract WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _xxx___x_xx____xxxx__xx(Guid __x___xx_xxx_xx__x_xx___);

		public abstract WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses.__xxxxx___xxx_xxx_xxx_x_ _x_x_xxxxx_xxx____x_xx__(List<Guid> _x_xxxx_xx_x_xx_x__x____);

		protected abstract void _x_____x_x___x_xxxx__x_(bool _____xxxx_xxx__x____x__x);

		protected abstract string _____xx__xx_xx__xxxx____(Guid __xxx_x_x___xx_xxx_xx_x_);

		/// <summary>
		/// Symmetric XOR transform: the seed is the sum of the key's first four characters, and
		/// each character is XORed with (seed + i*7) % 255, because % binds tighter than ^. For
		/// example, if the first four key characters sum to 300, the character at i = 2 is XORed
		/// with (300 + 14) % 255 = 59. Applying the routine twice with the same key returns the
		/// input.
		/// </summary>
		private static string _xx__x_xxxxx_x_x_____x_x(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Capitalises the first character of a word. An empty word comes back unchanged and a
		/// single character is upper-cased. A word that is not entirely upper-case keeps the rest
		/// of its letters as they are ("iPhone" becomes "IPhone"), while an all-caps word has the
		/// rest lowered ("HELLO" becomes "Hello"). Digit-only words count as all-caps, so they pass
		/// through unchanged.
		/// </summary>
		private static string _xxxx_xxxx_xx_x_xx__xxxx(string word)
		{
			if (word.Length < 1)
			{
				return word;
			}
			if (word.Length == 1)
			{
				return word.ToUpper();
			}
			if (!word.ToUpper().Equals(word))
			{
				return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1);
			}
			return word.Substring(0, 1).ToUpper() + word.Substring(1, word.Length - 1).ToLower();
		}

		/// <summary>
		/// Builds a URL-safe slug from a name. It keeps at most the first 75 characters, drops
		/// everything except letters, digits and spaces, splits the result into words, capitalises
		/// each word, joins them with no separator and URL-encodes the result. Truncation happens
		/// before filtering, so a 100-character name is cut to 75 characters even if punctuation is
		/// removed afterwards.
		/// </summary>
		public static string ____x__x_xx__xx_x_xx_xx(string ______xxx_x_xxxxxx____)
		{
			______xxx_x_xxxxxx____ = ______xxx_x_xxxxxx____.Substring(0, Math.Min(______xxx_x_xxxxxx____.Length, _xxx_____xx_____xx____x));
			______xxx_x_xxxxxx____ = new string(______xxx_x_xxxxxx____.Where((char c) => char.IsLetterOrDigit(c) || c == ' ').ToArray());
			string[] words = ______xxx_x_xxxxxx____.Split(_xx__x_xxxxx_x_x_____x_x("y", "").ToCharArray());
			for (int i = 0; i < words.Length; i++)
			{
				words[i] = _xxxx_xxxx_xx_x_xx__xxxx(words[i]);
			}
			______xxx_x_xxxxxx____ = string.Join("", words);
			return WebUtility.UrlEncode(______xxx_x_xxxxxx____);
		}

		/// <summary>
		/// Instance overload: compares the thought's BrainId with the current brain's id, so a
		/// thought in the open brain gets a short internal link and any other thought needs the
		/// given prefix.
		/// </summary>
		public string ______x_x___xx_xxx__x_xx(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx _xx____x_x____x__x_x__x_, string _x___x__xxxx__x_xx___x_, bool __x__x___x__xxx_xxx__xx_ = false)
		{
			return ______x_x___xx_xxx__x_xx(__xx_xx_xxxxx___xx_xxx__, _xx____x_x____x__x_x__x_.BrainId, _xx____x_x____x__x_x__x_.Id, _xx____x_x____x__x_x__x_.___x__xx____xxxxx_xxxx, _x___x__xxxx__x_xx___x_, __x__x___x__xxx_xxx__xx_);
		}

		/// <summary>
		/// Static overload with no current brain: it passes Guid.Empty and forceExternal true, so
		/// it always takes the prefixed branch, and because the thought name is null the link has
		/// no slug.
		/// </summary>
		public static string ______x_x___xx_xxx__x_xx(Guid _x_____x_xxxx____x_x_xx, Guid ____x__x_xx_xxxx_____x_, string _x___x__xxxx__x_xx___x_)
		{
			return ______x_x___xx_xxx__x_xx(Guid.Empty, _x_____x_xxxx____x_x_xx, ____x__x_xx_xxxx_____x_, null, _x___x__xxxx__x_xx___x_, forceExternal: true);
		}

		/// <summary>
		/// Builds the link from a fixed base constant. For a same-brain, non-forced request it is
		/// the base plus the formatted thought id. Otherwise it is the base, the prefix, the
		/// formatted brain id and the formatted thought id, with transformed separators between
		/// them. Either form gets "/slug" appended when a thought name is given.
		/// </summary>
		private static string ______x_x___xx_xxx__x_xx(Guid currentBrainId, Guid brainId, Guid thoughtId, string thoughtName, string linkPrefix, bool forceExternal = false)
		{
			if (!forceExternal && brainId == currentBrainId)
			{
				return $"{WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___}{WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(thoughtId)}{((thoughtName != null) ? $"/{____x__x_xx__xx_x_xx_xx(thoughtName)}" : "")}";
			}
			// A cross-brain link cannot be built without a prefix, so this case logs an error and
			// returns an empty string instead of throwing.
			if (linkPrefix == null)
			{
				_xxx___x___x____x_xx_x__.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_xx__x_xxxxx_x_x_____x_x("¥\u008E\u009D\u0098G~rsO|GYH##&\u0015\t\t\u0005 .ÏªôàïÃÎÀÞ¦é±÷¬\u0080\u0081\u009C\u008EgA\u007Fdj\u0005J\\Ha8.%)\u0001K\u0006\u0011ïòéýè\u0083ÆØÖÔæ«¦´\u008FÉ\u009F\u0083\u0096c\u007F4yPHYY", "¤YD¦M\u00089\u00AD")));
				return "";
			}
			return $"{WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_x_xxxx__x__xx_x___}{linkPrefix}{_xx__x_xxxxx_x_x_____x_x("&", "V\u0088Î[åCæb¦Pà2·C")}{WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(brainId)}{_xx__x_xxxxx_x_x_____x_x("³", "")}{WelreLio._xx_x__x__x_x__x_x_xx.____xxx__xx_x__x__x_x_xx.__x__xxx___x__x_xxxxx_xx(thoughtId)}{((thoughtName != null) ? $"/{____x__x_xx__xx_x_xx_xx(thoughtName)}" : "")}";
		}

        protected void _xx_x_xx___xx_x___xx___() {
			// Replaces the string property from a utility call with fixed arguments 3 and 7; the
			// failure log in the open wrapper includes this value.
			_x_x_x_xx___xxx__x__xx__ = WelreLio._xx_x__x__x_x__x_x_xx.__xxxxxxx_xxxx_xxxx_xxx._x_xx___xxx_xxx_xxxx_x_x(3, 7);
        }

        public bool _xxx____x_xx_x___xx__xx_ {
            get; private set;
        }

        public bool _____xxxxxx__xxx____x__ {
            get; private set;
        }

        public double _xx_xx_xxxxx__xx_xx__xx {
            get; set;
        }

		public Guid ____x_xx___xx_xxx_xxxx_ { 
            get; private set;
		}
		
        public WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.___xxx_x_xx___xx_xxxxx_x ___x__x_x__x_x_x_x__x_ {
            get; private set;
		}

        public WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_xx_xx_x__x_xx._xxxxx__xx___x___x__x__x _x___x_xx_x_xxxxxx____ {
            get; private set;
		}

        public __x__x_xxx_xxx____x_x _x_x____xxxx__xx__xxx_x { get; protected set; }

        /// <summary>
        /// Null-safe shortcut to the brain object inside the current holder; it yields null while
        /// no holder is set.
        /// </summary>
        public _x__xx_xxx_xxxxxx__xx_ _xxxxxx_x__xxxxxxxx_xxx_
        {
			get
            {
				return _x_x____xxxx__xx__xxx_x?.____xx____xx__x_xx__xxx_;
			}
		}

		/// <summary>
		/// Returns Guid.Empty rather than null when no holder is set; the same-brain test in the
		/// link builder relies on this value.
		/// </summary>
		public Guid __xx_xx_xxxxx___xx_xxx__
        {
			get
            {
				if (_x_x____xxxx__xx__xxx_x == null)
				{
					return Guid.Empty;
				}
				return _x_x____xxxx__xx__xxx_x.____xx____xx__x_xx__xxx_.__x_x__x_xx____x_x__x_xx;
			}
		}

        public string _x_x_x_xx___xxx__x__xx__ { get; protected set; }

        public _x_x_x_x__x___xx__xx_xx _xx_xx_xx_x_x___xxx_xx { get; protected set; }

        public __xxx__x___xxxxx__x__xx _x_xxxx_x_x__xx__xx__x_ { get; protected set; }

		protected WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx _xx_xxx__xxx__x__x_xx_ { get; set; }

        protected WelreLio.____xx_x_xxxxx_xxxxx___._x_xxx_xxx_x_xx____xx_xx._xxxxxxxx__x____x_____x ____x_x___x___xx___x____ {
	        get
	        {
		        return _x_x____xxxx__xx__xxx_x.____xx____xx__x_xx__xxx_._xxxx_xx_x_xx__xx_x__xx;
	        }
        }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_____xx_x____xxx_x_x.__x__xxxxx__x_xxx_____x _x____x_x___x_x____x_x__ { get; private set; }

        public WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx ___xx_xxxxxxxx_xx__x__
        {
            get
            {
                return _x____x_x___x_x____x_x__?.____xx_x_xxxxx_x_xxx;
            }
        }

        /// <summary>
        /// Each read constructs a new compiled Regex from the static pattern field, so callers that
        /// match repeatedly should keep the returned instance.
        /// </summary>
        public static System.Text.RegularExpressions.Regex _xx__xx_xx__x_x_xx_xx__ {
			get { return new System.Text.RegularExpressions.Regex(_xx_xxx_x______xx_x_x_x_, System.Text.RegularExpressions.RegexOptions.Compiled); }
		}

		public static System.Text.RegularExpressions.Regex __x__x_x__x____xx__xx_xx { get { return new System.Text.RegularExpressions.Regex(_x___x__x___xxxxxxxxxxx_, System.Text.RegularExpressions.RegexOptions.Compiled); } }
		
		/// <summary>
		/// Returns null without a holder. Otherwise it returns the holder's value, passed through
		/// the transform delegate when one is assigned.
		/// </summary>
		public WelreLio._xxxxxx___xxx____xx_x__x.__xx___xxxx_____xxxx__x_ _x_x_x_____xx_xxxx_xxxxx
		{
            get
            {
                if (_x_x____xxxx__xx__xxx_x == null)
                {
                    return null;
                }
                if (___xxx__x___x__xx_xxx_ != null)
                {
                    return ___xxx__x___x__xx_xxx_(_x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__);
                }
                return _x_x____xxxx__xx__xxx_x.__x__xxxx_x_____xx__;
            }
		}

		private readonly object _x_xxx___xxxx_x___xx___ = new object();

		private readonly object ____x_xxxxxxx_xx_xxxxxx = new object();

		private readonly object _xx_x__________xxx___x_ = new object();

		private readonly Dictionary<Guid, DateTime> _xxx_xx__xxxx_xxx__xxxxx = new Dictionary<Guid, DateTime>();

		/// <summary>
		/// Each instance gets a fresh Guid. Every dependency is stored before the last line hands
		/// this instance to the coordinator, so the coordinator sees all base fields populated,
		/// although a derived constructor body has not run yet.
		/// </summary>
		protected _xxx__xxx__x____x____x__(WelreLio._xxxxxx___xxx____xx_x__x._x____xxxxxx____x_x_x__x __xxx_xx__xxxxx____xxx_, _xxxxx_x_xxxxxx___xxx_ __x___x_xx___x_xx_x_x, IClientLogic ___x_x____xxxxxxxx_xx___, WelreLio._xxxxxx___xxx____xx_x__x.__xxxxxx__xx_______x___.ISyncDataStore _x___xx_xx_xxxxx_x__xx_, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.______xxx_x__x___xx____ _xxxx_x__x_xxxxxxx_xx, _x__xx_xx__x_x__x_x__x_ _xx_xxxx__x_______x__, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.___xxx_x_xx___xx_xxxxx_x __xx____x_xx__xxx_x_x__x, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_xx_xx_x__x_xx._xxxxx__xx___x___x__x__x ______xx___x_x_x______xx, WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo ___xx___x_xx_x_x_x___xx, WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._x_xx__x_x__x__xx_x___ __xxx_xxx__x_xx__xx_x___, _xx_xxxx_xx_x_x____x___ __xx___x_xxx_xxxxxx__xxx, IFileSystemEventProcessor _x_x_____x____xx_x__xxx_, WelreLio._xxxxxx___xxx____xx_x__x._x___x_x_xxx__xxx__x_x__.IBrainFilePathResolverFactory ____x_xx_xx__x_____x____, WelreLio._xxx_x_x_x_xx___xx___xx.ISearcher _x__x__x_x__x_xx___x___x, IActivationPreventer _x__x_xxx___x_x__x_x_xx_)
		{
			____x_xx___xx_xxx_xxxx_ = Guid.NewGuid();
			_x__xxx___xxx_x__x__x_ = __xxx_xx__xxxxx____xxx_;
			_xxx_x_xxx____xxxxxx_xx = __x___x_xx___x_xx_x_x;
            __x____xx__xx_____x_xx_x = ___x_x____xxxxxxxx_xx___;
            _x_xxxxxx_____x__x__xx_ = _x___xx_xx_xxxxx_x__xx_;
			_xx__x_xxxxxxxxx__xxxx__ = _xxxx_x__x_xxxxxxx_xx;
			_x____xx_x____x__x_x__ = _xx_xxxx__x_______x__;
			___x__x_x__x_x_x_x__x_ = __xx____x_xx__xxx_x_x__x;
			_x___x_xx_x_xxxxxx____ = ______xx___x_x_x______xx;
			___xx_xxxxxxxx_x_x____x = ___xx___x_xx_x_x_x___xx;
			____x_xxx__xxxxxxx____xx = __xxx_xxx__x_xx__xx_x___;
            _x_xxx___x___xx_xx_xxx_ = __xx___x_xxx_xxxxxx__xxx;
			_xxxxx_x__xx__x_xxx_xxx_ = _x_x_____x____xx_x__xxx_;
			__xxx_xxxxx_xxx_xx___x_ = ____x_xx_xx__x_____x____;
			_xx_xxx_xxxx_xx__xxxx_xx = _x__x__x_x__x_xx___x___x;
			_xx_x__x___xxxxxxx_x_ = _x__x_xxx___x_x__x_x_xx_;
            _xxx_x_xxx____xxxxxx_xx._xx__xxx__xx_xx_______x(this);
		}

		/// <summary>
		/// Calls the abstract hook with the same arguments. On any exception it logs the brain's
		/// id, the generated string property and the exception text, then notifies the coordinator
		/// with this instance and false. It rethrows with throw; so the original stack trace is
		/// kept for the caller.
		/// </summary>
		public void ______x_xxx_xxxx_x_____(_x__xx_xxx_xxxxxx__xx_ ____xxxx__xx_x__xx__xxx, string _xx_xx_x__xx___x__x__xxx = null, bool __xxx____xxxxx__xxx = false)
		{
			try
			{
				_xx_xx_x_xx_xxxx__x_x_x_(____xxxx__xx_x__xx__xxx, _xx_xx_x__xx___x__x__xxx, __xxx____xxxxx__xxx);
			}
			catch (Exception ex)
			{
				_xxx___x___x____x_xx_x__.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_($"{_xx__x_xxxxx_x_x_____x_x("\u0085¹¬\u0080\u008B\u009A\u0089vlb~pB\u000CqH !!v9\u0011\u000ER\rï§ëíÿÆÚÅÑÐ¨í°®\u0090\u0080\u009E\u0090ÞOc}o\u0002O_E\u001E", "©ß0\u0017c\u000F=")}{____xxxx__xx_x__xx__xxx.__x_x__x_xx____x_x__x_xx}{_xx__x_xxxxx_x_x_____x_x("\\YÕôïòùàÅßÌÚ¾¹îû", "xÇø9\u0004à\u0085©éå]Í\u008A")}{_x_x_x_xx___xxx__x__xx__}{_xx__x_xxxxx_x_x_____x_x("", "52K é8\u0008\u001A´")}{ex}"));
				_xxx_x_xxx____xxxxxx_xx._x_xx__x_____x_x_xxxxxx_(this, false);
				throw;
			}
		}

        /// <summary>
        /// Makes sure the brain's stored minimum read and write versions never go down. The method
        /// does nothing unless a flag on the brain's nested settings is set. Stored values come
        /// from the client logic, and any text that fails to parse, stored or requested, falls back
        /// to a fixed default version.
        /// </summary>
        public void __x_x__x__x___x___x__xxx(string _x_xx___xx____xx_xx_x__x, string _xx____x_xxx_x_x_xxxxx)
        {
	        if (!_xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x.__xx__x___xx_xxx_xx)
	        {
		        return;
	        }
	        __x____xx__xx_____x_xx_x._x_xxxxxx_xxx___xxx__x(_xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, _xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, out var storedReadText, out var storedWriteText);
	        if (!Version.TryParse(storedReadText, out var storedReadVersion))
	        {
		        storedReadVersion = new Version(_xx__x_xxxxx_x_x_____x_x("1&?8-\n\u001B", "-X=>A¯-S\nyî\u009D®\u0013"));
	        }
	        if (!Version.TryParse(storedWriteText, out var storedWriteVersion))
	        {
		        storedWriteVersion = new Version(_xx__x_xxxxx_x_x_____x_x("\u000Cmz\u007FhqV", "ê\u0088äãÍd\u0017)¨B}"));
	        }
	        if (!Version.TryParse(_x_xx___xx____xx_xx_x__x, out var requestedReadVersion))
	        {
		        requestedReadVersion = new Version(_xx__x_xxxxx_x_x_____x_x("Y^GPµ¢£", "W°êv\u001Bëo\u0099\u0013%«"));
	        }
	        if (!Version.TryParse(_xx____x_xxx_x_x_xxxxx, out var requestedWriteVersion))
	        {
		        requestedWriteVersion = new Version(_xx__x_xxxxx_x_x_____x_x("", "Z\u009D¸íÏr\u0019üO`"));
	        }
	        // A requested value lower than the stored one is replaced by the stored text. The
	        // parsed versions are not updated, so the inequality checks below still fire. For
	        // example, stored 2.0 with requested 1.5 rewrites the setting as "2.0", while stored
	        // 1.0 with requested 1.2 writes "1.2".
	        if (requestedReadVersion < storedReadVersion)
	        {
		        _x_xx___xx____xx_xx_x__x = storedReadText;
	        }
	        if (requestedWriteVersion < storedWriteVersion)
	        {
		        _xx____x_xxx_x_x_xxxxx = storedWriteText;
	        }
	        // When both parsed versions already match, nothing is written and the save call below
	        // is skipped.
	        if (requestedReadVersion == storedReadVersion && requestedWriteVersion == storedWriteVersion) return;
	        // Each setting is written only when its own version differs, under its matching
	        // BrainSettingKey, so changing one version leaves the other untouched.
	        if (requestedReadVersion != storedReadVersion)
	        {
		        __xx_x_x_x____xx__x__x_(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.BrainSettingKey.MinimumReadVersion, _x_xx___xx____xx_xx_x__x);
	        }
	        if (requestedWriteVersion != storedWriteVersion)
	        {
		        __xx_x_x_x____xx__x__x_(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.BrainSettingKey.MinimumWriteVersion, _xx____x_xxx_x_x_xxxxx);
	        }
	        // Runs once, after whichever setting writes were needed, passing the brain's nested
	        // settings object to the injected collaborator.
	        ____x_xxx__xxxxxxx____xx._xxx_xx___xxxxxxxxxxx_xx(_xxxxxx_x__xxxxxxxx_xxx_.__x_____xx__xxxx_____x);
        }
	}
}
