/*
 * Draws a vertical list of calendar events on an Xwt canvas: each row has a colour box, a bold
 * date range, a summary, optional icon buttons and an optional description underneath. Assigning
 * Events rebuilds the child buttons and clears the map of per-event hit rectangles. LayoutEvent
 * both measures (null context) and draws, so UpdateHeight and OnDraw share one layout path that
 * also positions the buttons. Pointer presses are matched against the rectangles recorded by the
 * most recent layout and become context-menu, edit or show actions on the controller. The button
 * flags must be set before Events is assigned, because buttons are only created in the Events
 * setter and are looked up by key during layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using Xwt.Drawing;

using WelreLio.Calendar;
using WelreLio.Calendar.Model;
using WelreLio.Common.Logging;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Text;
using WelreLio.Views.CalendarCommands;

namespace WelreLio.Views
{
    public class CalendarEventListCanvas : Xwt.Canvas
    {
        /// <summary>
        /// Supplies the model, store and UI state that every click handler and command works
        /// against.
        /// </summary>
        private readonly BrainController _controller;
        /// <summary>
        /// Stays null until Events is assigned; null means no rows are laid out and the content
        /// height collapses to zero.
        /// </summary>
        private List<CalendarEvent> _events = null;

        /// <summary>
        /// When true, each summary is prefixed with its source's name as resolved through the
        /// controller's store.
        /// </summary>
        private bool _showSourceName = false;

        /// <summary>
        /// Upper bound in pixels on the date column's width; reaching it also selects the alternate
        /// date text.
        /// </summary>
        private const int MaxDateWidth = 180;
        /// <summary>
        /// Square size of each icon button; also subtracted once from the text width for every
        /// enabled button.
        /// </summary>
        private const int ButtonSize = 24;
        private const int HorizontalMargin = 10;
        private const int ItemSpacing = 10;
        private const int TextIndent = 10;
        private const int OuterMargin = 5;

		/// <summary>
		/// Like the other three button flags, this is only read when Events is assigned and during
		/// layout, so changing it afterwards needs Events to be assigned again.
		/// </summary>
		public bool ShowEditButton
		{
			get;
			set;
		}

		public bool ShowSourceButton
		{
			get;
			set;
		}

		public bool ShowDismissButton
		{
			get;
			set;
		}

		/// <summary>
		/// Builds a string by XOR-ing each character with (seed + index * 7) % 0xff, where seed is
		/// the char sum of the key's first four characters; applying it twice with the same key
		/// returns the input.
		/// </summary>
		private static String Decode (String text, String key)
		{
			// The sum is cast to char, so it wraps at 65536; a key shorter than four characters
			// throws IndexOutOfRangeException here.
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);

			char [] chars = text.ToCharArray ();

			for (int index = 0 ; index < chars.Length ; index++)
			{
				chars [index] = (char) (chars [index] ^ ((seed + index * 7) % 0xff));
			}

			return (new String (chars));
		}

		public bool ShowDeleteButton
		{
			get;
			set;
		}

        public List<CalendarEvent> Events
        {
            get
            {
                return _events;
            }
            set
            {
				// Existing child buttons are removed first so that buttons from the previous list
				// don't stay on the canvas.
				CanvasChildren.RemoveAll (this);

                _buttons.Clear ();
                _eventBounds.Clear ();

                // The previous count is kept only to decide whether the height must be recomputed
                // even if the width is unchanged.
                int previousCount = 0;

                if (_events != null) previousCount = _events.Count;

                this._events = value;

                // A null list leaves the canvas empty; no height update or redraw is queued on
                // this path.
                if (_events == null) return;

                // The sort is a simple way of ensuring the calendar items don't constantly 
                //  move around between clients & table views
                _events.Sort (delegate (CalendarEvent first, CalendarEvent second) {
					// Comparing second to first sorts in descending order, so the latest start
					// comes first; this sorts the caller's list in place.
					return second.StartDateTime.CompareTo (first.StartDateTime);
				});

                foreach (CalendarEvent calEvent in _events)
                {
                    // One button is created per enabled flag per event, so four flags and ten
                    // events give forty children.
                    if (this.ShowEditButton == true)
                    {
						IconButton button = new IconButton (Decode ("\u000B\u000E\u00086\tãàþ¹ÚÀßØÎ®¸á\u009F°\u0085\u008C\u0097\u008A/K`{pEEV{53::2M\u0018\u0014\u0016\u001EëèºëÌÎ", "\u0014\t\u0011\u0011r\u0007^\u000Bt2\fi\u0007v'\r\b"), Decode ("wC\\]S/#1u'\r\u0019\u0003", "\u0007ûÚE5ºÍù¾\u0010b"));
						// The lambda captures calEvent, which is a fresh variable on each foreach
						// iteration, so each button acts on its own event.
						button.Clicked += (sender, e) =>
						{
							CalendarActions.Get<EditEventCommand> ().Execute (calEvent.Id, _controller, new EventEditOptions (EventEditMode.Default));
						};

                        base.AddChild (button);
						// Buttons are keyed by a prefix plus the event id; ids that repeat in the
						// list would make Dictionary.Add throw ArgumentException.
						_buttons.Add (Decode ("bJ\\H", "¹Ã\u009F\n{EÂw¤Ø«c\u0014") + calEvent.Id.ToString (), button);
                    }
                    if (this.ShowSourceButton == true)
                    {
						IconButton button = new IconButton (Decode ("îØ¼®~wiq¯¿\u000ERDEØÊÁÓÝÔþ¸´¸ýó¾¼ú¿Ÿ¡§£\u009Br\u007Fza}\u007Fw\t@:Jk\u0016(.?\u001C\u0002", "ñ¼ÒÜÔÎáøáåãËãå¤"), Decode ("öÈÞÏßÇ³©¨\u00934(V.\b\u000FJLGèÎÆÙæßê$`lccEOFàø©Î°×þ", "ò$ÓuÙ"));
						button.Clicked += (sender, e) =>
						{
							CalendarActions.Get<OpenSourceCommand> ().Execute (calEvent.Id, _controller.Model);
						};

                        base.AddChild (button);
						_buttons.Add (Decode ("üÚª¨\u00A0¾", "£ý¿¨¥¯\u009AìÌÒªÒÏ Ë¦äÂÚº¸ÜÏø¼×ÆÅË·ÓØ") + calEvent.Id.ToString (), button);
                    }
                    if (this.ShowDismissButton == true)
                    {
						IconButton button = new IconButton (Decode ("°\u0083\u0097»sifx3`NAR4(>{\u0015\u000E\u000B\u0016\u001D\u000C¨ÎûöÏÈÞÓü°¸§µ\u008FÆ\u009C\u0098\u0092jvv4QFH", "þÒ¥µ²»ÑÙÞÝ»ƒ³Üð÷«\u00F8Ó§Ü"), Decode ("\n\u000C\u0001\u0016\u0016èæê¸ÎÊÄÝÃ¥", "½áìÑ\u00ADØð\u0013³÷ù_\u0014\u007F"));
						button.Clicked += (sender, e) =>
						{
							CalendarActions.Get<DismissEventCommand> ().Execute (calEvent.Id, _controller);
						};

                        base.AddChild (button);
						_buttons.Add (Decode ("¸\u009C\u0096nrj", "\u0096\u0081\u0095\u009B\u008E°·\t\u0000\u0001\u009E\u00BC¿\u00E4\u00DE\u00EB¥\u008AÉµÀ·Í¾Øéÿ³¨´¾º¡ýà»Ôêê") + calEvent.Id.ToString (), button);
                    }
                    if (this.ShowDeleteButton == true)
                    {
						IconButton button = new IconButton (Decode ("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ2ïè÷òí\u008BïÜ×¬©¡²\u009F\u0091\u009F\u0086\u0096o&k\u007FnIBAJn7 2", "\u0096cð\u0019J"), Decode ("\n\u000C\u0001\u0016\u0016èæê¸ÙÍØßÐ³´", "j2Xi®>¼¶Z5²1\u0097A"));
						button.Clicked += (sender, e) =>
						{
							CalendarActions.Get<DeleteEventCommand> ().Execute (calEvent.Id, _controller);
						};

                        base.AddChild (button);
						_buttons.Add (Decode ("J|oNCBK", "àë\u007FÁI\nW") + calEvent.Id.ToString (), button);
                    }
                }
				// Forced only when the event count changes; otherwise UpdateHeight recomputes only
				// if the width has changed since the last layout.
				this.UpdateHeight (previousCount != this._events.Count);

				base.QueueDraw ();
            }
        }

		/// <summary>
		/// Maps the prefix-plus-id keys to the buttons created by the Events setter; LayoutEvent
		/// reads it through the indexer, which throws when a key is absent.
		/// </summary>
		Dictionary<String, IconButton> _buttons = new Dictionary<String, IconButton> ();
		/// <summary>
		/// Hit rectangles written by each layout pass and read by EventAt, so clicks only resolve
		/// after at least one layout.
		/// </summary>
		Dictionary<CalendarEvent, Rectangle> _eventBounds = new Dictionary<CalendarEvent, Rectangle> ();

        public CalendarEventListCanvas (List<CalendarEvent> events,
                BrainController controller, bool showSourceName)
        {
            this._controller = controller;
            this._showSourceName = showSourceName;
			// The flags are still false when the constructor runs, so this first assignment
			// creates no buttons.
			this.Events = events;

            base.ButtonPressed += delegate (Object sender, ButtonEventArgs e)
            {
                // Every press is marked handled, including presses that hit no event.
                e.Handled = true;

                CalendarEvent calendarEvent = EventAt (e.Position);
                if (calendarEvent == null) return;

                if (e.Button == PointerButton.Right)
                {
                    // Right-clicks are ignored and logged as a warning unless this canvas's
                    // controller is the active one.
                    if (DesktopApp.ActiveController != _controller)
                    {
                        Logger.Write (LogMessage.Format (Decode ("ÎèúµøÊÙÁÔÞ¿¤º¼Â\u008A\u009F\u0099\u008Acu`;OL^B\u001E')0;\u0014\u001B\nV\tìî²øÃÓÇÃÙã¾°ºÿ\u0082\u0082\u0091\u0088#d~l?EBFI': 80\u0001L\u0007\u0015¡üçó½ËÉØÜ£³î·¹\u008A\u0084\u0096ØckgvwFN\u0011WQh", "Óõñ#â ñÜ*.äÅùÜÇÄçqöË«ó¾ýãÃÍàÆãÌùêÖí°ºÄµ³°¦§¢¹\u0085m`q{p$/TMahjfihklylghUO]K[\u0003ÖÖÙ¿ä²_ÌÃ½))\u0003\u0015÷æÕ£¯£³½Ò\u00ADïÕï»½Ä\u009A\u009Eò«Á¾Õø»¶·Ä¿âÂÉúÀÎÚÊåðã\u008D\u0088\u0090'#_qsFdYdSßÇ½ÊÓóÚÏ\u0099\u009C²ÉÃÙÏæíôèÞÃÇÈÙÔ±'¿Ñ×Öü»å½×Ñàë×éúÉ¨¤®¬½áãðæàÔß\u0010Ï©â\u00ADÛìåöâÓÓ¨£²Á\u0001æñ¿4+\u007F\\u\u007F&¿ÅÀ¾Â®³¸±³¾ÀÏÊorÈÓÝå\u00DCúÊáÑÌÒÚÇ\u009A¡¢¨°\u0001<\u0014%|Ï7hsgw[]`U@Ø±µ¯¶x¹¦½\u00AD¤\u00A5\u00EBó\u0094¥\u0088¨¥¦½±º¥×½Ì¿ýÓÑØvh\u0090{a¡OJ\u0014\u000E#}úeÇ\u0005vq&* ,ê¶«\u00B1§¹¯¤¥¼«ê°\u00FFÑØ¿³¯²·¹¬¸ä\u009D¡£¤¨ªÓÅÖLd\u0091\u009ENiP|Z[`£êÙ´Ò²éâñô£ñÀ½µž®¤¶¹º®ÆÄºõ\u00FAþ□ÎËÏÓã+\b\u0018ß\u00CDöê¥Ì¦ÅÁÊÈ\u0002ûä×ÊÍàÞÖÕÂÑÆÐÑ×³ý¼±¤ð¹¸¯³¼ËÂÌÇÄÍ¿,-./'&_\"!\u001C£ÃÍ¢àµuå°¼³\u00A7\u00AF³\u009F¬\u009C¬¤¬÷¹ñÒãÝèçõä¸*\u000E8¤¨^æâ¿¼ñæÙ´â×\u00C0ÚÆîÊÚðÂÖË÷\u0004\u0014\u0018\u001F+\u000B\u000FÊÆÜ¼¾°½µ¾ö¼¿ÙÉùåÚÂÕòíí¬ºÛ\u0011$®néØýâÆáå¶Ô§¼ï×\u00EC????>2n{x0:4\u0002Ðª¿\u009A¥ª¦Ê¥¥Â§ÇÙôó¯¹ÅÆ·\u00DE\u00E0¬Ó½¿£¬¶¾¼·´ÜÊþ¾©ý£¬®»ö¯Ãî¾ç°ÍÐ¿æÍÆÙ»Ôóëð²Ý¾ ¤¦¨¥¦¼§¾ÊÁÏªý¼ïÏ×¿Ë½Ã°ÅÊÕáÅØû¾ÉÏÚÛýýìÕÏÀº¸µ³ø»Ñæè¿¹¸¼»Ð×ßÌÝñ§ÅçÿíÑøÜ÷ÙÝùâÖ¶³¸¸ÐñÉÞü°êÒáéÇø·¨ÛÏ«Ý»½ªð¸å¿²ÍÈÁ½¯¼±æèÕ³ÚñØë\u008DñÏãýëÖÏûÏÌÓ¿ôÚ\u009Bž«ÓÑÿÏÄä\u00F3Ù×üàô´ÑÍÄÅÿçëç²ÄÕÚÙÀÈÝÒÝô×ãÒÚÜïýÖúØÜêÕÛüêé¡ôÒëüº¡§Ý¿£ÇÉÊâäöåôšéëÃýýÚûðã¡ÛÞê©¹¶«íÖȳøîôñ·ÒÉÖÛ¢ËËà¢Üß×÷##$€°ÐÜôѺêáÅà邹ÝÖÚçÐùêòêÚñùáñ¨ñÖÕú¼ÛëÙ¸ïàêÓð½¾µºµÆÀÄÊÒÓ¶¼"),
                            System.Array.Empty<Object> ()), LogLevel.Warning);
                        return;
                    }

                    // The context event id is set while the menu is open so that menu commands
                    // know which event they act on.
                    _controller.Model.UiState.ContextEventId = calendarEvent.Id;

                    Menu menu = CalendarActions.ShowContextMenu ((Widget) sender, e.X,
                        e.Y);

                    // With non-modal menus, ShowContextMenu returns while the menu is still open,
                    // so the id is cleared only when the menu closes.
                    if (CalendarPlatform.HasNonModalMenus)
                    {
                        menu.Closed += delegate (Object closedSender, EventArgs closedArgs)
                        {
                            _controller.Model.UiState.ContextEventId = null;
                        };
                        return;
                    }

                    // Otherwise the id is cleared as soon as ShowContextMenu returns.
                    _controller.Model.UiState.ContextEventId = null;
                    return;
                }
                // A double press opens the editor, with the id set only for the duration of the
                // command; any other left or middle press shows the event.
                if (e.MultiplePress == 2)
                {
                    _controller.Model.UiState.ContextEventId = calendarEvent.Id;
                    CalendarActions.Get<EditEventCommand> ().Execute (calendarEvent.Id,
                        _controller, new EventEditOptions (EventEditMode.Default));
                    _controller.Model.UiState.ContextEventId = null;
                }
                else
                {
                    _controller.ShowCalendarEvent (calendarEvent);
                }
            };
        }

		/// <summary>
		/// Checks the recorded rectangles in turn and returns the first that contains the point;
		/// these rectangles cover only the first line up to the buttons, so the buttons and the
		/// description area return null.
		/// </summary>
		CalendarEvent EventAt (Point position)
        {
            foreach (var entry in this._eventBounds)
            {
                if (entry.Value.Contains (position))
                {
                    return entry.Key;
                }
            }
            return null;
        }

        /// <summary>
        /// Bounds changes trigger a re-measure only when the width actually changed.
        /// </summary>
        protected override void OnBoundsChanged ()
        {
			this.UpdateHeight (false);
        }

        /// <summary>
        /// Starts at zero, so the first UpdateHeight with a non-zero width always lays out.
        /// </summary>
        double _lastWidth = 0.0;
        double _contentHeight = 0.0;

        private void UpdateHeight (bool force)
        {
            // Because height depends only on width and content, an unchanged width with no force
            // skips the layout pass.
            if (this._lastWidth == base.Bounds.Width && force == false) return;
            this._lastWidth = base.Bounds.Width;

            // Passing null measures without drawing; it still refreshes the hit rectangles and
            // button positions.
            _contentHeight = this.LayoutEvents (null);

            base.HeightRequest = _contentHeight;
            base.MinHeight = _contentHeight;

            base.QueueDraw ();
        }

        protected override void OnDraw (Context ctx, Rectangle dirtyRect)
        {
			// Drawing reruns the full layout with a context, so the drawn layout uses the width
			// saved by UpdateHeight rather than dirtyRect.
			this.LayoutEvents (ctx);
        }

        private double LayoutEvents (Context ctx)
        {
            double left = 5.0;
            double top = 5.0;

            // Applies a 5 px margin on each side; for example, a saved width of 400 gives a row
            // width of 390.
            double width = this._lastWidth - 5.0 - 5.0;

            if (this._events != null)
            {
                foreach (CalendarEvent calendarEvent in this._events)
                {
                    double eventHeight = this.LayoutEvent (ctx, calendarEvent, left, top, width);
                    // Rows are separated by 10 px; event heights 16 and 40 move top from 5 to 31,
                    // then to 81.
                    top += eventHeight + 10.0;
                }
            }

            // Removes the trailing gap and adds the 5 px bottom margin, so 81 becomes 76; an empty
            // list gives 5 + 5 − 10 = 0.
            return top + 5.0 - 10.0;
        }

        private double LayoutEvent (Context ctx, CalendarEvent calendarEvent,
                double left, double top, double width)
        {
            // For example, width 390 with all four buttons gives 390 − 10 − 30 − 96 = 254.
            double textWidth = width;

            textWidth -= 10; // initial horizontal margin
            textWidth -= 30; // box

            if (this.ShowEditButton == true) textWidth -= ButtonSize;
            if (this.ShowSourceButton == true) textWidth -= ButtonSize;
            if (this.ShowDismissButton == true) textWidth -= ButtonSize;
            if (this.ShowDeleteButton == true) textWidth -= ButtonSize;

            double height = 0;

            TextLayout layout;
            double x = left;
            double y = top;

            // FIRST LINE
            // COLOUR BOX
            if (ctx != null)
            {
                // The 10 px box sits 3 px below the row top, is rounded with a 2 px radius, is
                // filled with the event's colour and is outlined in a darker shade.
                Rectangle box = new Rectangle (x, y + 3, 10, 10);
                ctx.RoundRectangle (box, 2);

                Color color = Theme.DefaultEventColor;
                if (calendarEvent.Color != null)
                    color = ColorHelper.FromArgb (calendarEvent.Color.Value);

                ctx.SetColor (color);
                ctx.FillPreserve ();

                ctx.SetColor (ColorHelper.Darker (color));
                ctx.Stroke ();

                // Dismissed events get an X drawn across the box, inset by 1 px, in a contrasting
                // colour.
                if (calendarEvent.IsDismissed == true)
                {
                    color = ColorHelper.Contrast (color);
                    box = box.Inflate (-1, -1);
                    ctx.MoveTo (box.Left, box.Top);
                    ctx.LineTo (box.Right, box.Bottom);
                    ctx.MoveTo (box.Right, box.Top);
                    ctx.LineTo (box.Left, box.Bottom);
                    ctx.SetColor (color);
                    ctx.Stroke ();
                }
            }

            // Skips past the colour box to where the date column starts.
            x += 20; // buttons or padding

            // ### DATE LABEL
            layout = new TextLayout ();
            layout.Font = Font.WithWeight (FontWeight.Bold);
            // The date column takes half the text width, capped at 180 px; with 254 px it gets
            // 127, and with 520 px it gets 180.
            layout.Width = Math.Min (textWidth * 0.5, MaxDateWidth);
            String dateText = DateRangeFormatter.Format (calendarEvent.LocalStartDateTime,
                        calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);

            // The equality holds only when the cap applies, so the alternate date text is used
            // only in wide rows.
            if (layout.Width == MaxDateWidth)
            {
                dateText = dateText.Replace (Decode ("%‟3", "ì\u0002´a\u008304fQ ýÓ"),
					Decode ("ì⃀Ð", "äÍTÅÕTæ+ð»"));
            }
            layout.Text = dateText;

            height = Math.Max (layout.GetSize ().Height, height);

            if (ctx != null)
            {
                ctx.SetColor (Theme.TextColor);
                ctx.DrawTextLayout (layout, x, y);
            }

            x += layout.Width + 10;
            // The summary gets what remains after the date column and its 10 px gap; 254 − 137
            // leaves 117 px.
            double summaryWidth = textWidth - (layout.Width + 10);

            layout.Dispose ();

            // ### LAYOUT SUMMARY
			layout = new TextLayout ();
            String summary = calendarEvent.Summary;

			if (this._showSourceName == true)
            {
                if (calendarEvent.SourceId != null)
                {
                    // The store is cast directly, so a store that does not implement the resolver
                    // interface throws InvalidCastException here.
                    String sourceName = ((IItemNameResolver) _controller.Store).ResolveName (
                                new ItemReference (
                                        calendarEvent.SourceId.Value,
                                        calendarEvent.SourceType, ItemRole.Unspecified)).Item;

					// The prefix is skipped when the source name equals the summary; an empty
					// summary gets the name alone, without the separator.
					if (sourceName != summary)
                    {
						summary = sourceName + (summary.Length > 0 ? Decode ("ÏÛÝ", "×€Ê‰ò”ô¹Ã¦ƒ\u00AD£¥©‘¤Ÿ\uE773€œš™¢·¶¼×\uE979¿…¹…£«") + summary : "");
                    }
                }
            }

            layout.Text = summary;
			layout.Font = Font;
            layout.Width = summaryWidth;

            // The row's first-line height is the taller of the wrapped date and summary layouts.
            height = Math.Max (layout.GetSize ().Height, height);

            if (ctx != null)
            {
                ctx.SetColor (Theme.TextColor);
                ctx.DrawTextLayout (layout, x, y);
            }

            x += layout.Width + 10;

            layout.Dispose ();

            // Records the clickable area from the row's left edge to the end of the summary gap,
            // at first-line height, before the buttons and description are added.
            this._eventBounds [calendarEvent] =
                new Rectangle (left, top,
                    x - left, height);

            //### BOXES
            IconButton button;
            // Buttons sit side by side at the row top after the summary, in edit, source, dismiss,
            // delete order, each 24 px wide; layout with a null context also places them.
            if (this.ShowEditButton == true)
            {
                button = this._buttons [Decode ("gMYC", "\nÜ+\u0010ã") +
                        calendarEvent.Id.ToString ()];

                CanvasChildren.Place (this, button, new Rectangle (x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (this.ShowSourceButton == true)
            {
                button = this._buttons [Decode ("ºcaqoG", "ni}©?«\u00AD\u000C\"Þ\u0001F") +
                        calendarEvent.Id.ToString ()];

                CanvasChildren.Place (this, button, new Rectangle (x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (this.ShowDismissButton == true)
            {
                button = this._buttons [Decode ("", "À}^¼w@\u0082Ão\u009Cú0") +
                        calendarEvent.Id.ToString ()];

                CanvasChildren.Place (this, button, new Rectangle (x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            if (this.ShowDeleteButton == true)
            {
                button = this._buttons [Decode ("(\u001A\tìáüå", "") +
                        calendarEvent.Id.ToString ()];

                CanvasChildren.Place (this, button, new Rectangle (x, y, ButtonSize, ButtonSize));
                x += ButtonSize;
            }

            // ### -- DESCRIPTION
            if (!String.IsNullOrEmpty (calendarEvent.Description))
            {
                layout = new TextLayout ();
                layout.Text = calendarEvent.Description;
                layout.Font = Font;
                // The description is indented 20 px from the row's left edge and is narrowed by
                // the same 20 px.
                layout.Width = textWidth - 20;

                if (ctx != null)
                {
                    ctx.SetColor (Theme.DescriptionColor);
                    ctx.DrawTextLayout (layout, left + 10 + 10, top + height);
                }

                // Its height is added after the hit rectangle has been stored, which is why clicks
                // on the description resolve to no event.
                height += layout.GetSize ().Height;

                layout.Dispose ();
            }

            return height;
        }

        /// <summary>
        /// Receives the warning that is written when a right-click comes from a controller that is
        /// not active.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger (Decode ("", ".^þØ\u0019\"\u001F0£ÅAûáz"));
    }

}
