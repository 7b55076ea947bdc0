/*
 * Mutable struct holding a lightness value that ramps between 0 and 1 over time. FadeUp and
 * FadeDown are called repeatedly, and each shifts the value in proportion to the time since the
 * previous call. A change of direction restarts the clock, so time spent going the other way isn't
 * counted. Because it is a struct, copies fade independently.
 */
using System;

namespace WelreLio.Client.Plex
{
    public struct Fader
    {
        #region Properties
        /// <summary>
        /// This is stored unclamped and may overshoot 0 or 1; only Value clamps it.
        /// </summary>
        float lightnessBase;
        DateTime previousTime;
        public Direction lastDirection;

        #endregion

        #region Public Functions

        /// <summary>
        ///     Resets value and direction.
        /// </summary>
        public void Reset()
        {
            previousTime = DateTime.UtcNow;
            lightnessBase = 0f;
            lastDirection = Direction.Undefined;
        }

        public float Value
        {
            get => Math.Max(0f, Math.Min(1f, lightnessBase));
            set
            {
                lightnessBase = value;
                // Setting the value marks the direction as Up without restarting the clock, so the
                // next FadeUp counts time from the last recorded point.
                lastDirection = Direction.Up;
            }
        }

        public void SetMaxValue()
        {
            Value = MAX_LIGHTNESS;
        }

        public void FadeUp(float durationMuliplier = 0.5f)
        {
            // On a direction switch the clock restarts, so the first call after the switch adds
            // almost nothing.
            if (lastDirection != Direction.Up)
            {
                previousTime = DateTime.UtcNow;
                lastDirection = Direction.Up;
            }

            if (lightnessBase >= MAX_LIGHTNESS)
                return;

            float elapsedSeconds = (float)DateTime.UtcNow.Subtract(previousTime).TotalSeconds;
            // With the default multiplier of 0.5, the full range takes 0.06 s, so a call 0.03 s
            // after the previous one adds 0.5.
            float newLightnessFactorValue = MAX_LIGHTNESS * (elapsedSeconds / (FADE_DURATION_SECS * durationMuliplier));
            lightnessBase += newLightnessFactorValue;

            previousTime = DateTime.UtcNow;
        }

        public void FadeDown(float durationMuliplier = 1f)
        {
            if (lastDirection != Direction.Down)
            {
                previousTime = DateTime.UtcNow;
                lastDirection = Direction.Down;
            }

            if (lightnessBase <= 0f)
                return;

            float elapsedSeconds = (float)DateTime.UtcNow.Subtract(previousTime).TotalSeconds;
            // With the default multiplier of 1, the full range takes 0.12 s, so 0.06 s removes
            // 0.5.
            float newLightnessFactorValue = MAX_LIGHTNESS * (elapsedSeconds / (FADE_DURATION_SECS * durationMuliplier));
            lightnessBase -= newLightnessFactorValue;

            previousTime = DateTime.UtcNow;
        }
        #endregion

        #region Constants
        const float FADE_DURATION_SECS = 0.12f;
        const float MAX_LIGHTNESS = 1f;
        #endregion
    }
}
