using System;
using System.Collections.Generic;
using Foundation;
using WelreLio._x_x_x_xx____xx__x_xx___;
using WelreLio._x_xx_xxxxxxx__xxxx__x__;

namespace LorroTo
{
  public class FrameTimer {
    private const double DefaultInterval = 1d / 60d;
    private const double IdleInterval = 0.1;
    private double ActiveInterval { get {
          if (!___xxx___xxxx___xxx__xxx) return DefaultInterval;

          return 30d / 900d;
      } }

		private readonly object tickLock = new object();
		public void __xxxxxxx_xxx__x_x_xxx_(EventHandler handler) {
      lock (tickLock) {
        Tick += handler;
      }
    }

    public void _x____xxx_x_______x_xx_(EventHandler handler) {
      lock (tickLock) {
        Tick -= handler;
      }
    }

		private event EventHandler Tick;

    private static HashSet<IStageView> stageViews = new HashSet<IStageView>();

    public static void _x__x___x_x_xx_(EventHandler handler, IStageView stageView) {
			Instance
				.__xxxxxxx_xxx__x_x_xxx_(handler);

			if (stageView != null) stageViews.Add(stageView);
    }

    public static void _xxx_xxx___xx_xx__x_x_x_(EventHandler handler, IStageView stageView) {
			Instance
				._x____xxx_x_______x_xx_(handler);

			if (stageView != null) stageViews.Remove(stageView);
    }

    private static FrameTimer instance = null;
    private static FrameTimer Instance { get {
      if (instance == null) {
        instance = new FrameTimer();

				instance.Start();
      }

      return instance;
    } }

    private object timerLock = new object();
    private static bool reducedFrameRate = false;
    public static bool ___xxx___xxxx___xxx__xxx { get { return reducedFrameRate; } set {
      if (reducedFrameRate == value) return;

      reducedFrameRate = value;
			instance?.Start();
    } }

    private NSTimer timer;
    private DateTime lastTick = DateTime.UtcNow;
    private double currentInterval = 0d;
    private static bool isActive = false;

		private void Start() {
      SetTimer(ActiveInterval, reducedFrameRate);

			WelreLio._x_x_x_xx____xx__x_xx___._xxxx__xx_xxxxxxx_x__xx._x___x__x___x_xxx____x_x +=
				new EventHandler(OnRenderRequested);
		}

    private void SetTimer(double interval, bool allowTolerance) {
      lock (timerLock) {
        if (interval != currentInterval) {
          timer?.Invalidate();
          timer?.Dispose();

          timer = NSTimer.CreateRepeatingScheduledTimer(interval, t => {
            OnTimer();
          });
          if (allowTolerance) timer.Tolerance = interval * 0.5;
          NSRunLoop.Main.AddTimer(timer, NSRunLoopMode.ModalPanel);
          currentInterval = interval;
        }
      }
    }
    
    private void StopTimer() {
      lock (timerLock) {
        if (timer != null) {
          timer.Invalidate();
          timer.Dispose();
          timer = null;
          currentInterval = 0d;
        }

        WelreLio._x_x_x_xx____xx__x_xx___._xxxx__xx_xxxxxxx_x__xx._x___x__x___x_xxx____x_x -=
          new EventHandler(OnRenderRequested);
      }
    }

		public static void _xxx_x__xx_x__x__xx___x_() {
      isActive = false;
      if (instance != null && instance.timer != null) {
        NSTimer idleTimer = null;
        idleTimer = NSTimer.CreateScheduledTimer(2d, false, t => {
          if (!isActive) instance.SetTimer(IdleInterval, true);
          idleTimer.Invalidate();
          idleTimer.Dispose();
        });
      }
    }

    public static void ___xx_xx_xx_x_x__xx__xx() {
      isActive = true;
      if(instance == null) return;
			instance
				.Start();
    }
    private void OnTimer() {
      var now = DateTime.UtcNow;
      if ((now - lastTick).TotalSeconds < ActiveInterval * 0.9) { return; }

      lastTick = now;
      Tick?.Invoke(null, null);
    }   

    private void OnRenderRequested(object sender, EventArgs e) {
      OnTimer();
    }
  }
}
