using System;
using System.Collections.Generic;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___xx__x___x__xxx__xxx;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class EventsPanelCanvas : Canvas
    {
        #region Fields
        const int MaxDateWidth = 180;
        __x__xxx_xx___x_xx__x___ host;
        bool showSource;
        const int ButtonSize = 24;
        const int RowSpacing = 10;
        const int ColumnSpacing = 10;
        const int DescriptionIndent = 10;
        const int OuterMargin = 5;
        List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__> events;
        double lastWidth;
        double contentHeight;

        Dictionary<string, ___xxxx_____x__x_____x> buttons = new Dictionary<string, ___xxxx_____x__x_____x>();
        Dictionary<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__, Rectangle> eventBounds =
            new Dictionary<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__, Rectangle>();

        #endregion
        public bool ___x___x___x____xx_xxx_
        {
            get; set;
        }

        public bool __xx_x___x_x_x____x_xxx_
        {
            get; set;
        }

        public bool _xxx___x_x_xxxxxxx_xxx
        {
            get; set;
        }

        public bool __x_xx_xxx_xx_xxx_xxxx_
        {
            get; set;
        }

        #region Constructor
        public EventsPanelCanvas(
           List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__> calendarEvents,
           __x__xxx_xx___x_xx__x___ owner,
           bool includeSource)
        {
            host = owner;
            showSource = includeSource;
            __x___x__x_x__xx____x__ = calendarEvents;
            ButtonPressed += (sender, e) =>
            {
                e.Handled = true;
                var calEvent = EventAt(e.Position);
                if (calEvent == null)
                    return;
                if (e.Button == PointerButton.Right)
                {
                    if (_x_xxx____x_x_x_xxxx_xxx._x_x__xxx_x_xx__xxxx____ != owner)
                    {
                        Logger.__xxxx_x_xxxxxxx__x_x_x_(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Unscramble("äÞÌ\u009F¢¤§«\u008E\u0088\u0089\u009E\u0090a-wtL]UOJe!64\u0014H\r\u0013\u001Eåþáü\u0080ÓÆÐ\u009C¢©¥±©\u0083Í\u0080\u009Aa*uwzU\rZT6i38,\u0017\t\0\nîæë¶éË\u008BÆÑ¥ç¡·¶\u0086\u0089\u0085Øbbg{{\u0003I]Q\\-(0{\r\u0007^", ""), Array.Empty<object>()), 119);
                        return;
                    }
                    owner.__xxxx___x_x_xx_xx_x_xx.__xx_xxx_xx__xxxxxxxxx_x.
                        _xx_x_x___x___xxxx_xx__ = ((_xx_x_x_xxxx__x_______x)calEvent).Id;
                    var menu = __x_xxxxxxxx___x_x_xx_xx.______x_x__xx__x_xx_x_x_((Widget)sender,
                                                               e.X,
                                                               e.Y);
                    if (_x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac)
                        menu.Closed += (menuSender, menuArgs) =>
                        owner.__xxxx___x_x_xx_xx_x_xx.__xx_xxx_xx__xxxxxxxxx_x.
                            _xx_x_x___x___xxxx_xx__ = null;
                    else
                        owner.__xxxx___x_x_xx_xx_x_xx.__xx_xxx_xx__xxxxxxxxx_x.
                            _xx_x_x___x___xxxx_xx__ = null;

                    return;
                }

                if (e.MultiplePress == 2)
                {
                    owner.__xxxx___x_x_xx_xx_x_xx.__xx_xxx_xx__xxxxxxxxx_x.
                       _xx_x_x___x___xxxx_xx__ = ((_xx_x_x_xxxx__x_______x)calEvent).Id;
                    __x_xxxxxxxx___x_x_xx_xx.
                         _xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.____xx_xx_x_xx__x__x__x_>().
                            ___x_xxxxx_xxx__x_xx_xx_(((_xx_x_x_xxxx__x_______x)calEvent).Id,
                               owner,
                               new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx.
                                     _xxxx_x___xx__x___xx_x_x));
                    owner.__xxxx___x_x_xx_xx_x_xx.__xx_xxx_xx__xxxxxxxxx_x.
                        _xx_x_x___x___xxxx_xx__ = null;
                }
                else
                    owner._x__xxx_x_x____xx_xxx_(calEvent);
            };
        }

        static string Unscramble(string text, string key) {
            char seed = (char)(key[0] +
                key[1] +
                key[2] +
                    key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0;
                i < chars.Length;
                i++)
                chars[i] =
                                        (char)(chars[i] ^
                                        (seed + i * 7) % 255);

            return new string(chars);
        }

        _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ EventAt(Point position)
        {
            foreach (var entry in eventBounds)
                if (entry.Value.Contains(position))
                    return entry.Key;

            return null;
        }

        static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Logger = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Unscramble("", ""));
        #endregion

