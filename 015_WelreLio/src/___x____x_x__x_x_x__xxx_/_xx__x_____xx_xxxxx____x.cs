/*
 * Shows a list of events as stacked blocks on an Xwt canvas. Assigning the event list sorts it,
 * creates up to four action buttons per event and requests a height update. One layout routine
 * serves two passes: with a null context it only measures, and with a real context it also paints.
 * Both passes record each event's first-line rectangle in _eventBounds and place that event's
 * buttons. Pointer presses look up the event under the pointer through _eventBounds. A right press
 * opens a menu, a double press runs an action on the event, and any other press hands the event to
 * the view.
 */
using System;
using System.Collections.Generic;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;
using WelreLio._x_x__x__xxxx__x_____x__._xxx_x_x_x___x_xx_xx_;
using WelreLio._xxx__xx__x__x_xx_xxxx_x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio.___x____x_x__x_x_x__xxx_;
using WelreLio._xx_xx_x__xx______x____x._x__x_xxx__xx_xx_x_xx_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class _xx__x_____xx_xxxxx____x : Canvas
    {
        /// <summary>
        /// Owning view: passed to every button action, used for source lookups and compared against
        /// a static value before a context menu opens.
        /// </summary>
        private readonly __x_x_x__x__xxx_xxxx__x _view;
        /// <summary>
        /// Holds the caller's list by reference, so the sort done in the setter reorders the
        /// caller's own list as well.
        /// </summary>
        private List<_x__xx_x_x__xx_xxxx> _events;

        /// <summary>
        /// Each of these four flags adds one button per event. The setter reads the flags to create
        /// buttons and DrawEvent reads them again to find buttons by key. So they must already hold
        /// their final values when the event list is assigned, or the lookups in DrawEvent throw
        /// KeyNotFoundException.
        /// </summary>
        public bool _xx_xx_____xx_x_xxx__xxx { get; set; }
        public bool _xx__x__x__x___x_xxx___x { get; set; }
        public bool __xx_xx_x__xxx__xx_x__x { get; set; }
        public bool __x_x___xx_____x__xxx_x_ { get; set; }

        public List<_x__xx_x_x__xx_xxxx> __x_xxx____xxx__xxx_xxx
        {
            get
            {
                return _events;
            }

            set
            {
                _x_x_x_x_x_xxx_xx_____x._____x___x_xx_x__x_x__x_(this);
                _buttons.Clear();
                // Clearing the bounds means a click arriving before the next measuring pass finds
                // no event instead of one from the previous list.
                _eventBounds.Clear();

                var count = value?.Count ?? 0;

                _events = value;

                // With a null list, both dictionaries stay empty and this path neither refreshes
                // the height nor queues a redraw.
                if (_events == null)
                    return;

                // Pour l'affichage, le tri par date est important.
                _events.Sort((first, second) => { return second.StartDateTime.CompareTo(first.StartDateTime); });

                // The comparer compares second to first, so the order is descending: an event
                // starting at 14:00 is placed above one starting at 09:00.
                foreach (var calEvent in _events)
                {
                    // A foreach loop variable is fresh on each iteration, so every click handler
                    // created below captures its own event.
                    if (_xx_xx_____xx_x_xxx__xxx)
                    {
                        var button = new __x_____x_xxxxxx_x_x_xx_(DecodeString("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÅâùöÃÇÔõË±¸¼´Ï\u009A\u008A\u0098\u009Chi=jOO", "(8´Èb<Àý£W"), DecodeString("ÿÛÔ¥«§»¹Í¯\u0095\u0091t", "\u0082éÏoý\u0017¼\u001Bâ/Æ"));
                        button._x_xxxx______x_xx___xxxx += (sender, args) =>
                        {
                            // Resolves a service by its generic type argument and passes it the
                            // event Id. The cast throws InvalidCastException for an event that is
                            // not of that concrete type.
                            __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___x__xxx___x_x___x__x_x._x____xxx___xx_x___xx__>()._x__xxx___xxx_xx_xxx_x_(((__xxx__xx_xxxxxxxxx_____)calEvent).Id, _view, new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
                        };
                        // Making the button a child only adds it to the canvas; its position is
                        // set later, during each layout pass, by SetChildBounds in DrawEvent.
                        AddChild(button);

                        // The key is a decoded prefix followed by the event Id, and DrawEvent
                        // rebuilds the same key. Dictionary.Add throws ArgumentException if two
                        // events in the list share an Id.
                        _buttons.Add(DecodeString("\u0081¯»\u00AD", "\u0014\u009Dã/ü9½´") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id, button);
                    }

                    if (_xx__x__x__x___x_xxx___x)
                    {
                        var button = new __x_____x_xxxxxx_x_x_xx_(DecodeString("rEQy0(99p!\t\0\u0011õçÿ¸ÔÉÊÕÜ³é\u008Dº±\u008E\u008B\u009F\u009CBrzasM\u0004EJ^5%z+\u000C\u000E", "y=H'\u0095ÉB"), DecodeString("", "T\u0085éÉ\u0084"));
                        button._x_xxxx______x_xx___xxxx += (sender, args) =>
                        {
                            // Unlike the first button, this action receives a member of the view
                            // rather than the view itself, and no extra argument object.
                            __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___x__xxx___x_x___x__x_x._xx___x_xxx__x__xx__xx_>()._x__xxx___xxx_xx_xxx_x_(((__xxx__xx_xxxxxxxxx_____)calEvent).Id, _view._x_xx__xxxxxx___x_x__x__);
                        };
                        AddChild(button);

                        _buttons.Add(DecodeString("", "") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id, button);
                    }

                    if (__xx_xx_x__xxx__xx_x__x)
                    {
                        var button = new __x_____x_xxxxxx_x_x_xx_(DecodeString("", ""), DecodeString("", "\r@S\u0002©×\u00119B¼J·\n"));
                        button._x_xxxx______x_xx___xxxx += (sender, args) =>
                        {
                            // Receives the event Id and the view only.
                            __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___x__xxx___x_x___x__x_x.__xxx_xx_x_xx_____x_x___>()._x__xxx___xxx_xx_xxx_x_(((__xxx__xx_xxxxxxxxx_____)calEvent).Id, _view);
                        };
                        AddChild(button);

                        _buttons.Add(DecodeString("ÃùñÊÖÖ", "\u0097Ðq¶") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id, button);
                    }

                    if (__x_x___xx_____x__xxx_x_)
                    {
                        var button = new __x_____x_xxxxxx_x_x_xx_(DecodeString("©miQh@AA\u0018y!89-\u000F\u0017@<\u0011âíôë±åÂÙÖ£§´\u0095«\u0091\u0098\u009C\u0094,mydsL_@\u00141&(", "RöçÌzêò"), DecodeString("", "\u00AD\u009AYkå|Lä6Â\u008A"));
                        button._x_xxxx______x_xx___xxxx += (sender, args) =>
                        {
                            // Same call shape as the previous button, with a different service
                            // type.
                            __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___x__xxx___x_x___x__x_x._x_x_x_xxx_xxxxx_xx_x_x>()._x__xxx___xxx_xx_xxx_x_(((__xxx__xx_xxxxxxxxx_____)calEvent).Id, _view);
                        };
                        AddChild(button);

                        _buttons.Add(DecodeString("SwVAZI2", "") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id, button);
                    }
                }

                // RefreshHeight re-measures the content only if the width changed or its argument
                // is true. QueueDraw then requests a repaint either way.
                RefreshHeight(count != _events.Count);
                QueueDraw();
            }
        }

        /// <summary>
        /// XOR-encodes or decodes text. Applying it twice with the same key returns the input,
        /// because XOR is its own inverse.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            // Sums the first four key characters as an int and casts the result to char, which
            // wraps the sum modulo 65536.
            char xorKeyChar = (char)(key[0] + (key[1] + (key[2] + key[3])));
            var data = encoded.ToCharArray();
            for (int i = 0; i < data.Length; i++)
            {
                // The mask is (xorKeyChar + 7*i) % 255, so it stays in 0..254. With xorKeyChar
                // 100, index 0 uses 100, index 1 uses 107, index 22 uses 254 and index 23 wraps to
                // 6.
                data[i] = (char)(data[i] ^ ((xorKeyChar + (i * 7)) % 255));
            }
            return new string(data);
        }

        /// <summary>
        /// Filled only by the event list setter and read by DrawEvent, which looks up each button
        /// to position it.
        /// </summary>
        private Dictionary<string, __x_____x_xxxxxx_x_x_xx_> _buttons = new Dictionary<string, __x_____x_xxxxxx_x_x_xx_>();

        /// <summary>
        /// Rewritten during every layout pass, measuring or painting, and scanned by FindEventAt
        /// for hit testing.
        /// </summary>
        private Dictionary<_x__xx_x_x__xx_xxxx, Rectangle> _eventBounds = new Dictionary<_x__xx_x_x__xx_xxxx, Rectangle>();
        private bool _showSourceName;

        public _xx__x_____xx_xxxxx____x(
             List<_x__xx_x_x__xx_xxxx> events,
            __x_x_x__x__xxx_xxxx__x view,
            bool showSourceName
            )
        {
            _view = view;
            _showSourceName = showSourceName;
            // Goes through the property so the list gets sorted. Auto-properties start false, and
            // any object initializer runs after this constructor, so no buttons are created at
            // this point.
            __x_xxx____xxx__xxx_xxx = events;

            ButtonPressed += (sender, args) =>
            {
                // The press is marked handled before the hit test, so presses outside every event
                // are consumed too.
                args.Handled = true;

                var calEvent = FindEventAt(args.Position);
                if (calEvent == null)
                    return;

                if (args.Button == PointerButton.Right)
                {
                    // The menu only opens when this canvas's view equals the static current view;
                    // otherwise the press is logged and ignored.
                    if (__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != view)
                        Logger.__x_xx____xx__xx____x_xx(____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(DecodeString("", "")));

                    else
                    {
                        // The event Id is stored on the view before the menu is built, presumably
                        // so the menu can act on it.
                        view._x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = ((__xxx__xx_xxxxxxxxx_____)calEvent).Id;
                        var menu = __xxx_x__xx_x_x__xx_xx__.____x_xxx_xx_x_xx_x__xxx((Widget)sender, args.X, args.Y);
                        // When the static flag is set, the Id stays stored until the menu's Closed
                        // event clears it. Otherwise it is cleared as soon as the menu has been
                        // created.
                        if (_____x_xxxx__xxxxx__x__x._xx_x_xx____x_______xx)
                            menu.Closed += (menuSender, menuArgs) =>
                            {
                                view._x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = null;
                            };
                        else
                        {
                            view._x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = null;
                        }
                    }
                    return;
                }

                // The first press of a double press arrives with MultiplePress 1, so it has
                // already gone through the single-press path below.
                if (args.MultiplePress == 2)
                {
                    // The Id is stored only for the duration of the call and cleared right after
                    // it returns.
                    view._x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = ((__xxx__xx_xxxxxxxxx_____)calEvent).Id;
                    __xxx_x__xx_x_x__xx_xx__.__xx____x__xxx____x___<___x__xxx___x_x___x__x_x._x____xxx___xx_x___xx__>()._x__xxx___xxx_xx_xxx_x_(((__xxx__xx_xxxxxxxxx_____)calEvent).Id, view, new _xx___xxxx_xx_x___x____(_x_x__xx__x_____x__x____.___x__xx_xxxxxxxx___xxx_));
                    view._x_xx__xxxxxx___x_x__x__._____xxxxxxx__xx__x____x._xxx_xxx_xx_xx_xx_____x_ = null;
                    return;
                }

                // Any left or middle press that is not a double press passes the event to the
                // view.
                view._xx__x____x_____xxx____x(calEvent);
            };
        }

        /// <summary>
        /// Linear scan that returns the first rectangle containing the point. Blocks are stacked
        /// vertically, so they do not overlap. Returns null before any layout pass has run.
        /// </summary>
        private _x__xx_x_x__xx_xxxx FindEventAt(Point position)
        {
            foreach (var kvp in _eventBounds)
            {
                if (kvp.Value.Contains(position))
                    return kvp.Key;
            }
            return null;
        }

        // Propriétés
        private const int MaxTimeWidth = 180;
        /// <summary>
        /// Every action button is a square of this size, and each enabled flag reserves this much
        /// width.
        /// </summary>
        private const int IconSize = 24;
        private const int DescriptionIndent = 10;
        /// <summary>
        /// Vertical gap between two event blocks; DrawEvents removes the one added after the last
        /// block.
        /// </summary>
        private const int EventSpacing = 10;
        private const int RightMargin = 10;
        /// <summary>
        /// Bottom margin of the whole content; it matches the hard-coded top margin of 5.
        /// </summary>
        private const int OuterMargin = 5;

        ///////////////////////////////
        // Gestion
        ///////////////////////////////
        #region Gestion

        private double _lastWidth;
        /// <summary>
        /// Total measured height, kept so the canvas can request exactly this much space.
        /// </summary>
        private double _contentHeight;
        /// <summary>
        /// Setting HeightRequest can change the bounds and call back here. The width check in
        /// RefreshHeight stops that from looping when only the height changed.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            RefreshHeight(false);
        }

        private void RefreshHeight(bool force)
        {
            // Skips the measuring pass when the width is unchanged and no refresh is forced,
            // because all line wrapping depends only on the width.
            if (_lastWidth == Bounds.Width && !force)
                return;

            _lastWidth = Bounds.Width;

            // A null context measures without painting, but it still refreshes _eventBounds and
            // the button positions.
            _contentHeight = DrawEvents(null);
            HeightRequest = _contentHeight;
            MinHeight = _contentHeight;
            QueueDraw();
        }
        #endregion

        ///////////////////////////////
        // Affichage
        ///////////////////////////////
        #region Affichage

        protected override void OnDraw(Context ctx, Xwt.Rectangle dirtyRect)
        {
            // Paints with the same _lastWidth used for measuring, not the dirty rectangle, so the
            // painted layout matches the requested height.
            DrawEvents(ctx);
        }

        private double DrawEvents(Context ctx)
        {
            double left = 5;
            double top = 5;
            // The left and right margins of 5 each take 10 from the last measured width.
            double width = _lastWidth - 5 - 5;
            if (_events != null)
                foreach (var calEvent in _events)
                {
                    double eventHeight = DrawEvent(ctx, calEvent, left, top, width);
                    top += eventHeight + EventSpacing;
                }
            // Heights 20 and 30 give top = 5, then 35, then 75, and the result is 75 + 5 - 10 =
            // 70. An empty or null list gives 5 + 5 - 10 = 0.
            return top + OuterMargin - EventSpacing;
        }

        /// <summary>
        /// Returns the block's height: the tallest first-line text plus the wrapped description, if
        /// there is one.
        /// </summary>
        private double DrawEvent(Context ctx, _x__xx_x_x__xx_xxxx calEvent, double left, double top, double width)
        {
            // Width 400 with two flags enabled leaves 400 - 10 - 30 - 24 - 24 = 312 for text.
            double availableWidth = width;

            // Marge droite
            availableWidth -= RightMargin;

            // Image DFC
            availableWidth -= 30;

            // Icone supprimer
            if (_xx_xx_____xx_x_xxx__xxx)
                availableWidth -= IconSize;

            // Icone onglet connexe
            if (_xx__x__x__x___x_xxx___x)
                availableWidth -= IconSize;

            // Icone onglet
            if (__xx_xx_x__xxx__xx_x__x)
                availableWidth -= IconSize;

            // Icone onglet conn connexe
            if (__x_x___xx_____x__xxx_x_)
                availableWidth -= IconSize;

            double height = 0;

            double x = left;
            double y = top;

            // 1ère ligne : Info de l'événement
            {
                // All drawing calls are guarded, while every x and height step runs in both
                // passes, so measuring and painting produce the same layout.
                if (ctx != null)
                {
                    // Icône de la couleur
                    var colorRect = new Xwt.Rectangle(x, y + 3, 10, 10);

                    ctx.RoundRectangle(colorRect, 2);
                    // Uses the default color unless the event carries its own.
                    var color = _x__xx__xx__xxxx_xx__x_.____xx__x_xx____xxxxxx_;
                    if (calEvent.Color != null)
                        color = _x_x_x__xxx__x___x_x_.____x__x_x_x__x____xxxx_(calEvent.Color.Value);

                    ctx.SetColor(color);
                    ctx.FillPreserve();

                    // The outline color is derived from the fill color.
                    ctx.SetColor(_x_x_x__xxx__x___x_x_._xxx__xx__xxx__xx_x__xxx(color));
                    ctx.Stroke();

                    // Marqueur pour les événements dismisés
                    if (calEvent.IsDismissed)
                    {
                        color = _x_x_x__xxx__x___x_x_.__xxxxxx_xxxxx_xxx___xx_(color);

                        // Shrinks the 10x10 marker to 8x8 so the cross stays inside the rounded
                        // outline.
                        colorRect = colorRect.Inflate(-1, -1);

                        ctx.MoveTo(colorRect.Left, colorRect.Top);
                        ctx.LineTo(colorRect.Right, colorRect.Bottom);
                        ctx.MoveTo(colorRect.Right, colorRect.Top);
                        ctx.LineTo(colorRect.Left, colorRect.Bottom);

                        ctx.SetColor(color);
                        ctx.Stroke();
                    }
                }
                // Moves past the 10-wide marker plus a 10-pixel gap.
                x += 20;

                // Affichage de l'heure de l'événement
                var layout = new Xwt.Drawing.TextLayout();
                layout.Font = Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                // For 312 available pixels the time column is 156 wide; from 360 upward it is
                // capped at 180.
                layout.Width = Math.Min(availableWidth * 0.5, MaxTimeWidth);

                // Affichage réduit si la largeur maximale est atteinte
                var timeText = WelreLio._xx_xx_x__xx______x____x
                        ._x__x_xxx__xx_xx_x_xx_x
                            ._xxx__x______x_x____
                                .______xxxx__x_x_xxxx___(calEvent.LocalStartDateTime, calEvent.LocalEndDateTime, calEvent.IsAllDay, false, true, true);
                // This exact comparison is true only when the cap applied, that is when half the
                // available width is at least 180; the time text is then shortened.
                if (layout.Width == MaxTimeWidth)
                    timeText = timeText.Replace(DecodeString("\u0007‽\u0015", "^»±[£\u0098"), DecodeString("\u001A⁒B", "æWM®  \u00A0w"));

                layout.Text = timeText;

                height = System.Math.Max(layout.GetSize().Height, height);

                if (ctx != null)
                {
                    ctx.SetColor(_x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x);
                    ctx.DrawTextLayout(layout, x, y);
                }
                // Advances by the column's set width, not the text's measured width, so the
                // summary always starts at the same position.
                x += layout.Width + 10;

                // Restant, pour pouvoir centrer le texte dans le reste de l'espace libre
                var refreshDescr_CalendarEventHistoMaxChars3_reduceHeuresFin_wantedWidth = availableWidth - (layout.Width + 10);
                layout.Dispose();

                {
                    // Ligne descriptif
                    layout = new Xwt.Drawing.TextLayout();

                    var summaryText = calEvent.Summary;
                    {
                        // En vue, on ajoute l'info du monde source
                        if (_showSourceName)
                        {
                            if (calEvent.SourceId != null)
                            {
                                // On va chercher le nom du monde Source
                                var sourceCal = _view.____x_xx___xxx____x__x__
                                            .___xxx_xxxxxx__x_xx_xx__(
                                                new WelreLio._xx_xx_x__xx______x____x.____x___x___xxxxxx_x_x_.__x__xx_xx___xxxx_xx____(calEvent.SourceId.Value, calEvent.SourceType)
                                            );

                                // Looks up the source by its Id and type and uses its Item as the
                                // displayed name.
                                var sourceText = sourceCal.Item;

                                // Si un event se trouve dans sa source, on n'affiche rien. Sinon on affiche le nom de la source.
                                if (sourceText != summaryText)
                                {
                                    // When the summary is empty, only the source name is shown,
                                    // without a separator.
                                    summaryText = sourceText + (summaryText.Length > 0 ? (DecodeString("73\u0005", "øÁníBþ>üauH%g\u001F") + summaryText) : "");
                                }
                            }
                        }
                    }

                    layout.Text = summaryText;
                    layout.Font = Font;
                    // With 312 available and a 156-wide time column, the summary gets 312 - 166 =
                    // 146.
                    layout.Width = refreshDescr_CalendarEventHistoMaxChars3_reduceHeuresFin_wantedWidth;

                    height = System.Math.Max(layout.GetSize().Height, height);

                    if (ctx != null)
                    {
                        ctx.SetColor(_x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x);
                        ctx.DrawTextLayout(layout, x, y);
                    }

                    x += layout.Width + 10;
                    layout.Dispose();
                }
            }

            // The hit rectangle spans only the first line, from the left edge to the end of the
            // summary. Clicks on the buttons or on the description find no event.
            var eventRect = new Xwt.Rectangle(left, top, x - left, height);
            // The indexer overwrites the entry from the previous pass instead of adding a
            // duplicate.
            _eventBounds[calEvent] = eventRect;

            {
                // Icones

                // delete
                if (_xx_xx_____xx_x_xxx__xxx)
                {
                    var btn = _buttons[DecodeString("", "") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id.ToString()];
                    // Buttons are placed one after another right after the summary column, in the
                    // order of the flags.
                    SetChildBounds(btn, new Xwt.Rectangle(x, y, IconSize, IconSize));
                    x += IconSize;
                }

                // from
                if (_xx__x__x__x___x_xxx___x)
                {
                    var btn = _buttons[DecodeString("", "d\u009D(«çT«ö") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id.ToString()];
                    SetChildBounds(btn, new Xwt.Rectangle(x, y, IconSize, IconSize));
                    x += IconSize;
                }

                // jump
                if (__xx_xx_x__xxx__xx_x__x)
                {
                    var btn = _buttons[DecodeString("n*$=#\u0005", "\u0005]éð:¯*\u0007") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id.ToString()];
                    SetChildBounds(btn, new Xwt.Rectangle(x, y, IconSize, IconSize));
                    x += IconSize;
                }

                // connected to
                if (__x_x___xx_____x__xxx_x_)
                {
                    var btn = _buttons[DecodeString("", "") + ((__xxx__xx_xxxxxxxxx_____)calEvent).Id.ToString()];
                    SetChildBounds(btn, new Xwt.Rectangle(x, y, IconSize, IconSize));
                    x += IconSize;
                }
            }

            // 2de ligne : Description
            if (!String.IsNullOrEmpty(calEvent.Description))
            {
                var layout = new Xwt.Drawing.TextLayout();
                layout.Text = calEvent.Description;
                layout.Font = Font;
                // The description is indented by 20 on the left and shortened by 20 on the right.
                layout.Width = availableWidth - (DescriptionIndent + DescriptionIndent);

                if (ctx != null)
                {
                    ctx.SetColor(_x__xx__xx__xxxx_xx__x_._x__x_x_x_xxx___xx_x___);
                    // Drawn directly under the first line, at top + height.
                    ctx.DrawTextLayout(layout, left + DescriptionIndent + DescriptionIndent, top + height);
                }
                // The description's wrapped height is added below the first line; this part lies
                // outside the hit rectangle.
                height += layout.GetSize().Height;
                layout.Dispose();
            }

            return height;
        }

        #endregion

        /// <summary>
        /// Static logger whose name is decoded once, when the type is initialized.
        /// </summary>
        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(DecodeString("~Y]}4,=5L-\u0015\u0004\u0015ñãã´âÉÃÓÓ\u00A0ª\u00A0\u009C\u0096\u0082\u0080\u0081°mxfNICIPH", ""));
    }
}
