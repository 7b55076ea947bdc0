/*
 * Drives eased transitions of widget size and position on a timer loop. Animate queues an
 * animation per widget and starts the loop through Application.Invoke. Each Tick computes an eased
 * value from elapsed time, applies it through ApplyValue, fires the callbacks, and drops finished
 * animations. The loop stops once no widget has animations left.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using WelreLio;

using Xwt;
using Xwt.Drawing;

namespace WelreLio.Animation
{
	public class WidgetAnimator
	{
		/// <summary>
		/// Pending animations grouped by widget; a widget's key is removed as soon as its list
		/// empties.
		/// </summary>
		Dictionary<Widget, List<WidgetAnimation>> animations;

		/// <summary>
		/// Guards RunAsync so only one loop runs at a time; Tick clears it when nothing is left.
		/// </summary>
		bool running;

		const int FrameInterval = 30;

		public WidgetAnimator()
		{
			animations = new Dictionary<Widget, List<WidgetAnimation>>();
		}

		async Task RunAsync()
		{
			if (running)
				return;

			running = true;

			// Loops until Tick sets running to false; a later Animate call starts a fresh loop.
			while (running)
			{
				Tick();
				await Task.Delay(33);
			}
		}

		public void Animate(Widget widget, WidgetAnimation animation)
		{
			List<WidgetAnimation> list;

			if (animations.ContainsKey(widget))
				list = animations[widget];
			else
			{
				list = new List<WidgetAnimation>();
				animations.Add(widget, list);
			}

			list.Add(animation);

			// Starts the loop through Application.Invoke; if it is already running, RunAsync
			// returns at once.
			Application.Invoke(() => { RunAsync(); });
		}

		/// <summary>
		/// Quadratic ease-in-out. With start 0, change 100 and duration 400: time 100 gives 12.5,
		/// and time 300 gives 87.5.
		/// </summary>
		static double EaseInOutQuad(double time, double start, double change, double duration)
		{
			// Clamps to the end value so overshooting ticks never pass the target.
			if (time >= duration)
				return start + change;

			time /= duration / 2;

			if (time < 1)
				return change / 2 * time * time + start;

			time--;

			return -change / 2 * (time * (time - 2) - 1) + start;
		}

		void Tick()
		{
			int now = Environment.TickCount;

			List<Widget> finishedWidgets = new List<Widget>();

			// Iterates over copies so Update or Completed callbacks that call Animate do not
			// change a collection while it is being enumerated.
			foreach (Widget widget in new List<Widget>(animations.Keys))
			{
				List<WidgetAnimation> widgetAnimations = animations[widget];

				List<WidgetAnimation> completed = new List<WidgetAnimation>();

				foreach (WidgetAnimation animation in new List<WidgetAnimation>(widgetAnimations))
				{
					var elapsed = now - animation.StartTime;

					object value = null;

					if (animation.Property == WidgetAnimation.AnimatedProperty.Bounds)
					{
						value = new Rectangle(
							EaseInOutQuad(
								elapsed,
								animation.StartBounds.X,
								animation.EndBounds.X - animation.StartBounds.X,
								animation.Duration),
							EaseInOutQuad(
								elapsed,
								animation.StartBounds.Y,
								animation.EndBounds.Y - animation.StartBounds.Y,
								animation.Duration),
							EaseInOutQuad(
								elapsed,
								animation.StartBounds.Width,
								animation.EndBounds.Width - animation.StartBounds.Width,
								animation.Duration),
							EaseInOutQuad(
								elapsed,
								animation.StartBounds.Height,
								animation.EndBounds.Height - animation.StartBounds.Height,
								animation.Duration));
					}
					else
					{
						value = EaseInOutQuad(
							elapsed,
							animation.StartValue,
							animation.EndValue - animation.StartValue,
							animation.Duration);
					}

					ApplyValue(widget, animation.Property, value);

					if (animation.Update != null)
						animation.Update(value);

					// Strictly greater, so an animation at exactly its duration finishes on the
					// next tick.
					if (elapsed > animation.Duration)
					{
						completed.Add(animation);

						if (animation.Completed != null)
							animation.Completed();
					}
				}

				foreach (WidgetAnimation animation in completed)
					widgetAnimations.Remove(animation);

				if (widgetAnimations.Count == 0)
					finishedWidgets.Add(widget);
			}

			foreach (Widget widget in finishedWidgets)
				animations.Remove(widget);

			if (animations.Count == 0)
				running = false;
		}

		/// <summary>
		/// Width and Height expect a boxed double and Bounds expects a Rectangle; any other
		/// property is ignored.
		/// </summary>
		void ApplyValue(Widget widget, WidgetAnimation.AnimatedProperty property, object value)
		{
			switch (property)
			{
				case WidgetAnimation.AnimatedProperty.Width:
					widget.WidthRequest = (double)value;
					break;

				case WidgetAnimation.AnimatedProperty.Height:
					widget.HeightRequest = (double)value;
					break;

				case WidgetAnimation.AnimatedProperty.Bounds:
					((Canvas)widget.Parent).SetChildBounds(widget, (Rectangle)value);
					break;
			}
		}
	}
}
