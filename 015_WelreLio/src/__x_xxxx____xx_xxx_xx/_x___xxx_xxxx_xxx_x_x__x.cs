/*
 * An Xwt VBox that hosts a notes editor: the constructor obtains the editor widget and its wrapper
 * view, stacks a toolbar above that widget, and wires events from the wrapper view and the
 * organizer to handler methods and delegate slots. Most of the read-only flags forward to one
 * shared static object each time they are read. A static background loop, started once per
 * process, repeats one call every ten seconds and logs any failure. Helpers filter text passed
 * through the organizer and turn dropped byte data into an array of strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using Xwt;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
	public partial class _x___xxx_xxxx_xxx_x_x__x : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Milliseconds that the background loop sleeps after each pass, so passes run about ten
		/// seconds apart.
		/// </summary>
		private const int _xxxx_x_xxx_x____xxxxx_x = 10000;

		const int __xxxx__xxx___x___xxx__x = 100;

		/// <summary>
		/// Set through the out parameter of the call that builds the editor widget in the
		/// constructor, and never reassigned after that; the organizer property and most event
		/// subscriptions go through it.
		/// </summary>
		readonly IIxlerioWrapperView ______x_xx_x_x_x___xx_x;

		public readonly __x_xx_xx_x_xx_x_x_x_x_ __xxx_xxxxxx_x__x_xxxx_x;

		public readonly ____x_x_x___xxx____x_xx_ __x____x_x_x__x_x______;

		/// <summary>
		/// Can stay null; the getter that reads it then falls back to a value taken from the
		/// organizer.
		/// </summary>
		_x_xxxx_xx_xxx__x_xxx___ ____x____x___x__x_xxxxx = null;

		_x__x_x__x_x___x__xxxxx ____x_xx_x__xx____xx___ = null;

		_xxx_xx_____________x___ _x_x_x__xx_______x_xxx_x = null;

		___xxxxx_x_xx______xx___ _x_x___x__xx___x____x__ = null;

		______xx_____xx___xx___ __xx___xx___xxxxx_x_xx_x = null;

		/// <summary>
		/// Backing field for the editable flag; its setter also pushes derived flags into the
		/// organizer.
		/// </summary>
		bool __x_xx__xx_x_xx_x_______;

		public readonly __xxxx__x______x___xx_ _x__xxxxx___xx_x__xx__xx = null;

		_x_xx___xxxx__xx__x__ _xx__x_xxx_xxx_xxxx__xx_ = null;

		readonly WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx _____x_____xx__xx__x_xx;

		_x_xxxx_xx_xxx__x_xxx___ __xx___x__x____x__xx_xx = null;

		_x___xxx_xxxx_xxx_x_x__x.__x_xxxx__x___x__x____ ______xx__xx__x_xx____x_ = null;

		const int _xxxxx_x__x_x_xxxx_x_x_x = 100;

		List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxxx____x_x____xxx_> _xx______x_x_____x_x_x__ = new List<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____xxxxx____x_x____xxx_>();

		Guid _xxx_xxx_x__xx_xxx_x;

		bool _____x___xx_xxx_____x__;

		__x_x__xxxx__xx__xx___x_ __xx_x_xx__xx_x__x_x_x = null;

		bool __xxxxx_x_xxxx_x_xx_xxxx;

		DateTime _x__xx_xx_x__x______xx__;

		/// <summary>
		/// Assigned once in the constructor and packed below the toolbar, where it takes up the
		/// spare space.
		/// </summary>
		public Widget __xx_x_x__x__x_xxx_x_x_x
		{
			get; private set;
		}

		public event EventHandler<_xxx_x___xxx____xxx__x_> _xxx_xx__xx__xx__x_x__xx;

		public event EventHandler<_xx__x___x_x___xxxxxx_xx> ____x_x_xxx__xxxxx____x;

		public event EventHandler<KeyEventArgs> KeyPressed;

		/// <summary>
		/// Each of these flags reads the shared static object on every access and caches nothing,
		/// so a change there shows up on the next read.
		/// </summary>
		public bool _xxxxxx_x___xxxx____x__
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x______x___x_x_x__x;
			}
		}

		public bool _xx_x_x_x_x__xxxxx__xx_
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x_xxx_xxxxx_xx__x___x_;
			}
		}

		public bool _x______xxxxx_xx
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x__xx___x___xxx_xxx___;
			}
		}

		public bool _x_x__xx_xx_x___xx__x_x
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x___xxxxx____xxx_xxxx;
			}
		}

		public bool _x_xxxxxx_x____xx_xx_
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xxxx_______xxxx__;
			}
		}

		public bool _x_xx__xxxxxx____xx_x_xx
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx__x___x_xx__x_x__xx_x;
			}
		}

		public bool ______xx__xx__x____x____
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x___x_x__x__x__xxxxxxxx;
			}
		}

		public bool ____x____xxxxx___x_x_x__
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx__xx__xxxx____x__xx;
			}
		}

		public bool ____x__x_x_x_____xxx___x
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx__xx_x____xx_x_____;
			}
		}

		public bool _x__x____x_xx__x_x_____x
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx_x_xx___x__xx_xx_;
			}
		}

		public __x_xx___x_x_x__xxx _x___xx_x_xxx______xxx
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx_x______x____xxx__;
			}
		}

		public int __xx_x______x_x_x___x_x_
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx_xxxx___x__xx___xxx_;
			}
		}

		public bool ___x_x___x__xxxxx_xx____
		{
			get
			{
				return __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xxx____x_xx__x__x__x_;
			}
		}

		/// <summary>
		/// Throws InvalidCastException if welrelio passed to the constructor is not of this concrete
		/// type; the constructor makes the same cast.
		/// </summary>
		public __x_xx_x____x__xxx_xx_x_ _xx____x____x_x
		{
			get
			{
				return ((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._xx_______xxx_xxxx___x._x____x_xx__xxxx_x______;
			}
		}

		public __x___x____xx______x_x_ ______x_xx_xxxx_xxxxxxx
		{
			get; set;
		}

		/// <summary>
		/// Applies a per-position XOR mask to each character of the text and returns the result, so
		/// applying it twice with the same seed gives back the original text. The seed must have at
		/// least four characters, or indexing it throws.
		/// </summary>
		static string __xxxx___x_x_x___x___xxx(string text, string seed)
		{
			// The four seed characters are added as ints, and the cast back to char keeps only the
			// low 16 bits of the sum.
			char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The % binds tighter than ^, so the mask is (key + i * 7) % 255. For example,
				// with key 300 the mask is 45 at position 0 and 52 at position 1.
				chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
			}
			return new string(chars);
		}

		public __x___x____xx______x_x_ _x_x_________x__x_xxx_x
		{
			get; set;
		}

		public string __x_x_______xxx_xx___xx_
		{
			get; set;
		}

		public string _x__xx__xx_x____x_xxx_xx
		{
			get; set;
		}

		public string __x__xxx_x_x_xx__xxx
		{
			get; set;
		}

		/// <summary>
		/// Gives the organizer's value whenever the field is still null, so callers never get null
		/// back merely because the field was not set.
		/// </summary>
		public _x_xxxx_xx_xxx__x_xxx___ __x__x___xxxx_______xxx
		{
			get
			{
				if (____x____x___x__x_xxxxx == null)
				{
					return ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__x__xx__x____xx_x____xx;
				}
				return ____x____x___x__x_xxxxx;
			}
		}

		public string ____xxxxx___xx__x__x_(___x_xx__x_x__xxx_x__x_x thought)
		{
			return _x_xx_x__x__x__x___x__x_.___x_x_xx_x_xxxxxxxx_xx(__xxx_xxxxxx_x__x_xxxx_x._xxx_____x__x__x_x__xx_(thought));
		}

		public bool __xx___xx______xx_x___x_
		{
			get
			{
				return WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx;
			}
		}

		/// <summary>
		/// Returns the organizer's link only when it starts with the prefix followed by the text
		/// form of enum value 2 or 3. A failed lookup or any other link gives an empty string.
		/// </summary>
		public string _xxxxx__x___x_x_xx_xxx_
		{
			get
			{
				string link;
				if (___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x.__xxxxxx_xxx_xxxxxx_x(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x, out link))
				{
					string prefix = __x_xxxx_xx_x_x__._x_xx_xxx_x__x_x__xxxx_;
					if (link.StartsWith(prefix + ((_xxx__xxx_xx_____x__xx__)2).ToString()) || link.StartsWith(prefix + ((_xxx__xxx_xx_____x__xx__)3).ToString()))
					{
						return link;
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Does nothing unless __xx_x______xxx__x_xx_xx is set.
		/// </summary>
		internal void __x__xx___xxx_xxxxx__()
		{
			if (__xx_x______xxx__x_xx_xx)
			{
				__x____x_x_x__x_x______._x__x__x_x___xxx_xxx_x__(___xx_x_x__x__x_____x___, _xxxx__xxx_xx__x__xxx_);
			}
		}

		/// <summary>
		/// The static flag lets only the first call start the loop; later calls, from this editor
		/// or any other, return at once.
		/// </summary>
		static void __x___xx_xx__xx_xxx_xxx()
		{
			if (_x___x___xxx__x_xx__x_x)
			{
				return;
			}
			_x___x___xxx__x_xx__x_x = true;
			Task.Run(() =>
			{
				while (true)
				{
					try
					{
						// A failed pass does not end the loop: the exception is logged and the
						// loop still sleeps and tries again.
						_x___x__x_xxx_xxx__x__xx.____x_____xxxx_xx_x___x();
					}
					catch (Exception ex)
					{
						// The log text joins a message decoded by the XOR helper with the full
						// exception text, and is logged with code 139.
						___xxxx_xxxx_x______xxxx._x_xxx_xx__x__x____x___x(WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(__xxxx___x_x_x___x___xxx("cUW^2=980E\u000F\u0012\u000Fæàû¶êÌÂÞÜà·¼º¿\u0086\u0099\u0082\u0091n`.tiWE\u001CK^0(t5\r\u001D\u0015\u0004D¥", "·%¸\u0090êã\n2\nd_IõÏ"), $"{ex}")), 139);
					}
					Thread.Sleep(_xxxx_x_xxx_x____xxxxx_x);
				}
			});
		}

		/// <summary>
		/// False when no app object is present, so callers need no null check of their own.
		/// </summary>
		public static bool __x_x__xx__xxx____xxxx__
		{
			get
			{
				___xx__xx_xx_xx______x__ app = _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_;
				return app != null && app.__xxx__x_xx_____x___xxx_;
			}
		}

		public event EventHandler<_xx__xxxxx_x_xxx_x_x_x__> _x_x__xxxxx__xx_xxx_xxx_;

		public IIxlerioOrganizer ___xxx_xxx_xxx_x_xx_x_x_
		{
			get
			{
				return ______x_xx_x_x_x___xx_x._xx___x_xx____x__xxx__x;
			}
		}

		public __x__x_xxxxx__x_xxx_x__ _x___xx__xxxxxx_xxxxxx
		{
			get
			{
				return ___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x;
			}
		}

		public IIxlerioWrapperView _x__x____xxx_x____xx__
		{
			get
			{
				return ______x_xx_x_x_x___xx_x;
			}
		}

		/// <summary>
		/// The setter also pushes derived flags into the organizer. For example, if value is false,
		/// _xx___x__xx___x_x__xx_ is false and _x_x___xx_x___xx___xx_ is true, then
		/// __xx_x__xx__xxx_xx_xxxx_ becomes false, _xx____x_xx_x_xxx__xxxxx becomes true, and
		/// _____x__xx_xxxx__xxx__xx copies __xx_xx__xxxxxx__x_xx___.
		/// </summary>
		public bool _x_x_xx_xxx__x_x__xx__xx
		{
			get {
				return __x_xx__xx_x_xx_x_______;
			}
			set {
				__x_xx__xx_x_xx_x_______ = value;
				if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._xx___x__xx___x_x__xx_) {
					___xxx_xxx_xxx_x_xx_x_x_.__xx_x__xx__xxx_xx_xxxx_ = true;
				} else {
					___xxx_xxx_xxx_x_xx_x_x_.__xx_x__xx__xxx_xx_xxxx_ = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_x___xx_x___xx___xx_ ? __x_xx__xx_x_xx_x_______ : false;
				}
				___xxx_xxx_xxx_x_xx_x_x_._____x__xx_xxxx__xxx__xx = !__x_xx__xx_x_xx_x_______ && __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xx__xxxxxx__x_xx___;
				___xxx_xxx_xxx_x_xx_x_x_._xx____x_xx_x_xxx__xxxxx = !__x_xx__xx_x_xx_x_______;
				// The null check matters because the constructor sets this property before it
				// creates the toolbar.
				if (__x_xx__xx_x_xx_x_______ && _x__xxxxx___xx_x__xx__xx != null) {
					_x__xxxxx___xx_x__xx__xx._x___x_xxxxxx__x_xx_xx__ = false;
				}
			}
		}

		/// <summary>
		/// Scales a field of the current editor in place; for example, factor 1.5 on a value of 20
		/// gives 30. Does nothing when there is no current editor.
		/// </summary>
		public static void _xx__xx__xx__xxxxx____(float factor)
		{
			_x___xxx_xxxx_xxx_x_x__x editor = _x_xxxxx_x_x_xxx_x___xx_;
			if (editor != null) {
				editor.____xxxxx_x_xxxxx_x_____ *= factor;
			}
		}

		/// <summary>
		/// Each link of the chain is checked for null before the final flag is read, so this is
		/// false rather than throwing when any link is missing.
		/// </summary>
		protected static bool _x_xx_x__xxxxxx__xxx_x_ => _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_ != null && _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_.__x__xx___xx__x_xx_x_xxx != null && _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_.__x__xx___xx__x_xx_x_xxx.__x__x____xx___xxx__xx_x;

		protected static _x___xxx_xxxx_xxx_x_x__x _x_xxxxx_x_x_xxx_x___xx_ {
			get {
				if (!_x_xx_x__xxxxxx__xxx_x_)
				{
					return null;
				}
				return _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_.___x___x_xx____xxx_xxx;
			}
		}

		/// <summary>
		/// Steps run in order: the widget and wrapper view are created before anything reads the
		/// organizer through them, and the toolbar is created after the editable flag is first set.
		/// Event and delegate wiring comes next, and the static background loop is started last.
		/// </summary>
		public _x___xxx_xxxx_xxx_x_x__x(__x_xx_xx_x_xx_x_x_x_x_ brain, _x_xx___xxxx__xx__x__ host, ____x_______xx_x_xxx_xx_ linkHandler, ___xxx____xx___xxxxx_x_x wrapperOptions, bool readOnly, bool embedded, bool showToolbar)
		{
			__xx___xx___xxxxx_x_xx_x = new ______xx_____xx___xx___();
			__xxx_xxxxxx_x__x_xxxx_x = brain;
			_xx__x_xxx_xxx_xxxx__xx_ = host;
			_____x_____xx__xx__x_xx = __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<WelreLio._xxx_____xx_x_x_xx__x._xx__xx___x__xx__x____._xx_x__x__xxxx_xx_xxx_xx>();
			__xx_x_x__x__x_xxx_x_x_x = __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._x____xx__x_x__x___xx_xx(wrapperOptions, true, out ______x_xx_x_x_x___xx_x);
			// Starts editable. The organizer event handler just below sets the flag back to
			// readOnly when that event fires.
			_x_x_xx_xxx__x_x__xx__xx = true;
			___xxx_xxx_xxx_x_xx_x_x_._x_x_x__x_x___xx_ += delegate
			{
				_x_x_xx_xxx__x_x__xx__xx = readOnly;
				__xx__xx_xxxxxxx__xxxx__._xx___xxxx_xxxxxx_x_xx_x(this);
			};
			if (readOnly) {
				___xxx_xxx_xxx_x_xx_x_x_._xx___xx_x_xxxxxxxx___xx();
			}
			_x___xx__xxxxxx_xxxxxx._____xx_x__x__x_x___x = linkHandler;
			_x___xx__xxxxxx_xxxxxx._xxxx_xx_x_x_x_x_xx_x_x();
			__x____x_x_x__x_x______ = new ____x_x_x___xxx____x_xx_(__xxx_xxxxxx_x__x_xxxx_x, this);
			__xxx_______xxxx_xxx___();
			___xxx_xxx_xxx_x_xx_x_x_._xx_xx_x_xxx_xx_x_xx_xx_ = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xxxx_xx_xxxxxx_x__xx_;
			___xxx_xxx_xxx_x_xx_x_x_.____x____xxx_x = 100;
			// Text passed through the organizer runs through the filter method defined below.
			___xxx_xxx_xxx_x_xx_x_x_._x__x_x__x___xx_x__xx_ = new Func<string, string>(___x___xx_xxxxx_xx_xx__x);
			// The toolbar is built with the same readOnly flag as the editor.
			_x__xxxxx___xx_x__xx__xx = new __xxxx__x______x___xx_(this, readOnly) {
				__xx__xx_____x__xx__x__x = true
			};
			_x_x___x__xx___x____x__ = new ___xxxxx_x_xx______xx___((WelreLio.___x_xx_xx_xx_xx_x___x__._x_x_xx__x_____xxx_xx_)brain, __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<Ixlerio._xxx___xxxx_xxxx_x_xxx__>(), WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x.__x_xx_x_xx_xx____x__xxx);
			___xxx_xxx_xxx_x_xx_x_x_.____x_x_xx_xxx_x__x_ = _x_x___x__xx___x____x__;
			// Zero spacing leaves no gap between the toolbar and the editor widget.
			base.Spacing = 0.0;
			// The toolbar keeps its natural height, while the editor widget, packed with expand
			// set to true, takes the rest.
			PackStart(_x__xxxxx___xx_x__xx__xx, false);
			PackStart(__xx_x_x__x__x_xxx_x_x_x, true);
			if (embedded) {
				______x_xx_x_x_x___xx_x.__x_xxx__xx_x______xxx__ = 1f;
			}
			if (!showToolbar) {
				_x__xxxxx___xx_x__xx__xx.Visible = false;
			}
			// Re-raises the wrapper view's event with this editor as the sender.
			______x_xx_x_x_x___xx_x._x_x___xxxxxx_xx_xx___x_ += delegate(object sender, _xx__xxxxx_x_xxx_x_x_x__ e)
			{
				this._x_x__xxxxx__xx_xxx_xxx_?.Invoke(this, e);
			};
			_x___xx__xxxxxx_xxxxxx._x__x____xx____xxx_xx_x += ______x__xxx_x___x_xx__x;
			______x_xx_x_x_x___xx_x.__x____x__x__xx_xxxxxxx_ += delegate(object sender, _xx_xx_xxx_x_xx___x___xx e)
			{
				// Copies three fields of the wrapper view's event args into a new args object of
				// this class's own event type.
				this._xxx_xx__xx__xx__x_x__xx?.Invoke(this, new _xxx_x___xxx____xxx__x_(e.__xx__x__xxxx_xxxxxx_x__, e._xxx_x__xxx____x_x__x_x, e._xx_x_xxx_x_xxxxxx___xx));
			};
			______x_xx_x_x_x___xx_x.__xxx__xx__xx__xxx_x___ += _xxxx__xxx_x_xx_xx____x_;
			___xxx_xxx_xxx_x_xx_x_x_._xx_xxxx_xxxxxx_x_xxxxx_ += __xx_________x__xx_xxx_;
			___xxx_xxx_xxx_x_xx_x_x_._xxxx__xx__xxx_x_x_xxxx = new Func<string, string>(_xxx__xxxxxxxxx__xxxxx);
			______x_xx_x_x_x___xx_x.__x_x_xxx_x_xxxx_x__x__ = __x_x_xxxxxx_xxxxxxx;
			_x__x____xxx_x____xx__.__xxx_xx__x__xxx_x__xx += ___x__x_____x___xxxxxxx_;
			______x_xx_x_x_x___xx_x.__xx_____xx_x___x_x_x___ += _x_x_x_____x_x__x_xxxx_;
			______x_xx_x_x_x___xx_x.___x__xx__x_x__x_xxx__x += _x_x_xx__x_x____x_xx_xx_;
			______x_xx_x_x_x___xx_x.__xx_x_xxxxxxx_x____xx__ += ____x___xx_______x____;
			___xxx_xxx_xxx_x_xx_x_x_.__x_x_xx_x__x_xx_____xxx += _x_x_x_xxx___x___x_xxx_;
			___xxx_xxx_xxx_x_xx_x_x_._xx_x____xxx_xx__x_x__ += _xx_xxx__x___xxx_x_xxx_;
			___xxx_xxx_xxx_x_xx_x_x_._xx___xx_xx__x_x_xxx_x += ________xxxxx___xx_x__;
			___xxx_xxx_xxx_x_xx_x_x_.____x_x__x_____x____xxxx = new Action<float, float, ___xx_x___x_____x_x_xxxx>(_xx_x_x_xxx___xx_x_x__x_);
			___xxx_xxx_xxx_x_xx_x_x_._xxx_x_x__xx_x__x_xx_x_x = new Action<float, float, ___xx_x___x_____x_x_xxxx>(_______x___xxxxx_x_x_xx);
			___xxx_xxx_xxx_x_xx_x_x_.______xxxx__x_x_xx___x = __xxx__x___xxx_xx__xxxx;
			___xxx_xxx_xxx_x_xx_x_x_._x_xx_xx_x_xxxxx__x___xx = _xxxxxx______xxxxx_xx__x;
			___xxx_xxx_xxx_x_xx_x_x_.____x__xxxx__x_xxxxxxx__ = _xx_xxxxx_xxx_xxx__x_x;
			___xxx_xxx_xxx_x_xx_x_x_._x_x__xxx____xx_xxxx_xx = new GetLinkPreviewHandler(__x____x_x_x__x_x______._x_x____xx_x_xx__x____xx);
			___xxx_xxx_xxx_x_xx_x_x_.___x___xx__x___xx_x_xxx_ += ____x___xx_______x____;
			___xxx_xxx_xxx_x_xx_x_x_.__x_xxxxxxx____xx_xx = _xxxxxx__x_xxxxxxx_x_xxx;
			_x__xxxx___xxx___xx_xx_x();
			// Cleared after the wiring and setup calls above; the editable setter may set it again
			// later.
			___xxx_xxx_xxx_x_xx_x_x_._____x__xx_xxxx__xxx__xx = false;
			__xxx______xx_x___x___x_();
			__x___xx_xx__xx_xxx_xxx();
		}

		/// <summary>
		/// Repeatedly parses the text into items. On each pass it finds the first item whose third
		/// part starts with the prefix, replaces that item's whole text with its second part, and
		/// parses again. It stops when nothing is found or nothing remains to replace, so text with
		/// two matching items takes three parses. The marker string is then removed and the result
		/// passed through one more transform.
		/// </summary>
		string ___x___xx_xxxxx_xx_xx__x(string text)
		{
			List<Ixlerio._x_xxxx___x____x__xx_x__.__x_xx_xx__xxxxx___x_x_.__xx_____xx_x__xxx__x_x_> list;
			bool flag;
			do
			{
				list = _x_xxx_xx___x__xxx____._xxx__x_x___xxx_x_x____x(text);
				if (list.Count == 0)
				{
					break;
				}
				flag = false;
				for (int i = 0; i < list.Count; i++)
				{
					// Reading index 2 assumes that every parsed item has at least three parts.
					if (list[i]._x_xxx_______x____x_x_ [2] ._____x_xx_x__xx___xxx_x.StartsWith(WelreLio.___x_xx_xx_xx_xx_x___x__._x__x_xxxx_____x_x__x_x_.__x_xxxx_xx_x_x__._x_xx_xxx_x__x_x__xxxx_))
					{
						text = text.Replace(list[i].__xxx_x__x_xx_x_x__xx_, list[i]._x_xxx_______x____x_x_ [1] ._____x_xx_x__xx___xxx_x);
						flag = true;
						break;
					}
				}
			}
			while (flag);
			text = text.Replace(__x__x_xxxxx__x_xxx_x__._xx_x__xx_x_x_x__x____xx, "");
			text = ____x_xxx__xxxx______x__._____x_____xxx__xxxx__(text);
			return text;
		}

		/// <summary>
		/// Turns dropped bytes into an array with one string per dragged item, or returns null when
		/// the bytes do not parse as drag data.
		/// </summary>
		string[] _xx_xxxxx_xxx_xxx__x_x(byte[] data)
		{
			// When this static flag is set, the bytes first go through BinaryFormatter, with the
			// binder below, to get the inner byte array.
			if (WelreLio._xxx_____xx_x_x_xx__x._x___x_xxxxxxxxxxxx_x__x._xx_x__x___xx_x_xxxx_x__)
			{
				using (MemoryStream serializationStream = new MemoryStream(data))
				{
					BinaryFormatter binaryFormatter = new BinaryFormatter();
					binaryFormatter.Binder = new ByteArrayOnlyBinder();
					data = (byte[])binaryFormatter.Deserialize(serializationStream);
				}
			}
			WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__x___xx___x_xxxx_xxxx_x dragData = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__x___xx___x_xxxx_xxxx_x._xx__x__x_x_xx___xxxx___(data);
			string[] result = null;
			if (dragData != null)
			{
				result = dragData.__xx_x____x___x__x___xx.Select((__x_x__xxxx__xx__xx___x_ item) => item.__x_x__x_x_x_xx___x___).ToArray();
			}
			return result;
		}

		/// <summary>
		/// Resolves only a type name equal to the full name of byte[] and throws
		/// SerializationException for any other. The assembly name is never checked.
		/// </summary>
		sealed class ByteArrayOnlyBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(byte[]).FullName)
				{
					return typeof(byte[]);
				}
				throw new SerializationException("Unexpected type in dropped data: " + typeName);
			}
		}
	}
}
