/*
 * Turns pointer gestures into timeline zoom, scrolling, selection and entry moves. Pinch, vertical
 * wheel and vertical drag change pixelsPerDay through ApplyZoom, which shifts ScrollOffset so the
 * anchor point stays in place. A pan starts in Header mode when ElapsedMs is 0, switches to Footer
 * (horizontal) or Body (vertical) once it has moved far enough, and on completion either commits a
 * pending entry move through Helper.MoveEntry or turns into a click or fling.
 * __x_xx__x_x_xx_x__xx___ rises at pan start and falls at completion, and Hover and Exit do
 * nothing while it is positive. lastEvent and lastUpdateTime carry position and time from one pan
 * event to the next.
 */
using System;
using System.Linq;
using CoreFx.System.Drawing;
using WelreLio.____x___xx__xxxxx__xxxxx;

namespace WelreLio.CalendarChart;

public partial class TimelinePresenter : IStageController
{
	public void HandleGesture(GestureEvent gesture, bool isSynthetic = false)
	{
		if (gesture.Kind == GestureKind.Pinch)
		{
			double pinchDelta = gesture.Position.X;
			// Example: a pinch delta of 0.1 with ZoomFactor 1 gives a factor of 1.1, so 100 px/day
			// becomes 110, clamped to 0.5..4000.
			double factor = 1.0 + pinchDelta * AnimationSettings.ZoomFactor;
			double newPixelsPerDay = Math.Min(Math.Max(pixelsPerDay * factor, 0.5), 4000.0);
			ApplyZoom(newPixelsPerDay, gesture.StartPosition.X);
		}
		else if (gesture.Kind == GestureKind.Scroll)
		{
			if (gesture.Phase == GesturePhase.Continuous)
			{
				double delta = gesture.Position.X;
				// The pixel delta is divided by pixelsPerDay, so the same swipe moves more days
				// when zoomed out.
				ScrollOffset += delta * AnimationSettings.FadeRate / pixelsPerDay;
				Invalidate();
				return;
			}
			if (gesture.Phase == GesturePhase.Discrete)
			{
				// A discrete event that is mostly vertical acts as a zoom wheel; otherwise it
				// pages sideways.
				if (Math.Abs(gesture.Position.X) < Math.Abs(gesture.Position.Y))
				{
					double wheelDelta = gesture.Position.Y;
					if (InputSettings.Current.InvertZoomWheel)
					{
						wheelDelta = -wheelDelta;
					}
					// Positive steps divide and negative steps multiply, so opposite steps cancel
					// out. Example: delta 1 gives 1/1.1 and delta -1 gives 1.1.
					double wheelFactor = ((wheelDelta > 0.0) ? (1.0 / (1.0 + wheelDelta * 0.1)) : (1.0 + wheelDelta * -0.1));
					double zoomedPixelsPerDay = Math.Min(Math.Max(pixelsPerDay * wheelFactor, 0.5), 4000.0);
					ApplyZoom(zoomedPixelsPerDay, selectedItem.X);
					return;
				}
				// Each horizontal wheel step scrolls an eighth of the viewport width in unscaled
				// units.
				float pageWidth = (float)(viewport.Width / Scale);
				if (gesture.Position.X < 0f)
				{
					ScrollTo(CurrentOffset + pageWidth / 8f, 1.0);
				}
				else
				{
					ScrollTo(CurrentOffset - pageWidth / 8f, 1.0);
				}
				return;
			}
		}
		else
		{
			if (gesture.Kind == GestureKind.Hover)
			{
				if (__x_xx__x_x_xx_x__xx___ <= 0)
				{
					UpdateHover(gesture);
				}
				return;
			}
			if (gesture.Kind == GestureKind.Exit)
			{
				if (__x_xx__x_x_xx_x__xx___ <= 0)
				{
					isAnimating = false;
					selectedItemId = null;
					Invalidate();
				}
				return;
			}
			if (gesture.Kind == GestureKind.Tap)
			{
				// Only the first event of a tap, where ElapsedMs is 0, does anything.
				if (gesture.ElapsedMs == 0.0)
				{
					scrollVelocity = 0.0;
					if (gesture.Target is CalendarEntry entry)
					{
						selectedItemId = entry.Identifier;
						tappedItemId = entry.Identifier;
					}
					else
					{
						selectedItemId = null;
					}
					Helper.HandleTap(gesture.Position.X, gesture.Position.Y, RoundDate(GetDateFromX(gesture.Position.X)), null, viewport.Contains(gesture.Position), selectedItemId);
				}
			}
			else if (gesture.Kind == GestureKind.Pan)
			{
				if (gesture.ElapsedMs == 0.0)
				{
					// This must pair with the decrement on completion, or hover stays blocked.
					__x_xx__x_x_xx_x__xx___++;
					UpdateHover(gesture);
					scrollVelocity = 0.0;
					pointerSpeed = 0.0;
					dragMode = DragMode.Header;
					zoomAtDragStart = pixelsPerDay;
					if (gesture.Target is CalendarEntry entry)
					{
						selectedItemId = entry.Identifier;
						itemStart = entry.CreatedAt;
						itemEnd = entry.ModifiedAt;
						// All-day entries round their origin with 1440, the same rounding
						// ApplyOffsetToSelected uses, so the two dates stay comparable.
						if (ContainsItem(selectedItemId.Value))
						{
							originTime = RoundDate(GetDateFromX(gesture.StartPosition.X), 1440);
						}
						else
						{
							originTime = RoundDate(GetDateFromX(gesture.StartPosition.X));
						}
					}
					else
					{
						selectedItemId = null;
					}
				}
				else if (gesture.IsCompleted)
				{
					__x_xx__x_x_xx_x__xx___--;
					hoverItem = null;
					// A dragged entry is moved once and only if its span is nonzero; the pending
					// state is then cleared for the next pan.
					if (pendingItemId.HasValue)
					{
						if (pendingSpan.TotalSeconds != 0.0)
						{
							Helper.MoveEntry(pendingItemId.Value, itemStart + pendingSpan, itemEnd + pendingSpan);
						}
						pendingItemId = null;
						pendingSpan = TimeSpan.FromSeconds(0.0);
					}
					else
					{
						// Otherwise a release that is fast enough passes pointerSpeed on to
						// scrollVelocity as a fling.
						if (Math.Abs(pointerSpeed) > AnimationSettings.MaxDistance)
						{
							scrollVelocity = pointerSpeed;
						}
						// A short pan that never chose a direction counts as a click, but one
						// within LongDelayMs of the previous one is dropped; the time is recorded
						// either way.
						if (gesture.ElapsedMs < AnimationSettings.ShortDelayMs && dragMode == DragMode.Header)
						{
							if (!((DateTime.UtcNow - lastAutoScrollTime).TotalMilliseconds < AnimationSettings.LongDelayMs))
							{
								Helper.HandleClick(gesture.Position.X, gesture.Position.Y, RoundDate(GetDateFromX(gesture.Position.X)), null, viewport.Contains(gesture.Position), selectedItemId);
							}
							lastAutoScrollTime = DateTime.UtcNow;
						}
						if (dragMode == DragMode.Footer)
						{
							Helper.HandleClick(gesture.Position.X, gesture.Position.Y, gestureStartTime, RoundDate(GetDateFromX(gesture.Position.X)), viewport.Contains(gesture.StartPosition), selectedItemId);
						}
					}
				}
				else
				{
					if (dragMode == DragMode.Header)
					{
						float startDx = gesture.Position.X - gesture.StartPosition.X;
						float startDy = gesture.Position.Y - gesture.StartPosition.Y;
						// The direction is chosen once, from the total movement since
						// StartPosition.
						if (Math.Sqrt(startDx * startDx + startDy * startDy) > AnimationSettings.Interval)
						{
							if (Math.Abs(startDx) > Math.Abs(startDy))
							{
								dragMode = DragMode.Footer;
							}
							else
							{
								dragMode = DragMode.Body;
							}
						}
					}
					// These are changes since the previous event, unlike startDx and startDy.
					float dx = gesture.Position.X - lastEvent.X;
					float dy = gesture.Position.Y - lastEvent.Y;
					if (dragMode == DragMode.Footer)
					{
						hoverItem = gesture.Position;
						bool handled = false;
						if (selectedItemId.HasValue)
						{
							// Dragging only previews the shift; nothing moves until completion.
							ApplyOffsetToSelected(gesture.Position.X);
						}
						else if (isAnimating)
						{
							Invalidate();
						}
						else
						{
							if (dx != 0f)
							{
								ScrollOffset += dx / pixelsPerDay;
								Invalidate();
							}
							var updateSeconds = (DateTime.UtcNow - lastUpdateTime).TotalSeconds;
							if (updateSeconds > 0)
							{
								pointerSpeed = dx / updateSeconds;
							}
							handled = true;
						}
						// handled is set only when plain scrolling, so edge auto-scroll applies
						// while dragging an entry or animating.
						if (!handled)
						{
							if (gesture.Position.X < ____x_x__xx_xx__x_xxx_x.Left + 50f || gesture.Position.X > ____x_x__xx_xx__x_xxx_x.Right - 50f)
							{
								float edgeOverflow = 0f;
								if (gesture.Position.X < ____x_x__xx_xx__x_xxx_x.Left + 50f)
								{
									edgeOverflow = gesture.Position.X - (____x_x__xx_xx__x_xxx_x.Left + 50f);
								}
								else
								{
									edgeOverflow = gesture.Position.X - (____x_x__xx_xx__x_xxx_x.Right - 50f);
								}
								// Example: with Left at 0 and X at 20, the overflow is -30, so the
								// velocity is 30*Steps pointing back into view, clamped to
								// ±DurationMs.
								scrollVelocity = edgeOverflow * -AnimationSettings.Steps;
								scrollVelocity = Math.Min(Math.Max(-AnimationSettings.DurationMs, scrollVelocity), AnimationSettings.DurationMs);
							}
							else
							{
								scrollVelocity = 0.0;
							}
						}
					}
					else if (dragMode == DragMode.Body && dy != 0f)
					{
						double dragDistance = gesture.StartPosition.Y - gesture.Position.Y;
						// The factor is based on zoomAtDragStart and the total movement, not on
						// each step. Example: with MinDistance 100, 50 px up gives 1.5 and 50 px
						// down gives 1/1.5.
						double factor = ((dragDistance > 0.0) ? (1.0 + dragDistance / AnimationSettings.MinDistance) : (1.0 / (1.0 - dragDistance / AnimationSettings.MinDistance)));
						double newPixelsPerDay = Math.Min(Math.Max(zoomAtDragStart * factor, 0.5), 4000.0);
						ApplyZoom(newPixelsPerDay, gesture.StartPosition.X);
						Invalidate();
					}
				}
				// Stored on every pan event, the first and the completing one included.
				lastEvent = gesture.Position;
				lastUpdateTime = DateTime.UtcNow;
			}
		}
	}

