/*
 * Draws the timeline's time header and works out the header and chart rectangles from the current
 * zoom, pixelsPerDay. It first derives heights for the year, month, day and hour rows and stacks
 * them top-down or bottom-up according to headerAtBottom. The header and chart rectangles are then
 * stored in headerBounds and chartBounds. Separate loops walk years, months, days and hours from
 * visibleStart to visibleEnd, mapping each boundary with DateToPixel and drawing labels through
 * DrawLabel and ticks through the shared PathBuilder. Row separators and a vertical line at
 * currentTime are drawn last.
 */
using System;

namespace WelreLio.Client.Timeline
{
	public partial class TimelineController : WelreLio.Stage.IStageController
	{
		/// <summary>
		/// Canvas fill colour, stroke colour and stroke width are overwritten many times here, so
		/// each draw call below relies on the values set just before it rather than on anything a
		/// caller set.
		/// </summary>
		private void DrawTimeHeader()
		{
			Canvas.FillColor = WelreLio.Stage.StageColors.Background;
			Canvas.StrokeColor = WelreLio.Stage.StageColors.Foreground;
			Canvas.StrokeWidth = 2f;
			// The visible range is captured before anything else because every loop below starts
			// from visibleStart's date and stops at visibleEnd.
			this.visibleStart = this.PixelToDate(0f);
			this.visibleEnd = this.PixelToDate(Canvas.Width);
			// Each row height comes from Ramp applied to an offset of pixelsPerDay. The year and
			// day rows share the offset 4 and the last argument 11, while the month and hour rows
			// share 75, which pairs a coarser row with a finer one as the zoom changes.
			float yearRowHeight = (float)WelreLio.Stage.MathUtil.Ramp(this.pixelsPerDay - 4.0, 12.0, -12.0, 11.0);
			float monthRowHeight = (float)WelreLio.Stage.MathUtil.Ramp(this.pixelsPerDay - 75.0, 12.0, -12.0, 75.0);
			float dayRowHeight = (float)WelreLio.Stage.MathUtil.Ramp(this.pixelsPerDay - 4.0, 0.0, 12.0, 11.0);
			float hourRowHeight = (float)WelreLio.Stage.MathUtil.Ramp(this.pixelsPerDay - 75.0, 0.0, 12.0, 75.0);
			float totalRowHeight = yearRowHeight + monthRowHeight + dayRowHeight + hourRowHeight;
			float headerTop;
			if (this.headerAtBottom)
			{
				// When the header is at the bottom, it is placed so that all rows plus the border
				// fit above the canvas's lower edge.
				headerTop = Canvas.Height - totalRowHeight - TimelineController.Layout.BorderWidth;
			}
			else
			{
				headerTop = TimelineController.Layout.BorderWidth;
			}
			// The header stops short of the scroll bar and reaches from headerTop down to the
			// canvas bottom. The four row rectangles start from header's values and are narrowed
			// in the branches below.
			global::CoreFx.System.Drawing.Rectangle header = new global::CoreFx.System.Drawing.Rectangle(0f, headerTop, Canvas.Width - this.scrollBarWidth, Canvas.Height - headerTop);
			this.headerBounds = header;
			global::CoreFx.System.Drawing.Rectangle yearRow = header;
			global::CoreFx.System.Drawing.Rectangle monthRow = header;
			global::CoreFx.System.Drawing.Rectangle dayRow = header;
			global::CoreFx.System.Drawing.Rectangle hourRow = header;
			global::CoreFx.System.Drawing.Rectangle chartArea = new global::CoreFx.System.Drawing.Rectangle(0f, 0f, Canvas.Width, Canvas.Height);
			if (this.headerAtBottom)
			{
				// For a bottom header the rows stack from the hour row down through the day, month
				// and year rows, and the chart area ends where the hour row begins.
				hourRow.Height = hourRowHeight;
				dayRow.Top = hourRow.Bottom;
				dayRow.Height = dayRowHeight;
				monthRow.Top = dayRow.Bottom;
				monthRow.Height = monthRowHeight;
				yearRow.Top = monthRow.Bottom;
				yearRow.Height = yearRowHeight;
				chartArea.Height = hourRow.Y - chartArea.Y;
			}
			else
			{
				// For a top header the rows stack from the year row down to the hour row, and the
				// chart area begins below the hour row.
				yearRow.Height = yearRowHeight;
				monthRow.Top = yearRow.Bottom;
				monthRow.Height = monthRowHeight;
				dayRow.Top = monthRow.Bottom;
				dayRow.Height = dayRowHeight;
				hourRow.Top = dayRow.Bottom;
				hourRow.Height = hourRowHeight;
				chartArea.Top = hourRow.Bottom;
				chartArea.Height = chartArea.Bottom - hourRow.Bottom;
			}
			// Only a chartAreaRatio share of the room above 12 pixels is kept, with 12 pixels as a
			// floor. For example, 212 pixels of room at ratio 0.5 gives (212 - 12) * 0.5 + 12 =
			// 112.
			float chartHeight = (chartArea.Height - 12f) * (float)this.chartAreaRatio + 12f;
			if (this.headerAtBottom)
			{
				// With the header at the bottom, the shortened chart keeps its bottom edge against
				// the header, so its top edge moves down.
				chartArea.Top = chartArea.Bottom - chartHeight;
				chartArea.Height = chartHeight;
			}
			else
			{
				chartArea.Height = chartHeight;
			}
			this.chartBounds = chartArea;
			Canvas.StrokeWidth = 0f;
			Canvas.FillColor = TimelineController.Palette.HeaderBackground;
			Canvas.FillRectangle(header, 0f, 0f).OnLayer(0);
			Canvas.StrokeWidth = 0.5f;
			Canvas.StrokeColor = TimelineController.Palette.GridLine;
			Canvas.FillColor = WelreLio.Stage.StageColors.Background;
			Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(header.Left, header.Top).LineTo(header.Left, header.Bottom).MoveTo(header.Right, header.Top).LineTo(header.Right, header.Bottom).Build()).OnLayer(14);
			if (TimelineController.Layout.BorderWidth > 0f)
			{
				Canvas.StrokeWidth = TimelineController.Layout.BorderWidth;
				Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(0f, headerTop).LineTo(Canvas.Width, headerTop).Build()).OnLayer(6);
			}
			// yearFade drives a cross-fade. The year row is drawn at alpha 1 - yearFade, and month
			// labels later append the year at alpha yearFade. The year row loop is skipped
			// entirely once yearFade reaches 1.
			float yearFade = (float)WelreLio.Stage.MathUtil.Ramp(this.pixelsPerDay - 5.800000190734863, 0.0, 1.0, 5.0);
			if (yearFade < 1f)
			{
				DateTime year = this.visibleStart.Date;
				Canvas.FillColor = WelreLio.Stage.StageColors.WithAlpha((int)((1f - yearFade) * 255f), TimelineController.Palette.Year);
				// This steps back to 1 January. For example, 15 March in a non-leap year is day
				// 74, so it moves back 73 days.
				year += TimeSpan.FromDays(-(year.DayOfYear - 1));
				while (year < this.visibleEnd)
				{
					float yearStart = this.DateToPixel(year);
					// 31 December plus one day is 1 January of the following year, so each pass of
					// the loop covers exactly one calendar year.
					DateTime nextYear = new DateTime(year.Year, 12, 31) + TimeSpan.FromDays(1.0);
					float yearEnd = this.DateToPixel(nextYear);
					// Clamping the label span to the canvas keeps a partly scrolled-off year's
					// label on screen. For example, a year starting at pixel -50 gets labelLeft 2.
					float labelLeft = Math.Max(yearStart + 2f, 2f);
					float labelRight = Math.Min(yearEnd - 2f, Canvas.Width - 2f);
					if (TimelineController.LabelSettings.LeftAligned)
					{
						this.DrawLabel(year.Year.ToString(), labelLeft, WelreLio.Stage.Geometry.Center(yearRow).Y, -1, 0, yearRow.Height * 1f, TimelineController.Fonts.Year, new double?(labelRight - labelLeft), true, true, 0f, null);
					}
					else
					{
						this.DrawLabel(year.Year.ToString(), (labelLeft + labelRight) / 2f, WelreLio.Stage.Geometry.Center(yearRow).Y, 0, 0, yearRow.Height * 1f, TimelineController.Fonts.Year, new double?(labelRight - labelLeft), true, true, 0f, null);
					}
					year = nextYear;
				}
			}
			// Below this zoom threshold, no month labels are drawn.
			if (this.pixelsPerDay >= 0.5220000147819519)
			{
				DateTime month = this.visibleStart.Date;
				// This moves back to the first of the month, so the first month drawn may begin
				// off screen.
				month += TimeSpan.FromDays(-(month.Day - 1));
				while (month < this.visibleEnd)
				{
					float monthStart = this.DateToPixel(month);
					// Adding DaysInMonth days lands on the first of the next month, and February
					// in a leap year is included correctly.
					DateTime nextMonth = month + TimeSpan.FromDays(DateTime.DaysInMonth(month.Year, month.Month));
					float monthEnd = this.DateToPixel(nextMonth);
					Canvas.FillColor = TimelineController.Palette.Month;
					float labelLeft = Math.Max(monthStart + 2f, header.Left + 2f);
					float labelRight = Math.Min(monthEnd - 2f, header.Right - 2f);
					float labelWidth = labelRight - labelLeft;
					// At the narrowest month zoom, only the first character of the formatted month
					// is drawn, and no width limit is passed.
					if (this.pixelsPerDay < 1.3920001983642578)
					{
						string text = month.ToString(this.DecodeString("52Ë", ""));
						text = text.Substring(0, 1);
						if (TimelineController.LabelSettings.LeftAligned)
						{
							this.DrawLabel(text, labelLeft, WelreLio.Stage.Geometry.Center(monthRow).Y, -1, 0, monthRow.Height * 1f, TimelineController.Fonts.Month, default(double?), false, true, 0f, null);
						}
						else
						{
							this.DrawLabel(text, (labelLeft + labelRight) / 2f, WelreLio.Stage.Geometry.Center(monthRow).Y, 0, 0, monthRow.Height * 1f, TimelineController.Fonts.Month, default(double?), false, true, 0f, null);
						}
					}
					else
					{
						string monthText;
						if (this.pixelsPerDay >= 4.640000343322754)
						{
							monthText = month.ToString(this.DecodeString("¯¤½º³", "¯_\u001B¸4J\u0084=\u000FM"));
						}
						else
						{
							monthText = month.ToString(this.DecodeString("", "Ã|k\u001E'w"));
						}
						TimelineController.LabelResult result = this.DrawLabel(monthText, labelLeft, WelreLio.Stage.Geometry.Center(monthRow).Y, -1, 0, monthRow.Height * 1f, TimelineController.Fonts.Month, new double?(labelWidth), false, true, 0f, null);
						// The year is appended only while yearFade is above zero and the month
						// text was drawn untruncated. It starts right after the month text and
						// gets only the width left over.
						if (yearFade > 0f && !result.Truncated)
						{
							Canvas.FillColor = WelreLio.Stage.StageColors.WithAlpha((int)(yearFade * 255f), TimelineController.Palette.Month);
							this.DrawLabel(this.DecodeString("4", "") + string.Format("{0}", month.Year), labelLeft + result.Size.Width, WelreLio.Stage.Geometry.Center(monthRow).Y, -1, 0, monthRow.Height * 1f, TimelineController.Fonts.Month, new double?(labelWidth - result.Size.Width), false, true, 0f, null);
						}
					}
					month = nextMonth;
				}
			}
			// Every visible day is visited, with the fill chosen by weekday or weekend before its
			// label is drawn.
			DateTime day = this.visibleStart.Date;
			while (day < this.visibleEnd)
			{
				float dayStart = this.DateToPixel(day);
				DateTime nextDay = day + TimeSpan.FromDays(1.0);
				float dayEnd = this.DateToPixel(nextDay);
				if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
				{
					Canvas.FillColor = TimelineController.Palette.Weekend;
				}
				else
				{
					Canvas.FillColor = TimelineController.Palette.Weekday;
				}
				float labelLeft = Math.Max(dayStart + 2f, header.Left + 2f);
				float labelRight = Math.Min(dayEnd, header.Right - 2f);
				// Day labels appear only from this zoom upward. Higher pixelsPerDay thresholds
				// choose other formats, and centred labels sit at dayStart plus half a day's
				// width.
				if (this.pixelsPerDay >= 17.400001525878906)
				{
					float fontSize = dayRow.Height * 1f;
					float labelWidth = labelRight - labelLeft;
					string dayText;
					if (this.pixelsPerDay >= 232.00001525878906)
					{
						dayText = day.ToString(this.DecodeString("", "ÞkFÙ\u0012·¶jº"));
						this.DrawLabel(dayText, labelLeft, WelreLio.Stage.Geometry.Center(dayRow).Y, -1, 0, fontSize, TimelineController.Fonts.Day, new double?(labelWidth), false, true, 0f, null);
					}
					else if (this.pixelsPerDay >= 116.00000762939453)
					{
						dayText = day.ToString(this.DecodeString("$#*y|.'<X\u001Bª\u00ADíâÛÐ", "å\u0014ÛjKH"));
						this.DrawLabel(dayText, labelLeft, WelreLio.Stage.Geometry.Center(dayRow).Y, -1, 0, fontSize, TimelineController.Fonts.Day, new double?(labelWidth), false, true, 0f, null);
					}
					else if (this.pixelsPerDay >= 58.000003814697266)
					{
						if (TimelineController.LabelSettings.LeftAligned)
						{
							dayText = day.ToString(this.DecodeString("\u0008SW¡ìëò", "õMgÁ\u00A0"));
							this.DrawLabel(dayText, labelLeft, WelreLio.Stage.Geometry.Center(dayRow).Y, -1, 0, fontSize, TimelineController.Fonts.Day, new double?(labelWidth), false, true, 0f, null);
						}
						else
						{
							dayText = day.ToString(this.DecodeString("êµ±\u0083ÎÕÜ", "èûÌÜ?"));
							this.DrawLabel(dayText, dayStart + this.pixelsPerDay / 2.0, WelreLio.Stage.Geometry.Center(dayRow).Y, 0, 0, fontSize, TimelineController.Fonts.Day, new double?(labelWidth), false, true, 0f, null);
						}
					}
					else
					{
						if (TimelineController.LabelSettings.LeftAligned)
						{
							string dayNumber = day.Day.ToString();
							this.DrawLabel(dayNumber, labelLeft, WelreLio.Stage.Geometry.Center(dayRow).Y, -1, 0, fontSize, TimelineController.Fonts.Day, new double?(labelWidth), false, true, 0f, null);
						}
						else
						{
							string dayNumber = day.Day.ToString();
							this.DrawLabel(dayNumber, dayStart + this.pixelsPerDay / 2.0, WelreLio.Stage.Geometry.Center(dayRow).Y, 0, 0, fontSize, TimelineController.Fonts.Day, new double?(labelWidth), false, true, 0f, null);
						}
					}
				}
				// A tick is drawn for every day at high zoom, for Sundays only at medium zoom, and
				// for the first of each month at any zoom.
				if (this.pixelsPerDay >= 9.280000686645508 || (day.DayOfWeek == DayOfWeek.Sunday && this.pixelsPerDay >= 2.320000171661377) || day.Day == 1)
				{
					// Tick strength is 1 for 1 January and for the first of any month, 0.75 for a
					// Sunday and 0.5 otherwise. Below 9.28 pixels per day it is halved, so a
					// Sunday at 5 pixels per day gets 0.375.
					float tickStrength = (day.DayOfYear == 1) ? 1f : ((day.Day == 1) ? 1f : ((day.DayOfWeek == DayOfWeek.Sunday) ? 0.75f : 0.5f));
					if (this.pixelsPerDay < 9.280000686645508)
					{
						tickStrength *= 0.5f;
					}
					Canvas.StrokeWidth = tickStrength;
					Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(dayStart, dayRow.Y).LineTo(dayStart, dayRow.Bottom).Build()).OnLayer(4);
					// Year and month starts also carry a width-1 tick through the year and month
					// rows.
					if (day.DayOfYear == 1)
					{
						Canvas.StrokeWidth = 1f;
						Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(dayStart, yearRow.Top).LineTo(dayStart, yearRow.Bottom).Build()).OnLayer(4);
					}
					if (day.Day == 1)
					{
						Canvas.StrokeWidth = 1f;
						Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(dayStart, monthRow.Top).LineTo(dayStart, monthRow.Bottom).Build()).OnLayer(4);
					}
				}
				if (this.pixelsPerDay >= 9.280000686645508)
				{
					if (day.DayOfWeek == DayOfWeek.Sunday || day.DayOfWeek == DayOfWeek.Saturday)
					{
						Canvas.StrokeWidth = 0.5f;
						Canvas.StrokeColor = TimelineController.Palette.Weekend;
						// Weekend days get a line along the top of the hour row. The stroke colour
						// is set back to GridLine afterwards because later ticks use whatever
						// colour Canvas holds.
						Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(dayStart, hourRow.Y + 0.5f).LineTo(this.DateToPixel(day + TimeSpan.FromDays(1.0)), hourRow.Y + 0.5f).Build()).OnLayer(4);
						Canvas.StrokeColor = TimelineController.Palette.GridLine;
					}
				}
				day += TimeSpan.FromDays(1.0);
				// When the day row has no height, the loop jumps ahead to the next first of a
				// month. Only the first visible day and month starts are then visited, not every
				// day.
				if (dayRow.Height == 0f)
				{
					while (day.Day != 1)
					{
						day += TimeSpan.FromDays(1.0);
					}
				}
			}
			// Hour ticks and labels are drawn only when the hour row has height.
			if (hourRow.Height > 0f)
			{
				DateTime hour = this.visibleStart.Date;
				while (hour < this.visibleEnd)
				{
					float hourStart = this.DateToPixel(hour);
					DateTime nextHour = hour + TimeSpan.FromHours(1.0);
					float hourEnd = this.DateToPixel(nextHour);
					float tickStrength = 0.25f;
					// Hours 0 and 12 get a tick of 0.25 * 4 = 1, and every other hour gets 0.25.
					if (hour.Hour % 12 == 0)
					{
						tickStrength *= 4f;
					}
					Canvas.StrokeWidth = tickStrength;
					float tickLength = hourRow.Height;
					Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(hourStart, hourRow.Y).LineTo(hourStart, hourRow.Y + tickLength).Build()).OnLayer(5);
					if (this.pixelsPerDay >= 174.00001525878906)
					{
						// With CompressNight set, hours before 6 and from 22 onward choose their
						// format from 30% of pixelsPerDay. For example, at 1000 pixels per day
						// 23:00 scales to 300, which is below 348, so its font is halved and its
						// padding drops to 0.7.
						bool isNight = TimelineController.HourSettings.CompressNight && (hour.Hour < 6 || hour.Hour >= 22);
						float rowFontSize = hourRow.Height * 1f;
						float hourWidth = hourEnd - hourStart;
						Canvas.FillColor = TimelineController.Palette.Hour;
						double scale = isNight ? (this.pixelsPerDay * 0.3) : this.pixelsPerDay;
						float fontSize = rowFontSize;
						float padding = 2f;
						string hourText;
						if (scale >= 812.0000610351562)
						{
							hourText = hour.ToString(this.DecodeString("ªé¤£", "")).ToLower();
						}
						else if (scale >= 464.0000305175781)
						{
							hourText = hour.ToString(this.DecodeString("E@", "\u0096X¹\u0084²å]©Ú")).ToLower();
						}
						else
						{
							if (scale < 348.0000305175781)
							{
								fontSize *= 0.5f;
								padding *= 0.35f;
							}
							hourText = hour.ToString(this.DecodeString("\u0083\u0086", "ªFß\u001BÙ_ÜYMör_"));
							// The last character of the formatted hour text is dropped.
							hourText = hourText.Substring(0, hourText.Length - 1);
						}
						float labelLeft = Math.Max(hourStart + padding, header.Left + padding);
						float labelRight = Math.Min(hourEnd - padding, header.Right - padding);
						if (TimelineController.LabelSettings.LeftAligned)
						{
							this.DrawLabel(hourText, labelLeft, WelreLio.Stage.Geometry.Center(hourRow).Y, -1, 0, fontSize, TimelineController.Fonts.Hour, new double?(labelRight - labelLeft), false, true, 0f, null);
						}
						else
						{
							this.DrawLabel(hourText, hourStart + hourWidth / 2f, WelreLio.Stage.Geometry.Center(hourRow).Y, 0, 0, fontSize, TimelineController.Fonts.Hour, new double?(labelRight - labelLeft), false, true, 0f, null);
						}
					}
					hour = nextHour;
				}
			}
			// A separator is drawn along the bottom of each row that has height, and rows of zero
			// height are skipped.
			if (TimelineController.Layout.BorderWidth > 0f)
			{
				Canvas.StrokeWidth = TimelineController.Layout.BorderWidth;
				if (yearRow.Height > 0f)
				{
					Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(header.Left, yearRow.Bottom).LineTo(header.Right, yearRow.Bottom).Build()).OnLayer(4);
				}
				if (monthRow.Height > 0f)
				{
					Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(header.Left, monthRow.Bottom).LineTo(header.Right, monthRow.Bottom).Build()).OnLayer(4);
				}
				if (dayRow.Height > 0f)
				{
					Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(header.Left, dayRow.Bottom).LineTo(header.Right, dayRow.Bottom).Build()).OnLayer(4);
				}
				if (hourRow.Height > 0f)
				{
					Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(header.Left, hourRow.Bottom).LineTo(header.Right, hourRow.Bottom).Build()).OnLayer(4);
				}
			}
			// The current-time line runs from the chart area's top to the header's bottom on layer
			// 15, the highest layer number used in this method.
			float nowX = this.DateToPixel(this.currentTime);
			Canvas.StrokeWidth = 1f;
			Canvas.StrokeColor = TimelineController.Palette.NowLine;
			Canvas.DrawPath(WelreLio.Stage.PathBuilder.Shared.Begin().MoveTo(nowX, chartArea.Top).LineTo(nowX, header.Bottom).Build()).OnLayer(15);
		}
	}
}
