/*
 * Implements a delayed search over the typed text. Each new query flags the previous pending
 * search object, waits a short delay, and calls the overridable StartSearch only if no newer query
 * or dismissal flagged it meanwhile. Text from the box is trimmed, and every query is cut at its
 * first newline, capped at 200 characters and passed through ProcessQuery, where null clears
 * results. Dismissing remembers non-Guid text with a timestamp. A later empty-text event can then
 * restore and rerun it, and __x_xx__x_x___xxxx__x_xx reports activity for one second.
 */
using System;
using _x_xx_xxxxxx_xx___x_x_xx = WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx;

namespace WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx {
	public class __x_xx_xx__xxx______x_ : _xx_x__x__x_x__x__x____ {
		protected const int _xxx__xxxx_xxxx____xxx__ = 250;
		const int _____x_xx__x_xx_x_x_x_xx = 200;
		/// <summary>
		/// This is the delay for queries of three or more characters: 200 ms on macOS and 400 ms
		/// elsewhere. Shorter queries wait the 500 ms below.
		/// </summary>
		protected readonly int _____x_xx__xx___xx_xxx__ = WelreLio.Common.ClientInfo.IsMacOS ? 200 : 400;
		protected readonly int _xxxxxx___x_xxxxx__xx__ = 500;

		protected bool ___xx_x__xxx_xx_x_x___x_;
		 /// <summary>
		 /// Holds the most recent search object; before it is replaced, the old one is flagged so
		 /// its pending delay ends without searching.
		 /// </summary>
		 protected __x_xx_xx__xxx______x_._x_____xxxx__xx__xx__xx_ _xxxx_xx_x_x__x_xxx_;
		/// <summary>
		/// Stores the last dismissed text and its time. The MinValue start keeps the one-second
		/// window in __x_xx__x_x___xxxx__x_xx closed until the first dismissal.
		/// </summary>
		protected string _x____x_xxxxxxx_x_x__xx_ = "";
		protected DateTime _x_xx_x_xxx________x__ = DateTime.MinValue;

		internal bool _x_xx_x_x_x_x_x__xx__xxx {
			get;
			set;
		}
		public virtual bool ResultsListIsVisible {
			get {
				return false;
			}
		}

		public __x_xx_xx__xxx______x_()
			: base(Ixlerio._x_x_xx__x__x_xxxxx___.___xx_x___xx_xx___xx___.Search, true, false,  true) {
			// Restores and reruns the remembered query only when the box is empty, something was
			// remembered, no results list is visible and the event value is 0. It then sets a flag
			// on the event arguments.
			__x_x_x_xx__xx__x_xx__x += (______xx_xx_x_xx_x__x__x, _xxxx__x_x__xx_____x__x_) => {
				if(__x_x_____xx__xx_xx_xxx_.Length == 0 && !String.IsNullOrEmpty(_x____x_xxxxxxx_x_x__xx_) && !ResultsListIsVisible && _xxxx__x_x__xx_____x__x_._x___xxxx_xxx_x_xx___xx == 0) {
					__x_x_____xx__xx_xx_xxx_ = _x____x_xxxxxxx_x_x__xx_;
					_x_xxxxxxxx__xx____x_x_();
					__xxxx___xxx_x_x___xx_(_x____x_xxxxxxx_x_x__xx_);
					_xxxx__x_x__xx_____x__x_._xx___x__xx__x_____xxx_x = true;
				}
			};
			// On this event, the search restarts from the current text unless
			// ___xx_x__xxx_xx_x_x___x_ is set.
			____xx__x_x_xxxxx_x_xx_x += _xxx_x__x_x______xxx__xx;
		}
		/// <summary>
		/// Remembers the text only when it is non-empty and does not parse as a Guid, so such text
		/// is never restored later. It then clears the text and the flag, calls OnDismiss, and
		/// flags any pending search, which stays stored in the field.
		/// </summary>
		public void __x_x___xx_x_xx____xxxxx() {
			Guid _;
			if (__x_x_____xx__xx_xx_xxx_.Length > 0 && !Guid.TryParse(__x_x_____xx__xx_xx_xxx_, out _)) {
				_x____x_xxxxxxx_x_x__xx_ = __x_x_____xx__xx_xx_xxx_;
				_x_xx_x_xxx________x__ = DateTime.Now;
			}
			__x_x_____xx__xx_xx_xxx_ = "";
			_x_xx_x_x_x_x_x__xx__xxx = false;
			OnDismiss();
			if(_xxxx_xx_x_x__x_xxx_ != null) {
				_xxxx_xx_x_x__x_xxx_.___x_xxxxxxxxxxx__xxx___ = true;
			}
		}

		protected virtual void OnDismiss() {}

		public string _xxx_xx_x__xxxxxx_x__xx {
			get {
				if(__x_x_____xx__xx_xx_xxx_.Length > 0) return __x_x_____xx__xx_xx_xxx_;
				return _x____x_xxxxxxx_x_x__xx_;
			}
		}
		public bool __x_xx__x_x___xxxx__x_xx {
			get {
				// Example: dismissing "cat" at time T keeps this true until T plus one second,
				// because the empty box makes _xxx_xx_x__xxxxxx_x__xx return the remembered "cat".
				return __x_x_____xx__xx_xx_xxx_.Length > 0 || (_xxx_xx_x__xxxxxx_x__xx.Length > 0 && DateTime.Now - _x_xx_x_xxx________x__ < TimeSpan.FromSeconds(1.0));
			}
		}

