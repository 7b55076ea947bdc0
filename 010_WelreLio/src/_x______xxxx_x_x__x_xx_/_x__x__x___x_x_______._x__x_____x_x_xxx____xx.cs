/*
 * Represents one open brain session: it keeps the services it is given, a per-instance session id
 * and the state it gets from the brain manager when a brain is opened. Most getters read through
 * that loaded state, so they return null or Guid.Empty until the open method has run. Link
 * building turns an item's name into a short, title-cased, URL-encoded segment and joins it to the
 * item's ids. Version recording compares the given and stored client and data versions, writes the
 * newer values into the brain's settings and saves the brain. View state is read from and written
 * to a JSON file whose path the local-paths service derives from the brain id, and reading and
 * writing a file that is missing or unreadable is logged instead of thrown, except for one rethrow
 * case.
 */
using System;
using System.Linq;
using System.Net;
using WelreLio;
using WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_;
using System.Text.RegularExpressions;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;
using WelreLio._xxxxxx__xx__xx_xxxxxx;

namespace WelreLio._x______xxxx_x_x__x_xx_ {
	/// <summary>
	/// Represents an open brain file on the client device.
	/// </summary>
	public partial class _x___xx_x__xx__x_xx_xx {
		#region _x_xx_xx__xxx__x_x_xx_x_
		private static readonly _xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__.ILogger _x_xx_xx__xxx__x_x_xx_x_;
		#endregion
		#region __xx_x_____x_x____xx_x
		public static readonly string __xx_x_____x_x____xx_x;
		#endregion
		#region ___x_xx_x_____x__x__xxxx = null
		public const string ___x_xx_x_____x__x__xxxx = null;
		#endregion
		#region _x_xxxx_xx______x___x__
		public static readonly string _x_xxxx_xx______x___x__;
		#endregion
		#region __xx____xxxx___x___x____
		public static readonly string __xx____xxxx___x___x____;
		#endregion
		#region OpenFileScheme
		public static readonly string OpenFileScheme;
		#endregion
		#region BrainCommandScheme
		public static readonly string BrainCommandScheme;
		#endregion
		#region ___x___x___xx_x_xx_xxx
		/// <summary>
		/// Callback that the tab-name refresh method calls with the current brain, and only when it
		/// is assigned.
		/// </summary>
		public _x___xx_x__xx__x_xx_xx.UpdateTabNameHandler ___x___x___xx_x_xx_xxx;
		#endregion
		#region _____x_xx____x_x__x__x_
		/// <summary>
		/// Callback for the tab status refresh; it is skipped while unassigned, so leaving it null
		/// is allowed.
		/// </summary>
		public _x___xx_x__xx__x_xx_xx.UpdateTabBrainStatusHandler _____x_xx____x_x__x__x_;
		#endregion
		#region __x__xx_____x_xx____x___
		private static readonly WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx_xx__xxxxx_x_xxxxx_x[] __x__xx_____x_xx____x___;
		#endregion
		#region ____x___xxx_xx___x__x_x_ = 75
		/// <summary>
		/// Maximum number of characters of a name that the link-segment method keeps. Truncation
		/// happens before filtering, so the result can be shorter than this.
		/// </summary>
		private const int ____x___xxx_xx___x__x_x_ = 75;
		#endregion
		#region _xxxx_x_x_______xx__xxx = true
		private const bool _xxxx_x_x_______xx__xxx = true;
		#endregion

		#region -injected services-
		/// <summary>
		/// Services passed to the constructor and stored there; being readonly, they cannot be
		/// replaced afterwards.
		/// </summary>
		private readonly WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService _xxx_____xx__xx;
		private readonly _x_xxx_x__xx_xx_x_x_____ _xx__x_xx__xx____x___x__;
		private readonly _xx__x_xx_xxxx_xx___xx _xxx___xx___x_x_x_x__x_x;
		private readonly WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_._x_x__x__x_xxx__xx_x____ _x_x________x____xxx__xx;
		private readonly ___x_xxxxxx____xxxxx_xx _xxxx__xxxx__x______x_x;
		private readonly _x_x__x_x_x_______x_____ __xx_x_x_xxxxxxxxxxx_x_;
		private readonly ___x__xxx__xxx_x_xx___x_ ___x____xx__xxx__xx__x;
		private readonly WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_ _____xx_x__xx_xxxx____x_;
		private readonly WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.IBrainFilePathResolverFactory ____x__x_x_x__xxxx__x;
		private readonly WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_ ___x___xxx_x_x_x_x_x__xx;
		private readonly __xx_xxxxx___xxx__ __xxxx_xxx_xxxx__xx_x__;
		#endregion

