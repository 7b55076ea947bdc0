/*
 * Hosts a sign-in dialog that stacks a logo, an error row, a resend link, a page area and a
 * version line, and slides between pages inside one canvas. Pages are registered once by type in
 * the constructor, each with a size measured then; OnShown places the first page, and later page
 * requests run as animations driven by OnTransitionStep and OnTransitionCompleted. Requests that
 * arrive while an animation runs wait in a queue guarded by _lock and run one after another.
 * Closing sets a flag under the same lock so no further page is started, and opens the main window
 * if none exists.
 */
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using _xx___x_x_______x___;
	using _xx_x_____x___x;
	using _x___x__xx_xx_x_x__xx;
	using _x_xx______xx____x___x_;
	using static _x_xx__xx__x_xxx___x_xx_;
	using _xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
	using _xx_x_____x___x._xx_x____xxx_xxx_xxx_;
	using _x_x_xx_x_xxx_xx_x_xxx_x;
	using WelreLio._____x__x__x__xxx_______;
	using WelreLio._____x__x_x___x__x.__x___x__x_x_x___x_xx__x._x__x__x___xxx_xx_x;
	using _xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x;
	using _xx_x_____x___x.__x_xxxx__xxx_x_xx____x_;
	using _xxx_xxxxx_x__xx__x_xx;
	using __xxx_xx_x_x_x__xxxxxx_x;
	using _xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__;
	using _xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__._x__x__xx_xxxxxxxx_x___x__;
	using _xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__._xxxx_x_xxx_x_x_xx__xx_x_x;
	using _xx_x_____x___x.__xx_xxx_xxx__xxxx___xxx;
	using _x__x_____x___x.__xx___x_____xxx_xx__xx_;
	using _x_xx______xx____x___x_._x_xxxx__x__xxxx_;
	using _x_x___xxxxx_x_xxx__x;
	using _x_xx______xx____x___x_._x_xxxx__x__xxxx_.__x_____x_xxxxxx_xxx_x;
	using _xx___x_____x_x_x_____.__x_xxxxxx__x_xxxxx;
	using WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__;
	public class SignInDialog : _xx_xx_xx_x__x_x___x_xxx
	{
		public const int __x_xx_xxx__xx___x_x = 28;
		/// <summary>
		/// Set under _lock by OnCloseRequested and read under _lock by StartTransition, which then
		/// starts nothing.
		/// </summary>
		private bool _closing;

		/// <summary>
		/// True from the first request until RunNextTransition finds the queue empty; while true,
		/// new requests are queued instead of started.
		/// </summary>
		private bool _transitionRunning;

		private readonly object _lock = new object();

		/// <summary>
		/// Page type and direction of each request made during a running animation, replayed in
		/// arrival order.
		/// </summary>
		private System.Collections.Generic.Queue<System.Tuple<System.Type, _xx__x__xxxxx_xx__xxx___>> _pendingTransitions = new System.Collections.Generic.Queue<System.Tuple<System.Type, _xx__x__xxxxx_xx__xxx___>>();

		private Xwt.Canvas _pageCanvas;

		/// <summary>
		/// Keyed by the registered page type; a type can be registered only once because
		/// Dictionary.Add throws on a duplicate key.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Type, Xwt.Widget> _pages = new System.Collections.Generic.Dictionary<System.Type, Xwt.Widget>();

		/// <summary>
		/// Sizes are measured once at registration and reused for every layout and animation step,
		/// so later size changes of a page are not picked up.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Type, Xwt.Size> _pageSizes = new System.Collections.Generic.Dictionary<System.Type, Xwt.Size>();

		/// <summary>
		/// Covers the outgoing page and fades in during a transition, while the incoming overlay
		/// fades out over the new page.
		/// </summary>
		private Xwt.Canvas _outgoingOverlay = new Xwt.Canvas { BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___ };

		private Xwt.Canvas _incomingOverlay = new Xwt.Canvas { BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___ };

		public WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.__xxxxxxxx_xx_x____xx__x _xxx_x_x_xx____xxx_x_xxx
		{
			get;
			private set;
		}

		public WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ _xxxxxx_x_xxx__x___x___x
		{
			get;
			private set;
		}

		public System.Guid SignedInUserId
		{
			get;
			set;
		}

		public bool _x__x__xx_x_xxxxxx__xx__
		{
			get;
			set;
		}

		private Xwt.Label _errorLabel;

		private Xwt.Button _errorActionButton;

		private string _errorActionUrl;

		private Xwt.LinkLabel _resendLink;

		private Xwt.Label _versionLabel;

		private Xwt.Widget _currentPage;

		private Xwt.Widget _nextPage;

		/// <summary>
		/// Start and end positions set by StartTransition and read by every OnTransitionStep call,
		/// so only one transition may run at a time.
		/// </summary>
		private double _currentStartX;

		private double _currentEndX;

		private double _nextStartX;

		private double _nextEndX;

		private double _startHeight;

		private double _endHeight;

		/// <summary>
		/// Stored by the method that shows the resend link and passed to the server call when the
		/// link is used.
		/// </summary>
		private System.Guid _resendId;

		public string __xxxx__xxx_x____xxxx__
		{
			get
			{
				return _errorLabel.Text;
			}

			// Clearing the text also hides the action button and resend link, but setting text
			// shows neither; the two methods below do that.
			set
			{
				_errorLabel.Text = value;
				if (string.IsNullOrEmpty(value))
				{
					_errorActionButton.Visible = false;
					_resendLink.Visible = false;
				}
			}
		}

		/// <summary>
		/// An empty label hides the button and keeps the previous URL; otherwise the URL is stored
		/// for the button's click handler.
		/// </summary>
		public void ___xx_x____xxxxx_xx_x(string actionLabel, string actionUrl)
		{
			if (string.IsNullOrEmpty(actionLabel))
			{
				_errorActionButton.Visible = false;
				return;
			}

			_errorActionButton.Visible = true;
			_errorActionButton.Label = actionLabel;
			_errorActionUrl = actionUrl;
		}

		public void _x_x__x__xxx__xx____xxxx(System.Guid resendId)
		{
			_resendId = resendId;
			_resendLink.Visible = true;
		}

		public SignInDialog(WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ settings)
			: this(settings, "")
		{
		}

		/// <summary>
		/// Builds the connector from the settings with Guid.Empty, lays out the fixed widgets top
		/// to bottom, then registers the pages; initialValue is handed only to the first page type.
		/// </summary>
		public SignInDialog(WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__._x_x_xxxxxxx___xxx__ settings, string initialValue)
		{
			this._xxxxxx_x_xxx__x___x___x = settings;
			WelreLio._xx_x_____x___x.__x_xxxx__xxx_x_xx____x_ connectionInfo = _x_xx__xx__x_xxx___x_xx_._xx_xx___xxxxxxxxx__x_x_.___xx_x__x__xx__xx_x_x__(settings, (WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx)null);
			WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.IServerLogicConnectorFactory connectorFactory = _x_xx__xx__x_xxx___x_xx_.Services._x_x_xxxx__xxx____x_xxxx<WelreLio._xx_x_____x___x.__xxx_xx_x_x_x__xxxxxx_x.IServerLogicConnectorFactory>();
			this._xxx_x_x_xx____xxx_x_xxx = connectorFactory.__x__xxxxx_x___x____xxx(connectionInfo, System.Guid.Empty);
			Xwt.VBox layout = new Xwt.VBox();
			layout.BackgroundColor = GuiColors._x_xxxxx_xxxxx_x_x_xx___;
			// The theme only picks which of two encoded resource names is loaded as the logo.
			string logoName = _x_xx__xx__x_xxx___x_xx_.IsDarkTheme ? DecodeString("æÑ¥\u0085¼´µ\u008DÄµ\u009Dslzzl\rc\\YX#>z\u000C\u0007\u0005\u0013\u0018\u0013àÈòèÊ\u0086ßØÚ", "") : DecodeString("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002d_-+ ;8J\u001B\u001C\u001E", "¢\u0085-5°");
			Xwt.ImageView logoView = new Xwt.ImageView(_x_xx__xx__x_xxx___x_xx_.Images._xx__xxx___x______x_xxxx(__xx__x__________x__xx_x._x_x____x_____xxx_xxxx__(logoName)));
			logoView.HeightRequest = 100.0;
			logoView.MarginTop = 20.0;
			logoView.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			this._pageCanvas = new Xwt.Canvas();
			this._pageCanvas.HorizontalPlacement = Xwt.WidgetPlacement.Fill;
			this._pageCanvas.VerticalPlacement = Xwt.WidgetPlacement.Fill;
			this._pageCanvas.MarginBottom = 10.0;
			this._errorLabel = new ______x_x_xxx______x__x();
			this._errorLabel.TextColor = Xwt.Drawing.Color.FromBytes(255, 50, 50);
			this._errorLabel.Font = this._errorLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
			this._errorActionButton = new _xxx___x__xx_xx_xxxxx_xx(DecodeString("öÐª©ºø²\u0083", "Þt\u000FS7Þ¶å"));
			this._errorActionButton.Visible = false;
			this._errorActionButton.Clicked += delegate(object sender, System.EventArgs e)
			{
				_xx_x_x______x____xx__.LaunchUrl(this._errorActionUrl, true);
			};
			// Hidden until a resend id is supplied; following the link starts RequestResendAsync.
			this._resendLink = new Xwt.LinkLabel(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", ""), 0, false));
			this._resendLink.Visible = false;
			this._resendLink.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			this._resendLink.NavigateToUrl += delegate(object sender, Xwt.NavigateToUrlEventArgs e)
			{
				// The returned task is not awaited, so the handler returns at once and the result
				// is applied when the call finishes.
				this.RequestResendAsync();
			};
			Xwt.HBox errorRow = new Xwt.HBox();
			errorRow.HeightRequest = 40.0;
			errorRow.PackStart(this._errorLabel);
			errorRow.PackStart(this._errorActionButton);
			errorRow.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			this._versionLabel = new ______x_x_xxx______x__x();
			this._versionLabel.HorizontalPlacement = Xwt.WidgetPlacement.Center;
			this._versionLabel.MarginBottom = 10.0;
			this._versionLabel.TextColor = Xwt.Drawing.Colors.Gray;
			// The version line is formatted from two settings values.
			this._versionLabel.Text = string.Format(DecodeString("ß\u009BÏ\u0099è¼ÿ¨õ", ""), this._xxxxxx_x_xxx__x___x___x._xx__xx__x___x__x_xx_x_, this._xxxxxx_x_xxx__x___x___x.Name);
			layout.PackStart(logoView);
			layout.PackStart(errorRow);
			layout.PackStart(this._resendLink);
			// The page canvas is the one child packed to take extra space, so size changes land
			// there.
			layout.PackStart(this._pageCanvas, true);
			layout.PackStart(this._versionLabel);
			// Each page is created with this dialog and registered under its own type, which must
			// match the runtime type for later size lookups.
			this.AddPage<_xx___x___x_xx__xx_xx__>(new _xx___x___x_xx__xx_xx__(this, initialValue));
			this.AddPage<__xx____xxx__xxxxxxxx>(new __xx____xxx__xxxxxxxx(this));
			this.AddPage<_xx_x____x_xxx__xxx___x_>(new _xx_x____x_xxx__xxx___x_(this));
			this.AddPage<_x_xx______xx____x___x_>(new _x_xx______xx____x___x_(this));
			this.AddPage<___xx__xxxx_xxx_____xxx_>(new ___xx__xxxx_xxx_____xxx_(this));
			// Starting size only; OnShown and each animation step reset the height to the
			// content's preferred height.
			base.Height = 380.0;
			base.Width = 460.0;
			this.Content = layout;
			base.Padding = 0.0;
		}

		/// <summary>
		/// On success shows a localized confirmation; on failure shows the first error, or an empty
		/// string, which through the setter hides the action button and link.
		/// </summary>
		private async System.Threading.Tasks.Task RequestResendAsync()
		{
			WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx result = await this._xxx_x_x_xx____xxx_x_xxx._xxxxx__x_xx_x___xxxx(this._resendId);
			if (result.IsSuccess())
			{
				this.__xxxx__xxx_x____xxxx__ = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u0018\n\u000B\u001D\u0017\u0018¨ÌáïÊÌÞÃ×¦\u00AD§³\u008E\u0086Á·\u009Eqee{UA@Xx)*;53\u0002\0\u0001", "6½)?0s«\u0083/"), 0, false);
			}
			else
			{
				this.__xxxx__xxx_x____xxxx__ = (result.Errors.FirstOrDefault<string>() ?? "");
			}
		}

		/// <summary>
		/// Disposes every registered page, not just the one shown, plus both overlays, before the
		/// base dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			foreach (Xwt.Widget widget in this._pages.Values)
			{
				widget.Dispose();
			}
			this._outgoingOverlay.Dispose();
			this._incomingOverlay.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Measures the page when it is added, before it is placed on the canvas.
		/// </summary>
		private void AddPage<T>(T page) where T : Xwt.Widget
		{
			this._pages.Add(typeof(T), page);
			this._pageSizes.Add(typeof(T), page.Surface.GetPreferredSize(false));
		}

		/// <summary>
		/// Sums the first four key characters into a seed, then XORs each character with (seed +
		/// 7·index) mod 255; for a seed of 100, index 2 uses (100 + 14) % 255 = 114.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char a = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((int)a + i * 7) % 255);
			}
			return new string(array);
		}

		protected override void OnShown()
		{
			base.OnShown();
			// Layout is posted back to the UI thread through Application.Invoke, and any exception
			// from the background task is logged.
			WelreLio._____x__x__x_xx___x_x_.__xx___x_____xxx_xx__xx_.EnableExceptionLogging(System.Threading.Tasks.Task.Run(delegate
			{
				Xwt.Application.Invoke(delegate
				{
					// If the helper reports false, the dialog stays without a page.
					if (!TitleBarLayoutHelper._x_xx_______x_xxxxxxx__x(this._pageCanvas))
					{
						return;
					}
					// The first dictionary entry becomes the starting page; nothing is animated
					// here.
					this._currentPage = this._pages.First<System.Collections.Generic.KeyValuePair<System.Type, Xwt.Widget>>().Value;
					Xwt.Size size = this._pageSizes[this._currentPage.GetType()];
					this._pageCanvas.WidthRequest = base.Width;
					this._pageCanvas.HeightRequest = size.Height;
					Xwt.Size size2 = this._pageCanvas.ScreenBounds.Size;
					// Centers the page horizontally: a 460-wide canvas and a 300-wide page give x
					// = (460 − 300) / 2 = 80.
					double x = (size2.Width - size.Width) / 2.0;
					TitleBarLayoutHelper.____x___xx_x_xx_xxxxxxx_(this._pageCanvas, this._currentPage);
					this._pageCanvas.SetChildBounds(this._currentPage, this.GetPageBounds(this._currentPage, x));
					Xwt.Size preferredSize = this.Content.Surface.GetPreferredSize(false);
					// Shrinks or grows the window to fit the first page's measured height.
					base.Height = preferredSize.Height;
				}, true);
			}));
		}

		/// <summary>
		/// Only the x position varies; pages always sit at the canvas top with their registered
		/// size.
		/// </summary>
		private Xwt.Rectangle GetPageBounds(Xwt.Widget page, double x)
		{
			Xwt.Size size = this._pageSizes[page.GetType()];
			return new Xwt.Rectangle(x, 0.0, size.Width, size.Height);
		}

		/// <summary>
		/// percent runs from 0 to 100; start 0, end −300 at 25 gives 0 + (−300 × 0.25) = −75.
		/// </summary>
		private double Interpolate(double start, double end, double percent)
		{
			double num = (end - start) * (percent / 100.0);
			return start + num;
		}

		/// <summary>
		/// Public entry for moving to the page registered as T; runs at once if idle, otherwise
		/// queues behind the running animation.
		/// </summary>
		public void _x___xx_x__x___x__x_x_x_<T>(_xx__x__xxxxx_xx__xxx___ direction)
		{
			lock (this._lock)
			{
				if (this._transitionRunning)
				{
					this._pendingTransitions.Enqueue(new System.Tuple<System.Type, _xx__x__xxxxx_xx__xxx___>(typeof(T), direction));
				}
				else
				{
					this._transitionRunning = true;
					// Called while holding _lock; the nested lock in StartTransition succeeds
					// because the monitor is re-entrant on the same thread.
					this.StartTransition(typeof(T), direction);
				}
			}
		}

		private void StartTransition(System.Type pageType, _xx__x__xxxxx_xx__xxx___ direction)
		{
			lock (this._lock)
			{
				// Once closing has begun, no new page is started and the queue is not drained
				// further.
				if (this._closing)
				{
					return;
				}
			}
			this._nextPage = this._pages[pageType];
			// Asking for the page already shown skips the animation and moves on to the next
			// queued request.
			if (this._nextPage == this._currentPage)
			{
				this._nextPage = null;
				this.RunNextTransition();
				return;
			}
			Xwt.Rectangle childBounds = this._pageCanvas.GetChildBounds(this._currentPage);
			Xwt.Size size = this._pageSizes[this._nextPage.GetType()];
			this._currentStartX = childBounds.X;
			// One direction moves the current page off the left edge while the next enters from
			// the right; the other branch mirrors this. Both end with the next page centered.
			if (direction == _xx__x__xxxxx_xx__xxx___._xx___xxxxxxx____x__x_)
			{
				this._currentEndX = childBounds.Width * -1.0;
				this._nextStartX = this._pageCanvas.ScreenBounds.Width;
				this._nextEndX = (this._pageCanvas.ScreenBounds.Width - size.Width) / 2.0;
			}
			else if (direction == _xx__x__xxxxx_xx__xxx___._xx___xxx__x_xxx_x_)
			{
				this._currentEndX = this._pageCanvas.ScreenBounds.Width;
				this._nextStartX = size.Width * -1.0;
				this._nextEndX = (this._pageCanvas.ScreenBounds.Width - size.Width) / 2.0;
			}
			// The canvas height is also interpolated, from its current height to the next page's
			// measured height.
			this._startHeight = this._pageCanvas.ScreenBounds.Height;
			this._endHeight = size.Height;
			this._pageCanvas.AddChild(this._nextPage);
			// The next page and its overlay start at the canvas's right edge; the first step moves
			// them to the computed start position.
			this._pageCanvas.SetChildBounds(this._nextPage, this.GetPageBounds(this._nextPage, this._pageCanvas.ScreenBounds.Width));
			this._outgoingOverlay.Opacity = 0.0;
			this._pageCanvas.AddChild(this._outgoingOverlay);
			this._pageCanvas.SetChildBounds(this._outgoingOverlay, this._pageCanvas.GetChildBounds(this._currentPage));
			this._incomingOverlay.Opacity = 100.0;
			this._pageCanvas.AddChild(this._incomingOverlay);
			this._pageCanvas.SetChildBounds(this._incomingOverlay, this.GetPageBounds(this._nextPage, this._pageCanvas.ScreenBounds.Width));
			// Runs over 400 with a 0 to 100 range, calling OnTransitionStep with each value and
			// OnTransitionCompleted at the end.
			_x_xx__xx__x_xxx___x_xx_.__xxxxx__x__xxxxxxx_x__x._____x_xx__x_xxx___x_x(this._pageCanvas, new _x__x_x___xxxxx_x_xxx__x(_x__x_x___xxxxx_x_xxx__x._x___x__x_x_xxxxx____.___x_x_xxxxxx_x__xx_xx, 400, 0.0, 100.0, new System.Action(this.OnTransitionCompleted), new System.Action<object>(this.OnTransitionStep)));
		}

		private void OnTransitionStep(object progress)
		{
			// The progress object must box a double in the 0 to 100 range, since Interpolate reads
			// it as a percentage.
			double num = (double)progress;
			double value = this.Interpolate(this._currentStartX, this._currentEndX, num);
			this._pageCanvas.SetChildBounds(this._currentPage, this.GetPageBounds(this._currentPage, value));
			this._pageCanvas.SetChildBounds(this._outgoingOverlay, this.GetPageBounds(this._currentPage, value));
			// The outgoing overlay goes from transparent to opaque as progress reaches 100, while
			// the incoming one does the reverse.
			this._outgoingOverlay.Opacity = num / 100.0;
			double value2 = this.Interpolate(this._nextStartX, this._nextEndX, num);
			this._pageCanvas.SetChildBounds(this._nextPage, this.GetPageBounds(this._nextPage, value2));
			this._pageCanvas.SetChildBounds(this._incomingOverlay, this.GetPageBounds(this._nextPage, value2));
			this._incomingOverlay.Opacity = (100.0 - num) / 100.0;
			double height = this.Interpolate(this._startHeight, this._endHeight, num);
			this._pageCanvas.HeightRequest = height;
			// The window height follows the canvas at every step so the dialog resizes along with
			// the slide.
			Xwt.Size preferredSize = this.Content.Surface.GetPreferredSize(false);
			base.Height = preferredSize.Height;
		}

		/// <summary>
		/// Drops the old page and both overlays from the canvas; the next page stays as the current
		/// one.
		/// </summary>
		private void OnTransitionCompleted()
		{
			this._pageCanvas.RemoveChild(this._currentPage);
			this._pageCanvas.RemoveChild(this._outgoingOverlay);
			this._pageCanvas.RemoveChild(this._incomingOverlay);
			this._currentPage = this._nextPage;
			this._nextPage = null;
			// Hands control to the queue so a waiting request starts immediately after this one.
			this.RunNextTransition();
		}

		private void RunNextTransition()
		{
			lock (this._lock)
			{
				// Dequeues under _lock so no new request can slip in between the check and the
				// dequeue.
				if (this._pendingTransitions.Count > 0)
				{
					System.Tuple<System.Type, _xx__x__xxxxx_xx__xxx___> tuple = this._pendingTransitions.Dequeue();
					this.StartTransition(tuple.Item1, tuple.Item2);
				}
				else
				{
					// Only here does the dialog become idle again, letting the next request start
					// directly.
					this._transitionRunning = false;
				}
			}
		}

		protected override bool OnCloseRequested()
		{
			// When the property is true, the user is asked with two localized choices, and the
			// close is cancelled if the answer equals one particular localized text.
			if (this._x__x__xx_x_xxxxxx__xx__ && _x_xx__xx__x_xxx___x_xx_.Dialogs.Ask(WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u0011,\0\t6\u001Eèüæùó\u008AíÀÜ¥\u0093¼¼½\u008F¸\u0094\u0089un|pooEVQQ", ""), 0, false), WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("\u00A0\u009F\u0091\u009EFnxlvIC\u001A}0,5\u0003,\u000C\r\u001F(äùúÿïÁØþÖ§®\u00A0", "bè\u0003\u0098`_X"), 1, false), new string[]
			{
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("", "UÀrþ\u0080'F¤aÊ"), 0, false),
				WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("ÏâòûàÈÚÎ¨§¡ø\u008E\u008F\u0082\u0082\u00ADsanz", "Ò¼a\u0098×ë1"), 0, false)
			}) == WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(DecodeString("îÝÓØ\u0081¯»\u00AD\u0089\u0088\u0080Û°kl{w", "ç\u000BHm\u000Cð\u00071«©Ý."), 0, false))
			{
				return false;
			}
			// Setting the flag under _lock stops any queued page change from starting after this
			// point.
			lock (this._lock)
			{
				this._closing = true;
			}
			_x_xx__xx__x_xxx___x_xx_.Settings.__x___x__xx__xx__xxxxx_x = true;
			// Opens a main window with no user id only when none is current, so closing never
			// leaves the app without a window.
			if (DesktopMainWindow.Current == null)
			{
				DesktopMainWindow.CreateForUser(default(System.Nullable<System.Guid>)).Show();
			}
			return base.OnCloseRequested();
		}
	}
}
