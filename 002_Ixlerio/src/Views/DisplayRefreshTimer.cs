/*
 * Shares one frame timer across all subscribers. The first Subscribe or Unsubscribe creates the
 * instance and starts a repeating timer of about 60 ticks per second, which also runs in
 * modal-panel run loop mode. It also starts a listener on an external source event. Both paths go
 * through OnTick, which drops calls closer than 15 ms apart and then raises Tick. Suspend stops
 * the timer after a 2-second grace period unless Resume is called first, and Resume restarts it
 * only if the instance already exists.
 */
using System;
using Foundation;
using WelreLio;

namespace Ixlerio.Views {
    // A singleton for the NSTimer to prevent multiple ones adding up
    public class DisplayRefreshTimer {
        private const float FramesPerSecond = 60.0f;
        static DisplayRefreshTimer instance;
        readonly object handlerLock = new object();

        object timerLock = new object();
        NSTimer timer;
        /// <summary>
        /// 1/60 s, about 16.7 ms between timer fires.
        /// </summary>
        const double FrameInterval = 1.0d / FramesPerSecond;

        private event EventHandler Tick;

        static bool resumed;

        public void AddTickHandler (EventHandler handler) {
            lock (handlerLock) Tick += handler;
        }

        public void RemoveTickHandler (EventHandler handler) {
            lock (handlerLock) Tick -= handler;
        }

        public static void Subscribe (EventHandler handler) {
            Instance.AddTickHandler(handler);
        }

        public static void Unsubscribe (EventHandler handler) {
            Instance.RemoveTickHandler(handler);
        }

        /// <summary>
        /// Time of the last tick that was passed on; OnTick compares the current time against it to
        /// throttle.
        /// </summary>
        DateTime lastTick = DateTime.UtcNow;
        //
        // The methods below are not public, as we dont want to look outside anymore
        //
        static DisplayRefreshTimer Instance {
            get {
                if (instance == null) {
                    instance = new DisplayRefreshTimer ();
                    instance.Start ();
                }
                return instance;
            }
        }

        void Start () {
            lock (timerLock) {
                if (timer == null) {
                    timer = NSTimer.CreateRepeatingScheduledTimer (FrameInterval, firedTimer => OnTick());

                    // The scheduled timer already runs in the default mode; adding it for
                    // ModalPanel keeps ticks coming while a modal panel is open.
                    NSRunLoop.Main.AddTimer (timer, NSRunLoopMode.ModalPanel);
                }

                __x__x_xx_xx_xx___x__x_.______x_xxx___xx_xxx__x_.__xx_xxxx__xx_x_x____ += OnSourceChanged;
            }
        }

        void OnSourceChanged (object sender, EventArgs e) => OnTick();

        void Stop () {
            lock (timerLock) {
                if (timer != null) {
                    timer.Invalidate ();
                    timer.Dispose ();
                    timer = null;
                }

                __x__x_xx_xx_xx___x__x_.______x_xxx___xx_xxx__x_.__xx_xxxx__xx_x_x____ -= OnSourceChanged;
            }
        }

        void OnTick () {
            DateTime _Now = DateTime.UtcNow;
            // Throttle: a source event 5 ms after a timer tick is dropped, while the next timer
            // tick at about 16.7 ms passes the 15 ms limit.
            if ((_Now - lastTick).TotalSeconds < 0.015) return;

            lastTick = _Now;

            // Handlers get null for both sender and arguments.
            Tick?.Invoke (null, null);
        }

        public static void Suspend ()
        {
            resumed = false;
            if (instance != null && instance.timer != null)
            {
                NSTimer retryTimer = null;
                // One-shot delay of 2 seconds; a Resume within that time sets resumed back to
                // true, so the callback leaves the timer running.
                retryTimer = NSTimer.CreateScheduledTimer (2, false, _ =>
                {
                    if (!resumed) instance.Stop();
                    retryTimer.Invalidate ();
                    retryTimer.Dispose ();
                });
            }
        }

        public static void Resume()
        {
            resumed = true;
            if (instance == null) return;
            instance.Start();
        }
    }
}
