/*
 * Shows a borderless, non-resizable popup holding a list widget built from the given items, sized
 * from the list's row height and a capped row count. The constructor builds the list, attaches
 * OnDataChanged to a static data-change event (detached on Disposed) and a key handler to a static
 * key event (detached on Hidden or Closed). It then calls InitializeWindow, which installs a
 * DrawCallbackCanvas and calls UpdateLayout. When a matching change arrives, OnDataChanged
 * refetches the items, drops the first _skipCount, and on the UI thread either closes the popup or
 * rebuilds the list and layout. The three positioning methods centre the window on a computed
 * point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio;
using WelreLio.Bindings;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._xx_xx_x__xx______x____x;
using WelreLio._xx_xx_x__xx______x____x.__________x__x___xx__x;
using static WelreLio._xx_xx_x__xx______x____x.__x_xx____x_xxx__xx_x_xx;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_x_xx_x_x_x;
using WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x_x_xx_x_x_x._xx__xx_x_____xx_xx__xx;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class ___x_xx___x___xxxxxx_xx : RoundedPopupWindow
	{
		/// <summary>
		/// Chooses between WideWidth and NarrowWidth in UpdateLayout and is passed on to each list
		/// built by BuildList.
		/// </summary>
		bool _isWide;
		private const int WideWidth = 500;
		private const int NarrowWidth = 300;
		DrawCallbackCanvas _canvas;
		__x_xx____x_xxx__xx_x_xx _model;
        ______x_xx__xx_xxx_x_xx_ _list;
		____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____ _item;
		Action<_xxxxxx_xx_xxx_xx___x_xx> _onActivated;
		bool _isExtended;
		int _skipCount;
		private __x_x_x__x__xxx_xxxx__x _view;
		/// <summary>
		/// Row limit before the list is wrapped in a scroll view; an extended popup triples it to
		/// 21.
		/// </summary>
		private int _maxVisibleRows = 7;

		public ___x_xx___x___xxxxxx_xx(
			__x_xx____x_xxx__xx_x_xx model,
			__x_x_x__x__xxx_xxxx__x view,
			____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____ item,
			Action<_xxxxxx_xx_xxx_xx___x_xx> onActivated,
			List<_xxxxxx_xx_xxx_xx___x_xx> items,
			bool isWide,
            bool isExtended,
            int skipCount)
			: base(view)
		{
			_model = model;
			_view = view;
			_item = item;
			_isExtended = isExtended;
			_skipCount = skipCount;
			_onActivated = onActivated;

            // _list must exist before InitializeWindow runs, because UpdateLayout reads the list's
            // row height and row count.
            BuildList(items);

			WelreLio._xxxx__x__xxx_xx_xx_x_x_
			._xxx_x__xx_x___xxxx_xxx_
			._xxx__xx_xxx____xx__x_xx += OnDataChanged;

            // Detaching on Disposed stops the static event from holding this window and calling
            // OnDataChanged after the window is gone.
            this.Disposed += (sender, e) =>
              {
                  WelreLio._xxxx__x__xxx_xx_xx_x_x_
              ._xxx_x__xx_x___xxxx_xxx_
              ._xxx__xx_xxx____xx__x_xx -= OnDataChanged;
              };

            _isWide = isWide;
            if (isExtended)
            {
                _maxVisibleRows *= 3;
            }

            InitializeWindow();

            // The static key handler is detached when the window is hidden or closed, whichever
            // comes first.
            __xxx_x__xx_x_x__xx_xx__._x___xxxx______x_x__xxx += __xx__x_x_x_x__x__xxx__;

            this.Hidden += (sender, e) =>
              {
                  __xxx_x__xx_x_x__xx_xx__._x___xxxx______x_x__xxx -= __xx__x_x_x_x__x__xxx__;
              };

            this.Closed += (sender, e) =>
              {
                  __xxx_x__xx_x_x__xx_xx__._x___xxxx______x_x__xxx -= __xx__x_x_x_x__x__xxx__;
              };
		}

		/// <summary>
		/// Keys are acted on only while this window has focus. Down/Right, Up/Left and Space/Enter
		/// each map to one list call, and every key received while focused, mapped or not, then has
		/// the flag on its event args set to true.
		/// </summary>
		protected void __xx__x_x_x_x__x__xxx__(object sender, _x_______xx_xx_____x_xxx e)
		{
			if (!this.HasFocus)
				return;

			if (e._x_xx__x_x__x__xx_x_x.ConsoleKey == ConsoleKey.DownArrow
				|| e._x_xx__x_x__x__xx_x_x.ConsoleKey == ConsoleKey.RightArrow)
			{
				_list.___x_x__x__x____xx___xxx();
			}
			else if (e._x_xx__x_x__x__xx_x_x.ConsoleKey == ConsoleKey.UpArrow
				|| e._x_xx__x_x__x__xx_x_x.ConsoleKey == ConsoleKey.LeftArrow)
			{
				_list.__xxxx__xx__xx___x_x_x();
			}
			else if (e._x_xx__x_x__x__xx_x_x.ConsoleKey == ConsoleKey.Spacebar
				|| e._x_xx__x_x__x__xx_x_x.ConsoleKey == ConsoleKey.Enter)
			{
				_list._xxxxxx_xx__xxxx_xxx_xx();
			}

			e._x____xx_xx__x_xx__x____ = true;
		}


        /// <summary>
        /// The window itself has no corner radius; the visible rounding of 5 comes from the shape
        /// DrawBackground fills on the transparent window.
        /// </summary>
        protected override float WindowCornerRadius
        {
            get { return 0; }
        }

		private void CloseWindow()
		{
			this.Dispose();
		}

        private void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
        {
            // Shifting by half a unit and shrinking by one keeps the outline inside the canvas;
            // e.g. bounds (0, 0, 300, 147) become (0.5, 0.5, 299, 146).
            bounds.X += 0.5;
            bounds.Y += 0.5;
            bounds.Width -= 1;
            bounds.Height -= 1;

            context.RoundRectangle(bounds, 5);

            context.SetColor(_x__xx__xx__xxxx_xx__x_.PopupBackground);
            context.Fill();
        }

        void OnDataChanged(object sender, _x__x____xxxxx__x__xx e)
        {
            var change = e._x__xx____xxxxx_xx;
            // Returns early unless the change's check against this item's property passes and the
            // change's value equals the model's.
            if (!change._xx_xx_____x_x__x___x__(_item._______x_xxx_x_x_x_x_xx_) || change._x___xxxxx__xx__x_x___xx != _model.____x_xxxx_____xxx_xxxx_)
                return;

            List<_xxxxxx_xx_xxx_xx___x_xx> remaining
                = _model.
                    _xx___x_xxxxxxx__x_x(_item._______x_xxx_x_x_x_x_xx_, _item._xx__xx_x_____xx_xx__xx);

            // The skip is clamped to the list size. For example, 5 entries with _skipCount 2 leave
            // 3, and with _skipCount 8 they leave 0.
            remaining.RemoveRange(0, Math.Min(_skipCount, remaining.Count));

            // Window changes are posted through Xwt.Application.Invoke. An empty result closes and
            // disposes the popup instead of showing an empty list.
            if (remaining.Count() == 0)
            {
                Xwt.Application.Invoke(() =>
                       {
                           Close();
                           Dispose();
                       }, true);
            }
            else
            {
                Xwt.Application.Invoke(() =>
                {
                    BuildList(remaining);
                    UpdateLayout();
                }, true);
            }
        }

        private void BuildList(List<_xxxxxx_xx_xxx_xx___x_xx> items)
        {
            // Each call replaces _list with a new widget, so UpdateLayout must follow to put it
            // into the canvas.
            _list = new ______x_xx__xx_xxx_x_xx_(_model, true, _item, items, _isWide, true, false, null);

            // Activating an entry hands it to the caller's callback and then disposes the popup.
            _list.__xxx_x_x_x_xx_xxx__ += ((sender, selected) =>
            {
                _onActivated(selected);
                Dispose();
            });

            // The other selection event stores the entry on the view and makes a static call. On
            // clients that are not Windows, it also disposes the popup after a delay.
            _list.__x_x____x_____x________ += ((sender, selected) =>
            {
                _view._xx____xx_x_x_x__x_xx_x.__x___x________xx_x_xx_x = selected;
                __xxx_x__xx_x_x__xx_xx__.__xx_x_x___x__xxxx__xxx(null, false);

                if (!WelreLio.Common
                    .ClientInfo
                        .IsWindows)
                {
                    // The delay argument reuses the WideWidth constant, 500.
                    _x_x_x__xxx__x___x_x_.TimeoutInvoke(WideWidth, () =>
                    {
                        Dispose();
                        return false;
                    });
                }
            });
        }

        /// <summary>
        /// Reads from whichever list BuildList created last, so the result reflects the latest
        /// data-change rebuild.
        /// </summary>
        public List<_xx___x___xx___xx_xxx_x_> ___xxx_x__xx_xxx_xxx___
        {
            get
            {
                return _list._xx_x____x__x__xx_xx_x;
            }
        }

        void UpdateLayout()
        {
            Width = _isWide ? WideWidth : NarrowWidth;
            // Height is the row height times min(row count, _maxVisibleRows). For example, 10 rows
            // of 24 with a limit of 7 give 168, and since 10 > 7 the list goes into a
            // vertical-only, borderless scroll view.
            Height = _list._xx__xx_x__x__x_x_x_xxx * Math.Min(_list.__x_xxx____x___xxx___, _maxVisibleRows);

            Padding = 0;

            if (_list.__x_xxx____x___xxx___ > _maxVisibleRows)
            {
                _x_xx____xx_xx__xx_x_x__ contentScrollView = new _x_xx____xx_xx__xx_x_x__() { HorizontalScrollPolicy = ScrollPolicy.Never, VerticalScrollPolicy = ScrollPolicy.Automatic, Content = _list, BorderVisible = false };
                _canvas.Content = contentScrollView;
            }
            else
            {
                _canvas.Content = _list;
            }
        }

        void InitializeWindow()
        {
            // Platform setup runs first. The canvas must be created before UpdateLayout, because
            // UpdateLayout assigns _canvas.Content.
            _xxxxx_____x_xxxx___x.Platform.__xxxx_x_x_x__x_xx__xx__(this);
            _xxxxx_____x_xxxx___x.Platform.MakeWindowTransparent(this);
            this.ShowInTaskbar = false;
            this.Decorated = false;
            this.Resizable = false;

            _canvas = new DrawCallbackCanvas(DrawBackground);

            Content = _canvas;

            UpdateLayout();
        }

		public void _x_xx_x__xxx__x__xx____(__x_x_x__x__xxx_xxxx__x view, ____x___x___xxxxxx_x_x_._x__x_xxx__x_x___x_x___ link)
		{
			// The view's platform-converted position plus the link's offsets gives the centre, and
			// half the window size is subtracted. For example, origin (100, 200), offset (40, 10)
			// and a 300×168 window give (-10, 126).
			var _withXpoint = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(view.__x___x_xx_xxx__xxx_);
			var _withYpoint = link.__x_x_xxx_x_____xxx__xxx;
			double x = _withXpoint.X + _withYpoint.___x__x__x___xxxxx____x - this.Width / 2;
			double y = _withXpoint.Y + _withYpoint._xxx____xx__x_x__xxx_x_x - this.Height / 2;
			this.Location = new Point(x, y);
		}

		public void __xxx___x_xx_xxxxxxx_x__(__x_x_x__x__xxx_xxxx__x view, ____x___x___xxxxxx_x_x_.____xxxx_xxx_x_x_x_xxxx_ node)
		{
			// Uses the same centring as the link variant, taking the offsets from the node
			// instead.
			var _withXpoint = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(view.__x___x_xx_xxx__xxx_);
			var _withYpoint = node.___x______xx_x_xx__xx_xx;
			double x = _withXpoint.X + _withYpoint.___x____xxxx___x__xxx_x_ - this.Width / 2;
			double y = _withXpoint.Y + _withYpoint.___xxx____xxx_x_x_____xx - this.Height / 2;
			this.Location = new Point(x, y);
		}

		public void _x_x_xxxx_x_xxx___xx_x_(Point center)
		{
			// Centres on an absolute point, then passes the Screen value on; neither of the other
			// two positioning methods does this.
			double x = center.X - this.Width / 2;
			double y = center.Y - this.Height / 2;
			this.Location = new Point(x, y);
			_____xx_x_x___xxxx___xxx(__x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx.Screen);
		}


    }
}
