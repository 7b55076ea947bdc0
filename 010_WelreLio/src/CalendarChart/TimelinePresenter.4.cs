/*
 * Lays out and paints calendar entries as horizontal bars on a timeline, each with an optional
 * rotated title label. For each entry, LegendLayout.Setup turns its created and modified times
 * into an x extent, picks a stacking row clear of earlier bars, and decides whether a label fits
 * after the nearest labelled predecessor. Layout then draws the label, the bar and its hit area
 * from that stored state. Setup reads the rows and labels of lower-indexed items in the
 * presenter's entries list, so entries must be set up in index order, and each one must be set up
 * before it is laid out.
 */
using System;
using CoreFx.System.Drawing;
using WelreLio.ClientSync.Events;
using WelreLio.Stage;
using Link = WelreLio.InputSettings.ExchangeStatus.Link;
using Thought = WelreLio.InputSettings.ExchangeStatus.Thought;
using SourceKind = WelreLio.InputSettings.ExchangeStatus.SourceRef.RefKind;

namespace WelreLio.CalendarChart {
	public partial class TimelinePresenter : IStageController {
	    private static string XorText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

		private partial class CalendarEntry {
			public string MemoryTime => BreadcrumbText(CreatedAt, ModifiedAt, HasFile, true, false, false);

			public CalendarEntry(Guid identifier, string title, string author, DateTime createdAt, DateTime modifiedAt,
				EventSource? style, bool hasFile, ArgbColor? tint, bool isHidden) {
				Identifier = identifier;
				Title = title;
				Author = author;
				CreatedAt = createdAt;
				ModifiedAt = modifiedAt;
				Style = style;
				HasFile = hasFile;
				Tint = tint;
				IsHidden = isHidden;
			}

			/// <summary>
			/// The colour lookup also appends the found thought or link to the settings' history on
			/// every call, so callers that render repeatedly add to that history each time. A
			/// thought's foreground colour is preferred over its background colour, and anything
			/// unresolved falls back to slate.
			/// </summary>
			public ArgbColor ResolveColor(RenderSettings settings) {
				if (Style != null) {
					if (Style.Kind == SourceKind.Thought) {
						Thought? thought = settings.FindThought(Style.TargetId).Thought;
						if (thought != null) {
							settings.ThoughtHistory().Add(thought);
							if (thought.ForegroundColor.HasValue) {
								return thought.ForegroundColor.Value;
							}
							if (thought.BackgroundColor.HasValue) {
								return thought.BackgroundColor.Value;
							}
						}
					} else if (Style.Kind == SourceKind.Link) {
						Link? link = settings.FindLink(Style.TargetId, true).Link;
						if (link != null) {
							settings.LinkHistory().Add(link);
							if (link.Color.HasValue) {
								return link.Color.Value;
							}
						}
					}
				}

				return TimelineColors.Slate;
			}
		}

		private partial class LegendLayout {
			public CalendarEntry item;
			private TimelinePresenter graphics;
			public float StartX;
			public float EndX;
			public int Row;
			bool hasLabel;
			float labelStart;
			float labelEnd;
			LayoutBounds bounds;
			/// <summary>
			/// This is the item's position in graphics.entries; Setup and FindOverlap only look at
			/// items with a lower index.
			/// </summary>
			public int Index;

			float LabelShift() {
				if (!FeatureFlags.HyphenationEnabled) {
					return 0;
				}

				// The value is zero or negative and grows with the row. For example, row 2 gives
				// -14·√2 ≈ -19.8, which shifts the spacing check for diagonal labels.
				return -Row * 7f * SqrtTwo;
			}

			public LegendLayout(CalendarEntry item, TimelinePresenter graphics) {
				this.item = item;
				this.graphics = graphics;
			}

