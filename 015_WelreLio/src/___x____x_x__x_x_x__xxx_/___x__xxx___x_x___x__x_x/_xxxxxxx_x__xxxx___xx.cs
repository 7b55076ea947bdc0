/*
 * Defines the abstract base for commands. Callers run a command through __xxxx___xxx_x____xxxx_,
 * which consults the overridable guard and only then calls the subclass's protected action.
 * Overridable properties supply default flags and the command text, which is a fixed prefix plus a
 * settable suffix, looked up through GetText in two variants. Static helpers read shared state
 * held on __x_xx_x_____xx_x_xxxx_x and related static holders. They fall back between sources and
 * return null or false when state is absent, so subclasses can test conditions without repeating
 * null checks.
 */
using System;
using GB = WelreLio.__xxx_xxx__xx_xxxxx_____._xx___xxxx__x__xx____.__x__xx___x_xxx_____._xxxx_xx_x_.CommandStrings;
using Xwt;
using System.Collections.Generic;
using Ixlerio;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
	public abstract class _xxxxxxx_x__xxxx___xx {
		/// <summary>
		/// Subclasses put the command's action here; it is reached only via
		/// __xxxx___xxx_x____xxxx_, after the guard has passed.
		/// </summary>
		protected abstract void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ __xxxx_x___xx___x_xx____);
		/// <summary>
		/// This defaults to false, and the base implementation ignores its parameter.
		/// </summary>
		public virtual bool _x_xxx__xx_x_x_xx_x_xx_(_xx___xxxx_xx_x___x____ ___xx____x__xx_________x) {
			return false;
		}
		/// <summary>
		/// This guard is checked by __xxxx___xxx_x____xxxx_ before the action runs. Subclasses
		/// whose action reads static state without null checks depend on overriding it.
		/// </summary>
		public virtual bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ ____x_xxx_x______xxxx___) {
			return true;
		}
		/// <summary>
		/// This check is separate from the guard and is never called by the base class itself.
		/// </summary>
		public virtual bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ __xx_xx__x_x_x_x_xx_xxxx) {
			return true;
		}
		/// <summary>
		/// These are default flag values that subclasses override as needed; three of the six
		/// default to false and three to true.
		/// </summary>
		public virtual bool _xxx___x__xx_x_xx_x__xxx { get { return false; } }
		public virtual bool _x____xx_xxx_xxxxx___xx { get { return true; } }
		public virtual bool __xx_xx_____x_x_xxxx__x { get { return true; } }
		public virtual bool __x_x_x_xxxxxx_x__xx_xxx { get { return true; } }
		public virtual bool ___xx__xx___x__xx_____x_ { get { return false; } }
		public virtual bool _________xxxx__xx_xxx { get { return true; } }
		/// <summary>
		/// Returns the given text, or _x___xxxx_xxxx_x__xx_x_ when none is passed, and appends
		/// GB.CMD_PHRASE_PLURAL only when the count exceeds 1. Example: a count of 2 gives the text
		/// plus the suffix, while 1, 0 or a negative count leave the text unchanged.
		/// </summary>
		protected string __xxxxx_x__x_______xx_(int ___xxxx_xxxxx_xx__x_x___, string _xxxx_x__x_x_x____x__xxx = null) {
			if(_xxxx_x__x_x_x____x__xxx == null) {
				_xxxx_x__x_x_x____x__xxx = _x___xxxx_xxxx_x__xx_x_;
			}
			if(___xxxx_xxxxx_xx__x_x___ > 1) {
				return _xxxx_x__x_x_x____x__xxx + GB.CMD_PHRASE_PLURAL;
			}
			return _xxxx_x__x_x_x____x__xxx;
		}
		/// <summary>
		/// Reads through __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx and yields null when that
		/// object is absent, so callers must expect null. The two Guid? properties below follow the
		/// same pattern.
		/// </summary>
		protected static WelreLio.Core.Model.IAttachmentSource _x__x____x____x_xx___x {
			get {
				if(__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx == null) return null;
				return __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._x_xx_xxxxxx_x_xxx__x__x;
			}
		}
		protected static Guid? _x_xxxxxx____xxx__xxx_x_ {
			get {
				if(__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx == null) return null;
				return __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx._x_x_x_x________xx__;
			}
		}
		protected static Guid? _xx__xxxx___xx_x_x___xx {
			get {
				if(__x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx == null) return null;
				return __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx.____x___xx__xx__x__xx_xx;
			}
		}
		/// <summary>
		/// Tries three holders in order and returns the member of the first one present:
		/// _x_xx_xxxxxx_xx___x_x_xx, then ___x___x_x__x__x__xxxx__, then _xx__x_x_xx__x_x_____x_x.
		/// It returns null when none exists. Only the holder is null-checked, so a present holder
		/// with a null member still wins.
		/// </summary>
		protected static WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx _x_xx____xxx__xx___x__xx {
			get {
				if(_x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx != null) {
					return _x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx._x_x_xx__x__x__x__xx__x_;
				}
				if(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null) {
					return __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__.____x_xx___xxx____x__x__;
				}
				if(__x_xx_x_____xx_x_xxxx_x._xx__x_x_xx__x_x_____x_x != null) {
					return __x_xx_x_____xx_x_xxxx_x._xx__x_x_xx__x_x_____x_x._x_xxx_xx_x___xxxx_xx_x_.__xx_xx_xxxxxxx_x___x_.__x_x__x______xx___x_;
				}
				return null;
			}
		}
		/// <summary>
		/// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
		/// key characters cast to char. Because % binds tighter than ^, the modulo is applied
		/// before the XOR. The key needs at least four characters or indexing throws. Example: with
		/// a seed of 100, index 0 uses mask 100 and index 2 uses mask 114. Applying the same mask
		/// twice restores the input.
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
		/// This is the same object as __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__, and
		/// several flags below null-check it before use.
		/// </summary>
		protected static __x_x_x__x__xxx_xxxx__x _xxx__xx__x_x____xx_____ {
			get {
				return __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__;
			}
		}
		/// <summary>
		/// Uses the same three-step fallback as _x_xx____xxx__xx___x__xx but returns a different
		/// member of whichever holder is found first.
		/// </summary>
		public static ____x____x_x__xxx_xxxxx_ ____x______x____xx___x {
			get {
				if(_x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx != null) {
					return _x_x__x__xxx___x_x_x_x__._x_xx_xxxxxx_xx___x_x_xx.__xxxx___xx_x__xx___x_xx;
				}
				if(__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null) {
					return __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx____xx_x_x_x__x_xx_x;
				}
				if(__x_xx_x_____xx_x_xxxx_x._xx__x_x_xx__x_x_____x_x != null) {
					return __x_xx_x_____xx_x_xxxx_x._xx__x_x_xx__x_x_____x_x.__x_xxx_x_x____xxx__x___;
				}
				return null;
			}
		}
		/// <summary>
		/// A fixed decoded prefix is followed by ___x_x_______x_xxx_xxxxx. A null suffix adds
		/// nothing, because string concatenation treats null as empty. The prefix is decoded again
		/// on every read.
		/// </summary>
		public virtual string _x___xxxx_xxxx_x__xx_x_ {
			get {
				return DecodeString("Fc~w@FK\u0018", "#B°îp¯\u00A0¤4µ[") + ___x_x_______x_xxx_xxxxx;
			}
		}
		/// <summary>
		/// Unless overridden, this returns the same text as _x___xxxx_xxxx_x__xx_x_.
		/// </summary>
		public virtual string _x_xxxx_xxx____x___x_xx_ {
			get {
				return _x___xxxx_xxxx_x__xx_x_;
			}
		}
		/// <summary>
		/// Both text methods look up _x___xxxx_xxxx_x__xx_x_ through GetText and differ only in the
		/// second argument, 0 here and 1 below. Their parameter is unused.
		/// </summary>
		public virtual string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ __xxxx_xx_xx___x____xxx_) {
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x___xxxx_xxxx_x__xx_x_, 0, false);
		}
		public virtual string __x__x____xx_xxxx_xxx_x(_xx___xxxx_xx_x___x____ __xxxxx_x__x_xx_xx_xx) {
			return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(_x___xxxx_xxxx_x__xx_x_, 1, false);
		}
		/// <summary>
		/// This is the single public way to run a command. It runs the action and returns true only
		/// when the guard passes, and otherwise returns false without running anything.
		/// </summary>
		public bool __xxxx___xxx_x____xxxx_(_xx___xxxx_xx_x___x____ _x_xxxxxxx__x_xx_x___xxx) {
			if(__x__x_x_____x____x_xxx_(_x_xxxxxxx__x_xx_x___xxx)) {
				_x__xxx___xxx_xx_xxx_x_(_x_xxxxxxx__x_xx_x___xxx);
				return true;
			}
			return false;
		}
		public string ___x_x_______x_xxx_xxxxx { get; set; }

		/// <summary>
		/// The constructor creates this list empty, and the private setter keeps outside code from
		/// replacing it, so it is non-null after construction.
		/// </summary>
		public List<IInputBinding> __xxxxxxxxxxx_x_x_xx_x__ { get; private set; }

		public _xxxxxxx_x__xxxx___xx() : base() {
			__xxxxxxxxxxx_x_x_xx_x__ = new List<IInputBinding>();
		}

		/// <summary>
		/// False when the _x____xx_____xxx_xxxx_ flag is set, or when _xxx__xx__x_x____xx_____
		/// exists with its flag set. Otherwise it is true exactly when _x_xx____xxx__xx___x__xx
		/// resolves to a source.
		/// </summary>
		protected static bool _xx________xx_xx_xx_xxxx {
			get {
				if(_x____xx_____xxx_xxxx_.____xxxxx__x__xx_x_x__xx || (_xxx__xx__x_x____xx_____ != null && _xxx__xx__x_x____xx_____.___x_x____xx_xx_xx__x_x)) return false;
				return _x_xx____xxx__xx___x__xx != null;
			}
		}
		/// <summary>
		/// True only when _xxx__xx__x_x____xx_____ exists and its flag is clear, which is one of
		/// the cases the property above refuses.
		/// </summary>
		protected static bool __x_x_x___x_xx___x_xx {
			get {
				return _xxx__xx__x_x____xx_____ != null && !_xxx__xx__x_x____xx_____.___x_x____xx_xx_xx__x_x;
			}
		}
		/// <summary>
		/// False when the _x____xx_____xxx_xxxx_ flag is set, otherwise true when
		/// _x__x____x____x_xx___x is non-null. The next three properties test this first, so their
		/// member reads run only after that null check.
		/// </summary>
		protected static bool _xx___x_xxxxx__x__x_xx__ {
			get {
				if(_x____xx_____xxx_xxxx_.___x__x_x_xx_x_x_x____x_)
					return false;
				return _x__x____x____x_xx___x != null;
			}
		}
		/// <summary>
		/// Compares the kind to Home; the next property makes the same comparison with Student.
		/// </summary>
		protected static bool ____xx__xxx_xxx_x______ {get {
				return _xx___x_xxxxx__x__x_xx__ && _x__x____x____x_xx___x.______x___xxxxxx____x_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Home;
			} }
		protected static bool __xx_x_x__xx_xxx____xxx_ {
			get {
				return _xx___x_xxxxx__x__x_xx__ && _x__x____x____x_xx___x.______x___xxxxxx____x_x_ == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______._x__x_x__x___x__xxxx___.Student;
			}
		}
		/// <summary>
		/// Passes the kind and Id of _x__x____x____x_xx___x to _x__xx_x_xxxxx__xxx_xxxx on the
		/// resolved source.
		/// </summary>
		protected static bool ______x_x_xxxxxx______xx {
			get {
				return _xx___x_xxxxx__x__x_xx__ && _x_xx____xxx__xx___x__xx._x__xx_x_xxxxx__xxx_xxxx(_x__x____x____x_xx___x.______x___xxxxxx____x_x_, _x__x____x____x_xx___x.Id);
			}
		}
		/// <summary>
		/// This property and the next call their method on _x_xx____xxx__xx___x__xx only after
		/// _xx________xx_xx_xx_xxxx has confirmed that it resolves.
		/// </summary>
		protected static bool ___x_xx_xxxxxx_xx___xx__ {
			get {
				return _xx________xx_xx_xx_xxxx && _x_xx____xxx__xx___x__xx._x_xxx__x_xxxx__xxx__x__();
			}
		}
		protected static bool __x_x_xx__xxx__x___xx___ {
			get {
				return _xx________xx_xx_xx_xxxx && _x_xx____xxx__xx___x__xx.__x_xx__xx__x_____x_x__x();
			}
		}
		protected static __x_xx_x_____xx_x_xxxx_x _xxxx_xxxx_xxxxxxxxx___x {
			get {
				return __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx;
			}
		}
		protected static WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_._x_x_____x_xxx_xx__x_xx __x_x___xx_x_x____x__x {
			get {
				return __x_xx_x_____xx_x_xxxx_x._x_xxx_xx__xxxx__xxxxx;
			}
		}
		protected static bool ____xxx___x_xxx_xx_x_x {
			get {
				return __x_x___xx_x_x____x__x != null;
			}
		}
		/// <summary>
		/// Adds two requirements to ____xxx___x_xxx_xx_x_x: ___x___x_x__x__x__xxxx__ must exist and
		/// its flag must be set.
		/// </summary>
		protected static bool ___x_xx_xx___x__xx {
			get {
				return ____xxx___x_xxx_xx_x_x && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__.__x_xx___xx____xx_x_xx_x;
			}
		}
		/// <summary>
		/// Null-checks each level before reading the final flag, so it returns false rather than
		/// throwing when any level is missing.
		/// </summary>
		protected static bool __x_x__xx_x_xxxxxxx____x {
			get {
				return __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx____xx_x_x_x__x_xx_x != null && __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx____xx_x_x_x__x_xx_x._xxxxxx_x___x_xx_xxx__x;
			}
		}
		/// <summary>
		/// The ?. operator makes a missing ____x______x____xx___x yield null, and the organizer
		/// property below passes that null on the same way.
		/// </summary>
		public static _xxxx_xx____x_xx__xx _x__xxxx_x_x__x_x_xx___x {
			get {
				return ____x______x____xx___x?._x____xx____x___xxx_xxxx;
			}
		}
		protected static Ixlerio.IIxlerioOrganizer ____xxx__x_x_______xxx_x {
			get {
				return _x__xxxx_x_x__x_x_xx___x?._xxxxx_x__x__xxx_xxx_x_x;
			}
		}
		protected static WelreLio.___x____x_x__x_x_x__xxx_._xx___x_xx_x_x__x___x_xx.__xx___x_xx__x___x____xx __xxxxxx_xx__xxx__xxx {
			get {
				return __x_xx_x_____xx_x_xxxx_x._xxx__x_xx_xx_xx_xx__xx;
			}
		}
	}
}
