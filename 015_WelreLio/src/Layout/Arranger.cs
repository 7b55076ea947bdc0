/*
 * Animates widget sizes and bounds with quadratic ease-in-out. AddAnimation queues an ArrangeInfo
 * under its widget and starts one polling loop through Xwt.Application.Invoke. On each tick,
 * Animation works out every queued entry's current value, applies it through ApplyArrangeValue,
 * calls the entry's handlers, and drops finished entries and widgets that have none left. The loop
 * stops once the dictionary is empty, and the next AddAnimation starts it again.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Layout
{
	public class Arranger
	{
		/// <summary>
		/// Pending entries per widget. All of a widget's entries are applied each tick in list
		/// order, so with two of the same type the later one wins.
		/// </summary>
		private readonly Dictionary<Xwt.Widget, List<ArrangeInfo>> _ArrangeInfoCollection;

		private bool _IsAnimationRunning;

		private const int Interval = 30;

		/// <summary>
		///     Инициализирует новый экземпляр класса <see cref="Arranger" />.
		/// </summary>
		public Arranger()
		{
			this._ArrangeInfoCollection = new Dictionary<Xwt.Widget, List<ArrangeInfo>>();
		}

		private async System.Threading.Tasks.Task StartAnimation()
		{
			// Only one loop runs at a time. Later calls return at once, and the running loop picks
			// up the new entry.
			if (this._IsAnimationRunning) return;

			this._IsAnimationRunning = true;

			while (this._IsAnimationRunning)
			{
				this.Animation();
				// About 30 ticks per second.
				await System.Threading.Tasks.Task.Delay(33);
			}
		}

		/// <summary>
		///     Добавляет заданию анимации.
		/// </summary>
		public void AddAnimation(Xwt.Widget control, ArrangeInfo arrangeInfo)
		{
			List<ArrangeInfo> arrangeInfoCollection;
			if (this._ArrangeInfoCollection.ContainsKey(control))
			{
				arrangeInfoCollection = this._ArrangeInfoCollection[control];
			}
			else
			{
				arrangeInfoCollection = new List<ArrangeInfo>();
				this._ArrangeInfoCollection.Add(control, arrangeInfoCollection);
			}

			arrangeInfoCollection.Add(arrangeInfo);

			Xwt.Application.Invoke(() => this.StartAnimation(), true);
		}

		/// <summary>
		/// to is the change, not the end value. Example: from 10, to 40, duration 200. Time 50
		/// gives time 0.5 and 10 + 20*0.25 = 15. Time 150 becomes 0.5 after the decrement and gives
		/// 10 + 35 = 45. Time 200 or more gives 50.
		/// </summary>
		private static double GetAnimationValue(double time, double from, double to, double duration)
		{
			if (time >= duration)
				return from + to;

			time /= duration / 2;

			if (time < 1) return to / 2 * time * time + from;

			time--;

			return -to / 2 * (time * (time - 2) - 1) + from;
		}

		private void Animation()
		{
			var currentTime = Environment.TickCount;
			var controlsToRemove = new List<Xwt.Widget>();

			// Keys and each list are copied, so a handler that calls AddAnimation does not break
			// the enumeration. Entries added that way start on the next tick.
			foreach (var c in new List<Xwt.Widget>(this._ArrangeInfoCollection.Keys))
			{
				var arrangeInfoCollection = this._ArrangeInfoCollection[c];
				var animInfoToRemove = new List<ArrangeInfo>();

				foreach (var executionInfo in new List<ArrangeInfo>(arrangeInfoCollection))
				{
					var timeOffset = currentTime - executionInfo.StartTime;
					object value = null;
					switch (executionInfo.ValueType)
					{
						case ArrangeInfo.ArrangeValueType.Rectangle:
							value = new Xwt.Rectangle(GetAnimationValue(timeOffset, executionInfo.FromRect.X,
									executionInfo.ToRect.X - executionInfo.FromRect.X, executionInfo.Duration),
								GetAnimationValue(timeOffset, executionInfo.FromRect.Y, executionInfo.ToRect.Y - executionInfo.FromRect.Y, executionInfo.Duration),
								GetAnimationValue(timeOffset, executionInfo.FromRect.Width, executionInfo.ToRect.Width - executionInfo.FromRect.Width,
									executionInfo.Duration),
								GetAnimationValue(timeOffset, executionInfo.FromRect.Height, executionInfo.ToRect.Height - executionInfo.FromRect.Height,
									executionInfo.Duration));
							break;
						default:
							value = GetAnimationValue(timeOffset, executionInfo.FromValue, executionInfo.ToValue - executionInfo.FromValue, executionInfo.Duration);
							break;
					}

					this.ApplyArrangeValue(c, executionInfo.ValueType, value);
					executionInfo.AnimationExecutionHandler?.Invoke(value);

					// The test is strictly greater. At an offset equal to Duration the end value
					// is applied but the entry stays, so it is written once more before removal.
					if (timeOffset > executionInfo.Duration)
					{
						animInfoToRemove.Add(executionInfo);
						executionInfo.AnimationCompletedHandler?.Invoke();
					}
				}

				foreach (var animInfo in animInfoToRemove)
				{
					arrangeInfoCollection.Remove(animInfo);
				}

				if (arrangeInfoCollection.Count == 0) controlsToRemove.Add(c);
			}

			foreach (var control in controlsToRemove)
			{
				this._ArrangeInfoCollection.Remove(control);
			}

			if (this._ArrangeInfoCollection.Count == 0) this._IsAnimationRunning = false;
		}

		private void ApplyArrangeValue(Xwt.Widget control, ArrangeInfo.ArrangeValueType valueType, object value)
		{
			switch (valueType)
			{
				case ArrangeInfo.ArrangeValueType.Width:
					// The default branch boxes a double, so these casts match. Value types other
					// than these three are computed and passed to handlers but not applied here.
					control.WidthRequest = (double)value;
					break;
				case ArrangeInfo.ArrangeValueType.Height:
					control.HeightRequest = (double)value;
					break;
				case ArrangeInfo.ArrangeValueType.Rectangle:
					// The widget's parent must be an Xwt.Canvas, or this cast throws.
					CanvasHelper.SetBounds((Xwt.Canvas)control.Parent, control, (Xwt.Rectangle)value);
					break;
			}
		}
	}
}
