/*
 * Interpolates from start to start + change over duration, either linearly or with a quadratic
 * ease-in-out.
 */
namespace WelreLio.SpaceDataStructures
{
    public class Easing
    {
        public static double LinearTween(double time, double start, double change, double duration)
        {
            // Time is clamped to the ends, so a zero duration never reaches the division.
            if (time <= 0.0) return start;
            if (time >= duration) return start + change;
            return start + (time / duration) * change;
        }

        public static double EaseInOutQuad(double time, double start, double change, double duration)
        {
            if (time <= 0.0) return start;
            if (time >= duration) return start + change;
            // Time is measured in half-durations. At the midpoint, time becomes 1, drops to 0, and
            // the second branch gives start + change/2, matching the first half.
            time /= duration / 2.0;
            if (time < 1) return (change / 2.0) * time * time + start;
            --time;
            return -(change / 2.0) * (time * (time - 2) - 1) + start;
        }
    }
}
