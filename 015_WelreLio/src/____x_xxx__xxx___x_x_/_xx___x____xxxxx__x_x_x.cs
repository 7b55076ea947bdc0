/*
 * Shows a list of events on an Xwt canvas, one row each, newest start first. A row has a colour
 * box, a date column, a summary and up to four optional action buttons, with the description
 * wrapped below it. Assigning the event list sorts it, rebuilds the child buttons and measures the
 * content height. LayoutEvents does both measuring (null context) and drawing, and each pass
 * records each row's rectangle in eventBounds. The press handler uses those rectangles to find the
 * event under the pointer and route right-click, double-click or single-click to the owner. The
 * four button flags must already be true when the list is assigned, because buttons are only
 * created in the list setter.
 */
namespace WelreLio.____x_xxx__xxx___x_x_ {
    using WelreLio._____x__xxxx__x___x_xx___;
    using WelreLio._xxxxx_x_xx_x_xx_x____.___x_xxx__xx_x_x_xx__x_;
    using WelreLio._xxxxx_x_xx_x_xx_x____.___xxxxx__x_x_x_x__xxx_;
    using WelreLio._x_xx__x___x__x_x_x_x___xx__._x___xxx____xx__xxx_x__x;
    using WelreLio._x_xx__x___x__x_x_x_x___xx__._xxx_x_x__xx___xx_x__xx_._x_x_x_xxxx___x__x_xx_;
    using _xxxx_x_x_x__x____x_x__;
    public class _xx___x____xxxxx__x_x_x : Xwt.Canvas {
        /// <summary>
        /// The owner from the constructor. Button handlers, the press handler and source-name
        /// lookup all go through it.
        /// </summary>
        private __xxx_xxxx_x_x__x__x_x_x host;
        /// <summary>
        /// Null means nothing is shown. A non-null list is sorted in place by the setter, so the
        /// caller's own list is reordered.
        /// </summary>
        private System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__> events;
        /// <summary>
        /// When true, LayoutEvent puts the source's name in front of the summary for events that
        /// have a SourceId.
        /// </summary>
        private bool showSourceName;
        /// <summary>
        /// The layout code uses matching literal numbers rather than these constants, so changing a
        /// constant here alone does not move anything on screen.
        /// </summary>
        private const int MaxDateWidth = 180;
        private const int ButtonSize = 24;
        private const int ColorBoxSize = 10;
        private const int HorizontalSpacing = 10;
        private const int VerticalSpacing = 10;
        private const int Margin = 5;
        /// <summary>
        /// Width used by the last measuring pass. UpdateHeight compares against it to skip relayout
        /// when only the height of the bounds changed.
        /// </summary>
        private double lastWidth;
        /// <summary>
        /// Height returned by the last measuring pass, also applied as HeightRequest and MinHeight.
        /// </summary>
        private double contentHeight;
        /// <summary>
        /// First of four button flags. Each true flag adds one 24-pixel button per event, created
        /// in the list setter and placed by LayoutEvent, and takes 24 pixels from the text width.
        /// </summary>
        public bool __x_____x__xxxxxx_xxx_x_ {
            get;
            set;
        }
        public bool _xxx_x_x_x_xx_x_xx___x_x {
            get;
            set;
        }
        public bool __x_xx__x_xx___x_x_xxx_ {
            get;
            set;
        }
        public bool _x___xx_x_xxxx________ {
            get;
            set;
        }
        /// <summary>
        /// Takes the sum of the first four key characters, truncated to a char, as a seed. It then
        /// XORs each character with (seed + index * 7) % 255, where index is the character's
        /// position. Because XOR undoes itself, running the result through again with the same key
        /// gives back the input. The key needs at least four characters.
        /// </summary>
        private static string DecodeString(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++) {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
        /// <summary>
        /// The getter returns the stored list itself. The setter tears down the old rows and builds
        /// buttons for the new ones.
        /// </summary>
        public System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__> _x____xxxxxx_x_x_x_x_x {
            get {
                return events;
            }
            set {
                __x_x_x_xx__xxx___xx_x.__x____xxxxxxx__xxx__x_x(this);
                // Both maps are emptied before the new list is stored, so no button or hit
                // rectangle from the old events is left behind.
                buttons.Clear();
                eventBounds.Clear();
                // The old count is kept so that a list of a different length forces a relayout
                // even when the width has not changed. For example, three events replaced by three
                // events gives no forced relayout, while three replaced by four does.
                int previousCount = events != null ? events.Count : 0;
                events = value;
                // A null list returns here with the maps empty, without a height update or redraw.
                if (events == null) {
                    return;
                }
                // Sorts by StartDateTime in descending order. An event starting at 10:00 is placed
                // before one starting at 9:00.
                events.Sort(new System.Comparison<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ first, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ second) => {
                    return second.StartDateTime.CompareTo(first.StartDateTime);
                } ));
                using (System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>.Enumerator enumerator = events.GetEnumerator()) {
                    while (enumerator.MoveNext()) {
                        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calEvent = enumerator.Current;
                        // For each event, every enabled flag creates a button whose click passes
                        // the event's Id to a separate action. The button is added as a child and
                        // stored under a prefix plus the Id. Dictionary.Add throws on a repeated
                        // key, so Ids must be unique within the list.
                        if (__x_____x__xxxxxx_xxx_x_) {
                            _xxxxxx_x___xx_x___x_xx_ firstButton = new _xxxxxx_x___xx_x___x_xx_(DecodeString("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002pU,%.89&\u001E\u0006\rïé\u00A0çùÍËÜÝ\u0091¶£³", "Âg¨·Æ"), DecodeString("", ""));
                            firstButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>((object sender, System.EventArgs e) => {
                                // The cast to the type carrying Id runs when the button is
                                // clicked. Every event in the list must be of that type.
                                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__x___x__x____x_xx__xxx>()._xxx___xxx_xx____x______(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id, host, new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                                return;
                            } );
                            base.AddChild(firstButton);
                            buttons.Add(DecodeString("", "ç£Õ|\u001E-wcåÅð¨\u0098l\u00AD#") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString(), firstButton);
                        }
                        if (_xxx_x_x_x_xx_x_xx___x_x) {
                            _xxxxxx_x___xx_x___x_xx_ secondButton = new _xxxxxx_x___xx_x___x_xx_(DecodeString("", "¶\u0008\rk¿"), DecodeString("<\u0006\u001B\u0018èâüü\u008EãËÙÙ·¯", ""));
                            secondButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>((object sender, System.EventArgs e) => {
                                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__x_xx__x_xxxx_xx__xx>()._xxx___xxx_xx____x______(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id, host.__xx_____xx____x_x__xx__);
                                return;
                            } );
                            base.AddChild(secondButton);
                            buttons.Add(DecodeString("Ãëùù×Ï", "") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString(), secondButton);
                        }
                        if (__x_xx__x_xx___x_x_xxx_) {
                            _xxxxxx_x___xx_x___x_xx_ thirdButton = new _xxxxxx_x___xx_x___x_xx_(DecodeString("", ""), DecodeString("", ""));
                            thirdButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>((object sender, System.EventArgs e) => {
                                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xxxxx_x___xxxx_xxx___>()._xxx___xxx_xx____x______(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id, host);
                                return;
                            } );
                            base.AddChild(thirdButton);
                            buttons.Add(DecodeString("®kc|`D", "") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString(), thirdButton);
                        }
                        if (_x___xx_x_xxxx________) {
                            _xxxxxx_x___xx_x___x_xx_ fourthButton = new _xxxxxx_x___xx_x___x_xx_(DecodeString("\u0018;?#\u001A\u000E\u001F\u0013ªÏ÷êËÓÁÅ\u0092\u008A§°¿º\u0095Ã·\u0094ngpv{dX@O-'~37\u0016\u0001\u001A\tò¦ÿøú", "iw?,¦'$1\u001BkK"), DecodeString("óÇØÙ¯£¿½ñ¢\u0084\u0087\u0096jyb", "2\u009F°%·Æ5\u0081æç"));
                            fourthButton._xx__x_xx__xx___xx_x___x += new System.EventHandler<System.EventArgs>((object sender, System.EventArgs e) => {
                                ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__xx___xx___x_xxx____x__>()._xxx___xxx_xx____x______(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id, host);
                                return;
                            } );
                            base.AddChild(fourthButton);
                            buttons.Add(DecodeString("LfepMXA", "") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString(), fourthButton);
                        }
                    }
                }
                // Runs the measuring pass, forced when the count changed, then asks for a redraw
                // so the new rows are painted.
                UpdateHeight(!(previousCount == events.Count));
                this.QueueDraw();
            }
        }
        private System.Collections.Generic.Dictionary<string, _xxxxxx_x___xx_x___x_xx_> buttons = new System.Collections.Generic.Dictionary<string, _xxxxxx_x___xx_x___x_xx_>();
        private System.Collections.Generic.Dictionary<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__, Xwt.Rectangle> eventBounds = new System.Collections.Generic.Dictionary<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__, Xwt.Rectangle>();
        /// <summary>
        /// host and showSourceName are set before the list is assigned, because the setter's
        /// measuring pass already reads both through LayoutEvent.
        /// </summary>
        public _xx___x____xxxxx__x_x_x(System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__> eventList, __xxx_xxxx_x_x__x__x_x_x owner, bool showSource) {
            host = owner;
            showSourceName = showSource;
            this._x____xxxxxx_x_x_x_x_x = eventList;
            // Every press is marked handled, including presses that hit no row. EventAt only finds
            // rows that the last layout pass recorded.
            this.ButtonPressed += (object sender, Xwt.ButtonEventArgs e) => {
                e.Handled = true;
                WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calEvent = EventAt(e.Position);
                if ((object)calEvent == null) {
                    return;
                }
                // A right press on a row first checks that a static instance is this owner. If it
                // is not, the press is logged and ignored.
                if (e.Button == Xwt.PointerButton.Right) {
                    if ((object)___xx____xxxxxx_xx_x__x.______x_x___xxxxxxx_xx__ != (object)owner) {
                        Log.____xxxxx___xx__xx_x__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(DecodeString("üÖ´çª¼¯\u0093\u0086\u0090\u0081iii5\u007FLDE]G2m9>\u000C\u001CP\u0015\u001BæíæéÄ\u0088ÛÞØäª±\u00AD\u0089\u0091\u008BÕ\u0088ei2}OB]\u0015R,>q;0\u0014\u001F\u0011\u0008òæþó¾ÑÃ\u0093Î©\u00ADï¹¿\u008E\u008E\u0091\u008D!jj\u007FsC\u000BQU)$%08C\u0005\u001FV", "\u0081|9{È\u001F[+"), System.Array.Empty<object>()), 120);
                        return;
                    }
                    // The owner keeps the pressed event's Id while the menu is being built, so the
                    // menu code can see which event it is for.
                    owner.__xx_____xx____x_x__xx__._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = new System.Nullable<System.Guid>(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id);
                    Xwt.Menu menu = ___x_x__x_x_xxxx___x_xx_._x_x__x_x____xx____xx((Xwt.Widget)sender, e.X, e.Y);
                    // With this flag, the Id is cleared only when the menu closes, so it stays set
                    // while the menu is open. Without it, the Id is cleared right after the menu
                    // is created.
                    if (WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._xx___xx_xx_x__x__xxx__x) {
                        menu.Closed += (object menuSender, System.EventArgs menuArgs) => {
                            owner.__xx_____xx____x_x__xx__._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = default(System.Nullable<System.Guid>);
                            return;
                        };
                        return;
                    }
                    owner.__xx_____xx____x_x__xx__._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = default(System.Nullable<System.Guid>);
                    return;
                }
                // A double press sets the Id, runs the same action as the first button with this
                // owner, then clears the Id again.
                if (e.MultiplePress == 2) {
                    owner.__xx_____xx____x_x__xx__._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = new System.Nullable<System.Guid>(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id);
                    ___x_x__x_x_xxxx___x_xx_.______x__xxx_x__xxxxxxxx<WelreLio.____x_xxx__xxx___x_x_._x_x_x__xxx__x______x__.__x___x__x____x_xx__xxx>()._xxx___xxx_xx____x______(((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id, owner, new __xx____x__xx___x______x(__xxx_xxxx_x__xx_xx_xx_.___xx___xxxx_xx_x____xx));
                    owner.__xx_____xx____x_x__xx__._x__xxx____x_x___xx_xxx.___xxxx__x_x_xx__x_x_x_x = default(System.Nullable<System.Guid>);
                    return;
                }
                // Any other press, such as a single left click, hands the event straight to the
                // owner.
                owner._x_xx_xxxxx__xxxx______(calEvent);
                return;
            };
        }
        /// <summary>
        /// Returns the first recorded rectangle that contains the point, in dictionary enumeration
        /// order. It returns null in gaps between rows, over buttons and descriptions, which lie
        /// outside the recorded rectangles, and before any layout pass.
        /// </summary>
        private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ EventAt(Xwt.Point point) {
            foreach (System.Collections.Generic.KeyValuePair<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__, Xwt.Rectangle> entry in eventBounds) {
                if (entry.Value.Contains(point)) {
                    return entry.Key;
                }
            }
            return null;
        }
        /// <summary>
        /// Relayout happens here only when the width differs from lastWidth, because height changes
        /// alone do not alter wrapping.
        /// </summary>
        protected override void OnBoundsChanged() {
            UpdateHeight(false);
        }
        /// <summary>
        /// Measures with a null context, so nothing is drawn but button positions and hit
        /// rectangles are still updated. The result becomes both the requested and the minimum
        /// height.
        /// </summary>
        private void UpdateHeight(bool force) {
            if (lastWidth == base.Bounds.Width && !force) {
                return;
            }
            lastWidth = base.Bounds.Width;
            contentHeight = LayoutEvents(null);
            this.HeightRequest = contentHeight;
            this.MinHeight = contentHeight;
            this.QueueDraw();
        }
        /// <summary>
        /// Drawing runs the full layout again with the context. Each paint therefore also refreshes
        /// eventBounds and the button placements.
        /// </summary>
        protected override void OnDraw(Xwt.Drawing.Context ctx, Xwt.Rectangle dirtyRect) {
            LayoutEvents(ctx);
        }
        /// <summary>
        /// Rows start at a 5-pixel inset and are separated by 10 pixels. The return value removes
        /// the trailing gap and adds a 5-pixel bottom margin. Example: rows 20 and 30 high give y
        /// values 5, 35 and 75, and the result is 75 + 5 - 10 = 70. An empty list gives 5 + 5 - 10
        /// = 0.
        /// </summary>
        private double LayoutEvents(Xwt.Drawing.Context ctx) {
            double x = 5d;
            double y = 5d;
            double width = lastWidth - 5d - 5d;
            if (events != null) {
                using (System.Collections.Generic.List<WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__>.Enumerator enumerator = events.GetEnumerator()) {
                    while (enumerator.MoveNext()) {
                        WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calEvent = enumerator.Current;
                        double eventHeight = LayoutEvent(ctx, calEvent, x, y, width);
                        y += eventHeight + 10d;
                    }
                }
            }
            return y + 5d - 10d;
        }
        /// <summary>
        /// Lays out one row at (left, top) and returns its height, including any description.
        /// availableWidth subtracts 10, then 30, then 24 for each enabled button. Example: width
        /// 400 with two buttons gives 400 - 10 - 30 - 48 = 312.
        /// </summary>
        private double LayoutEvent(Xwt.Drawing.Context ctx, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____x_xxx__x_xx_x___x__ calEvent, double left, double top, double width) {
            double availableWidth = width;
            availableWidth -= 10d;
            availableWidth -= 30d;
            if (__x_____x__xxxxxx_xxx_x_) {
                availableWidth -= 24d;
            }
            if (_xxx_x_x_x_xx_x_xx___x_x) {
                availableWidth -= 24d;
            }
            if (__x_xx__x_xx___x_x_xxx_) {
                availableWidth -= 24d;
            }
            if (_x___xx_x_xxxx________) {
                availableWidth -= 24d;
            }
            double height = 0d;
            double x = left;
            double y = top;
            // The colour box is only painted when drawing. It is filled with the event's colour if
            // it has one, otherwise with a default, and outlined in a colour derived from the
            // fill.
            if (ctx != null) {
                Xwt.Rectangle colorBox = new Xwt.Rectangle(x, y + 3d, 10d, 10d);
                ctx.RoundRectangle(colorBox, 2d);
                Xwt.Drawing.Color color = ___xx_xx_____x_x__x_x.__x______xxxxxxx_xx_x__;
                if (calEvent.Color.HasValue) {
                    color = _xx__x_x__xx_x_____x_x_.___x_xxxxx_x_x_xxx__x__x(calEvent.Color.Value);
                }
                ctx.SetColor(color);
                ctx.FillPreserve();
                ctx.SetColor(_xx__x_x__xx_x_____x_x_._xxxx_x___x_x__x_xxxx_x(color));
                ctx.Stroke();
                // A dismissed event also gets a cross inside the box, inset by one pixel and drawn
                // in a colour derived from the fill.
                if (calEvent.IsDismissed) {
                    color = _xx__x_x__xx_x_____x_x_._xx_x_xxxxxx_x___xx_x___(color);
                    colorBox = colorBox.Inflate(-1d, -1d);
                    ctx.MoveTo(colorBox.Left, colorBox.Top);
                    ctx.LineTo(colorBox.Right, colorBox.Bottom);
                    ctx.MoveTo(colorBox.Right, colorBox.Top);
                    ctx.LineTo(colorBox.Left, colorBox.Bottom);
                    ctx.SetColor(color);
                    ctx.Stroke();
                }
            }
            // The text starts 20 pixels right of the row's edge, covering the 10-pixel box and a
            // 10-pixel gap.
            x += 20d;
            Xwt.Drawing.TextLayout layout = new Xwt.Drawing.TextLayout();
            layout.Font = base.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            // The date column is half the available width, capped at 180. With 312 available, it
            // is min(156, 180) = 156.
            layout.Width = System.Math.Min(availableWidth * 0.5, 180d);
            string dateText = WelreLio.____xx_x_xxxxx_xxxxx___.__xxx_x_xx_xx_x__x_xx._xxxxx__xx___x___x__x__x._xxx_xxxxx__x__xx___xx__(calEvent.LocalStartDateTime, calEvent.LocalEndDateTime, calEvent.IsAllDay, false, true, true);
            // The text substitution is applied only when the column has reached its 180-pixel cap.
            if (layout.Width == 180d) {
                dateText = dateText.Replace(DecodeString("\u001D⁗k", ""), DecodeString("(“\u001C", "æ@«5Od¾^\u0014\u0003H\u001BÞ"));
            }
            layout.Text = dateText;
            // The row's text height is the taller of the date and the summary, since both start at
            // the same y.
            height = System.Math.Max(layout.GetSize().Height, height);
            if ((object)ctx != null) {
                ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);
                ctx.DrawTextLayout(layout, x, y);
            }
            x += layout.Width + 10d;
            // The summary gets what remains after the date column and its 10-pixel gap. With 312
            // available and a 156-wide date, that is 312 - 166 = 146.
            double summaryWidth = availableWidth - (layout.Width + 10d);
            layout.Dispose();
            layout = new Xwt.Drawing.TextLayout();
            string summary = calEvent.Summary;
            // The source name is looked up through the host. If it differs from the summary, it
            // goes in front, followed by a separator and the summary, or stands alone when the
            // summary is empty.
            if (showSourceName) {
                if (calEvent.SourceId.HasValue) {
                    string sourceName = ((WelreLio.____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__)host.__x_x_xx__xx____x_xx_xxx).__xx_xx___xx_x_x__xxxx(new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx(calEvent.SourceId.Value, calEvent.SourceType, unchecked((WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_)(-1)))).Item;
                    if (sourceName != summary) {
                        summary = sourceName + (summary.Length > 0 ? DecodeString("Ü)+", "+©ºmgÍêd") + summary : "");
                    }
                }
            }
            layout.Text = summary;
            layout.Font = base.Font;
            layout.Width = summaryWidth;
            height = System.Math.Max(layout.GetSize().Height, height);
            if ((object)ctx != null) {
                ctx.SetColor(___xx_xx_____x_x__x_x.____x__x__x__xxx__x_xxx_);
                ctx.DrawTextLayout(layout, x, y);
            }
            x += layout.Width + 10d;
            layout.Dispose();
            // The hit rectangle covers only the date and summary row, from the left edge to the
            // end of the summary. It excludes the buttons to its right and the description below.
            Xwt.Rectangle bounds = new Xwt.Rectangle(left, top, x - left, height);
            eventBounds[calEvent] = bounds;
            // Enabled buttons are placed right after the summary, each a 24-pixel square at the
            // row's top, in the same order as they were created. Each lookup expects a button
            // registered under this key for the event's Id.
            if (__x_____x__xxxxxx_xxx_x_) {
                _xxxxxx_x___xx_x___x_xx_ button = buttons[DecodeString("Åãçá", "À3¢éF") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString()];
                __x_x_x_xx__xxx___xx_x._x___x__xxxx__xxx_xxx__x(this, button, new Xwt.Rectangle(x, y, 24d, 24d));
                x += 24d;
            }
            if (_xxx_x_x_x_xx_x_xx___x_x) {
                _xxxxxx_x___xx_x___x_xx_ button = buttons[DecodeString("¹``vnD", "") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString()];
                __x_x_x_xx__xxx___xx_x._x___x__xxxx__xxx_xxx__x(this, button, new Xwt.Rectangle(x, y, 24d, 24d));
                x += 24d;
            }
            if (__x_xx__x_xx___x_x_xxx_) {
                _xxxxxx_x___xx_x___x_xx_ button = buttons[DecodeString("pD^WE#", "ïÂ²½ÎE<\u0084") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString()];
                __x_x_x_xx__xxx___xx_x._x___x__xxxx__xxx_xxx__x(this, button, new Xwt.Rectangle(x, y, 24d, 24d));
                x += 24d;
            }
            if (_x___xx_x_xxxx________) {
                _xxxxxx_x___xx_x___x_xx_ button = buttons[DecodeString("", "") + ((WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__)calEvent).Id.ToString()];
                __x_x_x_xx__xxx___xx_x._x___x__xxxx__xxx_xxx__x(this, button, new Xwt.Rectangle(x, y, 24d, 24d));
                x += 24d;
            }
            // A description is drawn below the text row, indented 20 pixels and wrapped to
            // availableWidth - 20. Its height adds to the returned row height but not to the hit
            // rectangle, which was recorded earlier.
            if (!string.IsNullOrEmpty(calEvent.Description)) {
                layout = new Xwt.Drawing.TextLayout();
                layout.Text = calEvent.Description;
                layout.Font = base.Font;
                layout.Width = availableWidth - 20d;
                if ((object)ctx != null) {
                    ctx.SetColor(___xx_xx_____x_x__x_x.__x__x___xxxx__x_xx__);
                    ctx.DrawTextLayout(layout, left + 10d + 10d, top + height);
                }
                height += layout.GetSize().Height;
                layout.Dispose();
            }
            return height;
        }
        /// <summary>
        /// Static logger shared by all instances. The right-click path uses it when the press comes
        /// from the wrong owner.
        /// </summary>
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(DecodeString("aT&\u0008#96\u0008C0\u001Eñâäøî\u008BïÒÖ¤¦«·¯¡\u009D\u0097\u0097uDfeisBV^%3", ""));
    }
}