			public void Setup(LayoutBounds screen) {
				float minuteSpace = 0.53999996f;
				StartX = graphics.GetXPosition(item.CreatedAt);
				if (item.ModifiedAt > item.CreatedAt) {
					EndX = graphics.GetXPosition(item.ModifiedAt);
				} else {
					// Bars without a later modification time get a nominal width: the smaller of
					// 15 minutes on the axis and 1.54 units.
					float closeLimit = graphics.GetXPosition(item.CreatedAt + TimeSpan.FromMinutes(15));
					float wishEnd = StartX + minuteSpace + 1;
					EndX = Math.Min(closeLimit, wishEnd);
				}

				// Bars 2 units wide or less all share row 0 unless the zoom is above 10.
				if (EndX - StartX > 2 || graphics.Scale > 10) {
					Row = CalcRow(StartX, EndX);
				} else {
					Row = 0;
				}

				// Labels are only considered for bars wider than 0.54 or for the hovered item, and
				// never for bars that end left of x = 0.
				if ((EndX - StartX > minuteSpace || graphics.HoveredId == item.Identifier) && EndX > 0) {
					float labelFree = Math.Max(screen.Left, StartX);
					float shift = LabelShift();
					// Only the nearest earlier item that has a label is checked, because both
					// branches below break. If the labels overlap, this label is pushed to the
					// right of the earlier one.
					for (int ii = 1; ii <= Index; ii++) {
						LegendLayout previous = graphics.entries[Index - ii];
						if (!previous.hasLabel) {
							continue;
						}

						if (previous.labelEnd + ContentHeight <= labelFree + shift) {
							break;
						}

						labelFree = previous.labelEnd + ContentHeight - shift; //to the right
						break;
					}

					if (labelFree < EndX) {
						hasLabel = true;
						labelStart = labelFree;
						labelEnd = labelStart + shift;
					} else if (graphics.HoveredId == item.Identifier) {
						hasLabel = true;
						labelStart = labelFree;
						labelEnd = labelStart + shift;
					} else {
						hasLabel = false;
					}
				} else {
					hasLabel = false;
				}

				// Rows stack outward from one screen edge in 7-unit bands. For example, row 0 with
				// IsReady set is centred at Bottom - 5.5, and the bounds run from there ±3.5.
				float rowOffset = (Row + 0.5f) * 7;
				float top;
				if (graphics.IsReady) {
					top = screen.Bottom - rowOffset - 2;
				} else {
					top = screen.Top + rowOffset + 2;
				}

				bounds =
					new LayoutBounds(StartX, top - 3.5f, EndX - StartX, 7);
			}

			/// <summary>
			/// Walks down from row 5 while the row is free and returns the lowest row in that free
			/// run. For example, if rows 5, 4 and 3 are free and row 2 overlaps, it returns 3; if
			/// rows 5 through 0 are all free, it returns 0. If row 5 itself is taken, it searches
			/// upward from 5 for the first free row.
			/// </summary>
			int CalcRow(float start, float end) {
				int row = 5;
				while (true) {
					if (row == -1 || FindOverlap(start, end, row) != null) {
						if (row == 5) {
							break;
						}

						return row + 1;
					}

					row--;
				}

				row = 5;
				while (true) {
					if (FindOverlap(start, end, row) == null) {
						return row;
					}

					row++;
				}
			}

			LegendLayout? FindOverlap(float start, float end, int row) {
				for (int ii = Index - 1; ii >= 0; ii--) {
					LegendLayout other = graphics.entries[ii];
					if (row != other.Row) {
						continue;
					}

					// The 0.1 tolerance lets bars that merely touch share a row. For example, a
					// bar at 10..20 does not block a bar that starts at 19.95.
					if (other.StartX <= start && other.EndX - 0.1f > start) {
						return other;
					}
					else if (start <= other.StartX && end - 0.1f > other.StartX) {
						return other;
					}
				}

				return null;
			}

