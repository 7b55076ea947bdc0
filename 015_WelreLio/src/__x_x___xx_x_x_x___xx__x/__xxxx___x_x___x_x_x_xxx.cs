/*
 * Hosts a to-do list widget under a one-row toolbar. The constructor stores the document and host
 * and creates a controller bound to this control. It then builds the toolbar (filter button,
 * multi-filter button, mode combo box, menu button) above the list widget and subscribes to a
 * document event that reapplies list settings. Toolbar and popup actions write filter or mode
 * state into the controller and then ask it to refresh. LayoutChildren splits the bounds into a
 * 30-unit toolbar strip and the list below, and runs again on every bounds change. Dispose removes
 * the subscription the constructor added.
 */
using WelreLio;
using Xwt;
using Xwt.Drawing;
using WelreLio._xxxxx_xxxx__x_xx____x.__xxxx_xx_____xx_xx_;
using WelreLio._x__xx_____x____xx_xx_x_;
using WelreLio._x__xx_____x____xx_xx_x_.LinkMatching;
using Ixlerio.__xxxxx__x______x____xx;
using Ixlerio._xxx_x__xxx___x___x_xxx;
using WelreLio._x_xxxxxx_x__xx_xx__x__x.ToDo;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x;
using Ixlerio;
using System.Collections.Generic;
using System;
using CalsaVia;
using WelreLio._xxxxx_xxxx__x_xx____x.ToDos;

namespace WelreLio.__x_x___xx_x_x_x___xx__x
{
	public class __xxxx___x_x___x_x_x_xxx : Canvas, WelreLio._x__xx_____x____xx_xx_x_.LinkMatching.IToDoListControl
	{
		/// <summary>
		/// Created in the constructor with this control as its argument. It owns the single filter,
		/// the multi-filter set and the mode, and it receives list and source events wired in
		/// BuildLayout.
		/// </summary>
		private _x_xxxx___x_x_x___x_x_x _controller;

		private __xx__xxxxx_x__xxx_x_x__ _host;

		private HBox _toolbar;

		private Xwt.Widget _listWidget;

		private ComboBox _modeComboBox;

		private ______________xxxx__x_x_ _menuButton;

		private ______________xxxx__x_x_ _filterButton;

		private ______________xxxx__x_x_ _multiFilterButton;

		/// <summary>
		/// At most one of the two popups is meant to be open: each opener first calls
		/// _x__xxxxxxx_xxxx_xx_xxx, which hides and disposes both.
		/// </summary>
		private ______x_____x_xx__xx__x_ _multiFilterPopup;

		private __xxx______x___xx_ _filterPopup;

		private const int ToolbarHeight = 30;

		/// <summary>
		/// Assigned only through the out parameter in BuildLayout, so Organizer and everything that
		/// uses it fail until BuildLayout has run.
		/// </summary>
		private IIxlerioWrapperView _wrapperView;

		public WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x _xx_x__xx_____xxx_x__x__
		{
			get;
			private set;
		}

		private bool _allowEditing;
		/// <summary>
		/// The setter stores the flag and derives two organizer flags from it and from three
		/// settings flags. The first organizer flag is forced true by the first settings flag;
		/// otherwise it follows the stored value only when the second settings flag is set. The
		/// second organizer flag is true only when editing is off and the third settings flag is
		/// set. Example: value false, first flag false, second flag true gives false for the first
		/// organizer flag.
		/// </summary>
		public bool __xxxxxxxxx_x__xxx
		{
			get
			{
				return _allowEditing;
			}
			set
			{
				_allowEditing = value;
				if (__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_____xxx___x__x__xx_xx)
				{
					Organizer.__x___xx__x____xx_xxxxx = true;
				}
				else
				{
					Organizer.__x___xx__x____xx_xxxxx = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.________xxx_xxx___xx_xx ? _allowEditing : false;
				}
				Organizer.___xx_xxxxx___x__x_x_xx_ = !_allowEditing && __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx_xx_xx____x_x____x_;
			}
		}

