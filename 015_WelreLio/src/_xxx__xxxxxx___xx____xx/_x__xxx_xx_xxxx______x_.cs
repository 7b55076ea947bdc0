/*
 * Lays out a vertical list of calendar events on a canvas, where each row has a color swatch, a
 * date range, a summary, optional action buttons and an optional description, and routes mouse
 * presses to the event under the pointer. Assigning the event list sorts it, rebuilds the
 * per-event buttons and recomputes the height. DrawEvents runs once with a null context to measure
 * and again with a real context to paint, and both passes go through DrawEvent. DrawEvent places
 * the buttons and records each event's hit rectangle in eventRects, which GetEventAt reads when
 * the pointer is pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxx__xxxxxx___xx____xx;
using Xwt;
using Xwt.Drawing;
using CalendarEvent = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x;
using IdentifiedItem = WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase;

namespace WelreLio._xxx__xxxxxx___xx____xx
{
    public class _x__xxx_xx_xxxx______x_ : Canvas
    {
        /// <summary>
        /// Static logger for the class; only the right-press handler writes to it.
        /// </summary>
        readonly static _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger log = _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_._x___x_xx___x____x_xxx__.GetLogger(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç³\u0096\u0092ccpzPlFRP1\0:)\u0015?\u0006\u0012\u001Aáÿ", ""));

        /// <summary>
        /// Passed to every action handler, read by the press handler and used in DrawEvent to look
        /// up source text, so it must be set before the event list is assigned.
        /// </summary>
        private __x_xxxx_x__xxx_xx_ mainPanel;

        /// <summary>
        /// The caller's list itself, sorted in place by the setter, so the caller sees the new
        /// order.
        /// </summary>
        private List<CalendarEvent> events;
        private bool showSourceIcon; // Show Source Icon
        /// <summary>
        /// Upper bound on the dates column; DrawEvent also compares the actual width against it to
        /// decide whether to rewrite the dates text.
        /// </summary>
        private const int DatesWidth = 180; // DatesWidth
        /// <summary>
        /// Side of each square action button and the width reserved per enabled action.
        /// </summary>
        private const int ActionItemSize = 24; // ActionItemSize
        /// <summary>
        /// Three paddings are reserved per row, around the dates, the summary and the actions.
        /// </summary>
        private const int Padding = 10; // Padding
        private const int ColorWidth = 10; // ColorWidth
        private const int EventSpacing = 10;
        private const int Margin = 5;
        /// <summary>
        /// Width used for all layout; only UpdateHeight changes it, so painting uses the width from
        /// the last height update rather than the current Bounds.
        /// </summary>
        private double lastWidth;
        private double height; // Height

        /// <summary>
        /// Each of the four flags enables one action button per event, read both by the list setter
        /// and by DrawEvent. Set flags before assigning the list: a flag turned on afterwards makes
        /// DrawEvent look up a button key that was never added and throw KeyNotFoundException.
        /// </summary>
        public bool _xx___x__x__x_x_xx____xx
        {
            get;
            set;
        }

        public bool _xxxxxx_xxx__x_xx_x__xxx
        {
            get;
            set;
        }

        /// <summary>
        /// XORs each character with (hash + i*7) % 255, where hash is the sum of the key's first
        /// four characters cast to char. The mask depends only on the key and position, so running
        /// the result through again with the same key gives back the input. For example, position 0
        /// uses hash % 255 and position 1 uses (hash + 7) % 255.
        /// </summary>
        static string Decode(string encoded, string key)
        {
            var hash = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();

            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ ((hash + i*7)%255));
            }
            return new string(chars);
        }

        public bool ___xxxx___xx_x_x_x___x__
        {
            get;
            set;
        }

        public bool _________x_x_xx_x_xxxx
        {
            get;
            set;
        }

        
        /// <summary>
        /// Setting this replaces the list and rebuilds the buttons; a null value ends with no
        /// buttons, no hit rectangles and no height update.
        /// </summary>
        public List<CalendarEvent> __xxx______x__xx__xxx_x_
        {
            get
            {
                return events;
            }
            set
            {
                __x__x___x_xx_x__xxx__x_.__xxx_x_x_xxxx_x_x__(this);

                // Both caches are emptied so no button or hit rectangle from the old list remains;
                // eventRects is filled again on the next DrawEvents pass.
                buttons.Clear();
                eventRects.Clear();
                // Captured before the swap so UpdateHeight can be forced when the number of events
                // changes.
                var oldCount = events != null ? events.Count : 0;
                events = value;
                if (events == null)
                {
                    return;
                }
                // Descending by StartDateTime, so the latest start is drawn first.
                events.Sort((first, second) => second.StartDateTime.CompareTo(first.StartDateTime));

                // One button per enabled flag per event, keyed by a prefix plus the event Id. Two
                // events with the same Id make Dictionary.Add throw ArgumentException.
                foreach (var calEvent in events)
                {
                    if (_xx___x__x__x_x_xx____xx)
                    {
                        var applyButton = new _x__x_x__xxxxxxx_xx___x(Decode("\u0010#7\u001B\u0012\u0006\u0007\u001BRÇïâóëÉÝ\u009Aò¯¨·²\u00ADË¯\u009C\u0097oh~s\\PXGU/f=33\u0005\u0006\u0017Wðéé", "<©cúá\u0019¹\u009F"), Decode("&\u0010íââüòÆ\u0084ôÜÖ²", "xÄMçðF[Ê#A¿»"));
                        // The lambda captures this iteration's calEvent, so each button acts on
                        // its own event's Id.
                        applyButton._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
                                                   _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._x__xxx___x__x__xxx_x___>()._x____x____xxx__xx_xxx(((IdentifiedItem) calEvent).Id, mainPanel, new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));
                        AddChild(applyButton);
                        buttons.Add(Decode("", "") + ((IdentifiedItem) calEvent).Id, applyButton);
                    }
                    if (_xxxxxx_xxx__x_xx_x__xxx)
                    {
                        var reduceButton = new _x__x_x__xxxxxxx_xx___x(Decode("", "´üªjzsç"), Decode("üÆÛØ¨¢¼¼Î£\u008B\u0099\u0099pn", ""));
                        reduceButton._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
                                                  _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_.____x_____xxxx____xxx>()._x____x____xxx__xx_xxx(((IdentifiedItem) calEvent).Id, mainPanel.__xx_____x_xxx__xx_x_x_);
                        AddChild(reduceButton);
                        buttons.Add(Decode("CkyyWO", "\u0099Y_´bó±I8") + ((IdentifiedItem) calEvent).Id, reduceButton);
                    }
                    if (___xxxx___xx_x_x_x___x__)
                    {
                        var removeButton = new _x__x_x__xxxxxxx_xx___x(Decode("", "/kÞO$\u00ADC²"), Decode("¿\u009B\u0094ddfxx\nx\\V/=+", "^±-®\u0011\u0094"));
                        removeButton._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
                                                 _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._xx______x___xxxx___x_>()._x____x____xxx__xx_xxx(((IdentifiedItem) calEvent).Id, mainPanel);
                        AddChild(removeButton);
                        buttons.Add(Decode("¼\u0098\u0092jvv", "") + ((IdentifiedItem) calEvent).Id, removeButton);
                    }
                    if (_________x_x_xx_x_xxxx)
                    {
                        var reuseButton = new _x__x_x__xxxxxxx_xx___x(Decode("\u0011$6\u0018\u0013\t\u0006\u0018SÀîáòÔÈÞ\u009Bõ®«¶½¬È®\u009B\u0096nk\u007F|]SY@T,g4>-\u0008\u0005\0\t¯øáñ", "\u008FV!>Å"), Decode("", "ÐËEî/¦"));
                        reuseButton._xx_x_xxx_xxxxxxxx_x__ += (sender, e) =>
                                                  _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._x____xx__x_x___xx_x_xx>()._x____x____xxx__xx_xxx(((IdentifiedItem) calEvent).Id, mainPanel);
                        AddChild(reuseButton);
                        buttons.Add(Decode("Ae`wH[\\", "õÏ!\u001Eý\u0007¢å`h") + ((IdentifiedItem) calEvent).Id, reuseButton);
                    }
                }
                // Forced only when the count differs; swapping three events for three others with
                // longer text keeps the old height until the width changes.
                UpdateHeight(oldCount != events.Count);
                QueueDraw();
            }
        }

        /// <summary>
        /// Looked up in DrawEvent by the same prefix and Id used when adding.
        /// </summary>
        Dictionary<string, _x__x_x__xxxxxxx_xx___x> buttons =  new Dictionary<string, _x__x_x__xxxxxxx_xx___x>();
        /// <summary>
        /// Keyed by event object, refilled on every DrawEvents pass, including the measuring one.
        /// </summary>
        Dictionary<CalendarEvent, Rectangle> eventRects = new Dictionary<CalendarEvent, Rectangle>();

        /// <summary>
        /// Assignment order matters: mainPanel and showSourceIcon feed the measuring pass that the
        /// list setter triggers. The four flags are still false here, so no buttons exist until the
        /// list is assigned again after setting them.
        /// </summary>
        public _x__xxx_xx_xxxx______x_(List<CalendarEvent> eventList, __x_xxxx_x__xxx_xx_ panel, bool showSource)
        {
            mainPanel = panel;
            showSourceIcon = showSource;
            __xxx______x__xx__xxx_x_ = eventList;
            // Marks every press handled. A right press opens the context menu, a double press runs
            // the same action as the first button, and any other press on an event is passed to
            // the panel.
            ButtonPressed += (sender, e) =>
                             {
                                 e.Handled = true;
                                 var calEvent = GetEventAt(e.Position);
                                 if (calEvent == null)
                                 {
                                     return;
                                 }
                                 if (e.Button == PointerButton.Right)
                                 {
                                     // Right presses are logged and ignored unless this static
                                     // value refers to this control's panel.
                                     if (______x_xxx____xx__xx_xx._x_xx_x_xx_x_xxxx_x___x_ != panel)
                                     {
                                         log.__xxx__xxxxxxx_x___x____(_x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(Decode("xR0k60\u0013\u0017\u0002\u0014\u0005êäö¸üÉÃÀÞº½ðº»\u008B\u0099Ó\u0098gjqbm@\u000CGR$h.5)\r\u001D\u0017YôæìµøÌÏÂ\u0098Ñ©¹ô¸\u008D\u009B\u0082\u0092\u008Dvbz\u007F\u0002]_\u0017J-)s5\u0003\u0002\n\u0015\t¤é÷ðÎÀ\u008EÖÐª©º½»Æ\u0082\u009AÕ", ""), Array.Empty<object>()), 120);
                                         return;
                                     }
                                     // The event Id is stored on the panel before the menu is
                                     // built and cleared again afterwards.
                                     panel.__xx_____x_xxx__xx_x_x_._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = ((IdentifiedItem) calEvent).Id;
                                     var menu = _x_xxxxxxxxx_xxx_x_xx_x.__xx_x__x_x_x__x__xx_x_((Widget) sender, e.X, e.Y);
                                     if (global::WelreLio.Common.RuntimeOptions.UiTestingEnabled)
                                     {
                                         // clear ContextElement from the mainPanel AFTER clicking on an item, otherwise ContextElement will be null when processing the menu click
                                         menu.Closed += (menuSender, menuArgs) => panel.__xx_____x_xxx__xx_x_x_._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = null;
                                     }
                                     else
                                     {
                                         // Cleared as soon as the menu call returns.
                                         panel.__xx_____x_xxx__xx_x_x_._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = null;
                                     }
                                     return;
                                 }
                                 // Presses whose MultiplePress is not 2 fall through to the panel
                                 // call at the end.
                                 if (e.MultiplePress == 2)
                                 {
                                     // Same Id set-call-clear sequence as the right-press path.
                                     panel.__xx_____x_xxx__xx_x_x_._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = ((IdentifiedItem) calEvent).Id;
                                     _x_xxxxxxxxx_xxx_x_xx_x.___x__x___x_x___xx_xx__x<_x____x__xx_xx__xxxxxx_._x__xxx___x__x__xxx_x___>()._x____x____xxx__xx_xxx(((IdentifiedItem) calEvent).Id, panel, new _x_xxxx_xxxx_xx_xxxx__xx(_x___xx__x_x__x_x__x_x_x._x__xx___x____xxx___xx_));

                                     panel.__xx_____x_xxx__xx_x_x_._xx_xxxxx_x_xx_____xx__x._x_xx_x_x______xx_x__xxx = null;
                                     return;
                                 }
                                 panel._x____xxx_x___x_xxx___xx(calEvent);
                             };
        }

        /// <summary>
        /// Linear scan in dictionary order that returns the first rectangle containing the point.
        /// Points in the gaps between rows, over the buttons or over the description return null,
        /// and nothing is found before the first DrawEvents pass.
        /// </summary>
        CalendarEvent GetEventAt(Point position)
        {
            foreach (var keyValuePair in eventRects)
            {
                if (keyValuePair.Value.Contains(position))
                {
                    return keyValuePair.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Bounds changes recompute the height only when the width changed.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            UpdateHeight(false);
        }

        /// <summary>
        /// Skips work when the width is unchanged unless forced; otherwise re-measures, requests
        /// that height and redraws.
        /// </summary>
        private void UpdateHeight(bool force)
        {
            if (lastWidth == Bounds.Width && !force)
            {
                return;
            }
            lastWidth = Bounds.Width;
            // The null context measures without painting, but still refills eventRects and
            // repositions the buttons.
            height = DrawEvents(null);
            HeightRequest = height;
            MinHeight = height;
            QueueDraw();
        }

        /// <summary>
        /// The whole list is drawn on each call; dirtyRect is not used.
        /// </summary>
        protected override void OnDraw(Context context, Rectangle dirtyRect)
        {
            DrawEvents(context);
        }


        /// <summary>
        /// Stacks rows from top to bottom and returns the total height. With rows of 20 and 30: top
        /// goes 5, then 35, then 75, and the result is 75 + 5 - 10 = 70 (margin, 20, spacing, 30,
        /// margin). A null or empty list gives 5 + 5 - 10 = 0.
        /// </summary>
        double DrawEvents(Context context)
        {
            double leftStart = Margin;
            double topStart = Margin;
            var availableWidth = lastWidth - Margin - Margin;
            if (events != null)
            {
                foreach (var calEvent in events)
                {
                    var eventHeight = DrawEvent(context, calEvent, leftStart, topStart, availableWidth);
                    topStart += eventHeight + EventSpacing;
                }
            }

            return topStart + Margin - EventSpacing;
        }

        /// <summary>
        /// Returns the row height: the taller of the dates and summary, plus the description height
        /// if present.
        /// </summary>
        double DrawEvent(Context context, CalendarEvent calEvent, double left, double top, double availableWidth)
        {
            // Width budget for text. With availableWidth 500 and two actions: 500 - 10 - 30 - 48 =
            // 412, giving dates min(206, 180) = 180 and summary 412 - 190 = 222.
            var textAndActionWidth = availableWidth;

            {
                // Color...
                textAndActionWidth -= ColorWidth;

                // Padding between color, dates, summary and actions...
                textAndActionWidth -= Padding + Padding + Padding;

                if (_xx___x__x__x_x_xx____xx)
                {
                    textAndActionWidth -= ActionItemSize;
                }
                if (_xxxxxx_xxx__x_xx_x__xxx)
                {
                    textAndActionWidth -= ActionItemSize;
                }
                if (___xxxx___xx_x_x_x___x__)
                {
                    textAndActionWidth -= ActionItemSize;
                }
                if (_________x_x_xx_x_xxxx)
                {
                    textAndActionWidth -= ActionItemSize;
                }
            }

            var leftOffset = 0.0;
            TextLayout layout;
            var x = left;
            var y = top;
            var maxLayoutHeight = 0.0;

            // Color
            if (context != null)
            {
                // Swatch is shifted 3 units down to sit beside the first line of text.
                var colorRect = new Rectangle(x, y + 3, ColorWidth, ColorWidth);
                context.RoundRectangle(colorRect, 2);
                // Default color unless the event carries its own.
                var col = _x_xxx_x_xxx_xx_xx__x_x_.__x_xx__x__xx_x_____x_;
                if (calEvent.Color.HasValue)
                {
                    col = _x____xxx_x_x_xxxxxx__._xxxx___xxx___x_x_xxx_(calEvent.Color.Value);
                }
                context.SetColor(col);
                // FillPreserve keeps the path so the outline can be stroked in a derived color.
                context.FillPreserve();
                context.SetColor(_x____xxx_x_x_xxxxxx__.__xxx_xxxxx_xxxxx____(col));
                context.Stroke();
                // Dismissed events get an X drawn across the swatch, inset by 1.
                if (calEvent.IsDismissed)
                {
                    col = _x____xxx_x_x_xxxxxx__._xx_xxxx_x_xxxxxxxxxx___(col);
                    colorRect = colorRect.Inflate(-1, -1);
                    context.MoveTo(colorRect.Left, colorRect.Top);
                    context.LineTo(colorRect.Right, colorRect.Bottom);
                    context.MoveTo(colorRect.Right, colorRect.Top);
                    context.LineTo(colorRect.Left, colorRect.Bottom);
                    context.SetColor(col);
                    context.Stroke();
                }
            }
            // x advances in both passes so measuring and painting use the same positions.
            x += ColorWidth + Padding;

            // Dates
            {
                layout = new TextLayout();
                layout.Font = Font.WithWeight(FontWeight.Bold);
                // Half the text budget, capped at DatesWidth.
                layout.Width = Math.Min(textAndActionWidth * 0.5, DatesWidth);
                var text = _xxxx__xxx_x___x__xx_xx._xxx_x_x___xxx_x___xxx.__x_x_______xxx__x____._xxxxx_____xx__x__xxx_x(calEvent.LocalStartDateTime, calEvent.LocalEndDateTime,
                                                              calEvent.IsAllDay, false, true, true);
                // The Replace below runs only when the cap applied, that is when the width is
                // exactly DatesWidth.
                if (layout.Width == DatesWidth)
                {
                    text = text.Replace(Decode("X\u206C¦", "\n\u000FQ\u000EÄq¦\u00AD^Å÷/6"), Decode("=‷!", ""));
                }
                layout.Text = text;
                maxLayoutHeight = Math.Max(layout.GetSize().Height, maxLayoutHeight);
                if (context != null)
                {
                    context.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_);
                    context.DrawTextLayout(layout, x, y);
                }
                x += layout.Width + Padding;
                // What remains of the budget after the dates column becomes the summary width.
                leftOffset = textAndActionWidth - (layout.Width + Padding);
                layout.Dispose();
            }

            // Summary
            {
                layout = new TextLayout();
                string summary = calEvent.Summary;
                // Source text is appended only when sources are shown, the event has a SourceId
                // and the text differs from the summary; the separator is added only when the
                // summary is not empty.
                if (showSourceIcon)
                {
                    if (calEvent.SourceId.HasValue)
                    {
                        var sourceText = ((_xxxx__xxx_x___x__xx_xx._x_x___xxxxx_x_x___x_xxx) mainPanel._xxx_xxxx_x_x_x_x_xxx___)._x____xxxx_x___x________(new _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__x__x_xxx_x_x_xx__x___x(calEvent.SourceId.Value, calEvent.SourceType, _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.Unknown)).Item;
                        if (sourceText != summary)
                        {
                            summary += (summary.Length > 0 ? Decode("¾\u0088\u008C", "Ç°Âc\u0019+¾\u0094þ<:E]") : "") + sourceText;
                        }
                    }
                }
                layout.Text = summary;
                layout.Font = Font;
                layout.Width = leftOffset;
                maxLayoutHeight = Math.Max(layout.GetSize().Height, maxLayoutHeight);
                if (context != null)
                {
                    context.SetColor(_x_xxx_x_xxx_xx_xx__x_x_.__xx_x__x_xx__xx_x_x__x_);
                    context.DrawTextLayout(layout, x, y);
                }
                x += layout.Width + Padding;
                layout.Dispose();
            }

            // Update rectangle
            {
                // The hit rectangle runs from the row's left edge to just past the summary, with
                // the taller text height. It is built before the buttons and the description, so
                // neither is clickable.
                var summaryRect = new Rectangle(left, top, x - left, maxLayoutHeight);
                // The indexer overwrites, so repeated passes do not throw on existing keys.
                eventRects[calEvent] = summaryRect;
            }

            // Actions
			{
				// Buttons follow the summary left to right, in the same order as the width
				// reservation, each in an ActionItemSize square.
				if (_xx___x__x__x_x_xx____xx)
				{
					var button = buttons[Decode("W}IS",
						                                   "Q!q.é¼\u0011È\u001A\u00ADÒ/4Oh") +
					                                   ((IdentifiedItem) calEvent).Id];
					// Passes this canvas, the button and its square at the current x and y to the
					// helper.
					__x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, button, new Rectangle(x, y, ActionItemSize, ActionItemSize));
					x += ActionItemSize;
				}
			}
            {
                if (_xxxxxx_xxx__x_xx_x__xxx)
                {
                    var button = buttons[Decode("èÖÖ¤¼ª", "") +
                                                        ((IdentifiedItem) calEvent).Id];
                    __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, button, new Rectangle(x, y, ActionItemSize, ActionItemSize));
                    x += ActionItemSize;
                }
            }
            {
                if (___xxxx___xx_x_x_x___x__)
                {
                    var button = buttons[Decode("?\u001D\u0015îòê", "z*vQ/7ÝÍ\u00876") +
                                                        ((IdentifiedItem) calEvent).Id];
                    __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, button, new Rectangle(x, y, ActionItemSize, ActionItemSize));
                    x += ActionItemSize;
                }
            }
            {
                if (_________x_x_xx_x_xxxx)
                {
                    var button = buttons[Decode("", "7\u001Ca\u009BõÐóöÍ") +
                                                        ((IdentifiedItem) calEvent).Id];
                    __x__x___x_xx_x__xxx__x_.__xx__x_x_xxx_xxxx_x(this, button, new Rectangle(x, y, ActionItemSize, ActionItemSize));
                    x += ActionItemSize;
                }
            }

            // The description is drawn below the row, indented by two paddings and 20 units
            // narrower than the budget; its height is added to the row but not to the hit
            // rectangle.
            if (!String.IsNullOrEmpty(calEvent.Description))
            {
                layout = new TextLayout();
                layout.Text = calEvent.Description;
                layout.Font = Font;
                layout.Width = textAndActionWidth - 20;
                if (context != null)
                {
                    context.SetColor(_x_xxx_x_xxx_xx_xx__x_x_._____xx____xx__xx_x_xxxx);
                    context.DrawTextLayout(layout, left + Padding + Padding, top + maxLayoutHeight);
                }
                maxLayoutHeight += layout.GetSize().Height;
                layout.Dispose();
            }

            return maxLayoutHeight;
        }
    }
}