		private static readonly System.Text.RegularExpressions.Regex ___x__x___xxx_xx_xxxx;
		#region __xxxx_xxxxxxx_x_xxx_x_ = 8
		private const int __xxxx_xxxxxxx_x_xxx_x_ = 8;
		#endregion
		#region ____x_xxx_x_xxxxxxxxx_x_
		public static EventHandler<WelreLio._x______xxxx_x_x__x_xx_._x__x_x_x_x____xxxx___x._x___x__x____x_x_xxx___x> ____x_xxx_x_xxxxxxxxx_x_;
		#endregion
		#region ___xxxx_x__xx___x_xxx_x_
		public event EventHandler<_____x_x_xx___xxxx__x_x> ___xxxx_x__xx___x_xxx_x_;
		#endregion
		#region __x_x_x_xx__xxx_x_xx__(_____x_x_xx___xxxx__x_x e)

		/// <summary>
		/// Raises ___xxxx_x__xx___x_xxx_x_ with this session as sender, and only when a handler is
		/// attached.
		/// </summary>
		private void __x_x_x_xx__xxx_x_xx__(_____x_x_xx___xxxx__x_x e) {
			if (___xxxx_x__xx___x_xxx_x_ != null) {
				___xxxx_x__xx___x_xxx_x_(this, e);
			}
		}
		#endregion
		#region __xx__xx_x_xxx__x_x____
		public event EventHandler<_xxxx__xx_xxxxx_xxx__x_x> __xx__xx_x_xxx__x_x____;
		#endregion
		#region ____xxx_______x_x_x_x(_xxxx__xx_xxxxx_xxx__x_x e)

		private void ____xxx_______x_x_x_x(_xxxx__xx_xxxxx_xxx__x_x e) {
			__xx__xx_x_xxx__x_x____?.Invoke(this, e);
		}
		#endregion
		#region _x__x____xxxxx_x_x_xxxx
		public event EventHandler _x__x____xxxxx_x_x_xxxx;
		#endregion
		#region _x__xxxx_x_x__xxx_xx__x(EventArgs e)

		private void _x__xxxx_x_x__xxx_xx__x(EventArgs e) {
			// The handler is copied to a local so that the null check and the call use the same
			// delegate instance.
			EventHandler handler = _x__x____xxxxx_x_x_xxxx;
			if (handler != null) {
				handler(this, e);
			}
		}
		#endregion