#region Properties
        public List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__> __x___x__x_x__xx____x__
        {
            get => events;
            set
            {
                XwtWidgetHelper.__xx_x_xx_xx__x_____xx_(this);
                buttons.Clear();
                eventBounds.Clear();
                var previousCount = value != null ? value.Count : 0;
                events = value;

                if (events == null)
                    return;
                events.Sort(
                    (first, second) =>
                        second.StartDateTime.
                            CompareTo(first.StartDateTime));
                foreach (var calEvent in events)
                {
                    if (___x___x___x____xx_xxx_)
                    {
                        var openButton =
                            new ___xxxx_____x__x_____x(Unscramble("³\u0086\u0090¾vj{w\u000EcKFW7%!v\u0016\u000B\u000C\u0013\u001Eñ§ÓøóÈÍÝÞ\u0083½»¢²\u008AÅ\u0080\u009Coibs3TEU", ""), Unscramble("èª§´´¶\u0088\u0088Ú¾gce", ""));
                        openButton.
                            _______xx__xx__x_____x_x +=
                                (sender,
                                 e) =>
                                    __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.____xx_xx_x_xx__x__x__x_>().
                                                             ___x_xxxxx_xxx__x_xx_xx_(((_xx_x_x_xxxx__x_______x)calEvent).Id,
                                                              host,
                                                                new _x__x__x__xxxx__x_x__xx(_x_x___x_x_xx_x__xxx__xx._xxxx_x___xx__x___xx_x_x));
                        AddChild(openButton);
                        buttons.
                            Add(Unscramble("\u0002*<(", "") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString(), openButton);
                    }

                    if (__xx_x___x_x_x____x_xxx_)
                    {
                        var secondButton = new ___xxxx_____x__x_____x(Unscramble("\u0084¿»§\u009E\u0092\u0093l'TrmNX\\Jo\u0001\"7:\u0001\u0018\\:ïêãôòÇèÄÌË©£ú¯\u0090\u0088\u0083\u009FÐvcs", ""), Unscramble("¤\u009E\u0093ca}uG\u0007tRR 86", "â\u000FÃ;c\u0019´¦"));
                        secondButton.
                            _______xx__xx__x_____x_x += (sender,
                                                         e) =>
                            __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x._x__xx___x__x_xx______x>().
                                                    ___x_xxxxx_xxx__x_xx_xx_(((_xx_x_x_xxxx__x_______x)
                                                                                    calEvent).Id,
                                                        host.__xxxx___x_x_xx_xx_x_xx);

                        AddChild(secondButton);
                        buttons.
                            Add(Unscramble("y!'7-\u0005", "b\u0080*0*g¤ÖÔ") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString(),
                                    secondButton);
                    }

                    if (_xxx___x_x_xxxxxxx_xxx)
                    {
                        var thirdButton = new ___xxxx_____x__x_____x(Unscramble(";\u001E\u0018ÆùóðÎ\u0089êÐÏ¨¾¾¨ñ¯\u0080\u0095\u009Cfy?[pK@UU&\u000B%#*\n\u0002]\tïçàìø\u008AÛÜÞ", "¾ }\u0013ÀÖôÈ¸"), Unscramble("ÐâÿüÌÎÀÐ\u0092\u0090¤¾·¥\u0083", ""));
                        thirdButton.
                            _______xx__xx__x_____x_x += (sender,
                                                         e) =>
                        __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x._xx________x_x_x_x__xxx_>().
                                                    ___x_xxxxx_xxx__x_xx_xx_(((_xx_x_x_xxxx__x_______x)
                                                        calEvent).Id,
                                                        host);

                        AddChild(thirdButton);
                        buttons.
                            Add(Unscramble("\u001A>81\u001F\t", "") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString(), thirdButton);
                    }

                    if (__x_xx_xxx_xx_xxx_xxxx_)
                    {
                        var fourthButton =
                            new ___xxxx_____x__x_____x(Unscramble("", "Ý3(\">x\u008E"), Unscramble("", ""));
                        fourthButton.
                            _______xx__xx__x_____x_x +=
                                (sender,
                                 e) =>
                                    __x_xxxxxxxx___x_x_xx_xx._xx_x_x__x___x__x_xx_x__<_xx__xxxx__x_x__x_x____x.____xx_x__xxx___xxxxx_>().
                                                             ___x_xxxxx_xxx__x_xx_xx_(((_xx_x_x_xxxx__x_______x)calEvent).Id,
                                                              host);
                        AddChild(fourthButton);
                        buttons.
                            Add(Unscramble("9íøÿðÓÔ", "ã\u0086'ë©]") +
                                                   ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString(),
                                                        fourthButton);
                    }
                }

                this.UpdateHeight(previousCount != events.Count);
                QueueDraw();
            }
        }
        #endregion

        protected override void OnBoundsChanged() => this.UpdateHeight();

        void UpdateHeight(bool force = false)
        {
            if (lastWidth == Bounds.Width && !force)
                return;
            lastWidth = Bounds.Width;
            contentHeight = LayoutEvents();
            HeightRequest = contentHeight;
            MinHeight = contentHeight;
            QueueDraw();
        }

        protected override void OnDraw(Context ctx, Rectangle dirtyRect) => this.LayoutEvents(ctx);

        double LayoutEvents(Context context = null)
        {
            var left = 5d;
            var top = 5d;
            var width = lastWidth - 5d - 5d;
            if (events != null)
                foreach (var calEvent in events) {
                    var itemHeight = this.LayoutEvent(context, 
                        calEvent, 
                       left, 
                      top, 
                     width);
                    top += itemHeight + 10d;
                }

            return top + 5d - (10d);
        }

        double LayoutEvent(Context context,
            _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ calEvent, double left, double top, double width)
        {
            var available = width;
            available -= (10d);
            available -= (30d);
            if (___x___x___x____xx_xxx_)
                available -= (ButtonSize);
            if (__xx_x___x_x_x____x_xxx_)
                available -= (ButtonSize);
            if (_xxx___x_x_xxxxxxx_xxx)
                available -= (ButtonSize);
            if (__x_xx_xxx_xx_xxx_xxxx_)
                available -= (ButtonSize);
            TextLayout layout;
            double height = 0d;
            var x = left;
            var y = top;

            const double swatchSize = 10d;
            ___xxxx_____x__x_____x button;
            string dateText;

            if (context != null)
            {
                var swatch = new Xwt.Rectangle(x, y + 3, swatchSize, swatchSize);

                context.RoundRectangle(swatch, 2);
                var color = _x_x_____x____xx___xx_._xxx___xxx__xx__xx_x_xx_;
                if (calEvent.Color.HasValue)
                    color = ___x_xx_xx_x__xx______xx.__xx____x_____xx__xxx__(calEvent.Color.Value);
                
                context.SetColor(color);
                context.FillPreserve();
                context.SetColor(___x_xx_xx_x__xx______xx._xx_x_xx_xxx__xx_______x(color));
                context.Stroke();
                if (calEvent.IsDismissed)
                {
                    color = ___x_xx_xx_x__xx______xx._x_xx_xx__xx______xx(color);
                    swatch = swatch.Inflate(-1, -1);
                    context.MoveTo(swatch.Left, swatch.Top);
                    context.LineTo(swatch.Right, swatch.Bottom);
                    context.MoveTo(swatch.Right, swatch.Top);
                    context.LineTo(swatch.Left, swatch.Bottom);
                    context.SetColor(color);

                    context.Stroke();
                }
            }

            x += 20;
            layout = new TextLayout();
            layout.Font = Font.WithWeight(FontWeight.Bold);
            layout.Width = Math.Min(available * .5, MaxDateWidth);
            dateText = ___x__xx_xxx__x__xx_xx_.____x__x___x__xx____xx_x.__xxxx___x_x__x_xx__xx__.__xxxx_____xx____x__x___(calEvent.LocalStartDateTime, calEvent.LocalEndDateTime,
               calEvent.IsAllDay, false, true, true);
            if (layout.Width == MaxDateWidth)
                dateText = dateText.Replace(Unscramble("s⁉A", ""), Unscramble("t⁈h", "ì»m>Á%"));
            layout.Text = dateText;
            height = Math.Max(layout.GetSize().Height, height);
            if (context != null)
            {
                context.SetColor(_x_x_____x____xx___xx_.Text);
                context.DrawTextLayout(layout, x, y);
            }

            x += layout.Width + 10;
            var remaining = available - (layout.Width + 10);

            layout.Dispose();
            layout = new TextLayout();
            var summary = calEvent.Summary;
            if (showSource)
            {
                if (calEvent.SourceId != null)
                {
                    var source = ((___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx)host._x____x__x__xxxxx_x__x)
                                    .__xx_xx__x____xxxx_x_x(new ___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(
                                    calEvent.SourceId.Value,
                                    calEvent.SourceType,
                                    ___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_.___x___xxxx_xxxxxx_x_xx__)).Item;
                    if (source != summary)
                        summary = source +
                            (summary.Length > 0 ? Unscramble("", "\u000BµY\u0091\u0004vLÒ") + summary : "");
                }
            }
            layout.Text = summary;
            layout.Font = Font;

            layout.Width = remaining;
            height = Math.Max(layout.GetSize().Height, height);
            if (context != null)
            {
                context.SetColor(_x_x_____x____xx___xx_.Text);
                context.DrawTextLayout(layout, x, y);
            }

            x += layout.Width + 10;

            layout.Dispose();
            var bounds = new Rectangle(left, top, x - left, height);
            eventBounds[calEvent] = bounds;

            if (___x___x___x____xx_xxx_)
            {
                button = buttons[Unscramble("", "í>éÌ") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString()];
                var buttonBounds = new Rectangle(x, y, ButtonSize, ButtonSize);

                XwtWidgetHelper.__x___xxx___xxxxx__(this, button, buttonBounds);
                x += ButtonSize;
            }

            if (__xx_x___x_x_x____x_xxx_)
            {
                button = buttons[Unscramble("\u0087¯½½«\u0083", "") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString()];
                var buttonBounds = new Rectangle(x, y, ButtonSize, ButtonSize);

                XwtWidgetHelper.__x___xxx___xxxxx__(this, button, buttonBounds);
                x += ButtonSize;
            }

            if (_xxx___x_x_xxxxxxx_xxx)
            {
                button = buttons[Unscramble(".êäýãÅ", "") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString()];
                var buttonBounds = new Rectangle(x, y, ButtonSize, ButtonSize);

                XwtWidgetHelper.__x___xxx___xxxxx__(this, button, buttonBounds);
                x += ButtonSize;
            }

            if (__x_xx_xxx_xx_xxx_xxxx_)
            {
                button = buttons[Unscramble("¾kz}~mV", "7wèc4ä0ïç3\u0007É") + ((_xx_x_x_xxxx__x_______x)calEvent).Id.ToString()];
                var buttonBounds = new Rectangle(x, y, ButtonSize, ButtonSize);

                XwtWidgetHelper.__x___xxx___xxxxx__(this, button, buttonBounds);
                x += ButtonSize;
            }

            if (!string.IsNullOrEmpty(calEvent.Description))
            {
                layout = new TextLayout();
                layout.Text = calEvent.Description;
                layout.Font = Font;
                layout.Width = available - 20;

                if (context != null)
                {
                    context.SetColor(_x_x_____x____xx___xx_.____x____x___xx__xxxx_x);
                    context.DrawTextLayout(layout, left + 10 + 10, top + height);
                }

                height += layout.GetSize().Height;
                layout.Dispose();
            }

            return height;
        }
    }
}
