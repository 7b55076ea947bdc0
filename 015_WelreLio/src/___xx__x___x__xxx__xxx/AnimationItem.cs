/*
 * Holds the parameters of one timed animation: its kind, start time, duration, either a pair of
 * numeric endpoints or a pair of rectangles, and optional update and completion callbacks. Each
 * constructor fills one endpoint pair and leaves the other pair at its default.
 */
using System;

namespace WelreLio.___xx__x___x__xxx__xxx {
	public class AnimationItem {
		public AnimationItem.AnimationKind Kind;
		public int StartTick;
		public int Duration;
		public double ToValue;
		public double FromValue;
		public Xwt.Rectangle ToRect;
		public Xwt.Rectangle FromRect;
		public Action OnComplete;
		public Action<object> OnUpdate;

		public AnimationItem(AnimationItem.AnimationKind kind, int duration, double fromValue, double toValue, Action onComplete = null, Action<object> onUpdate = null) {
			Kind = kind;
			// Taken in milliseconds from Environment.TickCount at construction; that value is a
			// signed int and wraps after about 24.9 days.
			StartTick = Environment.TickCount;
			Duration = duration;
			FromValue = fromValue;
			ToValue = toValue;
			OnComplete = onComplete;
			OnUpdate = onUpdate;
		}

		public AnimationItem(AnimationItem.AnimationKind kind, int duration, Xwt.Rectangle fromRect, Xwt.Rectangle toRect, Action onComplete = null, Action<object> onUpdate = null) {
			Kind = kind;
			StartTick = Environment.TickCount;
			Duration = duration;
			FromRect = fromRect;
			ToRect = toRect;
			OnComplete = onComplete;
			OnUpdate = onUpdate;
		}

		public enum AnimationKind {
			Fade,
			Scroll,
			Move,
			Resize
		}
	}
}
