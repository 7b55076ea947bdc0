/*
 * A single process-wide frame clock that calls every subscribed handler on each accepted tick. The
 * static Subscribe creates and starts the one instance on first use. Ticks arrive from a repeating
 * NSTimer on the main run loop and from an external event, and OnTimer drops any tick that comes
 * too soon after the last. The target spacing is 1/60 s, or 1/30 s with ReducedFrameRate.
 * EnterIdle moves the timer to 0.1 s after a two-second delay unless ExitIdle runs first.
 */
using System;
using Foundation;
using CoreFx.System.Drawing;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using System.Collections.Generic;
using WelreLio._x_x__xxx_x____xxx_x_xx;

namespace LorroTo
{
	public class MacFrameTimer
	{
		const double FrameInterval = 1.0 / 60.0;
		const double IdleInterval = 0.1;

		readonly object _handlerLock = new object ();

		NSTimer _timer;
		double _currentInterval;

		object _timerLock = new object ();
		DateTime _lastTick = DateTime.UtcNow;

		public void AddHandler (
			EventHandler handler)
		{
			lock (_handlerLock) {
				Tick +=
					handler;
			}
		}

		public void RemoveHandler (
			EventHandler handler)
		{
			lock (_handlerLock) {
				Tick -=
					handler;
			}
		}

		private event EventHandler Tick;

		/// <summary>
		/// Being a set, it stores a view only once however often it is added, so one Unsubscribe
		/// removes it.
		/// </summary>
		static HashSet<IStageView> _stageViews =
			new HashSet<IStageView> ();

		public static void Subscribe (
			EventHandler handler,
			IStageView stageView)
		{
			Instance.
				AddHandler (
					handler
				);

			if (stageView != null) {
				_stageViews.Add (stageView);
			}
		}

		public static void Unsubscribe (
			EventHandler handler,
			IStageView stageView)
		{
			Instance.
				RemoveHandler (
					handler
				);

			if (stageView != null) {
				_stageViews.Remove (stageView);
			}
		}


		/// <summary>
		/// The instance is created on first access and started at once, so the first Subscribe
		/// begins ticking.
		/// </summary>
		static MacFrameTimer Instance {
			get {
				if (_instance == null) {
					_instance = new MacFrameTimer ();
					_instance.Start ();
				}

				return _instance;
			}
		}

		static MacFrameTimer
			_instance = null;

		public static bool ReducedFrameRate {
			get {
				return _reducedFrameRate;
			}

			// A change restarts an existing instance at the new interval. Before any subscription,
			// only the flag is stored, and Start picks it up later.
			set {
				if (_reducedFrameRate == value) {
					return;
				}

				_reducedFrameRate = value;

				_instance?.Start ();
			}
		}

		static bool
			_reducedFrameRate = false;

		/// <summary>
		/// The interval is about 16.7 ms normally and 33.3 ms when the frame rate is reduced.
		/// </summary>
		double TargetInterval {
			get {
				return ReducedFrameRate
					? FrameInterval * 2.0
					: FrameInterval;
			}
		}

		void Start ()
		{
			StartTimer (
				TargetInterval,
				_reducedFrameRate);

			__xx______xx__xxx___x_xx.
				_x__x_xx___xx_xxxxxxxx__ += OnExternalTick;
		}

		void StartTimer (
			double interval,
			bool allowTolerance)
		{
			lock (_timerLock) {
				// The timer is rebuilt only when the interval differs. A call at the current
				// interval keeps the running timer.
				if (interval != _currentInterval) {
					_timer?.Invalidate ();
					_timer?.Dispose ();

					_timer =
						NSTimer.CreateRepeatingScheduledTimer (
							interval,
							timer => {
								OnTimer ();
							});

					// Allowing half the interval as tolerance lets the system batch firings. At
					// 33.3 ms that gives up to 16.7 ms of slack.
					if (allowTolerance) {
						_timer.Tolerance =
							interval * 0.5;
					}

					// Adding the timer to the ModalPanel mode keeps ticks coming while a modal
					// panel runs the loop.
					NSRunLoop.Main.AddTimer (
						_timer,
						NSRunLoopMode.ModalPanel);

					// The interval is recorded so the next call can spot no change. Stop resets it
					// to 0, so any later interval counts as new.
					_currentInterval = interval;
				}
			}
		}

		void Stop ()
		{
			lock (_timerLock) {
				if (_timer != null) {
					_timer.Invalidate ();
					_timer.Dispose ();

					_timer = null;
					_currentInterval = 0.0;
				}

				__xx______xx__xxx___x_xx.
					_x__x_xx___xx_xxxxxxxx__ -= OnExternalTick;
			}
		}

		void OnTimer ()
		{
			var now = DateTime.UtcNow;

			// Both tick sources end here, so this check merges them. With a 1/60 target, the
			// cutoff is 15 ms, and a call 10 ms after the last tick is dropped.
			if ((now - _lastTick).TotalSeconds <
					TargetInterval * 0.9) {
				return;
			}

			_lastTick = now;

			Tick?.Invoke (null, null);
		}

		void OnExternalTick (object sender, EventArgs e)
		{
			OnTimer ();
		}

		/// <summary>
		/// This schedules a one-shot 2 s timer and does nothing if no instance or timer exists. If
		/// ExitIdle has not run by the time it fires, the timer drops to 0.1 s with tolerance. The
		/// delay timer then invalidates itself.
		/// </summary>
		public static void EnterIdle ()
		{
			_isActive = false;

			if (_instance != null &&
				_instance._timer != null) {
				NSTimer delayTimer = null;

				delayTimer =
					NSTimer.CreateScheduledTimer (2.0, false, (firedTimer) => {
						if (!_isActive) {
							_instance.
								StartTimer (
									IdleInterval,
									true);
						}

						delayTimer.Invalidate ();
						delayTimer.Dispose ();
					});
			}
		}

		/// <summary>
		/// Marking the clock active stops a pending idle switch. Start restores the target
		/// interval, because it differs from 0.1 s.
		/// </summary>
		public static void ExitIdle ()
		{
			_isActive = true;

			if (_instance == null) {
				return;
			}

			_instance.Start ();
		}

		static bool
			_isActive = false;
	}
}
