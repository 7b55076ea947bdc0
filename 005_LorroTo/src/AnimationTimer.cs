/*
 * A single shared timer that sends animation ticks to subscribed listeners. Ticks come from a
 * repeating NSTimer on the main run loop and also from MainLoop ticks, and both go through one
 * time-based throttle. Subscribe creates and starts the instance the first time it is called.
 * ReducedRate, NotifyAnimationStarted and NotifyAnimationEnded switch the timer between the active
 * rate of 60Hz or the reduced rate of 30Hz and an idle rate of 10Hz. The idle rate is applied two
 * seconds after an animation ends, unless another animation has started by then.
 */
namespace LorroTo
{
    using System;

    public class AnimationTimer
    {
        private const double ActiveInterval = 1.0 / 60.0; // 60Hz

        /// <summary>
        /// Only NotifyAnimationEnded's delayed switch uses this rate. OnTick's throttle uses
        /// Interval, not this value, so at this rate no timer tick is dropped.
        /// </summary>
        private const double IdleInterval = 1.0 / 10.0;  // 10Hz

        /// <summary>
        /// Serializes changes to the Ticked invocation list made through AddListener and
        /// RemoveListener.
        /// </summary>
        private readonly object _listenerLock = new object();

        private Foundation.NSTimer _timer;

        /// <summary>
        /// The interval of the live timer. StartTimer compares against it, so repeated calls with
        /// the same rate keep the existing timer. Zero means there is no timer.
        /// </summary>
        private double _currentInterval;

        /// <summary>
        /// Guards replacement of _timer and _currentInterval in StartTimer and Stop.
        /// </summary>
        private object _timerLock = new object();

        /// <summary>
        /// Time of the last tick passed on to listeners. Both tick sources share it, so together
        /// they deliver about one tick per Interval.
        /// </summary>
        private System.DateTime _lastTick = System.DateTime.UtcNow;

        private event System.EventHandler Ticked;

        /// <summary>
        /// Views passed to Subscribe. A null view is not recorded, and adding the same view twice
        /// keeps one entry.
        /// </summary>
        private static System.Collections.Generic.HashSet<IStageView> _views = new System.Collections.Generic.HashSet<IStageView>();

        private static AnimationTimer _instance = null;

        private static bool _reducedRate = false;

        private static bool _isAnimating = false;

        public void AddListener(System.EventHandler handler)
        {
            lock (_listenerLock)
            {
                Ticked += handler;
            }
        }

        public void RemoveListener(System.EventHandler handler)
        {
            lock (_listenerLock)
            {
                Ticked -= handler;
            }
        }

        /// <summary>
        /// The first call creates and starts the shared instance through Instance.
        /// </summary>
        public static void Subscribe(System.EventHandler handler, IStageView view)
        {
            Instance.AddListener(handler);
            if (view != null)
            {
                _views.Add(view);
            }
        }

        public static void Unsubscribe(System.EventHandler handler, IStageView view)
        {
            Instance.RemoveListener(handler);
            if (view != null)
            {
                _views.Remove(view);
            }
        }

        private static AnimationTimer Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new AnimationTimer();
                    _instance.Start();
                }

                return _instance;
            }
        }

        public static bool ReducedRate
        {
            get
            {
                return _reducedRate;
            }

            set
            {
                if (_reducedRate == value)
                {
                    return;
                }

                _reducedRate = value;
                // Only an instance that already exists is restarted. Before the first Subscribe,
                // the new rate is picked up when Instance starts the timer.
                _instance?.Start();
            }
        }

        private double Interval
        {
            get
            {
                // Returns 30Hz in reduced mode and 60Hz otherwise. This getter never returns the
                // idle rate.
                return ReducedRate ? 1.0 / 30.0 : ActiveInterval;
            }
        }

        private void Start()
        {
            // Tolerance is added only in reduced mode.
            StartTimer(Interval, _reducedRate);

            // also tick along with the main loop
            WelreLio.Common.MainLoop.Tick += OnMainLoopTick;
        }

        private void StartTimer(double interval, bool addTolerance)
        {
            lock (_timerLock)
            {
                if (interval != _currentInterval)
                {
                    // stop our timer if we have one
                    _timer?.Invalidate();
                    ((Foundation.NSObject)_timer)?.Dispose();

                    // start a repeating timer on the main run loop
                    _timer = Foundation.NSTimer.CreateRepeatingScheduledTimer(interval, (Foundation.NSTimer _) => OnTick());

                    // add some tolerance
                    if (addTolerance)
                    {
                        // For example, the idle interval of 0.1s lets the timer fire up to 0.05s
                        // late, so the system can group wakeups together.
                        _timer.Tolerance = interval * 0.5;
                    }

                    // A scheduled timer is already registered in the run loop's default mode. Also
                    // adding it for the modal panel mode keeps ticks coming while a modal panel
                    // runs.
                    Foundation.NSRunLoop.Main.AddTimer(_timer, Foundation.NSRunLoopMode.ModalPanel);
                    _currentInterval = interval;
                }
            }
        }

        private void Stop()
        {
            lock (_timerLock)
            {
                if (_timer != null)
                {
                    // stop our timer if we have one
                    _timer.Invalidate();
                    ((Foundation.NSObject)_timer).Dispose();
                    _timer = null;
                    // Setting this to zero makes the next StartTimer create a new timer, whatever
                    // interval it is given.
                    _currentInterval = 0;
                }

                // stop listening to the main loop
                WelreLio.Common.MainLoop.Tick -= OnMainLoopTick;
            }
        }

        private void OnTick()
        {
            // throttle to the desired rate for animations
            var now = System.DateTime.UtcNow;
            // The 10% slack lets slightly early firings through. At 60Hz the cutoff is 0.015s, so
            // a MainLoop tick that arrives 0.01s after the last forwarded tick is dropped.
            if ((now - _lastTick).TotalSeconds < Interval * 0.9)
            {
                return;
            }

            _lastTick = now;

            // tell our listeners about it
            Ticked?.Invoke(null, null);
        }

        private void OnMainLoopTick(object sender, System.EventArgs e)
        {
            OnTick();
        }

        public static void NotifyAnimationEnded()
        {
            _isAnimating = false;

            if (_instance != null && _instance._timer != null)
            {
                // drop to the idle rate after a while unless animations resume
                Foundation.NSTimer timer = null;
                // A one-shot timer of 2 seconds. _isAnimating is read when it fires, so a
                // NotifyAnimationStarted within those 2 seconds keeps the active rate.
                timer = Foundation.NSTimer.CreateScheduledTimer(2, false, new System.Action<Foundation.NSTimer>((Foundation.NSTimer _) =>
                {
                    if (!_isAnimating)
                    {
                        _instance.StartTimer(IdleInterval, true);
                    }

                    // timer is assigned before the callback can run, so the closure can invalidate
                    // and dispose its own timer.
                    timer.Invalidate();
                    ((Foundation.NSObject)timer).Dispose();
                } ));
            }
        }

        public static void NotifyAnimationStarted()
        {
            _isAnimating = true;

            if (_instance == null)
            {
                return;
            }

            // If the timer was dropped to idle, Start recreates it at the active or reduced rate.
            // If no one has subscribed yet, the method returns before this point.
            _instance.Start();
        }
    }
}
