using System;
using System.Linq;
using System.Numerics;
using SkiaSharp;
using WelreLio._x_____x___xxxxxxx___x;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._x____xx_x__x_____x__._xx_____x___xxxx_xx_x__;
using WelreLio._x____xx_x__x_____x__.__x_x__x_x_xx__xx__x;
using WelreLio._x____xx_x__x_____x__.__x_xxxxxxx_x_xx_x_.__xx__x__xx__x__x_xx_x.__x_x__x_x_xx__xx__x_;
using WelreLio._x____xx_x__x_____x__.__x__x__x_________xxx_x;
using WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_;
using WelreLio.__x__xx_xxx_x___x_xxxxx_.__x_x___x__xx___xx;
using WelreLio.__x__xx_xxx_x___x_xxxxx_._x___x_x_x_x____x_x_xx.__x__xxxx_x__x_xx__x_;
using WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._x____xx_x__x_____x__._x___x_x____xx__xxx_x;
using WelreLio._x____xx_x__x_____x__.__x_xxx_xx___xx___x;
using WelreLio._xx_xx_x___xxx_x_xx__._xxx_x_x_x__xxxxxxx_x;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_;

public class CalendarCanvas : Canvas, TimelineUiHelper
{
	private IStageView stageView;

	private Widget stageWidget;

	private _xx_xx__xxx_xx_xx_xxx_x timeline;

	private HBox toolbar;

	private float toolbarWidth;

	private _xx_xx__xx_xx__x_x__x datePicker;

	private const int DefaultSpacing = 8;

	private readonly WelreLio._x____xx_x__x_____x__.__xx__x__xx____x__xx_x brain;

	public _xx_xx__xx_xx__x_x__x ___x__x_xxxxxx_xxxxx => datePicker;

	public _xx_xx__xxx_xx_xx_xxx_x _x__xxx__xxx_xxxxxx__x_x => timeline;

	protected override void Dispose(bool disposing)
	{
		stageView._x__xx___xxx____x_xx_xx_();
		base.Dispose(disposing);
	}

	public CalendarCanvas(_____x_x__xx______xx owner)
	{
		brain = owner.___xxxxx_x_x_x_____x_x_;
		timeline = brain.__xx___xxx__x__xx__xx_;
		timeline.__x___x________x____x__ = this;
		timeline._x___xxxxx_xxxxx____x_xx(brain, mode_edit: false);
		stageView = _xx_xxx__x_xx__x__x__x__._x__xxxx___x_____xx_x_._x_xxxx_xx__xx____x__x_x(timeline);
		stageWidget = Toolkit.CurrentEngine.WrapWidget(stageView);
		stageWidget.ButtonPressed += delegate(object sender, ButtonEventArgs e)
		{
			e.Handled = true;
			if (e.Button == PointerButton.Left)
			{
				owner._x___x_x_x__x_xx__xxxx_x.SetFocus();
			}
		};
		AddChild(stageWidget);
		BuildToolbar();
		toolbarWidth = 192f;
		timeline._xxx_xxxx____x_xx_xx = toolbarWidth;
		base.BoundsChanged += HandleBoundsChanged;
		datePicker = new _xx_xx__xx_xx__x_x__x((DayOfWeek)(_xx_xxx__x_xx__x__x__x__._x_x_xx___xxx_xx_x_x_xx_._x_x___xxx_x_xx___x____ ? 1 : 0))
		{
			BackgroundColor = __xxxxx_xxxx_xx_x___xx_._x___xx__xxxx_xx__x_xxx,
			__x__x__x__x_xxx__xx_x = true,
			__xx_x___x_x__xx___x_xx_ = true,
			_x_xxxx__xxxxx___xxxxx = true,
			_x_x__x_x___x__x__x__ = DateTime.Now
		};
		datePicker.__xx__xx_x_x____xx___xx += delegate(object sender, _xx_xx__xx_xx__x_x__x.____xxxxx_xx__xxx____xx_ e)
		{
			timeline.__xx________xxx__xx___x(e._xxxx___xx_xxxx__x__xxx + TimeSpan.FromHours(8.0), 1.0);
			timeline._xxx____xxx_____xxxxx_x_(e._xxxx___xx_xxxx__x__xxx, e._xxxx___xx_xxxx__x__xxx + TimeSpan.FromDays(1.0), 4.0);
		};
		System.Threading.Tasks.Task.Run(delegate
		{
			while (!base.IsDisposed)
			{
				if (owner._xx__x____x__xxxxxx_x_x)
				{
					timeline._x_______xx__xxxx__x_x_();
				}
				System.Threading.Thread.Sleep(TimeSpan.FromMinutes(1.0));
			}
		});
	}