		#region _xx___xx__xx__xx_x_x_xxx(string cipherText, string key)
		/// <summary>
		/// XORs each character with a value derived from the first four characters of the key.
		/// Because that value depends only on the key and the position, applying it twice with the
		/// same key returns the input.
		/// </summary>
		private static string _xx___xx__xx__xx_x_x_xxx(string cipherText, string key) {
			// The sum of four character codes is cast to char, so it wraps modulo 65536.
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = cipherText.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				// % binds tighter than ^, so each character is XORed with (seed + 7·i) % 255. For
				// a seed of 300, the character at index 2 is XORed with (300 + 14) % 255 = 59.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		#endregion
		#region _xxxx_____x_xxx____xx___()

		/// <summary>
		/// Pushes the current brain to the tab-name callback. While no brain is loaded, the value
		/// passed is null.
		/// </summary>
		private void _xxxx_____x_xxx____xx___() {
			if (___x___x___xx_x_xx_xxx != null) {
				___x___x___xx_x_xx_xxx(_xxxxx__x__x_x___xxx_x._x__x_____x_x_xxx_____xx);
			}
		}
		#endregion
		#region __x_____xxx__x__x___x_()
		/// <summary>
		/// Refreshes welrelio's status in its tab.
		/// </summary>
		public void __x_____xxx__x__x___x_() {
			if (_____x_xx____x_x__x__x_ != null) {
				_____x_xx____x_x__x__x_(_xxxxx__x__x_x___xxx_x.__x__xxx__x___xx_xxxx);
			}
		}
		#endregion
		#region ____xxx_x_x__x___x_x_xx(string word)

		/// <summary>
		/// Capitalizes the first letter of a word; a word written all in capitals gets the rest in lower case.
		/// </summary>
		private static string ____xxx_x_x__x___x_x_xx(string word) {
			// An empty word, such as one produced by two adjacent separators when splitting, is
			// returned unchanged.
			if (word.Length == 0) {
				return word;
			}
			if (word.Length == 1) {
				return word.ToUpper();
			}
			// Only the first character is upper-cased. The rest keeps its case unless the whole
			// word is already upper case.
			string first = word.Substring(0, 1).ToUpper();
			string rest = word.Substring(1);
			// "ABC" becomes "Abc", while "aBc" becomes "ABc". A word of digits, such as "12",
			// equals its upper-case form, so its rest is lower-cased, which has no effect.
			if (word.ToUpper().Equals(word)) {
				rest = rest.ToLower();
			}
			return first + rest;
		}
		#endregion
		#region _x__xx_x_xxx_xx_xxxxx(string name)

		/// <summary>
		/// Turns a name into a shortened, title-cased and URL-encoded link segment.
		/// </summary>
		public static string _x__xx_x_xxx_xx_xxxxx(string name) {
			// Truncates first to ____x___xxx_xx___x__x_x_ characters: a 100-character name keeps
			// 75, and a shorter name is kept whole.
			name = name.Substring(0, Math.Min(name.Length, ____x___xxx_xx___x__x_x_));
			// Keeps only letters, digits and spaces, so "a-b c!" becomes "ab c".
			name = new string(name.Where(c => char.IsLetterOrDigit(c) || c == ' ').ToArray());
			// Splits on the characters produced by decoding the separator string. Each piece is
			// then capitalized separately.
			string[] words = name.Split(_xx___xx__xx__xx_x_x_xxx("\u0005", "GÉ\u001Eõ").ToCharArray());
			for (int i = 0; i < words.Length; i++) {
				words[i] = ____xxx_x_x__x___x_x_xx(words[i]);
			}
			// Pieces are joined with no separator, so the words run together in title case.
			name = string.Join("", words);
			// UTF-8 URL encoding turns the non-ASCII letters that passed the filter into percent
			// escapes, for example "é" into "%C3%A9".
			return WebUtility.UrlEncode(name);
		}
		#endregion
		#region ______x_xx_x_x_x__x_xx_x(____xx__xx_x___x_xxxx_x_ item, string linkBase, bool fullLink)

		/// <summary>
		/// Builds the link to an item of this or another brain.
		/// </summary>
		public string ______x_xx_x_x_x__x_xx_x(WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ item, string linkBase, bool fullLink = false) {
			// A short link is built only when a full link was not requested and the item belongs
			// to the brain open in this session. Otherwise the long form, which includes the brain
			// id, is used. The item is cast to two other types to read BrainId and Id.
			if (!fullLink && ((WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)item).BrainId == ____xxxx_x_xx_x__x____) {
				string itemId = WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_____xxx____xxxxx._x_xx_x___x_xx__x__xxxxx(((WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id);
				// The short form is the share prefix, the converted item id, "/" and the name
				// segment. It needs no link base.
				return WelreLio.___xx_x_x_x_x__xx____x__.WebLinks.SharePrefix + itemId + "/" + _x__xx_x_xxx_xx_xxxxx(item._xx_____x_xxxxx_x_x_xxxx);
			}
			// A link to another brain cannot be built without a link base, so the failure is
			// logged and an empty string is returned instead of a partial link.
			if (linkBase == null) {
				_x_xx_xx__xxx__x_x_xx_x_._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("æÓÒ¥\u0085¼´µ\u008D¾\u0099\u0097u`faPJDZmm\nm1#\u0012\u000C\u0013\u0003\u001Bá¬òºÓÍÂÙÉ¡\u0083½ª\u0094Ç\u0088\u009A\u008E${sjTB\u000EAT,?60+F\u0001\u001D\u0015é©öåñÈ\u008CÜÎ©\u00AD½ö¿\u0096\u008A\u009B\u0097", "\u0084G+´Ö\u0004^"), new object[]{}), 131);
				return "";
			}
			string brainId = WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_____xxx____xxxxx._x_xx_x___x_xx__x__xxxxx(((WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._x__x__xxxxxx_x__x_x)item).BrainId);
			string id = WelreLio._xxxxxx__xx__xx_xxxxxx.__xx_____xxx____xxxxx._x_xx_x___x_xx__x__xxxxx(((WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__xx_xxxxx___xxxx_x)item).Id);
			// The long form is the share prefix, the link base, a decoded separator, the brain id,
			// another decoded separator, the item id, "/" and the name segment.
			return WelreLio.___xx_x_x_x_x__xx____x__.WebLinks.SharePrefix + linkBase + _xx___xx__xx__xx_x_x_xxx("\u0093", "") + brainId + _xx___xx__xx__xx_x_x_xxx("m", "") + id + "/" + _x__xx_x_xxx_xx_xxxxx(item._xx_____x_xxxxx_x_x_xxxx);
		}
		#endregion

		#region ___xxxx_xxx_x_x_xx__x_xx
		public bool ___xxxx_xxx_x_x_xx__x_xx {
			get;
			private set;
		}
		#endregion
		#region _x_xx_x_x_x_xxxx_
		public bool _x_xx_x_x_x_xxxx_ {
			get;
			private set;
		}
		#endregion
		#region _____x_xx___xxxx__xx__xx
		public double _____x_xx___xxxx__xx__xx {
			get;
			set;
		}
		#endregion
		#region __xx_x_x___xxxx_xx____
		/// <summary>
		/// Gets the id of this session.
		/// </summary>
		public Guid __xx_x_x___xxxx_xx____ {
			// Set only in the constructor, to a fresh Guid, so each instance gets its own id.
			get;
			private set;
		}
		#endregion
		#region __x__x_x__x_xxxxx_x__x
		public WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_._xx__x__xxx_x_xxxxxxx_ __x__x_x__x_xxxxx_x__x {
			get;
			private set;
		}
		#endregion
		#region _xx____xxxxxx_x_x_xxxx
		public WelreLio._x______xxxx_x_x__x_xx_.____x_x_xxx_xx_xxx___x_._xxxx_xx_xxxx__x___x_xx_ _xx____xxxxxx_x_x_xxxx {
			get;
			private set;
		}
		#endregion
		#region ___x_x_x_x__xxxxx_xx___x
		public _xx___xx_x______x__x_x_x ___x_x_x_x__xxxxx_xx___x {
			get;
			private set;
		}
		#endregion
		#region _xxxxx__x__x_x___xxx_x
		/// <summary>
		/// Null until the open method has loaded state for a brain.
		/// </summary>
		public ___x_x____xxx___x__xxxxx _xxxxx__x__x_x___xxx_x {
			get {
				if (___x_x_x_x__xxxxx_xx___x != null) {
					return ___x_x_x_x__xxxxx_xx___x._xx____x__x_x_xx__x_x_;
				}
				return null;
			}
		}
		#endregion
		#region ____xxxx_x_xx_x__x____
		/// <summary>
		/// Guid.Empty before a brain is opened. The short-link check in the link builder compares
		/// item brain ids against this value.
		/// </summary>
		public Guid ____xxxx_x_xx_x__x____ {
			get {
				if (___x_x_x_x__xxxxx_xx___x == null) {
					return Guid.Empty;
				}
				return ___x_x_x_x__xxxxx_xx___x._xx____x__x_x_xx__x_x_._x__xxxxxx__xxxx_x__;
			}
		}
		#endregion
		#region _xxx__xxx___xxx__xxxxx_
		/// <summary>
		/// Unlike the neighbouring getters, this one does not check for missing state, so it may
		/// only be read after the open method has set ___x_x_x_x__xxxxx_xx___x.
		/// </summary>
		private WelreLio._x______xxxx_x_x__x_xx_.__xxxxxx_xx__xx___xxx__._______x______xxxx_x____ _xxx__xxx___xxx__xxxxx_ {
			get {
				return ___x_x_x_x__xxxxx_xx___x._xx____x__x_x_xx__x_x_._x_xxxxxxx_xx_x___xxx_x;
			}
		}
		#endregion
		#region _x__x__xxx_x_x_x___x_x
		public _xx_x_x___xxx_x___x_____ _x__x__xxx_x_x_x___x_x {
			get;
			set;
		}
		#endregion
		#region ____xxxxxx_xx_x_xxxx__x_
		public ____x___xxxxx___x_xx____ ____xxxxxx_xx_x_xxxx__x_ {
			get;
			set;
		}
		#endregion
		#region ___xx_x_____xxxxxx___xxx
		public string ___xx_x_____xxxxxx___xxx {
			get;
			set;
		}
		#endregion
		#region ___x__x_xx__xx_x_xx_x__x
		public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_._xx__x_xx_x_xx_xx__xxxx.___x_x_x_x__xxxx_xx_ ___x__x_xx__xx_x_xx_x__x {
			get;
			private set;
		}
		#endregion
		#region _x____x_x_xxxx____x__xxx
		public WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.____xx__xx_x___x_xxxx_x_ _x____x_x_xxxx____x__xxx {
			get {
				// The cast to object makes this a reference null check that bypasses any ==
				// operator overloaded on the type.
				if ((object)___x__x_xx__xx_x_xx_x__x == null) {
					return null;
				}
				return ___x__x_xx__xx_x_xx_x__x.______xx_xxxxx_____x_x_x;
			}
		}
		#endregion
		#region _x___x_x__x____xx_x__xxx
		public WelreLio.___xx_x_x_x_x__xx____x__.__xxxx_____x_xx_xxxxxx_x _x___x_x__x____xx_x__xxx {
			get {
				if (___x_x_x_x__xxxxx_xx___x == null) {
					return null;
				}
				return ___x_x_x_x__xxxxx_xx___x.__xxxxx_xx___xxxx_x__xxx;
			}
		}
		#endregion

		private byte[] __x_x__xxx__x_xxx_xx = new byte[] { 0xEF, 0xBB, 0xBF };
		#region _x___xxx_x_____x_xx___xx = new object()
		private object _x___xxx_x_____x_xx___xx = new object();
		#endregion
		#region __xx_x_x____x______x___ = new object()
		private object __xx_x_x____x______x___ = new object();
		#endregion
		#region ___x__xxxx_xxx____xx_xxx = new Dictionary<Guid, DateTime>()
		private System.Collections.Generic.Dictionary<Guid, DateTime> ___x__xxxx_xxx____xx_xxx = new System.Collections.Generic.Dictionary<Guid, DateTime>();
		#endregion

		#region _x___xx_x__xx__x_xx_xx(...)
		/// <summary>
		/// Dependency injection constructor.
		/// </summary>
		public _x___xx_x__xx__x_xx_xx(WelreLio.___xx_x_x_x_x__xx____x__.UserMessageService platform, _x_xxx_x__xx_xx_x_x_____ brainManager, _xx__x_xx_xxxx_xx___xx brainInfoStore, WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_._x_x__x__x_xxx__xx_x____ fileService, ___x_xxxxxx____xxxxx_xx localPaths, WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_._xx__x__xxx_x_xxxxxxx_ brainView, WelreLio._x______xxxx_x_x__x_xx_.____x_x_xxx_xx_xxx___x_._xxxx_xx_xxxx__x___x_xx_ brainServices, _x_x__x_x_x_______x_____ options, ___x__xxx__xxx_x_xx___x_ dispatcher, WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_ attachmentStore, WelreLio.___xx_x_x_x_x__xx____x__._x_xx__xx__x___x___x_x_.IBrainFilePathResolverFactory filePathResolverFactory, WelreLio.___xx_x_x_x_x__xx____x__.__x__xx__xxxx___x_____xx._x_xx___xxxx_xx__xx_ brainSaver, __xx_xxxxx___xxx__ environment) {
			// A new session id is created for every instance, before any other field is set.
			__xx_x_x___xxxx_xx____ = System.Guid.NewGuid();
			_xxx_____xx__xx = platform;
			_xx__x_xx__xx____x___x__ = brainManager;
			_xxx___xx___x_x_x_x__x_x = brainInfoStore;
			_x_x________x____xxx__xx = fileService;
			_xxxx__xxxx__x______x_x = localPaths;
			__xx_x_x_xxxxxxxxxxx_x_ = options;
			___x____xx__xxx__xx__x = dispatcher;
			__x__x_x__x_xxxxx_x__x = brainView;
			_xx____xxxxxx_x_x_xxxx = brainServices;
			_____xx_x__xx_xxxx____x_ = attachmentStore;
			____x__x_x_x__xxxx__x = filePathResolverFactory;
			___x___xxx_x_x_x_x_x__xx = brainSaver;
			__xxxx_xxx_xxxx__xx_x__ = environment;
			// Registration with the brain manager runs last, so every field is already assigned
			// when the manager receives this instance.
			brainManager.__x_xxxx_xxx___x_x___x_x(this);
		}
		#endregion

		#region ____xx__xxx____xx_x__x(___x_x____xxx___x__xxxxx brain)
		/// <summary>
		/// Opens the given brain in this session.
		/// </summary>
		public void ____xx__xxx____xx_x__x(___x_x____xxx___x__xxxxx brain) {
			// Each open replaces the history and the helper object built from this session, so
			// nothing carries over from a previously opened brain.
			_x__x__xxx_x_x_x___x_x = new _xx_x_x___xxx_x___x_____();
			____xxxxxx_xx_x_xxxx__x_ = new ____x___xxxxx___x_xx____(this);
			// Logs the session id together with the id of the brain being opened.
			_x_xx_xx__xxx__x_x_xx_x_.____xx_xxxx___xxxx_xxx(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("ZtH\\FWQ-1;7\u0007G,\u0007\u001DêäÒ÷ñÒÈÌÏê²àª÷Å®\u0081\u009BkgYs6^\u001DN\u0013", "ºão\u00056ïåjRYù\u0080\u001A"), new object[] { __xx_x_x___xxxx_xx____, brain._x__xxxxxx__xxxx_x__ }), 223);
			// Every getter that reads through ___x_x_x_x__xxxxx_xx___x depends on the state the
			// manager returns here.
			___x_x_x_x__xxxxx_xx___x = _xx__x_xx__xx____x___x__._xx_xxx__x__x___x_xxx_xx(brain);
			// The brain's member is passed on only when the brain's flag is set and the member is
			// not null.
			if (brain._x_x____x__x__xx_x__xxx_.__x__xxx_______x_x__x && brain._x_xx___x____xxx___x_x_x != null) {
				____x___x__xx_xx_______(brain._x_xx___x____xxx___x_x_x);
			}
			// The view is told about this session only when one was supplied. The open itself does
			// not require a view.
			if (__x__x_x__x_xxxxx_x__x != null) {
				__x__x_x__x_xxxxx_x__x._x________xxx__x__xx_(this);
			}
		}
		#endregion
		#region ___x__xx_xxxxx_x___x_x__(string clientVersion, string dataVersion)

