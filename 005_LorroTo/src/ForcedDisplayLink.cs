/*
 * Drives a process-wide tick from a repeating NSTimer on the main run loop and passes each tick to
 * the handlers that have subscribed. The singleton is created lazily and its timer started on
 * first access, which happens through Register or Unregister. ReducedFrameRate and the activation
 * hooks call Start or SetInterval to switch between 60, 30 and 10 ticks per second. SetInterval
 * replaces the timer only when the interval really changes. OnTimerTick drops ticks that come much
 * sooner than the current interval.
 */
namespace LorroTo
{
    using Foundation;
    using System;
    using System.Collections.Generic;
    using WelreLio;
    using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
    using WelreLio._xxxxxxxxxx____xx_xxxxxx;
    using ObjCRuntime;

    public class ForcedDisplayLink
    {
        /// <summary>
        /// Guards only the add and remove of Ticked; OnTimerTick raises the event without taking
        /// this lock.
        /// </summary>
        private readonly object subscriptionLock = new object();

        private const double NormalInterval = 1.0 / 60.0;
        private const double BackgroundInterval = 0.1;

        private event EventHandler Ticked;

        public void Subscribe(EventHandler handler)
        {
            lock (subscriptionLock)
            {
                Ticked += handler;
            }
        }
        public void Unsubscribe(EventHandler handler)
        {
            lock (subscriptionLock)
            {
                Ticked -= handler;
            }
        }
        /// <summary>
        /// On creation, Start runs once, so the first Register also starts the timer.
        /// </summary>
        static ForcedDisplayLink Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ForcedDisplayLink();
                    instance.Start();
                }
                return instance;
            }
        }

        /// <summary>
        /// A null stageView is ignored, and the HashSet keeps only one copy of a view registered
        /// twice.
        /// </summary>
        public static void Register(EventHandler handler, IStageView stageView)
        {
            Instance.Subscribe(handler);
            if (stageView != null)
            {
                stageViews.Add(stageView);
            }
        }
        /// <summary>
        /// Calling this also creates and starts the singleton if it does not exist yet.
        /// </summary>
        public static void Unregister(EventHandler handler, IStageView stageView)
        {
            Instance.Unsubscribe(handler);
            if (stageView != null)
            {
                stageViews.Remove(stageView);
            }
        }
        static bool reducedFrameRate = false;
        public static bool ReducedFrameRate
        {
            get
            {
                return reducedFrameRate;
            }
            set
            {
                // Setting the same value again does nothing. Before the singleton exists, the flag
                // is only stored, and its first Start picks it up.
                if (reducedFrameRate == value)
                {
                    return;
                }
                reducedFrameRate = value;
                instance?.Start();
            }
        }
        double CurrentInterval
        {
            get
            {
                if (!ReducedFrameRate)
                {
                    return NormalInterval;
                }
                else
                {
                    return 1.0 / 30.0;
                }
            }
        }

        /// <summary>
        /// Passes reducedFrameRate as allowTolerance, so only the 30 ticks per second mode lets the
        /// timer fire late. It also hooks the foreground event, so that event produces ticks too.
        /// </summary>
        private void Start()
        {
            SetInterval(CurrentInterval, reducedFrameRate);
            __x___x_x____xx__xxx__x_._xx_______xx__xx_x_x__x_ += OnForegroundChanged;
        }

        object timerLock = new object();
        double currentInterval;
        NSTimer timer;

        private void SetInterval(double interval, bool allowTolerance)
        {
            lock (timerLock)
            {
                // currentInterval starts at 0, so the first call always builds a timer. For
                // example, moving from the 0.1 background interval back to 1/60 rebuilds it, while
                // repeating 1/60 keeps the running timer.
                if (interval != currentInterval)
                {
                    timer?.Invalidate();
                    timer?.Dispose();
                    // The scheduled timer runs in the default mode of the current run loop. It is
                    // also added to the main loop in ModalPanel mode, so it keeps firing while a
                    // modal panel runs.
                    timer = NSTimer.CreateRepeatingScheduledTimer(interval, t => OnTimerTick());
                    if (allowTolerance)
                    {
                        // Half the interval, so at 1/30 s the timer may fire up to about 16.7 ms
                        // late.
                        timer.Tolerance = interval * 0.5;
                    }
                    NSRunLoop.Main.AddTimer(timer, NSRunLoopMode.ModalPanel);
                    currentInterval = interval;
                }
            }
        }

        /// <summary>
        /// Waits 2 seconds before slowing the timer to 0.1 s. If the app is activated again within
        /// that time, isActive is true and the delayed callback changes nothing. The one-shot timer
        /// invalidates itself through the captured delayTimer.
        /// </summary>
        public static void OnApplicationDeactivated()
        {
            isActive = false;
            if (instance != null && instance.timer != null)
            {
                NSTimer delayTimer = null;
                delayTimer = NSTimer.CreateScheduledTimer(2.0, false, (t) =>
                {
                    if (!isActive)
                    {
                        instance.SetInterval(BackgroundInterval, true);
                    }
                    delayTimer.Invalidate();
                    delayTimer.Dispose();
                });
            }
        }
        /// <summary>
        /// Start sets the normal or reduced interval again. Because that interval differs from the
        /// 0.1 s background interval, SetInterval rebuilds the timer.
        /// </summary>
        public static void OnApplicationActivated()
        {
            isActive = true;
            if (instance == null)
            {
                return;
            }
            instance.Start();
        }
        static bool isActive = false;

        /// <summary>
        /// Setting currentInterval back to 0 makes the next SetInterval build a new timer whatever
        /// interval it gets.
        /// </summary>
        private void Stop()
        {
            lock (timerLock)
            {
                if (timer != null)
                {
                    timer.Invalidate();
                    ((NSObject)timer).Dispose();
                    timer = null;
                    currentInterval = 0;
                }

                __x___x_x____xx__xxx__x_._xx_______xx__xx_x_x__x_ -= OnForegroundChanged;
            }
        }

        static HashSet<IStageView> stageViews = new HashSet<IStageView>();
        static ForcedDisplayLink instance = null;
        DateTime lastTick = DateTime.UtcNow;
        private void OnTimerTick()
        {
            DateTime now = DateTime.UtcNow;
            // Drops a tick that comes before 90% of the interval has passed since the last
            // delivered tick, so at 1/60 (about 16.7 ms) anything under 15 ms is skipped. This
            // uses the foreground interval even while the timer runs at 0.1 s.
            if ((now - lastTick).TotalSeconds < CurrentInterval * 0.9)
            {
                return;
            }
            lastTick = now;

            // Handlers get a null sender and null event args.
            Ticked?.Invoke(null, null);
        }

        private void OnForegroundChanged(object sender, EventArgs e)
        {
            // Goes through the same throttle, so a foreground event close to a timer tick adds no
            // extra tick.
            OnTimerTick();
        }
    }
}
