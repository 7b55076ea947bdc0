/*
 * Renders a vertical list of dated events on an Xwt canvas, each row showing a colored thumb, a
 * time range, a summary, optional action buttons and an optional description beneath. Assigning
 * Events sorts the list newest-first, rebuilds the per-event button widgets and triggers layout.
 * One LayoutEvents routine serves two passes: with a null context it only measures and returns the
 * total height that UpdateLayout applies as the size request, and from OnDraw with a real context
 * it paints the same geometry. Both passes record each row's rectangle in _eventBounds, which
 * HitTest scans to map pointer presses to events for selection, the context menu and double-click
 * opening.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._x__x_xx_x_xxxx__x_x__x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._xxxxxxxxxx____xx_xxxxxx;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    public class EventListCanvas : Canvas
    {

        /// <summary>
        /// Passed to every button action and used to resolve source names; the constructor assigns
        /// it before Events so it is set when the setter's click handlers are created.
        /// </summary>
        private ___xx___xx_________xxxx _brain;

        /// <summary>
        /// When true, LayoutEvent prefixes each summary with the name of the event's source.
        /// </summary>
        private bool _showSourceName;

        /// <summary>
        /// Widths and gaps used by LayoutEvent; BUTTON_WIDTH is both the width and height of each
        /// action button square, and EVENTDESC_MAX_WIDTH caps the time column.
        /// </summary>
        private const int EVENTDESC_MAX_WIDTH = 180;
        private const int BUTTON_WIDTH = 24;
        private const int THUMBS_SIZE = 10;
        private const int THUMBMARGIN = 10;
        private const int TEXTMARGIN = 10;
        private const int MARGIN = 5;

        /// <summary>
        /// Width used by the most recent layout; UpdateLayout skips work while the bounds width
        /// still equals it, and LayoutEvents uses this value rather than the live bounds, so
        /// drawing matches the last measurement.
        /// </summary>
        private double _lastWidth;
        /// <summary>
        /// Total height from the last measuring pass, applied as both HeightRequest and MinHeight.
        /// </summary>
        private double _contentHeight;

        /// <summary>
        /// These four flags decide which buttons the Events setter creates and which widths
        /// LayoutEvent reserves and looks up, so they must be set before Events is assigned.
        /// </summary>
        public bool ShowOpenButton
        {
            get;
            set;
        }

        public bool ShowEditButton
        {
            get;
            set;
        }

        public bool ShowCompleteButton
        {
            get;
            set;
        }

        public bool ShowDeleteButton
        {
            get;
            set;
        }

        /// <summary>
        /// Held by reference; the setter sorts the caller's list in place.
        /// </summary>
        private List<__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_> _events;
        public List<__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_> Events
        {
            get
            {
                return _events;
            }
            // Old buttons and hit rectangles are dropped first, so assigning null leaves nothing
            // clickable; then one button per enabled flag is created for each event.
            set
            {
                _x__x_x______xx__xxx__x.____xx_xxx__x___xx(this);
                _buttons.Clear();
                _eventBounds.Clear();
                // Captured before replacement so a change in event count forces a relayout even
                // when the width is unchanged.
                int previousCount = _events != null ? _events.Count : 0;
                _events = value;
                if (_events == null)
                {
                    return;
                }
                // Comparing second to first reverses the default order, so the latest start time
                // comes first.
                _events.Sort((first, second) => second.StartDateTime.CompareTo(first.StartDateTime));
                foreach (var calEvent in _events)
                {
                    // Each button's handler captures the calEvent of its own iteration, so a click
                    // acts on the event that button belongs to.
                    if (ShowOpenButton)
                    {
                        var button = new _x_xx______x_x_xxx___x_x(Decode("è«¯\u0093ª¾\u008F\u0083Ú¿fyzlpV\u0003}V#.5$p&\u0003\u001E\u0017àæëÔèÐßÝ×îµ«»½\u008E\u008Fß\u0088n`", "*\u0098Ç2{i]"), Decode("[\u007FpAG[W%i\u000B15\u0017", "\u0014\u0002"));
                        button._x_x___xxxxxxx__________ += (sender, e) =>
                        {
                            _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________.__x_x_x_xxxx_____x_x_xx>().__xx__x_xx_xx_x__x____x_((calEvent as _xx_xx__xxx____xxx__x).Id, _brain,
                                new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
                        };

                        this.AddChild(button);

                        // Keys combine a decoded prefix with the event Id; Dictionary.Add throws
                        // if two events share an Id, and the as cast yields null for events of
                        // another type, which throws on .Id.
                        _buttons.Add(Decode("", "\u0089\u0085çâLO&Þ>") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString(), button);
                    }

                    if (ShowEditButton)
                    {
                        var button = new _x_xx______x_x_xxx___x_x(Decode("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u008E»¶\u008F\u0088\u009E\u0093¼sy`tL\u0007DE_6$}*\u000F\u000F", "Edit"), Decode("\u0014.#00\n\u0004\u0014V;ãáñïÇ", "\u0004gÒ\u0002{£^º"));
                        button._x_x___xxxxxxx__________ += (sender, e) =>
                        {
                            _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________.__x_x__x__x__x___xxx__xx>().__xx__x_xx_xx_x__x____x_((calEvent as _xx_xx__xxx____xxx__x).Id, _brain._xxxx_x__xx__xx__x__xx);
                        };

                        this.AddChild(button);

                        _buttons.Add(Decode("ÕýóÃÙÑ", "¸5\u0002¡ÀýÎ¿dGõÃ") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString(), button);
                    }

                    if (ShowCompleteButton)
                    {
                        var button = new _x_xx______x_x_xxx___x_x(Decode("\u0017\"4\u001A-\u0007\u0004\u001AUÆìãüêÊÜ\u009Dó¬©¨³®Ê¨\u009D\u0094liar_Q_FV.i=;3\u000C\u0010\u0014V\u000Fèê", "I',¦{ÔO®\u0003t"), Decode("æÐ\u00AD¢¢¼²\u0086Ä¢\u0096ohtp", "³ã\t\u0012"));
                        button._x_x___xxxxxxx__________ += (sender, e) =>
                        {
                            _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________.___x__x_x_x_x___xxxxx_xx>().__xx__x_xx_xx_x__x____x_((calEvent as _xx_xx__xxx____xxx__x).Id, _brain);
                        };

                        this.AddChild(button);

                        _buttons.Add(Decode("ΙϋϏφη-", "ήΑ6·ΎɿË") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString(), button);
                    }

                    if (ShowDeleteButton)
                    {
                        var button = new _x_xx______x_x_xxx___x_x(Decode("[~xfYSP.i\n0/\u0008\u001E\u001E\u0008QÏàõüÇÚ\u009EôÑ¨¡²´\u0085ª\u009A\u0082\u0089jb=~H[B_N7e\"7\u0007", "6Øx\u0087Ê"), Decode("úÜÑ¦¦¸¶ºÈ©\u009D\u0088ncbk", "jwuWÚf\u00182E\u0086"));
                        button._x_x___xxxxxxx__________ += (sender, e) =>
                        {
                            _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________.___xx__xx_xx_xx___x_x__>().__xx__x_xx_xx_x__x____x_((calEvent as _xx_xx__xxx____xxx__x).Id, _brain);
                        };

                        this.AddChild(button);

                        _buttons.Add(Decode("ïÛÊ\u00AD®½¦", "þ\u0091§sO\u001F") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString(), button);
                    }
                }
                // A same-count replacement is not forced here, but QueueDraw reruns LayoutEvents
                // in OnDraw, which repositions buttons and rebuilds _eventBounds.
                UpdateLayout(previousCount != _events.Count);
                this.QueueDraw();
            }
        }

        /// <summary>
        /// Button widgets keyed by prefix plus event Id; LayoutEvent looks each one up for every
        /// enabled flag, so a flag turned on after Events is set has no entry and the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private Dictionary<string, _x_xx______x_x_xxx___x_x> _buttons = new Dictionary<string, _x_xx______x_x_xxx___x_x>();

        /// <summary>
        /// Row rectangle of each event from the latest layout pass, read by HitTest.
        /// </summary>
        private Dictionary<__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_, Rectangle> _eventBounds = new Dictionary<__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_, Rectangle>();

        /// <summary>
        /// Events is assigned while every Show flag is still false, so no buttons exist until
        /// Events is assigned again after the flags are set.
        /// </summary>
        public EventListCanvas(List<__x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_> events, ___xx___xx_________xxxx brain, bool showSourceName)
        {
            _brain = brain;
            _showSourceName = showSourceName;
            Events = events;
            this.ButtonPressed += (sender, e) =>
            {
                // Marked handled before the hit test, so presses on empty space are consumed too.
                e.Handled = true;
                var calEvent = HitTest(e.Position);
                if (calEvent == null)
                {
                    return;
                }
                if (e.Button == PointerButton.Right)
                {
                    // The context menu opens only when this static value equals the canvas's
                    // brain; otherwise a message is logged and the press is ignored.
                    if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ != brain)
                    {
                        Log._xx_x___xx__xxx____x(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(Decode("¢\u009C\u008E\"mydnIMJS//o52\n\u001F\u0017\u0001ô§ãðòÖ\u008AÓÝÜ§¸§¾Â\u009D\u0098\u0092Þgn`rTL\u0010C_'l75\u0004\u001BO\u0018\u0012ð«ñöÒÕËÆÌ¬¤µø«\u0089Í\u0080\u0093f*~zuCN@\u001B ,999E\u000F\u001F\u0013âãêò½ËÅ\u009C", "¨K\u001BÝ}\u001B£HMb!ö"), new object[0]), 0x0077);
                        return;
                    }
                    // The clicked event's Id is set on the brain's nested object before the menu
                    // is built and cleared afterwards.
                    brain._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x_x_x_x_x_x______x__x = (calEvent as _xx_xx__xxx____xxx__x).Id;
                    var menu = _x_xxx_xx_xx_x_x___x__x_._xxx_x_xxxx_xx___x____xx(this, e.X, e.Y);
                    // With the feature on, the Id stays set until the menu closes; otherwise it is
                    // cleared as soon as the menu call returns, so it is visible only during that
                    // call.
                    if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                    {
                        menu.Closed += (menuSender, menuArgs) =>
                        {
                            brain._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x_x_x_x_x_x______x__x = default(Guid?);
                        };
                    }
                    else
                    {
                        brain._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x_x_x_x_x_x______x__x = default(Guid?);
                    }
                    return;
                }
                // A double press runs the same action as the open button, with the Id set only
                // around that call.
                if (e.MultiplePress == 2)
                {
                    brain._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x_x_x_x_x_x______x__x = (calEvent as _xx_xx__xxx____xxx__x).Id;
                    _x_xxx_xx_xx_x_x___x__x_._xxx_xxxxx_xxx___xx____<____x_x__x______________.__x_x_x_xxxx_____x_x_xx>().__xx__x_xx_xx_x__x____x_((calEvent as _xx_xx__xxx____xxx__x).Id, brain,
                        new ___xx__x__xxx_xx_xx___xx(_xxx_xx__xx_x__x_xx__x.___x___x_xxxx__x____xx));
                    brain._xxxx_x__xx__xx__x__xx._______x__x_xx_x__x__.__x_x_x_x_x_x______x__x = default(Guid?);
                    return;
                }
                // Any other press that is not a right click and has a MultiplePress other than 2
                // passes the event to the brain.
                brain._xx_xxx_xx__xxx___x__x(calEvent);
            };
        }

        /// <summary>
        /// Linear scan returning the first stored rectangle containing the point, or null when none
        /// does or no layout has run.
        /// </summary>
        private __x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_ HitTest(Point point)
        {
            foreach (var kvp in _eventBounds)
            {
                if (kvp.Value.Contains(point))
                {
                    return kvp.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Only a width change triggers relayout here; row geometry depends on width alone, so a
        /// height change by itself does nothing.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateLayout(false);
        }

        /// <summary>
        /// When force is false and the width is unchanged it returns without measuring; otherwise
        /// it measures, resizes the canvas request and queues a redraw.
        /// </summary>
        private void UpdateLayout(bool force)
        {
            if (_lastWidth == this.Bounds.Width && !force)
            {
                return;
            }
            _lastWidth = this.Bounds.Width;
            // A null context makes this a measuring pass that paints nothing but still refreshes
            // button positions and _eventBounds.
            _contentHeight = LayoutEvents(null);
            this.HeightRequest = _contentHeight;
            this.MinHeight = _contentHeight;
            this.QueueDraw();
        }

        /// <summary>
        /// Repeats the layout with a real context to paint, refreshing button positions and hit
        /// rectangles on every draw; the returned height is ignored.
        /// </summary>
        protected override void OnDraw(Context ctx, Xwt.Rectangle dirtyRect)
        {
            LayoutEvents(ctx);
        }

        /// <summary>
        /// Stacks rows with a 10 gap and 5 margins: rows of height 20 and 30 give tops 5, 35 and
        /// 75, and the result 75 + 5 - 10 = 70; with no events it returns 0.
        /// </summary>
        private double LayoutEvents(Context ctx)
        {
            double left = MARGIN;
            double top = MARGIN;
            double width = _lastWidth - MARGIN - MARGIN;
            if (_events != null)
            {
                foreach (var calEvent in _events)
                {
                    var eventHeight = LayoutEvent(ctx,
                        calEvent, left, top, width);
                    top += eventHeight + THUMBMARGIN;
                }
            }
            return top + MARGIN - THUMBMARGIN;
        }

        /// <summary>
        /// Measures one event row, and paints it when ctx is not null, returning its height: the
        /// taller of the time and summary texts, plus the description's height below.
        /// </summary>
        private double LayoutEvent(Context ctx,
                __x_xxxxxx_xxxx___x___.___xxx___xx_x_x____x_x_ calEvent,
                double left,
                double top,
                double width)
        {
            // Reserves the leading gap, the thumb with its two margins and 24 per enabled button;
            // width 400 with two buttons leaves 400 - 10 - 30 - 48 = 312.
            double availableWidth = width;
            availableWidth -= THUMBMARGIN;
            availableWidth -= THUMBS_SIZE + 2 * THUMBMARGIN;
            if (ShowOpenButton)
            {
                availableWidth -= BUTTON_WIDTH;
            }
            if (ShowEditButton)
            {
                availableWidth -= BUTTON_WIDTH;
            }
            if (ShowCompleteButton)
            {
                availableWidth -= BUTTON_WIDTH;
            }
            if (ShowDeleteButton)
            {
                availableWidth -= BUTTON_WIDTH;
            }

            TextLayout textLayout;
            double height = 0;
            double x = left;
            double y = top;
            if (ctx != null)
            {
                // The thumb sits 3 units below the row top and is always 10 by 10.
                var thumbRect = new Rectangle(x, y + 3, THUMBS_SIZE, THUMBS_SIZE);

                ctx.RoundRectangle(thumbRect, 2);
                var color = _xx_xxxx__x_____xx_x__x._xx______xx__xx_xxx_xx__;
                if (calEvent.Color != null)
                {
                    color = _x__xxx_x_x__xxxx__xxx__.__x__x_xx_x_xx__x_xxxx_(calEvent.Color.Value);
                }
                ctx.SetColor(color);
                ctx.FillPreserve();
                // The outline color is derived from the fill color by a helper.
                ctx.SetColor(_x__xxx_x_x__xxxx__xxx__._x__x_xx___x_xxxxxxx_x__(color));
                ctx.Stroke();

                // Dismissed events get an X drawn across the thumb, inset by one unit, in a color
                // derived from the fill.
                if (calEvent.IsDismissed)
                {
                    color = _x__xxx_x_x__xxxx__xxx__._xxxx______xxx__x___xxxx(color);
                    thumbRect = thumbRect.Inflate(-1, -1);
                    ctx.MoveTo(thumbRect.Left, thumbRect.Top);
                    ctx.LineTo(thumbRect.Right, thumbRect.Bottom);
                    ctx.MoveTo(thumbRect.Right, thumbRect.Top);
                    ctx.LineTo(thumbRect.Left, thumbRect.Bottom);
                    ctx.SetColor(color);
                    ctx.Stroke();
                }
            }
            x += THUMBS_SIZE + THUMBMARGIN;

            textLayout = new TextLayout();
            textLayout.Font = this.Font.WithWeight(FontWeight.Bold);
            // The time column takes half the available width, capped at 180: an availableWidth of
            // 312 gives 156, while any value of 360 or more hits the cap.
            textLayout.Width = Math.Min(availableWidth * 0.5, EVENTDESC_MAX_WIDTH);
            var timeText = WelreLio._x_x___x_xx_xx_xx______x._xxxx_xx_x___xxxx___x.___x_x_x_______xx_xx____._xxx__xxxxxxx_xxx_xx_xxx(calEvent.LocalStartDateTime,
                calEvent.LocalEndDateTime, calEvent.IsAllDay, false, true, true);
            // Math.Min returns the constant itself when capped, so this exact comparison is true
            // only in that case, and the text gets a substitution.
            if (textLayout.Width == EVENTDESC_MAX_WIDTH)
            {
                timeText = timeText.Replace(Decode("é\u20C3÷", "\ní\u001A·\u0086À;ö"), Decode("z\u2072b", "qÆä=@Ön\u0006Ô"));
            }
            textLayout.Text = timeText;
            // height starts at 0, so this is simply the time text's height.
            height = Math.Max(textLayout.GetSize().Height, height);
            if (ctx != null)
            {
                ctx.SetColor(_xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__);
                ctx.DrawTextLayout(textLayout, x, y);
            }
            // Advances by the assigned layout width rather than the measured text width, so
            // columns line up across rows.
            x += textLayout.Width + THUMBMARGIN;
            // The summary gets what remains after the time column and its gap, e.g. 312 - (156 +
            // 10) = 146.
            var summaryWidth = availableWidth - (textLayout.Width + THUMBMARGIN);
            textLayout.Dispose();
            textLayout = new TextLayout();
            string summary = calEvent.Summary;
            if (_showSourceName)
            {
                if (calEvent.SourceId != null)
                {
                    // Looks up the source's name through the brain; it is prepended only when it
                    // differs from the summary, with a separator only if the summary is non-empty.
                    var sourceName = ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_brain.______x_x__xx__xxx_xxxx_)._x_xxx_xx_xx__x_xx_x_x_x(new __xx__x___xxxx__xx__x_._xx__x___x___x__x__xx
                        (calEvent.SourceId.Value, calEvent.SourceType)).Item;
                    if (sourceName != summary)
                    {
                        summary = sourceName + (summary.Length > 0 ? Decode("\u009Bïé", "\u009F4øîÍÇT\u0085¹$[") + summary : "");
                    }
                }
            }
            textLayout.Text = summary;
            textLayout.Font = this.Font;
            textLayout.Width = summaryWidth;
            height = Math.Max(textLayout.GetSize().Height, height);
            if (ctx != null)
            {
                ctx.SetColor(_xx_xxxx__x_____xx_x__x.__x____xx_x__xxx_xx_x__);
                ctx.DrawTextLayout(textLayout, x, y);
            }
            x += textLayout.Width + THUMBMARGIN;
            textLayout.Dispose();

            // Covers the thumb, time and summary only; buttons and the description lie outside it,
            // so HitTest ignores presses there.
            var eventRect = new Rectangle(
                left,
                top,
                x - left,
                height);

            // Indexer assignment overwrites the entry from the previous pass instead of throwing.
            _eventBounds[calEvent] = eventRect;

            // Buttons follow the summary from left to right in the same order their widths were
            // reserved, each a square placed at the row top.
            if (ShowOpenButton)
            {
                var button = _buttons[Decode("ëÑÕ·", "Add") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString()];
                _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, button, new Rectangle(x, y, BUTTON_WIDTH, BUTTON_WIDTH));
                x += BUTTON_WIDTH;
            }

            if (ShowEditButton)
            {
                var button = _buttons[Decode("\u0084¢¢°¨\u0086", "Edit") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString()];
                _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, button, new Rectangle(x, y, BUTTON_WIDTH, BUTTON_WIDTH));
                x += BUTTON_WIDTH;
            }

            if (ShowCompleteButton)
            {
                var button = _buttons[Decode("Complete", "ÎÖ\u0083¯¬\u0016prLx¥Q1|") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString()];
                _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, button, new Rectangle(x, y, BUTTON_WIDTH, BUTTON_WIDTH));
                x += BUTTON_WIDTH;
            }

            if (ShowDeleteButton)
            {
                var button = _buttons[Decode("¶\u0090refen", "\u00AD¶\u008C\u0002ù\rBýâ") + (calEvent as _xx_xx__xxx____xxx__x).Id.ToString()];
                _x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, button, new Rectangle(x, y, BUTTON_WIDTH, BUTTON_WIDTH));
                x += BUTTON_WIDTH;
            }

            // The description goes below the row, indented 20 from the left and narrowed by the
            // same 20; its height is added after drawing, so it starts at top plus the row height.
            if (!String.IsNullOrEmpty(calEvent.Description))
            {
                textLayout = new TextLayout();
                textLayout.Text = calEvent.Description;
                textLayout.Font = this.Font;
                textLayout.Width = availableWidth - THUMBMARGIN * 2;
                if (ctx != null)
                {
                    ctx.SetColor(_xx_xxxx__x_____xx_x__x.__x_x______xx_x_x_xxxx_);
                    ctx.DrawTextLayout(textLayout, left + THUMBMARGIN + TEXTMARGIN, top + height);
                }
                height += textLayout.GetSize().Height;
                textLayout.Dispose();
            }

            return height;

        }

        /// <summary>
        /// Applies a character-wise XOR: the seed is the sum of the key's first four characters
        /// truncated to a char, and character i is XORed with (seed + 7i) % 255, since % binds
        /// tighter than ^. For seed 300, i = 0 uses 45 and i = 1 uses 52. Only four key characters
        /// are read, so the key needs at least four.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Shared static logger used when a right-click is rejected; its name is produced by Decode
        /// during type initialization.
        /// </summary>
        private static readonly _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x.ILogger Log = _xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(Decode("Y|~`[Q^Pk\u00086)\n\u001C\0\u0006SÇêþüÎÃÏÇùµ¯¿¬\u0093\u008F\u009E\u0080¬jnv}k", "c-`\u001C[h\u009C(a"));
    }
}