	internal void __xxx_xx_x_x________xx()
	{
		brain.__xx_x__xxx_x__xx_xxx_x._x_xxxx__xx_xxx_xx___x_.__xxx_x_xxxx_x_x_x_x____();
		_x__xxx__xxx_xxxxxx__x_x._x_______xx__xxxx__x_x_();
	}

	private _x_xx_x__xxxxxxxxx_ CreateToolButton(string iconName, string tooltipKey)
	{
		_x_xx_x__xxxxxxxxx_ button = new _x_xx_x__xxxxxxxxx_(iconName, null)
		{
			TooltipText = ___x__xx_x___xxx_x__xxx_.GetText(tooltipKey, 0),
			VerticalPlacement = WidgetPlacement.Center
		};
		Widget widget = button;
		widget.MinWidth = (widget.MinHeight = 24.0);
		return button;
	}

	private void BuildToolbar()
	{
		toolbar = new HBox
		{
			Spacing = 0.0,
			BackgroundColor = __xxxxx_xxxx_xx_x___xx_._x___xx__xxxx_xx__x_xxx
		};
		AddChild(toolbar);
		_x_xx_x__xxxxxxxxx_ button = CreateToolButton(Unscramble("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FáÂ×Ú¡¸ü\u008D\u0089\u008A\u008B\u0099\u0095jn<MOCOL\u00123$6", "qî§)xóè\u0005"), Unscramble("¬ÄÓÉÌÇÈ£¶ÐÆœÄÍÉ!P(*\u001e(!$\"<&-&yv~\u007f\u007f\u007fu)#(\"r|rps330a<6=8´²¼±¶\u00b7¼º¬))!+", ""));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx._x_xxx_________x__xx_xx_>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		button = CreateToolButton(Unscramble("í¨¢\u008C§½\u008A\u0084ß¼eteasS\u0004xU^!('u6\0\u001D\u0012\u0012ìâö´ãÉÌÝ\u0093´¥µ", "ãme\u0003\u007F"), Unscramble("7\u0014ïäñùú\u008BøÚ×¤¤¦¸¸Ê¸\u0091\u008BndcZxB_", "GnTj\u000B"));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx._xxxx______x____xxxxx_x>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		button = CreateToolButton(Unscramble("", "ÞCÎ²/ÌA\u009Fä"), Unscramble("", "¤Å´.ü!"));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx._____xxxx____xxx_____xxx>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		button = CreateToolButton(Unscramble("", "è\u009A-ò"), Unscramble("pU,%.89J?\u001B\u0014åëçûù\u008DîÐÁé¯¨£", ""));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx.___xx_x__xxxxxx_xxxxx__>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		button = CreateToolButton(Unscramble("", "àð[@]a©¢kB-"), Unscramble("ÜÉÀÙÚ¬\u00ADþ\u0083·\u0088\u0089\u009F\u0093ll>@{@GeS$?", "À¹¯udziÐn"));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx._x__x_xx__x____xx_x___xx>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		button = CreateToolButton(Unscramble("é¬®\u0090«\u0081\u008E\u0080Û¸axymOW\0|Q\"-4+q2\u0004\u0019\u001Eîàþò°èÃÝÎ©æ¿¸º", "©JõÓÈc"), Unscramble("ÀåüõþÈÉ\u009Aï«¤µ»·\u008B\u0089Ý·mgd\u007FHLID", "÷\u00803×Þê\u001A¨xh"));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx.__xxxxxxx_xx_xx_x_xx_x__>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		button = CreateToolButton(Unscramble("óÆÐþ±«¸¶ñ¢\u0088\u0087\u0090wea6VKLS^1g\u0004>3\0\0\u001A\u0014ä¦ÖóüÖ\u0085Â×§", "a¦¿ß¯Î"), Unscramble("MzqNK_\\\u0011\u0012$9>\u000E\0\u001E\u0012PÜéòè÷ÁÊÁ", "Uô0\u0093ûµb\u000B"));
		toolbar.PackStart(button);
		button._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx.___xxxx__x_x__x_xxxxx>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._____xx_xx__x________x__));
		};
		if (_xx_xxx__x_xx__x__x__x__.__xx__xxx_x__x_____x___x._xx_xxx_x__xxx__x__x_xxx.SingleOrDefault((WelreLio._x____xx_x__x_____x__._xx__x_x___x_xx_____x___.__x_x__x__xxx__xxx______ entry) => entry._xxxxxx_x_x______xx__xx_ ==
				_xx_xxx__x_xx__x__x__x__.__x_xx__xxx_xxx__xx__x__) != null)
		{
			_x_xx_x__xxxxxxxxx_ menuButton = CreateToolButton(Unscramble("8\u001B\u001FÃúîÿó\u008Aï×Ê«³¡¥òª\u0087\u0090\u009Fet WiW^^VLh\u000C7/\u000B\u0006\u001EY\u000Eëë", "ZP—v‘‚’"), Unscramble("õÒ©¦³·\u0084Éº\u009C\u0091ag{wE\toVH*%?", "îí4¥ª"));
			toolbar.PackStart(menuButton);
			menuButton._xxx_x__x_x_xxx_xxx_____ += delegate(object sender, EventArgs e)
			{
				Menu menu = _x__x__xxx__x____x___x._____x_xxx_xxxx_xx___xx_(menuButton);
				if (WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx)
				{
					menuButton._x_xx__x____xxxxx___ = true;
					menu.Closed += delegate
					{
						menuButton._x_xx__x____xxxxx___ = false;
						menu = null;
					};
				}
			};
		}
		toolbar.QueueForReallocate();
	}

	private void HandleBoundsChanged(object sender, EventArgs e)
	{
		_____x_x_x_xx_xx____xx_._xxxxxx_x_xxxxxxx___x_x(this, stageWidget, base.Bounds);
		Rectangle bounds = base.Bounds;
		bounds.Height = 24.0;
		bounds.Width = toolbarWidth;
		bounds.Y = base.Bounds.Height + base.Bounds.Y - bounds.Height;
		bounds.X = base.Bounds.Width + base.Bounds.X - bounds.Width;
		_____x_x_x_xx_xx____xx_._xxxxxx_x_xxxxxxx___x_x(this, toolbar, bounds);
	}

	void _x____xx_x__x_____x__._xx_____x___xxxx_xx_x__.TimelineUiHelper._xxxxx____x_x______(float x, float y, DateTime start, DateTime? end, bool create, Guid? eventId)
	{
		bool created = false;
		if (create && !eventId.HasValue)
		{
			bool allDay = timeline._xxxxxx__xx______xxx == 1440 || (start.Date == start && end.HasValue && end.Value.Date == end.Value);
			if (!end.HasValue)
			{
				if (!allDay)
				{
					end = start + TimeSpan.FromHours(1.0);
				}
				else
				{
					end = start + TimeSpan.FromDays(1.0);
				}
			}
			else if (end.Value < start)
			{
				DateTime previousEnd = end.Value;
				end = start;
				start = previousEnd;
			}
			eventId = timeline.___xx_x__xx___x_x_x_xxx(___x__xx_x___xxx_x__xxx_.GetText(Unscramble("½\u0099\u009A\u009Bjdz~\u000CgU@{3)=.", "È9\u008FXï¶0uÖÍÁ"), 0), null, start, end.Value, allDay);
			timeline.__x_____xxx__xxx_xx_xxxx = eventId;
			created = true;
		}
		if (!eventId.HasValue || (!created && end.HasValue))
		{
			return;
		}
		bool handled = false;
		WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx.___xxx____xxxx_xxxx___x timelineItem = brain._x___x_x_x__x_x__xxxx_(eventId.Value);
		if (timelineItem.CalendarEvent != null && timelineItem.CalendarEvent.SourceId.HasValue)
		{
			WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x source = new WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(timelineItem.CalendarEvent.SourceId.Value, timelineItem.CalendarEvent.SourceType);
			if (brain._x_x_x_xx___xxx__x_x_x_x(source) && brain.__x_xxx_x__x_x__x_x_._x__xxx__x_xx__x_xxx_xx_.Id != source.__xx_x_xx__x__x___x___)
			{
				brain.__x_x__xx_xxxx_xxxx_x_x(source);
				handled = true;
			}
		}
		if (!handled && (timelineItem.CalendarEvent != null || created))
		{
			_x__x__xxx__x____x___x.____xxxx_x____xx_______<_x___x_x_x_x____x_x_xx._xxxx_xx_x_x_xxxxxx_____>()._xx_x_x___xxx__x__xx___x(new __x_xxx____xxx_xx_xx_xx_(__xxx_xxxx__xx_xxxx___xx._xxxx_xxx__x_xx____xx__));
		}
	}

	public void _xxxxx__xx__xx_x__x__(float x, float y, DateTime start, DateTime? end, bool create, Guid? eventId)
	{
		if (eventId.HasValue)
		{
			_x__x__xxx__x____x___x._x__xx___xxx_x__________(this, x, y);
		}
	}

	public void _xxxx_xx___xxx__xxx_x__x(Guid eventId, DateTime start, DateTime end)
	{
		WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_xxxx_xx__x_xxxx_xx__x calendarEvent = brain._x___x_x_x__x_x__xxxx_(eventId).CalendarEvent;
		if (calendarEvent != null)
		{
			brain._xxx__x___x__xxxx__x__xx(calendarEvent, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x_xx__xx___x__x___x__x_.__x__xx__xx__xxxx____(start, end));
		}
	}

	private static string Unscramble(string value, string key)
	{
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
		}
		return new string(chars);
	}
}