		void _xxx_x__x_x______xxx__xx(object _x_xx_____x_x_____x____x, Ixlerio._x_x_xx__x__x_xxxxx___._xx_xxxxxx_xxxxxxx_x__x_ __xx_x_xx__xxxxx_xx___xx) {
			if(___xx_x__xxx_xx_x_x___x_) return;
			__xxxx___xxx_x_x___xx_(null);
		}

		protected virtual string ProcessQuery(string __xxxxx_x_x__x__xx__xxxx) {
			return __xxxxx_x_x__x__xx__xxxx;
		}

		/// <summary>
		/// A null argument means the trimmed box text is used; a query that is passed in is not
		/// trimmed. Example: "abc\ndef" becomes "abc", and a 250-character query keeps only its
		/// first 200 characters before ProcessQuery sees it.
		/// </summary>
		public void __xxxx___xxx_x_x___xx_(string __x____xxxx_x_xx__x_x = null) {
			if(_xxxx_xx_x_x__x_xxx_ != null) {
				_xxxx_xx_x_x__x_xxx_.___x_xxxxxxxxxxx__xxx___ = true;
				_xxxx_xx_x_x__x_xxx_ = null;
			}
			string query = __x____xxxx_x_xx__x_x == null ? __x_x_____xx__xx_xx_xxx_.Trim() : __x____xxxx_x_xx__x_x;
			if(query.IndexOf('\n') != -1) {
				query = query.Substring(0, query.IndexOf('\n'));
			}
			if(query.Length > _____x_xx__x_xx_x_x_x_xx) {
				query = query.Substring(0, _____x_xx__x_xx_x_x_x_xx);
			}
			query = ProcessQuery(query);
			if(query == null) {
				ClearResults();
				return;
			}
			var search = new _x_____xxxx__xx__xx__xx_ {
				__________x__xxx_x_x__x_ = query,
			};
			_xxxx_xx_x_x__x_xxx_ = search;
			// The task is started without awaiting, so this method returns at once; the stored
			// object lets the next call or a dismissal cancel it.
			__xxx_x_x_x__xxxx_xxx_x_(search);
		}
		async System.Threading.Tasks.Task __xxx_x_x_x__xxxx_xxx_x_(_x_____xxxx__xx__xx__xx_ __x_x___x_xxx_x_xx__x_xx) {
			// Length is measured after a leading '/' is removed, so "/ab" counts as 2 characters
			// and waits 500 ms.
			if (__x_x___x_xxx_x_xx__x_xx.__xxx_x___x_x_x_xx_.Length < 3) {
				await System.Threading.Tasks.Task.Delay(_xxxxxx___x_xxxxx__xx__);
			} else {
				await System.Threading.Tasks.Task.Delay(_____x_xx__xx___xx_xxx__);
			}
			// This flag is set when a newer query or a dismissal arrived during the delay;
			// returning here means rapid calls end in one search, for the last query only.
			if(__x_x___x_xxx_x_xx__x_xx.___x_xxxxxxxxxxx__xxx___) {
				return;
			}
			await StartSearch(__x_x___x_xxx_x_xx__x_xx);
		}
		protected virtual void ClearResults() {}

		protected virtual async System.Threading.Tasks.Task StartSearch(_x_____xxxx__xx__xx__xx_ _x__xx____x__x__xx_x_x) {
		}

		/// <summary>
		/// Applies the same character transform as the command base: each character is XORed with
		/// (seed + i * 7) % 255, where seed is the sum of the first four key characters.
		/// </summary>
		static string DecodeString(string value, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for(int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// One static logger is shared by all instances, and its name comes from DecodeString.
		/// </summary>
		protected static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger _x__x_xx_xx_x___xxxx___x = WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(DecodeString("\u0091¤¶\u0098\u0093\u0089\u0086\u0098ÓAi`qUG_\u0018~+%&+\u000F\u000B\u001D[/æëãû÷äÂÌù£ºµ", "TéÛ«Oè\u0097\u00AD\u0087!\u001B"));

		/// <summary>
		/// Carries one query and its cancel flag. The raw text must be set before either getter is
		/// read, because both read its Length. A leading '/' sets the flag and is stripped from
		/// __xxx_x___x_x_x_xx_, so "/" alone gives an empty query.
		/// </summary>
		protected class _x_____xxxx__xx__xx__xx_ {
			public string __xxx_x___x_x_x_xx_ { get {
					if(_xxx_x_xxxx_x_xxx_xxxxx_) {
						return __________x__xxx_x_x__x_.Substring(1);
					}
					return __________x__xxx_x_x__x_;
				} }
			public bool _xxx_x_xxxx_x_xxx_xxxxx_ { get {
					return __________x__xxx_x_x__x_.Length > 0 && __________x__xxx_x_x__x_[0] == '/';
				} }
			public string __________x__xxx_x_x__x_ { get; set; }
			public bool ___x_xxxxxxxxxxx__xxx___ { get; set; }
			public bool __xx____x_x_____x____x { get; set; }
		}
	}
}