		/// <summary>
		/// Stores the newer of the given and the stored versions in welrelio's settings.
		/// </summary>
		public void ___x__xx_xxxxx_x___x_x__(string clientVersion, string dataVersion) {
			// Nothing is read or written unless the brain's flag is set.
			if (!_xxxxx__x__x_x___xxx_x._x_x____x__x__xx_x__xxx_.__x__xxx_______x_x__x) {
				return;
			}
			string storedClient, storedData;
			// Reads the stored client and data version strings for this brain through the info
			// store.
			_xxx___xx___x_x_x_x__x_x._xx_x_x_x_x_xx__xxx__(_xxxxx__x__x_x___xxx_x.__xx__xx__x_x_xxx__x_x_, _xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__, out storedClient, out storedData);
			System.Version storedClientVersion;
			// Values that fail to parse, whether stored or given, fall back to fixed versions, so
			// the comparisons below always have two parsed versions.
			if (!System.Version.TryParse(storedClient, out storedClientVersion)) {
				storedClientVersion = new System.Version(_xx___xx__xx__xx_x_x_xxx("sdavoH]", "É9xÇ\tQ{ûn"));
			}
			System.Version storedDataVersion;
			if (!System.Version.TryParse(storedData, out storedDataVersion)) {
				storedDataVersion = new System.Version(_xx___xx__xx__xx_x_x_xxx("", "ÍÒ#E³"));
			}
			System.Version newClientVersion;
			if (!System.Version.TryParse(clientVersion, out newClientVersion)) {
				newClientVersion = new System.Version(_xx___xx__xx__xx_x_x_xxx("\u0089î÷àåòÓ", "\u001AÉ»\u001Aµ"));
			}
			System.Version newDataVersion;
			if (!System.Version.TryParse(dataVersion, out newDataVersion)) {
				newDataVersion = new System.Version(_xx___xx__xx__xx_x_x_xxx("ÇÐ6#$5\u0012", "×¬)J\u0084é\u001B¿"));
			}
			// Keeps the higher of the two strings: if 1.2 is given and 1.5 is stored,
			// clientVersion becomes the stored "1.5".
			if (newClientVersion < storedClientVersion) {
				clientVersion = storedClient;
			}
			if (newDataVersion < storedDataVersion) {
				dataVersion = storedData;
			}
			// A write happens whenever a parsed version differs, including when the given version
			// is lower. In that case the stored string is simply written back.
			if (newClientVersion != storedClientVersion || newDataVersion != storedDataVersion) {
				System.Collections.Generic.List<WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.___x_x_x__x_x__x__xx___x> settings = __xxxxxx_x_xxx__xx_xx__x()._x_x___x____xx_xxxx__xxx;
				if (newClientVersion != storedClientVersion) {
					// Each setting is written only if its own version changed, so an unchanged
					// data version leaves its entry untouched.
					_____xx__xxxx_xxxx___xx(settings, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.BrainSettingKey.ClientVersion, clientVersion);
				}
				if (newDataVersion != storedDataVersion) {
					_____xx__xxxx_xxxx___xx(settings, WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_.BrainSettingKey.DataVersion, dataVersion);
				}
				// The brain is saved once, after both settings have been updated.
				___x___xxx_x_x_x_x_x__xx.______x___xx___x_xxxx_xx(_xxxxx__x__x_x___xxx_x._x_x____x__x__xx_x__xxx_);
			}
			return;
		}
		#endregion
		#region _x__xx_x____xxxx__xxx_xx()

