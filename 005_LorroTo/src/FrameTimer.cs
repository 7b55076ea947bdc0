/*
 * Runs one shared frame tick on the main run loop. Register adds a handler and, on first use,
 * creates and starts the single instance. Each timer firing or render request raises Tick, unless
 * the previous tick was too recent. LowFrameRate and Activate restore the normal or low interval,
 * while Deactivate drops to an idle rate after a two-second delay. Before the instance exists,
 * Activate and LowFrameRate only record their flags, and Start applies them later.
 */
using System;
using System.Collections.Generic;
using AppKit;
using Foundation;
using NSTimer = Foundation.NSTimer;

using WelreLio;
using WelreLio.Common;
using WelreLio.Platform;

namespace LorroTo {
	public class FrameTimer {
		/// <summary>
		/// One sixtieth of a second, about 16.7 ms per tick.
		/// </summary>
		private const double NormalFrameInterval = 0.016666666666666666;

		private const double IdleFrameInterval = 0.1;

		private NSTimer _timer;

		private double _currentInterval;

		/// <summary>
		/// Raised with a null sender and null arguments; handlers are added and removed under
		/// _handlerLock.
		/// </summary>
		private event EventHandler Tick;

		public void AddTickHandler(EventHandler handler) {
			lock (_handlerLock) {
				Tick += handler;
			}
		}

		public void RemoveTickHandler(EventHandler handler) {
			lock (_handlerLock) {
				Tick -= handler;
			}
		}

		public static void Register(EventHandler handler, IStageView stageView) {
			Instance.AddTickHandler(handler);
			if (stageView != null) {
				_stageViews.Add(stageView);
			}
		}

		public static void Unregister(EventHandler handler, IStageView stageView) {
			Instance.RemoveTickHandler(handler);
			if (stageView != null) {
				_stageViews.Remove(stageView);
			}
		}

		/// <summary>
		/// The first access creates and starts the timer, so the first Register call begins
		/// ticking.
		/// </summary>
		private static FrameTimer Instance {
			get {
				if (_instance == null) {
					_instance = new FrameTimer();
					_instance.Start();
				}
				return _instance;
			}
		}

		public static bool LowFrameRate {
			get {
				return _lowFrameRate;
			}
			set {
				if (_lowFrameRate == value) {
					return;
				}
				_lowFrameRate = value;
				// Only an existing instance is restarted; SetInterval then rebuilds the timer
				// because the interval moves between 1/60 and 1/30 seconds.
				_instance?.Start();
			}
		}

		private double FrameInterval {
			get {
				if (!LowFrameRate) {
					return NormalFrameInterval;
				}
				return 0.03333333333333333;
			}
		}

		private void Start() {
			SetInterval(FrameInterval, _lowFrameRate);
			RenderEvents.RenderRequested += OnRenderRequested;
		}

		private void SetInterval(double interval, bool allowTolerance) {
			lock (_timerLock) {
				// Skipping an unchanged interval keeps repeated Start calls from replacing a
				// working timer; the old timer is invalidated first so two never fire together.
				if (interval != _currentInterval) {
					_timer?.Invalidate();
					_timer?.Dispose();
					_timer = NSTimer.CreateRepeatingScheduledTimer(interval, delegate(NSTimer timer) {
						OnTimerFired();
					});
					if (allowTolerance) {
						// For example, at the idle 0.1 s interval the run loop may delay a firing
						// by up to 0.05 s.
						_timer.Tolerance = interval * 0.5;
					}
					// CreateRepeatingScheduledTimer already adds the timer to the current run
					// loop's default mode; adding it for ModalPanel as well keeps ticks coming
					// while a modal panel runs.
					NSRunLoop.Main.AddTimer(_timer, NSRunLoopMode.ModalPanel);
					_currentInterval = interval;
				}
			}
		}

		private void OnTimerFired() {
			DateTime utcNow = DateTime.UtcNow;
			// Timer firings and render requests share this throttle: at the normal rate, calls
			// within 15 ms (0.9 × 16.7 ms) of the last tick are dropped.
			if ((utcNow - _lastTick).TotalSeconds < FrameInterval * 0.9) {
				return;
			}
			_lastTick = utcNow;
			Tick?.Invoke(null, null);
		}

		private void OnRenderRequested(object sender, EventArgs e) {
			OnTimerFired();
		}

		public static void Deactivate() {
			_active = false;
			if (_instance != null && _instance._timer != null) {
				NSTimer delayTimer = null;
				// One-shot check after two seconds: if Activate ran meanwhile the rate is left
				// alone; the closure reads delayTimer only when it fires, after the assignment, so
				// it can invalidate itself.
				delayTimer = NSTimer.CreateScheduledTimer(2.0, false, delegate(NSTimer _) {
					if (!_active) {
						_instance.SetInterval(IdleFrameInterval, true);
					}
					delayTimer.Invalidate();
					delayTimer.Dispose();
				});
			}
		}

		public static void Activate() {
			_active = true;
			if (_instance == null) {
				return;
			}
			// Start restores FrameInterval, rebuilding the timer if the idle interval was in
			// effect.
			_instance.Start();
		}

		private readonly object _handlerLock = new object();

		private object _timerLock = new object();

		private DateTime _lastTick = DateTime.UtcNow;

		private static HashSet<IStageView> _stageViews = new HashSet<IStageView>();

		private static FrameTimer _instance = null;

		private static bool _lowFrameRate = false;

		private static bool _active = false;
	}
}
