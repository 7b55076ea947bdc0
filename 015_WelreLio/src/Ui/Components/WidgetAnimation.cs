/*
 * Holds the data for one widget animation: its type, a start time from Environment.TickCount, a
 * duration, and either scalar start and end values or start and end rectangles. It also carries
 * optional finished and updated callbacks. It computes nothing itself, so any progress has to be
 * derived from StartTick and Duration elsewhere.
 */
using System;
using Xwt;

namespace WelreLio.Ui.Components
{
	public class WidgetAnimation
	{
		public AnimationType Type;
		public int StartTick;
		public int Duration;
		public double EndValue;
		public double StartValue;
		public Rectangle EndBounds;
		public Rectangle StartBounds;
		public Action Finished;
		public Action<object> Updated;
		
		public WidgetAnimation(AnimationType type, int duration, double startValue, double endValue, Action finished = null, Action<object> updated = null)
		{
			Type = type;
			StartTick = global::System.Environment.TickCount;
			Duration = duration;
			StartValue = startValue;
			EndValue = endValue;
			Finished = finished;
			Updated = updated;
		}
		
		/// <summary>
		/// The scalar StartValue and EndValue stay 0 here, just as the rectangle fields stay
		/// default in the scalar constructor.
		/// </summary>
		public WidgetAnimation(AnimationType type, int duration, Rectangle startBounds, Rectangle endBounds, Action finished = null, Action<object> updated = null)
		{
			Type = type;
			StartTick = global::System.Environment.TickCount;
			Duration = duration;
			StartBounds = startBounds;
			EndBounds = endBounds;
			Finished = finished;
			Updated = updated;
		}
		
		public enum AnimationType : int
		{
			Fade = 0,
			Move = 1,
			Resize = 2,
			MoveAndResize = 3
		}
	}
}
