/*
 * Draws a month calendar with a header, previous and next arrows, a row of day initials and a
 * six-week grid of day cells, and turns mouse clicks into month navigation or date selection.
 * UpdateLayout is the single place that turns the widget's bounds, the selected date and the month
 * offset into cell rectangles and the first date of the grid. OnDraw and the click handler both
 * read those cached results, so anything that changes size, date, offset or first weekday must
 * call UpdateLayout before QueueDraw. Selection changes reach listeners through the DateSelected
 * delegate.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	using System;
	using System.Linq;
	using Xwt;
	using Xwt.Drawing;

	public class CalendarCanvas : Canvas
	{
		private DayOfWeek firstDayOfWeek;
		/// <summary>
		/// Months between the selected date's month and the month on screen; the arrows move it by
		/// one, and assigning SelectedDate resets it to 0.
		/// </summary>
		private int monthOffset;
		/// <summary>
		/// False until SelectedDate is first assigned; that first assignment always applies, even
		/// for today's date, but never raises DateSelected.
		/// </summary>
		private bool dateInitialized;

		public System.EventHandler<DateSelectedEventArgs>
			DateSelected;

		/// <summary>
		/// Filled by UpdateLayout and hit-tested by the click handler; the arrow rectangles sit to
		/// the left and right of the header.
		/// </summary>
		private Rectangle headerBounds;
		private Rectangle previousBounds;
		private Rectangle nextBounds;

		public DayOfWeek FirstDayOfWeek
		{
			get
			{
				return this.firstDayOfWeek;
			}

			// The grid's first date depends on the first weekday, so the layout is rebuilt here as
			// well as redrawn.
			set
			{
				this.firstDayOfWeek = value;
				this.UpdateLayout();
				this.QueueDraw();
			}
		}

		public bool AllowReselect
		{
			get;
			set;
		}

		public bool DrawLeftBorder
		{
			get;
			set;
		}

		public bool DrawTopBorder
		{
			get;
			set;
		}

		public bool DrawRightBorder
		{
			get;
			set;
		}

		public bool DrawBottomBorder
		{
			get;
			set;
		}

		public DateTime SelectedDate
		{
			get
			{
				return this.selectedDate;
			}

			set
			{
				// Only the date part is compared, so assigning the same day with a different time
				// after initialization does nothing.
				if (!this.dateInitialized || this.selectedDate != value.Date)
				{
					this.selectedDate = value.Date;
					this.monthOffset = 0;
					this.UpdateLayout();
					this.QueueDraw();

					if (this.dateInitialized)
					{
						this.OnDateSelected();
					}

					this.dateInitialized = true;
				}
			}
		}

		private DateTime selectedDate = DateTime.Now.Date;
		private DateTime monthStart;
		private DateTime gridStart;
		private Rectangle[] dayNameBounds = new Rectangle[7];
		/// <summary>
		/// Six rows of seven cells; cell i always shows gridStart plus i days, which both OnDraw
		/// and the click handler rely on.
		/// </summary>
		private Rectangle[] dayBounds = new Rectangle[42];

		public CalendarCanvas(
			DayOfWeek firstDayOfWeek)
		{
			// The field initializers for selectedDate and the arrays have already run, so the
			// UpdateLayout triggered by this setter has data to work with.
			this.FirstDayOfWeek = firstDayOfWeek;

			this.BoundsChanged += (
				sender,
				e) =>
				{
					this.UpdateLayout();
					this.QueueDraw();
				};

			this.ButtonPressed += (
				sender,
				e) =>
				{
					// Clicks are consumed wherever they land, including outside every cell.
					e.Handled = true;

					bool redraw = false;

					if (this.nextBounds.Contains(e.Position))
					{
						this.monthOffset += 1;
						redraw = true;
					}
					else if (this.previousBounds.Contains(e.Position))
					{
						this.monthOffset -= 1;
						redraw = true;
					}
					else
					{
						for (var i = 0 ; i < this.dayBounds.Length ; i++)
						{
							if (this.dayBounds[i].Contains(e.Position))
							{
								var date =
									this.gridStart + TimeSpan.FromDays(i);

								// Clicking the already selected day raises DateSelected only when
								// AllowReselect is set; otherwise it does nothing.
								if (date == this.SelectedDate)
								{
									if (!this.AllowReselect)
									{
										break;
									}

									this.OnDateSelected();
									break;
								}

								// Assigning through the property resets monthOffset, so clicking a
								// grey day from a neighbouring month moves the view to that month.
								this.SelectedDate = date;
								break;
							}
						}
					}

					if (redraw)
					{
						this.UpdateLayout();
						this.QueueDraw();
					}
				};
		}

		private void UpdateLayout()
		{
			Rectangle bounds = this.Bounds;
			double headerRatio = 0.14634146341463417;
			this.headerBounds = bounds;
			// For a 300 by 200 widget the header is floor(200 * ratio) = 29 high and 242 wide,
			// starting at X 29, with each arrow a 29 by 29 square beside it.
			this.headerBounds.Height = Math.Floor(this.headerBounds.Height * headerRatio);
			this.headerBounds.X += this.headerBounds.Height;
			this.headerBounds.Width -= this.headerBounds.Height * 2;
			this.previousBounds = this.headerBounds;
			this.nextBounds = this.headerBounds;
			this.previousBounds.Width = this.headerBounds.Height;
			this.previousBounds.X -= this.headerBounds.Height;
			this.nextBounds.Width = this.headerBounds.Height;
			this.nextBounds.X = this.headerBounds.Right;
			bounds = base.Bounds;
			bounds.Height -= this.headerBounds.Height;
			bounds.Y += this.headerBounds.Height;
			// Continuing the example: 171 of height remain below the header, the margin is
			// round(3.42) = 3, giving rows of floor(168 / 7) = 24 and columns of floor(294 / 7) =
			// 42.
			int margin = (int)Math.Round(bounds.Height * .02);
			bounds.Height -= margin;
			bounds.Width -= margin * 2;
			bounds.X += margin;
			double rh = Math.Floor(bounds.Height / 7);
			double cw = Math.Floor(bounds.Width / 7);
			// Any pixels lost to flooring are split evenly on both sides so the grid stays
			// centred.
			bounds.Y += Math.Floor((bounds.Height - rh * 7) / 2);
			bounds.X += Math.Floor((bounds.Width - cw * 7) / 2);

			for (int i = 0 ; i < 7 ; i++)
			{
				for (int j = 0 ; j < 7 ; j++)
				{
					Rectangle cell = new Rectangle();
					cell.X = bounds.X + j * cw;
					cell.Y = bounds.Y + i * rh;
					cell.Width = cw;
					cell.Height = rh;

					if (i == 0)
					{
						this.dayNameBounds[j] = cell;
					}
					else
					{
						this.dayBounds[(i - 1) * 7 + j] = cell;
					}
				}
			}

			// Subtracting Day - 1 days yields the first of the selected month before the offset is
			// applied.
			this.monthStart = this.selectedDate;
			this.monthStart -=
				TimeSpan.FromDays(this.monthStart.Day - 1);
			this.monthStart =
				this.monthStart.AddMonths(this.monthOffset);
			this.gridStart = this.monthStart;

			// Steps back at most six days, so the grid opens on FirstDayOfWeek; a Wednesday month
			// start with Monday first gives a grid two days earlier.
			while (this.gridStart.DayOfWeek != this.FirstDayOfWeek)
			{
				this.gridStart -= TimeSpan.FromDays(1);
			}
		}

		protected override void OnDraw(Context ctx, Rectangle dirtyRect)
		{
			// The font is set on the widget itself, bold for the header and day initials, then
			// back to normal for the day numbers.
			this.Font = this.Font.WithWeight(FontWeight.Bold);
            ctx.SetColor(_x__xx__xx__xxxx_xx__x_.Text);
			_x_x_x_x_x_xxx_xx_____x.____xxxx____x_x_x_x_xxxx(ctx, this,
				this.headerBounds,
				this.monthStart.ToString(
					Decode("cxq\u000Ej(!&\u001F", "+|=Ib\tü¡8Kj~o")), 12);
			// Each arrow is a filled triangle inset 6 pixels, pointing left for previous and right
			// for next.
			Rectangle bounds = this.previousBounds.Inflate(-6, -6);
			ctx.MoveTo(bounds.X, bounds.Center.Y);
			ctx.LineTo(bounds.Center.X, bounds.Top);
			ctx.LineTo(bounds.Center.X, bounds.Bottom);
			ctx.ClosePath();
			ctx.Fill();
			bounds = this.nextBounds.Inflate(-6, -6);
			ctx.MoveTo(bounds.Right, bounds.Center.Y);
			ctx.LineTo(bounds.Center.X, bounds.Top);
			ctx.LineTo(bounds.Center.X, bounds.Bottom);
			ctx.ClosePath();
			ctx.Fill();
			DateTime day = this.gridStart;
			ctx.SetColor(_x__xx__xx__xxxx_xx__x_.DisabledText);

			// Because gridStart falls on FirstDayOfWeek, the seven initials line up with the
			// grid's columns.
			foreach (Rectangle cellBounds in this.dayNameBounds)
			{
				string dayName =
					day.ToString(
						Decode("p\u007FF", "")).Substring(0, 1);
				_x_x_x_x_x_xxx_xx_____x.____xxxx____x_x_x_x_xxxx(ctx, this, cellBounds,
					dayName, 8);
				day += TimeSpan.FromDays(1);
			}

			this.Font = this.Font.WithWeight(FontWeight.Normal);
			day = this.gridStart;

			foreach (Rectangle cellBounds in this.dayBounds)
			{
				// Days of the displayed month are coloured by weekend or weekday; days from
				// adjacent months use the disabled colour.
				if (day.Month == this.monthStart.Month)
				{
					if (day.DayOfWeek == DayOfWeek.Saturday ||
						day.DayOfWeek == DayOfWeek.Sunday)
					{
						ctx.SetColor(_x__xx__xx__xxxx_xx__x_._x___x__x_xxxxx___x_x_xx);
					}
					else
					{
						ctx.SetColor(_x__xx__xx__xxxx_xx__x_.Text);
					}
				}
				else
				{
					ctx.SetColor(_x__xx__xx__xxxx_xx__x_.DisabledText);
				}

				// The selected cell is filled and its number drawn in the background colour; the
				// equality holds because both values are midnight dates.
				if (day == this.selectedDate)
				{
					ctx.SetColor(_x__xx__xx__xxxx_xx__x_._x_xxxxxx_xxxx_x____x_x_);
					ctx.Rectangle(cellBounds);
					ctx.Fill();
					ctx.SetColor(_x__xx__xx__xxxx_xx__x_.Background);
				}

				_x_x_x_x_x_xxx_xx_____x.____xxxx____x_x_x_x_xxxx(ctx, this, cellBounds,
					day.Day.ToString(), 12);

				// Today's cell gets an outline drawn after its number.
				if (day.Date == DateTime.Now.Date)
				{
					ctx.SetColor(_x__xx__xx__xxxx_xx__x_._______x___x___xxx_xxx_);
					ctx.Rectangle(cellBounds);
					ctx.Stroke();
				}

				day += TimeSpan.FromDays(1);
			}

			ctx.SetColor(_x__xx__xx__xxxx_xx__x_.Separator);

			if (this.DrawLeftBorder)
			{
				ctx.MoveTo(this.Bounds.Left, this.Bounds.Bottom);
				ctx.LineTo(this.Bounds.Left, this.Bounds.Top);
				ctx.Stroke();
			}

			if (this.DrawTopBorder)
			{
				ctx.MoveTo(this.Bounds.Left, this.Bounds.Top);
				ctx.LineTo(this.Bounds.Right, this.Bounds.Top);
				ctx.Stroke();
			}

			if (this.DrawRightBorder)
			{
				ctx.MoveTo(this.Bounds.Right, this.Bounds.Bottom);
				ctx.LineTo(this.Bounds.Right, this.Bounds.Top);
				ctx.Stroke();
			}

			if (this.DrawBottomBorder)
			{
				ctx.MoveTo(this.Bounds.Left, this.Bounds.Bottom);
				ctx.LineTo(this.Bounds.Right, this.Bounds.Bottom);
				ctx.Stroke();
			}
		}

		/// <summary>
		/// Sums the first four key characters into one 16-bit char, then XORs each text character
		/// with (that value + 7 * index) mod 255; applying it again with the same key restores the
		/// input.
		/// </summary>
		private static string Decode(
			string text,
			string key)
		{
			var c = (char)(
				key[0] +
				key[1] +
				key[2] +
				key[3]
				);
			var chrs = text.ToCharArray();

			for (var i = 0 ; i < chrs.Length ; i++)
			{
				chrs[i] = (char)(chrs[i] ^ ((c + i * 7) % 255));
			}

			return new string(chrs);
		}

		/// <summary>
		/// Does nothing when no handler is attached; otherwise passes the current selectedDate.
		/// </summary>
		private void OnDateSelected()
		{
			if (this.DateSelected != null)
			{
				var rc =
					new DateSelectedEventArgs
					{
						Date = this.selectedDate
					};

				this.DateSelected.Invoke(this, rc);
			}
		}

		public class DateSelectedEventArgs : System.EventArgs
		{
			public DateTime Date
			{
				get;
				set;
			}
		}
	}
}