	private bool ContainsItem(Guid itemId)
	{
		// SingleOrDefault throws if two layouts share the id; if none matches, the method returns
		// false.
		LegendLayout layout = entries.SingleOrDefault((LegendLayout entry) => entry.item.Identifier == itemId);
		if (layout != null)
		{
			return layout.item.IsAllDay;
		}
		return false;
	}

	private void ApplyOffsetToSelected(float x)
	{
		// selectedItemId must have a value, or .Value throws.
		if (ContainsItem(selectedItemId.Value))
		{
			pendingSpan = RoundDate(GetDateFromX(x), 1440) - originTime;
		}
		else
		{
			pendingSpan = RoundDate(GetDateFromX(x)) - originTime;
		}
		pendingItemId = selectedItemId.Value;
		Invalidate();
	}

	private void ApplyZoom(double newPixelsPerDay, float anchorX)
	{
		double oldPixelsPerDay = pixelsPerDay;
		pixelsPerDay = newPixelsPerDay;
		// Example: going from 100 to 200 px/day gives ratio 1; an anchor 300 px right of
		// _x_x_xx__xxxx__x_x_x_x_ moves ScrollOffset by 300/200 = 1.5 days.
		double ratio = pixelsPerDay / oldPixelsPerDay - 1.0;
		double anchorDistance = anchorX - _x_x_xx__xxxx__x_x_x_x_;
		ScrollOffset -= ratio * anchorDistance / pixelsPerDay;
		Invalidate();
	}

	public void RefreshMetrics()
	{
		// The zoom reference x is a quarter of metrics.Width, so this must run after the metrics
		// change, before the next ApplyZoom.
		_x_x_xx__xxxx__x_x_x_x_ = (float)metrics.Width * 0.25f;
		Invalidate();
	}
}
