/*
 * A vertical box widget that hosts a notes view and implements the notes editor interface. The
 * constructor builds the view, along with a wrapper view it returns through an out parameter, and
 * packs a toolbar object above it. It then configures the organizer reached through that wrapper,
 * subscribes handlers, assigns callbacks, and starts one static background loop shared by all
 * instances. Most of the read-only bool properties forward flags from one shared settings object.
 * Helper methods rewrite anchor text and turn a clipboard-style byte payload into strings, and on
 * Windows that payload is first unwrapped from a binary-serialized byte array.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xwt;
using Ixlerio.__xxxxx__x______x____xx;
using Task = System.Threading.Tasks.Task;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
	public partial class _xx_____x____x_xxx__x_x : VBox, IIxlerioNotesEditor
	{
		/// <summary>
		/// Sleep interval for the static background loop: 10000 ms, so one pass every ten seconds.
		/// </summary>
		const int _xxx___xx__xx___xx_x_xx = 10000;
		/// <summary>
		/// Assigned to an organizer property during construction.
		/// </summary>
		const int ___x_x_xxxx__xxxxx__ = 100;
		/// <summary>
		/// Filled only through the out parameter of the view factory in the constructor; the
		/// organizer and formatter properties read through it.
		/// </summary>
		readonly IIxlerioWrapperView ______xxx__xxx__x_xxx_;

		public readonly WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x _xx___xx_x_x_x_xx_x_x;
		public readonly WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.____xx_x___xxxxxx__xx _______x_xxxxxxxx__xxxx;

		Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ __x__xxx____xxx_xx__x__x;
		____xxxxxxx_xx_xx_x___x ___x__xx__xx_xxxxx;
		____x___xx_x___xxx___x_ _x__x____x___x_xx___x_xx;
		WelreLio._x__xx_____x____xx_xx_x_.LinkMatching._____xxxxx_xxx_____xx_ _xx_xx_x_xxxx__x______x_;
		______x_xxxxx______xxxxx _xx____x__xx_xxxx_xxxx;
		bool ____x_x____x_xxxxx__x___;

		public readonly ___xxxxx_x___xx__x___x__ ____xx_x_____xxxxx__;
		_xxx_x_______xx______xxx ___x___x_xx__xxx__xx;
		readonly WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x _xx___x_____x_xxx____x__;
		Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ ____xx_x__xxx___xx_x_xx_;
		_x_xx_xx_x_xx____xx_x__ ___x_x_xx_xxxxx__xxxx_xx;

		const int __xx_xxxxxxx_xx___xx___ = 100;
		private List<WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxx__x____xxxx_xxx__> __x_xx____xx___x____xx_;
		private Guid ___xx_xx_x_x_xx__x__xx_;
		private bool _xxxxxxxx__xxxxx___x____;
		private WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___ ___x_x_x__x___xxx;
		private bool _xx__x_xx____xx_x__xxx_x;
		private DateTime _____x_x_x__xxx_x______x;

		/// <summary>
		/// The widget that represents welrelio's notes.
		/// </summary>
		public Widget __xx_x_x_xxx__x__xxx__
		{ get; private set; }

		/// <summary>
		/// Raised when the user clicks in the notes.
		/// </summary>
		public event EventHandler<_x_xx_x__xx____xx___x_> _x_xx_xxx_x__xx__xx_xxxx;

		public event EventHandler<Ixlerio._xxx_x__xxx___x___x_xxx._xxxxxx___xxxx__x> __xxxxx_x__xxxxxx_xxx_x;

		public event EventHandler<KeyEventArgs> KeyPressed;

		/// <summary>
		/// This flag and the bool properties that follow it each read one flag from the same shared
		/// settings object on every call and cache nothing.
		/// </summary>
		public bool __xxxxxxx_xxxxx_xxx_x_
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xxxxxx__xxx_x__xxxx_xx; }
		}

		public bool _x_xxx______x_x_x_x__xx_
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___x__x__xxxxx___xx__x_; }
		}

		public bool __xxx_xx_xx____x_xxx_x__
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx__x__x__x__xx_xxxx___; }
		}

		public bool _xxx___xx____xxx_____x
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.____x___x_xxxx_x_x_xxx_x; }
		}

		public bool ____xx_____xxx_x__x_xx_
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_x______xxx___x_x___x_; }
		}

		public bool _x___x_xxx_xx_xxx____
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx___xxxx_xxxx_xx__xx_x; }
		}

		public bool _x____x_x_xxxxx__xxxx_x
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___x_x_xxx_x_x____xx_xx; }
		}

		public bool _xx_x___xxx_xxxx_xxx___x
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_x_x_x_xxxx_x_xx__xxxx; }
		}

		public bool ____xx__x___xx__xxxx__x_
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x__xx_x_xx_x_x_xxx___x; }
		}

		public bool ___xx___xxxx_xx_xxx_xxxx
		{
			get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.____x_x_x__xx__xxx_____x; }
		}

		public WelreLio._x__xx_____x____xx_xx_x_._x__x_xxx__xxxx_xxx__xx_ _x__x__x_xx______xx__xxx
		{ get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x____x_xx_x_x___x__x_; } }

		public int _xx___x_____x_x
		{ get { return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xxxx_xx_x_xx____x; } }

		public bool _x_x_xxxx___x_xxx
		{
			get
			{
				return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._____xx_xx___xx_x__xxx_; }
		}

		/// <summary>
		/// The cast throws InvalidCastException if the brain passed to the constructor is not of
		/// that concrete type.
		/// </summary>
		public WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._xx_xx_x___x_xx__xxxxxx_ _x_x_xx__xx__x_xxx_____x
		{
			get
			{
				return ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)
					._xx_x___x_xxxx____x_x_._x_x_x____x_xx__x_x_xx__;
			}
		}

		public Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ _x_x_x_xx__xx____xxx_x_x
		{ get; set; }

		public Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_ _x_____x__x__x_x_xx_x_xx
		{ get; set; }

		public string __xxxx_x_x_x________xx_x
		{ get; set; }

		public string ___x__x__x_xxx_xx_x____x
		{ get; set; }

		public string __x_xxx__xxxx___xxx_x__
		{ get; set; }

		/// <summary>
		/// Key must have at least four characters or indexing throws. The seed is the sum of the
		/// first four key chars, truncated to a char. Because % binds tighter than ^, each char is
		/// XORed with (seed + index * 7) % 255, a mask from 0 to 254. For key "abcd" the seed is
		/// 394, so the masks are 139 at index 0 and 146 at index 1. XOR is its own inverse, so the
		/// same call both encodes and decodes.
		/// </summary>
		static string __xxx_x_x_x_x__x_x_xx_x(
			string encoded,
			string key)
		{
			char seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var chars = encoded.ToCharArray();
			for (int index = 0; index < chars.Length; index++)
			{
				chars[index] = (char)(
					chars[index] ^ (seed + index * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// The field wins when set, otherwise the organizer's formatter value is used.
		/// </summary>
		public Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ __xxx___xx__x_xxxx_xx__
		{
			get
			{
				return __x__xxx____xxx_xx__x__x != null
					? __x__xxx____xxx_xx__x__x
					: _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__.___xx___x__x_xx__xx_x_x_;
			}
		}

		/// <summary>
		/// The brain first derives a value from the item, and the static helper then turns that
		/// value into the returned string.
		/// </summary>
		public string __x__xx_xx_x_____xx_x_xx(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x item)
		{
			return ___x____xxxxx_x__x_x_xxx._x_x___x__x_xxxx_xx_____(
				_xx___xx_x_x_x_xx_x_x._x___x____x______xxxx_xx(item));
		}

		public bool ________xxxx__xxxxx_x__
		{
			get { return WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac; }
		}

		/// <summary>
		/// Returns the organizer's asset path only when it begins with the shared prefix followed
		/// by the enum member name NetAssets or CloudStorageLocation. A failed lookup or any other
		/// path yields an empty string.
		/// </summary>
		public string _xx_____xxxx_x___x__x_x_
		{
			get
			{
				string assetLocationPath;
				if (_x_xxx_xxx_x__x_xx_x_x._xx_x_x__xxx_x___xxx_x__
					.__xxx_xx_x_xx__xx_xxx__x(
						_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__,
						out assetLocationPath))
				{
					if (assetLocationPath.StartsWith(
							WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.
								_x_______________x_xx__x.__x_xxx_xxxxxxx_x_____x_ +
							WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.
								_xx_xxxx_xx__x_x_x.NetAssets.ToString())
						|| assetLocationPath.StartsWith(
							WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.
								_x_______________x_xx__x.__x_xxx_xxxxxxx_x_____x_ +
							WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.
								_xx_xxxx_xx__x_x_x.CloudStorageLocation.ToString()))
					{
						return assetLocationPath;
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Delegates to the link matcher only while the guarding flag is true, and otherwise does
		/// nothing.
		/// </summary>
		internal void _xx__x_xx_xxx_x_x_x___()
		{
			if (_xxx_xx_____x_x___x_x__)
			{
				_______x_xxxxxxxx__xxxx.___x_xx_x_x____xxx_x_x_x(
					___x_xx__x__xxx_x_xx___,
					_xxx_x__x_xx_xxx_x_x_);
			}
		}

		/// <summary>
		/// The static flag is set before the task starts, so only the first call launches the loop
		/// and later constructor calls return at once.
		/// </summary>
		private static void __xxxxx_xx__x___x_x_xxx_()
		{
			if (_____xx__xxx___x___x__xx)
			{
				return;
			}

			_____xx__xxx___x___x__xx = true;

			// The loop never exits. Each pass calls the worker, logs any exception with code 130
			// instead of letting it end the task, then sleeps.
			Task.Run(() =>
			{
				while (true)
				{
					try
					{
						__xx__x_xx_x_xx_xx_x__x_
							._xxxxxx__x_x__xxx_xx_x_();
					}
					catch (Exception ex)
					{
						_____x_xx_______x__x__._xx___x__x_x__x___x_x__(
							WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
								__xxx_x_x_x_x__x_x_xx_x("", "}|RP2ÚÛ\u0018") + $"{ex}"),
								130);
					}

					Thread.Sleep(_xxx___xx__xx___xx_x_xx);
				}
			});
		}

		public
		static
		bool _x_x___x____x______x_xx_
		{
			// The property pattern yields false when the static object is null as well as when its
			// flag is false.
			get { return __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_ is { ____xx_x___x_xx: true }; }
		}

		public event EventHandler<___xx__xxx__xxx__xxx_x__> _xxxx__x____x__x_xx___x;

		public IIxlerioOrganizer _x_xxx_xxx_x__x_xx_x_x
		{
			get
			{
				return ______xxx__xxx__x_xxx_.__xxx_x_x___xxx__xxxx;
			}
		}

		public Ixlerio._xxx_x__xxx___x___x_xxx._xx_____xxxxxxx__x_xxx __x_x_xxxx_xxx___xx__x__
		{
			get
			{
				return _x_xxx_xxx_x__x_xx_x_x._xx_x_x__xxx_x___xxx_x__;
			}
		}

		public IIxlerioWrapperView ___xxx____x__xx__xxxxx_
		{
			get
			{
				return ______xxx__xxx__x_xxx_;
			}
		}

		public bool ______x_x___x_xxxx__x__
		{
			get
			{
				return ____x_x____x_xxxxx__x___;
			}
			// Stores the value, then derives three organizer flags from it. The first is forced
			// true when one setting is on, and otherwise it needs both another setting and the
			// value. The second needs the value false and a third setting on. The third is just
			// the inverse of the value. The toolbar null check matters because the constructor
			// calls this setter before the toolbar exists.
			set
			{
				____x_x____x_xxxxx__x___ = value;
				if (__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_____xxx___x__x__xx_xx)
				{
					_x_xxx_xxx_x__x_xx_x_x.__x___xx__x____xx_xxxxx = true;
				}
				else
				{
					_x_xxx_xxx_x__x_xx_x_x.__x___xx__x____xx_xxxxx =
						__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.________xxx_xxx___xx_xx && ____x_x____x_xxxxx__x___;
				}
				_x_xxx_xxx_x__x_xx_x_x.___xx_xxxxx___x__x_x_xx_ =
					!____x_x____x_xxxxx__x___ && __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx_xx_xx____x_x____x_;
				_x_xxx_xxx_x__x_xx_x_x._xxx__x_____xx___x____ = !____x_x____x_xxxxx__x___;
				if (____x_x____x_xxxxx__x___ && ____xx_x_____xxxxx__ is not null)
				{
					____xx_x_____xxxxx__._____x_xx_xxxx_x____xx_ = false;
				}
			}
		}

		/// <summary>
		/// Scales a property on the current editor, so a factor of 2 doubles it. When there is no
		/// current editor it does nothing.
		/// </summary>
		public static void ___x__x_____xxxx_x_____x(float factor)
		{
			var editor = _xx_x____x___xx_____xx_x;
			if (editor is not null)
			{
				editor._xx_x_x_____xx_____x__ *= factor;
			}
		}

		/// <summary>
		/// The == true comparison turns a null anywhere in the chain into false.
		/// </summary>
		protected
		static
		bool ___x_x____xx_xxxxx_xx_xx
			=> __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_?.__xx_______xx_____xxxx__?.__x_xxxxx_x____xxx__x___ == true;

		/// <summary>
		/// If <see cref="___x_x____xx_xxxxx_xx_xx"/> is false, this returns null.
		/// </summary>
		protected
		static
		_xx_____x____x_xxx__x_x _xx_x____x___xx_____xx_x
			=> ___x_x____xx_xxxxx_xx_xx == false ? null : __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_.__xx_x__x_x__x__xxx___x;

		/// <summary>
		/// The order matters: the view factory must run before anything reads the organizer,
		/// because the organizer is reached through the wrapper view the factory outputs.
		/// </summary>
		public _xx_____x____x_xxx__x_x(
			WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x brain,
			_xxx_x_______xx______xxx layout,
			Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__x__x__x__x_xx___ linkHandler,
			Ixlerio._x___x_x_x___x___x___x__ infoProvider,
			bool editable,
			bool fullScale,
			bool showToolbar)
		{
			_xx____x__xx_xxxx_xxxx = new ______x_xxxxx______xxxxx();

			_xx___xx_x_x_x_xx_x_x = brain;
			___x___x_xx__xxx__xx = layout;
			// Obtained through a generic type lookup on the shared object.
			_xx___x_____x_xxx____x__ = __x_xx___x__xxx____xx_.____x_xx__x_x__xx_____x
				._xx_xxx___xxx_xx_xx__x<WelreLio._xxxxx_xxxx__x_xx____x.__x___xxxxx_xxxxx_____xx.___xxx_x_x_xxxxxx__x_x>();
			__xx_x_x_xxx__x__xxx__ =
				__x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.____xxx__x__xx_xx_xxxxx_(
					infoProvider,
					true,
					out ______xxx__xxx__x_xxx_);
			// Starts as true. The organizer event handler below replaces it with the editable
			// argument once that event fires, and does not do so before.
			______x_x___x_xxxx__x__ = true;

			_x_xxx_xxx_x__x_xx_x_x._xx_xxxx__xxxxxx__xx_xx_ += (sender, e) =>
			{
				______x_x___x_xxxx__x__ = editable;

				_xx_xxxx_xxxxx_xx__xxx_
                    ._xxx____x_x__xx_x___x__x(this);
			};

			if (editable)
			{
				_x_xxx_xxx_x__x_xx_x_x
					._x__xx__x_xxx_xx______xx();
			}

			// The link handler is assigned before the following call runs on the same object.
			__x_x_xxxx_xxx___xx__x__._x__xx__xxx_____x_xx__xx = linkHandler;

			__x_x_xxxx_xxx___xx__x__._xx______x____x__xx_x_x_();

			_______x_xxxxxxxx__xxxx =
                new WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.____xx_x___xxxxxx__xx(_xx___xx_x_x_x_xx_x_x, this);

			_xxx_xx__x__xx_x___x_x_x();
			// Copies a setting from the shared settings object into the organizer.
			_x_xxx_xxx_x__x_xx_x_x.__x_x_x___xx____xx_____ =
				__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.___xxxxx_x__x__x_xxxx;
			_x_xxx_xxx_x__x_xx_x_x.___xx__x_____x___xx___x = ___x_x_xxxx__xxxxx__;

			// The anchor-rewriting method is handed over as a string-to-string callback.
			_x_xxx_xxx_x__x_xx_x_x.__x_x___xxxxx___xx____x = __x___x_x_x_xxxx_____xxx;

			// Created only after the organizer is configured, so the setter call above skipped the
			// toolbar branch.
			____xx_x_____xxxxx__ =
				new ___xxxxx_x___xx__x___x__(this, editable);
			____xx_x_____xxxxx__.____xx_x___x_x__x__xx_ = true;

			// Built from the brain cast to its concrete type, a looked-up object and the Mac flag.
			// The next assignment casts it to an interface, which throws if it does not implement
			// it.
			_xx_xx_x_xxxx__x______x_ = new WelreLio._x__xx_____x____xx_xx_x_.LinkMatching._____xxxxx_xxx_____xx_(
                (WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)brain,
                __x_xx___x__xxx____xx_.____x_xx__x_x__xx_____x._xx_xxx___xxx_xx_xx__x<Ixlerio.__xxx_x______x__x__x_x__>(),
				WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac);

			_x_xxx_xxx_x__x_xx_x_x.__x_xx_x_x__x_x_xx__xx_ =
				(Ixlerio._xxx_____x__xx_x___xx_)_xx_xx_x_xxxx__x______x_;

			base.Spacing = 0;

			// The toolbar is packed without expanding, so the notes widget takes all the remaining
			// space.
			base.PackStart((Widget)____xx_x_____xxxxx__, false);
			base.PackStart(__xx_x_x_xxx__x__xxx__, true);

			if (fullScale)
			{
				// Applied only when fullScale is requested, and otherwise the wrapper keeps its
				// own value.
				______xxx__xxx__x_xxx_._xx__x___xx_x__xxx__xxx_ = 1f;
			}
			if (!showToolbar)
			{
				((Widget)____xx_x_____xxxxx__).Visible = false;
			}

			// Re-raises the wrapper's event with this widget as sender, and only when there are
			// subscribers.
			______xxx__xxx__x_xxx_._x_x_xx_xx_x_xxxxxx__xx_ += (sender, e) =>
			{
				_xxxx__x____x__x_xx___x?.Invoke(this, e);
			};
			__x_x_xxxx_xxx___xx__x__.__xx_x__xx_xxx____xxx_xx += ____xxx_x_x_xx___x_xxxx_;

			// Click events are rebuilt into this widget's own event args from three values of the
			// incoming args.
			______xxx__xxx__x_xxx_.
				________xxxxxx___xx__xxx
					+= (sender, e) =>
				{
					_x_xx_xxx_x__xx__xx_xxxx?.Invoke(
						this,
						new _x_xx_x__xx____xx___x_(
							e._xx_xx___x_xx_xxx____x,
							e._xx_x_xxx_xxxx_x_____,
							e.___x_xxxx_xxxx_x__x_xx));
				};
			______xxx__xxx__x_xxx_._xxx__x__x__x__ += __xxxx____x__xx__xxxx_x_;

			_x_xxx_xxx_x__x_xx_x_x.___x__x__x_x__xxxxxx__xx += _x_x__x__x_x_xx______xxx;
			_x_xxx_xxx_x__x_xx_x_x._x__x_______xx___x_xx_x_ = ___x_xx_____x_x____x_x;

			______xxx__xxx__x_xxx_._xx_x_x___xxxxxx_x_xx__x = ____xxxx__xxxx_____x_x__;

			___xxx____x__xx__xxxxx_._________xxx__x___x_xx_x += ____x_xxx__x__x___x;

			______xxx__xxx__x_xxx_.___x__x_xx___xxx____x___ += __x__x_x_xxxxx_____x_x;
			______xxx__xxx__x_xxx_._x___x_x___x__xx____x___ += _x_xxx_xxxx_x__xxx___;
			// The same handler is also subscribed to an organizer event further down, so it runs
			// for either source.
			______xxx__xxx__x_xxx_._xx_xxx______x___x__x___ += ___x__xx______x_xx__x__x;

			_x_xxx_xxx_x__x_xx_x_x.__x_____x_xxx_x_xxxx_xxx += _xxxx_xx_x__x_xxxx_x_x;

			_x_xxx_xxx_x__x_xx_x_x._xxxxxx___xx_xx_xx__xx += __x___x_____x__x_x____;
			_x_xxx_xxx_x__x_xx_x_x.__x___x_xxx__xx__x_xxx += _x___x__x_x__xxx__xxx_;

			_x_xxx_xxx_x__x_xx_x_x.__x_x__xxxx_xxxx__xxxx = __x__x___x_xx_x__xxx_xx;
			_x_xxx_xxx_x__x_xx_x_x.__x__x_x_x__xxxxx__xxxxx = _xxx___x__xxx_x___x___xx;
			_x_xxx_xxx_x__x_xx_x_x.__xx__x__x_xxxxxx_x____ = __xxx_xx_x__xxxxxx_xx_;
			_x_xxx_xxx_x__x_xx_x_x._x________xxx____xxxxxx = _x_____xx_xxxx_x_xx__x_;
			_x_xxx_xxx_x__x_xx_x_x._xx____x__xxx_xx__xx_xx = __x_x__x_x_xxxx_;
			_x_xxx_xxx_x__x_xx_x_x.__x___xx____xx_x_x_xxxx =
				_______x_xxxxxxxx__xxxx.____xxx_xx_x____x__x___x;
			_x_xxx_xxx_x__x_xx_x_x._x_xx_xxx____xx_xx____x_ += ___x__xx______x_xx__x__x;
			_x_xxx_xxx_x__x_xx_x_x._xxx______xx_x___x_xxx__ = _x_x____x__xxx__xxxxx;

			_____xx____x_x___xx_xx_();

			// Forced false here whatever the earlier setter call computed for it.
			_x_xxx_xxx_x__x_xx_x_x.___xx_xxxxx___x__x_x_xx_ = false;

			___xxx__xx_______x_x_x__();

			// Starts the shared background loop, which does nothing for every instance after the
			// first.
			__xxxxx_xx__x___x_x_xxx_();
		}

		/// <summary>
		/// Each pass takes the first match whose group 2 value starts with the shared prefix, and
		/// String.Replace swaps every copy of that whole match for its group 1 value. If no match
		/// qualifies, the loop stops. For text with one such anchor, the first pass replaces it and
		/// the second pass finds nothing.
		/// </summary>
		string __x___x_x_x_xxxx_____xxx(
			string text)
		{
			List<Ixlerio._xxx_x__xxx___x___x_xxx._xx__xxxxx_x___x__x__x_.____xxxxxx_xxxxxx_x_x__> matches;
			bool replaced;

			do
			{
				// Before we do a replace below we look for occurrences of
				// destination anchor strings.  We do all of this in a 
				// loop because replacing them can create matches for other
				// anchors we want to replace.
				matches =
					Ixlerio._xxx_x__xxx___x___x_xxx._x___xxxxx_xx_x__x_xxx_x._xx___x___x__x_xxx___x(text);

				if (matches.Count == 0)
				{
					break;
				}

				replaced = false;

				for (int index = 0; index < matches.Count; index++)
				{
					if (matches[index].____x_____xxx_xxxxx__x[2].__xx___xx__x_x__xxx__xx.StartsWith(
						WelreLio._x__xx_____x____xx_xx_x_.LinkMatching._x_______________x_xx__x.__x_xxx_xxxxxxx_x_____x_))
					{
						text =
							text.Replace(
								matches[index]._x_x_xx_xx____x_x___x,
								matches[index].____x_____xxx_xxxxx__x[1].__xx___xx__x_x__xxx__xx);

						replaced = true;

						break;
					}
				}
			}
			while (replaced);

			// Remove blank tags as we don't need them anymore
			text = text.Replace(Ixlerio._xxx_x__xxx___x___x_xxx._xx_____xxxxxxx__x_xxx.___xx_x_xxx___x_xx_xx_x, "");

			// A final static transform runs after the blank tags are stripped.
			text =
				Ixlerio._xxx_x__xxx___x___x_xxx._x_x__x__x_x____xxx_x___.____xx_x____x_x___x_x_(text);

			return text;
		}

		/// <summary>
		/// Returns null when the payload does not parse into a package. Otherwise it returns one
		/// string per package item, in item order.
		/// </summary>
		string[] __x_x__x_x_xxxx_(byte[] data)
		{
			if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
			{
				data = ReadSerializedByteArray(data);
			}

			var package = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx
				._x__x__xxxx_x___xxx_xxx._x__x___x___x_xxxx____xx(data);

			string[] result = null;

			if (package is not null)
			{
				result =
					package._xxxx_xx______x___x____x.Select(
						item => item.________x_x____xx_xx_xx).ToArray();
			}

			return result;
		}

		/// <summary>
		/// Reads a .NET binary-serialization stream that holds one primitive byte array. That means
		/// a header record (type 0) whose 16 bytes are four 32-bit fields, then a
		/// single-primitive-array record (type 15) with an object id, a length and element type 2
		/// for Byte. Any trailing records are not read. A stream that ends inside the fixed fields
		/// throws EndOfStreamException, and a negative length makes ReadBytes throw.
		/// </summary>
		static byte[] ReadSerializedByteArray(byte[] data)
		{
			using (var stream = new MemoryStream(data))
			using (var reader = new BinaryReader(stream))
			{
				// Stream header record: record type, root id, header id, major and minor version
				if (reader.ReadByte() != 0)
				{
					throw new InvalidDataException("Unexpected serialization header.");
				}
				reader.ReadBytes(16);

				// Single primitive array record holding bytes
				if (reader.ReadByte() != 15)
				{
					throw new InvalidDataException("Unexpected serialized record.");
				}
				reader.ReadInt32();
				int length = reader.ReadInt32();
				if (reader.ReadByte() != 2)
				{
					throw new InvalidDataException("Unexpected serialized element type.");
				}

				byte[] bytes = reader.ReadBytes(length);
				// ReadBytes returns fewer bytes at end of stream instead of throwing, so short
				// data is caught here.
				if (bytes.Length != length)
				{
					throw new InvalidDataException("Serialized data is truncated.");
				}
				return bytes;
			}
		}
	}
}
