/*
 * A VBox-based widget that implements IIxlerioNotesEditor by stacking a header widget above an
 * editor widget that is built from view options together with a wrapper view. The constructor
 * creates both parts and links the wrapper view's organizer to this instance through event
 * handlers and delegate properties. Many interface properties simply read flags from a static
 * settings object. A static accessor finds the current instance through a shared static object,
 * and the constructor also starts a process-wide polling loop. Helpers strip link markup from text
 * and turn drag payloads into URL arrays.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using Ixlerio;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using Ixlerio._xx_x___x__xxx__xx___x_xx_x;
using Ixlerio.belretec;
using System.Threading.Tasks;
using System.Collections.Generic;
using WelreLio._xxxxx_____xx_xx__x_xxxx;
using WelreLio.Client.API.Data;
using WelreLio.Client.API.Data.Protocol;
using System.Linq;
using System.IO;
using System.Threading;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xwt;
using WelreLio.x_xx__x_xxxxx_x_x__x__x;
using WelreLio._x_xxxx_x_xxxx___x______;
using WelreLio.___xx_xxx_________xx_x__._xx__xxx_x_xx__xxx_____x;
using WelreLio.x_x_x_xxx__x_____xx____x_x;
using WelreLio.x_x__xx__xx_xx_xx___xx;
using WelreLio.x_xx___________x_xxxxx_xxxx;
using WelreLio.client.x_xxx_xx_x__x_x_xx_x;
using WelreLio.client.x_xxxxx_xx_xx___x__xx;
using WelreLio.x_xx__x___x_xxx__x__xxxxx;
using WelreLio.Client.API.Compiler;
using WelreLio.___xx__x___x__x_xx___x_x__;
using Ixlerio._xx_xxxx_xx__x__x____x__x______;
using WelreLio.x_xx_x_x_x___x_xx;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.Client.API.GraphOperations;
using WelreLio.x_xx_x___x_x_xx____x_x___;
using WelreLio.Client.API.ContentOperations;
using WelreLio.Client.API.Compiler.Generator;
using WelreLio.__x_xx__xxxxx_x_x___x_x__;
using Ixlerio._xx_xxxx_xx__x__x____x__x_xx_x__;
using Ixlerio._xx_xxxx_xx__x__x____x__x._x_x__x__x_x__x_x_x_x_;
using WelreLio.xxx_xxxx_xx__x_xx_;
using ValviDex;
using Ixlerio.__xxxxxx_x_xx_x___x_xxx;


namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	public partial class __x__xxxxxxx__x_xxx_____ : VBox, IIxlerioNotesEditor
	{		
		/// <summary>
		/// Delay between polling iterations in StartBackgroundPolling: 10000 ms, counted from the
		/// end of one poll to the start of the next.
		/// </summary>
		const int PollIntervalMilliseconds = 10000;


		/// <summary>
		/// Set once by the constructor through the out parameter of the widget factory call, and
		/// read-only after that. The organizer property and most event subscriptions go through it.
		/// </summary>
		readonly IIxlerioWrapperView wrapperView;

		public readonly WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx __xx_xx___x____xx_xxxx;
		public readonly WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x_xxxx__x_x_x_x___x_xx _xx__xxx__x_____x____x__;

		/// <summary>
		/// When this is null, the _x_x_x__xx_x__x_x___xx_x getter falls back to a value taken from
		/// the organizer, so callers never get null from this field.
		/// </summary>
		Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition selectedTarget;
		_xxx____x_x_____xxx____x pendingTarget;
		garvabex auxiliaryState;
		WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._xx_xx_____x_x__xxx__xx_ tabFolder;
		Ixlerio.belretec._x__x__xx_xxx_xxx_xxx_xx editorSupport;
		/// <summary>
		/// Backing field for __x_xx___x____x___x_x_x_. Its setter writes to this field and then
		/// pushes derived flags to the organizer.
		/// </summary>
		bool editingEnabled;

		public readonly _xx___xx__x_xxx_x__xx_ _______x_xxxx__x___xx__;

		__x___x__x_x_x_x__x_xx_ host;
		readonly WelreLio.___xx_xxx_________xx_x__.__x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x editorSettings;
		Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition previousTarget;
		__x__xxxxxxx__x_xxx_____._xx_xx__x_x_xxx__x_x_x_ pendingState;

		/// <summary>
		/// Assigned to an organizer property in the constructor. The organizer reads it from there,
		/// not from this constant.
		/// </summary>
		const int OrganizerCapacity = 100;

		List<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__xxxxxxx_xx__xx_x_xxx> entries;


		Guid  lastId = Guid.Empty;
		bool isSuppressed;

		WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x activeEntry;

        private bool isUpdating = false;
		DateTime lastChangeTime = DateTime.MinValue;

		/// <summary>
		/// Created by the constructor together with wrapperView. It is packed below the header with
		/// expand set, so it takes the remaining height.
		/// </summary>
		public Widget _xx_x___x__xx___x_____x_
		{
			get;
			private set;
		}

		/// <summary>
		/// Raised whenever the wrapper view raises its matching event, with this editor as sender
		/// and new args copied from three fields of the wrapper's args.
		/// </summary>
		public event EventHandler<__xxx_x_____xxxx_x_x_xxx > _xxxx_x___xxx_xx__x__;
		public event EventHandler<Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x________xxx__x____> _x_x_x______x__x_xx__xxx;
		public event EventHandler<Xwt.KeyEventArgs> KeyPressed;

        #region Implementation of IIxlerioNotesEditor

        /// <summary>
        /// Every property in this region reads a flag from the static settings object at each
        /// access, so a change to settings shows on the next read without any caching here.
        /// </summary>
        public bool __x_x__x___xx_____xxx__x { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx__xxxx__xxx__x__x___; } }
        public bool __x___x_____xxxxxx_xx_xx { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._____xxxxx_xx_x__xxxxx_x; } }
        public bool _____xx_____x_x____xx__ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_x____x__xxxx_x_xxx_xx; } }
        public bool _xx______xxx_xxx_xx_x_ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxx___xx___x_xxxx_x__x_; } }

        public bool _x________x____x_xx___x_ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xxxxxxxx__x_xxxx_xx; } }

        public bool _x___xxx_xx__xxx____xx { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___xx_x_____x_x_x_x___; } }
        public bool _____xx_xxx___xx____xxx { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xxxx_______xxx__xxxx; } }
        public bool _x____xxxx___xx_xx___x__ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xx____x_xx_x___x__; } }
        public bool ____xx_x_x_x_x_xxx__x { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xx__xx_x_x_x_x__xx__xx_; } }
        public bool __x_x___x_xx_x_x__x___ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xxxx_xx_____xxxxx__x__; } }

        public WelreLio._xxxxx_____xx_xx__x_xxxx.___x_____x___x__x_xx_x_ __xx__xxx___xx____xx___ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.____xxx_x__xx_x_xx_x_x_; } }
        public int __x__x____x____xx__x____ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x___x_x_x_x____x_x_x_; } }

        public bool _x_x_x_x__x__xxx_x_x_xx_ { get { return _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._xxxx_xx__x_xx__x__xxx_; } }

        /// <summary>
        /// Read from the context object passed to the constructor, not from the settings object.
        /// </summary>
        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx___x___x_x___xxxx___ _x_xx_x_x_xx_xx___x__xx { get { return __xx_xx___x____xx_xxxx._x__xxxx_x__xxx_x_xx___x._x_x_xx____x_x_x___x__; } }

        #endregion

        /// <summary>
        /// Returns the stored target if one is set, otherwise a value from the organizer. The
        /// result is never null as long as that organizer value is not null.
        /// </summary>
        public Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition _x_x_x__xx_x__x_x___xx_x
		{
			get
			{
                if (selectedTarget == null)
                    return _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x___xxx__x____xxx___xxx;
				return selectedTarget;
			}
		}

        public string ___x__xxx_____x_xxx__(WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x entry)
        {
            return _xx__xxxxxxx__xx__x___x_._x_x__x_xx__xxx_x___xx__(entry);
        }

        public bool ___xxx__x_xxxx_x_x____x_
        {
            get
            {
                return WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac;
            }
        }

        /// <summary>
        /// Asks the organizer's object for a link for its current item. The link is returned only
        /// if it starts with the shared prefix followed by the text of NOTES_EDITOR_16 or
        /// NOTES_EDITOR_24. A failed lookup or any other prefix gives an empty string.
        /// </summary>
        public string _xxx_xx_x__xx__x_____xx_
        {
            get
            {
                string link;

                if (_xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x.__xx_x_x___x_xxxx_xxx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x, out link))
                {
                    if (link.StartsWith(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__.__x_xx_x_x__x__xx__x_xx + WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.NOTES_EDITOR_16.ToString()) ||
                        link.StartsWith(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__.__x_xx_x_x__x__xx__x_xx + WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x__x__x_x___x__x_xxx_x.NOTES_EDITOR_24.ToString()))
                        return link;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Does nothing unless the flag is set, so callers can invoke it without checking first.
        /// </summary>
        internal void _x_xx_xx_x___x_xx_x_()
        {
            if (this.___x_x_________xxxx_xx__)
                _xx__xxx__x_____x____x__.__xx_xx__xx__xx_x_x_x__x(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x);
        }

        /// <summary>
        /// Starts an endless loop on a thread-pool task. The static flag makes only the first call
        /// start the loop; later calls, including those from other instances' constructors, return
        /// at once.
        /// </summary>
        static void StartBackgroundPolling()
        {
            if (___x___xx_xxx_x_x____) return;
            ___x___xx_xxx_x_x____ = true;

            Task.Run((Func<Task>)(() =>
            {
                while (true)
                {
                    // An exception is logged and the loop carries on, so a single failed poll does
                    // not end polling for the rest of the process.
                    try
                    {
                        __x___x_x__xxxx_xx_x___x.__xx_x___x__x__x_xxxx();
                    }
                    catch (Exception e)
                    {
                        ___x_x__xx__x__x_x_xx_xx._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(DecodeText("", "LP;\u008C") + string.Format("{0}", e), Array.Empty<object>()), 121);
                    }

                    // Thread.Sleep blocks the pool thread that runs the task for the whole
                    // interval rather than releasing it.
                    Thread.Sleep(PollIntervalMilliseconds);
                }
            }));
        }

        /// <summary>
        /// True only when the shared static object exists and its flag is set. A missing object
        /// counts as false, not as an error.
        /// </summary>
        public static bool _x_____xxxxx_x_xxx___x__
        {
            get
            {
               _xxx_____x____x_xxx___ current = __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x;

                if (current != null && current.___x__xxx__x__x_xxx__)
                    return true;
                
                return false;
            }
        }

		public event EventHandler<_xx_xx_xxxx__xxx_x___x_x> ___x_xxx_xxx__xx___xx__;

		public IIxlerioOrganizer _xx__xxx_x_x_x_xx_x__
		{
			get
			{
				return wrapperView._xxxxxxx_x___xx_x_xx_x__;
			}
		}

		public Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_ ___x_xx_xx_xxxx___xx____
		{
			get
			{
				return _xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x;
			}
		}

		public IIxlerioWrapperView ___x_x____xx_x__xx_xx__x
		{
			get
			{
				return wrapperView;
			}
		}

		/// <summary>
		/// The setter first stores the value and then derives organizer flags. If settings flag
		/// __xx_x__x__xxx__xxxx__ is set, the first flag is forced true. Otherwise it mirrors the
		/// value, but only while __x____xx_xx__x__x_xxxx_ is set. Example: the first flag is off,
		/// the second is on, and the value is false, so the organizer gets false there and true in
		/// _xx_xxxx___x_xx_x_xx_x.
		/// </summary>
		public bool __x_xx___x____x___x_x_x_
		{
			get { return editingEnabled; }
			set
			{
				editingEnabled = value;

				if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__xx_x__x__xxx__xxxx__)
					_xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_ = true;
				else
					_xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_ = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.__x____xx_xx__x__x_xxxx_ ? editingEnabled : false;

				_xx__xxx_x_x_x_xx_x__._xx__x____x_x__x__xx___x = !editingEnabled && _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x___x_x___xx_xx____x;
				_xx__xxx_x_x_x_xx_x__._xx_xxxx___x_xx_x_xx_x = !editingEnabled;

				// Enabling editing clears the header flag. Disabling it leaves the header flag
				// unchanged. The null check matters because the constructor sets this property
				// before the header exists.
				if (editingEnabled)
				{
					if (_______x_xxxx__x___xx__ != null)
						_______x_xxxx__x___xx__._x_x__x_xx______x_xxxx = false;
				}
			}
		}

		/// <summary>
		/// Multiplies a property of the current instance, so repeated calls compound: factors of
		/// 1.1 and then 1.1 turn 1.0 into 1.21. If there is no current instance, nothing happens.
		/// </summary>
		public static void __x_x_xxx__x_xx__xxxxx_(float factor)
		{
			__x__xxxxxxx__x_xxx_____ current = ____x_x_xxx_xxx_xx_x_;

			if (current != null)
				current.___xx_____xx__x__x__xxx *= factor;
		}

		/// <summary>
		/// Walks the static chain one step at a time and stops at the first null, so the accessor
		/// below can return null instead of throwing.
		/// </summary>
		protected static bool _x__xx_x___xx_xxxx_xx___
		{
                    get {
                        return __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x != null && __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__x___x_xx_x_xx___x_x_ != null && __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.__x___x_xx_x_xx___x_x_._xxx___x__xx__x_x_xx____;
			} 
		}

		protected static __x__xxxxxxx__x_xxx_____ ____x_x_xxx_xxx_xx_x_
		{
			get
			{
				if (!_x__xx_x___xx_xxxx_xx___)
					return null;
				return __x___x_x__xxxx_xx_x___x.____xx___x__xx___xx__x.____xxx_x__xxx___x;
			}
		}

        /// <summary>
        /// The order of steps matters. The widget has to be created first, because the setter call
        /// on the next line reaches the organizer through wrapperView. At that point the header is
        /// still null, so the setter skips it. The organizer event handler later resets the editing
        /// state to the value of active.
        /// </summary>
        public __x__xxxxxxx__x_xxx_____ (WelreLio._xxxxx_____xx_xx__x_xxxx.__x_xxx____xx_x_x__x_xxx context, __x___x__x_x_x_x__x_xx_ hostView, Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_xxxx__xxx_xx_xx_ tabSource, Ixlerio._xxxx__x_x_x_x____x_xxx_ viewOptions, bool active, bool fullScale, bool showHeader)
		{
			editorSupport = new Ixlerio.belretec._x__x__xx_xxx_xxx_xxx_xx();

            __xx_xx___x____xx_xxxx = context;
            host = hostView;
            editorSettings = _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<WelreLio.___xx_xxx_________xx_x__.__x_xx___x_x__x__xxx_._xx__xxx_x_xx__xxx_____x>();

            _xx_x___x__xx___x_____x_ = _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_x_x_xx__x_x__xxx_xx_(viewOptions, true, out wrapperView);
			__x_xx___x____x___x_x_x_ = true;


			_xx__xxx_x_x_x_xx_x__._xx_x____xx____xx_x_x += delegate {
				__x_xx___x____x___x_x_x_ = active;
				_xx__xx_x__x___xx__xxx._x____x_xxxx_x_xxx_x__ (this); 
			};


			// Only an active editor makes this organizer call during construction. An inactive one
			// gets its state only through the event handler above.
			if (active)
                _xx__xxx_x_x_x_xx_x__._xxxxx_xx__x_xx_x_x_x__x ();

            // The tab source is assigned before the following call, which runs on the organizer's
            // object that now holds it.
            ___x_xx_xx_xxxx___xx____._x__x_x__x_xxxxxx__xxx_x = tabSource;
            ___x_xx_xx_xxxx___xx____._x___xxxx_xx__xx__xx__ (); 
            _xx__xxx__x_____x____x__ = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._x_xxxx__x_x_x_x___x_xx(__xx_xx___x____xx_xxxx, this);

            _xx_x__xx_xx___x___xxx();


			_xx__xxx_x_x_x_xx_x__._x_xx_xxxx___xx_x__xxx_x = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x__xxxx_xx__x_xxxxxx;
			_xx__xxx_x_x_x_xx_x__._____x__x_x___xxxx__x = OrganizerCapacity;

			// From here on, the organizer calls StripLinkMarkup whenever it needs text without
			// link markup.
			_xx__xxx_x_x_x_xx_x__.___x_x__xx___x_______ = StripLinkMarkup;

			_______x_xxxx__x___xx__ = new _xx___xx__x_xxx_x__xx_(this, active);
			_______x_xxxx__x___xx__.__xxx_xxx____xxx_x_x_x = true;

			tabFolder = new WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x._xx_xx_____x_x__xxx__xx_(context, _xxx_x__x__x__xxxx__xx__._x_xx__x__x_xx__x_xx__xx.__xx___xxx___xxxxxxxx__x<Ixlerio.___x_x_x_xxxx_____xxxxxx>(), WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsMac);
			_xx__xxx_x_x_x_xx_x__.___x__xxx___xxx___xx__ = tabFolder;

			// With zero spacing the header sits directly against the editor widget. The header is
			// packed without expand, so only the editor widget grows.
			base.Spacing = 0;

			base.PackStart (_______x_xxxx__x___xx__, false);
			base.PackStart (_xx_x___x__xx___x_____x_, true);


			if (fullScale)
                wrapperView.___xxx____xxxxx__x_xxx_x = 1f;

			// The header is still created and packed when hidden, so code that uses it does not
			// need a null check.
			if (!showHeader)
				_______x_xxxx__x___xx__.Visible = false;


            // Wrapper events are raised again with this editor as sender. The null-conditional
            // call means having no subscribers is fine.
            wrapperView.____x__xx_xx_x_xxxx_ += delegate(object sender, _xx_xx_xxxx__xxx_x___x_x args) { ___x_xxx_xxx__xx___xx__?.Invoke(this, args); };


			___x_xx_xx_xxxx___xx____._x_x__x_xx_xx__xxxx_xx_ += ________xx__xxx__x_x_xx_;
			wrapperView.__x__x_xx_x_xx__x_xx_ += delegate(object sender, _x_____x_x_x____x______x args) { _xxxx_x___xxx_xx__x__?.Invoke(this, new __xxx_x_____xxxx_x_x_xxx(args._x_xx_xx_x_x_xx_x_x_x_, args.__x___xxx___x_xx_xx, args.__x_xxx_x__xx_____x_xxx)); };


            wrapperView._xx_xxxx_x_xxx___xx_xx_ += _x___x_x__xxxxx_x__x_xx;
            _xx__xxx_x_x_x_xx_x__.____x_x_xxx_x___x______x += _x_xxx__xxx___xxxx____;

            _xx__xxx_x_x_x_xx_x__._xxxx_x______x_xxxx_xx_x = ___xxxx_x_x_x_x_x__x__x;

            wrapperView._xx_xxxxxxx______xx_x_ = __xxx_x_xxxxx__xxx____;

            // That property returns wrapperView, so this subscription is on the same object as the
            // ones around it.
            ___x_x____xx_x__xx_xx__x.____xx_x_x_x___x_xxx_x__ += _x___x_xx___xxx_______xx;

            wrapperView._xxxxx_xx_xxx____xx_xx_x += ___xxx__xxx__x_xxx_;

            wrapperView._xx__x____xxxx += _xx_x_x_x__x__xx_x_xx_x;

            _xx__xxx_x_x_x_xx_x__.__x__x__xxxxxxx_xx_ += __xx_x_______xxx____x_x_;

            _xx__xxx_x_x_x_xx_x__._x_____x_xx__xxx_x_____x += __x___x___x_____xx_x__x;

            _xx__xxx_x_x_x_xx_x__.____x_xx__xx_xxx_xxxx_xx += _x___xxxxx_xxx__x_x__xx;

            _xx__xxx_x_x_x_xx_x__._x_x_x__x__xx_x__x_xxxx_ = _x_xx___xxx_x____x__xx__;
            _xx__xxx_x_x_x_xx_x__._xxx___xxxxxx_x___x_ = __xxx_xx_xx___x_xx__x__;

            _xx__xxx_x_x_x_xx_x__._xxxx___xxx__x__x_x_____ = _x_x_x___x__x_____x_x_xx;

            _xx__xxx_x_x_x_xx_x__.___x_____x_xx__x___xxx = _xx_x_x_xxx_xxxxxx_xx__x;

            // Lets the organizer turn raw drag payload bytes into URL strings through
            // GetDraggedLinkUrls.
            _xx__xxx_x_x_x_xx_x__.__x_x___xxxxx__x_xxxx___ = GetDraggedLinkUrls;

            _xx__xxx_x_x_x_xx_x__._xx_x_xxxx___xxxxx__xx = _xx__xxx__x_____x____x__.______xx_x_xxxx_xx_xx_;

            _xx__xxx_x_x_x_xx_x__.___xxxxx___xxxx_x_____x_ = ___xx__x____xx_xx__xxx_x;

            _x_x_xxxxxx__xxxx_xxxxxx();

                _xx__xxx_x_x_x_xx_x__._xx__x____x_x__x__xx___x = false;

                _x_xxxx___x_xx_x___x_xxx();

            // Polling is static and shared, so this starts the loop only for the first instance
            // ever constructed.
            StartBackgroundPolling();
		}

        /// <summary>
        /// Adds the first four key characters to form a seed, so a key shorter than four characters
        /// throws. Each character is XORed with (seed + i*7) % 255. Example: with seed 100, index 0
        /// uses 100, index 1 uses 107, and index 23 uses 261 % 255 = 6. Running the function again
        /// with the same key restores the input, because XOR undoes itself.
        /// </summary>
        static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] +
                               key[1] +
                               key[2] +
                               key[3]);

            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

            string result = new string(chars);

            return result;
        }

        /// <summary>
        /// Each pass re-parses the text and takes the first match whose entry at index 2 starts
        /// with the shared prefix. Every occurrence of that match's full text is replaced with the
        /// value of its entry at index 1. The loop ends when parsing finds no matches or when no
        /// match has that prefix.
        /// </summary>
        private string StripLinkMarkup(string text)
        {
            while (true)
            {
                List<Ixlerio._xx_xxx__x_x____x__xx_xx._x_____xxx_xx___x_x__xxx._x___x_xx_x___xx_x__x_x_> matches = Ixlerio._xx_xxx__x_x____x__xx_xx._x__x_x_xxxxxx____x_xxxx.___xx___x_xxx_xxxx_xx__(text);

                if (matches.Count == 0) break;

                bool replaced = false;

                for (int i = 0; i < matches.Count; i++)
                {
                    if (matches[i]._x_xxxx__x_x__xxxx___xx_[2].__xx_xx____xx___x_x_x__.StartsWith(WelreLio._xxxxx_____xx_xx__x_xxxx.__x_x_x__xx_x___x_x____x.____x_x_xxx_xx_x_xx__x__.__x_xx_x_x__x__xx__x_xx))
                    {
                        text = text.Replace(matches[i].__xxxx____xx___x__xx_, matches[i]._x_xxxx__x_x__xxxx___xx_[1].__xx_xx____xx___x_x_x__);
                        replaced = true;
                        break;
                    }
                }

                if (!replaced) break;
            }

            {
                // After the link pass, every occurrence of the organizer marker constant is
                // removed, and a final transform is applied to the result.
                text = text.Replace(Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_.__xxx_xx___x___xxxx_x__x, string.Empty);
            }

            text = Ixlerio._xx_xxx__x_x____x__xx_xx._x_x_xxxxxx_xxx____xxx_x.____xx__x__x_x__xxx__x__(text);

            return text;
        }

        /// <summary>
        /// On Windows, the payload is first unwrapped with BinaryFormatter, and the result must be
        /// a byte array or the cast throws. On other platforms the bytes are parsed directly. The
        /// result is null when parsing gives no object; otherwise it holds one string per entry, in
        /// entry order.
        /// </summary>
        private string[] GetDraggedLinkUrls(byte[] payload)
        {
            if (WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x.IsWindows)
            {
				using( MemoryStream stream = new MemoryStream( payload ) )
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Binder = new ByteArrayOnlyBinder();

					payload = (byte[])formatter.Deserialize(stream);
				}
            }

            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___x_x____x_xx___x clip = WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.___x_x____x_xx___x._x_xx_xx_____xxxx___(payload);

            string[] urls = null;

			if (clip != null)
			{
				urls = clip.__xx_x_xx__xxx______x_xx.Select((WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x entry) => entry._x__xxxxxx__xx___x_x__x_).ToArray();
			}

            return urls;
        }

        /// <summary>
        /// BindToType always throws, so any type name the formatter asks this binder to resolve
        /// makes deserialization fail with a SerializationException.
        /// </summary>
        sealed class ByteArrayOnlyBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                throw new SerializationException("Unexpected type in drag data.");
            }
        }
    }
}