		public WelreLio._x__xx_____x____xx_xx_x_._xxxxxx_x____x_x__xxx_x _x__xx_xx_xxx_xxxx__xx_
		{
			get
			{
				return __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_;
			}
		}

		/// <summary>
		/// The controller must exist before BuildLayout, because BuildLayout reads its mode to
		/// select the combo entry and wires its handlers.
		/// </summary>
		public __xxxx___x_x___x_x_x_xxx(WelreLio._x__xx_____x____xx_xx_x_.__xx_x_xxx___x_xxxxxxx_x document, __xx__xxxxx_x__xxx_x_x__ host)
		{
			_xx_x__xx_____xxx_x__x__ = document;
			_host = host;
			_controller = new _x_xxxx___x_x_x___x_x_x(this);
			BuildLayout();
			((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx_x__xx_____xxx_x__x__).__xxxx_x_x_______x_xx_x_.___x_x_x_____x___xx_____ += new EventHandler(__xx_x________xx_x__x_xx);
			ScheduleInitialRefresh();
		}

		/// <summary>
		/// Deferred by 500 instead of running inline, so the settings pass and the controller call
		/// happen after construction finishes.
		/// </summary>
		private void ScheduleInitialRefresh()
		{
			______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(500, delegate
			{
				__xx_x________xx_x__x_xx(this, EventArgs.Empty);
				_controller.__xxx__x_xx_xx_x_x____x_();
				return false;
			});
		}

		/// <summary>
		/// Both buttons use the same flag that the menu button raises while its menu is open on
		/// Windows. The filter button gets it when a single filter is set, and the multi-filter
		/// button when the set holds at least one id.
		/// </summary>
		public void _x_____xx_x___xxxxxxx__x()
		{
			_filterButton._xx__x_____x_x__x = _controller.__xxxxx___x___x_xx_____.HasValue;
			_multiFilterButton._xx__x_____x_x__x = _controller.__xx_x_xx_____xxx_xx__x.Count > 0;
		}

		/// <summary>
		/// Reached both from the document event and from the delayed initial refresh. It copies one
		/// settings value into two other fields of the fetched settings before applying them to the
		/// organizer.
		/// </summary>
		public void __xx_x________xx_x__x_xx(object sender, EventArgs e)
		{
			Ixlerio.__xxxxx__x______x____xx._x_xxxx_xxx_x_x_x__x_xxx settings = _host.__xx_x__x_x__x__xxx___x._x___x_____xx___x_x___x_();
			settings._x__xx_xxx__xx___x___xx_ = settings.__x_xxxx_______xxxx_;
			settings.__xxxx_xxx_xx_x_xxxxx___ = settings.__x_xxxx_______xxxx_;
			Organizer.__________xx_xxxxx_x__(settings, false);
		}

		/// <summary>
		/// The flag is inverted on the way to the document, so select true passes false.
		/// </summary>
		internal void _x_x___xx_xx_x_x___x_xxx(bool select)
		{
			List<Guid> ids = _controller.____x_x_xxx__x_xx_____xx();
			((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx_x__xx_____xxx_x__x__).__xx__x_x___xxx_x__xxxx_._x___xx_x_xx_______xx__(ids, !select, false);
		}

		public void _x_x_x___x___x__x__x___x()
		{
			_controller._xx_x__xx__x_xx__x___xx();
		}

		public void _xxxx__x_xxx_x__xx___x__()
		{
			_controller.___x_xx_x_xx_x__x_x();
		}

		public void __x__x___xxx_x__xxxxx___(Guid id)
		{
			_controller.__x__xx_x___x_xx_xx___(id);
		}

		public void _xx_____x_x_x__xxxx_x__(Guid id)
		{
			_controller._x_xx___x_xxx_x__x___x__(id);
		}

		public IIxlerioWrapperView __x__xx__xxxxx____xx
		{
			get
			{
				return _wrapperView;
			}
		}

		/// <summary>
		/// Read through _wrapperView on every access, so it always reflects the wrapper view's
		/// current organizer.
		/// </summary>
		private IIxlerioOrganizer Organizer
		{
			get
			{
				return _wrapperView.__xxx_x_x___xxx__xxxx;
			}
		}

		/// <summary>
		/// Order matters: the toolbar is packed first, and then the list widget is created, which
		/// assigns _wrapperView. Only after that can the organizer be configured and the list
		/// events wired.
		/// </summary>
		private void BuildLayout()
		{
			base.BackgroundColor = ___xxxxxxxxxxxx____x____.__xxxx__xx__x__x___xxx_;
			_toolbar = new HBox
			{
				Spacing = 0.0
			};
			_filterButton = new ______________xxxx__x_x_(Decode("tmaªí\u0001q(0üÌ", "tmaªí\u0001q(0üÌ"), null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24.0,
				MinHeight = 24.0,
				MarginLeft = 2.0
			};
			// On macOS each toolbar button gets 4 units of vertical margin.
			if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
			{
				_filterButton.MarginTop = 4.0;
				_filterButton.MarginBottom = 4.0;
			}
			_filterButton.________xxx_______xx += delegate(object sender, EventArgs e)
			{
				_x_xx__x___x__xx_xxxx_x();
			};
			_toolbar.PackStart(_filterButton);
			_multiFilterButton = new ______________xxxx__x_x_(Decode("ÆñÅåÜÔÕ\u00ADä\u0095½¬\u008D\u0099\u009B\u008B-C|yxC^\u001Ao-&<5?\u0017B=\u001B÷áè÷éÁ\u0085óÚ´®¸´¨\u0086¾\u0090\u009F.w`r", ""), null)
			{
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24.0,
				MinHeight = 24.0
			};
			if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
			{
				_multiFilterButton.MarginTop = 4.0;
				_multiFilterButton.MarginBottom = 4.0;
			}
			_multiFilterButton.________xxx_______xx += delegate(object sender, EventArgs e)
			{
				_xx__xx_x__xx__xxx__();
			};
			_toolbar.PackStart(_multiFilterButton);
			_modeComboBox = new _____xxx__x___xxxx__x_x
			{
				MarginRight = 5.0,
				MarginTop = 4.0,
				MarginBottom = 4.0
			};
			if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
			{
				_modeComboBox.WidthRequest = 130.0;
			}
			_modeComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("¤\u0098ucan\u000FfN[X", "h%81ÉëqqÂã¤"), 0, false));
			_modeComboBox.Items.Add(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("ÌÀÜÜÈµæ\u008B·©\u0081¦\u009D\u009Dhnfsy", "Î÷Üú2Éè¡§6¼p´Í1"), 0, false));
			// The combo index is the controller mode minus one: mode 1 selects entry 0 and mode 2
			// selects entry 1. The handler below adds the one back.
			_modeComboBox.SelectedIndex = (int)(_controller._x_x____xx_x_xxxxx____x_ - 1);
			_modeComboBox.SelectionChanged += delegate(object sender, EventArgs e)
			{
				_controller._x_x____xx_x_xxxxx____x_ = (WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.___x_x___xxxx__xx_x__xxx)(_modeComboBox.SelectedIndex + 1);
				_controller._x_xx__xxx___x_____xxx_();
			};
			// A text label placed just before the combo box, built from a looked-up string plus a
			// decoded suffix.
			_toolbar.PackStart(new ___x_____xx_x_x_x_xx_x__(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("OA[]K4i\u001D:.\u0017", "¾Rè#\u00A0\u000Bhñ"), 0, false) + Decode("¹", "i9`\u0080Ñ§f².É"))
			{
				MarginLeft = 5.0,
				MarginRight = 5.0
			});
			_toolbar.PackStart(_modeComboBox);
			_menuButton = new ______________xxxx__x_x_(Decode("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêïòùÐ\u0084ò×Ò«¬º¿\u00A0\u009C\u0084\u0083\u0091h#uxV@_YMk<==", "üñ`¹P\u0010k\u008A´º"), null)
			{
				_xx__x_____x_x__x = false,
				VerticalPlacement = WidgetPlacement.Center,
				MinWidth = 24.0,
				MinHeight = 24.0,
				___xx______xx__x___x_x_ = true
			};
			if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsMac)
			{
				_menuButton.MarginTop = 4.0;
				_menuButton.MarginBottom = 4.0;
			}
			// Only on Windows, the button's flag is raised while the menu is shown and cleared by
			// the menu's Closed event.
			_menuButton.________xxx_______xx += delegate(object sender, EventArgs e)
			{
				Menu menu = _xx_xxxx_xxxxx_xx__xxx_._xx__xxx______xxxx___x_(_menuButton);
				if (WelreLio._xxxxx_xxxx__x_xx____x.____xx__xxxx_xx__x____xx.IsWindows)
				{
					_menuButton._xx__x_____x_x__x = true;
					menu.Closed += delegate(object closedSender, EventArgs closedArgs)
					{
						_menuButton._xx__x_____x_x__x = false;
					};
				}
			};
			_toolbar.PackStart(_menuButton);
			base.AddChild(_toolbar);
			_listWidget = __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_.____xxx__x__xx_xx_xxxxx_(Ixlerio._x___x_x_x___x___x___x__._x_____xx_x_xx_x__x____x, true, out _wrapperView);
			_x__x_x_xxxx_x_xx__x__.__xxx_xx_x____xx_x_x_x__(Organizer);
			Organizer._xx_x_x__xxx_x___xxx_x__._x__xx__xxx_____x_xx__xx = Ixlerio._xxx_x__xxx___x___x_xxx._x_x_x__x__x__x__x_xx___.___x__xxx_xx_x___x___x_;
			// Set to the negation of the document query, and later read back by the organizer's
			// change handler to update the editing flag.
			Organizer._xx_x_x__xxx_x___xxx_x__._x_x____x_x___x___xx___ = !((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx_x__xx_____xxx_x__x__)._xx_xxx_x__xx__x__x____x();
			Organizer.___xx__x_____x___xx___x = 90;
			Organizer.__________xx_xxxxx_x__(_host.__xx_x__x_x__x__xxx___x._x_xxx_xxx_x__x_xx_x_x._x_xxxxx_xxxxx_xxxxxxxxx, false);
			Organizer.__xx__xx_x__xx_x__x_x_xx(15, 5, 10, 10);
			// Goes through the property setter, so the organizer flags are computed here for the
			// first time.
			__xxxxxxxxx_x__xxx = true;
			// Keeps the editing flag in step with the organizer's flag and then hands this control
			// to the helper.
			Organizer._xx_xxxx__xxxxxx__xx_xx_ += delegate(object sender, EventArgs e)
			{
				__xxxxxxxxx_x__xxx = Organizer._xx_x_x__xxx_x___xxx_x__._x_x____x_x___x___xx___;
				_xx_xxxx_xxxxx_xx__xxx_._xxx____x_x__xx_x___x__x(this);
			};
			// A second organizer event resets editing to true, which re-derives the organizer
			// flags.
			Organizer._xx___xx________xxxxx += delegate(object sender, EventArgs e)
			{
				__xxxxxxxxx_x__xxx = true;
			};
			_wrapperView.___x__x_xx___xxx____x___ += new EventHandler<Ixlerio.__xxxxx__x______x____xx._xx_xx_x_x__x_xxx__x_xxx>(OnOpenRequested);
			// This wrapper event and the source event below go straight to controller methods, not
			// through this control.
			_wrapperView.________xxxxxx___xx__xxx += new EventHandler<Ixlerio.__xxxxx__x______x____xx.__x___xxx_xx__xx__x___x>(_controller.__xx_x_x_____x___x_x_);
			_controller.___x__x__x_xxx_x__xxxx_x.__xx_x__xx_xxx____xxx_xx += new EventHandler<Ixlerio._xxx_x__xxx___x___x_xxx._xxxxxx___xxxx__x>(_controller._xxx_xx__xx___x__x_x_x__);
			// Routes clicks from the wrapper view to _x__xxxx__xx__x_x_x____, which builds and
			// shows the menu.
			_wrapperView._xx_x_x___xxxxxx_x_xx__x = new ClickHandler(_x__xxxx__xx__x_x_x____);
			base.AddChild(_listWidget);
			LayoutChildren();
		}

		public void _x_____x_xx_x___x__x(int index)
		{
			_modeComboBox.SelectedIndex = index;
		}

		/// <summary>
		/// Turns list-relative coordinates into parent coordinates. It adds the list's offset in
		/// its parent and then subtracts a vertical offset read from the wrapper view. Example: y
		/// 50 with the list at Y 30 and an offset of 20 gives 60.
		/// </summary>
		public void _x__xxxx__xx__x_x_x____(float x, float y, Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ target)
		{
			Rectangle parentBounds = _listWidget.ParentBounds;
			x += (float)parentBounds.X;
			y += (float)parentBounds.Y;
			y -= _wrapperView._xx_x__xx__x___x_xxx__xx;
			List<MenuItem> items = _xx_xxxx_xxxxx_xx__xxx_.__xx__x____xxx__x__x__xx(target, Organizer);
			_xx_xxxx_xxxxx_xx__xxx_._xxxx_xx__x_x_xx____xx(_listWidget.Parent, x, y, items);
		}

		protected override void OnBoundsChanged()
		{
			base.OnBoundsChanged();
			LayoutChildren();
		}

		/// <summary>
		/// Runs the shared export path with a fetched bookmark string and a looked-up title. When
		/// it completes, the same bookmark and a separately built option set go to the wrapper
		/// view.
		/// </summary>
		public void _xx_x_xx_x_____x_x_xxxx()
		{
			string bookmark = __x_xx___x__xxx____xx_.__xxx_x_xxxx_x_____x____.__xx__xxxxx___x_x__x_x_(Decode("\u009Dlx<hmOC@\u00152-6", "×ò²~\u009Dst\u0093:"));
			string format = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("\u001D67\u000B;\u001A\u0014åçø¸ÉËïÝõ©´º", "azñ\u00821Å=Î\u001FÅ#²®^ê"), 0, false);
			Ixlerio._xxx_x__xxx___x___x_xxx.__x_xx___xx_x_xx__x_xx__ options = Ixlerio._xxx_x__xxx___x___x_xxx._x_xx__x___xx_xxxxxx_x_.___x_____x____xxxx_____(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__x_xxxxxx_x__x__xx__x__, __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx_xx_x__x_xxxx__x_xx);
			___x__xxx_x_______x_x___(format, bookmark, true, delegate
			{
				_wrapperView.___x_x___x___x_xxx__x__(bookmark, options);
			});
		}

		/// <summary>
		/// Builds a worker from the controller's source and copies a property and the current
		/// settings from the organizer, with preAction forwarded. It then posts a progress item and
		/// starts the work. Each progress callback converts the fraction to a truncated percentage
		/// (0.456 becomes 45), reposts the item and writes a console line. The completion callback
		/// changes the item's state, reposts it and runs after if one was given.
		/// </summary>
		internal void ___x__xxx_x_______x_x___(string title, string tip, bool preAction, Action after)
		{
			___x_x_xx_x_xx__xxxx__ exporter = ___x_x_xx_x_xx__xxxx__._x_x_x_xx_x_x____x__x_xx(_controller.___x__x__x_xxx_x__xxxx_x);
			exporter.__x_x_x___xx____xx_____ = Organizer.__x_x_x___xx____xx_____;
			exporter.__________xx_xxxxx_x__(Organizer._x_xxxxx_xxxxx_xxxxxxxxx, preAction);
			WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x progress = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x.__x_x_xx_______x_x_x_x_x(WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x.GetText(Decode("¶oskfYGCEWMh\u0008,+\r\u001B\u0004\u001E\u0010âÜ÷ü", "ë¸@\u0014\"©G\u0092"), 0, false), ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx_x__xx_____xxx_x__x__)._x_xx__x_xx__x_xx_xxxx_, WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.________xxxxx_x__xx_xxx_, WelreLio._xxxxx_xxxx__x_xx____x._x_xx_x_xxx_x_xxxxxx_x_x.___x_xx_x_xxxxx_x____xx_x_x);
			__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
			Ixlerio._xxx_x__xxx___x___x_xxx.__x_xx___xx_x_xx__x_xx__ options = Ixlerio._xxx_x__xxx___x___x_xxx._x_xx__x___xx_xxxxxx_x_.___x_____x____xxxx_____(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__x_xxxxxx_x__x__xx__x__, __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx_xx_x__x_xxxx__x_xx);
			exporter._xxx_____x_xx____x_xx__(tip, title, _xx_xxxx__xx___xx_x_xx__.____xx_xxxx_xxx_xxx_xxx_, options, 75, false, delegate(int count, float fraction)
			{
				progress.__x___xxxxxx_x__xxx__ = (int)(fraction * 100f);
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				Console.WriteLine(Decode("?2;¤îêéÏÕÚÐØã", "öï0X\u0014Õ¥Iùq¶") + count + Decode("\u009A±©¨³®ÄÃ", "") + (fraction * 100f).ToString(Decode("\u001Ch", "QVaI&")) + Decode("H]", ""));
			}, delegate
			{
				progress.__x_x__xxx__xx__xx_x_x_x = WelreLio._xxxxx_xxxx__x_xx____x._x__x__xxx__x__x__x_x__x._xxxxxxx_x__x__x_x__.__xxx____x___xxx___x_xx_xxx;
				__x_xx___x__xxx____xx_._xx_xxx_______x____x__._x___xxx_x_xxxxxx_x_x__x(progress);
				after?.Invoke();
			});
		}

		/// <summary>
		/// The toolbar takes the top 30 units of the full bounds. The list rectangle's top is moved
		/// to 30 and its height reduced by 30, so with a height of 400 the list gets the remaining
		/// 370.
		/// </summary>
		private void LayoutChildren()
		{
			Rectangle bounds = base.Bounds;
			Rectangle toolbarBounds = bounds;
			toolbarBounds.Height = 30.0;
			Rectangle listBounds = bounds;
			listBounds.Top = 30.0;
			listBounds.Height -= 30.0;
			_xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(this, _toolbar, toolbarBounds);
			_xxxxxxxxxxx_xx_x___xx_x._x_x_x_x__xxxxx_xxxx__x(this, _listWidget, listBounds);
		}

		public void ___x__x__xxxxxx__xx___x_()
		{
			_host.__xx_xx__xxx_x____x_xx__();
		}

		/// <summary>
		/// Reads the first four characters of key and uses their sum as a seed. Each character of
		/// text is XORed with (seed + 7 × position) mod 255, so applying the same key twice gives
		/// back the input. Example: with a seed of 300, position 2 uses (300 + 14) % 255 = 59.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ (int)((c + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Forwards the event's value to a static helper with true, then sets a flag on the event
		/// args so the sender can see the request was taken.
		/// </summary>
		private void OnOpenRequested(object sender, Ixlerio.__xxxxx__x______x____xx._xx_xx_x_x__x_xxx__x_xxx e)
		{
			______xxx_x__xxxxxxx_x_x._x_xxxxx_x__xx_x__x__x_x(e._x_xxxx__xx_xx__xxxx__x, true);
			e.__x_x__x_xx__x_xx_x_x__ = true;
		}

		/// <summary>
		/// Each popup is hidden before disposal, and a popup that is null or already disposed is
		/// skipped, so calling this twice is harmless.
		/// </summary>
		public void _x__xxxxxxx_xxxx_xx_xxx()
		{
			WindowFrame multiFilterPopup = _multiFilterPopup;
			if (multiFilterPopup != null && !((XwtComponent)multiFilterPopup).IsDisposed)
			{
				_multiFilterPopup.Hide();
				_multiFilterPopup.Dispose();
			}
			WindowFrame filterPopup = _filterPopup;
			if (filterPopup != null && !((XwtComponent)filterPopup).IsDisposed)
			{
				_filterPopup.Hide();
				_filterPopup.Dispose();
			}
		}

		/// <summary>
		/// The popup is anchored at the button's rectangle, widened to 300. A change is applied
		/// only when the event count is positive: the item's id is added to or removed from the
		/// controller's set according to the event's flag, and then the controller refreshes. The
		/// popup stays open for more choices and is disposed when it closes.
		/// </summary>
		public void _xx__xx_x__xx__xxx__()
		{
			_x__xxxxxxx_xxxx_xx_xxx();
			Rectangle anchor = _x__x__x______x_x__x__x_._x_x__xx__xx_xx__x___(_multiFilterButton);
			anchor.Width = 300.0;
			_multiFilterPopup = new ______x_____x_xx__xx__x_(_host, anchor, _multiFilterButton.ParentWindow, _xx_x__xx_____xxx_x__x__, _controller.__xx_x_xx_____xxx_xx__x, true, false, null);
			_multiFilterPopup.___xxxx_x____x____xxxx += delegate(object sender, _xx_x_____x_x__xx_xxxxx e)
			{
				if (e.__xx_______xx___x__xx__x > 0)
				{
					if (e.__xxx_xx_x__x_xxxxx_xx_.__x__x_____xx____xxx_x)
					{
						_controller.__xx_x_xx_____xxx_xx__x.Add(e.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx.Id);
					}
					else
					{
						_controller.__xx_x_xx_____xxx_xx__x.Remove(e.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx.Id);
					}
					_controller._x___xx_xxxx__x_x_xxxxx_();
				}
			};
			_multiFilterPopup._x_xxxxxx_x___xxx_x__xxx = delegate
			{
				_multiFilterPopup.Dispose();
			};
		}

		/// <summary>
		/// Unlike the multi-filter popup, this one closes after the first choice. An item whose id
		/// is Guid.Empty clears the filter (null) instead of filtering by an empty id.
		/// </summary>
		public void _x_xx__x___x__xx_xxxx_x()
		{
			_x__xxxxxxx_xxxx_xx_xxx();
			Rectangle anchor = _x__x__x______x_x__x__x_._x_x__xx__xx_xx__x___(_filterButton);
			anchor.Width = 300.0;
			_filterPopup = new __xxx______x___xx_(_host, anchor, _filterButton.ParentWindow, _xx_x__xx_____xxx_x__x__, _controller.__xxxxx___x___x_xx_____, true, false, null);
			_filterPopup.___xxxx_x____x____xxxx += delegate(object sender, _xx_x_____x_x__xx_xxxxx e)
			{
				if (e.__xx_______xx___x__xx__x > 0)
				{
					_controller.__xxxxx___x___x_xx_____ = ((e.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx.Id != Guid.Empty) ? new Guid?(e.__xxx_xx_x__x_xxxxx_xx_.____xxxxx_x__xx_xx___xxx.Id) : null);
					_filterPopup.Dispose();
					_controller._x___xx_xxxx__x_x_xxxxx_();
				}
			};
			_filterPopup._x_xxxxxx_x___xxx_x__xxx = delegate
			{
				_filterPopup.Dispose();
			};
		}

		/// <summary>
		/// Removing with a newly created delegate works because C# delegate equality compares the
		/// target and the method. The handler added in the constructor is therefore detached.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx_x__xx_____xxx_x__x__).__xxxx_x_x_______x_xx_x_.___x_x_x_____x___xx_____ -= new EventHandler(__xx_x________xx_x__x_xx);
		}
	}
}