		/// <summary>
		/// Reads the saved view state of welrelio from the local state file and applies it.
		/// </summary>
		public void _x__xx_x____xxxx__xxx_xx() {
			// The state file path is derived from the brain id, so a brain must be open first.
			string statePath = _xxxx__xxxx__x______x_x.___x_xx_x__x_xx__xx_xx_x(_xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__);
			WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_._x__xx___x___xx___x_xxxx state = null;
			string json = null;
			// A missing file leaves state null, and the null state is still applied below.
			if (System.IO.File.Exists(statePath)) {
				try {
					json = System.IO.File.ReadAllText(statePath);
					state = Newtonsoft.Json.JsonConvert.DeserializeObject<WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_._x__xx___x___xx___x_xxxx>(json);
				} catch (System.Exception ex) {
					// A read or parse failure is logged, and the method continues with whatever
					// state was obtained, which is normally null.
					_x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "_»0yÑÐc¤0ÒW²þ\u0016;") + statePath + _xx___xx__xx__xx_x_x_xxx("U", "kRBuz½¶ÝÉ") + string.Format("{0}", (object) ex), new object[]{}), 286);
				}
			}
			try {
				// Applying the state may itself throw, for example on values that no longer fit
				// the brain.
				_x_____x__xx_xxx_x_xx__(state);
			} catch (System.Exception ex) {
				_x_xx_xx__xxx__x_x_xx_x_._xxxxxx_xxx____________x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "\u0001Q\"º`]î\u0085") + string.Format("{0}", (object) ex) + _xx___xx__xx__xx_x_x_xxx("X*\u0005\u0015\u0007\u0014\u0010êðôüÏÊÈÌè¶¨¤²äÅ", "i\u007F81Ð") + json, new object[]{}), 293);
				// If a loaded state could not be applied, the method logs and retries with null.
				// If applying null already failed, nothing else can be tried, so the exception is
				// rethrown.
				if (state != null) {
					_x_xx_xx__xxx__x_x_xx_x_.___xx__x__xx___x__x_x_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("", "N\u0011\u00AD¾þ\u0081_ß"), new object[]{}), 295);
					_x_____x__xx_xxx_x_xx__(null);
				} else {
					_x_xx_xx__xxx__x_x_xx_x_.___xx__x__xx___x__x_x_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("4\u000CóæèÈóÃÕçÏ£½µ÷ª\u008D\u009E\u0096\u008D\"lht{UXZU/h8?)\u000CK\u0002\u0015åÿÝáý×Ï\u0091ÖÊª¡øû\u0096\u0081\u0082\u0098\u0089ocs", ""), new object[]{}), 298);
					// A bare throw keeps the original stack trace.
					throw;
				}
			}
			return;
		}
		#endregion
		#region ___x_xxx_x__xx_xx_x_x_xx()

		/// <summary>
		/// Writes the current view state of welrelio to the local state file.
		/// </summary>
		public void ___x_xxx_x__xx_xx_x_x_xx() {
			// Without a view or a focused item there is nothing to record, so the existing file is
			// left as it is.
			if (__x__x_x__x_xxxxx_x__x == null || __x__x_x__x_xxxxx_x__x.__x_x_xxxxx_x__x____x___ is null) {
				return;
			}
			string statePath = _xxxx__xxxx__x______x_x.___x_xx_x__x_xx__xx_xx_x(_xxxxx__x__x_x___xxx_x._x__xxxxxx__xxxx_x__);
			// Fills the view's state object with the focused item's id and type, the active
			// thought and the past thought ids before serializing it.
			WelreLio._x______xxxx_x_x__x_xx_._xxxx_x___x___xxxxxxx_x_._x__xx___x___xx___x_xxxx state = __x__x_x__x_xxxxx_x__x.__x_x_x_xxx__x_xx_x_xxx_;
			var focusedItem = __x__x_x__x_xxxxx_x__x.__x_x_xxxxx_x__x____x___;
			state.FocusedItemId = focusedItem.Id;
			state.FocusedItemType = focusedItem.______x_x__x_xx__xxx_xx_;
			state.ActiveThoughtId = __x__x_x__x_xxxxx_x__x.__x______xx__x_x_x_x_xx;
			// The history exists only after the open method has run, so this method relies on a
			// brain having been opened.
			state.PastThoughtIds = _x__x__xxx_x_x_x___x_x._xx___xxx___x_xx____xx__();
			try {
				string json = Newtonsoft.Json.JsonConvert.SerializeObject(state);
				// Overwrites the whole file with the new JSON.
				System.IO.File.WriteAllText(statePath, json);
			} catch (System.Exception ex) {
				// Serialization or write errors are logged and not rethrown, so a failed save does
				// not interrupt the caller.
				_x_xx_xx__xxx__x_x_xx_x_._x___x_x_xxx_xxx_xxx_x(WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(_xx___xx__xx__xx_x_x_xxx("ÝçÅÈÄÏ«¦¾÷½\u0084\u0099\u0094\u0092v)g\u007FwII\u0013I$:&71\r\u0011\u001B\u0017ç§ÞùùÛúÔÊÌ¯¾\u00A0¾\u008C\u009D¥\u0084\u009Bt^`zVL\u0010", "") + statePath + _xx___xx__xx__xx_x_x_xxx("¤", "OpôÏ:L\u0004:\u0001\u008BQñ0") + string.Format("{0}", (object) ex), new object[]{}), 325);
			}
		}
		#endregion
	}
}