			public void Layout(LayoutBounds screen) {
				TimelineItem center = Geometry.ToTimelineItem(bounds);
				float y = center.CenterY;
				float gap;
				float space;
				if (FeatureFlags.HyphenationEnabled) {
					gap = 12.679999f;
					space = 2.6999998f;
				} else {
					gap = 5.5f;
					space = -1.0799999f;
				}

				if (graphics.IsReady) {
					gap *= -1;
				}

				LayoutLine? label = null;
				// Opacity compounds with integer division. An item shown while another is hovered
				// starts at 92; if it is hidden that becomes 46, and a forgotten thought then
				// brings it to 15.
				int opacity = 255;
				if (graphics.HoveredId.HasValue && graphics.HoveredId != item.Identifier) {
					opacity = 92;
				}

				if (item.IsHidden) {
					opacity /= 2;
				}

				if (hasLabel) {
					float available;
					if (graphics.IsReady) {
						available = bounds.Top - screen.Top;
					} else {
						available = screen.Bottom - bounds.Bottom;
					}

					available -= 4;
					// A label at 45° rises only L/√2 over a length L, so the allowed length is the
					// vertical room times √2.
					float maxWidth = FeatureFlags.HyphenationEnabled ? available * SqrtTwo : available;
					string text = item.Title;
					if (item.Style != null) {
						Thought? thought = graphics.renderSettings.FindThought(item.Style.TargetId).Thought;
						if (thought != null && thought.ForgottenDateTime != null) {
							opacity /= 3;
						}

						string sourceText = graphics.renderSettings.GetSourceName(item.Style).Item;

						// When the title differs from the source name, the name is prefixed with a
						// decoded separator, but only if IsVisible is set. An empty title is
						// always replaced by the name.
						if (sourceText != text) {
							if (graphics.IsVisible) {
								if (text.Length > 0) {
									text = sourceText + XorText("ÎØÜ", "p:Üg}Á4\u0089R!") + text;
								} else {
									text = sourceText;
								}
							} else {
								if (text.Length == 0) {
									text = sourceText;
								}
							}
						}
					}

					graphics.painter.TextColor = ArgbColor.FromArgb(opacity, TimelineColors.Label);
					if (!FeatureFlags.HyphenationEnabled) {
						label = graphics.WrapLine(text, labelStart + space, y + gap, -1, -1, 10.799999f,
							CommandCode.Code1002, maxWidth, false, true, 1.5707964f,
							item);
					} else {
						label = graphics.WrapLine(text, labelStart + space, y + gap, -1, -1, 10.799999f,
							CommandCode.Code1002, maxWidth, false, true, 0.7853982f,
							item);
						if (label.Text != null) {
							graphics.painter.StrokeWidth = 1.5f;
							graphics.painter.StrokeColor = ArgbColor.FromArgb(opacity, TimelineColors.Slate);
							// This is a short 45° tick, 6 units each way, that joins the bar to
							// the diagonal label.
							graphics.painter.Stroke(Paths.Builder.Create()
								.MoveTo(labelStart + 2f, y)
								.LineTo(labelStart + 2f + 6f, y - 6f)
								.Build()).Render(1001);
						}
					}
				}

				ArgbColor color;
				if (item.Tint.HasValue) {
					color = item.Tint.Value;
				} else {
					color = item.ResolveColor(graphics.renderSettings);
				}

				// The dimmed colour halves each RGB channel and keeps the alpha.
				ArgbColor dimmed = ArgbColor.FromArgb(color.A, color.R / 2, color.G / 2, color.B / 2);

				// Wide bars get a thin full-length line that carries the hit area and tag, plus
				// thicker dimmed caps 2.5 units long at each end. Narrow bars become a single
				// thick dimmed stroke whose hit area is widened by 1 unit on each side.
				if (EndX - StartX > 2.5f) {
					graphics.painter.StrokeWidth = 2.5f;
					graphics.painter.StrokeColor = ArgbColor.FromArgb(opacity, color);
					graphics.painter.Stroke(Paths.Builder.Create()
						.MoveTo(StartX, y)
						.LineTo(EndX, y)
						.Build())
						.WithHitArea(bounds, 0f, GestureKind.None).WithTag(item).Submit(1001);
					graphics.painter.StrokeColor = ArgbColor.FromArgb(opacity, dimmed);
					graphics.painter.StrokeWidth = 5f;
					graphics.painter.Stroke(Paths.Builder.Create()
						.MoveTo(StartX, y)
						.LineTo(StartX + 2.5f, y)
						.MoveTo(EndX - 2.5f, y)
						.LineTo(EndX, y)
						.Build()).Render(1001);
				} else {
					graphics.painter.StrokeColor = ArgbColor.FromArgb(opacity, dimmed);
					graphics.painter.StrokeWidth = 5f;
					LayoutBounds hitArea = bounds;
					hitArea.Left -= 1;
					hitArea.Width += 2;
					graphics.painter.Stroke(Paths.Builder.Create()
						.MoveTo(StartX, y)
						.LineTo(EndX, y)
						.Build()).WithHitArea(hitArea, 0f, GestureKind.None).WithTag(item).Submit(1001);
				}

				// The legend is only laid out for the hovered item, and only when a label was
				// produced.
				if (graphics.HoveredId == item.Identifier && label != null) {
					LayoutLegend(label, screen.Top);
				}
			}
		}
	}
}
